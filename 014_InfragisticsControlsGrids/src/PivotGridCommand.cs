using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region PivotGridCommand

    /// <summary>
    /// Represents command for resetting the pivot grid.
    /// </summary>
    public class PivotGridCommand : Infragistics.CommandBase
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
            // Only acts when the parameter is the view model itself.
            var dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                dataSource.PivotGrid();
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion PivotGridCommand
}
