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
    /// Exposes <see cref="XamRibbonContextualTab"/> types to UI automation.
    /// </summary>
    public class XamRibbonContextualTabAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider, ISelectionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamRibbonContextualTabAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="XamRibbonContextualTab"/>.</param>
        public XamRibbonContextualTabAutomationPeer(XamRibbonContextualTab owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        private XamRibbonContextualTab OwningContextualTab
        {
            get
            {
                return this.Owner as XamRibbonContextualTab;
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonContextualTabAutomationPeer"/>.
        /// </summary>
        /// <returns>An AutomationControlType.Tab control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.Tab"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tab;
        }

        /// <summary>
        /// Gets the children. This method is called by <see cref="M:System.Windows.Automation.Peers.AutomationPeer.GetChildren"/>.
        /// </summary>
        /// <returns>A list of child <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Children are the contextual set's own tabs, in collection order. Tabs without a peer
            // are skipped.
            List<AutomationPeer> automationPeers = new List<AutomationPeer>(this.OwningContextualTab.Tabs.Count);
            foreach (XamRibbonTabItem tabItem in this.OwningContextualTab.Tabs)
            {
                AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(tabItem) ?? FrameworkElementAutomationPeer.CreatePeerForElement(tabItem);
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
        /// Gets the text label of the <see cref="XamRibbonContextualTabAutomationPeer"/>.
        /// </summary>
        /// <returns>The text label.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            // Falls back to the element's Name only when the base peer gives no name and Name is
            // not null.
            if (string.IsNullOrEmpty(name) && this.OwningContextualTab.Name != null)
            {
                name = this.OwningContextualTab.Name;
            }

            return name;
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonContextualTabAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">The Selection or ExpandCollapse control pattern.</param>
        /// <returns>The control pattern.</returns>
        /// <seealso cref="IExpandCollapseProvider"/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Selection
                || patternInterface == PatternInterface.ExpandCollapse)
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
            // Collapse and Expand map to the set's visibility, not to a drop-down. Collapsing
            // hides the whole contextual tab set.
            this.OwningContextualTab.IsVisible = false;
        }

        /// <summary>
        /// Expands the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public void Expand()
        {
            this.OwningContextualTab.IsVisible = true;
        }

        /// <summary>
        /// Gets the state of the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                ExpandCollapseState state = ExpandCollapseState.Expanded;
                // Only an explicit IsVisible of false reports Collapsed.
                if (this.OwningContextualTab.IsVisible == false)
                {
                    state = ExpandCollapseState.Collapsed;
                }

                return state;
            }
        }

        /// Gets the selected child elements. This method is called by <see cref="M:System.Windows.Automation.Peers.AutomationPeer.GetSelection"/>.
        /// <summary>
        /// </summary>
        /// <returns>An array of type <see cref="T:System.Windows.Automation.Provider.IRawElementProviderSimple"/> that contains the selected child elements.</returns>
        public IRawElementProviderSimple[] GetSelection()
        {
            // Returns an empty array when no tab in this set is selected or the selected tab has
            // no peer.
            IRawElementProviderSimple[] returnValue = new IRawElementProviderSimple[1];
            foreach (XamRibbonTabItem tabItem in this.OwningContextualTab.Tabs)
            {
                if (tabItem.IsSelected == true)
                {
                    // Only an existing peer is looked up, so a tab whose peer was never created
                    // counts as no selection.
                    AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(tabItem);
                    if (automationPeer == null)
                    {
                        break;
                    }

                    returnValue[0] = this.ProviderFromPeer(automationPeer);
                    // Stops at the first selected tab, in keeping with CanSelectMultiple being
                    // false.
                    break;
                }
            }

            return returnValue[0] == null ? new IRawElementProviderSimple[0] : returnValue;
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="XamRibbonContextualTabAutomationPeer"/> can select child items.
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
        /// Gets a value indicating whether the <see cref="XamRibbonContextualTabAutomationPeer"/>.
        /// </summary>
        /// <seealso cref="ISelectionProvider"/>
        public bool IsSelectionRequired
        {
            get
            {
                return false;
            }
        }
    }
}
