namespace Infragistics.Controls.Grids
{
    #region NeedChangeSourceCommand

    /// <summary>
    /// Represents command for checking necessity of source changing.
    /// </summary>
    public class NeedChangeSourceCommand : Infragistics.CommandBase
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
            // Only CanExecute is overridden, so executing this command relies entirely on the base
            // behaviour.
            return true;
        }

        #endregion ICommand Members
    }

    #endregion NeedChangeSourceCommand
}
