/*
 * A typed collection of XamRibbonTabItem, used as the ribbon's regular tab list; it adds nothing
 * to CollectionBase.
 */
using System.Windows;
using Infragistics.Collections;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Menus.Primitives;
namespace Infragistics
{
    public class RibbonTabItemCollection : CollectionBase<Infragistics.Controls.Menus.XamRibbonTabItem>
    {
        #region Constructor
        public RibbonTabItemCollection():base()
        { }
        #endregion //Constructor

    }
}
