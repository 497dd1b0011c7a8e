/*
 * Hosts a pivot table: it watches DataSource, rebuilds GridLayout from each result the source
 * reports, and re-measures the template panels found in OnApplyTemplate. Selection is kept in
 * three lists of cells, rows and columns, which the Select and Unselect methods keep in step with
 * each element's SetSelected flag. A fresh layout drops these lists along with the active cell and
 * any edit in progress. Mouse, keyboard and header clicks lead to ActiveCell, the Select methods
 * and sorting, while the On methods raise the public events, the cancelable ones returning the
 * handlers' Cancel. Field items and XamTreeItem items are dragged under one data format and
 * dropped into an area as a ModifyCollectionInfo sent to the data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Olap;
using Infragistics.Olap.Data;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// The pivot grid: shows the result of its <see cref="DataSource"/> as data rows and columns
    /// under row and column headers (one header cell per axis member, spanning the tuples it
    /// repeats over), with the four field areas above. It builds its <see cref="PivotGridLayout"/>
    /// from each result, wires the template's panels, scroll bars, drop areas and choosers, and
    /// routes clicks, selection, sorting, resizing, editing and field moves.
    /// </summary>
    [TemplatePart(Name = "GridPanel", Type = typeof(PivotGridPanel))]
    [TemplatePart(Name = "DataRowsPanel", Type = typeof(PivotDataRowsPanel))]
    [TemplatePart(Name = "RowsPanel", Type = typeof(PivotRowsPanel))]
    [TemplatePart(Name = "ColumnsPanel", Type = typeof(PivotColumnsPanel))]
    [TemplatePart(Name = "VerticalScrollBar", Type = typeof(ScrollBar))]
    [TemplatePart(Name = "HorizontalScrollBar", Type = typeof(ScrollBar))]
    [TemplatePart(Name = "ColumnChooser", Type = typeof(Dropdown))]
    [TemplatePart(Name = "RowChooser", Type = typeof(Dropdown))]
    [TemplatePart(Name = "RowsArea", Type = typeof(RowsFieldDropAreaControl))]
    [TemplatePart(Name = "ColumnsArea", Type = typeof(ColumnsFieldDropAreaControl))]
    [TemplatePart(Name = "FiltersArea", Type = typeof(FiltersFieldDropAreaControl))]
    [TemplatePart(Name = "MeasuresArea", Type = typeof(MeasuresFieldDropAreaControl))]
    public class XamPivotGrid : Control, IPivotScrollInfo, INotifyPropertyChanged, IPivotViewModel, IPivotStringSetting, ICommandTarget
    {
        /// <summary>
        /// Changing the value moves the ResultChanged subscription from the old source to the new
        /// one and lays the grid out again.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(DataSourceBase), typeof(XamPivotGrid), new PropertyMetadata(null, DataSourceChanged));

        /// <summary>
        /// Any change rebuilds the whole layout from the current result, because compact rows
        /// change the row-header columns.
        /// </summary>
        public static readonly DependencyProperty AllowCompactLayoutProperty =
            DependencyProperty.Register("AllowCompactLayout", typeof(bool), typeof(XamPivotGrid), new PropertyMetadata(false, AllowCompactLayoutChanged));

        /// <summary>
        /// Attached to template elements to mark which pivot part they are; elements that are never
        /// set read None.
        /// </summary>
        public static readonly DependencyProperty PivotPartTypeProperty =
            DependencyProperty.RegisterAttached("PivotPartType", typeof(PivotPartType), typeof(XamPivotGrid), new PropertyMetadata(PivotPartType.None));

        /// <summary>
        /// Both drag sources store their item under this key and both drop handlers read it, so
        /// data under any other format resolves to null and is refused.
        /// </summary>
        private const string FieldDataFormat = "PivotGridFieldItem";

        /// <summary>
        /// Each element in the three selection lists has had SetSelected(true) called when it was
        /// added, and gets SetSelected(false) when it is removed through the Unselect methods.
        /// </summary>
        private readonly List<PivotCell> _selectedCells = new List<PivotCell>();
        private readonly List<PivotDataRow> _selectedRows = new List<PivotDataRow>();
        private readonly List<PivotDataColumn> _selectedColumns = new List<PivotDataColumn>();
        /// <summary>
        /// Indexes 0 to 3 are the columns, rows, filters and measures areas. _areas and
        /// UpdateAreaSources use the same order.
        /// </summary>
        private readonly HeaderAreaSettings[] _areaSettings = { new HeaderAreaSettings(), new HeaderAreaSettings(), new HeaderAreaSettings(), new HeaderAreaSettings() };
        /// <summary>
        /// Holds only nulls until OnApplyTemplate fills it, so UpdateAreaSources does nothing
        /// before the template is applied.
        /// </summary>
        private FieldsDropAreaControl[] _areas = new FieldsDropAreaControl[4];
        private PivotCell _activeCell;
        private PivotRowHoverType _rowHover = PivotRowHoverType.Cell;
        private Point _dragStart;
        /// <summary>
        /// Set on press and cleared as soon as a drag starts, so one press starts at most one drag.
        /// </summary>
        private object _dragItem;

        /// <summary>
        /// The class handlers apply to every XamTreeItem in the application, not just those inside
        /// this grid, and they share the static drag fields below.
        /// </summary>
        static XamPivotGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamPivotGrid), new FrameworkPropertyMetadata(typeof(XamPivotGrid)));

            // Items of a data selector's tree (a hierarchy or a measure) are dragged onto the areas too.
            EventManager.RegisterClassHandler(typeof(Infragistics.Controls.Menus.XamTreeItem), PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeItem_PreviewMouseLeftButtonDown));
            EventManager.RegisterClassHandler(typeof(Infragistics.Controls.Menus.XamTreeItem), PreviewMouseMoveEvent, new MouseEventHandler(TreeItem_PreviewMouseMove));
        }

        /// <summary>
        /// The settings objects and GridLayout exist before any template or data source, so the
        /// properties that read them work from construction on.
        /// </summary>
        public XamPivotGrid()
        {
            HiddenAxisSettings = new PivotHiddenAxisSettings();
            ColumnResizingSettings = new PivotColumnResizingSettings();
            SortingSettings = new PivotSortingSettings();
            EditSettings = new PivotEditSettings();
            SelectionSettings = new PivotSelectionSettings();
            StringSetting = new PivotStringSettings();
            MinEmptyRowsHeaderWidth = 100;
            GridLayout = new PivotGridLayout(this);

            Loaded += (sender, e) => PivotCellEditController.RegisterGrid(this);
            Unloaded += (sender, e) => PivotCellEditController.UnregisterGrid(this);
            // These handlers are registered with handledEventsToo set to true, so a press, move or
            // release that a cell has already handled still reaches the field-drag code and the
            // DragSelectType reset.
            AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(Field_PreviewMouseLeftButtonDown), true);
            AddHandler(PreviewMouseMoveEvent, new MouseEventHandler(Field_PreviewMouseMove), true);
            AddHandler(PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler((sender, e) => DragSelectType = PivotDragSelectType.None), true);
            // WPF's SelectionChanged bubbles, Silverlight's does not: the hidden-row/column choosers'
            // picks stop at the grid instead of reaching a TabControl around it.
            AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new SelectionChangedEventHandler((sender, e) => e.Handled = true));
            // Drops are accepted on the whole grid, and the handlers then look for an area under
            // the mouse.
            AllowDrop = true;
            DragOver += Grid_DragOver;
            Drop += Grid_Drop;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<PivotCellClickedEventArgs> CellClicked;

        public event EventHandler<PivotCellEditingEventArgs> CellEditing;

        public event EventHandler<PivotCellEditedEventArgs> CellEdited;

        public event EventHandler<PivotHeaderCellEventArgs> HeaderCellClicked;

        public event EventHandler<PivotHeaderCellCancelEventArgs> AxisExpansionChanging;

        public event EventHandler<PivotHeaderCellEventArgs> AxisExpansionChanged;

        public event EventHandler<PivotHeaderCellCancelEventArgs> AxisHeaderSortChanging;

        public event EventHandler<PivotHeaderCellEventArgs> AxisHeaderSortChanged;

        public event EventHandler<PivotColumnCancelEventArgs> ColumnSorting;

        public event EventHandler<PivotColumnEventArgs> ColumnSorted;

        public event EventHandler<PivotColumnCancelEventArgs> ColumnVisibilityChanging;

        public event EventHandler<PivotColumnEventArgs> ColumnVisibilityChanged;

        public event EventHandler<PivotRowCancelEventArgs> RowVisibilityChanging;

        public event EventHandler<PivotRowEventArgs> RowVisibilityChanged;

        /// <summary>Gets or sets the OLAP data source whose result the grid shows.</summary>
        public DataSourceBase DataSource
        {
            get { return (DataSourceBase)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// A value that is not a DataSourceBase clears the data source.
        /// </summary>
        IOlapViewModel IPivotViewModel.DataSource
        {
            get { return DataSource; }
            set { DataSource = value as DataSourceBase; }
        }

        public PivotGridLayout GridLayout { get; private set; }

        public PivotGridPanel GridPanel { get; private set; }

        public PivotDataRowCollection DataRows
        {
            get { return GridLayout.Rows; }
        }

        public PivotDataColumnCollection DataColumns
        {
            get { return GridLayout.Columns; }
        }

        public ScrollBar VerticalScrollBar { get; private set; }

        public ScrollBar HorizontalScrollBar { get; private set; }

        /// <summary>Gets or sets whether row headers nest in one column band, children indented under their parent.</summary>
        public bool AllowCompactLayout
        {
            get { return (bool)GetValue(AllowCompactLayoutProperty); }
            set { SetValue(AllowCompactLayoutProperty, value); }
        }

        /// <summary>Gets whether an expanded row member comes before its children (the data source's setting).</summary>
        public bool ParentInFrontForRows
        {
            // False while there is no data source. DataSourceChanged and DataSource_ResultChanged
            // raise a change notification for this property.
            get { return DataSource != null && DataSource.ParentInFrontForRows; }
        }

        /// <summary>Gets whether an expanded column member comes before its children (the data source's setting).</summary>
        public bool ParentInFrontForColumns
        {
            get { return DataSource != null && DataSource.ParentInFrontForColumns; }
        }

        public PivotHiddenAxisSettings HiddenAxisSettings { get; set; }

        public PivotColumnResizingSettings ColumnResizingSettings { get; set; }

        public PivotSortingSettings SortingSettings { get; set; }

        public PivotEditSettings EditSettings { get; set; }

        public PivotSelectionSettings SelectionSettings { get; set; }

        public HeaderAreaSettings ColumnsAreaSettings
        {
            get { return _areaSettings[0]; }
        }

        public HeaderAreaSettings RowsAreaSettings
        {
            get { return _areaSettings[1]; }
        }

        public HeaderAreaSettings FiltersAreaSettings
        {
            get { return _areaSettings[2]; }
        }

        public HeaderAreaSettings MeasuresAreaSettings
        {
            get { return _areaSettings[3]; }
        }

        public PivotStringSettings StringSetting { get; set; }

        /// <summary>Gets or sets the width of the row header area while it has no rows to show.</summary>
        public double MinEmptyRowsHeaderWidth { get; set; }

        /// <summary>Gets whether the user is dragging a column's edge.</summary>
        public bool IsColumnResizing { get; internal set; }

        /// <summary>
        /// Setting the property always re-measures the panels, even when the value is unchanged.
        /// </summary>
        public PivotRowHoverType RowHover
        {
            get
            {
                return _rowHover;
            }

            set
            {
                _rowHover = value;
                InvalidateScrollPanel();
            }
        }

        /// <summary>Gets or sets the cell that was clicked last (the one an edit starts in).</summary>
        public PivotCell ActiveCell
        {
            get
            {
                return _activeCell;
            }

            set
            {
                // Assigning the same cell again does nothing, so it is not refreshed twice.
                if (ReferenceEquals(_activeCell, value))
                {
                    return;
                }

                // The field holds the new value before either cell's EnsureCurrentState runs.
                var old = _activeCell;
                _activeCell = value;
                if (old != null)
                {
                    old.EnsureCurrentState();
                }

                if (value != null)
                {
                    value.EnsureCurrentState();
                }
            }
        }

        /// <summary>What a press on a cell started selecting while the button is down; None otherwise.</summary>
        internal PivotDragSelectType DragSelectType { get; set; }

        /// <summary>Gets or sets the style of the text box a cell is edited in.</summary>
        public Style EditorStyle { get; set; }

        public static void SetPivotPartType(DependencyObject obj, PivotPartType value)
        {
            obj.SetValue(PivotPartTypeProperty, value);
        }

        /// <summary>
        /// The old scroll bars are unhooked before new parts are read, so a re-applied template
        /// leaves no handlers on bars that are no longer shown.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            HookScrollBar(VerticalScrollBar, false);
            HookScrollBar(HorizontalScrollBar, false);
            VerticalScrollBar = GetTemplateChild("VerticalScrollBar") as ScrollBar;
            HorizontalScrollBar = GetTemplateChild("HorizontalScrollBar") as ScrollBar;
            HookScrollBar(VerticalScrollBar, true);
            HookScrollBar(HorizontalScrollBar, true);

            var panel = GetTemplateChild("GridPanel") as PivotGridPanel;
            if (panel != null)
            {
                panel.Grid = this;
                if (panel.SharedSizeColumn == null)
                {
                    // Falls back to a new, unattached ColumnDefinition when the template has no
                    // SharedSizeColumn part.
                    panel.SharedSizeColumn = GetTemplateChild("SharedSizeColumn") as ColumnDefinition ?? new ColumnDefinition();
                }

                GridPanel = panel;
                // These three parts use direct casts and throw InvalidCastException when a part of
                // the wrong type is named; the choosers use as casts and may be null.
                panel.DataRowsPanel = (PivotDataRowsPanel)GetTemplateChild("DataRowsPanel");
                panel.RowsHeaderPanel = (PivotRowsPanel)GetTemplateChild("RowsPanel");
                panel.ColumnsHeaderPanel = (PivotColumnsPanel)GetTemplateChild("ColumnsPanel");
                panel.ColumnChooser = GetTemplateChild("ColumnChooser") as Dropdown;
                panel.RowChooser = GetTemplateChild("RowChooser") as Dropdown;
            }

            // The order must match the indexes of _areaSettings and of the sources in
            // UpdateAreaSources.
            _areas = new FieldsDropAreaControl[]
            {
                GetTemplateChild("ColumnsArea") as FieldsDropAreaControl,
                GetTemplateChild("RowsArea") as FieldsDropAreaControl,
                GetTemplateChild("FiltersArea") as FieldsDropAreaControl,
                GetTemplateChild("MeasuresArea") as FieldsDropAreaControl,
            };
            for (int i = 0; i < _areas.Length; i++)
            {
                var area = _areas[i];
                if (area == null)
                {
                    continue;
                }

                // An area gets the grid only when the template also has a GridPanel.
                if (panel != null)
                {
                    area.Grid = this;
                }

                area.AllowDrop = true;
                // Removing the handler before adding it keeps a second template pass from
                // subscribing the same area twice.
                _areaSettings[i].PropertyChanged -= area.DropAreaSettings_PropertyChanged;
                _areaSettings[i].PropertyChanged += area.DropAreaSettings_PropertyChanged;
                if (_areaSettings[i].HeaderAreaStyle != null)
                {
                    area.Style = _areaSettings[i].HeaderAreaStyle;
                }
            }

            if (_areas[1] != null)
            {
                // The rows area sits over the row headers: dragging its right edge resizes them.
                _areas[1].AllowResizing = ResizingDirection.Right;
            }

            // The layout step comes last because UpdateLayoutFromResult returns early until
            // GridPanel is set above.
            UpdateAreaSources();
            OnPropertyChanged("GridPanel");
            UpdateLayoutFromResult();
        }

        /// <summary>Measures and arranges the grid's panels again (after a size, visibility or selection change).</summary>
        public void InvalidateScrollPanel()
        {
            if (GridPanel == null)
            {
                return;
            }

            GridLayout.OverrideVerticalMax = -1;
            GridLayout.OverrideHorizontalMax = -1;
            GridPanel.InvalidateMeasure();
            GridPanel.InvalidateArrange();
            foreach (UIElement child in GridPanel.Children)
            {
                child.InvalidateMeasure();
                child.InvalidateArrange();
            }

            if (GridPanel.DataRowsPanel != null)
            {
                foreach (var row in GridPanel.DataRowsPanel.VisibleRows)
                {
                    if (row.Control != null)
                    {
                        row.Control.InvalidateMeasure();
                        row.Control.InvalidateArrange();
                    }
                }
            }
        }

        /// <summary>Selects count data rows from row on, as the selection settings allow.</summary>
        public void SelectRow(PivotDataRow row, PivotInvokeAction action, int count)
        {
            var type = SelectionSettings.RowSelection;
            if (row == null || type == PivotSelectionType.None)
            {
                return;
            }

            if (!IsAdding(type, action))
            {
                ClearSelection();
            }

            // The range stops at count or at the last row: row 4 with a count of 3 in 6 rows
            // selects rows 4 and 5.
            for (int i = row.Index; i < row.Index + count && i < DataRows.Count; i++)
            {
                var selected = DataRows[i];
                if (!_selectedRows.Contains(selected))
                {
                    _selectedRows.Add(selected);
                    selected.SetSelected(true);
                }
            }
        }

        public void UnselectRow(PivotDataRow row)
        {
            if (row != null && _selectedRows.Remove(row))
            {
                row.SetSelected(false);
            }
        }

        /// <summary>Selects count data columns from column on, as the selection settings allow.</summary>
        public void SelectColumn(PivotDataColumn column, PivotInvokeAction action, int count)
        {
            var type = SelectionSettings.ColumnSelection;
            if (column == null || type == PivotSelectionType.None)
            {
                return;
            }

            if (!IsAdding(type, action))
            {
                ClearSelection();
            }

            for (int i = column.Index; i < column.Index + count && i < DataColumns.Count; i++)
            {
                var selected = DataColumns[i];
                if (!_selectedColumns.Contains(selected))
                {
                    _selectedColumns.Add(selected);
                    selected.SetSelected(true);
                }
            }
        }

        public void UnselectColumn(PivotDataColumn column)
        {
            if (column != null && _selectedColumns.Remove(column))
            {
                column.SetSelected(false);
            }
        }

        /// <summary>
        /// A cell that is already selected is not added again, but a non-adding action still clears
        /// everything else first.
        /// </summary>
        public void SelectCell(PivotCell cell, PivotInvokeAction action)
        {
            var type = SelectionSettings.CellSelection;
            if (cell == null || type == PivotSelectionType.None)
            {
                return;
            }

            if (!IsAdding(type, action))
            {
                ClearSelection();
            }

            if (!_selectedCells.Contains(cell))
            {
                _selectedCells.Add(cell);
                cell.SetSelected(true);
            }
        }

        public void UnselectCell(PivotCell cell)
        {
            if (cell != null && _selectedCells.Remove(cell))
            {
                cell.SetSelected(false);
            }
        }

        /// <summary>Unselects every cell, row and column.</summary>
        public void ClearSelection()
        {
            foreach (var cell in _selectedCells.ToList())
            {
                UnselectCell(cell);
            }

            foreach (var row in _selectedRows.ToList())
            {
                UnselectRow(row);
            }

            foreach (var column in _selectedColumns.ToList())
            {
                UnselectColumn(column);
            }
        }

        /// <summary>Selects the data rows or columns a header cell spans.</summary>
        public void SelectHeaderCell(PivotHeaderCell cell, PivotInvokeAction action)
        {

            var rowCell = cell as PivotRowHeaderCell;
            if (rowCell != null)
            {
                int span = rowCell.RealRowSpanSelect;
                var row = rowCell.RealRow;
                if (AllowCompactLayout && !ParentInFrontForRows)
                {
                    // As HideAxisCommand: the compact parent is the last of the rows it covers.
                    row = DataRows[Math.Max(0, row.Index - span + 1)];
                }

                SelectRow(row, action, span);
                return;
            }

            var columnCell = cell as PivotColumnHeaderCell;
            if (columnCell != null)
            {
                SelectColumn(columnCell.RealColumn, action, columnCell.RealColumnSpan);
            }
        }

        /// <summary>
        /// The arrow keys move the active cell (and its selection) and scroll it into view; the
        /// active cell may handle a key first.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var cell = ActiveCell;
            if (e.Handled || cell == null || cell.DataRow == null || cell.DataColumn == null || GridPanel == null)
            {
                return;
            }

            if (cell.HandleKeyDown(e.Key, (int)e.Key))
            {
                e.Handled = true;
                return;
            }

            // At an edge, or with no visible row or column beyond, the index stays the same and
            // the same cell is selected again.
            int row = cell.DataRow.Index;
            int column = cell.DataColumn.Index;
            switch (e.Key)
            {
                case Key.Up: row = NextVisibleRow(row, -1); break;
                case Key.Down: row = NextVisibleRow(row, 1); break;
                case Key.Left: column = NextVisibleColumn(column, -1); break;
                case Key.Right: column = NextVisibleColumn(column, 1); break;
                default: return;
            }

            var next = DataRows[row].Cells[column];
            ActiveCell = next;
            // A Keyboard action adds to the selection only while Control or Shift is held, so a
            // plain arrow press replaces the selection.
            SelectCell(next, PivotInvokeAction.Keyboard);
            GridPanel.ScrollCellIntoView(next, PivotCellAlignment.NotSet);
            e.Handled = true;
        }

        /// <summary>
        /// Only these three command types are routed to the grid.
        /// </summary>
        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            return command is PivotGridCommand || command is RequestMembersCommand || command is RefreshGridCommand;
        }

        object ICommandTarget.GetParameter(CommandSource source)
        {
            // A field's members drop-down hands RefreshGrid its tree (its button's CommandParameter),
            // so no refresh runs while none of the members is checked.
            var button = source.SourceElement as ICommandSource;
            // Every other supported command, and a RefreshGrid source that is not an
            // ICommandSource, gets the DataSource as its parameter.
            return source.Command is RefreshGridCommand && button != null ? button.CommandParameter : DataSource;
        }

        internal bool OnAxisExpansionChanging(PivotHeaderCell cell)
        {
            // Returns true when a handler cancelled; with no handlers nothing is raised and the
            // result is false.
            return RaiseCancel(AxisExpansionChanging, new PivotHeaderCellCancelEventArgs { Cell = cell });
        }

        internal void OnAxisExpansionChanged(PivotHeaderCell cell)
        {
            Raise(AxisExpansionChanged, new PivotHeaderCellEventArgs { Cell = cell });
        }

        internal bool OnAxisHeaderSortChanging(PivotHeaderCell cell)
        {
            return RaiseCancel(AxisHeaderSortChanging, new PivotHeaderCellCancelEventArgs { Cell = cell });
        }

        internal void OnAxisHeaderSrotChanged(PivotHeaderCell cell)
        {
            Raise(AxisHeaderSortChanged, new PivotHeaderCellEventArgs { Cell = cell });
        }

        internal void OnHeaderCellClicked(PivotHeaderCell cell)
        {
            Raise(HeaderCellClicked, new PivotHeaderCellEventArgs { Cell = cell });
        }

        /// <summary>
        /// A click on the bottom header of one data column sorts by that column (the next direction of
        /// its cycle); a click on any other column header selects the columns it spans.
        /// </summary>
        internal void OnColumnHeaderCellClick(PivotColumnHeaderCell cell)
        {
            // A cell is on the bottom header row when its row index plus its row span reaches the
            // row count: index 1 with a span of 2 in 3 rows is on the bottom. The cast expects the
            // cell's row to be a PivotHeaderRow.
            var rows = GridLayout.PrivateRowsForColumnPanel;
            bool isBottom = rows.IndexOf((PivotHeaderRow)cell.Row) + cell.RowSpan >= rows.Count;
            var column = cell.RealColumn;
            // Sorting also needs the cell to span exactly one real column and not to be a fake
            // cell; everything else falls through to selection.
            if (isBottom && !cell.IsFake && cell.RealColumnSpan == 1 && SortingSettings.AllowSorting && column.IsSortable)
            {
                column.IsSorted = column.NextSortDirection;
                return;
            }

            OnHeaderCellClickSelect(cell);
        }

        /// <summary>A click on a header selects what it spans, unless its template selects through its own select command.</summary>
        internal void OnHeaderCellClickSelect(PivotHeaderCell cell)
        {
            // A cell with no control yet always selects.
            if (cell.Control == null || !PivotHeaderCell.IsObjectAttachedSelectCommand(cell.Control))
            {
                SelectHeaderCell(cell, PivotInvokeAction.Click);
            }
        }

        internal void OnCellClicked(PivotCell cell)
        {
            // Focus comes first so the arrow keys then reach OnKeyDown, and ActiveCell is set
            // before selection so the clicked cell is active when it is selected.
            Focus();
            ActiveCell = cell;
            if (SelectionSettings.CellClickAction == PivotCellSelectionAction.SelectRow)
            {
                SelectRow(cell.DataRow, PivotInvokeAction.Click, 1);
            }
            else
            {
                SelectCell(cell, PivotInvokeAction.Click);
            }

            // CellClicked is raised after selection, so handlers see the updated selection.
            Raise(CellClicked, new PivotCellClickedEventArgs { Cell = cell });
        }

        internal bool OnCellEditing(PivotCellEditingEventArgs args)
        {
            return RaiseCancel(CellEditing, args);
        }

        internal void OnCellEdited(PivotCellEditedEventArgs args)
        {
            // Handlers run before the panels are re-measured.
            Raise(CellEdited, args);
            InvalidateScrollPanel();
        }

        internal bool OnColumnSorting(PivotDataColumn column, PivotSortDirection newDirection)
        {
            return RaiseCancel(ColumnSorting, new PivotColumnCancelEventArgs { Column = column, NewSortDirection = newDirection });
        }

        internal void OnColumnSorted(PivotDataColumn column, PivotSortDirection previousDirection)
        {
            Raise(ColumnSorted, new PivotColumnEventArgs { Column = column, PreviousSortDirection = previousDirection });
        }

        internal bool OnColumnVisibilityChanging(PivotDataColumn column)
        {
            return RaiseCancel(ColumnVisibilityChanging, new PivotColumnCancelEventArgs { Column = column });
        }

        internal void OnColumnVisibilityChanged(PivotDataColumn column)
        {
            Raise(ColumnVisibilityChanged, new PivotColumnEventArgs { Column = column });
        }

        internal bool OnRowVisibilityChanging(PivotDataRow row)
        {
            return RaiseCancel(RowVisibilityChanging, new PivotRowCancelEventArgs { Row = row });
        }

        internal void OnRowVisibilityChanged(PivotDataRow row)
        {
            Raise(RowVisibilityChanged, new PivotRowEventArgs { Row = row });
        }

        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Both parent-in-front properties depend on the source, so their change is announced
        /// before the areas and the layout are rebuilt.
        /// </summary>
        private static void DataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var grid = (XamPivotGrid)obj;
            var oldSource = e.OldValue as DataSourceBase;
            var newSource = e.NewValue as DataSourceBase;
            if (oldSource != null)
            {
                oldSource.ResultChanged -= grid.DataSource_ResultChanged;
            }

            if (newSource != null)
            {
                newSource.ResultChanged += grid.DataSource_ResultChanged;
            }

            grid.OnPropertyChanged("ParentInFrontForRows");
            grid.OnPropertyChanged("ParentInFrontForColumns");
            grid.UpdateAreaSources();
            grid.UpdateLayoutFromResult();
        }

        private static void AllowCompactLayoutChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var grid = (XamPivotGrid)obj;
            grid.UpdateLayoutFromResult();
        }

        /// <summary>
        /// Only a Multiple selection type can add. Code and MouseMove actions always add, while
        /// Click and Keyboard add only while Control or Shift is held. For example, a Single type
        /// with Control held still replaces the selection.
        /// </summary>
        private static bool IsAdding(PivotSelectionType type, PivotInvokeAction action)
        {
            return type == PivotSelectionType.Multiple &&
                (action == PivotInvokeAction.Code || action == PivotInvokeAction.MouseMove || (Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0);
        }

        /// <summary>
        /// Returns the source itself when it already is a T. Visual parents are followed for
        /// Visuals and logical parents otherwise, such as for text elements. The result is null
        /// when nothing is found or the source is not a DependencyObject.
        /// </summary>
        private static T FindAncestor<T>(object source) where T : DependencyObject
        {
            var current = source as DependencyObject;
            while (current != null && !(current is T))
            {
                current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            }

            return current as T;
        }

        /// <summary>
        /// From row 2 with a step of 1, where row 3 is hidden and row 4 is visible, the result is
        /// 4. With no visible row before the edge, the index comes back unchanged.
        /// </summary>
        private int NextVisibleRow(int index, int step)
        {
            for (int i = index + step; i >= 0 && i < DataRows.Count; i += step)
            {
                if (DataRows[i].IsVisible)
                {
                    return i;
                }
            }

            return index;
        }

        private int NextVisibleColumn(int index, int step)
        {
            for (int i = index + step; i >= 0 && i < DataColumns.Count; i += step)
            {
                if (DataColumns[i].IsVisible)
                {
                    return i;
                }
            }

            return index;
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Every handler gets the same args object, so a later handler can undo an earlier
        /// handler's Cancel.
        /// </summary>
        private bool RaiseCancel<T>(EventHandler<T> handler, T args) where T : CancelEventArgs
        {
            Raise(handler, args);
            return args.Cancel;
        }

        private void DataSource_ResultChanged(object sender, AsyncCompletedEventArgs e)
        {
            // After a swap of rows and columns the parent-in-front settings swap too.
            OnPropertyChanged("ParentInFrontForRows");
            OnPropertyChanged("ParentInFrontForColumns");
            UpdateLayoutFromResult();
        }

        private void UpdateAreaSources()
        {
            var dataSource = DataSource;
            // Without a source, an array of nulls clears every area's ItemsSource.
            var sources = dataSource == null ? new AreaItemsCollection[4] : new[] { dataSource.Columns, dataSource.Rows, dataSource.Filters, dataSource.Measures };
            for (int i = 0; i < _areas.Length; i++)
            {
                if (_areas[i] != null)
                {
                    _areas[i].ItemsSource = sources[i];
                }
            }
        }

        /// <summary>Lays the grid out anew from the data source's current result.</summary>
        private void UpdateLayoutFromResult()
        {
            if (GridPanel == null)
            {
                return;
            }

            // An edit in progress belongs to the old cells, so it is closed before they are
            // unregistered, but only when the edit cell is on this grid.
            if (PivotCellEditController.CurrentEditCell != null && ReferenceEquals(PivotCellEditController.CurrentEditCell.Grid, this))
            {
                PivotCellEditController.ChangeEditCell(null, null);
            }

            GridPanel.UnregisterCells();
            // The lists are emptied without calling SetSelected(false), and the field is cleared
            // directly instead of through ActiveCell, so no old cell has its state refreshed.
            _selectedCells.Clear();
            _selectedRows.Clear();
            _selectedColumns.Clear();
            _activeCell = null;

            var result = DataSource == null ? null : DataSource.Result;
            // The result is assigned even when null, but InitializeLayout runs only for a real
            // result.
            GridLayout.Result = result;
            if (result != null)
            {
                GridLayout.InitializeLayout();
            }

            InvalidateScrollPanel();
        }

        private void HookScrollBar(ScrollBar scrollBar, bool hook)
        {
            if (scrollBar == null)
            {
                return;
            }

            // Removing first keeps a bar from ever being subscribed twice, and hook set to false
            // just unhooks it.
            scrollBar.ValueChanged -= ScrollBar_ValueChanged;
            if (hook)
            {
                scrollBar.ValueChanged += ScrollBar_ValueChanged;
            }
        }

        /// <summary>
        /// Re-measures the panels without resetting the layout's override values.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (GridPanel != null)
            {
                GridPanel.InvalidateMeasure();
                GridPanel.InvalidateArrange();
                foreach (UIElement child in GridPanel.Children)
                {
                    child.InvalidateMeasure();
                    child.InvalidateArrange();
                }
            }
        }

        // Moving fields: a field item of an area, or an item of a data selector's tree, is dragged with
        // WPF drag and drop and dropped on an area, where it is inserted before the item under the mouse.
        private void Field_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = FindAncestor<FieldItemControl>(e.OriginalSource);
            _dragItem = item == null ? null : item.Content;
            _dragStart = e.GetPosition(this);
        }

        private void Field_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragItem == null || e.LeftButton != MouseButtonState.Pressed || DataSource == null)
            {
                return;
            }

            // No drag starts until the move exceeds the system's minimum drag distance on at least
            // one axis.
            var move = e.GetPosition(this) - _dragStart;
            if (Math.Abs(move.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(move.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            var item = _dragItem;
            // The item is cleared before DoDragDrop, which runs until the drag ends, so moves
            // during the drag do not start another one.
            _dragItem = null;
            System.Windows.DragDrop.DoDragDrop(this, new DataObject(FieldDataFormat, item), DragDropEffects.Move);
        }

        /// <summary>
        /// Static because the class handlers are static; one pending tree drag is shared by every
        /// grid.
        /// </summary>
        private static object _treeDragItem;
        private static Point _treeDragStart;

        private static void TreeItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var treeItem = (FrameworkElement)sender;
            // Only tree items whose DataContext is a hierarchy or a measure can be dragged; any
            // other press clears the pending item.
            _treeDragItem = treeItem.DataContext is IHierarchy || treeItem.DataContext is IMeasure ? treeItem.DataContext : null;
            _treeDragStart = e.GetPosition(null);
        }

        private static void TreeItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_treeDragItem == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            // Both positions are taken with the same null argument, so their difference is the
            // distance the mouse moved.
            var move = e.GetPosition(null) - _treeDragStart;
            if (Math.Abs(move.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(move.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            var item = _treeDragItem;
            _treeDragItem = null;
            // The move is marked handled so the tree does not go on to handle it. The drag starts
            // from the tree item itself, not the grid.
            e.Handled = true;
            System.Windows.DragDrop.DoDragDrop((DependencyObject)sender, new DataObject(FieldDataFormat, item), DragDropEffects.Move);
        }

        private void Grid_DragOver(object sender, DragEventArgs e)
        {
            var area = FindAncestor<FieldsDropAreaControl>(e.OriginalSource);
            var item = ResolveAreaItem(e.Data.GetData(FieldDataFormat));
            // Move is offered only over an area that accepts the resolved item, so the cursor
            // shows a refusal anywhere else.
            e.Effects = area != null && item != null && IsAccepted(area, item) ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void Grid_Drop(object sender, DragEventArgs e)
        {
            var area = FindAncestor<FieldsDropAreaControl>(e.OriginalSource);
            var item = ResolveAreaItem(e.Data.GetData(FieldDataFormat));
            e.Handled = true;
            if (area == null || item == null || !IsAccepted(area, item))
            {
                return;
            }

            // By default the field is added to the area at the drop index, where −1 means no item
            // lies after the mouse.
            var info = new ModifyCollectionInfo
            {
                PivotPartType = area.DropTargetType,
                ChangeAction = NeedChangeAction.Add,
                Index = DropIndex(area, item, e),
            };
            int shown = area.DropTargetType == PivotPartType.Measures ? DataSource.Measures.IndexOf(item) : -1;
            if (shown > -1)
            {
                // A shown measure moves, as the other areas' fields do. Swap puts it before the item
                // at an index of the whole list; DropIndex counts the others (-1: the end).
                info.ChangeAction = NeedChangeAction.Swap;
                // With measures [A, B, C], dragging A onto the left half of C gives a drop index
                // of 1 (A is not counted). Since 1 ≥ 0 (A's index), it becomes 2, which puts A
                // before C. Dragging C before A gives 0, which is kept. A drop index of −1 becomes
                // 3, the end.
                info.Index = info.Index < 0 ? DataSource.Measures.Count : info.Index + (info.Index >= shown ? 1 : 0);
            }

            info.Items.Add(item);
            DataSource.ModifyCollections(info);
        }

        /// <summary>
        /// The measures area takes only measures, and the other areas take anything but measures.
        /// The filters area also refuses a measure list.
        /// </summary>
        private static bool IsAccepted(FieldsDropAreaControl area, IAreaItemViewModel item)
        {
            bool isMeasure = item is IMeasureViewModel;
            return area.DropTargetType == PivotPartType.Measures ? isMeasure : !isMeasure && (area.DropTargetType != PivotPartType.Filters || !(item is IMeasureListViewModel));
        }

        /// <summary>The area item a dragged object stands for: itself, or one made for a hierarchy or measure.</summary>
        private IAreaItemViewModel ResolveAreaItem(object data)
        {
            var dataSource = DataSource;
            if (dataSource == null || data == null)
            {
                return null;
            }

            var item = data as IAreaItemViewModel;
            if (item != null)
            {
                return item;
            }

            // Existing items from all four areas are searched by unique name first, so a hierarchy
            // or measure that is already placed moves instead of appearing twice. A new view model
            // is created only when none matches.
            var all = dataSource.Columns.Concat(dataSource.Rows).Concat(dataSource.Filters).Concat(dataSource.Measures);
            var hierarchy = data as IHierarchy;
            if (hierarchy != null)
            {
                return all.OfType<IFilterViewModel>().FirstOrDefault(f => f.Hierarchy.UniqueName == hierarchy.UniqueName) ??
                    dataSource.CreateFilterViewModel(hierarchy);
            }

            var measure = data as IMeasure;
            if (measure != null)
            {
                return all.OfType<IMeasureViewModel>().FirstOrDefault(m => m.Measure.UniqueName == measure.UniqueName) ??
                    dataSource.CreateMeasureViewModel(measure);
            }

            return null;
        }

        /// <summary>The index of the first item of the area whose middle is right of (or below) the mouse, else -1.</summary>
        private static int DropIndex(FieldsDropAreaControl area, IAreaItemViewModel dragged, DragEventArgs e)
        {
            int index = 0;
            foreach (var item in area.Items)
            {
                if (ReferenceEquals(item, dragged))
                {
                    continue;
                }

                var container = area.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                if (container != null)
                {
                    var position = e.GetPosition(container);
                    if (position.X < container.ActualWidth / 2 && position.Y < container.ActualHeight)
                    {
                        return index;
                    }
                }

                index++;
            }

            return -1;
        }
    }
}
