/*
 * Edits pivot data cells through a single shared TextBox that serves every registered grid, with
 * CurrentEditCell naming the one cell being edited. RegisterGrid subscribes to CellClicked, and a
 * click on a cell that passes ShouldGoInEditMode has the editor attached by ChangeEditCell.
 * Pressing Return runs ProcessUserEdit, which finds the cell's row and column index and its
 * measure, and raises OnCellEditing. It then parses the text against the type of the existing
 * value, stores a new Cell in both the result and the cell, and raises OnCellEdited. Escape, or
 * focus leaving the grid, detaches the editor, and the static _isValidValue carries GetObject's
 * parse outcome back to ProcessUserEdit.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Controls.Grids
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Data;
    using System.Windows.Markup;

    internal static class PivotCellEditController
    {
		/// <summary>
		/// GetObject sets this and ProcessUserEdit reads it straight after the call; being static,
		/// it is shared by all grids.
		/// </summary>
		static bool _isValidValue;
        /// <summary>
        /// Runs once per type, so every grid gets this same editor instance and the same three
        /// handlers.
        /// </summary>
        static PivotCellEditController()
        {
            TextEditor = new TextBox();
            TextEditor.Loaded += TextEditor_Loaded;
            TextEditor.KeyDown += TextEditor_KeyDown;
            TextEditor.LostFocus += TextEditor_LostFocus;
        }

        /// <summary>
        /// Null whenever no edit is active; at most one cell, across all grids, is edited at a
        /// time.
        /// </summary>
        internal static PivotCell CurrentEditCell { get; set; }

        internal static TextBox TextEditor { get; set; }

        /// <summary>
        /// Pair each call with UnregisterGrid; registering the same grid twice makes
        /// Grid_CellClicked run twice per click.
        /// </summary>
        internal static void RegisterGrid(XamPivotGrid grid)
        {
            grid.CellClicked += Grid_CellClicked;
        }

        internal static void UnregisterGrid(XamPivotGrid grid)
        {
            grid.CellClicked -= Grid_CellClicked;
        }

        /// <summary>
        /// Returns true only when an OnCellEditing handler returns true; nothing is written then,
        /// and the Return handler keeps the editor open. It returns false when nothing is being
        /// edited, when the row or column is not found, and after an edit is applied, and the
        /// caller closes the editor on false.
        /// </summary>
        internal static bool ProcessUserEdit(XamPivotGrid pivotGrid)
        {
			if (CurrentEditCell == null)
				return false;

            var columnIndex = pivotGrid.DataColumns.IndexOf(CurrentEditCell.DataColumn);

            var rowIndex = pivotGrid.DataRows.IndexOf(CurrentEditCell.DataRow);

			// IndexOf gives -1 when the edited cell's data row or column is no longer in the
			// grid's collections.
			if (columnIndex < 0 || rowIndex < 0)
				return false;

            int measureListIndex = 0;

			var numOfMeasures = pivotGrid.DataSource.Measures.Count;
			if (numOfMeasures < 0)
				return false;

			// With a single measure the index stays 0; with several, MeasureListIndex picks the
			// tuple member that names the measure.
			if (numOfMeasures > 1)
				measureListIndex = pivotGrid.DataSource.MeasureListIndex;

            // The measure comes from the column tuple when measures lie on columns, otherwise from
            // the row tuple, and the data column or row index is used as the tuple index.
            IMeasure tupleMeasure = (pivotGrid.DataSource.MeasureListLocation == MeasureListLocation.OnColumns) ? GetTupleMeasures(pivotGrid.DataSource.Result.ColumnAxis.Tuples[columnIndex], pivotGrid.DataSource.Measures, measureListIndex) :
                                    GetTupleMeasures(pivotGrid.DataSource.Result.RowAxis.Tuples[rowIndex], pivotGrid.DataSource.Measures, measureListIndex);

            var args = new PivotCellEditingEventArgs
            { Cell = CurrentEditCell, ColumnIndex = columnIndex, RowIndex = rowIndex, EditedValue = TextEditor.Text, Measure = tupleMeasure, Editor = TextEditor };

            if (pivotGrid.OnCellEditing(args))
                return true;

            // When the result has no cell at this position, the raw text is stored with an empty
            // format.
            string format = string.Empty;
            object resultValue = TextEditor.Text;
            _isValidValue = true;
            // Example: the existing value is Int32 5. The text "12" yields int 12 and is stored.
            // The text "abc" clears _isValidValue, so nothing is written, but OnCellEdited is
            // still raised below.
            if (pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex] != null)
            {
                format = pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex].DisplayFormat;
                resultValue = GetObject(
                    TextEditor.Text,
                    pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex].Value);
            }
            
            if (_isValidValue)
            {
                // Change the value in the informational object
                var newValue = new Cell(resultValue, null, format);
                
                // The result and the edited cell receive the same new Cell instance, which keeps
                // the old display format.
                pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex] = newValue;

                // Change the value in the editable object
                CurrentEditCell.Data = newValue;

                // don't send another edited update when provider didn't accept a new value
                _isValidValue = false;
            }
            // Raised whether or not the value was stored.
            pivotGrid.OnCellEdited(new PivotCellEditedEventArgs { Cell = CurrentEditCell, ColumnIndex = columnIndex, RowIndex = rowIndex, EditedValue = TextEditor.Text, Measure = tupleMeasure });
            BindingOperations.ClearBinding(TextEditor, TextBlock.TextProperty);
            return false;
        }


        /// <summary>
        /// Walks upward by visual parent and falls back to the logical Parent when there is no
        /// visual parent. It returns true once root is reached; a null source, or one that is not a
        /// DependencyObject, gives false.
        /// </summary>
        internal static bool IsObjectFromPivotGrid(DependencyObject root, object originalSource)
        {
            var dObject = originalSource as DependencyObject;

            while (dObject != null)
            {
                if (ReferenceEquals(dObject, root))
                {
                    return true;
                }

                var parentDo = VisualTreeHelper.GetParent(dObject);

                if (parentDo == null)
                {
                    var fe = dObject as FrameworkElement;

                    if (fe != null)
                    {
                        parentDo = fe.Parent;
                    }
                }

                dObject = parentDo;
            }

            return false;
        }

        /// <summary>
        /// Needs AllowCellEdit plus the cell's measure being in EditableMeasures, compared by
        /// UniqueName. A null cell, or a source with no measures, gives false.
        /// </summary>
        internal static bool ShouldGoInEditMode(PivotCell pivotCell)
        {
            if (pivotCell != null)
            {
                var grid = pivotCell.Grid;

                if (!grid.EditSettings.AllowCellEdit)
                    return false;

                IOlapViewModel dataSource = pivotCell.Grid.DataSource;

                if (dataSource.Measures.Count < 1)
                    return false;

                if (dataSource.Measures.Count == 1)
                {
                    // With a single measure, it is compared against every editable measure.
                    return (pivotCell.Grid.EditSettings.EditableMeasures.Count > 0) &&
                        pivotCell.Grid.EditSettings.EditableMeasures.Any(m => m.UniqueName == ((IMeasureViewModel)dataSource.Measures[0]).Measure.UniqueName);
                }
                else
                {
                    int measureListIndex = dataSource.MeasureListViewModel.Index;
                    int columnIndex = pivotCell.DataColumn.Index;
                    int rowIndex = pivotCell.DataRow.Index;
                    // The axes match ProcessUserEdit's choice for the same location. The measure
                    // name is read from the tuple member at the measure list index.
                    return (dataSource.MeasureListViewModel.MeasureListLocation == MeasureListLocation.OnColumns) ? 
                        IsMeasureEditable(dataSource.Result.ColumnAxis.Tuples[columnIndex], measureListIndex, pivotCell.Grid.EditSettings.EditableMeasures) :
                        IsMeasureEditable(dataSource.Result.RowAxis.Tuples[rowIndex], measureListIndex, pivotCell.Grid.EditSettings.EditableMeasures);
                }
            }
            return false;
        }

        internal static void ChangeEditCell(PivotCell pivotCell)
        {
            ChangeEditCell(pivotCell, pivotCell);
        }

        /// <summary>
        /// First ends any current edit by clearing IsEditing and detaching the editor. A non-null
        /// pivotCell then gets the shared editor, styled with its grid's EditorStyle.
        /// ChangeEditCell(null, cell) therefore closes the editor while leaving that cell active.
        /// </summary>
        internal static void ChangeEditCell(PivotCell pivotCell, PivotCell newActiveCell)
        {
            if (CurrentEditCell != null)
            {
                CurrentEditCell.IsEditing = false;

                if (CurrentEditCell.Control != null)
                {
                    ((PivotCellControl)CurrentEditCell.Control).DettachEditor();
                }
            }

            XamPivotGrid grid = null;

            if (pivotCell != null)
            {
                grid = pivotCell.Grid;

                TextEditor.Style = pivotCell.Grid.EditorStyle;

                pivotCell.IsEditing = true;
                ((PivotCellControl)pivotCell.Control).AttachEditor(TextEditor);
            }

            CurrentEditCell = pivotCell;

            // The grid of newActiveCell takes precedence over that of pivotCell when the active
            // cell is set.
            if (newActiveCell != null)
                grid = newActiveCell.Grid;

            if (grid != null)
            {
                grid.ActiveCell = newActiveCell;
            }
        }

		/// <summary>
		/// Parses text into the runtime type of the existing value. A null value returns the text
		/// unchanged and counts as valid. Any type other than the five numeric ones is treated as
		/// invalid and returns 0. Example: with an existing value of 2.5 (Double), "3.75" returns
		/// 3.75, while "x" returns 0 and clears _isValidValue. TryParse with no provider parses
		/// using the current culture.
		/// </summary>
		static object GetObject(string text, object value)
		{
			_isValidValue = true;
			// if there is no value, return the text
			if (value == null)
				return text;

			Type valueType = value.GetType();

			if ((valueType == typeof(Int32)) || (valueType == typeof(Int32?)))
			{
				Int32 t;

				if (Int32.TryParse(text, out t))
					return t;

				_isValidValue = false;
				return 0;
			}

			if ((valueType == typeof(Int64)) || (valueType == typeof(Int64?)))
			{
				Int64 t;

				if (Int64.TryParse(text, out t))
					return t;

				_isValidValue = false;
				return 0;
			}

			if ((valueType == typeof(Double)) || (valueType == typeof(Double?)))
			{
				Double t;

				if (Double.TryParse(text, out t))
					return t;

				_isValidValue = false;
				return 0;
			}

			if ((valueType == typeof(Single)) || (valueType == typeof(Single?)))
			{
				Single t;

				if (Single.TryParse(text, out t))
					return t;

				_isValidValue = false;
				return 0;
			}

			if ((valueType == typeof(Decimal)) || (valueType == typeof(Decimal?)))
			{
				Decimal t;

				if (Decimal.TryParse(text, out t))
					return t;

				_isValidValue = false;

				return 0;
			}

			_isValidValue = false;

			return 0;
		}

        /// <summary>
        /// Fires once AttachEditor puts the editor into the tree; selecting all the text lets
        /// typing replace the old value.
        /// </summary>
        private static void TextEditor_Loaded(object sender, RoutedEventArgs e)
        {
            TextEditor.Focus();
            TextEditor.SelectAll();
        }

        /// <summary>
        /// Ends the edit only when focus has moved outside the edited cell's grid. When no root
        /// visual is found, the edit ends at once without the active cell being touched.
        /// </summary>
        private static void TextEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CurrentEditCell == null ||
                CurrentEditCell.Grid == null)
            {
                return;
            }

            DependencyObject focusedElement = null;
            UIElement rootVisual = PlatformProxy.GetRootVisual(CurrentEditCell.Grid);

            if (rootVisual != null)
            {
                focusedElement = FocusManager.GetFocusedElement(rootVisual) as DependencyObject;
            }
            else
            {
                if (CurrentEditCell != null)
                {
                    CurrentEditCell.IsEditing = false;

                    if (CurrentEditCell.Control != null)
                    {
                        ((PivotCellControl)CurrentEditCell.Control).DettachEditor();
                    }

                    CurrentEditCell = null;
                }

                return;
            }

            if (!IsObjectFromPivotGrid(CurrentEditCell.Grid, focusedElement))
            {
                // Closes the editor but keeps the edited cell active.
                ChangeEditCell(null, CurrentEditCell);
            }
        }

        /// <summary>
        /// Return commits the text and Escape discards it; both leave the cell active. Any other
        /// key passes through to the TextBox.
        /// </summary>
        private static void TextEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentEditCell == null)
                return;

            var oldCell = CurrentEditCell;

            switch (e.Key)
            {
                case Key.Return:
                    if (ProcessUserEdit(CurrentEditCell.Grid))
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        ChangeEditCell(null, oldCell);
                        e.Handled = true;
                    }
                    break;

                case Key.Escape:
                    ChangeEditCell(null, oldCell);
                    e.Handled = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// A click on a cell that cannot be edited ends any current edit without changing the
        /// active cell here.
        /// </summary>
        static void Grid_CellClicked(object sender, PivotCellClickedEventArgs e)
        {
            if (ShouldGoInEditMode(e.Cell))
            {
                ChangeEditCell(e.Cell);
            }
            else if (CurrentEditCell != null)
            {
                CurrentEditCell.IsEditing = false;

                if (CurrentEditCell.Control != null)
                {
                    ((PivotCellControl)CurrentEditCell.Control).DettachEditor();
                }

                CurrentEditCell = null;
            }
        }

        /// <summary>
        /// Tuple can contain Members based on number of Measures in the view
        /// </summary>
        /// <param name="axisTuple"></param>
        /// <param name="measures"></param>
        /// <param name="measureListIndex"></param>
        /// <returns></returns>
        static Olap.Data.IMeasure GetTupleMeasures(ITuple axisTuple, AreaItemsCollection measures, int measureListIndex)
        {
            // With several measures, the tuple member at measureListIndex names the measure, which
            // is matched by UniqueName; the result is null if nothing matches. With a single
            // measure, that measure is returned without reading the tuple.
            Olap.Data.IMeasure measure = null;

            if (measures.Count > 1)
            {
                string measureToFind = axisTuple.Members[measureListIndex].UniqueName;

                foreach (var item in measures)
                {
                    IMeasureViewModel m = (IMeasureViewModel)item;
                    if (measureToFind.Equals(m.Measure.UniqueName))
                    {
                        measure = m.Measure;
                        break; // found
                    }
                }
            }
            else
            {
                IMeasureViewModel m = (IMeasureViewModel)measures[0];

                measure = m.Measure;
            }
            return measure;
        }

        /// <summary>
        /// An empty editable list gives false without the tuple being read.
        /// </summary>
        static bool IsMeasureEditable(ITuple axisTuple, int measureListIndex, System.Collections.ObjectModel.Collection<Olap.Data.IMeasure> editableMeasures)
        {
            if (editableMeasures.Count > 0)
            {
                string measureName = axisTuple.Members[measureListIndex].UniqueName;
                return editableMeasures.Any(measure => measureName.Equals(measure.UniqueName));
            }
            return false;
        }
    }
}
