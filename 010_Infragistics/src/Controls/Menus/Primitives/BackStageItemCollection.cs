using System.Collections.ObjectModel;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Base class for collection of objects deriving from <see cref="IRibbonBackStageItem"/>.
    /// </summary>
    public class BackStageItemCollection : ObservableCollection<IRibbonBackStageItem>
    {
    }
}
