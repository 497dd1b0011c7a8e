/*
 * Exercises the high-performance demo's data: a TickerBuffer filled from the historical rows, the
 * notifications of the FXOrder feed's update, and PerformanceMonitor's readout after 20,000 orders
 * are loaded. FXOrder is reached by reflection through DataLoader's assembly. Its GetRandomFXOrder
 * and UpdateFXOrder are invoked with a null target, so both must be static.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using HighPerformanceScenarios;
using Xunit;

namespace Tests.Demos
{
    public class HighPerformanceTests
    {
        // FXOrder is internal to the program.
        static readonly Type fxOrder = typeof(DataLoader).Assembly.GetType("HighPerformanceScenarios.FXOrder");

        static object NewOrder()
        {
            return fxOrder.GetMethod("GetRandomFXOrder").Invoke(null, null);
        }

        // The volume chart's Bind: a buffer of N records from the shipped prices, one Reset.
        [Fact]
        public void VolumeChartBufferHoldsNRecordsOfTheShippedPrices()
        {
            IList<Row> data = DataLoader.HistoricalData;
            Assert.Equal(40, data.Count);
            Assert.Equal(new DateTime(2009, 1, 2), data[0].Date);
            Assert.Equal(94800, data[0].Volume);

            var buffer = new TickerBuffer(data, 50);
            var actions = new List<NotifyCollectionChangedAction>();
            buffer.CollectionChanged += (s, e) => actions.Add(e.Action);
            // The buffer is filled with 50 records although the shipped data has only 40 rows.
            buffer.AddRecordsFromHistoricalData(50);

            List<Row> rows = buffer.Cast<Row>().ToList();
            Assert.Equal(50, rows.Count);
            // Record 45 is expected to be data[5], that is 45 − 40, as if the rows were taken
            // again from the start once all 40 are used.
            Assert.Same(data[5], rows[45]);
            // The whole fill is announced as one Reset, not one Add per record.
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
        }

        // The FX grid feed's update: every column the update writes is announced under a property
        // the grid can bind.
        [Fact]
        public void FxOrderUpdateAnnouncesEveryColumnUnderItsOwnName()
        {
            object order = NewOrder();
            var names = new List<string>();
            ((INotifyPropertyChanged)order).PropertyChanged += (s, e) => names.Add(e.PropertyName);
            fxOrder.GetMethod("UpdateFXOrder").Invoke(null, new[] { order });

            // A name may be raised more than once, so distinct names are counted: 54 of them.
            Assert.Equal(54, names.Distinct().Count());
            // Every name raised must match a property of FXOrder, so a misspelt name would fail
            // here.
            Assert.All(names, name => Assert.NotNull(fxOrder.GetProperty(name)));
        }

        // The 20,000-order load and the readout of its timing.
        [Fact]
        public void HighVolumeLoadReadoutGivesTimeAndMemory()
        {
            var orders = new ObservableCollection<object>();
            var monitor = new PerformanceMonitor();
            monitor.StartMonitor();
            for (int i = 0; i < 20000; i++)
                orders.Add(NewOrder());
            monitor.StopMonitor();

            // The readout is label;value pairs separated by semicolons. The difference may be
            // negative, because memory can shrink between the two readings.
            Match m = Regex.Match(monitor.getInfoUserFriendly(), @"^Time duration in ms;(\d+);Memory before;(\d+);Memory after;(\d+);Memory diff;(-?\d+)$");
            Assert.True(m.Success, monitor.getInfoUserFriendly());
            Assert.Equal(monitor.operationDurationMS, long.Parse(m.Groups[1].Value));
            // The difference must equal after minus before; for example, 1000 before and 1500
            // after give 500.
            Assert.Equal(long.Parse(m.Groups[3].Value) - long.Parse(m.Groups[2].Value), long.Parse(m.Groups[4].Value));
            Assert.Equal(20000, orders.Count);
        }
    }
}
