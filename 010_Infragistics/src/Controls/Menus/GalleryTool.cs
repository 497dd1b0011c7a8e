using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A gallery of <see cref="GalleryItem"/>s placed in a menu tool. The menu shows it as a
    /// preview in its ribbon group (when ShouldDisplayGalleryPreview is set) and in its drop-down,
    /// flat or in <see cref="GalleryItemGroup"/>s. Clicking an item selects it and raises
    /// <see cref="ItemSelected"/>.
    /// </summary>
    [ContentProperty("Items")]
    public class GalleryTool : RibbonTool
    {
        private readonly ObservableCollection<GalleryItem> _items = new ObservableCollection<GalleryItem>();
        private readonly ObservableCollection<GalleryItemGroup> _groups = new ObservableCollection<GalleryItemGroup>();
        private readonly Dictionary<GalleryItem, List<GalleryItemControl>> _itemControls = new Dictionary<GalleryItem, List<GalleryItemControl>>();
        private readonly Dictionary<GalleryItemGroup, List<GalleryItemGroupControl>> _groupControls = new Dictionary<GalleryItemGroup, List<GalleryItemGroupControl>>();
        private GalleryItemSettings _settings;
        private GalleryItem _selectedItem;

        /// <summary>
        /// Raised when an item becomes the selected item.
        /// </summary>
        public event EventHandler<GalleryToolEventArgs> ItemSelected;

        #region Properties

        /// <summary>
        /// The items shown when the gallery has no groups.
        /// </summary>
        public ObservableCollection<GalleryItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// The groups of items; when there are any, the drop-down shows them instead of Items.
        /// </summary>
        public ObservableCollection<GalleryItemGroup> Groups
        {
            get { return _groups; }
        }

        public GalleryItemSettings Settings
        {
            get
            {
                if (_settings == null)
                    _settings = new GalleryItemSettings();
                return _settings;
            }
            set
            {
                if (_settings != value)
                {
                    _settings = value;
                    this.OnPropertyChanged("Settings");
                }
            }
        }

        /// <summary>
        /// The selected item, or null.
        /// </summary>
        public GalleryItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value)
                    return;

                GalleryItem previous = _selectedItem;
                _selectedItem = value;

                if (previous != null)
                    previous.IsSelected = false;

                if (value != null)
                {
                    value.IsSelected = true;
                    if (this.ItemSelected != null)
                        this.ItemSelected(this, new GalleryToolEventArgs { Item = value });
                }

                this.OnPropertyChanged("SelectedItem");
            }
        }

        public static readonly DependencyProperty MinPreviewColumnsProperty = Register("MinPreviewColumns", typeof(int), 0);
        public static readonly DependencyProperty MaxPreviewColumnsProperty = Register("MaxPreviewColumns", typeof(int?), null);
        public static readonly DependencyProperty MinDropDownColumnsProperty = Register("MinDropDownColumns", typeof(int?), null);
        public static readonly DependencyProperty MaxDropDownColumnsProperty = Register("MaxDropDownColumns", typeof(int?), null);
        public static readonly DependencyProperty PreferredDropDownColumnsProperty = Register("PreferredDropDownColumns", typeof(int?), null);
        public static readonly DependencyProperty AllowResizeDropDownProperty = Register("AllowResizeDropDown", typeof(bool), true);
        public static readonly DependencyProperty HeightProperty = Register("Height", typeof(double), double.NaN);

        /// <summary>The fewest columns the preview in the ribbon group may shrink to (0 counts as 1).</summary>
        public int MinPreviewColumns
        {
            get { return (int)this.GetValue(MinPreviewColumnsProperty); }
            set { this.SetValue(MinPreviewColumnsProperty, value); }
        }

        public int? MaxPreviewColumns
        {
            get { return (int?)this.GetValue(MaxPreviewColumnsProperty); }
            set { this.SetValue(MaxPreviewColumnsProperty, value); }
        }

        public int? MinDropDownColumns
        {
            get { return (int?)this.GetValue(MinDropDownColumnsProperty); }
            set { this.SetValue(MinDropDownColumnsProperty, value); }
        }

        public int? MaxDropDownColumns
        {
            get { return (int?)this.GetValue(MaxDropDownColumnsProperty); }
            set { this.SetValue(MaxDropDownColumnsProperty, value); }
        }

        public int? PreferredDropDownColumns
        {
            get { return (int?)this.GetValue(PreferredDropDownColumnsProperty); }
            set { this.SetValue(PreferredDropDownColumnsProperty, value); }
        }

        /// <summary>Whether the drop-down shows a handle to resize it.</summary>
        public bool AllowResizeDropDown
        {
            get { return (bool)this.GetValue(AllowResizeDropDownProperty); }
            set { this.SetValue(AllowResizeDropDownProperty, value); }
        }

        /// <summary>The height of the gallery in the drop-down.</summary>
        public double Height
        {
            get { return (double)this.GetValue(HeightProperty); }
            set { this.SetValue(HeightProperty, value); }
        }

        #endregion //Properties

        #region Methods

        protected override RibbonToolBaseControl ResolveToolControl()
        {
            GalleryToolControl control = new GalleryToolControl();
            control.Tool = this;
            return control;
        }

        internal void RegisterGalleryItemControl(GalleryItem item, GalleryItemControl control)
        {
            List<GalleryItemControl> list;
            if (!_itemControls.TryGetValue(item, out list))
            {
                list = new List<GalleryItemControl>();
                _itemControls.Add(item, list);
            }
            if (!list.Contains(control))
                list.Add(control);
        }

        internal void RegisterGalleryItemGroupControl(GalleryItemGroup group, GalleryItemGroupControl control)
        {
            List<GalleryItemGroupControl> list;
            if (!_groupControls.TryGetValue(group, out list))
            {
                list = new List<GalleryItemGroupControl>();
                _groupControls.Add(group, list);
            }
            if (!list.Contains(control))
                list.Add(control);
        }

        /// <summary>
        /// Every control showing the item (a copy of the list, so callers may remove the controls).
        /// </summary>
        internal IEnumerable<GalleryItemControl> ResolveGalleryItemControl(GalleryItem item)
        {
            List<GalleryItemControl> list;
            return _itemControls.TryGetValue(item, out list) ? new List<GalleryItemControl>(list) : new List<GalleryItemControl>();
        }

        /// <summary>
        /// Every control showing the group.
        /// </summary>
        internal IEnumerable<GalleryItemGroupControl> ResolveGalleryItemControl(GalleryItemGroup group)
        {
            List<GalleryItemGroupControl> list;
            return _groupControls.TryGetValue(group, out list) ? new List<GalleryItemGroupControl>(list) : new List<GalleryItemGroupControl>();
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(GalleryTool),
                new PropertyMetadata(defaultValue, (obj, e) => ((GalleryTool)obj).OnPropertyChanged(name)));
        }

        #endregion //Methods
    }
}
