using System;
using System.Collections;

namespace Infragistics.Olap
{
	/// <summary>
	/// Calculates the number of values in each data group of data (the number of objects in a data group).
	/// </summary>
	public class CountAggregator : Aggregator<long>
	{
		#region Methods

		#region Public Methods

		#region IAggregator Members

		/// <summary>
		/// This property hides Aggregator&lt;long&gt;.Identity, so the value seen depends on the
		/// static type used to reach it.
		/// </summary>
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
		public override IAggregationResult<long, long> Evaluate(IAggregationResult<long, long> oldResult, 
			IAggregateable aggregateable, IEnumerable items)
		{
			// Counts every item, including those whose value would be null. aggregateable and
			// oldResult are not used.
			long result = 0;

			foreach (object item in items)
			{
				result++;
			}

			return new SingleResult<long>(result);
		}

		/// <summary>
		/// Evaluates single object.
		/// </summary>
		/// <param name="oldResult">Result from a previous evaluation.</param> 
		/// <param name="value">Object that should be evaluated.</param> 
		/// <returns>Result from the evaluation.</returns>
		/// <remarks> 
		/// <para class="body">
		/// This method performs the main job of an aggregator - evaluates single object. The method will evaluate the current object taking with count the value(s) which the evaluation has
		/// already return. In this way the Aggregator will always take into account all objects from the field being calculated. 
		/// </para>
		/// </remarks>
		public override IAggregationResult<long, long> Evaluate(IAggregationResult<long, long> oldResult, long value)
		{
			// The value argument is ignored, and each call adds one to the count.
			if (oldResult == null)
			{
				return new SingleResult<long>(1);
			}

			// The result passed in is mutated and returned, not copied.
			oldResult.Value += 1;

			return oldResult;
		}

		#endregion IAggregator Members

		#endregion Public Methods

		#endregion Methods
	}
}
