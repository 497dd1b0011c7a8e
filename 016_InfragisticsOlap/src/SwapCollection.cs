using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents a dynamic data collection that provides notifications when items get added, removed, or when the whole list is refreshed.
    /// </summary>
    /// <typeparam name="T">The type of the elements in the collection.</typeparam>
    /// <remarks>
    /// <para class="body">
    /// The SwapCollection(Of T) implements the INotifyCollectionChanged interface, which exposes 
    /// the CollectionChanged event that causes handlers to be called when changes to the collection 
    /// occur. The SwapCollection(Of T) also provides the following methods that are not available 
    /// by default: AddRange, RemoveRange, SwapItems.
    /// </para>
    /// </remarks>
    public class SwapCollection<T> : Collection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// Occurs when an item is added to or removed from or moved within the collection or when the whole list is refreshed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { _collectionChangedEventHandler += value; }
            remove { _collectionChangedEventHandler -= value; }
        }

        /// <summary>
        /// Occurs when an item is adding to, removing from or moving within the collection or when the whole list is refreshing, but before the change is processed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanging
        {
            add { _collectionChangingEventHandler += value; }
            remove { _collectionChangingEventHandler -= value; }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        protected event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChangedEventHandler += value; }
            remove { _propertyChangedEventHandler -= value; }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChangedEventHandler += value; }
            remove { _propertyChangedEventHandler -= value; }
        }

        #endregion Events

        #region Class Overrides

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            ClearItemsInternal(false);
        }
        /// <summary>
        /// Inserts an element into the collection at the specified index.
        /// </summary>
        /// <param name="item">The object to insert.</param>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        protected override void InsertItem(int index, T item)
        {
            bool suppressMessages = this.SuppressMessages;
            InsertItemInternal(index, item, suppressMessages);
            this.SuppressMessages = suppressMessages;
        }
        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            // Reentrancy is checked before anything is raised, so a handler of CollectionChanged
            // or PropertyChanged that tries to change this collection throws instead of nesting a
            // second change.
            CheckReentrancy();
            T removedItem = this[index];

            // Handlers of CollectionChanging can set CancelCollectionChanging to veto the removal.
            // In that case nothing is removed and no Count, Item[] or CollectionChanged
            // notification follows.
            OnCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));
            // This override resets CancelCollectionChanging afterwards, so a veto applies only
            // to this removal.
            if (!CancelCollectionChanging)
            {
                base.RemoveItem(index);

                OnPropertyChanged("Count");
                OnPropertyChanged("Item[]");
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));
            }

            CancelCollectionChanging = false;
        }

        #endregion Class Overrides

        #region Events Invocation

        /// <summary>
        /// Raises the <see cref="SwapCollection&lt;T&gt;.PropertyChanged"/> event with the provided arguments.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            var handler = this._propertyChangedEventHandler;
            
            if (handler != null)
            {
                // _busy is set only while handlers run, so CheckReentrancy rejects changes made
                // from inside a handler. The finally block clears it even when a handler throws.
                this._busy = true;
                try
                {
                    handler(this, e);
                }
                finally
                {
                    this._busy = false;
                }
            }
        }
        /// <summary>
        /// Raises the <see cref="SwapCollection&lt;T&gt;.CollectionChanged"/> event with the provided arguments.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        /// <remarks>If the <see cref="SwapCollection&lt;T&gt;.SuppressMessages"/> property is set to true then no event is raised by this method.</remarks>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = this._collectionChangedEventHandler;
            
            if (handler != null)
            {
                this._busy = true;
                try
                {
                    // The flag is checked inside the busy window, so the handler is skipped while
                    // SuppressMessages is on but _busy is still set and cleared.
                    if (!this.SuppressMessages)
                    {
                        handler(this, e);
                    }
                }
                finally
                {
                    this._busy = false;
                }
            }
        }
        /// <summary>
        /// Raises the <see cref="SwapCollection&lt;T&gt;.CollectionChanging"/> event with the provided arguments.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        /// <remarks>If the <see cref="SwapCollection&lt;T&gt;.SuppressMessages"/> property is set to true then no event is raised by this method.</remarks>
        protected virtual void OnCollectionChanging(NotifyCollectionChangedEventArgs e)
        {
            // CollectionChanging is raised without setting _busy, so its handlers are not blocked
            // by CheckReentrancy the way CollectionChanged handlers are.
            var handler = _collectionChangingEventHandler;
            if (handler != null)
                if (SuppressMessages == false)
                    handler(this, e);
        }

        #endregion Events Invocation

        #region Methods

        #region Public Methods

        /// <summary>
        /// Appends the items of the specified collection to the end of the collection.
        /// </summary>
        /// <param name="collection">The collection whose items should be appended to the end of the collection. The collection itself cannot be null, but it can be empty and can contain null items if type T is a reference type.</param>
        public void AddRange(IEnumerable<T> collection)
        {
            AddRangeInternal(collection, false);
        }

        /// <summary>
        /// Inserts the items of the specified collection into the collection at a specified index position. 
        /// Inserting makes room for the inserted items and increments the indices of subsequent items by the number of inserted items.
        /// </summary>
        /// <param name="index">The zero-based index at which the new items should be inserted.</param>
        /// <param name="collection">The collection whose items should be inserted into the collection. The collection itself cannot be null, but it can be empty and can contain null items if type T is a reference type.</param>
        public void InsertRange(int index, IEnumerable<T> collection)
        {
            InsertRangeInternal(index, collection, false);
        }

        /// <summary>
        /// Removes the specified items from the collection.
        /// </summary>
        /// <param name="collection">An enumerable of objects to remove from the collection.</param>
        /// <remarks>Removing an item the collection does not contain will have no effect.</remarks>
        public void RemoveRange(IEnumerable<T> collection)
        {
            RemoveRangeInternal(collection, false);
        }

        /// <summary>
        /// Reorders the collection by moving the specified items at the specified position in the collection.
        /// </summary>
        /// <param name="items">The items that should be moved at the new position.</param>
        /// <param name="index">The zero-based index at which the items should be moved.</param>
        /// <remarks>If some of the items is not a member of the collection or the specified index is out of range, then no reordering operations will be performed.</remarks>
        public void SwapItems(IEnumerable<T> items, int index)
        {
            SwapItemsInternal(items, index, false);
        }

        /// <summary>
        /// Reorders the collection moving the specified items in the position of the specified item.
        /// </summary>
        /// <param name="items">The items that should be moved at the new position.</param>
        /// <param name="item">Specifies the item in whose position the specified items should be moved.</param>
        /// <remarks>If some of the items or the specified item is not a member of the collection, then no reordering operations will be performed.</remarks>
        public void SwapItems(IEnumerable<T> items, T item)
        {
            SwapItemsInternal(items, item, false);
        }

        #endregion Public Methods

        #region Protected Methods

        protected internal void AddRangeInternal(IEnumerable<T> collection, bool suppressMessages)
        {
            // SuppressMessages is an instance flag shared with InsertRange and each InsertItem. It
            // is switched off again only after the whole range is in, and an exception part-way
            // leaves it at its current value.
            this.SuppressMessages = suppressMessages;

            this.InsertRangeInternal(this.Count, collection, suppressMessages);

            this.SuppressMessages = false;
        }

        /// <summary>
        /// Every event of a clear is a Reset. The cancel and suppress flags are reset afterwards
        /// whether or not the clear was cancelled.
        /// </summary>
        protected internal void ClearItemsInternal(bool suppressMessages)
        {
            this.SuppressMessages = suppressMessages;

            CheckReentrancy();

            this.OnCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if (!this.CancelCollectionChanging)
            {
                base.ClearItems();

                this.OnPropertyChanged("Count");
                this.OnPropertyChanged("Item[]");
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            this.CancelCollectionChanging = false;
            this.SuppressMessages = false;
        }

        /// <summary>
        /// Each call clears CancelCollectionChanging and SuppressMessages when it finishes, so
        /// InsertItem passes the current suppress flag on and sets it again afterwards.
        /// </summary>
        protected internal void InsertItemInternal(int index, T item, bool suppressMessages)
        {
            this.SuppressMessages = suppressMessages;

            CheckReentrancy();

            this.OnCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
            if (!this.CancelCollectionChanging)
            {
                base.InsertItem(index, item);
                this.OnPropertyChanged("Count");
                this.OnPropertyChanged("Item[]");
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
            }

            this.CancelCollectionChanging = false;
            this.SuppressMessages = false;
        }

        protected internal void InsertRangeInternal(int index, IEnumerable<T> collection, bool suppressMessages)
        {
            this.SuppressMessages = suppressMessages;

            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // Index equal to Count is allowed and means append. Negative values are not checked
            // here and reach the base insert.
            if (index > this.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // Inserting a collection into itself would change it while it is being enumerated, so
            // it is copied to an array first. For example, with [a, b] and index 2 the result is
            // [a, b, a, b].
            if (object.ReferenceEquals(collection, this))
            {
                T[] items = collection.ToArray();
                foreach (var item in items)
                {
                    // The index is advanced after each item so the inserted items keep their
                    // source order instead of being reversed.
                    InsertItem(index, item);
                    index++;
                }
            }
            else
            {
                foreach (var item in collection)
                {
                    InsertItem(index, item);
                    index++;
                }
            }

            this.SuppressMessages = false;
        }

        protected internal void RemoveInternal(T item, bool suppressMessages)
        {
            this.SuppressMessages = suppressMessages;

            // Only the first match is removed. An item that is not present is ignored silently.
            if (base.Contains(item))
            {
                this.RemoveItem(base.IndexOf(item));
            }

            this.SuppressMessages = false;
        }

        protected internal IEnumerable<T> RemoveRangeInternal(IEnumerable<T> collection, bool suppressMessages)
        {
            this.SuppressMessages = suppressMessages;

            // Only the items that were actually removed are returned, in the order they were found
            // in the argument. An item listed twice is removed twice if the collection holds it
            // twice.
            List<T> items = new List<T>();
            foreach (var item in collection.ToList())
            {
                if (base.Contains(item))
                {
                    items.Add(item);
                    this.RemoveItem(base.IndexOf(item));
                }
            }

            this.SuppressMessages = false;

            return items.AsEnumerable();
        }

        /// <summary>
        /// The items are removed and then inserted again in front of the item that was at the given
        /// index. The result is announced as one Reset, even when suppressMessages is true.
        /// </summary>
        protected internal void SwapItemsInternal(IEnumerable<T> items, int index, bool suppressMessages)
        {
            items = items.ToArray();
            if (items.Any(i => !Contains(i)))
            {
                return;
            }

            long minItemsIndex = long.MaxValue;
            // itemsCount ends as the number of moved items that sat before the target index.
            // That number is how far the target slides left after the removal.
            int itemsCount = 0;
            // Each item is matched to the position RemoveRangeInternal takes it from, so an item
            // listed twice is counted only as often as the collection holds it.
            List<T> remaining = this.ToList();
            List<int> positions = Enumerable.Range(0, this.Count).ToList();

            foreach (var item in items)
            {
                int position = remaining.IndexOf(item);
                if (position > -1)
                {
                    int indexOfItem = positions[position];
                    remaining.RemoveAt(position);
                    positions.RemoveAt(position);
       
                    // Items at or after the target do not shift it, so only those before it count.
                    if (indexOfItem < index)
                    {
                        itemsCount++;
                    }
                    
                    // minItemsIndex stays long.MaxValue when none of the items is present, and
                    // then the index is not adjusted.
                    minItemsIndex = Math.Min(minItemsIndex, indexOfItem);
                }
            }

            // An out-of-range index is ignored without an exception, and nothing is removed or
            // raised.
            if (index > -1 && index <= this.Count)
            {
                // RemoveRange when called with suppress argument set to true will automatically suppress the CollectionChanged event.
                RemoveRangeInternal(items, suppressMessages);

                int insertIndex = index;

                // Example: in [a, b, c, d], moving {a} to index 3 gives itemsCount 1 and an insert
                // index of 2, so the result is [b, c, a, d].
                if (index > minItemsIndex)
                {
                    insertIndex = index - itemsCount;
                }

                // InsertRange when called with suppress argument set to true will automatically suppress the CollectionChanged event.
                InsertRangeInternal(insertIndex, items, suppressMessages);

                OnPropertyChanged("Count");
                OnPropertyChanged("Item[]");
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected internal void SwapItemsInternal(IEnumerable<T> items, T item, bool suppressMessages)
        {
            // An item that is not in the collection is ignored without an exception.
            if (base.Contains(item))
            {
                int indexOfItem = base.IndexOf(item);
                SwapItemsInternal(items, indexOfItem, suppressMessages);
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Checks if collection is already in the process of being modified.
        /// </summary>
        private void CheckReentrancy()
        {
            if (this._busy)
            {
                throw new InvalidOperationException("SwapCollection is busy!");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (!this.SuppressMessages)
                this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #endregion Private Methods

        #endregion Methods

        #region Constructors & Initializers

        public SwapCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the 'SwapCollection' class.
        /// </summary>
        /// <param name="collection">Collection to be copied in the initialized instance of the 'SwapCollection' class.</param>
        public SwapCollection(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            // Goes through AddRange and InsertItem, so a derived InsertItem override already runs
            // while the constructor executes.
            this.AddRange(collection);
        }		
        #endregion Constructors & Initializers

        #region Private members
        private bool _busy;

        private PropertyChangedEventHandler _propertyChangedEventHandler;
        private NotifyCollectionChangedEventHandler _collectionChangedEventHandler;
        private NotifyCollectionChangedEventHandler _collectionChangingEventHandler;
        #endregion
        
        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether whether a collection changing operation should be cancelled.
        /// </summary>
        public bool CancelCollectionChanging { get; set; }

        #endregion Public Properties

        #region Protected Properties

        /// <summary>
        /// Controls whether events would be raised when a collection change operation is performed.
        /// </summary>
        protected bool SuppressMessages { get; private set; }

        #endregion Protected Properties

        #endregion Properties 
    }
}
