using System.Collections.ObjectModel;
namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents a collection of query sets.
    /// </summary>
    public interface IQueryAxis
    {
        /// <summary>
        /// Gets the query sets.
        /// </summary>
        /// <value>The query sets.</value>
        ReadOnlyCollection<IQuerySet> Sets { get; }

        /// <summary>
        /// Gets the result tuples.
        /// </summary>
        /// <value>The tuples.</value>
        ReadOnlyCollection<ITuple> Tuples { get; }
    }
}
