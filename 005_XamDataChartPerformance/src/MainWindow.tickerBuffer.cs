namespace XamDataChartPerformance {
  public partial class MainWindow
  {
    /// <summary>
    /// The TickerBuffer of Window.Resources that both scatter series show. Its x:Name makes no
    /// field (it is a resource), so the slider handlers reach it through its key.
    /// </summary>
    TickerBuffer tickerBuffer
    {
      get { return (TickerBuffer)Resources["tickerBuffer"]; }
    }
  }
}
