using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    #region IPivotScrollInfo

    /// <summary>
    /// Represents scroll providing pivot info.
    /// </summary>
    public interface IPivotScrollInfo
    {
        /// <summary>
        /// Gets the vertical scrollbar.
        /// </summary>
        ScrollBar VerticalScrollBar { get; }

        /// <summary>
        /// Gets the horizontal scrollbar.
        /// </summary>
        ScrollBar HorizontalScrollBar { get; }
    }

    #endregion IPivotScrollInfo
}
