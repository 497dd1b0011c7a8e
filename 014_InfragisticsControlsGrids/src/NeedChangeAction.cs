namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a type of action with collection item.
    /// </summary>
    public enum NeedChangeAction
    {
        /// <summary>
        /// Adds the item.
        /// </summary>
        Add,

        /// <summary>
        /// Removes the item.
        /// </summary>
        Remove,

        /// <summary>
        /// Inserts the item.
        /// </summary>
        Insert,

        /// <summary>
        /// Swaps the item.
        /// </summary>
        Swap,
    }
}
