namespace Infragistics.Olap
{
    /// <summary>
    /// Specifies the direction in which items are sorted.
    /// </summary>
    public enum SortDirection
    {
        /// <summary>
        /// Ascending order within the hierarchy.
        /// </summary>
        Ascending,

        /// <summary>
        /// Descending order within the hierarchy.
        /// </summary>
        Descending,

        /// <summary>
        /// Ascending order that breaks the hierarchy.
        /// </summary>
        BASC,

        /// <summary>
        /// Descending order that breaks the hierarchy.
        /// </summary>
        BDESC,

        /// <summary>
        /// No sorting.
        /// </summary>
        None
    }
}
