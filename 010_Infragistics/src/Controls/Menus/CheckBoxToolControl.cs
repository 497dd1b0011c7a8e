/*
 * Shows a CheckBoxTool. A mouse click or key activation flips the tool's IsChecked. When the
 * control hears of that change, it raises Checked or Unchecked on the tool and then on the ribbon.
 */
using System.Windows.Automation.Peers;
using Infragistics.AutomationPeers;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// The visual element of a <see cref="CheckBoxTool"/>: a click toggles the tool's IsChecked.
    /// </summary>
    public class CheckBoxToolControl : RibbonToolControl
    {
        public CheckBoxToolControl()
        {
            this.DefaultStyleKey = typeof(CheckBoxToolControl);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CheckBoxToolControlAutomationPeer(this);
        }

        protected override void OnToolPropertyChanged(string propertyName)
        {
            base.OnToolPropertyChanged(propertyName);
            if (propertyName == "IsChecked")
            {
                CheckBoxTool tool = (CheckBoxTool)this.Tool;
                // The first control of the tool to hear the change sets the flag, so any other
                // controls of the same tool skip it and the events fire once. The tool clears the
                // flag after its notification. A disabled tool raises nothing.
                if (tool.IsEnabled && !tool.SupressIsCheckedEvent)
                {
                    tool.SupressIsCheckedEvent = true;
                    if (tool.IsChecked)
                    {
                        tool.OnToolChecked();
                        if (tool.Ribbon != null)
                            tool.Ribbon.OnToolChecked(tool, this);
                    }
                    else
                    {
                        tool.OnToolUnchecked();
                        if (tool.Ribbon != null)
                            tool.Ribbon.OnToolUnchecked(tool, this);
                    }

                    // After a toggle from a drop-down menu, the menu closes only when
                    // CloseSubmenuOnClick is set.
                    if (this.OwnerMenu != null && this.CloseSubmenuOnClick)
                        this.OwnerMenu.CloseDropDown(true);
                }
            }
        }

        protected override void OnToolMouseLeftButtonUp()
        {
            base.OnToolMouseLeftButtonUp();
            CheckBoxTool tool = (CheckBoxTool)this.Tool;
            // Flipping IsChecked here leads back into OnToolPropertyChanged, which raises the
            // events.
            if (tool.IsEnabled)
                tool.IsChecked = !tool.IsChecked;
        }

        /// <summary>
        /// This is the keyboard path. It clears pending key input, returns the ribbon to normal
        /// mode and hides key tips before toggling. It checks the control's IsEnabled, not the
        /// tool's, and always returns false.
        /// </summary>
        protected override bool Activate()
        {
            this.Tool.Ribbon.ClearKeyInput();
            CheckBoxTool tool = (CheckBoxTool)this.Tool;
            if (this.IsEnabled)
            {
                this.RaiseToolClick();
                this.Tool.Ribbon.SetMode(RibbonMode.Normal);
                this.Tool.Ribbon.KeyTipManager.DeactivateKeyTipContainer(this.Tool.Ribbon);
                tool.IsChecked = !tool.IsChecked;
            }
            return false;
        }
    }
}
