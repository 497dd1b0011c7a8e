// Stands in for Infragistics.Documents.Excel.Workbook and its Worksheets collection, which nothing in the
// first commit defines: the workbook that ElbeTra's ExcelExporter fills. The real .xls is written by
// NPOI's HSSFWorkbook; cell formats are turned into shared NPOI cell styles when the workbook is saved.
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Infragistics.Documents.Excel
{
    public class Workbook
    {
        internal readonly HSSFWorkbook Book = new HSSFWorkbook();
        internal readonly List<WorksheetCell> FormattedCells = new List<WorksheetCell>();
        internal short NextPaletteSlot = 0x20; // custom colours take palette slots 0x20..0x3F

        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
        }

        public WorksheetCollection Worksheets { get; }

        /// <summary>Writes the workbook as an Excel 97-2003 (.xls) file; the stream stays open.</summary>
        public void Save(Stream stream)
        {
            var styles = new Dictionary<string, ICellStyle>();
            foreach (WorksheetCell cell in FormattedCells)
                cell.ApplyFormat(styles);
            foreach (Worksheet sheet in Worksheets.Items)
                sheet.ApplyDisplayOptions();
            Book.Write(stream, true);
        }
    }

    public class WorksheetCollection
    {
        private readonly Workbook _workbook;
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            _workbook = workbook;
        }

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(_workbook, _workbook.Book.CreateSheet(name));
            Items.Add(sheet);
            return sheet;
        }
    }
}
