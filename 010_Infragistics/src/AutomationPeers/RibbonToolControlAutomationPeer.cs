using System;
using System.Windows.Automation.Peers;
using Infragistics.Controls.Menus;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="RibbonToolControl"/> types to UI automation.
    /// </summary>
    public class RibbonToolControlAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonToolControlAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="RibbonToolControl"/>.</param>
        public RibbonToolControlAutomationPeer(RibbonToolControl owner)
            : base(owner)
        {
            // The base constructor has already run with the owner, so this check only rejects a
            // null owner after the base class has seen it.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="RibbonToolControlAutomationPeer"/>.
        /// </summary>
        /// <returns>The Custom control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.Custom"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Plain ribbon tools report Custom; derived peers override this with a specific
            // control type.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <returns>Name of the class.</returns>
        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a derived control reports its own class name rather than
            // this peer's owner type.
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets the text label of the <see cref="RibbonToolControlAutomationPeer"/>.
        /// </summary>
        /// <returns>The text label.</returns>
        protected override string GetNameCore()
        {
            // Assumes the owner's Tool is a RibbonTool. A null Tool or another tool type throws
            // here instead of yielding an empty name.
            return ((RibbonTool)((RibbonToolControl)this.Owner).Tool).Caption;
        }
    }
}
