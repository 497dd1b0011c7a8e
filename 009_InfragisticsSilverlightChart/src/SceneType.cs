using System;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// type of chart
    /// </summary>
    [Flags]
    internal enum SceneType
    {
        None,
        /// <summary>
        /// defines the chart appearance as a column chart
        /// </summary>
        Column = 1,
        /// <summary>
        /// defines the chart appearance as a bar chart
        /// </summary>
        Bar = 2,
        /// <summary>
        /// defines the chart appearance as a scatter chart
        /// </summary>
        Scatter = 4,
        /// <summary>
        /// defines the chart appearance as a bubble chart
        /// </summary>
        Bubble = 8,
        /// <summary>
        /// defines the chart appearance as a pie chart
        /// </summary>
        Pie = 16,
        /// <summary>
        /// defines the chart appearance as a 100% stacked chart;
        /// only applicable to column and bar charts
        /// </summary>
        Stacked100 = 32
    }
}
