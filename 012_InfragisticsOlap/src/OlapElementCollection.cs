/*
 * Wraps a list of OLAP elements as a read-only collection that can also be indexed by a string
 * name.
 */
using System.Collections.Generic;
using Infragistics.Olap.Data;


namespace Infragistics.Olap
{
    public class OlapElementCollection<T> : System.Collections.ObjectModel.ReadOnlyCollection<T>     
        where T : class, IOlapElement
    {    
        public OlapElementCollection(IList<T> list)
            : base(list)
        {            
        }

        /// <summary>
        /// The lookup checks unique names across the whole list first and display names in a second
        /// pass, so a unique-name match wins even if an earlier element has that Name. Null entries
        /// are skipped, and no match returns null.
        /// </summary>
        public T this[string name]
        {
            get
            {
                for (int index = 0; index < Items.Count; index++)
                {
                    IOlapElement item = (IOlapElement)Items[index];
                    if (item != null && item.UniqueName == name)
                    {
                        return item as T;
                    }
                }

                for (int index = 0; index < Items.Count; index++)
                {
                    IOlapElement item = (IOlapElement)Items[index];
                    if (item != null && item.Name == name)
                    {
                        return item as T;
                    }
                }

                return null;
            }
        }
    }

}
