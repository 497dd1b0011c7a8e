using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Represents a display area that hosts fundamental tools on <see cref="XamRibbon"/> and <see cref="QatPlaceholderTool"/> instances.
    /// </summary>
    [ContentProperty("Tools")]
    public class QuickAccessToolbar : Control, IKeyTipContainer, IKeyTipProvider
    {

        #region Invariants

        /// <summary>
        /// Identifies the <see cref="OverflowButtonVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OverflowButtonVisibilityProperty = DependencyProperty.Register(
            "OverflowButtonVisibility",
            typeof(Visibility),
            typeof(QuickAccessToolbar),
            null);

        #endregion

        #region Private Fields

        private ObservableCollection<QatPlaceholderTool> _placeholderTools;

        internal static readonly DependencyProperty OverflowButtonIsCheckedProperty = DependencyProperty.Register(
            "OverflowButtonIsChecked",
            typeof(bool),
            typeof(QuickAccessToolbar),
            new PropertyMetadata(
                new PropertyChangedCallback(OverflowButtonIsCheckedChanged)));

        private double _prevWidth = 10000;

        private XamRibbon _ribbon;
        private Primitives.QuickAccessToolbarPanel _itemsPanel;
        private StackPanel _overflowItemsPanel;
        private Primitives.QATMenu _menu;
        private Primitives.QATMenu _overflowMenu;
        private MenuTool _menuTool;
        private ToggleButton _overflowButton;
        private Popup _overflowPopup;
        private Grid _overflowToolbarContainer;
        private Point _location;
        private CheckBoxTool _minimizeRibbonTool;
        private ButtonTool _showAboveTool;
        private ButtonTool _showBelowTool;
        private Canvas _elementPopupRoot;
        private Canvas _elementOutofPopup;

        private bool _isLoaded;

        #endregion

        #region Declaration / Construction

        /// <summary>
        /// Initializes a new <see cref="QuickAccessToolbar"/> instance.
        /// </summary>
        public QuickAccessToolbar()
        {
            this.DefaultStyleKey = typeof(QuickAccessToolbar);


            // Create the menu tool for the customize menu
            this._menuTool = new MenuTool();




            this.Loaded += new RoutedEventHandler(QuickAccessToolbar_Loaded);
            this.Unloaded += new RoutedEventHandler(QuickAccessToolbar_Unloaded);
            this.LayoutUpdated += new EventHandler(QuickAccessToolbar_LayoutUpdated);
        }
        #endregion // Declaration / Construction

        #region Base Class Override

        /// <summary>
        /// See <see cref="FrameworkElement.OnApplyTemplate()"/> for more information.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // OnApplyTemplate can run more than once, and each run adds this handler again.
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(QuickAccessToolbar_IsEnabledChanged);

            // Get rid of any tools/groups for the previous template
            this.ResetPanel(this._itemsPanel);
            this.ResetPanel(this._overflowItemsPanel);

            // The previous menus are unlinked from this toolbar and the shared menu tool before
            // new template parts take their place.
            if (this._menu != null)
            {
                this._menu.Tool = null;
                this._menu.QuickAccessToolbar = null;
            }

            if (this._itemsPanel != null)
            {
                this._itemsPanel.QuickAccessToolbar = null;
            }

            this._itemsPanel = this.GetTemplateChild("ItemsPanel") as Primitives.QuickAccessToolbarPanel;

            if (this._itemsPanel != null)
            {
                this._itemsPanel.QuickAccessToolbar = this;
            }

            this._menu = this.GetTemplateChild("QatMenu") as Primitives.QATMenu;

            if (this._menu != null)
            {
                // The visible menu and the overflow menu share one menu tool, so both show the
                // same customize items.
                this._menu.Tool = this._menuTool;
                this._menu.QuickAccessToolbar = this;
            }

            if(this._overflowPopup!=null)
            {
                this._overflowPopup.Child = null;
                this._overflowPopup = null;
                this._overflowToolbarContainer = null;
                this._overflowItemsPanel = null;

                if (this._overflowMenu != null)
                {
                    this._overflowMenu.Tool = null;
                    this._overflowMenu.QuickAccessToolbar = null;
                }
            }

            this._overflowButton = this.GetTemplateChild("OverflowButton") as ToggleButton;

            if(this._overflowButton!=null)
            {
                DataTemplate dataTemplate = this._overflowButton.Resources["OverflowPopupTemplate"] as DataTemplate;

                // Unhook the previous outside-click canvas before replacing it, so an old
                // template's canvas cannot keep this toolbar alive or close it twice.
                if (this._elementOutofPopup != null)
                {
                    this._elementOutofPopup.MouseLeftButtonDown -= ElementOutofPopup_MouseLeftButtonDown;
                }

                // The popup is built from the overflow button's "OverflowPopupTemplate" resource,
                // so every template application yields a fresh popup and the old one was detached
                // above before this runs.
                this._overflowPopup = dataTemplate.LoadContent() as Popup;
                
                if(this._overflowPopup!=null)
                {
                    UIElement content = this._overflowPopup.Child;

                    if (content != null)
                    {
                        // The popup's original child is wrapped in a canvas together with a
                        // full-window transparent canvas placed beneath it, so that a press
                        // anywhere outside the content lands on that canvas and closes the
                        // overflow.
                        this._elementPopupRoot = new Canvas();
                        this._elementOutofPopup = new Canvas();
                        // A transparent brush, unlike no brush, makes the canvas hit-testable,
                        // which is what lets it receive the outside clicks.
                        this._elementOutofPopup.Background = new SolidColorBrush(Colors.Transparent);
                        this._elementOutofPopup.MouseLeftButtonDown += ElementOutofPopup_MouseLeftButtonDown;

                        this._overflowPopup.Child = this._elementPopupRoot;
                        this._elementPopupRoot.Children.Add(this._elementOutofPopup);
                        this._elementPopupRoot.Children.Add(content);
                    }

                    this._overflowMenu = this._overflowPopup.FindName("QatOverflowMenu") as Primitives.QATMenu;

                    if (this._overflowMenu != null)
                    {
                        this._overflowMenu.Tool = this._menuTool;
                        this._overflowMenu.QuickAccessToolbar = this;
                    }

                    this._overflowToolbarContainer = this._overflowPopup.FindName("OverflowToolbarPanel") as Grid;
                    this._overflowItemsPanel = this._overflowPopup.FindName("OverflowContainerControl") as StackPanel;
                }
            }

            // Order matters: tools are placed first, then menu items are built, then visual states
            // reflect the resulting overflow content.
            this.EnsureTools();
            this.EnsureQATTools();
            this.EnsureCurrentState();
        }

        void QuickAccessToolbar_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.EnsureCurrentState();
        }

        /// <summary>
        /// Measures the menus and the tool panel and moves the tools that do not fit into the overflow area.
        /// </summary>
        /// <param name="availableSize"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Any layout pass closes an open overflow, because the overflow children are rebuilt
            // below and the open popup would otherwise show controls that are about to be
            // replaced.
            if (this.OverflowButtonIsChecked)
            {
                this.SetValue(OverflowButtonIsCheckedProperty, false);
            }
            // Get the size when all the items are present in the toolbar

            // Get the width of the menu.
            if (this._overflowMenu != null)
            {
                this._overflowMenu.Measure(new Size(
                    double.PositiveInfinity,
                    double.PositiveInfinity));
            }

            if (this._menu != null)
            {
                this._menu.Measure(new Size(
                    double.PositiveInfinity,
                    double.PositiveInfinity));
            }

            if (this._itemsPanel != null)
            {
                // Alternate between two large widths on each layout pass so the panel
                // always sees a changed constraint and measures its children again.
                this._prevWidth = this._prevWidth == 10000 ? 10001 : 10000;

                this._itemsPanel.Measure(new Size(
                    this._prevWidth,
                    double.PositiveInfinity));

                // One more guard to avoid null ref since _itemsPanel.Measure is setting values
                // of properties that refer to _overflowItemsPanel
                if (this._overflowItemsPanel != null)
                {
                    // put elements in the overflow
                    this.ResetPanel(this._overflowItemsPanel);

                    // dropdown? this could occur if all the tools/groups are removed
                    if (this._itemsPanel.ExtraTools.Count > 0)
                    {
                        // ExtraTools holds the controls the panel could not fit. New controls are
                        // created for the overflow rather than moving these, since an element can
                        // have only one visual parent.
                        foreach (object toolOrGroup in this._itemsPanel.ExtraTools)
                        {
                            RibbonToolBaseControl toolControl = toolOrGroup as RibbonToolBaseControl;
                            if (toolControl != null)
                            {
                                RibbonToolBaseControl newControl = toolControl.Tool.GetToolControl();

                                // Overflow copies keep the toolbar location so they render and
                                // behave as toolbar items rather than as ribbon-group items.
                                newControl.Location = ToolLocation.QuickAccessToolbar;
                                this._overflowItemsPanel.Children.Add(newControl);
                            }
                            else
                            {
                                Primitives.RibbonGroupControl groupControl = toolOrGroup as Primitives.RibbonGroupControl;

                                if (groupControl != null)
                                {
                                    Primitives.RibbonGroupControl control = groupControl.Group.CreateGroupControl();
                                    control.Location = GroupLocation.QuickAccessToolbar;
                                    this._overflowItemsPanel.Children.Add(control);
                                }
                            }
                        }
                    }

                    // invalidate measure so we ensure the children are really positioned and sized correctly
                    this._overflowItemsPanel.Measure(new Size(
                        double.PositiveInfinity,
                        double.PositiveInfinity));

                    // EnsureCurrentState checks which are children are in the _overflowItemsPanel to control the visibility of the overflow button.
                    //
                    this.EnsureCurrentState();

                } // if (this._overflowItemsPanel != null)
            }

            // Ensure current state based on updated _overflowItemsPanel children.
            this.EnsureCurrentState();

            // Return desired size
            return base.MeasureOverride(availableSize);
        }
        #endregion // Base Class Override

        #region Properties

        #region Public

        #region OverflowButtonVisibility

        /// <summary>
        /// Gets or sets the visibility of the overflow button.
        /// </summary>
        public Visibility OverflowButtonVisibility
        {
            get
            {
                return (Visibility)this.GetValue(QuickAccessToolbar.OverflowButtonVisibilityProperty);
            }
            set
            {
                this.SetValue(QuickAccessToolbar.OverflowButtonVisibilityProperty, value);
            }
        } 
        #endregion //OverflowButtonVisibility

        #region Tools

        /// <summary>
        /// Gets the collection of tools that are displayed in the <see cref="QuickAccessToolbar"/>.
        /// </summary>
        public ObservableCollection<QatPlaceholderTool> Tools
        {
            get
            {
                // Created lazily, and the change handler is attached once, so any edit to the
                // collection rebuilds the toolbar's tools.
                if (this._placeholderTools == null)
                {
                    this._placeholderTools = new ObservableCollection<QatPlaceholderTool>();
                    this._placeholderTools.CollectionChanged += new NotifyCollectionChangedEventHandler(PlaceholderTools_CollectionChanged);
                }

                return this._placeholderTools;
            }
        }

        #endregion

        #region QAT Custom Menu Items Properties

        #region MenuHeaderCaption
        /// <summary>
        /// Identifies the <see cref="MenuHeaderCaption"/> dependancy property.
        /// </summary>
        public static readonly DependencyProperty MenuHeaderCaptionProperty = DependencyProperty.Register(
            "MenuHeaderCaption",
            typeof(string),
            typeof(QuickAccessToolbar),
            new PropertyMetadata(
                SRRibbon.GetString("CustomizeQATCaption"),
                new PropertyChangedCallback(MenuHeaderCaptionChanged)
            )
        );

        /// <summary>
        /// Gets or sets the Menu Header Caption.
        /// </summary>
        public string MenuHeaderCaption
        {
            get { return (string)this.GetValue(MenuHeaderCaptionProperty); }
            set { this.SetValue(MenuHeaderCaptionProperty, value); }
        }

        private static void MenuHeaderCaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            QuickAccessToolbar qat = (QuickAccessToolbar)obj;
            // Caption changes rebuild the customize menu items so the new text appears.
            qat.EnsureQATTools();
        }

        #endregion // MenuHeaderCaption

        #region ShowAboveRibbonCaption
        /// <summary>
        /// Identifies the <see cref="ShowAboveRibbonCaption"/> dependancy property.
        /// </summary>
        public static readonly DependencyProperty ShowAboveRibbonCaptionProperty = DependencyProperty.Register(
            "ShowAboveRibbonCaption",
            typeof(string),
            typeof(QuickAccessToolbar),
            new PropertyMetadata(
                SRRibbon.GetString("ShowAboveToolCaption"),
                new PropertyChangedCallback(ShowAboveRibbonCaptionChanged)
            )
        );

        /// <summary>
        /// Gets or sets the Show Above Ribbon Caption.
        /// </summary>
        public string ShowAboveRibbonCaption
        {
            get { return (string)this.GetValue(ShowAboveRibbonCaptionProperty); }
            set { this.SetValue(ShowAboveRibbonCaptionProperty, value); }
        }

        private static void ShowAboveRibbonCaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            QuickAccessToolbar qat = (QuickAccessToolbar)obj;
            qat.EnsureQATTools();
        }
        #endregion // ShowAboveRibbonCaption

        #region ShowBelowRibbonCaption
        /// <summary>
        /// Identifies the <see cref="ShowBelowRibbonCaption"/> dependancy property.
        /// </summary>
        public static readonly DependencyProperty ShowBelowRibbonCaptionProperty = DependencyProperty.Register(
            "ShowBelowRibbonCaption",
            typeof(string),
            typeof(QuickAccessToolbar),
            new PropertyMetadata(
                SRRibbon.GetString("ShowBelowToolCaption"),
                new PropertyChangedCallback(ShowBelowRibbonCaptionChanged)
            )
        );

        /// <summary>
        /// Gets or sets the Show Below Ribbon Caption.
        /// </summary>
        public string ShowBelowRibbonCaption
        {
            get { return (string)this.GetValue(ShowBelowRibbonCaptionProperty); }
            set { this.SetValue(ShowBelowRibbonCaptionProperty, value); }
        }

        private static void ShowBelowRibbonCaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            QuickAccessToolbar qat = (QuickAccessToolbar)obj;
            qat.EnsureQATTools();
        }

        #endregion // ShowBelowRibbonCaption

        #region MinimizeRibbonCaption
        /// <summary>
        /// Identifies the <see cref="MinimizeRibbonCaption"/> dependancy property.
        /// </summary>
        public static readonly DependencyProperty MinimizeRibbonCaptionProperty = DependencyProperty.Register(
            "MinimizeRibbonCaption",
            typeof(string),
            typeof(QuickAccessToolbar),
            new PropertyMetadata(
                SRRibbon.GetString("MinimizeRibbonToolCaption"),
                new PropertyChangedCallback(MinimizeRibbonCaptionChanged)
            )
        );

        /// <summary>
        /// Gets or sets the Minimize Ribbon Caption.
        /// </summary>
        public string MinimizeRibbonCaption
        {
            get { return (string)this.GetValue(MinimizeRibbonCaptionProperty); }
            set { this.SetValue(MinimizeRibbonCaptionProperty, value); }
        }

        private static void MinimizeRibbonCaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            QuickAccessToolbar qat = (QuickAccessToolbar)obj;
            qat.EnsureQATTools();
        }
        #endregion // MinimizeRibbonCaption

        #endregion // QAT Custom Menu Items Properties

        #endregion Public

        #region Internal

        /// <summary>
        /// Gets the ribbon associated with the <see cref="QuickAccessToolbar"/>.
        /// </summary>
        protected internal XamRibbon Ribbon
        {
            get
            {
                return this._ribbon;
            }
            internal set
            {
                if (this._ribbon != value)
                {
                    this._ribbon = value;
                    // The shared customize menu tool follows the ribbon so its items resolve
                    // against the same ribbon.
                    this._menuTool.Ribbon = value;
                    // A new ribbon means placeholder ids must be resolved again against it.
                    this.EnsureTools();
                    this.EnsureQATTools();
                }
            }
        }

        /// <summary>
        /// Gets the popup host for tools from the overflow area.
        /// </summary>
        protected internal Popup OverflowPopup
        {
            get { return this._overflowPopup; }
        }

        internal double AllowedWidth { get; set; }

        internal double AboveLimitingPosition { get; set; }

        internal Primitives.QATMenu Menu
        {
            get 
            {
                return this._menu;
            }
        }

        internal Primitives.QuickAccessToolbarPanel Panel
        {
            get { return this._itemsPanel; }
        }


        #endregion Internal

        #region Protected

        /// <summary>
        /// Gets the built-in <see cref="CheckBoxTool"/> used to represent the minimize ribbon item in the ribbon.
        /// </summary>
        /// <remarks>
        /// <para class="body">This alllows for customization of the tool properties allowing the end user to control the behaviors of the tool.</para>
        /// </remarks>
        protected internal CheckBoxTool MinimizeRibbonTool
        {
            get
            {
                if (this._minimizeRibbonTool == null)
                {
                    this._minimizeRibbonTool = new CheckBoxTool();
                }

                // The ribbon is assigned on every read, so the built-in tool always follows the
                // current ribbon even if it was created before one was set.
                this._minimizeRibbonTool.Ribbon = this.Ribbon;
                return this._minimizeRibbonTool;
            }
        }
        // This stores the RibbonToolControl for the MInimizeRibbonTool
        /// <summary>
        /// Gets or sets the <see cref="RibbonToolBaseControl"/> used on the <see cref="QuickAccessToolbar"/> to represent the built-in minimize ribbon item.
        /// </summary>
        protected internal RibbonToolBaseControl MinimizeRibbonControl { get; internal set; }

        // RibbonToolControl used to position the QAT inside the Ribbon
        /// <summary>
        /// Gets or sets the <see cref="RibbonToolBaseControl"/> used to position the <see cref="QuickAccessToolbar"/> 
        /// inside the <see cref="XamRibbon"/>.
        /// </summary>
        protected internal RibbonToolBaseControl QATLocationControl { get; internal set; }

        /// <summary>
        /// Gets the built-in <see cref="ButtonTool"/> used to represent the show above ribbon item in the ribbon.
        /// </summary>
        /// <remarks>
        /// <para class="body">This alllows for customization of the tool properties allowing the end user to control the behaviors of the tool.</para>
        /// </remarks>
        protected internal ButtonTool ShowAboveTool
        {
            get
            {
                if (this._showAboveTool == null)
                {
                    this._showAboveTool = new ButtonTool();
                }

                // The ribbon is assigned on every read so the tool follows a ribbon set after
                // creation.
                this._showAboveTool.Ribbon = this.Ribbon;
                return this._showAboveTool;
            }
        }

        /// <summary>
        /// Gets the built-in <see cref="ButtonTool"/> used to represent the show below ribbon item in the ribbon.
        /// </summary>
        /// <remarks>
        /// <para class="body">This alllows for customization of the tool properties allowing the end user to control the behaviors of the tool.</para>
        /// </remarks>
        protected internal ButtonTool ShowBelowTool
        {
            get
            {
                if (this._showBelowTool == null)
                {
                    this._showBelowTool = new ButtonTool();
                }

                // The ribbon is assigned on every read so the tool follows a ribbon set after
                // creation.
                this._showBelowTool.Ribbon = this.Ribbon;
                return this._showBelowTool;
            }
        }

        #endregion Protected

        #region Private

        internal bool OverflowButtonIsChecked
        {
            get { return (bool)this.GetValue(OverflowButtonIsCheckedProperty); }
            set { this.SetValue(OverflowButtonIsCheckedProperty, value); }
        }

        private static void OverflowButtonIsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            QuickAccessToolbar qat = (QuickAccessToolbar)obj;

            if ((bool)e.NewValue)
            {
                if(qat._overflowPopup!=null)
                {
                    qat._overflowPopup.IsOpen = true;
                    qat.InvalidateElementOutofPopup();

                    // The desired size of the popup will not have been determined yet, so
                    // force the overflow panel to measure its children.
                    //
                    qat._overflowItemsPanel.Measure(new Size(
                        double.PositiveInfinity,
                        double.PositiveInfinity));

                    // Get the width of the overflow popup.
                    var desiredDropDownWidth = qat._overflowItemsPanel.DesiredSize.Width;

                    // Get the available width of the host content.
                    var hostContent = Application.Current.Host.Content;
                    var allowedWidth = hostContent.ActualWidth;


                    // Retrieves the x,y position of the Overflow Button relative to the root visual.
                    var buttonOffset = qat._overflowButton.TransformToVisual(Application.Current.RootVisual).Transform(new Point());
                    var buttonLeftEdge = buttonOffset.X;

                    // Nothing to position if there is no width available or nothing to show.
                    if (allowedWidth == 0 || desiredDropDownWidth == 0)
                        return;

                    // Set the default value for the move - this will be the ButtonLeftEdge - which is equal to no shift toward
                    // the left
                    var moveLeft = buttonLeftEdge;

                    // Left edge of popup is at location of the button.
                    // If overflow width is greater than available space, then shift it
                    // toward the left.
                    if (allowedWidth < buttonLeftEdge + desiredDropDownWidth)
                    {
                        // Add extra space (for nicer UI).
                        moveLeft = buttonLeftEdge + (allowedWidth - (buttonLeftEdge + desiredDropDownWidth));
                        moveLeft -= 5;
                    }

                    if (qat._overflowPopup != null)
                    {
                        // The popup opens directly below the button, measured in root-visual
                        // coordinates.
                        qat._overflowPopup.VerticalOffset = qat._overflowButton.ActualHeight + buttonOffset.Y;
                        qat._overflowPopup.HorizontalOffset = moveLeft;
                    }
                }

                if (Application.Current.RootVisual != null)
                {
                    // Registered with handledEventsToo set to true so that a release anywhere,
                    // even on a control that marks the event handled, still closes the overflow.
                    // It is added once the click that opened the overflow is done: WPF raises that
                    // release again on each ancestor of the button, the root too, closing it at once.
                    qat.Dispatcher.InvokeAsync(() => Application.Current.RootVisual.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(qat.RootVisual_MouseLeftButtonUp), true));
                }
            }
            else
            {
                if (qat._overflowPopup != null)
                {
                    qat._overflowPopup.IsOpen = false;
                }

                if (Application.Current.RootVisual != null)
                {
                    // RemoveHandler matches by target and method, so a new delegate instance for
                    // the same method removes the one added when opening.
                    Application.Current.RootVisual.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(qat.RootVisual_MouseLeftButtonUp));
                }
            }
        }

        #endregion Private

        #endregion // Properties

        #region Methods

        #region Private

        #region EnsureCurrentState
        /// <summary>
        /// Ensure current state based on the contents of the overflow area and 
        /// update the location of the QAT on the ribbon.
        /// </summary>
        protected virtual void EnsureCurrentState()
        {
            if (this._overflowItemsPanel != null)
            {
                if (this._overflowItemsPanel.Children.Count > 0)
                {
                    VisualStateManager.GoToState(this, "ShowOverflow", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Normal", true);
                }

                if (this.IsEnabled == false)
                {
                    VisualStateManager.GoToState(this, "Disabled", true);
                }
                else
                    if (this.IsEnabled == true)
                    {
                        VisualStateManager.GoToState(this, "Enabled", true);
                    }
            }

            if (this.Ribbon != null)
            {
                // Runs even without an overflow panel, because the toolbar's placement on the
                // ribbon depends on its current size and contents.
                this.Ribbon.EnsureQATLocation();
            }

            
        }
        #endregion

        #endregion // Private

        #endregion // Methods

        #region IKeyTipProvider Implementation

        bool IKeyTipContainer.Deactivate()
        {
            // The first deactivation only closes an open overflow; a second one hides the key
            // tips.
            if (this.OverflowButtonIsChecked)
                this.OverflowButtonIsChecked = false;
            else
                this.Ribbon.KeyTipManager.HideKeyTips();

            return true;
        }


        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            List<IKeyTipProvider> l = new List<IKeyTipProvider>();

            // While the overflow is open only its tools offer key tips, since the main panel's
            // items are then behind the popup.
            if (this._overflowItemsPanel != null && _overflowButton.IsChecked.Value)
            {
                l.AddRange(((IKeyTipContainer)this._overflowItemsPanel).GetKeyTipProviders());
            }
            // if the overflow is not shown only the tools in the visible panel
            // should be available
            else if (this._itemsPanel != null)
            {
                foreach (UIElement element in this._itemsPanel.Children)
                {
                    IKeyTipProvider tip = element as  IKeyTipProvider;
                    RibbonToolControl toolContainer = element as  RibbonToolControl;
                    Primitives.RibbonGroupControl groupContainer = element as Primitives.RibbonGroupControl;

                    // Only add the tool if its not over in the overflow.
                    //
                    if (toolContainer != null)
                    {
                        // Items that the panel reported as not fitting are excluded, so no key tip
                        // is shown for a control that is not actually visible in the toolbar.
                        if (!this._itemsPanel.ExtraTools.Contains(toolContainer))
                        {
                            if (tip != null && tip.IsVisible)
                                l.Add(tip);
                        }
                    }
                    else if (groupContainer!=null)
                    {
                        if (!this._itemsPanel.ExtraTools.Contains(groupContainer))
                        {
                            if (tip != null && tip.IsVisible)
                                l.Add(tip);
                        }
                    }
                }
            }

            return l.ToArray();
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return false; }
        }



        bool IKeyTipProvider.Activate()
        {
            // Key tip activation opens the overflow only when the button is shown; the return
            // value tells whether a nested set of tips is now open.
            if (this._overflowButton.Visibility == Visibility.Visible)
                this._overflowButton.IsChecked = true;

            this.Ribbon.ClearKeyInput();

            var hasMenu = this._overflowButton.IsChecked.Value;

            return hasMenu;
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            return this == provider;
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return this;
        }
        
        KeyTipAlignment IKeyTipProvider.Alignment
        {
            get
            {
                return KeyTipAlignment.BottomRight;
            }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get
            {
                // Prefix is the default prefix repeated twice, "00".
                return new string(
                    new char[] { ((IKeyTipProvider)this).DefaultPrefix, ((IKeyTipProvider)this).DefaultPrefix });
            }
        }

        string IKeyTipProvider.Caption
        {
            get { return string.Empty; }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return true; }
        }

        bool IKeyTipProvider.IsKeyTipEnabled
        {
            get
            {
                // Key tips are offered only when the overflow button exists, is shown, and the
                // toolbar is enabled.
                return this._overflowButton != null && (this._overflowButton.Visibility == Visibility.Visible && this.IsEnabled);
            }
        }

        bool IKeyTipProvider.IsVisible
        {
            get 
            {
                return this.Visibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// The current key tip text.
        /// </summary>
        protected virtual string KeyTipValueResolved 
        { 
            get; 
            set; 
        }

        string IKeyTipProvider.KeyTipValue
        {
            get
            {
                return null;
            }
        }

        string IKeyTipProvider.KeyTipValueResolved
        {
            get
            {
                return this.KeyTipValueResolved;
            }
            set
            {
                this.KeyTipValueResolved = value;
            }
        }

        Point IKeyTipProvider.KeyTipLocation
        {
            get
            {
                // While the button has no size the last computed location is reused instead of a
                // position taken from an unmeasured element.
                if (this._overflowButton.ActualHeight != 0 && this._overflowButton.ActualWidth != 0)
                {
                    GeneralTransform transform = this._overflowButton.TransformToVisual(Application.Current.RootVisual);
                    this._location = transform.Transform(new Point());
                    // Moves the tip down to the button's bottom edge, then up by a third of the
                    // toolbar's height.
                    this._location.Y += this._overflowButton.ActualHeight - this.ActualHeight / 3;
                    return this._location;
                }
                return this._location;
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            get { return '\0'; }
        }

        UIElement IKeyTipProvider.AdornedElement
        {
            get 
            {
                if (this._overflowButton != null)
                {
                    if (this._overflowButton.Visibility == Visibility.Visible)
                        return this._overflowButton;

                    return null;
                }

                return null;
            }
        }

        char IKeyTipProvider.DefaultPrefix
        {
            get
            {
                return '0';
            }
        }

        bool IKeyTipProvider.CanAutoGenerateKeyTip
        {
            get
            {
                return true;
            }
        }

        private void PlaceholderTools_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, move or reset rebuilds the whole panel rather than applying the
            // single change.
            this.EnsureTools();
        }

        #endregion // IKeyTipProvider Implementation










        private void RootVisual_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.OverflowButtonIsChecked)
            {
                this.OverflowButtonIsChecked = false;
            }
        }

        private void ElementOutofPopup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.OverflowButtonIsChecked = false;
        }

        private void QuickAccessToolbar_LayoutUpdated(object sender, EventArgs e)
        {
            this.InvalidateElementOutofPopup();
        }

        private void QuickAccessToolbar_Unloaded(object sender, RoutedEventArgs e)
        {
            this._isLoaded = false;
        }

        private void QuickAccessToolbar_Loaded(object sender, RoutedEventArgs e)
        {
            this._isLoaded = true;
        }

        #region Private Methods

        private void ResetPanel(Panel panel)
        {
            if (panel != null)
            {
                // Controls are detached from their tool or group before removal so the tool no
                // longer refers to a control that has left the tree.
                foreach (UIElement child in panel.Children)
                {
                    RibbonToolBaseControl toolControl = child as RibbonToolBaseControl;

                    if (toolControl != null)
                    {
                        toolControl.Tool = null;
                    }
                    else
                    {
                        Primitives.RibbonGroupControl groupControl = child as Primitives.RibbonGroupControl;

                        if (groupControl != null)
                        {
                            groupControl.Group = null;
                        }
                    }
                }

                panel.Children.Clear();
            }
        }

        private void InvalidateElementOutofPopup()
        {
            // Only needed while the overflow is open and the control is in the tree; the canvas is
            // resized on every layout update so it keeps covering the window after a resize.
            if (this._isLoaded && this.OverflowButtonIsChecked)
            {
                var content = Application.Current.Host.Content;
                double width = content.ActualWidth;
                double height = content.ActualHeight;

                // Sized to the whole host so every point outside the popup content hits this
                // canvas.
                this._elementOutofPopup.Height = height;
                this._elementOutofPopup.Width = width;

                Point transform = this._overflowButton.TransformToHost().Transform(new Point());
                // Offsetting by the negated button position moves the canvas's origin to the
                // window's top-left corner, since the popup itself is positioned relative to the
                // button.
                Canvas.SetLeft(this._elementOutofPopup, transform.X * -1);
                Canvas.SetTop(this._elementOutofPopup, transform.Y * -1);
            }
        }

        #endregion

        #region Internal Methods

        #region EnsureTools
        /// <summary>
        /// Does nothing until the template supplies the items panel; OnApplyTemplate calls this
        /// again once it exists.
        /// </summary>
        internal void EnsureTools()
        {
            if (this._itemsPanel != null)
            {
                // The main panel is fully rebuilt from Tools each time; resetting detaches the old
                // controls from their tools and groups first.
                this.ResetPanel(this._itemsPanel);

                if (this.Ribbon != null)
                {
                    foreach (QatPlaceholderTool qatTool in this.Tools)
                    {
                        if (qatTool.TargetType == QatPlaceholderToolType.Tool)
                        {
                            // Placeholders whose id does not resolve to a tool or group are
                            // skipped silently, so the toolbar shows only what the ribbon
                            // currently contains.
                            RibbonTool tool = this.Ribbon.ResolveTool(qatTool.TargetId);

                            if (tool != null)
                            {
                                RibbonToolBaseControl newControl = tool.GetToolControl();
                                // Set before adding so the control enters the tree already in
                                // toolbar mode.
                                newControl.Location = ToolLocation.QuickAccessToolbar;
                                
                                this._itemsPanel.Children.Add(newControl);
                            }
                        }
                        else // group
                        {
                            XamRibbonGroup group = this.Ribbon.ResolveGroup(qatTool.TargetId);

                            if (group != null)
                            {
                                Primitives.RibbonGroupControl control = group.CreateGroupControl();
                                control.Location = GroupLocation.QuickAccessToolbar;

                                this._itemsPanel.Children.Add(control);
                            }
                        }
                    } // foreach
                }

                // Invalidate the qat and make sure the ribbon is updated
                base.InvalidateMeasure();

                if (this.Ribbon != null && this.Ribbon.TitleBar != null)
                    this.Ribbon.TitleBar.InvalidateMeasure();

            }
        } 
        #endregion

        #region EnsureQATTools
        internal void EnsureQATTools()
        {
            if (this._menu != null)
            {
                this._menu.EnsureTools();
            }

            if (this._overflowMenu != null)
            {
                this._overflowMenu.EnsureTools();
            }
        } 
        #endregion

        #region GetKeyTipProviders
        internal IKeyTipProvider[] GetKeyTipProviders()
        {
            List<IKeyTipProvider> providers = new List<IKeyTipProvider>();

            if (this.Visibility != Visibility.Collapsed)
            {
                IEnumerable tools = this.Tools;

                if (tools != null)
                {
                    foreach (object item in tools)
                    {
                        QatPlaceholderTool qatTool = item as QatPlaceholderTool;

                        if (qatTool != null)
                        {
                            if (qatTool.TargetType == QatPlaceholderToolType.RibbonGroup)
                            {
                                this.Ribbon.ResolveGroup(qatTool.TargetId);
                            }
                            else if (qatTool.TargetType == QatPlaceholderToolType.Tool)
                            {
                                RibbonTool tool = this.Ribbon.ResolveTool(qatTool.TargetId);

                                if (tool != null)
                                    tool.GetToolControl();
                            }
                        }
                    }
                }
            }

            return providers.ToArray();
        }
        #endregion
        #endregion
    }
}
