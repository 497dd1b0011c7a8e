using System;
using System.ComponentModel;
using System.Windows.Controls;
using Infragistics.Olap.Data;

namespace Infragistics.Controls.Grids
{
    /// <summary>A data cell was clicked.</summary>
    public class PivotCellClickedEventArgs : EventArgs
    {
        public PivotCell Cell { get; set; }
    }

    /// <summary>The user commits a value typed into a data cell; Cancel keeps the editor open and stores nothing.</summary>
    public class PivotCellEditingEventArgs : CancelEventArgs
    {
        public PivotCell Cell { get; set; }

        public int ColumnIndex { get; set; }

        public int RowIndex { get; set; }

        public string EditedValue { get; set; }

        public IMeasure Measure { get; set; }

        public TextBox Editor { get; set; }
    }

    /// <summary>A typed value was committed to a data cell.</summary>
    public class PivotCellEditedEventArgs : EventArgs
    {
        public PivotCell Cell { get; set; }

        public int ColumnIndex { get; set; }

        public int RowIndex { get; set; }

        public string EditedValue { get; set; }

        public IMeasure Measure { get; set; }
    }

    /// <summary>A header cell was clicked, expanded, collapsed or sorted.</summary>
    public class PivotHeaderCellEventArgs : EventArgs
    {
        public PivotHeaderCell Cell { get; set; }
    }

    /// <summary>A header cell is about to be expanded, collapsed or sorted; Cancel stops it.</summary>
    public class PivotHeaderCellCancelEventArgs : CancelEventArgs
    {
        public PivotHeaderCell Cell { get; set; }
    }

    /// <summary>A data column was sorted or shown or hidden; for a sort, PreviousSortDirection is the one replaced.</summary>
    public class PivotColumnEventArgs : EventArgs
    {
        public PivotDataColumn Column { get; set; }

        public PivotSortDirection PreviousSortDirection { get; set; }
    }

    /// <summary>A data column is about to be sorted (NewSortDirection) or shown or hidden; Cancel stops it.</summary>
    public class PivotColumnCancelEventArgs : CancelEventArgs
    {
        public PivotDataColumn Column { get; set; }

        public PivotSortDirection NewSortDirection { get; set; }
    }

    /// <summary>A data row was shown or hidden.</summary>
    public class PivotRowEventArgs : EventArgs
    {
        public PivotDataRow Row { get; set; }
    }

    /// <summary>A data row is about to be shown or hidden; Cancel stops it.</summary>
    public class PivotRowCancelEventArgs : CancelEventArgs
    {
        public PivotDataRow Row { get; set; }
    }
}
