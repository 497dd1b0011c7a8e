using System;

namespace Infragistics.Olap
{
	public class TopCountResult<T>: IAggregationResult<T, TopCountCache<T>>
	{

		private TopCountCache<T> _cache;

		public TopCountResult()
		{
			_cache = new TopCountCache<T>();
		}

		public TopCountCache<T> Cache
		{
			get { return _cache; }
		}

        public T Value
		{
			// Computed on every read from the counts. With no item counted it is the default of T.
			get { return Cache.TopItem; }
            set { throw new NotImplementedException(); }
		}

        object IAggregationResult.Value
        {
            get { return Value; }
        }

        object IAggregationResult.Cache
        {
            get { return Cache; }
        }
	}
}
