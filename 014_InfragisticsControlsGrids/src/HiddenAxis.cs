namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a hidden axis.
    /// </summary>
    public enum HiddenAxis
    {
        /// <summary>
        /// Points to undefined axis.
        /// </summary>
        None,

        /// <summary>
        /// Points to axis with clue to display.
        /// </summary>
        Clue,
    }
}
