/*
 * Keeps a rolling window of price rows for a chart. TickerBuffer fills an ObservableCollection of
 * Row objects from DataLoader.HistoricalData. A DispatcherTimer then adds one randomly picked row
 * per tick and drops the oldest rows. Listeners get one Reset CollectionChanged per batch instead
 * of per-item events. MainWindow's sliders set the timer interval and recompute WindowSize as
 * milliseconds to show divided by the feed interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace XamDataChartPerformance {
  #region DataLoader
  public static partial class DataLoader {
    static IList<Row> data = null;

  }
  #endregion DataLoader

  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window {
    public MainWindow() {
      InitializeComponent();
    }

    private void feedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
      // The slider value is taken as milliseconds between feed ticks.
      tickerBuffer.FeedUpdateInterval = TimeSpan.FromMilliseconds((sender as Slider).Value);
      // This handler can run while the XAML is still loading, before timeToShowSlider is assigned,
      // so the window size is only recomputed once that slider exists.
      if (timeToShowSlider != null)
        tickerBuffer.WindowSize = (int)(TimeSpan.FromSeconds(timeToShowSlider.Value).TotalMilliseconds / feedSlider.Value);
    }

    private void timeToShowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
      tickerBuffer.WindowSize = (int)(TimeSpan.FromSeconds(timeToShowSlider.Value).TotalMilliseconds / feedSlider.Value);
    }
  }

  /// <summary>
  /// Works as an items source: enumeration yields the rows currently in the window, and every
  /// change is reported as Reset, so listeners re-read the whole window.
  /// </summary>
  public class TickerBuffer : DependencyObject, INotifyCollectionChanged, IEnumerable {
    public int WindowSize {
      get { return (int)GetValue(WindowSizeProperty); }
      set { SetValue(WindowSizeProperty, value); }
    }
    /// <summary>
    /// Defaults to 0 until MainWindow's slider handlers set it.
    /// </summary>
    public static readonly DependencyProperty WindowSizeProperty = DependencyProperty.Register("WindowSize", typeof(int), typeof(TickerBuffer), new UIPropertyMetadata(0));
    private IEnumerable _inputSource;
    private int _windowSize;
    Random r = new Random();
    int _position = 0;
    ObservableCollection<Row> _historicalDataSource = new ObservableCollection<Row>();
    /// <summary>
    /// Starts at one second; FeedUpdateInterval replaces the interval while the timer keeps
    /// running.
    /// </summary>
    DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1000) };

    /// <summary>
    /// Only this constructor pre-fills 100 rows and starts the timer; the other two only store the
    /// source and size.
    /// </summary>
    public TickerBuffer() {
      _windowSize = 100;
      _inputSource = DataLoader.HistoricalData;

      FillWindow();

      timer.Tick += new EventHandler(timer_Tick);
      timer.Start();
    }

    public TimeSpan FeedUpdateInterval { get { return timer.Interval; } set { timer.Interval = value; } }

    void timer_Tick(object sender, EventArgs e) {
      AddRecordsFromHistoricalData(1);
    }

    public void StartFeed() {
      timer.Start();
    }

    public void StopFeed() {
      timer.Stop();
    }

    public TickerBuffer(IEnumerable inputSource) {
      _inputSource = inputSource;
      _windowSize = 500;
    }

    public TickerBuffer(IEnumerable inputSource, int windowSize) {
      _inputSource = inputSource;
      _windowSize = windowSize;
    }

    public void FillWindow() {
      _historicalDataSource.Clear();
      AddRecordsFromHistoricalData(_windowSize);
    }

    public void Generate(int recordCount) {
      // d is never reassigned, so every row gets the date string 1/1/1990, which Row parses back
      // with the same format.
      var d = new DateTime(1990, 1, 1, 0, 0, 0);

      for (int i = 0; i < recordCount; i++) {
        var val = r.Next(100);
        var delta = r.Next(5);
        // With val in 0–99 and delta in 0–4, open is val, high val + delta and low val − delta.
        _historicalDataSource. Add(new Row(d.AddSeconds(1).ToString("M/d/yyyy", CultureInfo.InvariantCulture), val, val + delta, val - delta, val + 2 * delta, 0));
      }
      if (CollectionChanged != null) CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void AddRecordsFromHistoricalData(int recordCount) {
      // Trims before adding, so after a one-row tick the collection holds at most WindowSize + 1
      // rows.
      while (_historicalDataSource.Count > WindowSize)
        _historicalDataSource.RemoveAt(0);
      for (int i = 0; i < recordCount; i++) {

        // r.Next(Count) yields 0 to Count − 1. The same Row instance can be added more than once,
        // and the source must be an IList.
        _historicalDataSource.Add((_inputSource as IList)[r.Next((_inputSource as IList).Count)] as Row);
      }
      if (CollectionChanged != null) CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
    public void AddRecordsFromHistoricalData(int recordCount, int position) {
      _position = position;
      for (int i = 0; i < recordCount; i++) {
        // Walks the source cyclically: with 50 source rows, position 48 and recordCount 4, indices
        // 48, 49, 0, 1 are added.
        _historicalDataSource.Add((_inputSource as IList)[_position % (_inputSource as IList).Count] as Row);
        _position++;
      }
      // Unlike the random overload, this one trims after adding and against _windowSize rather
      // than the WindowSize property.
      while (_historicalDataSource.Count > _windowSize)
        _historicalDataSource.RemoveAt(0);
      if (CollectionChanged != null) CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public IEnumerator GetEnumerator() {
      // Returns the live collection's enumerator, so it reflects rows added or removed later.
      return _historicalDataSource.GetEnumerator();
    }

    #region INotifyCollectionChanged Members

    public event NotifyCollectionChangedEventHandler CollectionChanged;

    #endregion
  }

  public class Row : INotifyPropertyChanged {
    double _x, _y;
    public Row(string date, double open, double high, double low, double close, double volume) {

      // The date string must match M/d/yyyy exactly, or ParseExact throws FormatException.
      this.Date = DateTime.ParseExact(date, "M/d/yyyy", CultureInfo.InvariantCulture);
      this.Open = open;
      this.High = high;
      this.Low = low;
      this.Close = close;
      this.Volume = volume;
      // r.Next(1000) returns 0–999, so X ranges from 500 down to −499.
      _x = (500 - r.Next(1000));
      // A coin flip gives Y the value of Open or its negation.
      _y = r.Next(2) == 1 ? Open * -1 : Open;
    }

    public override string ToString() {
      return this.Date + ":" + this.Open + ":" + this.High + ":" + this.Low + ":" + this.Close + ":" + this.Volume;
    }

    public double X { get { return _x; } }
    public double Y { get { return _y; } }

    DateTime _date;
    public DateTime Date {
      get { return _date; }
      set {
        _date = value;
        RaisePropertyChanged("Date");
      }
    }

    double _open;
    public double Open {
      get { return _open; }
      set {
        _open = value;
        RaisePropertyChanged("Open");
      }
    }

    double _high;
    public double High {
      get { return _high; }
      set {
        _high = value;
        RaisePropertyChanged("High");
      }
    }

    double _low;
    public double Low {
      get { return _low; }
      set {
        _low = value;
        RaisePropertyChanged("Low");
      }
    }
    double _close;
    public double Close {
      get { return _close; }
      set {
        _close = value;
        RaisePropertyChanged("Close");
      }
    }
    double _volume;
    public double Volume {
      get { return _volume; }
      set {
        _volume = value;
        RaisePropertyChanged("Volume");
      }
    }
    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    private void RaisePropertyChanged(string propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    /// <summary>
    /// One Random is shared by every Row, so instances built in quick succession still get
    /// different X and Y values.
    /// </summary>
    static Random r = new Random();
  }
}
