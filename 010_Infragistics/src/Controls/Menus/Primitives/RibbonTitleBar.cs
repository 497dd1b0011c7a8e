/*
 * Lays out the ribbon's title bar. It holds a caption, the quick access toolbar and a header for
 * each visible contextual tab. Measure asks for all available width and the tallest child's
 * height. Arrange places each contextual header over its tabs using LeftMostTabPos and TabsWidth,
 * which RibbonTabItemPanel writes during its arrange pass. It then puts the toolbar at the left
 * and centres the caption in the larger free region. When the toolbar is too wide, Arrange stores
 * a width in _remeasure and _qatRemeasureWidth, and the next MeasureOverride uses and clears it.
 * Changes to the contextual tab collection reset Children, and the next measure adds the visible
 * headers back.
 */
using System;
using Infragistics.Controls.Menus.Primitives;



namespace Infragistics.Controls.Menus.Primitives
{
	#region RibbonTitleBar Class
	/// <summary>
	/// Represents the title bar of a <see cref="XamRibbon"/> control.
	/// </summary>
	[System.Windows.TemplatePart(Name = "Caption", Type = typeof(System.Windows.Controls.ContentControl))]
	public class RibbonTitleBar : System.Windows.Controls.Panel
	{
		#region Fields
		/// <summary>
		/// Created in the constructor and kept as a child at all times; the collection-change
		/// handlers add it back after clearing Children.
		/// </summary>
		private System.Windows.Controls.ContentControl _caption;

		private QuickAccessToolbar _toolbar;

		private XamRibbon _ribbon;

		/// <summary>
		/// Set by ArrangeOverride when the toolbar does not fit left of the contextual headers;
		/// read and cleared by the next MeasureOverride.
		/// </summary>
		private bool _remeasure;

		private double _qatRemeasureWidth;

		/// <summary>
		/// Alternates between 10000 and 10001 on each normal measure. Because the constraint
		/// differs from the previous one, the layout system does not skip the toolbar's measure as
		/// unchanged.
		/// </summary>
		private double _prevWidth = 10000;

		#endregion //Fields

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the RibbonTitleBar class.
		/// </summary>
		public RibbonTitleBar()
		{
			// The 5-pixel side margins become part of the caption's DesiredSize, which
			// ArrangeOverride uses for centring.
			_caption = new System.Windows.Controls.ContentControl();
			_caption.Name = "Caption";
			_caption.Margin = new System.Windows.Thickness(5, 0, 5, 0);
			_caption.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
			Children.Add(_caption);
		}
		#endregion //Constructor

		#region Base class overrides

		#region MeasureOverride

		protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
		{
			double desiredHeight = availableSize.Height;

			// Infinite constraints become 0 so that the size returned at the end is finite.
			if (double.IsPositiveInfinity(availableSize.Width))
				availableSize.Width = 0;

			if (double.IsPositiveInfinity(desiredHeight))
				desiredHeight = 0;

			if (this.Ribbon != null)
			{
				if (this.QuickAccessToolbar != null)
				{
					if (this._remeasure)
					{
						// Measures at the left-region width that ArrangeOverride chose, then
						// clears the limit that ArrangeOverride set.
						this.QuickAccessToolbar.Measure(new System.Windows.Size(this._qatRemeasureWidth, double.PositiveInfinity));
						this.QuickAccessToolbar.AboveLimitingPosition = 0;
						this._remeasure = false;
					}
					else
					{
						this._prevWidth = this._prevWidth == 10000 ? 10001 : 10000;
						this.QuickAccessToolbar.Measure(new System.Windows.Size(this._prevWidth, double.PositiveInfinity));
					}
					desiredHeight = Math.Max(desiredHeight, this.QuickAccessToolbar.DesiredSize.Height);
				}

				_caption.Content = Ribbon.Caption;
				_caption.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
				desiredHeight = Math.Max(desiredHeight, _caption.DesiredSize.Height);

				foreach (var contextualTab in Ribbon.ContextualTabs)
				{
					if (contextualTab.IsVisible)
					{
						// Headers are added here on demand. The collection-change handlers remove
						// them, so a header hidden since the last reset is not added back.
						if (!this.Children.Contains(contextualTab))
							this.Children.Add(contextualTab);

						double requiredTabsWidth = 0;

						contextualTab.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));

						foreach (var tab in contextualTab.Tabs)
						{
							// Uses the tab sizes from their latest measure, which for ribbon tabs
							// comes from RibbonTabItemPanel.MeasureTabs.
							requiredTabsWidth += tab.DesiredSize.Width;

						}

						// When the tabs are at least as wide as the header, or their widths are
						// unknown (0), the header is measured again at the tabs' total. For
						// example, tabs of 60 and 70 with a 100-wide header give a new measure at
						// 130. A 150-wide header keeps its unconstrained measure.
						if (requiredTabsWidth <= 0 || requiredTabsWidth >= contextualTab.DesiredSize.Width)
						{
							contextualTab.Measure(new System.Windows.Size(requiredTabsWidth, double.PositiveInfinity));
						}

						desiredHeight = Math.Max(desiredHeight, contextualTab.DesiredSize.Height);
					}
				}
			}
			return new System.Windows.Size(availableSize.Width, desiredHeight);
		}
		#endregion //MeasureOverride	
		
		#region ArrangeOverride
		protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
		{
			if (this.Ribbon != null)
			{
				double x = 0;
				double firstTabPos = 0;
				double pos = 0;

				foreach (XamRibbonContextualTab contextualTab in Ribbon.ContextualTabs)
				{
					if (contextualTab.IsVisible && contextualTab.Tabs.Count > 0)
					{
						System.Windows.Size desiredSize = contextualTab.DesiredSize;
						// A header with no width while its first tab has a width was measured
						// before that tab. Layout is invalidated and header placement stops for
						// this pass.
						if (desiredSize.Width == 0)
						{
							System.Windows.Size desiredTabSize = contextualTab.Tabs[0].DesiredSize;
							if (desiredTabSize.Width > 0)
							{
								this.InvalidateMeasure();
								break;
							}
						}

						// Arranges the tab control below the title bar before LeftMostTabPos and
						// TabsWidth are read, because the tab item panel sets them in its arrange
						// pass.
						Ribbon.TabControl.Arrange(new System.Windows.Rect(0, finalSize.Height, Ribbon.TabControl.DesiredSize.Width, _ribbon.TabControl.DesiredSize.Height));
						
						x = contextualTab.LeftMostTabPos;


						// Support horizontal scrolling.
						if (Ribbon.TabControl.TabItemPanel.ActualDesiredSize > Ribbon.TabControl.TabItemPanel.DesiredSize.Width)
						{
							// When the tab panel needs more width than it was given, the tabs
							// scroll. The header is parked off-screen with zero size because it
							// can no longer line up with its tabs.
							contextualTab.Arrange(new System.Windows.Rect(-1000, -1000, 0, 0));
						}
						else
						{
							if (firstTabPos == 0)
							{
								// firstTabPos marks the right edge of the free region on the left.
								// pos ends at the right edge of the last header placed.
								firstTabPos = x;
							}
							contextualTab.Arrange(new System.Windows.Rect(x, 0, contextualTab.TabsWidth, finalSize.Height));

							pos = x + contextualTab.TabsWidth;
						}
					}
				}


	

				double halfAvailableSize;
				double across = 0;


				// Leaves a 10-pixel gap after the last header before the free region on the right.
				pos += 10;
				System.Windows.Size captionDesiredSize = _caption.DesiredSize;
				double captionWidth = captionDesiredSize.Width;
				double tabsWidth = firstTabPos;
				double rightSideWidth = finalSize.Width - pos;

				if (tabsWidth == 0)
				{
					// No header was placed, so the whole width is the left region and the right
					// region is empty.
					tabsWidth = finalSize.Width;
					rightSideWidth = 0;
				}

				if (this.QuickAccessToolbar != null)
				{
					System.Windows.Size QuickAccessToolbarDesiredSize = this.QuickAccessToolbar.DesiredSize;
					double toolbarWidth = QuickAccessToolbarDesiredSize.Width;

					if (toolbarWidth <= tabsWidth)
					{
						// The toolbar fits at its desired width. The menu's width is subtracted
						// from AllowedWidth, and across becomes the caption's left bound.
						across = toolbarWidth;
						if (this.QuickAccessToolbar.Menu != null)
						{
							toolbarWidth -= this.QuickAccessToolbar.Menu.DesiredSize.Width;
						}
						this.QuickAccessToolbar.AllowedWidth = toolbarWidth;
						this.QuickAccessToolbar.Arrange(new System.Windows.Rect(0, 0, across, finalSize.Height));
					}
					else
					{
						// The toolbar is too wide, so it is limited to the left region less its
						// menu. For example, tabsWidth 150 with a 20-wide menu gives a limit of
						// 130. The method returns before placing the caption, and the next measure
						// uses this width.
						this._remeasure = true;
						this._qatRemeasureWidth = tabsWidth;
						double qatToolbarWidth = tabsWidth;
						if (this.QuickAccessToolbar.Menu != null)
						{
							qatToolbarWidth -= this.QuickAccessToolbar.Menu.DesiredSize.Width;
						}
						this.QuickAccessToolbar.AboveLimitingPosition = qatToolbarWidth;
						this.QuickAccessToolbar.Measure(new System.Windows.Size(tabsWidth, finalSize.Height));
						return finalSize;
					}
				}

				tabsWidth -= across;

				// The caption goes into the larger free region. It is centred when it fits and
				// otherwise stretched over the region. For example, pos 310, a 400-wide right
				// region and a 100-wide caption give 310 + 200 - 50 = 460.
				if (rightSideWidth > tabsWidth)
				{
					if (captionWidth <= rightSideWidth)
					{
						halfAvailableSize = rightSideWidth / 2;
						double halfcaptionWidth = captionWidth / 2;
						double arrangeAt = pos + (halfAvailableSize - halfcaptionWidth);
						_caption.Arrange(new System.Windows.Rect(arrangeAt, 0, captionWidth, finalSize.Height));
					}
					else
					{
						_caption.Arrange(new System.Windows.Rect(pos, 0, rightSideWidth, finalSize.Height));
					}
				}
				else
				{
					if (captionWidth <= tabsWidth)
					{
						halfAvailableSize = tabsWidth / 2;
						double halfcaptionWidth = captionWidth / 2;
						// Centred in the space right of the toolbar: across is the toolbar's
						// width, and tabsWidth has already had that width subtracted.
						double arrangeAt = across + (halfAvailableSize - halfcaptionWidth);
						_caption.Arrange(new System.Windows.Rect(arrangeAt, 0, captionWidth, finalSize.Height));
					}
					else
					{
						_caption.Arrange(new System.Windows.Rect(across, 0, tabsWidth, finalSize.Height));
					}
				}
			}
			return finalSize;
		}
		#endregion //ArrangeOverride
		#endregion //Base class overrides

		#region Properties
		#region Public Properties

		#region Ribbon
		/// <summary>
		/// Gets the <see cref="XamRibbon"/> to which this RibbonTitleBar belongs to.
		/// </summary>
		public XamRibbon Ribbon
		{
			get { return this._ribbon; }
			internal set 
			{
				// Handlers move from the old ribbon to the new one, so only the current ribbon's
				// contextual tab changes reset the children.
				if (_ribbon != value)
				{
					if (_ribbon != null)
					{
						_ribbon.ContextualTabs.CollectionChanged -= ContextualTabs_CollectionChanged;
						_ribbon.ContextualTabs.ItemPropertyChanged -= ContextualTabs_ItemPropertyChanged;
					}
					this._ribbon = value;
					if (_ribbon != null)
					{
						_ribbon.ContextualTabs.CollectionChanged += ContextualTabs_CollectionChanged;
						_ribbon.ContextualTabs.ItemPropertyChanged += ContextualTabs_ItemPropertyChanged;
					}
				}
			}
		}
		#endregion Ribbon

		#region QuickAccessToolbar
		/// <summary>
		/// Gets the <see cref="QuickAccessToolbar"/> for this RibbonTitleBar
		/// </summary>
		public QuickAccessToolbar QuickAccessToolbar
		{
			get { return this._toolbar; }
			internal set
			{
				if (this._toolbar != value)
				{
					if (this._toolbar != null)
					{
						// The old toolbar is removed from Children before the new one is added, so
						// only one toolbar is ever laid out.
						this.Children.Remove(this._toolbar);
					}

					this._toolbar = value;

					if (this._toolbar != null)
					{
						this.Children.Add(this._toolbar);
					}
					this.InvalidateMeasure();
				}
			}
		}
		#endregion //QuickAccessToolbar

		#region Caption

		/// <summary>
		/// Gets the element that holds the caption <see cref="System.Windows.Controls.ContentControl"/> for this RibbonTitleBar
		/// </summary>
		/// <see cref="XamRibbon.Caption"/>
		public System.Windows.Controls.ContentControl Caption
		{
			get { return this._caption; }
		} 
		#endregion //Caption

		#endregion //Public Properties
		#endregion //Properties

		#region Methods

		#region Private Methods

		void ContextualTabs_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Rebuilds Children from just the caption and the toolbar, which drops every
			// contextual header. The next MeasureOverride adds the visible ones back.
			Children.Clear();
			Children.Add(_caption);
			
			if (this.QuickAccessToolbar != null)
			{
				this.Children.Add(this.QuickAccessToolbar);
			}
			this.InvalidateMeasure();
		}

		void ContextualTabs_ItemPropertyChanged(object sender, ItemPropertyChangedEventArgs<XamRibbonContextualTab> e)
		{
			// Property changes on a contextual tab, such as its visibility, use the same reset and
			// rebuild.
			Children.Clear();
			Children.Add(_caption);

			if (this.QuickAccessToolbar != null)
			{
				this.Children.Add(this.QuickAccessToolbar);
			}
			this.InvalidateMeasure();
		}
		#endregion
		#endregion //Methods
	}
	#endregion //RibbonTitleBar Class
}
