namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the text placement options in combination with a small image in a tool.
	/// </summary>
	public enum TextPlacement
	{
		/// <summary>
		/// Default value.
		/// </summary>
		Default,
		/// <summary>
		/// Place text above image.
		/// </summary>
		AboveImage,
		/// <summary>
		/// Place text below image.
		/// </summary>
		BelowImage,
		/// <summary>
		/// Place text to the left of image.
		/// </summary>
		LeftOfImage,
		/// <summary>
		/// Place text to the right of image.
		/// </summary>
		RightOfImage,
	}
}
