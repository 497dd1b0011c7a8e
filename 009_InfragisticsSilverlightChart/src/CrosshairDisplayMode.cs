using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// direction in which the crosshair is displayed
    /// </summary>
    public enum CrosshairDisplayMode
    {
        /// <summary>
        /// display vertical line
        /// </summary>
        Vertical,
        /// <summary>
        /// display horizontal line
        /// </summary>
        Horizontal,
        /// <summary>
        /// both
        /// </summary>
        Both
    }
}
