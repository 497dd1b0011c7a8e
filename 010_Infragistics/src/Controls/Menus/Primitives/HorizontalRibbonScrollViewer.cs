/*
 * Scrolls content that is wider than the viewer sideways by shifting it with a TranslateTransform
 * while arranging, with the overflow clipped away. ArrangeOverride records the viewport width and
 * the content's actual width, clamps ScrollPosition into the range 0 to extent minus viewport,
 * shifts the content by the negated position, and shows each scroll button only when there is room
 * to scroll that way. The button clicks move ScrollPosition by ScrollStep, and its change callback
 * invalidates arrange, so the next arrange pass applies the new offset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Shows its content in the available width; content wider than that is clipped and scrolled
    /// sideways with the LeftScrollButton and RightScrollButton template parts. Used for the tab
    /// headers and for the groups of the selected tab.
    /// </summary>
    [TemplatePart(Name = "LeftScrollButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "RightScrollButton", Type = typeof(ButtonBase))]
    public class HorizontalRibbonScrollViewer : ContentControl
    {
        /// <summary>Pixels moved by one click of a scroll button.</summary>
        private const double ScrollStep = 100;

        /// <summary>
        /// Taken from the current template in OnApplyTemplate; either may be null when the template
        /// lacks that part.
        /// </summary>
        private ButtonBase _leftButton;
        private ButtonBase _rightButton;
        /// <summary>
        /// Widths from the last arrange pass; RightButton_Click uses them to bound the scroll
        /// before the next arrange happens.
        /// </summary>
        private double _extentWidth;
        private double _viewportWidth;

        public HorizontalRibbonScrollViewer()
        {
            this.DefaultStyleKey = typeof(HorizontalRibbonScrollViewer);
            // Without clipping, the content shifted left by the transform would draw outside the
            // viewer.
            this.ClipToBounds = true;
        }

        #region ScrollPosition

        public static readonly DependencyProperty ScrollPositionProperty = DependencyProperty.Register("ScrollPosition",
            typeof(double), typeof(HorizontalRibbonScrollViewer), new PropertyMetadata(0.0, ScrollPositionChanged));

        /// <summary>
        /// How far, in pixels, the content is scrolled to the left.
        /// </summary>
        public double ScrollPosition
        {
            get { return (double)this.GetValue(ScrollPositionProperty); }
            set { this.SetValue(ScrollPositionProperty, value); }
        }

        /// <summary>
        /// Invalidating arrange is enough because clamping and applying the offset both happen in
        /// ArrangeOverride.
        /// </summary>
        private static void ScrollPositionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((HorizontalRibbonScrollViewer)obj).InvalidateArrange();
        }

        #endregion //ScrollPosition

        public override void OnApplyTemplate()
        {
            // Unhooks the previous template's buttons so that they no longer scroll this viewer
            // after it is templated again.
            if (_leftButton != null)
                _leftButton.Click -= this.LeftButton_Click;
            if (_rightButton != null)
                _rightButton.Click -= this.RightButton_Click;

            base.OnApplyTemplate();

            _leftButton = this.GetTemplateChild("LeftScrollButton") as ButtonBase;
            _rightButton = this.GetTemplateChild("RightScrollButton") as ButtonBase;

            if (_leftButton != null)
                _leftButton.Click += this.LeftButton_Click;
            if (_rightButton != null)
                _rightButton.Click += this.RightButton_Click;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Size size = base.ArrangeOverride(arrangeBounds);

            // Content wider than the viewer is still arranged at its full width, which is then
            // its actual width.
            FrameworkElement content = this.Content as FrameworkElement;
            _viewportWidth = arrangeBounds.Width;
            _extentWidth = content != null ? content.ActualWidth : 0;

            // The furthest scroll allowed. For example, content 500 wide in a 300 viewport gives
            // 200; content narrower than the viewport gives 0, so the position is forced back to
            // 0.
            double max = Math.Max(0, _extentWidth - _viewportWidth);
            if (this.ScrollPosition > max)
                this.ScrollPosition = max;
            else if (this.ScrollPosition < 0)
                this.ScrollPosition = 0;

            if (content != null)
            {
                // An existing TranslateTransform on the content is reused; any other kind of
                // RenderTransform is replaced.
                TranslateTransform transform = content.RenderTransform as TranslateTransform;
                if (transform == null)
                {
                    transform = new TranslateTransform();
                    content.RenderTransform = transform;
                }
                transform.X = -this.ScrollPosition;
            }

            // With the example above, position 0 hides the left button, and position 200 hides the
            // right button because 200 < 200 is false.
            if (_leftButton != null)
                _leftButton.Visibility = this.ScrollPosition > 0 ? Visibility.Visible : Visibility.Collapsed;
            if (_rightButton != null)
                _rightButton.Visibility = this.ScrollPosition < max ? Visibility.Visible : Visibility.Collapsed;

            return size;
        }

        private void LeftButton_Click(object sender, RoutedEventArgs e)
        {
            this.ScrollPosition = Math.Max(0, this.ScrollPosition - ScrollStep);
        }

        private void RightButton_Click(object sender, RoutedEventArgs e)
        {
            // Clamped to the same maximum as ArrangeOverride: position 150 plus 100 with extent
            // 500 and viewport 300 gives min(200, 250) = 200.
            this.ScrollPosition = Math.Min(Math.Max(0, _extentWidth - _viewportWidth), this.ScrollPosition + ScrollStep);
        }
    }
}
