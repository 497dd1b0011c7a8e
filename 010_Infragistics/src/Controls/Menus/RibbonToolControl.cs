using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using Infragistics.AutomationPeers;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Base class for layout elements containing a <see cref="RibbonToolBase"/> of a <see cref="XamRibbon"/>.
    /// </summary>
    public abstract class RibbonToolBaseControl : Control, IRibbonControl
    {
		#region Member Variables

        private RibbonToolBase _tool;

		#endregion //Member Variables	
    
        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="RibbonToolBaseControl"/> class.
        /// </summary>
        public RibbonToolBaseControl()
        {
            this.IsEnabledChanged += this.RibbonToolBaseControl_IsEnabledChanged;
        }

        /// <summary>
        /// Initializes a new <see cref="RibbonToolBaseControl"/> instance.
        /// </summary>
        /// <param name="tool">The tool that this element will expose.</param>
        public RibbonToolBaseControl(RibbonToolBase tool)
            : this()
        {
            this.Tool = tool;
        }
        #endregion //Constructor

		#region Properties

        #region Public Properties

            /// <summary>
            /// Returns the exposed <see cref="RibbonToolBase"/> 
            /// </summary>
            public RibbonToolBase Tool 
            {
                get 
                {
                    return _tool;
                }
                protected internal set
                {
                    // Unsubscribe from the old tool
                    if (_tool != null)
                    {
                        // Unsubscribing before the tool is replaced keeps a tool that is no longer
                        // exposed from driving this control's state.
                        _tool.PropertyChanged -= new PropertyChangedEventHandler(Tool_PropertyChanged);
                    }
                    
                    RibbonToolBase oldValue = _tool;
                    _tool = value;
                    
                    // Notify derived classes of the tool change
                    this.OnToolChanged(oldValue);

					// Handle notification of new tool.
					//
					if (_tool != null)
					{
                        _tool.PropertyChanged += new PropertyChangedEventHandler(Tool_PropertyChanged);

                        // Clamps the current sizing mode into the new tool's MinimumSize to
                        // MaximumSize range. Each assignment raises SizingModeChanged, which
                        // clamps again and refreshes the visuals.
                        if (this.SizingMode > Tool.MaximumSize)
                            this.SizingMode = Tool.MaximumSize;
                        else if (this.SizingMode < Tool.MinimumSize)
                            this.SizingMode = Tool.MinimumSize;
					}
                }
            }

            /// <summary>
            /// Returns the location in which the tool is displayed.
            /// </summary>
            public virtual ToolLocation Location { get; internal set; }


            /// <summary>
            /// Returns or sets the <see cref="RibbonToolSizingMode"/> for the <see cref="RibbonToolBase"/>
            /// </summary>
            public RibbonToolSizingMode SizingMode
            {
                get { return (RibbonToolSizingMode)this.GetValue(RibbonToolBaseControl.SizingModeProperty); }
                set { this.SetValue(RibbonToolBaseControl.SizingModeProperty, value); }
            }
            private static void SizingModeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
            {
                RibbonToolBaseControl baseControl = (RibbonToolBaseControl)obj;

                if (baseControl.Tool != null)
                {
                    RibbonToolSizingMode newMode = (RibbonToolSizingMode)e.NewValue;
                    // Values outside the tool's size range are written back clamped. This
                    // re-enters this callback with a value inside the range, so it settles after
                    // one extra pass.
                    if (newMode > baseControl.Tool.MaximumSize)
                        baseControl.SizingMode = baseControl.Tool.MaximumSize;
                    else if (newMode < baseControl.Tool.MinimumSize)
                        baseControl.SizingMode = baseControl.Tool.MinimumSize;
                }

                baseControl.OnToolPropertyChanged("SizingMode");
                baseControl.EnsureVisualState();
            }

            /// <summary>
            /// Identifies the <see cref="SizingMode"/> dependency property.
            /// </summary>
            public static readonly DependencyProperty SizingModeProperty = DependencyProperty.Register("SizingMode", typeof(RibbonToolSizingMode), typeof(RibbonToolBaseControl), new PropertyMetadata(RibbonToolSizingMode.ImageAndTextNormal, SizingModeChanged));

        #endregion //Public Properties

        #region Internal Properties

            internal virtual MenuToolControlBase OwnerMenu { get; set; }

            internal Primitives.RibbonGroupControl GroupControl { get; set; }

            #endregion //Internal Properties

        #endregion //Properties
        #region Methods

        #region Public Methods

            /// <summary>
            /// Ensures the state of the tool visual...
            /// </summary>
            protected internal virtual void EnsureVisualState()
            {
            }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Invoked when a property of the tool or the sizing mode has changed.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected virtual void OnToolPropertyChanged(string propertyName)
        {
            this.EnsureVisualState();
        }
    
        /// <summary>
        /// Invoked when the exposed tool has changed.
        /// </summary>
        /// <param name="previousTool">The previously exposed tool.</param>
        protected virtual void OnToolChanged(RibbonToolBase previousTool)
        {
        }

        /// <summary>
        /// Invoked when the template has been applied to the element.
        /// </summary>
        public override void OnApplyTemplate()
        {            
            base.OnApplyTemplate();

            // Takes the tool's enabled state once the template exists; later changes arrive
            // through Tool_PropertyChanged.
            RibbonTool tool = this.Tool as RibbonTool;
            if (tool != null)
                this.IsEnabled = tool.IsEnabled;

            this.EnsureVisualState();
        }
        #endregion //Protected Methods

        #region Private Methods

        /// <summary>
        /// Handles property changes of the exposed tool.
        /// </summary>
        /// <param name="sender">The tool whose property changed.</param>
        /// <param name="e">The event arguments.</param>
        private void Tool_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Assumes the sender is a RibbonTool whenever it reports IsEnabled.
                case "IsEnabled":
                    bool isEnabled = ((RibbonTool)sender).IsEnabled;
                    if (this.IsEnabled != isEnabled)
                        this.IsEnabled = isEnabled;
                    break;
                case "Style":
                    // take over the style of the tool
                    if (this.Style != this.Tool.Style)
                        this.Style = this.Tool.Style;
                    break;
            }

            // OnToolPropertyChanged already calls EnsureVisualState in this base class, so the
            // visuals are refreshed twice per change unless a subclass overrides it.
            this.OnToolPropertyChanged(e.PropertyName);

            this.EnsureVisualState();
        }

        private void RibbonToolBaseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RibbonToolBaseControl toolControl = sender as RibbonToolBaseControl;

            // setting the IsEnabled of this to affect the IsEnabled of the Tool
            if (toolControl != null && toolControl.Location != ToolLocation.QuickAccessToolbar)
            {
                RibbonTool tool = this.Tool as RibbonTool;
                if (tool != null && tool.IsEnabled != this.IsEnabled)
                    tool.IsEnabled = this.IsEnabled;
            }
            else
            // just ensure visual state for qat to change visuals if tool.isenabled has changed
            {
                this.EnsureVisualState();
            }
        }

        #endregion //Private Methods

		#endregion //Methods
    }

    /// <summary>
    /// Provides support for the visual tool elements used for the exposure of a <see cref="RibbonTool"/>.
    /// </summary>
    public abstract class RibbonToolControl : RibbonToolBaseControl, IKeyTipContainer, IKeyTipProvider, IRibbonControl
    {
		#region Member Variables

        private bool _isMouseOver;
        private bool _isPressed;
        private Point _location;
        private EventHandler<EventArgs> _click;
        
		#endregion //Member Variables	
    
        #region Infrastructure

        #region Properties
        #region IsMouseOver

        /// <summary>
        /// Gets/sets whether the layout element is currently 'mouse over'
        /// </summary>
        protected internal virtual bool IsMouseOver
        {
            get
            {
                return _isMouseOver;
            }
            set
            {
                if (_isMouseOver != value)
                {
                    _isMouseOver = value;

                    // The root-visual MouseMove handler is attached only while the mouse is over
                    // the element. This catches a leave that OnMouseLeave never reported, and the
                    // handler is removed again on exit so it does not keep firing.
                    if (Application.Current.RootVisual != null)
                    {
                        if (value)
                            Application.Current.RootVisual.MouseMove += new MouseEventHandler(this.RootVisual_MouseMove);
                        else
                            Application.Current.RootVisual.MouseMove -= new MouseEventHandler(this.RootVisual_MouseMove);
                    }

                    // Leaving the element cancels a pending press, so releasing the button outside
                    // it raises no click.
                    if (!value)
                        _isPressed = false;
                    this.EnsureVisualState();
                }
            }
        }
        #endregion //IsMouseOver

        #region IsPressed

        /// <summary>
        /// Gets/sets whether the layout element is currently pressed
        /// </summary>
        protected internal bool IsPressed
        {
            get
            {
                return _isPressed;
            }
            set
            {
                if (_isPressed != value)
                {
                    _isPressed = value;

                    this.EnsureVisualState();
                }
            }
        }
        #endregion //IsPressed

        #region IsSubmenuTool

        /// <summary>
        /// Returns whether the tool is being hosted within a submenu.
        /// </summary>
        protected bool IsSubmenuTool
        {
            get
            {
                return Location == ToolLocation.ApplicationMenu ||
                        Location == ToolLocation.Menu ||
                        Location == ToolLocation.ApplicationMenuSubmenu;
            }
        }

        #endregion //IsSubmenuTool

            #region CloseSubmenuOnClick
            /// <summary>
            /// Returns whether the submenu should close when the tool is clicked.
            /// </summary>
            protected virtual bool CloseSubmenuOnClick
            {
                get
                {
                    return true;
                }
            }
            #endregion //CloseSubmenuOnClick

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="RibbonToolControl"/>
        /// </summary>
        public RibbonToolControl()
        {
            this.Loaded += new RoutedEventHandler(RibbonToolControl_Loaded);
            this.Unloaded += new RoutedEventHandler(RibbonToolControl_Unloaded);
        }

        /// <summary>
        /// Initializes a new <see cref="RibbonToolControl"/> with the specified tool to expose.
        /// </summary>
        /// <param name="tool">The tool that this element will expose.</param>
        public RibbonToolControl(RibbonToolBase tool)
            : base(tool)
        {
            this.Loaded += new RoutedEventHandler(RibbonToolControl_Loaded);
            this.Unloaded += new RoutedEventHandler(RibbonToolControl_Unloaded);
        }
		#endregion //Constructor
    
		#region Methods

        #region Public Methods

        /// <summary>
        /// Invoked when the template has been applied to the element.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.EnsureVisualState();
        }

        /// <summary>
        /// Returns an automation peer that represents this element.
        /// </summary>
        /// <returns>A <see cref="RibbonToolControlAutomationPeer"/> for this element.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonToolControlAutomationPeer(this);
        }

        /// <summary>
        /// Invoked when the mouse enters the element.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.IsMouseOver = true;
        }

        /// <summary>
        /// Invoked when the mouse leaves the element.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.IsMouseOver = false;
        }

        #endregion //Public Methods

        #region Internal Methods
        #region EnsureVisualState

        /// <summary>
        /// Updates the visual state of the <see cref="RibbonTool"/>.
        /// </summary>
        protected internal override void EnsureVisualState()
        {
            if (this.Tool != null)
            {
                // This cast assumes the exposed tool is a RibbonTool and fails for any other
                // RibbonToolBase.
                RibbonTool rTool = (RibbonTool)this.Tool;
                // The layout state is picked by location first; SizingMode only matters for tools
                // on a ribbon group or anywhere else not matched here.
                if (this.Location == ToolLocation.ApplicationMenu || Location == ToolLocation.ApplicationMenuSubmenu)
                {
                    if (String.IsNullOrEmpty(rTool.Description))
                    {
                        VisualStateManager.GoToState(this, "ApplicationMenu", false);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "ApplicationMenuWithDescription", false);
                    }
                }
                else if (this.Location == ToolLocation.QuickAccessToolbar ||
                        this.Location == ToolLocation.RibbonGroupDialog)
                {
                    VisualStateManager.GoToState(this, "Small", false);
                }
                else if (this.Location == ToolLocation.Menu)
                {
                    if (String.IsNullOrEmpty(rTool.Description))
                    {
                        VisualStateManager.GoToState(this, "Menu", false);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "MenuWithDescription", false);
                    }
                }
                else
                {
                    switch (this.SizingMode)
                    {
                        case RibbonToolSizingMode.ImageOnly:
                            VisualStateManager.GoToState(this, "Small", false);
                            break;
                        case RibbonToolSizingMode.ImageAndTextNormal:
                            VisualStateManager.GoToState(this, "Medium", false);
                            break;
                        default:
                            VisualStateManager.GoToState(this, "Large", false);
                            break;
                    }
                }

                // When disabled, hover is cleared here. That setter calls EnsureVisualState again,
                // which reaches this branch once more but with IsMouseOver already false, so the
                // recursion stops.
                if (rTool.IsEnabled == false || this.IsEnabled == false)
                {
                    if (this.IsMouseOver == true)
                        IsMouseOver = false;

                    VisualStateManager.GoToState(this, "Disabled", true);
                }
                else if (this.IsPressed == true || this.IsMouseOver == true)
                {
                    // Inside a submenu the pressed look is never shown; only hover or normal is
                    // applied.
                    if (IsSubmenuTool == false)
                    {
                        if (this.IsPressed == true)
                            VisualStateManager.GoToState(this, "Pressed", true);
                        else
                            VisualStateManager.GoToState(this, "MouseOver", true);
                    }
                    else
                    {
                        if (this.IsMouseOver == true)
                            VisualStateManager.GoToState(this, "MouseOver", true);
                        else
                            VisualStateManager.GoToState(this, "Normal", true);
                    }
                }
                else
                {
                    VisualStateManager.GoToState(this, "Normal", true);
                }
            }
        }
        #endregion //EnsureVisualState
        #endregion //Internal Methods

        #region Protected Methods

        #region OnToolMouseLeftButtonDown
        /// <summary>
        /// Invoked when the left mouse button is pressed over the tool.
        /// </summary>
        protected virtual void OnToolMouseLeftButtonDown()
        {
            this.IsPressed = true;
        }
        #endregion //OnToolMouseLeftButtonDown

        #region RaiseToolClick
        /// <summary>
        /// Raises a tool click event.
        /// </summary>
        protected internal virtual void RaiseToolClick()
        {
            if (Tool != null)
            {
                RibbonTool tool = (RibbonTool)this.Tool;
                // A disabled tool raises nothing and closes nothing.
                if (tool.IsEnabled)
                {
                    // The order is: notify the tool, then the ribbon, then close the owning menu
                    // and popups, and only after that raise Click, so handlers run with the menus
                    // already closed.
                    tool.OnToolClick();

                    if (tool.Ribbon != null)
                        tool.Ribbon.OnToolClick(tool, this);

                    if (OwnerMenu != null &&
                        CloseSubmenuOnClick)
                    {
                        OwnerMenu.CloseDropDown(true);
                    }

                    // Menu tools keep the surrounding menus and popups open.
                    if (!(tool is MenuToolBase))
                    {
                        if (null != this.GroupControl && this.GroupControl.IsDroppedDown)
                            this.GroupControl.IsDroppedDown = false;

                        if (null != tool.Ribbon)
                        {
                            if (null != tool.Ribbon.QuickAccessToolbar && 
                                tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked)
                                tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked = false;
                            // On a minimized ribbon, clearing the selected tab closes the tab
                            // content shown as a popup.
                            if (tool.Ribbon.IsMinimized)
                                tool.Ribbon.TabControl.SelectedTab = null;
                        }
                    }

                    if (this._click != null)
                        this._click(this, EventArgs.Empty);
                }
            }
        }
        #endregion //RaiseToolClick

        #region OnToolMouseLeftButtonUp
        /// <summary>
        /// Invoked when the left mouse button is released over the tool.
        /// </summary>
        protected virtual void OnToolMouseLeftButtonUp()
        {
            // A click is raised only if the press also began on this element, so a press started
            // elsewhere and released here is ignored.
            if (this.IsPressed)
                this.RaiseToolClick();

            this.IsPressed = false;
        }
        #endregion //OnToolMouseLeftButtonUp

        #region OnRootVisualMouseLeftButtonDown
        /// <summary>
        /// Invoked when the left mouse button is pressed anywhere in the application.
        /// </summary>
        protected virtual void OnRootVisualMouseLeftButtonDown()
        {
        }
        #endregion //OnRootVisualMouseLeftButtonDown

        #region OnRootVisualMouseLeftButtonUp
        /// <summary>
        /// Invoked when the left mouse button is released anywhere in the application.
        /// </summary>
        protected virtual void OnRootVisualMouseLeftButtonUp()
        {
            // A release anywhere in the application ends the pressed state, which covers releases
            // outside the element that it does not receive itself.
            this.IsPressed = false;
        }
        #endregion //OnRootVisualMouseLeftButtonUp

        #endregion //Protected Methods

        #endregion //Infrastructure

        #region GetFirstMnemonic
        internal char GetFirstMnemonicChar(string text)
        {
            return GetFirstMnemonicChar(text, System.Globalization.CultureInfo.CurrentUICulture);
        }

        internal char GetFirstMnemonicChar(string text, System.Globalization.CultureInfo culture)
        {
            // Returns '\0' for a null or empty string, and for text with no underscore followed by
            // a letter or digit.
            if (text == null || text.Length < 1)
                return '\0';

            int underscoreIndex = text.IndexOf('_');
            if (underscoreIndex < 0)
                return '\0';

            // Scans each underscore in turn and stops at the first one followed by a letter or
            // digit; "__x" skips the first underscore because its successor is another underscore.
            // The bound Length - 2 keeps index + 1 inside the string, so a trailing underscore
            // never reads past the end.
            for (int index = underscoreIndex; index <= text.Length - 2; index = underscoreIndex)
            {
                char candidate = text[index + 1];
                if (char.IsLetterOrDigit(candidate))
                {
                    // With no culture, the character is returned in its original case.
                    if (culture != null)
                        return char.ToUpper(candidate, culture);

                    return candidate;
                }

                // The next search starts at index + 2 so the character just tested is not picked
                // up again. When that lies past the end, or no further underscore exists, IndexOf
                // returns -1 and the check below ends the loop.
                underscoreIndex = text.IndexOf('_', index + 2);
                if (underscoreIndex <= index)
                    break;
            }

            return '\0';
        }
        #endregion //GetFirstMnemonic	

        #region Events
        /// <summary>
        /// Occurs when the tool is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Click
        {
            add { this._click += value; }
            remove { this._click -= value; }
        }
        #endregion //Events

        #region Methods

        #region Private Methods

        /// <summary>
        /// Clears the mouse over state once the mouse is no longer over the element.
        /// </summary>
        /// <param name="sender">The root visual.</param>
        /// <param name="e">The event arguments.</param>
        private void RootVisual_MouseMove(object sender, MouseEventArgs e)
        {
            Point mouseLocation = e.GetPosition(null);
            // An empty hit-test result means the pointer is no longer over this element or any of
            // its children.
            List<UIElement> elementsOverCurrentContainer = new List<UIElement>(VisualTreeHelper.FindElementsInHostCoordinates(mouseLocation, this));

            if (elementsOverCurrentContainer.Count == 0)
            {
                IsMouseOver = false;
            }
        }

        #endregion //Private Methods

        #region Protected Methods

        #region Events

        /// <summary>
        /// Invoked when the left mouse button is released over the element.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            OnToolMouseLeftButtonUp();

            // Close menu when menu tool is clicked.
            if (this.Location == ToolLocation.ApplicationMenu2010 &&
                this.Tool != null &&
                this.Tool.Ribbon != null &&
                this.Tool.Ribbon.ApplicationMenu2010 != null)
            {

                this.Tool.Ribbon.ApplicationMenu2010.IsOpen = false;
            }
        }

        /// <summary>
        /// Invoked when the left mouse button is pressed over the element.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            OnToolMouseLeftButtonDown();
        }

        /// <summary>
        /// Handles the left mouse button down of the root visual.
        /// </summary>
        /// <param name="sender">The root visual.</param>
        /// <param name="e">The event arguments.</param>
        private void RootVisual_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnRootVisualMouseLeftButtonDown();
        }

        /// <summary>
        /// Handles the left mouse button up of the root visual.
        /// </summary>
        /// <param name="sender">The root visual.</param>
        /// <param name="e">The event arguments.</param>
        private void RootVisual_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnRootVisualMouseLeftButtonUp();
        }

        /// <summary>
        /// Removes the root visual handlers when the element is unloaded.
        /// </summary>
        /// <param name="sender">The element.</param>
        /// <param name="e">The event arguments.</param>
        private void RibbonToolControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current.RootVisual != null)
            {
                // Detaching from the root visual on unload stops it from holding a reference to
                // this control.
                Application.Current.RootVisual.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
                Application.Current.RootVisual.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonUp));
            }
        }

        /// <summary>
        /// Adds the root visual handlers when the element is loaded.
        /// </summary>
        /// <param name="sender">The element.</param>
        /// <param name="e">The event arguments.</param>
        private void RibbonToolControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current.RootVisual != null)
            {
                //Removing handler first so we dont add multiple handlers in some cases such as when a child is moved out and in again 
                //this causes unload to be not to be called and loaded to be called which will
                //register a second handler
                Application.Current.RootVisual.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
                Application.Current.RootVisual.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonUp));
                // Removing before adding keeps at most one handler per event when Loaded fires
                // again without a matching Unloaded.
                Application.Current.RootVisual.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown), true);
                Application.Current.RootVisual.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonUp), true);
            }
        }
        #endregion //Events

        #endregion //Protected Methods

        #endregion //Methods    
    
        #region IKeyTipContainer Members

        bool IKeyTipContainer.Deactivate()
        {
            return this.Deactivate();
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            return this.GetKeyTipProviders();
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return this.ReuseParentKeyTips; }
        }

        /// <summary>
        /// When overridden in a derived class this method returns an array of <see cref="IKeyTipProvider"/> instances.
        /// </summary>
        /// <returns>An array of <see cref="IKeyTipProvider"/> instance. An empty array by default.</returns>
        protected virtual IKeyTipProvider[] GetKeyTipProviders()
        {
            // Returns an empty array by default; subclasses override this to expose child key
            // tips.
            List<IKeyTipProvider> list = new List<IKeyTipProvider>();
            return list.ToArray();
        }

        /// <summary>
        /// When overridden in a derived class this method returns a value indicating whether any active parent key tip containers should remain active. (default is false).
        /// </summary>
        protected virtual bool ReuseParentKeyTips 
        { 
            get { return false; } 
        }

        /// <summary>
        /// When overridden in a derived class this method is executed when the container of the key tip is attempting to 'Deactivate' itself.
        /// </summary>
        /// <returns>A boolean indicating whether the deactivation should be canceled.</returns>
        protected virtual bool Deactivate() { return true; }

        #endregion

        #region IKeyTipProvider Members

        bool IKeyTipProvider.Activate()
        {
            return this.Activate();
        }

            #region Activate

            /// <summary>
            /// Clicks the tool when its key tip is activated.
            /// </summary>
            /// <returns>True if the tool was enabled and clicked.</returns>
            protected virtual bool Activate()
            {
                // Returns false without doing anything when the control is disabled. Otherwise it
                // clicks the tool, then leaves key-tip mode and closes any open popups.
                if (this.IsEnabled)
                {
                    this.RaiseToolClick();

                    // Assumes Tool and Tool.Ribbon are non-null; the null check further down comes
                    // after these calls.
                    Tool.Ribbon.ClearKeyInput();
                    Tool.Ribbon.SetMode(RibbonMode.Normal);
                    Tool.Ribbon.KeyTipManager.DeactivateKeyTipContainer(Tool.Ribbon);

                    if (null != this.GroupControl && this.GroupControl.IsDroppedDown)
                        this.GroupControl.IsDroppedDown = false;


                    if (null != Tool.Ribbon)
                    {
                        if (Tool.Ribbon.QuickAccessToolbar != null &&
                            Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked)
                            Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked = false;
                        if (Tool.Ribbon.IsMinimized)
                            Tool.Ribbon.TabControl.SelectedTab = null;
                    }

                    if (this.Location == ToolLocation.QuickAccessToolbar &&
                        Tool.Ribbon.QuickAccessToolbar != null)
                        Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked = false;

                    // Close menu when menu tool is clicked.
                    if (this.Location == ToolLocation.ApplicationMenu2010 &&
                        this.Tool != null &&
                        this.Tool.Ribbon != null &&
                        this.Tool.Ribbon.ApplicationMenu2010 != null)
                    {
                        Tool.Ribbon.ApplicationMenu2010.IsOpen = false;
                    }

                    // Also closes the toolbar overflow when the owning menu sits in the quick
                    // access toolbar.
                    if (this.OwnerMenu != null &&
                        this.OwnerMenu.Location == ToolLocation.QuickAccessToolbar &&
                        Tool.Ribbon.QuickAccessToolbar != null)
                    {
                        Tool.Ribbon.QuickAccessToolbar.OverflowButtonIsChecked = false;
                    }

                    return true;
                }
                return false;
            }
            #endregion //Activate

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            return this.Equals(provider);
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return this.GetContainer();
        }

        KeyTipAlignment IKeyTipProvider.Alignment
        {
            get { return this.Alignment; }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return this.AutoGeneratePrefix; }
        }

        string IKeyTipProvider.Caption
        {
            get
            {
                string caption = this.Caption;
                // The caption can be null.
                return caption == null ? string.Empty : caption.ToString() ;
            }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return this.DeactivateParentContainersOnActivate; }
        }

        bool IKeyTipProvider.IsKeyTipEnabled
        {
            get { return this.IsKeyTipEnabled; }
        }

            #region IsKeyTipEnabled
            /// <summary>
            /// Returns whether the key tip of the tool is enabled.
            /// </summary>
            protected virtual bool IsKeyTipEnabled
            {
                get
                {
                    // Both this element and the tool must be enabled for the key tip to be
                    // offered.
                    return base.IsEnabled && ((RibbonTool)this.Tool).IsEnabled;
                }
            }
            #endregion //IsKeyTipEnabled

        bool IKeyTipProvider.IsVisible
        {
            get { return this.IsVisible; }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get { return this.KeyTipValue; }
        }

        string IKeyTipProvider.KeyTipValueResolved
        {
            get { return this.KeyTipValueResolved; }
            set { this.KeyTipValueResolved = value; }
        }

        /// <summary>
        /// Gets or sets the key tip value that is actually used.
        /// </summary>
        protected virtual string KeyTipValueResolved { get; set; }

        Point IKeyTipProvider.KeyTipLocation
        {
            get { return this.KeyTipLocation; }
        }

        char IKeyTipProvider.Mnemonic
        {
            get { return this.Mnemonic; }
        }

        UIElement IKeyTipProvider.AdornedElement
        {
            get { return this.AdornedElement; }
        }

        char IKeyTipProvider.DefaultPrefix
        {
            get { return this.DefaultPrefix; }
        }

        bool IKeyTipProvider.CanAutoGenerateKeyTip
        {
            get { return this.CanAutoGenerateKeyTip; }
        }
        #endregion		

            #region Methods

            /// <summary>
            /// When overridden in a derived class this method determines whether the specified provider is the same instance as the container.
            /// </summary>
            /// <param name="provider">The provider of interest.</param>
            /// <returns>True if the provider is the same instance as the container itself.</returns>
            protected virtual bool Equals(IKeyTipProvider provider) { return provider == this; }

            /// <summary>
            /// When overridden in a derived class this method allows access to the container.
            /// </summary>
            /// <returns>A reference to a container that this provider is associated with but does not 'own' itself.</returns>
            protected virtual IKeyTipContainer GetContainer() { return null; }
            #endregion //Methods

            #region Properties

            #region Alignment
            /// <summary>
            /// Returns the alignment of the key tip.
            /// </summary>
            protected virtual KeyTipAlignment Alignment
            {
                get { return KeyTipAlignment.TopLeft; }
            }

            #endregion //Alignment	
    
            #region AutoGeneratePrefix
            /// <summary>
            /// Returns the prefix used for auto generated key tips.
            /// </summary>
            protected virtual string AutoGeneratePrefix
            {
                get { return null; }
            }
            #endregion //AutoGeneratePrefix

            #region Caption
            /// <summary>
            /// Returns the caption of the tool.
            /// </summary>
            protected virtual string Caption
            {
                get
                {
                    return ((RibbonTool)this.Tool).Caption;
                }
            }

            #endregion //Caption

            #region DeactivateParentContainersOnActivate
            /// <summary>
            /// When overridden in a derived class returns a boolean indicating whether the keytip should deactivate its parent containers when activated. The default of false.
            /// </summary>
            protected virtual bool DeactivateParentContainersOnActivate
            {
                get { return false; }
            }

            #endregion //DeactivateParentContainersOnActivate

            #region IsVisible
            /// <summary>
            /// Returns whether the element is visible.
            /// </summary>
            protected virtual bool IsVisible
            {
                get { return this.Visibility == Visibility.Visible; }
            }

            #endregion //IsVisible

            #region KeyTipValue
            /// <summary>
            /// Returns the key tip value of the tool.
            /// </summary>
            protected virtual string KeyTipValue
            {
                get
                {
                    // Tools in the quick access toolbar get no key tip text; they are addressed by
                    // their numeric mnemonic instead.
                    if (this.Location == ToolLocation.QuickAccessToolbar)
                        return string.Empty;

                    string typeName = this.GetType().ToString();
                    // The last segment of the runtime type name, after the final dot, supplies a
                    // one-letter fallback key tip when the tool has no KeyTip of its own.
                    char key = typeName[typeName.LastIndexOf('.') + 1];

                    string lastChar = key.ToString();

                    // An explicit KeyTip on the tool overrides the fallback letter taken from the
                    // type name.
                    if (((RibbonTool)this.Tool).KeyTip != null)
                        return ((RibbonTool)this.Tool).KeyTip;

                    return lastChar[0].ToString();
                }
            }

            #endregion //KeyTipValue	
    
            #region KeyTipLocation

            /// <summary>
            /// Returns the location at which the key tip of the tool is displayed.
            /// </summary>
            protected virtual Point KeyTipLocation
            {
                get
                {
                    // While the element has no size yet, the last computed position held in
                    // _location is returned unchanged.
                    if (this.ActualHeight != 0 &&
                        this.ActualWidth != 0)
                    {
                        string keyTipValue = ((IKeyTipProvider)this).KeyTipValueResolved;
                        GeneralTransform transform = this.TransformToVisual(Application.Current.RootVisual);
                        _location = transform.Transform(new Point(0, 0));
                        if (this.Location != ToolLocation.ApplicationMenuSubmenu &&
                            this.Location != ToolLocation.ApplicationMenu &&
                            this.Location != ToolLocation.ApplicationMenu)
                        {
                            if (this.Location == ToolLocation.QuickAccessToolbar)
                            {
                                // In the quick access toolbar the tip is centred horizontally on
                                // the tool and placed two thirds of the way down. For a 24 by 24
                                // tool with a 12-wide tip, that gives X + 6 and Y + 16.
                                _location.X += this.ActualWidth / 2 - this.Tool.Ribbon.KeyTipManager.GetKeyTipWidth(keyTipValue) / 2;
                                _location.Y += this.ActualHeight - this.ActualHeight / 3;
                            }
                            else
                            {
                                // Large tools get the tip centred below their bottom edge. Every
                                // other sizing mode uses a fixed offset of 8 right and 6 up from
                                // the top-left corner.
                                if (this.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
                                {
                                    _location.X += this.ActualWidth / 2 - this.Tool.Ribbon.KeyTipManager.GetKeyTipWidth(keyTipValue) / 2;
                                    _location.Y += this.ActualHeight;
                                }
                                else if (this.SizingMode != RibbonToolSizingMode.ImageAndTextLarge)
                                {
                                    _location.X += 8;
                                    _location.Y -= 6;
                                }
                            }
                        }
                        else
                        {
                            // Tools in the application menu use a fixed offset of 28 in both X and
                            // Y from their top-left corner.
                            _location.X += 28;
                            _location.Y += 28;
                        }

                    }

                    return _location;
                }
            }

            #endregion //KeyTipLocation	
    
            #region Mnemonic
            /// <summary>
            /// Returns the mnemonic character of the tool.
            /// </summary>
            protected virtual char Mnemonic
            {
                get
                {
                    // if the location of the tool is in the quick access toolbar then we want to determing the
                    // index of its corresponding placeholder in said toolbar
                    if (this.Location == ToolLocation.QuickAccessToolbar)
                    {
                        // Assumes every entry in the toolbar's Tools collection is a
                        // QatPlaceholderTool; the foreach cast fails for any other type. If no
                        // placeholder matches the tool's Id, the caption mnemonic is used.
                        foreach (QatPlaceholderTool placeHolderTool in this.Tool.Ribbon.QuickAccessToolbar.Tools)
                        {
                            if (placeHolderTool.TargetId == ((RibbonTool)this.Tool).Id)
                            {
                                // The mnemonic is the one-based position of the matching
                                // placeholder in the toolbar. Only the first digit of that number
                                // is returned, so positions 1 and 10 both yield '1'.
                                return ((this.Tool.Ribbon.QuickAccessToolbar.Tools.IndexOf(placeHolderTool) + 1)).ToString(System.Globalization.CultureInfo.CurrentCulture)[0];
                            }
                        }
                    }

                    return Utilities.GetFirstMnemonicChar(((RibbonTool)this.Tool).Caption, System.Globalization.CultureInfo.CurrentCulture);
                }
            }

            #endregion //Mnemonic	
    
            #region AdornedElement
            /// <summary>
            /// Returns the element that the key tip adorns.
            /// </summary>
            protected virtual UIElement AdornedElement
            {
                get { return this; }
            }
            #endregion //AdornedElement

            #region DefaultPrefix
            /// <summary>
            /// Returns the default prefix used for key tips of the tool.
            /// </summary>
            protected virtual char DefaultPrefix
            {
                // The first letter of the tool's runtime type name.
                get { return this.Tool.GetType().Name[0]; }
            }
            #endregion

        #region CanAutoGenerateKeyTip

        /// <summary>
        /// Returns whether a key tip may be generated automatically for the tool.
        /// </summary>
        protected virtual bool CanAutoGenerateKeyTip { get { return true; } }

        #endregion //CanAutoGenerateKeyTip

        #endregion //Properties

        #endregion //IKeyTipProvider Members
    }
}
