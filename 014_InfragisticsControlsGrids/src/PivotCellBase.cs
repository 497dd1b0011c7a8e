namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a grid cell that belongs to a row and a column.
    /// </summary>
    public abstract class PivotCellBase : PivotGridCellBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the row this cell belongs to.
        /// </summary>
        public PivotRowBase Row
        {
            // Assigned from outside the cell. Nothing in this class keeps it in sync with Column.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column this cell belongs to.
        /// </summary>
        public PivotColumnBase Column
        {
            get;
            set;
        }

        #endregion // Properties
    }
}
