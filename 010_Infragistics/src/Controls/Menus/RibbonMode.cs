/*
 * Names four ribbon interaction modes: normal, two key tip stages, and navigation between active
 * items.
 */
namespace Infragistics.Controls.Menus
{
	enum RibbonMode
	{
		Normal,
		KeyTipsPending,
		KeyTipsActive,
		ActiveItemNavigation
	}
}
