namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Where a group currently sits: on its tab or on the quick access toolbar.
    /// </summary>
    public enum GroupLocation
	{
		/// <summary>
		/// Indicates that the item is currently residing where it was defined - on the Ribbon tab.
		/// </summary>
		Tab,

		/// <summary>
		/// Indicates that the item is currently on the quick access toolbar.
		/// </summary>
		QuickAccessToolbar
	}
}
