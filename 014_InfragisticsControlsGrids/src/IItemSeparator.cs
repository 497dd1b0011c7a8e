using System.ComponentModel;
using System.Windows;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents item separator for <see cref="XamPivotGrid.FieldHeadersDragDropType"/>.
    /// </summary>
    public interface IItemSeparator : INotifyPropertyChanged
    {
        /// <summary>
        /// Shows item separator.
        /// </summary>
        /// <param name="parentControl">Parent UI element</param>
        /// <param name="mousePosition">Mouse position.</param>
        void Show(FrameworkElement parentControl, Point mousePosition);

        /// <summary>
        /// Hides item separator.
        /// </summary>
        void Hide();

        /// <summary>
        /// Gets or sets the template for separator.
        /// </summary>
        DataTemplate SeparatorTemplate { get; set; }

        /// <summary>
        /// Gets the drop index.
        /// </summary>
        int DropIndex { get; }
    }
}
