using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Infragistics.AutomationPeers;
using Infragistics;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// ContextualTabControlItem is used to hold information about the contextual tab item.
	/// </summary>
	[ContentProperty("Tabs")]
	public class XamRibbonContextualTab : ButtonBase ,INotifyPropertyChanged, IDisposable, IKeyTipContainer
	{
		#region Member Variables

		/// <summary>
		/// This is created lazily by Tabs, which also hooks the change handler. Code that reads the
		/// field directly may see null.
		/// </summary>
		private RibbonTabItemCollection _tabItems;
		private XamRibbon _ribbon;

		#endregion //Member Variables

		#region Dependency Properties

		#region BaseBackColor
		/// <summary>
		/// Identifies the <see cref="XamRibbonContextualTab.BaseBackColor"/> dependency property
		/// </summary>
		public static readonly DependencyProperty BaseBackColorProperty = DependencyProperty.Register(
			 "BaseBackColor",
			 typeof(Color),
			 typeof(XamRibbonContextualTab),
			new PropertyMetadata(new PropertyChangedCallback(BaseBackColorChanged))
		);

		/// <summary>
		/// Returns or sets a color which is used to compute colors for Contextual Tab
		/// </summary>
		public Color BaseBackColor
		{
			get
			{
				return (Color)this.GetValue(BaseBackColorProperty);
			}
			set
			{
				this.SetValue(BaseBackColorProperty, value);
			}
		}

		private static void BaseBackColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			
		}
		#endregion //BaseBackColor

		#region Key

		/// <summary>
		/// Identifies the <see cref="Key"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key",
			typeof(string), typeof(XamRibbonContextualTab),
			new PropertyMetadata(null,
				new PropertyChangedCallback(KeyChanged)));
		/// <summary>
		/// Returns or sets the value of the Key.
		/// </summary>
		public string Key
		{
			get
			{
				return (string)this.GetValue(XamRibbonContextualTab.KeyProperty);
			}
			set
			{
				this.SetValue(XamRibbonContextualTab.KeyProperty, value);
			}
		}

		private static void KeyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}
		#endregion //Key

		#region IsVisible
		/// <summary>
		/// Identifies the <see cref="XamRibbonContextualTab.IsVisible"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
			 "IsVisible",
			 typeof(bool),
			 typeof(XamRibbonContextualTab),
			new PropertyMetadata(new PropertyChangedCallback(IsVisibleChanged))
		);

		/// <summary>
		/// Determines whether the ContextualTab is visible
		/// </summary>
		public bool IsVisible
		{
			get
			{
				return (bool)this.GetValue(IsVisibleProperty);
			}
			set
			{
				this.SetValue(IsVisibleProperty, value);
			}
		}

		/// <summary>
		/// Raises PropertyChanged as well, so listeners using INotifyPropertyChanged see IsVisible
		/// changes.
		/// </summary>
		private static void IsVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbonContextualTab contextualtab = (XamRibbonContextualTab)obj;
			contextualtab.OnPropertyChanged("IsVisible");
		}
		#endregion //IsVisible

		#endregion //Dependency Properties

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="XamRibbonContextualTab"/>
		/// </summary>
		public XamRibbonContextualTab()
		{
			// Uses this type as the style key so its default template is applied.
			this.DefaultStyleKey = typeof(XamRibbonContextualTab);
		}
		#endregion //Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the collection of <see cref="XamRibbonTabItem"/> assigned to the ContextualTab
		/// </summary>
		public RibbonTabItemCollection Tabs
		{
			get
			{
				// The collection and its handler are created together, once. This ensures tabs
				// added as XAML content (the ContentProperty) are wired to this tab and its
				// ribbon.
				if (_tabItems == null)
				{
					_tabItems = new RibbonTabItemCollection();
					_tabItems.CollectionChanged += new NotifyCollectionChangedEventHandler(TabItems_CollectionChanged);
				}

				return _tabItems;
			}
		}

		#region Ribbon

		/// <summary>
		/// Returns or sets the <see cref="XamRibbon"/> that contains this <see cref="XamRibbonContextualTab"/>
		/// </summary>
		public XamRibbon Ribbon
		{
			get
			{
				return _ribbon;
			}
			protected internal set
			{
				// Only a real change updates the tabs. Every tab already in Tabs gets the new
				// ribbon and this owner, while tabs added later are wired by
				// TabItems_CollectionChanged. Reading Tabs here creates the collection if it does
				// not exist yet.
				if (_ribbon != value)
				{
					_ribbon = value;
					foreach (XamRibbonTabItem tab in Tabs)
					{
						tab.Ribbon = this.Ribbon;
						tab.ContextualTab = this;
					}
				}
			}
		}
		#endregion //Ribbon

		#endregion //Public Properties

		#region Internal Properties

		internal double TabsWidth 
		{ 
			get; 
			set;
		}

		internal double LeftMostTabPos
		{
			get;
			set;
		}

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Protected

		#region OnClick

		/// <summary>
		/// Executes activation
		/// </summary>
		protected override void OnClick() 
		{
			// The base call raises Click before the ribbon state is changed.
			base.OnClick();

			if (this.Ribbon != null)
			{
				// A header click restores a minimized ribbon and selects the first tab. With no
				// tabs, only the restore happens. With no ribbon, nothing happens beyond Click.
				this.Ribbon.IsMinimized = false;

				if (this.Tabs.Count > 0)
					this.Tabs[0].IsSelected = true;
			}
		}
		#endregion //OnClick

        #region OnCreateAutomationPeer

        /// <summary>
        /// Returns class-specific System.Windows.Automation.Peers.AutomationPeer subclass
        /// to call when the system request the automation peer of the <see cref="XamRibbonContextualTab"/>.
        /// </summary>
        /// <returns>The class-specific subclass of System.Windows.Automation.Peers.AutomationPeer.</returns>
        /// <remarks>
        /// See the Silverlight documentation on the System.Windows.Automation.Peers.AutomationPeer base class for 
        /// more information on automation peers and UI automation.
        ///  Please see 
        ///  <see href="http://msdn.microsoft.com/en-us/library/system.windows.automation.peers.automationpeer.aspx">http://msdn.microsoft.com/en-us/library/system.windows.automation.peers.automationpeer.aspx</see> 
        ///  for more information.
        /// </remarks>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new XamRibbonContextualTabAutomationPeer(this);
        }
        #endregion // OnCreateAutomationPeer

		#region OnPropertyChanged

		/// <summary>
		/// Used to notify that a property has changed
		/// </summary>
		/// <param name="propName">The name of the property that has changed</param>
		protected virtual void OnPropertyChanged(string propName)
		{
			// With no subscribers, nothing is raised.
			if (PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}
		#endregion OnPropertyChanged

		#region Dispose

		/// <summary>
		/// Disposes of the resources used by this object.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Only the tab collection is disposed. If Tabs was never read, there is nothing to
			// release.
			if (this._tabItems != null)
				this._tabItems.Dispose();
		}
		#endregion Dispose

		#endregion //Protected

		#region Private

		private void TabItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Remove and Reset changes carry no NewItems, so they only raise the Tabs notification
			// below.
			if (e.NewItems != null)
			{
				foreach (XamRibbonTabItem tab in e.NewItems)
				{
					tab.Ribbon = this.Ribbon;
					tab.ContextualTab = this;
				}
			}

			// This is raised for every kind of change, including removals and resets.
			OnPropertyChanged("Tabs");
		}
		#endregion //Private

		#endregion //Methods

		#region Events

		#region PropertyChanged

		/// <summary>
		/// Event notification when the data related to this instance of the view model has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion //PropertyChanged
		#endregion //Events

		#region IDisposable Members

		/// <summary>
		/// Disposes of the resources used by this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable Members

		#region IKeyTipContainer members

		/// <summary>
		/// Needs Ribbon to be set, since deactivation is delegated to it.
		/// </summary>
		bool IKeyTipContainer.Deactivate()
		{
			// Bubble this up to the parent container
			return ((IKeyTipContainer)this.Ribbon).Deactivate();
		}

		/// <summary>
		/// Each tab is a key tip provider, in collection order. Empty Tabs yields an empty array.
		/// </summary>
		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
			foreach (var tab in Tabs)
			{
				providers.Add(tab);
			}

			return providers.ToArray();
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get { return false; }
		}

		#endregion
	}
}
