namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Specifies which error bars are shown.
	/// </summary>
	public enum EnabeErrorBars
	{
		/// <summary>
		/// Do not show error bars.
		/// </summary>
		None,
		/// <summary>
		/// Show both positive and negative error bars.
		/// </summary>
		Both,
		/// <summary>
		/// Show positive error bars.
		/// </summary>
		Plus,
		/// <summary>
		/// Show negative error bars.
		/// </summary>
		Minus,
	} 
}
