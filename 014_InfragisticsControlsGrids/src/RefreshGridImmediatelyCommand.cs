using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region RefreshGridImmediatelyCommand

    /// <summary>
    /// Represents command for the grid refreshing.
    /// </summary>
    public class RefreshGridImmediatelyCommand : Infragistics.CommandBase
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
            // Unlike RefreshGridCommand, this ignores DeferredLayoutUpdate and accepts only the
            // view model itself as its parameter.
            var dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                dataSource.RefreshGrid();
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion RefreshGridImmediatelyCommand
}
