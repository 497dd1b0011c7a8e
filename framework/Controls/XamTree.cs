using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A tree whose items (<see cref="XamTreeItem"/>) carry a three-state check: checking or
    /// unchecking an item does the same to its generated child items, and an item whose children
    /// differ shows the indeterminate state (null).
    /// </summary>
    public class XamTree : TreeView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new XamTreeItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is XamTreeItem;
        }
    }

    /// <summary>
    /// An item of a <see cref="XamTree"/>.
    /// </summary>
    public class XamTreeItem : TreeViewItem
    {
        private bool _updating;

        /// <summary>
        /// Identifies the <see cref="IsChecked"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(XamTreeItem),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsCheckedChanged));

        /// <summary>
        /// Gets or sets whether the item is checked; null when its children are partly checked.
        /// </summary>
        public bool? IsChecked
        {
            get { return (bool?)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new XamTreeItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is XamTreeItem;
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTreeItem item = (XamTreeItem)d;
            if (item._updating)
                return;

            bool? value = (bool?)e.NewValue;
            if (value.HasValue)
            {
                for (int i = 0; i < item.Items.Count; i++)
                {
                    XamTreeItem child = item.ItemContainerGenerator.ContainerFromIndex(i) as XamTreeItem;
                    if (child != null)
                        child.SetCurrentValue(IsCheckedProperty, value);
                }
            }

            XamTreeItem parent = ItemsControl.ItemsControlFromItemContainer(item) as XamTreeItem;
            if (parent != null)
                parent.UpdateFromChildren();
        }

        private void UpdateFromChildren()
        {
            bool? state = null;
            bool first = true;
            for (int i = 0; i < this.Items.Count; i++)
            {
                // An item keeps its state while its children are still being generated: the first
                // ones alone need not agree with it (and a bound item would hand theirs to its data).
                XamTreeItem child = this.ItemContainerGenerator.ContainerFromIndex(i) as XamTreeItem;
                if (child == null)
                    return;

                if (first)
                {
                    state = child.IsChecked;
                    first = false;
                }
                else if (state != child.IsChecked)
                {
                    state = null;
                    break;
                }
            }

            if (first)
                return;

            _updating = true;
            try
            {
                this.SetCurrentValue(IsCheckedProperty, state);
            }
            finally
            {
                _updating = false;
            }

            XamTreeItem parent = ItemsControl.ItemsControlFromItemContainer(this) as XamTreeItem;
            if (parent != null)
                parent.UpdateFromChildren();
        }
    }
}
