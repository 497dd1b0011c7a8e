extern alias PivotParts;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using PivotParts::Infragistics.Controls.Grids;
using Xunit;
using Fixture = Tests.Olap.Olap;
using Invoice = Tests.Olap.Invoice;

namespace Tests.PivotGrid
{
    /// <summary>
    /// The row header cells that the rows panel asks for from its scroll position on (through
    /// PivotGridLayout.GetVisibleRowsHeaderCells to the row provider), over a FlatDataSource result.
    /// </summary>
    public class AxisHeaderCellsTests
    {
        [Fact]
        public void ExpandedParentsScrolledOutKeepTheirHeadersOverTheShownChildren()
        {
            var source = Fixture.ElbeTraSource(Invoice.Make(), columns: "", rows: "[OrderDate]");
            Fixture.Wait(source, () => source.SwitchAxisMember(Fixture.Member(source.Result.RowAxis, "All Periods")));
            var result = Fixture.Wait(source, () => source.SwitchAxisMember(Fixture.Member(source.Result.RowAxis, "1996")));
            var layout = new PivotGridLayout(new XamPivotGrid { ParentInFrontForRows = true }, result);
            var provider = new RowAxisProvider(layout, true) { AxisTuples = result.RowAxis.Tuples };

            // Scrolled down to 1996's semester: the rows of All Periods and 1996 are above.
            var captions = Fixture.Captions(result.RowAxis);
            int start = Array.IndexOf(captions, "Semester 2 CY 1996");
            int count = captions.Length - start;
            var cells = new Collection<PivotHeaderCell>();
            provider.GetVisibleAxisHeaderCells(start, count, cells);

            // The rows panel shows a scrolled-out parent's row at no height (ResetInvisibleAxis).
            // Each parent's header, with its collapse toggle, stands in its level's column over
            // its rows from there: All Periods from 1996's row over every shown row, 1996 over
            // its semester.
            var parents = cells.Where(c => c.IsFake && c.IsToggleVisible)
                .Select(c => c.Member.Caption + " " + layout.PrivateColumnsForRowPanel.IndexOf((PivotHeaderColumn)c.Column) + ": " + layout.Rows.IndexOf((PivotDataRow)c.Row) + "+" + c.RowSpan);
            Assert.Equal(new[] { "All Periods 0: " + Array.IndexOf(captions, "1996") + "+" + (count + 1), "1996 1: " + start + "+1" }, parents);
        }
    }
}
