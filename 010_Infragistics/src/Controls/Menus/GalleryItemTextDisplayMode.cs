namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the ways in which the caption text of XamRibbonGalleryItems may be displayed.
	/// </summary>
	public enum GalleryItemTextDisplayMode
	{
		/// <summary>
		/// When a gallery item's caption text is shown.
		/// </summary>
		Default,

		Always,

		OnlyInDropDown,

		Never
	}
}
