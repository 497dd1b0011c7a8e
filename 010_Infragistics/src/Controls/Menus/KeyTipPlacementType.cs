namespace Infragistics.Controls.Menus
{

	/// <summary>
	/// Specifies the placement strategy of the KeyTip indicator.
	/// </summary>
	public enum KeyTipPlacementType
	{
		/// <summary>
		/// Place KeyTip over the SmallImage area of the container.
		/// </summary>
		SmallImage,
		/// <summary>
		/// Place KeyTip over the CheckIndicator area of the container.
		/// </summary>
		CheckIndicator,
		/// <summary>
		/// Place KeyTip at the Caption of the container.
		/// </summary>
		Caption,
		/// <summary>
		/// Place KeyTip over the DropDownButton area of the container.
		/// </summary>
		DropDownButton
	}
}
