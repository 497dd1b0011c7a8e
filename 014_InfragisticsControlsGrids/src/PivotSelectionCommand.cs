namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents command for selecting mode.
    /// </summary>
    public enum PivotSelectionCommand
    {
        /// <summary>
        /// Select mode
        /// </summary>
        Select
    }
}
