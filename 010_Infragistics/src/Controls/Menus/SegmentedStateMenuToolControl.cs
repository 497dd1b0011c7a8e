using System;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A ribbon tool that can display a popup which contains other tools. It is functionally identical
    /// to the <see cref="SegmentedMenuToolControl"/> however, the SegmentedStateMenuToolControl has the added benefit of beiing able to display custom 
    /// control templates and is associated with the <see cref="SegmentedStateMenuTool"/> that supports maintaining a checked/unchecked state.
    /// </summary>
    /// <seealso cref="SegmentedStateMenuTool"/>
    /// <seealso cref="SegmentedMenuToolControl"/>
    public class SegmentedStateMenuToolControl : SegmentedMenuToolBaseControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="SegmentedStateMenuToolControl"/>.
        /// </summary>
        public SegmentedStateMenuToolControl()
        {
            this.DefaultStyleKey = typeof(SegmentedStateMenuToolControl);
        }

        #endregion //Constructor

        #region Protected Methods

        #region RaiseToolChecked
        /// <summary>
        /// Called when the <see cref="SegmentedStateMenuTool.Checked"/> event is raised on the tool.
        /// </summary>
        protected virtual void RaiseToolChecked()
        {
            if (null != this.Tool)
            {
                SegmentedStateMenuTool tool = (SegmentedStateMenuTool)this.Tool;
                // Disabled tools change IsChecked silently; the suppress flag keeps a handler that
                // toggles IsChecked from raising events again.
                if (tool.IsEnabled && false == tool.SupressIsCheckedEvent)
                {
                    tool.SupressIsCheckedEvent = true;
                    tool.OnChecked();

                    // Order: tool event, ribbon notification, drop-down close, then the control's
                    // own event.
                    if (null != tool.Ribbon)
                        tool.Ribbon.OnToolChecked(tool, this);

                    if (null != this.OwnerMenu && true == this.CloseSubmenuOnClick)
                        this.OwnerMenu.CloseDropDown(true);

                    if (null != this.Checked)
                        this.Checked(this, EventArgs.Empty);
                }
            }
        }

        #endregion //RaiseToolChecked

        #region RaiseToolUnchecked

        /// <summary>
        /// Called when the <see cref="SegmentedStateMenuTool.Unchecked"/> event is raised on the tool.
        /// </summary>
        protected virtual void RaiseToolUnchecked()
        {
            if (null != this.Tool)
            {
                SegmentedStateMenuTool tool = (SegmentedStateMenuTool)this.Tool;
                if (tool.IsEnabled && false == tool.SupressIsCheckedEvent)
                {
                    tool.SupressIsCheckedEvent = true;
                    tool.OnUnchecked();

                    if (null != tool.Ribbon)
                        tool.Ribbon.OnToolUnchecked(tool, this);

                    if (null != this.OwnerMenu && true == this.CloseSubmenuOnClick)
                        this.OwnerMenu.CloseDropDown(true);

                    if (null != this.Unchecked)
                        this.Unchecked(this, EventArgs.Empty);
                }
            }
        }

        #endregion //RaiseToolUnchecked	
    
        #endregion //Protected Methods

        #region Internal Methods

        #region EnsureVisualState
        internal protected override void EnsureVisualState()
        {
            base.EnsureVisualState();

            if (null != this.Tool)
            {
                // Template must define Checked and Unchecked states.
                if (((SegmentedStateMenuTool)this.Tool).IsChecked)
                    VisualStateManager.GoToState(this, "Checked", true);
                else
                    VisualStateManager.GoToState(this, "Unchecked", true);
            }
        }

        #endregion //EnsureVisualState

        #region RaiseToolClick

        internal override protected void RaiseToolClick()
        {
            base.RaiseToolClick();

            MenuToolBase mt = this.Tool as MenuToolBase;
            // Clicking toggles IsChecked only when enabled and the drop-down panel holds at least
            // one child.
            if (null != mt && mt.IsEnabled && null != this.ItemsPanel && this.ItemsPanel.Children.Count > 0)
            {
                SegmentedStateMenuTool sm = (SegmentedStateMenuTool)this.Tool;
                sm.IsChecked = !sm.IsChecked;
            }
        }
        #endregion //RaiseToolClick	

        #endregion //Internal Methods	

        #region Base Overrides
        
        #region OnToolPropertyChanged

        protected override void OnToolPropertyChanged(string propertyName)
        {
            base.OnToolPropertyChanged(propertyName);

            // The cast assumes Tool is a SegmentedStateMenuTool and Tool is not null here.
            if ("IsChecked" == propertyName)
            {
                SegmentedStateMenuTool tool = (SegmentedStateMenuTool)this.Tool;

                if (tool.IsChecked)
                    this.RaiseToolChecked();
                else
                    this.RaiseToolUnchecked();
            }
        }

        #endregion //OnToolPropertyChanged	
    
        #endregion //Base Overrides	

        #region Events

        #region Checked
        /// <summary>
        /// Occurs when the <see cref="SegmentedStateMenuTool.IsChecked"/> property changes to true.
        /// </summary>
        public event EventHandler<EventArgs> Checked;

        #endregion //Checked	
    
        #region Unchecked
        /// <summary>
        /// Occurs when the <see cref="SegmentedStateMenuTool.IsChecked"/> property changes to false.
        /// </summary>
        public event EventHandler<EventArgs> Unchecked;

        #endregion //Unchecked	
    
        #endregion //Events		
    }
}
