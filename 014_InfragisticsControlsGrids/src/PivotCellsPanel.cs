using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Infragistics;
using PivotCellsPanelAutomationPeer = Infragistics.Controls.Grids.AutomationPeers.PivotCellsPanelAutomationPeer;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Part of the <see cref="XamPivotGrid"/> interface. Represents the panel responsible for displaying the area with data cells.
	/// </summary>
	/// <seealso cref="PivotDataCell"/>
	public class PivotCellsPanel : PivotScrollPanel
	{
		#region Fields

		/// <summary>
		/// Cells realized during the last measure pass, in column order from the first visible
		/// column. ArrangeOverride places them left to right in this order.
		/// </summary>
		private readonly List<PivotCell> _visibleCells;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PivotCellsPanel"/> class.
		/// </summary>
		public PivotCellsPanel()
		{
			// Created once and reused. MeasureOverride rebuilds its contents on every pass instead
			// of reallocating.
			this._visibleCells = new List<PivotCell>();
		}

		#endregion // Constructor 

		#region Properties

		/// <summary>
		/// Gets the current <see cref="PivotDataRow"/> this panel is responsible for.
		/// </summary>
		public PivotDataRow Row
		{
			get;
			private set;
		}

		#endregion // Properties 

		#region Overrides

		#region ArrangeOverride

		/// <summary>
		/// Override ArrangeOverride
		/// </summary>
		/// <param name="finalSize">Size of the final.</param>
		/// <returns></returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// The base arrange must run first. It parks recycled and non-released elements
			// off-screen before the visible cells are placed.
			base.ArrangeOverride(finalSize);

			// Once released, the panel has no row, so it arranges nothing.
			if (this.Row == null)
			{
				return new Size(0, 0);
			}

			// get offset to use in layouting (used when scrolling horizontally)
			ScrollBar hsb = this.ScrollInfo.HorizontalScrollBar;
			double offset = 0;
			if (hsb != null && hsb.Visibility == Visibility.Visible)
			{
				double v = hsb.Value;
				// Only the fractional part of the scroll value matters here. For example, a value
				// of 3.25 gives 0.25 of the first visible column scrolled out of view.
				double partPixelShown = v - (int)v;

				// Zero-width columns are skipped, so the fraction applies to the first column that
				// actually takes space.
				for (int i = this.GridLayout.GetRealColumnStartIndex(v); i < this.Grid.DataColumns.Count; i++)
				{
					if (this.Grid.DataColumns[i].ColumnWidth > 0)
					{
						// For example, a 100-pixel column with 0.25 scrolled away gives an offset
						// of 25.
						offset = this.Grid.DataColumns[i].ColumnWidth * partPixelShown;

						break;
					}
				}
			}

			// Negated so the first cell starts left of the panel edge and its hidden part is
			// clipped. The 25 from the example becomes -25.
			offset = -offset;

			// Cells are placed side by side. Each cell starts where the previous cell's width
			// ended.
			foreach (PivotCell cell in this._visibleCells)
			{
				if (cell.Control != null)
				{
					var point = new Point(offset, 0);
					// The height comes from the cell's own row, not from finalSize.
					var rect = new Rect(point, new Size(cell.Column.ColumnWidthInternal, cell.Row.Height));

					cell.Control.Arrange(rect);
					// The z-index is reset to 0 on every arrange pass.
					Panel.SetZIndex(cell.Control, 0);

					offset += cell.Column.ColumnWidthInternal;
				}
			}

			return finalSize;
		}

		#endregion // ArrangeOverride 

		#region MeasureOverride

		/// <summary>
		/// Override MeasureOverride
		/// </summary>
		/// <param name="availableSize">Size of the available.</param>
		/// <returns></returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			double totalWidth = 0;
			double totalHeight = 0;

			if (this.Row == null)
			{
				return new Size(0, 0);
			}

			Size cellSize;
			ScrollBar hsb = this.ScrollInfo.HorizontalScrollBar;

			// The scroll value's integer part picks the first column to realize. Without a
			// scrollbar, measuring starts at column 0.
			int measureStartIndex = hsb != null ? this.GridLayout.GetRealColumnStartIndex(hsb.Value) : 0;

			// The previous set is copied before clearing. ThrowOutUnusedCells compares against it
			// to find cells that scrolled out of view.
			var previousVisibleCells = new List<PivotCell>(this._visibleCells);

			this._visibleCells.Clear();

			int columnCountForRow = this.Row.Cells.Count;

			// Cells are realized only until the available width is filled, which is what
			// virtualizes columns horizontally.
			while (totalWidth < availableSize.Width && measureStartIndex < columnCountForRow)
			{
				PivotCell realCell = this.Row.Cells[measureStartIndex];

				// Column is collapsed. Check if row was added from unfinished group -> in this case column is collapsed, but measure doesnt have element for this column
				if (!realCell.DataColumn.IsVisible && measureStartIndex > 0)
				{
					// A hidden column is skipped only when the column before it is hidden too. A
					// hidden column right after a visible one is still measured.
					PivotDataColumn previousColumn = this.GridLayout.Columns[measureStartIndex - 1];
					if (!previousColumn.IsVisible)
					{
						measureStartIndex++;

						continue;
					}
				}

				// User-set heights and widths are passed to the cell as given. Otherwise the cell
				// may size itself within the whole available space.
				double height = realCell.Row.IsHeightSetFromUser ? realCell.Row.Height : availableSize.Height;
				double width = realCell.Column.IsColumnWidthSetFrom ? realCell.Column.ColumnWidthInternal : availableSize.Width;

				cellSize = this.RenderCell(realCell, width, height);

				if (totalHeight < cellSize.Height)
				{
					totalHeight = cellSize.Height;
				}

				// Records the widest content seen for this column so the column can later grow to
				// fit it.
				if (realCell.Column.ColumnWidthInternal < cellSize.Width)
				{
					realCell.Column.MaxColumnWidthFromDataCell = cellSize.Width;
				}

				this._visibleCells.Add(realCell);

				// Only the first realized cell can be partly scrolled away. Counting only its
				// visible part keeps the loop from stopping one column early.
				if (totalWidth == 0 && hsb != null) // first time
				{
					double partPixelShown = hsb.Value - (int)hsb.Value;

					if (partPixelShown == 0)
					{
						totalWidth += realCell.Column.ColumnWidthInternal;
					}
					else
					{
						// With a 100-pixel column and 0.25 scrolled away, only 75 pixels count
						// toward the filled width.
						double partOfCellHidden = realCell.Column.ColumnWidthInternal * (1 - partPixelShown);

						totalWidth += partOfCellHidden;
					}
				}
				else
				{
					totalWidth += realCell.Column.ColumnWidthInternal;
				}

				measureStartIndex++;
			}

			// Runs after the new visible set is complete, so cells that are still visible are not
			// released.
			this.ThrowOutUnusedCells(previousVisibleCells);

			// The row's height is set to the tallest realized cell. If no cell was realized, it
			// becomes 0.
			this.Row.HeightInternal = totalHeight;

			return new Size(totalWidth, totalHeight);
		}

		#endregion // MeasureOverride 

		#region ReleaseCells

		/// <summary>
		/// Releases the control(s) used by childen.
		/// </summary>
		public override void ReleaseCells()
		{
			// Every realized cell goes back to the recycling manager. Cells it refuses are parked
			// until the next arrange.
			foreach (var cell in this._visibleCells)
			{
				this.ReleaseCell(cell);
			}

			this._visibleCells.Clear();
		}

		#endregion // ReleaseCells 

		#region OnCreateAutomationPeer

		/// <summary>
		/// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to associate with the <see cref="T:System.Windows.Controls.Panel"/> subclass.
		/// </summary>
		/// <returns>
		/// The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
		/// </returns>
		protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
		{
			return new PivotCellsPanelAutomationPeer(this);
		} 

		#endregion // OnCreateAutomationPeer 

		#endregion // Overrides 

		#region Methods

		#region Protected

		#region OnAttached

		/// <summary>
		/// Called when [attached].
		/// </summary>
		/// <param name="row">The row.</param>
		protected internal virtual void OnAttached(PivotDataRow row)
		{
			if (row != null)
			{
				this.Row = row;

				this.Grid = row.GridLayout.Grid;
			}
		}

		#endregion // OnAttached 

		#region OnReleased

		/// <summary>
		/// Called when [released].
		/// </summary>
		protected internal virtual void OnReleased()
		{
			// Row is cleared before releasing, so a layout pass triggered meanwhile returns an
			// empty size.
			this.Row = null;
			this.ReleaseCells();
		}

		#endregion // OnReleased 

		#region OnCellMouseLeave

		/// <summary>
		/// Called when mouse has left a cell element.
		/// </summary>
		protected override void OnCellMouseLeave(PivotGridCellBase cell)
		{
			// With whole-row hover, every visible cell refreshes its state, not just the one under
			// the mouse. Row must be non-null here.
			if (this.Row.ResolveRowHover == PivotRowHoverType.Row)
			{
				foreach (PivotCell pivotCell in this._visibleCells)
				{
					pivotCell.EnsureCurrentState();
				}
			}
			else if (cell != null)
			{
				cell.EnsureCurrentState();
			}
		}

		#endregion // OnCellMouseLeave 

		#region OnCellMouseOver

		/// <summary>
		/// Called when mouse has entered a cell element.
		/// </summary>
		protected override void OnCellMouseOver(PivotGridCellBase cell)
		{
			// Same rule as mouse leave: whole-row hover refreshes every realized cell in the row.
			if (this.Row.ResolveRowHover == PivotRowHoverType.Row)
			{
				foreach (PivotCell pivotCell in this._visibleCells)
				{
					pivotCell.EnsureCurrentState();
				}
			}
			else if (cell != null)
			{
				cell.EnsureCurrentState();
			}
		}

		#endregion // OnCellMouseOver 

		#region ThrowOutUnusedCells

		/// <summary>
		/// Goes through thepreviously visible cell on and returns any unused cell in the recycling pool. The non-released cells will be released on the arrange pased.
		/// </summary>
		/// <param name="previousVisibleCells">The previous visible cells.</param>
		protected void ThrowOutUnusedCells(IEnumerable<PivotCell> previousVisibleCells)
		{
			if (previousVisibleCells != null)
			{
				// Only cells that left the visible set and still hold a control are released.
				// Cells without a control have nothing to return.
				var cellsToRelease = previousVisibleCells.Where(cell => !this._visibleCells.Contains(cell)).Where(cell => cell.Control != null);

				foreach (PivotCell cell in cellsToRelease)
				{
					this.ReleaseCell(cell);
				}
			}
		}

		#endregion // ThrowOutUnusedCells 

		#endregion // Protected 

		#endregion // Methods 
	}
}
