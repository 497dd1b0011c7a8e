namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents the metadata of an OLAP data source.
    /// </summary>
    public interface ISchema
    {
        /// <summary>
        /// Gets the collection of cubes associated with this schema.
        /// </summary>
        OlapElementCollection<ICube> Cubes { get; }
    }
}
