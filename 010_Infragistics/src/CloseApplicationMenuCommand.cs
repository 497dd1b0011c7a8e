/*
 * Closes the ribbon's application menu; the base Execute calls ExecuteCommand only when its
 * parameter is a XamRibbon, then marks the command source handled.
 */
using System.Windows;
using Infragistics;
using Infragistics.Controls.Menus;

namespace Infragistics
{
	/// <summary>
	/// Command that closes the Ribbon's application menu
	/// </summary>
	public class CloseApplicationMenuCommand : XamRibbonCommandBase
	{
		#region Overrides

		protected override void ExecuteCommand(XamRibbon ribbon)
		{
			// Office2007 mode closes ApplicationMenu; every other mode closes ApplicationMenu2010.
			if (ribbon.ApplicationMenuMode == ApplicationMenuMode.Office2007)
				ribbon.ApplicationMenu.IsOpen = false;
			else
				ribbon.ApplicationMenu2010.IsOpen = false;
		}

		protected override bool CanExecuteRibbonCommand(XamRibbon ribbon)
		{
			return true;
		}

		#endregion //Overrides
	}
}
