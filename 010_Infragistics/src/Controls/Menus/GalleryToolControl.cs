using System;
using Infragistics.Controls.Menus.Primitives;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Provides a ToolControl implementation that contains a list of items from which the user can choose.
	/// </summary>
	public class GalleryToolControl : RibbonToolControl
	{
		#region Members

		/// <summary>
		/// CloseSubmenuOnClick reads both flags so the menu stays open while the scroll bar is in
		/// use.
		/// </summary>
		private Boolean _isMouseOverGalleryToolScrollBar;
		private Boolean _isMouseOverGallery;
		private GalleryWrapPanel _galleryToolPanel;
		private ScrollViewer _galleryToolScrollViewer;
		/// <summary>
		/// Snapshots of the tool's Items and Groups. They are refreshed after every collection
		/// change and used to find the controls to remove on Reset.
		/// </summary>
		private List<GalleryItem> _backupItems;
		private List<GalleryItemGroup> _backupGroups;
		#endregion // Members

		#region Properties

		/// <summary>
		/// Returns the ScrollViewer control inside the GalleryToolPanel.
		/// </summary>
		public ScrollViewer GalleryToolScrollViewer
		{
			get
			{
				return _galleryToolScrollViewer;
			}
		}

		/// <summary>
		/// Returns the GalleryToolControl's panel that contains GalleryItemControls.
		/// </summary>
		public GalleryWrapPanel GalleryToolPanel
		{
			get
			{
				return _galleryToolPanel;
			}
		}

		private GalleryItemSettings Settings
		{
			get
			{
				// Tool must be a GalleryTool; any other type throws on the cast.
				GalleryTool gtool = (GalleryTool)Tool;
				return gtool.Settings;
			}
			set
			{
				GalleryTool gtool = (GalleryTool)Tool;
				gtool.Settings = value;
			}
		}

		#endregion // Properties

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="GalleryToolControl"/>.
		/// </summary>
		public GalleryToolControl()
		{
			this.DefaultStyleKey = typeof(GalleryToolControl);
			this._backupItems = new List<GalleryItem>();
			this._backupGroups = new List<GalleryItemGroup>();
		}

		#endregion // Constructors

		#region Base Class Overrides

		#region Location

		/// <summary>
		/// Gets whether the <see cref="RibbonToolControl"/> is currently located on the Ribbon, in the menu, or in the application menu.		
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When a control is initially created, the location is DisplayMode.
		/// </p>
		/// <p class="note"><b>Note:</b> GalleryToolControl items can only live in the menu part of the control.</p>
		/// </remarks>
		public override ToolLocation Location
		{
			get
			{
				return base.Location;
			}
			internal set
			{			
				// Only the three menu locations are accepted. Any other value throws and leaves
				// Location unchanged.
				switch (value)
				{
					case ToolLocation.Menu:
					case ToolLocation.ApplicationMenu:
					case ToolLocation.ApplicationMenuSubmenu:
						base.Location = value;
						break;
					default:
						throw new ArgumentException(SRRibbon.GetString("LE_GalleryToolOutsideOfMenu")); // "Cannot set Location to anywhere other than the menu."
				}
			}
		}

        #endregion //Location

		#region CloseSubmenuOnClick

		/// <summary>
		/// Gets whether an open submenu should be closed when this <see cref="RibbonToolControl"/> receives a click.		
		/// </summary>
		protected override bool CloseSubmenuOnClick
		{
			get
			{
				// Only want to close the submenu when clicking on something other than 
				// the ScrollViewer.
				if (!_isMouseOverGallery && _isMouseOverGalleryToolScrollBar)
				{
					return false;
				}
				return true;
			}
		}

		#endregion // CloseSubmenuOnClick

		#region AutoGeneratePrefix

		/// <summary>
		/// Returns the prefix added the KeyTip value for the purpose of generating the full KeyTip.
		/// </summary>
		protected override string AutoGeneratePrefix
		{
			get
			{
				// No prefix is supplied, in line with CanAutoGenerateKeyTip returning false and
				// KeyTipValue being empty.
				return null;
			}
		}

		#endregion // AutoGeneratePrefix

		#region CanAutoGenerateKeyTip

		/// <summary>
		/// Gets whether the RibbonToolControl can automatically generate an appropriate KeyTip if it doesn't specify one.
		/// </summary>
		protected override bool CanAutoGenerateKeyTip
		{
			get
			{
				return false;
			}
		}

		#endregion // CanAutoGenerateKeyTip

		#region OnApplyTemplate

		/// <summary>
		/// Called when the System.Windows.Controls.Control.Template property changes
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_galleryToolPanel = GetTemplateChild("GalleryToolPanel") as GalleryWrapPanel;
			
			// Without the panel part, no items or groups are added and tool column changes are not
			// hooked.
			if (_galleryToolPanel != null)
			{	
				_galleryToolPanel.MouseLeftButtonUp += new MouseButtonEventHandler(GalleryToolPanel_MouseLeftButtonUp);
				_galleryToolPanel.MouseEnter += new MouseEventHandler(GalleryToolPanel_MouseEnter);
				_galleryToolPanel.MouseLeave += new MouseEventHandler(GalleryToolPanel_MouseLeave);
				
				// When a GalleryToolControl is first created, gets its Pref, max, min from the tool. 
				// Once it has been loaded into the GalleryToolDropDownButton, however, it gets
				// its Pref, max, min by adding to the panel when two buttons in different rows
				// are added to the GalleryToolDropDownButtons popup window.
				GalleryTool gallTool = (GalleryTool)Tool;
				// The preview row's measured column count wins once it is at least 1; 0 or null
				// falls back to the tool's PreferredDropDownColumns. With 4 columns measured, the
				// drop-down prefers 4 whatever the tool's own value is.
				int? prefColumns = 
					(OwnerMenu.GalleryPreviewWrapPanel.ColumnsAtLastMeasure >= 1) ?
					OwnerMenu.GalleryPreviewWrapPanel.ColumnsAtLastMeasure :
					gallTool.PreferredDropDownColumns;
				
				_galleryToolPanel.SetValue(GalleryWrapPanel.PreferredColumnsProperty, prefColumns);
				_galleryToolPanel.SetValue(GalleryWrapPanel.MaxColumnsProperty, gallTool.MaxDropDownColumns);
				_galleryToolPanel.SetValue(GalleryWrapPanel.MinColumnsProperty, gallTool.MinDropDownColumns);

				// Add Group Items to the GalleryToolPanel
				if (gallTool.Groups.Count > 0)
				{
					// When the tool has any groups, this pass adds only the groups and skips
					// Items. Each group is recorded for later Reset handling.
					foreach (GalleryItemGroup group in gallTool.Groups)
					{
						_backupGroups.Add(group);
						double galleryPreviewContentWidth = OwnerMenu.GalleryPreviewContent.DesiredSize.Width;

						group.GalleryToolControl = this;
						group.GalleryTool = (GalleryTool)this.Tool;
						GalleryItemGroupControl groupCtrl = group.ResolveToolControl();

						// Registering the control lets ResolveGalleryItemControl find it later,
						// when the group is removed.
						group.GalleryTool.RegisterGalleryItemGroupControl(group, groupCtrl);
						_galleryToolPanel.Children.Add(groupCtrl);
					}
				}
					// Add Items to the GalleryTooPanel
				else
				{
					foreach (GalleryItem item in gallTool.Items)
					{
						_backupItems.Add(item);
						item.GalleryTool = (GalleryTool)this.Tool;
						GalleryItemControl itemCtrl = item.GetGalleryItemControl();
						itemCtrl.Location = ToolLocation.Menu;
						itemCtrl.OwnerMenu = this.OwnerMenu;

						// Registering the control lets ResolveGalleryItemControl find it later,
						// when the item is removed.
						item.GalleryTool.RegisterGalleryItemControl(item, itemCtrl);
						_galleryToolPanel.Children.Add(itemCtrl);
						// Only flat items are hooked here; the handler refreshes the selection
						// visuals when IsSelected changes.
						item.PropertyChanged += new PropertyChangedEventHandler(GalleryItem_PropertyChanged);
					}
				}

				if (gallTool != null)
				{
					gallTool.PropertyChanged += new PropertyChangedEventHandler(GalleryTool_PropertyChanged);
				}
			}

			_galleryToolScrollViewer = GetTemplateChild("GalleryToolScrollViewer") as ScrollViewer;
			if (_galleryToolScrollViewer != null)
			{
				_galleryToolScrollViewer.MouseEnter += GalleryToolScrollViewer_MouseEnter;
				_galleryToolScrollViewer.MouseLeave += GalleryToolScrollViewer_MouseLeave;
			}

			// Hook GalleryTool's PropertyChanged event
			((GalleryTool)this.Tool).PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
			((GalleryTool)this.Tool).Items.CollectionChanged += new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
			((GalleryTool)this.Tool).Groups.CollectionChanged += new NotifyCollectionChangedEventHandler(Groups_CollectionChanged);
		}

		/// <summary>
		/// Keeps the panel's group controls in step with the tool's Groups collection, then resizes
		/// the menu.
		/// </summary>
		private void Groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			GalleryTool gtool = this.Tool as GalleryTool;
            // A Reset carries no OldItems, so the controls to remove are found through
            // _backupGroups, the snapshot taken before the collection was cleared.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
				foreach (GalleryItemGroup group in _backupGroups)
				{
					foreach (GalleryItemGroupControl ctrl in group.GalleryTool.ResolveGalleryItemControl(group))
					{
						_galleryToolPanel.Children.Remove(ctrl);
					}
				}				
            }
            else
            {
				// Add the new items
				if (e.NewItems != null)
				{
					foreach (GalleryItemGroup group in e.NewItems)
					{
						group.GalleryToolControl = this;
						group.GalleryTool = (GalleryTool)this.Tool;
						GalleryItemGroupControl ctrl = group.ResolveToolControl();
                        ctrl.GalleryItemGroup = group;
                        ctrl.GalleryToolControl = this;
                        ctrl.GalleryTool = (GalleryTool)this.Tool;
						group.GalleryTool.RegisterGalleryItemGroupControl(group, ctrl);
						_galleryToolPanel.Children.Add(ctrl);
					}
				}

				// Remove the old items
				if (e.OldItems != null)
				{
					foreach (GalleryItemGroup group in e.OldItems)
					{
						foreach (GalleryItemGroupControl ctrl in group.GalleryTool.ResolveGalleryItemControl(group))
						{
							_galleryToolPanel.Children.Remove(ctrl);
						}
					}
				}
            }
			// The snapshot is taken again after every action, so the next Reset removes exactly
			// the groups that are shown now.
			_backupGroups.Clear();
			foreach (GalleryItemGroup group in gtool.Groups)
			{
				_backupGroups.Add(group);
			}
			// The number of groups may have changed, so the menu is measured again.
			OwnerMenu.ResetMenuSize();
		}

		/// <summary>
		/// Activates the control.
		/// </summary>
		/// <returns></returns>
		protected override bool Activate()
		{
			return false;
		}

		/// <summary>
		/// Returns the KeyTip value - for the actual RibbonToolControl, not for the MenuControl
		/// </summary>
		protected override String KeyTipValue
		{
			get
			{
				return String.Empty;
			}
		}

		#endregion // OnApplyTemplate

		#endregion // Base Class Overrides

		#region Methods

		/// <summary>
		/// Keeps the panel's item controls in step with the tool's Items collection, then resizes
		/// the menu.
		/// </summary>
		private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
				// A Reset carries no OldItems, so the controls to remove are found through
				// _backupItems, the snapshot taken before the collection was cleared.
				foreach (GalleryItem item in _backupItems)
				{
					foreach (GalleryItemControl ctrl in item.GalleryTool.ResolveGalleryItemControl(item))
					{
						_galleryToolPanel.Children.Remove(ctrl);
					}
				}				
            }
            else
            {
				// Add the new items
				if (e.NewItems != null)
				{
					foreach (GalleryItem item in e.NewItems)
					{
						GalleryItemControl ctrl = item.GetGalleryItemControl();
						ctrl.Location = ToolLocation.Menu;
						ctrl.OwnerMenu = this.OwnerMenu;
						item.GalleryTool.RegisterGalleryItemControl(item, ctrl);
						_galleryToolPanel.Children.Add(ctrl);
						item.PropertyChanged += new PropertyChangedEventHandler(GalleryItem_PropertyChanged);
					}
				}

				// Remove the old items
				if (e.OldItems != null)
				{
					foreach (GalleryItem item in e.OldItems)
					{
                        // Removal is skipped when the lookup returns null for an item.
                        if (item.GalleryTool.ResolveGalleryItemControl(item) != null)
                        {
                            foreach (GalleryItemControl ctrl in item.GalleryTool.ResolveGalleryItemControl(item))
                            {
                                _galleryToolPanel.Children.Remove(ctrl);
                            }
                        }
					}
				}
            }
			// The snapshot is taken again after every action, so the next Reset removes exactly
			// the items that are shown now.
			_backupItems.Clear();
			foreach (GalleryItem item in ((GalleryTool)this.Tool).Items)
			{
				_backupItems.Add(item);
			}
			// The number of items may have changed, so the menu is measured again.
			OwnerMenu.ResetMenuSize();
		}

		/// <summary>
		/// Copies one changed display setting onto the tool's Settings. Senders that are not
		/// GalleryItemSettings, and property names not listed, are ignored.
		/// </summary>
		private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			GalleryItemSettings settings = sender as GalleryItemSettings;
			if (settings != null)
			{
				switch (e.PropertyName)
				{
					case "SelectionDisplayMode":
						this.Settings.SelectionDisplayMode = settings.SelectionDisplayMode;
						break;
					case "TextDisplayMode":
						this.Settings.TextDisplayMode = settings.TextDisplayMode;
						break;
					case "TextPlacement":
						this.Settings.TextPlacement = settings.TextPlacement;
						break;
					case "VerticalTextAlignment":
						this.Settings.VerticalTextAlignment = settings.VerticalTextAlignment;
						break;
					case "HorizontalTextAlignment":
						this.Settings.HorizontalTextAlignment = settings.HorizontalTextAlignment;
						break;
					case "GalleryItemStyle":
						this.Settings.GalleryItemStyle = settings.GalleryItemStyle;
						break;
				}
			}
		}

		/// <summary>
		/// Responds to GalleryItem's PropertyChanged event by forcing the ItemControls to update their visual state.
		/// 
		/// This is needed to update the IsSelected\Unselected Visual States.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void GalleryItem_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			GalleryItem galleryItem = sender as GalleryItem;
			if (galleryItem != null)
			{
				switch (e.PropertyName)
				{
					case "IsSelected":
						// Every item control in the preview panel and in this drop-down is
						// refreshed, not only the sender's, so each one shows its current selected
						// or unselected state.
						foreach (UIElement element in this.OwnerMenu.GalleryPreviewWrapPanel.Children)
						{
							GalleryItemControl itemCtrl = element as GalleryItemControl;
							if (itemCtrl != null)
							{
								itemCtrl.EnsureVisualState();
							}
						}
						foreach (UIElement element in this._galleryToolPanel.Children)
						{						
							GalleryItemControl itemCtrl = element as GalleryItemControl;
							if (itemCtrl != null)
							{
								itemCtrl.EnsureVisualState();
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Pushes column limits and height from the tool to the panel and to this control. Any
		/// property change, listed or not, re-measures the menu.
		/// </summary>
		private void GalleryTool_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			GalleryTool galleryTool = sender as GalleryTool;
			if (galleryTool != null)
			{
				switch (e.PropertyName)
				{
					case "MaxDropDownColumns":
						_galleryToolPanel.SetValue(GalleryWrapPanel.MaxColumnsProperty, galleryTool.MaxDropDownColumns);
						break;
					case "MinDropDownColumns":
						_galleryToolPanel.SetValue(GalleryWrapPanel.MinColumnsProperty, galleryTool.MinDropDownColumns);
						break;
					case "PreferredDropDownColumns":
						GalleryTool gTool = (GalleryTool)this.Tool;
						// This follows the same rule as when the template is applied: a measured
						// preview count of 1 or more takes priority over the tool's value.
						int? prefColumns = (OwnerMenu.GalleryPreviewWrapPanel.ColumnsAtLastMeasure >= 1 && OwnerMenu.GalleryPreviewWrapPanel.ColumnsAtLastMeasure != null) ?
											OwnerMenu.GalleryPreviewWrapPanel.ColumnsAtLastMeasure :
											gTool.PreferredDropDownColumns;
						_galleryToolPanel.SetValue(GalleryWrapPanel.PreferredColumnsProperty, prefColumns);
						break;
                    case "Height":
                        this.Height = galleryTool.Height;
                        break;
				}
				OwnerMenu.ResetMenuSize();
			}
		}

		private void GalleryToolPanel_MouseLeave(Object sender, MouseEventArgs e)
		{
			_isMouseOverGallery = false;
		}

		private void GalleryToolPanel_MouseEnter(Object sender, MouseEventArgs e)
		{
			_isMouseOverGallery = true;
		}

		private void GalleryToolScrollViewer_MouseLeave(Object sender, MouseEventArgs e)
		{
			_isMouseOverGalleryToolScrollBar = false;
		}

		private void GalleryToolScrollViewer_MouseEnter(Object sender, MouseEventArgs e)
		{
			_isMouseOverGalleryToolScrollBar = true;
		}

		/// <summary>
		/// A click may change the selection, so every control of every item, flat or inside a
		/// group, has its visual state refreshed. One item can resolve to more than one control.
		/// </summary>
		private void GalleryToolPanel_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
		{
			// Force reset of any gallery tools visualstates
			foreach(GalleryItem item in ((GalleryTool)this.Tool).Items)
			{
				foreach (GalleryItemControl ctrl in ((GalleryTool)this.Tool).ResolveGalleryItemControl(item))
				{
					ctrl.EnsureVisualState();
				}
			}
			foreach(GalleryItemGroup group in ((GalleryTool)this.Tool).Groups)
			{
				foreach(GalleryItem item in group.GalleryItems)
				{
					foreach (GalleryItemControl ctrl in ((GalleryTool)this.Tool).ResolveGalleryItemControl(item))
					{
						ctrl.EnsureVisualState();
					}
				}
			}
		}

		#endregion // Methods
	}
}
