using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Effects;

using Infragistics.Controls.Menus.Primitives;
using Infragistics.AutomationPeers;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Represents a tab item on an <see cref="XamRibbon"/> control.
    /// </summary>
    [ContentProperty("Groups")]
    public class XamRibbonTabItem : Control, IKeyTipProvider, IKeyTipContainer
    {



        #region Members

        private RibbonGroupCollection _groups;
        private RibbonGroupCollection _backupGroups;
        private bool _mouseIsOverTab;
        private RibbonTabControl _tabControl;
        private long _doubleClickTimeStamp;
        private XamRibbon _ribbon;
        private readonly Dictionary<XamRibbonGroup, RibbonGroupControl> _groupControlsDictionary;
        private ContentControl _captionArea;
        private Point _location;
        #endregion // Members

        #region Constructor

        /// <summary>
        /// Creates an instance of the <see cref="XamRibbonTabItem"/> control.
        /// </summary>
        public XamRibbonTabItem()
        {
            this.DefaultStyleKey = typeof(XamRibbonTabItem);
            _groupControlsDictionary = new Dictionary<XamRibbonGroup, RibbonGroupControl>();

            this.LayoutUpdated += new EventHandler(XamRibbonTabItem_LayoutUpdated);
        }

        #endregion

        #region DependencyProperties

        #region Header

        /// <summary>
        /// Identifies the <see cref="Header"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header",
            typeof(object),
            typeof(XamRibbonTabItem),
            new PropertyMetadata(new PropertyChangedCallback(HeaderChanged)));

        /// <summary>
        /// Gets or sets the display caption for the tab item.
        /// </summary>
        public object Header
        {
            get
            {
                return this.GetValue(XamRibbonTabItem.HeaderProperty);
            }
            set
            {
                this.SetValue(XamRibbonTabItem.HeaderProperty, value);
            }
        }

        private static void HeaderChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #region Groups

        /// <summary>
        /// A collection of <see cref="XamRibbonGroup" /> objects that are contained
        /// within this tab item.
        /// </summary>
        public RibbonGroupCollection Groups
        {
            get
            {
                // Created lazily, and the change handler is hooked up only once, on first access.
                if (_groups == null)
                {
                    _groups = new RibbonGroupCollection();
                    _backupGroups = new RibbonGroupCollection();

                    _groups.CollectionChanged += new NotifyCollectionChangedEventHandler(Groups_CollectionChanged);
                }

                return _groups;
            }
        }

        #endregion // Groups

        #region IsSelected

        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected",
            typeof(bool),
            typeof(XamRibbonTabItem),
            new PropertyMetadata(new PropertyChangedCallback(IsSelectedChanged)));

        /// <summary>
        /// Gets or sets whether the tab item is currently selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetValue(XamRibbonTabItem.IsSelectedProperty);

            }
            set
            {
                this.SetValue(XamRibbonTabItem.IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Selection is pushed to the tab control only while the tab is not collapsed. The visual
        /// state is refreshed either way.
        /// </summary>
        private static void IsSelectedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamRibbonTabItem instance = (XamRibbonTabItem)obj;

            if (instance.TabControl != null)
            {
                if (instance.Visibility != System.Windows.Visibility.Collapsed)
                {
                    // Deselecting clears the tab control's selection only if this tab was the
                    // selected one, so another tab's selection is left alone.
                    if ((bool)e.NewValue)
                        instance.TabControl.SelectedTab = instance;
                    else if (instance.TabControl.SelectedTab == instance)
                        instance.TabControl.SelectedTab = null;
                    
                }
            }

            instance.EnsureCurrentState();
        }

        #endregion

        #region ContextualTab

        /// <summary>
        /// Identifies the <see cref="ContextualTab"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextualTabProperty =
            DependencyProperty.Register("ContextualTab",
            typeof(XamRibbonContextualTab),
            typeof(XamRibbonTabItem),
            new PropertyMetadata(new PropertyChangedCallback(ContextualTabChanged)));

        /// <summary>
        /// Gets or sets the contextual tab item the item belongs to
        /// </summary>
        public XamRibbonContextualTab ContextualTab
        {
            get
            {
                return (XamRibbonContextualTab)this.GetValue(XamRibbonTabItem.ContextualTabProperty);

            }
            internal set
            {
                this.SetValue(XamRibbonTabItem.ContextualTabProperty, value);
            }
        }

        private static void ContextualTabChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #endregion // DependencyProperties

        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="XamRibbon"/> that owns the item's tab
        /// </summary>
        public XamRibbon Ribbon
        {
            get
            {
                return _ribbon;
            }
            protected internal set
            {
                // Changing the owner moves group and tool registration from the old ribbon to the
                // new one. The group controls are rebuilt for the new ribbon.
                if (_ribbon != value)
                {
                    if (_ribbon != null)
                    {
                        XamRibbon.UnregisterGroups(this.Groups, _ribbon);
                        _groupControlsDictionary.Clear();
                    }

                    _ribbon = value;

                    if (_ribbon != null)
                    {
                        XamRibbon.RegisterGroups(this.Groups, _ribbon);
                        BuildGroupControls();
                    }
                }
            }
        }

        #region KeyTip

        /// <summary>
        /// Identifies the <see cref="KeyTip"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty KeyTipProperty =
            DependencyProperty.Register("KeyTip",
            typeof(string),
            typeof(XamRibbonTabItem),
            new PropertyMetadata(new PropertyChangedCallback(KeyTipChanged)));

        /// <summary>
        /// Gets or sets the value of the KeyTip that will be displayed for the item
        /// </summary>
        public string KeyTip
        {
            get
            {
                return (string)this.GetValue(XamRibbonTabItem.KeyTipProperty);
            }
            set
            {
                this.SetValue(XamRibbonTabItem.KeyTipProperty, value);
            }
        }

        private static void KeyTipChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion // KeyTip

        #endregion // Public Properties

        #region Protected Internal Properties

        /// <summary>
        /// Gets or sets the <see cref="RibbonTabControl"/> that owns this tab item
        /// </summary>
        protected internal RibbonTabControl TabControl
        {
            get
            {
                return _tabControl;
            }
            set
            {
                _tabControl = value;

                // Attaching to a tab control while already selected makes this the selected tab
                // there.
                if (_tabControl != null && this.IsSelected)
                {
                    _tabControl.SelectedTab = this;
                }
            }
        }

        #endregion // Protected Internal Properties

        #region Protected Properties

        /// <summary>
        /// Gets a value indicating whether the tab is currently being moused over
        /// </summary>
        protected bool IsMouseOverTab
        {
            get
            {
                return _mouseIsOverTab;
            }
            set
            {
                _mouseIsOverTab = value;
                EnsureCurrentState();
            }
        }

        #endregion

        #endregion // Properties

        #region Methods

        #region Private Methods
       
        /// <summary>
        /// Gives each group this tab's ribbon and creates one control per group. A group listed
        /// twice in Groups makes Add throw.
        /// </summary>
        private void BuildGroupControls()
        {
            _groupControlsDictionary.Clear();

            foreach (XamRibbonGroup group in this.Groups)
            {
                group.Ribbon = Ribbon;
                RibbonGroupControl groupControl = group.CreateGroupControl();
                _groupControlsDictionary.Add(group, groupControl);
            }
        }

        #endregion

        #region Internal Methods

        #region ResolvedGroupControl (Internal Method)

        /// <summary>
        /// Returns null for a group that has no control built, for example while no ribbon is set.
        /// </summary>
        internal RibbonGroupControl ResolveGroupControl(XamRibbonGroup group)
        {
            if (_groupControlsDictionary.ContainsKey(group))
                return _groupControlsDictionary[group];

            return null;
        }

        #endregion

        #endregion // Internal Methods

        #region Protected Internal Methods

        #region EnsureCurrentState(bool, bool, bool) (Protected Internal Method)

        /// <summary>
        /// Updates the state of the control based on the specified parameters
        /// </summary>
        /// <param name="first">flag indicating whether the item is currently the first item in the visual tree</param>
        /// <param name="last">flag indicating whether the item is currently the last item in the visual tree</param>
        /// <param name="enoughSpace">flag indicating whether there is enough space for all of the item's toolbar items to be displayed by their preferred methods, or whether shrinking will need to occur</param>
        protected internal virtual void EnsureCurrentState(bool first, bool last, bool enoughSpace)
        {
            // Selection and hover states are applied first. Then the space, contextual and
            // first/last state groups are set without transitions.
            this.EnsureCurrentState();

            // Add if there is enough space or not
            if (enoughSpace)
                VisualStateManager.GoToState(this, "EnoughSpace", false);
            else
                VisualStateManager.GoToState(this, "LimitedSpace", false);

            // Add if this is a contextual tab or not
            if (this.ContextualTab != null)
                VisualStateManager.GoToState(this, "Contextual", false);
            else
                VisualStateManager.GoToState(this, "Standard", false);

            if (first)
                VisualStateManager.GoToState(this, "First", false);
            else
                VisualStateManager.GoToState(this, "NotFirst", false);

            if (last)
                VisualStateManager.GoToState(this, "Last", false);
            else
                VisualStateManager.GoToState(this, "NotLast", false);
        }

        /// <summary>
        /// Ensures the correct state of the tab based on the current IsSelected value
        /// </summary>
        protected virtual void EnsureCurrentState()
        {
            // Selection and hover together choose one of four visual states, with transitions.
            if (IsSelected)
            { 
                if (this.IsMouseOverTab)
                    VisualStateManager.GoToState(this, "SelectedHover", true);
                else
                    VisualStateManager.GoToState(this, "Selected", true);
            }
            else
            {
                if (this.IsMouseOverTab)
                    VisualStateManager.GoToState(this, "Hover", true);
                else
                    VisualStateManager.GoToState(this, "Normal", true);
            }
        }

        #endregion

        #endregion // Protected Internal Methods

        #region Protected Methods

        #region Activate() (Method)
        /// <summary>
        /// Called when the KeyTip item is activated through user invocation
        /// </summary>
        /// <returns>False to specify that the behavior is canceled</returns>
        protected virtual bool Activate()
        {
            // Disabled tabs, and tabs not yet in a tab control, are not selected. They just report
            // their current IsSelected.
            if (this.IsEnabled && this.TabControl != null )
            {
                this.Ribbon.ClearKeyInput(); 
                this.IsSelected = true;
                this.EnsureCurrentState();

                this.TabControl.EnsureSelectedTab();
                // Layout is forced so that the group controls exist and have positions before
                // their key tips are collected.
                this.UpdateLayout();

                // A tab with no key tips inside ends key tip mode instead of leaving an empty
                // container active.
                if (((IKeyTipContainer)this).GetKeyTipProviders().Length == 0)
                {
                    this.Ribbon.KeyTipManager.DeactivateKeyTipContainer(this.Ribbon);
                    this.Ribbon.SetMode(RibbonMode.Normal);
                    return false; // we already activated (the frist bit in this function)
                }
            }

            return this.IsSelected;
        }
        #endregion // Activate()

        #region Equals(IKeyTipProvider) (Method)

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current object.
        /// </summary>
        /// <param name="provider">The provider to compare to</param>
        /// <returns>Whether the two objects are the same (reference equality)</returns>
        protected virtual bool Equals(IKeyTipProvider provider)
        {
            return this == provider;
        }
        #endregion // Equals(IKeyTipProvider)

        #region GetContainer() (Method)

        /// <summary>
        /// Gets the container which contains the current <see cref="IKeyTipProvider"/> instance.
        /// </summary>
        /// <returns>The container which contains the current <see cref="IKeyTipProvider"/> instance.</returns>
        protected virtual IKeyTipContainer GetContainer()
        {
            return this;
        }
        #endregion // GetContainer()

        #region Deactivate() (Method)

        /// <summary>
        /// Called when the KeyTip item is deactivated through user invocation
        /// </summary>
        /// <returns>False to specify that the behavior is canceled</returns>
        protected virtual bool Deactivate()
        {
            return true;
        }
        #endregion // Deactivate()

        #region GetKeyTipProviders() (Method)

        /// <summary>
        /// Resolves the KeyTip items associated with the object
        /// </summary>
        /// <returns>An array of KeyTip objects</returns>
        protected virtual IKeyTipProvider[] GetKeyTipProviders()
        {
            List<IKeyTipProvider> providers = new List<IKeyTipProvider>();

            foreach (XamRibbonGroup item in this.Groups)
            {
                // Every group in Groups is expected to have a control in the dictionary; the
                // indexer throws for a group without one.
                providers.AddRange(((IKeyTipContainer)_groupControlsDictionary[item]).GetKeyTipProviders());
            }

            return providers.ToArray();
        }
        #endregion // GetKeyTipProviders()
        #endregion // Protected Methods

        #region Internal Properties

        internal Double DesiredWidth { get; set; }

        #endregion


        #region Override Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The caption part is optional; it stays null if the template has no "tabItemText"
            // element.
            _captionArea = base.GetTemplateChild("tabItemText") as ContentControl;

            EnsureCurrentState();
        }

        /// <summary>
        /// Called when the automation peer is created
        /// </summary>
        /// <returns>The tab item automation peer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new XamRibbonTabItemAutomationPeer(this);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.IsMouseOverTab = true;

        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.IsMouseOverTab = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            long now = DateTime.Now.Ticks;
            // A second press within 400 ms of the last recorded one counts as a double-click:
            // 60000 * 10000 / 150 = 4,000,000 ticks of 100 ns each.
            if (now - _doubleClickTimeStamp <= 60000 * 10000 / 150)
            {
                // A double-click toggles minimising on the owning ribbon. When that un-minimises
                // it, this tab is also selected so its groups are shown.
                TabControl.Ribbon.IsMinimized = !TabControl.Ribbon.IsMinimized;
                if (!TabControl.Ribbon.IsMinimized)
                    this.IsSelected = true;

                // The event is handled here so the base class never sees the second press of a
                // double-click.
                e.Handled = true;
            }
            else
            {
                // Only a single press records a timestamp. A third quick press is therefore
                // measured against the first one, so it also counts as a double-click.
                _doubleClickTimeStamp = DateTime.Now.Ticks;

                base.OnMouseLeftButtonDown(e);

                // While the ribbon is minimised, each single press toggles selection so the tab
                // can open and close. Otherwise a press always selects the tab.
                if (this.TabControl != null && this.TabControl.Ribbon != null && this.TabControl.Ribbon.IsMinimized)
                    this.IsSelected = !this.IsSelected;
                else
                    this.IsSelected = true;
            }
        }

        #endregion // Override Methods

        #region Event Handlers
        private void Groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Ribbon != null)
            {
                // A Reset carries no OldItems, so the groups to unregister come from _backupGroups
                // instead.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    XamRibbon.UnregisterGroups(_backupGroups, Ribbon);
                    _groupControlsDictionary.Clear();
                }
                else
                {
                    if (e.OldItems != null)
                    {
                        foreach (XamRibbonGroup group in e.OldItems)
                        {
                            Ribbon.UnregisterGroup(group);
                            XamRibbon.UnregisterTools(group.Tools, Ribbon, group);

                            // A removed group may have no control if it was added while no ribbon
                            // was set.
                            if (_groupControlsDictionary.ContainsKey(group))
                            {
                                RibbonGroupControl control = _groupControlsDictionary[group];
                                _groupControlsDictionary.Remove(group);
                            }
                        }
                    }

                    // Each added group is registered with the ribbon, together with its tools, and
                    // gets its own group control. Dictionary.Add throws if the same group is added
                    // twice.
                    if (e.NewItems != null)
                    {
                        foreach (XamRibbonGroup group in e.NewItems)
                        {
                            Ribbon.RegisterGroup(group);
                            XamRibbon.RegisterTools(group.Tools, Ribbon, group);

                            RibbonGroupControl control = group.CreateGroupControl();
                            _groupControlsDictionary.Add(group, control);
                        }
                    }
                }
            }

            this._backupGroups.Clear();
            foreach (XamRibbonGroup group in _groups)
                this._backupGroups.Add(group);

            // The selected tab is re-announced so the tab control can pick up the changed set of
            // groups.
            if (this.TabControl != null && this.IsSelected)
            {
                this.TabControl.OnSelectedTabChanged();
            }
        }

        private void XamRibbonTabItem_LayoutUpdated(object sender, EventArgs e)
        {
            // The selected tab must not stay collapsed, so selection moves to the next index in
            // the ribbon's tab list.
            if (this.TabControl != null && this.TabControl.SelectedTab == this && this.Visibility == System.Windows.Visibility.Collapsed)
            {
                int index = this.Ribbon.Tabs.IndexOf(this);
                this.TabControl.SelectedIndex = index + 1;
            }
        }

        #endregion

        #region IKeyTipContainer Members

        bool IKeyTipContainer.Deactivate()
        {
            return Deactivate();
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            return GetKeyTipProviders();
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return ReuseParentKeyTips; }
        }

        #endregion // IKeyTipContainer Members        

        #region IKeyTipProvider Members

        /// <summary>
        /// Called when the KeyTip item is activated through user invocation
        /// </summary>
        /// <returns>True if the caption is "close-able"</returns>
        bool IKeyTipProvider.Activate()
        {
            return Activate();
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current object.
        /// </summary>
        /// <param name="provider">The provider to compare to</param>
        /// <returns>Whether the two objects are the same (reference equality)</returns>
        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            return Equals(provider);
        }

        /// <summary>
        /// Gets the container which contains the current <see cref="IKeyTipProvider"/> instance.
        /// </summary>
        /// <returns>The container which contains the current <see cref="IKeyTipProvider"/> instance.</returns>
        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return GetContainer();
        }

        KeyTipAlignment IKeyTipProvider.Alignment
        {
            get { return this.Alignment; }
        }
        /// <summary>
        /// Gets whether the item can automatically generate a KeyTip, if one is not specified
        /// </summary>
        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return AutoGeneratePrefix; }
        }
        /// <summary>
        /// Gets the associated text value for the item
        /// </summary>
        string IKeyTipProvider.Caption
        {
            get { return Caption; }
        }
        /// <summary>
        /// Gets a boolean value indicating whether the key tip provider's parents should be deactivated when the provider is activated.
        /// </summary>
        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return DeactivateParentContainersOnActivate; }
        }
        /// <summary>
        /// Resolves the state of the item (full, compact, active)
        /// </summary>
        bool IKeyTipProvider.IsKeyTipEnabled
        {
            get { return this.IsEnabled && this.IsVisible; }
        }
        /// <summary>
        /// Gets whether the KeyTip item can be interacted with
        /// </summary>
        bool IKeyTipProvider.IsVisible
        {
            get { return IsVisible; }
        }
        /// <summary>
        /// Gets the value of the KeyTip for the item. if null, one will be generated for it
        /// </summary>
        string IKeyTipProvider.KeyTipValue
        {
            get { return KeyTipValue; }
        }

        string IKeyTipProvider.KeyTipValueResolved
        {
            get
            {
                return KeyTipValueResolved;
            }
            set
            {
                KeyTipValueResolved = value;
            }
        }

        /// <summary>
        /// Gets the location for the KeyTipPresenter to be drawn at on screen
        /// </summary>
        Point IKeyTipProvider.KeyTipLocation
        {
            get { return this.KeyTipLocation; }
        }
        /// <summary>
        /// Gets the Mnemonic associated with this item, or null to indicate none
        /// </summary>
        char IKeyTipProvider.Mnemonic
        {
            get { return Mnemonic; }
        }
        /// <summary>
        /// Gets the instance of Adorned for the given setup
        /// </summary>
        UIElement IKeyTipProvider.AdornedElement
        {
            get { return AdornedElement; }
        }
        /// <summary>
        /// Gets the default prefix which KeyTips generated for this item should start with
        /// </summary>
        char IKeyTipProvider.DefaultPrefix
        {
            get { return DefaultPrefix; }
        }
        /// <summary>
        /// Gets whether a KeyTip can be automatically created and handled for the given item
        /// </summary>
        bool IKeyTipProvider.CanAutoGenerateKeyTip
        {
            get { return CanAutoGenerateKeyTip; }
        }
        #endregion // IKeyTipProvider Members


        #region KeyTip Properties

        /// <summary>
        /// Gets or sets the KeyTip alignment for this item
        /// </summary>
        protected virtual KeyTipAlignment Alignment
        {
            get { return KeyTipAlignment.TopCenter; }
        }

        /// <summary>
        /// Gets the AutoGeneratePrefix property for this item
        /// </summary>
        protected virtual string AutoGeneratePrefix
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the Caption associated with this element
        /// </summary>
        protected virtual string Caption
        {
            get
            {
                if (this.Header == null)
                {
                    return String.Empty;
                }
                return this.Header.ToString();
            }
        }

        /// <summary>
        /// Gets or sets whether to close the parent container after activating this item.
        /// </summary>
        protected virtual bool DeactivateParentContainersOnActivate
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating if the element is visible in the logical tree
        /// </summary>
        protected virtual bool IsVisible
        {
            get { return this.Visibility == Visibility.Visible; }
        }

        /// <summary>
        /// Gets the value that should be presented in the KeyTip UI for the given item
        /// </summary>
        protected virtual string KeyTipValue
        {
            get { return this.KeyTip; }
        }

        /// <summary>
        /// Resolved value that can be changed after the KeyTip has been registered.
        /// </summary>
        protected virtual string KeyTipValueResolved
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the location of the KeyTip UI
        /// </summary>
        protected virtual Point KeyTipLocation
        {
            get
            {
                string text = ((IKeyTipProvider)this).KeyTipValueResolved;

                // The location is recomputed only once the tab has been measured; otherwise the
                // last computed point, or (0,0), is returned.
                if (this.ActualHeight != 0 && this.ActualWidth != 0)
                {
                    
                    GeneralTransform gt = this.TransformToVisual(System.Windows.Application.Current.RootVisual);
                    _location = gt.Transform(new Point(0, 0));
                    // Places the key tip two thirds down the tab, centred horizontally. For
                    // example, a tab 30 high and 80 wide with a key tip 16 wide gives an offset of
                    // (32, 20) from the tab's top-left.
                    _location.Y += (this.ActualHeight - this.ActualHeight / 3);
                    _location.X += ((this.ActualWidth / 2) - (Ribbon.KeyTipManager.GetKeyTipWidth(text) / 2));

                    return _location;
                }

                return _location;
            }
        }

        /// <summary>
        /// Gets the Mnemonic associated with this item, or null to indicate none
        /// </summary>
        protected virtual char Mnemonic
        {
            // '\0' means no mnemonic.
            get { return '\0'; }
        }

        /// <summary>
        /// Gets the instance of Adorned for the given setup
        /// </summary>
        protected virtual UIElement AdornedElement
        {
            get { return this; }
        }

        /// <summary>
        /// Gets the default prefix which KeyTips generated for this item should start with
        /// </summary>
        protected virtual char DefaultPrefix
        {
            // Generated key tips for tabs start with 'T'.
            get { return 'T'; }
        }

        /// <summary>
        /// Gets whether a KeyTip can be automatically created and handled for the given item
        /// </summary>
        protected virtual bool CanAutoGenerateKeyTip
        {
            get { return true; }
        }


        #endregion // KeyTip Properties

        #region IKeyTipContainer Properties

        /// <summary>
        /// Gets  a value indicating whether the KeyTip items of the active container should be placed on the current container.
        /// </summary>
        protected virtual bool ReuseParentKeyTips
        {
            get { return false; }
        }

        #endregion // IKeyTipContainer Members

        #endregion
    }
}
