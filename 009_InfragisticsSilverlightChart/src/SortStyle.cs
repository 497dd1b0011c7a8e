using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Infragistics.Silverlight.Chart
{
 /// <summary>
 /// defines the sort order
 /// </summary>
  public enum SortStyle
  {
    /// <summary>
    /// no sorting
    /// </summary>
    None,
    /// <summary>
    /// ascending
    /// </summary>
    Ascending,
    /// <summary>
    /// descending
    /// </summary>
    Descending,
  }
}
