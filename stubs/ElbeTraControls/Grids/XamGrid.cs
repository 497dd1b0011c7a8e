// Stands in for Infragistics.Controls.Grids.XamGrid, which nothing in the first commit defines: the grid
// that ElbeTra's MainPage edits customers in and ExcelExporter reads. A plain WPF DataGrid shows the
// ItemsSource through the Columns; Rows, the add-new row, the selection and the RowExitedEditMode and
// RowDeleted events are served from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Infragistics.Controls.Grids
{
    public class XamGrid : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(IEnumerable), typeof(XamGrid), new PropertyMetadata((d, e) => ((XamGrid)d).OnItemsSourceChanged((IEnumerable)e.NewValue)));

        internal readonly DataGrid Grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false };

        public XamGrid()
        {
            Content = Grid;
            Columns = new ObservableCollection<Column>();
            Columns.CollectionChanged += (s, e) =>
            {
                Grid.Columns.Clear();
                foreach (Column column in Columns)
                    Grid.Columns.Add(column.CreateGridColumn());
            };
            // The grid's row selection raises no routed SelectionChanged: a TabControl around it sees only its own.
            Grid.SelectionChanged += (s, e) => e.Handled = true;
            Rows = new RowCollection(this);
            AddNewRowSettings = new AddNewRowSettings(this);
            SelectionSettings = new SelectionSettings(this);
            // The DataGrid raises RowEditEnding before it commits the row; the event follows the commit.
            Grid.RowEditEnding += (s, e) =>
            {
                if (e.EditAction != DataGridEditAction.Commit)
                    return;
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    AddNewRowSettings.Apply();
                    RowExitedEditMode?.Invoke(this, new EditingRowEventArgs());
                }));
            };
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public ObservableCollection<Column> Columns { get; }

        public RowCollection Rows { get; }

        public AddNewRowSettings AddNewRowSettings { get; }

        public SelectionSettings SelectionSettings { get; }

        /// <summary>Raised once a row's edit (or the add-new row's entry) has been committed.</summary>
        public event EventHandler<EditingRowEventArgs> RowExitedEditMode;

        /// <summary>Raised after Rows.Remove has taken a row out of the ItemsSource.</summary>
        public event EventHandler<RowEventArgs> RowDeleted;

        /// <summary>The data items shown, in display order, without the add-new placeholder.</summary>
        internal List<object> DataItems
        {
            get { return Grid.Items.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder).ToList(); }
        }

        internal void Remove(Row row)
        {
            // A row still in edit leaves edit mode first: the view refuses a removal during an edit.
            Grid.CancelEdit(DataGridEditingUnit.Row);
            IEditableCollectionView view = Grid.Items;
            view.Remove(row.Data);
            RowDeleted?.Invoke(this, new RowEventArgs());
        }

        private void OnItemsSourceChanged(IEnumerable source)
        {
            Grid.ItemsSource = source;
            AddNewRowSettings.Apply();
        }
    }

    public class RowCollection : IEnumerable<Row>
    {
        private readonly XamGrid _grid;

        internal RowCollection(XamGrid grid)
        {
            _grid = grid;
        }

        /// <summary>Removes the row's data item from the grid's ItemsSource and raises RowDeleted.</summary>
        public void Remove(Row row)
        {
            _grid.Remove(row);
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return _grid.DataItems.Select((item, index) => new Row(_grid, item, index)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Row
    {
        internal readonly object Data;

        internal Row(XamGrid grid, object data, int index)
        {
            Data = data;
            Index = index;
            Cells = new ReadOnlyCollection<Cell>(grid.Columns.Select(c => new Cell(c, data)).ToList());
        }

        public int Index { get; }

        /// <summary>One cell per column of the grid, in column order.</summary>
        public ReadOnlyCollection<Cell> Cells { get; }
    }

    public class Cell
    {
        private readonly Column _column;
        private readonly object _data;

        internal Cell(Column column, object data)
        {
            _column = column;
            _data = data;
        }

        /// <summary>The value of the data item's property named by the column's Key.</summary>
        public object Value
        {
            get { return TypeDescriptor.GetProperties(_data)[_column.Key]?.GetValue(_data); }
        }
    }

    public enum AddNewRowLocation { None, Top, Bottom }

    public class AddNewRowSettings
    {
        private readonly XamGrid _grid;
        private AddNewRowLocation _allowAddNewRow;

        internal AddNewRowSettings(XamGrid grid)
        {
            _grid = grid;
        }

        /// <summary>Where the add-new row shows; None hides it.</summary>
        public AddNewRowLocation AllowAddNewRow
        {
            get { return _allowAddNewRow; }
            set
            {
                _allowAddNewRow = value;
                Apply();
            }
        }

        // The DataGrid puts its new-item placeholder at the end whenever it resets it, so the place is
        // applied again after each change of source and each commit.
        internal void Apply()
        {
            _grid.Grid.CanUserAddRows = _allowAddNewRow != AddNewRowLocation.None;
            if (_grid.Grid.ItemsSource == null || !_grid.Grid.CanUserAddRows)
                return;
            IEditableCollectionView view = _grid.Grid.Items;
            view.NewItemPlaceholderPosition = _allowAddNewRow == AddNewRowLocation.Top
                ? NewItemPlaceholderPosition.AtBeginning : NewItemPlaceholderPosition.AtEnd;
        }
    }

    public class SelectionSettings
    {
        private readonly XamGrid _grid;

        internal SelectionSettings(XamGrid grid)
        {
            _grid = grid;
        }

        /// <summary>The selected rows, in display order.</summary>
        public ReadOnlyCollection<Row> SelectedRows
        {
            get
            {
                List<object> items = _grid.DataItems;
                return new ReadOnlyCollection<Row>(items.Select((item, index) => new { item, index })
                    .Where(x => _grid.Grid.SelectedItems.Contains(x.item))
                    .Select(x => new Row(_grid, x.item, x.index)).ToList());
            }
        }
    }

    public class EditingRowEventArgs : EventArgs
    {
    }

    public class RowEventArgs : EventArgs
    {
    }
}
