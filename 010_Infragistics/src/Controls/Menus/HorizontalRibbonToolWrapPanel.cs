/*
 * Lays out a ribbon group's tools in two parts: tools sized ImageAndTextLarge, along with nested
 * tool panels, stand side by side at full height, while all other tools and button groups are
 * split across stacked rows to their right. MeasureChildren first sets each tool's sizing mode
 * from the group's resize variants. It then measures everything, builds the rows in _rows and
 * returns the combined size; ArrangeOverride places items from those rows, so a measure pass must
 * come before arrange. The row count is GroupControl.HorizontalRowSize clamped to the owning
 * container's MinRows and MaxRows, and any PropertyChanged event from that container forces a
 * fresh layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    #region HorizontalRibbonToolWrapPanel
    /// <summary>
    /// Panel that displays the tools in the 1-3 row stacked layout.
    /// </summary>
    public class HorizontalRibbonToolWrapPanel : RibbonToolPanelBase
    {
        #region Member Variables
        internal const double MAXPANELHEIGHT = 70d;

        /// <summary>
        /// Rows built by the latest MeasureChildren call and read by ArrangeOverride and RowCount;
        /// they are cleared and rebuilt on every measure.
        /// </summary>
        private List<Row> _rows = new List<Row>();

        #endregion //Member Variables

        #region Properties

        #region RowCount
        /// <summary>
        /// Gets the number of rows that the panel is displaying.
        /// </summary>
        public int RowCount
        {
            // Counts rows only after trailing empty ones are removed, so it is zero before the
            // first measure or when every item is large.
            get { return this._rows.Count; }
        }
        #endregion //RowsProperty 

        #endregion //Properties

        #region Base Overrides

        #region ArrangeOverride
        /// <summary>
        /// Positions the child elements of the panel.
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            // left is the horizontal cursor for the first pass; top is set later for the stacked
            // rows.
            double left = 0;
            double top = 0;
            double removeAmount = 0;
            // First pass: walks Children in order and places nested panels and large tools left to
            // right at the full final height.
            foreach (UIElement child in this.Children)
            {
                RibbonToolPanelBase toolPanel = child as RibbonToolPanelBase;
                RibbonToolBaseControl tool = child as RibbonToolBaseControl;

                if (toolPanel != null)
                {
                    toolPanel.Arrange(new System.Windows.Rect(left, 0, toolPanel.DesiredSize.Width, finalSize.Height));
                    left += toolPanel.DesiredSize.Width;
                }
                else if (tool != null)
                {
                    RibbonToolBaseControl toolBase = tool;
                    if (toolBase.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
                    {
                        toolBase.Arrange(new System.Windows.Rect(left, 0, toolBase.DesiredSize.Width, finalSize.Height));
                        left += toolBase.DesiredSize.Width;
                    }
                    else
                    {
                        // Non-large tools are not placed here; the row pass below positions them.
                        removeAmount += toolBase.DesiredSize.Width;
                    }
                }

                ButtonGroupControl bg = child as ButtonGroupControl;
                if (bg != null)
                    removeAmount += bg.DesiredSize.Width;
            }

            // Starting y of the first row. With one row of MaxHeight 22, top = 35 - 11 = 24, which
            // centres the row on y = 35; with two rows of MaxHeight 22, top = 11.
            int rows = this._rows.Count;
            // Every row starts at the x where the large items ended, so the rows line up as one
            // column block.
            double manualLeft = left;
            if (rows == 1)
                top = 35 - this._rows[0].MaxHeight / 2;
            else if (rows == 2)
                top = this._rows[0].MaxHeight / 2;

            foreach (Row row in this._rows)
            {
                left = manualLeft;
                foreach (UIElement item in row.Items)
                {
                    RibbonToolBaseControl toolBase = item as RibbonToolBaseControl;
                    ButtonGroupControl bg = item as ButtonGroupControl;

                    if (toolBase != null)
                    {
                        toolBase.Arrange(new System.Windows.Rect(left, top, toolBase.DesiredSize.Width, toolBase.DesiredSize.Height));
                        left += toolBase.DesiredSize.Width;
                    }
                    if (bg != null)
                    {
                        bg.Arrange(new System.Windows.Rect(left, top, bg.DesiredSize.Width, bg.DesiredSize.Height));
                        left += bg.DesiredSize.Width;
                    }
                }
                // Moves down to the next row. With two rows of MaxHeight 22 the step is 22 + 11 =
                // 33, so the rows span 11–33 and 44–66; any other row count uses the row height
                // plus a 3-pixel gap.
                if (this._rows.Count == 2)
                    top += row.MaxHeight + row.MaxHeight / 2;
                else
                    top += row.MaxHeight + 3;
            }
            // Returns the offered size whatever the content takes up.
            return finalSize;
        }
        #endregion //ArrangeOverride

        #region MeasureChildren
        /// <summary>
        /// Determines how wide the children want to be.
        /// </summary>
        /// <param name="sizingMode"></param>
        /// <param name="availableSize"></param>
        /// <returns></returns>
        protected internal override Size MeasureChildren(RibbonToolSizingMode sizingMode, Size availableSize)
        {
            #region Tools Update
            #region Background Variants

                // When the group defines a ReduceImageAndTextLargeTools variant, tools able to
                // show large are not pinned to large below; mediumTools does the same for the
                // normal-size variant.
                bool largeTools = base.Group.Variants[GroupVariantResizeAction.ReduceImageAndTextLargeTools] != null;

                //variants - tools
                bool mediumTools = base.Group.Variants[GroupVariantResizeAction.ReduceImageAndTextNormalTools] != null;

                foreach (IRibbonControl tc in this.Tools)
                {
                    RibbonToolBaseControl control = tc as RibbonToolBaseControl;

                    if (control != null)
                    {
                        // A tool whose MaximumSize is ImageAndTextLarge is pinned to large when no
                        // large-reduction variant exists, whatever sizingMode is requested.
                        if (control.Tool.MaximumSize == RibbonToolSizingMode.ImageAndTextLarge && !largeTools)
                        {
                            control.SizingMode = RibbonToolSizingMode.ImageAndTextLarge;
                            continue;
                        }
                        else if (control.Tool.MaximumSize != RibbonToolSizingMode.ImageOnly && !mediumTools)
                        {
                            // Without a normal-size variant, the tool follows the requested mode
                            // except ImageOnly, where it keeps its current mode instead of
                            // shrinking.
                            if (sizingMode != RibbonToolSizingMode.ImageOnly)
                            {
                                control.SizingMode = sizingMode;
                            }

                            continue;
                        }

                        // Reached when the matching variant exists, or the tool's MaximumSize is
                        // ImageOnly; the tool takes the requested mode.
                        control.SizingMode = sizingMode;
                    }
                }
                

            
                //variants - panels
                foreach (RibbonToolPanelBase panel in this.Panels)
                    panel.SizingMode = sizingMode;

                
            
            #endregion // Background Variants
            #endregion //Tools Update

            #region Measurement Algorithm
            double width = 0;
            // An infinite available height counts as 0, so the height then comes only from the
            // measured content.
            double height = double.IsPositiveInfinity(availableSize.Height) ? 0 : availableSize.Height;
            List<UIElement> reductionList = new List<UIElement>();
            // Old rows are dropped so items from an earlier pass are not placed twice.
            this._rows.Clear();

            for (int i = 0, n = this.Tools.Count; i < n; i++)
            {
                RibbonToolBaseControl tool = this.Tools[i] as RibbonToolBaseControl;
                ButtonGroupControl buttonGroup = this.Tools[i] as ButtonGroupControl;

                if (tool != null)
                {
                    // Measuring with infinite space makes DesiredSize the element's natural size,
                    // which is used for both row widths and row heights.
                    tool.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    if (tool.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
                    {
                        height = Math.Max(height, tool.DesiredSize.Height);
                        width += tool.DesiredSize.Width;
                    }
                    else
                    {
                        // Non-large items keep their Tools order in reductionList, and that order
                        // fills the rows from first to last.
                        reductionList.Add(tool);
                    }
                }

                if (buttonGroup != null)
                {
                    buttonGroup.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    if (buttonGroup.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
                    {
                        height = Math.Max(height, buttonGroup.DesiredSize.Height);
                        width += buttonGroup.DesiredSize.Width;
                    }
                    else
                    {
                        reductionList.Add(buttonGroup);
                    }
                }
            }

            int rows = this.ResolveNumberOfRows();
            // Items per row, rounded up. For example, 7 items over 3 rows gives split 3, so the
            // rows hold 3, 3 and 1; 2 items over 3 rows gives 1, 1 and 0.
            int split = (int)Math.Ceiling((double)reductionList.Count / rows);

            for (int i = 1; i <= rows; i++)
            {
                Row row = new Row();

                // Each row except the last takes up to split items from the front of
                // reductionList, removing them so the next row continues where this one stopped.
                if (i != rows)
                {
                    // if this panel has multiple rows, we need to split the tools into even chunks

                    for (int j = 0; j < split; j++)
                    {
                        if (reductionList.Count > 0)
                        {
                            row.Items.Add(reductionList[0]);
                            row.MaxHeight = Math.Max(reductionList[0].DesiredSize.Height, row.MaxHeight);
                            reductionList.RemoveAt(0);
                        }
                    }
                }
                else
                {
                    // dump the rest of the tool in the last row
                    foreach (UIElement tc in reductionList)
                    {
                        RibbonToolBaseControl tool = tc as RibbonToolBaseControl;
                        ButtonGroupControl buttonGroup = tc as ButtonGroupControl;

                        if (tool != null)
                        {
                            row.Items.Add(tool);
                            row.MaxHeight = Math.Max(tool.DesiredSize.Height, row.MaxHeight);
                        }
                        if (buttonGroup != null)
                        {
                            row.Items.Add(buttonGroup);
                            row.MaxHeight = Math.Max(buttonGroup.DesiredSize.Height, row.MaxHeight);
                        }

                    }
                }

                this._rows.Add(row);
            }


            // check to see if the trailing rows had any items, in certain cases, this could result in empty rows
            while (this._rows.Count > 0)
            {
                // Empty rows can only come at the end, because earlier rows fill first. Removing
                // them keeps the row count and the vertical offsets in ArrangeOverride correct,
                // for example 2 items with 3 rows ends with 2 rows.
                Row last = this._rows[this._rows.Count - 1];
                if (last.Items.Count == 0)
                {
                    this._rows.Remove(last);
                }
                else
                    break;
            }


            // The stacked block is as wide as its widest row and as tall as the sum of the row
            // heights; for three rows of 22 that gives 66.
            double rowWidth = 0;
            double maxRowHeight = 0;

            foreach (Row row in this._rows)
            {
                double rw = 0;
                foreach (UIElement item in row.Items)
                {
                    RibbonToolBaseControl tool = item as RibbonToolBaseControl;
                    ButtonGroupControl btnGrp = item as ButtonGroupControl;

                    if (tool != null)
                        rw += tool.DesiredSize.Width;
                    if (btnGrp != null)
                        rw += btnGrp.DesiredSize.Width;
                }
                rowWidth = Math.Max(rowWidth, rw);
                maxRowHeight += row.MaxHeight;
            }

            // The final height is the larger of the tallest large item (or the available height)
            // and the row block height.
            height = Math.Max(height, maxRowHeight);
            width += rowWidth;

            foreach (RibbonToolPanelBase panel in this.Panels)
            {
                // Nested panels are measured against the available height and add their width
                // beside the tools.
                panel.MeasurePanel(availableSize.Height);
                height = Math.Max(height, panel.DesiredSize.Height);
                width += panel.DesiredSize.Width;
            }
            return new Size(width, height);
            #endregion //Measurement Algorithm
        }
        #endregion //MeasureChildren

        #region ToolProvider

        /// <summary>
        /// Gets/sets the object providing a collection of tools to be displayed on the panel. 
        /// </summary>
        public override IProvideRibbonTools ToolProvider 
        { 
            get
            {
                return base.ToolProvider;
            }
            protected internal set
            {
                // Detaches from the previous container before replacing it, so that container's
                // property changes no longer relayout this panel.
                if (this.ToolProvider != null)
                    ((HorizontalRibbonToolContainer)this.ToolProvider).PropertyChanged -= new PropertyChangedEventHandler(HorizontalRibbonToolWrapPanel_PropertyChanged);
                
                base.ToolProvider = value;

                if (this.ToolProvider != null)
                    ((HorizontalRibbonToolContainer)this.ToolProvider).PropertyChanged += new PropertyChangedEventHandler(HorizontalRibbonToolWrapPanel_PropertyChanged);
            }
        }
        
        /// <summary>
        /// Clamps the row count to the container's range. For example, HorizontalRowSize 3 with
        /// (int)MaxRows 2 gives 2, and HorizontalRowSize 1 with (int)MinRows 2 gives 2; without a
        /// container the group's value is used as is.
        /// </summary>
        private int ResolveNumberOfRows()
        {

            int n = GroupControl.HorizontalRowSize;
            HorizontalRibbonToolContainer container = this.ToolProvider as HorizontalRibbonToolContainer;
            if (container != null)
            {
                if (n > (int)container.MaxRows)
                    n = (int)container.MaxRows;
                else if (n < (int)container.MinRows)
                    n = (int)container.MinRows;
            }

            return n;
        }
        
        #endregion //Group

        #endregion //Base Overrides

        #region Event Handlers

        #region HorizontalRibbonToolWrapPanel_PropertyChanged
        /// <summary>
        /// Runs for any property change on the container, such as MaxRows or MinRows. It
        /// invalidates and then updates layout right away, so the rows are rebuilt with the new
        /// limits.
        /// </summary>
        private void HorizontalRibbonToolWrapPanel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.UpdateLayout();
        }
        #endregion //HorizontalRibbonToolWrapPanel_PropertyChanged

        #endregion //Event Handlers

        #region Nested Types

        #region Row Class
        /// <summary>
        /// One stacked row: its items in placement order and the height of its tallest item, which
        /// sets the vertical spacing in ArrangeOverride.
        /// </summary>
        private class Row
        {
            List<UIElement> _items;

            public List<UIElement> Items
            {
                get
                {
                    // The list is created on first access, so Items never returns null.
                    if (this._items == null)
                        this._items = new List<UIElement>();
                    return this._items;
                }
            }
            public double MaxHeight { get; set; }
        }
        #endregion // Row Class

        #endregion //Nested Types
    }
    #endregion //HorizontalRibbonToolWrapPanel
}
