namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents a dimension of a cube.
    /// </summary>
    public interface IDimension : IOlapElement
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the hierarchies.
        /// </summary>
        /// <value>The hierarchies.</value>
        OlapElementCollection<IHierarchy> Hierarchies { get; }
    }
}
