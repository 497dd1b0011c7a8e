using System;
using System.Windows;

namespace Infragistics.DragDrop
{
    /// <summary>
    /// Makes the element it is placed on (<see cref="DragDropManager.DragSourceProperty"/>) draggable
    /// with the left mouse button, and reports the drag through its events.
    /// </summary>
    public class DragSource : DependencyObject
    {
        /// <summary>
        /// Gets or sets whether the element can be dragged.
        /// </summary>
        public bool IsDraggable { get; set; } = true;

        /// <summary>
        /// Gets or sets the data carried by the drag; the dragged element's DataContext when not set.
        /// </summary>
        public object DataObject { get; set; }

        /// <summary>
        /// Occurs when a drag starts; setting Cancel stops it.
        /// </summary>
        public event EventHandler<DragDropStartEventArgs> DragStart;

        /// <summary>
        /// Occurs when the dragged element enters a drop target.
        /// </summary>
        public event EventHandler<DragDropEventArgs> DragEnter;

        /// <summary>
        /// Occurs when the dragged element leaves a drop target.
        /// </summary>
        public event EventHandler<DragDropEventArgs> DragLeave;

        /// <summary>
        /// Occurs while the dragged element moves over a drop target.
        /// </summary>
        public event EventHandler<DragDropEventArgs> DragOver;

        /// <summary>
        /// Occurs when the element is dropped on a drop target.
        /// </summary>
        public event EventHandler<DropEventArgs> Drop;

        /// <summary>
        /// Occurs when the drag ends without a drop target.
        /// </summary>
        public event EventHandler<DragDropEventArgs> DragCancel;

        /// <summary>
        /// Occurs when the drag has ended, dropped or not.
        /// </summary>
        public event EventHandler<DragDropEventArgs> DragEnd;

        internal void OnDragStart(DragDropStartEventArgs e) { Raise(this, this.DragStart, e); }
        internal void OnDragEnter(DragDropEventArgs e) { Raise(this, this.DragEnter, e); }
        internal void OnDragLeave(DragDropEventArgs e) { Raise(this, this.DragLeave, e); }
        internal void OnDragOver(DragDropEventArgs e) { Raise(this, this.DragOver, e); }
        internal void OnDrop(DropEventArgs e) { Raise(this, this.Drop, e); }
        internal void OnDragCancel(DragDropEventArgs e) { Raise(this, this.DragCancel, e); }
        internal void OnDragEnd(DragDropEventArgs e) { Raise(this, this.DragEnd, e); }

        internal static void Raise<T>(object sender, EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                handler(sender, e);
        }
    }

    /// <summary>
    /// Makes the element it is placed on (<see cref="DragDropManager.DropTargetProperty"/>) accept
    /// dragged elements, and reports them through its events.
    /// </summary>
    public class DropTarget : DependencyObject
    {
        /// <summary>
        /// Gets or sets whether the element accepts drops.
        /// </summary>
        public bool IsDropTarget { get; set; } = true;

        public event EventHandler<DragDropEventArgs> DragEnter;
        public event EventHandler<DragDropEventArgs> DragLeave;
        public event EventHandler<DragDropEventArgs> DragOver;
        public event EventHandler<DropEventArgs> Drop;

        internal void OnDragEnter(DragDropEventArgs e) { DragSource.Raise(this, this.DragEnter, e); }
        internal void OnDragLeave(DragDropEventArgs e) { DragSource.Raise(this, this.DragLeave, e); }
        internal void OnDragOver(DragDropEventArgs e) { DragSource.Raise(this, this.DragOver, e); }
        internal void OnDrop(DropEventArgs e) { DragSource.Raise(this, this.Drop, e); }
    }

    /// <summary>
    /// Data of a drag-and-drop event.
    /// </summary>
    public class DragDropEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the element being dragged.
        /// </summary>
        public UIElement DragSource { get; internal set; }

        /// <summary>
        /// Gets the drop target element under the mouse, if any.
        /// </summary>
        public UIElement DropTarget { get; internal set; }

        /// <summary>
        /// Gets the data carried by the drag.
        /// </summary>
        public object Data { get; internal set; }

        /// <summary>
        /// Gets the mouse position relative to the element given.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return System.Windows.Input.Mouse.GetPosition(relativeTo);
        }
    }

    /// <summary>
    /// Data of <see cref="DragSource.DragStart"/>.
    /// </summary>
    public class DragDropStartEventArgs : DragDropEventArgs
    {
        /// <summary>
        /// Gets or sets whether the drag is refused.
        /// </summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Data of a drop.
    /// </summary>
    public class DropEventArgs : DragDropEventArgs
    {
    }
}
