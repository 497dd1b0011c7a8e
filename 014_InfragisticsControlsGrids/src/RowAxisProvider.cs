/*
 * Supplies the row-header cells of a pivot grid by placing each row-axis tuple on a data row and
 * each tuple member on a row-header column found from its level depth. GetCell picks, for one
 * tuple, the innermost member that does not continue a run shared with its neighbouring tuples,
 * and places and sizes it from the running depth totals in MaxAxisTupleDepth. Cells are cached per
 * member in CreatedCell, so GetCell and CreateHeaderCell hand back the same object for a member
 * and overwrite its position on each call. CreateHeaderCell resets a cell to one row, and
 * CheckCellToggleVisibility adds a row each time it is called for that cell.
 */
namespace Infragistics.Controls.Grids
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Olap.Data;

    /// <summary>
    /// The header cells of the row axis: the twin of <see cref="ColumnAxisProvider"/> with rows and
    /// columns exchanged (tuples run down the data rows, hierarchy levels across the row header
    /// columns).
    /// </summary>
    public class RowAxisProvider : AxisProvider
    {
        /// <summary>
        /// Built on the first read of Rows from GridLayout.Rows and returned from then on.
        /// </summary>
        private PivotRowBaseCollection _rows;
        /// <summary>
        /// Built on the first read of Columns from the layout's PrivateColumnsForRowPanel, the
        /// columns of the row-header panel rather than the data columns.
        /// </summary>
        private PivotColumnBaseCollection _columns;

        public RowAxisProvider(PivotGridLayout gridLayout, bool isParentInFront)
            : base(gridLayout, isParentInFront)
        {
        }

        protected override bool ParentInFront
        {
            get { return this.GridLayout.Grid.ParentInFrontForRows; }
        }

        protected override PivotRowBaseCollection Rows
        {
            get { return this._rows ?? (this._rows = new PivotRowBaseCollection(this.GridLayout.Rows)); }
        }

        protected override PivotColumnBaseCollection Columns
        {
            get { return this._columns ?? (this._columns = new PivotColumnBaseCollection(this.GridLayout.PrivateColumnsForRowPanel)); }
        }

        /// <summary>
        /// Running totals of hierarchy depths: entry i is the number of header columns used by
        /// hierarchies 0 to i, so the last entry is the total width. Depths 2 and 3 give [2, 5].
        /// </summary>
        protected override int[] MaxAxisTupleDepth
        {
            get { return this.GridLayout.Result.RowAxis.MaxDepthAxis; }
        }

        /// <summary>
        /// Cells that are not row-header cells leave both indexes at 0. The row comes from RealRow,
        /// not Row, so the index is that of the row the cell stands for.
        /// </summary>
        internal override void GetRealCellIndexies(PivotHeaderCell cell, out int columnIndex, out int rowIndex)
        {
            columnIndex = 0;
            rowIndex = 0;

            var tempCell = cell as PivotRowHeaderCell;
            if (tempCell != null)
            {
                rowIndex = this.Rows.IndexOf(tempCell.RealRow);
                columnIndex = this.Columns.IndexOf(tempCell.Column);
            }
        }

        /// <summary>
        /// Returns null for a tuple with no members, or when every member is skipped as part of a
        /// run.
        /// </summary>
        internal override PivotHeaderCell GetCell(int tupleIndex)
        {
            var tuple = this.AxisTuples[tupleIndex];
            if (tuple.Members.Count < 1)
            {
                return null;
            }

            var prevTuple = tupleIndex - 1 < 0 ? null : this.AxisTuples[tupleIndex - 1];
            var nextTuple = tupleIndex + 1 >= this.AxisTuples.Count ? null : this.AxisTuples[tupleIndex + 1];
            // Walks from the last (innermost) member outward, so the first member that is not
            // skipped wins.
            for (int memberIndex = tuple.Members.Count - 1; memberIndex > -1; memberIndex--)
            {
                // As for columns: the deepest member that is not inside a merged run is the cell
                // of this row.
                if (tupleIndex == 0 && nextTuple != null && tuple.Members[memberIndex].UniqueName == nextTuple.Members[memberIndex].UniqueName)
                {
                    continue;
                }

                if (prevTuple != null && tuple.Members[memberIndex].UniqueName == prevTuple.Members[memberIndex].UniqueName &&
                    nextTuple != null && tuple.Members[memberIndex].UniqueName == nextTuple.Members[memberIndex].UniqueName)
                {
                    continue;
                }

                var member = tuple.Members[memberIndex];
                // With totals [2, 5], member 1 at level depth 1 starts at column 1 + 2 = 3 and
                // spans (5 − 2) − 1 = 2 columns, ending at column 4, the last. Member 0 at depth 0
                // starts at 0 and spans 2.
                int column = member.LevelDepth + (memberIndex == 0 ? 0 : this.MaxAxisTupleDepth[memberIndex - 1]);
                int span = (memberIndex == 0 ? this.MaxAxisTupleDepth[0] : this.MaxAxisTupleDepth[memberIndex] - this.MaxAxisTupleDepth[memberIndex - 1]) - member.LevelDepth;

                PivotHeaderCell headerCell;
                // A cached cell keeps its object identity, and every field set below is
                // overwritten on each call.
                if (!this.CreatedCell.TryGetValue(member, out headerCell))
                {
                    headerCell = new PivotRowHeaderCell();
                    this.CreatedCell[member] = headerCell;
                }

                headerCell.Row = this.Rows[tupleIndex];
                headerCell.Column = this.Columns[column];
                headerCell.RowSpan = 1;
                headerCell.ColumnSpan = span;
                headerCell.Member = member;
                headerCell.MemberIndex = memberIndex;
                headerCell.Grid = this.GridLayout.Grid;

                // Only members with children that are not totals turn the toggle on. The toggle is
                // never turned off here, so a cached cell keeps whatever value it had before.
                if (member.ChildCount != 0 && !member.IsTotal)
                {
                    headerCell.IsToggleVisible = true;
                }

                return headerCell;
            }

            return null;
        }

        internal override void AddFakeAxisHeaderCell(IList<ITuple> axisTuples, PivotHeaderCell headerCell, ITuple tuple,
            int tupleIndex, int memberIndex, IMember member, int offsetIndex)
        {
            this.DataProvider.AddFakeRowHeaderCell(axisTuples, headerCell.Column, tuple, tupleIndex, memberIndex, member, offsetIndex);
        }

        /// <summary>
        /// The row index must be a tuple index. The column index must lie below the last running
        /// total, so totals [2, 5] allow columns 0 to 4. Both are passed through unchanged.
        /// </summary>
        protected override void VerifiedIndexes(out int axisIndex, out int hierarchyIndex, int rowIndex, int columnIndex)
        {
            if (rowIndex > this.AxisTuples.Count - 1 || rowIndex < 0)
            {
                throw new ArgumentOutOfRangeException("rowIndex");
            }

            // Valid columns are 0 to the total depth of all hierarchies minus 1.
            if (columnIndex > this.MaxAxisTupleDepth[this.MaxAxisTupleDepth.Length - 1] - 1 || columnIndex < 0)
            {
                throw new ArgumentOutOfRangeException("columnIndex");
            }

            axisIndex = rowIndex;
            hierarchyIndex = columnIndex;
        }

        /// <summary>
        /// The cast throws InvalidCastException for anything but a row-header cell. When parents
        /// come first, the index moves past the rows the cell spans: a real row of 3 with a span of
        /// 2 gives 5.
        /// </summary>
        protected override int DefineAxisIndex(PivotHeaderCell headerCell)
        {
            var rowCell = (PivotRowHeaderCell)headerCell;
            int realRowIndex = this.Rows.IndexOf(rowCell.RealRow);
            if (headerCell.Grid.ParentInFrontForRows)
            {
                realRowIndex += rowCell.RealRowSpan;
            }

            return realRowIndex;
        }

        /// <summary>
        /// A missing cell counts as spanning nothing.
        /// </summary>
        protected override int GetCellSpan(PivotHeaderCell headerCell)
        {
            return headerCell == null ? 0 : headerCell.RowSpan;
        }

        protected override void CheckCellToggleVisibility(PivotHeaderCell cell, int childCount)
        {
            if (cell != null)
            {
                // One more row per repeated tuple; a wide cell whose member has no children hides
                // its toggle.
                cell.RowSpan = cell.RowSpan + 1;
                if (cell.ColumnSpan > 1 && childCount < 1)
                {
                    cell.IsToggleVisible = false;
                }
            }
        }

        /// <summary>
        /// A cached member gets a new row, a new column span and a RowSpan reset to 1, but keeps
        /// the column, member and member index it was created with. Without the reset, repeated
        /// layout passes would keep growing the span through CheckCellToggleVisibility.
        /// </summary>
        protected override PivotHeaderCell CreateHeaderCell(int layoutIndex, int axisSpan, IMember member,
            int axisIndex, int memberIndex, int realAxisIndex)
        {
            var row = this.Rows[realAxisIndex];
            var column = this.Columns[layoutIndex];
            PivotHeaderCell cell;

            if (this.CreatedCell.TryGetValue(member, out cell))
            {
                cell.ColumnSpan = axisSpan;
                cell.Row = row;
                cell.RowSpan = 1;
                return cell;
            }

            cell = new PivotRowHeaderCell
            {
                Row = row,
                Column = column,
                ColumnSpan = axisSpan,
                Member = member,
                MemberIndex = memberIndex,
                Grid = this.GridLayout.Grid
            };
            this.CreatedCell[member] = cell;

            return cell;
        }
    }
}
