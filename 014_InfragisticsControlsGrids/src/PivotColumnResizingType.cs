namespace Infragistics.Controls.Grids
{
    #region Enums

    /// <summary>
    /// Represents column resizing type.
    /// </summary>
    public enum PivotColumnResizingType
    {
        /// <summary>
        /// Columns resizing is disabled.
        /// </summary>
        Disabled,

        /// <summary>
        /// The column is resized when user is releasing the mouse.
        /// </summary>
        Indicator,

        /// <summary>
        /// The column is resized immediately.
        /// </summary>
        Immediate
    }

    #endregion Enums
}
