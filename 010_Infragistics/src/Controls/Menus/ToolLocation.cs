namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies where a tool is currently located.
	/// </summary>
	public enum ToolLocation
	{
		/// <summary>
		/// Where a tool is currently placed. Unknown is the default value.
		/// </summary>
		Unknown,
		Ribbon,
		Menu,
		QuickAccessToolbar,
		ApplicationMenu,
		ApplicationMenu2010,
		ApplicationMenuFooterToolbar,
		ApplicationMenuRecentItems,
		ApplicationMenuSubmenu,
		RibbonGroup,
		RibbonGroupDialog,
	}
}
