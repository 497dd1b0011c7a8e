/*
 * Group of collections whose list is created on the first read of Collections.
 */
using System.Collections.Generic;

namespace Infragistics.Olap
{
	public class UniqueItemsCollectionsGroup<T>
	{
		private List<T> _collections;

		public List<T> Collections
		{
			get
			{
				if (_collections == null)
					_collections = new List<T>();

				return _collections;
			}
		}
	}
}
