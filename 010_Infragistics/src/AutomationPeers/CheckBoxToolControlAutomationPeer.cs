using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Controls.Menus;

namespace Infragistics.AutomationPeers
{
    /// <summary>
    /// Exposes <see cref="CheckBoxToolControl"/> types to UI automation.
    /// </summary>
    public class CheckBoxToolControlAutomationPeer : RibbonToolControlAutomationPeer, IToggleProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBoxToolControlAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owning <see cref="CheckBoxToolControl"/>.</param>
        public CheckBoxToolControlAutomationPeer(CheckBoxToolControl owner)
            : base(owner)
        {
            // Repeats the base check so this type states its own precondition.
            if (owner == null)
            {
                throw new System.ArgumentNullException("owner");
            }
        }

        /// <summary>
        /// Gets the control pattern for <see cref="CheckBoxToolControlAutomationPeer"/>.
        /// </summary>
        /// <returns>The CheckBox control pattern.</returns>
        /// <seealso cref="System.Windows.Automation.Peers.AutomationControlType.CheckBox"/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.CheckBox;
        }

        /// <summary>
        /// Gets the control pattern for <see cref="CheckBoxToolControlAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">The Toggle control pattern.</param>
        /// <returns>The control pattern.</returns>
        /// <seealso cref="IToggleProvider"/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only Toggle is answered here. Every other pattern is left to the base peer.
            if (patternInterface == PatternInterface.Toggle)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Toggles the method of the <see cref="CheckBoxToolControlAutomationPeer"/>.
        /// </summary>
        /// <seealso cref="IToggleProvider"/>
        public void Toggle()
        {
            // The "as" cast means a foreign owner makes Toggle do nothing.
            CheckBoxToolControl checkBoxToolControl = this.Owner as CheckBoxToolControl;
            // Toggle only flips between checked and unchecked. The indeterminate state is never
            // set from here.
            if (checkBoxToolControl != null)
            {
                if (checkBoxToolControl.Tool != null)
                {
                    ((CheckBoxTool)checkBoxToolControl.Tool).IsChecked = !((CheckBoxTool)checkBoxToolControl.Tool).IsChecked;
                }
            }
        }

        /// <summary>
        /// Gets the state from the <see cref="CheckBoxToolControl"/> owner.
        /// </summary>
        /// <seealso cref="IToggleProvider"/>
        public ToggleState ToggleState
        {
            get
            {
                // Reports Indeterminate only when no CheckBoxTool is reachable. A tool that is
                // present always reports On or Off.
                CheckBoxToolControl checkBoxToolControl = this.Owner as CheckBoxToolControl;
                if (checkBoxToolControl != null)
                {
                    if (checkBoxToolControl.Tool != null)
                    {
                        // Any value that is not false counts as On.
                        if (((CheckBoxTool)checkBoxToolControl.Tool).IsChecked == false)
                        {
                            return ToggleState.Off;
                        }

                        return ToggleState.On;
                    }
                }

                return ToggleState.Indeterminate;
            }
        }
    }
}
