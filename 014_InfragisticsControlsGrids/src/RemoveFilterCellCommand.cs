/*
 * Removes the view model shown in a field item control from the grid's data source. A measure is
 * always removed from Measures; any other area item is removed from Rows, Columns or Filters,
 * chosen by the owner's DropTargetType. Both removal paths mark the command source handled and
 * call the base Execute. Content of neither kind only reaches the final base call, with Handled
 * left unset.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region RemoveFilterCellCommand

    /// <summary>
    /// Represents command for removing a field item from its area.
    /// </summary>
    public class RemoveFilterCellCommand : Infragistics.CommandBase
    {
        #region ICommand Members

        /// <summary>
        /// Indicates whether the command can be executed.
        /// </summary>
        /// <param name="parameter">Specified parameter</param>
        /// <returns>
        /// 	<c>true</c> if this instance can be executed; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Execute command.
        /// </summary>
        /// <param name="parameter">Specified parameter</param>
        public override void Execute(object parameter)
        {
            // The parameter must be a FieldItemControl: the direct cast throws for any other type,
            // and a null parameter fails on the Content read below.
            FieldItemControl dataSource = (FieldItemControl)parameter;

            // Measures are tested first, so a measure is removed from Measures whatever area the
            // owning panel reports.
            BaseMeasureViewModel measure = dataSource.Content as BaseMeasureViewModel;
            if (measure != null)
            {
                // A one-element list is cast to IAreaItemViewModel, so RemoveRange gets the same
                // kind of sequence that ModifyCollections passes to it.
                List<object> list = new List<object>() { measure };
                var items = list.Cast<IAreaItemViewModel>();
                dataSource.Owner.Grid.DataSource.Measures.RemoveRange(items);
                this.CommandSource.Handled = true;
                base.Execute(parameter);
                return;
            }

            IAreaItemViewModel areaItem = dataSource.Content as IAreaItemViewModel;
            if (areaItem != null)
            {
                List<object> list = new List<object>() { areaItem };
                // Only Rows, Columns and Filters have cases; any other DropTargetType removes
                // nothing yet still marks the command handled.
                switch (dataSource.Owner.DropTargetType)
                {
                    case PivotPartType.Rows:
                        {
                            var items = list.Cast<IAreaItemViewModel>();
                            dataSource.Owner.Grid.DataSource.Rows.RemoveRange(items);
                            break;
                        }
                    case PivotPartType.Columns:
                        {
                            var items = list.Cast<IAreaItemViewModel>();
                            dataSource.Owner.Grid.DataSource.Columns.RemoveRange(items);
                            break;
                        }
                    case PivotPartType.Filters:
                        {
                            var items = list.Cast<IAreaItemViewModel>();
                            dataSource.Owner.Grid.DataSource.Filters.RemoveRange(items);
                            break;
                        }
                }

                this.CommandSource.Handled = true;
                base.Execute(parameter);
                return;
            }

            base.Execute(parameter);
        }
        #endregion ICommand Members
    }

    #endregion RemoveFilterCellCommand
}
