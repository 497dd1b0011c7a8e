using System.Collections.Generic;
using System;
using System.Collections;
namespace Infragistics.Olap
{
	/// <summary>
	/// Gets different between the current value in a cell and an aggregation calculated for the entire set of values or a set of values that belong to get cells. 
	/// </summary>
	public class PercentOfTotalAggregator : ICompoundAggregator
	{
		#region Members

		private List<IAggregator> _parts = new List<IAggregator>();
        private DoubleSumAggregator _aggregator = new DoubleSumAggregator();

		/// <summary>
		/// Gets the list of the concratete aggregators from which this aggregator is consisted.
		/// </summary> 
		/// <remarks> 
		/// <para class="body">
		/// <b>Parts</b> property gets the list of the concratete aggregators from which this aggregator is consisted.
		/// </para> 
		/// </remarks>
		public List<IAggregator> Parts
		{
			get
			{
				return this._parts;
			}
		}

		#endregion Members

		#region Methods

		#region Public Methods

		#region ICompoundAggregator Members

		/// <summary>
		/// Gets the aggregator's unique name.
		/// </summary>
		/// <remarks> 
		/// <para class="body">
		/// This method gets the aggregator's unique name.
		/// </para>
		/// </remarks>
		public string Identity
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Evalutes the result from the measure using the specified aggregator.
		/// </summary>
		/// <param name="totalsCache">Cache values calculated by the total aggregation values associated with each of the aggregators that are parts of the compound aggregator.</param>
		/// <param name="cellsCache">Cache values calculated by the aggregator's parts.</param>
		/// <returns>Result from the evaluation.</returns>
		/// <remarks> 
		/// <para class="body">
		/// This method calculates the final result from the calculations done by using the different parts of the current compound aggregator.
		/// </para>
		/// </remarks>
		public IAggregationResult Evaluate(IList<IAggregationResult> totalsCache, IList<IAggregationResult> cellsCache)
		{
			int count = this.Parts.Count;

			// Exactly one part, one total and one cell result are required. Any other shape
			// throws.
			if (count != 1 || count != totalsCache.Count || count != cellsCache.Count)
			{
				throw new InvalidOperationException();
			}

			IAggregationResult totalResult = totalsCache[0];
			IAggregationResult currentResult = cellsCache[0];

			// A missing result counts as 0. A missing total therefore yields infinity or NaN,
			// because double division by zero does not throw.
			double total = totalResult == null ? 0 : (double)totalResult.Value;
			double current = currentResult == null ? 0 : (double)currentResult.Value;

			// For example, a current value of 25 against a total of 200 gives 12.5.
			double value = current / total * 100;

			return new SingleResult<double>(value);
		}

		#endregion ICompoundAggregator Members

		#region IAggregator Members

		IAggregationResult IAggregator.Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
		{
			// Per-cell values are plain double sums. This aggregator only turns them into a
			// percentage in the compound Evaluate.
			return this._aggregator.Evaluate(oldResult, aggregateable, items);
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
		public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
		{
			// The boxed value must be a double, or the cast throws.
			return this._aggregator.Evaluate(oldResult as IAggregationResult<double, double>, (double)value);
		}

		#endregion IAggregator Members

		#endregion Public Methods

		#endregion Methods
	}
}
