namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a types of pivot.
    /// </summary>
    public enum PivotPartType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Columns.
        /// </summary>
        Columns,

        /// <summary>
        /// Rows.
        /// </summary>
        Rows,

        /// <summary>
        /// Filters.
        /// </summary>
        Filters,

        /// <summary>
        /// Measures.
        /// </summary>
        Measures,

        /// <summary>
        /// Deletes PivotPartType
        /// </summary>
        DeleteArea,
    }
}
