namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a direction of resizing.
    /// </summary>
    public enum ResizingDirection
    {
        /// <summary>
        /// Is given when <see cref="PivotGridUtilities.GetResizingDirection"/> is not able to determinate direction.
        /// </summary>
        None,

        /// <summary>
        /// Represents the top direction.
        /// </summary>
        Top,

        /// <summary>
        /// Represents the right direction.
        /// </summary>
        Right,

        /// <summary>
        /// Represents the bottom direction.
        /// </summary>
        Bottom,

        /// <summary>
        /// Represents the left direction.
        /// </summary>
        Left
    }
}
