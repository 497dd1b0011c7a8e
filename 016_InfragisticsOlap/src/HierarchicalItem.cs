/*
 * A tree node for data binding that holds a caption, an arbitrary data object, an item type and
 * child nodes; each setter raises a change notification only when the value really differs.
 */
using System.Collections.ObjectModel;

namespace Infragistics.Olap
{
    public class HierarchicalItem : ViewModelBase
    {
        #region variables

        private string _caption;
        private object _dataObject;
        private ObservableCollection<HierarchicalItem> _items = new ObservableCollection<HierarchicalItem>();

		private ItemTypes _itemType;

        #endregion

        public string Caption
        {
            get
            {
                return this._caption;
            }
            set
            {
                if (this._caption != value)
                {
                    this._caption = value;
                    this.OnPropertyChanged("Caption");
                }
            }
        }

        public object DataObject
        {
            get
            {
                return this._dataObject;
            }
            set
            {
                // Here != compares references, so assigning a second boxed 5 where a boxed 5 is
                // already stored still raises DataObject.
                if (this._dataObject != value)
                {
                    this._dataObject = value;
                    this.OnPropertyChanged("DataObject");
                }
            }
        }

        /// <summary>
        /// The child collection is created once and never replaced, so its own collection events
        /// report changes, not a property change.
        /// </summary>
        public ObservableCollection<HierarchicalItem> Items
        {
            get
            {
                return this._items;
            }
        }

        public ItemTypes ItemType
        {
            get
            {
                return _itemType;
            }
            set
            {
                if (this._itemType != value)
                {
                    this._itemType = value;
                    this.OnPropertyChanged("ItemType");
                }
            }
        }
    }
}
