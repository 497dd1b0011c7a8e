using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents the cache with the most used item.
	/// </summary>
	public class TopCountCache<T> 
	{
		private IDictionary<T,int> _itemsCache = new Dictionary<T,int>();

		/// <summary>
		/// Gets the ItemsIndex witn the highest count.
		/// </summary>
		public T TopItem
		{
			get
			{
				// An empty dictionary yields the default value of T. On ties,
				// the key the dictionary enumerates first wins, which is not necessarily the first
				// one added.
				if (_itemsCache.Count == 0)
				{
					return default(T);
				}
				int maxValue = _itemsCache.Max(kvp => kvp.Value);
				return _itemsCache.Where(kvp => kvp.Value == maxValue).First().Key;
			}
		}

		/// <summary>
		/// Increments the count of the particular ItemsIndex.
		/// </summary>
		/// <param name="item">The ItemsIndex which count should be increased.</param>
		public void AddCount(T item)
		{
           // T isn't necessary value type so there should be special condition
            if (item is ValueType == false && item == null)
            {
                // Dictionary keys cannot be null, so null reference values are not counted.
                return;
            }

			if (!_itemsCache.ContainsKey(item))
			{
				_itemsCache.Add(item,1);
			}
			else
			{
				_itemsCache[item] = _itemsCache[item] + 1;
			}
		}
	}
}
