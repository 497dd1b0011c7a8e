namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Defines required interface functionality for a Ribbon item
	/// </summary>
	public interface IRibbonGroupItem
	{
		/// <summary>
		/// Gets the item in question's RibbonGroupItemType.
		/// </summary>
		RibbonGroupItemType ItemType { get; }

		/// <summary>
		/// Gets or sets a unique string that identifies the item in question.
		/// </summary>
		string Id { get; }

		/// <summary>
		/// Gets or sets the XamRibbon that owns this instance.
		/// </summary>
		XamRibbon Ribbon { get; set; }
	}
}
