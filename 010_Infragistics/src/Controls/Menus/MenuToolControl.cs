namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A ribbon tool that can display a popup which contains other tools. It is functionally identical
    /// to the <see cref="MenuTool"/> however, the MenuToolControl has the added benefit of beiing able to display custom 
    /// control templates.
    /// </summary>
    /// <seealso cref="MenuTool"/>
    /// <seealso cref="SegmentedMenuToolControl"/>
    public class MenuToolControl : MenuToolControlBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="MenuToolControl"/>.
        /// </summary>
        public MenuToolControl()
        {
            // The default template is looked up by the exact type, so subclasses need their own
            // key.
            this.DefaultStyleKey = typeof(MenuToolControl);
        }
        #endregion //Constructor
    }
}
