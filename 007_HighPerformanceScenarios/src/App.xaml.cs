using System.Windows;

namespace HighPerformanceScenarios
{
    public partial class App : Application
    {
    }
}
