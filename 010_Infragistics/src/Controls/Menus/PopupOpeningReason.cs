/*
 * Names the input that opened a popup: mouse, keyboard or key tips, with None for no input.
 */
namespace Infragistics.Controls.Menus
{
    internal enum PopupOpeningReason
    {
        None,
        Mouse,
        Keyboard,
        KeyTips
    }
}
