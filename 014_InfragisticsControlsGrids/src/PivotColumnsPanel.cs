/*
 * Gives the shared header panel logic the horizontal view: the axis runs along the data columns
 * and the cross direction is the header rows. Measuring only widens columns and heightens rows
 * whose size the user has not set. CreateColumnOffset then places the columns of the current
 * scroll window left to right from zero, and CreateRowOffset stacks every header row top to
 * bottom. Offsets come from ColumnWidthInternal, so they reflect whatever widths measuring has set
 * when they are built. EstimateOffsets adds the fractional scroll shift, and ResetInvisibleAxis
 * brings header cells of columns outside the window back into the layout.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// The column header panel: the twin of <see cref="PivotRowsPanel"/> along the data columns,
    /// with the header rows (one per level of the column hierarchies) across.
    /// </summary>
    public class PivotColumnsPanel : PivotHeaderPanel
    {
        private PivotRowBaseCollection _rows;
        private PivotColumnBaseCollection _columns;

        public PivotColumnsPanel()
        {
            XamPivotGrid.SetPivotPartType(this, PivotPartType.Columns);
        }

        protected override bool IsReverseMeasure
        {
            get { return IsReverseCellsMeasure; }
            set { IsReverseCellsMeasure = value; }
        }

        protected override int ReverseAxisStartInxed
        {
            get { return ReverseCellStartIndex; }
            set { ReverseCellStartIndex = value; }
        }

        protected override ScrollBar PanelScrollBar
        {
            get { return ScrollInfo.HorizontalScrollBar; }
        }

        protected override AxisProvider AxisHeaderCellProvider
        {
            get { return GridLayout.ColumnHeaderCellsProvider; }
        }

        /// <summary>
        /// The maximum is stored on the shared GridLayout, so the data area sees the same
        /// horizontal range.
        /// </summary>
        protected override double OverrideScrollMax
        {
            get { return GridLayout.OverrideHorizontalMax; }
            set { GridLayout.OverrideHorizontalMax = value; }
        }

        protected override double VisibleHeaderDemension
        {
            get { return GridLayout.VisibleColumnsWidth; }
            set { GridLayout.VisibleColumnsWidth = value; }
        }

        protected override PivotRowBaseCollection PrivateRows
        {
            // Created once on first read; the wrapper keeps the collection object GridLayout
            // returned at that moment.
            get { return _rows ?? (_rows = new PivotRowBaseCollection(GridLayout.PrivateRowsForColumnPanel)); }
        }

        protected override PivotColumnBaseCollection PrivateColumns
        {
            get { return _columns ?? (_columns = new PivotColumnBaseCollection(GridLayout.Columns)); }
        }

        protected override double DefaultAxisDimension
        {
            get { return 60; }
        }

        protected override bool IsAxisVisible(int index)
        {
            return Grid.DataColumns[index].IsVisible;
        }

        protected override double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out INotifyPropertyChanged axis)
        {
            axis = PrivateColumns[currentLastAxisIndex];
            // The result never shrinks the column: with width 80 and a cell 95 wide it is 95, and
            // with a cell 60 wide it stays 80.
            return Math.Max(PrivateColumns[currentLastAxisIndex].ColumnWidthInternal, cellSize.Width);
        }

        protected override void GetAxisRange(PivotHeaderCell cell, out int first, out int span)
        {
            // IndexOf gives -1 when the cell's column is not in this panel's columns.
            first = PrivateColumns.IndexOf(cell.Column);
            span = cell.ColumnSpan;
        }

        protected override void SetAxisDimension(int index, double value)
        {
            var column = PrivateColumns[index];
            // Only measured widths grow. For example, width 70 and value 90 give 90, value 50
            // leaves 70, and a user-set width is never touched.
            if (!column.IsColumnWidthSetFrom && column.ColumnWidthInternal < value)
            {
                column.ColumnWidthInternal = value;
            }
        }

        protected override void FitCrossAxis(PivotHeaderCell cell, Size cellSize)
        {
            // The header rows grow to the cell's height; a cell over several rows sizes the last.
            int first = PrivateRows.IndexOf(cell.Row);
            // A cell whose row is not one of this panel's header rows, or that spans no rows,
            // changes nothing.
            if (first < 0 || cell.RowSpan < 1)
            {
                return;
            }

            // The span is clamped to the rows that exist. For example, first 1, RowSpan 3 and 3
            // rows give last = min(4, 3) - 1 = 2.
            int last = Math.Min(first + cell.RowSpan, PrivateRows.Count) - 1;
            double needed = cellSize.Height;
            for (int i = first; i < last; i++)
            {
                // Rows above the last already give part of the height. With a cell 50 high and row
                // 1 at 20, row 2 needs 30.
                needed -= PrivateRows[i].HeightInternal;
            }

            var row = PrivateRows[last];
            if (!row.IsHeightSetFromUser && row.HeightInternal < needed)
            {
                row.HeightInternal = needed;
            }
        }

        protected override void CreateColumnOffset()
        {
            ColumnOffset.Clear();
            VisibleColumns.Clear();
            var offset = 0d;
            var start = GridLayout.VisibleColumnStartIndex;
            // The window starts at the first visible column and holds at most QueringColumnsCount
            // columns, clamped to the collection's end.
            var end = Math.Min(start + GridLayout.QueringColumnsCount, PrivateColumns.Count);
            for (var i = start; i < end; i++)
            {
                var column = PrivateColumns[i];
                ColumnOffset[column] = offset;
                VisibleColumns.Add(column);
                // Offsets accumulate from zero at the window start. Widths 60, 80 and 70 give
                // offsets 0, 60 and 140.
                offset += column.ColumnWidthInternal;
            }
        }

        protected override void CreateRowOffset()
        {
            RowOffset.Clear();
            VisibleRows.Clear();
            var offset = 0d;
            // Unlike the columns, every header row is laid out, with no scroll window.
            foreach (PivotHeaderRow row in PrivateRows)
            {
                RowOffset[row] = offset;
                VisibleRows.Add(row);
                offset += row.Height;
            }
        }

        protected override Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int queringCount, int visibleCount)
        {
            return GridLayout.GetVisibleColumnsHeaderCells(startIndex, queringCount, visibleCount);
        }

        protected override void CorrectFirstAxis(Size finalSize)
        {
        }

        protected override void EstimateOffsets(out double leftOffset, out double topOffset)
        {
            leftOffset = 0;
            topOffset = 0;
            if (PanelScrollBar != null)
            {
                var scrollValue = PanelScrollBar.Value;
                // Only the fractional part of the scroll value moves content inside the first
                // column; the whole part picks the start column. For example, value 3.25 and a
                // first width of 80 give a left offset of 20.
                var realPartScroll = scrollValue - (int)scrollValue;
                foreach (var column in VisibleColumns)
                {
                    if (column.ColumnWidthInternal <= 0)
                    {
                        // Zero-width columns cannot carry the partial scroll, so the first column
                        // with positive width is used.
                        continue;
                    }

                    leftOffset = column.ColumnWidthInternal * realPartScroll;
                    break;
                }
            }
        }

        protected override double DeterminateAvailableDimension(Size availableSize)
        {
            return availableSize.Width;
        }

        protected override double GetBiggerDimension(int currentIndex, Size cellSize)
        {
            var column = (PivotDataColumn)PrivateColumns[currentIndex];
            // Invisible columns keep their width whatever the cell needs; the cast requires the
            // columns to be data columns.
            return column.IsVisible ? Math.Max(column.ColumnWidthInternal, cellSize.Width) : column.ColumnWidthInternal;
        }

        protected override Size EstimatePanelDesireSize()
        {
            double width = 0;
            double height = 0;
            var start = GridLayout.VisibleColumnStartIndex;
            // The same window as CreateColumnOffset, so the desired width matches the laid-out
            // columns.
            var end = Math.Min(start + GridLayout.QueringColumnsCount, PrivateColumns.Count);
            for (var i = start; i < end; i++)
            {
                width += PrivateColumns[i].ColumnWidthInternal;
            }

            foreach (PivotHeaderRow row in PrivateRows)
            {
                // The height uses Height, while FitCrossAxis reads and sets HeightInternal.
                height += row.Height;
            }

            return new Size(width, height);
        }

        protected override void ResetInvisibleAxis()
        {
            // Nothing happens unless the grid's ParentInFrontForColumns is set.
            if (GridLayout.Grid.ParentInFrontForColumns)
            {
                foreach (PivotHeaderCell cell in HeaderCells)
                {
                    var column = (PivotDataColumn)cell.Column;
                    var index = PrivateColumns.IndexOf(column);
                    // A header cell can cover a column outside the current window; such a column
                    // has no offset yet and is brought in here.
                    if (!ColumnOffset.ContainsKey(column))
                    {
                        // A column is as wide as its widest header or data cell: both measured
                        // widths go (a user's width stays, as a row's height does).
                        if (!column.IsColumnWidthSetFrom)
                        {
                            column.ColumnWidthInternal = 0;
                            column.MaxColumnWidthFromDataCell = 0;
                        }

                        // The column gets offset 0, whatever its real position.
                        ColumnOffset[column] = 0;
                        // Inserting before the first visible column with a larger index keeps
                        // VisibleColumns in collection order. For example, visible indexes 4, 5, 6
                        // and column 2 put it before 4. A column after every visible one gets an
                        // offset but is not added.
                        for (var i = 0; i < VisibleColumns.Count; i++)
                        {
                            if (index < PrivateColumns.IndexOf(VisibleColumns[i]))
                            {
                                VisibleColumns.Insert(i, column);
                                break;
                            }
                        }
                    }
                }
            }
        }

        protected override int GetHiddenAxisCount()
        {
            return GridLayout.HiddenColumns.Count;
        }

        protected override int GetRealStartIndex(double scrollValue)
        {
            return GridLayout.GetRealColumnStartIndex(scrollValue);
        }

        protected override int GeHiddenAxisCountBeforeIndex(int index)
        {
            // The first key whose value equals index is returned, or 0 when no entry matches.
            return GridLayout.ColumnRealScrollIndexies.Where(k => k.Value == index).Select(k => k.Key).FirstOrDefault();
        }
    }
}
