/*
 * Holds one value that is both the result and its cache, and aggregators update Value in place on
 * later calls.
 */
namespace Infragistics.Olap
{
	public class SingleResult<T> : IAggregationResult<T, T> 
	{
		private T _value = default(T);

		public SingleResult(T value)
		{
			_value = value;
		}

		public T Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public T Cache
		{
			get { return _value; }
		}

		#region IAggregationResult Members

		object IAggregationResult.Value
		{
			get	{ return this.Value; }
		}

		object IAggregationResult.Cache
		{
			get { return this.Cache; }
		}

		#endregion IAggregationResult Members
	}
}
