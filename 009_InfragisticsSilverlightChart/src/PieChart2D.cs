/*
 * Draws every series of this chart type, each in an equal-width strip of PlottingPane. Each point
 * becomes a slice built by Arc, with a size set by its share of the series' absolute total and
 * order starting from the top. Exploded points move outward along their middle angle, and slices
 * with a DoubleAnimation grow from the pie centre. Marker text is collected on a separate
 * LabelCanvas, added to the pane last so it sits over the slices. RenderedPoints maps each point
 * to its slice. DoughnutChart2D changes only ChartType and InnerExtent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Draws pie series, each in an equal share of the plotting pane: one slice per data point,
    /// sized by the point's share of the absolute total and starting at the top. A point with the
    /// Exploded parameter is moved out by ExplodedRadius (a fraction of the radius). Points with a
    /// marker get their text on the slice.
    /// </summary>
    internal class PieChart2D : ChartSeries
    {
        internal override ChartType ChartType { get { return ChartType.Pie; } }
        /// <summary>
        /// MarkerSeries skips any series whose chart-series object reports false here; slice text
        /// comes from AddLabel instead.
        /// </summary>
        internal override bool HasMarkers { get { return false; } }
        internal override bool IsColorFromPoint { get { return true; } }
        internal override bool IsScene { get { return false; } }

        /// <summary>Inner radius as a percentage of the outer one; 0 for a pie.</summary>
        internal virtual double InnerExtent { get { return 0; } }

        /// <summary>
        /// Refresh draws the pie straight away.
        /// </summary>
        internal override void Refresh()
        {
            Draw();
        }

        protected override void DrawWithException()
        {
            // The pane and RenderedPoints are reset on each draw, so shapes from the previous draw
            // are not kept.
            PlottingPane.Children.Clear();
            RenderedPoints.Clear();
            // The label canvas is created once, reused on later draws and sized to the pane each
            // time.
            if (LabelCanvas == null)
                LabelCanvas = new Canvas();
            LabelCanvas.Children.Clear();
            LabelCanvas.Width = PlottingPane.Width;
            LabelCanvas.Height = PlottingPane.Height;

            // Only series of this chart type get a strip; other series keep their index but are
            // not drawn.
            int pieCount = 0;
            foreach (Series series in Series)
                if (series.ChartType == ChartType)
                    pieCount++;
            // A pane whose Width or Height is NaN has no size yet, so nothing is drawn.
            if (pieCount == 0 || double.IsNaN(PlottingPane.Width) || double.IsNaN(PlottingPane.Height))
                return;

            // A pane 600 pixels wide with two pies gives strips 300 pixels wide, at X 0 and X 300.
            double cellWidth = PlottingPane.Width / pieCount;
            int pieIndex = 0;
            for (int seriesIndex = 0; seriesIndex < Series.Count; seriesIndex++)
            {
                Series series = Series[seriesIndex];
                if (series.ChartType != ChartType)
                    continue;
                Rect cell = new Rect(cellWidth * pieIndex, 0, cellWidth, PlottingPane.Height);
                DrawPie(series, seriesIndex, cell);
                pieIndex++;
            }
            PlottingPane.Children.Add(LabelCanvas);
        }

        private void DrawPie(Series series, int seriesIndex, Rect cell)
        {
            // Negative values count by their size. A series whose total is 0 draws no slices and
            // no labels.
            double total = 0;
            foreach (DataPoint point in series.DataPoints)
                total += Math.Abs(point.Value);
            if (total == 0)
                return;

            // The pie leaves a tenth of the cell free around it for exploded slices.
            double radius = Math.Min(cell.Width, cell.Height) * 0.45;
            // The radius is 0.45 of the strip's smaller side: a 300 by 400 strip gives 135.
            Point center = RectUtil.GetCenter(cell);
            double startAngle = -90;
            for (int pointIndex = 0; pointIndex < series.DataPoints.Count; pointIndex++)
            {
                DataPoint point = series.DataPoints[pointIndex];
                // Values 1 and 3 give sweeps of 90 and 270 degrees, so the first slice runs from
                // -90 to 0 degrees.
                double sweep = Math.Abs(point.Value) / total * 360;
                double midAngle = MathUtil.Radians(startAngle + sweep / 2);
                Point sliceCenter = center;
                // With ExplodedRadius 0.2 and radius 135, the slice moves 27 pixels out along its
                // middle angle.
                if (point.GetParameterValueBool(series, ChartParameterType.Exploded))
                {
                    double offset = radius * point.GetParameterValueDouble(series, ChartParameterType.ExplodedRadius);
                    sliceCenter = new Point(center.X + offset * Math.Cos(midAngle), center.Y + offset * Math.Sin(midAngle));
                }

                Arc arc = new Arc()
                {
                    Bounds = new Rect(sliceCenter.X - radius, sliceCenter.Y - radius, 2 * radius, 2 * radius),
                    StartAngle = startAngle,
                    EndAngle = startAngle + sweep,
                    InnerExtentStart = InnerExtent,
                    InnerExtentEnd = InnerExtent
                };
                // If CreateShape returns null, the slice is not drawn, but its label is still
                // placed and the start angle still advances.
                Shape shape = arc.CreateShape();
                if (shape != null)
                {
                    SetShapeParameters(shape, point, series, seriesIndex, pointIndex);
                    AttachTooltip(shape, point);
                    DoubleAnimation animation = point.GetDoubleAnimation(series, pointIndex);
                    if (animation != null)
                    {
                        // Both scales start at 0 around the pie centre, not the exploded slice
                        // centre. A clone of the animation drives ScaleY, so the two axes animate
                        // in step.
                        ScaleTransform transform = new ScaleTransform() { ScaleX = 0, ScaleY = 0, CenterX = center.X, CenterY = center.Y };
                        shape.RenderTransform = transform;
                        DoubleAnimation animationY = animation.Clone();
                        Storyboard storyboard = new Storyboard();
                        storyboard.Children.Add(animation);
                        storyboard.Children.Add(animationY);
                        Storyboard.SetTarget(animation, transform);
                        Storyboard.SetTargetProperty(animation, new PropertyPath("ScaleX"));
                        Storyboard.SetTarget(animationY, transform);
                        Storyboard.SetTargetProperty(animationY, new PropertyPath("ScaleY"));
                        storyboard.Begin();
                    }
                    PlottingPane.Children.Add(shape);
                    // The slice is recorded so other code can find the shape drawn for this point.
                    RenderedPoints[point] = shape;
                }

                // The label distance is midway between the inner and outer radius. For radius 135
                // it is 67.5 on a pie and 101.25 on a doughnut.
                AddLabel(point, sliceCenter, midAngle, radius * (100 + InnerExtent) / 200);
                startAngle += sweep;
            }
        }

        /// <summary>Puts the marker text of a point in the middle of its slice.</summary>
        private void AddLabel(DataPoint point, Point center, double angle, double distance)
        {
            // Only points that have a marker get text on their slice.
            Marker marker = point.GetMarker();
            if (marker == null)
                return;
            TextBlock text = MarkerSeries.CreateMarkerTextBlock(marker, point, ChartControl);
            Size size = Platform.GetStringSizePixels(text.Text, text.FontFamily, text.FontSize, text.FontStretch, text.FontStyle, text.FontWeight);
            // The text is centred on the spot that lies distance pixels from the slice centre
            // along the middle angle.
            Canvas.SetLeft(text, center.X + distance * Math.Cos(angle) - size.Width / 2);
            Canvas.SetTop(text, center.Y + distance * Math.Sin(angle) - size.Height / 2);
            LabelCanvas.Children.Add(text);
        }
    }

    /// <summary>
    /// Draws doughnut series: pie slices with the inner half of the radius left open.
    /// </summary>
    internal class DoughnutChart2D : PieChart2D
    {
        internal override ChartType ChartType { get { return ChartType.Doughnut; } }
        /// <summary>
        /// An InnerExtent of 50 leaves the inner half of the radius open.
        /// </summary>
        internal override double InnerExtent { get { return 50; } }
    }
}
