using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A titled group of items in the drop-down of a <see cref="GalleryTool"/>.
    /// </summary>
    [ContentProperty("GalleryItems")]
    public class GalleryItemGroup : DependencyObjectNotifier
    {
        private readonly ObservableCollection<GalleryItem> _galleryItems = new ObservableCollection<GalleryItem>();

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(GalleryItemGroup),
            new PropertyMetadata((obj, e) => ((GalleryItemGroup)obj).OnPropertyChanged("Title")));

        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The items of the group; each should also be in no other group.
        /// </summary>
        public ObservableCollection<GalleryItem> GalleryItems
        {
            get { return _galleryItems; }
        }

        public GalleryTool GalleryTool { get; internal set; }

        public GalleryToolControl GalleryToolControl { get; internal set; }

        /// <summary>
        /// Creates a new control showing the group in the gallery's drop-down.
        /// </summary>
        internal GalleryItemGroupControl ResolveToolControl()
        {
            GalleryItemGroupControl control = new GalleryItemGroupControl();
            control.GalleryItemGroup = this;
            control.GalleryTool = this.GalleryTool;
            control.GalleryToolControl = this.GalleryToolControl;
            return control;
        }
    }
}
