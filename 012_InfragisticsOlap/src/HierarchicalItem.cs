using System.Collections.ObjectModel;
namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an observable and hierarchical object for tree structure
    /// </summary>
    /// <remarks>
    /// The <see cref="HierarchicalItem"/> is used as bind source object for Tree UI element in order to represent
    /// the structure of <seealso cref="ICube"/> object. The hierarchy structure is as follow:
    /// ICube
    /// |__ MeasureGroup|Dimension
    ///    |__MeasureGroup|Dimension
    ///        |__MeasureGroup|Dimension
    ///            |__MeasureGroup|Dimension
    /// The structure above represent the maximum depth of the tree, the structure can have just one member for example, ICube.
    /// </remarks>
    public class HierarchicalItem : ViewModelBase
    {
        /// <summary>
        /// Created once and never replaced, so bindings to Items stay valid for the life of the
        /// item.
        /// </summary>
        private ObservableCollection<HierarchicalItem> _items = new ObservableCollection<HierarchicalItem>();
        private string _caption;
        private object _dataObject;
        private ItemTypes _itemType;
        /// <summary>
        /// Gets or sets the <see cref="Caption"/> of this instance.
        /// </summary>
		/// <value>The caption displayed in the UI.</value>
        public string Caption
        {
            get { return _caption; }
            set
            {
                // Setting the same value raises no notification.
                if (_caption != value)
                {
                    _caption = value;
                    OnPropertyChanged("Caption");
                }
            }
        }
        /// <summary>
        /// Gets or sets the object represented by this instance.
        /// </summary>
        /// <value>The object displayed in the UI.</value>
        /// <remarks>
        /// The type of the object will be one off : 
        /// <see cref="ICube"/>,<see cref="IDimension"/>,<see cref="IMeasureGroup"/>,<see cref="IMeasure"/>,<see cref="IAttribute"/>.
        /// </remarks>
        public object DataObject
        {
            get { return _dataObject; }
            set
            {
                // Compared by reference, so an equal but distinct object still counts as a change.
                if (_dataObject != value)
                {
                    _dataObject = value;
                    OnPropertyChanged("DataObject");
                }
            }
        }
        /// <summary>
        /// Gets the collection of <see cref="HierarchicalItem"/> objects.
        /// </summary>
        public ObservableCollection<HierarchicalItem> Items { get { return _items; } }
        /// <summary>
        /// Gets or sets the <see cref="ItemTypes"/> of this instance.
        /// </summary>
        public ItemTypes ItemType
        {
            get { return _itemType; }
            set
            {
                if (_itemType != value)
                {
                    _itemType = value;
                    OnPropertyChanged("ItemType");
                }
            }
        }
    }
}
