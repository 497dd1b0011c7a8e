using System.Collections.Generic;
using XamDataGridTickingPerformance;
using Xunit;

namespace Tests.Demos
{
    // 001: TickerBuffer needs PresentationCore (UIPropertyMetadata); the orders it ticks do not.
    public class TickingGridTests
    {
        [Fact]
        public void OrdersNotifyTheGridOnlyInTheModeThatIsOn()
        {
            Order order = Order.Initialize();
            var names = new List<string>();
            order.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            try
            {
                // Collection events and property throttle: the setters stay silent, the throttle's
                // one call per order still reaches the grid.
                Order.IsPropertyChangedActivated = false;
                order.Size += 100;
                order.ColumnBZ += 1.25m;
                Assert.Empty(names);
                order.RaisePropertyChanged(string.Empty);
                Assert.Equal(new[] { "" }, names);

                // Property events: every setter tells its own name.
                names.Clear();
                Order.IsPropertyChangedActivated = true;
                order.Filled += 1;
                order.Remain -= 1;
                order.Status = "Partial";
                order.ColumnAA += 1.25m;
                order.Type = Order.RandomType();
                Assert.Equal(new[] { "Filled", "Remain", "Status", "ColumnAA", "Type" }, names);
            }
            finally
            {
                Order.IsPropertyChangedActivated = false;
            }
        }
    }
}
