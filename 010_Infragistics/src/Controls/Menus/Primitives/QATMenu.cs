/*
 * Builds and runs the drop-down menu of a quick access toolbar. Setting QuickAccessToolbar hooks
 * that toolbar's minimize, show-above and show-below tools, and their handlers change the ribbon
 * and close the drop-down. EnsureTools, called from OnApplyTemplate, clears ItemsPanel and refills
 * it with one check box per entry in the ribbon's QatCommonTools, a separator, the show
 * above/below tool that fits the current location, another separator, and the minimize tool.
 * Checking or unchecking a generated check box adds or removes a QatPlaceholderTool whose TargetId
 * equals the tool's Id, so those placeholders decide which common tools appear checked.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Windows.Threading;


namespace Infragistics.Controls.Menus.Primitives
{
	/// <summary>
	/// The drop down menu of the quick access toolbar used to customize the toolbar and the ribbon.
	/// </summary>
	
	public class QATMenu : MenuToolControlBase
	{
		#region Member Variables

		/// <summary>
		/// One separator tool serves every rebuild; GetToolControl is asked for a new control each
		/// time a separator is placed.
		/// </summary>
		private SeparatorTool _separatorTool;
		private QuickAccessToolbar _toolBar;
        /// <summary>
        /// Static, so the counter is shared by every QATMenu; it only grows, which keeps each
        /// generated id distinct from earlier ones.
        /// </summary>
        private static int GENERATED_ID_COUNT = 0;

        /// <summary>
        /// Guards EnsureTools against reentry: a call made while a rebuild is in progress returns
        /// without touching the panel.
        /// </summary>
        private bool _isGenerating;

		#endregion //Member Variables	
    
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="QATMenu"/> class.
		/// </summary>
        public QATMenu()
        {
            this.DefaultStyleKey = typeof( QATMenu );
            _separatorTool = new SeparatorTool();

        }

		#endregion //Constructor	
    
		#region Base Class Overrides

		#region EnsureVisualState

        /// <summary>
        /// Goes to the appropriate visual state for the tool based on 
        /// IsEnabled, IsDroppedDown, IsPressed, and IsMouseOver
        /// </summary>
        protected internal override void EnsureVisualState()
        {
            
            // The cast assumes Tool is a RibbonTool; any other tool type throws
            // InvalidCastException here.
            RibbonTool tool = (RibbonTool)this.Tool;
            
            // Small is always applied. Open or Closed is chosen only when the tool is enabled and
            // the items panel has at least one child; otherwise that state is left as it was.
            VisualStateManager.GoToState(this, "Small", false);
            if (tool.IsEnabled && this.ItemsPanel != null && this.ItemsPanel.Children.Count > 0)
            {
                if (this.IsDroppedDown)
                    VisualStateManager.GoToState(this, "Open", true);
                else
                    VisualStateManager.GoToState(this, "Closed", true);
            }

            // A non-submenu tool shows Pressed when dropped down or pressed, and MouseOver when
            // only hovered. A submenu tool shows MouseOver when hovered or dropped down, so a
            // submenu that is only pressed ends in Normal.
            if (this.IsDroppedDown || this.IsPressed || this.IsMouseOver )
            {
                if (!this.IsSubmenuTool)
                {
                    if (this.IsDroppedDown || this.IsPressed)
                        VisualStateManager.GoToState(this, "Pressed", true);
                    else if (this.IsMouseOver)
                        VisualStateManager.GoToState(this, "MouseOver", true);
                }
                else if (this.IsMouseOver || this.IsDroppedDown)
                    VisualStateManager.GoToState(this, "MouseOver", true);
                else
                    VisualStateManager.GoToState(this, "Normal", true);
            }
            else
                VisualStateManager.GoToState(this, "Normal", true);
        }

		#endregion //EnsureVisualState	
    
        #region OnApplyTemplate

        /// <summary>
        /// Invoked when the visual tree is created.
        /// </summary>
        public override void OnApplyTemplate()
        {

            // EnsureTools runs after the base template step because it fills ItemsPanel and leaves
            // the panel alone while ItemsPanel is null.
            base.OnApplyTemplate();
            this.EnsureTools();
        }

        #endregion //OnApplyTemplate	
    
		#endregion //Base Class Overrides	
    
		#region Properties
		#region Public Properties

		#region Content

		/// <summary>
		/// Identifies the <see cref="Content"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(QATMenu), new PropertyMetadata(new PropertyChangedCallback(ContentChanged)));

        /// <summary>
        /// Gets or sets the content to display in the DropDown area
        /// </summary>
        public object Content
        {
            get { return this.GetValue(QATMenu.ContentProperty); }
            set { this.SetValue(QATMenu.ContentProperty, value); }
        }
		
		/// <summary>
		/// Called when the value of the <see cref="Content"/> property changes
		/// </summary>
		private static void ContentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}

		#endregion //Content	
    
        #region Caption

        /// <summary>
        /// Identifies the <see cref="Caption"/> dependency property
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(QATMenu), new PropertyMetadata(new PropertyChangedCallback(CaptionChanged)));

        /// <summary>
        /// Gets or sets the Caption associated with the tool.
        /// </summary>
        public string Caption
        {
            get { return (string)this.GetValue(QATMenu.CaptionProperty); }
            set { this.SetValue(QATMenu.CaptionProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="Caption"/> property changes
        /// </summary>
        private static void CaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

        }

        #endregion //Caption

        #region Location

        /// <summary>
        /// Overridden. Gets or sets the <see cref="T:ToolLocation"/> where 
        /// this visual element is being displayed.
        /// </summary>
        public override ToolLocation Location
        {
            get
            {
                // The getter always reports QuickAccessToolbar whatever was assigned; the setter
                // still stores the value in the base property.
                return ToolLocation.QuickAccessToolbar;
            }
            internal set
            {
                base.Location = value;
            }
        }

        #endregion //Location	
    
		#endregion //Public Properties	
    
		#region Internal Properties

        #region QuickAccessToolbar

        /// <summary>
        /// Gets or sets the <see cref="T:QuickAccessToolbar"/> that is affiliated with this control.
        /// </summary>
        internal QuickAccessToolbar QuickAccessToolbar
        {
            get { return _toolBar; }
            set
            {
                // Handlers are removed from the old toolbar before the new one is hooked, so the
                // menu no longer reacts to a toolbar it has left. Assigning the same toolbar again
                // does nothing, which avoids subscribing twice.
                if (_toolBar != value)
                {
                    if (_toolBar != null)
                    {
                        _toolBar.MinimizeRibbonTool.Checked -= new EventHandler<RibbonToolEventArgs>(MinimizeRibbonTool_Checked);
                        _toolBar.MinimizeRibbonTool.Unchecked -= new EventHandler<RibbonToolEventArgs>(MinimizeRibbonTool_Unchecked);
                        _toolBar.ShowAboveTool.Click -= new EventHandler<RibbonToolEventArgs>(ShowAboveTool_Click);
                        _toolBar.ShowBelowTool.Click -= new EventHandler<RibbonToolEventArgs>(ShowBelowTool_Click);

                    }

                    _toolBar = value;

                    if (_toolBar != null)
                    {
                        _toolBar.MinimizeRibbonTool.Checked += new EventHandler<RibbonToolEventArgs>(MinimizeRibbonTool_Checked);
                        _toolBar.MinimizeRibbonTool.Unchecked += new EventHandler<RibbonToolEventArgs>(MinimizeRibbonTool_Unchecked);
                        _toolBar.ShowAboveTool.Click += new EventHandler<RibbonToolEventArgs>(ShowAboveTool_Click);
                        _toolBar.ShowBelowTool.Click += new EventHandler<RibbonToolEventArgs>(ShowBelowTool_Click);

                    }
                }
            }
        }

        #endregion //QuickAccessToolbar	
    
		#endregion //Internal Properties	
		#endregion //Properties

		#region Methods

		#region Private Methods

        /// <summary>
        /// This handler and the three below all take the ribbon from the sending tool rather than
        /// from this menu, change one ribbon setting, and then close the drop-down.
        /// </summary>
        private void ShowBelowTool_Click(object sender, RibbonToolEventArgs e)
        {
            XamRibbon ribbon = ((RibbonToolBase)sender).Ribbon;
            ribbon.QuickAccessToolbarLocation = QuickAccessToolbarLocation.BelowRibbon;
            this.CloseDropDown(true);
        }

        private void ShowAboveTool_Click(object sender, RibbonToolEventArgs e)
        {
            XamRibbon ribbon = ((RibbonToolBase)sender).Ribbon;
            ribbon.QuickAccessToolbarLocation = QuickAccessToolbarLocation.AboveRibbon;
            this.CloseDropDown(true);
        }

        private void MinimizeRibbonTool_Unchecked(object sender, RibbonToolEventArgs e)
        {
            XamRibbon ribbon = ((RibbonToolBase)sender).Ribbon;
            ribbon.IsMinimized = false;
            this.CloseDropDown(true);
        }

        private void MinimizeRibbonTool_Checked(object sender, RibbonToolEventArgs e)
        {
            XamRibbon ribbon = ((RibbonToolBase)sender).Ribbon;
            ribbon.IsMinimized = true;
            this.CloseDropDown(true);
        }

        /// <summary>
        /// Removes only the first placeholder whose TargetId matches the tool's Id; when none
        /// matches, the drop-down is still closed.
        /// </summary>
        private void ChildTool_Unchecked(object sender, RibbonToolEventArgs e)
        {
            RibbonTool tool = (RibbonTool)sender;
            QatPlaceholderTool removeTool = null;
            foreach( QatPlaceholderTool t in this.QuickAccessToolbar.Tools )
            {
                if( t.TargetId == tool.Id )
                {
                    removeTool = t;
                    break;
                }
            }

            // The removal happens after the loop because changing the collection while enumerating
            // it would throw InvalidOperationException.
            if( removeTool != null )
                this.QuickAccessToolbar.Tools.Remove( removeTool );

            CloseDropDown(true);

        }

        /// <summary>
        /// A placeholder is added only when none already targets this Id, so a repeated Checked
        /// event never creates a duplicate.
        /// </summary>
        private void ChildTool_Checked(object sender, RibbonToolEventArgs e)
        {
            RibbonTool tool = (RibbonTool)sender;
            bool addTool = true;
            foreach (QatPlaceholderTool t in this.QuickAccessToolbar.Tools)
            {
                if (t.TargetId == tool.Id)
                {
                    addTool = false;
                    break;
                }
            }

            if (addTool)
                this.QuickAccessToolbar.Tools.Add(new QatPlaceholderTool() { TargetId = tool.Id });

            this.CloseDropDown(true);
        }

		#endregion //Private Methods	
    
        #region Internal Methods

        internal void EnsureTools()
        {

            // With no toolbar the panel is only emptied and no tools are generated.
            if (this.QuickAccessToolbar != null)
            {
                if ( !this._isGenerating )
                {
                    _isGenerating = true;

                    if (this.ItemsPanel != null)
                    {
                        // Check tools are cached on their common tools and reused across rebuilds.
                        // Without this unhooking, each rebuild would stack another pair of
                        // Checked/Unchecked handlers on them.
                        foreach (RibbonToolBaseControl toolControl in this.ItemsPanel.Children)
                        {
                            CheckBoxToolControl checkbox = toolControl as CheckBoxToolControl;
                            
                            if ( checkbox != null )
                            {
                                CheckBoxTool tool = (CheckBoxTool)checkbox.Tool;

                                if (tool != this.QuickAccessToolbar.MinimizeRibbonTool)
                                {
                                    tool.Checked -= new EventHandler<RibbonToolEventArgs>(ChildTool_Checked);
                                    tool.Unchecked -= new EventHandler<RibbonToolEventArgs>(ChildTool_Unchecked);
                                }
                            }


                            // Detaches each old control from its tool before the panel is cleared.
                            toolControl.Tool = null;
                        }

                        this.ItemsPanel.Children.Clear();

                        RibbonToolBase showHideTool = null;
                        // The menu offers the opposite placement: when the toolbar sits above the
                        // ribbon it shows the "below" tool, and otherwise the "above" tool. The
                        // caption is refreshed from the toolbar on every rebuild.
                        if (this.Tool.Ribbon.QuickAccessToolbarLocation == QuickAccessToolbarLocation.AboveRibbon)
                        {
                            showHideTool = this.QuickAccessToolbar.ShowBelowTool;
                            this.QuickAccessToolbar.ShowBelowTool.Caption = this.QuickAccessToolbar.ShowBelowRibbonCaption;
                        }
                        else
                        {
                            showHideTool = this.QuickAccessToolbar.ShowAboveTool;
                            this.QuickAccessToolbar.ShowAboveTool.Caption = this.QuickAccessToolbar.ShowAboveRibbonCaption;
                        }

                        RibbonToolCollection toolCollection = this.Tool.Ribbon.QatCommonTools;
                        // The separator after the common tools is placed only when there is at
                        // least one common tool.
                        bool addSeparator = toolCollection.Count > 0;

                        foreach (RibbonTool tool in toolCollection)
                        {
                            bool isChecked = false;

                            // An id-less tool gets a generated id (the first one is
                            // "IGGENERATEDID_0") and is registered with the ribbon. On this pass
                            // it is left unchecked without searching the placeholders; on later
                            // rebuilds it has an id and takes the other branch.
                            if (string.IsNullOrEmpty(tool.Id))
                            {
                                tool.Id = "IGGENERATEDID_" + (GENERATED_ID_COUNT++);
                                this.Tool.Ribbon.RegisterTool(tool);
                            }
                            else
                            {
                                // A tool counts as checked when any placeholder's TargetId equals
                                // its Id.
                                foreach (QatPlaceholderTool placeholder in this.QuickAccessToolbar.Tools)
                                {
                                    if (placeholder.TargetId == tool.Id)
                                    {
                                        isChecked = true;
                                        break;
                                    }
                                }
                            }

                            // The check tool is created once and cached on the common tool. Its
                            // caption, IsChecked and Id are set only at creation, so later
                            // rebuilds keep its current checked state rather than applying the
                            // isChecked computed above.
                            CheckBoxTool checkTool = tool.QatCommonTool;
                            if (checkTool == null)
                            {
                                checkTool = new CheckBoxTool();
                                checkTool.Caption = tool.Caption;
                                checkTool.IsChecked = isChecked;
                                checkTool.Id = tool.Id;

                                tool.QatCommonTool = checkTool;
                            }

                            

                            // These handlers are attached on every rebuild; the unhooking loop at
                            // the start of the next rebuild removes them again.
                            checkTool.Checked += new EventHandler<RibbonToolEventArgs>(ChildTool_Checked);
                            checkTool.Unchecked += new EventHandler<RibbonToolEventArgs>(ChildTool_Unchecked);

                            RibbonToolBaseControl toolControl = checkTool.GetToolControl();
                            toolControl.Location = ToolLocation.Menu;
                            this.ItemsPanel.Children.Add(toolControl);
                            
                        }

                        this.Caption = this.QuickAccessToolbar.MenuHeaderCaption;

                        // A separator control is made before it is known where it goes. With
                        // common tools present, this one follows them and a fresh one is made for
                        // after the show/hide control. For example, two common tools give: check,
                        // check, separator, show/hide, separator, minimize; with none the panel
                        // holds show/hide, separator, minimize.
                        RibbonToolBaseControl separator = _separatorTool.GetToolControl();
                        separator.Location = ToolLocation.Menu;
                        if (addSeparator)
                        {
                            this.ItemsPanel.Children.Add(separator);
                            separator = _separatorTool.GetToolControl();
                            separator.Location = ToolLocation.Menu;
                        }

                        RibbonToolBaseControl showHideControl = showHideTool.GetToolControl();
                        showHideControl.Location = ToolLocation.Menu;
                        this.ItemsPanel.Children.Add(showHideControl);
                        this.ItemsPanel.Children.Add(separator);

                        // This only turns the minimize check on when the ribbon is minimized;
                        // InvalidateToolValues syncs it in both directions.
                        if (this.Tool.Ribbon.IsMinimized)
                            this.QuickAccessToolbar.MinimizeRibbonTool.IsChecked = true;

                        RibbonToolBaseControl minimizeMenuControl = this.QuickAccessToolbar.MinimizeRibbonTool.GetToolControl();
                        this.QuickAccessToolbar.MinimizeRibbonTool.Caption = this.QuickAccessToolbar.MinimizeRibbonCaption;
                        minimizeMenuControl.Location = ToolLocation.Menu;
                        this.ItemsPanel.Children.Add(minimizeMenuControl);

                        // Hands the toolbar the show/hide and minimize controls built on this
                        // pass.
                        this.QuickAccessToolbar.QATLocationControl = showHideControl;
                        this.QuickAccessToolbar.MinimizeRibbonControl = minimizeMenuControl;
                    }


                    // The flag is cleared so that later calls can rebuild again.
                    _isGenerating = false;
                }
            }
            else if (this.ItemsPanel != null)
                this.ItemsPanel.Children.Clear();
        }

        /// <summary>
        /// Copies the ribbon's IsMinimized onto the minimize check box; it does nothing without a
        /// toolbar or without a ribbon on that toolbar.
        /// </summary>
        internal void InvalidateToolValues()
        {
            if (this.QuickAccessToolbar != null && this.QuickAccessToolbar.Ribbon != null)
                this.QuickAccessToolbar.MinimizeRibbonTool.IsChecked = this.QuickAccessToolbar.Ribbon.IsMinimized;

        }

        #endregion //Internal Methods	
    
		#endregion //Methods	
    }
}
