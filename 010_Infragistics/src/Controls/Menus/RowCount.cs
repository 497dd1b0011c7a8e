namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies the number of rows that will appear in each visual section of a XamRibbonGroup.
	/// </summary>
	public enum RowCount
	{
		/// <summary>
		/// One row per section
		/// </summary>
		One=1,
		/// <summary>
		/// Two rows per section
		/// </summary>
		Two,
		/// <summary>
		/// Three rows per section
		/// </summary>
		Three

	}
}
