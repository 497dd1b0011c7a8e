using System;

namespace Infragistics
{
    /// <summary>
    /// Data of the event a collection raises when a property of one of its items changes.
    /// </summary>
    public class ItemPropertyChangedEventArgs<T> : EventArgs
    {
        public ItemPropertyChangedEventArgs(T item, string propertyName)
        {
            this.Item = item;
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the item whose property changed.
        /// </summary>
        public T Item { get; private set; }

        /// <summary>
        /// Gets the name of the property that changed.
        /// </summary>
        public string PropertyName { get; private set; }
    }
}
