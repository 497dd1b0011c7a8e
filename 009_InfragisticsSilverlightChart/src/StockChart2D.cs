/*
 * Draws every Stock-type series as open-high-low-close marks. For each point it maps the four
 * prices to Y pixels and the slot to an X position, then fills a StockChartDataPointTemplate. It
 * either inserts the template as a new shape with an optional grow-in animation or updates the one
 * already drawn. A series in which no point sets all four prices is reported as an error after its
 * points are drawn.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Draws stock (open-high-low-close) points: a high-low line with an open tick to the left
    /// and a close tick to the right, from the High, Low, Open and Close parameters.
    /// </summary>
    internal class StockChart2D : ChartSeries
    {
        /// <summary>
        /// Share of one x slot that a mark spans; it is passed through FindClusterPointWidth to get
        /// the width actually used.
        /// </summary>
        protected double _width = 0.4;

        internal override ChartType ChartType { get { return ChartType.Stock; } }
        internal override bool HasMarkers { get { return false; } }
        internal override bool IsColorFromPoint { get { return false; } }
        internal override bool IsStrokeMainColor { get { return true; } }
        internal override bool IsStock { get { return true; } }

        internal override void Refresh()
        {
            Draw();
        }

        protected override void DrawWithException()
        {
            SeriesCollection seriesList = Series;
            ClearRemovedPoints();
            double pointWidth = ColumnChart2D.FindClusterPointWidth(ChartType.Stock, seriesList, this._width);

            for (int i = 0; i < seriesList.Count; i++)
            {
                Series curSeries = seriesList[i];
                if (curSeries.ChartType != ChartType.Stock)
                    continue;

                // One point with all four prices is enough for the series to pass. Points lacking
                // some prices are still drawn, using the default values that the parameter lookup
                // supplies.
                bool pointsParametersSet = false;
                for (int j = 0; j < curSeries.DataPoints.Count; j++)
                {
                    DataPoint dataPoint = curSeries.DataPoints[j];
                    if (dataPoint.IsParameterSet(curSeries, ChartParameterType.High) && dataPoint.IsParameterSet(curSeries, ChartParameterType.Low)
                        && dataPoint.IsParameterSet(curSeries, ChartParameterType.Open) && dataPoint.IsParameterSet(curSeries, ChartParameterType.Close))
                    {
                        pointsParametersSet = true;
                    }

                    // Each price goes through the Y axis to a pixel position, so the shape
                    // receives screen coordinates, not data values.
                    double high = AxisY.GetLineValue(dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.High));
                    double low = AxisY.GetLineValue(dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.Low));
                    double open = AxisY.GetLineValue(dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.Open));
                    double close = AxisY.GetLineValue(dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.Close));
                    double width = AxisX.GetSize(pointWidth);
                    // Point j sits at x slot j + 1.
                    double center = AxisX.GetPosition(j + 1);

                    StockChartDataPointTemplate shape;
                    // A full rebuild, or a point with no shape yet, creates a new template;
                    // otherwise the existing one is reused.
                    bool addShape = RefreshRequired || !RenderedPoints.ContainsKey(dataPoint);
                    if (addShape)
                        shape = new StockChartDataPointTemplate();
                    else
                    {
                        shape = RenderedPoints[dataPoint] as StockChartDataPointTemplate;
                        // A point whose drawn shape is not a stock template is skipped, and that
                        // shape is left as it is.
                        if (shape == null)
                            continue;
                    }

                    // All values are set on the template before it is drawn.
                    shape.SetParameters(high, low, open, close, width, center, this, dataPoint, curSeries, i, j);
                    SetShapeParameters(shape, dataPoint, curSeries, i, j);
                    shape.DrawStockChartPoint();
                    ChartSeries.AttachTooltip(shape, dataPoint);

                    DoubleAnimation animation = dataPoint.GetDoubleAnimation(curSeries, j);
                    // Only newly created shapes animate, so updates in place do not replay the
                    // animation. The mark grows vertically from zero height around the midpoint of
                    // the open and close pixel positions.
                    if (animation != null && addShape)
                    {
                        ScaleTransform transform = new ScaleTransform() { ScaleX = 1, ScaleY = 0, CenterY = (open + close) / 2 };
                        shape.RenderTransform = transform;
                        Storyboard storyboard = new Storyboard();
                        storyboard.Children.Add(animation);
                        Storyboard.SetTarget(animation, transform);
                        Storyboard.SetTargetProperty(animation, new PropertyPath("ScaleY"));
                        storyboard.Begin();
                    }

                    if (addShape)
                    {
                        // GetShapeIndex places the shape in the pane by series and point index.
                        // RenderedPoints records it so the next draw updates it instead of adding
                        // it again.
                        PlottingPane.Children.Insert(GetShapeIndex(i, j), shape);
                        RenderedPoints.Add(dataPoint, shape);
                    }
                }

                // Thrown after the series is drawn, so the shapes already added stay in the pane.
                if (!pointsParametersSet)
                    throw new InvalidOperationException(SR.GetString("Error_Stock_Invalid_Data"));
            }
        }
    }
}
