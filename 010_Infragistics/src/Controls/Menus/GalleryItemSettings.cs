/*
 * Holds the display options shared by a gallery's item controls as dependency properties, and each
 * property reports its change through OnPropertyChanged under its own name. GalleryItemControl
 * reads SelectionDisplayMode and TextDisplayMode every time it updates its visual states. The
 * GalleryItemControl.GalleryTool setter copies GalleryItemStyle onto the control, but only when
 * that style is non-null.
 */
using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// How the items of a <see cref="GalleryTool"/> show their text and their selection.
    /// </summary>
    public class GalleryItemSettings : DependencyObjectNotifier
    {
        /// <summary>
        /// Only None hides the Selected state; Default and any other value let a selected item show
        /// it.
        /// </summary>
        public static readonly DependencyProperty SelectionDisplayModeProperty = Register("SelectionDisplayMode", typeof(GalleryItemSelectionDisplayMode), GalleryItemSelectionDisplayMode.Default);
        /// <summary>
        /// Default acts like OnlyInDropDown: text shows in the drop-down and collapses in the
        /// ribbon group preview. Never collapses it in both places, and any other value leaves it
        /// visible.
        /// </summary>
        public static readonly DependencyProperty TextDisplayModeProperty = Register("TextDisplayMode", typeof(GalleryItemTextDisplayMode), GalleryItemTextDisplayMode.Default);
        public static readonly DependencyProperty TextPlacementProperty = Register("TextPlacement", typeof(TextPlacement), TextPlacement.Default);
        public static readonly DependencyProperty VerticalTextAlignmentProperty = Register("VerticalTextAlignment", typeof(VerticalAlignment), VerticalAlignment.Center);
        public static readonly DependencyProperty HorizontalTextAlignmentProperty = Register("HorizontalTextAlignment", typeof(HorizontalAlignment), HorizontalAlignment.Center);
        /// <summary>
        /// Null by default, so item controls keep the style found through their DefaultStyleKey.
        /// </summary>
        public static readonly DependencyProperty GalleryItemStyleProperty = Register("GalleryItemStyle", typeof(Style), null);

        public GalleryItemSelectionDisplayMode SelectionDisplayMode
        {
            get { return (GalleryItemSelectionDisplayMode)this.GetValue(SelectionDisplayModeProperty); }
            set { this.SetValue(SelectionDisplayModeProperty, value); }
        }

        public GalleryItemTextDisplayMode TextDisplayMode
        {
            get { return (GalleryItemTextDisplayMode)this.GetValue(TextDisplayModeProperty); }
            set { this.SetValue(TextDisplayModeProperty, value); }
        }

        public TextPlacement TextPlacement
        {
            get { return (TextPlacement)this.GetValue(TextPlacementProperty); }
            set { this.SetValue(TextPlacementProperty, value); }
        }

        public VerticalAlignment VerticalTextAlignment
        {
            get { return (VerticalAlignment)this.GetValue(VerticalTextAlignmentProperty); }
            set { this.SetValue(VerticalTextAlignmentProperty, value); }
        }

        public HorizontalAlignment HorizontalTextAlignment
        {
            get { return (HorizontalAlignment)this.GetValue(HorizontalTextAlignmentProperty); }
            set { this.SetValue(HorizontalTextAlignmentProperty, value); }
        }

        /// <summary>
        /// The style given to the item controls.
        /// </summary>
        public Style GalleryItemStyle
        {
            get { return (Style)this.GetValue(GalleryItemStyleProperty); }
            set { this.SetValue(GalleryItemStyleProperty, value); }
        }

        /// <summary>
        /// The callback captures the name, so each property raises its change notification under
        /// the same name it was registered with. The default value must match the given type,
        /// because DependencyProperty.Register throws on a mismatched default.
        /// </summary>
        private static DependencyProperty Register(string name, System.Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(GalleryItemSettings),
                new PropertyMetadata(defaultValue, (obj, e) => ((GalleryItemSettings)obj).OnPropertyChanged(name)));
        }
    }
}
