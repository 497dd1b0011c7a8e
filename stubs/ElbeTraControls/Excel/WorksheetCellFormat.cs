// Stands in for Infragistics.Documents.Excel's cell format (the IWorksheetCellFormat a WorksheetCell's
// CellFormat gives) and the format enums that ElbeTra's ExcelExporter sets. The values are kept per cell
// and turned into shared NPOI cell styles (one per distinct format) when the workbook is saved.
using System.Collections.Generic;
using System.Windows.Media;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Infragistics.Documents.Excel
{
    public enum ExcelDefaultableBoolean { Default, False, True }

    public enum HorizontalCellAlignment { Default, Center }

    public enum VerticalCellAlignment { Default, Center }

    public enum FillPatternStyle { Default, None, Solid }

    public class WorksheetCellFormat
    {
        public Color? FillPatternForegroundColor { get; set; }

        public FillPatternStyle FillPattern { get; set; }

        public Color? LeftBorderColor { get; set; }

        public Color? RightBorderColor { get; set; }

        public ExcelDefaultableBoolean ShrinkToFit { get; set; }

        public HorizontalCellAlignment Alignment { get; set; }

        public VerticalCellAlignment VerticalAlignment { get; set; }

        internal ICellStyle ToStyle(Workbook workbook, Dictionary<string, ICellStyle> styles, bool isDate)
        {
            string key = string.Join("|", FillPatternForegroundColor, FillPattern, LeftBorderColor, RightBorderColor,
                ShrinkToFit, Alignment, VerticalAlignment, isDate);
            if (styles.TryGetValue(key, out ICellStyle style))
                return style;

            style = workbook.Book.CreateCellStyle();
            // A fill colour given with the pattern left at Default fills the cell solidly.
            if (FillPatternForegroundColor.HasValue && FillPattern != FillPatternStyle.None)
            {
                style.FillForegroundColor = PaletteIndex(workbook, FillPatternForegroundColor.Value);
                style.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            }
            if (LeftBorderColor.HasValue)
            {
                style.BorderLeft = BorderStyle.Thin;
                style.LeftBorderColor = PaletteIndex(workbook, LeftBorderColor.Value);
            }
            if (RightBorderColor.HasValue)
            {
                style.BorderRight = BorderStyle.Thin;
                style.RightBorderColor = PaletteIndex(workbook, RightBorderColor.Value);
            }
            style.ShrinkToFit = ShrinkToFit == ExcelDefaultableBoolean.True;
            if (Alignment == HorizontalCellAlignment.Center)
                style.Alignment = HorizontalAlignment.Center;
            if (VerticalAlignment == VerticalCellAlignment.Center)
                style.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            if (isDate)
                style.DataFormat = HSSFDataFormat.GetBuiltinFormat("m/d/yy");
            styles[key] = style;
            return style;
        }

        /// <summary>
        /// An .xls file names colours by palette index: an exact match is used, else a free slot of the
        /// custom range (from index 0x20 up) takes the colour, else the nearest palette colour serves.
        /// </summary>
        private static short PaletteIndex(Workbook workbook, Color color)
        {
            HSSFPalette palette = workbook.Book.GetCustomPalette();
            NPOI.HSSF.Util.HSSFColor found = palette.FindColor(color.R, color.G, color.B);
            if (found != null)
                return found.Indexed;
            if (workbook.NextPaletteSlot > 0x3F)
                return palette.FindSimilarColor(color.R, color.G, color.B).Indexed;
            palette.SetColorAtIndex(workbook.NextPaletteSlot, color.R, color.G, color.B);
            return workbook.NextPaletteSlot++;
        }
    }
}
