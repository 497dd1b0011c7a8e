using System.Windows;
using System.Windows.Controls.Primitives;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// defines the type of chart
    /// </summary>
    public enum ChartType
    {
        /// <summary>
        /// line chart
        /// </summary>
        Line,
        /// <summary>
        /// bar chart
        /// </summary>
        Bar,
        /// <summary>
        /// pie chart
        /// </summary>
        Pie,
        /// <summary>
        /// column chart
        /// </summary>
        Column,
        /// <summary>
        /// scatter chart
        /// </summary>
        Scatter,
        /// <summary>
        /// bubble chart
        /// </summary>
        Bubble,
        /// <summary>
        /// box chart
        /// </summary>
        Box,
        /// <summary>
        /// area chart
        /// </summary>
        Area,
        /// <summary>
        /// candlestick chart
        /// </summary>
        Candlestick,
        /// <summary>
        /// funnel chart
        /// </summary>
        Funnel,
        /// <summary>
        /// doughnut chart
        /// </summary>
        Doughnut,
        /// <summary>
        /// spline chart
        /// </summary>
        Spline,
        /// <summary>
        /// spline area chart
        /// </summary>
        SplineArea,
        /// <summary>
        /// column chart with stacked point display
        /// </summary>
        StackedColumn,
        /// <summary>
        /// area chart with stacked point display
        /// </summary>
        StackedArea,
        /// <summary>
        /// bar chart with stacked point display
        /// </summary>
        StackedBar,
        /// <summary>
        /// line chart with stacked point display
        /// </summary>
        StackedLine,
        /// <summary>
        /// spline chart with stacked point display
        /// </summary>
        StackedSpline,
        /// <summary>
        /// spline area chart with stacked point display;
        /// </summary>
        StackedSplineArea,
        /// <summary>
        /// candlestick chart with stock chart styling.
        /// </summary>
        Stock,
        /// <summary>
        /// point marker chart
        /// </summary>
        Point,
        /// <summary>
        /// 100% stacked column chart
        /// </summary>
        Stacked100Column,
        /// <summary>
        /// 100% stacked bar chart
        /// </summary>
        Stacked100Bar,
        /// <summary>
        /// 100% stacked area chart
        /// </summary>
        Stacked100Area,
        /// <summary>
        /// 100% stacked line chart
        /// </summary>
        Stacked100Line,
        /// <summary>
        /// 100% stacked spline chart
        /// </summary>
        Stacked100Spline,
        /// <summary>
        /// 100% stacked spline area chart
        /// </summary>
        Stacked100SplineArea,
        /// <summary>
        /// scatter line chart
        /// </summary>
        ScatterLine

    }

    /// <summary>
    /// Internal traits used to classify chart types: where colors come from, stacking, scatter,
    /// marker or scene drawing, stock, bubble and clustered layout.
    /// </summary>
    internal enum ChartTypeAttribute
    {
        /// <summary>
        /// The fill comes from each point rather than from the series.
        /// </summary>
        ColorFromPoint,
        /// <summary>
        /// The series color is used for the stroke.
        /// </summary>
        StrokeMainColor,
        Bar,
        /// <summary>
        /// The points of several series are stacked on top of each other.
        /// </summary>
        Stacked,
        /// <summary>
        /// Stacked values are scaled so each category adds up to 100 percent.
        /// </summary>
        Stacked100,
        Scatter,
        /// <summary>
        /// The points are drawn as markers.
        /// </summary>
        MarkerPoint,
        Scene,
        Stock,
        Bubble,
        /// <summary>
        /// The points of several series sit side by side within a category.
        /// </summary>
        Clustered
    }
}
