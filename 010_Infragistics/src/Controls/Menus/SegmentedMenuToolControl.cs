using System.Windows;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// A ribbon tool that can display a popup which contains other tools. This control is optimized to work closely with the 
	/// <see cref="SegmentedMenuTool"/> which can display its <see cref="SegmentedMenuToolBase.ActiveTool"/> in addition to the tools 
	/// that are displayed within the popup which allows you to change the active tool.
	/// </summary>
	/// <seealso cref="SegmentedMenuTool"/>
	/// <seealso cref="SegmentedStateMenuToolControl"/>
	public class SegmentedMenuToolControl : SegmentedMenuToolBaseControl
	{
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="SegmentedMenuToolControl"/>.
		/// </summary>
		public SegmentedMenuToolControl()
		{
			// Default template is looked up by this exact type.
			this.DefaultStyleKey = typeof(SegmentedMenuToolControl);
		}
		#endregion //Constructor
	}
}
