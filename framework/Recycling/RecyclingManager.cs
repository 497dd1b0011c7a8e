using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics
{
    /// <summary>
    /// Lends elements to recycling containers shown in a panel. Each panel keeps the elements it
    /// has created as children; a released element stays a child and waits in the panel's pool for
    /// the next container of the same container type.
    /// </summary>
    public class RecyclingManager
    {
        private static readonly RecyclingManager _manager = new RecyclingManager();

        private readonly ConditionalWeakTable<Panel, PanelPool> _pools = new ConditionalWeakTable<Panel, PanelPool>();

        private RecyclingManager()
        {
        }

        /// <summary>
        /// Gets the manager.
        /// </summary>
        public static RecyclingManager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// Gives the container an element in the panel: one released earlier by a container of the
        /// same type, else a new one that becomes a child of the panel. Nothing happens when the
        /// container already has an element.
        /// </summary>
        /// <returns>The container's element.</returns>
        public FrameworkElement AttachElement(DependencyObject container, Panel panel)
        {
            IRecyclingContainer recycling = GetContainer(container);
            if (recycling.AttachedElement != null)
                return recycling.AttachedElement;

            PanelPool pool = _pools.GetValue(panel, p => new PanelPool());
            Type key = container.GetType();
            FrameworkElement element = null;

            List<FrameworkElement> available;
            if (pool.Available.TryGetValue(key, out available) && available.Count > 0)
            {
                element = available[available.Count - 1];
                available.RemoveAt(available.Count - 1);
                pool.RecentlyAvailable.Remove(element);
            }
            else
            {
                element = recycling.CreateElement();
                if (element == null)
                    return null;

                if (!panel.Children.Contains(element))
                    panel.Children.Add(element);
            }

            recycling.AttachedElement = element;
            recycling.ElementAttached(element);
            return element;
        }

        /// <summary>
        /// Takes the container's element back into the panel's pool, unless the container refuses.
        /// </summary>
        /// <returns>False when the container kept its element; true otherwise.</returns>
        public bool ReleaseElement(DependencyObject container, Panel panel)
        {
            IRecyclingContainer recycling = GetContainer(container);
            FrameworkElement element = recycling.AttachedElement;
            if (element == null)
                return true;

            if (!recycling.ElementReleasing(element))
                return false;

            recycling.AttachedElement = null;

            PanelPool pool = _pools.GetValue(panel, p => new PanelPool());
            Type key = container.GetType();
            List<FrameworkElement> available;
            if (!pool.Available.TryGetValue(key, out available))
            {
                available = new List<FrameworkElement>();
                pool.Available.Add(key, available);
            }

            available.Add(element);
            pool.RecentlyAvailable.Add(element);

            recycling.ElementReleased(element);
            return true;
        }

        /// <summary>
        /// Returns the elements of the panel released since they were last reported and not reused
        /// since, which the panel moves out of view.
        /// </summary>
        /// <param name="panel">The panel.</param>
        /// <param name="keep">True to report them again next time; false to report each once.</param>
        public List<FrameworkElement> GetRecentlyAvailableElements(Panel panel, bool keep)
        {
            PanelPool pool;
            if (!_pools.TryGetValue(panel, out pool))
                return new List<FrameworkElement>();

            List<FrameworkElement> elements = new List<FrameworkElement>(pool.RecentlyAvailable);
            if (!keep)
                pool.RecentlyAvailable.Clear();

            return elements;
        }

        private static IRecyclingContainer GetContainer(DependencyObject container)
        {
            IRecyclingContainer recycling = container as IRecyclingContainer;
            if (recycling == null)
                throw new ArgumentException("The object is not a RecyclingContainer.", "container");

            return recycling;
        }

        private sealed class PanelPool
        {
            internal readonly Dictionary<Type, List<FrameworkElement>> Available = new Dictionary<Type, List<FrameworkElement>>();
            internal readonly List<FrameworkElement> RecentlyAvailable = new List<FrameworkElement>();
        }
    }
}
