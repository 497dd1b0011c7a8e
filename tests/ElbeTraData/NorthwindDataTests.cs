/*
 * Tests that drive a Northwind domain context end to end: loading, editing, adding and deleting
 * customers; validation and key errors; and the invoice and chart queries. Each test gets its
 * context from NewContext or LoadCustomers. Tests that must see what happens between a submit's
 * start and its completion install UiThread, whose queue holds each posted completion until the
 * test calls RunNext. They set the context back to null in finally, so later tests on the thread
 * run inline again. Stored values are checked by loading into a fresh context, so the assertions
 * read the database rather than entities cached in the context that made the changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.ServiceModel.DomainServices.Client;
using System.Windows.Controls;
using ElbeTra.Web;
using ElbeTra.Web.ClientBin;
using Xunit;

namespace Tests.ElbeTraData
{
    // ElbeTra's data path: NorthwindDomainContext through the RIA stand-in and the domain service
    // to the PostgreSQL database that tests/db.sh loads. Without a UI thread's synchronization
    // context, loads and submits complete before Load/SubmitChanges return.
    [Collection("Northwind database")]
    public class NorthwindDataTests
    {
        /// <summary>
        /// Resets the thread's synchronization context before each context is made, so a UiThread
        /// left by an earlier test cannot make this test's loads wait on a queue nothing drains.
        /// </summary>
        private static NorthwindDomainContext NewContext()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            return new NorthwindDomainContext();
        }

        /// <summary>
        /// Returns a fresh context whose customers are already loaded, because Load finishes before
        /// returning here. Used both to start a test and, after submits, to read back what the
        /// database holds.
        /// </summary>
        private static NorthwindDomainContext LoadCustomers()
        {
            NorthwindDomainContext context = NewContext();
            context.Load(context.GetCustomersQuery());
            return context;
        }

        [Fact]
        public void LoadingCustomersGivesTheSeededRows()
        {
            NorthwindDomainContext context = LoadCustomers();

            Customer alfki = context.Customers.Single(c => c.CustomerID == "ALFKI");
            Assert.Equal("Alder Kitchen Supplies", alfki.CompanyName);
            Assert.Equal("Berlin", alfki.City);
            Assert.Null(alfki.Region);
            // Rows that have just been loaded start Unmodified, the baseline the edit tests
            // compare against.
            Assert.Equal(EntityState.Unmodified, alfki.EntityState);
            // xUnit's Subset takes the superset first: the three seeded IDs must all be among the
            // loaded IDs, and any other rows may also be present.
            Assert.Subset(context.Customers.Select(c => c.CustomerID).ToHashSet(), new[] { "ALFKI", "CHOPS", "DUMON" }.ToHashSet());
        }

        [Fact]
        public void EditAddAndDeleteAreSubmittedToTheDatabase()
        {
            NorthwindDomainContext context = LoadCustomers();

            Customer bergs = context.Customers.Single(c => c.CustomerID == "BERGS");
            bergs.ContactName = "Kari Nilsen";
            // Setting a property moves a loaded entity to Modified, and a successful submit brings
            // it back to Unmodified.
            Assert.Equal(EntityState.Modified, bergs.EntityState);
            Assert.False(context.SubmitChanges().HasError);
            Assert.Equal(EntityState.Unmodified, bergs.EntityState);

            // Each change gets its own submit, so a failure shows up at the step that caused it
            // rather than in one combined result.
            context.Customers.Add(new Customer { CustomerID = "FRANK", CompanyName = "Frankfurt Feinkost", Country = "Germany" });
            Assert.False(context.SubmitChanges().HasError);

            // Removing a loaded entity marks it for deletion; the database delete is sent by the
            // following submit.
            context.Customers.Remove(context.Customers.Single(c => c.CustomerID == "EASTC"));
            Assert.False(context.SubmitChanges().HasError);

            // A new context sees only what the three submits stored.
            var stored = LoadCustomers().Customers.ToDictionary(c => c.CustomerID);
            Assert.Equal("Kari Nilsen", stored["BERGS"].ContactName);
            // The company name is unchanged, so the edit stored only the changed column's new
            // value and left the rest of the row as it was.
            Assert.Equal("Bergen Harbour Foods", stored["BERGS"].CompanyName);
            Assert.Equal("Frankfurt Feinkost", stored["FRANK"].CompanyName);
            Assert.Equal("Germany", stored["FRANK"].Country);
            Assert.False(stored.ContainsKey("EASTC"));
        }

        // A UI thread: what a finished service call posts back waits until the test runs it, as
        // a dispatcher runs its queue.
        private sealed class UiThread : SynchronizationContext
        {
            /// <summary>
            /// Posted callbacks wait here instead of running. The blocking collection lets RunNext
            /// wait for a completion that has not yet been posted.
            /// </summary>
            private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

            /// <summary>
            /// Only Post is overridden; the closure captures d and state so the callback can run
            /// later on the test's own thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

            /// <summary>
            /// Runs one queued callback on the calling thread. If nothing is posted within 30
            /// seconds the assertion fails, so a completion that never arrives makes the test fail
            /// instead of hang.
            /// </summary>
            public void RunNext()
            {
                Assert.True(queue.TryTake(out Action next, TimeSpan.FromSeconds(30)));
                next();
            }
        }

        [Fact]
        public void RowsEditedWhileASubmitIsUnderWayReachTheDatabaseWithTheNextSubmit()
        {
            NorthwindDomainContext context = LoadCustomers();
            Customer chops = context.Customers.Single(c => c.CustomerID == "CHOPS");
            Customer alfki = context.Customers.Single(c => c.CustomerID == "ALFKI");
            var ui = new UiThread();
            // Installed after LoadCustomers, so the initial load still completed inline and only
            // the submits below are held.
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                // As MainPage submits each row when its edit ends: the next rows are edited before
                // the first row's submit completes.
                chops.ContactName = "Rosa Ruiz";
                // The first submit carries only CHOPS's contact name; its completion now sits in
                // the queue.
                context.SubmitChanges();
                // Both of these edits happen while that submit is pending, and CHOPS is edited a
                // second time.
                alfki.ContactTitle = "Owner";
                chops.ContactTitle = "Manager";
                // Running the first completion must not count the later edits as saved, so both
                // rows stay Modified.
                ui.RunNext();
                Assert.Equal(EntityState.Modified, alfki.EntityState);
                Assert.Equal(EntityState.Modified, chops.EntityState);

                // The second submit carries ALFKI's title and CHOPS's second change, and its
                // completion is run the same way.
                context.SubmitChanges();
                ui.RunNext();
                Assert.Equal(EntityState.Unmodified, alfki.EntityState);
            }
            finally
            {
                // Cleared even when an assertion fails, so LoadCustomers below and later tests
                // complete inline.
                SynchronizationContext.SetSynchronizationContext(null);
            }

            var stored = LoadCustomers().Customers.ToDictionary(c => c.CustomerID);
            // CHOPS holds the name from the first submit and the title from the second, so neither
            // submit undid the other.
            Assert.Equal(("Rosa Ruiz", "Manager"), (stored["CHOPS"].ContactName, stored["CHOPS"].ContactTitle));
            Assert.Equal("Owner", stored["ALFKI"].ContactTitle);
        }

        [Fact]
        public void ASecondSubmitWhileOneIsUnderWaySendsNoInsertAgain()
        {
            NorthwindDomainContext context = NewContext();
            var ui = new UiThread();
            SynchronizationContext.SetSynchronizationContext(ui);
            var done = new List<SubmitOperation>();
            // Marks any error as handled and records every finished operation, so the errors are
            // checked after the loop rather than inside a posted callback.
            Action<SubmitOperation> completed = op =>
            {
                if (op.HasError)
                    op.MarkErrorAsHandled();
                done.Add(op);
            };
            try
            {
                var gallo = new Customer { CustomerID = "GALLO", CompanyName = "Gallo Alimentari", Country = "Italy" };
                context.Customers.Add(gallo);
                // Both submits start before either completes, and at that moment both see GALLO as
                // a new row.
                context.SubmitChanges(completed, null);
                context.SubmitChanges(completed, null);
                // Each RunNext runs one posted completion. The loop stops once both callbacks have
                // recorded their operations.
                while (done.Count < 2)
                    ui.RunNext();
                Assert.Equal(EntityState.Unmodified, gallo.EntityState);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }

            // Neither submit failed. A second insert of GALLO would have come back as a duplicate
            // key error.
            Assert.All(done, op => Assert.Null(op.Error));
            Assert.Equal("Gallo Alimentari", LoadCustomers().Customers.Single(c => c.CustomerID == "GALLO").CompanyName);
        }

        [Fact]
        public void AFailedInsertOfARowDeletedMeanwhileLeavesTheStoredRow()
        {
            NorthwindDomainContext context = NewContext();
            var ui = new UiThread();
            SynchronizationContext.SetSynchronizationContext(ui);
            // CHOPS already exists among the seeded rows, so inserting this copy must fail with a
            // duplicate key.
            var copy = new Customer { CustomerID = "CHOPS", CompanyName = "Second Chop House" };
            try
            {
                // As MainPage: the added row is submitted when its edit ends and deleted before the answer.
                context.Customers.Add(copy);
                SubmitOperation insert = context.SubmitChanges(op => op.MarkErrorAsHandled(), null);
                // The copy is removed while its insert is still pending.
                context.Customers.Remove(copy);
                context.SubmitChanges();
                ui.RunNext();
                // The first submit's error carries the database's duplicate key message.
                Assert.Contains("duplicate key", insert.Error.Message);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }

            // With the context cleared, this submit runs inline and sends whatever changes are
            // still pending.
            context.SubmitChanges();
            // The stored row keeps its seeded company name, so nothing from the copy reached the
            // database.
            Assert.Equal("Chop House Deli", LoadCustomers().Customers.Single(c => c.CustomerID == "CHOPS").CompanyName);
            // The removed copy ends Detached, outside the context, so later submits no longer
            // carry it.
            Assert.Equal(EntityState.Detached, copy.EntityState);
        }

        [Fact]
        public void ARowWhoseInsertIsUnderWayKeepsItsKeyAndACancelledEditLeavesItStored()
        {
            NorthwindDomainContext context = NewContext();
            var ui = new UiThread();
            SynchronizationContext.SetSynchronizationContext(ui);
            var added = new Customer { CustomerID = "NEW03", CompanyName = "Nordic Pantry" };
            try
            {
                context.Customers.Add(added);
                context.SubmitChanges();
                // The grid edits the row again before the answer and cancels that edit after it.
                IEditableObject row = added;
                // Called through IEditableObject, the interface a grid uses for row edits.
                row.BeginEdit();
                // While its insert is pending, the row's key cannot change: the setter throws and
                // the key stays NEW03.
                Assert.Throws<InvalidOperationException>(() => added.CustomerID = "NEW3X");
                added.CompanyName = "Nordic Larder";
                // The insert's completion runs while the row's edit is still open.
                ui.RunNext();
                // Cancelling restores the values captured by BeginEdit, so the name edited
                // afterwards is dropped.
                row.CancelEdit();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }

            // The key is kept, the name reverts, and the row is Unmodified because its insert
            // completed and the cancel left no pending change.
            Assert.Equal(("NEW03", "Nordic Pantry", EntityState.Unmodified), (added.CustomerID, added.CompanyName, added.EntityState));
            // The database holds the name that the insert sent.
            Assert.Equal("Nordic Pantry", LoadCustomers().Customers.Single(c => c.CustomerID == "NEW03").CompanyName);
        }

        [Fact]
        public void ValidationRefusesAnEmptyRequiredField()
        {
            NorthwindDomainContext context = LoadCustomers();
            Customer chops = context.Customers.Single(c => c.CustomerID == "CHOPS");

            // The setter validates before it stores: an empty required value throws.
            Assert.Throws<ValidationException>(() => chops.CompanyName = "");
            // The refused value was not stored.
            Assert.Equal("Chop House Deli", chops.CompanyName);

            // A new customer never given its required name is stopped before the service.
            var unnamed = new Customer { CustomerID = "NONAM" };
            context.Customers.Add(unnamed);
            // Validation fails on the client, so nothing is sent. Because the context runs inline,
            // the operation has already finished with its error when SubmitChanges returns.
            SubmitOperation submit = context.SubmitChanges(op => op.MarkErrorAsHandled(), null);
            // The error is a DomainOperationException whose Status marks it as a validation
            // failure.
            Assert.Equal(OperationErrorStatus.ValidationFailed, ((DomainOperationException)submit.Error).Status);
            Assert.DoesNotContain(LoadCustomers().Customers, c => c.CustomerID == "NONAM");
        }

        [Fact]
        public void ADuplicateKeyComesBackAsTheSubmitError()
        {
            var context = NewContext();
            var copy = new Customer { CustomerID = "DUMON", CompanyName = "Second Dumont" };
            context.Customers.Add(copy);

            // Runs inline because the context is cleared; the callback marks the error handled.
            SubmitOperation submit = context.SubmitChanges(op => op.MarkErrorAsHandled(), null);

            Assert.True(submit.HasError);
            Assert.Contains("duplicate key", submit.Error.Message);
            // The failed insert leaves the copy New, still pending in the context.
            Assert.Equal(EntityState.New, copy.EntityState);
            // The stored DUMON row keeps its seeded company name.
            Assert.Equal("Dumont Epicerie", LoadCustomers().Customers.Single(c => c.CustomerID == "DUMON").CompanyName);
        }

        [Fact]
        public void InvoicesGiveThePivotOfExtendedPricesByProductAndCountry()
        {
            NorthwindDomainContext context = NewContext();
            LoadedDataEventArgs loaded = null;
            // The callback wraps the load operation in the event arguments a LoadedData handler
            // would receive, giving the test the loaded entities.
            context.Load(context.GetInvoicesQuery(), op => loaded = new LoadedDataEventArgs(op), null);
            Assert.Equal(7, context.Invoices.Count);

            // As MainPage.invoiceDomainDataSource_LoadedData builds the pivot's data source.
            var result = Tests.Olap.Olap.ElbeTraSource(loaded.AllEntities).Result;

            // With the date hierarchy collapsed there is a single total column.
            Assert.Equal(new[] { "All Periods" }, Tests.Olap.Olap.Captions(result.ColumnAxis));
            string[] rows = Tests.Olap.Olap.Captions(result.RowAxis);
            decimal?[,] cells = Tests.Olap.Olap.Values(result);
            // The six cells add up to 925.5. Only product and country pairs that occur in the
            // invoices appear as rows.
            Assert.Equal(new Dictionary<string, decimal?>
            {
                { "Amber Lager/Norway", 252.00m },
                { "Mountain Tea/Germany", 180.00m },
                { "Mountain Tea/France", 36.00m },
                { "Pepper Relish/Germany", 120.00m },
                { "Smoked Herring/Norway", 100.00m },
                { "Smoked Herring/France", 237.50m },
            }, Enumerable.Range(0, rows.Length).ToDictionary(r => rows[r], r => cells[r, 0]));
        }

        [Fact]
        public void CategorySalesAndDailySalesGiveRowsForTheCharts()
        {
            var context = NewContext();
            context.Load(context.GetCategory_Sales_for_1997Query());
            context.Load(context.GetDailySales1Query());

            // Compared in the order the query returns them; CategorySales is nullable and is read
            // with Value.
            Assert.Equal(new[] { ("Beverages", 468.00m), ("Condiments", 50.00m), ("Seafood", 337.50m) },
                context.Category_Sales_for_1997s.Select(s => (s.CategoryName, s.CategorySales.Value)));
            // TotalSales is a double. The three days add up to 925.5, the same total as the
            // invoice pivot's cells.
            Assert.Equal(new[] { (new DateTime(1997, 3, 10), 582.0), (new DateTime(1997, 6, 2), 273.5), (new DateTime(1998, 1, 20), 70.0) },
                context.DailySales.Select(s => (s.OrderDate, s.TotalSales)));
        }

        [Fact]
        public void AFailedLoadReachesLoadedDataWithItsError()
        {
            // The variable is process-wide, so the current value is saved and put back in finally
            // for the tests that follow.
            string setting = Environment.GetEnvironmentVariable("NORTHWIND_DB");
            // Points the service at a local port where the connection is expected to fail.
            Environment.SetEnvironmentVariable("NORTHWIND_DB", "Host=127.0.0.1;Port=1;Username=postgres;Database=northwind");
            try
            {
                var context = NewContext();
                LoadedDataEventArgs loaded = null;
                // As DomainDataSource raises LoadedData and the page's handler marks the error handled.
                context.Load(context.GetCustomersQuery(), op => { loaded = new LoadedDataEventArgs(op); loaded.MarkErrorAsHandled(); }, null);

                // The failure reaches the callback as an error rather than as an exception from
                // Load.
                Assert.True(loaded.HasError);
                Assert.Contains("GetCustomers", loaded.Error.Message);
                // The message names both the query and the connecting step that failed.
                Assert.Contains("connecting", loaded.Error.Message);
                Assert.Empty(loaded.AllEntities);
            }
            finally
            {
                // Restoring a null saved value removes the variable again.
                Environment.SetEnvironmentVariable("NORTHWIND_DB", setting);
            }
        }
    }
}
