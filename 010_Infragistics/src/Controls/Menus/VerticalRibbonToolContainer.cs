using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Allows a collection of <see cref="RibbonToolBase"/> or <see cref="IProvideRibbonTools"/> 
    /// objects to be displayed in a vertical stack. Tools will only be shown if there is enough
    /// height to display them.
    /// </summary>
    public class VerticalRibbonToolContainer : RibbonToolContainer
    {
        #region Base overrides

        /// <summary>
        /// Returns a <see cref="VerticalRibbonToolWrapPanel"/> that will be used to display the 
        /// tools.
        /// </summary>
        /// <returns>A <see cref="VerticalRibbonToolWrapPanel"/></returns>
        protected internal override System.Windows.Controls.Panel ResolvePanel()
        {
            VerticalRibbonToolWrapPanel panel = new VerticalRibbonToolWrapPanel();
            // ToolProvider is set on the vertical panel the same way, linking it to this
            // container.
            panel.ToolProvider = this;
            return panel;
        }

        #endregion //Base overrides
    }
}
