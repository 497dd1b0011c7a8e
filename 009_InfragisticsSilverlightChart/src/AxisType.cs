using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// defines the type of axis
    /// </summary>
    public enum AxisType
    {
        /// <summary>
        /// primary x-axis
        /// </summary>
        PrimaryX,
        /// <summary>
        /// primary y-axis
        /// </summary>
        PrimaryY,
        /// <summary>
        /// secondary x-axis
        /// </summary>
        SecondaryX,
        /// <summary>
        /// secondary y-axis
        /// </summary>
        SecondaryY
    }
}
