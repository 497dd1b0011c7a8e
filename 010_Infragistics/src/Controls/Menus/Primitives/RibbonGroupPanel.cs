using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Lays out the <see cref="RibbonGroupControl"/>s of the selected tab side by side. When they
    /// do not fit, the groups' variants are applied one step at a time until they do: by Priority,
    /// then in each group's variant order, and among equal steps from the last group to the first.
    /// Before the first group collapses (or when no step is left) the captions wider than their
    /// tools shrink.
    /// </summary>
    public class RibbonGroupPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            double height = double.IsInfinity(availableSize.Height) ? double.PositiveInfinity : availableSize.Height;
            List<RibbonGroupControl> groups = new List<RibbonGroupControl>();

            foreach (UIElement child in this.Children)
            {
                RibbonGroupControl group = child as RibbonGroupControl;
                if (group != null && group.IsDroppedDown)
                {
                    // A collapsed group showing its drop-down keeps its state, so a layout pass
                    // never closes the drop-down.
                    group.MeasureGroup(height);
                }
                else if (group != null)
                {
                    // Every pass starts again from the groups' full size.
                    group.OriginalIndex = groups.Count;
                    group.SizingMode = RibbonToolSizingMode.ImageAndTextLarge;
                    group.HorizontalRowSize = 1;
                    group.SetIsCollapsed(false);
                    group.ShrinkText = false;
                    if (group.Group != null)
                        group.ResetGallerySize();
                    group.MeasureGroup(height);
                    groups.Add(group);
                }
                else
                {
                    child.Measure(availableSize);
                }
            }

            if (!double.IsInfinity(availableSize.Width))
            {
                List<KeyValuePair<RibbonGroupControl, GroupVariant>> steps = ResolveSteps(groups);
                int next = 0;
                bool captionsShrunk = false;
                while (this.TotalWidth() > availableSize.Width && (next < steps.Count || !captionsShrunk))
                {
                    if (!captionsShrunk && (next == steps.Count || steps[next].Value.ResizeAction == GroupVariantResizeAction.CollapseRibbonGroup))
                    {
                        captionsShrunk = true;
                        this.ShrinkCaptions(groups, steps, height, availableSize.Width);
                        continue;
                    }

                    RibbonGroupControl group = steps[next].Key;
                    double width = group.DesiredSize.Width;

                    // A step is taken again while it still narrows its group (another row, one
                    // gallery column less); then the next step follows.
                    if (!Apply(group, steps[next].Value.ResizeAction))
                        next++;
                    else
                    {
                        group.MeasureGroup(height);
                        if (group.DesiredSize.Width >= width)
                            next++;
                    }
                }
            }

            Size desired = new Size();
            foreach (UIElement child in this.Children)
            {
                desired.Width += child.DesiredSize.Width;
                desired.Height = Math.Max(desired.Height, child.DesiredSize.Height);
            }

            return desired;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double left = 0;
            foreach (UIElement child in this.Children)
            {
                child.Arrange(new Rect(left, 0, child.DesiredSize.Width, finalSize.Height));
                left += child.DesiredSize.Width;
            }

            return new Size(Math.Max(left, finalSize.Width), finalSize.Height);
        }

        private double TotalWidth()
        {
            double width = 0;
            foreach (UIElement child in this.Children)
                width += child.DesiredSize.Width;
            return width;
        }

        /// <summary>
        /// Shrinks the captions group by group in SortOrder (the order of the groups' last steps, so
        /// the group that would collapse first shrinks first) until the groups fit. A group's caption
        /// narrows a pixel each measure while ShrinkText is on, until TextShrunkenAsSmallAsPossible or
        /// until a measure leaves the group no narrower than its PreviousWidth.
        /// </summary>
        private void ShrinkCaptions(List<RibbonGroupControl> groups, List<KeyValuePair<RibbonGroupControl, GroupVariant>> steps, double height, double width)
        {
            List<RibbonGroupControl> order = new List<RibbonGroupControl>(groups);
            foreach (RibbonGroupControl group in order)
                group.SortOrder = steps.FindLastIndex(delegate(KeyValuePair<RibbonGroupControl, GroupVariant> step) { return step.Key == group; });
            order.Sort(delegate(RibbonGroupControl a, RibbonGroupControl b) { return a.SortOrder.CompareTo(b.SortOrder); });

            foreach (RibbonGroupControl group in order)
            {
                if (this.TotalWidth() <= width)
                    return;

                group.ShrinkText = true;
                group.TextShrunkenAsSmallAsPossible = false;
                // The first measure only starts the caption's narrowing: a pixel less does not yet
                // count as narrower, so it keeps its full width.
                group.MeasureGroup(height);
                while (!group.TextShrunkenAsSmallAsPossible && this.TotalWidth() > width)
                {
                    group.PreviousWidth = group.DesiredSize.Width;
                    group.MeasureGroup(height);
                    if (group.DesiredSize.Width >= group.PreviousWidth)
                        break;
                }
            }
        }

        /// <summary>
        /// All (group, variant) steps in the order they are applied.
        /// </summary>
        private static List<KeyValuePair<RibbonGroupControl, GroupVariant>> ResolveSteps(List<RibbonGroupControl> groups)
        {
            List<KeyValuePair<RibbonGroupControl, GroupVariant>> steps = new List<KeyValuePair<RibbonGroupControl, GroupVariant>>();
            Dictionary<GroupVariant, int> position = new Dictionary<GroupVariant, int>();

            foreach (RibbonGroupControl group in groups)
            {
                if (group.Group == null)
                    continue;

                int i = 0;
                foreach (GroupVariant variant in group.Group.Variants)
                {
                    position[variant] = i++;
                    steps.Add(new KeyValuePair<RibbonGroupControl, GroupVariant>(group, variant));
                }
            }

            steps.Sort(delegate(KeyValuePair<RibbonGroupControl, GroupVariant> a, KeyValuePair<RibbonGroupControl, GroupVariant> b)
            {
                int result = a.Value.Priority.CompareTo(b.Value.Priority);
                if (result == 0)
                    result = position[a.Value].CompareTo(position[b.Value]);
                if (result == 0)
                    result = b.Key.OriginalIndex.CompareTo(a.Key.OriginalIndex);
                return result;
            });

            return steps;
        }

        /// <summary>
        /// Applies one resize action to the group; false when it changes nothing.
        /// </summary>
        private static bool Apply(RibbonGroupControl group, GroupVariantResizeAction action)
        {
            if (group.IsCollapsed)
                return false;

            switch (action)
            {
                case GroupVariantResizeAction.IncreaseHorizontalWrapRowCount:
                    if (group.HorizontalRowSize >= 3)
                        return false;
                    group.HorizontalRowSize++;
                    return true;
                case GroupVariantResizeAction.ReduceGalleryPreviewItems:
                    if (!group.CanReduceGalleryPreview)
                        return false;
                    // Each pass left PreferredColumns at int.MaxValue: reduce from the columns shown.
                    foreach (MenuToolControlBase menu in group.Group.RegisteredMenuTools)
                        if (menu != null && menu.GalleryPreviewWrapPanel != null && menu.GalleryPreviewWrapPanel.PreferredColumns > menu.GalleryPreviewWrapPanel.ColumnsAtLastMeasure)
                            menu.GalleryPreviewWrapPanel.PreferredColumns = menu.GalleryPreviewWrapPanel.ColumnsAtLastMeasure;
                    group.ReduceGallerySize();
                    return true;
                case GroupVariantResizeAction.HideGalleryPreview:
                    if (!group.CanCollapseGalleryPreview)
                        return false;
                    group.CollapseGalleryPreview();
                    return true;
                case GroupVariantResizeAction.ReduceImageAndTextLargeTools:
                    if (group.SizingMode != RibbonToolSizingMode.ImageAndTextLarge)
                        return false;
                    group.SizingMode = RibbonToolSizingMode.ImageAndTextNormal;
                    return true;
                case GroupVariantResizeAction.ReduceImageAndTextNormalTools:
                    if (group.SizingMode == RibbonToolSizingMode.ImageOnly)
                        return false;
                    group.SizingMode = RibbonToolSizingMode.ImageOnly;
                    return true;
                case GroupVariantResizeAction.CollapseRibbonGroup:
                    return group.SetIsCollapsed(true);
            }

            return false;
        }
    }
}
