using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Infragistics.Controls.Menus;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region RefreshGridCommand

    /// <summary>
    /// Represents command for the grid refreshing.
    /// </summary>
    public class RefreshGridCommand : Infragistics.CommandBase
    {
        #region ICommand Members

        /// <summary>
        /// Indicates whether the command can be executed.
        /// </summary>
        /// <param name="parameter">Specified parameter (XamTree will be specified if button from tree is pressed)</param>
        /// <returns>
        /// 	<c>true</c> if this instance can be executed; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // Null or non-tree parameters always allow refresh; only a XamTree parameter can
            // disable it.
            if (parameter != null)
            {
                var xamTree = parameter as XamTree;
                if (xamTree != null && xamTree.Items.Count > 0)
                {
                    // With a single item, refresh is blocked only when that item is explicitly
                    // unchecked. An indeterminate (null) state or a missing container still allows
                    // it.
                    if (xamTree.Items.Count == 1)
                    {
                        // ContainerFromIndex returns null while the container is not yet
                        // generated, and in that case the check is skipped.
                        var xamTreeItem = xamTree.ItemContainerGenerator.ContainerFromIndex(0) as XamTreeItem;
                        if (xamTreeItem != null)
                        {
                            if (xamTreeItem.IsChecked == false)
                                return false;
                        }
                    }
                    else
                    {
                        // With several items, at least one generated container must be checked or
                        // indeterminate. If none qualify, including when no containers exist yet,
                        // refresh is disabled.
                        for (int i = 0; i < xamTree.Items.Count; i++)
                        {
                            var item = xamTree.ItemContainerGenerator.ContainerFromIndex(i) as XamTreeItem;
                            if (item != null && (item.IsChecked == true || item.IsChecked == null))
                                return true;
                        }

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Execute command.
        /// </summary>
        /// <param name="parameter">Specified parameter</param>
        public override void Execute(object parameter)
        {
            // The parameter may be the view model itself or any element inside the pivot UI.
            var dataSource = parameter as IOlapViewModel;
            Popup dropDown = null;
            if (dataSource == null)
            {
                var actionSource = parameter as DependencyObject;
                if (actionSource == null)
                    return;

                IPivotViewModel pivotViewModel = parameter as IPivotViewModel;
                // Walks up the visual tree and falls back to the logical Parent when the visual
                // parent is null, for elements such as popups that are outside the visual tree.
                // The walk stops at the first IPivotViewModel or at the root.
                while (pivotViewModel == null && actionSource != null)
                {
                    DependencyObject d = VisualTreeHelper.GetParent(actionSource);
                    if (d == null)
                    {
                        FrameworkElement dependencyObject = actionSource as FrameworkElement;
                        if (dependencyObject != null)
                            d = dependencyObject.Parent;
                    }
                    actionSource = d;
                    dropDown = dropDown ?? d as Popup;
                    pivotViewModel = d as IPivotViewModel;
                }
                if (pivotViewModel != null)
                    dataSource = pivotViewModel.DataSource;
            }

            // A deferred layout suppresses the refresh, and in that case the command source is
            // left unhandled.
            if (dataSource != null && !dataSource.DeferredLayoutUpdate)
            {
                dataSource.RefreshGrid();
                this.CommandSource.Handled = true;
                // A field's members drop-down (the popup holding the tree) closes once the refresh
                // has run, as a click outside closes it (its toggle unchecks).
                if (dropDown != null)
                    dropDown.SetCurrentValue(Popup.IsOpenProperty, false);
            }

            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion RefreshGridCommand
}
