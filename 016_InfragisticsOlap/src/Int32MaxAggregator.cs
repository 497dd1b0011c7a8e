using System;
using System.Collections;

namespace Infragistics.Olap
{
	/// <summary>
	/// Finds the maximal value for a given group. 
	/// </summary>
	public class Int32MaxAggregator : Aggregator<int>
	{
		#region Methods

		#region Public Methods

		#region IAggregator Members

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
		public override IAggregationResult<int, int> Evaluate(IAggregationResult<int, int> oldResult, 
			IAggregateable aggregateable, IEnumerable items)
		{
			// With no items, int.MinValue is returned as the maximum.
			int maximum = int.MinValue;
            int nextItem;

			foreach (object item in items)
			{
                // Each value must be a boxed int. A null or another numeric type throws.
                nextItem = (int)aggregateable.GetValue(item);
                maximum = Math.Max(maximum, nextItem);
			}

			return new SingleResult<int>(maximum);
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
		public override IAggregationResult<int, int> Evaluate(IAggregationResult<int, int> oldResult, int value)
		{
			if (oldResult == null)
			{
				return new SingleResult<int>(value);
			}

			// The result passed in is updated in place and returned.
			oldResult.Value = Math.Max(oldResult.Value, value);

			return oldResult;
		}

		#endregion IAggregator Members

		#endregion Public Methods

		#endregion Methods
	}
}
