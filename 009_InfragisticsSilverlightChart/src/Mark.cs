using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// A tick mark drawn on an axis pane: a bar <see cref="DefaultLength"/> pixels long (scaled by
    /// the tick mark size) and as thick as its stroke.
    /// </summary>
    public class Mark : Control
    {
        internal const double DefaultLength = 5;

        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Mark), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Mark), new PropertyMetadata(null));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Mark), new PropertyMetadata(1.0));

        public Mark()
        {
            DefaultStyleKey = typeof(Mark);
            Width = DefaultLength;
            Height = 1;
        }

        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
    }
}
