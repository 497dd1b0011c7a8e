/*
 * A base for scrolling pivot panels that reach their scroll source, layout and reverse-measure
 * settings through the grid. Setting Grid also stores the same grid as ScrollInfo. The
 * reverse-measure properties keep no state of their own: they read and write Grid.GridPanel, so
 * every panel of a grid shares them. Grid must be set before any of these members is used.
 */
namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Base class for panels that uses UIContainerManager -> because it utilized grid's virtualization.
    /// </summary>
    public abstract class PivotScrollPanel : PivotPanelBase
    {
        #region Properties

        #region Internal

        #region Grid

        internal override XamPivotGrid Grid
        {
            get
            {
                return base.Grid;
            }
            // ScrollInfo has a private setter, so it stays null until Grid is assigned, and it
            // changes only through this setter.
            set
            {
                base.Grid = value;
                ScrollInfo = value;
            }
        }

        #region IsReverseRowsMeasure

        /// <summary>
        /// Each of these properties passes straight through to the grid's panel, so a value set
        /// from one panel is visible to all the others.
        /// </summary>
        internal bool IsReverseRowsMeasure
        {
            get
            {
                return Grid.GridPanel.IsReverseRowsMeasure;
            }
            set
            {
                Grid.GridPanel.IsReverseRowsMeasure = value;
            }
        }

        #endregion // IsReverseRowsMeasure

        #region ReverseRowStartIndex

        internal int ReverseRowStartIndex
        {
            get
            {
                return Grid.GridPanel.ReverseRowStartIndex;
            }
            set
            {
                Grid.GridPanel.ReverseRowStartIndex = value;
            }
        }

        #endregion // ReverseRowStartIndex

        #region IsReverseCellsMeasure

        internal bool IsReverseCellsMeasure
        {
            get
            {
                return Grid.GridPanel.IsReverseCellMeasure;
            }
            set
            {
                Grid.GridPanel.IsReverseCellMeasure = value;
            }
        }

        #endregion // IsReverseCellsMeasure

        #region ReverseCellStartIndex

        internal int ReverseCellStartIndex
        {
            get
            {
                return Grid.GridPanel.ReverseCellStartIndex;
            }
            set
            {
                Grid.GridPanel.ReverseCellStartIndex = value;
            }
        }

        #endregion // ReverseCellStartIndex

        #region GridLayout

        /// <summary>
        /// Read through Grid on each access, so it follows whichever grid is currently assigned.
        /// </summary>
        internal PivotGridLayout GridLayout
        {
            get
            {
                return Grid.GridLayout;
            }
        }

        #endregion // GridLayout

        #endregion // Grid

        #endregion // Internal

        #region Protected

        #region ScrollInfo

        /// <summary>
        /// Gets the current scroll info.
        /// </summary>
        protected IPivotScrollInfo ScrollInfo
        {
            get;
            private set;
        }

        #endregion // ScrollInfo

        #endregion Protected

        #endregion // Properties
    }
}
