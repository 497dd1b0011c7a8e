/*
 * Puts a "Trial Version" label in the bottom-right corner of each element passed in, drawn by an
 * adorner on the element's adorner layer. SetWatermark adds the adorner at once if the element is
 * already loaded; otherwise it waits for Loaded, and the handler unsubscribes itself so it runs
 * only once per call. AddWatermark does nothing when no adorner layer is found, and it skips
 * elements that already carry a watermark. The adorner is drawn again whenever WPF renders it and
 * reads the element's size each time, so the label follows resizing.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Infragistics
{
    /// <summary>
    /// The trial check of the controls: every control passed to <see cref="SetWatermark"/> shows a
    /// trial watermark over itself once it is loaded. Nothing turns it off.
    /// </summary>
    public static class TrialHelper
    {
        /// <summary>
        /// Shows the trial watermark over the element.
        /// </summary>
        public static void SetWatermark(FrameworkElement element)
        {
            // An element that is not loaded yet may not be in a visual tree, so there may be no
            // adorner layer to find until Loaded.
            if (element.IsLoaded)
                AddWatermark(element);
            else
                element.Loaded += Element_Loaded;
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            element.Loaded -= Element_Loaded;
            AddWatermark(element);
        }

        private static void AddWatermark(FrameworkElement element)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(element);
            // Without an adorner layer above the element, nothing is shown, and nothing tries
            // again later.
            if (layer == null)
                return;

            Adorner[] adorners = layer.GetAdorners(element);
            // GetAdorners gives null when the element has no adorners. This loop keeps repeated
            // SetWatermark calls from stacking labels.
            if (adorners != null)
            {
                foreach (Adorner adorner in adorners)
                {
                    if (adorner is WatermarkAdorner)
                        return;
                }
            }

            layer.Add(new WatermarkAdorner(element));
        }

        private sealed class WatermarkAdorner : Adorner
        {
            internal WatermarkAdorner(UIElement adornedElement)
                : base(adornedElement)
            {
                // Clicks and mouse input pass through the label to the control beneath.
                this.IsHitTestVisible = false;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                FormattedText text = new FormattedText("Trial Version", CultureInfo.InvariantCulture,
                    FlowDirection.LeftToRight, new Typeface("Segoe UI"), 14,
                    new SolidColorBrush(Color.FromArgb(0x99, 0x80, 0x80, 0x80)), 1.0);

                Size size = this.AdornedElement.RenderSize;
                // For example, a 200 x 100 element and an 80 x 19 text give (116, 79): 4 px from
                // the right and 2 px from the bottom. On an element smaller than the text, Max
                // pins the label at 0, and it runs past the right or bottom edge.
                drawingContext.DrawText(text, new Point(
                    System.Math.Max(0, size.Width - text.Width - 4),
                    System.Math.Max(0, size.Height - text.Height - 2)));
            }
        }
    }
}
