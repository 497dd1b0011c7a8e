/*
 * Provides a Collection<T> that raises CollectionChanged, and PropertyChanged for Count and
 * Item[], on insert, remove and clear. It adds range operations and SwapItems, which moves a group
 * of items to a target position. The Internal methods take a suppressMessages flag that is stored
 * in a shared field. Single-item steps read that field when they raise events, so a batch sets it
 * once and its per-item calls stay silent; each method sets it back to false when done. A second
 * field marks the collection busy while handlers run, and any change made from inside a handler
 * throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;


namespace Infragistics.Olap
{
    public class SwapCollection<T> : Collection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        #region [Fields]

        /// <summary>
        /// True only while an event handler is being invoked; CheckReentrancy reads it to block
        /// changes made from inside handlers.
        /// </summary>
        private bool _busy;

        /// <summary>
        /// Silence flag read by OnCollectionChanged and OnPropertyChanged(string); it is false when
        /// no batch operation is running.
        /// </summary>
        private bool _suppressMessages;

        private NotifyCollectionChangedEventHandler _collectionChangedEventHandler;

        private PropertyChangedEventHandler _propertyChangedEventHandler;

        #endregion //[Fields]


        #region [Constructors]

        public SwapCollection()
        {
        }

        /// <summary>
        /// Seeds the collection through AddRange, so each initial item goes through InsertItem and
        /// any overrides of it.
        /// </summary>
        public SwapCollection(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            this.AddRange(collection);
        }

        #endregion //[Constructors]


        #region [Overrides]

        protected override void ClearItems()
        {
            this.ClearItemsInternal(false);
        }

        /// <summary>
        /// InsertItemInternal clears the flag on return, so it is saved and restored here. Without
        /// this, only the first item of a suppressed range insert would be silent and the rest
        /// would raise events.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            bool suppressMessages = _suppressMessages;
            this.InsertItemInternal(index, item, suppressMessages);
            _suppressMessages = suppressMessages;
        }

        /// <summary>
        /// Does not set the flag, so a removal inside RemoveRangeInternal or SwapItemsInternal
        /// inherits their suppression. A plain Remove raises Count, Item[] and a Remove event with
        /// the old index.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            this.CheckReentrancy();
            // The item is read before removal so the event can report it.
            T removedItem = this[index];
            base.RemoveItem(index);
            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));
        }

        #endregion //[Overrides]


        #region [Public Methods]

        public void AddRange(IEnumerable<T> collection)
        {
            this.AddRangeInternal(collection, false);
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            this.InsertRangeInternal(index, collection, false);
        }

        public void RemoveRange(IEnumerable<T> collection)
        {
            this.RemoveRangeInternal(collection, false);
        }

        public void SwapItems(IEnumerable<T> items, int index)
        {
            this.SwapItemsInternal(items, index, false);
        }

        public void SwapItems(IEnumerable<T> items, T item)
        {
            this.SwapItemsInternal(items, item, false);
        }

        #endregion //[Public Methods]


        #region [Private Methods]

        private void CheckReentrancy()
        {
            if (this._busy)
            {
                throw new InvalidOperationException("SwapCollection is busy!");
            }
        }

        #endregion //[Private Methods]


        #region [Internal Methods]

        /// <summary>
        /// Appends by inserting at the current Count.
        /// </summary>
        protected internal void AddRangeInternal(IEnumerable<T> collection, bool suppressMessages)
        {
            _suppressMessages = suppressMessages;
            this.InsertRangeInternal(this.Count, collection, suppressMessages);
            _suppressMessages = false;
        }

        /// <summary>
        /// Raises a single Reset event rather than a Remove event for each item.
        /// </summary>
        protected internal void ClearItemsInternal(bool suppressMessages)
        {
            _suppressMessages = suppressMessages;
            this.CheckReentrancy();
            base.ClearItems();
            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            _suppressMessages = false;
        }

        protected internal void InsertItemInternal(int index, T item, bool suppressMessages)
        {
            _suppressMessages = suppressMessages;
            this.CheckReentrancy();
            base.InsertItem(index, item);
            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
            _suppressMessages = false;
        }

        /// <summary>
        /// Inserts the items in order starting at index, so they keep their sequence; inserting X,
        /// Y at 1 into A, B gives A, X, Y, B. An index equal to Count appends. Each item goes
        /// through the virtual InsertItem, so derived checks apply to each item.
        /// </summary>
        protected internal void InsertRangeInternal(int index, IEnumerable<T> collection, bool suppressMessages)
        {
            _suppressMessages = suppressMessages;
            if (collection == null)
                throw new ArgumentNullException("collection");

            if (index > this.Count)
                throw new ArgumentOutOfRangeException("index");

            // Inserting a collection into itself works from a snapshot, because enumerating the
            // live collection while inserting into it would invalidate the enumerator.
            if (collection == this)
            {
                var itemsToInsert = collection.ToArray();
                foreach (T item in itemsToInsert)
                {
                    this.InsertItem(index, item);
                    index++;
                }
            }
            else
            {
                foreach (T item in collection)
                {
                    this.InsertItem(index, item);
                    index++;
                }
            }
            _suppressMessages = false;
        }

        protected internal void RemoveInternal(T item, bool suppressMessages)
        {
            _suppressMessages = suppressMessages;
            // An item not in the collection is ignored.
            if (this.Contains(item))
            {
                this.RemoveItem(this.IndexOf(item));
            }
            _suppressMessages = false;
        }

        /// <summary>
        /// Removes the first equal occurrence of each listed item and returns only the items
        /// actually found; listing an item twice removes two equal occurrences if both exist. The
        /// input is copied first, so it may be this collection or a query over it.
        /// </summary>
        protected internal IEnumerable<T> RemoveRangeInternal(IEnumerable<T> collection, bool suppressMessages)
        {
            _suppressMessages = suppressMessages;
            List<T> removedItems = new List<T>();
            foreach (T item in collection.ToList())
            {
                if (this.Contains(item))
                {
                    removedItems.Add(item);
                    this.RemoveItem(this.IndexOf(item));
                }
            }
            _suppressMessages = false;
            return removedItems.AsEnumerable<T>();
        }

        /// <summary>
        /// Moves the given items so they sit just before the item now at index, or at the end when
        /// index equals Count, keeping their listed order. A dry run over copies of the contents
        /// first finds where each item sits, so the insertion point can be shifted for removals
        /// ahead of it. Example: in A,B,C,D,E, moving B,D to index 4 counts two items before the
        /// target; removal leaves A,C,E, the items are inserted at 2, and the result is A,C,B,D,E.
        /// </summary>
        protected internal void SwapItemsInternal(IEnumerable<T> items, int index, bool suppressMessages)
        {
            // Materialized once, because the sequence is walked three times and may be a query
            // over this collection that would change as items are removed.
            items = items.ToList();
            long minIndexFromItems = long.MaxValue;
            int countOfItems = 0;
            List<T> remaining = this.ToList();
            // positions holds the original index of each entry still in remaining and is kept
            // parallel to it as entries are removed.
            List<int> positions = Enumerable.Range(0, this.Count).ToList();

            foreach (T item in items)
            {
                // Mirrors RemoveRangeInternal, which removes the first remaining equal item, so
                // each removal is matched to its original position.
                int pos = remaining.IndexOf(item);
                if (pos > -1)
                {
                    // Items at or after the target do not move the insertion point when removed,
                    // so only those before it are counted.
                    if (positions[pos] < index)
                        countOfItems++;

                    minIndexFromItems = Math.Min(minIndexFromItems, positions[pos]);
                    remaining.RemoveAt(pos);
                    positions.RemoveAt(pos);
                }
            }

            // An out-of-range index leaves the collection untouched, since the dry run changed
            // only copies.
            if (index > -1 && index <= this.Count)
            {
                _suppressMessages = suppressMessages;
                // Removal and reinsertion run silently. Listed items that are not present are not
                // removed, but they are still inserted at the target.
                RemoveRangeInternal(items, true);
                int actualSwapIndex = index;
                // When the target lies after the first moved item, the removals ahead of it shift
                // the target left by countOfItems.
                if(index > minIndexFromItems)
                    actualSwapIndex = index - countOfItems;
                InsertRangeInternal(actualSwapIndex, items, true);
                _suppressMessages = false;

                // One Count, one Item[] and one Reset notification then report the whole move.
                this.OnPropertyChanged("Count");
                this.OnPropertyChanged("Item[]");
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Uses the current position of item as the target, and does nothing if item is absent.
        /// </summary>
        protected internal void SwapItemsInternal(IEnumerable<T> items, T item, bool suppressMessages)
        {
            if (this.Contains(item))
            {
                int index = this.IndexOf(item);
                this.SwapItemsInternal(items, index, suppressMessages);
            }
        }

        #endregion //[Internal Methods]


        #region [INotifyCollectionChanged Members]

        /// <summary>
        /// The accessors store handlers in a private delegate so that OnCollectionChanged can mark
        /// the collection busy around the call.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                this._collectionChangedEventHandler += value;
            }
            remove
            {
                this._collectionChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// Sets busy even when the event is suppressed, and the finally block clears it if a
        /// handler throws.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this._collectionChangedEventHandler != null)
            {
                this._busy = true;
                try
                {
                    if (!_suppressMessages)
                        this._collectionChangedEventHandler(this, e);
                }
                finally
                {
                    this._busy = false;
                }
            }
        }

        #endregion

        #region [INotifyPropertyChanged Members]

        /// <summary>
        /// The protected event and the explicit INotifyPropertyChanged event share one delegate, so
        /// subclass and binding subscribers are notified together.
        /// </summary>
        protected event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._propertyChangedEventHandler += value;
            }
            remove
            {
                this._propertyChangedEventHandler -= value;
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                this._propertyChangedEventHandler += value;
            }
            remove
            {
                this._propertyChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// Unlike OnCollectionChanged, this overload does not check suppression; the string
        /// overload does that before calling it.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this._propertyChangedEventHandler != null)
            {
                this._busy = true;
                try
                {
                    this._propertyChangedEventHandler(this, e);
                }
                finally
                {
                    this._busy = false;
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (!_suppressMessages)
                this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
