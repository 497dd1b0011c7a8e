namespace Infragistics.Controls.Grids
{
    #region SwitchAxisMemberCommand

    /// <summary>
    /// Represents command for switching axis member expanded state.
    /// </summary>
    public class SwitchAxisMemberCommand : Infragistics.CommandBase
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
            // Toggles the cell's expanded state; any other parameter type is ignored.
            PivotHeaderCell cell = parameter as PivotHeaderCell;
            if (cell != null)
            {
                cell.IsExpanded = !cell.IsExpanded;
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion SwitchAxisMemberCommand
}
