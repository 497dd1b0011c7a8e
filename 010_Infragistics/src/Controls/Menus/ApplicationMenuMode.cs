namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the modes of display for the application menu.
	/// </summary>
	public enum ApplicationMenuMode
	{
		/// <summary>
		/// Display styles the application menu can take.
		/// </summary>
		Office2007,
		Office2010
	}
}
