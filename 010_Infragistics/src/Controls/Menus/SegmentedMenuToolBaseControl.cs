#region Using directives
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Controls.Menus.Primitives;
#endregion

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Provides the base class that defines the control used to present <see cref="SegmentedMenuToolBase"/> derived tools.
    /// </summary>
    public abstract class SegmentedMenuToolBaseControl : MenuToolControlBase
    {
        #region Member Variables

        /// <summary>
        /// Holds the split parts found by the current template. It is rebuilt on each
        /// OnApplyTemplate.
        /// </summary>
        private Collection<FrameworkElement> _splitElements;        
        /// <summary>
        /// The candidate part names, one for each size and location layout. A template may contain
        /// any subset of them.
        /// </summary>
        private Collection<string> _splitTemplateParts;
        private bool _isMouseOverSplitElement = false;
        private bool _isSplitElementPressed = false;
        private bool _isMenuItemMouseOver;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="SegmentedMenuToolBaseControl"/>
        /// </summary>
        protected SegmentedMenuToolBaseControl() 
            : base()
        {
            this._splitElements = new Collection<FrameworkElement>();            
            this._splitTemplateParts = new Collection<string>()
            {
                TemplateParts.AppMenuSplit,
                TemplateParts.AppMenuWithDescripSplit,
                TemplateParts.LargeSplit,
                TemplateParts.MediumSplit,
                TemplateParts.MenuSplit,
                TemplateParts.MenuWithDescripSplit,
                TemplateParts.SmallSplit
            };
        }
        #endregion //Constructor

        #region Properties

            #region Protected Properties

                #region IsMouseOverSplitElement

        /// <summary>
        /// Gets or sets whether the mouse is currently over the split element of the tool.
        /// </summary>
        protected bool IsMouseOverSplitElement
        {
            get
            {
                return this._isMouseOverSplitElement;
            }
            set
            {
                // Visual state is refreshed only on a real change, which avoids redundant state
                // transitions.
                if (this._isMouseOverSplitElement != value)
                {
                    this._isMouseOverSplitElement = value;
                    this.EnsureVisualState();
                }
            }
        }

        #endregion //IsMouseOverSplitElement

                #region IsSplitElementPressed

        /// <summary>
        /// Gets or sets whether the split element is currently being pressed by the user.
        /// </summary>        
        protected bool IsSplitElementPressed
        {
            get
            {
                return this._isSplitElementPressed;
            }
            set
            {
                if (this._isSplitElementPressed != value)
                {
                    this._isSplitElementPressed = value;
                    this.EnsureVisualState();
                }
            }
        }

        #endregion //IsSplitElementPressed
        #region IsMenuItemMouseOver

        /// <summary>
        /// Gets or sets whether the menu item part of the tool is being moused over.
        /// </summary>
        protected bool IsMenuItemMouseOver
        {
            get
            {
                return this._isMenuItemMouseOver;
            }
            set
            {
                if (this._isMenuItemMouseOver != value)
                {
                    this._isMenuItemMouseOver = value;
                    this.EnsureVisualState();
                }
            }
        }

        #endregion //IsMenuItemMouseOver    

        /// <summary>
        /// Gets the collection of elements whose LeftMouseButton up / down events will determine
        /// if the submenu defined by the control should open.
        /// </summary>
        /// 
        /// <remarks>
        /// <para class="note"><b>Note:</b> items are added to this collection during the execution of the 
        /// <see cref="SegmentedMenuToolBaseControl.OnApplyTemplate"/> method by resolving a 0 or more <see cref="FrameworkElement"/>
        /// template parts in the template of the control</para>
        /// </remarks>
        protected internal Collection<FrameworkElement> SplitElements
        {
            get { return this._splitElements; }
        }

                #endregion //Protected Properties

            #region Base class overrides

                #region CloseSubmenuOnClick

        /// <summary cref="MenuToolControlBase.CloseSubmenuOnClick" />
        protected override bool CloseSubmenuOnClick
        {
            get
            {
                // Inside the application menu or a menu, clicking keeps the submenu open; in every
                // other location it closes.
                if (this.Location == ToolLocation.ApplicationMenu || this.Location == ToolLocation.ApplicationMenuSubmenu || this.Location == ToolLocation.Menu)
                    return false;

                return true;
            }
        }

        #endregion //CloseSubmenuOnClick

            #endregion //Base class overrides

        #endregion //Properties

        #region Methods

            #region Protected Methods

                #region GetKeyTipProviders

        /// <summary>
        /// Returns the key tip providers that are currently active.
        /// </summary>
        /// <returns>A list of key tip providers that are currently active.</returns>
        /// <seealso cref="IKeyTipProvider"/>
        protected override IKeyTipProvider[] GetKeyTipProviders()
        {
            List<IKeyTipProvider> keyTipProviders = new List<IKeyTipProvider>();
            keyTipProviders.AddRange(base.GetKeyTipProviders());

            // While the menu is open, only the base providers are returned, so split-button key
            // tips are offered only while closed.
            if (this.IsOpen == true)
                return keyTipProviders.ToArray();
            else
            {

                foreach (FrameworkElement splitElement in this._splitElements)
                {
                    // The key tip provider is expected as the split part's first visual child.
                    // GetChild throws if the part has no children.
                    IKeyTipProvider keyTipProvider = VisualTreeHelper.GetChild(splitElement, 0) as IKeyTipProvider;
                    Grid parentGrid = VisualTreeHelper.GetParent(splitElement) as Grid;
                    // Split parts whose parent Grid is hidden are skipped, because they belong to
                    // a layout that is not showing.
                    if (parentGrid != null && parentGrid.Visibility == Visibility.Visible && keyTipProvider != null)
                    {
                        ((SegmentedMenuControlSplitButton)keyTipProvider).OwnerMenu = this;
                        keyTipProviders.Add(keyTipProvider);
                    }
                }
            }
            return keyTipProviders.ToArray();
        }

        #endregion //GetKeyTipProviders

                #region OnApplyTemplate

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="FrameworkElement.ApplyTemplate"/>.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are removed from the previous template's parts first. Otherwise a
            // re-applied template would leave the old elements raising events into this control.
            foreach (FrameworkElement splitElement in this._splitElements)
            {
                splitElement.MouseEnter -= this.SpitElement_MouseEnter;
                splitElement.MouseLeave -= this.SplitElement_MouseLeave;
                splitElement.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.SplitElement_MouseLeftButtonDown));
                splitElement.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.SplitElement_MouseLeftButtonUp));
            }
            this._splitElements.Clear();            

            FrameworkElement templatePart;

            //Loop thru the template parts and for each one that exists in the template, add it to the SplitElements collection
            //and attach to the various events we need in order to manipulate the control
            foreach (string tempateName in this._splitTemplateParts)
            {
                templatePart = this.GetTemplateChild(tempateName) as FrameworkElement;

                if (templatePart != null)
                {
                    templatePart.MouseEnter += new MouseEventHandler(this.SpitElement_MouseEnter);
                    templatePart.MouseLeave += new MouseEventHandler(this.SplitElement_MouseLeave);
                    // handledEventsToo is true, so the press still reaches this control when a
                    // child inside the split part marks the event handled.
                    templatePart.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.SplitElement_MouseLeftButtonDown), true);
                    templatePart.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.SplitElement_MouseLeftButtonUp), true);

                    this._splitElements.Add(templatePart);
                }
            }
        }

        #endregion //OnApplyTemplate

                #region EnsureVisualState

        /// <summary>
        /// Transitions the control to the appropriate visual state
        /// </summary>
        protected internal override void EnsureVisualState()
        {
            base.EnsureVisualState();

            var tool = this.Tool as MenuToolBase;

            // Visual states change only for an enabled menu tool with at least one item. Otherwise
            // whatever state the base chose stays.
            if (tool != null && tool.IsEnabled == true && this.ItemsPanel != null && this.ItemsPanel.Children.Count > 0)
            {
                // Pressed states take precedence over hover. Each branch sets one segment state
                // and one main state, so both state groups stay consistent.
                if (this.IsPressed || this.IsSplitElementPressed)
                {
                    if (this.IsPressed)
                    {
                        VisualStateManager.GoToState(this, "Pressed", true);
                        VisualStateManager.GoToState(this, "SegmentMouseOverIndirect", true);
                    }
                    else if (this.IsSplitElementPressed)
                    {
                        VisualStateManager.GoToState(this, "SegmentPressed", true);
                        VisualStateManager.GoToState(this, "MouseOverIndirect", true);
                    }
                }
                else if (this.IsMouseOver || this.IsDroppedDown || this.IsMouseOverSplitElement)
                {
                    // An open drop-down shows the segment as pressed even while the mouse is over
                    // the main part.
                    if (this.IsDroppedDown)
                    {
                        VisualStateManager.GoToState(this, "SegmentPressed", true);
                        VisualStateManager.GoToState(this, "MouseOverIndirect", true);
                    }
                    else if (this.IsMouseOverSplitElement)
                    {
                        VisualStateManager.GoToState(this, "SegmentMouseOver", true);
                        VisualStateManager.GoToState(this, "MouseOverIndirect", true);
                    }
                    else if (this.IsMouseOver)
                    {
                        VisualStateManager.GoToState(this, "SegmentMouseOverIndirect", true);
                        VisualStateManager.GoToState(this, "MouseOver", true);
                    }
                }
                else
                {

                    VisualStateManager.GoToState(this, "SegmentNormal", true);
                    VisualStateManager.GoToState(this, "Normal", true);
                }
            }
        }

        #endregion //EnsureVisualState

                #region Activate

        /// <summary>
        /// Invoked when the tool needs to "activated", like when clicked.
        /// </summary>
        protected override bool Activate()
        {
            // Inside the ribbon or the QAT, activation opens the drop-down and returns true. In
            // menus, it clicks, resets the ribbon to Normal mode, hides key tips and closes all
            // menus, then returns false.
            if (this.Location == ToolLocation.QuickAccessToolbar || this.Location == ToolLocation.RibbonGroup || this.Location == ToolLocation.Ribbon)
            {
                // Tool.Ribbon is assumed non-null on both paths.
                this.Tool.Ribbon.ClearKeyInput();
                if (this.IsEnabled == true)
                {                    
                    this.IsDroppedDown = true;
                }

                return true;
            }
            else
            {
                this.Tool.Ribbon.ClearKeyInput();
                if (this.IsEnabled == true)
                {
                    this.RaiseToolClick();
                    this.Tool.Ribbon.SetMode(RibbonMode.Normal);
                    this.Tool.Ribbon.KeyTipManager.DeactivateKeyTipContainer(this.Tool.Ribbon);
                    this.Tool.Ribbon.CloseAllOpenDropwDownMenus();
                }

                return false;
            }

        }

        #endregion //Activate

            #region EnsureDropDownState

        /// <summary>
        /// Ensure the visual states of the drop down control.
        /// </summary>
        protected override void EnsureDropDownState()
        {
            VisualStateManager.GoToState(this, "SegmentPressed", true);
            VisualStateManager.GoToState(this, "MouseOverIndirect", true);
        } 

            #endregion //EnsureDropDownState


        #region RaiseToolClick

        /// <summary cref="MenuToolControlBase.RaiseToolClick"/>
        protected internal override void RaiseToolClick()
        {
            base.RaiseToolClick();
            if (this.GroupControl != null && this.GroupControl.IsDroppedDown)
            {
                this.GroupControl.IsDroppedDown = false;
            }

            if (this.Tool.Ribbon != null)
            {
                if (this.Tool.Ribbon.QuickAccessToolbar != null && this.Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked)
                {
                    this.Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked = false;
                }
                if (this.Tool.Ribbon.IsMinimized)
                {
                    this.Tool.Ribbon.TabControl.SelectedTab = null;
                }
            }
        }

        #endregion //RaiseToolClick


        #region OnToolMouseLeftButtonDown

        /// <summary>
        /// Invoked when the left mouse button is depressed while the tool is active.
        /// </summary>
        protected override void OnToolMouseLeftButtonDown()
        {
            // Which pressed flag gets set depends on whether the mouse is over the split part, so
            // the two halves behave as separate buttons.
            if (this.IsMouseOverSplitElement == false)
            {
                this.IsPressed = true;
            }
            else
            {
                this.IsSplitElementPressed = true;
            }

            this.EnsureVisualState();
        }

        #endregion //OnToolMouseLeftButtonDown

                #region OnToolMouseLeftButtonUp

        /// <summary>
        /// Invoked when the left mouse button is released while the tool is active.
        /// </summary>
        protected override void OnToolMouseLeftButtonUp()
        {
            // A click fires only when the main part was pressed; releasing over the split part is
            // handled in SplitElement_MouseLeftButtonUp.
            if (this.IsPressed)
            {
                this.Tool.Ribbon.CloseAllOpenDropwDownMenus();
                this.RaiseToolClick();
                
            }
            // Gallery preview items refresh their own states, since they may have shown a pressed
            // look during this press.
            if (this.GalleryPreviewWrapPanel != null)
            {
                foreach (GalleryItemControl galleryItemControl in this.GalleryPreviewWrapPanel.Children)
                {
                    galleryItemControl.EnsureVisualState();
                }
            }
            this.IsPressed = false;
        }

        #endregion //OnToolMouseLeftButtonUp

                #region OnRootVisualMouseLeftButtonUp

        /// <summary>
        /// Invoked when the left mouse button is released while the root visual of this instance has mouse capture.
        /// </summary>
        protected override void OnRootVisualMouseLeftButtonUp()
        {
            base.OnRootVisualMouseLeftButtonUp();
            // Clears the split press when the button is released elsewhere while the root visual
            // has capture, so the pressed look does not stick.
            this.IsSplitElementPressed = false;
        }

                #endregion //OnRootVisualMouseLeftButtonUp

                #region OnMouseEnter

        /// <summary>
        /// Invoked just before the <see cref="Control.MouseEnter"/> event is raised by the control. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.IsMenuItemMouseOver = true;
        }

        #endregion //OnMouseEnter

                #region OnMouseLeave

        /// <summary>
        /// Invoked just before the <see cref="Control.MouseLeave"/> event is raised by the control. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.IsMenuItemMouseOver = false;
        }

                #endregion //OnMouseLeave

            #endregion //Protected Methods
        #endregion //Methods

        #region EventHandlers

        #region SplitElement_MouseLeftButtonDown

        private void SplitElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.IsSplitElementPressed = true;
        }

        #endregion //SplitElement_MouseLeftButtonDown

        #region SplitElement_MouseLeftButtonUp

        private void SplitElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            // A submenu tool does not toggle on the split part; the press flag is still cleared
            // below.
            if (!this.IsSubmenuTool)
            {
                var tool = this.Tool as MenuToolBase;

                // The drop-down toggles only if the press started on the split part and the menu
                // has items.
                if (tool != null && tool.IsEnabled == true && this.IsSplitElementPressed && this.ItemsPanel != null && this.ItemsPanel.Children.Count > 0)
                {                   
                    this.IsDroppedDown = !this.IsDroppedDown;
                }
            }
            this.IsSplitElementPressed = false;
        }

        #endregion //SplitElement_MouseLeftButtonUp

        #region SplitElement_MouseLeave

        private void SplitElement_MouseLeave(object sender, MouseEventArgs e)
        {
            this.IsMouseOverSplitElement = false;
        }

        #endregion //SplitElement_MouseLeave

        #region SpitElement_MouseEnter

        private void SpitElement_MouseEnter(object sender, MouseEventArgs e)
        {
            this.IsMouseOverSplitElement = true;
        }

        #endregion //SpitElement_MouseEnter
        #endregion //EventHandlers
    }
}
