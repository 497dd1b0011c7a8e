/*
 * Draws one chart layer: the series that share a pair of axes. The layer keeps a plotting pane
 * sized to the whole zoomed axes inside a scroll viewer sized to the grid area. The scroll offset,
 * taken from each axis's scroll position, decides which part of the pane shows. Refresh either
 * rebuilds everything or updates existing shapes, depending on RefreshRequired. A rebuild puts a
 * grid pane first, so gridlines and stripes sit behind the series. It then adds one series group
 * per distinct chart type and registers each group with the grid area. Refresh reads the axes'
 * internal ranges, so the axes must already be calculated. Detach undoes the attachment, and the
 * next Refresh recreates the viewer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// One chart layer: the series drawn against one pair of axes. The layer owns a plotting pane
    /// (as large as the zoomed axes) inside a scroll viewer the size of the grid area; the pane
    /// holds the gridlines and stripes, then one series group per chart type.
    /// </summary>
    internal class ChartLayerViewer
    {
        /// <summary>
        /// _groups holds this layer's series groups, and each is also registered in
        /// GridArea.SeriesGroups. A rebuild and Detach remove them from both lists together.
        /// </summary>
        private readonly SeriesCollection _series = new SeriesCollection();
        private readonly List<SeriesGroup> _groups = new List<SeriesGroup>();
        private Canvas _gridPane;

        internal ChartLayerViewer()
        {
            RefreshRequired = true;
        }

        internal SeriesCollection Series { get { return _series; } }
        internal Axis AxisX { get; set; }
        internal Axis AxisY { get; set; }
        internal XamWebChart ChartControl { get; set; }
        internal GridArea GridArea { get; set; }
        internal bool RefreshRequired { get; set; }
        internal ScrollViewer ScrollViewer { get; private set; }
        internal Canvas PlottingPane { get; private set; }

        private bool IsAxisLayer
        {
            get
            {
                // A layer counts as an axis layer only when its first series is a scene chart type
                // and both axes are set. Only axis layers are sized to the zoomed axes and draw a
                // grid or scroll.
                return Series.Count > 0 && ChartSeries.GetChartAttribute(ChartTypeAttribute.Scene, Series[0].ChartType, false)
                    && AxisX != null && AxisY != null;
            }
        }

        /// <summary>
        /// Draws the layer: a full rebuild of the series groups when RefreshRequired, otherwise an
        /// update of the shapes already drawn; then scrolls the pane to the axes' windows.
        /// </summary>
        internal void Refresh()
        {
            // Nothing is drawn until the layer has a chart and a grid area, and the chart allows
            // refreshing.
            if (ChartControl == null || GridArea == null || !ChartControl.RefreshEnabled)
                return;

            double width = GridArea.ActualWidth;
            double height = GridArea.ActualHeight;
            if (IsAxisLayer)
            {
                // The pane takes the zoomed lengths of both axes. A 400-pixel grid area at a scale
                // of 0.5 gives an 800-pixel pane behind a 400-pixel viewer.
                AxisX.CalculateAxisSize();
                AxisY.CalculateAxisSize();
                width = AxisX.SizeInPixels;
                height = AxisY.SizeInPixels;
            }

            if (ScrollViewer == null)
            {
                PlottingPane = new Canvas();
                ScrollViewer = new ScrollViewer()
                {
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
                    BorderThickness = new Thickness(0),
                    Padding = new Thickness(0),
                    Content = PlottingPane
                };
                // A newly created viewer holds an empty pane, so it always forces a full rebuild.
                RefreshRequired = true;
            }
            ScrollViewer.Width = GridArea.ActualWidth;
            ScrollViewer.Height = GridArea.ActualHeight;
            PlottingPane.Width = width;
            PlottingPane.Height = height;

            if (RefreshRequired || _groups.Count == 0)
            {
                // A rebuild discards every shape and unregisters the old groups before new ones
                // are made, so no group stays on the grid area twice.
                PlottingPane.Children.Clear();
                foreach (SeriesGroup old in _groups)
                    GridArea.SeriesGroups.Remove(old);
                _groups.Clear();
                _gridPane = new Canvas();
                // The grid pane is added as the first child, so it is drawn beneath every series
                // group.
                PlottingPane.Children.Add(_gridPane);
                RefreshGrid();
                foreach (Series series in Series)
                {
                    // Series with the same chart type share one group. Groups are created in the
                    // order their first series appears.
                    SeriesGroup group = FindGroup(series.ChartType);
                    if (group == null)
                    {
                        group = new SeriesGroup()
                        {
                            ChartType = series.ChartType,
                            AxisX = AxisX,
                            AxisY = AxisY,
                            ChartControl = ChartControl,
                            ChartLayerViewer = this,
                            RefreshRequired = true
                        };
                        _groups.Add(group);
                        GridArea.SeriesGroups.Add(group);
                    }
                    group.Add(series);
                }
                foreach (SeriesGroup group in _groups)
                {
                    group.PlottingPane = new Canvas() { Width = width, Height = height };
                    PlottingPane.Children.Add(group.PlottingPane);
                    group.RefreshRequired = true;
                    group.Refresh();
                    // Drawing stops at the first group whose drawing makes the chart report an
                    // exception.
                    if (ChartControl.ExceptionOccurred)
                        return;
                }
            }
            else
            {
                RefreshGrid();
                foreach (SeriesGroup group in _groups)
                {
                    // In the update path the panes are resized but the groups are kept, so a zoom
                    // changes the size without rebuilding.
                    SetPaneSize(group, width, height);
                    // Scatter and point groups always rebuild their series canvas.
                    if (group.ChartType == ChartType.Scatter || group.ChartType == ChartType.Point)
                        group.PlottingPane.Children.Clear();
                    group.RefreshRequired = false;
                    group.Refresh();
                }
            }
            // RefreshRequired is set to true after every draw. The next call therefore rebuilds
            // unless its caller first sets RefreshRequired to false, as the axis scroll callback
            // does.
            RefreshRequired = true;
            ScrollToWindow();
        }

        private SeriesGroup FindGroup(ChartType type)
        {
            foreach (SeriesGroup group in _groups)
                if (group.ChartType == type)
                    return group;
            return null;
        }

        private static void SetPaneSize(SeriesGroup group, double width, double height)
        {
            group.PlottingPane.Width = width;
            group.PlottingPane.Height = height;
            if (group.ChartSeries != null && group.ChartSeries.PlottingPane != null)
            {
                group.ChartSeries.PlottingPane.Width = width;
                group.ChartSeries.PlottingPane.Height = height;
            }
        }

        /// <summary>Moves the scroll viewer to the visible windows of the axes.</summary>
        private void ScrollToWindow()
        {
            if (ScrollViewer == null || !IsAxisLayer)
                return;
            // The offset is the part of the pane before the window: 800 × 1 × (1 − 0.5) = 400
            // shows the right half. Vertically, the same offset from the top shows the lower half,
            // which matches the axis window.
            ScrollViewer.ScrollToHorizontalOffset(AxisX.SizeInPixels * AxisX.ScrollPosition * (1 - AxisX.ScrollScale));
            ScrollViewer.ScrollToVerticalOffset(AxisY.SizeInPixels * AxisY.ScrollPosition * (1 - AxisY.ScrollScale));
        }

        /// <summary>Redraws the data points of every group without rebuilding the groups.</summary>
        internal void UpdatePoints()
        {
            foreach (SeriesGroup group in _groups)
            {
                // Each group is told to update rather than rebuild; the layer's own panes and grid
                // are left as they are.
                group.RefreshRequired = false;
                group.Refresh();
            }
        }

        /// <summary>Redraws the stripes and gridlines of both axes behind the series.</summary>
        internal void RefreshGrid()
        {
            // The grid needs a pane, so it is drawn only after the first rebuild.
            if (_gridPane == null || PlottingPane == null)
                return;
            _gridPane.Children.Clear();
            _gridPane.Width = PlottingPane.Width;
            _gridPane.Height = PlottingPane.Height;
            // The grid is drawn only on an axis layer whose two ranges are both non-empty.
            if (!IsAxisLayer || AxisX.InternalMinimum == AxisX.InternalMaximum || AxisY.InternalMinimum == AxisY.InternalMaximum)
                return;
            // Stripes go first, then minor and then major gridlines, so major lines sit above the
            // others.
            DrawStripes(AxisX);
            DrawStripes(AxisY);
            DrawGridlines(AxisX, AxisX.MinorGridline, false);
            DrawGridlines(AxisY, AxisY.MinorGridline, false);
            DrawGridlines(AxisX, AxisX.MajorGridline, true);
            DrawGridlines(AxisY, AxisY.MajorGridline, true);
        }

        private void DrawGridlines(Axis axis, Gridline gridline, bool major)
        {
            if (gridline == null || gridline.Visibility != Visibility.Visible)
                return;
            gridline.Axis = axis;
            gridline.ChartControl = ChartControl;
            gridline.GridArea = GridArea;
            // Minor gridlines default to half the axis interval. On a 0..50 axis with interval 10,
            // major lines fall at 0, 10 … 50 (six lines) and minor lines every 5 (eleven lines).
            double interval = gridline.Unit > 0 ? gridline.Unit : (major ? axis.InternalInterval : axis.InternalInterval / 2);
            if (interval <= 0)
                return;
            bool horizontal = axis.Orientation == Orientation.Horizontal;
            for (double value = axis.InternalMinimum; value <= axis.InternalMaximum; value += interval)
            {
                // An indexed axis skips lines at its ends, 0 and N + 1, where no point sits.
                if (axis.Indexed && (value == axis.InternalMinimum || value == axis.InternalMaximum))
                    continue;
                double position = axis.GetPosition(value);
                Line line = new Line();
                line.Stroke = gridline.Stroke;
                line.StrokeThickness = gridline.StrokeThickness;
                line.IsHitTestVisible = false;
                if (horizontal)
                {
                    line.X1 = line.X2 = position;
                    line.Y1 = 0;
                    line.Y2 = _gridPane.Height;
                }
                else
                {
                    line.Y1 = line.Y2 = position;
                    line.X1 = 0;
                    line.X2 = _gridPane.Width;
                }
                _gridPane.Children.Add(line);
            }
        }

        /// <summary>
        /// Each stripe group draws a stripe Width units wide every Unit units from the axis minimum
        /// (by default one interval wide, every second interval).
        /// </summary>
        private void DrawStripes(Axis axis)
        {
            if (axis.StripeGroups == null)
                return;
            bool horizontal = axis.Orientation == Orientation.Horizontal;
            foreach (StripeGroup group in axis.StripeGroups)
            {
                group.ChartControl = ChartControl;
                group.Axis = axis;
                // By default the stripes are one interval wide and start every second interval. On
                // a 0..50 axis with interval 10, they cover 0–10, 20–30 and 40–50.
                double unit = group.Unit > 0 ? group.Unit : 2 * axis.InternalInterval;
                double width = group.Width > 0 ? group.Width : axis.InternalInterval;
                if (unit <= 0)
                    continue;
                for (double value = axis.InternalMinimum; value < axis.InternalMaximum; value += unit)
                {
                    // A stripe that would pass the axis maximum is cut off there.
                    double end = Math.Min(value + width, axis.InternalMaximum);
                    double p1 = axis.GetPosition(value);
                    double p2 = axis.GetPosition(end);
                    Stripe stripe = new Stripe() { ChartControl = ChartControl, Axis = axis, IsHitTestVisible = false };
                    if (group.Fill != null) stripe.Fill = group.Fill;
                    if (group.Stroke != null) stripe.Stroke = group.Stroke;
                    stripe.StrokeThickness = group.StrokeThickness;
                    if (horizontal)
                    {
                        Canvas.SetLeft(stripe, Math.Min(p1, p2));
                        stripe.Width = Math.Abs(p2 - p1);
                        stripe.Height = _gridPane.Height;
                    }
                    else
                    {
                        Canvas.SetTop(stripe, Math.Min(p1, p2));
                        stripe.Height = Math.Abs(p2 - p1);
                        stripe.Width = _gridPane.Width;
                    }
                    Animation animation = group.Animation;
                    // With animation enabled, each stripe fades in from fully transparent, using
                    // its group's begin time and duration.
                    if (animation != null && ChartControl.IsAnimationEnabled)
                    {
                        stripe.Opacity = 0;
                        DoubleAnimation fade = new DoubleAnimation() { From = 0, To = 1, BeginTime = animation.BeginTime, Duration = animation.Duration };
                        Storyboard storyboard = new Storyboard();
                        storyboard.Children.Add(fade);
                        Storyboard.SetTarget(fade, stripe);
                        Storyboard.SetTargetProperty(fade, new PropertyPath("Opacity"));
                        storyboard.Begin();
                    }
                    _gridPane.Children.Add(stripe);
                }
            }
        }

        /// <summary>Takes the layer off the grid area.</summary>
        internal void Detach()
        {
            // The viewer is removed from its parent and its content is cleared, so the pane can be
            // placed again later.
            if (ScrollViewer != null)
            {
                XamWebChart.ClearParent(ScrollViewer);
                ScrollViewer.Content = null;
            }
            if (GridArea != null)
                foreach (SeriesGroup group in _groups)
                    GridArea.SeriesGroups.Remove(group);
            _groups.Clear();
            // With the viewer cleared, the next Refresh creates a new one and does a full rebuild.
            ScrollViewer = null;
            PlottingPane = null;
            _gridPane = null;
        }
    }
}
