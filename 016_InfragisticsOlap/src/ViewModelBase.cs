/*
 * Implements INotifyPropertyChanged; OnPropertyChanged reads the handler only once, so an
 * unsubscribe racing the null check cannot cause a null call.
 */
using System.ComponentModel;

namespace Infragistics.Olap
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
