using System.Collections.ObjectModel;
using System.Windows;

namespace Infragistics.Controls.Menus.Primitives
{
    #region RibbonToolCollection

    /// <summary>
    /// A collection of <see cref="RibbonToolBase"/> objects.
    /// </summary>
    public class RibbonToolCollection : ObservableCollection<RibbonToolBase>
    {
    }
    #endregion // RibbonToolCollection

    #region RibbonToolControlCollection

    /// <summary>
    /// A collection of <see cref="RibbonToolControl"/> objects.
    /// </summary>
    public class RibbonToolControlCollection : ObservableCollection<RibbonToolControl>
    {
        
    }
    #endregion //RibbonToolControlCollection

}
