using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region RequestMembersCommand

    /// <summary>
    /// Represents command for user members requesting.
    /// </summary>
    public class RequestMembersCommand : Infragistics.CommandBase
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
            // Marks the command handled for a view model parameter but requests nothing itself.
            var dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion RequestMembersCommand
}
