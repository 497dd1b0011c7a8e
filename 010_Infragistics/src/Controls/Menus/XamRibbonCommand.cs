namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Defines the list of predefined keyboard shortcuts that are registered with a <see cref="XamRibbon"/>.
	/// </summary>
	public enum XamRibbonCommand
	{
		/// <summary>
		/// Predefined ribbon keyboard commands.
		/// </summary>
		OpenApplicationMenu,
		CloseApplicationMenu
	}
}
