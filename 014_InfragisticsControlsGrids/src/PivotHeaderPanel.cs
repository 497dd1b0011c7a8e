/*
 * MeasureOverride drives each pass. It reads the start position from the scroll bar, counts the
 * tuples whose known sizes fill the available space, swaps in the subclass's header cells for that
 * range and releases the cells dropped. It then measures each cell at unbounded size and grows the
 * axis items and cross-axis columns the cell covers. Offsets are rebuilt through CreateRowOffset
 * and CreateColumnOffset both before and after that growth, and ArrangeOverride later reads them
 * through TryGetCellRect to place each control. The offset dictionaries and visible lists are only
 * read and cleared in this class, and a hooked scroll bar's ValueChanged invalidates measure, so
 * each scroll leads to a fresh pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Base of the two header panels. Along its axis (rows for <see cref="PivotRowsPanel"/>, data
    /// columns for <see cref="PivotColumnsPanel"/>) it shows only the tuples from the scroll position
    /// on that fit, asks the layout for their header cells, measures each cell so the rows and columns
    /// it spans grow to fit it, works out the scroll maximum, and places each cell over its rows and
    /// columns.
    /// </summary>
    public abstract class PivotHeaderPanel : PivotScrollPanel
    {
        /// <summary>
        /// Maps each column to its x position. A cell whose column or row has no entry is released
        /// in MeasureOverride and parked off screen in ArrangeOverride.
        /// </summary>
        protected readonly Dictionary<PivotColumnBase, double> ColumnOffset = new Dictionary<PivotColumnBase, double>();
        /// <summary>
        /// Columns in display order; TryGetCellRect sums their widths from a cell's column across
        /// its span.
        /// </summary>
        protected readonly List<PivotColumnBase> VisibleColumns = new List<PivotColumnBase>();
        protected readonly Dictionary<PivotRowBase, double> RowOffset = new Dictionary<PivotRowBase, double>();
        protected readonly List<PivotRowBase> VisibleRows = new List<PivotRowBase>();

        /// <summary>
        /// Each measure pass replaces this collection rather than changing it; cells in the old set
        /// that are missing from the new one are released.
        /// </summary>
        private Collection<PivotHeaderCell> _headerCells = new Collection<PivotHeaderCell>();
        /// <summary>
        /// The scroll bar whose ValueChanged is currently subscribed, kept so HookScrollBar can
        /// unsubscribe it when the scroll bar changes.
        /// </summary>
        private ScrollBar _scrollBar;

        /// <summary>Raised when the panel's scroll bar moves.</summary>
        public event EventHandler ScrollValueChanged;

        protected Collection<PivotHeaderCell> HeaderCells
        {
            get { return _headerCells; }
        }

        protected abstract bool IsReverseMeasure { get; set; }

        protected abstract int ReverseAxisStartInxed { get; set; }

        protected abstract ScrollBar PanelScrollBar { get; }

        protected abstract AxisProvider AxisHeaderCellProvider { get; }

        protected abstract double OverrideScrollMax { get; set; }

        protected abstract double VisibleHeaderDemension { get; set; }

        protected abstract PivotRowBaseCollection PrivateRows { get; }

        protected abstract PivotColumnBaseCollection PrivateColumns { get; }

        /// <summary>Size assumed for an axis item not measured yet.</summary>
        protected virtual double DefaultAxisDimension
        {
            // AxisDimension uses this for a visible item whose size is still 0 or less, so
            // unmeasured items still take up space when counting what fits.
            get { return 20; }
        }

        public override void ReleaseCells()
        {
            foreach (var cell in _headerCells)
            {
                ReleaseCell(cell);
            }

            // Without offsets, ArrangeOverride finds no rectangle for any cell until the next
            // measure rebuilds them.
            RowOffset.Clear();
            ColumnOffset.Clear();
        }

        internal void Unload()
        {
            // Unsubscribes from the scroll bar so its moves no longer remeasure this panel.
            HookScrollBar(null);
        }

        protected abstract bool IsAxisVisible(int index);

        protected abstract double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out INotifyPropertyChanged axis);

        protected abstract void CreateColumnOffset();

        protected abstract void CreateRowOffset();

        protected abstract Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int queringCount, int visibleCount);

        protected abstract void CorrectFirstAxis(Size finalSize);

        protected abstract void EstimateOffsets(out double leftOffset, out double topOffset);

        protected abstract double DeterminateAvailableDimension(Size availableSize);

        protected abstract double GetBiggerDimension(int currentIndex, Size cellSize);

        protected abstract Size EstimatePanelDesireSize();

        protected abstract void ResetInvisibleAxis();

        protected abstract int GetHiddenAxisCount();

        protected abstract int GetRealStartIndex(double scrollValue);

        protected abstract int GeHiddenAxisCountBeforeIndex(int index);

        /// <summary>Gets the first axis item a cell covers and how many (rows here; columns in the columns panel).</summary>
        protected virtual void GetAxisRange(PivotHeaderCell cell, out int first, out int span)
        {
            // IndexOf gives -1 for a row not in the collection, and FitAxis then has nothing to
            // fit.
            first = PrivateRows.IndexOf(cell.Row);
            span = cell.RowSpan;
        }

        /// <summary>Grows an axis item to a measured size unless the user sized it.</summary>
        protected virtual void SetAxisDimension(int index, double value)
        {
            var row = PrivateRows[index];
            // Only grows: a row at 20 measured at 32 becomes 32, one measured at 15 stays 20, and
            // a height set by the user is never changed.
            if (!row.IsHeightSetFromUser && row.HeightInternal < value)
            {
                row.HeightInternal = value;
            }
        }

        /// <summary>Grows the items across the axis (the row header columns here) to fit a cell.</summary>
        protected virtual void FitCrossAxis(PivotHeaderCell cell, Size cellSize)
        {
            int first = PrivateColumns.IndexOf(cell.Column);
            if (first < 0 || cell.ColumnSpan < 1)
            {
                return;
            }

            // The last covered column, clamped to the collection: a span that runs past the end
            // stops at the final column.
            int last = Math.Min(first + cell.ColumnSpan, PrivateColumns.Count) - 1;
            double needed = cellSize.Width;
            // Earlier spanned columns keep their widths and the last one takes the remainder. For
            // example, a 150-wide cell over columns of 40 and 50 plus a third column needs 60 in
            // the third.
            for (int i = first; i < last; i++)
            {
                needed -= PrivateColumns[i].ColumnWidthInternal;
            }

            var column = PrivateColumns[last];
            // The column only grows, and is left alone when IsColumnWidthSetFrom is true.
            if (!column.IsColumnWidthSetFrom && column.ColumnWidthInternal < needed)
            {
                column.ColumnWidthInternal = needed;
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var provider = Grid == null ? null : AxisHeaderCellProvider;
            // With no provider, layout result or tuples there is nothing to show, so all cells are
            // released and the panel takes no space.
            if (provider == null || GridLayout.Result == null || provider.AxisTuples == null)
            {
                ReleaseCells();
                return new Size(0, 0);
            }

            // Hooked on every pass so that a replaced scroll bar is picked up; an unchanged one is
            // left as is.
            HookScrollBar(PanelScrollBar);
            int axisCount = provider.GetAxisDemension();
            double available = DeterminateAvailableDimension(availableSize);
            // A one-shot request: the flag is cleared first, then the scroll bar moves so the item
            // at ReverseAxisStartInxed ends the view. The value set there is read just below, in
            // this same pass.
            if (IsReverseMeasure)
            {
                IsReverseMeasure = false;
                ScrollToShowLast(ReverseAxisStartInxed, available);
            }

            var scrollBar = PanelScrollBar;
            // A hidden scroll bar counts as position 0, so the view starts at the first item.
            double scrollValue = scrollBar != null && scrollBar.Visibility == Visibility.Visible ? scrollBar.Value : 0;
            // Clamped to a valid index. With no items, axisCount - 1 is -1, start becomes 0, and
            // the loop below does not run.
            int start = Math.Max(0, Math.Min(GetRealStartIndex(scrollValue), axisCount - 1));

            // Take the tuples that fill the available space, using the sizes known so far.
            int count = 0;
            int visibleCount = 0;
            double filled = 0;
            // count includes a last item that is only partly shown, while visibleCount counts only
            // items that fit whole. With 50 available and items of 20: the first two items bring
            // the total to 20 and 40 and are counted in both. The third brings it to 60, so count
            // becomes 3 but visibleCount stays 2, and the loop stops.
            for (int i = start; i < axisCount && filled < available; i++)
            {
                filled += AxisDimension(i);
                count++;
                if (filled <= available)
                {
                    visibleCount++;
                }
            }

            var previousCells = new List<PivotHeaderCell>(_headerCells);
            // The subclass gets the start index, the number of items to fetch cells for, and the
            // number of items fully visible.
            _headerCells = GetVisibleHeaderCells(start, count, visibleCount);
            foreach (var cell in previousCells)
            {
                if (!_headerCells.Contains(cell))
                {
                    ReleaseCell(cell);
                }
            }

            // Offsets are built before measuring so that cells with no row or column position can
            // be released. They are rebuilt afterwards because measuring may have grown rows and
            // columns.
            CreateRowOffset();
            CreateColumnOffset();
            ResetInvisibleAxis();

            foreach (var cell in _headerCells)
            {
                if (!RowOffset.ContainsKey(cell.Row) || !ColumnOffset.ContainsKey(cell.Column))
                {
                    ReleaseCell(cell);
                    continue;
                }

                // Measured without limits so the cell reports the size it wants; the cross-axis
                // columns are grown first, then the axis items.
                Size size = RenderCell(cell, double.PositiveInfinity, double.PositiveInfinity);
                FitCrossAxis(cell, size);
                FitAxis(cell, size);
            }

            CreateRowOffset();
            CreateColumnOffset();
            ResetInvisibleAxis();

            // Uses the sizes known before this pass grew any items.
            VisibleHeaderDemension = filled;
            OverrideScrollMax = EstimateScrollMax(axisCount, available);
            return EstimatePanelDesireSize();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);
            // The rows panel has no header column (and no cell) while its axis has no member: its
            // CorrectFirstAxis widens the first one.
            if (Grid == null || GridLayout.Result == null || PrivateColumns.Count == 0)
            {
                return finalSize;
            }

            CorrectFirstAxis(finalSize);
            double leftOffset;
            double topOffset;
            // The same offsets are subtracted from every cell's rectangle, which shifts all cells
            // by the same amount.
            EstimateOffsets(out leftOffset, out topOffset);

            foreach (var cell in _headerCells)
            {
                // A cell with no control has nothing to arrange.
                if (cell.Control == null)
                {
                    continue;
                }

                Rect rect;
                if (TryGetCellRect(cell, out rect))
                {
                    rect.X -= leftOffset;
                    rect.Y -= topOffset;
                    cell.Control.Arrange(rect);
                }
                else
                {
                    // A cell with no rectangle is arranged at zero size far outside the panel, so
                    // its control is not drawn at an old position.
                    cell.Control.Arrange(new Rect(-1000, -1000, 0, 0));
                }
            }

            return finalSize;
        }

        private double AxisDimension(int index)
        {
            // Asks GetBiggerDimension with a zero cell size. A result of 0 or less for a visible
            // item becomes DefaultAxisDimension, while an invisible item keeps its own value.
            double size = GetBiggerDimension(index, new Size(0, 0));
            return size <= 0 && IsAxisVisible(index) ? DefaultAxisDimension : size;
        }

        private void FitAxis(PivotHeaderCell cell, Size cellSize)
        {
            int first;
            int span;
            GetAxisRange(cell, out first, out span);
            if (first < 0 || span < 1)
            {
                return;
            }

            // A single item is set from GetBiggerDimension with the cell's size; SetAxisDimension
            // lets it only grow.
            if (span == 1)
            {
                SetAxisDimension(first, GetBiggerDimension(first, cellSize));
                return;
            }

            // A cell over several items: the last one takes what the others leave uncovered.
            int last = first + span - 1;
            int axisCount = AxisHeaderCellProvider.GetAxisDemension();
            // A span that runs past the last item is not fitted at all.
            if (last >= axisCount)
            {
                return;
            }

            // Both width and height are reduced because this code serves both panels and the
            // subclass's SetCellAxisAndMeasure takes the whole size. For example, a 30 by 60 cell
            // over two items, the first of size 20, leaves 10 by 40 for the last; negative
            // remainders become 0.
            double width = cellSize.Width;
            double height = cellSize.Height;
            for (int i = first; i < last; i++)
            {
                double size = GetBiggerDimension(i, new Size(0, 0));
                width -= size;
                height -= size;
            }

            INotifyPropertyChanged axis;
            // A hidden last item is not resized.
            if (IsAxisVisible(last))
            {
                SetAxisDimension(last, SetCellAxisAndMeasure(cell, last, new Size(Math.Max(0, width), Math.Max(0, height)), out axis));
            }
        }

        private bool TryGetCellRect(PivotHeaderCell cell, out Rect rect)
        {
            rect = Rect.Empty;
            double x;
            double y;
            // Fails when the cell lacks a row or column or either one has no offset;
            // ArrangeOverride turns that failure into the off-screen placement.
            if (cell.Row == null || cell.Column == null || !ColumnOffset.TryGetValue(cell.Column, out x) || !RowOffset.TryGetValue(cell.Row, out y))
            {
                return false;
            }

            double width = 0;
            int columnIndex = VisibleColumns.IndexOf(cell.Column);
            // Sums the widths of the visible columns the cell spans and stops at the end of the
            // list. A column not in VisibleColumns gives index -1 and so width 0. A cell at a
            // column with span 2 over widths 60 and 80 is 140 wide.
            for (int i = columnIndex; i >= 0 && i < VisibleColumns.Count && i < columnIndex + cell.ColumnSpan; i++)
            {
                width += VisibleColumns[i].ColumnWidthInternal;
            }

            double height = 0;
            int rowIndex = VisibleRows.IndexOf(cell.Row);
            // Rows are summed the same way, using each row's Height.
            for (int i = rowIndex; i >= 0 && i < VisibleRows.Count && i < rowIndex + cell.RowSpan; i++)
            {
                height += VisibleRows[i].Height;
            }

            rect = new Rect(x, y, width, height);
            return true;
        }

        /// <summary>
        /// The last scroll position: the number of shown items minus those that fit at the end.
        /// </summary>
        private double EstimateScrollMax(int axisCount, double available)
        {
            // With unlimited space every item fits, so there is nothing to scroll.
            if (double.IsInfinity(available))
            {
                return 0;
            }

            // Scroll positions count only items that are not hidden.
            int positions = axisCount - GetHiddenAxisCount();
            int fitting = 0;
            double filled = 0;
            // Counts visible items from the end until the next one would overflow. Take 10 items,
            // 1 of them hidden, items of 20 and 50 available: totals of 20 and 40 fit but 60 does
            // not, so fitting is 2 and the maximum is 9 - 2 = 7.
            for (int i = axisCount - 1; i >= 0; i--)
            {
                if (!IsAxisVisible(i))
                {
                    continue;
                }

                filled += AxisDimension(i);
                if (filled > available)
                {
                    break;
                }

                fitting++;
            }

            // Never below 0, which is the result when everything fits.
            return Math.Max(0, positions - fitting);
        }

        /// <summary>Scrolls so that the item at index is the last one shown.</summary>
        private void ScrollToShowLast(int index, double available)
        {
            var scrollBar = PanelScrollBar;
            int axisCount = AxisHeaderCellProvider.GetAxisDemension();
            if (scrollBar == null || index < 0 || index >= axisCount)
            {
                return;
            }

            int start = index;
            double filled = AxisDimension(index);
            // Walks back while the previous item still fits. From index 8, with items of 20 and 50
            // available, item 7 brings the total to 40 and item 6 would bring 60, so start is 7.
            while (start > 0 && filled + AxisDimension(start - 1) <= available)
            {
                start--;
                filled += AxisDimension(start);
            }

            // Once any item is hidden, the scroll value comes from GeHiddenAxisCountBeforeIndex
            // rather than from the raw index.
            double value = GetHiddenAxisCount() > 0 ? GeHiddenAxisCountBeforeIndex(start) : start;
            // The maximum is raised first because a ScrollBar clamps Value to Maximum, and the
            // current maximum may not yet reach this position.
            if (scrollBar.Maximum < value)
            {
                scrollBar.Maximum = value;
            }

            // A changed Value raises ValueChanged on the hooked scroll bar, which invalidates
            // measure and raises ScrollValueChanged.
            scrollBar.Value = value;
        }

        private void HookScrollBar(ScrollBar scrollBar)
        {
            // Same scroll bar, including null twice: nothing changes and the handler is never
            // added twice.
            if (ReferenceEquals(_scrollBar, scrollBar))
            {
                return;
            }

            if (_scrollBar != null)
            {
                _scrollBar.ValueChanged -= ScrollBar_ValueChanged;
            }

            _scrollBar = scrollBar;
            if (_scrollBar != null)
            {
                _scrollBar.ValueChanged += ScrollBar_ValueChanged;
            }
        }

        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Remeasuring picks up the new start index; listeners are told after the invalidation.
            InvalidateMeasure();
            var handler = ScrollValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
