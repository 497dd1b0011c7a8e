namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// A popup <see cref="RibbonToolBase"/> that can display a <b>DropDown</b> that can store an <b>active tool</b>, which can be invoked by clicking the popup's glyph button.
	/// </summary>
	/// <seealso cref="SegmentedStateMenuTool"/>
    /// <seealso cref="MenuTool"/>
	/// <seealso cref="SegmentedStateMenuToolControl"/>
	/// <seealso cref="MenuToolControl"/>
	/// <remarks>
	/// <para class="importantNote"><b>Note:</b> The <b>SegmentedMenuTool</b> extends the existing <see cref="PopupMenuTool"/> with support to work
	/// with the Microsoft Office 2007 UI. The tool has a <see cref="SegmentedMenuToolBase.ActiveToolSettings"/> and a <see cref="SegmentedMenuToolBase.DropDownToolSettings"/> property,
	/// which allows you to use an <see cref="SegmentedMenuToolBase.DropDownTools"/> collection to set the <see cref="PopupMenuToolBase.Tools"/> property of those <see cref="PopupToolSettings"/> objects,
	/// as well as to set the drop arrow image (using the <see cref="PopupToolSettings.DropArrow"/> property).</para>
	/// </remarks>    
	public class SegmentedMenuTool : SegmentedMenuToolBase
	{
		#region Base Overrides

		#region ResolveToolControl

		/// <summary>
		/// Returns a control to be used to display the tool.
		/// </summary>
		/// <returns>A control or null if the tool itself is being rendered.</returns>
		protected override RibbonToolBaseControl ResolveToolControl()
		{
			// A new control per call, bound back to this tool through Tool.
			SegmentedMenuToolControl control = new SegmentedMenuToolControl();
			control.Tool = this;
			return control;
		}

		#endregion //ResolveToolControl

		#endregion //Base Overrides	
	}
}
