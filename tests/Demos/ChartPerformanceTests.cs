/*
 * Checks that DataLoader.HistoricalData holds the 40 rows shipped with the program, with known
 * values in its first row. It also checks that each Row setter raises PropertyChanged under its
 * own name.
 */
using System;
using System.Collections.Generic;
using XamDataChartPerformance;
using Xunit;

namespace Tests.Demos
{
    // 005: TickerBuffer needs PresentationCore (UIPropertyMetadata); the rows it draws from do not.
    public class ChartPerformanceTests
    {
        [Fact]
        public void HistoricalRowsComeFromTheShippedFileAndNotifyUnderTheirOwnNames()
        {
            IList<Row> rows = DataLoader.HistoricalData;
            Assert.Equal(40, rows.Count);
            Row first = rows[0];
            Assert.Equal(new DateTime(2009, 1, 2), first.Date);
            Assert.Equal(25.0, first.Open);
            Assert.Equal(94800, first.Volume);
            // Y's size matches Open, whatever its sign.
            Assert.Equal(first.Open, Math.Abs(first.Y));

            var names = new List<string>();
            first.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            // Each property is set to the value it already holds, and all six names are still
            // expected, so the setters raise the event without comparing old and new values.
            first.Date = first.Date;
            first.Open = first.Open;
            first.High = first.High;
            first.Low = first.Low;
            first.Close = first.Close;
            first.Volume = first.Volume;
            Assert.Equal(new[] { "Date", "Open", "High", "Low", "Close", "Volume" }, names);
        }
    }
}
