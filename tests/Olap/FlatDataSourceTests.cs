using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Xunit;

namespace Tests.Olap
{
    /// <summary>
    /// The jobs of the OLAP engine through FlatDataSource, on records made here.
    /// </summary>
    public class FlatDataSourceTests
    {
        private static Dictionary<string, decimal?> Column(IResult result, int column)
        {
            var rows = Olap.Captions(result.RowAxis);
            return Enumerable.Range(0, rows.Length).ToDictionary(r => rows[r], r => Olap.Values(result)[r, column]);
        }

        [Fact]
        public void ElbeTraLayoutSumsExtendedPriceByProductCountryAndDate()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());
            var result = dataSource.Result;

            // One column: the date hierarchy's root, the total over all periods.
            Assert.Equal(new[] { "All Periods" }, Olap.Captions(result.ColumnAxis));
            Assert.True(result.ColumnAxis.Tuples[0].Members[0].LevelDepth == 0);
            // Product then country, only the pairs that occur; each cell the hand sum.
            Assert.Equal(new Dictionary<string, decimal?>
            {
                { "Ikura/France", 70m },
                { "Tofu/Germany", 80m },
                { "Chai/France", 20.25m },
                { "Chai/Germany", 100.5m },
            }, Column(result, 0));
            Assert.Equal(new[] { 1, 2 }, result.RowAxis.MaxDepthAxis);
        }
    }
}
