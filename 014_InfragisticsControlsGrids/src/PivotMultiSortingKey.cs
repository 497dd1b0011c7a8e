namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents pivot multi sorting keys.
    /// </summary>
    public enum PivotMultiSortingKey
    {
        /// <summary>
        /// Control key.
        /// </summary>
        Control,

        /// <summary>
        /// Shift key.
        /// </summary>
        Shift,
    }
}
