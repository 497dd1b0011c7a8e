namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents pivot grid selection type.
    /// </summary>
    public enum PivotSelectionType
    {
        /// <summary>
        /// Disable selection.
        /// </summary>
        None,

        /// <summary>
        /// Single value or item is selected.
        /// </summary>
        Single,

        /// <summary>
        /// Multiple values or items are selected.
        /// </summary>
        Multiple,
    }
}
