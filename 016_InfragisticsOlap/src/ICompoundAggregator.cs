using System.Collections.Generic;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an interface which is used to define a mediator for one or more aggregator objects.
    /// </summary>
    public interface ICompoundAggregator : IAggregator
    {
        /// <summary>
        /// Gets the parts of the compound aggregator .
        /// </summary>
        /// <value>The parts.</value>
        List<IAggregator> Parts { get; }

        /// <summary>
        /// Evaluates aggregation cache data and appends the result.
        /// </summary>
        /// <param name="totalsCache">The totals cache.</param>
        /// <param name="cellsCache">The cells cache.</param>
        IAggregationResult Evaluate(IList<IAggregationResult> totalsCache, IList<IAggregationResult> cellsCache);
    }
}
