using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Shows one <see cref="GalleryItem"/> in a gallery preview or drop-down; a click selects the item.
    /// </summary>
    public class GalleryItemControl : Control
    {
        private bool _isMouseOver;
        private GalleryTool _galleryTool;

        public GalleryItemControl()
        {
            this.DefaultStyleKey = typeof(GalleryItemControl);
        }

        /// <summary>
        /// The item shown; also the control's DataContext, so the template binds to its Text and Image.
        /// </summary>
        public GalleryItem GalleryItemControlOwner
        {
            get { return this.DataContext as GalleryItem; }
            internal set { this.DataContext = value; }
        }

        public GalleryTool GalleryTool
        {
            get { return _galleryTool; }
            internal set
            {
                _galleryTool = value;
                if (value != null && value.Settings.GalleryItemStyle != null)
                    this.Style = value.Settings.GalleryItemStyle;
            }
        }

        /// <summary>RibbonGroup in the preview, Menu in the drop-down.</summary>
        public ToolLocation Location { get; internal set; }

        internal MenuToolControlBase OwnerMenu { get; set; }

        internal GalleryItemGroup OwnerGalleryItemGroup { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.EnsureVisualState();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            _isMouseOver = true;
            this.EnsureVisualState();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            _isMouseOver = false;
            this.EnsureVisualState();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            GalleryItem item = this.GalleryItemControlOwner;
            if (item == null || !this.IsEnabled)
                return;

            item.IsSelected = true;

            // A choice made in the drop-down closes the menu; the preview in the group stays.
            if (this.Location != ToolLocation.RibbonGroup && this.OwnerMenu != null)
                this.OwnerMenu.CloseDropDown(true);

            this.EnsureVisualState();
        }

        /// <summary>
        /// Shows the item's selected and mouse-over states, and hides its text where the
        /// gallery's settings say so.
        /// </summary>
        protected internal void EnsureVisualState()
        {
            GalleryItem item = this.GalleryItemControlOwner;
            GalleryItemSettings settings = this.GalleryTool != null ? this.GalleryTool.Settings : null;

            bool showSelection = settings == null || settings.SelectionDisplayMode != GalleryItemSelectionDisplayMode.None;
            VisualStateManager.GoToState(this, item != null && item.IsSelected && showSelection ? "Selected" : "Unselected", false);
            VisualStateManager.GoToState(this, _isMouseOver ? "MouseOver" : "Normal", false);

            bool showText = true;
            if (settings != null)
            {
                switch (settings.TextDisplayMode)
                {
                    case GalleryItemTextDisplayMode.Never:
                        showText = false;
                        break;
                    case GalleryItemTextDisplayMode.OnlyInDropDown:
                    case GalleryItemTextDisplayMode.Default:
                        showText = this.Location != ToolLocation.RibbonGroup;
                        break;
                }
            }
            VisualStateManager.GoToState(this, showText ? "TextVisible" : "TextCollapsed", false);
        }
    }
}
