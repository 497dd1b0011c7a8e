namespace Infragistics.Controls.Grids
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Infragistics.Olap.Data;

    /// <summary>
    /// Reads one axis of the result for its <see cref="AxisProvider"/>: which tuples are on screen,
    /// where a member's parent and children are, and the "fake" header cells. An expanded member's
    /// own tuple is its total; its children's tuples lie next to the run of tuples that repeat it,
    /// after that run when the parent is in front (<see cref="DataProviderInFront"/>) and before it
    /// otherwise (<see cref="DataProviderReversed"/>). The fake cell is the header that stands over
    /// those children, with the member's caption and its collapse toggle.
    /// </summary>
    internal abstract class DataProviderBase
    {
        private List<int> _realTupleIndexes;

        protected DataProviderBase(PivotGridLayout gridLayout)
        {
            GridLayout = gridLayout;
            CreatedFakeCell = new Dictionary<IMember, PivotHeaderCell>();
        }

        internal ReadOnlyCollection<ITuple> AxisTuples { get; set; }

        internal Collection<PivotHeaderCell> AxisHeaderCells { get; set; }

        internal Dictionary<IMember, PivotHeaderCell> CreatedFakeCell { get; private set; }

        protected PivotGridLayout GridLayout { get; private set; }

        /// <summary>+1 when children follow their parent's tuples, -1 when they precede them.</summary>
        protected abstract int ChildDirection { get; }

        /// <summary>
        /// Gets the tuples from startIndex on (at most count of them) and the index of each in the
        /// axis. The tuples of the expanded members over the slice that lie outside it (scrolled out)
        /// are taken too, so their fake cells over the children in the slice are made: before the
        /// slice when parents are in front, startIndex moving back by as many (a slice tuple's
        /// position plus startIndex stays its index); after it otherwise.
        /// </summary>
        internal Collection<ITuple> PrepareTupleSequence(ref int startIndex, int count, out List<int> realTupleIndexes)
        {
            var tuples = new Collection<ITuple>();
            realTupleIndexes = new List<int>();
            if (startIndex < 0)
            {
                startIndex = 0;
            }

            int end = AxisTuples == null ? startIndex : Math.Min(AxisTuples.Count, startIndex + count);
            for (int i = startIndex; i < end; i++)
            {
                tuples.Add(AxisTuples[i]);
                realTupleIndexes.Add(i);
            }

            if (tuples.Count > 0)
            {
                // The parents of the slice's first tuple (of its last when parents follow their
                // children), in axis order.
                int edge = ChildDirection > 0 ? startIndex : end - 1;
                var parents = new SortedSet<int>();
                for (int memberIndex = 0; memberIndex < tuples[0].Members.Count; memberIndex++)
                {
                    int index;
                    for (var parent = GetParentMember(AxisTuples[edge].Members[memberIndex], edge, memberIndex, out index); parent != null; parent = GetParentMember(parent, index, memberIndex, out index))
                    {
                        parents.Add(index);
                    }
                }

                int at = ChildDirection > 0 ? 0 : tuples.Count;
                foreach (int index in parents)
                {
                    tuples.Insert(at, AxisTuples[index]);
                    realTupleIndexes.Insert(at++, index);
                }

                if (ChildDirection > 0)
                {
                    startIndex -= parents.Count;
                }
            }

            _realTupleIndexes = realTupleIndexes;
            return tuples;
        }

        /// <summary>
        /// A member needs a fake cell at the edge of its run that touches its children, that is when
        /// the next tuple in the children's direction holds a deeper member under the same outer members.
        /// </summary>
        internal bool HasToAddFakeCell(IList<ITuple> visualTuples, int tupleIndex, int memberIndex, int levelDepth)
        {
            if (AxisTuples == null)
            {
                return false;
            }

            int real = RealIndex(tupleIndex);
            int next = real + ChildDirection;
            if (next < 0 || next >= AxisTuples.Count)
            {
                return false;
            }

            return AxisTuples[next].Members[memberIndex].LevelDepth > levelDepth && SamePrefix(AxisTuples[next], AxisTuples[real], memberIndex);
        }

        internal void AddFakeRowHeaderCell(IList<ITuple> axisTuples, PivotColumnBase column, ITuple tuple, int tupleIndex, int memberIndex, IMember member, int offsetIndex)
        {
            int start, span;
            VisibleFakeRange(RealIndex(tupleIndex), memberIndex, out start, out span);
            var cell = GetFakeCell(member, memberIndex, () => new PivotRowHeaderCell());
            cell.Column = column;
            cell.ColumnSpan = 1;
            cell.Row = GridLayout.Rows[start];
            cell.RowSpan = span;
            AxisHeaderCells.Add(cell);
        }

        internal void AddFakeColumnHeaderCell(IList<ITuple> axisTuples, PivotRowBase row, ITuple tuple, int tupleIndex, int memberIndex, IMember member, int offsetIndex)
        {
            int start, span;
            VisibleFakeRange(RealIndex(tupleIndex), memberIndex, out start, out span);
            var cell = GetFakeCell(member, memberIndex, () => new PivotColumnHeaderCell());
            cell.Row = row;
            cell.RowSpan = 1;
            cell.Column = GridLayout.Columns[start];
            cell.ColumnSpan = span;
            AxisHeaderCells.Add(cell);
        }

        /// <summary>Gets the number of tuples of the member's descendants next to its run at index.</summary>
        internal int GetSpanLevel(IList<ITuple> axisTuples, ITuple tuple, int index, int memberIndex)
        {
            int edge;
            return CountDescendants(index, memberIndex, out edge);
        }

        /// <summary>Gets the first tuple and the number of tuples a fake cell of the member covers.</summary>
        internal int GetRealAxisIndexAndSpan(IMember member, int memberIndex, int realAxisIndex, out int span)
        {
            int start;
            FakeRange(realAxisIndex, memberIndex, out start, out span);
            return start;
        }

        internal IMember GetParentMember(IMember member, int layoutIndex, int memberIndex)
        {
            int index;
            return GetParentMember(member, layoutIndex, memberIndex, out index);
        }

        /// <summary>
        /// Finds the member's parent: the nearest shallower member, under the same outer members, on the
        /// side of the member's run away from its children; memberDepthIndex is the parent's tuple.
        /// </summary>
        internal IMember GetParentMember(IMember member, int realIndex, int memberIndex, out int memberDepthIndex)
        {
            memberDepthIndex = -1;
            if (AxisTuples == null || member == null || member.LevelDepth == 0)
            {
                return null;
            }

            int own = FindTuple(member, memberIndex, realIndex);
            if (own < 0)
            {
                return null;
            }

            int step = -ChildDirection;
            for (int i = own; i >= 0 && i < AxisTuples.Count; i += step)
            {
                if (!SamePrefix(AxisTuples[i], AxisTuples[own], memberIndex))
                {
                    break;
                }

                var candidate = AxisTuples[i].Members[memberIndex];
                if (candidate.LevelDepth < member.LevelDepth)
                {
                    memberDepthIndex = i;
                    return candidate;
                }
            }

            return null;
        }

        /// <summary>Finds the cell that stands for a member: its fake cell first, else its header cell.</summary>
        internal bool TryGetCell(IMember member, out PivotHeaderCell cell)
        {
            if (CreatedFakeCell.TryGetValue(member, out cell))
            {
                return true;
            }

            if (AxisHeaderCells != null)
            {
                foreach (var headerCell in AxisHeaderCells)
                {
                    if (headerCell.Member != null && headerCell.Member.UniqueName == member.UniqueName && headerCell.MemberIndex >= 0)
                    {
                        cell = headerCell;
                        return true;
                    }
                }
            }

            cell = null;
            return false;
        }

        private static bool SamePrefix(ITuple first, ITuple second, int memberIndex)
        {
            for (int i = 0; i < memberIndex; i++)
            {
                if (first.Members[i].UniqueName != second.Members[i].UniqueName)
                {
                    return false;
                }
            }

            return true;
        }

        private int RealIndex(int tupleIndex)
        {
            return _realTupleIndexes != null && tupleIndex < _realTupleIndexes.Count ? _realTupleIndexes[tupleIndex] : tupleIndex;
        }

        private int FindTuple(IMember member, int memberIndex, int hint)
        {
            if (hint >= 0 && hint < AxisTuples.Count && AxisTuples[hint].Members[memberIndex].UniqueName == member.UniqueName)
            {
                return hint;
            }

            for (int i = 0; i < AxisTuples.Count; i++)
            {
                if (ReferenceEquals(AxisTuples[i].Members[memberIndex], member))
                {
                    return i;
                }
            }

            return -1;
        }

        private int CountDescendants(int index, int memberIndex, out int edge)
        {
            edge = index;
            if (AxisTuples == null || index < 0 || index >= AxisTuples.Count)
            {
                return 0;
            }

            var own = AxisTuples[index];
            var name = own.Members[memberIndex].UniqueName;
            int depth = own.Members[memberIndex].LevelDepth;
            int step = ChildDirection;

            // Walk to the end of the run that repeats the member, then count the deeper members after it.
            while (edge + step >= 0 && edge + step < AxisTuples.Count &&
                AxisTuples[edge + step].Members[memberIndex].UniqueName == name && SamePrefix(AxisTuples[edge + step], own, memberIndex))
            {
                edge += step;
            }

            int count = 0;
            for (int i = edge + step; i >= 0 && i < AxisTuples.Count; i += step)
            {
                if (AxisTuples[i].Members[memberIndex].LevelDepth <= depth || !SamePrefix(AxisTuples[i], own, memberIndex))
                {
                    break;
                }

                count++;
            }

            return count;
        }

        private void FakeRange(int index, int memberIndex, out int start, out int span)
        {
            int edge;
            span = CountDescendants(index, memberIndex, out edge);
            start = ChildDirection > 0 ? edge + 1 : edge - span;
        }

        /// <summary>
        /// The part of a fake cell's range that lies in the tuples last prepared: the first of them
        /// in the range and how many are. A scrolled-out parent taken before the slice counts, as
        /// the panel shows its row or column at no size.
        /// </summary>
        private void VisibleFakeRange(int index, int memberIndex, out int start, out int span)
        {
            int first, count;
            FakeRange(index, memberIndex, out first, out count);
            var shown = _realTupleIndexes.Where(i => i >= first && i < first + count).ToList();
            start = shown.Count > 0 ? shown[0] : Math.Max(first, _realTupleIndexes[0]);
            span = shown.Count;
        }

        private PivotHeaderCell GetFakeCell(IMember member, int memberIndex, Func<PivotHeaderCell> create)
        {
            PivotHeaderCell cell;
            if (!CreatedFakeCell.TryGetValue(member, out cell))
            {
                cell = create();
                cell.Member = member;
                cell.MemberIndex = memberIndex;
                cell.Grid = GridLayout.Grid;
                cell.IsFake = true;
                CreatedFakeCell[member] = cell;
            }

            cell.IsToggleVisible = true;
            cell.SetIsExpandedSilence(true);
            return cell;
        }
    }

    /// <summary>An axis whose expanded members come before their children.</summary>
    internal class DataProviderInFront : DataProviderBase
    {
        public DataProviderInFront(PivotGridLayout gridLayout)
            : base(gridLayout)
        {
        }

        protected override int ChildDirection
        {
            get { return 1; }
        }
    }

    /// <summary>An axis whose expanded members come after their children (the total last).</summary>
    internal class DataProviderReversed : DataProviderBase
    {
        public DataProviderReversed(PivotGridLayout gridLayout)
            : base(gridLayout)
        {
        }

        protected override int ChildDirection
        {
            get { return -1; }
        }
    }
}
