using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// The caption of a <see cref="RibbonGroupControl"/>. The group sets its width while measuring and
    /// measures its template again at once; WPF skips an element whose measure is still valid for the
    /// same size, so a new width also marks the elements between the caption and its group.
    /// </summary>
    public class RibbonGroupCaption : TextBlock
    {
        static RibbonGroupCaption()
        {
            WidthProperty.OverrideMetadata(typeof(RibbonGroupCaption), new FrameworkPropertyMetadata(new PropertyChangedCallback(WidthChanged)));
        }

        private static void WidthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonGroupCaption caption = (RibbonGroupCaption)obj;
            for (UIElement parent = VisualTreeHelper.GetParent(caption) as UIElement; parent != null && parent != caption.TemplatedParent; parent = VisualTreeHelper.GetParent(parent) as UIElement)
                parent.InvalidateMeasure();
        }
    }
}
