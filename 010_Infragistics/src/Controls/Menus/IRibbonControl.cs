namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Marks an element that a ribbon tool panel lays out as one of its tools: a tool control or a button group control.
    /// </summary>
    public interface IRibbonControl
    {
    }
}
