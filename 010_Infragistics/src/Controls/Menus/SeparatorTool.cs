namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A tool that can be used to organize tools within a <see cref="GroupControl"/> or items within the <see cref="XamRibbon.ApplicationMenu"/>.    
    /// </summary>
    /// <seealso cref="SeparatorToolControl"/>
    public class SeparatorTool : RibbonToolBase, IRibbonBackStageItem
    {
        #region Base Overrides

        #region ResolveToolControl

        /// <summary>
        /// Returns a control to be used to display the tool.
        /// </summary>
        /// <returns>A SeparatorToolControl or null if the tool itself is being rendered.</returns>
        protected override RibbonToolBaseControl ResolveToolControl()
        {
            SeparatorToolControl control = new SeparatorToolControl();
            control.Tool = this;
            return control;
        }

        #endregion //ResolveToolControl		

        #region MinimumSize


        /// <summary>
        /// Gets/sets the smallest tool render mode. 
        /// </summary>
        /// <remarks>
        /// <para class="note">This property will be ignored for <see cref="SeparatorTool"/>s since they are only allowed to display in one way.</para>
        /// </remarks>
        public override RibbonToolSizingMode MinimumSize
        {
            get
            {
                // Getter is fixed to ImageAndTextLarge, so the value passed to the setter is
                // stored but never read back.
                return RibbonToolSizingMode.ImageAndTextLarge;
            }
            set
            {
                base.MinimumSize = value;
            }
        }
        #endregion //MinimumSize	
    
        #region MaximumSize


        /// <summary>
        /// Gets/sets the largest tool render mode.
        /// </summary>
        /// <remarks>
        /// <para class="note">This property will be ignored for <see cref="SeparatorTool"/>s since they are only allowed to display in one way.</para>
        /// </remarks>
        public override RibbonToolSizingMode MaximumSize
        {
            get
            {
                // Always large, so horizontal panels always place separators full height rather
                // than in rows.
                return RibbonToolSizingMode.ImageAndTextLarge;
            }
            set
            {
                base.MaximumSize = value;
            }
        }

        #endregion //MaximumSize

        #endregion //Base Overrides	
    }

    /// <summary>
    /// A control used to display a <see cref="SeparatorTool"/> in all <see cref="ToolLocation"/>s. This control is not intended to be used outside 
    /// the context of its related <see cref="SeparatorTool"/> and <see cref="XamRibbon"/>.
    /// </summary>
    /// <seealso cref="SeparatorTool"/>
    public class SeparatorToolControl : RibbonToolBaseControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="SeparatorToolControl"/>.
        /// </summary>
        public SeparatorToolControl()
        {
            this.DefaultStyleKey = typeof(SeparatorToolControl);
        }
        #endregion //Constructor

        #region Base Overrides

        #region EnsureVisualStates Method
        /// <summary>
        /// Makes sure that the visual states reflect the control's current state(s).
        /// </summary>
        protected internal override void EnsureVisualState()
        {
            // Locations other than the menus listed here use the Large state.
            if (this.Location == ToolLocation.ApplicationMenu || this.Location == ToolLocation.ApplicationMenuSubmenu)
                System.Windows.VisualStateManager.GoToState(this, "ApplicationMenu", false);
            else if (this.Location == ToolLocation.ApplicationMenu2010)
                System.Windows.VisualStateManager.GoToState(this, "ApplicationMenu2010", false);
            else if (this.Location == ToolLocation.Menu)
                System.Windows.VisualStateManager.GoToState(this, "Menu", false);
            else
                System.Windows.VisualStateManager.GoToState(this, "Large", false);
        }
        #endregion // EnableVisualState

        #endregion // Base Overrides
    }
}
