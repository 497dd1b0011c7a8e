/*
 * Lays out button-group tool controls in one horizontal row. MeasureChildren forces every child
 * into image-only sizing and sums their widths, and ArrangeOverride then places the children left
 * to right at their desired sizes.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Menus;

namespace Infragistics.Controls.Menus.Primitives
{
	/// <summary>
	/// A panel for displaying ButtonGroup tools.
	/// </summary>
	public class ButtonGroupPanel : RibbonToolPanelBase, IRibbonControl
	{
        protected override Size ArrangeOverride(Size finalSize)
        {
            double left = 0;

            foreach (RibbonToolBaseControl child in this.Children)
            {

                // Each child is arranged at its own desired size, not at the final size. For
                // example, widths 20, 24 and 20 give left offsets of 0, 20 and 44.
                child.Arrange(new Rect(left, 0, child.DesiredSize.Width, child.DesiredSize.Height));
                left += child.DesiredSize.Width;
            }

            return finalSize;
        }

        protected internal override Size MeasureChildren( RibbonToolSizingMode sizingMode, Size availableSize )
        {

            double height = 0;
            double width = 0;
            foreach (RibbonToolBaseControl control in this.Children)
            {
                control.SizingMode = RibbonToolSizingMode.ImageOnly;
                control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                width += control.DesiredSize.Width;
                // Height is overwritten on each pass, so the result carries the last child's
                // height. With no children the result is 0 by 0.
                height = control.DesiredSize.Height;

            }

            return new Size(width, height);


        }
	}
}
