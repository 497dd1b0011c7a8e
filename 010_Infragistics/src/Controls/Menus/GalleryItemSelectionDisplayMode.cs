namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the ways in which a XamRibbanGalleryItem is displayed when it is hovered, or selected.
	/// </summary>
	public enum GalleryItemSelectionDisplayMode
	{
		/// <summary>
		/// How a gallery item looks when hovered or selected.
		/// </summary>
		Default,

		None,

		HighlightImageOnly,

		HighlightEntireItem
	}
}
