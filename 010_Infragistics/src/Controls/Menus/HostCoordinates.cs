using System.Windows;
using System.Windows.Media;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// What Silverlight's TransformToVisual(null) gives: the transform from an element to the
    /// application's root visual. In WPF a popup's content is a visual tree of its own, so for an
    /// element in a popup the offset is found through screen coordinates.
    /// </summary>
    internal static class HostCoordinates
    {
        internal static GeneralTransform TransformToHost(this UIElement element)
        {
            UIElement root = Application.Current != null ? Application.Current.RootVisual : null;
            if (root == null || element == root)
                return Transform.Identity;

            if (root.IsAncestorOf(element))
                return element.TransformToVisual(root);

            if (PresentationSource.FromVisual(element) == null || PresentationSource.FromVisual(root) == null)
                return Transform.Identity;

            Point offset = root.PointFromScreen(element.PointToScreen(new Point()));
            return new TranslateTransform(offset.X, offset.Y);
        }

        /// <summary>
        /// The transform from an element to another visual, both measured from the root visual as
        /// above, so it also holds when one of them sits in a popup.
        /// </summary>
        internal static GeneralTransform TransformToHost(this UIElement element, UIElement visual)
        {
            Point offset = element.TransformToHost().Transform(new Point());
            Point origin = visual.TransformToHost().Transform(new Point());
            return new TranslateTransform(offset.X - origin.X, offset.Y - origin.Y);
        }
    }
}
