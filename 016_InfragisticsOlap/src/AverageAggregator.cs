using System;
using System.Collections;

namespace Infragistics.Olap
{
	/// <summary>
	/// Averages numeric values.
	/// </summary>
	public abstract class AverageAggregator<T> : IAggregator<double, AverageValue<T>, T>
	{
		#region Constructors & Initializers 

        /// <summary>
        /// The new value comes first and the running sum second. On the first call the sum is
        /// default(T), which is null for the nullable types. The nullable overrides therefore treat
        /// null as an absent operand.
        /// </summary>
        public abstract T Sum(T value1, T value2);

		#endregion Constructors & Initializers  
  
		#region Methods

		#region Public Methods

		#region IAggregator Members

		/// <summary>
		/// Gets the aggregator's unique name.
		/// </summary>
		/// <remarks> 
		/// <para class="body">
		/// This method gets the aggregator's unique name.
		/// </para>
		/// </remarks>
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
		public IAggregationResult<double, AverageValue<T>> Evaluate(IAggregationResult<double, AverageValue<T>> oldResult, 
			IAggregateable aggregateable, IEnumerable items)
		{
			// oldResult is ignored, and each call starts a fresh average over the given items
			// only.
			AverageValue<T> cache = new AverageValue<T>();

			foreach (object item in items)
			{
				object value = aggregateable.GetValue(item);

                // Null values are neither summed nor counted, so they do not lower the average.
                if (value != null)
                {
                    // The cast requires the value to be exactly T when boxed. For example, an int
                    // value under DoubleAverageAggregator throws InvalidCastException.
                    cache.IncreaseWith((T)value, this.Sum);
                }
			}

			// With no non-null values the count stays 0, and the Result then comes from a division
			// by zero.
			AverageResult<T> result = new AverageResult<T>(cache.Result, cache);

			return result;
		}

        public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
        {
            return this.Evaluate((IAggregationResult<double, AverageValue<T>>)oldResult, aggregateable, items);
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
		public IAggregationResult<double, AverageValue<T>> Evaluate(IAggregationResult<double, AverageValue<T>> oldResult, T value)
		{
			// A result from an earlier call is updated in place and returned.
			if (oldResult == null)
			{
				AverageValue<T> cache = new AverageValue<T>();

				cache.IncreaseWith(value, this.Sum);

				return new AverageResult<T>(cache.Result, cache);
			}
			else
			{
				// Only the cache changes here, so the stored Value of oldResult keeps the average
				// it had when it was created. The up-to-date average is read from the cache's
				// Result.
				oldResult.Cache.IncreaseWith(value, this.Sum);

				return oldResult;
			}
		}

        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            // The 'as' cast turns a result of another type into null, which starts a new average
            // instead of throwing.
            return this.Evaluate(oldResult as IAggregationResult<double, AverageValue<T>>, (T)value);
        }

		#endregion IAggregator Members

		#endregion Public Methods

		#endregion Methods
	}

    public class Int32AverageAggregator : AverageAggregator<int>
    {
        public override int Sum(int value1, int value2)
        {
            // Integer addition is unchecked by default and wraps on overflow.
            return value1 + value2;
        }
    }

    public class Int64AverageAggregator : AverageAggregator<long>
    {
        public override long Sum(long value1, long value2)
        {
            return value1 + value2;
        }
    }

    public class DoubleAverageAggregator : AverageAggregator<double>
    {
        public override double Sum(double value1, double value2)
        {
            return value1 + value2;
        }
    }

    public class FloatAverageAggregator : AverageAggregator<float>
    {
        public override float Sum(float value1, float value2)
        {
            return value1 + value2;
        }
    }

    public class DecimalAverageAggregator : AverageAggregator<decimal>
    {
        public override decimal Sum(decimal value1, decimal value2)
        {
            return value1 + value2;
        }
    }

    public class TimeSpanAverageAggregator : AverageAggregator<TimeSpan>
    {
        public override TimeSpan Sum(TimeSpan value1, TimeSpan value2)
        {
            return value1.Add(value2);
        }
    }

    public class NullableInt32AverageAggregator : AverageAggregator<int?>
    {
        public override int? Sum(int? value1, int? value2)
        {
            if (value1 == null)
            {
                return value2;
            }

            if (value2 == null)
            {
                return value1;
            }

            return value1 + value2;
        }
    }

    public class NullableInt64AverageAggregator : AverageAggregator<long?>
    {
        public override long? Sum(long? value1, long? value2)
        {
            if (value1 == null)
            {
                return value2;
            }

            if (value2 == null)
            {
                return value1;
            }

            return value1 + value2;
        }
    }

    public class NullableDoubleAverageAggregator : AverageAggregator<double?>
    {
        public override double? Sum(double? value1, double? value2)
        {
            if (value1 == null)
            {
                return value2;
            }

            if (value2 == null)
            {
                return value1;
            }

            return value1 + value2;
        }
    }

    public class NullableFloatAverageAggregator : AverageAggregator<float?>
    {
        public override float? Sum(float? value1, float? value2)
        {
            if (value1 == null)
            {
                return value2;
            }

            if (value2 == null)
            {
                return value1;
            }

            return value1 + value2;
        }
    }

    public class NullableDecimalAverageAggregator : AverageAggregator<decimal?>
    {
        public override decimal? Sum(decimal? value1, decimal? value2)
        {
            if (value1 == null)
            {
                return value2;
            }

            if (value2 == null)
            {
                return value1;
            }

            return value1 + value2;
        }
    }
}
