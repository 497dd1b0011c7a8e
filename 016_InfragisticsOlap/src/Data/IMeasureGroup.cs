namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents a measure group of a cube.
    /// </summary>
    public interface IMeasureGroup : IOlapElement
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }
    }
}
