/*
 * Positions a bubble point on its parent canvas from two dependency properties. Whenever Center or
 * Radius changes, the shared change handler moves and resizes the control so it stays centred on
 * Center.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Represents the Bubble data point visual in a bubble chart series.
    /// </summary>
    public class BubbleChartDataPointTemplate : DataPointTemplate
    {
        #region Members

        /// <summary>
        /// Both properties share OnPropertyChanged, so setting either one repositions the bubble
        /// using the current value of the other.
        /// </summary>
        public static readonly DependencyProperty CenterProperty =
            DependencyProperty.Register("Center", typeof(Point), typeof(BubbleChartDataPointTemplate),
            new PropertyMetadata(new Point(0, 0), OnPropertyChanged));

        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("Radius", typeof(double), typeof(BubbleChartDataPointTemplate),
            new PropertyMetadata(default(double), OnPropertyChanged));

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Constructor for object of BubbleChartDataPointTemplate class.
        /// </summary>
        public BubbleChartDataPointTemplate()
        {
            this.DefaultStyleKey = typeof(BubbleChartDataPointTemplate);
        }

        #endregion // Constructor

        #region Properties

        public Point Center
        {
            get { return (Point)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        public double Radius
        {
            get { return (double)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }
        #endregion // Properties

        #region Methods

        #region Private Methods

        /// <summary>
        /// Radius is used as the full diameter. For example, Center (100, 50) and Radius 20 give
        /// left 90, top 40 and size 20 by 20.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BubbleChartDataPointTemplate bubble = d as BubbleChartDataPointTemplate;
            if (bubble != null)
            {
                if (e.Property == RadiusProperty || e.Property == CenterProperty)
                {
                    if (bubble.Center != null)
                    {
                        // A NaN radius leaves the previous position and size untouched.
                        if (!double.IsNaN(bubble.Radius))
                        {
                            Canvas.SetLeft(bubble, bubble.Center.X - bubble.Radius / 2);
                            Canvas.SetTop(bubble, bubble.Center.Y - bubble.Radius / 2);
                            bubble.Width = bubble.Radius;
                            bubble.Height = bubble.Radius;
                        }
                    }
                }
            }
        }
        #endregion // Private Methods

        #endregion // Methods

    }
}
