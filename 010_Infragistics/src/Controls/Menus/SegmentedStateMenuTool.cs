using System;
using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A <see cref="RibbonToolBase"/> that functions similar to a <see cref="SegmentedMenuTool"/> except that it can contain a <see cref="IsChecked">checked value</see> as well.
    /// </summary>
    /// <seealso cref="SegmentedMenuTool"/>
    /// <seealso cref="MenuTool"/>
    /// <seealso cref="SegmentedStateMenuToolControl"/>
    /// <seealso cref="MenuToolControl"/>
    /// <remarks>
    /// <para class="importantNote"><b>Note:</b> The <see cref="SegmentedStateMenuTool"/> extends the existing <see cref="PopupMenuTool"/> with support to work
    /// with the Popup tool. The tool has a <see cref="SegmentedMenuToolBase.ActiveToolSettings"/> and a <see cref="SegmentedMenuToolBase.DropDownToolSettings"/> property,
    /// which allows you to use an <see cref="SegmentedMenuToolBase.DropDownTools"/> collection to set the <see cref="PopupMenuToolBase.Tools"/> property of those <see cref="PopupToolSettings"/> objects,
    /// as well as to set the drop arrow image (using the <see cref="PopupToolSettings.DropArrow"/> property).</para>
    /// <para class="body">
    /// New support is added with the <see cref="IsChecked"/> property.</para> 
    /// </remarks>
    public class SegmentedStateMenuTool : SegmentedMenuToolBase
    {
        #region Base Overrides

        #region ResolveToolControl

        /// <summary>
        /// Returns a control to be used to display the tool.
        /// </summary>
        /// <returns>A control or null if the tool itself is being rendered.</returns>
        protected override RibbonToolBaseControl ResolveToolControl()
        {
            // The cast in SegmentedStateMenuToolControl depends on this pairing: its Tool must be
            // a SegmentedStateMenuTool.
            SegmentedStateMenuToolControl control = new SegmentedStateMenuToolControl();
            control.Tool = this;
            return control;
        }

        #endregion //ResolveToolControl	

        #endregion //Base Overrides	

        #region Properties

        #region Public

        #region IsChecked

        /// <summary>
        /// Identifies the <see cref="IsChecked"/> dependency property.
        /// </summary>
        /// <seealso cref="IsChecked"/>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked",
            typeof(bool), typeof(SegmentedStateMenuTool),
            new PropertyMetadata(new PropertyChangedCallback(IsCheckedChanged)));

        /// <summary>
        /// Responsible for raising PropertyChanged
        /// </summary>
        private static void IsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // PropertyChanged reaches the control, which raises Checked or Unchecked once and sets
            // SupressIsCheckedEvent; it is cleared only after that returns, so a toggle made
            // during those handlers raises no second event.
            SegmentedStateMenuTool instance = (SegmentedStateMenuTool)obj;
            instance.OnPropertyChanged("IsChecked");
            instance.SupressIsCheckedEvent = false;
        }

        /// <summary>
        /// Returns/sets whether the tool is in a <b>checked</b> state.
        /// </summary>
        /// <seealso cref="IsCheckedProperty"/>
        public bool IsChecked
        {
            get { return (bool)this.GetValue(SegmentedStateMenuTool.IsCheckedProperty); }
            set { this.SetValue(SegmentedStateMenuTool.IsCheckedProperty, value); }
        }

        #endregion // IsChecked

        #endregion //Public

        #region Internal	

        #region SupressIsCheckedEvent
        /// <summary>
        /// True only while the control is raising Checked or Unchecked; blocks reentrant raises
        /// from handlers.
        /// </summary>
        internal bool SupressIsCheckedEvent { get; set; }
        #endregion //SupressIsCheckedEvent	

        #endregion //Internal		
    
        #endregion //Properties

        #region Methods

        #region Internal Methods

        #region OnChecked
        /// <summary>
        /// Raised by the control, not by the property callback, so it does not fire while the tool
        /// has no control or is disabled.
        /// </summary>
        internal protected virtual void OnChecked()
        {
            if (null != this.Checked)
                this.Checked(this, new RibbonToolEventArgs() { Tool = this });
        }

        #endregion //OnChecked	
    
        #region OnUnchecked
        internal protected virtual void OnUnchecked()
        {
            if (null != this.Unchecked)
                this.Unchecked(this, new RibbonToolEventArgs() { Tool = this });
        }

        #endregion //OnUnchecked	
        
        #endregion //Internal Methods	

        #endregion //Methods	

        #region Events

        #region Checked
        /// <summary>
        /// Occurs when the <see cref="IsChecked"/> property changes to true.
        /// </summary>
        public event EventHandler<RibbonToolEventArgs> Checked;

        #endregion //Checked	
    
        #region Unchecked
        /// <summary>
        /// Occurs when the <see cref="IsChecked"/> property changes to false.
        /// </summary>
        public event EventHandler<RibbonToolEventArgs> Unchecked;

        #endregion //Unchecked	
    
        #endregion //Events	
    }
}
