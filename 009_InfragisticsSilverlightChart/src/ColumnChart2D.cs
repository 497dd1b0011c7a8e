/*
 * Draws clustered column series as ColumnChartDataPointTemplate rectangles, with column series
 * that share an X axis splitting each category's width into side-by-side slots. DrawWithException
 * works out how many column series share the axis and how many come from earlier chart layers.
 * From those counts it derives each series' slot offset and the pixel width of one slot. Each
 * point then becomes a bounds rectangle, handled by AddShape for new points or UpdateShape for
 * points already in RenderedPoints. The static FindClusterPointWidth is also used by the
 * candlestick series to work out its point width.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    internal class ColumnChart2D : ChartSeries
    {
        #region Fields
        /// <summary>
        /// width defines the column width
        /// </summary>
        protected double _width = 0.8;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of ColumnChart2D
        /// </summary>
        internal ColumnChart2D()
            : base()
        {

        }

        #endregion

        #region Properties

        internal override ChartType ChartType
        {
            get
            {
                return ChartType.Column;
            }
        }

        internal override bool IsColorFromPoint
        {
            get
            {
                return false;
            }
        }

        internal override bool IsClustered
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Methods

        #region Override

        internal override void Refresh()
        {
            Draw();
        }

        protected override void DrawWithException()
        {
            ClearRemovedPoints();

            int clusteredCount = 0;
            int clusteredCountBefore = 0;
            // The layer-aware count is only possible when the whole control, scene, grid area,
            // layer list and series list are present. Otherwise the fallback below counts column
            // series in this series list alone.
            if (this.ChartControl != null && this.ChartControl.Scene != null
                   && this.ChartControl.Scene.GridArea != null
                   && this.ChartControl.Scene.GridArea.ChartLayers != null
                   && this.ChartControl.Series != null)
            {
                // The scan stops at this object's own layer, so clusteredCountBefore counts only
                // column series from layers that come earlier in ChartLayers.
                for (int i = 0; i < this.ChartControl.Scene.GridArea.ChartLayers.Count; i++)
                {
                    ChartLayerViewer chartLayerViewer = this.ChartControl.Scene.GridArea.ChartLayers[i];
                    if (chartLayerViewer == this.ChartLayerViewer)
                    {
                        break;
                    }
                    // Adds up the column series on the same x axis of every layer before this one
                    // to get where this layer's first slot begins in the cluster.
                    foreach (Series prevSeries in chartLayerViewer.Series)
                    {
                        if (prevSeries.ChartType == ChartType.Column
                            && prevSeries.ChartSeries != null
                            && prevSeries.ChartSeries.AxisX == this.AxisX)
                        {
                            clusteredCountBefore++;
                        }
                    }
                }

                // clusteredCount spans every series on the control that is a column on this same X
                // axis, across all layers, so all layers share one set of slots.
                for (int i = 0; i < this.ChartControl.Series.Count; i++)
                {
                    Series curSeries = this.ChartControl.Series[i];
                    if (curSeries.ChartType == ChartType.Column
                        && curSeries.ChartSeries != null
                        && curSeries.ChartSeries.AxisX == this.AxisX)
                    {
                        clusteredCount++;
                    }
                }
            }
            else
            {
                foreach (Series curSeries in this.Series)
                {
                    if (curSeries.ChartType == ChartType.Column)
                    {
                        clusteredCount++;
                    }
                }
            }

            double pointWidth = ColumnChart2D.FindClusterPointWidth(ChartType.Column, Series, _width);

            int seriesCount = Series.Count;
            // Each series gets an equal share of the cluster width. For example, a width of 0.8
            // with 4 column series gives slots 0.2 units wide.
            double eachClusteredPointWidth = pointWidth / clusteredCount;

            // The slot width is converted to pixels as the distance between axis positions 0 and
            // the slot width, so any axis offset cancels out.
            double btwPixelWidth = AxisX.GetPosition(eachClusteredPointWidth) - AxisX.GetPosition(0);

            int numPointsPlotted = 0;

            for (int i = 0; i < seriesCount; i++)
            {
                Series curSeries = this.Series[i];
                if (curSeries.ChartType != ChartType.Column)
                {
                    continue;
                }

                int numPts = curSeries.DataPoints.Count;

                for (int j = 0; j < numPts; j++)
                {
                    DataPoint dataPoint = curSeries.DataPoints[j];
                    // Sign is judged against the axis crossing, not zero. A value equal to the
                    // crossing counts as not positive.
                    bool positive = dataPoint.Value > AxisY.InternalCrossing;

                    double column = j + 1;
                    Rect bounds = new Rect();
                    // numPointsPlotted counts column series already drawn in this layer, and
                    // adding clusteredCountBefore gives this series' global slot number.
                    int cluGroupIndex = numPointsPlotted + clusteredCountBefore;
                    // The cluster is centered on category j + 1. Continuing the 0.8 / 4 example
                    // for j = 0 and slot 2, the left edge is 1 + 2 * 0.2 - 0.4 = 1.2, so the
                    // column spans 1.2 to 1.4.
                    bounds.X = AxisX.GetPosition(column + cluGroupIndex * eachClusteredPointWidth - pointWidth / 2);
                    // Y and Height come from the axis helpers for the point's value, so the
                    // rectangle reaches between the value and the crossing.
                    bounds.Y = AxisY.GetColumnValue(dataPoint.Value);
                    bounds.Width = btwPixelWidth;
                    bounds.Height = AxisY.GetColumnHeight(dataPoint.Value);

                    bool addShape = !RenderedPoints.ContainsKey(dataPoint);
                    if (RefreshRequired || addShape)
                    {
                        AddShape(bounds, positive, dataPoint, curSeries, i, j);
                    }
                    else
                    {
                        UpdateShape(bounds, dataPoint, curSeries, i, j);
                    }
                }
                numPointsPlotted++;
            }
        }

        #endregion

        /// <summary>
        /// Creates the column rectangle at the given bounds, applies styling, an optional grow
        /// animation and the tooltip, and inserts it at the z-order index from GetShapeIndex. The
        /// shape is then recorded in RenderedPoints so later draws update it instead.
        /// </summary>
        protected void AddShape(Rect bounds, bool positive, DataPoint point, Series series, int seriesIndex, int pointIndex)
        {
            DoubleAnimation animation = point.GetDoubleAnimation(series, pointIndex);

            ColumnChartDataPointTemplate shape = new ColumnChartDataPointTemplate();

            shape.Width = bounds.Width;
            shape.Height = bounds.Height;
            shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);

            Canvas.SetLeft(shape, bounds.X);
            Canvas.SetTop(shape, bounds.Top);

            SetShapeParameters(shape, point, series, seriesIndex, pointIndex);

            if (animation != null)
            {
                ScaleTransform transform = new ScaleTransform();
                transform.ScaleX = 1;
                transform.ScaleY = 0;
                // Positive columns grow from their bottom edge and negative ones from their top
                // edge, so each grows out of the crossing line.
                transform.CenterY = bounds.Height;
                if (!positive)
                {
                    transform.CenterY = 0;
                }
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

        protected void UpdateShape(Rect bounds, DataPoint point, Series series, int seriesIndex, int pointIndex)
        {
            var shape = RenderedPoints[point] as ColumnChartDataPointTemplate;

            if (shape == null)
            {
                return;
            }

            shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);

            // Position and width are applied at once; only a change in height is animated.
            Canvas.SetTop(shape, bounds.Y);
            Canvas.SetLeft(shape, bounds.X);
            shape.Width = bounds.Width;

            // Heights are compared rounded to 3 decimals, so tiny floating-point differences do
            // not restart the animation.
            if (Math.Round(shape.Height, 3) != Math.Round(bounds.Height, 3))
            {
                DoubleAnimation animation = point.GetDoubleAnimation(series, pointIndex);
                if (animation != null)
                {
                    Storyboard storyboard = new Storyboard();
                    // The returned animation object is reused with its From and To overwritten to
                    // run from the current height to the new one.
                    animation.From = shape.Height;
                    animation.To = bounds.Height;
                    storyboard.Children.Add(animation);

                    Storyboard.SetTarget(animation, shape);
                    Storyboard.SetTargetProperty(animation, new PropertyPath("Height"));

                    TranslateTransform transform = new TranslateTransform();
                    transform.X = 0;
                    transform.Y = 0;
                    shape.RenderTransform = transform;

                    DoubleAnimation animationy = new DoubleAnimation();
                    animationy.Duration = animation.Duration;
                    // Top is already at its new value, so the shape is offset down by the height
                    // difference and slides back to 0. For example, going from 50 to 80 px, the
                    // offset runs 30 to 0 while height runs 50 to 80, which keeps the bottom edge
                    // fixed throughout.
                    animationy.From = bounds.Height - shape.Height;
                    animationy.To = 0;
                    storyboard.Children.Add(animationy);

                    Storyboard.SetTarget(animationy, transform);
                    Storyboard.SetTargetProperty(animationy, new PropertyPath("Y"));

                    storyboard.Begin();
                }
                else
                {
                    shape.Height = bounds.Height;
                }
            }

            ChartSeries.AttachTooltip(shape, point);

            SetShapeParameters(shape, point, series, seriesIndex, pointIndex);
        }

        #endregion

        #region Static

        /// <summary>
        /// Convenience overload that matches a single chart type by passing it as both types.
        /// </summary>
        internal static double FindClusterPointWidth(ChartType type, SeriesCollection seriesList, double defaultWidth)
        {
            return ColumnChart2D.FindClusterPointWidth(type, type, seriesList, defaultWidth);
        }

        /// <summary>
        /// Returns defaultWidth scaled by the PointWidth of the first series of either type that
        /// has PointWidth set. For example, a default of 0.8 with PointWidth 0.5 gives 0.4. If no
        /// matching series sets it, or the list is empty, defaultWidth is returned unchanged.
        /// </summary>
        internal static double FindClusterPointWidth(ChartType type1, ChartType type2, SeriesCollection seriesList, double defaultWidth)
        {
            double pointWidth = -1;
            int seriesCount = seriesList.Count;
            for (int i = 0; i < seriesCount; i++)
            {
                if (seriesList[i].ChartType != type1 && seriesList[i].ChartType != type2)
                {
                    continue;
                }

                pointWidth = seriesList[i].GetParameterValueDouble(ChartParameterType.PointWidth);

                if (seriesList[i].IsParameterSet(ChartParameterType.PointWidth))
                {
                    return defaultWidth * pointWidth;
                }
            }

            return defaultWidth;
        }

        /// <summary>
        /// Counts the Column-type series in the given list only, without regard to axes or layers.
        /// </summary>
        internal static int GetNumberOfColumnSeries(SeriesCollection seriesList)
        {
            int clusteredCount = 0;
            foreach (Series curSer in seriesList)
            {
                if (curSer.ChartType == ChartType.Column)
                {
                    clusteredCount++;
                }
            }

            return clusteredCount;
        }

        #endregion

    }
}
