using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Shows a <see cref="GalleryItemGroup"/> in a gallery's drop-down: its title above the
    /// controls of its items, which go into the GalleryItemsPanel template part.
    /// </summary>
    [TemplatePart(Name = "GalleryItemsPanel", Type = typeof(Panel))]
    public class GalleryItemGroupControl : Control
    {
        private Panel _itemsPanel;

        public GalleryItemGroupControl()
        {
            this.DefaultStyleKey = typeof(GalleryItemGroupControl);
        }

        /// <summary>
        /// The group shown; also the DataContext, so the template binds to its Title.
        /// </summary>
        public GalleryItemGroup GalleryItemGroup
        {
            get { return this.DataContext as GalleryItemGroup; }
            internal set { this.DataContext = value; }
        }

        public GalleryTool GalleryTool { get; internal set; }

        public GalleryToolControl GalleryToolControl { get; internal set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (_itemsPanel != null)
                _itemsPanel.Children.Clear();

            _itemsPanel = this.GetTemplateChild("GalleryItemsPanel") as Panel;
            GalleryItemGroup group = this.GalleryItemGroup;
            if (_itemsPanel == null || group == null)
                return;

            GalleryTool tool = this.GalleryTool ?? group.GalleryTool;
            foreach (GalleryItem item in group.GalleryItems)
            {
                item.GalleryTool = tool;
                GalleryItemControl control = item.GetGalleryItemControl();
                control.Location = ToolLocation.Menu;
                control.OwnerGalleryItemGroup = group;
                if (this.GalleryToolControl != null)
                    control.OwnerMenu = this.GalleryToolControl.OwnerMenu;
                if (tool != null)
                    tool.RegisterGalleryItemControl(item, control);
                _itemsPanel.Children.Add(control);
            }
        }
    }
}
