/*
 * Draws bubble series as BubbleChartDataPointTemplate shapes on the plotting pane, placing each at
 * its X and Y values and sizing it against the largest radius in the series list.
 * DrawWithException first clears shapes of removed points, then computes one pixel scale shared by
 * every bubble. It then walks each bubble series and either creates a shape through AddShape or
 * adjusts the existing one through UpdateShape. RenderedPoints maps each DataPoint to its shape,
 * and that map decides which path a point takes. New shapes can grow in from zero scale, and
 * existing ones can glide to their new center and radius.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    internal class BubbleChart2D : ChartSeries
    {
        internal override ChartType ChartType
        {
            get
            {
                return ChartType.Bubble;
            }
        }

        internal override bool IsColorFromPoint
        {
            get
            {
                return false;
            }
        }
       
        internal override bool IsScatter
        {
            get
            {
                return true;
            }
        }

        internal override bool IsBubble
        {
            get
            {
                return true;
            }
        }

        internal BubbleChart2D()
            : base()
        {

        }

        internal override void Refresh()
        {
            Draw();
        }

        protected override void DrawWithException()
        {
            // Series is read once and used for all indexing below, so every pass of this draw
            // works on the same collection.
            SeriesCollection seriesList = Series;

            // Runs before any shapes are added or updated, so points that no longer exist are not
            // left on screen.
            ClearRemovedPoints();

            int seriesCount = seriesList.Count;

            double x;
            double y; // plot position of cur point to x and y axes
            double radius; // actual pixel radius for the bubble

            // Find the size of each point
            double baseSize = Math.Min(this.AxisX.GetSize(Math.Abs(
                this.AxisX.InternalMaximum - this.AxisX.InternalMinimum) / 3),
                this.AxisY.GetSize(Math.Abs(
                this.AxisY.InternalMaximum - this.AxisY.InternalMinimum) / 3));

            // Find the maximum radius to keep all the bubbles relative to each other
            double maxRadius = FindMaxRadius(seriesList);

            // Iterate through each chart series, iterate through the data source, add a shape, color it
            for (int i = 0; i < seriesCount; i++)
            {
                bool pointsParametersSet = false;
                Series curSeries = seriesList[i];
                if (curSeries.ChartType != ChartType.Bubble) continue;
                int numPts = curSeries.DataPoints.Count;

                for (int j = 0; j < numPts; j++)
                {
                    DataPoint dataPoint = curSeries.DataPoints[j];

                    // Find the plot position of the center of each bubble
                    x = this.AxisX.GetPositionLogarithmic(dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.ValueX));
                    // Each center is mapped through the axes' logarithmic-aware position call, so
                    // the same code serves linear and logarithmic axes.
                    y = this.AxisY.GetPositionLogarithmic(dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.ValueY));

                    // With no usable maximum radius, every bubble collapses to zero size and
                    // nothing is divided by zero.
                    if (maxRadius == 0)
                    {
                        radius = 0;
                    }
                    else
                    {
                        // The radius is scaled so a point whose Radius equals maxRadius gets
                        // exactly baseSize. For example, with baseSize 90 px, maxRadius 30 and a
                        // Radius of 10, the result is 90 / 30 * 10 = 30 px. Negative results are
                        // clamped to 0.
                        radius = baseSize / maxRadius * dataPoint.GetParameterValueDouble(curSeries, ChartParameterType.Radius);
                        if (radius < 0) radius = 0;
                    }

                    // The flag becomes true once any single point in the series has X, Y and
                    // Radius all set. One complete point is enough to suppress the error for the
                    // whole series.
                    if (dataPoint.IsParameterSet(curSeries, ChartParameterType.ValueX) && dataPoint.IsParameterSet(curSeries, ChartParameterType.ValueY)
                        && dataPoint.IsParameterSet(curSeries, ChartParameterType.Radius))
                    {
                        pointsParametersSet = true;
                    }

                    // Draw new shapes
                    bool addShape = !RenderedPoints.ContainsKey(dataPoint);
                    // When RefreshRequired is set, shapes are rebuilt through AddShape even for
                    // points already in RenderedPoints. Otherwise only new points get a shape, and
                    // the rest are updated in place.
                    if (RefreshRequired || addShape)
                    {
                        AddShape(new Point(x, y),
                            radius, dataPoint, curSeries, j, i);
                    }
                    else
                    {
                        UpdateShape(new Point(x, y),
                            radius, dataPoint, curSeries, j, i);
                    }
                }

                // This is checked after all of the series' points have been processed, so a series
                // with no complete point reports the error once. The outer loop then moves on to
                // the next series.
                if (!pointsParametersSet)
                {
                    Exception ex = new InvalidOperationException(SR.GetString("Error_Bubble_Invalid_Data"));
                    ChartControl.ErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Builds a new bubble shape, wires its tooltip and optional grow-in animation, and inserts
        /// it at the z-order slot given by GetShapeIndex. It then records the shape in
        /// RenderedPoints, which later lets UpdateShape find it.
        /// </summary>
        protected void AddShape(Point center, double radius, DataPoint point, Series series, int pointIndex, int seriesIndex)
        {
            BubbleChartDataPointTemplate shape = new BubbleChartDataPointTemplate();

            shape.Center = center;
            shape.Radius = radius;
            shape.Width = shape.Height = radius;

            SetShapeParameters(shape, point, series, seriesIndex, pointIndex);

            DoubleAnimation animationX = point.GetDoubleAnimation(series, pointIndex);
            DoubleAnimation animationY = point.GetDoubleAnimation(series, pointIndex);

            // An animation is only set up when the point supplies one, and both scales start at 0,
            // so the bubble grows from nothing to full size.
            if (animationX != null)
            {
                ScaleTransform transform = new ScaleTransform();
                transform.ScaleX = 0;
                transform.ScaleY = 0;
                // The element's width and height are both radius, so (radius/2, radius/2) is the
                // middle of its box and the bubble scales out from its center.
                transform.CenterX = radius / 2;
                transform.CenterY = radius / 2;
                shape.RenderTransform = transform;

                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(animationX);
                storyboard.Children.Add(animationY);


                Storyboard.SetTarget(animationX, transform);
                Storyboard.SetTargetProperty(animationX, new PropertyPath("ScaleX"));

                Storyboard.SetTarget(animationY, transform);
                Storyboard.SetTargetProperty(animationY, new PropertyPath("ScaleY"));

                storyboard.Begin();
            }

            ChartSeries.AttachTooltip(shape, point);

            // GetShapeIndex decides where in PlottingPane.Children the shape is placed, which sets
            // how it overlaps shapes of other points and series.
            PlottingPane.Children.Insert(GetShapeIndex(seriesIndex, pointIndex), shape);

            RenderedPoints.Add(point, shape);
        }

        /// <summary>
        /// Looks up the shape already stored for the point in RenderedPoints, refreshes its styling
        /// and tooltip, and then moves it to the new center and radius.
        /// </summary>
        protected void UpdateShape(Point center, double radius, DataPoint point, Series series, int pointIndex, int seriesIndex)
        {
            BubbleChartDataPointTemplate shape = (RenderedPoints[point]) as BubbleChartDataPointTemplate;

            SetShapeParameters(shape, point, series, seriesIndex, pointIndex);

            ChartSeries.AttachTooltip(shape, point);

            DoubleAnimation animationX = point.GetDoubleAnimation(series, pointIndex);

            // With an animation, the motion starts from the shape's current Center and Radius, so
            // the bubble moves on from wherever it is drawn now.
            if (animationX != null)
            {
                Storyboard storyboard = new Storyboard();

                PointAnimation centerAnimation = new PointAnimation();
                centerAnimation.From = shape.Center;
                centerAnimation.To = center;
                // The center animation borrows the point animation's duration, while the radius
                // animation below always runs for a fixed one second.
                centerAnimation.Duration = animationX.Duration;
                storyboard.Children.Add(centerAnimation);

                Storyboard.SetTarget(centerAnimation, shape);
                Storyboard.SetTargetProperty(centerAnimation, new PropertyPath("Center"));


                DoubleAnimation radiusAnimation = new DoubleAnimation();
                radiusAnimation.From = shape.Radius;
                radiusAnimation.To = radius;

                radiusAnimation.Duration = new Duration(TimeSpan.FromSeconds(1));
                storyboard.Children.Add(radiusAnimation);

                Storyboard.SetTarget(radiusAnimation, shape);
                Storyboard.SetTargetProperty(radiusAnimation, new PropertyPath("Radius"));


                storyboard.Begin();
            }
            else
            {
                // Without an animation, the new center and radius are applied at once.
                shape.Center = center;
                shape.Radius = radius;
            }
        }
    }
}
