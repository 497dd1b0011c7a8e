/*
 * Holds the row metadata of a table in an array that is sized by the constructor and tracks its
 * live count separately. Rows can be appended, inserted or removed by index. The column count is
 * taken from the first row.
 */
using System;

namespace Infragistics.Olap.FlatData
{
    public class DataTableMetadata
    {
        #region fields
        private DataRowMetadata[] _dataRowsMetadata;
        private int _size;
        #endregion //fields
        #region ctor
        public DataTableMetadata(int capacity)
        {
            _dataRowsMetadata = new DataRowMetadata[capacity];
        }
        #endregion //ctor
        #region properties
        /// <summary>
        /// Returns the backing array itself; entries at RowsCount and beyond are unused (null)
        /// until rows fill them.
        /// </summary>
        public DataRowMetadata[] DataRows
        {
            get
            {
                return _dataRowsMetadata;
            }
        }

        public int RowsCount
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// Reads the count from the first row only, so it matches the others only if every row has
        /// the same number of properties; gives 0 when there are no rows.
        /// </summary>
        public int ColumnsCount
        {
            get
            {
                return _size > 0 ? _dataRowsMetadata[0].PropertiesCount : 0;
            }
        }
        #endregion
        #region methods

        public void AddRowMetadata(DataRowMetadata rowMetadata)
        {
            if (_size == _dataRowsMetadata.Length)
                IncereaseCapacity();

            _dataRowsMetadata[_size++] = rowMetadata;
        }

        /// <summary>
        /// index must be between 0 and RowsCount; rows from index onward move one slot right, e.g.
        /// [A,B,C] with Insert(1, X) gives [A,X,B,C].
        /// </summary>
        public void Insert(int index, DataRowMetadata rowMetadata)
        {
            if (_size == _dataRowsMetadata.Length)
                IncereaseCapacity();

            Array.Copy(_dataRowsMetadata, index, _dataRowsMetadata, index + 1, _size - index);
            _dataRowsMetadata[index] = rowMetadata;
            _size++;
        }

        /// <summary>
        /// Shifts later rows left, then shrinks the array to exactly RowsCount, so after a removal
        /// the next add has to grow the array again.
        /// </summary>
        public void RemoveAt(int index)
        {
            _size--;
            Array.Copy(_dataRowsMetadata, index + 1, _dataRowsMetadata, index, _size - index);
            Array.Resize(ref _dataRowsMetadata, _size);
        }

        /// <summary>
        /// Grows to exactly one slot more than RowsCount, copying all rows each time.
        /// </summary>
        private void IncereaseCapacity()
        {
            DataRowMetadata[] newArray = new DataRowMetadata[_size + 1]; //exact size
            Array.Copy(_dataRowsMetadata, 0, newArray, 0, _size);
            _dataRowsMetadata = newArray;
        }
        #endregion //methods
    }
}
