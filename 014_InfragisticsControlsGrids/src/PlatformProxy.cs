/*
 * Finds the topmost visual element for a dependency object, using its hosting WPF window when
 * there is one and otherwise walking up the visual tree.
 */
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Controls.Grids
{
    internal static class PlatformProxy
    {
        public static UIElement GetRootVisual(DependencyObject dependencyObject)
        {
            UIElement rootVisual= Window.GetWindow(dependencyObject);

            if (rootVisual == null)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
                while (parent != null)
                {
                    // This is overwritten at every step, so the topmost ancestor wins, and the
                    // result is null if that ancestor is not a UIElement.
                    rootVisual = parent as UIElement;
                    parent = VisualTreeHelper.GetParent(parent);
                }
            }

            return rootVisual;
        }
    }
}
