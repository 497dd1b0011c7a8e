namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// An item that can be placed in the navigation list of the <see cref="XamRibbonApplicationMenu2010"/>.
    /// </summary>
    public interface IRibbonBackStageItem
    {
    }
}
