using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Collections
{
    /// <summary>
    /// A list of <typeparamref name="T"/> that raises <see cref="CollectionChanged"/> for every
    /// change, calls <see cref="OnItemAdded"/>/<see cref="OnItemRemoved"/> for each item that enters
    /// or leaves it, and raises <see cref="ItemPropertyChanged"/> when an item that implements
    /// <see cref="INotifyPropertyChanged"/> changes.
    /// </summary>
    /// <remarks>
    /// A derived collection may fill itself lazily: it overrides <see cref="GetCount"/> to give the
    /// logical count and <see cref="GetItem"/> to create an item on first access, storing it with
    /// <see cref="AddItemSilently"/>. <see cref="GetItem"/> returns the default value for a position
    /// that holds nothing yet.
    /// </remarks>
    public class CollectionBase<T> : IList<T>, ICollectionBase, INotifyPropertyChanged
    {
        private readonly List<T> _items = new List<T>();

        /// <summary>
        /// Occurs when an item is added or removed, or the collection is cleared.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Occurs when a property of an item changes.
        /// </summary>
        public event EventHandler<ItemPropertyChangedEventArgs<T>> ItemPropertyChanged;

        /// <summary>
        /// Occurs when a property of the collection (Count, the indexer) changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the stored items.
        /// </summary>
        protected IList<T> Items
        {
            get { return _items; }
        }

        #region Public members

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        public int Count
        {
            get { return this.GetCount(); }
        }

        /// <summary>
        /// Gets or sets the item at the index. A lazy collection hands out an item past its count
        /// too (the pivot grid's rows and columns make one without a result).
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (index < 0)
                    throw new ArgumentOutOfRangeException("index");

                return this.GetItem(index);
            }
            set
            {
                this.ReplaceItem(index, value);
            }
        }

        public void Add(T item)
        {
            this.InsertItem(_items.Count, item);
        }

        public void Insert(int index, T item)
        {
            this.InsertItem(index, item);
        }

        public bool Remove(T item)
        {
            int index = this.IndexOf(item);
            if (index < 0)
                return false;

            this.RemoveItem(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            this.RemoveItem(index);
        }

        /// <summary>
        /// Removes all items.
        /// </summary>
        public virtual void Clear()
        {
            this.ResetItems();
        }

        public int IndexOf(T item)
        {
            // Items are matched by identity when they are DependencyObjects (WPF seals their
            // Equals as identity; Mono's WindowsBase, which the tests run on, leaves it unimplemented).
            if (item is DependencyObject)
                return _items.FindIndex(i => ReferenceEquals(i, item));

            return _items.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return this.IndexOf(item) >= 0;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            int count = this.GetCount();
            for (int i = 0; i < count; i++)
                array[arrayIndex + i] = this.GetItem(i);
        }

        public IEnumerator<T> GetEnumerator()
        {
            int count = this.GetCount();
            for (int i = 0; i < count; i++)
                yield return this.GetItem(i);
        }

        /// <summary>
        /// Releases the items: stops listening to them and empties the collection.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion // Public members

        #region Protected members

        /// <summary>
        /// Returns the item at the index, or the default value when that position holds nothing yet.
        /// </summary>
        protected virtual T GetItem(int index)
        {
            return index < _items.Count ? _items[index] : default(T);
        }

        /// <summary>
        /// Returns the number of items.
        /// </summary>
        protected virtual int GetCount()
        {
            return _items.Count;
        }

        /// <summary>
        /// Inserts an item and raises the notifications.
        /// </summary>
        protected virtual void InsertItem(int index, T item)
        {
            _items.Insert(index, item);
            this.OnItemAdded(index, item);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        /// <summary>
        /// Removes the item at the index and raises the notifications.
        /// </summary>
        protected virtual void RemoveItem(int index)
        {
            T item = _items[index];
            _items.RemoveAt(index);
            this.OnItemRemoved(index, item);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        /// <summary>
        /// Replaces the item at the index and raises the notifications.
        /// </summary>
        protected virtual void ReplaceItem(int index, T item)
        {
            T oldItem = _items[index];
            _items[index] = item;
            this.OnItemRemoved(index, oldItem);
            this.OnItemAdded(index, item);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem, index));
        }

        /// <summary>
        /// Removes all items, calling <see cref="OnItemRemoved"/> for each, and raises a reset.
        /// </summary>
        protected virtual void ResetItems()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                T item = _items[i];
                _items.RemoveAt(i);
                this.OnItemRemoved(i, item);
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Stores an item at the index without any notification. An index past the stored items
        /// leaves the positions between empty; an empty position is filled; otherwise the item is
        /// inserted.
        /// </summary>
        protected void AddItemSilently(int index, T item)
        {
            if (index >= _items.Count)
            {
                while (_items.Count < index)
                    _items.Add(default(T));

                _items.Add(item);
            }
            else if (_items[index] == null)
            {
                _items[index] = item;
            }
            else
            {
                _items.Insert(index, item);
            }
        }

        /// <summary>
        /// Removes the item at the index without any notification.
        /// </summary>
        protected void RemoveItemSilently(int index)
        {
            _items.RemoveAt(index);
        }

        /// <summary>
        /// Called after an item has entered the collection.
        /// </summary>
        protected virtual void OnItemAdded(int index, T item)
        {
            INotifyPropertyChanged notifier = item as INotifyPropertyChanged;
            if (notifier != null)
                notifier.PropertyChanged += this.Item_PropertyChanged;
        }

        /// <summary>
        /// Called after an item has left the collection.
        /// </summary>
        protected virtual void OnItemRemoved(int index, T item)
        {
            INotifyPropertyChanged notifier = item as INotifyPropertyChanged;
            if (notifier != null)
                notifier.PropertyChanged -= this.Item_PropertyChanged;
        }

        /// <summary>
        /// Raises <see cref="CollectionChanged"/>, then <see cref="PropertyChanged"/> for Count and the indexer.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handler = this.CollectionChanged;
            if (handler != null)
                handler(this, e);

            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");
        }

        /// <summary>
        /// Raises <see cref="ItemPropertyChanged"/>.
        /// </summary>
        protected virtual void OnItemPropertyChanged(T item, string propertyName)
        {
            EventHandler<ItemPropertyChangedEventArgs<T>> handler = this.ItemPropertyChanged;
            if (handler != null)
                handler(this, new ItemPropertyChangedEventArgs<T>(item, propertyName));
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stops listening to the items and empties the collection, without notifications.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            foreach (T item in _items)
            {
                INotifyPropertyChanged notifier = item as INotifyPropertyChanged;
                if (notifier != null)
                    notifier.PropertyChanged -= this.Item_PropertyChanged;
            }

            _items.Clear();
        }

        #endregion // Protected members

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnItemPropertyChanged((T)sender, e.PropertyName);
        }

        #region Explicit interface members

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        int IList.Add(object value)
        {
            this.Add((T)value);
            return _items.Count - 1;
        }

        bool IList.Contains(object value)
        {
            return value is T && this.Contains((T)value);
        }

        int IList.IndexOf(object value)
        {
            return value is T ? this.IndexOf((T)value) : -1;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            if (value is T)
                this.Remove((T)value);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            int count = this.GetCount();
            for (int i = 0; i < count; i++)
                array.SetValue(this.GetItem(i), index + i);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        #endregion // Explicit interface members
    }
}
