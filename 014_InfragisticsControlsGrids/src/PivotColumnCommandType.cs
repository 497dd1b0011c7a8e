namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents command type for column.
    /// </summary>
    public enum PivotColumnCommandType
    {
        /// <summary>
        /// Sort ascending
        /// </summary>
        SortAscending,

        /// <summary>
        /// Sort toggle
        /// </summary>
        SortToggle,

        /// <summary>
        /// Sort descending
        /// </summary>
        SortDescending,

        /// <summary>
        /// Unsort
        /// </summary>
        Unsort,
    }
}
