using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Infragistics.Controls.Menus.Primitives;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="RibbonGroupControl"/> types to UI automation.
    /// </summary>
    public class XamRibbonGroupAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamRibbonGroupAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="RibbonGroupControl"/>.</param>
        public XamRibbonGroupAutomationPeer(RibbonGroupControl owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        private RibbonGroupControl OwningRibbonGroup
        {
            get
            {
                return this.Owner as RibbonGroupControl;
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="XamRibbonGroupAutomationPeer"/>.
        /// </summary>
        /// <returns>An AutomationControlType.Group control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.Group"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <returns>The children.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // A null base result is passed on as null rather than as an empty list.
            List<AutomationPeer> peers = base.GetChildrenCore();
            if (peers == null)
            {
                return null;
            }

            List<AutomationPeer> automationPeers = new List<AutomationPeer>();
            foreach (AutomationPeer peer in peers)
            {
                // Keeps only ribbon tool peers, including derived button, check box and menu
                // peers. Template parts such as borders or the caption text are dropped from the
                // tree.
                if (peer is RibbonToolControlAutomationPeer)
                {
                    automationPeers.Add(peer);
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
        /// Gets the text label of the <see cref="XamRibbonGroupAutomationPeer"/>.
        /// </summary>
        /// <returns>The text label.</returns>
        protected override string GetNameCore()
        {
            // Prefers any name the base peer supplies.
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                // Falls back to the group's caption. Assumes Group is set on the control.
                name = this.OwningRibbonGroup.Group.Caption;
            }

            return name;
        }
    }
}
