using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using Infragistics.Controls.Menus.Primitives;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Base class for element responsible for holding a collection of tools. 
	/// </summary>
	public abstract class RibbonToolPanelBase : Panel, IKeyTipContainer
	{
		#region Member Variables

		private IProvideRibbonTools _toolProvider;
		private List<RibbonToolPanelBase> _panels;
        private List<IRibbonControl> _toolControls;
        private List<List<UIElement>> _elementGroups;
        private XamRibbonGroup _group;
        private RibbonGroupControl _groupControl;
        /// <summary>
        /// The last width passed by MeasurePanel; it alternates between 10000 and 10001.
        /// </summary>
        private double _previousMeasureWith = 10000d;

        #endregion //Member Variables	

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonToolPanelBase"/> class.
		/// </summary>
		protected RibbonToolPanelBase()
		{
		}

		#endregion //Constructor	
    
        #region Base Class Overrides

        #region MeasureOverride

        /// <summary>
        /// Measures the children using the current sizing mode.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size size = this.MeasureChildren(this.SizingMode, availableSize);
            // When the height is bounded, the panel reports the full available height so groups
            // line up; it uses the children's height only under infinite height.
            size.Height = double.IsInfinity(availableSize.Height) ? size.Height : availableSize.Height;
            return size;
        }

        #endregion //MeasureOverride

        #endregion //Base Class Overrides

        #region Properties

        #region Internal Properties

        #region SizingMode

        /// <summary>
        /// Identifies the <see cref="SizingModeProperty"/>
        /// </summary>
        protected internal static readonly DependencyProperty SizingModeProperty =
            DependencyProperty.Register("SizingMode",
                          typeof(RibbonToolSizingMode),
                          typeof(RibbonToolPanelBase),
                          new PropertyMetadata(RibbonToolSizingMode.ImageAndTextLarge, new PropertyChangedCallback(SizingModeChanged)));

        /// <summary>
        /// Returns or sets a value indicating the size of images for the controls contained in the panel
        /// </summary>
        /// <seealso cref="SizingModeProperty"/>
        protected internal RibbonToolSizingMode SizingMode
        {
            get
            {
                return (RibbonToolSizingMode)this.GetValue(RibbonToolPanelBase.SizingModeProperty);
            }
            set
            {
                this.SetValue(RibbonToolPanelBase.SizingModeProperty, value);
            }
        }

        /// <summary>
        /// Called when the value of the <see cref="SizingModeProperty"/> property changes
        /// </summary>
        private static void SizingModeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

        }

        #endregion //SizingMode

        #region Panels

        /// <summary>
        /// Returns a collection of contained panels
        /// </summary>
        protected List<RibbonToolPanelBase> Panels
        {
            get
            {
                if (this._panels == null)
                    this._panels = new List<RibbonToolPanelBase>();

                return this._panels;
            }
        }

        #endregion //Panels	
    
		#region Tools

        /// <summary>
        /// Gets the collection of <see cref="T:IRibbonControl"/> objects displayed in the Panel
        /// </summary>
        protected List<IRibbonControl> Tools
        {
            get
            {
                if (this._toolControls == null)
                    this._toolControls = new List<IRibbonControl>();

                return this._toolControls;
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="T:List<UIElement>"/> objects recording where groups of tools end in the panel.
        /// </summary>
        /// <remarks>
        /// This is needed in order to determine where separators will be placed when the ribbon group is being arranged.
        /// </remarks>
        protected List<List<UIElement>> ElementGroups
        {
            get
            {
                if (this._elementGroups == null)
                    this._elementGroups = new List<List<UIElement>>();

                return this._elementGroups;
            }
        }

		#endregion //Tools	
    
		#region ToolProvider

		/// <summary>
		/// Gets or sets the collection provider that the element is displaying
		/// </summary>
		public virtual IProvideRibbonTools ToolProvider
		{
			get
			{
				return this._toolProvider;
			}
			protected internal set
			{
				// Any change of provider, including setting it to null, moves the
				// CollectionChanged subscription to the new provider and rebuilds the panel's
				// children.
				if (this._toolProvider != value)
				{
					if (this._toolProvider != null)
						this._toolProvider.Tools.CollectionChanged -= new NotifyCollectionChangedEventHandler(Tools_CollectionChanged);

					this._toolProvider = value;

					if (this._toolProvider != null)
						this._toolProvider.Tools.CollectionChanged += new NotifyCollectionChangedEventHandler(Tools_CollectionChanged);


					this.OnToolsCollectionChanged();
				}
			}
		}

		#endregion //ToolProvider	
    
        #region Group

        /// <summary>
        /// Gets or sets the ribbon group that the panel exists in.
        /// </summary>
        public XamRibbonGroup Group
        {
            get { return this._group; }
            protected internal set
            {
                if (this._group != value)
                {
                    this._group = value;

                    // Nested panels always follow this panel's group.
                    foreach (RibbonToolPanelBase panel in this.Panels)
                        panel.Group = value;
                }
            }
        }

        #endregion //Group	
    
        #region GroupControl

        /// <summary>
        /// Gets or sets the visual element that the panel usually appears in.
        /// </summary>
        internal RibbonGroupControl GroupControl
        {
            get { return this._groupControl; }
            set
            {
                if (this._groupControl != value)
                {
                    this._groupControl = value;

                    // The new group control is pushed down to nested panels, tool controls and
                    // button group controls, so each one knows the group it is shown in.
                    foreach (RibbonToolPanelBase panel in this.Panels)
                        panel.GroupControl = this._groupControl;

                    foreach (IRibbonControl tool in this.Tools)
                    {
                        RibbonToolBaseControl toolControl = tool as RibbonToolBaseControl;
                        if (toolControl != null)
                            toolControl.GroupControl = this.GroupControl;

                        ButtonGroupControl buttonGroup = tool as ButtonGroupControl;
                        if (buttonGroup != null)
                            buttonGroup.GroupControl = this.GroupControl;
                    }
                    

                }
            }
        }

        #endregion //GroupControl	

        #endregion //Internal Properties	

        #endregion //Properties
    
        #region Methods

        #region Private Methods

        private void Tools_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnToolsCollectionChanged();
        }

        #endregion //Private Methods

        #region Protected Methods

        #region GetKeyTipProviders

        /// <summary>
        /// Returns an array containing the descending <see cref="IKeyTipProvider"/> instances.
        /// </summary>
        /// <returns>An array containing the descending <see cref="IKeyTipProvider"/> instances.</returns>
        protected virtual IKeyTipProvider[] GetKeyTipProviders()
        {

            // Providers are returned in child order. A child that is both a provider and a
            // container is added first, followed by its own descendants.
            List<IKeyTipProvider> descendants = new List<IKeyTipProvider>();
            

            foreach (UIElement child in this.Children)
            {
                IKeyTipProvider descendant = child as IKeyTipProvider;
                if (descendant != null)
                    descendants.Add(descendant);

                IKeyTipContainer container = child as IKeyTipContainer;
                if (container != null)
                    descendants.AddRange(container.GetKeyTipProviders());
            }

            return descendants.ToArray<IKeyTipProvider>();

        }

        #endregion //GetKeyTipProviders

        #region Deactivate

        /// <summary>
        /// Called before KeyTips are being deactivated.  This method provides an opportunity for
        /// any element having deferred loading behavior to load and return a set of descending IKeyTipProviders
        /// </summary>
        /// <returns>Whether activation of KeyTip mode should occur, which would also result in a call to GetKeyTipProviders.</returns>
        protected virtual bool Deactivate()
        {
            return true;
        }

        #endregion //Deactivate

        #endregion //Protected Methods

        #region Internal Methods

        #region MeasureChildren

        /// <summary>
        /// Measures the child elements of the panel for the specified sizing mode.
        /// </summary>
        /// <param name="sizingMode">The sizing mode used to measure the children.</param>
        /// <param name="availableSize">The size available to the panel.</param>
        /// <returns>The size needed by the children.</returns>
        protected internal abstract Size MeasureChildren(RibbonToolSizingMode sizingMode, Size availableSize);

        #endregion //MeasureChildren

        #region MeasurePanel

        protected internal virtual void MeasurePanel( double height )
        {
            // Switching the width between 10000 and 10001 on each call gives Measure a different
            // constraint every time. This makes sure the panel is actually measured again at the
            // given height rather than keeping a result for an identical size.
            _previousMeasureWith = _previousMeasureWith == 10000d ? 10001 : 10000;
            this.Measure(new Size(_previousMeasureWith, height));
        }

        #endregion //MeasurePanel	
        #region OnToolsCollectionChanged

		/// <summary>
		/// Raised when the tools collection changes
		/// </summary>
		protected virtual void OnToolsCollectionChanged()
		{
            // Every tool control, nested panel and direct child is detached from its tool or group
            // before the collections are cleared.
            foreach (RibbonToolBaseControl control in this.Tools.OfType<RibbonToolBaseControl>())
                control.Tool = null;

            foreach (RibbonToolPanelBase control in this.Panels)
            {
                control.Group = null;
            }

            foreach (UIElement child in this.Children)
            {
                RibbonToolBaseControl childControl = child as RibbonToolBaseControl;
                if (childControl != null)
                    childControl.Tool = null;
            }

            if (this.Group != null)
                this.Group.RegisteredMenuTools.Clear();

            this.Panels.Clear();
            this.Tools.Clear();
            this.Children.Clear();
            this.ElementGroups.Clear();
            
            if (this.ToolProvider != null)
            {
                // A new element group starts whenever the item type changes from the previous
                // item. For example, the types Tool, Tool, ToolContainer, Tool produce three
                // groups, and separators are placed at those boundaries.
                RibbonGroupItemType? lastType = null;
                foreach (IRibbonGroupItem groupItem in this.ToolProvider.Tools)
                {
                    if (lastType != groupItem.ItemType)
                    {
                        this.ElementGroups.Add(new List<UIElement>());
                        lastType = groupItem.ItemType;
                    }

                    if (groupItem.ItemType == RibbonGroupItemType.Tool)
                    {
                        RibbonToolBaseControl toolControl = ((RibbonToolBase)groupItem).GetToolControl();
                        toolControl.Location = ToolLocation.RibbonGroup;
                        this.ElementGroups[this.ElementGroups.Count - 1].Add(toolControl);
                        this.Children.Add(toolControl);
                        this.Tools.Add(toolControl);
                        toolControl.GroupControl = this.GroupControl;

                        MenuToolControlBase menuTool = toolControl as MenuToolControlBase;
                        if (menuTool != null)
                            menuTool.GalleryToolParentGroup = this.Group;
                    }
                    else if (groupItem.ItemType == RibbonGroupItemType.ToolContainer)
                    {
                        ButtonGroupControl button = ((ButtonGroup)groupItem).GetToolControl();
                        button.Location = ToolLocation.RibbonGroup;
                        this.ElementGroups[this.ElementGroups.Count - 1].Add(button);
                        // A button group control may already be parented elsewhere, so it is only
                        // added to Children when it has no parent, and only added to Tools when it
                        // is not already present.
                        if( button.Parent == null )
                            this.Children.Add(button);

                        if( !this.Tools.Contains(button) )
                            this.Tools.Add(button);

                    }
                    else
                    {
                        RibbonToolContainer container = (RibbonToolContainer)groupItem;
                        container.Group = this.Group;
                        // A nested container gets its own panel; it shares this panel's group and
                        // group control and is tracked in Panels, so later changes to Group or
                        // GroupControl reach it.
                        RibbonToolPanelBase panel = (RibbonToolPanelBase)container.ResolvePanel();
                        panel.Group = this.Group;
                        this.ElementGroups[this.ElementGroups.Count - 1].Add(panel);
                        panel.GroupControl = this.GroupControl;
                        this.Children.Add(panel);
                        this.Panels.Add(panel);
                    }
                }
            }


            this.InvalidateMeasure();
		}
		
		#endregion // OnToolsCollectionChanged

        #endregion //Internal Methods	
    
        #endregion //Methods

        #region IKeyTipContainer Members

        bool IKeyTipContainer.Deactivate()
        {
            return this.Deactivate();
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            return this.GetKeyTipProviders();
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get
            {
                return this.ReuseParentKeyTips;
            }
        }

        protected virtual bool ReuseParentKeyTips
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
