namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Selects the data rows or columns a header cell spans (the parameter is the header cell).
    /// </summary>
    public class PivotSelectHeaderCommand : Infragistics.CommandBase
    {
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            var cell = parameter as PivotHeaderCell;
            if (cell != null)
            {
                cell.Grid.SelectHeaderCell(cell, PivotInvokeAction.Click);
                this.CommandSource.Handled = true;
            }

            base.Execute(parameter);
        }
    }
}
