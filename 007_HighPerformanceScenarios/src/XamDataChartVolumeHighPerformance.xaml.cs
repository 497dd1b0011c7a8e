/*
 * On a click, builds a TickerBuffer from DataLoader.HistoricalData sized by
 * chartRecordCountEditor, fills it with that many records and binds highVolChart to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Infragistics.Demos.Resources;
using System.Windows.Threading;

namespace HighPerformanceScenarios
{
    public partial class XamDataChartVolumeHighPerformance : UserControl
    {
        public XamDataChartVolumeHighPerformance()
        {
            InitializeComponent();
        }

        void bindChartHighVol_Click(object sender, RoutedEventArgs e)
        {
            TickerBuffer tickerBuffer = new TickerBuffer(DataLoader.HistoricalData, Convert.ToInt32(this.chartRecordCountEditor.Value));
            tickerBuffer.AddRecordsFromHistoricalData(Convert.ToInt32(chartRecordCountEditor.Value));
            bindChartHighVol.Content = "Generated";
            // The modal box pauses the handler, so the button reads "Generated" until it is
            // closed, then "Bound" once the chart has its DataContext.
            MessageBox.Show("Generated");
            this.highVolChart.DataContext = tickerBuffer;
            bindChartHighVol.Content = "Bound";
        }
    }   
}
