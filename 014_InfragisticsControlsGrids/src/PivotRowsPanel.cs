using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using Infragistics.Controls.Grids.AutomationPeers;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Row panel
	/// </summary>
	public class PivotRowsPanel : PivotHeaderPanel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotRowsPanel"/> class.
		/// </summary>
		public PivotRowsPanel()
		{
			XamPivotGrid.SetPivotPartType(this, PivotPartType.Rows);
		}

		/// <summary>
		/// Gets or sets a value indicating whether panel measure from right to left.
		/// </summary>
		protected override bool IsReverseMeasure
		{
			get
			{
				return IsReverseRowsMeasure;
			}
			set
			{
				IsReverseRowsMeasure = value;
			}
		}

		/// <summary>
		/// Gets or sets the start index to be used when panel is in RightToLeft mode.
		/// </summary>
		protected override int ReverseAxisStartInxed
		{
			get
			{
				return ReverseRowStartIndex;
			}
			set
			{
				ReverseRowStartIndex = value;
			}
		}

		/// <summary>
		/// Gets a value that represents a scroll bar for this panel.
		/// </summary>
		protected override ScrollBar PanelScrollBar
		{
			get { return ScrollInfo.VerticalScrollBar; }
		}

		/// <summary>
		/// Gets cell's provider.
		/// </summary>
		protected override AxisProvider AxisHeaderCellProvider
		{
			get { return GridLayout.RowHeaderCellsProvider; }
		}

		/// <summary>
		/// Gets of sets override vertical maximum value of scrollbar.
		/// </summary>
		protected override double OverrideScrollMax
		{
			get { return GridLayout.OverrideVerticalMax; }
			set { GridLayout.OverrideVerticalMax = value; }
		}

		/// <summary>
		/// Gets or sets visble dimension.
		/// </summary>
		protected override double VisibleHeaderDemension
		{
			get { return GridLayout.VisibleRowsHeight; }
			set { GridLayout.VisibleRowsHeight = value; }
		}

		/// <summary>
		/// Gets row collection
		/// </summary>
		protected override PivotRowBaseCollection PrivateRows
		{
			get
			{
				// Created on first use over the layout's row list and then cached, so every later
				// read sees the same wrapper and its Count tracking.
				return _rows ?? (_rows = new PivotRowBaseCollection(GridLayout.Rows));
			}
		}

		/// <summary>
		/// Gets column collection
		/// </summary>
		protected override PivotColumnBaseCollection PrivateColumns
		{
			get
			{
				// Cached on first use; the columns come from the layout's set kept for the row
				// header panel.
				return _columns ?? (_columns = new PivotColumnBaseCollection(GridLayout.PrivateColumnsForRowPanel));
			}
		}

		/// <summary>
		/// Gets a value indicating whether row on provided index is visible.
		/// </summary>
		/// <param name="index">Index to be checked.</param>
		/// <returns>True if provided index is visible, otherwise false.</returns>
		protected override bool IsAxisVisible(int index)
		{
			// The index addresses the grid's data rows directly, so it must lie inside
			// Grid.DataRows or the indexer throws.
			return Grid.DataRows[index].IsVisible;
		}

		/// <summary>
		/// Sets cell's axis and measures it.
		/// </summary>
		/// <param name="cell">Cell whose axis and measures to be set and measured.</param>
		/// <param name="currentLastAxisIndex">Current last axis index.</param>
		/// <param name="cellSize">Cell's size.</param>
		/// <param name="axis">Out parameter for new axis.</param>
		/// <returns>The height of the axis.</returns>
		protected override double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out System.ComponentModel.INotifyPropertyChanged axis)
		{
			// The row at the given index becomes the cell's axis; the returned height is never
			// below the row's own height.
			axis = PrivateRows[currentLastAxisIndex];
			// A cell taller than its row wins, e.g. row 20 and cell 26 give 26; a cell of 18 in
			// that row still gives 20.
			return Math.Max(PrivateRows[currentLastAxisIndex].Height, cellSize.Height);
		}

		/// <summary>
		/// Creates dictionary of column widths and offsets.
		/// </summary>
		protected override void CreateColumnOffset()
		{
			// Both maps are rebuilt from scratch, so a column removed since the last pass leaves
			// no stale offset behind.
			ColumnOffset.Clear();
			VisibleColumns.Clear();
			var offset = 0d;

			foreach (PivotHeaderColumn column in PrivateColumns)
			{
				// Offsets run cumulatively from zero: widths 100, 80, 60 give offsets 0, 100, 180.
				ColumnOffset[column] = offset;
				offset += column.ColumnWidthInternal;
				VisibleColumns.Add(column);
			}
		}

		/// <summary>
		/// Creates dictionary of row heights and offsets.
		/// </summary>
		protected override void CreateRowOffset()
		{
			RowOffset.Clear();
			VisibleRows.Clear();
			var offset = 0d;
			// Only the rows being queried get offsets, starting at the layout's first visible row;
			// ResetInvisibleAxis later adds rows missing here.
			var start = GridLayout.VisibleRowStartIndex;
			var end = start + GridLayout.QueringRowsCount;

			for (var i = start; i < end; i++)
			{
				var row = (PivotDataRow)PrivateRows[i];
				RowOffset[row] = offset;
				VisibleRows.Add(row);
				// Offset is taken before adding the height, so each row's offset is the sum of the
				// rows above it.
				offset += row.Height;
			}
		}

		/// <summary>
		/// Gets a collection of visible cells.
		/// </summary>
		/// <param name="startIndex">Start index for this part of panel.</param>
		/// <param name="queringCount">Querying count for these types of cells.</param>
		/// <param name="visibleCount">Visible count for this type of cells.</param>
		/// <returns></returns>
		protected override Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int queringCount, int visibleCount)
		{
			return GridLayout.GetVisibleRowsHeaderCells(startIndex, queringCount, visibleCount);
		}

		/// <summary>
		/// Correct width of first column.
		/// </summary>
		/// <param name="finalSize">Final size which can be occupied by this panel.</param>
		protected override void CorrectFirstAxis(Size finalSize)
		{
			// Only extra width is handed out; a panel wider than its final size is left as it is.
			if (finalSize.Width > DesiredSize.Width)
			{
				var offset = finalSize.Width - DesiredSize.Width;
				// If widening the first column alone would push it past the whole panel width, no
				// correction is made at all.
				if (PrivateColumns[0].ColumnWidthInternal + offset > finalSize.Width)
				{
					// if diplayed width grater than container width 
					// do not make any correction of first column.
					return;
				}

				// All surplus width goes to the first column, and offsets are rebuilt so later
				// columns shift right by the same amount.
				PrivateColumns[0].ColumnWidthInternal += finalSize.Width - DesiredSize.Width;
				CreateColumnOffset();
			}
		}

		/// <summary>
		/// Calculates offsets.
		/// </summary>
		/// <param name="leftOffset">Horizontal offset out parameter.</param>
		/// <param name="topOffset">Vertical offset out parameter.</param>
		protected override void EstimateOffsets(out double leftOffset, out double topOffset)
		{
			leftOffset = 0;
			topOffset = 0;
			if (PanelScrollBar != null)
			{
				// The fractional part of the scroll value is the share of the first row scrolled
				// out, e.g. 4.25 on a 40-high row gives a 10-pixel offset.
				var scrollValue = PanelScrollBar.Value;
				var realPartScroll = scrollValue - (int)scrollValue;
				for (var i = 0; i < VisibleRows.Count; i++)
				{
					// Zero-height rows are skipped so the fraction is applied to the first row
					// that can actually show.
					if (VisibleRows[i].Height <= 0)
						continue;
					topOffset = VisibleRows[i].Height * realPartScroll;
					break;
				}
			}
		}

		/// <summary>
		/// Calculates the available dimension.
		/// </summary>
		/// <param name="availableSize">Avialable size for this panel</param>
		/// <returns>Dimension.</returns>
		protected override double DeterminateAvailableDimension(Size availableSize)
		{
			return availableSize.Height;
		}

		/// <summary>
		/// Gets the bigger dimension of two.
		/// </summary>
		/// <param name="currentIndex">Current cell's index.</param>
		/// <param name="cellSize">Cell's size.</param>
		/// <returns>bigger dimension.</returns>
		protected override double GetBiggerDimension(int currentIndex, Size cellSize)
		{
			// A hidden row keeps its stored height, so a tall cell cannot enlarge a row that is
			// not shown.
			return ((PivotDataRow)PrivateRows[currentIndex]).IsVisible
				? Math.Max(PrivateRows[currentIndex].HeightInternal, cellSize.Height)
				: PrivateRows[currentIndex].HeightInternal;
		}

		/// <summary>
		/// Measures desired size of this panel.
		/// </summary>
		/// <returns>Desired size.</returns>
		protected override Size EstimatePanelDesireSize()
		{
			double columnsW = 0;
			double rowsH = 0;

			foreach (PivotHeaderColumn col in PrivateColumns)
			{
				columnsW += col.ColumnWidthInternal;
			}

			// The height sums the same queried range that CreateRowOffset uses, so the desired
			// height matches the offsets built there.
			var start = GridLayout.VisibleRowStartIndex;
			var end = start + GridLayout.QueringRowsCount;

			for (var i = start; i < end; i++)
			{
				var row = (PivotDataRow)PrivateRows[i];
				rowsH += row.Height;
			}

			return new Size(columnsW, rowsH);
		}

		/// <summary>
		/// Reset invisible axis.
		/// </summary>
		protected override void ResetInvisibleAxis()
		{
			// This only runs when ParentInFrontForRows is set on the grid.
			if (GridLayout.Grid.ParentInFrontForRows)
			{
				foreach (PivotHeaderCell cell in HeaderCells)
				{
					var row = (PivotDataRow)cell.Row;
					var index = PrivateRows.IndexOf(row);
					double rowOffset;
					// A header cell whose row got no offset is collapsed to zero height and given
					// offset zero.
					if (RowOffset.TryGetValue(row, out rowOffset) == false)
					{
						row.HeightInternal = 0;
						RowOffset[row] = 0;
						// The row goes in before the first visible row with a larger index, so
						// VisibleRows stays in row order; if none is larger it is not added.
						for (var i = 0; i < VisibleRows.Count; i++)
						{
							var existingRowIndex = PrivateRows.IndexOf(VisibleRows[i]);
							if (index < existingRowIndex)
							{
								VisibleRows.Insert(i, row);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates automation peer for this panel.
		/// </summary>
		/// <returns>Automation peer for this panel.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new PivotRowsPanelAutomationPeer(this);
		}

		/// <summary>
		/// Gets hidden axis count.
		/// </summary>
		/// <returns>The number of hidden axis.</returns>
		protected override int GetHiddenAxisCount()
		{
			return GridLayout.HiddenRows.Count;
		}

		/// <summary>
		/// Calculates real scroll start index. 
		/// </summary>
		/// <param name="scrollValue">Value of vertical scrollbar.</param>
		/// <returns>Real start index.</returns>
		protected override int GetRealStartIndex(double scrollValue)
		{
			return GridLayout.GetRealRowStartIndex(scrollValue);
		}

		/// <summary>
		/// Gets visible axis count using provided index's real scroll index.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <returns></returns>
		protected override int GeHiddenAxisCountBeforeIndex(int index)
		{
			// Searches the map for the entry whose value equals the index and returns its key;
			// with no match FirstOrDefault gives 0.
			var hiddenCountBeforeIndex = GridLayout.RowRealScrollIndexies.Where(k => k.Value == index).Select(k => k.Key).FirstOrDefault();
			return hiddenCountBeforeIndex;
		}

		private PivotRowBaseCollection _rows;
		private PivotColumnBaseCollection _columns;

	}
}
