// Stands in for Infragistics.Controls.Grids.Column and DateColumn, which nothing in the first commit
// defines: a XamGrid column naming the data property it shows by Key; each becomes a WPF DataGrid text
// column. DateColumn carries the GenerateContentProvider hook that ElbeTra's DateColumnEx overrides
// (no ElbeTra view shows a date column).
using System.Windows.Controls;
using System.Windows.Data;
using Infragistics.Controls.Grids.Primitives;

namespace Infragistics.Controls.Grids
{
    public class Column
    {
        /// <summary>The name of the data item's property the column shows; also its header.</summary>
        public string Key { get; set; }

        internal DataGridColumn CreateGridColumn()
        {
            return new DataGridTextColumn { Header = Key, Binding = new Binding(Key) { ValidatesOnExceptions = true } };
        }
    }

    public class DateColumn : Column
    {
        protected virtual ColumnContentProviderBase GenerateContentProvider()
        {
            return new DateColumnContentProvider();
        }
    }
}
