using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Menus.Primitives;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="XamRibbonTabItem"/> types to UI automation.
    /// </summary>
    public class XamRibbonTabItemAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamRibbonTabItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="XamRibbonTabItem"/>.</param>
        public XamRibbonTabItemAutomationPeer(XamRibbonTabItem owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        private XamRibbonTabItem OwningTabItem
        {
            get
            {
                return this.Owner as XamRibbonTabItem;
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonTabItemAutomationPeer"/>.
        /// </summary>
        /// <returns>An AutomationControlType.TabItem control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.TabItem"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TabItem;
        }

        /// <summary>
        /// Gets the children. This method is called by <see cref="M:System.Windows.Automation.Peers.AutomationPeer.GetChildren"/>.
        /// </summary>
        /// <returns>A list of child <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Capacity is sized to the group count. Groups with no resolved control or peer are
            // skipped.
            List<AutomationPeer> automationPeers = new List<AutomationPeer>(this.OwningTabItem.Groups.Count);
            foreach (XamRibbonGroup group in this.OwningTabItem.Groups)
            {
                // A group may not have a realized control yet. Such groups are left out instead of
                // creating one here.
                RibbonGroupControl groupControl = this.OwningTabItem.ResolveGroupControl(group);
                if (groupControl != null)
                {
                    AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(groupControl) ?? FrameworkElementAutomationPeer.CreatePeerForElement(groupControl);
                    if (automationPeer != null)
                    {
                        automationPeers.Add(automationPeer);
                    }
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
        /// Gets the text label of the <see cref="XamRibbonTabItemAutomationPeer"/>.
        /// </summary>
        /// <returns>The text label.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            // Falls back to the header's string form when the base peer gives no name. A null
            // header leaves the name empty.
            if (string.IsNullOrEmpty(name) && this.OwningTabItem.Header != null)
            {
                name = this.OwningTabItem.Header.ToString();
            }

            return name;
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonTabItemAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">The SelectionItem control pattern.</param>
        /// <returns>The control pattern.</returns>
        /// <seealso cref="ISelectionItemProvider"/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.SelectionItem)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Adds the <see cref="XamRibbonTabItem"/> to the selection.
        /// </summary>
        public void AddToSelection()
        {
            // Adding to the selection is treated as selecting, because the ribbon allows one
            // selected tab at a time.
            this.Select();
        }

        /// <summary>
        /// Removes the <see cref="XamRibbonTabItem"/> from the selection.
        /// </summary>
        /// <seealso cref="ISelectionItemProvider"/>
        public void RemoveFromSelection()
        {
            this.OwningTabItem.IsSelected = false;
        }

        /// <summary>
        /// Selects the <see cref="XamRibbonTabItem"/>.
        /// </summary>
        /// <seealso cref="ISelectionItemProvider"/>
        public void Select()
        {
            // Clears every other tab in the ribbon first, so at most one tab stays selected. With
            // no ribbon, only this tab's flag is set.
            XamRibbon ribbon = this.OwningTabItem.Ribbon;
            if (ribbon != null)
            {
                foreach (XamRibbonTabItem ribbonTabItem in ribbon.Tabs)
                {
                    // Skips this tab so that it is not deselected right before it is selected.
                    if (!ribbonTabItem.Equals(this.OwningTabItem))
                    {
                        ribbonTabItem.IsSelected = false;
                    }
                }
            }

            // Set last, so this tab ends up selected after the others are cleared.
            this.OwningTabItem.IsSelected = true;
        }

        /// <summary>
        /// Gets the state of the <see cref="XamRibbonTabItemAutomationPeer"/>.
        /// </summary>
        /// <seealso cref="ISelectionItemProvider"/>
        public bool IsSelected
        {
            get
            {
                return this.OwningTabItem.IsSelected;
            }
        }

        /// <summary>
        /// Gets the <see cref="XamRibbon"/> owner for
        /// </summary>
        /// <seealso cref="ISelectionItemProvider"/>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                // A tab that is not attached to a ribbon has no selection container and reports
                // null.
                if (this.OwningTabItem.Ribbon != null)
                {
                    // Reuses the ribbon's existing peer when there is one, so the container
                    // matches the element that clients already hold.
                    AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(this.OwningTabItem.Ribbon) ?? FrameworkElementAutomationPeer.CreatePeerForElement(this.OwningTabItem.Ribbon);
                    return this.ProviderFromPeer(automationPeer);
                }

                return null;
            }
        }
    }
}
