using System.Windows.Threading;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Panel used by <b>RibbonTabControl</b> to display RibbonTabItems.
    /// </summary>
    public class RibbonTabItemPanel : Panel, IProvideActualDesiredSize
    {
        #region Ribbon Tab Item Info (nested class)
        /// <summary>
        /// Pairs a tab with the width it will be given; shrinking changes Width only.
        /// </summary>
        private class RibbonTabItemInfo
        {
            public XamRibbonTabItem Tab { get; set; }
            public double Width { get; set; }
        }
        #endregion

        #region RibbonTabItemSortComparer

        private class RibbonTabItemSortComparer : IComparer<RibbonTabItemInfo>
        {
            public int Compare(RibbonTabItemInfo x, RibbonTabItemInfo y)
            {
                // Arguments are reversed so the sort puts the widest tab first.
                return y.Width.CompareTo(x.Width);
            }
        } 
        #endregion

        #region Members

        /// <summary>
        /// The same info objects appear in the sorted and unsorted lists, so widths reduced through
        /// the sorted lists are what ArrangeOverride uses.
        /// </summary>
        private List<RibbonTabItemInfo> _sortedTabs = new List<RibbonTabItemInfo>();
        private List<RibbonTabItemInfo> _sortedContextualTabs = new List<RibbonTabItemInfo>();
        private List<RibbonTabItemInfo> _unsortedTabs = new List<RibbonTabItemInfo>();
        private RibbonTabItemSortComparer _sortComparer = new RibbonTabItemSortComparer();
        private List<List<RibbonTabItemInfo>> _unsortedContextualTabs = new List<List<RibbonTabItemInfo>>();
        private double _totalTabWidth;
        private DispatcherSynchronizationContext _dispatcherContext;
        
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonTabItemPanel"/> class.
        /// </summary>
        public RibbonTabItemPanel() 
        {
        } 
        #endregion

        #region Owner

        /// <summary>
        /// Gets or sets the owner of this instance.
        /// </summary>
        protected internal RibbonTabControl Owner
        {
            get;
            set;
        } 
        #endregion

        #region MeasureOverride
        /// <summary>
        /// Provides the behavior for the Measure pass of Silverlight layout. 
        /// Classes can override this method to define their own Measure pass 
        /// behavior.
        /// </summary>
        /// <param name="availableSize">The available size that was given by the parent element.</param>
        /// <returns>The size that this element determines it needs during layout, based on its calculations of child element sizes if necessary.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.Owner != null && !(double.IsPositiveInfinity(availableSize.Width)))
            {
                // Five pixels are kept back from any width above 5.
                if (!double.IsPositiveInfinity(availableSize.Width) && availableSize.Width > 5)
                {
                    availableSize.Width -= 5;
                }

                double requiredWidth = 0;

                this._sortedTabs.Clear();
                this._unsortedTabs.Clear();
                this._sortedContextualTabs.Clear();
                this._unsortedContextualTabs.Clear();
                
                var tabs = this.Owner.Ribbon.Tabs;
                this._sortedTabs.AddRange(this.MeasureTabs(tabs, ref requiredWidth, false, this._unsortedTabs));


               
                foreach (var contextualTab in this.Owner.Ribbon.ContextualTabs)
                {
                    if (contextualTab.IsVisible)
                    {
                        var contextualTabItemInfoList = new List<RibbonTabItemInfo>();
                        this._unsortedContextualTabs.Add(contextualTabItemInfoList);

                        // A contextual group needs at least its header's width; if its tabs are
                        // narrower, the shortfall is added to the required total.
                        double tabsRequiredwidth = requiredWidth;
                        this._sortedContextualTabs.AddRange(this.MeasureTabs(contextualTab.Tabs, ref requiredWidth, true, contextualTabItemInfoList));
                        double measuredRequiredTabsWidth = requiredWidth - tabsRequiredwidth;

                        contextualTab.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        if (measuredRequiredTabsWidth < contextualTab.DesiredSize.Width)
                            requiredWidth = requiredWidth + (contextualTab.DesiredSize.Width - measuredRequiredTabsWidth);
                    }
                }

                this._sortedTabs.Sort(this._sortComparer);
                this._sortedContextualTabs.Sort(this._sortComparer);
                this._totalTabWidth = requiredWidth;

                if (availableSize.Width < this._totalTabWidth)
                {
                    // Calculate how much width we can actually use for resizing tabs. This is the difference 
                    // between the required width of all tabs and the available size. If we can't resize any 
                    // tab, we'll need to limit the desired size of the ribbon tab item panel to what actually is used
                    double totalWidthUsedByTabs = 0;
                    double spaceToDistribute = CalculateRemainingSpace(this._totalTabWidth - availableSize.Width, this._sortedTabs);
                    foreach (var tab in this._sortedTabs)
                    {
                        VisualStateManager.GoToState(tab.Tab, "LimitedSpace", false);
                        tab.Tab.Measure(new Size(tab.Width, availableSize.Height));
                        totalWidthUsedByTabs += tab.Width;
                    }

                    // Contextual tabs shrink only when shrinking the regular tabs could not
                    // recover all the excess.
                    if ((spaceToDistribute > 0))
                    {
                        spaceToDistribute = CalculateRemainingSpace(spaceToDistribute, this._sortedContextualTabs);
                        foreach (var tab in this._sortedContextualTabs)
                        {
                            VisualStateManager.GoToState(tab.Tab, "LimitedSpace", false);
                            tab.Tab.Measure(new Size(tab.Width, availableSize.Height));
                            totalWidthUsedByTabs += tab.Width;
                        }
                    }

                    // There was not enough space to show all tabs even though they are in compressed state
                    if (spaceToDistribute > 0.0001)
                    {
                        // Tabs still do not fit at their smallest width; the larger total is
                        // reported so the owner can scroll.
                        this.ActualDesiredSize = totalWidthUsedByTabs;
                    }
                    else
                    {
                        this.ActualDesiredSize = availableSize.Width;
                    }
				}
				else
				{
					this.ActualDesiredSize = availableSize.Width;
				}


                return availableSize;
            }
            else
            {
                return base.MeasureOverride(availableSize);
            }
        }
        #endregion //MeasureOverride

        #region ArrangeOverride
        /// <summary>
        /// Provides the behavior for the Arrange pass of Silverlight layout. 
        /// Classes can override this method to define their own Arrange pass 
        /// behavior.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this 
        /// object should use to arrange itself and its children.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.Owner != null)
            {
                double accrossWidth = 0;
                double horizontalOffset = 2;

                //  No of tabs that are not positional tabs.
                double totalHorizontalGaps = horizontalOffset * this._unsortedTabs.Count;

                if (finalSize.Width < this._totalTabWidth)
                {
                    // We are not going to use the horizontal gaps
                    horizontalOffset = 0;
                }
                else
                    if (finalSize.Width < (this._totalTabWidth + totalHorizontalGaps))
                    {
                        // We have a few extra pixels free. Use the gaps to arange tabs.
                        // We need to calculate horizontal gap. E.g. Available width is 32,
                        // totalTabwidth is 30 and there are three tabs. We will be left with
                        // 1 extra pixel which we will be using as limited horizontal gap.
                        horizontalOffset = (finalSize.Width - this._totalTabWidth) / this._unsortedTabs.Count;
                    }


                foreach (var info in this._unsortedTabs)
                {
                    info.Tab.Arrange(new Rect(accrossWidth, 0, info.Width, finalSize.Height));
                    accrossWidth += info.Width + horizontalOffset;
                }

                foreach (var contextualTabSet in this._unsortedContextualTabs)
                {
                    if (contextualTabSet.Count > 0)
                    {
                        var contextualTab = contextualTabSet[0].Tab.ContextualTab;

                        double totalTabsWidth = 0;
                        double contextualTabDesiredSizeWidth = contextualTab.DesiredSize.Width;
                        bool isSize = true;

                        foreach (var tabInfo in contextualTabSet)
                        {
                            totalTabsWidth += tabInfo.Width + horizontalOffset;
                            // The header's extra width is shared out evenly only when no tab in
                            // the group was shrunk.
                            if (tabInfo.Width != tabInfo.Tab.DesiredWidth)
                                isSize = false;
                        }

                        totalTabsWidth -= horizontalOffset;
                        contextualTab.TabsWidth = totalTabsWidth;

                        double equalSizeValue = 0;

                        if (isSize)
                        {
                            // Example: header 120 and two tabs of 40 with no gap give an extra 40
                            // / 2 = 20 pixels to each tab.
                            if(contextualTabDesiredSizeWidth > totalTabsWidth)
                            {
                                equalSizeValue = contextualTabDesiredSizeWidth - totalTabsWidth;
                                equalSizeValue /= contextualTabSet.Count;
                                contextualTab.TabsWidth = contextualTabDesiredSizeWidth;
                            }
                        }
                        // Recorded for the title bar, which places the header at this position.
                        contextualTab.LeftMostTabPos = accrossWidth;

                        foreach (var info in contextualTabSet)
                        {
                            var width = info.Width + equalSizeValue;
                            info.Tab.Arrange(new Rect(accrossWidth, 0, width, finalSize.Height));
                            accrossWidth += width + horizontalOffset;
                        }
                    }
                }

                return finalSize;
            }
            else
            {
                return base.ArrangeOverride(finalSize);
            }
        }
        #endregion

        /// <summary>
        /// Adds and measures each tab with no width limit, adds its width to the running total and
        /// returns a new list of infos; each info is also added to the given unsorted list in
        /// collection order.
        /// </summary>
        private List<RibbonTabItemInfo> MeasureTabs(RibbonTabItemCollection tabs, ref double width, bool supportsPositionalTabs, List<RibbonTabItemInfo> unSortedTabs)
        {
            int count = tabs.Count;
            List<RibbonTabItemInfo> sortedTabs = new List<RibbonTabItemInfo>();

            for (int i = 0; i < count; i++)
            {
                XamRibbonTabItem tab = tabs[i];

                if (!this.Children.Contains(tab))
                    this.Children.Add(tab);

                tab.TabControl = this.Owner;
                tab.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

                width = width + tab.DesiredSize.Width;

                tab.DesiredWidth = tab.DesiredSize.Width;

                var info = new RibbonTabItemInfo
                    {
                        Width = tab.DesiredSize.Width,
                        Tab = tab
                    };

                sortedTabs.Add(info);
                unSortedTabs.Add(info);

                if (supportsPositionalTabs)
                {
                    // Only contextual tabs mark their first and last positions within the group.
                    tab.EnsureCurrentState(i == 0, i + 1 == count, true);
                }
                else
                {
                    tab.EnsureCurrentState(false, false, true);
                }

            }

            return sortedTabs;
        }


        /// <summary>
        /// Expects tabs sorted widest first, shrinks them toward the next narrower width until the
        /// excess is gone, and returns what could not be removed.
        /// </summary>
        private static double CalculateRemainingSpace(double remainingSpace, List<RibbonTabItemInfo> tabs)
        {
            int count = tabs.Count;

            for (int i = 0; i < count - 1; i++)
            {
                var tab = tabs[i];

                List<RibbonTabItemInfo> equalWidthTabs = new List<RibbonTabItemInfo>();
                for (int j = i + 1; j < count; j++)
                {
                    var nextTab = tabs[j];
                    if (nextTab.Width < tab.Width)
                    {
                        double previousTabsAdjust = tab.Width - nextTab.Width;
                        double perTabAdjust = 0;

                        // Number of tabs we need to adjust.
                        int previousTabs = i + 1;

                        // Once more than one tab lies before this one, each of those tabs is
                        // trimmed by the same amount, at most the width gap, so they stay level.
                        if (previousTabs > 1)
                        {
                            if (previousTabsAdjust * previousTabs <= remainingSpace)
                            {
                                perTabAdjust = previousTabsAdjust;
                            }
                            else
                            {
                                perTabAdjust = remainingSpace / previousTabs;
                            }

                            for (int k = previousTabs - 1; k >= 0; k--)
                            {
                                var kthTab = tabs[k];
                                kthTab.Width -= perTabAdjust;
                                remainingSpace -= perTabAdjust;
                            }


                        }

                        if (remainingSpace <= 0)
                        {
                            break;
                        }


                        double difference = tab.Width - nextTab.Width;
                        double toSubtract = 0;

                        if (difference < remainingSpace)
                        {
                            toSubtract = difference;
                            remainingSpace = remainingSpace - difference;
                        }
                        else if (difference >= remainingSpace)
                        {
                            toSubtract = remainingSpace;
                            remainingSpace = 0;
                        }

                        if (equalWidthTabs.Count > 0)
                        {
                            equalWidthTabs.Add(tab);

                            // We need to share 50% of the remainingspace amongst curr/parent Ribbon tab item only.
                            // But if some of the Ribbon tab items between current/parent are also same width those 
                            // should have shared the remaining space.
                            toSubtract = toSubtract / equalWidthTabs.Count;

                            foreach (var t in equalWidthTabs)
                            {
                                t.Width -= toSubtract;
                            }
                        }
                        else
                        {
                            tab.Width -= toSubtract;
                        }


                        break;
                    }
                    else if (nextTab.Width == tab.Width)
                    {
                        // Tabs with equal widths are collected so that the next reduction is
                        // shared among all of them.
                        equalWidthTabs.Add(tab);
                        tab = nextTab;
                        i++;
                    }
                    else
                    {
                        equalWidthTabs.Clear();
                    }
                }

                if (remainingSpace <= 0)
                {
                    break;
                }
            }

            // Any excess still left is taken evenly from every tab; a tab held at its MinWidth
            // returns the part it could not give up.
            if (remainingSpace > 0)
            {
                // If there were tabs with unequal width, we need to
                // divide the remaining space escpecialy amongst all the tabs.
                double perTabAdjust = remainingSpace / count;

                foreach (var tab in tabs)
                {
                    tab.Width -= perTabAdjust;
                    remainingSpace -= perTabAdjust;

                    var minWidth = tab.Tab.MinWidth;

                    if (tab.Width < minWidth)
                    {
                        remainingSpace += minWidth - tab.Width;
                        tab.Width = minWidth;
                    }
                }
            }

            return remainingSpace;
        }
        #region IProvideActualDesiredSize Members
        /// <summary>
        /// Actual desired size for scrolling purposes.
        /// </summary>
        public double ActualDesiredSize { get; private set; }
        #endregion
    }
}
