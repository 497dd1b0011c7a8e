/*
 * Holds one grid data cell and lazily builds the cells of a data row. Until a value is set,
 * PivotCell reads its value from its row at its column's index; after that it keeps whatever was
 * set. Edits, selection and mouse events change the cell's flags, and EnsureCurrentState then
 * pushes four visual state groups to the attached control. PivotCellCollection creates each cell
 * the first time its index is read. It keeps that cell, so row, column and grid links are set only
 * once per index.
 */
using System.Windows.Input;
using Infragistics.Olap.Data;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// A data cell: the result cell at its row's and column's tuples, or a value set on it (the
    /// placeholder text of an empty grid, an edited value).
    /// </summary>
    public class PivotCell : PivotCellBase
    {
        private object _data;
        /// <summary>
        /// Once any value is set, including null, this flag makes the getter return _data; nothing
        /// in this class clears it.
        /// </summary>
        private bool _hasData;
        private bool _isSelected;
        private bool _isEditing;

        /// <summary>Gets the cell's value: an <see cref="ICell"/> of the result, or what was set.</summary>
        public object Data
        {
            get
            {
                // The lookup needs the row, the column, the layout and a result; if any is
                // missing, the stored _data (null until set) is returned.
                if (!_hasData && DataRow != null && DataColumn != null && GridLayout != null && GridLayout.Result != null)
                {
                    // The column's Index picks this cell's entry out of the row's data cells.
                    return DataRow.GetDataCell(DataColumn.Index);
                }

                return _data;
            }

            set
            {
                _data = value;
                _hasData = true;
                OnPropertyChanged("Data");
                // Refreshing the attached control shows the new value at once, without waiting for
                // the cell to be re-attached.
                if (Control != null)
                {
                    Control.EnsureContent();
                }
            }
        }

        public PivotDataColumn DataColumn
        {
            get { return Column as PivotDataColumn; }
        }

        public PivotDataRow DataRow
        {
            get { return Row as PivotDataRow; }
        }

        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }

            internal set
            {
                _isEditing = value;
                // Editing changes no state group directly, but the states are reapplied so the
                // control matches the new flag.
                EnsureCurrentState();
            }
        }

        public bool IsActive
        {
            // Compared by reference with the grid's active cell, so Grid must be set before this
            // is read.
            get { return ReferenceEquals(Grid.ActiveCell, this); }
        }

        /// <summary>A cell of a total row or column.</summary>
        public bool IsTotal
        {
            get { return (DataRow != null && DataRow.IsTotal) || (DataColumn != null && DataColumn.IsTotal); }
        }

        protected override PivotGridCellControlBase CreateInstanceOfRecyclingElement()
        {
            return new PivotCellControl();
        }

        internal override object ResolveContent()
        {
            var cell = Data as ICell;
            if (cell != null)
            {
                // The formatted text wins; if it is null, the raw value's ToString is used. For
                // example, FormattedValue null and Value 1234.5 give "1234.5", and a null Value
                // gives null content.
                return cell.FormattedValue ?? (cell.Value == null ? null : cell.Value.ToString());
            }

            // Values that are not result cells, such as placeholder text or an edited string, are
            // shown as they are.
            return Data;
        }

        protected internal override void EnsureCurrentState()
        {
            if (Control == null)
            {
                // With no control attached there is nothing to update; OnApplyTemplate of a later
                // attached control calls this again.
                return;
            }

            bool hovered = false;
            if (DataRow != null)
            {
                var hover = DataRow.ResolveRowHover;
                // In Row mode the whole row lights up through its shared IsMouseOver flag. In Cell
                // mode only this control's own hover counts, and any other mode gives no hover.
                hovered = hover == PivotRowHoverType.Row ? DataRow.IsMouseOver : hover == PivotRowHoverType.Cell && Control.IsMouseOver;
            }

            Control.GoToState(hovered ? MouseOverState : NormalState, false);
            // A cell shows as selected when it is selected itself or its row or column is
            // selected.
            bool selected = _isSelected || (DataRow != null && DataRow.IsSelected) || (DataColumn != null && DataColumn.IsSelected);
            Control.GoToState(selected ? "Selected" : "NotSelected", false);
            Control.GoToState(IsActive ? "Active" : "Inactive", false);
            Control.GoToState(IsTotal ? "Total" : "Value", false);
        }

        protected internal override PivotDragSelectType OnCellMouseDown(MouseEventArgs e)
        {
            return PivotDragSelectType.Cell;
        }

        protected internal override void OnCellClick()
        {
            Grid.OnCellClicked(this);
        }

        protected internal override void OnCellDragging(PivotDragSelectType type)
        {
            if (type == PivotDragSelectType.Cell)
            {
                // Only a drag that started on a data cell extends the cell selection; row or
                // column drags passing over data cells are ignored here.
                Grid.SelectCell(this, PivotInvokeAction.MouseMove);
            }
        }

        protected internal virtual void SetSelected(bool isSelected)
        {
            _isSelected = isSelected;
            EnsureCurrentState();
        }
    }

    /// <summary>
    /// The cells of one data row, one per data column, made on first access.
    /// </summary>
    public class PivotCellCollection : Infragistics.Collections.CollectionBase<PivotCell>
    {
        private readonly PivotDataRow _row;
        private readonly PivotDataColumnCollection _columns;

        public PivotCellCollection(PivotDataRow row, PivotDataColumnCollection columns)
        {
            _row = row;
            _columns = columns;
        }

        /// <summary>
        /// Slots are empty until first read; the new cell is stored at its index, so later reads
        /// return the same instance.
        /// </summary>
        protected override PivotCell GetItem(int index)
        {
            PivotCell cell = base.GetItem(index);
            if (cell == null)
            {
                cell = new PivotCell { Row = _row, Column = _columns[index], Grid = _row.GridLayout.Grid };
                this.AddItemSilently(index, cell);
            }

            return cell;
        }

        protected override int GetCount()
        {
            // The count follows the columns, so a row always offers one cell per data column,
            // created or not.
            return _columns.Count;
        }
    }
}
