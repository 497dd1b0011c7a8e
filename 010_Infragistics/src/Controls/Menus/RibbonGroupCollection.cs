using Infragistics.Collections;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// The ordered groups of a <see cref="XamRibbonTabItem"/>.
    /// </summary>
    public class RibbonGroupCollection : CollectionBase<XamRibbonGroup>
    {
    }
}
