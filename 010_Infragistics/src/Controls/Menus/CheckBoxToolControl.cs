using System;
using System.Windows;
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

        public event EventHandler<EventArgs> Checked;

        public event EventHandler<EventArgs> Unchecked;

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CheckBoxToolControlAutomationPeer(this);
        }

        protected internal override void EnsureVisualState()
        {
            base.EnsureVisualState();
            CheckBoxTool tool = this.Tool as CheckBoxTool;
            if (tool != null)
                VisualStateManager.GoToState(this, tool.IsChecked ? "Checked" : "Unchecked", false);
        }

        protected override void OnToolPropertyChanged(string propertyName)
        {
            base.OnToolPropertyChanged(propertyName);
            if (propertyName == "IsChecked")
            {
                CheckBoxTool tool = (CheckBoxTool)this.Tool;
                if (tool.IsEnabled && !tool.SupressIsCheckedEvent)
                {
                    tool.SupressIsCheckedEvent = true;
                    if (tool.IsChecked)
                    {
                        tool.OnToolChecked();
                        if (tool.Ribbon != null)
                            tool.Ribbon.OnToolChecked(tool, this);
                        if (this.Checked != null)
                            this.Checked(this, EventArgs.Empty);
                    }
                    else
                    {
                        tool.OnToolUnchecked();
                        if (tool.Ribbon != null)
                            tool.Ribbon.OnToolUnchecked(tool, this);
                        if (this.Unchecked != null)
                            this.Unchecked(this, EventArgs.Empty);
                    }

                    if (this.OwnerMenu != null && this.CloseSubmenuOnClick)
                        this.OwnerMenu.CloseDropDown(true);
                }
            }
        }

        protected override void OnToolMouseLeftButtonUp()
        {
            base.OnToolMouseLeftButtonUp();
            CheckBoxTool tool = (CheckBoxTool)this.Tool;
            if (tool.IsEnabled)
                tool.IsChecked = !tool.IsChecked;
        }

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
