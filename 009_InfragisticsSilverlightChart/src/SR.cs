using System.Globalization;
using System.Resources;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// The chart's message texts (errors and warnings), read from Strings.resx by key.
    /// </summary>
    internal static class SR
    {
        private static readonly ResourceManager Resources =
            new ResourceManager("Infragistics.Silverlight.Chart.Strings", typeof(SR).Assembly);

        internal static string GetString(string name)
        {
            return Resources.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
