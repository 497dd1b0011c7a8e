using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;

namespace Infragistics
{
    /// <summary>
    /// The EventTriggers attached property: event triggers placed on an object, each listening to
    /// an event of that object while it is in the collection.
    /// </summary>
    public static class XamTriggers
    {
        /// <summary>
        /// Identifies the EventTriggers attached property.
        /// </summary>
        public static readonly DependencyProperty EventTriggersProperty =
            DependencyProperty.RegisterAttached("EventTriggers", typeof(XamEventTriggerCollection), typeof(XamTriggers),
                new PropertyMetadata(null, OnEventTriggersChanged));

        /// <summary>
        /// Gets the triggers placed on the object, creating the collection on first use.
        /// </summary>
        public static XamEventTriggerCollection GetEventTriggers(DependencyObject obj)
        {
            XamEventTriggerCollection triggers = (XamEventTriggerCollection)obj.GetValue(EventTriggersProperty);
            if (triggers == null)
            {
                triggers = new XamEventTriggerCollection();
                obj.SetValue(EventTriggersProperty, triggers);
            }

            return triggers;
        }

        /// <summary>
        /// Sets the triggers placed on the object.
        /// </summary>
        public static void SetEventTriggers(DependencyObject obj, XamEventTriggerCollection value)
        {
            obj.SetValue(EventTriggersProperty, value);
        }

        private static void OnEventTriggersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamEventTriggerCollection oldTriggers = e.OldValue as XamEventTriggerCollection;
            if (oldTriggers != null)
                oldTriggers.Owner = null;

            XamEventTriggerCollection newTriggers = e.NewValue as XamEventTriggerCollection;
            if (newTriggers != null)
                newTriggers.Owner = d;
        }
    }

    /// <summary>
    /// The event triggers placed on one object.
    /// </summary>
    public class XamEventTriggerCollection : ObservableCollection<XamEventTriggerBase>
    {
        private DependencyObject _owner;

        internal DependencyObject Owner
        {
            get { return _owner; }
            set
            {
                if (_owner == value)
                    return;

                foreach (XamEventTriggerBase trigger in this)
                    trigger.Detach();

                _owner = value;

                if (_owner != null)
                {
                    foreach (XamEventTriggerBase trigger in this)
                        trigger.Attach(_owner);
                }
            }
        }

        protected override void InsertItem(int index, XamEventTriggerBase item)
        {
            base.InsertItem(index, item);
            if (_owner != null && item != null)
                item.Attach(_owner);
        }

        protected override void SetItem(int index, XamEventTriggerBase item)
        {
            this[index].Detach();
            base.SetItem(index, item);
            if (_owner != null && item != null)
                item.Attach(_owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (XamEventTriggerBase trigger in this)
                trigger.Detach();

            base.ClearItems();
        }
    }

    /// <summary>
    /// Listens to the event named by <see cref="EventName"/> of the object it is attached to and
    /// runs <see cref="OnEvent"/> each time it fires.
    /// </summary>
    public abstract class XamEventTriggerBase : DependencyObject
    {
        private static readonly MethodInfo HandlerMethod =
            typeof(XamEventTriggerBase).GetMethod("HandleEvent", BindingFlags.Instance | BindingFlags.NonPublic);

        private EventInfo _eventInfo;
        private Delegate _handler;

        /// <summary>
        /// Gets or sets the name of the event that fires the trigger.
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// Gets the object the trigger listens to.
        /// </summary>
        public DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Starts listening to the object's event.
        /// </summary>
        public void Attach(DependencyObject obj)
        {
            this.Detach();
            if (obj == null)
                return;

            this.AssociatedObject = obj;

            if (string.IsNullOrEmpty(this.EventName))
                return;

            _eventInfo = obj.GetType().GetEvent(this.EventName, BindingFlags.Instance | BindingFlags.Public);
            if (_eventInfo == null)
                throw new InvalidOperationException(string.Format("{0} has no event named {1}.", obj.GetType(), this.EventName));

            _handler = Delegate.CreateDelegate(_eventInfo.EventHandlerType, this, HandlerMethod);
            _eventInfo.AddEventHandler(obj, _handler);
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Detach()
        {
            if (_eventInfo != null && this.AssociatedObject != null)
                _eventInfo.RemoveEventHandler(this.AssociatedObject, _handler);

            _eventInfo = null;
            _handler = null;
            this.AssociatedObject = null;
        }

        /// <summary>
        /// Called each time the event fires.
        /// </summary>
        protected abstract void OnEvent(object sender, EventArgs e);

        private void HandleEvent(object sender, EventArgs e)
        {
            this.OnEvent(sender, e);
        }
    }
}
