using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Infragistics
{
    /// <summary>
    /// Finds the targets of the commands: first the element that raised the command and its
    /// ancestors (visual parent, else logical parent, so popups lead back to their owner), then
    /// the targets registered here, which commands reach wherever they are raised.
    /// </summary>
    public static class CommandSourceManager
    {
        private static readonly List<WeakReference> RegisteredTargets = new List<WeakReference>();

        /// <summary>
        /// Registers a target that commands reach from anywhere. Held weakly.
        /// </summary>
        public static void RegisterCommandTarget(ICommandTarget target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            lock (RegisteredTargets)
            {
                RegisteredTargets.RemoveAll(r => !r.IsAlive);
                foreach (WeakReference reference in RegisteredTargets)
                {
                    if (reference.Target == target)
                        return;
                }

                RegisteredTargets.Add(new WeakReference(target));
            }
        }

        internal static IEnumerable<ICommandTarget> GetTargets(DependencyObject element)
        {
            List<ICommandTarget> targets = new List<ICommandTarget>();

            for (DependencyObject current = element; current != null; current = GetParent(current))
            {
                ICommandTarget target = current as ICommandTarget;
                if (target != null && !targets.Contains(target))
                    targets.Add(target);
            }

            lock (RegisteredTargets)
            {
                foreach (WeakReference reference in RegisteredTargets)
                {
                    ICommandTarget target = reference.Target as ICommandTarget;
                    if (target != null && !targets.Contains(target))
                        targets.Add(target);
                }
            }

            return targets;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            DependencyObject parent = null;

            if (element is Visual || element is Visual3D)
                parent = VisualTreeHelper.GetParent(element);

            if (parent == null)
                parent = LogicalTreeHelper.GetParent(element);

            return parent;
        }
    }
}
