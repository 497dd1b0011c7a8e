using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Returned by the ExecuteCellSet and represents the results for the query result axes.
    /// </summary>
    public interface IResultAxis
    {
        /// <summary>
        /// Gets the tuples.
        /// </summary>
        /// <value>The tuples.</value>
        ReadOnlyCollection<ITuple> Tuples { get; }

        /// <summary>
        /// Returning an array lets callers change its elements.
        /// </summary>
        int[] MaxDepthAxis { get; }
    }
}
