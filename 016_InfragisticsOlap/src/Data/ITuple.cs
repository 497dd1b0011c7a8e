namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents an ordered collection of one or more cell or cube context members.
    /// </summary>
    public interface ITuple
    {
        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <value>The members.</value>
        OlapElementCollection<IMember> Members { get; }

        /// <summary>
        /// Gets or sets a boolean value indicating whether this is a total tuple corresponding to total the row or column.
        /// </summary>
        bool IsTotal { get; set; }
    }
}
