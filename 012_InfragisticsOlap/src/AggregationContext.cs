/*
 * Folds measure values into running aggregates one value at a time: Evaluate takes the new value
 * and the running aggregate and dispatches on the aggregator kind to Sum, Min, Max, Average or
 * Count. The math methods accept boxed int, long, double, decimal and float values. They require
 * both non-null operands to have the same runtime type, and they return null for any other type.
 * Averages are carried between calls as an AverageValue accumulator whose sum is built with Sum,
 * so the caller passes the returned object back in as the next call's second parameter.
 */
using System;
using System.Globalization;
using MeasureAggregator = Infragistics.Olap.Data.AggregatorType;


namespace Infragistics.Olap
{
    public class AggregationContext
    {
        #region Math

        /// <summary>
        /// Adds one value to a running total and returns the new total boxed, for example int 5 and
        /// int 7 give int 12.
        /// </summary>
        protected virtual object Sum(object addValue, object currentSum)
        {
            // A null on either side returns the other operand unchanged, so the first value seeds
            // the total and two nulls give null.
            if (currentSum == null || addValue == null)
                return addValue ?? currentSum;

            // Mixed types are rejected rather than widened, so an int value cannot be added to a
            // long total even though both are numeric.
            if (addValue.GetType() != currentSum.GetType())
                throw new ArgumentException("The type of the sum parameter should matches with the type of addValue parameter.", "currentSum");

            Type addValueType = addValue.GetType();

            if (addValueType == typeof(int))
                return Convert.ToInt32(addValue, CultureInfo.InvariantCulture) + Convert.ToInt32(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(int?))
                return Convert.ToInt32(addValue, CultureInfo.InvariantCulture) + Convert.ToInt32(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(long))
                return Convert.ToInt64(addValue, CultureInfo.InvariantCulture) + Convert.ToInt64(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(long?))
                return Convert.ToInt64(addValue, CultureInfo.InvariantCulture) + Convert.ToInt64(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(double))
                return Convert.ToDouble(addValue, CultureInfo.InvariantCulture) + Convert.ToDouble(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(double?))
                return Convert.ToDouble(addValue, CultureInfo.InvariantCulture) + Convert.ToDouble(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(decimal))
                return Convert.ToDecimal(addValue, CultureInfo.InvariantCulture) + Convert.ToDecimal(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(decimal?))
                return Convert.ToDecimal(addValue, CultureInfo.InvariantCulture) + Convert.ToDecimal(currentSum, CultureInfo.InvariantCulture);
            // float operands are converted to decimal and added as decimal, so the returned total
            // is a boxed decimal, not a float.
            if (addValueType == typeof(float))
                return Convert.ToDecimal(addValue, CultureInfo.InvariantCulture) + Convert.ToDecimal(currentSum, CultureInfo.InvariantCulture);
            if (addValueType == typeof(float?))
                return Convert.ToDecimal(addValue, CultureInfo.InvariantCulture) + Convert.ToDecimal(currentSum, CultureInfo.InvariantCulture);

            // Any other runtime type, such as string or short, yields null rather than an
            // exception.
            return null;
        }

        /// <summary>
        /// Returns the smaller of two boxed values of the same numeric type and treats null as
        /// absent: one null returns the other operand and two nulls return null. Mismatched types
        /// throw ArgumentException and unsupported types return null, as in Sum.
        /// </summary>
        protected virtual object Min(object value1, object value2)
        {
            if (value1 == null && value2 == null)
                return null;

            if (value1 == null || value2 == null)
                return value1 ?? value2;

            if (value1.GetType() != value2.GetType())
                throw new ArgumentException("The type of the value1 parameter should matches with the type of value2 parameter.");

            Type addValueType = value1.GetType();

            if (addValueType == typeof(int) || addValueType == typeof(int?))
                return Math.Min(Convert.ToInt32(value1, CultureInfo.InvariantCulture), Convert.ToInt32(value2, CultureInfo.InvariantCulture));
            if (addValueType == typeof(long) || addValueType == typeof(long?))
                return Math.Min(Convert.ToInt64(value1, CultureInfo.InvariantCulture), Convert.ToInt64(value2, CultureInfo.InvariantCulture));
            if (addValueType == typeof(double) || addValueType == typeof(double?))
                return Math.Min(Convert.ToDouble(value1, CultureInfo.InvariantCulture), Convert.ToDouble(value2, CultureInfo.InvariantCulture));
            // float values are compared as decimal, so a float pair yields a boxed decimal.
            if (addValueType == typeof(decimal) || addValueType == typeof(decimal?) || addValueType == typeof(float) || addValueType == typeof(float?))
                return Math.Min(Convert.ToDecimal(value1, CultureInfo.InvariantCulture), Convert.ToDecimal(value2, CultureInfo.InvariantCulture));

            return null;
        }

        /// <summary>
        /// Works like Min but keeps the larger operand, with the same null, type-match and
        /// float-to-decimal rules.
        /// </summary>
        protected virtual object Max(object value1, object value2)
        {
            if (value1 == null && value2 == null)
                return null;

            if (value1 == null || value2 == null)
                return value1 ?? value2;

            if (value1.GetType() != value2.GetType())
                throw new ArgumentException("The type of the value1 parameter should matches with the type of value2 parameter.");

            Type addValueType = value1.GetType();

            if (addValueType == typeof(int) || addValueType == typeof(int?))
                return Math.Max(Convert.ToInt32(value1, CultureInfo.InvariantCulture), Convert.ToInt32(value2, CultureInfo.InvariantCulture));
            if (addValueType == typeof(long) || addValueType == typeof(long?))
                return Math.Max(Convert.ToInt64(value1, CultureInfo.InvariantCulture), Convert.ToInt64(value2, CultureInfo.InvariantCulture));
            if (addValueType == typeof(double) || addValueType == typeof(double?))
                return Math.Max(Convert.ToDouble(value1, CultureInfo.InvariantCulture), Convert.ToDouble(value2, CultureInfo.InvariantCulture));
            if (addValueType == typeof(decimal) || addValueType == typeof(decimal?) || addValueType == typeof(float) || addValueType == typeof(float?))
                return Math.Max(Convert.ToDecimal(value1, CultureInfo.InvariantCulture), Convert.ToDecimal(value2, CultureInfo.InvariantCulture));

            return null;
        }

        /// <summary>
        /// Returns the running count plus one, and a null count starts the tally at 1, so the first
        /// value counts once.
        /// </summary>
        protected virtual long Count(object currentCount)
        {
            if (currentCount == null)
                return 1;

            // The count is read back through its string form, so any object whose ToString gives
            // an integer works; a boxed long 4 or int 4 both produce 5. A non-numeric string makes
            // long.Parse throw FormatException.
            long result = long.Parse(currentCount.ToString(), CultureInfo.InvariantCulture);
            result++;
            return result;
        }

        /// <summary>
        /// Adds parameters[0] to the accumulator in parameters[1] and returns that accumulator, not
        /// a number; the numeric average is read later through AverageValue.Result. Fewer than two
        /// parameters or a null value returns null.
        /// </summary>
        protected virtual object Average(params object[] parameters)
        {
            if (parameters == null || parameters.Length < 2) return null;
            object value = parameters[0];
            if (value == null) return null;
            // Anything in the second slot that is not an AverageValue, including the null passed
            // with the first value, is replaced by a fresh accumulator.
            var itemsCount = parameters[1] as AverageValue;
            if (itemsCount == null)
                itemsCount = new AverageValue();

            // this.Sum is passed as the sum method, so an override of Sum in a derived context
            // also drives the average.
            itemsCount.IncreaseWith(value, this.Sum);
            return itemsCount;
        }

        #endregion

        /// <summary>
        /// Entry point for aggregation: parameters[0] is the new value and parameters[1] is the
        /// running aggregate from the previous call, or null on the first call. Calls with fewer
        /// than two parameters, and aggregator kinds not listed below, return null.
        /// </summary>
        public virtual object Evaluate(MeasureAggregator measureAggregator, params object[] parameters)
        {
            if (parameters == null || parameters.Length < 2) return null;

            switch (measureAggregator)
            {
                case MeasureAggregator.Sum:
                    return Sum(parameters[0], parameters[1]);
                case MeasureAggregator.Min:
                    return Min(parameters[0], parameters[1]);
                case MeasureAggregator.Max:
                    return Max(parameters[0], parameters[1]);
                case MeasureAggregator.Average:
                    return Average(parameters[0], parameters[1]);
                case MeasureAggregator.Count:
                    // Count ignores the value itself and uses only the running count in the second
                    // slot, so a null value is still counted.
                    return Count(parameters[1]);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Running state for an average: the sum built by the supplied sum method, the number of
        /// values folded in, and a cached quotient. For example, after values 2 and 4, Sum is 6,
        /// ItemsCount is 2 and Result is 3.0.
        /// </summary>
        internal class AverageValue
        {
            object _sum;
            int _itemsCount;
            double _result;
            bool _isResultUpdated;

            public object Sum 
            { 
                get { return this._sum; }
            }

            public double Result
            {
                get 
                {
                    // The quotient is recomputed only after IncreaseWith clears the flag, so
                    // repeated reads, including those through ToString, Equals and GetHashCode,
                    // reuse the cached double.
                    if (!this._isResultUpdated)
                    {
                        // The sum is converted to double before dividing, so integer sums give
                        // fractional averages; a sum of 7 over 2 items gives 3.5.
                        this._result = Convert.ToDouble(_sum, CultureInfo.InvariantCulture) / _itemsCount;
                        this._isResultUpdated = true;
                    }
                    return this._result; 
                }
            }

            public int ItemsCount
            { 
                get { return this._itemsCount; }
            }

            public void IncreaseWith(object value, Func<object, object, object> sumMethod)
            {
                // The sum method receives the new value first and the current sum second, matching
                // Sum's parameter order; on the first call the sum is null, so Sum returns the
                // value itself.
                this._sum = sumMethod.Invoke(value, this._sum);
                this._itemsCount++;
                this._isResultUpdated = false;
            }

            public override string ToString()
            {
                return this.Result.ToString(CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// Equality and hash use only the computed average, so accumulators with different sums
            /// and counts, such as 6 over 2 and 9 over 3, compare equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                var averageValue = obj as AverageValue;
                if (averageValue == null) return false;
                return averageValue.Result == this.Result;
            }

            public override int GetHashCode()
            {
                return this.Result.GetHashCode();
            }
        }
    }
}
