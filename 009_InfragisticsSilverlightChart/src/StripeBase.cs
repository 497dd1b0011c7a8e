using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Base of a stripe: a band of the plotting area drawn with Fill and Stroke.
    /// </summary>
    public abstract class StripeBase : Control
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(StripeBase), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(32, 0, 0, 0))));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(StripeBase), new PropertyMetadata(null));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(StripeBase), new PropertyMetadata(0.0));

        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
    }

    /// <summary>
    /// Base of a stripe group: stripes Width axis units wide, one every Unit axis units.
    /// </summary>
    public abstract class StripeGroupBase : DependencyObject
    {
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(double), typeof(StripeGroupBase), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(StripeGroupBase), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(StripeGroupBase), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(StripeGroupBase), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(StripeGroupBase), new PropertyMetadata(0.0, OnPropertyChanged));

        /// <summary>Gets or sets the distance from one stripe to the next; 0 uses two axis intervals.</summary>
        public double Unit { get { return (double)GetValue(UnitProperty); } set { SetValue(UnitProperty, value); } }
        /// <summary>Gets or sets the width of a stripe in axis units; 0 uses one axis interval.</summary>
        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }

        /// <summary>
        /// Metadata callback of the group's properties; the redraw itself is done by the
        /// OnPropertyChanged override of the derived group, which every change reaches.
        /// </summary>
        protected static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }

    /// <summary>
    /// The stripe groups of an axis.
    /// </summary>
    public class StripeGroupCollection : ObservableCollection<StripeGroup>
    {
    }
}
