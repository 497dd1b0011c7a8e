namespace Infragistics.Olap
{
    /// <summary>
    ///     Represents information that the event raiser can use to determine whether the action provided
    ///     by the event has been already done by the event listener.
    /// </summary>
    public class HandleableEventArgs : System.EventArgs
    {
        /// <summary>
        ///     Gets or sets whether the action provided by the event has been already done by the event listener.
        /// </summary>
        public bool Handled { get; set; }
    }
}
