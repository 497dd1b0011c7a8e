using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Infragistics.Silverlight.Copyright
{
    /// <summary>
    /// The trial check of the chart: every chart shows the trial watermark over itself. There is
    /// no licence that turns it off.
    /// </summary>
    internal static class TrialHelper
    {
        internal static void SetWatermark(Control control)
        {
            control.Loaded += delegate
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(control);
                if (layer == null)
                    return;
                Adorner[] adorners = layer.GetAdorners(control);
                if (adorners != null)
                    foreach (Adorner adorner in adorners)
                        if (adorner is WatermarkAdorner)
                            return;
                layer.Add(new WatermarkAdorner(control));
            };
        }

        private class WatermarkAdorner : Adorner
        {
            internal WatermarkAdorner(UIElement element) : base(element)
            {
                IsHitTestVisible = false;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                FormattedText text = new FormattedText("Trial Version", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface("Segoe UI"), 14, new SolidColorBrush(Color.FromArgb(128, 128, 128, 128)));
                Size size = AdornedElement.RenderSize;
                drawingContext.DrawText(text, new Point(size.Width - text.Width - 4, size.Height - text.Height - 4));
            }
        }
    }
}
