/*
 * Maps the tuples of one OLAP axis to the header cells a pivot grid draws for that axis, and
 * answers lookups on those cells by grid position, parent or children. AxisProvider holds the
 * shared logic, and ColumnAxisProvider supplies the column-axis geometry: each tuple is a column,
 * and each member's depth is a row band. Built cells are cached in CreatedCell, keyed by member.
 * When a lookup misses, the code builds cells for that one tuple through GetVisibleAxisHeaderCells
 * and retries, throwing if the cell still cannot be found. AxisTuples must be set before the
 * lookup methods run, and setting it also hands the tuples to the in-front or reversed
 * DataProvider, which does the parent, span and fake-cell work.
 */
namespace Infragistics.Controls.Grids
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Infragistics;
    using Infragistics.Collections;
    using Infragistics.Controls.Editors;
    using Infragistics.Controls.Grids.Primitives;
    using Infragistics.Controls.Menus;
    using Infragistics.Controls.Menus.Primitives;
    using Infragistics.Olap.Data;
    using Infragistics.Olap.Data.Base;
    using Infragistics.Olap.Data.Core;
    using Infragistics.Olap.Utilities;
    using Infragistics.Olap.Utilities.Cache;
    using Infragistics.Primitives;
    using Infragistics.Primitives.Collections;
    using Infragistics.Primitives.Collections.Generic;
    using Infragistics.Shared;
    using Infragistics.Utilities;

    /// <summary>
    /// Abstract base for axis providers; subclasses give the row/column collections, the depth
    /// bands and how a header cell maps to and from grid indexes.
    /// </summary>
    public abstract class AxisProvider
    {
        /// <summary>
        /// Backing field for AxisTuples; its setter mirrors each assignment into DataProvider.
        /// </summary>
        private ReadOnlyCollection<ITuple> _axisTuples;

        protected abstract bool ParentInFront { get; }
        protected abstract PivotColumnBaseCollection Columns { get; }
        protected abstract PivotRowBaseCollection Rows { get; }
        /// <summary>
        /// Running end of each member position's row band: member i occupies depths from entry i-1
        /// (or 0) up to entry i. For example, with [2,5] the position-1 member at LevelDepth 1
        /// starts at depth 3 and spans 2.
        /// </summary>
        protected abstract int[] MaxAxisTupleDepth { get; }

        internal abstract PivotHeaderCell GetCell(int tupleIndex);
        internal abstract void AddFakeAxisHeaderCell(IList<ITuple> axisTuples, PivotHeaderCell headerCell, ITuple tuple,
            int tupleIndex, int memberIndex, IMember member, int offsetIndex);
        internal abstract void GetRealCellIndexies(PivotHeaderCell cell, out int columnIndex, out int rowIndex);

        protected abstract PivotHeaderCell CreateHeaderCell(int layoutIndex, int axisSpan, IMember member,
            int axisIndex, int memberIndex, int realAxisIndex);
        protected abstract void CheckCellToggleVisibility(PivotHeaderCell cell, int childCount);
        protected abstract int GetCellSpan(PivotHeaderCell headerCell);
        protected abstract void VerifiedIndexes(out int axisIndex, out int hierarchyIndex, int rowIndex, int columnIndex);
        protected abstract int DefineAxisIndex(PivotHeaderCell headerCell);

        #region Constructors
        /// <summary>
        /// Creates only the cell cache; AxisHeaderCells stays null until GetVisibleAxisHeaderCells
        /// assigns it.
        /// </summary>
        protected AxisProvider()
        {
            this.CreatedCell = new Dictionary<IMember, PivotHeaderCell>();
        }

        /// <summary>
        /// The provider type is chosen once from isParentInFront, while the ParentInFront property
        /// is read from the grid on every access in ColumnAxisProvider.
        /// </summary>
        protected AxisProvider(PivotGridLayout gridLayout, bool isParentInFront)
            : this()
        {
            if (isParentInFront)
            {
                this.DataProvider = new DataProviderInFront(gridLayout);
            }
            else
            {
                this.DataProvider = new DataProviderReversed(gridLayout);
            }

            this.GridLayout = gridLayout;
        }
        #endregion

        internal DataProviderBase DataProvider
        {
            get;
            set;
        }

        protected internal ReadOnlyCollection<ITuple> AxisTuples
        {
            get
            {
                return this._axisTuples;
            }

            // Keeps DataProvider on the same tuple list; if DataProvider is null, only the local
            // field changes.
            internal set
            {
                this._axisTuples = value;
                if (this.DataProvider != null)
                {
                    this.DataProvider.AxisTuples = value;
                }
            }
        }
        protected PivotGridLayout GridLayout
        {
            get;
            set;
        }
        /// <summary>
        /// Replaced by the caller's collection on each GetVisibleAxisHeaderCells call, so it holds
        /// only the cells of the latest build.
        /// </summary>
        protected Collection<PivotHeaderCell> AxisHeaderCells
        {
            get;
            private set;
        }
        /// <summary>
        /// Cells already built, keyed by the member object that created them; merged runs of tuples
        /// share one entry.
        /// </summary>
        protected Dictionary<IMember, PivotHeaderCell> CreatedCell
        {
            get;
            private set;
        }
        /// <summary>
        /// Fake cells are owned by DataProvider; this only exposes its dictionary.
        /// </summary>
        protected Dictionary<IMember, PivotHeaderCell> CreatedFakeCell
        {
            get
            {
                return this.DataProvider.CreatedFakeCell;
            }
        }

        #region public methods

        /// <summary>
        /// Asks DataProvider for the parent member from the cell's tuple index, then looks its cell
        /// up by the returned depth index. Returns null when there is no parent.
        /// </summary>
        public virtual PivotHeaderCell GetParentCell(PivotHeaderCell headerCell)
        {
            if (headerCell == null)
            {
                throw new ArgumentNullException("headerCell");
            }

            PivotHeaderCell returnCell;
            var realIndex = this.DefineAxisIndex(headerCell);

            int memberDepthIndex;
            var foundMember = this.DataProvider.GetParentMember(headerCell.Member, realIndex, headerCell.MemberIndex, out memberDepthIndex);
            if (foundMember == null)
            {
                return null;
            }

            // On a cache miss, builds the cells of just the cell's tuple and retries once before
            // failing.
            if (!this.TryGetValue(foundMember, out returnCell, memberDepthIndex, headerCell.MemberIndex))
            {
                this.GetVisibleAxisHeaderCells(realIndex, 1, new Collection<PivotHeaderCell>());
                if (!this.TryGetValue(foundMember, out returnCell, memberDepthIndex, headerCell.MemberIndex))
                {
                    throw new InvalidOperationException(Resources.GetString("GetCell_CannotFindCell"));
                }

                return returnCell;
            }

            return returnCell;
        }

        /// <summary>
        /// Collects direct child cells by scanning tuples from the cell's position in the direction
        /// its descendants lie, until AddChildCell reports the end of the descendant run.
        /// </summary>
        public virtual Collection<PivotHeaderCell> GetChildren(PivotHeaderCell headerCell)
        {
            if (headerCell == null)
            {
                throw new ArgumentNullException("headerCell");
            }

            var realIndex = this.DefineAxisIndex(headerCell);
            int index;
            var children = new Collection<PivotHeaderCell>();

            // Outside compact layout, an expanded cell with a visible toggle yields an empty list.
            if (!headerCell.Grid.AllowCompactLayout && headerCell.IsExpanded && headerCell.IsToggleVisible)
            {
                return children;
            }

            if (this.ParentInFront)
            {
                for (index = realIndex; index < this.AxisTuples.Count; index++)
                {
                    if (this.AddChildCell(children, headerCell, index))
                    {
                        break;
                    }
                }
            }
            else
            {
                // When parents trail their children, the descendants come before the parent, so
                // the scan runs backwards from the tuple just before it.
                for (index = realIndex - 1; index > -1; index--)
                {
                    if (this.AddChildCell(children, headerCell, index))
                    {
                        break;
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Turns a grid position into a header cell. VerifiedIndexes gives the tuple index and
        /// depth; the member position whose band holds that depth is chosen; then the code climbs
        /// parents until a cell covers the position.
        /// </summary>
        public PivotHeaderCell GetCell(int rowIndex, int columnIndex)
        {
            int layoutIndexVisible;
            int memberVisibleIndex;

            this.VerifiedIndexes(out layoutIndexVisible, out memberVisibleIndex, rowIndex, columnIndex);

            var tuple = this.AxisTuples[layoutIndexVisible];

            var memberIndex = 0;
            // Finds the first band ending past the requested depth: with bands [2,5] and depth 3,
            // memberIndex becomes 1. ColumnAxisProvider's VerifiedIndexes rejects depths past the
            // last band, so the loop breaks in range.
            for (; memberIndex < this.MaxAxisTupleDepth.Length; memberIndex++)
            {
                if (this.MaxAxisTupleDepth[memberIndex] > memberVisibleIndex)
                {
                    break;
                }
            }

            var memberVisible = tuple.Members[memberIndex];
            // In compact layout, a member that starts below the requested depth is replaced once
            // by its parent.
            if (this.GridLayout.Grid.AllowCompactLayout)
            {
                if (memberVisible.LevelDepth + (memberIndex == 0 ? 0 : this.MaxAxisTupleDepth[memberIndex - 1]) > memberVisibleIndex)
                {
                    memberVisible = this.DataProvider.GetParentMember(memberVisible, layoutIndexVisible, memberIndex);
                }
            }

            // A member starting at or above the depth spans down to its band's end, so its own
            // cell covers the position; compact layout always takes this path.
            if (memberVisible.LevelDepth + (memberIndex == 0 ? 0 : this.MaxAxisTupleDepth[memberIndex - 1]) <= memberVisibleIndex || this.GridLayout.Grid.AllowCompactLayout)
            {
                PivotHeaderCell defineCell;

                if (!this.TryGetValue(memberVisible, out defineCell, layoutIndexVisible, memberIndex))
                {
                    this.GetVisibleAxisHeaderCells(layoutIndexVisible, 1, new Collection<PivotHeaderCell>());
                    if (!this.TryGetValue(memberVisible, out defineCell, layoutIndexVisible, memberIndex))
                    {
                        throw new InvalidOperationException(Resources.GetString("GetCell_CannotFindCell"));
                    }
                }

                return defineCell;
            }

            // The requested depth lies above the member's start, so the code walks up parents
            // until one has a cell whose start row and column do not exceed the requested ones; it
            // exits only by returning or throwing.
            IMember tempMember = null;
            while (true)
            {
                tempMember = this.DataProvider.GetParentMember(memberVisible, layoutIndexVisible, memberIndex);
                if (tempMember == null)
                {
                    throw new InvalidOperationException(Resources.GetString("GetCell_CannotFindCell"));
                }

                PivotHeaderCell defineCell;
                if (!this.DataProvider.TryGetCell(tempMember, out defineCell))
                {
                    this.GetVisibleAxisHeaderCells(layoutIndexVisible, 1, new Collection<PivotHeaderCell>());
                    if (!this.DataProvider.TryGetCell(tempMember, out defineCell))
                    {
                        throw new InvalidOperationException(Resources.GetString("GetCell_CannotFindCell"));
                    }
                }

                int rowDefineIndex;
                int columnDefineIndex;
                this.GetRealCellIndexies(defineCell, out columnDefineIndex, out rowDefineIndex);

                if (columnDefineIndex <= columnIndex && rowDefineIndex <= rowIndex)
                {
                    return defineCell;
                }

                memberVisible = tempMember;
            }
        }
        #endregion

        /// <summary>
        /// Drops both caches so that later lookups rebuild cells.
        /// </summary>
        internal void Clear()
        {
            this.CreatedCell.Clear();
            this.CreatedFakeCell.Clear();
        }

        /// <summary>
        /// Returns the tuple index and span used when selecting a member's cells. The first match
        /// is by object reference; if none matches, the index stays 0 and the later loops start at
        /// the end.
        /// </summary>
        internal int GetRealAxisIndexAndSpanForSelect(IMember memberVisible, int memberIndexVisible, out int span)
        {
            int realAxisIndex = 0;
            int index = 0;
            span = 0;

            for (; index < this.AxisTuples.Count; index++)
            {
                var currentMember = this.AxisTuples[index].Members[memberIndexVisible];
                if (currentMember == memberVisible)
                {
                    realAxisIndex = index;
                    break;
                }
            }

            // Parents in front: counts the run of the member's name, then any deeper descendants
            // after it, and stops at the next member at the same or a shallower level. For
            // example, A, A, A.1, A.2, B at level 0 gives span 4.
            if (this.ParentInFront)
            {
                bool mayBeCollapsed = false;
                for (; index < this.AxisTuples.Count; index++)
                {
                    var currentMember = this.AxisTuples[index].Members[memberIndexVisible];

                    if (currentMember.UniqueName == memberVisible.UniqueName && !mayBeCollapsed)
                    {
                        span++;
                    }
                    else
                    {
                        if (currentMember.LevelDepth <= memberVisible.LevelDepth)
                        {
                            break;
                        }

                        mayBeCollapsed = true;
                        ++span;
                    }
                }
            }
            else
            {
                // Reversed: DataProvider supplies how far the cell reaches back, the start moves
                // back by that much, and the forward loop then extends the span.
                span = this.DataProvider.GetSpanLevel(this.AxisTuples, this.AxisTuples[realAxisIndex], realAxisIndex, memberIndexVisible);
                realAxisIndex -= span;
                // A match on the last tuple is counted here, because the forward loop stops one
                // short of the end.
                if (index == this.AxisTuples.Count - 1)
                {
                    span++;
                }

                // Compares each tuple with the next one; a same-named member that no longer merges
                // is still counted once before the loop stops.
                for (; index < this.AxisTuples.Count - 1; index++)
                {
                    var prevTupleMembers = new List<IMember>(this.AxisTuples[(index + 1)].Members);
                    var currentMember = this.AxisTuples[index].Members[memberIndexVisible];
                    bool merge = this.IsMergeNeeded(prevTupleMembers, this.AxisTuples[index], memberIndexVisible);
                    if (merge && currentMember.UniqueName == memberVisible.UniqueName)
                    {
                        span++;
                    }
                    else
                    {
                        if (!merge && currentMember.UniqueName == memberVisible.UniqueName)
                        {
                            span++;
                        }

                        break;
                    }
                }
            }

            return realAxisIndex;
        }

        /// <summary>
        /// Returns the first tuple of the merged run containing the member and, in span, the run's
        /// length. For example, with position-0 names X, Y, Y, Y, Z and the Y at index 2, the
        /// backward scan stops at X, giving start 1; the forward scan adds index 3, so span is 3.
        /// </summary>
        internal int GetRealAxisIndexAndSpan(IMember memberVisible, int memberIndexVisible, bool isFake, bool isParentInCompactLayout, out int span)
        {
            span = 1;
            int realAxisIndex = 0;
            int index = 0;

            for (; index < this.AxisTuples.Count; index++)
            {
                var currentMember = this.AxisTuples[index].Members[memberIndexVisible];
                if (currentMember == memberVisible)
                {
                    realAxisIndex = index;
                    break;
                }
            }

            // In compact layout a parent's span starts from DataProvider's level span plus one,
            // and the scans below add to it.
            if (isParentInCompactLayout)
            {
                span = this.DataProvider.GetSpanLevel(this.AxisTuples, this.AxisTuples[index], index, memberIndexVisible);
                span++;
            }

            // Fake cells take both index and span wholly from DataProvider.
            if (isFake)
            {
                return this.DataProvider.GetRealAxisIndexAndSpan(memberVisible, memberIndexVisible, realAxisIndex, out span);
            }

            // If the backward scan reaches tuple 0 without a break, the run starts at 0.
            var startIndex = 0;
            index = realAxisIndex - 1;
            for (; index > -1; index--)
            {
                var prevTupleMembers = new List<IMember>(this.AxisTuples[(index + 1)].Members);
                var currentMember = this.AxisTuples[index].Members[memberIndexVisible];
                bool merge = this.IsMergeNeeded(prevTupleMembers, this.AxisTuples[index], memberIndexVisible);
                if (merge && currentMember.UniqueName == memberVisible.UniqueName)
                {
                    if (currentMember.UniqueName == memberVisible.UniqueName)
                    {
                        span++;
                    }
                }
                else
                {
                    startIndex = index + 1;
                    break;
                }
            }

            index = realAxisIndex + 1;
            for (; index < this.AxisTuples.Count; index++)
            {
                var prevTupleMembers = new List<IMember>(this.AxisTuples[(index - 1)].Members);
                var currentMember = this.AxisTuples[index].Members[memberIndexVisible];
                bool merge = this.IsMergeNeeded(prevTupleMembers, this.AxisTuples[index], memberIndexVisible);
                if (!merge || currentMember.UniqueName != memberVisible.UniqueName)
                {
                    break;
                }

                span++;
            }

            return startIndex;
        }

        /// <summary>
        /// Tuple count of the axis, or 0 before tuples are set.
        /// </summary>
        internal int GetAxisDemension()
        {
            if (this.AxisTuples == null)
            {
                return 0;
            }

            return this.AxisTuples.Count;
        }

        /// <summary>
        /// A tuple counts as a total when any of its members is a total.
        /// </summary>
        internal bool IsTotal(int tupleIndex)
        {
            if (this.AxisTuples == null)
            {
                return false;
            }

            var tuple = this.AxisTuples[tupleIndex];

            return tuple.Members.Any(member => member.IsTotal);
        }

        internal virtual void GetVisibleAxisHeaderCells(Collection<PivotHeaderCell> axisHeaderCells)
        {
            this.GetVisibleAxisHeaderCells(0, this.AxisTuples.Count, axisHeaderCells);
        }
        /// <summary>
        /// Builds header cells for axisCount tuples starting at startIndex into the given
        /// collection. It is shared with DataProvider so both work on the same list; the fake-cell
        /// branches below read and remove its last entry.
        /// </summary>
        internal virtual void GetVisibleAxisHeaderCells(int startIndex, int axisCount, Collection<PivotHeaderCell> axisHeaderCells)
        {
            this.AxisHeaderCells = axisHeaderCells;
            this.DataProvider.AxisHeaderCells = axisHeaderCells;

            int rowIndex = startIndex;
            List<int> realTupleIndexes;
            // The tuple sequence may move the start index, and the adjusted value becomes the row
            // offset of the built cells.
            var visualTuples = this.PrepareAxisHeaderCell(ref rowIndex, axisCount, out realTupleIndexes);

            this.GetVisibleAxisHeaderCells(visualTuples, rowIndex, realTupleIndexes);
        }

        /// <summary>
        /// Hook for choosing the visual tuples; by default DataProvider produces them along with
        /// the real tuple index of each.
        /// </summary>
        protected virtual Collection<ITuple> PrepareAxisHeaderCell(ref int startIndex, int count, out List<int> realTupleIndexes)
        {
            return this.DataProvider.PrepareTupleSequence(ref startIndex, count, out realTupleIndexes);
        }

        /// <summary>
        /// Finds a member's cell even when it is cached under another member object of the same
        /// name. Adjacent tuples repeat a name with distinct objects, and a merged cell is keyed by
        /// only one of them, so the scan goes outward both ways while the name matches.
        /// </summary>
        protected bool TryGetValue(IMember member, out PivotHeaderCell headerCell, int realAxisIndex, int memberIndex)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            if (this.CreatedCell.TryGetValue(member, out headerCell))
            {
                return true;
            }

            IMember tempMember;

            for (int i = realAxisIndex - 1; i > -1; i--)
            {
                tempMember = this.AxisTuples[i].Members[memberIndex];
                if (tempMember.UniqueName != member.UniqueName)
                {
                    break;
                }

                if (this.CreatedCell.TryGetValue(tempMember, out headerCell))
                {
                    return true;
                }
            }

            for (int i = realAxisIndex + 1; i < this.AxisTuples.Count; i++)
            {
                tempMember = this.AxisTuples[i].Members[memberIndex];
                if (tempMember.UniqueName != member.UniqueName)
                {
                    break;
                }

                if (this.CreatedCell.TryGetValue(tempMember, out headerCell))
                {
                    return true;
                }
            }

            headerCell = null;
            return false;
        }

        /// <summary>
        /// Two adjacent tuples share a cell at memberIndex only when every earlier position holds
        /// the same unique name; position 0 always merges. For example, (A,X) and (A,Y) merge at
        /// position 1, while (A,X) and (B,X) do not.
        /// </summary>
        private bool IsMergeNeeded(List<IMember> prevMembers, ITuple currentTuple, int memberIndex)
        {
            if (memberIndex == 0)
            {
                return true;
            }

            var index = memberIndex - 1;
            var merge = false;
            for (; index >= 0; index--)
            {
                var prevMember = prevMembers[index];
                var currentMember = currentTuple.Members[index];

                if (prevMember.UniqueName == currentMember.UniqueName)
                {
                    merge = true;
                }
                else
                {
                    return false;
                }
            }

            return merge;
        }

        /// <summary>
        /// Walks each visual tuple and member position, either extending the previous tuple's cell
        /// at that position or creating a new one. It adds fake cells where DataProvider asks, and
        /// in compact row layout it folds the fake cell into its parent.
        /// </summary>
        private void GetVisibleAxisHeaderCells(Collection<ITuple> visualTuples, int startIndexRef, List<int> realTupleIndexes)
        {
            if (visualTuples.Count != realTupleIndexes.Count)
            {
                throw new ArgumentException(Resources.GetString("InvalidIndexiesCount"), "realTupleIndexes");
            }

            List<IMember> prevTupleMembers = null;

            // Last cell built at each member position. The first tuple creates a cell at every
            // position, so later tuples always find an entry.
            Dictionary<int, PivotHeaderCell> prevCells = new Dictionary<int, PivotHeaderCell>();

            int tupleIndex = 0;
            foreach (var tuple in visualTuples)
            {
                int memberIndex = 0;
                foreach (var itemMember in tuple.Members)
                {
                    Member member = (Member)itemMember;
                    bool hasToAddFakeCell = this.DataProvider.HasToAddFakeCell(visualTuples, tupleIndex, memberIndex, itemMember.LevelDepth);
                    // Same name, matching earlier positions and a cell still in the cache mean
                    // this tuple continues the previous cell instead of getting a new one.
                    if (prevTupleMembers != null && prevTupleMembers[memberIndex].UniqueName == itemMember.UniqueName &&
                        this.IsMergeNeeded(prevTupleMembers, tuple, memberIndex) && this.CreatedCellContains(prevCells[memberIndex]))
                    {
                        var currentHeaderCell = prevCells[memberIndex];

                        // In ColumnAxisProvider this widens the cell by one column and may hide
                        // its toggle.
                        this.CheckCellToggleVisibility(currentHeaderCell, prevTupleMembers[memberIndex].ChildCount);

                        if (hasToAddFakeCell)
                        {
                            this.AddFakeAxisHeaderCell(visualTuples, currentHeaderCell, tuple, tupleIndex, memberIndex, itemMember, startIndexRef);
                            currentHeaderCell.IsToggleVisible = false;

                            // Compact row layout: the fake cell just appended is absorbed, adding
                            // its row span; the parent becomes an expanded fake cell and the fake
                            // entry is removed from the list.
                            if (this.GridLayout.Grid.AllowCompactLayout && currentHeaderCell is PivotRowHeaderCell)
                            {
                                currentHeaderCell.RowSpan += this.AxisHeaderCells[this.AxisHeaderCells.Count - 1].RowSpan;
                                currentHeaderCell.IsToggleVisible = true;
                                currentHeaderCell.SetIsExpandedSilence(true);
                                currentHeaderCell.IsFake = true;
                                this.AxisHeaderCells.RemoveAt(this.AxisHeaderCells.Count - 1);
                            }
                        }

                        memberIndex++;
                        continue;
                    }

                    // Row is the member's level within its position's band, and span runs to the
                    // band's end. With bands [2,5], position 1 at LevelDepth 1 gives row 3 and
                    // span 5-2-1=2.
                    int row = itemMember.LevelDepth + (memberIndex == 0 ? 0 : this.MaxAxisTupleDepth[memberIndex - 1]);
                    int span = (memberIndex == 0 ? this.MaxAxisTupleDepth[0] : this.MaxAxisTupleDepth[memberIndex] - this.MaxAxisTupleDepth[memberIndex - 1]) - itemMember.LevelDepth;
                    PivotHeaderCell cell = this.CreateHeaderCell(row, span, member, tupleIndex + startIndexRef, memberIndex, realTupleIndexes[tupleIndex]);
                    // Toggle only for non-total members with children, and never when a fake cell
                    // stands in for the children.
                    if (!hasToAddFakeCell && member.ChildCount != 0 && !member.IsTotal)
                    {
                        cell.IsToggleVisible = true;
                    }

                    this.AxisHeaderCells.Add(cell);
                    prevCells[memberIndex] = cell;

                    if (hasToAddFakeCell)
                    {
                        this.AddFakeAxisHeaderCell(visualTuples, cell, tuple, tupleIndex, memberIndex, itemMember, startIndexRef);
                        if (this.GridLayout.Grid.AllowCompactLayout && cell is PivotRowHeaderCell)
                        {
                            // The parent absorbs the fake cell's rows plus its own; when parents
                            // trail, it also moves to the fake cell's row.
                            cell.RowSpan = this.AxisHeaderCells[this.AxisHeaderCells.Count - 1].RowSpan + 1;

                            if (!this.ParentInFront)
                            {
                                cell.Row = this.AxisHeaderCells[this.AxisHeaderCells.Count - 1].Row;
                            }

                            cell.IsToggleVisible = true;
                            cell.SetIsExpandedSilence(true);
                            cell.IsFake = true;
                            this.AxisHeaderCells.RemoveAt(this.AxisHeaderCells.Count - 1);
                        }
                    }
                    else if (cell.IsFake)
                    {
                        cell.RowSpan = 1;
                        cell.Row = this.Rows[tupleIndex + startIndexRef] as PivotDataRow;
                    }

                    memberIndex++;
                }

                // Copies the members so the next tuple can compare against this one.
                prevTupleMembers = new List<IMember>(tuple.Members);
                tupleIndex++;
            }
        }

        /// <summary>
        /// True when the cell's member is a key of the cache; it scans every entry and compares
        /// keys only, not values.
        /// </summary>
        private bool CreatedCellContains(PivotHeaderCell cell)
        {
            return this.CreatedCell.Any(keyValuePair => keyValuePair.Key == cell.Member);
        }

        /// <summary>
        /// Handles one tuple for GetChildren. It returns true to stop the scan on reaching a
        /// shallower member or the parent's own name, which ends its descendants; it adds only
        /// members exactly one level deeper, skipping repeats of the merged cell just added.
        /// </summary>
        private bool AddChildCell(Collection<PivotHeaderCell> returnCells, PivotHeaderCell headerCell, int index)
        {
            var tuple = this.AxisTuples[index];
            var member = tuple.Members[headerCell.MemberIndex];

            if (member.LevelDepth < headerCell.Member.LevelDepth || member.UniqueName == headerCell.Member.UniqueName)
            {
                return true;
            }

            PivotHeaderCell cell;

            if (!this.TryGetValue(member, out cell, index, headerCell.MemberIndex))
            {
                this.GetVisibleAxisHeaderCells(index, 1, new Collection<PivotHeaderCell>());
                if (!this.TryGetValue(member, out cell, index, headerCell.MemberIndex))
                {
                    throw new InvalidOperationException(Resources.GetString("GetCell_CannotFindCell"));
                }
            }

            if (member.LevelDepth == headerCell.Member.LevelDepth + 1)
            {
                if (returnCells.Count == 0)
                {
                    returnCells.Add(cell);
                }
                else if (returnCells[returnCells.Count - 1] != cell)
                {
                    returnCells.Add(cell);
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Column-axis provider: tuple index selects the column, and member depth plus band offset
    /// selects the row in the column header panel.
    /// </summary>
    public class ColumnAxisProvider : AxisProvider
    {
        private PivotRowBaseCollection _rows;
        private PivotColumnBaseCollection _columns;

        public ColumnAxisProvider(PivotGridLayout gridLayout, bool isParentInFront)
            : base(gridLayout, isParentInFront)
        {
        }

        protected override bool ParentInFront
        {
            get
            {
                return this.GridLayout.Grid.ParentInFrontForColumns;
            }
        }
        /// <summary>
        /// Wrapper created on first access and reused afterwards.
        /// </summary>
        protected override PivotRowBaseCollection Rows
        {
            get
            {
                return this._rows ?? (this._rows = new PivotRowBaseCollection(this.GridLayout.PrivateRowsForColumnPanel));
            }
        }
        protected override PivotColumnBaseCollection Columns
        {
            get
            {
                return this._columns ?? (this._columns = new PivotColumnBaseCollection(this.GridLayout.Columns));
            }
        }
        /// <summary>
        /// Read from the current layout result on every access.
        /// </summary>
        protected override int[] MaxAxisTupleDepth
        {
            get
            {
                return this.GridLayout.Result.ColumnAxis.MaxDepthAxis;
            }
        }

        /// <summary>
        /// Resolves the cell's row and real column to indexes; non-column cells give 0 for both.
        /// </summary>
        internal override void GetRealCellIndexies(PivotHeaderCell cell, out int columnIndex, out int rowIndex)
        {
            columnIndex = 0;
            rowIndex = 0;

            var tempCell = cell as PivotColumnHeaderCell;
            if (tempCell != null)
            {
                rowIndex = this.Rows.IndexOf(tempCell.Row);
                columnIndex = this.Columns.IndexOf(tempCell.RealColumn);
            }
        }

        /// <summary>
        /// Returns the cell for a single tuple from the innermost member position outward. A
        /// position is skipped when its name continues into the neighbouring tuples: on the first
        /// tuple when the next one matches, elsewhere when both neighbours match. Returns null for
        /// an empty tuple or when every position is skipped.
        /// </summary>
        internal override PivotHeaderCell GetCell(int tupleIndex)
        {
            var tuple = this.AxisTuples[tupleIndex];

            if (tuple.Members.Count < 1)
            {
                return null;
            }

            for (int memberIndex = tuple.Members.Count - 1; memberIndex > -1; memberIndex--)
            {
                var prevTuple = tupleIndex - 1 < 0 ? null : this.AxisTuples[tupleIndex - 1];
                var nextTuple = tupleIndex + 1 >= this.AxisTuples.Count ? null : this.AxisTuples[tupleIndex + 1];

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
                int row = tuple.Members[memberIndex].LevelDepth + (memberIndex == 0 ? 0 : this.MaxAxisTupleDepth[memberIndex - 1]);
                int span = (memberIndex == 0 ? this.MaxAxisTupleDepth[0] : this.MaxAxisTupleDepth[memberIndex] - this.MaxAxisTupleDepth[memberIndex - 1]) - member.LevelDepth;

                // Reuses a cached cell and resets its geometry to one column at this tuple, with
                // rows from the member's level to its band's end.
                PivotHeaderCell headerCell;
                if (!this.CreatedCell.TryGetValue(member, out headerCell))
                {
                    headerCell = new PivotColumnHeaderCell();
                    this.CreatedCell[member] = headerCell;
                }

                headerCell.Row = this.Rows[row];
                headerCell.Column = this.Columns[tupleIndex];
                headerCell.ColumnSpan = 1;
                headerCell.RowSpan = span;
                headerCell.Member = tuple.Members[memberIndex];
                headerCell.MemberIndex = memberIndex;
                headerCell.Grid = this.GridLayout.Grid;

                if (headerCell.Member.ChildCount != 0 && !headerCell.Member.IsTotal)
                {
                    headerCell.IsToggleVisible = true;
                }

                return headerCell;
            }

            return null;
        }

        /// <summary>
        /// Fake column cells are placed at the header cell's row.
        /// </summary>
        internal override void AddFakeAxisHeaderCell(IList<ITuple> axisTuples, PivotHeaderCell headerCell, ITuple tuple,
            int tupleIndex, int memberIndex, IMember member, int offsetIndex)
        {
            this.DataProvider.AddFakeColumnHeaderCell(axisTuples, headerCell.Row, tuple, tupleIndex, memberIndex, member, offsetIndex);
        }

        /// <summary>
        /// The column index is the tuple index and the row index is the depth; rows must lie below
        /// the last band end, so with bands [2,5] rows 0 to 4 are valid.
        /// </summary>
        protected override void VerifiedIndexes(out int axisIndex, out int hierarchyIndex, int rowIndex, int columnIndex)
        {
            if (columnIndex > this.AxisTuples.Count - 1 || columnIndex < 0)
            {
                throw new ArgumentOutOfRangeException("columnIndex");
            }

            if (rowIndex > this.MaxAxisTupleDepth[this.MaxAxisTupleDepth.Length - 1] - 1 || rowIndex < 0)
            {
                throw new ArgumentOutOfRangeException("rowIndex");
            }

            axisIndex = columnIndex;
            hierarchyIndex = rowIndex;
        }

        /// <summary>
        /// Real column index of the cell; when parents are in front, its span is added so that
        /// scans start at the first column after the cell, for example start 4 and span 2 give 6.
        /// </summary>
        protected override int DefineAxisIndex(PivotHeaderCell headerCell)
        {
            int realColumnIndex = this.Columns.IndexOf(((PivotColumnHeaderCell)headerCell).RealColumn);

            if (headerCell.Grid.ParentInFrontForColumns)
            {
                realColumnIndex += ((PivotColumnHeaderCell)headerCell).RealColumnSpan;
            }

            return realColumnIndex;
        }

        protected override int GetCellSpan(PivotHeaderCell headerCell)
        {
            if (headerCell == null)
            {
                return 0;
            }

            return headerCell.ColumnSpan;
        }

        /// <summary>
        /// Called when the next tuple merges into this cell: it grows by one column, and a
        /// multi-row cell whose member has no children loses its toggle.
        /// </summary>
        protected override void CheckCellToggleVisibility(PivotHeaderCell cell, int childCount)
        {
            if (cell != null)
            {
                cell.ColumnSpan = cell.ColumnSpan + 1;

                if (cell.RowSpan > 1 && childCount < 1)
                {
                    cell.IsToggleVisible = false;
                }
            }
        }

        /// <summary>
        /// Columns come from realAxisIndex rather than axisIndex. A cached cell keeps its row and
        /// member and only gets its spans and column reset; a new cell is added to the cache.
        /// </summary>
        protected override PivotHeaderCell CreateHeaderCell(int layoutIndex, int axisSpan, IMember member,
            int axisIndex, int memberIndex, int realAxisIndex)
        {
            var row = this.Rows[layoutIndex];
            var column = this.Columns[realAxisIndex];
            PivotHeaderCell cell;

            if (this.CreatedCell.TryGetValue(member, out cell))
            {
                cell.RowSpan = axisSpan;
                cell.Column = column;
                cell.ColumnSpan = 1;
                return cell;
            }

            cell = new PivotColumnHeaderCell
            {
                Row = row,
                Column = column,
                RowSpan = axisSpan,
                Member = member,
                MemberIndex = memberIndex,
                Grid = this.GridLayout.Grid
            };
            this.CreatedCell[member] = cell;

            return cell;
        }
    }
}
