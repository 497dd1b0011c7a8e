using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using Infragistics.Controls.Menus.Primitives;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Base class for all menu tools.
	/// </summary>
	[ContentProperty("Items")]
	public abstract class MenuToolBase : RibbonTool
	{
		#region Member Variables

		/// <summary>
		/// The live list of child tools; every tool in it is registered with the Ribbon while this
		/// menu has one.
		/// </summary>
		private RibbonToolCollection _items;
		/// <summary>
		/// Copy of Items kept after every change, because a Reset notification carries no OldItems;
		/// it is the only record of which tools still need unregistering.
		/// </summary>
		private RibbonToolCollection _backupItems;
		private GalleryTool _galleryTool;

		#endregion // Member Variables

		#region Public Properties

		#region Items

		/// <summary>
		/// Gets the items which are contained in the submenu tool.
		/// </summary>
        [Category("Behavior")]
		public RibbonToolCollection Items
		{
			get 
			{ 
				if (_items == null)
				{
					// Both collections are created together and only on first access, so
					// _backupItems is non-null whenever _items is.
					_items = new RibbonToolCollection();
					_backupItems = new RibbonToolCollection();
					_items.CollectionChanged += new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
				}
				return _items; 
			}
		}

		/// <summary>
		/// Gets whether the submenu tool has children.
		/// </summary>
		public bool HasChildren
		{
			// Reading this creates the Items collections if they do not exist yet.
			get { return Items.Count > 0; }
		}

		#endregion // Items

        #region ApplicationSubmenuTitle

        /// <summary>
        /// Identifies the <see cref="ApplicationSubmenuTitle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ApplicationSubmenuTitleProperty = DependencyProperty.Register("ApplicationSubmenuTitle", typeof(string), typeof(MenuToolBase), new PropertyMetadata(new PropertyChangedCallback(ApplicationSubmenuTitleChanged)));

        /// <summary>
        /// Gets or sets the submenu title.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Use this property to specify the submenu title.")]
        public string ApplicationSubmenuTitle
        {
            get
            {
                return (string)this.GetValue(MenuToolBase.ApplicationSubmenuTitleProperty);
            }
            set
            {
                this.SetValue(MenuToolBase.ApplicationSubmenuTitleProperty, value);
            }
        }

        /// <summary>
        /// Intentionally empty; no change notification is raised for this property.
        /// </summary>
        private static void ApplicationSubmenuTitleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion // ApplicationSubmenuTitle
        #region ShouldDisplayGalleryPreview

        /// <summary>
        /// Identifies the <see cref="ShouldDisplayGalleryPreview"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShouldDisplayGalleryPreviewProperty = DependencyProperty.Register("ShouldDisplayGalleryPreview", typeof(bool), typeof(MenuToolBase), new PropertyMetadata(new PropertyChangedCallback(ShouldDisplayGalleryPreviewChanged)));

        /// <summary>
        /// Gets or sets whether the selected gallery item should be added at the top of submenu. GalleryTool should be existed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Use this property to specify whether the selected gallery item should be added at the top of submenu. GalleryTool should be existed.")]
        public bool ShouldDisplayGalleryPreview
        {
            get
            {
                return (bool)this.GetValue(MenuToolBase.ShouldDisplayGalleryPreviewProperty);
            }
            set
            {
                this.SetValue(MenuToolBase.ShouldDisplayGalleryPreviewProperty, value);
            }
        }

        private static void ShouldDisplayGalleryPreviewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            MenuToolBase tool = (MenuToolBase)obj;
            tool.OnPropertyChanged("ShouldDisplayGalleryPreview");
        }
        #endregion // ShouldDisplayGalleryPreview

        #endregion // Public Properties

        #region Internal Methods

        /// <summary>
        /// Gets or sets GalleryTool which is contained in this submenu tool.        
        /// </summary>
        internal GalleryTool GalleryTool
        {
            get
            {
                // The result is cached. It is found again only after the setter resets it to null.
                if (_galleryTool == null)
                {
                    // we cannot use FindDescendents class because we need to support code model scenario
                    // finding gallery tool from code behind could cause exception.
                    foreach (RibbonToolBase tool in Items)
                    {
                        GalleryTool galleryTool = tool as GalleryTool;
                        if (galleryTool != null)
                        {
                            _galleryTool = galleryTool;
                        }
                    }
                }
                return _galleryTool;
            }
            set
            {
                // Setting null only clears the cache; the next get searches Items again.
                _galleryTool = value; // if value is null we don't need to do the search. because galleryTool will be found in the getter
            }
        }
        #endregion // Internal Methods

        #region Overridden Properties

        #region Ribbon

        /// <summary>
        /// Gets or sets the <see cref="XamRibbon"/> which the submenu tool belongs to.
        /// </summary>
        public override XamRibbon Ribbon
        {
            get
            {
                return base.Ribbon;
            }
            protected internal set
            {
                // Tools are unregistered from the old Ribbon before base.Ribbon changes, because
                // Ribbon still returns the old instance at that point. Otherwise they would stay
                // registered there.
                if (value != Ribbon)
                {
                    if (base.Ribbon != null)
                    {
                        foreach (RibbonToolBase tool in Items)
                        {
                            Ribbon.UnregisterTool(tool);
                        }
                        this._backupItems.Clear();
                    }

                    base.Ribbon = value;

                    if (value != null)
                    {
                        foreach (RibbonToolBase tool in Items)
                        {
                            // Register runs after base.Ribbon is assigned, so Ribbon here is the
                            // new instance, and _backupItems is rebuilt to match.
                            Ribbon.RegisterTool(tool);
                            this._backupItems.Add(tool);
                        }
                    }
                }
            }
        }

        #endregion // Ribbon

        #region MinimumSize


        /// <summary>
        /// Gets or sets how much space has to be provided by the Ribbon so tools can be completely displayed
        /// </summary>
        public override RibbonToolSizingMode MinimumSize
        {
            get
            {
                // A menu that shows a gallery preview is always sized large, whatever MinimumSize
                // was set to.
                if (GalleryTool != null && ShouldDisplayGalleryPreview)
                {
                    return RibbonToolSizingMode.ImageAndTextLarge;
                }
                return base.MinimumSize;
            }
            set
            {
                base.MinimumSize = value;
            }
        }
        #endregion // MinimumSize

        #region MaximumSize

        /// <summary>
        /// Gets or sets how much space to provide so tools can be completely displayed.
        /// </summary>
        public override RibbonToolSizingMode MaximumSize
        {
            get
            {
                // This mirrors MinimumSize, so a gallery preview pins both bounds to
                // ImageAndTextLarge.
                if (GalleryTool != null && ShouldDisplayGalleryPreview)
                {
                    return RibbonToolSizingMode.ImageAndTextLarge;
                }
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;
            }
        }
        #endregion // MaximumSize

        #endregion // Overridden Properties

        #region Overridden Methods

        #region OnToolRegistered

        /// <summary>
        /// Called when the tool is being registered.
        /// </summary>
        protected internal override void OnToolRegistered()
        {
            base.OnToolRegistered();

            // Ribbon is assumed non-null here, since registration only happens while the tool
            // belongs to a ribbon.
            foreach (RibbonToolBase tool in Items)
            {
                Ribbon.RegisterTool(tool);

                #region Throw exception if non-empty GalleryTool is added more than 1 when the gallery tool is contained in the submenu is added after the submenu is populated to the ribbon
                // Children are registered in order. Once a GalleryTool is cached, any other
                // GalleryTool among the children throws, so a menu may hold at most one gallery.
                if (tool is GalleryTool && this.GalleryTool != null && tool != this.GalleryTool)
                {
                    throw new Exception(SRRibbon.GetString("LE_GalleryToolAlreadyExistInMenu"));
                } 
                #endregion
            }
        }
        #endregion // OnToolRegistered

        #region OnToolUnregistered

        /// <summary>
        /// Called when the tool is being unregistered.
        /// </summary>
        protected internal override void OnToolUnregistered()
        {
            base.OnToolUnregistered();

            // Children are unregistered only while a Ribbon is still attached.
            if (Ribbon != null)
            {
                foreach (RibbonToolBase tool in Items)
                {
                    Ribbon.UnregisterTool(tool);

                    #region Clear GalleryTool if the unregister tool is gallery tool contained in the submenu.
                    // The cached gallery is cleared when it is unregistered, so MinimumSize and
                    // MaximumSize stop forcing the large size.
                    if (tool is GalleryTool && this.GalleryTool != null && tool == this.GalleryTool)
                    {
                        this.GalleryTool = null; // if the tool is GalleryTool we should reset the GalleryTool, so ShouldDisplayGalleryPreview can be false and the tall gallery item will not be useless at the top of submenu anymore
                    } 
                    #endregion
                }
            }
        }
        #endregion // OnToolUnregistered

        #endregion // Overridden Methods

        #region Events
        #region Opening

		/// <summary>
		/// Occurs when the submenu is opening.
		/// </summary>
        public event EventHandler<RibbonToolEventArgs> Opening;

		/// <summary>
		/// Raises the <see cref="Opening"/> event.
		/// </summary>
		protected internal virtual void OnOpening()
		{
			// Each raiser copies nothing before invoking, and builds new args with Tool set to
			// this menu.
			if (this.Opening != null)
				this.Opening(this, new RibbonToolEventArgs() { Tool = this });
		}

		#endregion // Opening

		#region Opened

		/// <summary>
		/// Occurs when the submenu opens.
		/// </summary>
        public event EventHandler<RibbonToolEventArgs> Opened;

        /// <summary>
        /// Raises the <see cref="Opened"/> event.
        /// </summary>
        protected internal virtual void OnOpened()
        {
            if (this.Opened != null)
                this.Opened(this, new RibbonToolEventArgs() { Tool = this });
        }

		#endregion // Opened

		#region Closing

        /// <summary>
		/// Occurs when the submenu is closing.
		/// </summary>
        public event EventHandler<RibbonToolEventArgs> Closing;

		/// <summary>
		/// Raises the <see cref="Closing"/> event.
		/// </summary>
		protected internal virtual void OnClosing()
		{
			if (this.Closing != null)
				this.Closing(this, new RibbonToolEventArgs() { Tool = this });
		}

		#endregion // Closing

		#region Closed

		/// <summary>
		/// Occurs when the submenu closes.
		/// </summary>
        public event EventHandler<RibbonToolEventArgs> Closed;

		/// <summary>
		/// Raises the <see cref="Closed"/> event.
		/// </summary>
		protected internal virtual void OnClosed()
		{
			if (this.Closed != null)
				this.Closed(this, new RibbonToolEventArgs() { Tool = this });
		}

		#endregion // Closed
        #endregion // Events

        #region Event Handlers
        #region Items_CollectionChanged

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Registration is skipped while detached. _backupItems is still refreshed below, so a
            // later Ribbon assignment sees the current items.
            if (Ribbon != null)
            {
                #region Actoins
                switch (e.Action)
                {
                    #region NotifyCollectionChangedAction.Reset
                    // After Reset, Items is already empty and OldItems is null. The previous
                    // contents can only come from _backupItems, which must not be cleared before
                    // this point.
                    case NotifyCollectionChangedAction.Reset:
                        {
                            foreach (RibbonToolBase tool in _backupItems)
                            {
                                Ribbon.UnregisterTool(tool);
                            }
                        }
                        break; 
                    #endregion
                    // A Replace carries both NewItems and OldItems, so both lists are processed.
                    default:
                        {
                            if (e.NewItems != null)
                            {
                                foreach (RibbonToolBase tool in e.NewItems)
                                {
                                    Ribbon.RegisterTool(tool);
                                }
                            }
                            if (e.OldItems != null)
                            {
                                foreach (RibbonToolBase tool in e.OldItems)
                                {
                                    Ribbon.UnregisterTool(tool);
                                }
                            }
                        }
                        break;
                } 
                #endregion
            }

            // clear and copy the items to _backupItems
            _backupItems.Clear();
            foreach (RibbonToolBase tool in Items)
            {
                _backupItems.Add(tool);
            }

            // Raised on every change, including when no Ribbon is attached.
            OnPropertyChanged("Items");
        }
        #endregion // Items_CollectionChanged
        #endregion // Event Handlers
    }
}
