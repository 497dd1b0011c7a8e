/*
 * Draws two lines across the grid area that follow the pointer. The two lines are created once,
 * styled from this object's dependency properties and added to the grid area's RootElement panel.
 * UpdateByCursor stores the pointer position, and Place moves the lines to it; SetupCrosshairSizes
 * stretches them to the grid area's actual size. Show uses Enabled, Visible and DisplayMode to
 * decide which lines belong in the panel. Once GridArea is set, a change to any of the four
 * properties runs Show again. Until GridArea and its RootElement exist, Show does nothing.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Lines across the grid area that follow the mouse pointer, when Enabled.
    /// </summary>
    public class Crosshairs : DependencyObject
    {
        /// <summary>
        /// All four properties use OnPropertyChanged, so any change to them restyles, resizes and
        /// re-places the lines through Show.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled", typeof(bool), typeof(Crosshairs), new PropertyMetadata(false, OnPropertyChanged));
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode", typeof(CrosshairDisplayMode), typeof(Crosshairs), new PropertyMetadata(CrosshairDisplayMode.Both, OnPropertyChanged));
        /// <summary>
        /// The default Gray brush is one instance created with the metadata, so every Crosshairs
        /// that keeps the default shares it.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Crosshairs), new PropertyMetadata(new SolidColorBrush(Colors.Gray), OnPropertyChanged));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Crosshairs), new PropertyMetadata(1.0, OnPropertyChanged));

        /// <summary>
        /// Both lines are created together in EnsureLines, so a null check on _vertical alone tells
        /// whether either line exists.
        /// </summary>
        private Line _vertical;
        private Line _horizontal;

        public bool Enabled { get { return (bool)GetValue(EnabledProperty); } set { SetValue(EnabledProperty, value); } }
        public CrosshairDisplayMode DisplayMode { get { return (CrosshairDisplayMode)GetValue(DisplayModeProperty); } set { SetValue(DisplayModeProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }

        internal GridArea GridArea { get; set; }
        /// <summary>True while the mouse is over the grid area.</summary>
        internal bool Visible { get; set; }
        /// <summary>
        /// The last pointer position in grid-area coordinates; it starts at 0,0 and is kept while
        /// the lines are absent, so Place can apply it once they exist.
        /// </summary>
        internal double ScreenX { get; private set; }
        internal double ScreenY { get; private set; }

        private void EnsureLines()
        {
            // The lines are created only on the first call; later calls only copy the current
            // stroke onto them.
            if (_vertical == null)
            {
                _vertical = new Line() { IsHitTestVisible = false };
                _horizontal = new Line() { IsHitTestVisible = false };
            }
            // The stroke is copied on every call, so a new Stroke or StrokeThickness reaches the
            // lines the next time SetupCrosshairSizes runs.
            foreach (Line line in new Line[] { _vertical, _horizontal })
            {
                line.Stroke = Stroke;
                line.StrokeThickness = StrokeThickness;
            }
        }

        /// <summary>Sizes the lines to the grid area.</summary>
        internal void SetupCrosshairSizes()
        {
            if (GridArea == null)
                return;
            EnsureLines();
            // The vertical line spans the full height: for a grid area 300 pixels high it runs
            // from Y 0 to Y 300, and Place sets its X.
            _vertical.Y1 = 0;
            _vertical.Y2 = GridArea.ActualHeight;
            _horizontal.X1 = 0;
            _horizontal.X2 = GridArea.ActualWidth;
            // Place puts the freshly sized lines back at the last pointer position.
            Place();
        }

        /// <summary>Moves the lines to the pointer position in grid-area coordinates.</summary>
        internal void UpdateByCursor(Point position)
        {
            ScreenX = position.X;
            ScreenY = position.Y;
            Place();
        }

        private void Place()
        {
            if (_vertical == null)
                return;
            // Equal end coordinates make the lines straight; a pointer at (120, 45) gives a
            // vertical line at X 120 and a horizontal line at Y 45.
            _vertical.X1 = _vertical.X2 = ScreenX;
            _horizontal.Y1 = _horizontal.Y2 = ScreenY;
        }

        /// <summary>Puts the lines on the grid area when enabled and the pointer is over it.</summary>
        internal void Show()
        {
            if (GridArea == null || GridArea.RootElement == null)
                return;
            // If the crosshairs are disabled or the pointer has left the grid area, the lines are
            // taken off and nothing is added.
            if (!Enabled || !Visible)
            {
                Hide();
                return;
            }
            // This also creates the lines if they do not exist yet, so the Add calls below never
            // receive null.
            SetupCrosshairSizes();
            // The vertical line is dropped only in Horizontal mode and the horizontal line only in
            // Vertical mode, so Both shows the two lines.
            Add(_vertical, DisplayMode != CrosshairDisplayMode.Horizontal);
            Add(_horizontal, DisplayMode != CrosshairDisplayMode.Vertical);
        }

        /// <summary>
        /// A hidden line is removed from the panel; a shown line is added only when the panel does
        /// not already hold it.
        /// </summary>
        private void Add(Line line, bool shown)
        {
            if (!shown)
            {
                GridArea.RootElement.Children.Remove(line);
                return;
            }
            if (!GridArea.RootElement.Children.Contains(line))
            {
                // ClearParent is called first because a Silverlight element can have only one
                // parent panel at a time.
                XamWebChart.ClearParent(line);
                GridArea.RootElement.Children.Add(line);
            }
        }

        internal void Hide()
        {
            // If the lines were never created, there is nothing to take off.
            if (_vertical == null)
                return;
            XamWebChart.ClearParent(_vertical);
            XamWebChart.ClearParent(_horizontal);
        }

        /// <summary>
        /// Before GridArea is assigned, property changes have no effect on the lines.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Crosshairs crosshairs = (Crosshairs)d;
            if (crosshairs.GridArea != null)
                crosshairs.Show();
        }
    }
}
