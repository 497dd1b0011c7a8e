/*
 * Groups the property metadata for one data row together with the data object the row came from.
 * The property array grows by exactly one on each add, so its length always equals PropertiesCount
 * and it has no unused slots.
 */
using System;

namespace Infragistics.Olap.FlatData
{
    public class DataRowMetadata
    {
        #region fields
        private DataPropertyMetadata[] _dataPropMetadata;
        #endregion //fields
        #region ctor
        public DataRowMetadata()
        {
            _dataPropMetadata = new DataPropertyMetadata[0];
        }

        public DataRowMetadata(DataPropertyMetadata propertyMetadata)
        {
            _dataPropMetadata = new DataPropertyMetadata[1];
            _dataPropMetadata[0] = propertyMetadata;
        }
        #endregion //ctor

        #region properties
        public DataPropertyMetadata[] DataProperties
        {
            get { return _dataPropMetadata; }
        }

        /// <summary>
        /// Can be set only from within this assembly.
        /// </summary>
        public object DataObject
        {
            get;
            internal set;
        }
        #endregion //properties

        #region methods
        public int PropertiesCount
        {
            get { return _dataPropMetadata.Length; }
        }

        /// <summary>
        /// Copies into a new array one longer on each call, so adding n properties copies O(n²)
        /// elements. An array obtained earlier from DataProperties does not see the new entry.
        /// </summary>
        public void AddPropertyMetadata(DataPropertyMetadata propertyMetadata)
        {
            int length = _dataPropMetadata.Length;
            DataPropertyMetadata[] newArray = new DataPropertyMetadata[length + 1];
            Array.Copy(_dataPropMetadata, 0, newArray, 0, length);
            _dataPropMetadata = newArray;
            _dataPropMetadata[length] = propertyMetadata;
        }
        #endregion //methods
    }
}
