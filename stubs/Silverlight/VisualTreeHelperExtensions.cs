// Stands in for Silverlight's VisualTreeHelper.FindElementsInHostCoordinates as a C# 14 static
// extension member on WPF's VisualTreeHelper. It hit-tests for real: the point is in host
// coordinates (relative to the root of the main window, what WPF's MouseEventArgs.GetPosition(null)
// gives), and the result is every element of the subtree under that point, topmost first.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public static class VisualTreeHelperExtensions
    {
        extension(VisualTreeHelper)
        {
            /// <summary>
            /// Returns the elements of <paramref name="subtree"/> (itself included) that are under
            /// the point, topmost first; none when the point is outside it or it is not shown.
            /// </summary>
            public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree)
            {
                List<UIElement> found = new List<UIElement>();
                if (subtree == null || !subtree.IsVisible)
                    return found;

                Point? local = ToSubtree(intersectingPoint, subtree);
                if (local == null)
                    return found;

                VisualTreeHelper.HitTest(subtree, null,
                    result =>
                    {
                        for (DependencyObject current = result.VisualHit; current != null; current = VisualTreeHelper.GetParent(current))
                        {
                            UIElement element = current as UIElement;
                            if (element != null && !found.Contains(element))
                                found.Add(element);

                            if (current == subtree)
                                break;
                        }

                        return HitTestResultBehavior.Continue;
                    },
                    new PointHitTestParameters(local.Value));

                return found;
            }
        }

        /// <summary>
        /// Converts a point relative to the host root into the subtree's coordinates: directly when
        /// both are in one visual tree, else through screen coordinates (a subtree in a popup).
        /// </summary>
        private static Point? ToSubtree(Point point, UIElement subtree)
        {
            Visual host = HostRoot(subtree);
            if (host == null)
                return null;

            PresentationSource subtreeSource = PresentationSource.FromVisual(subtree);
            if (subtreeSource == null)
                return null;

            if (subtreeSource.RootVisual == host)
                return host.TransformToDescendant(subtree).Transform(point);

            if (PresentationSource.FromVisual(host) == null)
                return null;

            return subtree.PointFromScreen(host.PointToScreen(point));
        }

        /// <summary>
        /// The root that host coordinates are relative to: the root of the main window, else the
        /// root of the subtree's own window or popup.
        /// </summary>
        private static Visual HostRoot(UIElement subtree)
        {
            Application app = Application.Current;
            if (app != null && app.MainWindow != null)
            {
                PresentationSource source = PresentationSource.FromVisual(app.MainWindow);
                if (source != null)
                    return source.RootVisual;
            }

            PresentationSource own = PresentationSource.FromVisual(subtree);
            return own != null ? own.RootVisual : null;
        }
    }
}
