/*
 * Lets an aggregator whose value and cache share one type T be called through the untyped
 * IAggregator interface. The two untyped Evaluate methods cast their arguments and forward to the
 * two abstract typed overloads.
 */
namespace Infragistics.Olap
{
	/// <summary>
	/// Abstract base class for aggregators that use the same type in all methods.
	/// </summary>
	public abstract class Aggregator<T> : IAggregator<T>
	{
        #region IAggregator<T> Members

        public abstract IAggregationResult<T, T> Evaluate(IAggregationResult<T, T> oldResult, IAggregateable aggregateable, System.Collections.IEnumerable items);

        public abstract IAggregationResult<T, T> Evaluate(IAggregationResult<T, T> oldResult, T value);

        #endregion IAggregator<T> Members

        #region IAggregator Members

        public string Identity { get; set; }

        public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, System.Collections.IEnumerable items)
        {
            // A result of another type becomes null through "as", so the typed override then
            // starts as if no earlier result existed.
            return this.Evaluate(oldResult as IAggregationResult<T, T>, aggregateable, items);
        }

        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            // The direct cast throws when value is not a T, and throws on null when T is a value
            // type.
            return this.Evaluate(oldResult as IAggregationResult<T, T>, (T)value);
        }

        #endregion IAggregator Members
    }
}
