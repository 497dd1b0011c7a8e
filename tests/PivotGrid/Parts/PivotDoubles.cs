// Doubles of the pivot grid classes that the linked axis provider files name (see PivotParts.csproj):
// the layout's rows and columns and the header cells as plain objects.
using System.Collections.Generic;
using System.Linq;
using Infragistics.Olap.Data;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Infragistics.Controls.Grids.Primitives { internal static class NamespaceMarker { } }

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Only settable flags, all false unless set; the header cells test sets ParentInFrontForRows.
    /// </summary>
    public class XamPivotGrid
    {
        public bool AllowCompactLayout { get; set; }

        public bool ParentInFrontForRows { get; set; }

        public bool ParentInFrontForColumns { get; set; }
    }

    public class PivotGridLayout
    {
        /// <summary>
        /// The lists are filled once here and are not updated if the result changes later.
        /// </summary>
        public PivotGridLayout(XamPivotGrid grid, IResult result)
        {
            Grid = grid;
            Result = result;
            // One data row per row tuple, so a tuple's index is its row's index in Rows; tests use
            // Rows.IndexOf to report tuple positions.
            for (int i = 0; i < result.RowAxis.Tuples.Count; i++) Rows.Add(new PivotDataRow());
            for (int i = 0; i < result.ColumnAxis.Tuples.Count; i++) Columns.Add(new PivotDataColumn());
            // One header column per level of the row hierarchies, one header row per level of the columns'.
            for (int i = 0; i < result.RowAxis.MaxDepthAxis.LastOrDefault(); i++) PrivateColumnsForRowPanel.Add(new PivotHeaderColumn());
            // As with the header columns above, only the last entry of MaxDepthAxis counts: { 1 }
            // gives one header row and an empty array gives none.
            for (int i = 0; i < result.ColumnAxis.MaxDepthAxis.LastOrDefault(); i++) PrivateRowsForColumnPanel.Add(new PivotHeaderRow());
        }

        public XamPivotGrid Grid { get; private set; }

        internal IResult Result { get; private set; }

        public List<PivotDataRow> Rows { get; } = new List<PivotDataRow>();

        public List<PivotDataColumn> Columns { get; } = new List<PivotDataColumn>();

        /// <summary>
        /// The header column for level i is at index i, so IndexOf on a cell's column gives that
        /// cell's level.
        /// </summary>
        public List<PivotHeaderColumn> PrivateColumnsForRowPanel { get; } = new List<PivotHeaderColumn>();

        public List<PivotHeaderRow> PrivateRowsForColumnPanel { get; } = new List<PivotHeaderRow>();
    }

    /// <summary>
    /// These row and column types are empty, so IndexOf and other comparisons on them go by
    /// reference.
    /// </summary>
    public abstract class PivotRowBase { }

    public class PivotDataRow : PivotRowBase { }

    public class PivotHeaderRow : PivotRowBase { }

    public abstract class PivotColumnBase { }

    public class PivotDataColumn : PivotColumnBase { }

    public class PivotHeaderColumn : PivotColumnBase { }

    /// <summary>
    /// Copies the given rows at construction; later changes to the source sequence are not
    /// reflected.
    /// </summary>
    public class PivotRowBaseCollection : List<PivotRowBase>
    {
        public PivotRowBaseCollection(IEnumerable<PivotRowBase> rows) : base(rows) { }
    }

    public class PivotColumnBaseCollection : List<PivotColumnBase>
    {
        public PivotColumnBaseCollection(IEnumerable<PivotColumnBase> columns) : base(columns) { }
    }

    public abstract class PivotHeaderCell
    {
        /// <summary>
        /// Both spans start at 1, so a cell covers only its own row and column until a span is set.
        /// </summary>
        protected PivotHeaderCell()
        {
            RowSpan = 1;
            ColumnSpan = 1;
        }

        public PivotRowBase Row { get; set; }

        public PivotColumnBase Column { get; set; }

        public int RowSpan { get; set; }

        public int ColumnSpan { get; set; }

        public IMember Member { get; set; }

        public int MemberIndex { get; set; }

        public XamPivotGrid Grid { get; set; }

        public bool IsToggleVisible { get; set; }

        public bool IsExpanded { get; set; }

        public bool IsFake { get; set; }

        /// <summary>
        /// Only sets IsExpanded; these classes raise no change notifications.
        /// </summary>
        internal void SetIsExpandedSilence(bool value) { IsExpanded = value; }
    }

    public class PivotRowHeaderCell : PivotHeaderCell
    {
        /// <summary>
        /// Throws InvalidCastException when Row holds a PivotHeaderRow; a null Row gives null.
        /// </summary>
        public PivotDataRow RealRow { get { return (PivotDataRow)Row; } }

        public int RealRowSpan { get { return RowSpan; } }
    }

    public class PivotColumnHeaderCell : PivotHeaderCell
    {
        public PivotDataColumn RealColumn { get { return (PivotDataColumn)Column; } }

        public int RealColumnSpan { get { return ColumnSpan; } }
    }

    internal static class Resources
    {
        /// <summary>
        /// Returns the key itself, so any text built from resources shows the resource names.
        /// </summary>
        internal static string GetString(string name) { return name; }
    }
}
