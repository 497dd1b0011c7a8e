using System.Collections;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// A column of the grid: a data column (one tuple of the column axis) or a column of the row
    /// header area. Its width is the user's width once set, otherwise the widest content measured.
    /// </summary>
    public abstract class PivotColumnBase : DependencyObjectNotifier
    {
        private double _columnWidth;
        private double _maxColumnWidthFromDataCell;

        protected PivotColumnBase(PivotGridLayout gridLayout)
        {
            GridLayout = gridLayout;
        }

        public PivotGridLayout GridLayout { get; private set; }

        /// <summary>Gets or sets the width; setting it fixes the width against later measuring.</summary>
        public double ColumnWidth
        {
            get
            {
                return ColumnWidthInternal;
            }

            set
            {
                IsColumnWidthSetFrom = true;
                ColumnWidthInternal = value;
                GridLayout.Grid.InvalidateScrollPanel();
            }
        }

        public virtual bool IsResizable
        {
            get { return true; }
            set { }
        }

        /// <summary>Header columns of compact layout that only indent their children.</summary>
        public bool IsCompactLayoutTotal { get; internal set; }

        internal int Index { get; set; }

        /// <summary>Set once the width was given by the user (or by resizing); measuring leaves it alone.</summary>
        internal virtual bool IsColumnWidthSetFrom { get; set; }

        internal virtual double ColumnWidthInternal
        {
            get
            {
                return IsColumnWidthSetFrom ? _columnWidth : System.Math.Max(_columnWidth, _maxColumnWidthFromDataCell);
            }

            set
            {
                if (_columnWidth != value)
                {
                    _columnWidth = value;
                    OnPropertyChanged("ColumnWidth");
                }
            }
        }

        /// <summary>The widest data cell measured in this column.</summary>
        internal double MaxColumnWidthFromDataCell
        {
            get
            {
                return _maxColumnWidthFromDataCell;
            }

            set
            {
                if (_maxColumnWidthFromDataCell != value)
                {
                    _maxColumnWidthFromDataCell = value;
                    OnPropertyChanged("ColumnWidth");
                }
            }
        }
    }

    /// <summary>
    /// A read-only view of a collection of columns (data columns or row header columns).
    /// </summary>
    public class PivotColumnBaseCollection
    {
        private readonly Infragistics.ICollectionBase _actualCollection;

        public PivotColumnBaseCollection(Infragistics.ICollectionBase actualCollection)
        {
            _actualCollection = actualCollection;
        }

        public int Count
        {
            get { return _actualCollection.Count; }
        }

        public PivotColumnBase this[int index]
        {
            get { return _actualCollection[index] as PivotColumnBase; }
        }

        public int IndexOf(PivotColumnBase item)
        {
            return _actualCollection.IndexOf(item);
        }

        public IEnumerator GetEnumerator()
        {
            return _actualCollection.GetEnumerator();
        }
    }
}
