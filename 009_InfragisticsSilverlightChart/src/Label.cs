using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// An axis label. The axis's own Label holds the settings (font, angle, format, distance,
    /// auto resizing) that the axis pane copies onto each label it draws.
    /// </summary>
    public class Label : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Label), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(Label), new PropertyMetadata(TextAlignment.Right));
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(Label), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty AutoResizeProperty = DependencyProperty.Register("AutoResize", typeof(bool), typeof(Label), new PropertyMetadata(true, OnPropertyChanged));
        public static readonly DependencyProperty DistanceFromAxisProperty = DependencyProperty.Register("DistanceFromAxis", typeof(double), typeof(Label), new PropertyMetadata(1.0, OnPropertyChanged));
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(string), typeof(Label), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty LabelStyleProperty = DependencyProperty.Register("LabelStyle", typeof(Style), typeof(Label), new PropertyMetadata(null, OnPropertyChanged));

        public Label()
        {
            DefaultStyleKey = typeof(Label);
        }

        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        public TextAlignment TextAlignment { get { return (TextAlignment)GetValue(TextAlignmentProperty); } set { SetValue(TextAlignmentProperty, value); } }
        /// <summary>Gets or sets the rotation of the labels in degrees.</summary>
        public double Angle { get { return (double)GetValue(AngleProperty); } set { SetValue(AngleProperty, value); } }
        /// <summary>Gets or sets whether labels shrink (down to 8 points) and are cut to fit an interval.</summary>
        public bool AutoResize { get { return (bool)GetValue(AutoResizeProperty); } set { SetValue(AutoResizeProperty, value); } }
        /// <summary>Gets or sets the distance from the axis in units of 5 pixels.</summary>
        public double DistanceFromAxis { get { return (double)GetValue(DistanceFromAxisProperty); } set { SetValue(DistanceFromAxisProperty, value); } }
        /// <summary>Gets or sets a composite format with the value as {0}, e.g. "{0:N1}".</summary>
        public string Format { get { return (string)GetValue(FormatProperty); } set { SetValue(FormatProperty, value); } }
        public Style LabelStyle { get { return (Style)GetValue(LabelStyleProperty); } set { SetValue(LabelStyleProperty, value); } }

        internal Axis Axis { get; set; }
        internal XamWebChart ChartControl { get; set; }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Label label = (Label)d;
            if (label.Axis != null && label.Axis.AxisPanel != null)
                label.Axis.AxisPanel.Refresh();
        }
    }
}
