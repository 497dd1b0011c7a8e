namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a drag select type.
    /// </summary>
    public enum PivotDragSelectType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Cell.
        /// </summary>
        Cell,

        /// <summary>
        /// Row.
        /// </summary>
        Row,

        /// <summary>
        /// Column.
        /// </summary>
        Column,
    }
}
