using System.Collections.Generic;
using System;
using System.Collections;
namespace Infragistics.Olap
{
	/// <summary>
	/// Gets different between the current value in a cell and an aggregation calculated set of parent values. 
	/// </summary>
	public class AverageOfChildrenAggregator : ICompoundAggregator
	{
		#region Members

		private List<IAggregator> _parts = new List<IAggregator>();
		/// <summary>
		/// This counter persists across calls. It counts the child-level results seen since the
		/// last group-level total and is reset when that total is used.
		/// </summary>
		private int _callsCount;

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
			// AverageOfChildren is used only when there is at least one more Row field in the RowAxis or one more Column field in the ColumnAxis.
			int count = this.Parts.Count;

			// Exactly one part, one total and one cell result are required.
			if (count != 1 || count != totalsCache.Count || count != cellsCache.Count)
			{
				throw new InvalidOperationException();
			}

			IAggregationResult totalResult = totalsCache[0];
			IAggregationResult currentResult = cellsCache[0];

			// Both results must box an int, or the cast throws.
			int totalItems = totalResult == null ? 0 : (int)totalResult.Value;
			int currentItems = currentResult == null ? 0 : (int)currentResult.Value;

			// When we are on some axis' point that doesn't contain numbers of children items (totalResult) the aggregator will not do anything else than returning the current result.
			// This is useful when we are in some senior than the group field(s).
			if (totalItems != currentItems)
			{
				if (currentResult != null)
				{
					// Only non-null child results are counted. They later divide the total.
					this._callsCount++;
				}

				return currentResult;
			}

			double nextValue;

			// If the totalItems & currentItems are equal then it is supposed that some group field(s) is used on this axis, and we should calculate the total average by the 
			// following formula - ((children_items / callls_count_per_child_group)+...+(children_items / callls_count_per_child_group)) / calls_count_per_child_group
			// when callsCount parameter is greater than 0.
			// When part of the totalItems and currentItems are different, we should simply return the current item count.
			if (_callsCount > 0)
			{
				// For example, a total of 12 after 4 child calls gives 3.
				nextValue = (double)totalItems / (double)_callsCount;
				_callsCount = 0;
			}
			else
			{
				nextValue = totalItems;
			}

			// The single value is wrapped as a one-item average, so its Result equals nextValue.
			AverageValue<double> averageValue = new AverageValue<double>();

			averageValue.IncreaseWith(nextValue, this.Sum);

			AverageResult<double> result = new AverageResult<double>(averageValue.Result, averageValue);

			return result;
		}

		private double Sum(double value, double sum)
		{
			return value + sum;
		}

		#endregion ICompoundAggregator Members

		#region IAggregator Members

		public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
		{
			throw new NotImplementedException();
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
			throw new NotImplementedException();
		}

		#endregion IAggregator Members

		#endregion Public Methods

		#endregion Methods
	}
}
