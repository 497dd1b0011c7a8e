/*
 * Holds one timestamped double value.
 */
using System;

namespace HighPerformanceScenarios
{
  

    public class TestDataItem
    {
        public DateTime Label { get; set; }
        public double Value { get; set; }
    }
}
