using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an indexed collection of key-and-value pairs of type: <see cref="Tuple"/> and <see cref="SortDirection"/>.
    /// </summary>
    /// <remarks>
    ///	<para class="body">
    /// This collection with structure <see cref="Tuple"/>/<see cref="SortDirection"/> is used to hold the <see cref="SortDescriptor"/>s provided by the <see cref="IGridViewModel"/>.
    /// </para>
    /// <para class="note"><b>Note:</b> All instances of <see cref="Tuple"/> in this collection will contain same member count. Field names don't have to correspond.</para>
    /// </remarks>
    public class SortDescriptionCollection : Collection<KeyValuePair<ITuple, SortDirection>>
    {
        /// <summary>
        /// Set by the first inserted item and kept even after the collection is emptied by removals
        /// or Clear.
        /// </summary>
        private int _membersCount;

        /// <summary>
        /// Called when generic element is inserted.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, KeyValuePair<ITuple, SortDirection> item)
        {
            // The first item fixes the member count that every later tuple must match, for example
            // two members after inserting a two-member tuple.
            if (this.Count == 0)
            {
                this._membersCount = item.Key.Members.Count;
            }
            else if (this._membersCount != item.Key.Members.Count)
            {
                // Only insertion is checked; replacing an item through the integer indexer does
                // not compare member counts.
                throw new ArgumentException("The count of the members for all tuples should be the same.", "item");
            }
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Determines whether the specified tuple is in this <see cref="Infragistics.Olap.SortDescriptionCollection"/>.
        /// </summary>
        /// <param name="tuple">The tuple to locate in this <see cref="Infragistics.Olap.SortDescriptionCollection"/>.</param>
        /// <returns>
        /// true if <paramref name="tuple"/> is found in this <see cref="Infragistics.Olap.SortDescriptionCollection"/>; otherwise, false.
        /// </returns>
        /// <remarks>
        /// <para class="note">Here is an example than demonstrates 2 different tuples that are used in this method and with which the return value is <c>TRUE</c>. <see cref="Infragistics.Olap.Data.ITuple"/> is an <c>INTERFACE</c> and the real instance with which this method is tested is <see cref="Data.Base.Tuple"/> class.</para>
        /// <code language="c#"><![CDATA[
        ///     SortDescriptionCollection coll = new SortDescriptionCollection();
        ///     Tuple t1 = new Tuple();
        ///     t1.Members.Add(new Member("m1", "m1", string.Empty, null));
        ///     t1.Members.Add(new Member("m2", "m2", string.Empty, null));
        ///     coll.Add(new KeyValuePair<ITuple, SortDirection>(t1, SortDirection.Ascending));
        ///     Tuple t2 = new Tuple();
        ///     t2.Members.Add(new Member("m1", "not-important", string.Empty, null));
        ///     t2.Members.Add(new Member("m2", "not-important", string.Empty, null));
        ///     bool actual = coll.Contains(t2);
        /// ]]></code>
        /// <code language="vb.net"><![CDATA[
        ///     
        ///     Dim coll As New SortDescriptionCollection()
        ///     Dim t1 As New Tuple()
        ///     t1.Members.Add(New Member("m1", "m1", String.Empty, Nothing))
        ///     t1.Members.Add(New Member("m2", "m2", String.Empty, Nothing))
        ///     coll.Add(New KeyValuePair(Of ITuple, SortDirection)(t1, SortDirection.Ascending))
        ///     Dim t2 As New Tuple()
        ///     t2.Members.Add(New Member("m1", "not-important", String.Empty, Nothing))
        ///     t2.Members.Add(New Member("m2", "not-important", String.Empty, Nothing))
        ///     Dim actual As Boolean = coll.Contains(t2)
        /// ]]></code>
        /// </remarks>
        public bool Contains(ITuple tuple)
        {
            // A tuple with a different member count can never match, so it returns false without
            // scanning.
            if (tuple == null || tuple.Members.Count != this._membersCount)
            {
                return false;
            }

            // Tuples match when the unique names agree position by position; captions and other
            // member data are ignored.
            foreach (var kv in this)
            {
                var current = kv.Key;
                bool tuplesAreEqual = true;
                // The loop uses the stored tuple's count, which equals the argument's count after
                // the check above.
                for (int i = 0; i < current.Members.Count; i++)
                {
                    var currentMember = current.Members[i];
                    if (currentMember.UniqueName != tuple.Members[i].UniqueName)
                    {
                        tuplesAreEqual = false;
                        break;
                    }
                }
                if (tuplesAreEqual)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the <see cref="KeyValuePair&lt;TKey,TValue&gt;"/> whose structure has a key of <see cref="ITuple"/> type which equals to <paramref name="tuple"/> parameter.
        /// </summary>
        /// <value>The KeyValuePair&lt;ITuple, SortDirection&gt; type instance associates with the specified tuple.</value>
        /// <exception cref="System.ArgumentException">Key not found.</exception>
        /// <remarks>
        /// <para class="note">Here is an example than demonstrates 2 different tuples that are used in this method and with which the return value is <c>KeyValuePair&lt;Tuple, SortDirection&gt;</c>. <see cref="Infragistics.Olap.Data.ITuple"/> is an <c>INTERFACE</c> and the real instance with which this method is tested is <see cref="Data.Base.Tuple"/> class.</para>
        /// <code language="c#"><![CDATA[
        ///     SortDescriptionCollection coll = new SortDescriptionCollection();
        ///     Tuple t1 = new Tuple();
        ///     t1.Members.Add(new Member("m1", "m1", string.Empty, null));
        ///     t1.Members.Add(new Member("m2", "m2", string.Empty, null));
        ///     coll.Add(new KeyValuePair<ITuple, SortDirection>(t1, SortDirection.Ascending));
        ///     Tuple t2 = new Tuple();
        ///     t2.Members.Add(new Member("m1", "not-important", string.Empty, null));
        ///     t2.Members.Add(new Member("m2", "not-important", string.Empty, null));
        ///     KeyValuePair<ITuple, SortDirection> actual = coll[t2];
        /// ]]></code>
        /// <code language="vb.net"><![CDATA[
        ///     Dim coll As New SortDescriptionCollection()
        ///     Dim t1 As New Tuple()
        ///     t1.Members.Add(New Member("m1", "m1", String.Empty, Nothing))
        ///     t1.Members.Add(New Member("m2", "m2", String.Empty, Nothing))
        ///     coll.Add(New KeyValuePair(Of ITuple, SortDirection)(t1, SortDirection.Ascending))
        ///     Dim t2 As New Tuple()
        ///     t2.Members.Add(New Member("m1", "not-important", String.Empty, Nothing))
        ///     t2.Members.Add(New Member("m2", "not-important", String.Empty, Nothing))
        ///     Dim actual As KeyValuePair(Of ITuple, SortDirection) = coll(t2)
        /// ]]></code>
        /// </remarks>
        public KeyValuePair<ITuple, SortDirection> this[ITuple tuple]
        {
            get
            {
                if (tuple == null)
                {
                    throw new ArgumentNullException("tuple");
                }
                // Unlike Contains, a count mismatch throws here instead of reporting a miss.
                if (tuple.Members.Count != this._membersCount)
                {
                    throw new ArgumentException("The count of members of passed tuple does not match the count of members for this collection.", "tuple");
                }

                // Returns the first matching entry; later entries with the same unique names are
                // not reachable through this indexer.
                foreach (var kv in this)
                {
                    var current = kv.Key;
                    bool tuplesAreEqual = true;
                    for (int i = 0; i < current.Members.Count; i++)
                    {
                        var currentMember = current.Members[i];
                        if (currentMember.UniqueName != tuple.Members[i].UniqueName)
                        {
                            tuplesAreEqual = false;
                            break;
                        }
                    }
                    if (tuplesAreEqual)
                    {
                        return kv;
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
                if (tuple.Members.Count != this._membersCount)
                {
                    throw new ArgumentException("The count of members of passed tuple does not match the count of members for this collection.", "tuple");
                }

                // Index-based loop because the matching entry is replaced in place through the
                // integer indexer.
                for (int i = 0; i < this.Count; i++)
                {
                    var kv = this[i];
                    var current = kv.Key;
                    bool tuplesAreEqual = true;
                    for (int j = 0; j < current.Members.Count; j++)
                    {
                        var currentMember = current.Members[j];
                        if (currentMember.UniqueName != tuple.Members[j].UniqueName)
                        {
                            tuplesAreEqual = false;
                            break;
                        }
                    }
                    if (tuplesAreEqual)
                    {
                        // The stored pair is replaced whole, so value may carry a different key
                        // tuple than the one searched for.
                        this[i] = value;
                        return;
                    }
                }
                throw new ArgumentException("Key not found.", "tuple");
            }
        }
    }
}
