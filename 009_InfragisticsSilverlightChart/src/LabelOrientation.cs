using System.Windows;


namespace Infragistics.Silverlight.Chart
{
  /// <summary>
  /// point marker direction
  /// </summary>
  internal enum LabelOrientation
  {
    /// <summary>
    /// Horizontal orientation
    /// </summary>
    Horizontal,
    /// <summary>
    /// Vertical Orientation
    /// </summary>
    Vertical,
    /// <summary>
    /// Left rotation orientation.
    /// </summary>
    DiagonalLeft,
    /// <summary>
    /// Right rotation orientation.
    /// </summary>
    DiagonalRight
  }
}
