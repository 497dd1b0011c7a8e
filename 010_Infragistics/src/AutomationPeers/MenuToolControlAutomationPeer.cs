using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Controls.Menus;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="MenuToolControlBase"/> types to UI automation.
    /// </summary>
    public class MenuToolControlAutomationPeer : RibbonToolControlAutomationPeer, IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuToolControlAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="MenuToolControlBase"/>.</param>
        public MenuToolControlAutomationPeer(MenuToolControlBase owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        private MenuToolControlBase OwningMenuToolControl
        {
            get
            {
                return this.Owner as MenuToolControlBase;
            }
        }

        /// <summary>
        /// Null when the owner's Tool is not a MenuToolBase. GetChildrenCore dereferences this
        /// value without a check.
        /// </summary>
        private MenuToolBase OwningMenuTool
        {
            get
            {
                return this.OwningMenuToolControl.Tool as MenuToolBase;
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="MenuToolControlAutomationPeer"/>.
        /// </summary>
        /// <returns>An AutomationControlType.Menu control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.Menu"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Menu;
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <returns>The children.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Capacity is sized to the item count. The result may hold fewer peers, because items
            // without a peer are skipped.
            List<AutomationPeer> automationPeers = new List<AutomationPeer>(this.OwningMenuTool.Items.Count);
            foreach(RibbonTool tool in this.OwningMenuTool.Items)
            {
                RibbonToolBaseControl toolControlBase = tool.GetToolControl();
                // Reuses an existing peer so that repeated tree walks return the same automation
                // element.
                AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(toolControlBase);
                if (automationPeer == null)
                {
                    // Creates a peer only when none exists yet. The result can still be null, for
                    // example for a control without peer support.
                    automationPeer = FrameworkElementAutomationPeer.CreatePeerForElement(toolControlBase);
                }

                if (automationPeer != null)
                {
                    automationPeers.Add(automationPeer);
                }
            }

            return automationPeers;
        }

        /// <summary>
        /// Gets the control pattern for <see cref="MenuToolControlAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">The ExpandCollapse control pattern.</param>
        /// <returns>The control pattern.</returns>
        /// <seealso cref="IExpandCollapseProvider"/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only ExpandCollapse is answered here. Other patterns go to the base peer.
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
            // Expand and Collapse map directly to the drop-down state, so state changes go through
            // the control's own property logic.
            this.OwningMenuToolControl.IsDroppedDown = false;
        }

        /// <summary>
        /// Expands the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public void Expand()
        {
            this.OwningMenuToolControl.IsDroppedDown = true;
        }

        /// <summary>
        /// Gets the state of the control.
        /// </summary>
        /// <seealso cref="IExpandCollapseProvider"/>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                // Any value other than true reports Collapsed. The PartiallyExpanded and LeafNode
                // states are never returned.
                if (this.OwningMenuToolControl.IsDroppedDown == true)
                {
                    return ExpandCollapseState.Expanded;
                }

                return ExpandCollapseState.Collapsed;
            }
        }
    }
}
