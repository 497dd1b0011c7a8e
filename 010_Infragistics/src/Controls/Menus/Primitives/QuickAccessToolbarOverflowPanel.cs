using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Defines an object that is visually represent the tools in <see cref="XamRibbon.QuickAccessToolbar"/> that could not be
    /// show in the toolbar when the allowed width became restricted.
    /// </summary>
    public class QuickAccessToolbarOverflowPanel : StackPanel, IKeyTipContainer
    {
        #region IKeyTipContainer

        bool IKeyTipContainer.Deactivate()
        {
            return true;
        }
        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            List<IKeyTipProvider> tips = new List<IKeyTipProvider>();

            // Children are visited from last to first, so tips come out in reverse of the panel
            // order, each control followed by the tips it contains.
            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                IKeyTipProvider tip = this.Children[i] as IKeyTipProvider;

                if (tip != null)
                    tips.Add(tip);

                // A child that is also a container adds its nested providers, so tools within
                // groups get key tips as well.
                IKeyTipContainer container = this.Children[i] as IKeyTipContainer;

                if (container != null)
                    tips.AddRange(container.GetKeyTipProviders());
            }

            return tips.ToArray();
        }



        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return false; }
        }

        #endregion


        #region QuickAccessToolbarOverflowPanel

        /// <summary>
        /// Initializes a new <see cref="QuickAccessToolbarOverflowPanel"/>
        /// </summary>
        public QuickAccessToolbarOverflowPanel()
        {
        }

        #endregion
    }
}
