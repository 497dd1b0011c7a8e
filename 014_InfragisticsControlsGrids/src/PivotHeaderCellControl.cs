/*
 * Keeps a pivot header cell's view in step with its cell and turns the cell's right edge into a
 * handle for resizing a column. IsExpanded is copied from the cell when the control is attached,
 * and it is written back to the cell when the view changes it. The _settingFromCell flag stops the
 * first copy from echoing back to the cell. The ResizingFrame built in the constructor calls
 * DeterminateCursor on mouse moves to decide AllowUserResizing, then calls ResizingStarting,
 * ResizeStarted, Resizing and ResizeStoped during a drag, and each width goes to the column picked
 * by ResizedColumn. As a command target the control accepts four header commands and hands them
 * the cell as their parameter.
 */
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Shows a header cell: the member's caption and, when the member can be expanded or collapsed,
    /// a toggle bound to <see cref="IsExpanded"/>. Its right edge resizes the cell's column.
    /// </summary>
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "IndicatorVisible", GroupName = "IndicatorStates")]
    [TemplateVisualState(Name = "IndicatorCollapsed", GroupName = "IndicatorStates")]
    [TemplateVisualState(Name = "SummaryValue", GroupName = "SummaryStates")]
    [TemplateVisualState(Name = "SummaryTotal", GroupName = "SummaryStates")]
    public class PivotHeaderCellControl : PivotGridCellControlBase, IResizable, ICommandTarget
    {
        /// <summary>
        /// Defaults to false; IsExpandedChanged copies each new value to the header cell unless the
        /// change came from OnAttached.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PivotHeaderCellControl), new PropertyMetadata(false, IsExpandedChanged));

        /// <summary>
        /// Built once and kept for the control's life; its constructor subscribes to this control's
        /// mouse and key events and calls back through IResizable.
        /// </summary>
        private readonly ResizingFrame _resizingFrame;
        /// <summary>
        /// True only while OnAttached copies the cell's state in, so IsExpandedChanged does not
        /// write that same value back to the cell.
        /// </summary>
        private bool _settingFromCell;

        public PivotHeaderCellControl()
        {
            DefaultStyleKey = typeof(PivotHeaderCellControl);
            // Only the right edge acts as a grip, which matches the X test in DeterminateCursor.
            _resizingFrame = new ResizingFrame(this) { ResizingDirection = ResizingDirection.Right };
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>Gets whether the mouse is on the edge that resizes the column.</summary>
        public bool AllowUserResizing { get; private set; }

        internal bool IsMouseOverInternal { get; private set; }

        private PivotHeaderCell HeaderCell
        {
            get { return Cell as PivotHeaderCell; }
        }

        /// <summary>The column this cell's edge resizes: the last data column it spans, or its row header column.</summary>
        private PivotColumnBase ResizedColumn
        {
            get
            {
                var columnCell = Cell as PivotColumnHeaderCell;
                if (columnCell != null)
                {
                    // Picks the last spanned column: a cell at column index 3 with ColumnSpan 2
                    // resizes column 4. An index outside the layout's columns gives null, and then
                    // no resizing is offered.
                    int index = columnCell.Column.Index + columnCell.ColumnSpan - 1;
                    var columns = columnCell.GridLayout.Columns;
                    return index >= 0 && index < columns.Count ? columns[index] : null;
                }

                var rowCell = Cell as PivotRowHeaderCell;
                if (rowCell != null)
                {
                    var columns = rowCell.GridLayout.PrivateColumnsForRowPanel;
                    // Row header cells resize within the row panel's own columns, so the position
                    // is looked up there. A column missing from that list gives IndexOf -1, which
                    // with span 1 yields index -1 and so null.
                    int index = columns.IndexOf((PivotHeaderColumn)rowCell.Column) + rowCell.ColumnSpan - 1;
                    return index >= 0 && index < columns.Count ? columns[index] : null;
                }

                return null;
            }
        }

        protected internal override void OnAttached(PivotGridCellBase cell)
        {
            base.OnAttached(cell);
            var headerCell = cell as PivotHeaderCell;
            if (headerCell != null)
            {
                // The flag is raised so that this copy into IsExpanded is not pushed back to the
                // same cell by IsExpandedChanged.
                _settingFromCell = true;
                IsExpanded = headerCell.IsExpanded;
                _settingFromCell = false;
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            IsMouseOverInternal = true;
            base.OnMouseEnter(e);
            if (HeaderCell != null)
            {
                HeaderCell.OnMouseEnter();
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            IsMouseOverInternal = false;
            // Cleared on leave so that a later press is not taken for a resize before
            // DeterminateCursor recomputes it on the next move.
            AllowUserResizing = false;
            base.OnMouseLeave(e);
            if (HeaderCell != null)
            {
                HeaderCell.OnMouseLeave();
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (AllowUserResizing)
            {
                // The press belongs to the resizing frame.
                return;
            }

            base.OnMouseLeftButtonDown(e);
        }

        private static void IsExpandedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var control = (PivotHeaderCellControl)obj;
            // Writes only when the cell's value differs, so setting the value the cell already has
            // leaves the cell untouched.
            if (!control._settingFromCell && control.HeaderCell != null && control.HeaderCell.IsExpanded != (bool)e.NewValue)
            {
                control.HeaderCell.IsExpanded = (bool)e.NewValue;
            }
        }

        bool IResizable.DeterminateCursor(Point mousePosition)
        {
            var column = ResizedColumn;
            var grid = HeaderCell == null ? null : HeaderCell.Grid;
            // Resizing is offered only when all of these hold: there is a column to resize, that
            // column allows it, the grid's setting is not Disabled, and the pointer is within
            // GripWidth (5) of the right edge. For a 120-wide cell that means X >= 115.
            AllowUserResizing = column != null && column.IsResizable && grid != null &&
                grid.ColumnResizingSettings.AllowColumnResizing != PivotColumnResizingType.Disabled &&
                mousePosition.X >= ActualWidth - ResizingFrame.GripWidth;
            if (HeaderCell != null)
            {
                HeaderCell.EnsureMouseOverState();
            }

            Cursor = AllowUserResizing ? Cursors.SizeWE : null;
            // Returning true tells ResizingFrame that the cursor is already set, so the frame does
            // not pick one itself.
            return true;
        }

        bool IResizable.ResizingStarting()
        {
            // ResizingFrame starts a drag only when this is true. That requires a grid, which lets
            // the handlers below use HeaderCell.Grid.
            return AllowUserResizing;
        }

        void IResizable.ResizeStarted()
        {
            // In Immediate mode the grid is flagged as resizing and the column follows each move;
            // in other modes the width is applied only at the end.
            if (HeaderCell.Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                HeaderCell.Grid.IsColumnResizing = true;
            }
        }

        void IResizable.Resizing(double resizeValue)
        {
            if (HeaderCell.Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                SetWidth(resizeValue);
            }
        }

        void IResizable.ResizeStoped(double resizeValue, bool userCanceled)
        {
            // Cleared in every mode; a canceled drag applies no width here.
            HeaderCell.Grid.IsColumnResizing = false;
            if (!userCanceled)
            {
                SetWidth(resizeValue);
            }
        }

        void IResizable.DoubleClick(double resizeValue)
        {
            // Back to the width of the widest content.
            var column = ResizedColumn;
            if (column != null)
            {
                // Clears the user-set flag and both stored widths, then invalidates the scroll
                // panel so the next measure can grow the column from its cells again.
                column.IsColumnWidthSetFrom = false;
                column.ColumnWidthInternal = 0;
                column.MaxColumnWidthFromDataCell = 0;
                HeaderCell.Grid.InvalidateScrollPanel();
            }
        }

        double IResizable.ResizingStartValue
        {
            get
            {
                var column = ResizedColumn;
                // Without a column, the control's own width is the starting point.
                return column == null ? ActualWidth : column.ColumnWidthInternal;
            }
        }

        private void SetWidth(double width)
        {
            var column = ResizedColumn;
            if (column != null)
            {
                // Clamped to the grid's MinColumnWidth: with a minimum of 20, a drag down to 8
                // sets 20.
                column.ColumnWidth = System.Math.Max(HeaderCell.Grid.ColumnResizingSettings.MinColumnWidth, width);
            }
        }

        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            // Only these four command types are routed to this control.
            return command is SwitchAxisMemberCommand || command is SortAxisMemberCommand ||
                command is HideAxisCommand || command is PivotSelectHeaderCommand;
        }

        object ICommandTarget.GetParameter(CommandSource source)
        {
            // The command receives the cell, not the control; PivotSelectHeaderCommand casts it to
            // PivotHeaderCell.
            return Cell;
        }
    }
}
