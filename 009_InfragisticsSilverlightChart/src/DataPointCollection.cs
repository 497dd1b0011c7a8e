using System.Collections.ObjectModel;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// The data points of a series; each point added is tied to the series and its chart.
    /// </summary>
    public class DataPointCollection : ObservableCollection<DataPoint>
    {
        internal Series Series { get; set; }

        protected override void InsertItem(int index, DataPoint item)
        {
            if (Series != null)
            {
                item.Series = Series;
                item.ChartControl = Series.ChartControl;
                if (item.ChartParameters != null)
                    item.ChartParameters.ChartControl = Series.ChartControl;
            }
            base.InsertItem(index, item);
        }
    }
}
