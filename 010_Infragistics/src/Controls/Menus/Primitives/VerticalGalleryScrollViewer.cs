using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Menus.Primitives
{
	/// <summary>
	/// Represents a VerticalGalleryScrollViewer on the Ribbon.
	/// </summary>
	[ContentProperty("Child")]
	public class VerticalGalleryScrollViewer : VerticalRibbonScrollViewer
    {
		#region Member Variables

		private Button			_dropDownButton;
		private bool			_shouldDisplayDropDown;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="VerticalGalleryScrollViewer"/> class.
		/// </summary>
		public VerticalGalleryScrollViewer()
            : base()
        {
            this.DefaultStyleKey = typeof(VerticalGalleryScrollViewer);
        }

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets a value indicating whether the drop-down list on the Gallery should be displayed.
		/// </summary>
		public bool ShouldDisplayDropdown
		{
			get { return _shouldDisplayDropDown; }
		}

		/// <summary>
		/// Gets drop-down button on the Gallery.
		/// </summary>
		public Button DropDownButton
		{
			get { return _dropDownButton; }
		}

		#endregion // Properties

		#region Public Methods

		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
			// The drop-down button is optional in the template; without it ShouldDisplayDropdown
			// stays false.
			_dropDownButton = this.GetTemplateChild("Drop") as Button;

			if (_dropDownButton != null)
			{
				_dropDownButton.MouseEnter += DropDownButton_MouseEnter;
				_dropDownButton.MouseLeave += DropDownButton_MouseLeave;
			}
        }

		/// <summary>
		/// Scrolls the specified GalleryItemControl into view.
		/// </summary>
		/// <param name="galleryItemControl">The gallery item control to scroll into view.</param>
		/// <param name="animate">True to animate the scrolling; otherwise, false.</param>
		public void ScrollGalleryItemIntoView(GalleryItemControl galleryItemControl, bool animate)
		{
			// The layout slot is relative to the panel, so its Top is the scroll offset that puts
			// the item at the top of the view.
			Rect galleryItemBounds = LayoutInformation.GetLayoutSlot(galleryItemControl);

            if (animate)
            {
                if (this.ScrollAnimation != null && this.ScrollAnimation.IsPlaying == false)
                {
                    // The distance may be negative, which scrolls up toward an item that lies
                    // above the current offset.
                    double allowedHeight = galleryItemBounds.Top - this.ScrollPanel.ScrollPosition;

                    this.OriginalPosition = this.ScrollPanel.ScrollPosition;
                    this.ScrollDistance = allowedHeight;

                    ScrollAnimation.Play();
                }
            }
            else
            {
                this.ScrollPanel.ScrollPosition = galleryItemBounds.Top;
                this.InvalidateMeasure();
            }
		}

		#endregion // Public Methods

		#region Private Methods

		private void DropDownButton_MouseLeave(object sender, MouseEventArgs e)
        {
            this._shouldDisplayDropDown = false;
        }

        /// <summary>
        /// The flag only tracks whether the pointer is over the drop-down button; it is set on
        /// enter and cleared on leave.
        /// </summary>
        private void DropDownButton_MouseEnter(object sender, MouseEventArgs e)
        {
            this._shouldDisplayDropDown = true;
		}

		#endregion //Private Methods
	}
}
