namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A popup <see cref="RibbonToolBase"/> that can display a <b>DropDown</b> that contains other <see cref="RibbonToolBase"/> objects.
    /// </summary>
    /// <remarks>
    /// <para class="importantNote">
    /// <b>Note:</b> The <see cref="MenuTool"/> is functionally similar to its older version, the <see cref="PopupMenuTool"/>; however, the <b>MenuTool</b> has new built-in support to work
    /// with the Microsoft Office 2007 and Office 2010 UI.
    /// </para>
    /// </remarks> 
    public class MenuTool : MenuToolBase
    {
        #region Base Overrides

        #region ResolveToolControl

        /// <summary>
        /// Returns a control to be used to display the tool.
        /// </summary>
        /// <returns>A control or null if the tool itself is being rendered.</returns>
        protected override RibbonToolBaseControl ResolveToolControl()
        {
            // Each call returns a new control bound back to this tool through Tool.
            MenuToolControl control = new MenuToolControl();
            control.Tool = this;
            return control;
        }

        #endregion //ResolveToolControl	

        #endregion //Base Overrides	

    }


}
