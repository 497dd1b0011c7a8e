using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// One choice of a <see cref="GalleryTool"/>: an image with a text. Selecting it (a click on
    /// any of its controls) makes it the tool's only selected item.
    /// </summary>
    public class GalleryItem : DependencyObjectNotifier
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(GalleryItem), new PropertyMetadata(OnChanged("Text")));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(System.Uri), typeof(GalleryItem), new PropertyMetadata(OnChanged("Image")));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(GalleryItem), new PropertyMetadata(IsSelectedChanged));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public System.Uri Image
        {
            get { return (System.Uri)this.GetValue(ImageProperty); }
            set { this.SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Whether this is the selected item of its gallery.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// The gallery showing the item; set when the gallery builds the item's controls.
        /// </summary>
        public GalleryTool GalleryTool { get; internal set; }

        /// <summary>
        /// Creates a new control for the item; the gallery shows an item in its preview and in its drop-down.
        /// </summary>
        internal GalleryItemControl GetGalleryItemControl()
        {
            GalleryItemControl control = new GalleryItemControl();
            control.GalleryItemControlOwner = this;
            control.GalleryTool = this.GalleryTool;
            return control;
        }

        private static void IsSelectedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GalleryItem item = (GalleryItem)obj;
            if ((bool)e.NewValue && item.GalleryTool != null)
                item.GalleryTool.SelectedItem = item;
            else if (!(bool)e.NewValue && item.GalleryTool != null && item.GalleryTool.SelectedItem == item)
                item.GalleryTool.SelectedItem = null;
            item.OnPropertyChanged("IsSelected");
        }

        private static PropertyChangedCallback OnChanged(string name)
        {
            return (obj, e) => ((GalleryItem)obj).OnPropertyChanged(name);
        }
    }
}
