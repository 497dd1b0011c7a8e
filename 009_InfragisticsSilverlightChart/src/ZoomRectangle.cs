using System.Windows;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// The rectangle dragged over the grid area to zoom the axes (see GridArea's mouse handlers).
    /// A Freezable, because the chart's ZoomRectangle property has an instance as its default
    /// value, which WPF accepts only frozen; set a new ZoomRectangle to turn zooming on.
    /// </summary>
    public class ZoomRectangle : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new ZoomRectangle();
        }

        public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled", typeof(bool), typeof(ZoomRectangle), new PropertyMetadata(false));
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(ZoomRectangle), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(64, 7, 108, 176))));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(ZoomRectangle), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 7, 108, 176))));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ZoomRectangle), new PropertyMetadata(1.0));

        public bool Enabled { get { return (bool)GetValue(EnabledProperty); } set { SetValue(EnabledProperty, value); } }
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }

        internal GridArea GridArea { get; set; }
    }
}
