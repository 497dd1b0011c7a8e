namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the type of item that a ribbon group placeholder is associated with.
	/// </summary>
	public enum QatPlaceholderToolType
	{
		/// <summary>
		/// Whether a toolbar placeholder stands for a single tool or a whole group.
		/// </summary>
		Tool,

		RibbonGroup
	}
}
