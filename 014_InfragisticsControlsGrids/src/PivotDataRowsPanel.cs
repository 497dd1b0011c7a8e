namespace Infragistics.Controls.Grids
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
    using Infragistics.Controls.Grids.AutomationPeers;
    using System;
    using System.Collections.ObjectModel;
    using Infragistics.Olap.Data;
    using System.Windows.Media;

    /// <summary>
	/// Represents DataRows panel within PivotGrid control.
	/// </summary>
	public class PivotDataRowsPanel : PivotScrollPanel
	{
		private readonly IList<PivotDataRow> _visibleRows;
		private readonly Collection<PivotDataRow> _nonReleasedRows;
        private readonly RectangleGeometry _clipRG;

		/// <summary>
		/// Initializes a new instance of the <see cref="PivotDataRowsPanel"/> class.
		/// </summary>
		public PivotDataRowsPanel()
		{
			// The panel is tagged as the measures part, not the rows part.
			XamPivotGrid.SetPivotPartType(this, PivotPartType.Measures);
			_visibleRows = new List<PivotDataRow>();
			_nonReleasedRows = new Collection<PivotDataRow>();
            _clipRG = new RectangleGeometry();
            this.Clip = _clipRG;
		}

		internal override XamPivotGrid Grid
		{
			get
			{
				return base.Grid;
			}
			set
			{
				base.Grid = value;

				if (value != null)
				{
					// The placeholder cell sits at the first visible row and column; the grid must
					// already have those rows and columns when it is assigned.
					EmptyPivotCell =
						new PivotCell
						{
							Row = GridLayout.Rows[GridLayout.VisibleRowStartIndex],
							Column = GridLayout.Columns[GridLayout.VisibleColumnStartIndex],
							Data = Grid.StringSetting.EmptyMeasuresAreaText,
							Grid = Grid
						};

					EmptyPivotCell.Control = new PivotCellControl();
					EmptyPivotCell.Control.OnAttached(EmptyPivotCell);
					// The placeholder control stays a child of the panel and is moved off-screen
					// in arrange when measures exist.
					Children.Add(EmptyPivotCell.Control);
				}
			}
		}

		#region Public Properties
		/// <summary>
		/// Gets the collection of <see cref="PivotDataRow"/> objects currently displayed by this panel.
		/// </summary>
		internal IList<PivotDataRow> VisibleRows
		{
			get { return _visibleRows; }
		}

        /// <summary>
        /// Gets the cell displayed when no measure is selected.
        /// </summary>
        protected internal virtual PivotCell EmptyPivotCell
        {
			get;
            private set;
		}
		#endregion

		#region Private/Internal Methods

		#region Overridden Base Class Methods

		/// <summary>
		/// This method is called when the scroll panel is arrange.
		/// </summary>
		/// <param name="finalSize">The actual size that should be used to after the scroll panel is measured.</param>
		/// <returns>The actual size that is used after the scroll panel is measured.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			base.ArrangeOverride(finalSize);
            // Clips to the final size so rows shifted up by the scroll fraction do not draw
            // outside the panel.
            _clipRG.Rect = new System.Windows.Rect(0, 0, finalSize.Width, finalSize.Height);
            if (!Grid.GridLayout.IsMeasureSelected)
			{
				return ArrangeEmptyCell(finalSize);
			}

			// The placeholder is moved off-screen, not removed, so it can be shown again when no
			// measure is selected.
			if (EmptyPivotCell.Control != null)
            {
				EmptyPivotCell.Control.Arrange(new Rect(-1000, -1000, 0, 0));
            }

			// Rows that could not be released are moved off-screen, then the list is cleared
			// before the next pass.
			foreach (var row in _nonReleasedRows)
			{
				if (row.Control != null)
				{
					row.Control.Arrange(new Rect(-1000, -1000, 0, 0));
				}
			}

			_nonReleasedRows.Clear();

			var scrollBar = ScrollInfo.VerticalScrollBar;
			double topOffset = 0;
			if (scrollBar != null && scrollBar.Visibility == Visibility.Visible)
			{
				var scrollValue = scrollBar.Value;
				var realPartScroll = scrollValue - (int)scrollValue;
				var startIndex = GridLayout.GetRealRowStartIndex(scrollValue);
				// The scan starts at the real start index so hidden rows before it are not
				// counted.
				for (var i = startIndex; i < Grid.DataRows.Count; i++)
				{
					if (Grid.DataRows[i].Height <= 0)
						continue;
					topOffset = Grid.DataRows[i].Height * realPartScroll;
					break;
				}
			}
			// The first row starts above the top edge by the scrolled fraction of its height.
			var rowTopOffset = -topOffset;
			foreach (var row in _visibleRows)
			{
				if (row.Control != null)
				{
					row.Control.Arrange(new Rect(0, rowTopOffset, finalSize.Width, row.Height));
					// Rows go to z-index -1, so other children of this panel draw over them.
					Panel.SetZIndex(row.Control, -1);
				}
				rowTopOffset += row.Height;
			}

			return finalSize;
		}

		/// <summary>
		/// This method is called when the scroll panel is measured.
		/// </summary>
		/// <param name="availableSize">The constraint size to measure against.</param>
		/// <returns>The actual size used after the scroll panel is measured.</returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			if (!GridLayout.IsMeasureSelected)
			{
				return RenderEmptyCell(availableSize);
			}

			// The old list is kept so rows that scrolled out can be released after the new list is
			// built.
			var previousVisibleRows = new List<PivotDataRow>(_visibleRows);
			_visibleRows.Clear();
			var vScollBar = ScrollInfo.VerticalScrollBar;
			var realStartIndex = GridLayout.GetRealRowStartIndex(vScollBar != null ? vScollBar.Value : 0);

			var topOffset = 0d;
			var maxRowWidth = 0d;
			while (topOffset < availableSize.Height && realStartIndex < Grid.DataRows.Count)
			{
				// Runs of hidden rows show only their first row; a hidden row after another hidden
				// row is skipped.
				if (GridLayout.Rows[realStartIndex].IsVisible == false
					&& realStartIndex > 0
					&& GridLayout.Rows[realStartIndex - 1].IsVisible == false)
				{
					realStartIndex++;
					continue;
				}

				var row = Grid.DataRows[realStartIndex];
				
				maxRowWidth = Math.Max(RenderRow(row, availableSize).Width, maxRowWidth);
				// For the first row only the part below the scroll fraction counts, e.g. 40 high
				// at 4.25 adds 30.
				if (topOffset == 0 && vScollBar != null)
				{
					var fraction = vScollBar.Value - (int)vScollBar.Value;
					if (fraction == 0)
					{
						topOffset += row.Height;
					}
					else
					{
						var exactHeight = row.Height * (1 - fraction);
						topOffset += exactHeight;
					}
				}
				else 
				{
					topOffset += row.Height;
				}

				realStartIndex++;

				_visibleRows.Add(row);
			}

            ThrowoutUnusedRows(previousVisibleRows);

			return new Size(maxRowWidth, topOffset);
		}

		/// <summary>
		/// Creates automation peer for PivotDataRowsPanel.
		/// </summary>
		/// <returns>Automation peer for PivotDataRowsPanel.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new PivotDataRowsPanelAutomationPeer(this);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Releases all PivotDataRows visible on this panel.
		/// </summary>
		public virtual void ReleaseRows()
		{
		    foreach (var pivotDataRow in _visibleRows)
			{
                ReleaseRow(pivotDataRow);
			}

			_visibleRows.Clear();
		}

		/// <summary>
		/// Improves performance by reusing existing elements.
		/// </summary>
		/// <param name="row"><see cref="PivotDataRow"/> instance containing items.</param>
		/// <param name="availableSize">The constraint size to measure against.</param>
		/// <returns>The actual size used after the data row panel is measured.</returns>
		protected virtual Size RenderRow(PivotDataRow row, Size availableSize)
		{
            if (row == null)
            {
                return Size.Empty;
            }

			if (row.Control == null)
            {
				// A panel is attached only when the row has none; the manager may leave it null,
				// which yields availableSize.
				RecyclingManager.Manager.AttachElement(row, this);
            }

			if (row.Control != null)
			{
                // Measure is forced every pass so new cell values are taken up even when the size
                // is unchanged.
                row.Control.InvalidateMeasure();
				row.Control.Measure(availableSize);
				return row.Control.DesiredSize;
			}

			return availableSize;
		}

		#endregion
		#endregion

		#region Private Methods

		private Size RenderEmptyCell(Size availableSize)
		{
			EmptyPivotCell.Control.Measure(availableSize);
			var size = EmptyPivotCell.Control.DesiredSize;
			// Only ever makes the first row taller and the first column wider to fit the
			// placeholder, never smaller.
			if (GridLayout.Rows[GridLayout.VisibleRowStartIndex].Height < size.Height)
			{
				GridLayout.Rows[GridLayout.VisibleRowStartIndex].HeightInternal = size.Height;
			}
			if (GridLayout.Columns[GridLayout.VisibleColumnStartIndex].ColumnWidthInternal < size.Width)
			{
				GridLayout.Columns[GridLayout.VisibleColumnStartIndex].MaxColumnWidthFromDataCell = size.Width;
			}
			return size;
		}

		private Size ArrangeEmptyCell(Size finalSize)
		{
			var cellPosition = new Rect(0, 0, finalSize.Width, finalSize.Height);
			EmptyPivotCell.Control.Arrange(cellPosition);

			return finalSize;
		}

        private void ThrowoutUnusedRows(IEnumerable<PivotDataRow> previousVisibleRows)
        {
            foreach (var pivotDataRow in previousVisibleRows)
            {
                // Rows still visible keep their panels; rows with no panel need no release.
                if (!_visibleRows.Contains(pivotDataRow) && pivotDataRow.Control != null)
                {
                    ReleaseRow(pivotDataRow);
                }
            }
        }

        internal void ReleaseRow(PivotDataRow row)
        {
            // A refused release (for instance during editing) is queued and moved off-screen at
            // the next arrange.
            if (!RecyclingManager.Manager.ReleaseElement(row, this))
            {
                _nonReleasedRows.Add(row);
            }
        }


		#endregion
	}
}
