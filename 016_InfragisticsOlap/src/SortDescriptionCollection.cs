/*
 * Keeps an ordered list of tuple and sort-direction pairs in which every tuple has the same number
 * of members, and the first tuple added to an empty list sets that number. Contains, Remove and
 * the tuple indexer treat two tuples as equal when their members' UniqueName values match position
 * by position, so a separate tuple object with the same members still finds an entry. A tuple with
 * the wrong member count is rejected with ArgumentException on insert, makes Contains and Remove
 * return false, and makes the indexer throw.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public class SortDescriptionCollection : Collection<KeyValuePair<ITuple, SortDirection>>
    {
        /// <summary>
        /// Member count required of every stored tuple; it is set from the first tuple inserted
        /// into an empty list and is left as it is when items are removed.
        /// </summary>
        private int _membersCount;

        protected override void InsertItem(int index, KeyValuePair<ITuple, SortDirection> item)
        {
            // An empty list accepts any width, so after Clear a list that held 2-member tuples can
            // take a 3-member tuple, which sets the count to 3.
            if (this.Count == 0)
            {
                _membersCount = item.Key.Members.Count;
            }
            else if (_membersCount != item.Key.Members.Count)
            {
                // Thrown before base.InsertItem, so a rejected Add or Insert leaves the list
                // unchanged.
                throw new ArgumentException("The count of the members for all tuples should be the same.", "item");
            }

            base.InsertItem(index, item);
        }

        public bool Contains(ITuple tuple)
        {
            // A tuple of another width cannot match any entry, so false is returned without
            // scanning.
            if (tuple == null || tuple.Members.Count != _membersCount)
            {
                return false;
            }

            foreach (var item in this)
            {
                ITuple existingTuple = item.Key;
                bool tuplesMatch = true;
                for (int i = 0; i < existingTuple.Members.Count; i++)
                {
                    IMember member = existingTuple.Members[i];
                    // Ordinal string comparison at each index, so member order matters: [A,B] does
                    // not match [B,A].
                    if (member.UniqueName != tuple.Members[i].UniqueName)
                    {
                        tuplesMatch = false;
                        break;
                    }
                }

                // Returns on the first match; InsertItem does not reject duplicates, so any later
                // equal entries are not visited.
                if (tuplesMatch)
                {
                    return true;
                }
            }

            return false;
        }

        public bool Remove(ITuple tuple)
        {
            if (tuple == null || tuple.Members.Count != _membersCount)
            {
                return false;
            }

            for (int i = 0; i < this.Count; i++)
            {
                KeyValuePair<ITuple, SortDirection> item = this[i];
                ITuple existingTuple = item.Key;
                bool tuplesMatch = true;
                for (int j = 0; j < existingTuple.Members.Count; j++)
                {
                    IMember member = existingTuple.Members[j];
                    if (member.UniqueName != tuple.Members[j].UniqueName)
                    {
                        tuplesMatch = false;
                        break;
                    }
                }

                if (tuplesMatch)
                {
                    // Only the first matching pair is removed, and returning at once avoids
                    // scanning indices that shifted after RemoveAt.
                    this.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        public KeyValuePair<ITuple, SortDirection> this[ITuple tuple]
        {
            get
            {
                // Unlike Contains, the getter throws on null, wrong width or no match instead of
                // returning false.
                if (tuple == null)
                {
                    throw new ArgumentNullException("tuple");
                }

                if (tuple.Members.Count != _membersCount)
                {
                    throw new ArgumentException("The count of members of passed tuple does not match the count of members for this collection.", "tuple");
                }

                foreach (var item in this)
                {
                    ITuple existingTuple = item.Key;
                    bool tuplesMatch = true;
                    for (int i = 0; i < existingTuple.Members.Count; i++)
                    {
                        IMember member = existingTuple.Members[i];
                        if (member.UniqueName != tuple.Members[i].UniqueName)
                        {
                            tuplesMatch = false;
                            break;
                        }
                    }

                    if (tuplesMatch)
                    {
                        return item;
                    }
                }

                throw new ArgumentException("Key not found.", "tuple");
            }

            set
            {
                if (tuple == null)
                {
                    throw new ArgumentNullException("tuple");
                }

                if (tuple.Members.Count != _membersCount)
                {
                    throw new ArgumentException("The count of members of passed tuple does not match the count of members for this collection.", "tuple");
                }

                for (int i = 0; i < this.Count; i++)
                {
                    KeyValuePair<ITuple, SortDirection> item = this[i];
                    ITuple existingTuple = item.Key;
                    bool tuplesMatch = true;
                    for (int j = 0; j < existingTuple.Members.Count; j++)
                    {
                        IMember member = existingTuple.Members[j];
                        if (member.UniqueName != tuple.Members[j].UniqueName)
                        {
                            tuplesMatch = false;
                            break;
                        }
                    }

                    if (tuplesMatch)
                    {
                        // Replaces the pair at the same position, so order is kept; the new pair's
                        // key may differ from the tuple used to find it.
                        this[i] = value;
                        return;
                    }
                }

                // The setter never adds an entry; the tuple must already be present.
                throw new ArgumentException("Key not found.", "tuple");
            }
        }
    }
}
