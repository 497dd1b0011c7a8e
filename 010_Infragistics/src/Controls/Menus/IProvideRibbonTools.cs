using System.Collections.ObjectModel;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Specifies that the implementing item can provide ribbon XamRibbonTool objects
	/// </summary>
	public interface IProvideRibbonTools
	{


		/// <summary>
		/// Gets a collection of items objects.
		/// </summary>
		ObservableCollection<IRibbonGroupItem> Tools { get; }

	}
}
