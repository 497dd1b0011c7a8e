/*
 * Lays out gallery item controls in a grid of equal cells, each as wide and as tall as the largest
 * item, and gives each GalleryItemGroupControl a full row of its own. MeasureOverride chooses the
 * column count and the cell size and stores them in fields. ArrangeOverride reads those fields, so
 * it relies on a measure pass having run first. Changing any of the three column properties
 * invalidates measure, which recomputes the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Lays gallery item controls out in rows of equal cells. The number of columns is what the
    /// width allows, capped by PreferredColumns and MaxColumns and at least MinColumns; a
    /// <see cref="GalleryItemGroupControl"/> takes a whole row.
    /// </summary>
    public class GalleryWrapPanel : Panel
    {
        private int? _columnsAtLastMeasure = 0;
        /// <summary>
        /// Written by MeasureOverride and read by ArrangeOverride, so both passes place the items
        /// on the same grid.
        /// </summary>
        private Size _cellSize;
        private int _columns;

        public static readonly DependencyProperty MinColumnsProperty = Register("MinColumns");
        public static readonly DependencyProperty MaxColumnsProperty = Register("MaxColumns");
        public static readonly DependencyProperty PreferredColumnsProperty = Register("PreferredColumns");

        public int? MinColumns
        {
            get { return (int?)this.GetValue(MinColumnsProperty); }
            set { this.SetValue(MinColumnsProperty, value); }
        }

        public int? MaxColumns
        {
            get { return (int?)this.GetValue(MaxColumnsProperty); }
            set { this.SetValue(MaxColumnsProperty, value); }
        }

        /// <summary>
        /// The columns wanted; the ribbon group lowers it one at a time to make the preview narrower.
        /// </summary>
        public int? PreferredColumns
        {
            get { return (int?)this.GetValue(PreferredColumnsProperty); }
            set { this.SetValue(PreferredColumnsProperty, value); }
        }

        /// <summary>
        /// The number of columns the last measure pass used (0 before the first).
        /// </summary>
        public int? ColumnsAtLastMeasure
        {
            get { return _columnsAtLastMeasure; }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
            Size cell = new Size();
            int items = 0;

            // Groups are skipped here, so a wide group title does not widen every item cell. Each
            // item is measured without limits to get its natural size.
            foreach (UIElement child in this.Children)
            {
                if (child is GalleryItemGroupControl)
                    continue;
                child.Measure(infinite);
                cell.Width = Math.Max(cell.Width, child.DesiredSize.Width);
                cell.Height = Math.Max(cell.Height, child.DesiredSize.Height);
                items++;
            }

            // Start from the item count (at least 1) and narrow it. For example, 7 items 50 wide
            // in 180 of available width give min(7, floor(180/50) = 3) = 3. A PreferredColumns of
            // 2 then makes it 2, a MaxColumns of 0 or less is ignored, and MinColumns raises the
            // count again, even past what fits.
            int columns = Math.Max(items, 1);
            if (cell.Width > 0 && !double.IsInfinity(availableSize.Width))
                columns = Math.Min(columns, (int)Math.Floor(availableSize.Width / cell.Width));
            if (this.PreferredColumns.HasValue)
                columns = Math.Min(columns, this.PreferredColumns.Value);
            if (this.MaxColumns.HasValue && this.MaxColumns.Value > 0)
                columns = Math.Min(columns, this.MaxColumns.Value);
            if (this.MinColumns.HasValue)
                columns = Math.Max(columns, this.MinColumns.Value);
            // Keeps the count at least 1 for the modulo and the row width below; for example, a
            // PreferredColumns of 0 would otherwise leave 0.
            columns = Math.Max(columns, 1);

            _cellSize = cell;
            _columns = columns;
            _columnsAtLastMeasure = columns;

            double rowWidth = columns * cell.Width;
            double height = 0;
            int column = 0;
            double groupWidth = 0;

            foreach (UIElement child in this.Children)
            {
                if (child is GalleryItemGroupControl)
                {
                    // A group ends a partly filled row, so that row's height is counted before the
                    // group starts its own.
                    if (column > 0)
                    {
                        height += cell.Height;
                        column = 0;
                    }
                    // Groups are measured at the grid's width so they span it; with no items the
                    // row width is 0 and the available width is used instead.
                    child.Measure(new Size(rowWidth > 0 ? rowWidth : availableSize.Width, double.PositiveInfinity));
                    height += child.DesiredSize.Height;
                    groupWidth = Math.Max(groupWidth, child.DesiredSize.Width);
                    continue;
                }

                // Height grows once per row, when the row's first item comes. For example, 7 items
                // in 3 columns start rows at items 1, 4 and 7, giving 3 cell heights.
                if (column == 0)
                    height += cell.Height;
                column = (column + 1) % columns;
            }

            // The wider of the item grid and the widest group.
            return new Size(Math.Max(rowWidth, groupWidth), height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double top = 0;
            int column = 0;

            foreach (UIElement child in this.Children)
            {
                if (child is GalleryItemGroupControl)
                {
                    if (column > 0)
                    {
                        top += _cellSize.Height;
                        column = 0;
                    }
                    // Groups get the full final width, which can be more than the measured row
                    // width.
                    child.Arrange(new Rect(0, top, finalSize.Width, child.DesiredSize.Height));
                    top += child.DesiredSize.Height;
                    continue;
                }

                child.Arrange(new Rect(column * _cellSize.Width, top, _cellSize.Width, _cellSize.Height));
                column++;
                if (column == _columns)
                {
                    column = 0;
                    top += _cellSize.Height;
                }
            }

            return finalSize;
        }

        private static DependencyProperty Register(string name)
        {
            // All three column properties use this helper, so a change to any of them reruns
            // measure and with it the column count.
            return DependencyProperty.Register(name, typeof(int?), typeof(GalleryWrapPanel),
                new PropertyMetadata(null, (obj, e) => ((GalleryWrapPanel)obj).InvalidateMeasure()));
        }
    }
}
