namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents cell text alignment.
    /// </summary>
    public enum PivotCellAlignment
    {
        /// <summary>
        /// Top
        /// </summary>
        Top,

        /// <summary>
        /// Bottom
        /// </summary>
        Bottom,

        /// <summary>
        /// Not set
        /// </summary>
        NotSet,
    }
}
