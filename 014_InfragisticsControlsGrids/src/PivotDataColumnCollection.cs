namespace Infragistics.Controls.Grids
{
    #region Using directives

    using System;
    using System.Windows;    
    using Infragistics.Collections;
    #endregion // Using directives

    /// <summary>
    /// A strongly-typed collection of <see cref="PivotDataColumn"/> objects.
    /// </summary>
    public class PivotDataColumnCollection : Infragistics.Collections.CollectionBase<PivotDataColumn>
    {
        #region Member Variables

        private readonly PivotGridLayout _owner;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Create new collection of type PivotDataColumnCollection
        /// </summary>
        /// <param name="owner">gridLayout object</param>
        public PivotDataColumnCollection(PivotGridLayout owner)
        {
            _owner = owner;
        }

        #endregion // Constructor

        #region Base class overrides

        #region GetItem
        /// <summary>
        /// Override the GetItemMethod
        /// </summary>
        /// <param name="index">the index of the requested element</param>
        /// <returns>The requested element</returns>
        protected override PivotDataColumn GetItem(int index)
        {
            // Columns are created lazily on first access and cached, so each index keeps the same
            // instance across reads.
            PivotDataColumn retVal = base.GetItem(index);

            if (retVal == null)
            {
                PivotDataColumn pivotColumn = new PivotDataColumn(this._owner);

                pivotColumn.Index = index;

                // Without a result the column is still created and cached, but its Tuple stays
                // null and its header text is empty.
                if (this._owner.Result != null)
                    pivotColumn.Tuple = this._owner.Result.ColumnAxis.Tuples[index];

                this.AddItemSilently(index, pivotColumn);
                return pivotColumn;
            }

            return retVal;
        } 
        #endregion // GetItem

        #region GetCount
        /// <summary>
        /// Returns the PivotResult ColumnAxis Tuples count.
        /// </summary>
        protected override int GetCount()
        {
            // The count follows the result's column-axis tuples rather than the stored items, and
            // is 0 when no result or column axis is present.
            if (this._owner.Result == null || this._owner.Result.ColumnAxis == null)
                return 0;

            return this._owner.Result.ColumnAxis.Tuples.Count;
        }
        #endregion // GetCount
        #endregion // Base class overrides
    }
}
