namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents an invoke action.
    /// </summary>
    public enum PivotInvokeAction
    {
        /// <summary>
        /// Keyboard.
        /// </summary>
        Keyboard,

        /// <summary>
        /// Mouse move.
        /// </summary>
        MouseMove,

        /// <summary>
        /// Click.
        /// </summary>
        Click,

        /// <summary>
        /// Code invoke.
        /// </summary>
        Code
    }
}
