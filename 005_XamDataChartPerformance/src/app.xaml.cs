using System.Windows;

namespace XamDataChartPerformance {
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application {
  }
}
