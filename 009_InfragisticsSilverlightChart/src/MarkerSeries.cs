/*
 * Draws the marker shapes, and any marker text, for each series whose chart-series object reports
 * both HasMarkers and IsScene. For each such point it finds the pixel centre as that chart type
 * places the point. Scatter points use their X and Y values, stacked types use running sums, and
 * clustered types use the shape the series' own renderer recorded in RenderedPoints. It then
 * builds a shape for Marker.Type and adds it, with the formatted text above it, to PlottingPane.
 * PieChart2D also calls the static text helpers here to label its slices.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Draws the markers of a series group: a shape of the marker's type at each data point (the
    /// only drawing of point and scatter series) and the marker text when a Format is set.
    /// </summary>
    internal class MarkerSeries : ChartSeries
    {
        /// <summary>Marker size 1 is this many pixels across.</summary>
        private const double BaseSize = 10;

        /// <summary>
        /// This series reports the Point chart type.
        /// </summary>
        internal override ChartType ChartType { get { return ChartType.Point; } }

        internal override void Refresh()
        {
            RefreshRequired = true;
            Draw();
        }

        protected override void DrawWithException()
        {
            // Nothing is drawn until the series collection, pane and both axes are set.
            if (Series == null || PlottingPane == null || AxisX == null || AxisY == null)
                return;
            for (int seriesIndex = 0; seriesIndex < Series.Count; seriesIndex++)
            {
                Series series = Series[seriesIndex];
                // The chart-series object for the series' type is used here only for its flags,
                // and GetCenter uses it too.
                ChartSeries kind = CreateChartSeries(series.ChartType, false);
                if (!kind.HasMarkers || !kind.IsScene)
                    continue;
                for (int pointIndex = 0; pointIndex < series.DataPoints.Count; pointIndex++)
                {
                    DataPoint point = series.DataPoints[pointIndex];
                    // The point is tied to its series before GetMarker and the parameter lookups
                    // that take the series.
                    point.Series = series;
                    Marker marker = GetMarker(point);
                    // A scatter point without a marker gets a default Marker, a circle 10 pixels
                    // across with transparent Foreground, so the point is still drawn.
                    if (marker == null && series.ChartType == ChartType.Scatter)
                        marker = new Marker() { Foreground = new SolidColorBrush(Colors.Transparent) };
                    if (marker == null)
                        continue;
                    Point center = GetCenter(kind, seriesIndex, pointIndex);
                    AddMarker(marker, center, point, series, seriesIndex, pointIndex);
                }
            }
        }

        /// <summary>Pixel position of a data point, as its chart type places it.</summary>
        private Point GetCenter(ChartSeries kind, int seriesIndex, int pointIndex)
        {
            Series series = Series[seriesIndex];
            DataPoint point = series.DataPoints[pointIndex];
            // Scatter points take X from their ValueX parameter on the X axis's logarithmic
            // position and Y from their ValueY parameter.
            if (kind.IsScatter)
            {
                return new Point(AxisX.GetPositionLogarithmic(point.GetParameterValueDouble(series, ChartParameterType.ValueX)),
                    AxisY.GetLineValue(point.GetParameterValueDouble(series, ChartParameterType.ValueY)));
            }
            double value = point.Value;
            // For stacked types the marker sits at the top of the stack up to this series, not at
            // the point's own value.
            if (kind.IsStacked)
                value = GetStackedTop(seriesIndex, pointIndex);
            // Categories use 1-based positions, so point 0 sits at position 1; bar types lay
            // categories along the Y axis.
            double category = (kind.IsBar ? AxisY : AxisX).GetPosition(pointIndex + 1);
            // A clustered column or bar sits in its series' slot of the category: the marker takes
            // the middle of the shape the series' renderer drew for the point.
            FrameworkElement shape;
            // If the renderer has not recorded a shape for the point, the category position from
            // the line above is kept.
            if (kind.IsClustered && series.ChartSeries.RenderedPoints.TryGetValue(point, out shape))
                category = kind.IsBar ? Canvas.GetTop(shape) + shape.Height / 2 : Canvas.GetLeft(shape) + shape.Width / 2;
            // A bar marker takes its value on the X axis and its category on the Y axis; other
            // types swap the two.
            if (kind.IsBar)
                return new Point(AxisX.GetLineValue(value), category);
            return new Point(category, AxisY.GetLineValue(value));
        }

        /// <summary>Running sum of the values on this point's side of zero up to this series.</summary>
        private double GetStackedTop(int seriesIndex, int pointIndex)
        {
            // The sum adds the values on the same side of zero as this point's own value, taken
            // from series 0 up to seriesIndex. With values 3, -2 and 4 at this point: series 2
            // gets 3 + 4 = 7, and series 1 gets -2. A zero counts with the negative side, and
            // series with too few points are skipped.
            double own = Series[seriesIndex].DataPoints[pointIndex].Value;
            double sum = 0;
            for (int i = 0; i < Series.Count; i++)
            {
                if (Series[i].DataPoints.Count <= pointIndex)
                    continue;
                double value = Series[i].DataPoints[pointIndex].Value;
                if ((value > 0) != (own > 0))
                    continue;
                if (i <= seriesIndex)
                    sum += value;
            }
            return sum;
        }

        private void AddMarker(Marker marker, Point center, DataPoint point, Series series, int seriesIndex, int pointIndex)
        {
            // MarkerSize scales the 10-pixel base: a size of 1.5 gives 15 pixels across, with a
            // radius of 7.5.
            double size = BaseSize * marker.MarkerSize;
            double radius = size / 2;
            Shape shape = null;
            switch (marker.Type)
            {
                case MarkerType.Circle:
                    shape = new Ellipse() { Width = size, Height = size };
                    break;
                case MarkerType.Rectangle:
                    shape = new Rectangle() { Width = size, Height = size };
                    break;
                case MarkerType.Triangle:
                    // Triangle and hexagon points are built already placed around center, so they
                    // need no Canvas offset.
                    shape = Polygon(RegularPoints(3, radius, center));
                    break;
                case MarkerType.Hexagon:
                    shape = Polygon(RegularPoints(6, radius, center));
                    break;
                case MarkerType.Star5:
                case MarkerType.Star6:
                case MarkerType.Star7:
                case MarkerType.Star8:
                    // The star's point count is 5 plus the type's offset from Star5. The loop
                    // below shifts each point returned by CreateStarPoints by center.
                    int segments = 5 + (marker.Type - MarkerType.Star5);
                    Point[] star = CreateStarPoints(segments, radius, 0);
                    for (int i = 0; i < star.Length; i++)
                        star[i] = new Point(star[i].X + center.X, star[i].Y + center.Y);
                    shape = Polygon(star);
                    break;
            }
            if (shape != null)
            {
                // Ellipse and Rectangle are placed by their top-left corner: a 10-pixel marker
                // centred at (100, 50) sits at left 95, top 45.
                if (shape is Ellipse || shape is Rectangle)
                {
                    Canvas.SetLeft(shape, center.X - radius);
                    Canvas.SetTop(shape, center.Y - radius);
                }
                // Fill and Stroke are set only when the marker supplies them, and
                // SetShapeParameters runs after them with the point and series.
                if (marker.Fill != null) shape.Fill = marker.Fill;
                if (marker.Stroke != null) shape.Stroke = marker.Stroke;
                shape.StrokeThickness = marker.StrokeThickness;
                SetShapeParameters(shape, point, series, seriesIndex, pointIndex);
                AttachTooltip(shape, point);
                PlottingPane.Children.Add(shape);
            }
            // The text is centred horizontally on the point, and its bottom edge touches the top
            // of the marker.
            if (!string.IsNullOrEmpty(marker.Format))
            {
                TextBlock text = CreateMarkerTextBlock(marker, point, ChartControl);
                Size textSize = Platform.GetStringSizePixels(text.Text, text.FontFamily, text.FontSize, text.FontStretch, text.FontStyle, text.FontWeight);
                Canvas.SetLeft(text, center.X - textSize.Width / 2);
                Canvas.SetTop(text, center.Y - radius - textSize.Height);
                PlottingPane.Children.Add(text);
            }
        }

        private static Polygon Polygon(Point[] points)
        {
            Polygon polygon = new Polygon();
            polygon.Points = new PointCollection(points);
            return polygon;
        }

        /// <summary>
        /// The first corner points straight up, because screen Y grows downward. A triangle of
        /// radius 5 at (0,0) has corners (0,-5), (4.33,2.5) and (-4.33,2.5).
        /// </summary>
        private static Point[] RegularPoints(int corners, double radius, Point center)
        {
            Point[] points = new Point[corners];
            for (int i = 0; i < corners; i++)
            {
                double angle = -Math.PI / 2 + 2 * Math.PI * i / corners;
                points[i] = new Point(center.X + radius * Math.Cos(angle), center.Y + radius * Math.Sin(angle));
            }
            return points;
        }

        /// <summary>The marker text of a point in its marker's font and colour.</summary>
        internal static TextBlock CreateMarkerTextBlock(Marker marker, DataPoint point, XamWebChart chart)
        {
            TextBlock text = new TextBlock();
            // The text comes from CreateMarkerText, which reads the point's own GetMarker rather
            // than the marker passed in here.
            text.Text = CreateMarkerText(chart, point);
            text.FontFamily = marker.FontFamily;
            text.FontSize = marker.FontSize;
            text.FontStretch = marker.FontStretch;
            text.FontStyle = marker.FontStyle;
            text.FontWeight = marker.FontWeight;
            text.Foreground = marker.Foreground;
            // The hit-test setting follows the marker, like the font and Foreground above it.
            text.IsHitTestVisible = marker.IsHitTestVisible;
            return text;
        }

        /// <summary>
        /// The text of a point's marker: its Format with the value as {0} and the label as {1}.
        /// </summary>
        internal static string CreateMarkerText(XamWebChart chart, DataPoint point)
        {
            Marker marker = point.GetMarker();
            // With no marker or no Format, the text is the value in the chart culture. Otherwise
            // the Format is applied: "{0:N0} {1}" with value 12.4 and label Q1 gives "12 Q1".
            if (marker == null || string.IsNullOrEmpty(marker.Format))
                return point.Value.ToString(CultureInfoHelper.CultureToUse);
            return string.Format(CultureInfoHelper.CultureToUse, marker.Format, point.Value, point.Label);
        }
    }
}
