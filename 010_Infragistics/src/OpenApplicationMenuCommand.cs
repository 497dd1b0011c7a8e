/*
 * Opens the ribbon's application menu; base CanExecute returns false for any parameter that is not
 * a XamRibbon before this override runs.
 */
using System.Windows;
using Infragistics;
using Infragistics.Controls.Menus;

namespace Infragistics
{
	/// <summary>
	/// Command that opens the Ribbon's application menu
	/// </summary>
	public class OpenApplicationMenuCommand : XamRibbonCommandBase
	{
		#region Overrides

		protected override void ExecuteCommand(XamRibbon ribbon)
		{
			if (ribbon.ApplicationMenuMode == ApplicationMenuMode.Office2007)
				ribbon.ApplicationMenu.IsOpen = true;
			else
				ribbon.ApplicationMenu2010.IsOpen = true;
		}

		protected override bool CanExecuteRibbonCommand(XamRibbon ribbon)
		{
			// Any ribbon passes, since the base already rejected non-ribbon parameters.
			return true;
		}

		#endregion //Overrides
	}
}
