/*
 * Hosts a ribbon control that builds its tabs, contextual tabs, title bar, quick access toolbar
 * and one of two application menu styles from named template parts. It keeps id-keyed registries
 * of groups and tools, plus a per-group tool list, which the static RegisterGroups/RegisterTools
 * walkers fill as they descend each group's item tree. Keyboard access is a small state machine
 * held in _ribbonMode and changed only through SetMode. A key handler attached to the application
 * root visual on Loaded moves between Normal, KeyTipsPending, KeyTipsActive and
 * ActiveItemNavigation, and characters typed into the focused KBNavDebug text box are forwarded to
 * a lazily created KeyTipManager. Open dropdown menus and groups report themselves here so they
 * can be closed together, and tool click and check events are raised for the whole ribbon.
 * Template-backed fields stay null until OnApplyTemplate assigns them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Infragistics;
using Infragistics.Controls.Menus.Primitives;
using Infragistics.AutomationPeers;
using System.Windows.Automation.Peers;

namespace Infragistics.Controls.Menus
{
	#region XamRibbon
	/// <summary>
	/// The named parts are looked up in OnApplyTemplate; when a part is absent from the template,
	/// the matching field stays null.
	/// </summary>
	[TemplatePart(Name = "RibbonTab", Type = typeof(RibbonTabControl))]
	[TemplatePart(Name = "RibbonTitleBar", Type = typeof(RibbonTitleBar))]
	[TemplatePart(Name = "rootVisual", Type = typeof(Grid))]
	[TemplatePart(Name = "ApplicationMenuSite", Type = typeof(ContentControl))]
	[TemplatePart(Name = "KBNavDebug", Type = typeof(KeyNavigationTextBox ))]
	[StyleTypedProperty(Property="KeyTipStyle", StyleTargetType=typeof(KeyTip))]
	[TemplatePart(Name = "QuickAccessToolbarBottomSite", Type = typeof(ContentControl))]
	[StyleTypedProperty(Property="QuickAccessToolbarStyle", StyleTargetType=typeof(QuickAccessToolbar))]
	public class XamRibbon : Control, ICommandTarget, INotifyPropertyChanged, IDisposable, IKeyTipContainer
	{
		#region Member Variables

		internal static readonly Size DEFAULT_QAT_TOOL_SIZE = new Size( 22 , 21 );
		public const double ApplicationMenuButtonWidth = 43 ;
		/// <summary>
		/// Key tip nesting level; wheel and arrow-key tab switching only happens while it is -1.
		/// </summary>
		private int _keyTipLevel = -1;
		private XamRibbonApplicationMenu _applicationMenu;
		private XamRibbonApplicationMenu2010 _applicationMenu2010;
		private RibbonContextualTabCollection _contextualTabGroups;
		private RibbonTabItemCollection	_tabs;
		private ContentControl _applicationMenuSite;
		private ContentControl _quickAccessToolbarBottomSite;
		private RibbonTabControl _tabControl;
		private RibbonTitleBar _ribbonTitlePanel;
		private QuickAccessToolbar _quickAccessToolbar;

		/// <summary>
		/// Maps tool and button group ids to their items; RegisterTool throws when a second,
		/// distinct item arrives under an id already in use.
		/// </summary>
		private Dictionary<string, IRibbonGroupItem> _registeredTools;
		/// <summary>
		/// Maps group ids to groups, with the same duplicate rule as tools.
		/// </summary>
		private Dictionary<string, XamRibbonGroup> _registeredGroups;
		/// <summary>
		/// Tools listed per group by RegisterTools; UnregisterGroup drops a group's whole entry.
		/// </summary>
		private Dictionary<XamRibbonGroup, List<RibbonToolBase>> _registeredToolsInGroup;
		/// <summary>
		/// Menus currently dropped down, added and removed through the
		/// RegisterOpenDropDown/UnregisterOpenDropDown overloads and closed in bulk by
		/// CloseAllOpenDropwDownMenus.
		/// </summary>
		private List<MenuToolControlBase> _openMenuItems;
		private List<RibbonGroupControl> _openGroups;
		private RibbonToolCollection _toolsNotInRibbon;
		/// <summary>
		/// Snapshot of ToolsNotInRibbon taken after each change; a Reset notification carries no
		/// old items, so this copy tells ToolsNotInRibbon_CollectionChanged which tools to
		/// unregister.
		/// </summary>
		private RibbonToolCollection _backupToolsNotInRibbon;
		/// <summary>
		/// Kept in step with each registered RibbonTool's IsQatCommonTool flag, without duplicates.
		/// </summary>
		private RibbonToolCollection _qatCommonTools;
		private KeyTipManager _keyTipManager;

		
		private DateTime _f10KeyDownTime;
		
		private Grid _rootVisual = null;
		
		/// <summary>
		/// Template text box that receives typed characters; its TextChanged event drives key tip
		/// input while key tips are pending or active.
		/// </summary>
		private KeyNavigationTextBox _keyboardInputFilter;
		
	
		
		private bool _resetRibbonModeOnF10Up;
	
		/// <summary>
		/// Change this only through SetMode, so that IsModeSpecial and key tip visibility stay in
		/// step with it.
		/// </summary>
		private RibbonMode _ribbonMode = RibbonMode.Normal;

		#endregion Member Variables

		#region Constructor
        public XamRibbon()
		{

            // Exceptions from the watermark call are swallowed, so construction always continues.
            try
			{
                TrialHelper.SetWatermark(this);
            }
			catch
			{
			}

			this.DefaultStyleKey = typeof(XamRibbon);

			// Registers the ribbon as a command target; SupportsCommand below decides which
			// commands it accepts.
			CommandSourceManager.RegisterCommandTarget(this);

			_registeredTools = new Dictionary<string, IRibbonGroupItem>();
			_registeredGroups = new Dictionary<string, XamRibbonGroup>();
			_registeredToolsInGroup = new Dictionary<XamRibbonGroup, List<RibbonToolBase>>();
			_qatCommonTools = new RibbonToolCollection();
			
			_openMenuItems = new List<MenuToolControlBase>();
            _openGroups = new List<RibbonGroupControl>();

            // On macOS the key tip toggle key becomes Ctrl instead of the F8 default. This sets a
            // local value, so a later assignment of KeyTipControlKey still overrides it.
            if (Environment.OSVersion.Platform == PlatformID.MacOSX)
            {
                KeyTipControlKey = Key.Ctrl;
            }

			// Loaded and Unloaded attach and detach the global key and mouse handlers on the
			// application root visual.
			this.Loaded += new RoutedEventHandler(XamWebRibbon_Loaded);
            this.Unloaded += new RoutedEventHandler(XamWebRibbon_Unloaded);
        }

		#endregion Constructor

		#region Public Properties

		#region ApplicationMenu

		/// <summary>
		/// Gets or sets the application menu
		/// </summary>
		public XamRibbonApplicationMenu ApplicationMenu
		{
			// Creates the menu on first read and reasserts its Ribbon back-reference on every
			// read, so this getter never returns null.
			get 
			{
				if (_applicationMenu == null)
				{
					_applicationMenu = new XamRibbonApplicationMenu();
				}

				_applicationMenu.Ribbon = this;
				
				return _applicationMenu;
			}
			set
			{
				// Assigning the instance already held does nothing.
				if (_applicationMenu != value)
				{
					_applicationMenu = value;

					if (_applicationMenu != null)
					{
						_applicationMenu.Ribbon = this;
					}

					// The new menu is placed into the site directly only in Office2007 mode; in
					// Office2010 mode the site keeps showing ApplicationMenu2010.
					if (_applicationMenuSite != null && this.ApplicationMenuMode == ApplicationMenuMode.Office2007)
					{
						_applicationMenuSite.Content = _applicationMenu;
					}
				}
			}
		}

        #endregion ApplicationMenu

        #region ApplicationMenu2010

        /// <summary>
        /// Gets or sets the Office 2010 style application menu
        /// </summary>
        public XamRibbonApplicationMenu2010 ApplicationMenu2010
        {
            // Created on first read like ApplicationMenu, with its Ribbon back-reference
            // reasserted on every read.
            get
            {
                if (_applicationMenu2010 == null)
                {
                    _applicationMenu2010 = new XamRibbonApplicationMenu2010();
                }

                _applicationMenu2010.Ribbon = this;

                return _applicationMenu2010;
            }
            set
            {
                if (_applicationMenu2010 != value)
                {
                    _applicationMenu2010 = value;

                    if (_applicationMenu2010 != null)
                    {
                        _applicationMenu2010.Ribbon = this;
                    }

                    // UpdateApplicationMenu shows this menu only when the mode is Office2010 and
                    // the template site exists.
                    UpdateApplicationMenu();
                }
            }
        }

		#endregion ApplicationMenu2010
		
		#region ApplicationMenuMode
		/// <summary>
		/// Referenced by the <see cref="ApplicationMenuMode"/> property.
		/// </summary>
		public static readonly DependencyProperty ApplicationMenuModeProperty = DependencyProperty.Register(
			"ApplicationMenuMode",
			typeof(ApplicationMenuMode),
			typeof(XamRibbon),
			new PropertyMetadata(ApplicationMenuMode.Office2007, new PropertyChangedCallback(ApplicationMenuModeChanged)));

		/// <summary>
		/// Determines style of the application menu in the ribbon.
		/// </summary>
		public ApplicationMenuMode ApplicationMenuMode
		{
			get { return (ApplicationMenuMode)GetValue(ApplicationMenuModeProperty); }
			set { SetValue(ApplicationMenuModeProperty, value); }
		}

        /// <summary>
        /// Swaps the menu shown in ApplicationMenuSite to match the new mode.
        /// </summary>
        private static void ApplicationMenuModeChanged( DependencyObject obj , DependencyPropertyChangedEventArgs e )
		{
			XamRibbon r = ( XamRibbon )obj;
            r.UpdateApplicationMenu();
        }
		#endregion ApplicationMenuMode

		#region QuickAccessToolbar

		public QuickAccessToolbar QuickAccessToolbar
		{
			// Created on first read, with its Ribbon back-reference reasserted on every read.
			get 
			{
				if (_quickAccessToolbar == null)
				{
					_quickAccessToolbar = new QuickAccessToolbar();
				}

				_quickAccessToolbar.Ribbon = this;
				
				return _quickAccessToolbar;
			}
			set
			{
				if (_quickAccessToolbar != value)
				{
					_quickAccessToolbar = value;

					if (_quickAccessToolbar != null)
					{
						_quickAccessToolbar.Ribbon = this;
					}
				}
			}
		}

		#endregion QuickAccessToolbar

		#region KeyTipControlKey
		
		public static readonly DependencyProperty KeyTipControlKeyProperty = DependencyProperty.Register("KeyTipControlKey",
			typeof(Key), typeof(XamRibbon),
			new PropertyMetadata(Key.F8, KeyTipControlKeyChanged));

		public Key KeyTipControlKey
		{
			get { return (Key)this.GetValue(KeyTipControlKeyProperty); }
			set { this.SetValue(KeyTipControlKeyProperty, value); }
		}

		private static void KeyTipControlKeyChanged( DependencyObject obj, DependencyPropertyChangedEventArgs e )
		{
		}

		#endregion //KeyTipControlKey	
	
		#region KeyTipStyle

		public static readonly DependencyProperty KeyTipStyleProperty = DependencyProperty.Register("KeyTipStyle",
			typeof(Style), typeof(XamRibbon),
			new PropertyMetadata(new PropertyChangedCallback(KeyTipStyleChanged)));

		public Style KeyTipStyle
		{
			get { return (Style)this.GetValue(KeyTipStyleProperty); }
			set { this.SetValue(KeyTipStyleProperty, value); }
		}

		/// <summary>
		/// Raises INotifyPropertyChanged so that bound consumers can pick up the new key tip style.
		/// </summary>
		private static void KeyTipStyleChanged( DependencyObject obj, DependencyPropertyChangedEventArgs e )
		{
			XamRibbon ribbon = (XamRibbon)obj;

			ribbon.OnPropertyChanged("KeyTipStyle");
		}
		#endregion //KeyTipStyle

		#region QuickAccessToolbarStyle

		public static readonly DependencyProperty QuickAccessToolbarStyleProperty = DependencyProperty.Register("QuickAccessToolbarStyle",
			typeof(Style), typeof(XamRibbon),
			new PropertyMetadata(new PropertyChangedCallback(QuickAccessToolbarStyleChanged)));

		public Style QuickAccessToolbarStyle
		{
			get { return (Style)this.GetValue(QuickAccessToolbarStyleProperty); }
			set { this.SetValue(QuickAccessToolbarStyleProperty, value); }
		}

		private static void QuickAccessToolbarStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbon ribbon = (XamRibbon)obj;
			ribbon.OnPropertyChanged("QuickAccessToolbarStyle");
		}
		#endregion //QuickAccessToolbarStyle	

		#region QuickAccessToolbarLocation

		public static readonly DependencyProperty QuickAccessToolbarLocationProperty =
			DependencyProperty.Register("QuickAccessToolbarLocation",
			typeof(QuickAccessToolbarLocation),
			typeof(XamRibbon),
			new PropertyMetadata(new PropertyChangedCallback(QuickAccessToolbarLocationChanged)));

		public QuickAccessToolbarLocation QuickAccessToolbarLocation
		{
			get { return (QuickAccessToolbarLocation)this.GetValue(QuickAccessToolbarLocationProperty); }
			set { this.SetValue(QuickAccessToolbarLocationProperty, value); }
		}

		/// <summary>
		/// Re-measures the ribbon, moves the toolbar to the host for the new location, and then
		/// lets the toolbar refresh its tools.
		/// </summary>
		private static void QuickAccessToolbarLocationChanged(
			DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbon ribbon = (XamRibbon)obj;
			
			ribbon.InvalidateMeasure();

			ribbon.EnsureQATLocation();

            ribbon.QuickAccessToolbar.EnsureQATTools();
        }
		#endregion QuickAccessToolbarLocation	
		
		#region ContextualTabs

		public RibbonContextualTabCollection ContextualTabs
		{
			// Created on first access; contextual tabs added later are wired to this ribbon by
			// ContextualTabGroups_CollectionChanged.
			get 
			{
				if (_contextualTabGroups == null)
				{
					_contextualTabGroups = new RibbonContextualTabCollection();
					_contextualTabGroups.CollectionChanged +=
						new System.Collections.Specialized.NotifyCollectionChangedEventHandler(
						ContextualTabGroups_CollectionChanged);
				}

				return _contextualTabGroups;
			}
		}

		#endregion ContextualTabs

		#region Tabs
		
		public RibbonTabItemCollection Tabs
		{
			// Created on first access; Tabs_CollectionChanged keeps each tab's Ribbon
			// back-reference in step with membership.
			get 
			{
				if (_tabs == null)
				{
					_tabs = new RibbonTabItemCollection();
					_tabs.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Tabs_CollectionChanged);
				}

				return _tabs;
			}
		}
		#endregion Tabs

		#region IsMinimized

		public static readonly DependencyProperty IsMinimizedProperty =
			DependencyProperty.Register("IsMinimized",
			typeof(bool),
			typeof(XamRibbon),
			new PropertyMetadata(new PropertyChangedCallback(IsMinimizedChanged)));

		public bool IsMinimized
		{
			get { return (bool)this.GetValue(IsMinimizedProperty); }
			set { this.SetValue(IsMinimizedProperty, value); }
		}

		/// <summary>
		/// Notifies listeners, then asks the toolbar menu, when one exists, to recompute its tool
		/// values.
		/// </summary>
		private static void IsMinimizedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbon ribbon = (XamRibbon)obj;
			ribbon.OnPropertyChanged("IsMinimized");

			if (ribbon.QuickAccessToolbar.Menu != null)
			{
				ribbon.QuickAccessToolbar.Menu.InvalidateToolValues();
			}
        }
		#endregion IsMinimized

		#region IsModeSpecial

		public static readonly DependencyProperty IsModeSpecialProperty =
			DependencyProperty.Register("IsModeSpecial",
			typeof(bool),
			typeof(XamRibbon),
			new PropertyMetadata(new PropertyChangedCallback(IsModeSpecialChanged)));

		/// <summary>
		/// True whenever _ribbonMode is anything but Normal; SetMode is the only writer of this
		/// value in this class.
		/// </summary>
		internal bool IsModeSpecial
		{
			get { return (bool)this.GetValue(IsModeSpecialProperty); }
			set { this.SetValue(IsModeSpecialProperty, value); }
		}

		private static void IsModeSpecialChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}
		#endregion //IsModeSpecial

		#region Caption

		public static readonly DependencyProperty CaptionProperty =
			DependencyProperty.Register("Caption",
			typeof(string),
			typeof(XamRibbon),
			new PropertyMetadata(new PropertyChangedCallback(CaptionChanged)));

		public string Caption
		{
			get { return (string)this.GetValue(CaptionProperty); }
			set { this.SetValue(CaptionProperty, value); }
		}

		/// <summary>
		/// Pushes the new caption straight into the title bar part, once the template has supplied
		/// one.
		/// </summary>
		private static void CaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbon ribbon = (XamRibbon)obj;

            if (ribbon._ribbonTitlePanel != null && ribbon._ribbonTitlePanel.Caption.Content != e.NewValue)
			{
                ribbon._ribbonTitlePanel.Caption.Content = e.NewValue;
			}
		}
		#endregion Caption

		#region UnhostedTools

		public RibbonToolCollection ToolsNotInRibbon
		{
			// First access also creates the backup copy and subscribes to changes, so tools added
			// here are registered with the ribbon even though no group hosts them.
			get 
			{
				if (_toolsNotInRibbon == null)
				{
					_backupToolsNotInRibbon = new RibbonToolCollection();
					_toolsNotInRibbon = new RibbonToolCollection();
					_toolsNotInRibbon.CollectionChanged += 
						new System.Collections.Specialized.NotifyCollectionChangedEventHandler(
						ToolsNotInRibbon_CollectionChanged);
				}

				return _toolsNotInRibbon;
			}
		}
		#endregion UnhostedTools

		#region Protected Properties

		protected internal RibbonTabControl TabControl
		{
			get { return _tabControl; }
		}

        #region ApplicationMenuResolved

        /// <summary>
        /// Picks the application menu for the current mode, and yields null for any mode other than
        /// the two handled. Reading it creates the chosen menu if needed.
        /// </summary>
        protected internal Control ApplicationMenuResolved
        {
            get
            {
                switch (ApplicationMenuMode)
                {
                    case ApplicationMenuMode.Office2007:
                        return ApplicationMenu;
                    case ApplicationMenuMode.Office2010:
                        return ApplicationMenu2010;
                    default:
                        return null;
                }
            }
        }

		#endregion ApplicationMenuResolved

        #region KeyTipManager

        /// <summary>
        /// Created on first use; HasKeyTipManager lets callers test for a manager without creating
        /// one.
        /// </summary>
        protected internal KeyTipManager KeyTipManager
		{
			get 
			{
				if ( _keyTipManager == null )
				{
					_keyTipManager = new KeyTipManager( this, this );
				}
				return _keyTipManager;
			}
		}
		#endregion //KeyTipManager			

		#endregion Protected Properties

		#region Internal Properties

		internal RibbonToolCollection QatCommonTools
		{
			get
			{
				if (_qatCommonTools == null)
				{
					_qatCommonTools = new RibbonToolCollection();
				}

				return _qatCommonTools;
			}
		}

		internal Dictionary<XamRibbonGroup, List<RibbonToolBase>> RegisteredToolsInGroup
		{
			get { return _registeredToolsInGroup; }
		}		

		internal bool HasKeyTipManager
		{
			get { return _keyTipManager != null; }
		}


		#region RootVisual

		/// <summary>
		/// Looked up lazily in case it is read before OnApplyTemplate has run; a null result is
		/// looked up again on the next read.
		/// </summary>
		internal Grid RootVisual
		{
			get 
			{
				if (null == _rootVisual)
				{
					_rootVisual = GetTemplateChild("rootVisual") as Grid;
				}

				return _rootVisual;
			}
		}
		#endregion //RootVisual

		#region TitleBar

		internal RibbonTitleBar TitleBar
		{
			get
			{ return _ribbonTitlePanel; }
		}
		#endregion //TitleBar	

		#region KeyNavTextBox

		internal KeyNavigationTextBox KeyNavTextBox
		{
			get { return _keyboardInputFilter; }
		}
		#endregion //KeyNavTextBox
		
		#endregion Internal Properties
		#endregion Public Properties

		#region Public Methods

		#region Control Methods
		public override void OnApplyTemplate()
		{
			// Each old part is detached before the new one is fetched, so a re-applied template
			// leaves no stale content, back-references or event subscriptions on the previous
			// parts.
			base.OnApplyTemplate();
			//Unhook old parts before getting and hooking up new ones
            if (_applicationMenuSite != null)
            {
                // Emptying the old site first frees the menu to be hosted by the new site, since
                // an element can have only one parent.
                _applicationMenuSite.Content = null;
            }
            
            _applicationMenuSite = GetTemplateChild("ApplicationMenuSite") as ContentControl;
            // Called only after the new site is fetched, because UpdateApplicationMenu does
            // nothing without a site.
            UpdateApplicationMenu();

			_rootVisual = GetTemplateChild("rootVisual") as Grid;

			if (_tabControl != null)
			{
				_tabControl.ResetTemplate();
				_tabControl.Ribbon = null;
			}
			
			_tabControl = GetTemplateChild("RibbonTab") as RibbonTabControl;
			
			if (_tabControl != null)
			{
				_tabControl.Ribbon = this;
			}

			if (_ribbonTitlePanel != null)
			{
				_ribbonTitlePanel.Children.Clear();
				_ribbonTitlePanel.Ribbon = null;
			}

			_ribbonTitlePanel = GetTemplateChild("RibbonTitleBar") as RibbonTitleBar;
			
			if (_ribbonTitlePanel != null)
			{
				_ribbonTitlePanel.Ribbon = this;
			}

			if (_quickAccessToolbarBottomSite != null)
			{
				_quickAccessToolbarBottomSite.Content = null;
			}

			_quickAccessToolbarBottomSite = GetTemplateChild("QuickAccessToolbarBottomSite") as ContentControl;
			// EnsureQATLocation places the toolbar in either the title bar or this bottom site, so
			// it must run after both parts have been fetched.
			EnsureQATLocation();

			if (_keyboardInputFilter != null)
			{
				// Unhooking the old filter stops input typed into a replaced text box from
				// reaching the key tip logic.
				_keyboardInputFilter.TextChanged -= 
					new TextChangedEventHandler(KeyboardInputFilter_TextChanged);
			}

			_keyboardInputFilter = GetTemplateChild("KBNavDebug") as KeyNavigationTextBox;

			if (_keyboardInputFilter != null)
			{
				_keyboardInputFilter.TextChanged +=
					new TextChangedEventHandler(KeyboardInputFilter_TextChanged);
			}
		}
		#endregion Control Methods

		#region Virtual Methods

        /// <summary>
        /// Creates an object for AutomationPeer
        /// </summary>
        /// <returns>An instance of XamRibbonAutomationPeer object</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new XamRibbonAutomationPeer(this);
        }

		#endregion Virtual Methods

		#region Internal Methods

		/// <summary>
		/// This method is called when the KeyTipManager is no longer displaying any keytips.
		/// </summary>
		internal void OnKeyTipsHidden(bool isDeactivatingParentContainers, bool resetMode)
		{
			
			// Returns to Normal only when the caller asks for it and the ribbon is not already
			// Normal.
			if (resetMode && this._ribbonMode != RibbonMode.Normal)
			{
				this.SetMode(RibbonMode.Normal);
			}
		}

		internal void ClearKeyInput()
		{
			if (_keyboardInputFilter != null)
			{
				// TextChanged is detached while the text is cleared, so emptying the box does not
				// re-enter KeyboardInputFilter_TextChanged and feed the key tip manager.
				_keyboardInputFilter.TextChanged -= 
					new TextChangedEventHandler(KeyboardInputFilter_TextChanged);

				this.KeyTipManager.CurrentKeyTipValue = string.Empty;
				_keyboardInputFilter.Text = string.Empty;

				_keyboardInputFilter.TextChanged += 
					new TextChangedEventHandler(KeyboardInputFilter_TextChanged);
			}
		}
		#endregion Internal Methods

		#region Public Methods

		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			base.OnMouseWheel(e);

			// Wheel scrolling switches tabs unless the Office2010 menu is open, the ribbon is
			// minimized, or a key tip level is set.
			if (this.ApplicationMenuMode != ApplicationMenuMode.Office2010 || (this.ApplicationMenuMode == ApplicationMenuMode.Office2010 && !this.ApplicationMenu2010.IsOpen))
			{
				if (_tabControl != null && !this.IsMinimized && this._keyTipLevel == -1 	)
				{
					// Scrolling down (negative Delta) selects the next tab, and scrolling up the
					// previous one. Disabled tabs are stepped over. Example: with tabs Home,
					// Insert (disabled) and View and Home selected, the first step lands on Insert
					// and the loop steps again to View.
					if (e.Delta < 0)
					{
						XamRibbonTabItem initial = _tabControl.SelectedTab;
						_tabControl.SelectedIndex += 1;

						XamRibbonTabItem previous = null;
						while (_tabControl.SelectedTab != null && !_tabControl.SelectedTab.IsEnabled)
						{
							previous = _tabControl.SelectedTab;
							_tabControl.SelectedIndex += 1;
							// When setting the index leaves the same tab selected, the index can
							// move no further, so the loop stops instead of spinning.
							if (previous == _tabControl.SelectedTab)
							{
								break;
							}
						}

						// Still resting on a disabled tab means no enabled tab lay in that
						// direction, so the original selection is restored.
						if (this.TabControl.SelectedTab != null && !_tabControl.SelectedTab.IsEnabled)
						{
							this.TabControl.SelectedTab = initial;
							return;
						}
					}
					else
					{
						XamRibbonTabItem initial = _tabControl.SelectedTab;
						_tabControl.SelectedIndex -= 1;
						
						XamRibbonTabItem previous = null;
						while (_tabControl.SelectedTab != null && !_tabControl.SelectedTab.IsEnabled)
						{
							previous = _tabControl.SelectedTab;
							_tabControl.SelectedIndex -= 1;
							if (previous == _tabControl.SelectedTab)
							{
								break;
							}
						}

						if (this.TabControl.SelectedTab != null && !_tabControl.SelectedTab.IsEnabled)
						{
							this.TabControl.SelectedTab = initial;
						}
					}
				}
			}
		}
		#region Registration
		/// <summary>
		/// Gives the item its ribbon, then handles the two kinds it knows. A RibbonTool has its
		/// QatCommonTools membership brought in line with IsQatCommonTool before the toolbar
		/// refreshes; a ButtonGroup is entered into the id registry first. Example: registering
		/// tool A with id "Paste" and then a different tool B with id "Paste" throws
		/// NotSupportedException, while registering A again changes nothing.
		/// </summary>
		internal void RegisterTool(IRibbonGroupItem ribbonGroupItem)
		{
			if (ribbonGroupItem != null)
			{
				ribbonGroupItem.Ribbon = this;

				RibbonTool rt = ribbonGroupItem as RibbonTool;
				if (rt != null)
				{
					if (rt.IsQatCommonTool)
					{
						if (!QatCommonTools.Contains(rt))
						{
							QatCommonTools.Add(rt);
						}
					}
					else if (QatCommonTools.Contains(rt))
					{
						QatCommonTools.Remove(rt);
					}

					if (this.QuickAccessToolbar != null)
					{
						this.QuickAccessToolbar.EnsureTools();
						this.QuickAccessToolbar.EnsureQATTools();
					}

					// Notifies the tool only after the toolbar has been refreshed.
					rt.OnToolRegistered();
				}
                else
                {
                    ButtonGroup bg = ribbonGroupItem as ButtonGroup;
                    if (bg != null)
                    {
				        // The group is entered here, before the toolbar refresh; the generic id
				        // check below then finds this same instance and passes.
				        if (!string.IsNullOrEmpty(bg.Id))
				        {
					        if (!_registeredTools.ContainsKey(bg.Id))
					        {
						        _registeredTools.Add(bg.Id, bg);
					        }
					        else if (_registeredTools[bg.Id] != bg)
					        {
						        throw new System.NotSupportedException(
							        string.Format(CultureInfo.CurrentCulture, SRRibbon.GetString("LE_ToolRegisteredWithSameId"), bg.Id));
					        }

					        if (this.QuickAccessToolbar != null)
					        {
						        this.QuickAccessToolbar.EnsureTools();
						        this.QuickAccessToolbar.EnsureQATTools();
					        }
				        }
                        bg.OnToolRegistered();
                    }
                }

				// Items with a null or empty id get the ribbon but are never put in the registry,
				// so FindToolById cannot return them.
				if (!string.IsNullOrEmpty(ribbonGroupItem.Id))
				{
					if (!_registeredTools.ContainsKey(ribbonGroupItem.Id))
					{
						_registeredTools.Add(ribbonGroupItem.Id, ribbonGroupItem);
					}
					else if (_registeredTools[ribbonGroupItem.Id] != ribbonGroupItem)
					{
						throw new System.NotSupportedException(
							string.Format(CultureInfo.CurrentCulture, SRRibbon.GetString("LE_ToolRegisteredWithSameId"), ribbonGroupItem.Id));
					}
				}
			}
		}

		internal void UnregisterTool(IRibbonGroupItem item)
		{
			if (item != null)
			{
				// Only a RibbonTool has its Ribbon and Group cleared and is taken out of
				// QatCommonTools.
				RibbonTool tool = item as RibbonTool;
				if (null != tool)
				{
					tool.Ribbon = null;
					tool.Group = null;
					if (QatCommonTools.Contains(tool))
					{
						QatCommonTools.Remove(tool);
					}

					tool.OnToolUnregistered();
				}

				// Null ids are skipped because Dictionary.ContainsKey throws on a null key. For
				// any item, the entry stored under its id is removed.
				if (item.Id != null && _registeredTools.ContainsKey(item.Id))
				{
					_registeredTools.Remove(item.Id);
				}
			}
		}

		/// <summary>
		/// Returns null when the id is unknown or maps to an item that is not a RibbonTool; a null
		/// id throws from ContainsKey.
		/// </summary>
		internal RibbonTool ResolveTool(string id)
		{
			IRibbonGroupItem tool = null;
			if (_registeredTools.ContainsKey(id))
			{
				tool = _registeredTools[id];
			}

			return tool as RibbonTool;
		}

		/// <summary>
		/// Follows the tool id rules: a distinct group reusing an id throws NotSupportedException,
		/// re-registering the same group is a no-op, and groups without an id are not indexed.
		/// </summary>
		internal void RegisterGroup(XamRibbonGroup group)
		{
			if (group != null)
			{
				group.Ribbon = this;

				if (!string.IsNullOrEmpty(group.Id))
				{
					if (!_registeredGroups.ContainsKey(group.Id))
					{
						_registeredGroups.Add(group.Id, group);
					}
					else if (_registeredGroups[group.Id] != group)
					{
						throw new System.NotSupportedException(
							string.Format(SRRibbon.GetString("LE_GroupRegisteredWithSameId"), group.Id));
					}
				}
			}
		}

		/// <summary>
		/// Besides clearing the back-reference and the id entry, this also drops the group's list
		/// in RegisteredToolsInGroup.
		/// </summary>
		internal void UnregisterGroup(XamRibbonGroup group)
		{
			if (group != null)
			{
				group.Ribbon = null;

				if (group.Id != null && _registeredGroups.ContainsKey(group.Id))
				{
					_registeredGroups.Remove(group.Id);
				}
				if (_registeredToolsInGroup.ContainsKey(group))
				{
					_registeredToolsInGroup.Remove(group);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown id.
		/// </summary>
		internal XamRibbonGroup ResolveGroup(string id)
		{
			XamRibbonGroup group = null;
			if (_registeredGroups.ContainsKey(id))
			{
				group = _registeredGroups[id];
			}
			return group;
		}
		#endregion Registration

		#region DropDowns
		internal void RegisterOpenDropDown(MenuToolControlBase menu)
		{
			_openMenuItems.Add(menu);
		}

		internal void UnregisterOpenDropDown(MenuToolControlBase menu)
		{
			_openMenuItems.Remove(menu);
		}

		internal void RegisterOpenDropDown(RibbonGroupControl rgc)
		{
			_openGroups.Add(rgc);
		}

		internal void UnregisterOpenDropDown(RibbonGroupControl rgc)
		{
			_openGroups.Remove(rgc);
		}

        /// <summary>
        /// When closeGroups is false, only menus are closed and dropped-down groups stay open.
        /// </summary>
        internal void CloseAllOpenDropwDownMenus(bool closeGroups)
        {
			// A copy is iterated, so the loop stays valid if closing an item removes it from
			// _openMenuItems through UnregisterOpenDropDown.
			List<MenuToolControlBase> openMenus = 
				new List<MenuToolControlBase>(this._openMenuItems);
			foreach (MenuToolControlBase item in openMenus)
            {
				item.IsDroppedDown = false;
			}
			if (closeGroups)
			{
				List<RibbonGroupControl> openGroups =
					new List<RibbonGroupControl>(this._openGroups);
				foreach (RibbonGroupControl item in openGroups)
				{
					item.IsDroppedDown = false;
				}
			}


		}

		internal void CloseAllOpenDropwDownMenus()
		{
			CloseAllOpenDropwDownMenus(true);
		}			
		#endregion DropDowns
		
		#region Mode

		/// <summary>
		/// A request for the current mode is ignored, so the side effects below run once per
		/// transition.
		/// </summary>
		internal void SetMode(RibbonMode mode)
		{ 
			RibbonMode oldValue = _ribbonMode;
			
			if (mode == oldValue)
			{
				return;
			}
			
			// set mode
			_ribbonMode = mode;
			// IsModeSpecial mirrors whether any key tip or navigation mode is active.
			SetValue(XamRibbon.IsModeSpecialProperty, (_ribbonMode != RibbonMode.Normal) ? true : false);

			switch (_ribbonMode)
			{
				case RibbonMode.ActiveItemNavigation:
						// close the keytip manager
					if (this.HasKeyTipManager)
						this.KeyTipManager.HideKeyTips();
					break;
				case RibbonMode.KeyTipsActive:
					// When minimized, entering KeyTipsActive focuses the application menu, or
					// moves the tab selection forward when there is no menu and no selected tab.
					if (IsMinimized)
					{
					    if (ApplicationMenu != null)
					    {
                            ApplicationMenu.Focus();
					    }
                        else if (TabControl.SelectedTab == null)
					    {
							TabControl.SelectedIndex++;
						}
					}
					break;
				case RibbonMode.KeyTipsPending:
					// Pending mode schedules the key tips instead of showing them at once; the
					// KeyTipManager property creates the manager if needed.
					this.KeyTipManager.ShowKeyTipsAfterDelay();
					break;
				case RibbonMode.Normal:
					if(this.HasKeyTipManager)
						this.KeyTipManager.HideKeyTips();
					break;
			}
		}


		internal RibbonMode GetMode()
		{
			return _ribbonMode;
		}

		#endregion Mode

		#region ProcessKeyboardNavigation

		/// <summary>
		/// The first navigation key pressed while key tips are active switches to
		/// ActiveItemNavigation, which hides them. Only Left and Right then move the selected tab,
		/// and only while not minimized and with _keyTipLevel at -1. Up and Down change the mode
		/// but do nothing else here.
		/// </summary>
		private void ProcessNavigationKey(KeyEventArgs e)
		{
			if (_ribbonMode == RibbonMode.KeyTipsActive)
				SetMode(RibbonMode.ActiveItemNavigation);

			if (_ribbonMode == RibbonMode.ActiveItemNavigation && 
				_tabControl != null 
				&& !IsMinimized 
				&& _keyTipLevel == -1 )
			{
				if ( e.Key == Key.Right )
					_tabControl.SelectedIndex++;
				else if ( e.Key == Key.Left )
					_tabControl.SelectedIndex--;
			}
		}

		#endregion ProcessKeyboardNavigation

		#region EnsureQATLocation

		/// <summary>
		/// The toolbar has one host at a time: above the ribbon it sits in the title bar, and below
		/// it sits in the bottom site. Each branch empties the old host before filling the new one,
		/// since an element cannot be the content of two parents at once. The toolbar and the
		/// ribbon both move to the matching visual state.
		/// </summary>
		internal void EnsureQATLocation()
		{
            if (QuickAccessToolbarLocation == QuickAccessToolbarLocation.AboveRibbon)
            {
                VisualStateManager.GoToState(this.QuickAccessToolbar, "AboveRibbon", false);

                VisualStateManager.GoToState(this, "AboveRibbon", false);
                if (_quickAccessToolbarBottomSite != null)
                {
                    _quickAccessToolbarBottomSite.Content = null;
                }

                if (_ribbonTitlePanel != null)
                {
                    _ribbonTitlePanel.QuickAccessToolbar = QuickAccessToolbar;
                }
            }
            else
            {
                VisualStateManager.GoToState(this.QuickAccessToolbar, "BelowRibbon", false);
                VisualStateManager.GoToState(this, "BelowRibbon", false);

                if (_ribbonTitlePanel != null)
                {
                    _ribbonTitlePanel.QuickAccessToolbar = null;
                }

                if (_quickAccessToolbarBottomSite != null)
                {
                    _quickAccessToolbarBottomSite.Content = QuickAccessToolbar;
                }
            }
		}
		#endregion EnsureQATLocation

		#region RegisterQatCommonTool
		
		/// <summary>
		/// Adds or removes the tool so that QatCommonTools matches its IsQatCommonTool flag without
		/// duplicates, then lets the toolbar rebuild its common tools.
		/// </summary>
		internal void RegisterQATCommonTool(RibbonTool tool)
		{
			if (tool != null)
			{
				if (tool.IsQatCommonTool)
				{
					if (!QatCommonTools.Contains(tool))
					{
						QatCommonTools.Add(tool);
					}
				}
				else if (QatCommonTools.Contains(tool))
				{
					QatCommonTools.Remove(tool);
				}

				this.QuickAccessToolbar.EnsureQATTools();
			}
		}
		#endregion RegisterQatCommonTool

		#region UnregisterQATCommonTool

		/// <summary>
		/// Removes the tool whatever its flag says, then refreshes the toolbar.
		/// </summary>
		internal void UnregisterQATCommonTool(RibbonTool tool)
		{
			if (tool != null)
			{
				
				if (QatCommonTools.Contains(tool))
				{
					QatCommonTools.Remove(tool);
				}

				this.QuickAccessToolbar.EnsureQATTools();
			}
		}
		#endregion UnregisterQATCommonTool
		
		#endregion Public Methods

		#endregion //Public Methods

		#region Protected Properties
		#region IsDisplayingKeyTips

		/// <summary>
		/// True in both key tip modes; ActiveItemNavigation counts as not displaying.
		/// </summary>
		protected internal bool IsDisplayingKeyTips
		{
			get { return (GetMode() == RibbonMode.KeyTipsActive || GetMode() == RibbonMode.KeyTipsPending); }
		}
		#endregion //IsDisplayingKeyTips
		#endregion //Protected Properties

		#region CrazyPublicMethods

		/// <summary>
		/// Returns null for an unknown id; a null Id throws from ContainsKey.
		/// </summary>
		public IRibbonGroupItem FindToolById(string Id)
		{
			if (_registeredTools.ContainsKey(Id))
			{
				return _registeredTools[Id];
			}

			return null;
		}

		/// <summary>
		/// Indexes the dictionary directly, so an unknown id throws KeyNotFoundException instead of
		/// returning null as FindToolById does.
		/// </summary>
		public XamRibbonGroup FindGroupById(string Id)
		{
			return _registeredGroups[Id];
		}

		#endregion CrazyPublicMethods

		#region CrazyStaticMethods

		/// <summary>
		/// Unregisters each group and then, recursively, its tools, removing them from the group's
		/// tool list where one exists.
		/// </summary>
		internal static void UnregisterGroups(RibbonGroupCollection groups, XamRibbon ribbon)
		{
			foreach (XamRibbonGroup group in groups)
			{
				ribbon.UnregisterGroup(group);
				UnregisterTools(group.Tools, ribbon, group);
			}
		}

		/// <summary>
		/// Each group is registered before its tools, so the group's id is indexed before any of
		/// its tools.
		/// </summary>
		internal static void RegisterGroups(RibbonGroupCollection groups, XamRibbon ribbon)
		{
			foreach (XamRibbonGroup group in groups)
			{
				ribbon.RegisterGroup(group);
				RegisterTools(group.Tools, ribbon, group);
			}
		}

		/// <summary>
		/// Mirrors RegisterTools: Tool items are unregistered and removed from the group's list,
		/// and Container items are searched recursively under the same owning group.
		/// </summary>
		internal static void UnregisterTools(
			ObservableCollection<IRibbonGroupItem> tools, XamRibbon ribbon, XamRibbonGroup group)
		{
			RibbonTool rt = null;

			foreach (IRibbonGroupItem control in tools)
			{
				switch (control.ItemType)
				{
					case RibbonGroupItemType.Tool:
						rt = (RibbonTool)control;
						ribbon.UnregisterTool(rt);

						if (ribbon._registeredToolsInGroup.ContainsKey(group))
						{
							ribbon._registeredToolsInGroup[group].Remove(rt);
						}
						break;
				}

				if (control.ItemType == RibbonGroupItemType.Container)
				{
					IProvideRibbonTools toolProvider = (IProvideRibbonTools)control;
					UnregisterTools(toolProvider.Tools, ribbon, group);
				}
			}
		}

		/// <summary>
		/// Walks a group's item tree. A Tool gets the group, is appended to the group's list in
		/// _registeredToolsInGroup and is registered. A ToolContainer that is a ButtonGroup gets
		/// the group and ensures a list exists for it, but is registered without being added to
		/// that list. A Container is recursed into, so nested tools are attributed to the outermost
		/// group passed in.
		/// </summary>
		internal static void RegisterTools(
			ObservableCollection<IRibbonGroupItem> tools, XamRibbon ribbon, XamRibbonGroup group)
		{
			RibbonToolBase rt = null;

			foreach (IRibbonGroupItem control in tools)
			{
				switch (control.ItemType)
				{
					case RibbonGroupItemType.Tool:
						rt = (RibbonToolBase)control;
						rt.Group = group;

						if (!ribbon._registeredToolsInGroup.ContainsKey(group))
						{
							ribbon._registeredToolsInGroup.Add(group, new List<RibbonToolBase>());
						}

						ribbon._registeredToolsInGroup[group].Add(rt);
						ribbon.RegisterTool(rt);
						break;
                    case RibbonGroupItemType.ToolContainer:
                        ButtonGroup bg = control as ButtonGroup;
                        if (bg != null)
                        {
                            bg.Group = group;

                            if (!ribbon._registeredToolsInGroup.ContainsKey(group))
                            {
                                ribbon._registeredToolsInGroup.Add(group, new List<RibbonToolBase>());
                            }

                            ribbon.RegisterTool(bg);
                        }
                        break;
				}

				if (control.ItemType == RibbonGroupItemType.Container)
				{
					IProvideRibbonTools toolProvider = (IProvideRibbonTools)control;
					RegisterTools(toolProvider.Tools, ribbon, group);
				}
			}
		}

		#endregion CrazyStaticMethods

		#region UpdateApplicationMenu
		/// <summary>
		/// Does nothing until the template has supplied the site. For any mode other than the two
		/// handled, the site keeps its current content.
		/// </summary>
		private void UpdateApplicationMenu()
		{
			if (_applicationMenuSite != null)
			{
				switch(this.ApplicationMenuMode)
				{
					case ApplicationMenuMode.Office2007:
						_applicationMenuSite.Content = ApplicationMenu;
						break;
					case ApplicationMenuMode.Office2010:
						_applicationMenuSite.Content = ApplicationMenu2010;
						break;
				}
			}
		}
		#endregion //UpdateApplicationMenu	
    
		#region Implement events
		#region ToolClick

		public event EventHandler<RibbonToolEventArgs> ToolClick;

		/// <summary>
		/// Handlers receive only the tool in RibbonToolEventArgs; toolControl is not forwarded.
		/// </summary>
		protected internal virtual void OnToolClick(RibbonTool tool, RibbonToolControl toolControl)
		{
			if (ToolClick != null)
			{
				ToolClick(
					this,
					new RibbonToolEventArgs()
					{
						Tool = tool,
					});
			}
		}
		#endregion ToolClick

		#region ToolChecked

		public event EventHandler<RibbonToolEventArgs> ToolChecked;

		/// <summary>
		/// Raised with the same arguments as ToolClick.
		/// </summary>
		protected internal virtual void OnToolChecked(RibbonTool tool, RibbonToolControl toolControl)
		{
			if (ToolChecked != null)
			{
				ToolChecked(
					this,
					new RibbonToolEventArgs()
					{
						Tool = tool,
					});
			}
		}		
		#endregion ToolChecked

		#region ToolUnchecked

		public event EventHandler<RibbonToolEventArgs> ToolUnchecked;

		protected internal virtual void OnToolUnchecked(RibbonTool tool, RibbonToolControl toolControl)
		{
			if (ToolUnchecked != null)
			{
				ToolUnchecked(
					this,
					new RibbonToolEventArgs()
					{
						Tool = tool,
					});
			}
		}		
		#endregion ToolUnchecked

		#endregion Implement events

		#region Event Handlers
		#region RootVisual_MouseLeftButtonDown
		/// <summary>
		/// Attached to the application root visual with handledEventsToo, so a click anywhere in
		/// the application hides key tips that are pending or showing.
		/// </summary>
		private void RootVisual_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (GetMode() == RibbonMode.KeyTipsActive || GetMode() == RibbonMode.KeyTipsPending)
				this.KeyTipManager.HideKeyTips();
		}
		#endregion //RootVisual_MouseLeftButtonDown

		#region ContextualTabGroups_CollectionChanged
		private void ContextualTabGroups_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (XamRibbonContextualTab tab in e.NewItems)
				{
					tab.Ribbon = this;

					// Unsubscribing before subscribing keeps exactly one PropertyChanged handler
					// if the same tab is added again.
					tab.PropertyChanged -= new PropertyChangedEventHandler(ContextualTab_PropertyChanged);
					tab.PropertyChanged += new PropertyChangedEventHandler(ContextualTab_PropertyChanged);
				}
			}
		}
		#endregion ContextualTabGroups_CollectionChanged

		#region ContextualTab_PropertyChanged
		private void ContextualTab_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsVisible" && this.TabControl != null && this.TabControl.TabScrollViewer != null)
			{
				// remeasure the tab scroll viewer so that its scroll state
				// reflects the changed visibility of the contextual tab
				this.TabControl.TabScrollViewer.Measure(new Size(
					double.PositiveInfinity, double.PositiveInfinity));
			}
		}
		#endregion ContextualTab_PropertyChanged

		#region Tabs_CollectionChanged
		/// <summary>
		/// Sets Ribbon on added tabs and clears it on removed ones, then asks the title bar to
		/// re-measure.
		/// </summary>
		private void Tabs_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (XamRibbonTabItem tab in e.NewItems)
				{
					tab.Ribbon = this;
				}
			}

			if (e.OldItems != null)
			{
				foreach (XamRibbonTabItem tab in e.OldItems)
				{
					tab.Ribbon = null;
				}
			}

            if (this.TitleBar != null)
            {
                this.TitleBar.InvalidateMeasure();
            }
        }
		#endregion //Tabs_CollectionChanged

		#endregion Event Handlers

		#region ProcessPendingKeyTip
		/// <summary>
		/// Repeats the pending branch of KeyboardInputFilter_TextChanged, but reports whether the
		/// text was consumed and falls back to Normal if the first character did not start a key
		/// tip. Example: for text "HF" where H is accepted, the mode becomes KeyTipsActive and H
		/// then F are fed, stopping early with a return to Normal if the manager deactivates after
		/// H.
		/// </summary>
		private bool ProcessPendingKeyTip(string text)
		{
			bool handled = false;

			if ( !string.IsNullOrEmpty(text) )
			{
			
				// if the key is a valid starting keytip character, we'll transition to active mode
				char[] keyChars = text.ToCharArray();

				if ( this.KeyTipManager.EvaluateKeyDuringPendingShow(keyChars[0]) )
				{
					
					SetMode(RibbonMode.KeyTipsActive);

					// process all characters in the text up till being deactivated
					for (int i = 0; i < keyChars.Length; i++)
					{
						this.KeyTipManager.ProcessKey(keyChars[i], false);

						if (!this.KeyTipManager.IsActive)
						{
							SetMode(RibbonMode.Normal);
							break;
						}
					}

					handled = true;
				}

				// Still pending means no key tip was started, so the pending state is dropped.
				if (_ribbonMode == RibbonMode.KeyTipsPending)
					SetMode(RibbonMode.Normal);
			}

			return handled;
		}
		#endregion //ProcessPendingKeyTip

		#region Event Handling

		#region KeyDown

		#region XamRibbon_KeyDown
		/// <summary>
		/// Global key handler on the application root visual. After the early exits it records F10
		/// timing state, toggles key tips on KeyTipControlKey, and then dispatches F10, the arrow
		/// keys, Tab and Escape.
		/// </summary>
		internal void XamRibbon_KeyDown(object sender, KeyEventArgs e)
		{
			// Workaround for SL not allowing a developer to unhook global event handlers
			if (RootVisual.ActualHeight == 0)
			{
				Application.Current.RootVisual.RemoveHandler(UIElement.KeyDownEvent, new KeyEventHandler(XamRibbon_KeyDown));
				return;
			}

			if (e.Handled == true) return;

			if (!IsEnabled) return;

			// F10 pushes the recorded time to MaxValue. Any other key stamps the current time and
			// remembers whether a non-Normal mode was active.
			if ( e.SystemKey == Key.F10 )
			{
				_f10KeyDownTime = DateTime.MaxValue;
			}
			else
			{
				_f10KeyDownTime = DateTime.Now;
				_resetRibbonModeOnF10Up = _ribbonMode != RibbonMode.Normal;
			}

			// The toggle key always clears typed input and is marked handled. It closes the
			// application menu and the toolbar overflow before switching mode.
			if (e.Key == KeyTipControlKey)
			{
				// always reset the input
				ClearKeyInput();
				
				e.Handled = true;

				if (ApplicationMenu.IsDroppedDown)
				{
					ApplicationMenu.IsDroppedDown = false;
				}

				if ( this.QuickAccessToolbar.OverflowButtonIsChecked )
					this.QuickAccessToolbar.OverflowButtonIsChecked = false;

				// From Normal, focus moves to the filter text box so that typed characters arrive
				// as TextChanged, and key tips are scheduled; if the Office2010 menu is open, its
				// own key tips are activated. From any other mode the toggle returns to Normal.
				if (_ribbonMode == RibbonMode.Normal)
				{
					CloseAllOpenDropwDownMenus();
					_keyboardInputFilter.Focus();
					SetMode(RibbonMode.KeyTipsPending);

                    if (this.ApplicationMenuMode == ApplicationMenuMode.Office2010 && this.ApplicationMenu2010.IsOpen)
                    {
                        this.KeyTipManager.ActivateKeyTipProvider(this.ApplicationMenu2010, false);
                    }
				}
				else
				{
					CloseAllOpenDropwDownMenus();
					SetMode(RibbonMode.Normal);
				}
			}

			switch (e.Key)
			{
				// The case guard matches F10 reported as a system key. It shows key tips at once
				// rather than after the pending delay, and only from Normal or KeyTipsPending.
				case Key.System when e.SystemKey == Key.F10:

					if (_ribbonMode == RibbonMode.KeyTipsPending || _ribbonMode == RibbonMode.Normal)
					{
						SetMode(RibbonMode.KeyTipsActive);
						this.KeyTipManager.ShowKeyTips();
						e.Handled = true;
					}
					break;
				case Key.Left:
				case Key.Right:
				case Key.Up:
				case Key.Down:
					ProcessNavigationKey(e);
					break;
				// Tab leaves both key tip modes. ProcessNavigationKey runs first, so KeyTipsActive
				// passes through ActiveItemNavigation, but Tab itself moves no tab.
				case Key.Tab:
					{
						switch (_ribbonMode)
						{
							case RibbonMode.KeyTipsPending:
							case RibbonMode.KeyTipsActive:
								ProcessNavigationKey(e);
								SetMode(RibbonMode.Normal);
								e.Handled = true;
								break;
						}
						break;
                    }
                // Escape is offered to the key tip manager first. Only when the manager did not
                // consume the key does Escape close the application menu of the current mode.
                case Key.Escape:
                    {
                        ClearKeyInput();

                        switch (_ribbonMode)
                        {
                            case RibbonMode.KeyTipsActive:
                            case RibbonMode.KeyTipsPending:
                                e.Handled = this.KeyTipManager.ProcessEscKey();

                                if (!this.KeyTipManager.IsActive)
                                    SetMode(RibbonMode.Normal);
                                break;
                        }

                        if (!e.Handled)
                        {
                            switch (this.ApplicationMenuMode )
                            {
                                case ApplicationMenuMode.Office2007:
                                    ApplicationMenu.IsOpen = false;
                                    break;
                                case ApplicationMenuMode.Office2010:
                                    ApplicationMenu2010.IsOpen = false;
                                    break;
                            }
                        }
					}
					break;
			}
		}
		#endregion XamRibbon_KeyDown
		
		#endregion //KeyDownPreview

        #region KeyboardInputFilter_TextChanged

        /// <summary>
        /// Runs on every edit of the filter text box, including edits made by this method. In
        /// KeyTipsPending, the first character decides whether key tips start; if it does not, the
        /// mode stays pending. In KeyTipsActive, each character is fed until the manager rejects
        /// one, and the mode falls back to Normal once the manager is no longer active.
        /// </summary>
        private void KeyboardInputFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.KeyTipManager.CurrentKeyTipValue = string.Empty;

            TextBox source = sender as TextBox;

            // A lone space is cleared and ignored; clearing it fires this handler again with empty
            // text, which then does nothing further.
            if (source.Text == " ")
            {
                source.Text = string.Empty;
                return;
            }

            if (_ribbonMode == RibbonMode.KeyTipsPending)
            {
                string text = source.Text;

                if (!string.IsNullOrEmpty(text))
                {
                    // if the key is a valid starting keytip character, we'll transition to active mode
                    char[] keyChars = text.ToCharArray();

                    if (this.KeyTipManager.EvaluateKeyDuringPendingShow(keyChars[0]))
                    {
                        SetMode(RibbonMode.KeyTipsActive);

                        // process all characters in the text up till being deactivated
                        for (int i = 0; i < keyChars.Length; i++)
                        {
                            this.KeyTipManager.ProcessKey(keyChars[i], false);

                            // The manager deactivated part way through the text, so the remaining
                            // characters are dropped and the ribbon returns to Normal.
                            if (!this.KeyTipManager.IsActive)
                            {
                                SetMode(RibbonMode.Normal);
                                return;
                            }
                        }

                        return;
                    }
                }
            }
            else if (_ribbonMode == RibbonMode.KeyTipsActive)
            {
                string text = source.Text;

                if (!string.IsNullOrEmpty(text))
                {
					foreach (char c in text)
					{
						if (!this.KeyTipManager.ProcessKey(c, true))
							break;
					}
				}

                if (_ribbonMode == RibbonMode.KeyTipsActive && !this.KeyTipManager.IsActive)
                    SetMode(RibbonMode.Normal);
            }
        }
        #endregion UpdateKeyNavCurrentInput

        #endregion Event Handling

        /// <summary>
        /// Registers added tools and unregisters removed ones, so tools kept outside any group
        /// still join the id registry.
        /// </summary>
        private void ToolsNotInRibbon_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
			{
				// A Reset carries no OldItems, so the backup copy supplies the tools that were in
				// the collection before it was cleared.
				foreach (RibbonToolBase tool in _backupToolsNotInRibbon)
				{
					UnregisterTool(tool);
				}
			}
			else
			{
				if (e.NewItems != null)
				{
					foreach (RibbonToolBase tool in e.NewItems)
					{
						RegisterTool(tool);
					}
				}

				if (e.OldItems != null)
				{
					foreach (RibbonToolBase tool in e.OldItems)
					{
						UnregisterTool(tool);
					}
				}
			}

			// Rebuilding the backup after every change keeps it equal to the current contents for
			// the next Reset.
			_backupToolsNotInRibbon.Clear();

			foreach (RibbonToolBase tool in this.ToolsNotInRibbon)
			{
				_backupToolsNotInRibbon.Add(tool);
			}		
		}
        
        /// <summary>
        /// Removing handlers with new delegates works because delegates compare equal by target and
        /// method.
        /// </summary>
        private void XamWebRibbon_Unloaded(object sender, RoutedEventArgs e)
        {
			if (Application.Current.RootVisual != null)
			{
				Application.Current.RootVisual.RemoveHandler(UIElement.KeyDownEvent, new KeyEventHandler(XamRibbon_KeyDown));
				Application.Current.RootVisual.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
			}
        }
        
        /// <summary>
        /// Removing first keeps a single registration if Loaded fires more than once.
        /// handledEventsToo is true, so the handlers run even after another element has marked the
        /// event handled.
        /// </summary>
        private void XamWebRibbon_Loaded(object sender, RoutedEventArgs e)
        {
			if (Application.Current.RootVisual != null)
			{
				Application.Current.RootVisual.RemoveHandler(UIElement.KeyDownEvent, new KeyEventHandler(XamRibbon_KeyDown));
				Application.Current.RootVisual.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(XamRibbon_KeyDown), true);

				Application.Current.RootVisual.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
				Application.Current.RootVisual.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown), true);
			}
        }

		#region Interface Implementations

        #region ICommandTarget Members
		/// <summary>
		/// Accepts only the open and close application menu commands.
		/// </summary>
		protected virtual bool SupportsCommand(ICommand command)
		{
			if (command is OpenApplicationMenuCommand)
			{
				return true;
			}
			if (command is CloseApplicationMenuCommand)
			{
				return true;
			}
 
			return false;
		}
		bool ICommandTarget.SupportsCommand(ICommand command)
		{
			return SupportsCommand(command);
		}
 
		/// <summary>
		/// The ribbon itself is the parameter for every command source.
		/// </summary>
		protected virtual object GetParameter(CommandSource source)
		{
			return this;
		}
		object ICommandTarget.GetParameter(CommandSource source)
		{
			return GetParameter(source);
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propName)
		{
			if (this.PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}
		#endregion //INotifyPropertyChanged Members

		#region IDisposable Members
		/// <summary>
		/// Disposes the tab and contextual tab collections whatever the disposing flag says;
		/// collections that were never accessed were never created and are skipped.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_tabs != null)
			{
				_tabs.Dispose();
			}

			if (_contextualTabGroups != null)
			{
				_contextualTabGroups.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion //IDisposable Members
    
		#region IKeyTipProvider Members

		/// <summary>
		/// Deactivating the ribbon as a key tip container hides all key tips and always reports
		/// success.
		/// </summary>
		bool IKeyTipContainer.Deactivate()
		{
			this.KeyTipManager.HideKeyTips();

			return true;
		}

		/// <summary>
		/// Collects providers in a fixed order: the tabs from last to first, then the providers of
		/// each contextual tab, then the quick access toolbar followed by its own providers, and
		/// finally the application menu for the current mode. Reading QuickAccessToolbar and the
		/// menu properties creates them if they do not yet exist.
		/// </summary>
		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			List<IKeyTipProvider> list = new List<IKeyTipProvider>();

			int i;

			for (i = Tabs.Count - 1; i >= 0; i--)
			{
				list.Add(Tabs[i]);
			}

			foreach (XamRibbonContextualTab contextualTab in ContextualTabs)
			{
				list.AddRange(((IKeyTipContainer)contextualTab).GetKeyTipProviders());
			}

			QuickAccessToolbar quickAccessToolbar = this.QuickAccessToolbar;
			if (quickAccessToolbar != null)
			{
				list.Add(quickAccessToolbar);
				list.AddRange( 
					((IKeyTipContainer)quickAccessToolbar).GetKeyTipProviders());
			}

			switch (this.ApplicationMenuMode)
			{
				case ApplicationMenuMode.Office2007:
					XamRibbonApplicationMenu p = ApplicationMenu;
					if (p != null)
					{
						list.Add(p);
					}
					break;
				case ApplicationMenuMode.Office2010:
					XamRibbonApplicationMenu2010 p2 = ApplicationMenu2010;
					if (p2 != null)
					{
						list.Add(p2);
					}
					break;
			}


			return list.ToArray();
		}

		/// <summary>
		/// The ribbon assigns its own key tips rather than reusing those of a parent container.
		/// </summary>
		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get { return false; }
		}		
		#endregion //IKeyTipProvider Members

		#endregion //Interface Implementations
	}
    #endregion XamRibbon
}
