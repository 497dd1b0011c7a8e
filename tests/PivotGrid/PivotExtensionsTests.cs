using Infragistics.Controls.Grids;
using Infragistics.Olap;
using Xunit;
using Fixture = Tests.Olap.Olap;
using Invoice = Tests.Olap.Invoice;

namespace Tests.PivotGrid
{
    /// <summary>
    /// The grid's field moves (PivotExtensions) on the ElbeTra invoice pivot. ModifyCollections
    /// itself can't run here: its catch shows a MessageBox (PresentationFramework); its two
    /// steps, the check and the removal from the old area, can.
    /// </summary>
    public class PivotExtensionsTests
    {
        [Fact]
        public void RemovingAFieldFromItsAreaRebuildsThePivotWithoutIt()
        {
            var source = Fixture.ElbeTraSource(Invoice.Make());
            var country = source.Rows[1];
            var measure = source.Measures[0];

            var result = Fixture.Wait(source, () => source.RemoveItems(new object[] { country }, true));

            Assert.DoesNotContain(country, source.Rows);
            Assert.Contains(measure, source.Measures);
            Assert.Equal(new[] { 1 }, result.RowAxis.MaxDepthAxis);
            Assert.Equal(new[] { "Chai", "Tofu", "Ikura" }, Fixture.Captions(result.RowAxis));
            // A move (not a plain delete) is flagged to the areas while the item leaves.
            Assert.True(source.IsSwitchingAreaItemLocation);
        }

        [Fact]
        public void AFieldCountsAsAddedByItsHierarchyOrMeasureNameNotByInstance()
        {
            var source = Fixture.ElbeTraSource(Invoice.Make());
            var country = (IFilterViewModel)source.Rows[1];
            var measure = (IMeasureViewModel)source.Measures[0];

            Assert.True(source.IsItemsAlreadyAdded(new object[] { source.CreateFilterViewModel(country.Hierarchy) }));
            Assert.True(source.IsItemsAlreadyAdded(new object[] { source.CreateMeasureViewModel(measure.Measure) }));

            Fixture.Wait(source, () => source.RemoveItems(new object[] { country, measure }));

            Assert.False(source.IsItemsAlreadyAdded(new object[] { country }));
            Assert.False(source.IsItemsAlreadyAdded(new object[] { measure }));
        }
    }
}
