using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// defines the type of data in a DataPointTemplate
    /// </summary>
    public enum ChartParameterType
    {
        /// <summary>
        /// values on x-axis
        /// </summary>
        ValueX,
        /// <summary>
        /// values on y-axis
        /// </summary>
        ValueY,
        /// <summary>
        /// radius values in Pie and Doughnut charts
        /// </summary>
        Radius,
        /// <summary>
        /// high value in candlestick charts
        /// </summary>
        High,
        /// <summary>
        /// low value in candlestick charts
        /// </summary>
        Low,
        /// <summary>
        /// open value in candlestick and stock charts
        /// </summary>
        Open,
        /// <summary>
        /// close value in candlestick and stock charts
        /// </summary>
        Close,
        /// <summary>
        /// width of bar or column
        /// </summary>
        PointWidth,
        /// <summary>
        /// whether point is exploded
        /// </summary>
        Exploded,
        /// <summary>
        /// amount of explosion
        /// </summary>
        ExplodedRadius,
        /// <summary>
        /// candlestick negative point color
        /// </summary>
        CandlestickNegativeFill,
        /// <summary>
        /// candlestick negative point outline color
        /// </summary>
        CandlestickNegativeStroke,
        /// <summary>
        /// rounding applied to funnel rectangles
        /// </summary>
        RectangleRounding,
        /// <summary>
        /// whether point is exploded
        /// </summary>
        ExplodedAnimation,
        /// <summary>
        /// lower stat in box plot
        /// </summary>
        Min,
        /// <summary>
        /// upper stat in box plot
        /// </summary>
        Max,
        /// <summary>
        /// lower quartile in box plot
        /// </summary>
        Q1,
        /// <summary>
        /// median in box plot
        /// </summary>
        Q2,
        /// <summary>
        /// upper quartile in box plot
        /// </summary>
        Q3

    }
}
