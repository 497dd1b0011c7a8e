/*
 * Lays out Quick Access Toolbar children in one left-to-right row and moves whatever does not fit
 * into an overflow list. MeasureOverride works out a width budget from where the ribbon places the
 * toolbar. It measures children in order until one would reach that budget, and from that child on
 * it fills ExtraTools with tool and group controls instead of measuring them. ArrangeOverride
 * places children while a second width budget lasts and parks the rest off-screen at zero size.
 * The panel does nothing until QuickAccessToolbar is set, and ExtraTools only reflects the latest
 * measure pass.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus.Primitives
{
	/// <summary>
	/// Represents an QuickAccessToolbarPanel on the Ribbon.
	/// </summary>
	public class QuickAccessToolbarPanel : Panel
	{
		#region Members

		/// <summary>
		/// Row width from the last measure pass that had a QuickAccessToolbar; only MeasureOverride
		/// writes it.
		/// </summary>
		private double _desiredWidth;
        /// <summary>
        /// Last non-zero width of the toolbar menu, kept across passes so that a pass where the
        /// menu measures to zero width still reserves its space in the below-ribbon budget.
        /// </summary>
        private double _cachedQATMenuDesiredSize;
		private ObservableCollection<object> _extraElements;

		#endregion //Members

		#region Overrides

		/// <summary>
		/// An allowedWidth of 0 means no limit, so every child is measured and counted. Example
		/// with a budget of 100 and children 40, 30 and 40 wide: 40 and then 70 stay under it, but
		/// 70 + 40 = 110 reaches it, so the third child and all after it go to ExtraTools and the
		/// result width is 70. Because the test is &gt;=, a row that would fill the budget exactly
		/// also overflows its last child.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
            double totalWidth = 0;
            double desiredHeight = 0;
            double allowedWidth = 0;

            if (null == this.QuickAccessToolbar)
            {
                return new Size(totalWidth, desiredHeight);
            }

            //We need to cache the desired size of the
            //QAT menu because if we request it later there is a chance
            //that the Menu will not be in the visual tree and its desired
            //size will not be valid.
            if (this.QuickAccessToolbar.Menu != null)
            {
                this.QuickAccessToolbar.Menu.Measure(availableSize);

                Size desiredSize = this.QuickAccessToolbar.Menu.DesiredSize;
                if (desiredSize.Width != 0d)
                {
                    this._cachedQATMenuDesiredSize = this.QuickAccessToolbar.Menu.DesiredSize.Width;
                }
            }
              
            // Above the ribbon the budget is the toolbar's limiting position, and a value of 0
            // leaves it unlimited; a location other than these two also leaves it unlimited.
            if (this.QuickAccessToolbar.Ribbon.QuickAccessToolbarLocation == QuickAccessToolbarLocation.AboveRibbon)
            {
                double limitingPosition = this.QuickAccessToolbar.AboveLimitingPosition;

                if (limitingPosition != 0)
                {
                    allowedWidth = limitingPosition;
                }
            }
            else if (this.QuickAccessToolbar.Ribbon.QuickAccessToolbarLocation == QuickAccessToolbarLocation.BelowRibbon)
            {
                // Below the ribbon the budget is the ribbon width minus two menu widths, floored
                // at 0 (ribbon 500, menu 20 gives 460). A ribbon with no width yet, or a result
                // floored to 0, leaves the row unlimited.
                double itemsControlWidth = this.QuickAccessToolbar.Ribbon.ActualWidth;
                if (itemsControlWidth != 0)
                {
                    allowedWidth = itemsControlWidth;

                    //Subtract twice the width of the QAT menu since the left-most & right-most menus
                    //are always rendered.
                    allowedWidth -= 2 * this._cachedQATMenuDesiredSize;

                    if (allowedWidth < 0)
                    {
                        allowedWidth = 0;
                    }
                }
            }

            if (null != this.QuickAccessToolbar)
            {
                bool collapsed = false;

                // Overflow is rebuilt from scratch on each pass, so items move back into the row
                // when more space becomes available.
                this.ExtraTools.Clear();

                foreach (FrameworkElement childElement in this.Children)
                {
                    if (!collapsed)
                    {
                        // Width is unconstrained so each child reports its natural width for the
                        // budget test.
                        childElement.Measure(new Size(double.PositiveInfinity, availableSize.Height));
                        desiredHeight = Math.Max(desiredHeight, childElement.DesiredSize.Height);

                        if (allowedWidth > 0)
                        {
							if (totalWidth + childElement.DesiredSize.Width >= allowedWidth)
                            {
                                collapsed = true;

								// Makes the toolbar measure again after its overflow set changes.
								this.QuickAccessToolbar.InvalidateMeasure();

                                RibbonToolBaseControl toolControl = childElement as RibbonToolBaseControl;
                                if (null != toolControl)
                                {
                                    this.ExtraTools.Add(toolControl);
                                }
                                else
                                {
                                    RibbonGroupControl groupControl = childElement as RibbonGroupControl;
                                    if (null != groupControl)
                                    {
                                        this.ExtraTools.Add(groupControl);
                                    }
                                }
                            }
                        }

                        if (!collapsed)
                        {
                            totalWidth += childElement.DesiredSize.Width;
                        }
                    }
                    else
                    {
                        // Children after the first overflow are not measured in this pass; only
                        // tool and group controls are listed, and other element types are left out
                        // of ExtraTools.
                        RibbonToolBaseControl toolControl = childElement as RibbonToolBaseControl;
                        if (null != toolControl)
                        {
                            this.ExtraTools.Add(toolControl);
                        }
                        else
                        {
                            RibbonGroupControl groupControl = childElement as RibbonGroupControl;
                            if (null != groupControl)
                            {
                                this.ExtraTools.Add(groupControl);
                            }
                        }
                    }
                }

                // With a finite height the panel asks for all of it whatever its children need;
                // the tallest-child height is kept only when the height is infinite.
                if (!double.IsPositiveInfinity(availableSize.Height))
                {
                    desiredHeight = availableSize.Height;
                }

                this._desiredWidth = totalWidth;
            }

            Size result = new Size(totalWidth, desiredHeight);

            return result;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
            // Arrange uses its own budget, the toolbar's AllowedWidth or, below the ribbon, the
            // final width, together with each child's DesiredSize from measure.
            if (null != this.QuickAccessToolbar)
            {
                //Get the allowed width.
                double extraWidth = this.QuickAccessToolbar.AllowedWidth;

                if (this.QuickAccessToolbar.Ribbon.QuickAccessToolbarLocation == QuickAccessToolbarLocation.BelowRibbon)
                {
                    extraWidth = finalSize.Width;
                }

                double totalWidth = 0;

                foreach (FrameworkElement childElement in this.Children)
                {
                    extraWidth -= childElement.DesiredSize.Width;

                    // Widths are only ever subtracted, so once the budget goes negative every
                    // later child is parked too. Example: a budget of 100 and widths 40, 30 and 40
                    // leave 60, 30 and -10, so only the third is parked.
                    if (extraWidth >= 0)
                    {
                        childElement.Arrange(new Rect(totalWidth, 0, childElement.DesiredSize.Width, finalSize.Height));
                        totalWidth += childElement.DesiredSize.Width;
                    }
                    else
                    {
                        // Parking far off-screen with zero size hides the child without changing
                        // its Visibility.
                        childElement.Arrange(new Rect(-1000, -1000, 0, 0));
                    }
                }
            }

			return finalSize;
		}

        /// <summary>
        /// Created on first use; MeasureOverride clears it and refills it in child order.
        /// </summary>
        internal ObservableCollection<object> ExtraTools
        {
			get
			{
				if (null == _extraElements)
				{ _extraElements = new ObservableCollection<object>(); }
				return _extraElements;
			}          
        }


		#endregion //Overrides

		#region Properties

		/// <summary>
		/// Gets the <see cref="Infragistics.Controls.Menus.QuickAccessToolbar"/> that is associated with this container.
		/// </summary>
		public QuickAccessToolbar QuickAccessToolbar { get; internal set; }

		#endregion //Properties
	}
}
