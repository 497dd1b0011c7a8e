// Doubles of the chart classes that the linked parameter files name (see ChartParts.csproj).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Infragistics.Silverlight.Chart
{
    internal class XamWebChart { }

    internal class Animation { }

    internal class DataPoint
    {
        internal void UpdatePoints() { }
    }

    internal class Series
    {
        internal void UpdateSeries() { }
    }

    internal static class ColorConverter
    {
        internal static System.Windows.Media.Color FromString(string value) { return default(System.Windows.Media.Color); }
    }
}
