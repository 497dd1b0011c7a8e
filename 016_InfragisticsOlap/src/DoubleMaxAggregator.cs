using System;
using System.Collections;

namespace Infragistics.Olap
{
	/// <summary>
	/// Finds the maximal value for a given group. 
	/// </summary>
	public class DoubleMaxAggregator : Aggregator<double>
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
		public override IAggregationResult<double, double> Evaluate(IAggregationResult<double, double> oldResult, 
			IAggregateable aggregateable, IEnumerable items)
		{
			// double.MinValue is the most negative finite double. With no items it is returned as
			// the maximum.
			double maximum = double.MinValue;

            double nextItem;
			foreach (object item in items)
			{
                // Each value must be a boxed double. A null or another numeric type throws.
                nextItem = (double)aggregateable.GetValue(item);
				// Math.Max returns NaN if either argument is NaN, so one NaN value makes the whole
				// maximum NaN.
				maximum = Math.Max(maximum, nextItem);
			}

			return new SingleResult<double>(maximum);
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
		public override IAggregationResult<double, double> Evaluate(IAggregationResult<double, double> oldResult, double value)
		{
			if (oldResult == null)
			{
				return new SingleResult<double>(value);
			}

			// The result passed in is updated in place, and NaN propagates in the same way.
			oldResult.Value = Math.Max(oldResult.Value, value);

			return oldResult;
		}

		#endregion IAggregator Members

		#endregion Public Methods

		#endregion Methods
	}
}
