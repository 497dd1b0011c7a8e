/*
 * Streams random values into ten chart series in real time and shows how many points are kept and
 * how long the chart's layout took. The control is its own DataContext and exposes one
 * ObservableCollection per series through Data. A DispatcherTimer, paced by feedSlider, appends
 * one point to each series per tick and trims the oldest points so each series spans about
 * totalSecondsDataToShow seconds. A button starts and stops the timer, and theChart_LayoutUpdated
 * reports the time elapsed since layoutUpdateBeginTicks was last set.
 */
using Infragistics.Demos.Resources;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.ComponentModel;

namespace HighPerformanceScenarios
{
    public partial class XamDataChartRealTimeData : UserControl
    {
        /// <summary>
        /// Length in seconds of the visible window, set by timeToShowSlider.
        /// </summary>
        double totalSecondsDataToShow = 10.0;
        Random rand = new Random();
        /// <summary>
        /// Start mark, in DateTime ticks, for the layout time shown on screen.
        /// </summary>
        long layoutUpdateBeginTicks = 0;
        int seriesCount = 10;
        DispatcherTimer timer = new DispatcherTimer();        

        #region INotifyPropertyChanged Members
        private ObservableCollection<TestDataItem>[] data;

        public XamDataChartRealTimeData()
        {
            this.InitializeComponent();
            // The collections are created before DataContext is set, so bindings find them already
            // filled in.
            this.Data = new ObservableCollection<TestDataItem>[seriesCount];
            for (int i = 0; i < seriesCount; i++)
                this.Data[i] = new ObservableCollection<TestDataItem>();
            this.DataContext = this;
            // feedSlider is available only after InitializeComponent, and its value is read as
            // milliseconds.
            timer.Interval = TimeSpan.FromMilliseconds(feedSlider.Value);
            timer.Tick += Timer_Tick;
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            DateTime date = System.DateTime.Now;

            for (int i = 0; i < seriesCount; i++)
            {
                // Reset for each series, so the mark that counts is the one taken before the last
                // series is updated.
                layoutUpdateBeginTicks = System.DateTime.Now.Ticks;
                // rand.Next(20) gives 0 to 19, so series 3 takes values from 30 to 49 and
                // neighbouring bands overlap.
                this.Data[i].Add(new TestDataItem() { Label = date, Value = i * 10 + rand.Next(20) });
                // With 10 seconds shown at a 50 ms interval, this gives 10000 / 50 = 200 points.
                // It is computed again on each tick, so slider changes affect the next trim.
                int ptCount = (int)(TimeSpan.FromSeconds(totalSecondsDataToShow).TotalMilliseconds / feedSlider.Value);
                // After the window shrinks, several of the oldest points are removed at once.
                while (this.Data[i].Count > ptCount)
                {
                    this.Data[i].RemoveAt(0);
                }
            }
            UpdatePointCount();

        }

        public ObservableCollection<TestDataItem>[] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
                RaisePropertyChanged("Data");
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (this.timer.IsEnabled)
            {
                layoutUpdateBeginTicks = System.DateTime.Now.Ticks;
                timer.Stop();
            }
            else
            {
                layoutUpdateBeginTicks = System.DateTime.Now.Ticks;
                timer.Start();
            }
        }

        private void feedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The new interval applies to the timer's later ticks.
            this.timer.Interval = TimeSpan.FromMilliseconds(this.feedSlider.Value);
        }

        private void timeToShowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            totalSecondsDataToShow = this.timeToShowSlider.Value;
        }
        void UpdatePointCount()
        {
            // Series 0 is the only one counted. Every series gets one point per tick and the same
            // trim, so they all stay the same length.
            seriesPtCountTb.Text = this.Data[0].Count.ToString();
            totalPtCountTb.Text = (this.Data[0].Count * seriesCount).ToString();
        }

        private void theChart_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires on any layout pass, so this shows the time since the last start
            // mark and not just the cost of a data update.
            this.layoutUpdatedTb.Text = TimeSpan.FromTicks(DateTime.Now.Ticks - this.layoutUpdateBeginTicks).TotalMilliseconds.ToString();
        }

    }
}
