/*
 * Read-only list of OLAP elements that can also be looked up by string. The indexer first scans
 * for a matching UniqueName, then for a matching Name, and returns null when neither matches.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public class OlapElementCollection<T> : ReadOnlyCollection<T> where T : class, IOlapElement
    {
        public OlapElementCollection(IList<T> list) : base(list)
        {
        }

        public T this[string name]
        {
            get
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    IOlapElement item = Items[i];
                    if (item != null && item.UniqueName == name)
                    {
                        return item as T;
                    }
                }
                // This pass runs only after no UniqueName matched, so a UniqueName match wins even
                // over an earlier element with that Name. Both passes skip null entries.
                for (int i = 0; i < Items.Count; i++)
                {
                    IOlapElement item = Items[i];
                    if (item != null && item.Name == name)
                    {
                        return item as T;
                    }
                }
                return default(T);
            }
        }
    }
}
