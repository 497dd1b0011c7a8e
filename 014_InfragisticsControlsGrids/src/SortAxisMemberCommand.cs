using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region SortAxisMemberCommand

    /// <summary>
    /// Represents command for axis member sorting.
    /// </summary>
    public class SortAxisMemberCommand : Infragistics.CommandBase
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
            PivotHeaderCell axisMember = parameter as PivotHeaderCell;
            if (axisMember != null)
            {
                // Sorting happens only when the data source supports sorting and
                // OnAxisHeaderSortChanging returns false, meaning no handler cancelled it. The
                // command is handled even when the sort is cancelled or not supported.
                if (axisMember.Grid.DataSource != null && axisMember.Grid.DataSource is ISortableOlapDatasource && !axisMember.Grid.OnAxisHeaderSortChanging(axisMember))
                {
                    (axisMember.Grid.DataSource as ISortableOlapDatasource).SwitchMemberSortDirection(axisMember.Member);
                    axisMember.Grid.OnAxisHeaderSrotChanged(axisMember);
                }
                
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion SortAxisMemberCommand
}
