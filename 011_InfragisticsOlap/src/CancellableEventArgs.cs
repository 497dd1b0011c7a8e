using System;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents information that could be used by the event fire code to check whether the action does not need to be executed.
    /// </summary>
    public class CancellableEventArgs : System.EventArgs
    {
        /// <summary>
        ///     Gets or sets whether the action should be cancelled.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
