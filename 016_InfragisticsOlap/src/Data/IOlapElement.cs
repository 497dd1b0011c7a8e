namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Specifies the name of a member parent OLAP element.
    /// Parent may be a cube, a dimension, or a hierarchy.
    /// </summary>
    public interface IOlapElement
    {
        /// <summary>
        /// Gets the localizable name of the OLAP element.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the programmatic identifier of the OLAP element.
        /// </summary>
        string UniqueName { get; }

        /// <summary>
        /// Gets the localizable name of the OLAP element.
        /// </summary>
        string Caption { get; }
    }
}
