/*
 * A pivot grid data column that keeps its own sort direction, selection, visibility, resizability
 * and a cached total flag, and passes most changes through its layout's grid. A sort request made
 * through IsSorted reads the held modifier key and calls SetSortedColumnState, which lets the grid
 * refuse or cancel, then stores the direction, raises IsSorted, re-sorts the layout and reports
 * the old direction back to the grid. Selection and visibility also go through the grid, and a
 * hidden column reports a width of 0 or 1 and counts as user-sized. The Silent/Silence setters
 * write the fields with no checks or notifications.
 */
namespace Infragistics.Controls.Grids
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Infragistics.Olap.Data;
    using System.ComponentModel;
    using System.Windows;
    #endregion // Using directives  

    /// <summary>
    /// DataColumn inherited from ColumnBase class
    /// </summary>
    public class PivotDataColumn : PivotColumnBase, IPivotSelectableItem
    {
        #region Member Variables

        /// <summary>
        /// Current sort direction, written by SetSortedColumnState, by the IsSorted setter after a
        /// successful sort, and by SetIsSortedSilence with no notification.
        /// </summary>
        private PivotSortDirection _isSorted;
        /// <summary>
        /// Written only in SetSelected; the IsSelected setter asks the grid instead of writing this
        /// field.
        /// </summary>
        private bool _isSelected;
        private bool _isSortable;
        private bool _isResizable;
        /// <summary>
        /// Marks that _isTotal has been computed; nothing in this class clears it, so the first
        /// IsTotal result is kept.
        /// </summary>
        private bool _isTotalSet;
        private bool _isTotal;
        private bool _isVisible;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Create new Columnbase class
        /// </summary>
        /// <param name="gridLayout"></param>
        public PivotDataColumn(PivotGridLayout gridLayout)
            : base(gridLayout)
        {
            // A new column starts resizable, sortable and visible, unselected, with the enum's
            // default sort direction.
            this._isResizable = true;
            this._isSortable = true;
            this._isVisible = true;
        }
        #endregion // Constructor

        #region Public Methods

        #region FirstSortDirection
        /// <summary>
        ///  Identifies the <see cref="FirstSortDirection"/> dependency property.
        ///  <seealso cref="FirstSortDirection" />
        /// </summary>
        public static readonly DependencyProperty FirstSortDirectionProperty = DependencyProperty.Register("DefaultSort", typeof(PivotSortDirection?), typeof(PivotDataColumn), new PropertyMetadata(null, FirstSortDirectionChanged));

        /// <summary>
        /// Raises the change under the CLR property name FirstSortDirection, so listeners see that
        /// name rather than the registered one.
        /// </summary>
        private static void FirstSortDirectionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            PivotDataColumn p = (PivotDataColumn)obj;
            
            p.OnPropertyChanged("FirstSortDirection");
        }
        #endregion // FirstSortDirection

        #region FirstSortDirection
        /// <summary>
        /// Returns an object which represents the current first sort direction applied to the column.
        /// </summary>
        [TypeConverter(typeof(Infragistics.NullableEnumTypeConverter<PivotSortDirection>))]
        public PivotSortDirection? FirstSortDirection
        {
            get
            {
                // Null means no per-column choice; FirstSortDirectionResolved then falls back to
                // the grid's sorting settings.
                return (PivotSortDirection?)GetValue(PivotDataColumn.FirstSortDirectionProperty);
            }
            set
            {
                SetValue(PivotDataColumn.FirstSortDirectionProperty, value);
            }
        }

        /// <summary>
        /// Returns the current first sort direction of the column.
        /// </summary>
        public PivotSortDirection FirstSortDirectionResolved
        {
            get
            {
                // Resolution order: the column's own value, then the grid's
                // SortingSettings.FirstSortDirection, then Ascending.
                PivotSortDirection? direction =  this.FirstSortDirection;

                if (!direction.HasValue)
                {
                    if (null != this.GridLayout.Grid)
                        return GridLayout.Grid.SortingSettings.FirstSortDirection;
                }
                else
                    return this.FirstSortDirection.Value;

                // Reached only when the column has no value and no grid is attached.
                return PivotSortDirection.Ascending;
            }
        }

        #endregion //FirstSortDirection

        /// <summary>
        /// Indicated whether the column is selected.
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // This does not write _isSelected; the getter shows the new state only once
                // SetSelected is called. GridLayout.Grid must be non-null here.
                if (value)
                    GridLayout.Grid.SelectColumn(this, PivotInvokeAction.Code, 1);
                else
                    GridLayout.Grid.UnselectColumn(this);
            }
        }

        /// <summary>
        /// Indicated whether the column is sortable
        /// </summary>
        public virtual bool IsSortable
        {
            get
            {
                return this._isSortable;
            }
            set
            {
                // Only a real change invalidates the scroll panel and raises IsSortable.
                if (this._isSortable != value)
                {
                    this._isSortable = value;
                    GridLayout.Grid.InvalidateScrollPanel();
                    this.OnPropertyChanged("IsSortable");
                }
            }
        }

        /// <summary>
        /// The current sort direction of the column
        /// </summary>
        public virtual PivotSortDirection IsSorted
        {
            get
            {
                return _isSorted;
            }
            set
            {
                // Setting the same value, or setting any value while grid sorting is off or the
                // column is not sortable, is ignored without any event.
                if (this._isSorted != value && GridLayout.Grid.SortingSettings.AllowSorting && this.IsSortable)
                {
                    bool multipleColumnSort;
                    // The grid's MultiSortingKey picks which held key (Control or Shift) makes
                    // this a multiple-column sort, passed on to the layout's InvalidateSort.
                    if (GridLayout.Grid.SortingSettings.MultiSortingKey == PivotMultiSortingKey.Control)
                        multipleColumnSort = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
                    else
                        multipleColumnSort = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;

                    // A sort that is cancelled, or refused during column resizing, leaves
                    // _isSorted as it was.
                    if (this.SetSortedColumnState(value, multipleColumnSort))
                        this._isSorted = value;
                }
            }
        }
        #region IsResizable
        /// <summary>
        /// Gets or sets a value that indicates whether the user can resize the column.
        /// </summary>
        public override bool IsResizable
        {
            get
            {
                return this._isResizable;
            }
            set
            {
                // Plain field write: no property change event and no grid invalidation.
                this._isResizable = value;
            }
        }
        #endregion // IsResizable

        #region IsTotal  (IsGrandTotal)
        /// <summary>
        /// Gets a value indicating whether the column is a total column
        /// </summary>
        public bool IsTotal
        {
            get
            {
                // Computed once on first read, then served from the cache.
                if (this._isTotalSet)
                    return this._isTotal;

                this._isTotalSet = true;
                // Asks the header cells provider using this column's position in the grid's
                // DataColumns list.
                this._isTotal = this.GridLayout.ColumnHeaderCellsProvider.IsTotal(this.GridLayout.Grid.DataColumns.IndexOf(this));
                return this._isTotal;
            }
        }
        #endregion IsTotal (IsGrandTotal)

        /// <summary>
        /// Indicates whether the column is visible
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if ( _isVisible != value)
                {
                    // A true result from OnColumnVisibilityChanging cancels the change: the field,
                    // events and HiddenColumns stay untouched.
                    if (this.GridLayout.Grid.OnColumnVisibilityChanging(this))
                        return;

                    _isVisible = value;

                    this.OnPropertyChanged("IsVisible");

                    // let the control know that the visibility has been changed
                    this.GridLayout.Grid.OnColumnVisibilityChanged(this);

                    // The field and PropertyChanged come before the grid is told; scroll indexes
                    // are rebuilt and the panel invalidated before HiddenColumns is updated.
                    this.GridLayout.UpdateColumnRealScollIndexies();
                    this.GridLayout.Grid.InvalidateScrollPanel();

                    // Because this runs only on a real change, each hide adds the column once and
                    // each show removes it once.
                    if (value)
                        this.GridLayout.HiddenColumns.Remove(this);
                    else
                        this.GridLayout.HiddenColumns.Add(this);
                }
            }
        }

        /// <summary>
        /// The tuple of the column
        /// </summary>
        public ITuple Tuple { get; internal set; }

        /// <summary>
        /// Gets the column's header text
        /// </summary>
        public string HeaderText
        {
            get
            {
                // Joins the captions of the tuple's members with "/", e.g. members "Bikes" and
                // "Sales" give "Bikes/Sales"; a null tuple or one with no members yields an empty
                // string.
                string headerText = string.Empty;

                if (this.Tuple != null)
                {
                    foreach (IMember member in this.Tuple.Members)
                    {
                        headerText += member.Caption + "/";
                    }

                    // Drops the trailing "/" left by the loop; a lone empty caption gives "/" and
                    // so ends up as "".
                    if (headerText != string.Empty)
                        headerText = headerText.Substring(0, headerText.Length - 1);
                }

                return headerText;
            }
        }

        #endregion // Public Methods

        #region Friends Methods
        /// <summary>
        /// Sets the _isVisible field
        /// </summary>
        /// <param name="value">The _isVisible field value</param>
        internal void SetIsVisibleSilent(bool value)
        {
            // Skips the visibility-changing check, events, scroll index refresh and HiddenColumns
            // bookkeeping that IsVisible performs.
            this._isVisible = value;
        }

        /// <summary>
        /// Sort cycle for a header click. With the resolved first direction Ascending or None:
        /// Ascending to Descending to None to Ascending. Otherwise: Descending to Ascending to None
        /// to Descending. With no GridLayout the current direction is returned.
        /// </summary>
        internal PivotSortDirection NextSortDirection
        {
            get
            {
                PivotSortDirection retDir = IsSorted;
                
                if (GridLayout != null)
                {                
                    if (this.FirstSortDirectionResolved == PivotSortDirection.None || this.FirstSortDirectionResolved == PivotSortDirection.Ascending)
                    {
                        // first Ascending sort
                        if (IsSorted == PivotSortDirection.Ascending)
                            retDir = PivotSortDirection.Descending;
                        else if (IsSorted == PivotSortDirection.Descending)
                            retDir = PivotSortDirection.None;
                        else
                            retDir = PivotSortDirection.Ascending;
                    }
                    else
                    {
                        // first descending sort
                        if (IsSorted == PivotSortDirection.Ascending)
                            retDir = PivotSortDirection.None;
                        else if (IsSorted == PivotSortDirection.Descending)
                            retDir = PivotSortDirection.Ascending;
                        else
                            retDir = PivotSortDirection.Descending;
                    }                    
                }

                return retDir;
            }            
        }

        /// <summary>
        /// Gets or sets the column width in pixels
        /// </summary>
        internal override double ColumnWidthInternal
        {
            get
            {
                // Width of a hidden column is 0 when the grid hides the column axis or the
                // previous column is hidden too, else 1. E.g. visible column 2 followed by hidden
                // 3, 4, 5: column 3 gets 1 and columns 4 and 5 get 0, so a run of hidden columns
                // takes one pixel.
                if (!IsVisible)
                {
                    PivotDataColumn prevPivotColumn = null;
                    if (this.Index > 0)
                        prevPivotColumn = GridLayout.Columns[this.Index - 1];

                    if  (GridLayout.Grid.HiddenAxisSettings.HiddenAxis == PivotHiddenAxis.Column
                        || (prevPivotColumn != null && !prevPivotColumn.IsVisible ))
                        return 0;
                    else 
                        return 1;
                }

                return base.ColumnWidthInternal;
            }
            set
            {
                base.ColumnWidthInternal = value;
            }
        }

        /// <summary>
        /// Indicates whether the column width was set from the user
        /// </summary>
        internal override bool IsColumnWidthSetFrom
        {
            get
            {
                // A hidden column always reports its width as set, whatever the base value is.
                if (!this.IsVisible)
                {
                    return true;
                }
                return base.IsColumnWidthSetFrom;
            }
            set
            {
                base.IsColumnWidthSetFrom = value;                
            }
        }
        #endregion // Friends Methods

        #region Overrides

        /// <summary>
        /// Returns the string representation of the column
        /// </summary>
        /// <returns>The string representation of the column</returns>
        public override string ToString()
        {
            return base.ToString();
        }

        #endregion // Overrides

        #region Internal methods

        /// <summary>
        /// Sets the direction with no checks, no IsSorted event, no layout re-sort and no grid
        /// callbacks.
        /// </summary>
        internal void SetIsSortedSilence(PivotSortDirection state)
        {
            this._isSorted = state;
        }

        /// <summary>
        /// Returns false when the grid is resizing a column, sorting is off, the column is not
        /// sortable, or OnColumnSorting cancels. With no grid it changes nothing yet returns true.
        /// </summary>
        internal bool SetSortedColumnState(PivotSortDirection state, bool multipleColumnSort)
        {
            bool cancel = false;
            XamPivotGrid grid = this.GridLayout.Grid;
            if (null != grid)
            {
                if (grid.IsColumnResizing || !grid.SortingSettings.AllowSorting || !this.IsSortable)
                    return false;

                cancel = grid.OnColumnSorting(this, state);
            }

            if (!cancel && null != grid)
            {
                // Kept so OnColumnSorted receives the direction before this sort.
                PivotSortDirection prevState = this._isSorted;
                this._isSorted = state;

                OnPropertyChanged("IsSorted");

                // Order is: store the field, raise IsSorted, re-sort the layout, then report
                // OnColumnSorted with the old direction.
                this.GridLayout.InvalidateSort(this, state, multipleColumnSort);
                grid.OnColumnSorted(this, prevState);
            }

            return !cancel;
        }

        #endregion // Internal methods

        #region Protected/Internal methods

        /// <summary>
        /// Sets the IsSelected property of the column and invalidates the control
        /// </summary>
        /// <param name="isSelected"></param>
        protected internal virtual void SetSelected(bool isSelected)
        {
            // Invalidates the scroll panel so the new selection is redrawn; GridLayout.Grid must
            // be non-null.
            this._isSelected = isSelected;
            GridLayout.Grid.InvalidateScrollPanel();
        }
        #endregion // Protected/Internal methods

        #region IPivotSelectableItem interface

        /// <summary>
        /// Forwards to the public virtual members, so a subclass override also applies through the
        /// interface.
        /// </summary>
        bool IPivotSelectableItem.IsSelected 
        { 
            get
            {
                return this.IsSelected; 
            }
            set
            {
                this.IsSelected = value; 
            }
        }

        void IPivotSelectableItem.SetSelected(bool isSelected)
        {
            this.SetSelected(isSelected);
        }
        #endregion // IPivotSelectableItem interface
    }
}
