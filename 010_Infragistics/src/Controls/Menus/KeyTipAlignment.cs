namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the alignment of the KeyTip indicator relative to the component location point.
	/// </summary>
	public enum KeyTipAlignment
	{

		/// <summary>
		/// Values are distinct single bits, three per row, leaving gaps between the top, middle and
		/// bottom rows.
		/// </summary>
		TopLeft = 1,
		TopCenter = 2,
		TopRight = 4,

		MiddleLeft = 16,
		MiddleCenter = 32,
		MiddleRight = 64,


		BottomLeft = 256,
		BottomCenter = 512,
		BottomRight = 1024,
	}
}
