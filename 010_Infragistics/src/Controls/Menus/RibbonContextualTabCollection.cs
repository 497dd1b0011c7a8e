using Infragistics.Collections;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// The contextual tabs of a <see cref="XamRibbon"/>. Its ItemPropertyChanged reports a change
    /// of a contained tab (for example IsVisible), so the tab area and the title bar lay themselves
    /// out again.
    /// </summary>
    public class RibbonContextualTabCollection : CollectionBase<XamRibbonContextualTab>
    {
    }
}
