using System;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Represents the UI control representing a <see cref="RadioButtonTool"/> in the <see cref="XamRibbon"/>.
    /// </summary>
    public class RadioButtonToolControl : RibbonToolControl
    {
        #region Member variables

        private Point _location;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RadioButtonToolControl()
        {
            // Selects the default template keyed on this type.
            this.DefaultStyleKey = typeof(RadioButtonToolControl);
        }

        #endregion

        #region Event Handlers

        #region RaiseToolChecked

        /// <summary>
        /// Raises the tool checked event
        /// </summary>
        protected virtual void RaiseToolChecked()
        {
            if (this.Tool != null)
            {
                RadioButtonTool tool = (RadioButtonTool)this.Tool;

                // Disabled tools raise no events. The first control to see a change sets the
                // suppress flag, so other controls for the same tool skip raising until the tool
                // clears it.
                if (tool.IsEnabled && !tool.SupressIsCheckedEvent)
                {
                    tool.SupressIsCheckedEvent = true;
                    tool.OnToolChecked();

                    if (tool.Ribbon != null)
                        tool.Ribbon.OnToolChecked(tool, this);

					// Closes the owning dropdown only when the control is configured to close on
					// click.
					if (this.OwnerMenu != null && this.CloseSubmenuOnClick)
						this.OwnerMenu.CloseDropDown(true); 

                    if (this.Checked != null)
                        this.Checked(this, EventArgs.Empty);
                }
            }
        }

        #endregion //RaiseToolChecked

        #region RaiseToolUnchecked

        /// <summary>
        /// Raises the tool unchecked event
        /// </summary>
        protected virtual void RaiseToolUnchecked()
        {
            if (this.Tool != null)
            {
                RadioButtonTool tool = (RadioButtonTool)this.Tool;

                // Mirrors RaiseToolChecked, sharing the same suppress flag.
                if (tool.IsEnabled && !tool.SupressIsCheckedEvent)
                {
                    tool.SupressIsCheckedEvent = true;
                    tool.OnToolUnchecked();

                    if (tool.Ribbon != null)
                        tool.Ribbon.OnToolUnchecked(tool, this);

					if (this.OwnerMenu != null && this.CloseSubmenuOnClick)
						this.OwnerMenu.CloseDropDown(true); 

                    if (this.Unchecked != null)
                        this.Unchecked(this, EventArgs.Empty);
                }
            }
        }

        #endregion //RaiseToolUnchecked
        #endregion //Event Handlers

        #region Properties

        #region GroupName

        /// <summary>
        /// Returns/sets the name of the group to which the tool belongs.
        /// </summary>
        public string GroupName
        {
            get;
            set;
        }

        #endregion //GroupName

        #endregion //Properties

        #region Events

        #region Checked

        /// <summary>
        /// Event fired when the tool has been checked
        /// </summary>
        public event EventHandler<EventArgs> Checked;

        #endregion //Checked

        #region Unchecked

        /// <summary>
        /// Event fired when the tool has been unchecked.
        /// </summary>
        public event EventHandler<EventArgs> Unchecked;

        #endregion //Unchecked
        #endregion //Events

        #region Methods

        #region Private Members

        #region OnToolPropertyChanged

        /// <summary>
        /// Called when the tool's property is changed
        /// </summary>
        /// <param name="propertyName">The name of the property which has changed</param>
        protected override void OnToolPropertyChanged(string propertyName)
        {
            base.OnToolPropertyChanged(propertyName);

            // Only IsChecked drives the Checked and Unchecked events; other property changes are
            // handled by the base class.
            if (propertyName == "IsChecked")
            {
                RadioButtonTool tool = (RadioButtonTool)this.Tool;

                if (tool.IsChecked)
                    this.RaiseToolChecked();
                else
                    this.RaiseToolUnchecked();
            }
        }

        #endregion //OnToolPropertyChanged

        #region Activate

        /// <summary>
        /// Activates the radio button tool when the mouse is clicked on it, or when the KeyTip
        /// is clicked on.
        /// </summary>
        /// <returns></returns>
        protected override bool Activate()
        {
            // Assumes Tool and Tool.Ribbon are non-null; pending keytip input is cleared even when
            // the control is disabled.
            this.Tool.Ribbon.ClearKeyInput();

            if(this.IsEnabled)
            {
                // Click is raised before the check state flips, so Click handlers see the old
                // IsChecked value.
                this.RaiseToolClick();

                // Leaves keytip mode before toggling, so the ribbon is back to normal mode when
                // the check events fire.
                this.Tool.Ribbon.SetMode(RibbonMode.Normal);

                this.Tool.Ribbon.KeyTipManager.DeactivateKeyTipContainer(this.Tool.Ribbon);

                ((RadioButtonTool)this.Tool).IsChecked = !((RadioButtonTool)this.Tool).IsChecked;

                // A tool activated from the Quick Access Toolbar closes its overflow.
                if (this.Location == ToolLocation.QuickAccessToolbar)
                {
                    if (this.Tool.Ribbon.QuickAccessToolbar != null)
                    {
                        this.Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked = false;
                    }
                }

                // Collapses a dropped-down group so the UI closes after activation.
                if (null != this.GroupControl && this.GroupControl.IsDroppedDown)
                    this.GroupControl.IsDroppedDown = false;

                // Close the overflow menu and the selected tab of a minimized ribbon if visible.
                if (this.Tool.Ribbon != null)
                {
                    if (this.Tool.Ribbon.QuickAccessToolbar != null && this.Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked)
                    {
                        this.Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked = false;
                    }
                    // In a minimized ribbon, clearing the selected tab hides the popped-up tab
                    // content.
                    if (this.Tool.Ribbon.IsMinimized)
                    {
                        this.Tool.Ribbon.TabControl.SelectedTab = null;
                    }
                }
            }

            // Returns the resulting check state, which is false after toggling a checked tool off.
            return ((RadioButtonTool)this.Tool).IsChecked;
        }

        #endregion //Activate

        #region OnToolMouseLeftButtonUp

        /// <summary>
        /// Called when the mouse left button has been released over the <see cref="RadioButtonTool"/>.
        /// </summary>
        protected override void OnToolMouseLeftButtonUp()
        {
            base.OnToolMouseLeftButtonUp();

            RadioButtonTool radioButtonTool = (RadioButtonTool)this.Tool;

            // An empty or null GroupName toggles the state; a named group can only be checked by
            // clicking, never unchecked.
            if (radioButtonTool.IsEnabled)
            {
                // A ribbon radio button tool does not have to be associated with
                // a group so if it's not it should just toggled it's checked state.
                //
                if (string.IsNullOrEmpty(radioButtonTool.GroupName))
                    radioButtonTool.IsChecked = !radioButtonTool.IsChecked;
                else
                    radioButtonTool.IsChecked = true;

                if (null != this.OwnerMenu)
                {
                    // Also clears peers among the owning menu's items, a scope that
                    // IsCheckedChanged does not cover. This assumes OwnerMenu.Tool is a
                    // MenuToolBase.
                    foreach (RibbonToolBase tool in ((MenuToolBase)this.OwnerMenu.Tool).Items)
                    {
                        RadioButtonTool groupRadioTool = tool as RadioButtonTool;
                        if (groupRadioTool != null && groupRadioTool.GroupName == radioButtonTool.GroupName && groupRadioTool != this.Tool)
                        {
                            groupRadioTool.IsChecked = false;
                        }
                    }
                }
            }
        }

        #endregion //OnToolMouseLeftButtonUp

        #endregion //Private Members

        #endregion //Methods
    }
}
