/*
 * Builds the ticking order feed when the window loads and lets the user choose how the grid learns
 * about changes. Window_Loaded creates a TickerBuffer of largeDatasetCount orders, wraps it in a
 * ListCollectionView and binds that view to the grid. The three mode handlers flip static flags on
 * TickerBuffer and Order, which the buffer's timer reads on its next tick. The slider sets the
 * timer interval.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Diagnostics;

namespace XamDataGridTickingPerformance
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(Window_Loaded);
        }

        ListCollectionView lcv;

        int largeDatasetCount = 1000;

        TickerBuffer tickerBuffer;

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if( Debugger.IsAttached )
                MessageBox.Show("You're running the demo in debug mode which will overestimate CPU load values. \r\nPlease run the demo without debugger attached to produce CPU load values you will experience in the production environment." , "XamDataGrid Performance Demo", MessageBoxButton.OK, MessageBoxImage.Exclamation );

            MessageBox.Show("Sorting through the ListCollectionView is updated only when INotifyCollectionChanged events are raised.");
            
            // The buffer holds 1000 orders; each tick adds one and drops the oldest.
            tickerBuffer = new TickerBuffer(largeDatasetCount);
            tickerBuffer.WindowSize = largeDatasetCount;
            // ListCollectionView reads the buffer through its IList members and listens to its
            // CollectionChanged, so in collection mode each Reset makes the view re-read and
            // re-sort all rows.
            lcv = new ListCollectionView(tickerBuffer);
            xamDataGrid1.DataSource = lcv;
        }

        private void collectionEvents_Clicked(object sender, RoutedEventArgs e)
        {
            // Each mode handler sets exactly one of the three static flags to true. The flags are
            // shared by every buffer and order and are read during each tick, so a switch takes
            // effect on the next tick.
            TickerBuffer.IsCollectionChangedActivated = true;
            TickerBuffer.IsPropertyThrottleActivated = false;
            Order.IsPropertyChangedActivated = false;
        }

        private void propertyEvents_Clicked(object sender, RoutedEventArgs e)
        {
            Order.IsPropertyChangedActivated = true;
            TickerBuffer.IsPropertyThrottleActivated = false;
            TickerBuffer.IsCollectionChangedActivated = false;
        }

        private void propertyThrottleChk_Click(object sender, RoutedEventArgs e)
        {
            TickerBuffer.IsPropertyThrottleActivated = true;
            TickerBuffer.IsCollectionChangedActivated = false;
            Order.IsPropertyChangedActivated = false;
        }

        private void xamDataGrid1_InitializeRecordDirect(object sender, InitializeRecordEventArgs e)
        {
        }

        private void feedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider changes before Window_Loaded has created the buffer are dropped. The value is
            // read as milliseconds, so 250 gives a 250 ms tick.
            if( tickerBuffer != null )
                tickerBuffer.FeedUpdateInterval = TimeSpan.FromMilliseconds((sender as Slider).Value);
        }
    }
}
