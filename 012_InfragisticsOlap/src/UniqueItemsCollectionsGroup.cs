/*
 * Holds a lazily created list of collections that share a uniqueness rule; each
 * AreaItemsCollection adds itself to this list when its group is assigned.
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
