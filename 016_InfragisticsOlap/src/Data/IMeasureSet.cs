namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents a set of measures.
    /// </summary>
    public interface IMeasureSet : IQuerySet
    {
        /// <summary>
        /// Gets the measures.
        /// </summary>
        /// <value>The measures.</value>
        OlapElementCollection<IMeasure> Measures { get; }
    }
}
