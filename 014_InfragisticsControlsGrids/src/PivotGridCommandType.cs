namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a pivot grid command type.
    /// </summary>
    public enum PivotGridCommandType
    {
        /// <summary>
        /// Check for need in source changes (invoked when source is changed).
        /// </summary>
        NeedChangeSource,

        /// <summary>
        /// Multi dimensional (invoked when source is multi dimensional).
        /// </summary>
        MultiDimensional,

        /// <summary>
        /// Refreshing pivot source.
        /// </summary>
        RefreshGrid,

        /// <summary>
        /// Refreshing pivot source immediately.
        /// </summary>
        RefreshGridImmediately,

        /// <summary>
        /// Cubes loading.
        /// </summary>
        LoadCubes,

        /// <summary>
        /// Pivot grid.
        /// </summary>
        PivotGrid,

        /// <summary>
        /// Requesting members.
        /// </summary>
        RequestMembers,

        /// <summary>
        /// Remove columns.
        /// </summary>
        RemoveColumns,

        /// <summary>
        /// Remove rows.
        /// </summary>
        RemoveRows,

        /// <summary>
        /// Remove measures.
        /// </summary>
        RemoveMeasures,

        /// <summary>
        /// Pivot is changed.
        /// </summary>
        PivotChanged,

        /// <summary>
        /// Remove filter cell.
        /// </summary>
        RemoveFilterCell,

        /// <summary>
        /// Switch axis member.
        /// </summary>
        SwitchAxisMember,

        /// <summary>
        /// Sort axis member;
        /// </summary>
        SortAxisMember,

        /// <summary>
        /// Hide axis.
        /// </summary>
        HideAxis,
    }
}
