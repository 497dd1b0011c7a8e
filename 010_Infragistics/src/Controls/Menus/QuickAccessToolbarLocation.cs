namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the position of the quick access toolbar.
	/// </summary>
	public enum QuickAccessToolbarLocation
	{
		/// <summary>
		/// Specifies that the quick access toolbar is located above the ribbon.
		/// </summary>
		AboveRibbon,
		/// <summary>
		/// Specifies that the quick access toolbar is located below the ribbon.
		/// </summary>
		BelowRibbon
	}
}
