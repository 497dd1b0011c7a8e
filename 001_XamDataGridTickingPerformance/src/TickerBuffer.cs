/*
 * Simulates a live order feed over a fixed-length window of Order objects and exposes it to WPF as
 * a non-generic list. A DispatcherTimer fires timer_Tick, which appends one new order and trims
 * the oldest so the count returns to _windowSize. It then changes every order's size, fill state,
 * status, type and lettered columns by random amounts. Static switches set by the window decide
 * how the change is announced: one Reset CollectionChanged per tick, one RaisePropertyChanged per
 * order, or neither from this class. The inner ObservableCollection's own events are not
 * forwarded, so bindings see only this object's CollectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Threading;

namespace XamDataGridTickingPerformance
{
    public class TickerBuffer : DependencyObject, INotifyCollectionChanged, IList, ICollection
    {
        /// <summary>
        /// Holds the orders in arrival order, oldest at index 0. Every IList and ICollection member
        /// delegates to it.
        /// </summary>
        ObservableCollection<Order> _dataSource = new ObservableCollection<Order>();

        /// <summary>
        /// Ticks are raised on the dispatcher of the thread that builds the buffer, so the list is
        /// changed on that thread. FeedUpdateInterval replaces the 500 ms default.
        /// </summary>
        DispatcherTimer updateTimer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(500) };

        Random rand = new Random();

        /// <summary>
        /// Holds the order the tick loop is working on. It is reassigned for each index and still
        /// refers to the last order after the loop ends.
        /// </summary>
        Order currentlyUpdatedOrder = null;

        /// <summary>
        /// Static, so all buffers share the delivery mode. MainWindow's handlers set these flags,
        /// and timer_Tick reads the throttle flag once per order and the collection flag once per
        /// tick.
        /// </summary>
        public static bool IsCollectionChangedActivated = true;
        public static bool IsPropertyThrottleActivated = false;

        /// <summary>
        /// Stored as a dependency property apart from _windowSize. FillWindow and timer_Tick read
        /// only _windowSize, so setting WindowSize does not resize the buffer.
        /// </summary>
        public int WindowSize
        {
            get { return (int)GetValue(WindowSizeProperty); }
            set { SetValue(WindowSizeProperty, value); }
        }

        public static readonly DependencyProperty WindowSizeProperty = DependencyProperty.Register("WindowSize", typeof(int), typeof(TickerBuffer), new UIPropertyMetadata(0));

        int _windowSize;
        /// <summary>
        /// The list is filled before the timer starts, so the first tick already updates windowSize
        /// orders.
        /// </summary>
        public TickerBuffer( int windowSize )
        {
            _windowSize = windowSize;
            FillWindow();
            updateTimer.Tick += new EventHandler(timer_Tick);
            // The timer starts here, so StartFeed is needed only after StopFeed.
            updateTimer.Start();
        }

        /// <summary>
        /// Changes only the time between ticks. Each tick still touches every order.
        /// </summary>
        public TimeSpan FeedUpdateInterval
        {
            get { return updateTimer.Interval; }
            set { updateTimer.Interval = value; }
        }

       
        /// <summary>
        /// NextDouble is in [0,1), so the scaled value lies in [-5,5) before rounding to two
        /// decimals. For example, 0.73125 gives 7.3125 - 5 = 2.3125, which rounds to 2.31. Inputs
        /// of 0.9995 and above round to 5.00.
        /// </summary>
        decimal GetRoundedRandom()
        {
            return Math.Round((decimal)rand.NextDouble() * 10 - 5, 2);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Each tick adds one order and drops the oldest beyond windowSize, so every tick
            // updates windowSize orders. In the property modes no collection event follows, so
            // the view is not told about the added or removed orders.
            _dataSource.Add(Order.Initialize());
            // A while rather than an if, so a list that has grown past _windowSize (for example
            // through IList.Add) is trimmed fully in one tick. With _windowSize 1000 the count
            // goes 1000, then 1001, then back to 1000.
            while (_dataSource.Count > _windowSize)
                _dataSource.RemoveAt(0);



            // Runs over the trimmed list, so the order added this tick is updated in the same
            // pass.
            for (int i = 0; i < _dataSource.Count; i++)
            {
                currentlyUpdatedOrder = _dataSource[i];
                currentlyUpdatedOrder.Size += 100;
                currentlyUpdatedOrder.Filled += 1;
                currentlyUpdatedOrder.Remain -= 1;

                // Remain is clamped at 0. An order with Remain 1 drops to 0 and becomes Filled,
                // and on later ticks it is decremented to -1 and reset to 0, so it stays Filled.
                if (currentlyUpdatedOrder.Remain <= 0)
                {
                    currentlyUpdatedOrder.Remain = 0;
                    currentlyUpdatedOrder.Status = "Filled";
                }
                else
                {
                    currentlyUpdatedOrder.Status = "Partial";
                }

                #region column updates

                // Each lettered column moves by its own independent step in [-5.00, 5.00], so
                // every column performs a random walk.
                currentlyUpdatedOrder.ColumnA += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnB += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnC += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnD += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnE += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnF += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnG += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnH += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnI += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnJ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnK += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnL += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnM += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnN += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnO += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnP += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnQ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnR += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnS += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnT += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnU += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnV += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnW += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnX += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnY += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnZ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAA += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAB += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAC += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAD += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAE += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAF += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAG += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAH += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAI += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAJ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAK += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAL += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAM += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAN += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAO += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAP += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAQ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAR += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAS += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAT += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAU += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAV += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAW += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAX += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAY += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnAZ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBA += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBB += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBC += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBD += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBE += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBF += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBG += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBH += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBI += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBJ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBK += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBL += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBM += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBN += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBO += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBP += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBQ += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBR += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBS += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBT += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBU += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBV += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBW += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBX += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBY += GetRoundedRandom();
                currentlyUpdatedOrder.ColumnBZ += GetRoundedRandom();
                currentlyUpdatedOrder.Type = Order.RandomType();
                #endregion

                // In throttle mode each order gets one notification, after all its setters have
                // run, carrying an empty name instead of one name per property.
                if( IsPropertyThrottleActivated )
                    currentlyUpdatedOrder.RaisePropertyChanged(string.Empty);
            
            
            }
            // Raised once after the whole pass, so a view such as ListCollectionView rebuilds and
            // re-sorts once per tick rather than once per change. Added and removed orders reach a
            // view only through this event.
            if( IsCollectionChangedActivated )
                RaiseCollectionChanged();
        }




        public void StartFeed()
        {
            updateTimer.Start();
        }

        public void StopFeed()
        {
            updateTimer.Stop();
        }

        

        /// <summary>
        /// Replaces every order with _windowSize new ones and raises nothing itself, so a bound
        /// view sees the new rows only after the next Reset.
        /// </summary>
        public void FillWindow()
        {
            _dataSource.Clear();
            for (int i = 0; i < _windowSize; i++)
            {
                _dataSource.Add(Order.Initialize());
            }
        }


        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _dataSource.GetEnumerator();
        }

        #endregion


        #region INotifyCollectionChanged Members

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// A Reset carries no item details, so listeners must re-read the whole list through the
        /// IList members.
        /// </summary>
        public void RaiseCollectionChanged()
        {
            if (CollectionChanged != null)
                CollectionChanged(this , new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset) );
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Non-Order values are ignored and -1 is returned. The index is looked up after adding, so
        /// adding an order already in the list returns its first position, not the new last slot.
        /// Like the other IList mutators, this raises no CollectionChanged from this object.
        /// </summary>
        int IList.Add(object value)
        {
            if (value is Order)
            {
                _dataSource.Add(value as Order);
                return _dataSource.IndexOf(value as Order);
            }
            else
                return -1;
        }

        void IList.Clear()
        {
            _dataSource.Clear();
        }

        bool IList.Contains(object value)
        {
            if( value is Order )
                return _dataSource.Contains(value as Order);
            else
                return false;
        }

        int IList.IndexOf(object value)
        {
            if( value is Order )
                return _dataSource.IndexOf(value as Order);
            else
                return -1;
        }

        void IList.Insert(int index, object value)
        {
            throw new NotImplementedException();
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Removes only the first occurrence of the order. Non-Order values are ignored.
        /// </summary>
        void IList.Remove(object value)
        {
            if( value is Order )
                _dataSource.Remove(value as Order);
        }

        /// <summary>
        /// Indexes at or past Count are ignored. A negative index still reaches the inner
        /// collection, which throws ArgumentOutOfRangeException.
        /// </summary>
        void IList.RemoveAt(int index)
        {
            if( index < _dataSource.Count )
                _dataSource.RemoveAt(index);
        }

        /// <summary>
        /// Reads pass through to the inner collection and throw for an out-of-range index. Writes
        /// of anything other than an Order are ignored without notice.
        /// </summary>
        public object this[int index]
        {
            get
            {
                return _dataSource[index];
            }
            set
            {
                if (value is Order)
                    _dataSource[index] = value as Order;
            }
        }

        #endregion


        #region ICollection Members

        /// <summary>
        /// Copies in list order, one slot per order, starting at index. The array needs Count free
        /// slots from index onward, or SetValue throws.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            foreach (Order o in _dataSource)
                array.SetValue(o, index++);
        }

        public int Count
        {
            get { return _dataSource.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return new object(); }
        }

        #endregion
    }
}
