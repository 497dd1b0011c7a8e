using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// defines perspective in a DataChartScene
    /// </summary>
    public enum HierarchicalChartAxis
    {
        /// <summary>
        /// points form a sphere or cylinder
        /// </summary>
        Radius,
        /// <summary>
        /// points form a cone or cylinder
        /// </summary>
        HeightAndRadius,
        /// <summary>
        /// points form a truncated or full cone
        /// </summary>
        HeightWithRadiusIncrementConstant,
        /// <summary>
        /// points form a tight cone or cylinder
        /// </summary>
        HeightWithSlopeConstant
    }
}
