/*
 * Lays out ribbon tools in columns: small tools stack up to three per column, while large tools
 * and nested panels each get a column of their own. MeasureChildren first gives each tool and
 * nested panel a sizing mode. It then walks the element groups backwards and fills the shared
 * _columns list by inserting at the front, then evens out partly filled columns. It returns the
 * summed column width and a height of at least 70. ArrangeOverride only reads _columns, so it
 * relies on MeasureChildren having rebuilt that list earlier in the same layout pass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;


namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A panel that positions IRibbonControl elements down and across a rectangle, wrapping as needed.
    /// This is derived from RibbonToolPanelBase
    /// </summary>
    public class VerticalRibbonToolWrapPanel : RibbonToolPanelBase
    {
      #region Columns
    /// <summary>
    /// Rebuilt from scratch on every MeasureChildren call and read back in order by
    /// ArrangeOverride, where index 0 is the leftmost column.
    /// </summary>
    private List<Column> _columns = new List<Column>();
    /// <summary>
    /// One vertical stack of elements. Width is the widest desired width among them. Rows only
    /// counts small items placed through the three-row path, so columns holding a single large tool
    /// or a nested panel keep Rows at 0.
    /// </summary>
    private class Column
    {
      public double Width
      {
        get;
        set;
      }


      public int Rows
      {
        get;
        set;
      }


      private List<UIElement> _elements;
      /// <summary>
      /// Created on first access, so every Column can be given elements without being initialised
      /// first.
      /// </summary>
      public List<UIElement> Elements
      {
        get
        {
          if (this._elements == null)
            this._elements = new List<UIElement>();
          return this._elements;
        }
      }
    }

        #endregion //Columns		
        
        #region Arrange

        /// <summary>
        /// Arranges the content of the <see cref="VerticalRibbonToolWrapPanel"/>.
        /// </summary>
        /// <param name="finalSize">The size occupied by the panel.</param>
        /// <returns>The actual size occupied by the panel.</returns>
        protected override Size ArrangeOverride( Size finalSize )
      {
        // x moves right by each column's Width and y moves down within a column, so elements
        // inside a column are left-aligned.
        double x = 0;
        double y = 0;

        foreach (Column column in _columns)
        {
          foreach (UIElement element in column.Elements)
          {
            double height = element.DesiredSize.Height;

            RibbonToolBaseControl r = element as RibbonToolBaseControl;
            // Large tools are stretched to the full final height so they span the panel; all other
            // elements keep their desired height.
            if (r != null && r.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
            {
              height = finalSize.Height;
            }

            element.Arrange(new Rect(x, y, element.DesiredSize.Width, height));
            // y advances by the desired height, not the arranged one, plus a fixed 3 gap; three
            // 22-high tools land at y 0, 25 and 50.
            y += element.DesiredSize.Height + 3.0;
          }

          y = 0.0;
          x += column.Width;
        }

        // The panel claims the whole finalSize whatever the columns' total width.
        return finalSize;
      }

      #endregion //Arrange

      #region MeasureChildren
    /// <summary>
    /// Builds _columns for ArrangeOverride and returns their summed width, with the tallest of 70,
    /// the available height and every measured column or large item as the height.
    /// </summary>
    protected internal override Size MeasureChildren(RibbonToolSizingMode sizingMode, Size availableSize)
    {
      // These flags say whether the group defines a variant that may shrink large or normal tools;
      // without one, such tools resist reduction below.
      bool allowReduceImageAndTextLargeTools = Group.Variants[GroupVariantResizeAction.ReduceImageAndTextLargeTools] != null;
      bool allowReduceImageAndTextNormalTools = Group.Variants[GroupVariantResizeAction.ReduceImageAndTextNormalTools] != null;

      foreach (IRibbonControl item in this.Tools)
      {
        RibbonToolBaseControl control = item as RibbonToolBaseControl;
        if (control != null)
        {
          // For example, with sizingMode ImageOnly, a tool whose maximum is ImageAndTextNormal and
          // no normal-reduction variant, the second branch runs and the tool keeps its current
          // mode.
          if (control.Tool.MaximumSize == RibbonToolSizingMode.ImageAndTextLarge && !allowReduceImageAndTextLargeTools)
          {
            // always set image and text large if we can't reduce image and text large tools
            control.SizingMode = RibbonToolSizingMode.ImageAndTextLarge;
          }
          else if (control.Tool.MaximumSize != RibbonToolSizingMode.ImageOnly && !allowReduceImageAndTextNormalTools)
          {
            // don't change sizingMode if we can't reduce image and text normal tools
            if (sizingMode != RibbonToolSizingMode.ImageOnly)
              control.SizingMode = sizingMode;
          }
          else
          {
            control.SizingMode = sizingMode;
          }
        }
      }

      // Nested panels take the requested mode unchanged and apply their own rules when measured.
      foreach (RibbonToolPanelBase panel in this.Panels)
      {
        panel.SizingMode = sizingMode;
      }

      double width = 0.0;
      // An unbounded height counts as 0 so the 70 floor applies; after this, availableHeight only
      // ever grows.
      double availableHeight = double.IsPositiveInfinity(availableSize.Height) ? 0.0 : availableSize.Height;
      availableHeight = Math.Max(availableHeight, 70.0);

      this._columns.Clear();
      // currentColumn is the small-tool column still being filled; null means the next small tool
      // must start a new column.
      Column currentColumn = null;
      // Element groups are walked last to first as well, since every column is inserted at the front.
      for (int k = this.ElementGroups.Count - 1; k >= 0; k--)
      {
        List<UIElement> elements = this.ElementGroups[k];
        int count = elements.Count;
        if (count > 0)
        {
          if (elements[0] is RibbonToolBaseControl)
          {
            // Divide the group up so that all the tools in each subgroup are either all large tools, or all small tools.
            List<List<UIElement>> subgroups = new List<List<UIElement>>();
            // Consecutive tools with equal maximum sizes share a subgroup, so maximum sizes Large,
            // Large, Normal give [Large, Large] and [Normal]; the null check opens the first
            // subgroup. In large mode the whole group stays one subgroup.
            RibbonToolSizingMode? previousToolMaximumSize = null;
            if (sizingMode != RibbonToolSizingMode.ImageAndTextLarge)
            {
              for (int i = 0; i < count; i++)
              {
                RibbonToolBaseControl control = (RibbonToolBaseControl)elements[i];
                if (previousToolMaximumSize != control.Tool.MaximumSize || previousToolMaximumSize == null)
                {
                  subgroups.Add(new List<UIElement>());
                  previousToolMaximumSize = control.Tool.MaximumSize;
                }
                subgroups[subgroups.Count - 1].Add(control);
              }
            }
            else
            {
              subgroups.Add(elements);
            }

            // iterate backwards so toolbars appear right to left
            int subgroupCount = subgroups.Count;
            // Walking subgroups and tools from last to first while inserting at index 0 keeps the
            // final columns in the original left-to-right order.
            for (int i = subgroupCount - 1; i >= 0; i--)
            {
              List<UIElement> subgroup = subgroups[i];
              count = subgroup.Count;

              for (int j = count - 1; j >= 0; j--)
              {
                RibbonToolBaseControl control = subgroup[j] as RibbonToolBaseControl;

                // measure to find out how large the control would like to be
                control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                // A large tool ends any partly filled column, counting that column's height, then
                // takes a column of its own; clearing currentColumn makes the next small tool open
                // a fresh column.
                if (control.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
                {
                  if (currentColumn != null)
                {
                    // calculate the height the current column would be if it were full
                  double totalHeight = 0;
                    foreach (FrameworkElement frameworkElement in currentColumn.Elements)
                    {
                      totalHeight += frameworkElement.DesiredSize.Height;
                    }
                    availableHeight = Math.Max(availableHeight, totalHeight);
                  }

                  Column column = new Column()
                  {
                    Width = control.DesiredSize.Width
                  };
                  column.Elements.Add(control);
                  this._columns.Insert(0, column);
                  availableHeight = Math.Max(availableHeight, control.DesiredSize.Height);
                  currentColumn = null;
                }
                else
                {
                  if (currentColumn == null)
                  {
                    // A small tool that would open a new column and is among the first two of its
                    // subgroup is promoted to large if its tool allows it. It is re-measured and
                    // placed alone, and continue skips the row logic so currentColumn stays null.
                    if (control.Tool.MaximumSize == RibbonToolSizingMode.ImageAndTextLarge && j < 2)
                    {
                      control.SizingMode = RibbonToolSizingMode.ImageAndTextLarge;
                      control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                      availableHeight = Math.Max(availableHeight, control.DesiredSize.Height);
                      Column column = new Column()
                      {
                        Width = control.DesiredSize.Width
                      };
                      column.Elements.Add(control);
                      this._columns.Insert(0, column);
                      continue;
                    }

                    currentColumn = new Column();
                    this._columns.Insert(0, currentColumn);
                  }

                  // Inserting at index 0 keeps top-to-bottom order while tools are visited
                  // backwards.
                  if (currentColumn.Rows < 3)
                  {
                    currentColumn.Rows++;
                    currentColumn.Elements.Insert(0, control);
                    currentColumn.Width = Math.Max(currentColumn.Width, control.DesiredSize.Width);
                  }

                  // A column with three rows is closed. Its height is the sum of desired heights
                  // without the 3 gaps that ArrangeOverride adds.
                  if (currentColumn.Rows == 3)
                  {
                    double totalHeight = 0;
                    foreach (FrameworkElement frameworkElement in currentColumn.Elements)
                    {
                      totalHeight += frameworkElement.DesiredSize.Height;
                    }
                    availableHeight = Math.Max(availableHeight, totalHeight);
                    currentColumn = null;
                  }
                }
              }
            }
          }
          else if (elements[0] is ButtonGroupControl)
          {
            // Divide the group up so that all the tools in each subgroup are either all large tools, or all small tools.
            List<List<UIElement>> subgroups = new List<List<UIElement>>();
            // Same column building as the tool branch, but button groups supply their own
            // MaximumSize. Every element in the group is cast as if it had the first element's
            // type.
            RibbonToolSizingMode? previousToolMaximumSize = null;
            if (sizingMode != RibbonToolSizingMode.ImageAndTextLarge)
            {
              for (int i = 0; i < count; i++)
              {
                ButtonGroupControl control = (ButtonGroupControl)elements[i];
                if (previousToolMaximumSize != control.MaximumSize || previousToolMaximumSize == null)
                {
                  subgroups.Add(new List<UIElement>());
                  previousToolMaximumSize = control.MaximumSize;
                }
                subgroups[subgroups.Count - 1].Add(control);
              }
            }
            else
            {
              subgroups.Add(elements);
            }

            // iterate backwards so toolbars appear right to left
            int subgroupCount = subgroups.Count;
            for (int i = subgroupCount - 1; i >= 0; i--)
            {
              List<UIElement> subgroup = subgroups[i];
              count = subgroup.Count;

              for (int j = count - 1; j >= 0; j--)
              {
                ButtonGroupControl control = subgroup[j] as ButtonGroupControl;

                // measure to find out how large the control would like to be
                control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                if (control.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
                {
                  if (currentColumn != null)
                  {
                    // calculate the height the current column would be if it were full
                    double totalHeight = 0;
                    foreach (FrameworkElement frameworkElement in currentColumn.Elements)
                    {
                      totalHeight += frameworkElement.DesiredSize.Height;
                    }
                    availableHeight = Math.Max(availableHeight, totalHeight);
                  }

                  Column column = new Column()
                  {
                    Width = control.DesiredSize.Width
                  };
                  column.Elements.Add(control);
                  this._columns.Insert(0, column);
                  availableHeight = Math.Max(availableHeight, control.DesiredSize.Height);
                  currentColumn = null;
                }
                else
                {
                  if (currentColumn == null)
                  {
                    // Unlike the tool branch, the sizing mode is not switched to large before
                    // re-measuring; the group only gets a column of its own at its current size.
                    if (control.MaximumSize == RibbonToolSizingMode.ImageAndTextLarge && j < 2)
                    {
                      control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                      availableHeight = Math.Max(availableHeight, control.DesiredSize.Height);
                      Column column = new Column()
                      {
                        Width = control.DesiredSize.Width
                      };
                      column.Elements.Add(control);
                      this._columns.Insert(0, column);
                      continue;
                    }

                    currentColumn = new Column();
                    this._columns.Insert(0, currentColumn);
                  }

                  if (currentColumn.Rows < 3)
                  {
                    currentColumn.Rows++;
                    currentColumn.Elements.Insert(0, control);
                    currentColumn.Width = Math.Max(currentColumn.Width, control.DesiredSize.Width);
                  }

                  if (currentColumn.Rows == 3)
                  {
                    double totalHeight = 0;
                    foreach (FrameworkElement frameworkElement in currentColumn.Elements)
                    {
                      totalHeight += frameworkElement.DesiredSize.Height;
                    }
                    availableHeight = Math.Max(availableHeight, totalHeight);
                    currentColumn = null;
                  }
                }
              }
            }
          }
          else
          {
            // iterate backwards so toolbars appear right to left
            for (int j = count - 1; j >= 0; j--)
            {
              // Groups that start with neither kind of control are treated as nested panels. Each
              // is measured with the incoming availableSize.Height, which may be infinite, rather
              // than the adjusted availableHeight.
              RibbonToolPanelBase panel = (RibbonToolPanelBase)elements[j];

              panel.MeasurePanel(availableSize.Height);
              availableHeight = Math.Max(availableHeight, panel.DesiredSize.Height);

              Column column = new Column()
              {
                Width = panel.DesiredSize.Width
              };

              column.Elements.Add(panel);
              // Nested panels are inserted at the front like tools, since this loop also runs
              // backwards.
              _columns.Insert(0, column);

              // A nested panel also ends any partly filled small-tool column.
              currentColumn = null;
            }
          }
        }
      }

      // Evens out columns: when a column with fewer than three rows sits left of a full one, items
      // move across until the left column has three. Rows 1 and 3 become 3 and 1. Only columns
      // whose first element is a RibbonToolBaseControl not in large mode qualify, which excludes
      // single large-tool columns.
      for (int i = 0; i < _columns.Count - 1; i++)
      {
        Column column = _columns[i];
        Column adjacentColumn = _columns[i + 1];

        if (column.Rows < 3 && adjacentColumn.Rows == 3)
        {
          RibbonToolBaseControl firstControl = column.Elements[0] as RibbonToolBaseControl;
          if (firstControl != null &&
              firstControl.SizingMode != RibbonToolSizingMode.ImageAndTextLarge)
          {
            while (column.Rows != 3)
            {
              // The top item of the right column goes to the bottom of the left one, so reading
              // order down and across is kept.
              UIElement item = adjacentColumn.Elements[0];
              column.Rows++;
              column.Elements.Add(item);
              adjacentColumn.Elements.RemoveAt(0);
              adjacentColumn.Rows--;
            }

            // Both widths are recomputed from scratch because moving items can narrow either
            // column.
            column.Width = 0.0;
            foreach (UIElement element in column.Elements)
            {
              column.Width = Math.Max(column.Width, element.DesiredSize.Width);
            }

            adjacentColumn.Width = 0.0;
            foreach (UIElement element in adjacentColumn.Elements)
            {
              adjacentColumn.Width = Math.Max(adjacentColumn.Width, element.DesiredSize.Width);
            }
          }
        }
      }

      // The panel's width is simply the sum of column widths; no spacing is added between columns.
      foreach (Column column in _columns)
      {
        width += column.Width;
      }

      return new Size(width, availableHeight);

        }
        #endregion //MeasureChildren

    }
}
