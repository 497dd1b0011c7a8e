/*
 * Implements the shared behaviour of ribbon menu tools: a control whose template supplies a popup
 * holding an items panel of child tool controls and, optionally, an inline gallery preview panel.
 * The IsDroppedDown setter drives everything else. Opening raises Opening, shows the popup, sizes
 * the items panel, positions the popup against the host's right edge, registers with the ribbon
 * and raises Opened; closing reverses this and closes every child submenu. OnApplyTemplate has to
 * run before most of this: it captures the template parts, rebuilds child controls from the tool's
 * Items, and wraps the popup content in a canvas with a full-host transparent overlay that closes
 * the menu when clicked. Sibling submenus coordinate through their owner's
 * OwnerMenuChildToolMouseEnter event, while key tip, resize-handle and gallery collection handlers
 * keep state, size and preview contents in step with the underlying tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Infragistics.AutomationPeers;
using Infragistics.Controls.Menus.Primitives;
using System.ComponentModel;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Represents the base class for menu tools
	/// </summary>
	public abstract class MenuToolControlBase : RibbonToolControl
	{
		#region Members

        /// <summary>
        /// Template part "GalleryPreviewPanel". SetupGallery and the gallery collection handlers
        /// fill it with GalleryItemControls. Its ColumnsAtLastMeasure seeds the dropdown gallery's
        /// column count each time the menu opens.
        /// </summary>
        private GalleryWrapPanel _galleryPreviewPanel;

		/// <summary>
		/// Template part "GalleryPreviewContent". Its Visibility alone decides
		/// IsDisplayingGalleryPreview, and that value steers the click, key tip and adornment
		/// paths.
		/// </summary>
		private Grid _galleryPreviewContent;

		/// <summary>
		/// Template part "ResizeHandle". OnApplyTemplate detaches its three mouse handlers from the
		/// previous instance before attaching them to the new one, so a reapplied template leaves
		/// one set wired.
		/// </summary>
		private Grid _menuResizeHandle;

		/// <summary>
		/// Template part "ItemsPanel", holding one control per child tool. Its child count decides
		/// whether the menu can be clicked, shows key tips, toggles open and is shown as Disabled.
		/// </summary>
		private Panel _itemsPanel;

		/// <summary>
		/// Template part "Popup". After OnApplyTemplate its Child is _elementPopupRoot, not the
		/// element the template placed there.
		/// </summary>
		private Popup _popup;

		/// <summary>
		/// Backing value for IsDroppedDown. The setter compares against it first, so assigning the
		/// current value again skips the open/close sequence.
		/// </summary>
		private bool _isDroppedDown;

		/// <summary>
		/// True between a left-button press and release on the resize handle.
		/// MenuResizeHandle_MouseMove resizes only while it is set.
		/// </summary>
		private bool _isResizeHandleGrabbed;

		/// <summary>
		/// Template part "Items", which OnApplyTemplate reparents into _elementPopupRoot. Its
		/// unconstrained measure supplies the dropdown's natural width.
		/// </summary>
		private FrameworkElement _popupRootElement;

		private VerticalRibbonScrollViewer _itemsScrollViewer;

		/// <summary>
		/// Template part "GalleryPreviewScrollViewer". Its left-button presses open the gallery
		/// dropdown, and its dropdown button becomes the key tip adornment while the preview is
		/// shown.
		/// </summary>
		private VerticalGalleryScrollViewer _galleryPreviewScrollViewer;

		/// <summary>
		/// Pointer position captured when a resize drag starts. Each MouseMove measures the
		/// pointer's movement from this point, not from the previous move.
		/// </summary>
		private Point _mousePosition;

		/// <summary>
		/// Popup size when the drag started: the popup root's width and the items panel's height.
		/// Movement is added to this fixed base, so the result does not drift over many moves.
		/// </summary>
		private Size _originalPopupRootElementSize;

		/// <summary>
		/// Natural dropdown size recorded on the first open: width from the popup root element,
		/// height from the items panel. A zero in either dimension means it has not been recorded
		/// yet. ResetMenuSize returns it to that state, and a resize drag never shrinks the panel
		/// below it.
		/// </summary>
		private Size _absoluteOriginalDropDownSize;

		/// <summary>
		/// Reused by KeyTipLocation to build the point it returns while the gallery preview is
		/// shown.
		/// </summary>
		private Point _location;

		/// <summary>
		/// Snapshot of the gallery's ungrouped items as last seen. A Reset notification carries no
		/// old items, so GalleryItems_CollectionChanged uses this list to find the preview controls
		/// to remove.
		/// </summary>
		private List<GalleryItem> _backupItems;

		/// <summary>
		/// Snapshot of the gallery's groups. It serves the same purpose for
		/// Groups_CollectionChanged when a Reset arrives.
		/// </summary>
		private List<GalleryItemGroup> _backupGroups;

		/// <summary>
		/// Transparent canvas sized to the whole host and placed beneath the popup content.
		/// Clicking it, which means clicking anywhere outside the open menu, closes the dropdown.
		/// </summary>
		private Canvas _elementOutofPopup;

		/// <summary>
		/// Canvas assigned as the popup's child. It holds the overlay first and the popup root
		/// element second.
		/// </summary>
		private Canvas _elementPopupRoot;

		/// <summary>
		/// Set by Loaded and cleared by Unloaded. InvalidateElementOutofPopup does nothing while it
		/// is false.
		/// </summary>
		private bool _isLoaded;

		#endregion //Members	
    
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuToolControlBase"/> class.
        /// </summary>
        protected MenuToolControlBase()
            : base()
        {
            // The backup lists exist from construction, so the collection handlers can always
            // clear and refill them.
            this._backupItems = new List<GalleryItem>();
            this._backupGroups = new List<GalleryItemGroup>();
            // These lifecycle subscriptions are made once per instance. LayoutUpdated keeps the
            // outside-click overlay aligned while the menu is open, SizeChanged scrolls the
            // preview back to the selected item, and Loaded and Unloaded toggle _isLoaded.
            this.LayoutUpdated += new EventHandler(MenuToolControlBase_LayoutUpdated);
            this.SizeChanged += new SizeChangedEventHandler(MenuToolControlBase_SizeChanged);
            this.Loaded += new RoutedEventHandler(MenuToolControlBase_Loaded);
            this.Unloaded += new RoutedEventHandler(MenuToolControlBase_Unloaded);
        }

        #endregion //Constructor

        #region Base class overrides

            #region IsOpen
        /// <summary>
        /// Gets or sets whether the Popup is open
        /// </summary>
        public virtual bool IsOpen
        {
            get
            {
                // Public alias for IsDroppedDown. Setting it runs the full open or close sequence
                // in that setter.
                return this.IsDroppedDown;
            }
            set
            {
                this.IsDroppedDown = value;
            }
        }
            #endregion //IsOpen	

            #region MeasureOverride
        /// <summary>
        /// Returns the size that the tool will occupy when arranged.
        /// </summary>
        /// <param name="availableSize">The size that the tool can occupy.</param>
        /// <returns>The size the tool will occupy when being arranged.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            return base.MeasureOverride(availableSize);
        }
            #endregion //MeasureOverride

        #endregion //Base class overrides

        #region Properties (Protected)

            #region IsDroppedDown
            /// <summary>
			/// Gets or sets whether the Popup is open
			/// </summary>
			protected internal virtual bool IsDroppedDown
			{
				get
				{
					return this._isDroppedDown;
				}
				set
				{
					// Only a real change runs the sequence below. Repeating true or false does
					// nothing here apart from the final items panel measure.
					if ( this._isDroppedDown != value )
					{
						this._isDroppedDown = value;

                        // Visual state is refreshed before any events or popup work, so
                        // Open/Closed and Pressed states follow the new value even when Tool is
                        // null and nothing else runs.
                        this.EnsureVisualState();

                        if (null != this.Tool)
                        {
                            if (value)
                            {
                                // Opening is raised before the popup is shown, so its handlers run
                                // while the menu is still closed on screen.
                                this.OnOpening();

                                if (null != this._popup)
                                {
                                    this._popup.IsOpen = true;
                                    // The overlay is positioned right after the popup opens,
                                    // because InvalidateElementOutofPopup acts only once
                                    // IsDroppedDown is already true and a popup exists.
                                    this.InvalidateElementOutofPopup();
                                }

                                if (null != this.GalleryToolControl && null != this.GalleryToolControl.GalleryToolPanel)
                                {
                                    MenuToolBase menuTool = (MenuToolBase)this.Tool;
                                    GalleryTool galleryTool = menuTool.GalleryTool;

                                    // We want the current number of columns to be retained. If there are no columns then we need
                                    // to fall back on the tool's setting. The value stored on the preview panel is used because
                                    // the panel might depend on other widths in the ui that may not be the same as our panel.
                                    //
                                    int? preferredColumns = GalleryPreviewWrapPanel.ColumnsAtLastMeasure;
                                    // A null column count fails the ">= 1" test just as 0 does, so
                                    // both fall back to the tool setting. For example, with 0
                                    // columns recorded and PreferredDropDownColumns 4 the dropdown
                                    // panel gets 4; with 3 recorded it keeps 3.
                                    if (!(preferredColumns >= 1))
                                        preferredColumns = galleryTool.PreferredDropDownColumns;

                                    this.GalleryToolControl.GalleryToolPanel.SetValue(GalleryWrapPanel.PreferredColumnsProperty, preferredColumns);
                                }

                                if (null != this._itemsPanel)
                                {
									// The width is taken from the inner popup element
									// but the height from the panel
									//
                                    if (this._absoluteOriginalDropDownSize.Width == 0 || this._absoluteOriginalDropDownSize.Height == 0)
                                    {
                                        if (null != this._popupRootElement)
                                        {
                                            this._popupRootElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                                            this._itemsPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

											this._absoluteOriginalDropDownSize = new Size(this._popupRootElement.DesiredSize.Width, this._itemsPanel.DesiredSize.Height);
                                        }
                                    }
                                    else
                                    {
                                        this._itemsPanel.Width = this._absoluteOriginalDropDownSize.Width;
                                        this._itemsPanel.Height = this._absoluteOriginalDropDownSize.Height;
										this._itemsPanel.Measure(new Size(double.PositiveInfinity ,double.PositiveInfinity));
                                    }
                                }

                                // The application menu case docks the submenu over the recent
                                // items area instead of computing an edge-aware position. The
                                // scroll viewer gets the container's size less 30 in height and 4
                                // in width, so a 300x400 container gives a 296x370 viewer. The
                                // popup root takes the container's full size.
                                if (this.Location == ToolLocation.ApplicationMenu)
                                {
                                    FrameworkElement recentItemsContainer = this.Tool.Ribbon.ApplicationMenu.RecentItemsContainer;

                                    if (null != recentItemsContainer)
                                    {
                                        if (this._itemsScrollViewer != null && recentItemsContainer.ActualHeight > 0)
                                        {
                                            this._itemsScrollViewer.Height = recentItemsContainer.ActualHeight - 30;
                                            this._itemsScrollViewer.Width = recentItemsContainer.ActualWidth - 4;
                                            this._itemsPanel.Width = recentItemsContainer.ActualWidth - 4;
                                            this._itemsScrollViewer.Measure(new Size(recentItemsContainer.ActualWidth, recentItemsContainer.ActualHeight - 30));
                                        }
                                        else
                                            this._itemsPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                                        // The container's top-left corner, mapped into this
                                        // control's coordinates, becomes the popup offset, so the
                                        // submenu appears exactly over the recent items area.
                                        GeneralTransform transform = recentItemsContainer.TransformToVisual(this);

                                        Point relativeLocation = transform.Transform(new Point(0, 0));

                                        if (this._popupRootElement != null)
                                        {
                                            this._popupRootElement.Height = recentItemsContainer.ActualHeight;
                                            this._popupRootElement.Width = recentItemsContainer.ActualWidth;
                                        }

                                        if (this._popup != null)
                                        {
                                            this._popup.VerticalOffset = relativeLocation.Y;
                                            this._popup.HorizontalOffset = relativeLocation.X;
                                        }
                                    }
                                }
                                else
                                {
                                    //	We need to close any other appmenu or ribbon dropdowns
                                    //
                                    if (null == this.OwnerMenu && false == this.IsChildOfApplicationMenu)
                                        this.Tool.Ribbon.CloseAllOpenDropwDownMenus(null == this.GroupControl || !this.GroupControl.IsDroppedDown);

                                    #region CalcMenuPosition

                                    // The horizontal offset is computed from three values: the
                                    // items panel's desired width, the host content width, and dx.
                                    // dx is this control's X position on the host, found by
                                    // transforming its origin with TransformToHost.
                                    double width = this._itemsPanel.DesiredSize.Width;

								    Content content = Application.Current.Host.Content;

								    double hostWidth = content.ActualWidth;

								    GeneralTransform transform2 = this.TransformToHost(this.Tool.Ribbon);

								    Point relativeLocation2 = transform2.Transform(new Point(0, 0));

								    double dx = relativeLocation2.X;

                                    // Registration with the ribbon happens before the zero-width
                                    // check below, so the ribbon tracks the dropdown even when
                                    // positioning is skipped.
                                    if (null != this.Tool.Ribbon)
                                        this.Tool.Ribbon.RegisterOpenDropDown(this);

							 	    // If the host or the panel has no width yet, the setter
							 	    // returns here. The popup offsets keep their previous values,
							 	    // and neither OnOpened nor the measure at the end of the
							 	    // setter runs for this open.
							 	    if (hostWidth == 0 || width == 0)
									    return;

								    double newOffset = dx;

								    // Children of Menu and ApplicationMenuSubmenu tools open to
								    // the right of this control, at offset ActualWidth with the
								    // same top. When that would overflow the host, they shift left
								    // and drop below instead. Example: host 1000, dx 700,
								    // ActualWidth 150, panel 200. Since 700 + 150 + 200 = 1050 >
								    // 1000, the offset becomes 1000 - (700 + 200) - 5 = 95 and
								    // VerticalOffset becomes ActualHeight.
								    if (this.Location == ToolLocation.Menu || this.Location == ToolLocation.ApplicationMenuSubmenu)
								    {
									    newOffset = this.ActualWidth;

								 	    if (hostWidth < dx + newOffset + width)
									    {
			                                newOffset = hostWidth - ( dx + width );

			                                newOffset -= 5;

										    this._popup.VerticalOffset = this.ActualHeight;
									    }
									    else
										    this._popup.VerticalOffset = 0;

	                                    this._popup.HorizontalOffset = newOffset;
								    }
								    else
								    {
				                        // Other locations open directly below the control. An
				                        // overflow gives a negative offset that pulls the popup
				                        // left, and Math.Min clamps any positive value to 0.
				                        // Example: host 1000, dx 800, panel 300. Since 1000 <
				                        // 1100, the offset is -100 - 5 = -105. Without overflow
				                        // the offset starts as dx and is clamped to 0, keeping the
				                        // popup flush with the control.
				                        if (hostWidth < dx + width)
				                        {
				                            newOffset = hostWidth - (dx + width);

				                            // Add a buffer 
				                            newOffset -= 5;

				                        }

                                        if (null != this._popup)
                                        {
                                            this._popup.VerticalOffset = this.ActualHeight;
                                            this._popup.HorizontalOffset = Math.Min(newOffset, 0);
                                        }
								    }

                                    #endregion //CalcMenuPosition
                                }

                                // Opened is raised only after the popup has been shown and
                                // positioned.
                                this.OnOpened();
                            }
                            else
                            {
                                // The close order is: raise Closing, drop the ribbon registration,
                                // hide the popup, reset the children, and finally raise Closed.
                                this.OnClosing();

                                if (null != this.Tool.Ribbon)
                                    this.Tool.Ribbon.UnregisterOpenDropDown(this);

                                if (null != this._popup)
                                    this._popup.IsOpen = false;

                                #region Measure dropdown items when closed

                                if (null != this._itemsPanel)
                                {
                                    // The menu is measured when dropped down. We need to take similar steps
                                    // when closing otherwise the menu will end up being the size of the last measure.
                                    //
                                    if (null != this._popupRootElement)
                                        this._popupRootElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                                    // Each child menu is closed and its hover and pressed flags
                                    // are cleared. Setting a child's IsDroppedDown runs this same
                                    // setter on it, so the close cascades through every nested
                                    // open submenu.
                                    foreach (RibbonToolBaseControl toolControl in this._itemsPanel.Children)
                                    {
                                        MenuToolControlBase menuItem = toolControl as MenuToolControlBase;

                                        if (menuItem != null)
                                        {
                                            menuItem.IsDroppedDown = false;
                                            menuItem.IsMouseOver = false;
                                            menuItem.IsPressed = false;
                                        }
                                    }
                                }

                                #endregion // Measure dropdown items when closed

                                this.OnClosed();
                            }
                        }
                    }

                    // Actually measure the itemsPanel so we don't get the popup the size of the last column width
                    if (null != this._itemsPanel)
                        this._itemsPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                }
			}
			#endregion //IsDroppedDown	
            
            #region ChildToolLocation
            /// <summary>
			/// Gets the appropriate location for the child items
			/// </summary>
			protected virtual ToolLocation ChildToolLocation
			{
				get
				{
					// Children of the application menu become ApplicationMenuSubmenu tools.
					// Children of any other menu, including an application submenu, become Menu
					// tools.
					return this.Location == ToolLocation.ApplicationMenu ? ToolLocation.ApplicationMenuSubmenu : ToolLocation.Menu;
				}
			}
			#endregion //ChildToolLocation	
    
            #region ItemsPanel
			/// <summary>
			/// Returns the element defined with the name ItemsPanel from the template.
			/// </summary>
			protected internal Panel ItemsPanel
			{
				get
				{
					return this._itemsPanel;
				}
			}
			#endregion //ItemsPanel

            #region IsDisplayingGalleryPreview
			/// <summary>
			/// Gets whether the gallery is being shown in the preview area
			/// </summary>
			protected internal bool IsDisplayingGalleryPreview
			{
				get
				{
					// True only when the template supplied a GalleryPreviewContent grid and that
					// grid is currently visible. Several click, key tip and adornment paths branch
					// on this value.
					return null != this._galleryPreviewContent && this._galleryPreviewContent.Visibility == Visibility.Visible;
				}
			}
			#endregion //IsDisplayingGalleryPreview	

            #region IsChildOfApplicationMenu
			/// <summary>
			/// Indicates whether the tool's owner is the application menu.
			/// </summary>
			protected internal bool IsChildOfApplicationMenu
			{
				get
				{
                    // The loop returns true on its first pass whenever OwnerMenu is set. The
                    // property is therefore true for any tool that has an owner menu and false for
                    // a top-level tool.
                    for (MenuToolControlBase ownerMenu = this.OwnerMenu;  null != ownerMenu; ownerMenu = ownerMenu.OwnerMenu)
                    {
                        if (null != ownerMenu)
                            return true;
                    }

                    return false;
                }
			}
			#endregion //IsChildOfApplicationMenu	

            #region GalleryToolParentGroup
			/// <summary>
			/// Returns the group where the item is parented on the applicationmenu
			/// </summary>
			protected internal XamRibbonGroup GalleryToolParentGroup
			{
				get;
				set;
			}
			#endregion //GalleryToolParentGroup	

            #region GalleryPreviewWrapPanel
			/// <summary>
			/// Returns the member _galleryPreviewPanel
			/// </summary>
			protected internal GalleryWrapPanel GalleryPreviewWrapPanel
			{
				get
				{
					return this._galleryPreviewPanel;
				}
			}
			#endregion //GalleryPreviewWrapPanel	

            #region GalleryToolControl
			/// <summary>
			/// Returns or sets a reference to the gallery control.
			/// </summary>
			protected internal GalleryToolControl GalleryToolControl
			{
				get;
				set;
			}
			#endregion //GalleryToolControl	

            #region GalleryPreviewContent
			/// <summary>
			/// Gets the element defined with name GalleryPreviewContent from the template.
			/// </summary>
			protected internal Grid GalleryPreviewContent
			{
				get
				{
					return this._galleryPreviewContent;
				}
			}
	
			#endregion //GalleryPreviewContent	
    
		#endregion //Properties (Protected)

        #region Properties (Internal)

            #region IsLoaded
		internal bool IsLoaded
		{
			get
			{
				return this._isLoaded;
			}
		}	
            #endregion //IsLoaded	
        
        #endregion //Properties (Internal)

		#region Methods (Internal)

            #region CloseDropDown
			/// <summary>
			/// With bubble set, the owner menu is closed first, recursively up to the top-level
			/// menu, and each owner's hover and pressed flags are cleared. An application menu tool
			/// also closes the ribbon's application menu. This tool's own dropdown is closed last
			/// in every case, and when bubble is false nothing else happens.
			/// </summary>
			internal void CloseDropDown( bool bubble )
	        {
				if ( bubble )
	            {
	                if (null != this.OwnerMenu)
					{
						this.OwnerMenu.CloseDropDown(true);
						this.OwnerMenu.IsMouseOver = false;
						this.OwnerMenu.IsPressed = false;
					}

					// All appmenu stuff is wrapped in this condition
					// so we are sure it is only executed on the first time around
                    if (this.Location == ToolLocation.ApplicationMenu 
						&& this.Tool.Ribbon != null)
                    {
                        this.Tool.Ribbon.ApplicationMenu.IsOpen = false;
                    }
                }

	            this.IsDroppedDown = false;
	            this.IsMouseOver = false;
	            this.IsPressed = false;
	        }
			#endregion //CloseDropDown

            #region ResetMenuSize
			internal void ResetMenuSize()
			{
				// An empty Size has zero dimensions, which makes the next open measure and record
				// the natural size again. NaN returns the panel's Width and Height to automatic
				// sizing.
				this._absoluteOriginalDropDownSize = new Size();
				
				if (null != this._itemsPanel)
				{
					this._itemsPanel.Width = double.NaN;
					this._itemsPanel.Height = double.NaN;
				}
			}
			#endregion //ResetMenuSize	
        
		#endregion //Methods (Internal)

		#region Methods (Protected)

            #region InvalidateElementOutofPopup
		/// <summary>
		/// Invalids sizing and positioning for _elementOutofPopup
		/// </summary>
		protected virtual void InvalidateElementOutofPopup()
		{
			//IsDroppedDown is a check for Appmenu
            if (this._isLoaded && this.IsDroppedDown && null != this._popup)
			{
                // Application menu locations get no overlay, so theirs is collapsed. Elsewhere the
                // overlay is sized to the host content and shifted by the negative of the popup's
                // host position, so its top-left lands on the host origin. Example: a popup at
                // host (300, 120) puts the canvas at (-300, -120) inside the popup, covering the
                // whole host.
                if (this.Location != ToolLocation.ApplicationMenu &&
                    this.Location != ToolLocation.ApplicationMenu2010 &&
                    this.Location != ToolLocation.ApplicationMenuSubmenu)
	            {
	                Content content = Application.Current.Host.Content;

	                double hostWidth = content.ActualWidth;

	                double hostHeight = content.ActualHeight;

	                this._elementOutofPopup.Height = hostHeight;

	                this._elementOutofPopup.Width = hostWidth;

	                GeneralTransform transform2 = this._popup.TransformToHost();

	                Point relativeLocation2 = transform2.Transform(new Point(0, 0));

	                Canvas.SetLeft(this._elementOutofPopup, relativeLocation2.X * -1);

	                Canvas.SetTop(this._elementOutofPopup, relativeLocation2.Y * -1);

	                this._elementOutofPopup.Visibility = Visibility.Visible;
	            }
	            else
	            {
					this._elementOutofPopup.Visibility = Visibility.Collapsed;
	            }
			}
		}
			#endregion //InvalidateElementOutofPopup	
        
            #region RehydrateItemsPanel
        /// <summary>
        /// Rebuilds the child controls from the tool's Items. Old children are detached first, with
        /// their Tool cleared and their MouseEnter handler removed, so they stop reacting for this
        /// menu before the panel is emptied.
        /// </summary>
        private void RehydrateItemsPanel()
		{
			if (null != this._itemsPanel)
			{
				foreach (RibbonToolBaseControl toolControl in this._itemsPanel.Children)
				{
					toolControl.Tool = null;
                    if (toolControl is RibbonToolControl)
                        toolControl.MouseEnter -= new MouseEventHandler(ToolControl_MouseEnter);
				}
				this._itemsPanel.Children.Clear();

				MenuToolBase menuTool = this.Tool as MenuToolBase;

				if (null != this.Tool)
				{
					RibbonToolCollection items = menuTool.Items;

					// Each child tool inherits this tool's group and ribbon. Its control gets the
					// child location, this control as owner and this group control. A control that
					// already has a parent is configured in this way but is not added to the
					// panel.
					foreach (RibbonToolBase tool in items)
					{
						tool.Group = this.Tool.Group;
						tool.Ribbon = this.Tool.Ribbon;

						RibbonToolBaseControl toolControl = tool.GetToolControl();

                        GalleryToolControl galleryToolControl = toolControl as GalleryToolControl;

                        if (null != galleryToolControl)
                        {
                            // When several items are gallery tools, the last one found is the one
                            // kept as GalleryToolControl.
                            this.GalleryToolControl = galleryToolControl;
                        }

						toolControl.Location = this.ChildToolLocation;
						toolControl.OwnerMenu = this;
						toolControl.GroupControl = this.GroupControl;
                        if (toolControl is RibbonToolControl)
                            toolControl.MouseEnter += new MouseEventHandler(ToolControl_MouseEnter);
                        
                        if (null == toolControl.Parent)
							this._itemsPanel.Children.Add(toolControl);
					}
				}
			}			
		}
			#endregion //RehydrateItemsPanel

			#region OpenGalleryDropDown
		/// <summary>
		/// The toggle runs when any of these holds: there is no preview scroll viewer, the viewer
		/// asks for its dropdown, the preview is not shown, or forceIt is set (keyboard activation
		/// passes true). After the setter has positioned the popup, VerticalOffset is overridden to
		/// 5 and the items panel width is matched to the preview viewer, so the dropdown lines up
		/// with the preview.
		/// </summary>
		private void OpenGalleryDropDown(bool forceIt)
		{
            if (null == this._galleryPreviewScrollViewer || this._galleryPreviewScrollViewer.ShouldDisplayDropdown || this.IsDisplayingGalleryPreview == false || forceIt)
            {
                this.IsDroppedDown = !this.IsDroppedDown;

                if (null != this._popup)
                {
                    this._popup.VerticalOffset = 5;

                    this._itemsPanel.Width = this._galleryPreviewScrollViewer.DesiredSize.Width;

                    if (null != this.GalleryToolControl && null != this.GalleryToolControl.GalleryToolPanel)
                    {
                        // The gallery panel is invalidated and measured again with unlimited
                        // space, so it lays out with the PreferredColumns value the setter just
                        // applied.
                        this.GalleryToolControl.GalleryToolPanel.InvalidateMeasure();
                        this.GalleryToolControl.GalleryToolPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    }

                    this._itemsPanel.InvalidateMeasure();
                    this._itemsPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                }

                // The inherited left-button handling runs after the toggle, and only when the
                // toggle ran.
                base.OnToolMouseLeftButtonDown();
            }
		}
			#endregion //OpenGalleryDropDown	
    
            #region OpenMenu
        /// <summary>
        /// When a gallery preview is shown, the request goes through OpenGalleryDropDown, which
        /// toggles the dropdown and may decline. Otherwise the dropdown is simply set open.
        /// </summary>
        private void OpenMenu(bool forceGalleryOpen)
		{
            if (this.IsDisplayingGalleryPreview)
                this.OpenGalleryDropDown(forceGalleryOpen);
            else
                this.IsDroppedDown = true;
		}
			#endregion //OpenMenu	

            #region SetupGallery
		private void SetupGallery()
		{
            if (null != this._galleryPreviewPanel)
			{
                // The preview panel is emptied, and this control's handlers are detached from the
                // menu tool's current gallery, so that gallery stops raising events into this
                // control.
                MenuToolBase menuTool = (MenuToolBase)this.Tool;
                // Clear the panel before anything else.
                this._galleryPreviewPanel.Children.Clear();
				
					// Make sure to unsubscribe from the gallery's events
					//
					if ( null != menuTool.GalleryTool )
					{
						menuTool.GalleryTool.PropertyChanged -= new PropertyChangedEventHandler(GalleryTool_PropertyChanged);

                        menuTool.GalleryTool.Items.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(GalleryItems_CollectionChanged);

                        menuTool.GalleryTool.Groups.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Groups_CollectionChanged);

						menuTool.GalleryTool.Settings.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);

						menuTool.GalleryTool.ItemSelected -= new EventHandler<GalleryToolEventArgs>(GalleryTool_ItemSelected);
                    }

                menuTool.GalleryTool = null;

					if(menuTool.GalleryTool != null)
                {
					// We need to subscribe afterward.
					//
					menuTool.GalleryTool.PropertyChanged += new PropertyChangedEventHandler(GalleryTool_PropertyChanged);

                    menuTool.GalleryTool.Items.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(GalleryItems_CollectionChanged);

                    menuTool.GalleryTool.Groups.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Groups_CollectionChanged);

						menuTool.GalleryTool.Settings.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);

						menuTool.GalleryTool.ItemSelected += new EventHandler<GalleryToolEventArgs>(GalleryTool_ItemSelected);

						if ( this.GroupControl != null && !this.GroupControl.IsCollapsed )
						{
							this._galleryPreviewPanel.MaxColumns = menuTool.GalleryTool.MaxPreviewColumns;
							this._galleryPreviewPanel.MinColumns = menuTool.GalleryTool.MinPreviewColumns;
						}
						else
						{
							this._galleryPreviewPanel.MaxColumns = menuTool.GalleryTool.MinPreviewColumns == 0 ? 1 : menuTool.GalleryTool.MinPreviewColumns;
						}

                        if (null != this.GalleryToolParentGroup)
                        {
                            this.GalleryToolParentGroup.RegisterMenu(this);
                        }

                        if (menuTool.GalleryTool.Groups.Count > 0)
                        {
                            foreach (GalleryItemGroup group in menuTool.GalleryTool.Groups)
                            {
                                this._backupGroups.Add(group);

                                group.GalleryItems.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.GalleryItems_CollectionChanged);

                                foreach (GalleryItem item in group.GalleryItems)
                                {
                                    item.GalleryTool = menuTool.GalleryTool;

                                    GalleryItemControl toolControl = item.GetGalleryItemControl();
                                    toolControl.GalleryTool = menuTool.GalleryTool;

                                    toolControl.OwnerGalleryItemGroup = group;

                                    toolControl.Location = ToolLocation.RibbonGroup;
                                    toolControl.OwnerMenu = this;

                                    item.GalleryTool.RegisterGalleryItemControl(item, toolControl);

                                    this._galleryPreviewPanel.Children.Add(toolControl);
                                }
                            }
                        }
                        else
                        {
                            this._backupItems.Clear();
                            foreach (GalleryItem item in menuTool.GalleryTool.Items)
                            {
                                this._backupItems.Add(item);

                                item.GalleryTool = menuTool.GalleryTool;

                                GalleryItemControl toolControl = item.GetGalleryItemControl();
                                toolControl.GalleryTool = menuTool.GalleryTool;

                                toolControl.Location = ToolLocation.RibbonGroup;
                                toolControl.OwnerMenu = this;

                                item.GalleryTool.RegisterGalleryItemControl(item, toolControl);

                                this._galleryPreviewPanel.Children.Add(toolControl);
                            }
                        }
                    }

                // Visual state is refreshed last, because the Gallery/NoGallery and GalleryPreview
                // states depend on the menu tool's gallery.
                this.EnsureVisualState();
			}
		}

			#endregion //SetupGallery

        #endregion //Methods (Protected)

        #region Methods (Public)

            #region EnsureVisualState
        /// <summary>
		/// Called when the IsEnabled, FollowRibbonSize etc. properties have changed.
		/// </summary>
		protected internal override void EnsureVisualState()
		{
			// States are applied group by group. First comes size (from Location, or SizingMode in
			// a ribbon group), then open/closed, then gallery, then gallery preview, and the
			// common Normal/Disabled/hover states last. Size and gallery transitions pass false
			// for transitions; the others pass true.
			if (null != this.Tool)
			{
				RibbonTool tool = (RibbonTool)this.Tool;

				#region Set Size state

				// Menu-like locations pick a WithDescription variant when the tool has a non-empty
				// Description. For example, a Menu child with a description goes to
				// "MenuWithDescription".
				if (this.Location == ToolLocation.ApplicationMenu || this.Location == ToolLocation.ApplicationMenuSubmenu)
				{
					if (string.IsNullOrEmpty(tool.Description))
						VisualStateManager.GoToState(this, "ApplicationMenu", false);
					else
						VisualStateManager.GoToState(this, "ApplicationMenuWithDescription", false);
				}
				else if (this.Location == ToolLocation.QuickAccessToolbar)
					VisualStateManager.GoToState(this, "Small", false);
				else if (this.Location == ToolLocation.Menu)
				{
					if (string.IsNullOrEmpty(tool.Description))
						VisualStateManager.GoToState(this, "Menu", false);
					else
						VisualStateManager.GoToState(this, "MenuWithDescription", false);
				}
				else
				{
					// Outside menus and the quick access toolbar, ImageOnly maps to Small,
					// ImageAndTextNormal to Medium, and every other sizing mode to Large.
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
				#endregion //Set Size state
    
                #region Set Open state
				// The open/closed group is updated only for an enabled tool that has child
				// controls. An empty or disabled menu keeps whatever open state it last had.
				if (tool.IsEnabled && this._itemsPanel != null && this._itemsPanel.Children.Count > 0)
				{
                    if (this.IsDroppedDown)
                    {
						// Appmenu has an open state
                        if (this.Location == ToolLocation.ApplicationMenu)
                            VisualStateManager.GoToState(this, "OpenApplicationSubMenu", true);
                        else
                        VisualStateManager.GoToState(this, "Open", true);
                    }
					else if (this.Location == ToolLocation.ApplicationMenu)
						VisualStateManager.GoToState(this, "ClosedAppSubMenu", true);
					else
						VisualStateManager.GoToState(this, "Closed", true);
				}
				#endregion //Set Open state

    
                MenuToolBase menuTreeTool = this.Tool as MenuToolBase;
				if (null != menuTreeTool.GalleryTool && menuTreeTool.GalleryTool.AllowResizeDropDown)
					VisualStateManager.GoToState(this, "Gallery", false);
				else
					VisualStateManager.GoToState(this, "NoGallery", false);

				// The preview state is entered only for RibbonGroup tools whose menu tool asks for
				// a preview, and only when the preview panel has not been measured yet (0 columns)
				// or last fit at least MinPreviewColumns. For example, with MinPreviewColumns 3, a
				// panel that last fit 2 columns does not enter GalleryPreview.
				if (this.Location == ToolLocation.RibbonGroup && menuTreeTool != null && menuTreeTool.GalleryTool != null &&
                    menuTreeTool.ShouldDisplayGalleryPreview && null != this.GalleryPreviewWrapPanel &&
                    (this.GalleryPreviewWrapPanel.ColumnsAtLastMeasure == 0 ||
                        this.GalleryPreviewWrapPanel.ColumnsAtLastMeasure >= menuTreeTool.GalleryTool.MinPreviewColumns))
					VisualStateManager.GoToState(this, "GalleryPreview", true);

				// Disabled wins over everything else, and it also covers an enabled menu with no
				// child controls. Otherwise, being dropped down, pressed or hovered hands the
				// choice to EnsureDropDownState.
				if (false == tool.IsEnabled || (null != this._itemsPanel && this._itemsPanel.Children.Count == 0))
					VisualStateManager.GoToState(this, "Disabled", true);
				else if (this.IsDroppedDown || this.IsPressed || this.IsMouseOver)
					this.EnsureDropDownState();
				else
					VisualStateManager.GoToState(this, "Normal", true);
			}	
		}

        /// <summary>
        /// The quick access versions of the menu tool follow the standard visual state rules
        /// </summary>
        protected virtual void EnsureDropDownState()
        {
            // Top-level tools show Pressed while open or pressed, and MouseOver when only hovered.
            // Submenu tools never show Pressed: they show MouseOver while hovered or open, and
            // Normal otherwise.
            if (false == this.IsSubmenuTool)
            {
                if (this.IsDroppedDown || this.IsPressed)
                    VisualStateManager.GoToState(this, "Pressed", true);
                else if (this.IsMouseOver)
                    VisualStateManager.GoToState(this, "MouseOver", true);
            }
            else
            {
                if (this.IsMouseOver || this.IsDroppedDown)
                    VisualStateManager.GoToState(this, "MouseOver", true);
                else
                    VisualStateManager.GoToState(this, "Normal", true);
            }
        }
        #endregion //EnsureVisualState

            #region OnApplyTemplate
        /// <summary>
		/// Called after the actual template has been applied to the instance of this object
		/// </summary>
		public override void OnApplyTemplate()
		{
			// Each template part is read again here. Handlers are removed from the previous
			// instance before its field is overwritten, so reapplying a template leaves no
			// duplicate subscriptions on elements this control still references.
			base.OnApplyTemplate();

			// First clear the children collection of the item panel before rehydration
			//
            if (null != this._itemsPanel)
                this._itemsPanel.Children.Clear();

			this._itemsPanel	= this.GetTemplateChild( "ItemsPanel" ) as Panel;

			if ( this._itemsPanel != null )
			{
				this.RehydrateItemsPanel();
			}

            if (null != this._elementOutofPopup)
                this._elementOutofPopup.MouseLeftButtonDown -= ElementOutofPopup_MouseLeftButtonDown;

			MenuToolBase menuTool = (MenuToolBase)this.Tool;

            // The control's IsEnabled starts from the tool's value. MenuTool_PropertyChanged keeps
            // the two in step afterwards.
            this.IsEnabled = menuTool.IsEnabled;

            if (null != this._galleryPreviewPanel)
                this._galleryPreviewPanel.Children.Clear();

			this._galleryPreviewPanel = this.GetTemplateChild("GalleryPreviewPanel") as GalleryWrapPanel;

            if (null != this._galleryPreviewPanel && null != this.Tool)
            {
                this.SetupGallery();
            }


            if (null != this._menuResizeHandle)
			{
				this._menuResizeHandle.MouseLeftButtonDown -= new MouseButtonEventHandler(MenuResizeHandle_MouseLeftButtonDown);

				this._menuResizeHandle.MouseLeftButtonUp -= new MouseButtonEventHandler(MenuResizeHandle_MouseLeftButtonUp);

				this._menuResizeHandle.MouseMove -= new MouseEventHandler(MenuResizeHandle_MouseMove);
			}
			this._menuResizeHandle = this.GetTemplateChild("ResizeHandle") as Grid;

			if (null != this._menuResizeHandle)
			{
				this._menuResizeHandle.MouseLeftButtonDown += new MouseButtonEventHandler(MenuResizeHandle_MouseLeftButtonDown);

				this._menuResizeHandle.MouseLeftButtonUp += new MouseButtonEventHandler(MenuResizeHandle_MouseLeftButtonUp);

				this._menuResizeHandle.MouseMove += new MouseEventHandler(MenuResizeHandle_MouseMove);
			}

            if (null != this._galleryPreviewScrollViewer)
				this._galleryPreviewScrollViewer.RemoveHandler(VerticalGalleryScrollViewer.MouseLeftButtonDownEvent, new MouseButtonEventHandler(GalleryPreviewScrollViewer_MouseLeftButtonDown));

			this._galleryPreviewScrollViewer = this.GetTemplateChild("GalleryPreviewScrollViewer") as VerticalGalleryScrollViewer;

			if (null != this._galleryPreviewScrollViewer)
			{
				this._galleryPreviewScrollViewer.RemoveHandler(VerticalGalleryScrollViewer.MouseLeftButtonDownEvent, new MouseButtonEventHandler(GalleryPreviewScrollViewer_MouseLeftButtonDown));

				// handledEventsToo is true, so the preview still reacts to clicks that its child
				// elements have already marked handled. The RemoveHandler call just before it
				// keeps the handler attached only once.
				this._galleryPreviewScrollViewer.AddHandler(VerticalGalleryScrollViewer.MouseLeftButtonDownEvent, new MouseButtonEventHandler(GalleryPreviewScrollViewer_MouseLeftButtonDown), true);
			}

			this._galleryPreviewContent = this.GetTemplateChild("GalleryPreviewContent") as Grid;

			this._popup = this.GetTemplateChild("Popup") as Popup;

            if (null != this._popupRootElement)
				this._popupRootElement.RemoveHandler(FrameworkElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Popup_MouseLeftButtonDown));

            if (null != this._elementOutofPopup)
                this._elementOutofPopup.MouseLeftButtonDown -= ElementOutofPopup_MouseLeftButtonDown;

            this._popupRootElement = this.GetTemplateChild("Items") as FrameworkElement;

			if (null != this._popupRootElement)
			{
				// SelectableTextBlock in ribbon causes mouse capture.
				this._popupRootElement.RemoveHandler(FrameworkElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Popup_MouseLeftButtonDown));
				this._popupRootElement.AddHandler(FrameworkElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Popup_MouseLeftButtonDown), true);

                // The popup's content is replaced by a canvas that holds the overlay first and the
                // popup root element second. The root element therefore renders above the overlay,
                // and clicks on the menu itself bubble to the canvas without reaching the overlay.
                // A Transparent brush, unlike no brush, makes the empty overlay respond to hit
                // testing.
                this._elementPopupRoot = new Canvas();
                this._elementOutofPopup = new Canvas();
                this._elementOutofPopup.Background = new SolidColorBrush(Colors.Transparent);
                this._elementOutofPopup.MouseLeftButtonDown += ElementOutofPopup_MouseLeftButtonDown;

                this._popup.Child = this._elementPopupRoot;
                this._elementPopupRoot.Children.Add(this._elementOutofPopup);
                this._elementPopupRoot.Children.Add(this._popupRootElement);
			}

            if (null != this._itemsScrollViewer)
                this._itemsScrollViewer.OwnerMenu = null;

			// Ownership of the items scroll viewer moves to the new template instance; the
			// previous viewer was released just above.
			this._itemsScrollViewer = this.GetTemplateChild("ItemsScrollViewer") as VerticalRibbonScrollViewer;

            if (null != this._itemsScrollViewer)
                this._itemsScrollViewer.OwnerMenu = this;

            // All template parts are in place now, so the visual state can be computed from the
            // real children and preview.
            this.EnsureVisualState();
		}
			#endregion //OnApplyTemplate	
            
        #endregion //Methods (Public)

		#region Overrides

			#region OnCreateAutomationPeer
		/// <summary>
		/// Creates an AutomationPeer to expose the control for UI automation.
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new MenuToolControlAutomationPeer(this);
		}
			#endregion //OnCreateAutomationPeer	
    
            #region OnRootVisualMouseLeftButtonDown

        /// <summary>
        /// Invoked when the parent ribbon receives a MouseLeftButtonDown event
        /// </summary>
        protected override void OnRootVisualMouseLeftButtonDown()
        {
            // A left click anywhere under the root closes this dropdown, unless the pointer is
            // over this tool.
            base.OnRootVisualMouseLeftButtonDown();

			// On quick access tools ensure that they get closed properly
			// 
			if (!this.IsMouseOver)
				this.IsDroppedDown = false;
        }
            #endregion //OnRootVisualMouseLeftButtonDown	
            
            #region OnToolMouseLeftButtonUp
        /// <summary>
		/// Invoked when the mouse is released while the pointer is over the tool control and this tool was pressed.
		/// </summary>
		protected override void OnToolMouseLeftButtonUp()
		{
            // The pressed logic is targeted for the quick toolbar which should 
            // not be the case for all menu tools.
            if (false == this.IsSubmenuTool)
            {
                // Only a top-level tool that was pressed, has children and shows no gallery
                // preview toggles here. A tool with a preview opens through its preview scroll
                // viewer's click instead.
                if (this.IsPressed 
                    && null != this._itemsPanel 
                    && this._itemsPanel.Children.Count > 0
					&& !this.IsDisplayingGalleryPreview
                    )
                {
                    this.IsDroppedDown = !this.IsDroppedDown;
                }

				// After the click, gallery item controls re-evaluate their states. That covers
				// those in the preview panel and, for grouped galleries, every control registered
				// for each group item, since one item can be backed by several controls.
				if ( this._galleryPreviewPanel != null )
				{
					foreach ( GalleryItemControl itemControl in this._galleryPreviewPanel.Children )
					{
						itemControl.EnsureVisualState();
					}
				}

                MenuToolBase menuTreeTool = this.Tool as MenuToolBase;

				if ( menuTreeTool != null
					&& menuTreeTool.GalleryTool != null)
				{
					if (null != menuTreeTool.GalleryTool.Groups && menuTreeTool.GalleryTool.Groups.Count > 0)
					{
						foreach (GalleryItemGroup group in menuTreeTool.GalleryTool.Groups)
						{
							foreach (GalleryItem item in group.GalleryItems)
							{
								foreach(GalleryItemControl itemControl in item.GalleryTool.ResolveGalleryItemControl(item))
									itemControl.EnsureVisualState();
							}
						}
					}
				    
				}
            }

			// Base handling runs last, for submenu and top-level tools alike.
			base.OnToolMouseLeftButtonUp();
		}
			#endregion //OnToolMouseLeftButtonUp

            #region CloseSubmenuOnClick
		/// <summary>
		/// Virtual property that can be overriden in a derived class that
		/// indicates whether the submenu should be closed when the sub menu is clicked.
		/// </summary>
		protected override bool CloseSubmenuOnClick
		{
			get
			{
                // A leaf tool, one with no child controls, closes the submenu when clicked. A tool
                // with children keeps it open so the user can move into them.
                return null == this._itemsPanel || this._itemsPanel.Children.Count == 0;
			}
		}
			#endregion //CloseSubmenuOnClick	
    
            #region OnMouseEnter

            /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.MouseEnter"></see> event occurs.
        /// </summary>
        /// <param name="e"><see cref="T:System.Windows.Input.MouseEventArgs"></see> that contains the event data.</param>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
			// Only top-level tools use the base hover handling. A child's hover and open state is
			// set by its owner's OwnerMenuChildToolMouseEnter event instead.
			if (null == this.OwnerMenu) 
			{
                base.OnMouseEnter(e);
			}
        }
            #endregion //OnMouseEnter	
            
            #region OnMouseLeave
            /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.MouseLeave"></see> event occurs.
        /// </summary>
        /// <param name="e"><see cref="T:System.Windows.Input.MouseEventArgs"></see> that contains the event data.</param>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            if (null == this.OwnerMenu)
                base.OnMouseLeave(e);
        }
            #endregion //OnMouseLeave	
    
            #region OwnerMenu

        internal override MenuToolControlBase OwnerMenu
        {
            get
            {
                return base.OwnerMenu;
            }
            // Subscribing to the new owner's OwnerMenuChildToolMouseEnter lets every child under
            // that owner hear which sibling the pointer entered. The subscription is made only
            // when the owner changes to a non-null menu.
            set
            {
                //	We need to close any other open sub menu when
                //	this mouse enters this menu
                //
                if (value != base.OwnerMenu && null != value)
                    value.OwnerMenuChildToolMouseEnter += new EventHandler<EventArgs>(MenuToolControlBase_OwnerMenuChildToolMouseEnter);

                base.OwnerMenu = value;
            }
        }

		#endregion //OwnerMenu

		#region OnToolPropertyChanged
		/// <summary>
		/// Invoked when a tool's properties have been set.
		/// </summary>
		/// <param name="propertyName">Name of the changed property</param>
		protected override void OnToolPropertyChanged(string propertyName)
		{
			base.OnToolPropertyChanged(propertyName);

			// A replaced Items list rebuilds the child controls. Changes to the items themselves
			// arrive through MenuItems_CollectionChanged instead.
			if (propertyName == "Items")
			{
				this.RehydrateItemsPanel();
			}
		}
			#endregion //OnToolPropertyChanged
    
			#region AdornedElement
        /// <summary>
        /// An adorn element for tip adornments
        /// </summary>
        protected override UIElement AdornedElement
        {
            get
            {
                if (this.IsDisplayingGalleryPreview)
                {
                    // While the preview is shown, adornments attach to the preview's dropdown
                    // button rather than to the whole tool.
                    return _galleryPreviewScrollViewer.DropDownButton;
                }
                else
                {
                    return base.AdornedElement;
                }
            }
        }
    
			#endregion //AdornedElement	

		#region KeyTips

			#region KeyTipLocation
		/// <summary>
		/// Gets the origin or postion of the key tip
		/// </summary>
		protected override Point KeyTipLocation
		{
			get
			{
				// The key tip is centred horizontally under the preview's dropdown button.
				// Example: a button at root (100, 40) sized 30x20, with a key tip 10 wide, gives X
				// = 100 + 15 - 5 = 110 and Y = 40 + 20 = 60.
				string keyTipValue = ((IKeyTipProvider)this).KeyTipValueResolved;

				if (this.IsDisplayingGalleryPreview)
				{
					GeneralTransform transform = this.AdornedElement.TransformToVisual(Application.Current.RootVisual);

					this._location = transform.Transform(new Point(0, 0));

					this._location.X += (this.AdornedElement.DesiredSize.Width / 2) - (this.Tool.Ribbon.KeyTipManager.GetKeyTipWidth(keyTipValue) / 2);

					this._location.Y += this.AdornedElement.DesiredSize.Height;

					return this._location;
				}
				else
				{
					return base.KeyTipLocation;
				}
			}
		}
			#endregion //KeyTipLocation	

			#region Activate

		/// <summary>
		/// Called when the control is about to be activated due to a keyboard event
		/// </summary>
		protected override bool Activate()
		{
			// Inside a collapsed group that is not dropped down, the group's key tip provider is
			// activated first, and this tool is activated again after the group's next layout
			// pass. In every other case the menu opens directly with the gallery dropdown forced.
			// The click is raised whenever the control is enabled, and the return value reports
			// whether the dropdown ended up open.
			this.Tool.Ribbon.ClearKeyInput();

			bool open = false;

			if (this.IsEnabled)
			{
				if (this.GroupControl != null)
				{
					if (this.GroupControl.IsCollapsed)
					{
						if (!this.GroupControl.IsDroppedDown)
						{
							this.Tool.Ribbon.KeyTipManager.ActivateKeyTipProvider(this.GroupControl);

							this.GroupControl.LayoutUpdated += new EventHandler(GroupControl_LayoutUpdated);
						}
						else
							open = true;
					}
					else
						open = true;
				}
				else
					open = true;

				if (open)
					this.OpenMenu(true);

				this.RaiseToolClick();
			}

			return this.IsDroppedDown;
		}

		private void GroupControl_LayoutUpdated(object sender, EventArgs e)
		{
			// The handler removes itself, so each Activate call leads to at most one follow-up
			// activation.
			this.GroupControl.LayoutUpdated -= new EventHandler(GroupControl_LayoutUpdated);

			this.Tool.Ribbon.KeyTipManager.ActivateKeyTipProvider(this);
		}
			#endregion //Activate	
    
			#region Deactivate
		/// <summary>
		/// Called when the control is about to be deactivated due to a keyboard event
		/// </summary>
		protected override bool Deactivate()
		{
			this.IsDroppedDown = false;

            // Returns true when the dropdown is closed after the request.
            return false == this.IsDroppedDown;
		}
			#endregion //Deactivate	

			#region GetKeyTipProviders

		/// <summary>
		/// Called when key tips are requested on the control.
		/// </summary>
		/// <returns>An array of IKeyTipProvider controls</returns>
		protected override IKeyTipProvider[] GetKeyTipProviders()
		{
			List<IKeyTipProvider> list = new List<IKeyTipProvider>();

			// A closed menu offers no key tips. An open one offers each child that is a provider,
			// plus the providers of any child that is itself a container, all flattened into one
			// array.
			if (!this.IsDroppedDown)
			{
				return list.ToArray();
			}

			foreach ( RibbonToolBaseControl toolControl in this.ItemsPanel.Children )
			{
				IKeyTipProvider keyTipProvider = toolControl as IKeyTipProvider;

				if ( keyTipProvider != null )
					list.Add(keyTipProvider);

				IKeyTipContainer menu = toolControl as IKeyTipContainer;

				if ( menu != null )
                    list.AddRange(menu.GetKeyTipProviders());
			}

			return list.ToArray();
		}
			#endregion //GetKeyTipProviders

			#region GetContainer
		/// <summary>
		/// Returns the IKeyTipContainer or null related to this keytip provider.
		/// </summary>
		/// <returns></returns>
		protected override IKeyTipContainer GetContainer()
		{
			return this;
		}
			#endregion //GetContainer	
    
		#endregion //KeyTips

			#region RaiseToolClick
        /// <summary>
        /// Raises a ToolClick event
        /// </summary>
        protected internal override void RaiseToolClick()
        {
            // Clicks are dropped without a ToolClick when the tool is not a MenuToolBase, is
            // disabled, or has no child controls.
            MenuToolBase menu = this.Tool as MenuToolBase;

            // can't click disabled or empty menus
            if (menu != null && 
				menu.IsEnabled && 
				this.ItemsPanel != null && 
				this.ItemsPanel.Children.Count > 0)
            {
                base.RaiseToolClick();
            }
        }
			#endregion //RaiseToolClick       

        #endregion // Overrides

        #region KeyTip stuff

			#region IsKeyTipEnabled
		/// <summary>
		/// Gets whether the control is enabled for displaying tips. 
		/// </summary>
		/// <example>
		/// <para class="body">
		/// A button tool control that has a command associated with it, might only display a tip when the command is enabled. 
		/// A control that has no sub controls, should only have this propoperty return false.
		/// </para>
		/// </example>
		protected override bool IsKeyTipEnabled
		{
			get
			{
                // A menu with no items never shows a key tip, whatever IsEnabled says.
                if (((MenuToolBase)this.Tool).Items.Count <= 0)
                    return false;

                return this.IsEnabled;
			}
		}
			#endregion //IsKeyTipEnabled	
    
		#endregion //KeyTip stuff

        #region OnToolChanged

        /// <summary>
        /// Called when the Tool property has changed.
        /// </summary>
        /// <param name="previousTool">The previous tool</param>
        protected override void OnToolChanged(RibbonToolBase previousTool)
        {
            // Handlers move from the previous tool to the new one, so only the current tool's
            // property and Items changes reach this control.
            MenuToolBase oldTool = previousTool as MenuToolBase;

            if (null != oldTool)
            {
                oldTool.PropertyChanged -= new PropertyChangedEventHandler(this.MenuTool_PropertyChanged);
                oldTool.Items.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.MenuItems_CollectionChanged);
            }
            
            MenuToolBase newTool = this.Tool as MenuToolBase;

            if (null != newTool)
            {
                newTool.PropertyChanged += new PropertyChangedEventHandler(this.MenuTool_PropertyChanged);
                newTool.Items.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.MenuItems_CollectionChanged);
            }
        }

        #endregion //OnToolChanged

		#region Event
		/// <summary>
		/// Raised by ToolControl_MouseEnter with the entered child as sender. Child menus subscribe
		/// to their owner's event through the OwnerMenu setter.
		/// </summary>
		internal event EventHandler<EventArgs>			OwnerMenuChildToolMouseEnter;

        /// <summary>
        /// Occurs when the tool is about to open its popup area.
        /// </summary>
        public event EventHandler<RibbonToolEventArgs> Opening;

        /// <summary>
        /// Raises the Opening event.
        /// </summary>
        protected virtual void OnOpening()
        {
            // Each On* method raises the control's event first and then forwards to the
            // MenuToolBase, so listeners on the tool see the same transition.
            if (null != this.Opening)
                this.Opening(this, new RibbonToolEventArgs() { Tool = this.Tool });

            MenuToolBase menuTool = this.Tool as MenuToolBase;

            if (null != menuTool)
                menuTool.OnOpening();
        }

        /// <summary>
        /// Occurs when the tool has opened its popup area.
        /// </summary>
        public event EventHandler<RibbonToolEventArgs> Opened;

        /// <summary>
        /// Raises the Opened event.
        /// </summary>
        protected virtual void OnOpened()
        {
            if (null != this.Opened)
                this.Opened(this, new RibbonToolEventArgs() { Tool = this.Tool });

            MenuToolBase menuTool = this.Tool as MenuToolBase;

            if (null != menuTool)
                menuTool.OnOpened();
        }

        /// <summary>
        /// Occurs when the tool is about to close its popup area.
        /// </summary>
        public event EventHandler<RibbonToolEventArgs> Closing;

        /// <summary>
        /// Raises the Closing event.
        /// </summary>
        protected virtual void OnClosing()
        {
            if (null != this.Closing)
                this.Closing(this, new RibbonToolEventArgs() { Tool = this.Tool });

            MenuToolBase menuTool = this.Tool as MenuToolBase;

            if (null != menuTool)
                menuTool.OnClosing();
        }

        /// <summary>
        /// Occurs when the tool has closed its popup area.
        /// </summary>
        public event EventHandler<RibbonToolEventArgs> Closed;

        /// <summary>
        /// Raises the Closed event.
        /// </summary>
        protected virtual void OnClosed()
        {
            if (null != this.Closed)
                this.Closed(this, new RibbonToolEventArgs() { Tool = this.Tool });

            MenuToolBase menuTool = this.Tool as MenuToolBase;

            if (null != menuTool)
                menuTool.OnClosed();
        }
        #endregion //Event

        #region Event handlers

        //	We need to close any other open sub menu when
        //	this mouse enters this menu
        //
        private void MenuToolControlBase_OwnerMenuChildToolMouseEnter(object sender, EventArgs e)
        {
            // The child the pointer entered opens and switches key tip modes back to Normal, and
            // every sibling closes. For example, moving from submenu A to submenu B raises the
            // event with B as sender, so B opens and A closes.
            if (sender == this)
			{
				this.IsMouseOver = true;

				this.IsDroppedDown = true;

				if (this.Tool.Ribbon.GetMode() == RibbonMode.KeyTipsActive || this.Tool.Ribbon.GetMode() == RibbonMode.KeyTipsPending)
					this.Tool.Ribbon.SetMode(RibbonMode.Normal);
			}
			else
			{
				this.IsMouseOver = false;

				this.IsDroppedDown = false;
			}
        }

		private void ToolControl_MouseEnter(object sender, MouseEventArgs e)
		{
			if ( this.OwnerMenuChildToolMouseEnter !=null )
				this.OwnerMenuChildToolMouseEnter(sender, EventArgs.Empty);
        } 

        #region MenuResizeHandle_MouseMove
		private void MenuResizeHandle_MouseMove(object sender, MouseEventArgs e)
		{
			if (this._isResizeHandleGrabbed)
			{
				double height;
				double width = 0;
				
                // Each dimension's new value is its starting size plus the pointer's movement
                // since the press, applied only when it exceeds the natural size. Example: natural
                // 200x300, press at (50, 50), move to (80, 40). Width 230 > 200 is applied; height
                // 290 < 300 is not.
                height = e.GetPosition(null).Y - this._mousePosition.Y + this._originalPopupRootElementSize.Height;
				
				width = e.GetPosition(null).X - this._mousePosition.X + this._originalPopupRootElementSize.Width;

				if (height > this._absoluteOriginalDropDownSize.Height)
				{
					this._itemsPanel.Height = height;
				}

				if (width > this._absoluteOriginalDropDownSize.Width)
				{
					this._itemsPanel.Width = width;
				}

				// Gallery controls in the panel are measured again against the dragged width, so
				// their columns reflow while the drag continues.
				if (width > 0)
				{
					foreach (UIElement element in this._itemsPanel.Children)
					{
						GalleryToolControl galleryControl = element as GalleryToolControl;

						if (galleryControl != null)
						{
							galleryControl.InvalidateMeasure();

							galleryControl.GalleryToolPanel.Measure(new Size(width, double.PositiveInfinity));
						}
					}
				}
			}
		}
			#endregion //MenuResizeHandle_MouseMove
    
            #region MenuResizeHandle_MouseLeftButtonUp
        private void MenuResizeHandle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Releases the capture taken on the press, so other elements receive mouse input
			// again.
			this._menuResizeHandle.ReleaseMouseCapture();

			this._isResizeHandleGrabbed = false;
		}
			#endregion //MenuResizeHandle_MouseLeftButtonUp	

            #region MenuResizeHandle_MouseLeftButtonDown
		private void MenuResizeHandle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Capturing the mouse keeps MouseMove arriving while the pointer leaves the small
			// handle during a drag.
			this._menuResizeHandle.CaptureMouse();

			this._mousePosition = e.GetPosition(null);

			// Width comes from the popup root and height from the items panel, matching how the
			// natural size is recorded.
			this._originalPopupRootElementSize = new Size(this._popupRootElement.ActualWidth, this._itemsPanel.ActualHeight);

			this._isResizeHandleGrabbed = true;
		}
			#endregion //MenuResizeHandle_MouseLeftButtonDown	
    
            #region GalleryTool_PropertyChanged
		private void GalleryTool_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			GalleryTool galleryTool = sender as GalleryTool;

			if ( galleryTool != null )
			{
				switch (e.PropertyName)
				{
					// The gallery's preview column limits are copied onto the preview panel, and
					// the panel's measure is invalidated so the new limits take effect.
					case "MaxPreviewColumns":
						this._galleryPreviewPanel.InvalidateMeasure();
						this._galleryPreviewPanel.SetValue(GalleryWrapPanel.MaxColumnsProperty, galleryTool.MaxPreviewColumns);
						break;
					case "MinPreviewColumns":
						this._galleryPreviewPanel.SetValue(GalleryWrapPanel.MinColumnsProperty, galleryTool.MinPreviewColumns);
						this._galleryPreviewPanel.InvalidateMeasure();
						break;
				}
			}
		}
			#endregion //GalleryTool_PropertyChanged	
    
            #region GalleryPreviewScrollViewer_MouseLeftButtonDown

		private void GalleryPreviewScrollViewer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
            // forceIt is false, so a preview click opens the dropdown only under
            // OpenGalleryDropDown's other conditions.
            this.OpenGalleryDropDown(false);
		}
			#endregion GalleryPreviewScrollViewer_MouseLeftButtonDown

			#region Popup_MouseLeftButtonDown
		private void Popup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
            // A click inside the popup hides key tips that are currently shown.
            if (this.Tool.Ribbon.GetMode() == RibbonMode.KeyTipsActive)
                this.Tool.Ribbon.KeyTipManager.HideKeyTips();
		}
			#endregion //Popup_MouseLeftButtonDown	
    
            #region MenuItems_CollectionChanged
		private void MenuItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// A change to the menu's items discards the recorded natural size, then SetupGallery
			// runs again.
			this.ResetMenuSize();
			this.SetupGallery();
		}
			#endregion //MenuItems_CollectionChanged	
    
            #region Groups_CollectionChanged
		private void Groups_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			MenuToolBase menuTool = this.Tool as MenuToolBase;

            // A Reset carries no old items, so the controls for every item of every group in the
            // last snapshot are removed. After either branch the snapshot is rebuilt from the
            // gallery's current groups.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                foreach (GalleryItemGroup group in this._backupGroups)
                {
                    foreach (GalleryItem item in group.GalleryItems)
                    {
                        foreach (GalleryItemControl galleryControl in item.GalleryTool.ResolveGalleryItemControl(item))
						    this._galleryPreviewPanel.Children.Remove(galleryControl);
                    }
                }
            }
            else
            {
                // Handle OldItems as well
                if (null != e.NewItems)
                {
                    foreach (GalleryItemGroup group in e.NewItems)
                    {
                        foreach (GalleryItem item in group.GalleryItems)
                        {
							// New groups get controls configured the same way SetupGallery
							// configures them, registered with the gallery and appended to the
							// preview panel.
							item.GalleryTool = menuTool.GalleryTool;
                            GalleryItemControl toolControl = item.GetGalleryItemControl();
                            toolControl.GalleryTool = menuTool.GalleryTool;

                            toolControl.Location = ToolLocation.RibbonGroup;
                            toolControl.OwnerMenu = this;

                            item.GalleryTool.RegisterGalleryItemControl(item, toolControl);

                            this._galleryPreviewPanel.Children.Add(toolControl);
                        }
                    }
                }

                if (null != e.OldItems)
                {
                    foreach (GalleryItemGroup group in e.OldItems)
                    {
                        foreach (GalleryItem item in group.GalleryItems)
                        {
                            foreach (GalleryItemControl galleryControl in item.GalleryTool.ResolveGalleryItemControl(item))
                                this._galleryPreviewPanel.Children.Remove(galleryControl);
                        }
                    }
                }
            }

            this._backupGroups.Clear();

            foreach (GalleryItemGroup item in menuTool.GalleryTool.Groups)
            {
                this._backupGroups.Add(item);
            }
		}
			#endregion //Groups_CollectionChanged	
    
            #region GalleryItems_CollectionChanged
		private void GalleryItems_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			MenuToolBase menuTool = this.Tool as MenuToolBase;

            // As with groups, a Reset removes the controls of every item in the snapshot, because
            // the notification lists no old items.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                foreach (GalleryItem item in this._backupItems)
                {
					// Each item may be supported by several equivalent controls.
                    foreach (GalleryItemControl galleryControl in item.GalleryTool.ResolveGalleryItemControl(item))
                        this._galleryPreviewPanel.Children.Remove(galleryControl);
                }
            }
            else
            {
                if (null != e.NewItems)
                {
                    foreach (GalleryItem item in e.NewItems)
                    {
                        // Each new item gets a control configured as in SetupGallery, registered
                        // with the gallery and appended to the preview panel.
                        item.GalleryTool = menuTool.GalleryTool;
                        GalleryItemControl toolControl = item.GetGalleryItemControl();
                        toolControl.GalleryTool = menuTool.GalleryTool;

                        toolControl.Location = ToolLocation.RibbonGroup;
                        toolControl.OwnerMenu = this;

                        item.GalleryTool.RegisterGalleryItemControl(item, toolControl);

                        this._galleryPreviewPanel.Children.Add(toolControl);
                    }
                }

                if (null != e.OldItems)
                {
                    foreach (GalleryItem item in e.OldItems)
                    {
						// Each item may be supported by several equivalent controls.
                        foreach (GalleryItemControl galleryControl in item.GalleryTool.ResolveGalleryItemControl(item))
                            this._galleryPreviewPanel.Children.Remove(galleryControl);
                    }
                }
            }

            // The snapshot is rebuilt from the gallery's current items, and the size reset makes
            // the next open measure again.
            this._backupItems.Clear();

            foreach (GalleryItem item in menuTool.GalleryTool.Items)
            {
                this._backupItems.Add(item);
            }

			this.ResetMenuSize();
		}
			#endregion //GalleryItems_CollectionChanged	
    
            #region MenuTool_PropertyChanged
		private void MenuTool_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Synchronize the IsEnabled property of the tool with the base IsEnabled of this control.
			switch (e.PropertyName)
			{
				case "IsEnabled":
					// IsEnabled is copied only when it differs, but the visual state is refreshed
					// after every property change of the tool.
					if (this.IsEnabled != ((MenuToolBase)sender).IsEnabled)
						this.IsEnabled = ((MenuToolBase)sender).IsEnabled;
					break;
			}

			this.EnsureVisualState();
		}
			#endregion //MenuTool_PropertyChanged	
    		
			#region Settings_PropertyChanged
		private void Settings_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// Any gallery settings change discards the recorded natural size, so the next open
			// measures again.
			ResetMenuSize();
		}
			#endregion //Settings_PropertyChanged	
    
            #region GalleryTool_ItemSelected
		private void GalleryTool_ItemSelected(object sender, GalleryToolEventArgs e)
		{
			// Only a visible preview scrolls; the preview control for the selected item is brought
			// into view.
			if (this.IsDisplayingGalleryPreview)
			{
                if (null != this._galleryPreviewPanel)
				{
					foreach (GalleryItemControl galleryControl in this._galleryPreviewPanel.Children)
                    {
                        GalleryItem galleryTool = galleryControl.GalleryItemControlOwner;
						
						if (galleryTool == e.Item)
						{
							this._galleryPreviewScrollViewer.ScrollGalleryItemIntoView(galleryControl, true);
						}
                    }
                }

			}
        }
			#endregion //GalleryTool_ItemSelected

            #region ElementOutofPopup_MouseLeftButtonDown
		private void ElementOutofPopup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A click on the transparent overlay, which means outside the menu, closes the
			// dropdown and hides any key tips.
			this.IsDroppedDown = false;

            if (null != this.Tool && null != this.Tool.Ribbon)
                this.Tool.Ribbon.KeyTipManager.HideKeyTips();
        }
			#endregion //ElementOutofPopup_MouseLeftButtonDown

            #region MenuToolControlBase_LayoutUpdated
        private void MenuToolControlBase_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires after every layout pass, so while the menu is open the overlay
            // follows changes in host size and popup position.
            if (this.IsDroppedDown && null != this._popup)
            {
                    this.InvalidateElementOutofPopup();
            }
        }
            #endregion //MenuToolControlBase_LayoutUpdated	
            
            #region MenuToolControlBase_SizeChanged
        private void MenuToolControlBase_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // After a size change, only the first selected item found in the preview is scrolled
            // into view.
            if (this.IsDisplayingGalleryPreview && null != this._galleryPreviewPanel)
            {
                foreach (GalleryItemControl galleryControl in this._galleryPreviewPanel.Children)
                {
                    GalleryItem galleryTool = galleryControl.GalleryItemControlOwner;

                    // Scroll the selected item into view
                    if (galleryTool.IsSelected)
                    {
                        this._galleryPreviewScrollViewer.ScrollGalleryItemIntoView(galleryControl, false);
                        break;
                    }
                }
            }
        }
            #endregion //MenuToolControlBase_SizeChanged	
    
            #region MenuToolControlBase_Loaded
        private void MenuToolControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			// Marks the control as in the tree, which enables overlay positioning.
			this._isLoaded = true;
		}
			#endregion //MenuToolControlBase_Loaded	
    
			#region MenuToolControlBase_Unloaded
		private void MenuToolControlBase_Unloaded(object sender, RoutedEventArgs e)
		{
			// Once unloaded, InvalidateElementOutofPopup stops touching the overlay.
			this._isLoaded = false;
		} 
			#endregion //MenuToolControlBase_Unloaded	
    
        #endregion //Event handlers
    }
}
