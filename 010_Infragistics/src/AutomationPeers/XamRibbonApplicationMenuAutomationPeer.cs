using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Controls.Menus;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="XamRibbonApplicationMenu"/> types to UI automation.
    /// </summary>
    public class XamRibbonApplicationMenuAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamRibbonApplicationMenuAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="XamRibbonApplicationMenu"/>.</param>
        public XamRibbonApplicationMenuAutomationPeer(XamRibbonApplicationMenu owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        private XamRibbonApplicationMenu OwningApplicationMenu
        {
            get
            {
                return this.Owner as XamRibbonApplicationMenu;
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonApplicationMenuAutomationPeer"/>.
        /// </summary>
        /// <returns>An AutomationControlType.Menu control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.Menu"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Menu;
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <returns>Name of the class.</returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets the text label of the <see cref="XamRibbonApplicationMenuAutomationPeer"/>.
        /// </summary>
        /// <returns>The text label.</returns>
        protected override string GetNameCore()
        {
            // Prefers any name the base peer supplies. The element's Name is used only when that
            // name is null or empty.
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                name = this.OwningApplicationMenu.Name;
            }

            return name;
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonApplicationMenuAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">The ExpandCollapse control pattern.</param>
        /// <returns>The control pattern.</returns>
        /// <seealso cref="IExpandCollapseProvider"/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.ExpandCollapse)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Collapses the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public void Collapse()
        {
            // Collapse and Expand toggle IsOpen, so the menu's own open and close handling runs.
            this.OwningApplicationMenu.IsOpen = false;
        }

        /// <summary>
        /// Expands the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public void Expand()
        {
            this.OwningApplicationMenu.IsOpen = true;
        }
       
        /// <summary>
        /// Gets the state of the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                // Starts as Collapsed, so only an explicit IsOpen of true reports Expanded.
                ExpandCollapseState state = ExpandCollapseState.Collapsed;
                if (this.OwningApplicationMenu.IsOpen == true)
                {
                    state = ExpandCollapseState.Expanded;
                }

                return state;
            }
        }
    }
}
