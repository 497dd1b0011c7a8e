using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// defines the default color scheme in pie and doughnut charts
    /// </summary>
    public enum DataPointColor
    {
        /// <summary>
        /// automatically determine color scheme
        /// </summary>
        Auto,
        /// <summary>
        /// all points the same color
        /// </summary>
        Same,
        /// <summary>
        /// use different colors for each point
        /// </summary>
        Different
    }
}
