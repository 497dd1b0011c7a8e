/*
 * Exercises the flat-data OLAP source on invoice and sale records built in memory: layout,
 * expanding and collapsing members, filters, sorting, measures, pivoting, aggregators,
 * drill-through, and following an observable items source. Sources come from Olap.ElbeTraSource.
 * Each action that rebuilds the result is passed to Olap.Wait, and the value Wait returns is used
 * as the new result. Column and Row turn a result into dictionaries keyed by caption, so the sums
 * are compared without relying on cell order. WatchedSource connects an observable collection so
 * that changes to it reach the source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;
using Xunit;

namespace Tests.Olap
{
    /// <summary>
    /// The jobs of the OLAP engine through FlatDataSource, on records made here.
    /// </summary>
    public class FlatDataSourceTests
    {
        /// <summary>
        /// Maps each row caption to its cell in the given column. For the default layout and column
        /// 0, "Chai/Germany" maps to 100.5. Two rows with the same caption would make ToDictionary
        /// throw.
        /// </summary>
        private static Dictionary<string, decimal?> Column(IResult result, int column)
        {
            var rows = Olap.Captions(result.RowAxis);
            // Values is read again for each row; only the cell at row r and the given column is
            // kept.
            return Enumerable.Range(0, rows.Length).ToDictionary(r => rows[r], r => Olap.Values(result)[r, column]);
        }

        /// <summary>
        /// Maps each column caption to its cell in the named row, for example "1996" to 50 for
        /// Tofu/Germany once the date root is expanded.
        /// </summary>
        private static Dictionary<string, decimal?> Row(IResult result, string row)
        {
            // A caption that is not a row gives -1, and the array access that follows then throws,
            // which fails the calling test.
            int r = Array.IndexOf(Olap.Captions(result.RowAxis), row);
            var columns = Olap.Captions(result.ColumnAxis);
            return Enumerable.Range(0, columns.Length).ToDictionary(c => columns[c], c => Olap.Values(result)[r, c]);
        }

        [Fact]
        public void ElbeTraLayoutSumsExtendedPriceByProductCountryAndDate()
        {
            // Default layout: products then countries on rows, the order-date hierarchy collapsed
            // on columns, extended price as the measure.
            var dataSource = Olap.ElbeTraSource(Invoice.Make());
            var result = dataSource.Result;

            // One column: the date hierarchy's root, the total over all periods.
            Assert.Equal(new[] { "All Periods" }, Olap.Captions(result.ColumnAxis));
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

        [Fact]
        public void LoadingTheSchemaAgainAsTheDataSelectorDoesKeepsTheResult()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());
            // Expanding the date root first means the check below also covers whether an expansion
            // survives a schema reload.
            var before = Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.ColumnAxis, "All Periods")));
            bool loaded = false;
            // Subscribed before the reload so the completion is not missed.
            dataSource.LoadSchemaCompleted += (s, e) => loaded = true;

            var result = Olap.Wait(dataSource, () =>
            {
                // The schema is reloaded and the grid refreshed inside one Wait, and the result
                // built after both is compared with the earlier one.
                dataSource.LoadSchemaAsync();
                dataSource.RefreshGrid();
            });

            // The layout and its expanded member stay.
            Assert.True(loaded);
            Assert.Equal(Olap.Captions(before.ColumnAxis), Olap.Captions(result.ColumnAxis));
            Assert.Equal(Olap.Values(before), Olap.Values(result));
        }

        [Fact]
        public void ReplacingTheItemsSourceLaysTheSameLayoutOverTheNewRecords()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());
            // A fresh set of records without Tofu; the Tofu/Germany row must disappear while the
            // layout stays the same.
            var items = Invoice.Make().Where(i => i.ProductName != "Tofu").ToList();

            var result = Olap.Wait(dataSource, () => dataSource.ItemsSource = items);

            Assert.Equal(new Dictionary<string, decimal?> { { "Ikura/France", 70m }, { "Chai/France", 20.25m }, { "Chai/Germany", 100.5m } }, Column(result, 0));
            Assert.Equal(new[] { "All Periods" }, Olap.Captions(result.ColumnAxis));
        }

        [Fact]
        public void SwitchAxisMemberExpandsAndCollapsesTheDateHierarchyDownToDates()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());

            // Expanding the root puts its year members on the column axis.
            var result = Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.ColumnAxis, "All Periods")));
            // The expanded parent stays as the total, in front of its years, which keep the data's order.
            Assert.Equal(new[] { "All Periods", "1996", "1997" }, Olap.Captions(result.ColumnAxis));
            Assert.True(result.ColumnAxis.Tuples[0].Members[0].IsTotal);
            // The year cells 50 and 30 add up to the total 80.
            Assert.Equal(new Dictionary<string, decimal?> { { "All Periods", 80m }, { "1997", 30m }, { "1996", 50m } }, Row(result, "Tofu/Germany"));
            // Ikura/France has no 1996 record, so that cell is null rather than 0.
            Assert.Equal(new Dictionary<string, decimal?> { { "All Periods", 70m }, { "1997", 70m }, { "1996", null } }, Row(result, "Ikura/France"));

            // Year, semester, quarter, month, date: each level one level deeper.
            foreach (var caption in new[] { "1996", "Semester 2 CY 1996", "Q3 CY 1996", "July 1996" })
            {
                // Each caption is the newest child added by the previous expansion, so the loop
                // opens one path down to a single date.
                result = Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.ColumnAxis, caption)));
            }

            // The date member sits at position 5, behind All Periods, the year, semester, quarter
            // and month.
            var date = result.ColumnAxis.Tuples[5].Members[0];
            // The date caption is built with ToShortDateString so it matches whatever culture the
            // test runs under.
            Assert.Equal(new[] { "All Periods", "1996", "Semester 2 CY 1996", "Q3 CY 1996", "July 1996", new DateTime(1996, 7, 4).ToShortDateString(), "1997" },
                Olap.Captions(result.ColumnAxis));
            // The trailing 1 is the collapsed 1997 member, back at year depth.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 1 }, result.ColumnAxis.Tuples.Select(t => t.Members[0].LevelDepth));
            Assert.Equal("Dates", date.LevelName);
            // On this date Tofu/Germany holds its 50 and Chai/Germany its 100.5, the 1996 records.
            Assert.Equal(50m, Row(result, "Tofu/Germany")[date.Caption]);
            Assert.Equal(100.5m, Row(result, "Chai/Germany")[date.Caption]);

            // Collapsing the root hides every level below it again.
            result = Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.ColumnAxis, "All Periods")));
            Assert.Equal(new[] { "All Periods" }, Olap.Captions(result.ColumnAxis));
            // After collapsing, the lone root is no longer marked as a total.
            Assert.False(result.ColumnAxis.Tuples[0].Members[0].IsTotal);
        }

        [Fact]
        public void EachAxisPutsParentsAsItsOwnSettingSays()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());
            // Expanding the root first gives the column axis a parent to move.
            Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.ColumnAxis, "All Periods")));

            // The rows keep their parents in front; the columns put theirs after the children.
            var result = Olap.Wait(dataSource, () =>
            {
                // Only the column setting changes; RefreshGrid then rebuilds the result with it.
                dataSource.ParentInFrontForColumns = false;
                dataSource.RefreshGrid();
            });
            Assert.Equal(new[] { "1996", "1997", "All Periods" }, Olap.Captions(result.ColumnAxis));
            // The values follow their captions to the new positions.
            Assert.Equal(new Dictionary<string, decimal?> { { "1996", 50m }, { "1997", 30m }, { "All Periods", 80m } }, Row(result, "Tofu/Germany"));
        }

        [Fact]
        public void CustomHierarchyGroupsProductsByCountry()
        {
            // The descriptor is keyed by ProductName, so the [ProductName] rows use its Country
            // then Product levels instead of a flat product list.
            var dataSource = Olap.ElbeTraSource(Invoice.Make(), columns: "", rows: "[ProductName]", configure: ds =>
            {
                var byCountry = new HierarchyDescriptor<Invoice>(i => i.ProductName);
                byCountry.AddLevel(i => i.Country, "Country");
                byCountry.AddLevel(i => i.ProductName, "Product");
                ds.AddHierarchyDescriptor(byCountry);
            });

            // France is 70 + 20.25 = 90.25 and Germany 100.5 + 80 = 180.5.
            Assert.Equal(new Dictionary<string, decimal?> { { "France", 90.25m }, { "Germany", 180.5m } }, Column(dataSource.Result, 0));

            var result = Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.RowAxis, "Germany")));
            // Only Germany is expanded, so its products follow it and no product caption appears
            // twice.
            Assert.Equal(new Dictionary<string, decimal?> { { "France", 90.25m }, { "Germany", 180.5m }, { "Tofu", 80m }, { "Chai", 100.5m } }, Column(result, 0));
            Assert.Equal("Product", Olap.Member(result.RowAxis, "Chai").LevelName);
        }

        [Fact]
        public void ACustomHierarchyTakesALevelByPropertyPath()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make(), columns: "", rows: "[ProductName]", configure: ds =>
            {
                var byCountry = new HierarchyDescriptor<Invoice>(i => i.ProductName);
                // The generic overload takes the level from a property path string and gives the
                // same sums as the lambda form.
                byCountry.AddLevel<Invoice>("Country", "Country");
                ds.AddHierarchyDescriptor(byCountry);
            });

            Assert.Equal(new Dictionary<string, decimal?> { { "France", 90.25m }, { "Germany", 180.5m } }, Column(dataSource.Result, 0));
        }

        [Fact]
        public void DeselectedMembersAreFilteredOutOfAxesAndCells()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());

            // A member deselected on a row hierarchy drops its rows.
            var result = Olap.Wait(dataSource, () =>
            {
                // Deselecting Germany on the row hierarchy removes the Germany rows once
                // RefreshGrid rebuilds the result.
                Olap.FilterMember(Olap.Hierarchy(dataSource.Rows, "Country"), "Germany").IsSelected = false;
                dataSource.RefreshGrid();
            });
            Assert.Equal(new Dictionary<string, decimal?> { { "Ikura/France", 70m }, { "Chai/France", 20.25m } }, Column(result, 0));

            // A hierarchy in the filter area only narrows the records the cells sum.
            dataSource = Olap.ElbeTraSource(Invoice.Make(), rows: "[Country]", columns: "");
            result = Olap.Wait(dataSource, () =>
            {
                // The date hierarchy is placed in the filter area, not on an axis.
                var year = dataSource.CreateFilterViewModel(dataSource.Cube.Dimensions["[OrderDate]"].Hierarchies[0]);
                dataSource.Filters.Add(year);
                // The first filter member is the root; it is expanded so its year members are
                // listed.
                var allPeriods = year.FilterMembers[0];
                allPeriods.IsExpanded = true;
                allPeriods.FilterMembers.First(m => m.Caption == "1996").IsSelected = false;
                dataSource.RefreshGrid();
            });
            // France's records all fall in 1997 and keep 90.25; Germany keeps only its 1997
            // record, 30.
            Assert.Equal(new Dictionary<string, decimal?> { { "France", 90.25m }, { "Germany", 30m } }, Column(result, 0));
            // Drill-through on the filtered Germany cell returns only record 3, the 1997 Tofu
            // record.
            Assert.Equal(new[] { 3 }, dataSource.GetCellItemsIndexes(result.Cells[Array.IndexOf(Olap.Captions(result.RowAxis), "Germany"), 0]));
        }

        /// <summary>
        /// A second record type with its own fields, used to build a cube other than the invoice
        /// one.
        /// </summary>
        public class Sale
        {
            public string Category { get; set; }
            public string Product { get; set; }
            public decimal Amount { get; set; }
            public int Qty { get; set; }
        }

        [Fact]
        public void AFilterThatLeavesTheRowsNoMemberGivesAnEmptyResult()
        {
            var items = new List<Sale>
            {
                new Sale { Category = "Bev", Product = "Tea", Amount = 3m, Qty = 1 },
                new Sale { Category = "Bev", Product = "Coffee", Amount = 4m, Qty = 2 },
                new Sale { Category = "Food", Product = "Bread", Amount = 2m, Qty = 3 },
            };
            // Two measures form a measure list. The configuration sets the Sale cube, puts
            // Category in the filter area and moves the measure list onto the rows.
            var dataSource = Olap.ElbeTraSource(items, columns: "", rows: "[Product]", measures: "Amount,Qty", configure: ds =>
            {
                ds.Cube = DataSourceBase.GenerateInitialCube("Sale");
                ds.Filters = DataSourceBase.GenerateInitialItems("[Category]");
                ds.MeasureListLocation = MeasureListLocation.OnRows;
            });

            // Bev's products are checked on the rows, but Bev is not: no row is left, though the
            // rows also hold the measures list after Product.
            var result = Olap.Wait(dataSource, () =>
            {
                // Tea and Coffee are Bev products, so with Bev filtered out and Bread deselected
                // no product is left.
                Olap.FilterMember(Olap.Hierarchy(dataSource.Filters, "Category"), "Bev").IsSelected = false;
                Olap.FilterMember(Olap.Hierarchy(dataSource.Rows, "Product"), "Bread").IsSelected = false;
                dataSource.RefreshGrid();
            });

            // The empty result still has one row, with an empty caption.
            Assert.Equal(new[] { "" }, Olap.Captions(result.RowAxis));
            // A single cell whose value is null, since new decimal?[1, 1] holds one null.
            Assert.Equal(new decimal?[1, 1], Olap.Values(result));
        }

        [Fact]
        public void SortingOrdersRowsByCellsAndMembersByName()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());

            // Descending keeps the hierarchy: a product's rows stay together, ordered within it;
            // BDESC breaks it and orders every row by its cell.
            var result = Olap.Wait(dataSource, () => dataSource.Sort(dataSource.Result.ColumnAxis.Tuples[0], SortDirection.Descending, true));
            Assert.Equal(new[] { "Chai/Germany", "Chai/France", "Tofu/Germany", "Ikura/France" }, Olap.Captions(result.RowAxis));
            Assert.Equal(new decimal?[] { 100.5m, 20.25m, 80m, 70m }, Enumerable.Range(0, 4).Select(r => Olap.Values(result)[r, 0]));
            // Ordering every row by its own cell gives 100.5, 80, 70, 20.25 regardless of product.
            result = Olap.Wait(dataSource, () => dataSource.Sort(dataSource.Result.ColumnAxis.Tuples[0], SortDirection.BDESC, true));
            Assert.Equal(new[] { "Chai/Germany", "Tofu/Germany", "Ikura/France", "Chai/France" }, Olap.Captions(result.RowAxis));
            // The second sort replaced the first descriptor instead of adding another.
            Assert.Single(dataSource.SortDescriptors);

            result = Olap.Wait(dataSource, () => dataSource.Sort(dataSource.Result.ColumnAxis.Tuples[0], SortDirection.None, true));
            // Sorting with None removes the descriptor.
            Assert.Empty(dataSource.SortDescriptors);

            // Products by name, countries kept under their product; then the other way round.
            var product = Olap.Member(result.RowAxis, "Chai");
            // The first switch sorts the product level by name in ascending order; each Chai row
            // keeps its country below it.
            result = Olap.Wait(dataSource, () => dataSource.SwitchMemberSortDirection(product));
            Assert.Equal(new[] { "Chai", "Chai", "Ikura", "Tofu" }, result.RowAxis.Tuples.Select(t => t.Members[0].Caption));
            result = Olap.Wait(dataSource, () => dataSource.SwitchMemberSortDirection(product));
            // The second switch reverses the order.
            Assert.Equal(new[] { "Tofu", "Ikura", "Chai", "Chai" }, result.RowAxis.Tuples.Select(t => t.Members[0].Caption));
            // The cells move with their rows.
            Assert.Equal(100.5m, Row(result, "Chai/Germany")["All Periods"]);

            // On an expanded hierarchy a parent stays in front of its sorted children, or after them.
            dataSource = Olap.ElbeTraSource(Invoice.Make(), columns: "", rows: "[OrderDate]");
            Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.RowAxis, "All Periods")));
            Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.RowAxis, "1996")));
            // Sorting the years by name leaves 1996 first, with its expanded semester directly
            // below it.
            result = Olap.Wait(dataSource, () => dataSource.SwitchMemberSortDirection(Olap.Member(dataSource.Result.RowAxis, "1997")));
            Assert.Equal(new[] { "All Periods", "1996", "Semester 2 CY 1996", "1997" }, Olap.Captions(result.RowAxis));
            result = Olap.Wait(dataSource, () =>
            {
                // With parents after children, each parent follows its own children: the semester
                // comes before 1996, and both years come before All Periods.
                dataSource.ParentInFrontForRows = false;
                dataSource.RefreshGrid();
            });
            Assert.Equal(new[] { "Semester 2 CY 1996", "1996", "1997", "All Periods" }, Olap.Captions(result.RowAxis));

            // Descending by cells keeps each parent after its children, though All Periods holds the largest value.
            result = Olap.Wait(dataSource, () => dataSource.Sort(dataSource.Result.ColumnAxis.Tuples[0], SortDirection.Descending, true));
            // 1996 holds 150.5 and 1997 holds 120.25, so the years come out in the same order
            // either way; the point is that every parent still follows its children.
            Assert.Equal(new[] { "Semester 2 CY 1996", "1996", "1997", "All Periods" }, Olap.Captions(result.RowAxis));
        }

        [Fact]
        public void SeveralMeasuresStandAsAMeasureListThatMovesWithTheSwap()
        {
            // Countries on columns with two measures, so each column caption pairs a country with
            // a measure.
            var dataSource = Olap.ElbeTraSource(Invoice.Make(), columns: "[Country]", rows: "[ProductName]", measures: "ExtendedPrice,Quantity");
            // The measure list stands after Country, at index 1 among the column items.
            Assert.Equal(1, dataSource.MeasureListIndex);
            Assert.Equal(5m, Row(dataSource.Result, "Chai")["Germany/Quantity"]);
            Assert.Equal(100.5m, Row(dataSource.Result, "Chai")["Germany/ExtendedPrice"]);

            // Pivoting moves the measure list to the rows along with the country hierarchy.
            var result = Olap.Wait(dataSource, () => dataSource.PivotGrid());
            Assert.Equal(MeasureListLocation.OnRows, dataSource.MeasureListLocation);
            // It is the same view model instance, now at index 1 on the rows.
            Assert.Same(dataSource.MeasureListViewModel, dataSource.Rows[1]);
            Assert.Equal(5m, Row(result, "Germany/Quantity")["Chai"]);
        }

        [Fact]
        public void SwappingMeasuresPickedByAQueryOverTheListKeepsThem()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make(), columns: "[Country]", rows: "[ProductName]", measures: "ExtendedPrice,Quantity");
            Func<IAreaItemViewModel, string> name = m => ((IMeasureViewModel)m).Measure.Name;

            // The measures to move are a query over the same list, as a selection of it is.
            var result = Olap.Wait(dataSource, () =>
            {
                // The swap happens inside a deferral; the rebuild comes when deferral is set back
                // to false.
                dataSource.DeferredLayoutUpdate = true;
                // Where is lazy, so the query is enumerated against Measures while SwapItems
                // reorders that same list.
                dataSource.Measures.SwapItems(dataSource.Measures.Where(m => name(m) == "Quantity"), 0);
                dataSource.DeferredLayoutUpdate = false;
            });

            Assert.Equal(new[] { "Quantity", "ExtendedPrice" }, dataSource.Measures.Select(name));
            Assert.Equal(5m, Row(result, "Chai")["Germany/Quantity"]);
        }

        [Fact]
        public void PivotGridSwapsRowsAndColumns()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());
            var before = dataSource.Result;

            var result = Olap.Wait(dataSource, () => dataSource.PivotGrid());

            // The default columns hold the date hierarchy only, so Country at index 1 shows that
            // the row items came over in order after it.
            Assert.Equal("Country", ((IFilterViewModel)dataSource.Columns[1]).Hierarchy.Name);
            Assert.Equal("OrderDate", ((IFilterViewModel)dataSource.Rows[0]).Hierarchy.Name);
            Assert.Equal(Olap.Captions(before.RowAxis), Olap.Captions(result.ColumnAxis));
            Assert.Equal(Olap.Captions(before.ColumnAxis), Olap.Captions(result.RowAxis));
            // The old first column's values, in row order, reappear along the single All Periods
            // row in column order.
            Assert.Equal(Column(before, 0).Values, Olap.Captions(result.ColumnAxis).Select(c => Row(result, "All Periods")[c]));
        }

        [Fact]
        public void SetMeasureAggregatorChangesHowCellsAggregate()
        {
            var items = Invoice.Make();
            // A second, identical Chai/France record gives France three records, so count, maximum
            // and top count differ from the sum.
            items.Add(new Invoice { ProductName = "Chai", Country = "France", OrderDate = new DateTime(1997, 3, 1), ExtendedPrice = 20.25m, Quantity = 2 });
            var dataSource = Olap.ElbeTraSource(items, rows: "[Country]", columns: "");
            var measure = (IMeasureViewModel)dataSource.Measures[0];
            // Each call sets the aggregator on the first measure, asserts it was accepted, and
            // returns column 0 of the rebuilt result.
            Func<IAggregator, Dictionary<string, decimal?>> aggregate = aggregator =>
                Column(Olap.Wait(dataSource, () => Assert.True(dataSource.SetMeasureAggregator(measure, aggregator))), 0);

            Assert.Equal(new Dictionary<string, decimal?> { { "France", 110.5m }, { "Germany", 180.5m } }, Column(dataSource.Result, 0));
            // Each country has three records.
            Assert.Equal(new Dictionary<string, decimal?> { { "France", 3 }, { "Germany", 3 } }, aggregate(new CountAggregator()));
            // The largest single record: Ikura's 70 in France, Chai's 100.5 in Germany.
            Assert.Equal(new Dictionary<string, decimal?> { { "France", 70 }, { "Germany", 100.5m } }, aggregate(new DoubleMaxAggregator()));
            var average = aggregate(new DoubleAverageAggregator());
            // Compared as doubles to six places, because 110.5 / 3 has no exact decimal form.
            Assert.Equal(110.5 / 3, (double)average["France"].Value, 6);
            Assert.Equal(180.5 / 3, (double)average["Germany"].Value, 6);
            var percent = aggregate(new PercentOfTotalAggregator { Parts = { new DoubleSumAggregator() } });
            // 291 is the sum over both countries, 110.5 + 180.5.
            Assert.Equal(110.5 / 291 * 100, (double)percent["France"].Value, 6);
            Assert.Equal(180.5 / 291 * 100, (double)percent["Germany"].Value, 6);
            // Top count yields 20.25 for France, the value of the added record.
            Assert.Equal(20.25m, aggregate(new TopCountAggregator<decimal>())["France"]);
            // Passing null returns the measure to its sums.
            Assert.Equal(new Dictionary<string, decimal?> { { "France", 110.5m }, { "Germany", 180.5m } }, aggregate(null));

            // Average of children: the total cell gets the mean of its children's counts, the
            // children (evaluated first, children in front) their own.
            dataSource = Olap.ElbeTraSource(items, rows: "", columns: "[OrderDate]");
            Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.ColumnAxis, "All Periods")));
            var result = Olap.Wait(dataSource, () =>
            {
                dataSource.ParentInFrontForColumns = false;
                // The counter is the only part, so the average is taken over the children's record
                // counts.
                dataSource.SetMeasureAggregator((IMeasureViewModel)dataSource.Measures[0], new AverageOfChildrenAggregator { Parts = { new RecordCounter() } });
            });
            // 1996 has 2 records and 1997 has 4, so the total is (2 + 4) / 2 = 3.
            Assert.Equal(new Dictionary<string, decimal?> { { "1996", 2 }, { "1997", 4 }, { "All Periods", 3 } }, Row(result, ""));
        }

        /// <summary>
        /// A part counting the records as an int, the value type AverageOfChildrenAggregator reads.
        /// </summary>
        private class RecordCounter : Aggregator<int>
        {
            /// <summary>
            /// Counts the items it is handed; oldResult is not read, so each cell's count comes
            /// from its own records only.
            /// </summary>
            public override IAggregationResult<int, int> Evaluate(IAggregationResult<int, int> oldResult, IAggregateable aggregateable, System.Collections.IEnumerable items)
            {
                return new SingleResult<int>(items.Cast<object>().Count());
            }

            /// <summary>
            /// This overload throws, so any call through it fails the test.
            /// </summary>
            public override IAggregationResult<int, int> Evaluate(IAggregationResult<int, int> oldResult, int value)
            {
                throw new NotSupportedException();
            }
        }

        [Fact]
        public void DrillThroughGivesTheRecordsOfACell()
        {
            var items = Invoice.Make();
            var dataSource = Olap.ElbeTraSource(items, columns: "[Country]", rows: "[ProductName]");
            var result = dataSource.Result;
            // The cell at the Chai row and the Germany column, found by caption.
            var cell = result.Cells[Array.IndexOf(Olap.Captions(result.RowAxis), "Chai"), Array.IndexOf(Olap.Captions(result.ColumnAxis), "Germany")];

            var indexes = dataSource.GetCellItemsIndexes(cell);

            // The Chai/Germany cell is made of record 0 alone.
            Assert.Equal(new[] { 0 }, indexes);
            // GetRecord returns the item from the source list itself, not a copy.
            Assert.Same(items[3], dataSource.GetRecord(3));
            // Adding up the drilled records' prices gives back the cell's value, 100.5.
            Assert.Equal(cell.Value, indexes.Sum(i => ((Invoice)dataSource.GetRecord(i)).ExtendedPrice));
            // A cell made outside the result is refused with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => dataSource.GetCellItemsIndexes(new Infragistics.Olap.Data.Base.Cell(1, "1")));
        }

        /// <summary>
        /// Builds the default source over an observable collection and makes its connection
        /// settings watch that collection.
        /// </summary>
        private static FlatDataSource WatchedSource(ObservableCollection<Invoice> items)
        {
            var dataSource = Olap.ElbeTraSource(items);
            // Mono's WindowsBase does not call a dependency property's changed callback on
            // SetValue as WPF does; call it as WPF would, so the settings watch the collection.
            var settings = (FlatDataConnectionSettings)dataSource.ConnectionSettings;
            var property = FlatDataConnectionSettings.ItemsSourceProperty;
            // The callback runs inside Wait, with a null old value and the collection as the new
            // one, so the rebuild it starts has finished before the source is returned.
            Olap.Wait(dataSource, () => property.GetMetadata(settings).PropertyChangedCallback(settings, new System.Windows.DependencyPropertyChangedEventArgs(property, null, items)));
            return dataSource;
        }

        [Fact]
        public void ChangesOfTheSourceCollectionUpdateTheResult()
        {
            var items = new ObservableCollection<Invoice>(Invoice.Make());
            var dataSource = WatchedSource(items);
            // Expanding the date root first lets the test check that the expansion survives a
            // change to the collection.
            Olap.Wait(dataSource, () => dataSource.SwitchAxisMember(Olap.Member(dataSource.Result.ColumnAxis, "All Periods")));

            // A record with a new country and a new year adds both members to the result.
            var result = Olap.Wait(dataSource, () => items.Add(new Invoice { ProductName = "Tofu", Country = "Spain", OrderDate = new DateTime(1998, 1, 5), ExtendedPrice = 12m }));
            // The new member appears, the expanded date root stays expanded, old cells keep their sums.
            Assert.Equal(new Dictionary<string, decimal?> { { "All Periods", 12m }, { "1998", 12m }, { "1997", null }, { "1996", null } }, Row(result, "Tofu/Spain"));
            Assert.Equal(80m, Row(result, "Tofu/Germany")["All Periods"]);

            // Record 0 is the only Chai/Germany record, so its row disappears.
            result = Olap.Wait(dataSource, () => items.RemoveAt(0));
            Assert.DoesNotContain("Chai/Germany", Olap.Captions(result.RowAxis));
            // The other Chai row keeps its own sum.
            Assert.Equal(20.25m, Row(result, "Chai/France")["All Periods"]);
        }

        [Fact]
        public void EmptyingTheSourceCollectionEmptiesTheResult()
        {
            var items = new ObservableCollection<Invoice>(Invoice.Make());
            // Items.Clear is passed to Wait, and the result it returns must be null.
            var dataSource = WatchedSource(items);

            // As an empty load gives no result, so does an emptied source: no old cells stay.
            Assert.Null(Olap.Wait(dataSource, () => items.Clear()));
        }

        [Fact]
        public void AChangeWhileLayoutUpdatesAreDeferredIsBuiltWhenTheyResume()
        {
            var items = new ObservableCollection<Invoice>(Invoice.Make());
            var dataSource = WatchedSource(items);
            // Set before the change so the collection event arrives while layout updates are
            // deferred.
            dataSource.DeferredLayoutUpdate = true;

            var result = Olap.Wait(dataSource, () => items.Add(new Invoice { ProductName = "Tofu", Country = "Spain", OrderDate = new DateTime(1998, 1, 5), ExtendedPrice = 12m }));
            // The new record is not yet in the result.
            Assert.DoesNotContain("Tofu/Spain", Olap.Captions(result.RowAxis));

            // Ending the deferral builds the pending change.
            result = Olap.Wait(dataSource, () => dataSource.DeferredLayoutUpdate = false);
            // The new row appears, and the old rows keep their sums.
            Assert.Equal(12m, Row(result, "Tofu/Spain")["All Periods"]);
            Assert.Equal(80m, Row(result, "Tofu/Germany")["All Periods"]);
        }

        [Fact]
        public void WaitingForFilterMembersThatAreLoadedReturns()
        {
            var dataSource = Olap.ElbeTraSource(Invoice.Make());
            // The flat data provider has loaded the members before CreateFilterViewModel returns.
            var country = (FilterViewModelBase)dataSource.CreateFilterViewModel(dataSource.Cube.Dimensions["[Country]"].Hierarchies[0]);

            // WaitToLoad runs on a pool thread with a five-second limit, so a blocked wait fails
            // the test instead of hanging it.
            Assert.True(System.Threading.Tasks.Task.Run(() => country.WaitToLoad()).Wait(TimeSpan.FromSeconds(5)));
            // Members follow the data's order; the first record is a German one.
            Assert.Equal(new[] { "Germany", "France" }, country.FilterMembers.Select(m => m.Caption));
        }

        [Fact]
        public void BadLayoutsAndUnknownMembersAreReportedAsTheCodeReportsThem()
        {
            // A layout string naming no field is skipped; the known fields still lay out.
            var dataSource = Olap.ElbeTraSource(Invoice.Make(), rows: "[NoSuchField],[Country]");
            // Only the known field is laid out, with its members in data order.
            Assert.Equal(new[] { "Germany", "France" }, Olap.Captions(dataSource.Result.RowAxis));

            // A member on no axis switches nothing.
            var unknown = new Infragistics.Olap.Data.Base.Member("X", "[X].&[X]", "X", "", "", 0, null, 0, false, false, false);
            // No axis holds the hand-built member, so nothing is switched and null is returned.
            Assert.Null(dataSource.SwitchAxisMember(unknown));

            // A hierarchy laid out twice is refused with the resource text.
            var error = Assert.Throws<ArgumentException>(() => dataSource.Columns.Add(dataSource.CreateFilterViewModel(dataSource.Cube.Dimensions["[Country]"].Hierarchies[0])));
            // Country is already on the rows in the default layout, so adding it to the columns
            // throws with this message.
            Assert.Equal("The item is already added to the layout.", error.Message);

            // A cube name the data has not is refused when the cubes load.
            error = Assert.Throws<ArgumentException>(() =>
            {
                // A cube named Orders does not match the invoice records.
                var wrong = new FlatDataSource { Cube = DataSourceBase.GenerateInitialCube("Orders"), ConnectionSettings = new FlatDataConnectionSettings() };
                // The error is raised when the items are assigned and the cubes load.
                wrong.ItemsSource = Invoice.Make();
            });
            // The error text is the resource message.
            Assert.Equal("The data source has no cube of the given name.", error.Message);

            // A failed or empty load still sets the source up, as MainPage does: no cube, no rows.
            var empty = new FlatDataSource { Cube = DataSourceBase.GenerateInitialCube("Invoice"), ConnectionSettings = new FlatDataConnectionSettings() };
            // An empty list still takes effect without throwing.
            empty.ItemsSource = new List<Invoice>();
            // An empty load gives no result at all.
            Assert.Null(empty.Result);
        }
    }
}
