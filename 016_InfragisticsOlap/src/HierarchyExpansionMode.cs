namespace Infragistics.Olap
{
    /// <summary>
    /// Defines how a hierarchy member is expanded.
    /// </summary>
    public enum HierarchyExpansionMode
    {
        /// <summary>
        /// A single-level expansion.
        /// </summary>
        SingleLevelOnly,

        /// <summary>
        /// The specified member expanded and all it's parents.
        /// </summary>
        DrillDown
    }
}
