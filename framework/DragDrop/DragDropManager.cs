using System.Windows;

namespace Infragistics.DragDrop
{
    /// <summary>
    /// The DragSource attached property: the drag source placed on an element. Nothing in this
    /// project places one; the pivot grid's drop area looks for them and clears them.
    /// </summary>
    public static class DragDropManager
    {
        /// <summary>
        /// Identifies the DragSource attached property.
        /// </summary>
        public static readonly DependencyProperty DragSourceProperty =
            DependencyProperty.RegisterAttached("DragSource", typeof(DragSource), typeof(DragDropManager), null);

        public static DragSource GetDragSource(DependencyObject element)
        {
            return (DragSource)element.GetValue(DragSourceProperty);
        }

        public static void SetDragSource(DependencyObject element, DragSource value)
        {
            element.SetValue(DragSourceProperty, value);
        }
    }

    /// <summary>
    /// A drag source: it carries the event triggers (<see cref="XamTriggers"/>) of a draggable element.
    /// </summary>
    public class DragSource : DependencyObject
    {
    }
}
