using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an interface which is used to define the behavior of aggregation operation on the provided data.
    /// </summary>
    public interface IAggregator
    {
        /// <summary>
        /// Determines the identity of element.
        /// </summary>
		/// <value>Gets the identity of aggregator.</value>
        string Identity { get; }

        /// <summary>
        /// Evaluates oldResult using an enumerable for its contents using a custom implementation of IAggregateable interface.
        /// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable.</param>
		/// <param name="items">The items.</param>
        IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items);

        /// <summary>
        /// Evaluates oldResult using a the value produced by the custom implementation of IAggregateable interface.
        /// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to be aggregated.</param>
        IAggregationResult Evaluate(IAggregationResult oldResult, object value);
    }

	/// <typeparam name="TResult">The type of the result for aggregation calculation.</typeparam>
	/// <typeparam name="TCache">The type of the cache for aggregation calculation.</typeparam>
	/// <typeparam name="TInput">The type of the input for aggregation calculation.</typeparam>
	public interface IAggregator<TResult, TCache, TInput> : IAggregator
	{
		/// <summary>
		/// Evaluates oldResult using an enumerable for its contents using a custom implementation of IAggregateable interface.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable.</param>
		/// <param name="items">The items.</param>
		IAggregationResult<TResult, TCache> Evaluate(IAggregationResult<TResult, TCache> oldResult, IAggregateable aggregateable, IEnumerable items);

		/// <summary>
		/// Evaluates oldResult using a the value produced by the custom implementation of IAggregateable interface.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value.</param>
		IAggregationResult<TResult, TCache> Evaluate(IAggregationResult<TResult, TCache> oldResult, TInput value);
	}
}
