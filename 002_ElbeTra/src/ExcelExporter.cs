/*
 * Turns a XamGrid or a XamPivotGrid into an Excel workbook in memory. CreateWorkbook checks the
 * control's type and passes it to one of two builders; any other control type throws. The XamGrid
 * builder copies cell values row by row, one row lower on the sheet, and fills row 0 with column
 * keys. The pivot builder places column headers across the top rows and row headers down the left
 * columns. It then writes the data cells offset by both header blocks, merges spanned headers and
 * freezes the header panes. Every pivot cell is styled through SetCellValue.
 */
using System;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Primitives;
using System.Windows.Controls;
using System.Windows;
using Infragistics.Documents.Excel;
using System.Windows.Media;
using Infragistics.Olap.Data;

namespace ElbeTra
{
    public static class ExcelExporter
    {
        public static Workbook CreateXamGridWorkbook(XamGrid activeGrid)
        {
            Workbook workbook = new Workbook();
            // Row 0 of this sheet is kept for column keys, and grid rows start at sheet row 1.
            Worksheet sheet1 = workbook.Worksheets.Add("Sample Worksheet1");
            WorksheetRow wsr;
            Column col;
            WorksheetCell cell;

            foreach (var row in activeGrid.Rows)
            {
                // Add the row data to the worksheet.  The Index of the WorksheetRow we create is
                // incremented by 1 because Row 0 of the worksheet is where we will place our column header info
                wsr = sheet1.Rows[row.Index + 1];

                // Cell i of each grid row goes to column i of the sheet, so cells and columns must
                // line up by index.
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    // Header cells are written only while the grid's first row is being processed.
                    // If the grid has no rows, row 0 stays empty.
                    wsr.Cells[i].Value = row.Cells[i].Value;

                    // Put the column header in
                    if (row.Index == 0)
                    {
                        // Sheet Cell that will have Column Caption entered
                        cell = sheet1.Rows[0].Cells[i];

                        // Make sure we have a valid column header to place on the sheet data
                        if (activeGrid.Columns[i] is Column)
                        {
                            // Cast column as Grid.Column to get to Caption Property
                            col = (activeGrid.Columns[i] as Column);

                            // The fill colour is set, but the fill pattern is never changed here.
                            cell.CellFormat.FillPatternForegroundColor = Colors.LightGray;

                            cell.CellFormat.LeftBorderColor = Color.FromArgb(0, 178, 178, 178);
                            cell.CellFormat.RightBorderColor = Color.FromArgb(0, 178, 178, 178);

                            // Add column caption
                            cell.Value = col.Key;
                        }
                    }
                }
            }

            return (workbook);
        }

        private static Workbook CreatePivotGridWorkbook(XamPivotGrid pivotGrid)
        {
            // The number of rows for the top header
            int topHeaderRowCount = pivotGrid.GridLayout.PrivateRowsForColumnPanel.Count;

            // The number of columns for the left header
            int rowHeaderColumnCount = pivotGrid.GridLayout.PrivateColumnsForRowPanel.Count;

            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add("Sheet1");
            // Freezing exactly the header row and column counts keeps both header blocks visible
            // while the data area scrolls.
            worksheet.DisplayOptions.PanesAreFrozen = true;
            worksheet.DisplayOptions.FrozenPaneSettings.FrozenRows = topHeaderRowCount;
            worksheet.DisplayOptions.FrozenPaneSettings.FrozenColumns = rowHeaderColumnCount;
            worksheet.DefaultColumnWidth = 5000;

            // define temp variables that will be used in the iteration below.
            int columnSpan = 0;
            int columnIndex = 0;
            int rowSpan = 0;
            int rowIndex = 0;
            string cellValue;

            foreach (PivotColumnHeaderCell pivotColumnHeaderCell in pivotGrid.GridLayout.ColumnHeaderCells)
            {
                columnSpan = pivotColumnHeaderCell.RealColumnSpan;
                // Data column positions are shifted right past the left header block. For example,
                // with 2 row-header columns, data column 0 lands in sheet column 2.
                columnIndex = pivotGrid.GridLayout.Columns.IndexOf(pivotColumnHeaderCell.Column as PivotDataColumn) + rowHeaderColumnCount;
                rowSpan = pivotColumnHeaderCell.RowSpan;
                // Top header rows start at sheet row 0, so this index needs no offset.
                rowIndex = pivotGrid.GridLayout.PrivateRowsForColumnPanel.IndexOf(pivotColumnHeaderCell.Row as PivotHeaderRow);
                cellValue = pivotColumnHeaderCell.Member.Caption;

                // A total member whose toggle is hidden gets " All" appended to its caption, for
                // example "Beverages All".
                if (pivotColumnHeaderCell.Member.IsTotal && pivotColumnHeaderCell.IsToggleVisible == false)
                    cellValue += " All";

                // Merge bounds are inclusive. A cell at row 0, column 2 with a column span of 3
                // merges columns 2 to 4 of row 0.
                if (columnSpan > 1 || rowSpan > 1)
                    worksheet.MergedCellsRegions.Add(rowIndex, columnIndex, rowIndex + rowSpan - 1, columnIndex + columnSpan - 1);

                // The text goes into the merged region's top-left cell.
                SetCellValue(worksheet.Rows[rowIndex].Cells[columnIndex], cellValue, "TopHeader");
            }

            foreach (PivotRowHeaderCell pivotRowHeaderCell in pivotGrid.GridLayout.RowHeaderCells)
            {
                columnSpan = pivotRowHeaderCell.ColumnSpan;
                // This mirrors the column-header loop: the column is taken within the left header
                // block, and the row is shifted down past the top header rows.
                columnIndex = pivotGrid.GridLayout.PrivateColumnsForRowPanel.IndexOf(pivotRowHeaderCell.Column as PivotHeaderColumn);
                rowSpan = pivotRowHeaderCell.RealRowSpan;
                // For example, with 2 top header rows, data row 3 lands in sheet row 5.
                rowIndex = pivotGrid.GridLayout.Rows.IndexOf(pivotRowHeaderCell.Row as PivotDataRow) + topHeaderRowCount;
                cellValue = pivotRowHeaderCell.Member.Caption;

                if (pivotRowHeaderCell.Member.IsTotal && pivotRowHeaderCell.IsToggleVisible == false)
                    cellValue += " All";

                if (columnSpan > 1 || rowSpan > 1)
                    worksheet.MergedCellsRegions.Add(rowIndex, columnIndex, rowIndex + rowSpan - 1, columnIndex + columnSpan - 1);

                SetCellValue(worksheet.Rows[rowIndex].Cells[columnIndex], cellValue, "LeftHeader");
            }

            // These counters follow the position of each data row and cell, so data starts just
            // below and to the right of both header blocks.
            int rowCount = 0;
            int cellCount;

            foreach (PivotDataRow pivotDataRow in pivotGrid.GridLayout.Rows)
            {
                cellCount = 0;

                foreach (PivotCell pivotCell in pivotDataRow.Cells)
                {
                    // A cell with no data still gets an empty value and the data styling, so the
                    // data area is filled without gaps.
                    if (pivotCell.Data != null)
                        cellValue = (pivotCell.Data as ICell).FormattedValue;
                    else
                        cellValue = string.Empty;

                    SetCellValue(worksheet.Rows[rowCount + topHeaderRowCount].Cells[cellCount + rowHeaderColumnCount], cellValue, "Data");

                    cellCount++;
                }

                rowCount++;
            }

            return workbook;
        }
        /// <summary>
        /// This is the only public entry point for pivot export; CreatePivotGridWorkbook is
        /// private.
        /// </summary>
        public static Workbook CreateWorkbook(Control gridControl)
        {
            // based upon the control passed in, call the relevant function to create the workbook
            if (gridControl is XamGrid)
                return CreateXamGridWorkbook(gridControl as XamGrid);
            else if (gridControl is XamPivotGrid)
                return CreatePivotGridWorkbook(gridControl as XamPivotGrid);
            else
                throw new Exception("Control being exported is not a XamGrid or XamPivotGrid");

        }

        /// <summary>
        /// Every cell is centred both ways and shrunk to fit. The fill colour comes from the exact,
        /// case-sensitive CellType string.
        /// </summary>
        private static void SetCellValue(WorksheetCell cell, string CellValue, string CellType)
        {
            cell.Value = CellValue;
            cell.CellFormat.ShrinkToFit = ExcelDefaultableBoolean.True;
            cell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
            cell.CellFormat.Alignment = HorizontalCellAlignment.Center;

            if (CellType == "TopHeader")
            {
                cell.CellFormat.FillPatternForegroundColor = new Color { A = 255, R = 181, G = 212, B = 240 };
                cell.CellFormat.FillPattern = FillPatternStyle.Solid;
            }
            else if (CellType == "LeftHeader")
            {
                cell.CellFormat.FillPatternForegroundColor = new Color { A = 255, R = 200, G = 212, B = 240 };
                cell.CellFormat.FillPattern = FillPatternStyle.Solid;
            }
            else if (CellType == "Data")
            {
                cell.CellFormat.FillPatternForegroundColor = new Color { A = 255, R = 242, G = 244, B = 249 };
                cell.CellFormat.FillPattern = FillPatternStyle.Solid;
            }
            else
            {
                // An unknown type string shows a message box. The cell keeps its value and
                // alignment but gets no fill.
                MessageBox.Show("Cell type not located");
            }
        }
    }
}
