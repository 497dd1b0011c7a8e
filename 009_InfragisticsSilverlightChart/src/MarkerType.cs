using System.Windows;

namespace Infragistics.Silverlight.Chart
{
  /// <summary>
  /// custom shape to be used when drawing markers on DataChart
  /// </summary>
  public enum MarkerType
  {
    /// <summary>
    /// no marker
    /// </summary>
    None,
    /// <summary>
    /// circle marker
    /// </summary>
    Circle,
    /// <summary>
    /// rectangle marker
    /// </summary>
    Rectangle,
    /// <summary>
    /// triangle marker
    /// </summary>
    Triangle,
    /// <summary>
    /// hexagon marker
    /// </summary>
    Hexagon,
    /// <summary>
    /// 5-pointed star marker
    /// </summary>
    Star5,
    /// <summary>
    /// 6-pointed star marker
    /// </summary>
    Star6,
    /// <summary>
    /// 7-pointed star marker
    /// </summary>
    Star7,
    /// <summary>
    /// 8 pointed star marker
    /// </summary>
    Star8,
    /// <summary>
    /// custom marker
    /// </summary>
    Custom
  }
}
