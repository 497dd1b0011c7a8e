namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a cell selection action.
    /// </summary>
    public enum PivotCellSelectionAction
    {
        /// <summary>
        /// Select row action.
        /// </summary>
        SelectRow,

        /// <summary>
        /// Select cell action.
        /// </summary>
        SelectCell,
    }
}
