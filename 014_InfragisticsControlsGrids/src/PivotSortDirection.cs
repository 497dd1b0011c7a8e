namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents sorting direction type.
    /// </summary>
    public enum PivotSortDirection
    {
        /// <summary>
        /// No sorting direction.
        /// </summary>
        None,

        /// <summary>
        /// Sorting asscending.
        /// </summary>
        Ascending,

        /// <summary>
        /// Sorting descending.
        /// </summary>
        Descending
    }
}
