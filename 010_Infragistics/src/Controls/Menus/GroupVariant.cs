using Infragistics.Controls.Menus.Primitives;
using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// One entry in a ribbon group's resize sequence, pairing a Priority with a ResizeAction.
    /// </summary>
    public class GroupVariant : DependencyObjectNotifier
    {
        private static GroupVariant[] _cachedVariants;
       
        #region Priority

        /// <summary>
        /// Identifies the <see cref="Priority"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PriorityProperty = DependencyProperty.Register("Priority", typeof(int), typeof(GroupVariant), new PropertyMetadata(new PropertyChangedCallback(PriorityChanged)));

        /// <summary>
        /// Gets / sets a value that identifies when this variant should be used in relation to other available GroupVariants.  The lower the number, the sooner the variant is considered, the higher the number, the later.
        /// </summary>
        public int Priority
        {
            get
            {
                return (int)this.GetValue(GroupVariant.PriorityProperty);
            }
            set
            {
                this.SetValue(GroupVariant.PriorityProperty, value);
            }
        }

        /// <summary>
        /// Empty, so Priority changes raise no PropertyChanged, unlike ResizeAction.
        /// </summary>
        private static void PriorityChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion // Priority
        #region ResizeAction

        /// <summary>
        /// Identifies the <see cref="ResizeAction"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ResizeActionProperty = DependencyProperty.Register("ResizeAction", typeof(GroupVariantResizeAction), typeof(GroupVariant), new PropertyMetadata(new PropertyChangedCallback(ResizeActionChanged)));

        /// <summary>
        /// Gets / sets the <see cref="GroupVariantResizeAction"/> that will be used to allow the <see cref="RibbonGroupPanel"/> to return a <see cref="RibbonToolGroupSegmentState"/> for each of the <see cref="RibbonTool"/>(s) it contains.
        /// </summary>
        public GroupVariantResizeAction ResizeAction
        {
            get
            {
                return (GroupVariantResizeAction)this.GetValue(GroupVariant.ResizeActionProperty);
            }
            set
            {
                this.SetValue(GroupVariant.ResizeActionProperty, value);
            }
        }

        private static void ResizeActionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GroupVariant item = (GroupVariant)obj;
            item.OnPropertyChanged("ResizeAction");
        }
        #endregion // ResizeAction
    }
}
