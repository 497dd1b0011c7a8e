/*
 * Draws candlestick (stock) series, one CandlestickChartDataPointTemplate per data point, from
 * each point's High, Low, Open and Close values. DrawWithException clears shapes of removed points
 * and computes one point width for all candlestick series. It then places each point j at category
 * position j + 1 on the X axis, converting prices to Y pixels. New points go through AddShape,
 * which inserts the shape and records it in RenderedPoints; known points go through UpdateShape,
 * which reapplies the values to the stored shape. Both can play a vertical grow animation from the
 * body's middle.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{    
    internal class CandlestickChart2D : ChartSeries
    {
        #region Fields

        /// <summary>
        /// width defines the point width
        /// </summary>
        protected double _width = 0.4;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Creates an instance of CandlestickChart2D
        /// </summary>
        public CandlestickChart2D()
            : base()
        {

        }

        #endregion // Constructor

        #region Properties

        internal override ChartType ChartType
        {
            get
            {
                return Infragistics.Silverlight.Chart.ChartType.Candlestick;
            }
        }
       
        internal override bool HasMarkers
        {
            get
            {
                return false;
            }
        }

        internal override bool IsColorFromPoint
        {
            get
            {
                return false;
            }
        }

        internal override bool IsStock
        {
            get
            {
                return true;
            }
        }

        #endregion // Properties

        #region Methods

        internal override void Refresh()
        {
            Draw();
        }

        protected override void DrawWithException()
        {
            SeriesCollection seriesList = Series;

            ClearRemovedPoints();

            int validSeriesNumber = 0;
            foreach (Series serie in seriesList)
            {
                if (serie.ChartType == ChartType.Candlestick)
                {
                    validSeriesNumber++;
                }
            }

            int seriesCount = seriesList.Count;
            // The base width of 0.4 category units is multiplied by the first candlestick series
            // that sets PointWidth. For example, PointWidth 0.5 gives 0.2 units.
            double pointWidth = ColumnChart2D.FindClusterPointWidth(ChartType.Candlestick, seriesList, this._width);

            int numPointsPlotted = 0;

            for (int i = 0; i < seriesCount; i++)
            {
                bool pointsParametersSet = false;
                Series curSeries = seriesList[i];
                if (curSeries.ChartType != ChartType.Candlestick)
                {
                    continue;
                }

                int numPts = curSeries.DataPoints.Count;

                for (int j = 0; j < numPts; j++)
                {
                    DataPoint dataPoint = curSeries.DataPoints[j];
                    Brush negativeFill = dataPoint.GetParameterValueBrush(curSeries, ChartParameterType.CandlestickNegativeFill);
                    Brush negativeStroke = dataPoint.GetParameterValueBrush(curSeries, ChartParameterType.CandlestickNegativeStroke);
                    // The four prices are read whether or not they are set. Only the check below
                    // decides whether the series counts as having valid data.
                    double high = dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.High);
                    double low = dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.Low);
                    double open = dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.Open);
                    double close = dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.Close);
                    if (dataPoint.IsParameterSet(curSeries, ChartParameterType.High) && dataPoint.IsParameterSet(curSeries, ChartParameterType.Low)
                     && dataPoint.IsParameterSet(curSeries, ChartParameterType.Open) && dataPoint.IsParameterSet(curSeries, ChartParameterType.Close))
                    {
                        pointsParametersSet = true;
                    }

                    // compute interleaved positions in value
                    // Note - the value plus 1 is the x pixel center of the point
                    double point = j + 1;

                    // All four prices become Y pixel positions here. The shape template receives
                    // pixels, not data values.
                    double highPixel = AxisY.GetColumnValue(high);
                    double lowPixel = AxisY.GetColumnValue(low);
                    double openPixel = AxisY.GetColumnValue(open);
                    double closePixel = AxisY.GetColumnValue(close);

                    // pointWidth is in axis units, and GetSize turns it into the pixel width of
                    // the candle body.
                    double pixelPointWidth = AxisX.GetSize(pointWidth);
                    double pixelPointPosition = AxisX.GetPosition(point);

                    bool addShape = !RenderedPoints.ContainsKey(dataPoint);
                    // RefreshRequired forces AddShape for every point. Otherwise, points already
                    // in RenderedPoints are updated rather than recreated.
                    if (RefreshRequired || addShape)
                    {
                        AddShape(highPixel, lowPixel, openPixel, closePixel, pixelPointPosition, pixelPointWidth, dataPoint, curSeries, j, i, negativeFill, negativeStroke);
                    }
                    else
                    {
                        UpdateShape(highPixel, lowPixel, openPixel, closePixel, pixelPointPosition, pixelPointWidth, dataPoint, curSeries, j, i, negativeFill, negativeStroke);
                    }
                }
                numPointsPlotted++;

                // After a series' points are handled, a series in which no point has all four
                // prices set throws. The remaining series are not processed in this call.
                if (!pointsParametersSet)
                {
                    throw new InvalidOperationException(SR.GetString("Error_Candle_Invalid_Data"));
                }
            }
        }

        /// <summary>
        /// Creates the candlestick shape, passes it the pixel prices, position, width and negative
        /// brushes, applies common styling and the tooltip, and inserts it at the z-order index
        /// from GetShapeIndex. The shape is then recorded in RenderedPoints for later updates.
        /// </summary>
        protected void AddShape(double high, double low, double open, double close,
            double x, double width, DataPoint point, Series series, int pointIndex, int seriesIndex, Brush negativeBrush, Brush negativeStrokeBrush)
        {
            DoubleAnimation animation = point.GetDoubleAnimation(series, pointIndex);

            CandlestickChartDataPointTemplate shape = new CandlestickChartDataPointTemplate();
            shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);

            shape.SetParameters(high, low, open, close,
                width, x, this, point, series, seriesIndex, pointIndex, negativeBrush, negativeStrokeBrush);

            SetShapeParameters(shape, point, series, seriesIndex, pointIndex);           

            if (animation != null)
            {
                ScaleTransform transform = new ScaleTransform();
                // Only the vertical scale starts at 0, so the candle keeps its width and grows in
                // height.
                transform.ScaleX = 1;
                transform.ScaleY = 0;
                // open and close are pixel positions here, so the growth is centered on the
                // vertical middle of the candle body.
                transform.CenterY = (close + open) / 2;
                shape.RenderTransform = transform;

                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(animation);

                Storyboard.SetTarget(animation, transform);
                Storyboard.SetTargetProperty(animation, new PropertyPath("ScaleY"));
              
                storyboard.Begin();
            }

            ChartSeries.AttachTooltip(shape, point);

            PlottingPane.Children.Insert(GetShapeIndex(seriesIndex, pointIndex), shape);

            RenderedPoints.Add(point, shape);
        }

        protected void UpdateShape(double high, double low, double open, double close,
            double x, double width, DataPoint point, Series series, int pointIndex, int seriesIndex, Brush negativeBrush, Brush negativeStrokeBrush)
        {
            // The lookup can yield null if the stored entry is null or not a candlestick template.
            // In that case the method returns without changing anything.
            var shape = (RenderedPoints[point]) as CandlestickChartDataPointTemplate;

            if (shape == null)
            {
                return;
            }

            shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);

            shape.SetParameters(high, low, open, close, 
                width, x, this, point, series, seriesIndex, pointIndex, negativeBrush, negativeStrokeBrush);

            SetShapeParameters(shape, point, series, seriesIndex, pointIndex);

            // After new parameters are applied, the shape's candlestick drawing is refreshed so
            // its geometry matches the new prices.
            shape.DrawCandlestickChartPoint();

            ChartSeries.AttachTooltip(shape, point);

            DoubleAnimation animation= point.GetDoubleAnimation(series, pointIndex);

            // With an animation, each update collapses the candle to zero height and grows it
            // again around the body's middle, rather than moving from the old values.
            if (animation != null)
            {
                ScaleTransform transform = new ScaleTransform();
                transform.ScaleX = 1;
                transform.ScaleY = 0;
                transform.CenterY = (close + open) / 2;
                shape.RenderTransform = transform;

                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(animation);

                Storyboard.SetTarget(animation, transform);
                Storyboard.SetTargetProperty(animation, new PropertyPath("ScaleY"));

                storyboard.Begin();
            }
        }
                        
        #endregion // Methods
    }
}
