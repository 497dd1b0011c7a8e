/*
 * TickMark and Gridline hold the look of an axis's tick marks and gridlines as dependency
 * properties, and each class routes changes to all its properties through one static callback. A
 * tick mark change refreshes the panel of the owning axis. A gridline change asks the chart for
 * the layers that show its axis and refreshes the grid of each one. Until the internal Axis or
 * ChartControl links are set, a change only stores the new value and redraws nothing.
 */
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Settings of an axis's major or minor tick marks.
    /// </summary>
    public class TickMark : DependencyObject
    {
        /// <summary>
        /// All seven TickMark properties register the same OnPropertyChanged, so a change to any of
        /// them, even one that does not affect the drawing, triggers a panel refresh once the axis
        /// is linked.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(double), typeof(TickMark), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(TickMark), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(TickMark), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(TickMark), new PropertyMetadata(1.0, OnPropertyChanged));
        /// <summary>
        /// A default of 1 keeps the default mark length; for example, 2 draws marks twice as long
        /// and 0.5 half as long.
        /// </summary>
        public static readonly DependencyProperty TickMarkSizeProperty = DependencyProperty.Register("TickMarkSize", typeof(double), typeof(TickMark), new PropertyMetadata(1.0, OnPropertyChanged));
        public static readonly DependencyProperty TickMarkStyleProperty = DependencyProperty.Register("TickMarkStyle", typeof(Style), typeof(TickMark), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(TickMark), new PropertyMetadata(Visibility.Visible, OnPropertyChanged));

        /// <summary>Gets or sets the interval between tick marks; 0 uses the axis interval (half of it for minor ticks).</summary>
        public double Unit { get { return (double)GetValue(UnitProperty); } set { SetValue(UnitProperty, value); } }
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
        /// <summary>Gets or sets the length of the marks as a multiple of the default length.</summary>
        public double TickMarkSize { get { return (double)GetValue(TickMarkSizeProperty); } set { SetValue(TickMarkSizeProperty, value); } }
        public Style TickMarkStyle { get { return (Style)GetValue(TickMarkStyleProperty); } set { SetValue(TickMarkStyleProperty, value); } }
        public Visibility Visibility { get { return (Visibility)GetValue(VisibilityProperty); } set { SetValue(VisibilityProperty, value); } }

        /// <summary>
        /// The callback reads this link; while it is null, changes to a tick mark are stored but
        /// never drawn.
        /// </summary>
        internal Axis Axis { get; set; }
        /// <summary>
        /// The tick mark's callback does not read this link; only Axis decides whether a refresh
        /// happens.
        /// </summary>
        internal XamWebChart ChartControl { get; set; }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TickMark tickMark = (TickMark)d;
            // Both checks are needed: Axis is null before the tick mark is attached, and AxisPanel
            // can be null before the axis has a panel. Only the axis panel is redrawn, not the
            // whole chart.
            if (tickMark.Axis != null && tickMark.Axis.AxisPanel != null)
                tickMark.Axis.AxisPanel.Refresh();
        }
    }

    /// <summary>
    /// Settings of an axis's major or minor gridlines, drawn across the plotting area.
    /// </summary>
    public class Gridline : DependencyObject
    {
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(double), typeof(Gridline), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Gridline), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 204, 204, 204)), OnPropertyChanged));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Gridline), new PropertyMetadata(1.0, OnPropertyChanged));
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(Gridline), new PropertyMetadata(Visibility.Visible, OnPropertyChanged));

        /// <summary>Gets or sets the interval between gridlines; 0 uses the axis interval (half of it for minor gridlines).</summary>
        public double Unit { get { return (double)GetValue(UnitProperty); } set { SetValue(UnitProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
        public Visibility Visibility { get { return (Visibility)GetValue(VisibilityProperty); } set { SetValue(VisibilityProperty, value); } }

        /// <summary>
        /// The callback passes this to GetChartLayers as it stands, so the chart chooses which
        /// layers it returns, even when Axis is null.
        /// </summary>
        internal Axis Axis { get; set; }
        internal XamWebChart ChartControl { get; set; }
        /// <summary>
        /// The gridline's callback does not read GridArea.
        /// </summary>
        internal GridArea GridArea { get; set; }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Gridline gridline = (Gridline)d;
            // Nothing is redrawn before the gridline is linked to a chart, or after the chart has
            // flagged an exception.
            if (gridline.ChartControl == null || gridline.ChartControl.ExceptionOccurred)
                return;
            // A null list means no layers, so nothing is refreshed. Each returned layer redraws
            // only its grid.
            System.Collections.Generic.List<ChartLayerViewer> layers = gridline.ChartControl.GetChartLayers(gridline.Axis);
            if (layers != null)
                foreach (ChartLayerViewer layer in layers)
                    layer.RefreshGrid();
        }
    }
}
