/*
 * Sums doubles, either over a whole item set by reading each item's value through the
 * aggregateable, or incrementally by adding one value to an earlier result.
 */
using System.Collections;

namespace Infragistics.Olap
{
    /// <summary>
    /// Sums double values.
    /// </summary>
    public class DoubleSumAggregator : Aggregator<double>
    {
        public override IAggregationResult<double, double> Evaluate(IAggregationResult<double, double> oldResult,
            IAggregateable aggregateable, IEnumerable items)
        {
            // oldResult is ignored here; an empty item set yields 0.
            double sum = 0;
            foreach (object item in items)
            {
                // The value must be a boxed double, or the unboxing cast throws.
                sum += (double)aggregateable.GetValue(item);
            }

            return new SingleResult<double>(sum);
        }

        public override IAggregationResult<double, double> Evaluate(IAggregationResult<double, double> oldResult, double value)
        {
            if (oldResult == null)
            {
                return new SingleResult<double>(value);
            }

            // Mutates the existing result in place and returns that same object.
            oldResult.Value += value;
            return oldResult;
        }
    }
}
