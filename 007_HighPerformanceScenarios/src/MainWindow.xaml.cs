/*
 * Holds the startup window, which only builds its XAML-defined content, and the Row record of one
 * dated price sample with open, high, low, close and volume values. Row parses its date from
 * month/day/year text and raises PropertyChanged from every setter, so a bound view refreshes when
 * a value changes. Close1 through Close5 have no fields of their own: they read the shared _close
 * field shifted down by 1 to 5, and their setters write straight into that field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using HighPerformanceScenarios;
using System.Windows.Threading;
using System.ComponentModel;

namespace HighPerformanceScenarios
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Builds the element tree declared in the window's XAML.
            InitializeComponent();           
        }
    }

    public class Row : INotifyPropertyChanged
    {
        public Row(string date, double open, double high, double low, double close, double volume)
        {
            // The format must match exactly under the invariant culture, so "3/7/2011" and
            // "12/25/2011" parse, while "2011-03-07" throws FormatException. These setters run
            // before any handler can subscribe, so the constructor raises no events.
            Date = DateTime.ParseExact(date, "M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            Open = open;
            High = high;
            Low = low;
            Close = close;
            Volume = volume;
        }
        public override string ToString()
        {
            // The date and numbers are formatted with the current culture, unlike the invariant
            // parse in the constructor, and the date's own text can contain colons as well as the
            // separators added here.
            return
                Date + ":" +
                Open + ":" +
                High + ":" +
                Low + ":" +
                Close + ":" +
                Volume;
        }


        /// <summary>
        /// Backing field for Date.
        /// </summary>
        DateTime _date;
        /// <summary>
        /// Gets or sets the value of the Date property.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
                RaisePropertyChanged("Date");
            }
        }

        private double _open;
        /// <summary>
        /// Gets or sets the value of the Open property.
        /// </summary>
        public double Open
        {
            get
            {
                return _open;
            }
            set
            {
                _open = value;
                RaisePropertyChanged("Open");
            }
        }

        private double _high;
        /// <summary>
        /// Gets or sets the value of the High property.
        /// </summary>
        public double High
        {
            get
            {
                return _high;
            }
            set
            {
                _high = value;
                RaisePropertyChanged("High");
            }
        }

        private double _low;
        /// <summary>
        /// Gets or sets the value of the Low property.
        /// </summary>
        public double Low
        {
            get
            {
                return _low;
            }
            set
            {
                _low = value;
                RaisePropertyChanged("Low");
            }
        }

        private double _close;
        /// <summary>
        /// Gets or sets the value of the Close property.
        /// </summary>
        public double Close
        {
            get
            {
                return _close;
            }
            set
            {
                _close = value;
                RaisePropertyChanged("Close");
            }
        }
        /// <summary>
        /// Gets or sets the value of the Close1 property.
        /// </summary>
        public double Close1
        {
            get
            {
                // Derived on every read: a Close of 50 gives Close1 49 and Close5 45.
                return _close - 1.0;
            }
            set
            {
                // The value goes into _close unshifted, so after setting Close1 to 49 it reads 48.
                // Only "Close1" is announced, so bindings to Close or the other offsets are not
                // told of the change.
                _close = value;
                RaisePropertyChanged("Close1");
            }
        }

        public double Close2
        {
            get
            {
                return _close - 2.0;
            }
            set
            {
                _close = value;
                RaisePropertyChanged("Close2");
            }
        }

        public double Close3
        {
            get
            {
                return _close - 3.0;
            }
            set
            {
                _close = value;
                RaisePropertyChanged("Close3");
            }
        }

        public double Close4
        {
            get
            {
                return _close - 4.0;
            }
            set
            {
                _close = value;
                RaisePropertyChanged("Close4");
            }
        }

        public double Close5
        {
            get
            {
                return _close - 5.0;
            }
            set
            {
                _close = value;
                RaisePropertyChanged("Close5");
            }
        }



        private double _volume;
        /// <summary>
        /// Gets or sets the value of the Volume property.
        /// </summary>
        public double Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                _volume = value;
                RaisePropertyChanged("Volume");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by every setter to announce the property that changed.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            // Without subscribers there is nothing to notify, so the call does nothing.
            if (PropertyChanged != null)
            {
                // The row itself is the sender, and the argument carries the changed property's
                // name.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion        
    }

}
