/*
 * Maps the CommandType set on this command source to a new instance of the matching command class
 * each time ResolveCommand runs.
 */
using System.Windows.Input;

namespace Infragistics.Controls.Grids
{
    #region XamPivotGridCommandSource

    /// <summary>
    /// Represents command source.
    /// </summary>
    public class XamPivotGridCommandSource : CommandSource
    {
        #region Properties

        /// <summary>
        /// Gets or sets the CommandType of the command source.
        /// </summary>
        public PivotGridCommandType CommandType { get; set; }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// Method to get the command to execute from CommandType.
        /// </summary>
        protected override ICommand ResolveCommand()
        {
            // Eleven of the fifteen PivotGridCommandType values have a case here.
            // MultiDimensional, RemoveColumns, RemoveRows and RemoveMeasures fall through to the
            // null return.
            switch (this.CommandType)
            {
                case PivotGridCommandType.NeedChangeSource:
                    // Each call builds a new command object, so two resolutions never return the
                    // same instance.
                    return new NeedChangeSourceCommand();
                case PivotGridCommandType.RefreshGrid:
                    return new RefreshGridCommand();
                case PivotGridCommandType.RefreshGridImmediately:
                    return new RefreshGridImmediatelyCommand();
                case PivotGridCommandType.LoadCubes:
                    return new LoadCubesCommand();
                case PivotGridCommandType.PivotGrid:
                    return new PivotGridCommand();
                case PivotGridCommandType.RequestMembers:
                    return new RequestMembersCommand();
                case PivotGridCommandType.PivotChanged:
                    return new PivotChangedCommand();
                case PivotGridCommandType.RemoveFilterCell:
                    return new RemoveFilterCellCommand();
                case PivotGridCommandType.SwitchAxisMember:
                    return new SwitchAxisMemberCommand();
                case PivotGridCommandType.SortAxisMember:
                    return new SortAxisMemberCommand();
                case PivotGridCommandType.HideAxis:
                    return new HideAxisCommand();
            }

            return null;
        }

        #endregion Overrides
    }

    #endregion XamPivotGridCommandSource
}
