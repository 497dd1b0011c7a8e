using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Marker settings of a series or data point: the shape drawn at each point and the text
    /// (Format) shown beside it, in the marker's font and Foreground.
    /// </summary>
    public class Marker : Control
    {
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(MarkerType), typeof(Marker), new PropertyMetadata(MarkerType.Circle));
        public static readonly DependencyProperty MarkerSizeProperty = DependencyProperty.Register("MarkerSize", typeof(double), typeof(Marker), new PropertyMetadata(1.0));
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Marker), new PropertyMetadata(null));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Marker), new PropertyMetadata(null));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Marker), new PropertyMetadata(1.0));
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(string), typeof(Marker), new PropertyMetadata(null));

        public Marker()
        {
            DefaultStyleKey = typeof(Marker);
        }

        public MarkerType Type { get { return (MarkerType)GetValue(TypeProperty); } set { SetValue(TypeProperty, value); } }
        /// <summary>Gets or sets the marker size as a multiple of 10 pixels.</summary>
        public double MarkerSize { get { return (double)GetValue(MarkerSizeProperty); } set { SetValue(MarkerSizeProperty, value); } }
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
        /// <summary>Gets or sets the marker text as a composite format: {0} is the value, {1} the label, e.g. "{0:N0}".</summary>
        public string Format { get { return (string)GetValue(FormatProperty); } set { SetValue(FormatProperty, value); } }
    }
}
