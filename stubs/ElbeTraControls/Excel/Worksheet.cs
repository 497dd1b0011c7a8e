// Stands in for Infragistics.Documents.Excel's Worksheet, WorksheetRow, WorksheetCell and the collections
// and display options that ElbeTra's ExcelExporter uses: each wraps the NPOI sheet, row or cell it writes to.
using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Gives the exporter an Infragistics-shaped worksheet over one NPOI sheet. Rows and cells are
    /// created in NPOI the first time their index is read and then cached, so reading the same
    /// index again returns the same wrapper. A cell's value goes to NPOI at once, but its format is
    /// only collected: the first CellFormat read (a DateTime value triggers one) registers the cell
    /// in the workbook's FormattedCells, and ApplyFormat then turns it into a style from the shared
    /// dictionary. Frozen panes reach the sheet only when ApplyDisplayOptions is called.
    /// </summary>
    public class Worksheet
    {
        internal readonly Workbook Workbook;
        internal readonly ISheet Sheet;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
            Rows = new WorksheetRowCollection(this);
            DisplayOptions = new WorksheetDisplayOptions();
            MergedCellsRegions = new WorksheetMergedCellsRegionCollection(sheet);
        }

        public WorksheetRowCollection Rows { get; }

        public WorksheetDisplayOptions DisplayOptions { get; }

        public WorksheetMergedCellsRegionCollection MergedCellsRegions { get; }

        /// <summary>In 256ths of the width of the '0' character, as Excel counts column widths.</summary>
        public int DefaultColumnWidth
        {
            get { return (int)(Sheet.DefaultColumnWidth * 256); }
            set { Sheet.DefaultColumnWidth = value / 256; }
        }

        internal void ApplyDisplayOptions()
        {
            if (DisplayOptions.PanesAreFrozen)
                Sheet.CreateFreezePane(DisplayOptions.FrozenPaneSettings.FrozenColumns, DisplayOptions.FrozenPaneSettings.FrozenRows);
        }
    }

    public class WorksheetDisplayOptions
    {
        public bool PanesAreFrozen { get; set; }

        public FrozenPaneSettings FrozenPaneSettings { get; } = new FrozenPaneSettings();
    }

    public class FrozenPaneSettings
    {
        public int FrozenRows { get; set; }

        public int FrozenColumns { get; set; }
    }

    public class WorksheetMergedCellsRegionCollection
    {
        private readonly ISheet _sheet;

        internal WorksheetMergedCellsRegionCollection(ISheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>Merges the cells from the first to the last row and column, both ends included.</summary>
        public void Add(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            _sheet.AddMergedRegion(new CellRangeAddress(firstRow, lastRow, firstColumn, lastColumn));
        }
    }

    public class WorksheetRowCollection
    {
        private readonly Worksheet _worksheet;
        private readonly Dictionary<int, WorksheetRow> _rows = new Dictionary<int, WorksheetRow>();

        internal WorksheetRowCollection(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        /// <summary>The row at the zero-based index, created on first use.</summary>
        public WorksheetRow this[int index]
        {
            get
            {
                if (!_rows.TryGetValue(index, out WorksheetRow row))
                    _rows[index] = row = new WorksheetRow(_worksheet, _worksheet.Sheet.CreateRow(index));
                return row;
            }
        }
    }

    public class WorksheetRow
    {
        internal WorksheetRow(Worksheet worksheet, IRow row)
        {
            Cells = new WorksheetCellCollection(worksheet, row);
        }

        public WorksheetCellCollection Cells { get; }
    }

    public class WorksheetCellCollection
    {
        private readonly Worksheet _worksheet;
        private readonly IRow _row;
        private readonly Dictionary<int, WorksheetCell> _cells = new Dictionary<int, WorksheetCell>();

        internal WorksheetCellCollection(Worksheet worksheet, IRow row)
        {
            _worksheet = worksheet;
            _row = row;
        }

        /// <summary>The cell at the zero-based column index, created on first use.</summary>
        public WorksheetCell this[int index]
        {
            get
            {
                if (!_cells.TryGetValue(index, out WorksheetCell cell))
                    _cells[index] = cell = new WorksheetCell(_worksheet.Workbook, _row.CreateCell(index));
                return cell;
            }
        }
    }

    public class WorksheetCell
    {
        private readonly Workbook _workbook;
        private readonly ICell _cell;
        private object _value;
        private WorksheetCellFormat _format;

        internal WorksheetCell(Workbook workbook, ICell cell)
        {
            _workbook = workbook;
            _cell = cell;
        }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (value == null)
                    _cell.SetBlank();
                else if (value is string s)
                    _cell.SetCellValue(s);
                else if (value is bool b)
                    _cell.SetCellValue(b);
                else if (value is DateTime d)
                {
                    _cell.SetCellValue(d);
                    _ = CellFormat; // a date needs a date number format to read as one
                }
                else if (value is IConvertible c && !(value is char) && !(value is Enum))
                    _cell.SetCellValue(c.ToDouble(null));
                else
                    _cell.SetCellValue(value.ToString());
            }
        }

        public WorksheetCellFormat CellFormat
        {
            get
            {
                if (_format == null)
                {
                    _format = new WorksheetCellFormat();
                    _workbook.FormattedCells.Add(this);
                }
                return _format;
            }
        }

        internal void ApplyFormat(Dictionary<string, ICellStyle> styles)
        {
            _cell.CellStyle = _format.ToStyle(_workbook, styles, _value is DateTime);
        }
    }
}
