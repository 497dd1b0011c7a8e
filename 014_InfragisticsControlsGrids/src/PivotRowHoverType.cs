namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a row hover effect. <seealso cref="PivotRowHeaderCell"/> <seealso cref="PivotValueCell"/>
    /// </summary>
    public enum PivotRowHoverType
    {
        /// <summary>
        /// Row has been hovered by cell.
        /// </summary>
        Cell,

        /// <summary>
        /// Row has been hovered by row.
        /// </summary>
        Row,

        /// <summary>
        /// No effect is.
        /// </summary>
        None,
    }
}
