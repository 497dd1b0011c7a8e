using System.Windows;

namespace Infragistics.Controls.Grids
{
    #region IAttachableObject

    /// <summary>
    /// Represents attachable object. 
    /// </summary>
    public interface IAttachableObject
    {
        /// <summary>
        /// Gets the current attachable object.
        /// </summary>
        DependencyObject AssociatedObject { get; }

        /// <summary>
        /// Attaches to the specified object
        /// </summary>
        /// <param name="dependencyObject">Depedency object to attach.</param>
        void Attach(DependencyObject dependencyObject);

        /// <summary>
        /// Detaches this instance from its associated object
        /// </summary>
        void Detach();
    }

    #endregion IAttachableObject
}
