/*
 * Keeps a sliding window of rows copied cyclically from an input list and exposes it as an
 * enumerable that raises change notifications. Each add method appends rows, drops the oldest rows
 * beyond WindowSize, and then raises one Reset. Generate appends random rows instead and does not
 * trim the window.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace HighPerformanceScenarios
{
    public class TickerBuffer : DependencyObject, INotifyCollectionChanged, IEnumerable
    {
        public int WindowSize
        {
            get { return _windowSize; }
            set { _windowSize = value; }
        }
        IEnumerable _inputSource;
        private int _windowSize;
        public TickerBuffer(IEnumerable inputSource)
        {
            this._inputSource = inputSource;
            _windowSize = 500;
        }
        public TickerBuffer(IEnumerable inputSource, int windowSize)
        {
            this._inputSource = inputSource;
            _windowSize = windowSize;
        }
        /// <summary>
        /// Grows without bound and is wrapped by modulo on each read, so the next add call
        /// continues where the last one stopped.
        /// </summary>
        int _position = 0;

        public void Generate(int recordCount)
        {
            Random random = new Random();

            DateTime dataStart = new DateTime(1990, 01, 01, 00, 00, 00);
            for (int i = 0; i < recordCount; i++)
            {
                // Open is 0 to 99 and delta is 0 to 4. For example, 50 and 3 give the values 50,
                // 53, 47 and 56.
                double open = random.Next(100);
                double delta = random.Next(5);
                _historicalDataSource.Add(new Row(dataStart.AddSeconds(1).ToShortDateString(), open, open + delta, open - delta, open + 2 * delta, 0));
            }

            // The class raises a single Reset itself; it does not forward the inner collection's
            // per-item events.
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        ObservableCollection<Row> _historicalDataSource = new ObservableCollection<Row>();

        public void AddRecordsFromHistoricalData(int recordCount)
        {
           int price=100;
            for (int i = 0; i < recordCount; i++)
            {
                // The input must be an IList with at least one item. Items that are not Row are
                // added as null. With 3 inputs and position 2, four reads take indices 2, 0, 1 and
                // 2.
                _historicalDataSource.Add( ((IList)_inputSource)[_position % ((IList)_inputSource).Count] as Row);
                // With recordCount 10, only i 5 gets 200 and every other i gets 100; the prices
                // are set at buffer index i.
                if (i == recordCount / 2)
                    price = 200;
                else
                    price = 100;
                _historicalDataSource[i].Open = price;
                _historicalDataSource[i].High = price;
                _historicalDataSource[i].Low = price;
                _historicalDataSource[i].Close = price;
                _historicalDataSource[i].Close1 = price;
                _historicalDataSource[i].Close2 = price;
                _historicalDataSource[i].Close3 = price;
                _historicalDataSource[i].Close4 = price;
                _position++;
            }

            // Removes from the front, so with a window of 500 and 520 rows the 20 oldest go.
            while (_historicalDataSource.Count > _windowSize)
                _historicalDataSource.RemoveAt(0);

            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void AddRecordsFromHistoricalData(int recordCount, int position)
        {
            // Restarts reading at the given position, and the prices are left as read.
            _position = position;
            for (int i = 0; i < recordCount; i++)
            {
                _historicalDataSource.Add(((IList)_inputSource)[_position % ((IList)_inputSource).Count] as Row);
                _position++;
            }

            while (_historicalDataSource.Count > _windowSize)
                _historicalDataSource.RemoveAt(0);

            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator GetEnumerator()
        {
            return this._historicalDataSource.GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
