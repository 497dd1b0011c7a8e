using System.Windows.Controls;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// The chooser of hidden rows or columns: a drop-down list of their header texts; choosing one
    /// shows it again (see <see cref="PivotGridPanel.ColumnChooser"/>).
    /// </summary>
    public class Dropdown : ComboBox
    {
        public Dropdown()
        {
            DisplayMemberPath = "HeaderText";
        }
    }
}
