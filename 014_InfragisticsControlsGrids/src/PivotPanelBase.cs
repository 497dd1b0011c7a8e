using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Base class for custom panels that are used as cell container in grid like area in <see cref="XamPivotGrid"/> control.
    /// </summary>
    public abstract class PivotPanelBase : Panel
    {
        #region Fields

        /// <summary>
        /// Contains control wrappers that are not able to release in initial MeasureOverride
        /// </summary>
        protected readonly Collection<PivotGridCellBase> NonReleasedCells;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of a class that derives from <see cref="PivotPanelBase"/> class.
        /// </summary>
        protected PivotPanelBase()
        {
            // Filled by ReleaseCell during measure and emptied in the next ArrangeOverride.
            NonReleasedCells = new Collection<PivotGridCellBase>();
        }

        #endregion // Constructor

        #region Internal Properties

        #region Grid

        /// <summary>
        /// Gets or sets a <see cref="XamPivotGrid"/> control that this panel is associated with.
        /// </summary>
        internal virtual XamPivotGrid Grid
        {
            get;
            set;
        }

        #endregion // Grid

        #endregion // Internal Properties

        #region Methods

        #region Public

        #region ReleaseCells

        /// <summary>
        /// Releases the control(s) used by childen.
        /// </summary>
        public virtual void ReleaseCells()
        { 
        }

        #endregion // ReleaseCells

        #endregion // Public

        #region Internal

        #region InternalCellMouseEnter

        internal void InternalCellMouseEnter(PivotGridCellBase cell)
        {
            this.OnCellMouseOver(cell);
        }

        #endregion // InternalCellMouseEnter

        #region InternalCellMouseLeave

        internal void InternalCellMouseLeave(PivotGridCellBase mouseOverCell)
        {
            this.OnCellMouseLeave(mouseOverCell);
        }

        #endregion // InternalCellMouseLeave

        #endregion // Internal

        #region Protected

        #region ArrangeOverride

        /// <summary>
        /// Arranges the specified final size.
        /// </summary>
        /// <param name="finalSize">Size of the final.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Passing false requests the recently released elements without further changes; what
            // the flag controls is defined by the recycling manager.
            List<FrameworkElement> recentlyAvailableElements =
                RecyclingManager.Manager.GetRecentlyAvailableElements(this, false);

            // First, move recently available elements out of view
            foreach (FrameworkElement fe in recentlyAvailableElements)
            {
                // Released elements stay children of the panel, so they are arranged off-screen at
                // zero size rather than removed.
                fe.Arrange(new Rect(-1000, -1000, 0, 0));
            }

            // Then, move out of view the cells that were not released in MeasureOverride
            foreach (PivotGridCellBase cellBase in NonReleasedCells)
            {
                if (cellBase.Control != null)
                {
                    cellBase.Control.Arrange(new Rect(-1000, -1000, 0, 0));
                }
            }

            // Cleared every arrange, so a cell is parked only once per measure/arrange cycle.
            NonReleasedCells.Clear();

            return base.ArrangeOverride(finalSize);
        }

        #endregion // ArrangeOverride

        #region RenderCell

        /// <summary>
        /// Renders cell in this measure pass
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="availableWidth"></param>
        /// <param name="availableHeight"></param>
        /// <returns></returns>
        protected virtual Size RenderCell(PivotGridCellBase cell, double availableWidth, double availableHeight)
        {
            if (cell == null)
                throw new ArgumentNullException("cell");

            if (cell.Control == null)
            {
                // A control is created or recycled only when the cell has none. A cell that
                // already has one just gets its style rechecked.
                RecyclingManager.Manager.AttachElement(cell, this);

                if (cell.Control == null)
                    throw new InvalidOperationException("Cannot create control for the cell.");
            }
            else
            {
                cell.ApplyStyle();
            }

            // Height and Width are set to 1, or to 2 if already 1. This guarantees a real change,
            // so the measure below is not skipped as unchanged.
            double height = cell.Control.Height;
            if (height == 1)
                cell.Control.Height = 2;
            else
                cell.Control.Height = 1;

            double width = cell.Control.Width;

            if (width == 1)
                cell.Control.Width = 2;
            else
                cell.Control.Width = 1;

            Size availableSize = new Size(availableWidth, availableHeight);

            cell.Control.InvalidateMeasure();
            cell.Control.Measure(availableSize);

            // Content and visual state are set up while the control has the temporary size.
            cell.Control.EnsureContent();

            cell.EnsureCurrentState();

            // restore the original size
            cell.Control.Height = height;
            cell.Control.Width = width;

            cell.Control.InvalidateMeasure();

            cell.Control.Measure(availableSize);

            return cell.Control.DesiredSize;
        }

        #endregion // RenderCell

        #region ReleaseCell

        /// <summary>
        /// Releases the cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        protected virtual void ReleaseCell(PivotGridCellBase cell)
        {
            // A false result means the manager refused the release, so the cell is kept and moved
            // off-screen in the next arrange.
            bool shouldReleaseThisCell = RecyclingManager.Manager.ReleaseElement(cell, this);

            if (!shouldReleaseThisCell)
            {
                // For dynamic measurement - cell cannot be released while meausirng, because it is potentially rendered
                NonReleasedCells.Add(cell);
            }
        }

        #endregion // ReleaseCell

        #region OnCellMouseLeave

        /// <summary>
        /// Called when [cell mouse leave].
        /// </summary>
        /// <param name="cell">The cell.</param>
        protected virtual void OnCellMouseLeave(PivotGridCellBase cell)
        {
        }

        #endregion // OnCellMouseLeave

        #region OnCellMouseOver

        /// <summary>
        /// Called when [cell mouse enter].
        /// </summary>
        /// <param name="cell">The cell.</param>
        protected virtual void OnCellMouseOver(PivotGridCellBase cell)
        {
        }

        #endregion // OnCellMouseOver

        #endregion // Protected

        #endregion // Methods
    }
}
