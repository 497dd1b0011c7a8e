/*
 * Provides five sample invoices and helpers that build a FlatDataSource, run an action on it, and
 * block until the source raises ResultChanged. Wait installs a private SynchronizationContext
 * whose Post only queues callbacks, then drains that queue on the calling thread for up to 20
 * seconds, so completion callbacks run on the test thread. ElbeTraSource does its setup inside
 * Wait, so a source it returns has already built a result or the call has thrown. The remaining
 * helpers read members, filters, captions and cell values out of a result for assertions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;

namespace Tests.Olap
{
    /// <summary>
    /// A record as the invoices view gives them.
    /// </summary>
    public class Invoice
    {
        public string ProductName { get; set; }
        public string Country { get; set; }
        public DateTime OrderDate { get; set; }
        public decimal ExtendedPrice { get; set; }
        public int Quantity { get; set; }

        /// <summary>
        /// Two Chai, two Tofu and one Ikura invoice across Germany and France, dated in 1996 and
        /// 1997; Chai and Tofu share the Germany order of 1996-07-04.
        /// </summary>
        public static List<Invoice> Make()
        {
            return new List<Invoice>
            {
                new Invoice { ProductName = "Chai", Country = "Germany", OrderDate = new DateTime(1996, 7, 4), ExtendedPrice = 100.5m, Quantity = 5 },
                new Invoice { ProductName = "Chai", Country = "France", OrderDate = new DateTime(1997, 2, 10), ExtendedPrice = 20.25m, Quantity = 2 },
                new Invoice { ProductName = "Tofu", Country = "Germany", OrderDate = new DateTime(1996, 7, 4), ExtendedPrice = 50m, Quantity = 3 },
                new Invoice { ProductName = "Tofu", Country = "Germany", OrderDate = new DateTime(1997, 8, 15), ExtendedPrice = 30m, Quantity = 1 },
                new Invoice { ProductName = "Ikura", Country = "France", OrderDate = new DateTime(1997, 11, 3), ExtendedPrice = 70m, Quantity = 4 },
            };
        }
    }

    /// <summary>
    /// Runs a data source action and waits for the result it builds on its BackgroundWorker.
    /// </summary>
    public static class Olap
    {
        /// <summary>
        /// The columns, rows and measures strings go to GenerateInitialItems; by default OrderDate
        /// is on columns, ProductName then Country on rows, and ExtendedPrice is the measure.
        /// configure runs after the cube and areas are set and before ItemsSource is assigned.
        /// </summary>
        public static FlatDataSource ElbeTraSource(System.Collections.IEnumerable items, string columns = "[OrderDate]", string rows = "[ProductName],[Country]", string measures = "ExtendedPrice", Action<FlatDataSource> configure = null)
        {
            // Assigned inside the Wait lambda and read after Wait returns; the IResult that Wait
            // returns is discarded here.
            FlatDataSource dataSource = null;
            Wait(() =>
            {
                // As MainPage.invoiceDomainDataSource_LoadedData sets it up.
                dataSource = new FlatDataSource();
                dataSource.Cube = DataSourceBase.GenerateInitialCube("Invoice");
                dataSource.Columns = DataSourceBase.GenerateInitialItems(columns);
                dataSource.Rows = DataSourceBase.GenerateInitialItems(rows);
                dataSource.Measures = DataSourceBase.GenerateInitialItems(measures);
                dataSource.ConnectionSettings = new FlatDataConnectionSettings();
                if (configure != null)
                {
                    configure(dataSource);
                }

                dataSource.ItemsSource = items;
                return dataSource;
            });
            return dataSource;
        }

        /// <summary>
        /// Runs the action against an existing source, then waits on that same source.
        /// </summary>
        public static IResult Wait(DataSourceBase source, Action action)
        {
            return Wait(() => { action(); return source; });
        }

        /// <summary>
        /// The worker's completion is posted to this thread's queue, which runs it only while the
        /// loop below pumps it: the result is taken after the action, without a race. (Mono's
        /// WindowsBase has no DispatcherSynchronizationContext.)
        /// </summary>
        public static IResult Wait(Func<DataSourceBase> action)
        {
            // Restored in the finally block, so the thread's context is unchanged after a return,
            // a timeout or an error.
            var previous = SynchronizationContext.Current;
            var context = new QueueContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var source = action();
                AsyncCompletedEventArgs args = null;
                EventHandler<AsyncCompletedEventArgs> handler = (s, e) => args = e;
                source.ResultChanged += handler;
                // Each TryTake waits at most 100 ms, so when nothing is posted the loop rechecks
                // args and the deadline about every 100 ms.
                var deadline = DateTime.UtcNow.AddSeconds(20);
                while (args == null && DateTime.UtcNow < deadline)
                {
                    KeyValuePair<SendOrPostCallback, object> work;
                    if (context.Queue.TryTake(out work, 100))
                    {
                        // Callbacks run in the order they were posted, on this thread, and one of
                        // them may set args through the handler.
                        work.Key(work.Value);
                    }
                }

                // Unsubscribing here stops handlers piling up on a source that is waited on more
                // than once.
                source.ResultChanged -= handler;
                if (args == null)
                {
                    throw new TimeoutException("no result was built");
                }

                if (args.Error != null)
                {
                    // The build's own exception is kept as the inner exception.
                    throw new Exception("the build failed", args.Error);
                }

                return source.Result;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Post only enqueues, so nothing posted runs until the Wait loop takes it. CreateCopy
        /// returns this instance, so any copy of the context still feeds the queue that the loop
        /// drains.
        /// </summary>
        private class QueueContext : SynchronizationContext
        {
            /// <summary>
            /// The queue is thread-safe and unbounded, because Post may be called from the worker's
            /// thread while the test thread takes items.
            /// </summary>
            public readonly BlockingCollection<KeyValuePair<SendOrPostCallback, object>> Queue = new BlockingCollection<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Queue.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        /// <summary>
        /// Takes the member at position from every tuple and returns the first whose caption
        /// matches; First throws InvalidOperationException when none does. With rows
        /// "[ProductName],[Country]", position 1 picks the Country members.
        /// </summary>
        public static IMember Member(IResultAxis axis, string caption, int position = 0)
        {
            return axis.Tuples.Select(t => t.Members[position]).First(m => m.Caption == caption);
        }

        /// <summary>
        /// Area items that are not IFilterViewModel, such as measures, are skipped; an unmatched
        /// name throws.
        /// </summary>
        public static IFilterViewModel Hierarchy(AreaItemsCollection area, string name)
        {
            return area.OfType<IFilterViewModel>().First(f => f.Hierarchy.Name == name);
        }

        public static IFilterMember FilterMember(IFilterViewModel filterViewModel, string caption)
        {
            return filterViewModel.FilterMembers.First(m => m.Caption == caption);
        }

        /// <summary>
        /// One string per tuple, with its members' captions joined by "/", so a tuple of Chai and
        /// Germany gives "Chai/Germany".
        /// </summary>
        public static string[] Captions(IResultAxis axis)
        {
            return axis.Tuples.Select(t => string.Join("/", t.Members.Select(m => m.Caption).ToArray())).ToArray();
        }

        public static decimal?[,] Values(IResult result)
        {
            var cells = result.Cells;
            var values = new decimal?[cells.GetLength(0), cells.GetLength(1)];
            for (int r = 0; r < cells.GetLength(0); r++)
                for (int c = 0; c < cells.GetLength(1); c++)
                    values[r, c] = cells[r, c] == null ? null : Convert.ToDecimal(cells[r, c].Value);
            return values;
        }
    }
}
