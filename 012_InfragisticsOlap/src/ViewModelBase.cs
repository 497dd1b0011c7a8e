using System.ComponentModel;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents the base class that should be used if the <see cref="ViewModelBase"/> should support MVVM
    /// </summary>
    /// <remarks>
    ///	<para class="body">
    /// This base MVVM class is responsible for notification. It provides so to the consumer.
    /// The consumer is responsible for handling the and creating an instance of this class.
    /// </para>
    /// </remarks>
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event <see cref="PropertyChangedEventHandler"/> <seealso cref="PropertyChanged"/>
        /// </summary>
        /// <param name="propertyName">The name of the property that is changed and it is used as parameter for <see cref="PropertyChanged"/> event.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local keeps the null check and the call on the same delegate
            // even if a handler unsubscribes in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
