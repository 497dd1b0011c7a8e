using System.Windows;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region PivotChangedCommand

    /// <summary>
    /// Represents command for applying changes to the pivot collections.
    /// </summary>
    public class PivotChangedCommand : Infragistics.CommandBase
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
            // The parameter is not null-checked, so anything other than an IOlapViewModel makes
            // the next call fail.
            var viewModel = parameter as IOlapViewModel;
            // An explicitly resolved ModifyCollectionInfo takes precedence over the one attached
            // to the source element.
            ModifyCollectionInfo modifyInfo = this.CommandSource.ParameterResolved as ModifyCollectionInfo ?? PivotCollectionModifier.GetCollectionInfo(this.CommandSource.SourceElement);
            viewModel.ModifyCollections(modifyInfo);
            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion PivotChangedCommand
}
