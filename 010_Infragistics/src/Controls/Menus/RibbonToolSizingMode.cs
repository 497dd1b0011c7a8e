namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the size of a ribbon tool when it is not contained within the quick access toolbar or a ribbon group popup.
	/// </summary>
	public enum RibbonToolSizingMode
	{
		/// <summary>
		/// The display size of a tool inside a group.
		/// </summary>
		ImageOnly,

		ImageAndTextNormal,

		ImageAndTextLarge
	}
}
