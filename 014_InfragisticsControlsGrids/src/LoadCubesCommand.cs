using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region LoadCubesCommand

    /// <summary>
    /// Represents command for the cubes loading.
    /// </summary>
    public class LoadCubesCommand : Infragistics.CommandBase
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
            // Starts an asynchronous schema load. The command is marked handled once the load is
            // started, without waiting for it to finish.
            var dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                dataSource.LoadSchemaAsync();
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion LoadCubesCommand
}
