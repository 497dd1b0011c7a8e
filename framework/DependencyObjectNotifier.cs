using System.ComponentModel;
using System.Windows;

namespace Infragistics
{
    /// <summary>
    /// A <see cref="DependencyObject"/> that also reports changes of its plain CLR properties
    /// through <see cref="INotifyPropertyChanged"/>.
    /// </summary>
    public abstract class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the named property.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
