namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the type of RibbonGroup item.
	/// </summary>
	public enum RibbonGroupItemType
	{
		/// <summary>
		/// The kind of item held in a ribbon group.
		/// </summary>
		Tool,

		Container,

		ToolContainer,
	}
}
