using System;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Controls.Menus;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="ButtonToolControl"/> types to UI automation.
    /// </summary>
    public class ButtonToolControlAutomationPeer : RibbonToolControlAutomationPeer, IInvokeProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonToolControlAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="ButtonToolControl"/>.</param>
        public ButtonToolControlAutomationPeer(ButtonToolControl owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        /// <summary>
        /// Uses an "as" cast, so this is null if the owner is not a ButtonToolControl. The
        /// constructor's parameter type prevents that for peers built here.
        /// </summary>
        private ButtonToolControl OwningButtonTool
        {
            get
            {
                return this.Owner as ButtonToolControl;
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="ButtonToolControlAutomationPeer"/>.
        /// </summary>
        /// <returns>The Button control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.Button"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        /// <summary>
        /// Gets the control pattern for <see cref="ButtonToolControlAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">The Invoke control pattern .</param>
        /// <returns>The control pattern.</returns>
        /// <seealso cref="IInvokeProvider"/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only Invoke is answered here. Other patterns fall through to the base peer, so a
            // button exposes no Toggle or ExpandCollapse.
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Invokes the method of the <see cref="ButtonToolControl"/>.
        /// </summary>
        /// <seealso cref="IInvokeProvider"/>
        public void Invoke()
        {
            // With no tool attached, Invoke does nothing and raises no error to the automation
            // client.
            if (this.OwningButtonTool.Tool != null)
            {
                ((RibbonTool)this.OwningButtonTool.Tool).OnToolClick();
            }
        }
    }
}
