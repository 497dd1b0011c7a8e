/*
 * Supplies key tips for menu content by handing the request to the first IKeyTipContainer found
 * below this control. Its own visual subtree is searched first, then the Content object if nothing
 * turned up. Deactivate does nothing and always reports success.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Content control used by menus which provides keytips.
    /// </summary>
    public class KeyTipProvidingContentControl : ContentControl, IKeyTipContainer
    {
        #region IKeyTipContainer Members

        bool IKeyTipContainer.Deactivate()
        {
            return true;
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
            // Searches the control's own visual tree first; the Content object is only searched
            // when no container was found there.
            IKeyTipContainer container = LookForProviders(this);

            if (container != null)
            {
                providers.AddRange(container.GetKeyTipProviders());
            }
            else
            {
                DependencyObject content = this.Content as DependencyObject;
                if (content != null)
                {
                    container = LookForProviders(content);
                }

                if (container != null)
                {
                    providers.AddRange(container.GetKeyTipProviders());
                }
            }

            return providers.ToArray();
        }

        /// <summary>
        /// Checks each node's direct children before going deeper, but descends depth-first, so a
        /// container deep under the first child wins over a shallower one under a later child.
        /// Returns null if none exists.
        /// </summary>
        private IKeyTipContainer LookForProviders(DependencyObject obj)
        {
            FrameworkElement element = obj as FrameworkElement;
            if (element != null)
            {
                // Forces a layout pass so that templated children exist before the visual children
                // are counted.
                element.UpdateLayout();
            }

            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj);

            List<DependencyObject> children = new List<DependencyObject>();
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                IKeyTipContainer container = child as IKeyTipContainer;
                if (container != null)
                {
                    return container;
                }

                children.Add(child);
            }

            foreach (DependencyObject child in children)
            {
                IKeyTipContainer container = LookForProviders(child);
                if (container != null)
                {
                    return container;
                }
            }

            return null;
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return false; }
        }

        #endregion
    }
}
