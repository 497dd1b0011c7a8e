/*
 * Keeps the row and column state of a pivot grid and rebuilds it from each query result. Two axis
 * providers, created from the grid's ParentInFront settings, get the tuples of the current Result
 * and produce header cells and real row or column indexes from them. InitializeLayout must run
 * after Result is set. It resets all caches and counters, builds the header panel columns and rows
 * from the axis depths, and matches hidden rows and columns to the new tuples. It then copies the
 * data source's sort state onto the data columns. Queries for visible header cells are cached by
 * start index and count, and the scroll index maps turn a position among visible items into an
 * index in the full Rows or Columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using Infragistics.Olap;
using Infragistics.Olap.Data;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents the the rows and columns of the pivot grid.
    /// </summary>
    public class PivotGridLayout
    {
        /// <summary>
        /// Typed as the base AxisProvider but always built as RowAxisProvider and
        /// ColumnAxisProvider by CreateDataProvider, so the typed accessor properties below return
        /// non-null after construction.
        /// </summary>
        private AxisProvider _dataRowProvider = null;
        private AxisProvider _dataColumnProvider = null;

        /// <summary>
        /// Lazily filled caches where null means not yet computed; only InitializeLayout clears
        /// them, so assigning a new Result alone leaves stale cells here until the layout is
        /// initialized.
        /// </summary>
        private Collection<PivotHeaderCell> _rowHeaderCells = null;
        private Collection<PivotHeaderCell> _columnHeaderCells = null;

        /// <summary>
        /// Hidden items outlive a single Result; AdjustHidenTuples swaps each entry for the
        /// matching item of the new layout, so these are the only record of what the user hid.
        /// </summary>
        private readonly ObservableCollection<PivotDataColumn> _hiddenColumns = new ObservableCollection<PivotDataColumn>();
        private readonly ObservableCollection<PivotDataRow> _hiddenRows = new ObservableCollection<PivotDataRow>();

        /// <summary>
        /// Backing field whose setter also pushes axis tuples into both providers.
        /// </summary>
        private IResult _result = null;
        private double _max;

        // optimization for virtualization of columns
        internal Dictionary<int, int> ColumnRealScrollIndexies = new Dictionary<int, int>();

        // optimization for virtualization of rows
        internal Dictionary<int, int> RowRealScrollIndexies = new Dictionary<int, int>();

        /// <summary>
        /// The collections are created before CreateDataProvider runs; Result is still null then,
        /// so both providers start with null tuples.
        /// </summary>
        public PivotGridLayout( XamPivotGrid grid )
        {
            this.Grid = grid;
            // The layout subscribes for its whole lifetime so providers are rebuilt when a
            // ParentInFront setting changes.
            this.Grid.PropertyChanged += new PropertyChangedEventHandler( GridPropertyChanged );

            this.Rows = new PivotDataRowCollection( this );
            this.Columns = new PivotDataColumnCollection( this );
            this.PrivateColumnsForRowPanel = new PivotHeaderColumnCollection();
            this.PrivateRowsForColumnPanel = new PivotHeaderRowCollection();

            // InitializeLayout resets both overrides to this same -1 value.
            this.OverrideVerticalMax = -1;
            this.OverrideHorizontalMax = -1;

            this.VisibleRowsHeaderCells = new Collection<PivotHeaderCell>();
            this.VisibleColumnsHeaderCells = new Collection<PivotHeaderCell>();

            this.CreateDataProvider( grid );
        }

        /// <summary>
        /// Gets the collection of the data rows in <see cref="XamPivotGrid"/>.
        /// </summary>
        public PivotDataRowCollection Rows { get; private set; }
        /// <summary>
        /// Gets the collection of the column rows in <see cref="XamPivotGrid"/>.
        /// </summary>
        public PivotDataColumnCollection Columns { get; private set; }

        public Collection<PivotHeaderCell> VisibleRowsHeaderCells { get; private set; }
        public Collection<PivotHeaderCell> VisibleColumnsHeaderCells { get; private set; }

        /// <summary>
        /// True only when a data source exists and holds at least one measure; a null data source
        /// gives false instead of throwing.
        /// </summary>
        public bool IsMeasureSelected
        {
            get
            {
                //when datasource is not ready
                if ( this.Grid.DataSource == null )
                {
                    return false;
                }

                // Check measures.
                if( this.Grid.DataSource.Measures.Count != 0 )
                {
                    return true;
                }

                return false;            
            }
        }

        public PivotCell EmptyPivotCell
        {
            get
            {
                return this.Grid.GridPanel.DataRowsPanel.EmptyPivotCell;
            }
        }

        /// <summary>
        /// Computed once from the row provider over all visible cells, without the start and count
        /// window used by GetVisibleRowsHeaderCells.
        /// </summary>
        public Collection<PivotHeaderCell> RowHeaderCells
        {
            get
            {
                if ( _rowHeaderCells == null )
                {
                    _rowHeaderCells = new Collection<PivotHeaderCell>();
                    _dataRowProvider.GetVisibleAxisHeaderCells( _rowHeaderCells );
                }
                return _rowHeaderCells;
            }
        }

        public Collection<PivotHeaderCell> ColumnHeaderCells
        {
            get
            {
                if ( _columnHeaderCells == null )
                {
                    _columnHeaderCells = new Collection<PivotHeaderCell>();
                    _dataColumnProvider.GetVisibleAxisHeaderCells( _columnHeaderCells );
                }
                return _columnHeaderCells;
            }
        }

        public RowAxisProvider RowHeaderCellsProvider
        {
            get
            {
                return _dataRowProvider as RowAxisProvider;
            }
        }

        public ColumnAxisProvider ColumnHeaderCellsProvider
        {
            get
            {
                return _dataColumnProvider as ColumnAxisProvider;
            }
        }

        public PivotHeaderColumnCollection PrivateColumnsForRowPanel { get; private set; }

        public PivotHeaderRowCollection PrivateRowsForColumnPanel { get; private set; }

        internal ObservableCollection<PivotDataColumn> HiddenColumns
        {
            get { return _hiddenColumns; }
        }

        internal ObservableCollection<PivotDataRow> HiddenRows
        {
            get { return _hiddenRows; }
        }

        /// <summary>
        /// Number of row hierarchies in the data source, or 0 before a data source is assigned.
        /// </summary>
        internal int RowDimensionsCount
        {
            get
            {
                if ( this.Grid.DataSource != null )
                {
                    return this.Grid.DataSource.Rows.Count;
                }
                return 0;
            }
        }

        internal IResult Result
        {
            get { return _result; }
            // A null value clears the tuples of both providers; the header caches and panels are
            // only rebuilt when InitializeLayout runs afterwards.
            set
            {
                _result = value;

                if ( value == null )
                {
                    _dataColumnProvider.AxisTuples = null;
                    _dataRowProvider.AxisTuples = null;
                    return;
                }
                _dataColumnProvider.AxisTuples = _result.ColumnAxis.Tuples;
                _dataRowProvider.AxisTuples = _result.RowAxis.Tuples;
            }
        }

        internal XamPivotGrid Grid { get; set; }

        internal double VisibleRowsHeight { get; set; }

        internal double VisibleColumnsWidth { get; set; }

        internal int VisibleRowStartIndex { get; set; }

        /// <summary>
        /// QueringRowsCount together with VisibleRowStartIndex forms the cache key for
        /// GetVisibleRowsHeaderCells, while VisibleRowsCount is stored on every call even on a
        /// cache hit.
        /// </summary>
        internal int QueringRowsCount { get; set; }
        internal int VisibleRowsCount { get; set; }

        internal int VisibleColumnStartIndex { get; set; }

        internal int QueringColumnsCount { get; set; }

        internal int VisibleColumnsCount { get; set; }

        internal double OverrideVerticalMax { get; set; }
        internal double OverrideHorizontalMax 
        {
            get
            {
                return _max;
            }
            set
            {
                _max = value;
            }
        }

        /// <summary>
        /// Returns the grid itself, which works only because XamPivotGrid implements
        /// IPivotScrollInfo.
        /// </summary>
        protected IPivotScrollInfo ScrollInfo
        {
            get
            {
                return Grid;
            }
        }

        /// <summary>
        /// Maps each visible position to its index in Columns, skipping hidden ones; for visibility
        /// [true, false, true] the map becomes {0:0, 1:2}.
        /// </summary>
        internal void UpdateColumnRealScollIndexies()
        {
            int key = -1;
            int origIndex = -1;

            this.ColumnRealScrollIndexies.Clear();

            foreach ( var col in Columns )
            {
                origIndex++;
                if ( col.IsVisible )
                {
                    key++;
                    this.ColumnRealScrollIndexies[key] = origIndex;
                }
            }
        }

        /// <summary>
        /// Same mapping as for columns but over Rows; visibility [false, true, true] gives {0:1,
        /// 1:2}.
        /// </summary>
        internal void UpdateRowRealScollIndexies()
        {
            int key = -1;
            int origIndex = -1;

            this.RowRealScrollIndexies.Clear();

            foreach ( var row in Rows )
            {
                origIndex++;
                if ( row.IsVisible )
                {
                    key++;
                    this.RowRealScrollIndexies[key] = origIndex;
                }
            }
        }

        /// <summary>
        /// With an empty map the truncated scroll value is used directly; otherwise it is looked
        /// up, so with {0:0, 1:2} a scroll value of 1.7 becomes key 1 and returns column 2, and a
        /// key missing from the map yields 0 because TryGetValue sets the default.
        /// </summary>
        internal int GetRealColumnStartIndex( double scrollValue )
        {
            if ( this.ColumnRealScrollIndexies.Count == 0)
            {
                return (int) scrollValue;
            }
            int value = 0;
            this.ColumnRealScrollIndexies.TryGetValue( (int)scrollValue, out value );
            return value;
        }

        internal int GetRealRowStartIndex( double scrollValue )
        {
            if ( this.RowRealScrollIndexies.Count == 0 )
            {
                return (int) scrollValue;
            }
            int value = 0;
            this.RowRealScrollIndexies.TryGetValue( (int)scrollValue, out value );
            return value;
        }

        /// <summary>
        /// Does nothing unless the data source supports sorting. None is passed straight through;
        /// Ascending or Descending is converted to the OLAP SortDirection by parsing the enum name,
        /// and the third argument is the negation of addColumn.
        /// </summary>
        internal void InvalidateSort( PivotDataColumn dataColumn, PivotSortDirection sortDirection, bool addColumn)
        {
            var sortableDataSource = this.Grid.DataSource as ISortableOlapDatasource;

            if ( sortableDataSource != null )
            {
                var tuple = dataColumn.Tuple;
                if ( sortDirection == PivotSortDirection.None )
                {
                    sortableDataSource.Sort( tuple, SortDirection.None, false );
                }
                else
                {
                    var olapDirection = (SortDirection)Enum.Parse( typeof( SortDirection ), ( sortDirection == PivotSortDirection.Ascending ? SortDirection.Ascending : SortDirection.Descending ).ToString(), true );
                    sortableDataSource.Sort( tuple, olapDirection, !addColumn );
                }
            }
        }

        /// <summary>
        /// Order matters: caches and counters are reset first, then header panels are rebuilt, then
        /// hidden items are matched, and sort indicators are applied last. The two final steps read
        /// Result.ColumnAxis and Result.RowAxis directly, so Result must be non-null here even
        /// though CreateAxisesLauout tolerates null.
        /// </summary>
        internal void InitializeLayout()
        {
            if ( _rowHeaderCells != null )
            {
                _rowHeaderCells.Clear();
                _rowHeaderCells = null;
            }
            if ( _columnHeaderCells != null )
            {
                _columnHeaderCells.Clear();
                _columnHeaderCells = null;
            }

            this.ColumnRealScrollIndexies.Clear();
            this.RowRealScrollIndexies.Clear();
            // These accessors cast the providers, so they rely on the concrete types chosen in
            // CreateDataProvider.
            this.ColumnHeaderCellsProvider.Clear();
            this.RowHeaderCellsProvider.Clear();
            this.Rows.Clear();
            this.Columns.Clear();

            this.QueringRowsCount = 0;
            this.VisibleRowsHeight = 0;
            this.VisibleRowStartIndex = 0;

            this.VisibleColumnsWidth = 0;
            this.QueringColumnsCount = 0;
            this.VisibleColumnStartIndex = 0;

            this.OverrideVerticalMax = -1;
            this.OverrideHorizontalMax = -1;

            // Resetting to Auto lets the shared column size itself again to the new content
            // instead of keeping the width of the previous result.
            if ( this.Grid.GridPanel.SharedSizeColumn != null )
            {
                this.Grid.GridPanel.SharedSizeColumn.Width = new GridLength( 1, GridUnitType.Auto );
            }
            this.CreateAxisesLauout();

            this.AdjustHidenTuples();

            this.SetSorting();
        }

        /// <summary>
        /// Returns the same collection instance every time; on a cache miss it is cleared and
        /// refilled in place, so callers holding an earlier result see it change. A repeat call
        /// with the same start index and count skips the provider entirely.
        /// </summary>
        internal Collection<PivotHeaderCell> GetVisibleRowsHeaderCells( int startIndex, int rowsCount, int visibleRows)
        {
            this.VisibleRowsCount = visibleRows;

            if ( startIndex == this.VisibleRowStartIndex && rowsCount == this.QueringRowsCount )
            {
                return this.VisibleRowsHeaderCells;
            }

            this.VisibleRowsHeaderCells.Clear();

            this.QueringRowsCount = rowsCount;
            this.VisibleRowStartIndex = startIndex;

            this._dataRowProvider.GetVisibleAxisHeaderCells( this.VisibleRowStartIndex, this.QueringRowsCount, this.VisibleRowsHeaderCells );

            return this.VisibleRowsHeaderCells;
        }

        /// <summary>
        /// Column counterpart of GetVisibleRowsHeaderCells with the same caching on start index and
        /// count and the same reuse of one collection.
        /// </summary>
        internal Collection<PivotHeaderCell> GetVisibleColumnsHeaderCells( int startIndex, int coulumnsCount, int visibleColumns )
        {
            this.VisibleColumnsCount = visibleColumns;

            if ( startIndex == this.VisibleColumnStartIndex && coulumnsCount == this.QueringColumnsCount )
            {
                return this.VisibleColumnsHeaderCells;
            }

            this.VisibleColumnsHeaderCells.Clear();

            this.QueringColumnsCount = coulumnsCount;
            this.VisibleColumnStartIndex = startIndex;

            this._dataColumnProvider.GetVisibleAxisHeaderCells( this.VisibleColumnStartIndex, this.QueringColumnsCount, this.VisibleColumnsHeaderCells );

            return this.VisibleColumnsHeaderCells;
        }

        /// <summary>
        /// The row provider turns the member and its index into an index within Rows and reports
        /// through span how many rows the member covers.
        /// </summary>
        internal PivotDataRow GetRealRow( IMember member, int memberIndex, bool isFake, bool isParentInCompactLayout,  out int span)
        {
            int returnedIndex = this._dataRowProvider.GetRealAxisIndexAndSpan( member, memberIndex, isFake, isParentInCompactLayout, out span );
            return this.Rows[returnedIndex];
        }

        /// <summary>
        /// Uses the provider's selection-specific lookup, which takes no fake or compact-layout
        /// flags.
        /// </summary>
        internal PivotDataRow GetRealRowSelect( IMember member, int memberIndex, out int span )
        {
            int returnedIndex = this._dataRowProvider.GetRealAxisIndexAndSpanForSelect( member, memberIndex, out span );
            return this.Rows[returnedIndex];
        }

        /// <summary>
        /// Always passes false for the compact-layout parent flag, which is used only on the row
        /// axis.
        /// </summary>
        internal PivotDataColumn GetRealColumn( IMember member, int memberIndex, bool isFake, out int span )
        {
            int returnedIndex = this._dataColumnProvider.GetRealAxisIndexAndSpan( member, memberIndex, isFake, false, out span );
            return this.Columns[returnedIndex];
        }

        /// <summary>
        /// Column tuple i of the Result is paired with Grid.DataColumns[i], so both must have the
        /// same order and length. A tuple found in the sort descriptors is marked Ascending when
        /// its value is Ascending and Descending otherwise, and every other column is reset to
        /// None.
        /// </summary>
        private void SetSorting()
        {
            var sortableDataSource = this.Grid.DataSource as ISortableOlapDatasource;
            if ( sortableDataSource != null )
            {
                for ( int i = 0; i < this.Result.ColumnAxis.Tuples.Count; i++ )
                {
                    ITuple column = this.Result.ColumnAxis.Tuples[i];
                    if ( sortableDataSource.SortDescriptors.Contains( column ) )
                    {
                        var sortDescriptor = sortableDataSource.SortDescriptors[column];
                        this.Grid.DataColumns[i].SetIsSortedSilence( sortDescriptor.Value == SortDirection.Ascending ? PivotSortDirection.Ascending : PivotSortDirection.Descending );
                    }
                    else
                        this.Grid.DataColumns[i].SetIsSortedSilence( PivotSortDirection.None );
                }
            }
        }

        /// <summary>
        /// Hidden items from the previous Result hold tuples that are no longer present, so each is
        /// matched by Equals against the new axis tuples. The position of the match is taken as its
        /// index in Columns or Rows, and that item is hidden and replaces the old entry. Items with
        /// no match stay in the list as their old objects.
        /// </summary>
        private void AdjustHidenTuples()
        {
            // Copies are iterated because entries of the observable collections are replaced
            // inside the loop, which would invalidate an enumerator over them.
            List<PivotDataColumn> currentHidenColumns = new List<PivotDataColumn>( _hiddenColumns );
            List<PivotDataRow> currentHidenRows = new List<PivotDataRow>( _hiddenRows );

            // We should use Tuples here because the old tuples does not exists anymore in the new Result
            // We should search for an equal tuple. the index in this list will be the new index for the columns and rows in the PivotGrid
            int index = 0;
            foreach ( var column in currentHidenColumns )
            {
                index = 0;
                foreach ( ITuple tuple in this.Result.ColumnAxis.Tuples )
                {
                    if ( column.Tuple.Equals( tuple ) )
                    {
                        this.Columns[index].SetIsVisibleSilent( false );
                        var indexVal = _hiddenColumns.IndexOf( column );
                        _hiddenColumns[indexVal] = this.Columns[index];
                        break;
                    }
                    index++;
                }
            }

            foreach ( var row in currentHidenRows )
            {
                index = 0;
                foreach ( ITuple tuple in this.Result.RowAxis.Tuples )
                {
                    if ( row.Tuple.Equals( tuple ) )
                    {
                        this.Rows[index].SetIsVisibleSilent( false );
                        var indexVal = _hiddenRows.IndexOf( row );
                        _hiddenRows[indexVal] = this.Rows[index];
                        break;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Builds fresh providers and gives them the current Result's tuples, so they are usable
        /// right away when recreated after a property change.
        /// </summary>
        private void CreateDataProvider( XamPivotGrid grid )
        {
            this._dataRowProvider = new RowAxisProvider( this, grid.ParentInFrontForRows );
            this._dataColumnProvider = new ColumnAxisProvider( this, grid.ParentInFrontForColumns );

            if ( this.Result != null )
            {
                this._dataRowProvider.AxisTuples = this.Result.RowAxis.Tuples;
                this._dataColumnProvider.AxisTuples = this.Result.ColumnAxis.Tuples;
            }
            else
            {
                this._dataRowProvider.AxisTuples = null;
                this._dataColumnProvider.AxisTuples = null;
            }
        }

        /// <summary>
        /// Reacts to only these two property names; all other grid changes are ignored here.
        /// </summary>
        private void GridPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ( e.PropertyName == "ParentInFrontForColumns" || e.PropertyName == "ParentInFrontForRows" )
            {
                this.CreateDataProvider( this.Grid );
            }
        }

        /// <summary>
        /// The number of header columns in the row panel is the last element of the row axis
        /// MaxDepthAxis, and with compact layout some of them become narrow total columns. For
        /// rowDepths [3, 5]: value is 5 and totalSideValue is 3. Columns 0 and 1 satisfy i &lt; 2
        /// and become width-20 totals. Column 2 takes the else branch, which sets totalSideValue to
        /// 5 and concIndex to 2. Column 3 is below 4 and becomes a total. Column 4 takes the else
        /// branch again. So columns 0, 1 and 3 are compact totals.
        /// </summary>
        private void CreateAxisesLauout()
        {
            if ( Result == null )
            {
                return;
            }
            // When we change transposeMeasure property we should update the row and column axis layout.
            int[] rowDepths = this.Result.RowAxis.MaxDepthAxis;
            this.PrivateColumnsForRowPanel.Clear();
            int value = 0;
            int totalSideValue = 0;
            int concIndex = 1;
            // A null or empty depth array leaves value at 0, so no header columns are created.
            if ( rowDepths != null && rowDepths.Length > 0 )
            {
                value = rowDepths[rowDepths.Length - 1];
                totalSideValue = rowDepths[0];
            }
            for ( int i = 0; i < value; i++ )
            {
                var dataColumn = new PivotHeaderColumn( this );
                if ( this.Grid.AllowCompactLayout )
                {
                    if ( i < totalSideValue - 1 )
                    {
                        // The fixed narrow width is marked with IsColumnWidthSetFrom together with
                        // the compact-total flag.
                        dataColumn.ColumnWidthInternal = 20;
                        dataColumn.IsColumnWidthSetFrom = true;
                        dataColumn.IsCompactLayoutTotal = true;
                    }
                    else
                    {
                        // Moves to the next depth level once the total columns of the current
                        // level are used up; past the end of the array the threshold stays at its
                        // last value.
                        if ( rowDepths != null && rowDepths.Length > concIndex )
                            totalSideValue = rowDepths[concIndex];
                        concIndex++;
                    }
                }

                this.PrivateColumnsForRowPanel.Add( dataColumn );
            }

            this.PrivateRowsForColumnPanel.Clear();

            // The row panel's header row count comes from the last element of the column axis
            // MaxDepthAxis; no compact-layout handling applies on this axis.
            rowDepths = this.Result.ColumnAxis.MaxDepthAxis;
            if ( rowDepths != null && rowDepths.Length > 0 )
            {
                value = rowDepths[rowDepths.Length - 1];
            }
            for ( int i = 0; i < value; i++ )
            {
                var headerRow = new PivotHeaderRow( this );
                this.PrivateRowsForColumnPanel.Add( headerRow );
            }
        }
    }
}
