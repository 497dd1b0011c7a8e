/*
 * Pairs a computed average with the AverageValue<T> it came from, so later calls can add to that
 * cache. The interface views return both as object.
 */
namespace Infragistics.Olap
{
	public class AverageResult<T> : IAggregationResult<double, AverageValue<T>>
	{
		public AverageResult(double value, AverageValue<T> chache)
		{
			this.Value = value;
			this.Cache = chache;
		}

		public double Value{ get; set; }

		public AverageValue<T> Cache{ get; set; }

		#region IAggregationResult<double,AverageValue<T>> Members

		object IAggregationResult.Value
		{
			get { return this.Value; }
		}

		object IAggregationResult.Cache
		{
			get { return this.Cache; }
		}

		#endregion
	}
}
