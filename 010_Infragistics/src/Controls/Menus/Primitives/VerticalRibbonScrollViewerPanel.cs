using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Stacks its children at the top and clips them to its bounds; ScrollPosition shifts the
    /// children upward.
    /// </summary>
    public class VerticalRibbonScrollViewerPanel : Panel
    {
        #region Members

        private RectangleGeometry _clipRG;
        #endregion //Members

        #region Constructor
        public VerticalRibbonScrollViewerPanel()
            : base()
        {
            this._clipRG = new RectangleGeometry();
            this.Clip = _clipRG;
        }
        #endregion Constructor

        #region Properties

        #region ScrollPosition

        /// <summary>
        /// Returns or sets the vertical scroll offset of the panel's contents.
        /// </summary>
        public double ScrollPosition { get; set; }
        #endregion //ScrollPosition


        #region ActualDesiredHeight

        /// <summary>
        /// Gets the actual desired height based on the content loaded.
        /// </summary>
        public double ActualDesiredHeight { get; private set; } 

        #endregion //ActualDesiredHeight

        #region ItemHeight

        /// <summary>
        /// Gets the single item height based on the content loaded.
        /// </summary>
        public double ItemHeight { get; private set; } 

        #endregion //ItemHeight
        #region Owner

        /// <summary>
        /// Gets the object that owns this instance.
        /// </summary>
        internal VerticalRibbonScrollViewer Owner { get; set; } 
        #endregion //Owner

        #endregion //Properties

        #region Methods

        #region MeasureOverride

        protected override Size MeasureOverride(Size availableSize)
        {
            double totalHeight = 0;
            double maxWidth = 0d;

            foreach (UIElement child in this.Children)
            {
                // Children are measured with unbounded size so the full content height is known
                // for scrolling.
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                var itemsPanel = child as Panel;

                if (itemsPanel != null && itemsPanel.Children.Count > 0)
                {
                    // The height of the first item of the last panel child that has children; zero
                    // if no child has any.
                    this.ItemHeight = itemsPanel.Children[0].DesiredSize.Height;
                }

                var desiredHeight = child.DesiredSize.Height;

                //Only gather the height if the item is greater than the available size
                if (desiredHeight > availableSize.Height || double.IsPositiveInfinity(availableSize.Height))
                    totalHeight += desiredHeight;

                maxWidth = Math.Max(maxWidth, child.DesiredSize.Width);
            }

            //If the height gathered is less than the available height, just use the available height
            if (totalHeight < availableSize.Height && !double.IsPositiveInfinity(availableSize.Height))
                totalHeight = availableSize.Height;

            this.ActualDesiredHeight = totalHeight;

            if (double.IsPositiveInfinity(availableSize.Height))
            {
                availableSize.Height = totalHeight;
            }

            if (double.IsPositiveInfinity(availableSize.Width))
            {
                availableSize.Width = maxWidth;
            }

            return availableSize;
        }

        #endregion //MeasureOverride

        #region ArrangeOverride

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in this.Children)
            {
                // Every child is offset by the same ScrollPosition.
                double top = this.ScrollPosition * -1;
                double height = child.DesiredSize.Height;

                //If the amount of space under the bottom most item is greater than the scroll position
                //we need to adjust to scroll position - top so there is not an empty space under the
                //bottom most item
                if (height + top < finalSize.Height)
                {
                    // At scroll 0, short content stays at the top. Once scrolled, it is pulled
                    // down so its bottom meets the panel bottom. For example, height 300 in 200
                    // with scroll 150 gives top −100 and ScrollPosition 100.
                    if (top != 0)
                    {
                        top = finalSize.Height - height;
                        this.ScrollPosition = Math.Abs(top);
                    }
                }

                child.Arrange(new Rect(0, top, finalSize.Width, height));
            }

            // The clip follows the final size, so content shifted above or below the panel is
            // hidden.
            this._clipRG.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);                
            
            return base.ArrangeOverride(finalSize);
        }

        #endregion //ArrangeOverride

        #endregion //Methods
    }
}
