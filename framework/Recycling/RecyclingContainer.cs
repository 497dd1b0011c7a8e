using System.Windows;

namespace Infragistics
{
    /// <summary>
    /// The part of a recycling container that <see cref="RecyclingManager"/> works with.
    /// </summary>
    internal interface IRecyclingContainer
    {
        FrameworkElement AttachedElement { get; set; }
        FrameworkElement CreateElement();
        void ElementAttached(FrameworkElement element);
        bool ElementReleasing(FrameworkElement element);
        void ElementReleased(FrameworkElement element);
    }

    /// <summary>
    /// A data object that is shown through an element of type <typeparamref name="T"/> lent to it by
    /// <see cref="RecyclingManager"/> while it is in view; the element goes back to its panel's pool
    /// when released and is reused for another container of the same type.
    /// </summary>
    public abstract class RecyclingContainer<T> : DependencyObjectNotifier, IRecyclingContainer
        where T : FrameworkElement
    {
        private T _element;

        /// <summary>
        /// Creates a new element for this container when the pool has none to reuse.
        /// </summary>
        protected abstract T CreateInstanceOfRecyclingElement();

        /// <summary>
        /// Called when an element has been lent to this container.
        /// </summary>
        protected virtual void OnElementAttached(T element)
        {
        }

        /// <summary>
        /// Called before the element is taken back; returning false keeps it on this container.
        /// </summary>
        protected virtual bool OnElementReleasing(T element)
        {
            return true;
        }

        /// <summary>
        /// Called after the element has been taken back.
        /// </summary>
        protected virtual void OnElementReleased(T element)
        {
        }

        FrameworkElement IRecyclingContainer.AttachedElement
        {
            get { return _element; }
            set { _element = (T)value; }
        }

        FrameworkElement IRecyclingContainer.CreateElement()
        {
            return this.CreateInstanceOfRecyclingElement();
        }

        void IRecyclingContainer.ElementAttached(FrameworkElement element)
        {
            this.OnElementAttached((T)element);
        }

        bool IRecyclingContainer.ElementReleasing(FrameworkElement element)
        {
            return this.OnElementReleasing((T)element);
        }

        void IRecyclingContainer.ElementReleased(FrameworkElement element)
        {
            this.OnElementReleased((T)element);
        }
    }
}
