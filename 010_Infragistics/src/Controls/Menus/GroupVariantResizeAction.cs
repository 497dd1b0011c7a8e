namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// List of RibbonGroupControl by XamRibbon resizing actions that help to deal with expanding the user interface of a Ribbon group so as to accommodate its content.
	/// </summary>
	public enum GroupVariantResizeAction
	{
		/// <summary>
		/// Actions applied to a group to make its content fit when space runs short.
		/// </summary>
		ReduceGalleryPreviewItems,

		IncreaseHorizontalWrapRowCount,

		HideGalleryPreview,

		ReduceImageAndTextLargeTools,

		ReduceImageAndTextNormalTools,

		CollapseRibbonGroup
	}
}
