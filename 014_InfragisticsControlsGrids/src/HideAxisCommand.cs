/*
 * Hides the data columns or data rows covered by a clicked pivot header cell by setting their
 * IsVisible to false. It then marks the command source handled and always ends in the base
 * Execute.
 */
namespace Infragistics.Controls.Grids
{
    #region HideAxisCommand

    /// <summary>
    /// Represents command for axis hiding.
    /// </summary>
    public class HideAxisCommand : Infragistics.CommandBase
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
            if (parameter is PivotColumnHeaderCell)
            {
                PivotColumnHeaderCell cell = parameter as PivotColumnHeaderCell;
                XamPivotGrid grid = cell.Grid;

                // The span covers indices Index through Index+RealColumnSpan-1; for example, Index
                // 3 with RealColumnSpan 2 hides columns 3 and 4.
                int endIndex = cell.RealColumn.Index + cell.RealColumnSpan;
                for (int i = cell.RealColumn.Index; i < endIndex; i++)
                {
                    grid.DataColumns[i].IsVisible = false;
                }

                this.CommandSource.Handled = true;
            }
            else if (parameter is PivotRowHeaderCell)
            {
                PivotRowHeaderCell rowCell = parameter as PivotRowHeaderCell;
                XamPivotGrid grid = rowCell.Grid;

                // In compact layout with the parent not placed first for rows, the walk goes
                // downward from the cell's row: Index 5 with RealRowSpanSelect 3 hides rows 5, 4
                // and 3.
                if (grid.AllowCompactLayout && !grid.ParentInFrontForRows)
                {
                    int endIndex = rowCell.RealRow.Index - rowCell.RealRowSpanSelect;
                    for (int i = rowCell.RealRow.Index; i > endIndex; i--)
                    {
                        grid.DataRows[i].IsVisible = false;
                    }
                }
                else
                {
                    // Otherwise the walk goes upward: Index 5 with RealRowSpanSelect 3 hides rows
                    // 5, 6 and 7.
                    int endIndex = rowCell.RealRow.Index + rowCell.RealRowSpanSelect;
                    for (int i = rowCell.RealRow.Index; i < endIndex; i++)
                    {
                        grid.DataRows[i].IsVisible = false;
                    }
                }

                this.CommandSource.Handled = true;
            }

            // Runs for any parameter; one that is neither header cell type hides nothing and
            // leaves Handled unset.
            base.Execute(parameter);
        }

        #endregion ICommand Members
    }

    #endregion HideAxisCommand
}
