using System.Collections;

namespace Infragistics.Olap
{
	/// <summary>
	/// Calculates the most used ItemsIndex.
	/// </summary>
	public class TopCountAggregator<T> : IAggregator<T, TopCountCache<T>>
	{
		#region Methods

		#region Public Methods

		#region IAggregator Members

		public string Identity { get; set; }

		/// <summary>
		/// Evaluates a many objects.
		/// </summary>
		/// <param name="oldResult">Result from a previous evaluation.</param> 
		/// <param name="aggregateable">Calculation field.</param> 
		/// <param name="items">Objects that should be evaluated.</param> 
		/// <returns>Result from the evaluation.</returns>
		/// <remarks> 
		/// <para class="body">
		/// This method performs the main job of an aggregator - evaluates many objects. The method will evaluate the current objects taking with count the value(s) which the evaluation has
		/// already return. In this way the Aggregator will always take into account all objects from the field being calculated. 
		/// </para>
		/// </remarks>
		public IAggregationResult<T, TopCountCache<T>> Evaluate(IAggregationResult<T, TopCountCache<T>> oldResult, 
			IAggregateable aggregateable, IEnumerable items)
		{
			// The counts from oldResult, when given, are carried on with these items.
			IAggregationResult<T, TopCountCache<T>> result = oldResult ?? new TopCountResult<T>();
			TopCountCache<T> cache = result.Cache;

            T value;
			foreach (object item in items)
			{
                // The value must be T when boxed, and null values are skipped by the cache.
                value = (T)aggregateable.GetValue(item);
                cache.AddCount(value);
			}

			return result;
		}

        public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, System.Collections.IEnumerable items)
        {
            // A result of another type becomes null, and the evaluation then starts with no
            // prior counts.
            return this.Evaluate(oldResult as TopCountResult<T>, aggregateable, items);
        }

        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            throw new System.NotImplementedException();
        }

        public IAggregationResult<T, TopCountCache<T>> Evaluate(IAggregationResult<T, TopCountCache<T>> oldResult, T value)
        {
            throw new System.NotImplementedException();
        }

		#endregion IAggregator Members

		#endregion Public Methods

		#endregion Methods
	}
}
