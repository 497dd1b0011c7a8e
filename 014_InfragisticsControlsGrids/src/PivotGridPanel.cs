/*
 * Lays out a pivot grid's four regions in a fixed arrangement: a top-left corner control, a column
 * header panel across the top, a row header panel down the left, and the data cells panel in the
 * remaining area. Two dropdown choosers list the hidden columns and rows, and each is placed along
 * the edge of its header band. Measuring repeats an internal pass until the row header width and
 * the column header height stop changing, using `_isMeasureValid` as the loop flag. Header scroll
 * events also clear that flag. The width of the left band comes from `SharedSizeColumn`, which the
 * measure pass sets and arrange reads. Arranging also updates the grid's scroll bars through
 * `ScrollInfo`, which is the grid itself. `ScrollCellIntoView` moves those bars or sets
 * reverse-measure flags, then asks for a new measure.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    public class PivotGridPanel : Panel
    {
        #region Private members

        /// <summary>
        /// Used as the width of the column chooser strip and as the height of the row chooser
        /// strip.
        /// </summary>
        private const int AxisChooserDimension = 3;
        /// <summary>
        /// Assigned as this panel's `Clip` and resized to the final size on every arrange, so
        /// children that extend past the panel's bounds are cut off.
        /// </summary>
        private readonly RectangleGeometry _clipRg;

        private PivotDataRowsPanel _dataCellsPanel;
        private PivotRowsPanel _rowsPanel;
        private PivotColumnsPanel _columnsPanel;
        private XamPivotGrid _grid;

        /// <summary>
        /// Controls the loop in `MeasureOverride`. It is set to true before each `MeasureInternal`
        /// pass. It is cleared when a header panel scrolls or when a pass changes the header sizes,
        /// which forces another pass. `MeasureOverride` sets it back to false after the loop, so
        /// the next measure runs at least one pass.
        /// </summary>
        private bool _isMeasureValid;

        #endregion //Private members

        #region Constructors

        public PivotGridPanel()
        {
            _clipRg = new RectangleGeometry();

            Clip = _clipRg;
            
            // Unloads both header panels when this panel leaves the tree; it relies on both panels
            // having been assigned by then.
            Unloaded += (sender, args) =>
            {
                _columnsPanel.Unload();
                _rowsPanel.Unload();
            };
        }

        #endregion //Constructors

        #region Public properties

        /// <summary>
        /// Marks which child acts as the corner control; `MeasureOverride` takes the first child
        /// with this set to true and assigns it to `TopLeftCornerControl`.
        /// </summary>
        public static readonly DependencyProperty IsTopLeftCornerControlProperty =
            DependencyProperty.RegisterAttached("IsTopLeftCornerControl", typeof(bool),
                                                typeof(PivotGridPanel),
                                                new PropertyMetadata(false));
        public static void SetIsTopLeftCornerControl(DependencyObject obj, bool objValue)
        {
            obj.SetValue(IsTopLeftCornerControlProperty, objValue);
        }
        public static bool GetIsTopLeftCornerControl(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsTopLeftCornerControlProperty);
        }

        public static readonly DependencyProperty TopLeftCornerControlProperty =
            DependencyProperty.Register("TopLeftCornerControl",
                                        typeof(FrameworkElement), 
                                        typeof(PivotGridPanel),
                                        new PropertyMetadata(new PropertyChangedCallback(TopLeftCornerControlChanged)));


        public FrameworkElement TopLeftCornerControl
        {
            get { return (FrameworkElement)GetValue(TopLeftCornerControlProperty); }
            set { SetValue(TopLeftCornerControlProperty, value); }
        }

        private static void TopLeftCornerControlChanged(DependencyObject obj, 
                                                        DependencyPropertyChangedEventArgs e)
        {
        }

        public XamPivotGrid Grid
        {
            get { return _grid; }
            // The grid also becomes `ScrollInfo`, so the scroll bars read and written here are the
            // grid's own.
            internal set
            {
                _grid = value;
                ScrollInfo = _grid;
            }
        }

        public PivotGridLayout GridLayout
        {
            get { return Grid.GridLayout; }
        }

        public static readonly DependencyProperty SharedSizeColumnProperty =
            DependencyProperty.Register("SharedSizeColumn", 
                                        typeof(ColumnDefinition), 
                                        typeof(PivotGridPanel),
                                        new PropertyMetadata(new PropertyChangedCallback(SharedSizeColumnChanged)));

        public ColumnDefinition SharedSizeColumn
        {
            get { return (ColumnDefinition)GetValue(SharedSizeColumnProperty); }
            set { SetValue(SharedSizeColumnProperty, value); }
        }

        private static void SharedSizeColumnChanged(DependencyObject obj, 
                                                    DependencyPropertyChangedEventArgs e)
        {

        }

        internal PivotDataRowsPanel DataRowsPanel
        {
            get { return _dataCellsPanel; }
            // The current `Grid` is handed to the panel only at assignment time, so `Grid` must be
            // set before this and the other panel properties.
            set
            {
                this._dataCellsPanel = value;
                _dataCellsPanel.Grid = Grid;
            }
        }

        internal PivotRowsPanel RowsHeaderPanel
        {
            get { return _rowsPanel; }
            set
            {
                this._rowsPanel = value;
                _rowsPanel.Grid = Grid;
                // Each assignment adds a handler; a scroll in the row headers clears the measure
                // flag, so the measure loop runs another pass.
                _rowsPanel.ScrollValueChanged += HeaderPanelScrollValueChanged;
            }
        }

        internal PivotColumnsPanel ColumnsHeaderPanel
        {
            get { return _columnsPanel; }
            set
            {
                this._columnsPanel = value;
                _columnsPanel.Grid = Grid;
                _columnsPanel.ScrollValueChanged += HeaderPanelScrollValueChanged;
            }
        }

        private Dropdown _columnChooser;
        internal Dropdown ColumnChooser
        {
            get
            {
                return _columnChooser;
            }
            // Requires `Grid` to be set, because `GridLayout` reads through it.
            set
            {
                _columnChooser = value;
                if (_columnChooser != null)
                {
                    _columnChooser.ItemsSource = GridLayout.HiddenColumns;
                    // Picking a hidden column makes it visible and closes the dropdown. The null
                    // check skips selection changes that leave no item selected.
                    _columnChooser.SelectionChanged += (sender, args) =>
                    {
                        if (_columnChooser.SelectedValue != null)
                        {
                            ((PivotDataColumn)_columnChooser.SelectedValue).IsVisible = true;
                            _columnChooser.IsDropDownOpen = false;                            
                        }
                    };

                }                
            }
        }

        private Dropdown _rowChooser;
        internal Dropdown RowChooser
        {
            get
            {
                return _rowChooser;
            }
            set
            {
                _rowChooser = value;
                if (_rowChooser != null)
                {
                    _rowChooser.ItemsSource = GridLayout.HiddenRows;
                    // Same pattern as the column chooser: picking a hidden row makes it visible
                    // and closes the dropdown.
                    _rowChooser.SelectionChanged += (sender, args) =>
                    {
                        if (_rowChooser.SelectedValue != null)
                        {
                            ((PivotDataRow)_rowChooser.SelectedValue).IsVisible = true;
                            _rowChooser.IsDropDownOpen = false;
                        }
                    };

                }
            }
        }

        /// <summary>
        /// Written by `ScrollCellIntoView` when the target row lies at or past the last visible
        /// row; the start index holds that row's position in `Grid.DataRows`.
        /// </summary>
        internal bool IsReverseRowsMeasure { get; set; }
        internal int ReverseRowStartIndex { get; set; }


        /// <summary>
        /// The column counterpart of the row flags: set when the target column lies at or past the
        /// last visible column, together with that column's index in `Grid.DataColumns`.
        /// </summary>
        internal int ReverseCellStartIndex { get; set; }
        internal bool IsReverseCellMeasure { get; set; }

        #endregion //Public members

        #region Private properties

        protected IPivotScrollInfo ScrollInfo { get; private set; }


        #endregion //Private properties


        /// <summary>
        /// Places the children in an L-shaped layout around the data area, using the width that
        /// measure stored in `SharedSizeColumn`. Example: the shared width is 120 and the final
        /// size is 500x300. The corner control is 30 high and the column panel is 40 high, so the
        /// top band is 40. The columns panel then goes at (120,0) with width min(380, wider of
        /// columns or data) by 40. The data panel goes at (120,40), and the rows panel goes at
        /// (0,40) with width 120.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {

            double sharedSizeColumnWidth = SharedSizeColumn.Width.Value;

            // The top band is as tall as the taller of the corner control and the column headers,
            // so both fit in it.
            double topLeftCornerControlHeight = Math.Max(
                GetTopLeftCornerControlHeight(),
                _columnsPanel.DesiredSize.Height);


            if (TopLeftCornerControl != null)
            {
                TopLeftCornerControl.Arrange(new Rect(
                    0,
                    0,
                    sharedSizeColumnWidth,
                    topLeftCornerControlHeight));
            }

            _clipRg.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
            // Scroll bar ranges are refreshed on every arrange from the current `GridLayout`
            // maxima.
            UpdateScrollInfo();

            var point = new Point(0, 0);
            var size = new Size(0, 0);

            point.X = sharedSizeColumnWidth;
            point.Y = 0;
            // If the left band alone is wider than the panel, the header area gets zero width.
            // Otherwise it takes the wider of the columns panel and the data panel, capped at the
            // space that remains.
            size.Width =
                sharedSizeColumnWidth > finalSize.Width ? 0 :
                Math.Min(finalSize.Width - sharedSizeColumnWidth,
                Math.Max(_columnsPanel.DesiredSize.Width, _dataCellsPanel.DesiredSize.Width));
            size.Height =
                topLeftCornerControlHeight;

            if (ColumnChooser != null)
            {
                // With hidden columns and the chooser allowed, the chooser is a thin strip at the
                // left edge of the column header band. Otherwise it is arranged far outside the
                // panel at zero size, which keeps it out of view.
                if (GridLayout.HiddenColumns.Count > 0 && Grid.HiddenAxisSettings.AllowColumnChooser)
                {
                    ColumnChooser.Arrange(new Rect(point.X, point.Y, AxisChooserDimension, size.Height));
                }
                else
                {
                    ColumnChooser.Arrange(new Rect(-1000, -1000, 0, 0));
                }
            }

            if (size.Width >= 0 && size.Height >= 0)
            {
                _columnsPanel.Arrange(new Rect(point, size));
            }

            point.Y = topLeftCornerControlHeight;
            point.X = sharedSizeColumnWidth;
            size.Width =
                sharedSizeColumnWidth > finalSize.Width ? 0 :
                Math.Min(finalSize.Width - sharedSizeColumnWidth,
                Math.Max(_columnsPanel.DesiredSize.Width, _dataCellsPanel.DesiredSize.Width));
            // The data height is capped the same way: zero if the top band is taller than the
            // panel, otherwise the taller of the rows panel and the data panel, limited to the
            // height left below the band.
            size.Height =
                point.Y > finalSize.Height ? 0 :
                Math.Min(finalSize.Height - point.Y,
                Math.Max(_rowsPanel.DesiredSize.Height, _dataCellsPanel.DesiredSize.Height));

            if (size.Width >= 0 && size.Height >= 0)
            {
                _dataCellsPanel.Arrange(new Rect(point, size));
            }


            point.X = 0;
            point.Y = topLeftCornerControlHeight;
            size.Width = sharedSizeColumnWidth;
            size.Height =
                point.Y > finalSize.Height ? 0 :
                Math.Min(finalSize.Height - point.Y,
                Math.Max(_rowsPanel.DesiredSize.Height, _dataCellsPanel.DesiredSize.Height));
           
            if (RowChooser != null)
            {
                // The row chooser is a strip `AxisChooserDimension` high across the top of the row
                // header band; otherwise it is moved out of view like the column chooser.
                if (GridLayout.HiddenRows.Count > 0 && Grid.HiddenAxisSettings.AllowRowChooser)
                {
                    RowChooser.Arrange(new Rect(point.X, point.Y, size.Width, AxisChooserDimension));
                }
                else
                {
                    RowChooser.Arrange(new Rect(-1000, -1000, 0, 0));
                }
            }

            if (size.Width >= 0 && size.Height >= 0)
            {
                _rowsPanel.Arrange(new Rect(point, size));
            }

            return finalSize;
        }

        /// <summary>
        /// Measures all regions, then reports the left band plus the wider content as the width,
        /// and the top band plus the taller content as the height. Each value is clamped to the
        /// available size.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (var child in from child1 in (Children.Cast<FrameworkElement>())
                                  where GetIsTopLeftCornerControl(child1)
                                  select child1)
            {
                TopLeftCornerControl = child;
                break;
            }

            // Repeats `MeasureInternal` until a whole pass finishes with the flag still true. A
            // pass clears the flag when header sizes changed, or a header scroll clears it.
            while (!_isMeasureValid)
            {
                _isMeasureValid = true;
                MeasureInternal(availableSize);
            }
            _isMeasureValid = false;

            // By this point `MeasureInternal` has set `SharedSizeColumn`, so this is the final row
            // header width.
            double desiredWidth = SharedSizeColumn.Width.Value;
            desiredWidth +=
                Math.Max(_columnsPanel.DesiredSize.Width, _dataCellsPanel.DesiredSize.Width);

            if (desiredWidth > availableSize.Width)
            {
                desiredWidth = availableSize.Width;
            }


            double desiredHeight =
                Math.Max(GetTopLeftCornerControlHeight(),
                _columnsPanel.DesiredSize.Height);
            desiredHeight +=
                Math.Max(_rowsPanel.DesiredSize.Height, _dataCellsPanel.DesiredSize.Height);

            if (desiredHeight > availableSize.Height)
            {
                desiredHeight = availableSize.Height;
            }

            var size = new Size(desiredWidth, desiredHeight);
            return size;
        }



        /// <summary>
        /// Brings a cell into view by changing the scroll bar values, or by setting the
        /// reverse-measure flags when the cell lies past the visible end. It then requests a new
        /// measure. Each axis is handled only while its scroll bar is visible.
        /// </summary>
        internal void ScrollCellIntoView(PivotCellBase cell, PivotCellAlignment pivotCellAlignment)
        {
            if (ScrollInfo.VerticalScrollBar.Visibility == Visibility.Visible)
            {
                int rowIndex = Grid.DataRows.IndexOf(cell.Row as PivotDataRow);
                // Converts the data row index to a scroll position. When a mapping exists, the
                // position is the key of the pair whose value is the row index. If no pair
                // matches, `FirstOrDefault` yields 0.
                int rowRealIndex =
                    GridLayout.RowRealScrollIndexies.Count == 0 ? rowIndex :
                    GridLayout.RowRealScrollIndexies.Where(k => k.Value == rowIndex)
                    .Select(k => k.Key).FirstOrDefault();

                if (pivotCellAlignment == PivotCellAlignment.Top)
                {
                    // Top alignment scrolls the row to the top when its position is below
                    // `OverrideVerticalMax`. Otherwise the bar goes to that maximum.
                    if (rowRealIndex >= 0 && rowRealIndex < GridLayout.OverrideVerticalMax)
                    {
                        ScrollInfo.VerticalScrollBar.Value = rowRealIndex;                        
                    }
                    else
                        ScrollInfo.VerticalScrollBar.Value = GridLayout.OverrideVerticalMax;
                }
                else if (pivotCellAlignment == PivotCellAlignment.Bottom)
                {
                    // Bottom alignment only asks for a reverse measure from this row, and only
                    // when the row's index is at least the number of visible rows.
                    if (rowIndex >= GridLayout.VisibleRowsCount)
                    {
                        IsReverseRowsMeasure = true;
                        ReverseRowStartIndex = rowIndex;                        
                    }                    
                }
                else
                {
                    // Default alignment scrolls only as far as needed. Example: value 10 and 8
                    // visible rows give an end of 18. A row at position 5 scrolls the bar to 5. A
                    // row at position 17 satisfies 18 >= 18 and triggers a reverse measure
                    // instead.
                    int endedVisibleRow = ((int)ScrollInfo.VerticalScrollBar.Value) + GridLayout.VisibleRowsCount;

                    if (rowRealIndex < ScrollInfo.VerticalScrollBar.Value)
                    {
                        ScrollInfo.VerticalScrollBar.Value = rowRealIndex;
                    }
                    else if (rowRealIndex + 1 >= endedVisibleRow)
                    {                      
                        IsReverseRowsMeasure = true;
                        ReverseRowStartIndex = rowIndex;
                    }                    
                }
            }

            if (ScrollInfo.HorizontalScrollBar.Visibility == Visibility.Visible)
            {
                int columnIndex = Grid.DataColumns.IndexOf(cell.Column as PivotDataColumn);
                // Columns follow the same mapping and the same minimal-scroll rule as rows, with
                // no alignment choice.
                int columnRealIndex =
                     GridLayout.ColumnRealScrollIndexies.Count == 0 ? columnIndex :
                    GridLayout.ColumnRealScrollIndexies.Where(k => k.Value == columnIndex)
                    .Select(k => k.Key).FirstOrDefault();

                    int endedVisibleColumn = ((int)ScrollInfo.HorizontalScrollBar.Value) + GridLayout.VisibleColumnsCount;

                    if (columnRealIndex < ScrollInfo.HorizontalScrollBar.Value)
                    {
                        ScrollInfo.HorizontalScrollBar.Value = columnRealIndex;
                    }
                    else if (columnRealIndex + 1 >= endedVisibleColumn)
                    {
                        IsReverseCellMeasure = true;
                        ReverseCellStartIndex = columnIndex;
                    }                
            }            
                        
            // The changed bar values and flags take effect through the next measure and arrange.
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Tells the data, row header and column header panels to release their rows and cells.
        /// </summary>
        internal void UnregisterCells()
        {
            _dataCellsPanel.ReleaseRows();
            _rowsPanel.ReleaseCells();
            _columnsPanel.ReleaseCells();
        }

        /// <summary>
        /// Syncs each scroll bar with the layout maxima. A maximum of zero or less hides the bar
        /// and zeroes its range.
        /// </summary>
        protected virtual void UpdateScrollInfo()
        {
            var panel = ScrollInfo;

            ScrollBar verticalScrollBar = panel.VerticalScrollBar;

            if (verticalScrollBar != null)
            {
                if (GridLayout.OverrideVerticalMax <= 0)
                {
                    verticalScrollBar.Visibility = Visibility.Collapsed;
                    verticalScrollBar.Value = 0;

                    verticalScrollBar.Maximum = 0.0;
                    verticalScrollBar.ViewportSize = 0.0;
                    verticalScrollBar.LargeChange = 0.0;
                    verticalScrollBar.SmallChange = 0.0;
                }
                else
                {
                    {                        
                        double oldValue = verticalScrollBar.Maximum;
                        verticalScrollBar.Maximum = GridLayout.OverrideVerticalMax;

                        // The viewport is reset to the queried row count only when the maximum
                        // changes. Otherwise a viewport set earlier is kept, and `LargeChange`
                        // always follows it.
                        if (oldValue != GridLayout.OverrideVerticalMax)
                            verticalScrollBar.ViewportSize = GridLayout.QueringRowsCount;
                        verticalScrollBar.LargeChange = verticalScrollBar.ViewportSize;
                        verticalScrollBar.SmallChange = 0.5;
                        verticalScrollBar.Visibility = Visibility.Visible;
                       
                    }
                }
            }

            ScrollBar horizontalScrollBar = panel.HorizontalScrollBar;
            if (horizontalScrollBar != null)
            {                
                if (GridLayout.OverrideHorizontalMax <= 0)
                {
                    horizontalScrollBar.Visibility = Visibility.Collapsed;
                    horizontalScrollBar.Value = 0;
                    horizontalScrollBar.Maximum = 0.0;

                    horizontalScrollBar.ViewportSize = 0.0;
                    horizontalScrollBar.LargeChange = 0.0;
                    horizontalScrollBar.SmallChange = 0.0;

                    // Ending here is safe because the horizontal bar is the last thing this method
                    // handles.
                    return;
                }
                
                if (GridLayout.OverrideHorizontalMax > 0)
                {
                    double oldValue = horizontalScrollBar.Maximum;
                    horizontalScrollBar.Maximum = GridLayout.OverrideHorizontalMax;

                    if (oldValue != GridLayout.OverrideHorizontalMax)
                        horizontalScrollBar.ViewportSize = GridLayout.QueringColumnsCount;

                    horizontalScrollBar.LargeChange = horizontalScrollBar.ViewportSize;
                    horizontalScrollBar.SmallChange = 0.5;
                    horizontalScrollBar.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// A header cell's width or height change sets the matching maximum to -1.
        /// `UpdateScrollInfo` treats -1 as no scroll range, and the layout is measured again.
        /// </summary>
        internal void HeaderCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ColumnWidth")
            {
                GridLayout.OverrideHorizontalMax = -1;
                this.InvalidateMeasure();
            }
            if (e.PropertyName == "Height")
            {
                GridLayout.OverrideVerticalMax = -1;
                this.InvalidateMeasure();
            }
        }

        #region Private Methods

        /// <summary>
        /// Clears the flag so the measure loop in `MeasureOverride` runs another pass.
        /// </summary>
        private void HeaderPanelScrollValueChanged(object sender, EventArgs e)
        {
            _isMeasureValid = false;
        }

        /// <summary>
        /// Runs one measure pass. It measures the corner control and the data panel using the
        /// previous header sizes. It then measures the row and column headers. Finally it compares
        /// the header sizes with the values from before the pass to decide whether another pass is
        /// needed.
        /// </summary>
        private void MeasureInternal(Size availableSize)
        {
            #region reset scrolls

            _dataCellsPanel.InvalidateMeasure();            
            _columnsPanel.InvalidateMeasure();
            _rowsPanel.InvalidateMeasure();
            
            bool isColumnEstimatedWidth = false;
            // Checks whether any column in the row panel's column set has `IsColumnWidthSetFrom`
            // true; this affects whether the minimum row header width applies.
            foreach (var item in GridLayout.PrivateColumnsForRowPanel)
            {
                if (item.IsColumnWidthSetFrom)
                {
                    isColumnEstimatedWidth = true;
                    break;
                }
            }

            #endregion //reset scrolls

            double rowsHeaderWidth = _rowsPanel.DesiredSize.Width;
            // The minimum empty-rows header width is applied in two cases: when compact layout is
            // off and no column width has been set that way, or when there is no data.
            if ((!Grid.AllowCompactLayout && !isColumnEstimatedWidth) 
                || Grid.DataSource == null
                || Grid.DataSource.Rows.Count == 0)
            {
                rowsHeaderWidth = Math.Max(rowsHeaderWidth, Grid.MinEmptyRowsHeaderWidth);
            }
            
            if (TopLeftCornerControl != null)
            {
                TopLeftCornerControl.Measure(
                    new Size(rowsHeaderWidth, availableSize.Height));
            }

            var sizeLeft = availableSize;

            var sizeTempColumns = availableSize;
            var dataColumnsAllocatedSize = availableSize;

            // Header sizes from before this pass, compared after the headers are measured again.
            double topCornerCompositeHeight =
                _columnsPanel.DesiredSize.Height;
            double rowsHeaderCompositeWidth =
                _rowsPanel.DesiredSize.Width;
            double dataCellsContainerCompositeWidth = availableSize.Width;
            double dataCellsContainerCompositeHeight = availableSize.Height;

            if (!double.IsPositiveInfinity(availableSize.Height))
            {
                // The data area is what remains after the top band and the row header width are
                // taken off. Example: 500x300 available, a 120 row header and a 40 band give
                // 380x260. An infinite dimension is passed through unchanged.
                dataCellsContainerCompositeHeight =
                    availableSize.Height -
                    Math.Max(GetTopLeftCornerControlHeight(),
                             _columnsPanel.DesiredSize.Height);
            }
            if (!double.IsPositiveInfinity(availableSize.Width))
            {
                dataCellsContainerCompositeWidth =
                    availableSize.Width - rowsHeaderWidth;
            }

            // If either dimension goes negative, both are set to zero, so the data panel is
            // measured with no space.
            if (dataCellsContainerCompositeHeight < 0 ||
                dataCellsContainerCompositeWidth < 0)            
            {
                dataCellsContainerCompositeHeight = 0;
                dataCellsContainerCompositeWidth = 0;
            }

            dataColumnsAllocatedSize.Height = dataCellsContainerCompositeHeight;
            dataColumnsAllocatedSize.Width = dataCellsContainerCompositeWidth;

            _dataCellsPanel.InvalidateMeasure();
            _dataCellsPanel.Measure(dataColumnsAllocatedSize);

            {
                dataCellsContainerCompositeHeight = availableSize.Height;
                if (!double.IsPositiveInfinity(availableSize.Height))
                {
                    // The rows panel gets the full available width but only the height below the
                    // top band.
                    dataCellsContainerCompositeHeight = availableSize.Height -
                        Math.Max(GetTopLeftCornerControlHeight(),
                        _columnsPanel.DesiredSize.Height);
                    if (GridLayout.HiddenRows.Count > 0 
                        && RowChooser != null)
                    {
                        if (Grid.HiddenAxisSettings.HiddenRowChooserStyle != null)
                            RowChooser.Style = Grid.HiddenAxisSettings.HiddenRowChooserStyle;
                        // The row chooser is measured with the full available width and a fixed
                        // small height; a configured style is applied first.
                        RowChooser.Measure(new Size(sizeLeft.Width, AxisChooserDimension));
                    }
                }

                if (dataCellsContainerCompositeHeight < 0)
                {
                    dataCellsContainerCompositeHeight = 0;
                }
                sizeLeft.Height = dataCellsContainerCompositeHeight;


                _rowsPanel.InvalidateMeasure();
                _rowsPanel.Measure(sizeLeft);
            }

            {
                dataCellsContainerCompositeWidth = availableSize.Width;
                if (!double.IsPositiveInfinity(availableSize.Width))
                {
                    // The columns panel gets the width to the right of the row header and the full
                    // available height.
                    dataCellsContainerCompositeWidth =
                        availableSize.Width - rowsHeaderWidth;

                    if (GridLayout.HiddenColumns.Count > 0
                        && ColumnChooser != null)
                    {
                        if (Grid.HiddenAxisSettings.HiddenColumnChooserStyle != null)
                            ColumnChooser.Style = Grid.HiddenAxisSettings.HiddenColumnChooserStyle;
                        ColumnChooser.Measure(new Size(AxisChooserDimension, sizeTempColumns.Height));
                    }
                }
                if (dataCellsContainerCompositeWidth < 0)
                {
                    dataCellsContainerCompositeWidth = 0;
                }
                sizeTempColumns.Width = dataCellsContainerCompositeWidth;

                _columnsPanel.InvalidateMeasure();
                _columnsPanel.Measure(sizeTempColumns);
            }


            // A change in either header size means the data panel was measured with stale sizes.
            // The flag is cleared so `MeasureOverride` repeats the pass. With a corner control
            // present, the pass stops here, and the shared width and the corner control are
            // updated in a later pass.
            if (rowsHeaderCompositeWidth != _rowsPanel.DesiredSize.Width ||
                topCornerCompositeHeight != _columnsPanel.DesiredSize.Height)
            {
                _isMeasureValid = false;
                if (TopLeftCornerControl != null)
                {
                    TopLeftCornerControl.InvalidateMeasure();
                    return;
                }
            }

            // Once the sizes are stable, the shared column width is fixed, and the corner control
            // is measured again to match it.
            EstimateSharedColumnWidth(availableSize.Width);
            
            if (TopLeftCornerControl != null)
            {                
                TopLeftCornerControl.InvalidateMeasure();
                TopLeftCornerControl.Measure(new Size(SharedSizeColumn.Width.Value, availableSize.Height));
            }
        }

        /// <summary>
        /// Returns 0 when there is no corner control, so band heights fall back to the column
        /// header height.
        /// </summary>
        private double GetTopLeftCornerControlHeight()
        {
            return (TopLeftCornerControl != null) ? TopLeftCornerControl.DesiredSize.Height : 0;
        }

        /// <summary>
        /// Clears the computed widths of up to 50 data columns, starting at the horizontal scroll
        /// value; columns with `IsColumnWidthSetFrom` true keep their width. An index past the end
        /// is moved to the last column. Example: value 120 with 100 columns gives index 99, so only
        /// column 99 is reset.
        /// </summary>
        private void ResetVisibleAxis()
        {
            double horizontalIndex =
                ScrollInfo.HorizontalScrollBar != null ?
                ScrollInfo.HorizontalScrollBar.Value : 0;
            int index = (int)horizontalIndex;
            if (index >= Grid.DataColumns.Count && index > 0)
                index = Grid.DataColumns.Count - 1;
            
            int maxIndex = Math.Min(index + 50, Grid.DataColumns.Count);
            for (int i = index; i < maxIndex; i++)
            {
                var column = Grid.DataColumns[i];
                if (!column.IsColumnWidthSetFrom)
                {
                    column.ColumnWidthInternal = 0;
                    column.MaxColumnWidthFromDataCell = 0;
                }
            }            
        }

        /// <summary>
        /// Chooses the row header band width. With no data, it is the row panel width raised to the
        /// minimum. With compact layout, it is the row panel width alone. Otherwise it is the row
        /// panel width raised to the minimum and capped at the available width. Example: available
        /// 500, row panel 80, minimum 150 gives 150.
        /// </summary>
        private void EstimateSharedColumnWidth(double avaiableWidth)
        {            
            if (Grid.DataSource == null || Grid.DataSource.Rows.Count == 0)
            {
                SharedSizeColumn.Width =
                    new GridLength(Math.Max(_rowsPanel.DesiredSize.Width, Grid.MinEmptyRowsHeaderWidth));
                return;
            }

            if (Grid.AllowCompactLayout)
            {
                SharedSizeColumn.Width = new GridLength(_rowsPanel.DesiredSize.Width);
                return;
            }

            SharedSizeColumn.Width =
                new GridLength(Math.Min(avaiableWidth, Math.Max(_rowsPanel.DesiredSize.Width, Grid.MinEmptyRowsHeaderWidth)));
        }

        #endregion //Private Methods
    }
}
