using System.Collections.ObjectModel;
using System.Windows;

namespace Infragistics
{
    /// <summary>
    /// The EventTriggers attached property: the event triggers placed on an object. Nothing in this
    /// project places one; the pivot grid's drop area detaches and clears them from drag sources.
    /// </summary>
    public static class XamTriggers
    {
        /// <summary>
        /// Identifies the EventTriggers attached property.
        /// </summary>
        public static readonly DependencyProperty EventTriggersProperty =
            DependencyProperty.RegisterAttached("EventTriggers", typeof(XamEventTriggerCollection), typeof(XamTriggers), null);

        /// <summary>
        /// Gets the triggers placed on the object, or null.
        /// </summary>
        public static XamEventTriggerCollection GetEventTriggers(DependencyObject obj)
        {
            return (XamEventTriggerCollection)obj.GetValue(EventTriggersProperty);
        }
    }

    /// <summary>
    /// The event triggers placed on one object.
    /// </summary>
    public class XamEventTriggerCollection : ObservableCollection<XamEventTriggerBase>
    {
    }

    /// <summary>
    /// An event trigger: it listens to an event of the object it is placed on until detached.
    /// </summary>
    public abstract class XamEventTriggerBase : DependencyObject
    {
        /// <summary>
        /// Stops listening.
        /// </summary>
        public abstract void Detach();
    }
}
