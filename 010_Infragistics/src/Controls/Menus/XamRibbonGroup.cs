using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Infragistics.Controls.Menus.Primitives;
using Infragistics;

using Infragistics.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Automation;
using Infragistics.AutomationPeers;
using System.Windows.Automation.Peers;
using System.Windows.Markup;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Equivalent of a group in the Ribbon
	/// </summary>
	[ContentProperty("Tools")]
	public class XamRibbonGroup : DependencyObjectNotifier, IProvideRibbonTools, INotifyPropertyChanged, IDisposable
	{
		#region Member Variables

		/// <summary>
		/// _tools and _backupTools are always created together in the Tools getter.
		/// </summary>
		private ObservableCollection<IRibbonGroupItem> _tools;
		private GroupVariantsCollection _variants;
		private XamRibbon _ribbon;

        /// <summary>
        /// Backing collection for the groups that is used to register/unregister tools.
        /// </summary>
        private ObservableCollection<IRibbonGroupItem> _backupTools;

		/// <summary>
		/// used to track the menu tools associated with each GroupControl
		/// </summary>
		private List<MenuToolControlBase> _registeredMenuTools;
		#endregion //Member Variables

		#region Dependency Properties

		#region Caption

		/// <summary>
		/// Identifies the <see cref="XamRibbonGroup.Caption"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption",
			typeof(string), typeof(XamRibbonGroup),
			new PropertyMetadata(null,
				new PropertyChangedCallback(CaptionChanged)));
		/// <summary>
		/// Returns or sets the value of the Caption
		/// </summary>
		public string Caption
		{
			get
			{
				return (string)this.GetValue(XamRibbonGroup.CaptionProperty);
			}
			set
			{
				this.SetValue(XamRibbonGroup.CaptionProperty, value);
			}
		}

		private static void CaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			
		}
		#endregion //Caption
		
		#region SmallImage
		/// <summary>
		/// Identifies the <see cref="XamRibbonGroup.SmallImage"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SmallImageProperty = DependencyProperty.Register(
			 "SmallImage",
			 typeof(Uri),
			 typeof(XamRibbonGroup),
			new PropertyMetadata(new PropertyChangedCallback(SmallImageChanged))
		);

		/// <summary>
		/// Gets/sets the small image path to display in the <see cref="XamRibbonGroup"/>
		/// </summary>
		public Uri SmallImage
		{
			get
			{
				return (Uri)this.GetValue(SmallImageProperty);
			}
			set
			{
				this.SetValue(SmallImageProperty, value);
			}
		}

		private static void SmallImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbonGroup group = (XamRibbonGroup)obj;
			group.OnPropertyChanged("SmallImage");
		}
		#endregion //SmallImage

		#region LargeImage

		/// <summary>
		/// Identifies the <see cref="XamRibbonGroup.LargeImage"/> dependency property
		/// </summary>
		public static readonly DependencyProperty LargeImageProperty = DependencyProperty.Register(
			 "LargeImage",
			 typeof(Uri),
			 typeof(XamRibbonGroup),
			new PropertyMetadata(new PropertyChangedCallback(LargeImageChanged))
		);

		/// <summary>
		/// Gets/sets the large image path to display in the <see cref="XamRibbonGroup"/>
		/// </summary>
		public Uri LargeImage
		{
			get
			{
				return (Uri)this.GetValue(LargeImageProperty);
			}
			set
			{
				this.SetValue(LargeImageProperty, value);
			}
		}

		private static void LargeImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbonGroup group = (XamRibbonGroup)obj;
			group.OnPropertyChanged("LargeImage");
		}
		#endregion //LargeImage

		#region DialogButton
		/// <summary>
		/// Identifies the <see cref="XamRibbonGroup.DialogButton"/> dependency property
		/// </summary>
		public static readonly DependencyProperty DialogButtonProperty = DependencyProperty.Register(
			 "DialogButton",
			 typeof(ButtonTool),
			 typeof(XamRibbonGroup),
			new PropertyMetadata(new PropertyChangedCallback(DialogButtonChanged))
		);

		/// <summary>
		/// Gets/sets the button tool used as the dialog launcher of the group.
		/// </summary>
		/// <seealso cref="DialogButtonProperty"/>
		public ButtonTool DialogButton
		{
			get
			{
				return (ButtonTool)this.GetValue(DialogButtonProperty);
			}
			set
			{
				this.SetValue(DialogButtonProperty, value);
			}
		}

		private static void DialogButtonChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbonGroup group = (XamRibbonGroup)obj;
			group.OnPropertyChanged("DialogButton");
		}
		#endregion //DialogButton

		#region Variants
		/// <summary>
		/// Gets a <see cref="GroupVariantsCollection"/> containing <see cref="GroupVariant"/> objects to use for this <see cref="XamRibbonGroup"/>
		/// </summary>
		public GroupVariantsCollection Variants
		{
			get
			{
				// Created empty on first read. The default shrink steps come from
				// CreateDefaultVariants, not from this collection.
				if (_variants == null)
				{
					_variants = new GroupVariantsCollection();
				}

				return _variants;
			}
		}
		#endregion //Variants

		#region Ribbon
		/// <summary>
		/// Returns or sets the <see cref="XamRibbon"/>
		/// </summary>
		public XamRibbon Ribbon
		{
			get
			{
				return _ribbon;
			}
			protected internal set
			{
				// Tools are unregistered from the old ribbon before the field changes and
				// registered with the new one after. A null on either side skips that half.
				// Reading Tools here creates the collection if needed.
				if (_ribbon != value)
				{
					if (_ribbon != null)
						XamRibbon.UnregisterTools(this.Tools, _ribbon, this);
					_ribbon = value;
					if (_ribbon != null)
						XamRibbon.RegisterTools(this.Tools, _ribbon, this);
				}
			}
		}
		#endregion //Ribbon
    
		#region Id
		/// <summary>
		/// Identifies the <see cref="XamRibbonGroup.Id"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IdProperty = DependencyProperty.Register(
			 "Id",
			 typeof(string),
			 typeof(XamRibbonGroup),
			new PropertyMetadata(new PropertyChangedCallback(IdChanged))
		);

		/// <summary>
		/// Gets/sets the id for the container. The id will have availability to the parent ribbon, tab,groups and container.
		/// </summary>
		public string Id
		{
			get
			{
				return (string)this.GetValue(IdProperty);
			}
			set
			{
				this.SetValue(IdProperty, value);
			}
		}

		private static void IdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbonGroup group = (XamRibbonGroup)obj;

			group.OnPropertyChanged("Id");
		}
		#endregion //Id

		#region KeyTip
		/// <summary>
		/// Identifies the <see cref="XamRibbonGroup.KeyTip"/> dependency property
		/// </summary>
		public static readonly DependencyProperty KeyTipProperty = DependencyProperty.Register(
			 "KeyTip",
			 typeof(string),
			 typeof(XamRibbonGroup),
			new PropertyMetadata(new PropertyChangedCallback(KeyTipChanged))
		);

		/// <summary>
		/// Gets/sets the value of the keytip
		/// </summary>
		public string KeyTip
		{
			get
			{
				return (string)this.GetValue(KeyTipProperty);
			}
			set
			{
				this.SetValue(KeyTipProperty, value);
			}
		}

		private static void KeyTipChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{

		}
		#endregion //KeyTip

		#region Style
		/// <summary>
		/// Identifies the <see cref="XamRibbonGroup.Style"/> dependency property
		/// </summary>
		public static readonly DependencyProperty StyleProperty = DependencyProperty.Register(
			 "Style",
			 typeof(Style),
			 typeof(XamRibbonGroup),
			new PropertyMetadata(new PropertyChangedCallback(StyleChanged))
		);

		/// <summary>
		/// Gets/sets the style applied to the group control created for this group.
		/// </summary>
		/// <seealso cref="StyleProperty"/>
		public Style Style
		{
			get
			{
				return (Style)this.GetValue(StyleProperty);
			}
			set
			{
				this.SetValue(StyleProperty, value);
			}
		}

		private static void StyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamRibbonGroup group = (XamRibbonGroup)obj;
			group.OnPropertyChanged("Style");
		}
		#endregion //Style
		#endregion // Dependency Properties

		#region Properties

		#region Public properties

		#region Tools

		/// <summary>
		/// Returns the collection of tools in the group
		/// </summary>
		public ObservableCollection<IRibbonGroupItem> Tools
		{
			get
			{
				if (this._tools == null)
				{
					this._tools = new ObservableCollection<IRibbonGroupItem>();
                    this._backupTools = new ObservableCollection<IRibbonGroupItem>();
					this._tools.CollectionChanged += new NotifyCollectionChangedEventHandler(Tools_CollectionChanged);
				}
				return this._tools;
			}
		}
		#endregion //Tools

		#endregion Public properties

		#region Internal Properties
		/// <summary>
		/// A list of <see cref="MenuToolControlBase"/> associated with the GroupControl instances being supplied for this <see cref="XamRibbonGroup"/>.
		/// </summary>
		/// <seealso cref="RegisterMenu"/>
		internal List<MenuToolControlBase> RegisteredMenuTools
		{
			// Created on first read. Entries are added only through RegisterMenu.
			get
			{
				if (_registeredMenuTools == null)
					_registeredMenuTools = new List<MenuToolControlBase>();

				return _registeredMenuTools;
			}
		}
		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Internal

		/// <summary>
		/// Builds a fresh collection on each call, so callers never share instances. Every step has
		/// priority 0, so the steps differ only by their position. In order, they increase wrap
		/// rows, reduce then hide gallery previews, reduce large then normal tools, and finally
		/// collapse the group.
		/// </summary>
		internal static GroupVariantsCollection CreateDefaultVariants()
		{
			GroupVariantsCollection defaultVariants = new GroupVariantsCollection
			{
				new GroupVariant() 
				{ 
					Priority = 0, 
					ResizeAction = GroupVariantResizeAction.IncreaseHorizontalWrapRowCount
				},
				new GroupVariant() 
				{ 
					Priority = 0, 
					ResizeAction = GroupVariantResizeAction.ReduceGalleryPreviewItems
				},
				new GroupVariant() 
				{ 
					Priority = 0, 
					ResizeAction = GroupVariantResizeAction.HideGalleryPreview
				},
				new GroupVariant() 
				{
					Priority = 0, 
					ResizeAction = GroupVariantResizeAction.ReduceImageAndTextLargeTools
				},
				new GroupVariant() 
				{ 
					Priority = 0, 
					ResizeAction = GroupVariantResizeAction.ReduceImageAndTextNormalTools
				},
				new GroupVariant() 
				{ 
					Priority = 0, 
					ResizeAction = GroupVariantResizeAction.CollapseRibbonGroup
				}
			};

			return defaultVariants;
		}

		internal RibbonGroupControl CreateGroupControl()
		{
			// Group is set before the style. The style is only assigned when it differs, so a null
			// Style on both sides leaves the control untouched.
			RibbonGroupControl group = new RibbonGroupControl { Group = this };
			if (group.Style != this.Style)
				group.Style = this.Style;

			return group;
		}

		/// <summary>
		/// Registers a <see cref="MenuToolControlBase"/> that is in our <see cref="Tools"/> collection
		/// with a <see cref="RibbonGroupControl"/> associated with it.
		/// </summary>
		/// <param name="menu"></param>
		internal void RegisterMenu(MenuToolControlBase menu)
		{
			// Null menus and duplicates are ignored, so each menu is listed at most once.
			if (menu != null && this.RegisteredMenuTools.Contains(menu) == false)
			{
				this.RegisteredMenuTools.Add(menu);
			}
		}
		#endregion //Internal

		#region Private
		private void Tools_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Without a ribbon nothing is registered, but the snapshot below is still refreshed.
			// This lets a later change unregister the right set.
			if (this.Ribbon != null)
			{
				// The snapshot still holds the tools from before this change, including any just
				// removed. This unregisters everything registered by the previous change.
				XamRibbon.UnregisterTools(this._backupTools, this.Ribbon, this);

				if (e.NewItems != null)
				{
					RibbonToolBase tool;
					foreach (IRibbonGroupItem item in e.NewItems)
					{
						if (item.ItemType == RibbonGroupItemType.Tool)
						{
							// Only RibbonToolBase items get their Group set and are registered.
							// Other Tool-type items are skipped here.
							tool = item as RibbonToolBase;

							if (tool != null)
							{
								tool.Group = this;
								// Register the tool
								this.Ribbon.RegisterTool(tool);
							}
						}

						if (item.ItemType == RibbonGroupItemType.Container)
						{
							// Containers are not tools themselves. Their nested tools are
							// registered instead.
							XamRibbon.RegisterTools(((IProvideRibbonTools)item).Tools, this.Ribbon, this);
						}
					}
				}

				if (e.OldItems != null)
				{
					foreach (IRibbonGroupItem item in e.OldItems)
					{
						if (item.ItemType == RibbonGroupItemType.Tool)
						{
							// A removed Tool-type item must be a RibbonToolBase, or this cast
							// throws.
							this.Ribbon.UnregisterTool((RibbonToolBase)item);
						}
						if (item.ItemType == RibbonGroupItemType.Container)
						{
							XamRibbon.UnregisterTools(((IProvideRibbonTools)item).Tools, this.Ribbon, this);
						}
					}
				}
			}

            // The snapshot is rebuilt from the current Tools after every change, so the next
            // change can unregister exactly this set.
            this._backupTools.Clear();

            foreach (var tool in this.Tools)
            {
                this._backupTools.Add(tool);
            }

            if (this.Ribbon != null)
            {
                // Registers every current tool. Tools that existed before this change are
                // therefore registered again after the unregister at the top.
                XamRibbon.RegisterTools(this._backupTools, this.Ribbon, this);
            }
		}
		#endregion //Private

		#endregion //Methods		
	
		#region IDisposable Members

		/// <summary>
		/// Disposes of the resources used by this object.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Only the variants are disposed, and only if Variants was ever read. Tools and
			// registered menus are left as they are.
			if (_variants != null)
			{
				_variants.Dispose();
			}
		}

		/// <summary>
		/// Disposes of the resources used by this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable Members
	}
}
