/*
 * Holds one chart type and one X/Y axis pair for a set of series, and keeps their drawn visuals on
 * a plotting canvas in step with their data. Refresh takes one of two paths. It either pushes new
 * data into the existing ChartSeries, trims shapes whose point index no longer exists and redraws
 * the markers, or it builds a new ChartSeries and MarkerSeries and re-adds their canvases to
 * PlottingPane. The axes, chart control, layer viewer and PlottingPane must be assigned before a
 * rebuild, because they are handed to the new series objects. RemoveUnusedShapes expects the
 * series canvas to be the first child of PlottingPane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    internal class SeriesGroup : SeriesCollection
    {
          
        #region Private Members
        Axis _axisX, _axisY;
        ChartSeries _chartSeries;
        ChartType _chartType;
        XamWebChart _chart;
        /// <summary>
        /// When true, Refresh rebuilds the chart series and markers instead of updating the
        /// existing visuals.
        /// </summary>
        bool _refreshRequired;
        Canvas _plottingPane;
        /// <summary>
        /// Created once in the constructor and reused across rebuilds, so Refresh can clear and
        /// refill it without a null check.
        /// </summary>
        Canvas _markerPane;
        ChartLayerViewer _chartLayerViewer;
        MarkerSeries _markerSeries; 
        #endregion
        #region Properties
        internal Axis AxisX
        {
            get { return _axisX; }
            set { _axisX = value; }
        }
        internal Axis AxisY
        {
            get { return _axisY; }
            set { _axisY = value; }
        }
        internal ChartSeries ChartSeries
        {
            get { return _chartSeries; }
            set { _chartSeries = value; }
        }
        internal ChartType ChartType
        {
            get { return _chartType; }
            set { _chartType = value; }
        }
        internal XamWebChart ChartControl
        {
            get { return _chart; }
            set { _chart = value; }
        }
        internal bool RefreshRequired
        {
            get { return _refreshRequired; }
            set { _refreshRequired = value; }
        }
        internal Canvas PlottingPane
        {
            get { return _plottingPane; }
            set { _plottingPane = value; }
        }
        internal Canvas MarkerPane
        {
            get { return _markerPane; }
            set { _markerPane = value; }
        }
        internal ChartLayerViewer ChartLayerViewer
        {
            get { return _chartLayerViewer; }
            set { _chartLayerViewer = value; }
        }
        MarkerSeries MarkerSeries
        {
            get { return _markerSeries; }
            set { _markerSeries = value; }
        } 
        #endregion
        internal SeriesGroup() {
            MarkerPane = new Canvas();
        }
        /// <summary>
        /// Refreshes the Series collection
        /// </summary>
        internal void Refresh()
        {
            // ChartControl must be set, since it is read before anything else; while refreshing is
            // switched off on it, nothing is redrawn.
            if (!ChartControl.RefreshEnabled)
                return;
            // Scatter and Point groups always take the rebuild path.
            if (ChartType == ChartType.Scatter || ChartType == ChartType.Point ) {
                RefreshRequired = true;
            }
            // Update path: existing shapes are kept and fed new values, shapes past the new point
            // count are dropped, and all markers are cleared and drawn again.
            if( ChartSeries != null && !RefreshRequired){
                    //lets update the datapoints so we don't have to rebuild visuals
                    ChartSeries.Update();
                RemoveUnusedShapes();
                
                    //refresh the markers
                    if (MarkerSeries != null && MarkerPane != null) {
                        MarkerPane.Children.Clear();
                        MarkerSeries.Refresh();
                    }
            }
            else{
                // Detaching the old series canvas first keeps a rebuild from leaving a stale layer
                // behind the new one.
                if (ChartSeries != null && ChartSeries.PlottingPane != null && PlottingPane != null)
                {
                    PlottingPane.Children.Remove(ChartSeries.PlottingPane);
                }
                ChartSeries = ChartSeries.CreateChartSeries(ChartType, false);
                ChartSeries.ChartControl = ChartControl;
                ChartSeries.AxisX = AxisX;
                ChartSeries.AxisY = AxisY;
                ChartSeries.ChartLayerViewer = ChartLayerViewer;

                // PlottingPane must be set on this path, because its size is read here to size the
                // new series canvas.
                ChartSeries.PlottingPane = new Canvas() { Width = PlottingPane.Width, Height = PlottingPane.Height };
                ChartSeries.Series = this;
                // Each series points back to the new ChartSeries so it can reach the shared axes
                // and drawing state.
                foreach (Series series in this)
                {
                    series.ChartSeries = ChartSeries;
                }
                // The series draws into its own canvas before that canvas is attached to the
                // plotting pane.
                ChartSeries.Refresh();
                //add series ot plot area
                if (PlottingPane != null)
                {
                    PlottingPane.Children.Add(ChartSeries.PlottingPane);
                }
                MarkerSeries = new MarkerSeries();
                MarkerSeries.AxisX = AxisX;
                MarkerSeries.AxisY = AxisY;
                MarkerSeries.ChartControl = ChartControl;
                MarkerSeries.Series = this;
                MarkerPane.Width = PlottingPane.Width;
                MarkerPane.Height = PlottingPane.Height;
                MarkerPane.Children.Clear();//clear the markers
                MarkerSeries.PlottingPane = MarkerPane;
                MarkerSeries.Refresh();
                //add markers to plotting pane, but remove first
                if (PlottingPane != null)
                {
                    // Removing and then re-adding puts the marker pane last, so it is drawn above
                    // the series canvas just added, and it is never added twice.
                    if (PlottingPane.Children.Contains(MarkerPane))
                    {
                        PlottingPane.Children.Remove(MarkerPane);
                    }

                    PlottingPane.Children.Add(MarkerPane);
                }
            }
        }

        /// <summary>
        /// Scans the series canvas for data point templates and tagged shapes. Each one carries its
        /// Series and its point index, keyed by type, and any whose index is at or past the series'
        /// current point count is removed.
        /// </summary>
        private void RemoveUnusedShapes()
        {
            if (PlottingPane != null && PlottingPane.Children.Count > 0)
            {
                List<UIElement> elementsRemoved = new List<UIElement>();
                
                
                // The series canvas is added before the marker pane in Refresh, so it is expected
                // at index 0.
                Canvas canvas = PlottingPane.Children[0] as Canvas;

                if (canvas != null)
                {
                    foreach(UIElement element in canvas.Children)
                    {
                        //remove data point templates
                        DataPointTemplate dataPointTemp = element as DataPointTemplate;
                        if (dataPointTemp != null)
                        {
                            Series series = dataPointTemp.Data[typeof(Series)] as Series;
                            // Data is keyed by type: the owning Series under typeof(Series) and
                            // the point index under typeof(int).
                            int index = (int)dataPointTemp.Data[typeof(int)];
                            if (index >= series.DataPoints.Count) 
                            {
                                elementsRemoved.Add(element);
                            }
                        }
                        
                        //remove other shapes
                        Shape shape = element as Shape;
                        if (shape != null)
                        {
                            Dictionary<Type, object> dic = shape.Tag as Dictionary<Type, object>;
                            if (dic != null)
                            {
                                Series series = dic[typeof(Series)] as Series;
                                int index = (int)dic[typeof(int)];
                                int numberOfData = series.DataPoints.Count();
                                bool isNotPieDonut = series.ChartType != ChartType.Pie && series.ChartType != ChartType.Doughnut;
                                // Paths and lines join consecutive points, so there is one fewer
                                // than the point count. With 5 points, segments 0–3 stay and index
                                // 4 is removed. Pie and doughnut keep the full count because each
                                // slice is its own path.
                                if (shape is Path || shape is Line)
                                {
                                    //spline charts will only have DataPoints.Count - 1 datapoints
                                    if ((shape is Path || shape is Line) && isNotPieDonut)
                                    {
                                        numberOfData = series.DataPoints.Count()-1;
                                    }
                                }

                                if (index >= numberOfData)
                                {
                                    elementsRemoved.Add(element);
                                }
                            }
                        }
                    }
                }

                // Removal waits until after the scan, because changing Children while enumerating
                // it would break the foreach.
                foreach (UIElement element in elementsRemoved)
                {
                    canvas.Children.Remove(element);
                }
            }
        }
    }
}
