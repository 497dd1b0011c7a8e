using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Controls.Menus;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="XamRibbon"/> types to UI automation.
    /// </summary>
    public class XamRibbonAutomationPeer : FrameworkElementAutomationPeer, ISelectionProvider, IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamRibbonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="XamRibbon"/>.</param>
        public XamRibbonAutomationPeer(XamRibbon owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        private XamRibbon OwningRibbon
        {
            get
            {
                return this.Owner as XamRibbon;
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonAutomationPeer"/>.
        /// </summary>
        /// <returns>An AutomationControlType.Custom control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.Custom"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the children. This method is called by <see cref="M:System.Windows.Automation.Peers.AutomationPeer.GetChildren"/>.
        /// </summary>
        /// <returns>A list of child <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // The extra slot reserves room for the application menu peer added after the tabs.
            List<AutomationPeer> automationPeers = new List<AutomationPeer>(this.OwningRibbon.Tabs.Count + 1);

            // With no tabs the ribbon reports no children at all, even when an application menu
            // exists.
            if (this.OwningRibbon.Tabs.Count <= 0)
            {
                return null;
            }

            // Tabs come first, in collection order, and the application menu is last. Clients that
            // walk children by index depend on this order.
            foreach (XamRibbonTabItem ribbonTab in this.OwningRibbon.Tabs)
            {
                // Reuses an existing peer, or creates one, so repeated queries return the same
                // automation element.
                AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(ribbonTab) ?? FrameworkElementAutomationPeer.CreatePeerForElement(ribbonTab);
                if (automationPeer != null)
                {
                    automationPeers.Add(automationPeer);
                }
            }

            // The application menu is optional. It is added only when one is set.
            if (this.OwningRibbon.ApplicationMenu != null)
            {
                XamRibbonApplicationMenu applicationMenu = this.OwningRibbon.ApplicationMenu;
                AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(applicationMenu) ?? FrameworkElementAutomationPeer.CreatePeerForElement(applicationMenu);
              
                if (automationPeer != null)
                {
                    automationPeers.Add(automationPeer);
                }
            }

            return automationPeers;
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
        /// Gets the text label of the <see cref="XamRibbonAutomationPeer"/>.
        /// </summary>
        /// <returns>The text label.</returns>
        protected override string GetNameCore()
        {
            // Prefers any name the base peer supplies, and falls back to the element's Name.
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                name = this.OwningRibbon.Name;
            }

            return name;
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">The Selection control pattern.</param>
        /// <returns>The control pattern.</returns>
        /// <seealso cref="ISelectionProvider"/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // The ribbon answers both Selection, over its tabs, and ExpandCollapse, over its
            // minimized state.
            if (patternInterface == PatternInterface.Selection 
                || patternInterface == PatternInterface.ExpandCollapse)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// Gets the selected child elements. This method is called by <see cref="M:System.Windows.Automation.Peers.AutomationPeer.GetSelection"/>.
        /// <summary>
        /// </summary>
        /// <returns>An array of type <see cref="T:System.Windows.Automation.Provider.IRawElementProviderSimple"/> that contains the selected child elements.</returns>
        public IRawElementProviderSimple[] GetSelection()
        {
            // Returns an empty array when no tab is selected or the selected tab has no peer yet.
            IRawElementProviderSimple[] returnValue = new IRawElementProviderSimple[1];
            foreach (XamRibbonTabItem ribbonTab in this.OwningRibbon.Tabs)
            {
                if (ribbonTab.IsSelected == true)
                {
                    // Only an existing peer is looked up here, so a tab whose peer was never
                    // created is reported as no selection.
                    AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(ribbonTab);
                    if (automationPeer == null)
                    {
                        // Stops at the first selected tab, in keeping with CanSelectMultiple being
                        // false.
                        break;
                    }

                    returnValue[0] = this.ProviderFromPeer(automationPeer);
                    break;
                }
            }

            return returnValue[0] == null ? new IRawElementProviderSimple[0] : returnValue;
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="XamRibbonAutomationPeer"/> can select child items.
        /// </summary>
        /// <seealso cref="ISelectionProvider"/>
        public bool CanSelectMultiple
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="XamRibbonAutomationPeer"/>.
        /// </summary>
        /// <seealso cref="ISelectionProvider"/>
        public bool IsSelectionRequired
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Collapses the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public void Collapse()
        {
            // Collapsed means minimized: Collapse minimizes the ribbon and Expand restores it.
            this.OwningRibbon.IsMinimized = true;
        }

        /// <summary>
        /// Expands the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public void Expand()
        {
            this.OwningRibbon.IsMinimized = false;
        }

        /// <summary>
        /// Gets the state of the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                // Defaults to Expanded, so only an explicit IsMinimized of true reports Collapsed.
                ExpandCollapseState state = ExpandCollapseState.Expanded;
                if (this.OwningRibbon.IsMinimized == true)
                {
                    state = ExpandCollapseState.Collapsed;
                }

                return state;
            }
        }
    }
}
