using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Markup;
using System.Linq;
using Infragistics.Controls.Menus.Primitives;
using System.Collections.ObjectModel;
using System;
using System.Collections.Specialized;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// An element used to associate a set of <see cref="T:RibbonToolBase"/> objects where such tools share an identifier.
	/// </summary>
	/// <remarks>
	/// Unlike other container objects such as a <see cref="T:RibbonToolContainer"/>, tools placed in this object
	/// will be identified using their <see cref="RibbonToolBase.Id"/> or their <see cref="RibbonToolBase.QuickKeys"/> properties.
	/// If such tools are configured to share a <see cref="ButtonGroup.Id"/>, then, the tool that is activated will set each button's VisualState,
	/// giving the illusion that the Tool provides various states.
	/// </remarks>
	[ContentProperty( "Tools" )]
	public class ButtonGroup : DependencyObjectNotifier, IRibbonGroupItem, IProvideRibbonTools
	{
		#region Member Variables

		private ObservableCollection<IRibbonGroupItem> _tools;
        /// <summary>
        /// Copy of the current tools, kept because a Reset notification does not list the items
        /// that were removed.
        /// </summary>
        private RibbonToolCollection _backupItems;

		#endregion //Member Variables	

		#region Constructor

		/// <summary>
		/// Initialiezs a new instance of the <see cref="ButtonGroup"/> class.
		/// </summary>
        public ButtonGroup()
        {
		}

		#endregion //Constructor

        #region Properties

		#region Public Properties
	
		#region Tools

		/// <summary>
		/// Gets a collection of <see cref="T:RibbonToolBase"/> objects contained in the element.
		/// </summary>
        public ObservableCollection<IRibbonGroupItem> Tools
		{
			get
			{
				if (this._tools == null)
                {
					this._tools = new ObservableCollection<IRibbonGroupItem>();
                    // The backup collection is created together with the tools collection, so it
                    // exists whenever the change handler runs.
                    this._backupItems = new RibbonToolCollection();
                    this._tools.CollectionChanged += new NotifyCollectionChangedEventHandler(Tools_CollectionChanged);
                }

				return this._tools;
			}
		}

		#endregion // Items

        #region Id

        /// <summary>
        /// Identifies the <see cref="Id"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(string), typeof(ButtonGroup), new PropertyMetadata(new PropertyChangedCallback(IdChanged)));

        /// <summary>
        /// Gets or sets an indentifier used to coordinate the visual state of buttons affiliated with a group.
        /// </summary>
        public string Id
        {
            get { return (string)this.GetValue(ButtonGroup.IdProperty); }
            set { this.SetValue(ButtonGroup.IdProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="Id"/> property changes
        /// </summary>
        private static void IdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ButtonGroup bg = (ButtonGroup)obj;
            bg.OnPropertyChanged("Id");
        }

        #endregion //Id


        #region Style

        /// <summary>
        /// Identifies the <see cref="Style"/> dependency property
        /// </summary>
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(RibbonToolBase), new PropertyMetadata(new PropertyChangedCallback(StyleChanged)));

        /// <summary>
        /// Returns or sets a value indicating the standard style used for elements representing the tool.
        /// </summary>
        /// <seealso cref="StyleProperty"/>
        public Style Style
        {
            get
            {
                return (Style)this.GetValue(ButtonGroup.StyleProperty);
            }
            set
            {
                this.SetValue(ButtonGroup.StyleProperty, value);
            }
        }

        /// <summary>
        /// Called when the value of the <see cref="Style"/> property changes
        /// </summary>
        private static void StyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ButtonGroup tg = (ButtonGroup)obj;
            tg.OnPropertyChanged("Style");
        }

        #endregion //Style	

        #endregion //Public Properties

        #region Internal Properties

        #region Group

        /// <summary>
        /// Gets the <see cref="T:XamRibbonGroup"/> that is used to associated tools from this instance with the tools of similar identifier.
        /// </summary>
        public XamRibbonGroup Group { get; protected internal set; }

        #endregion //Group	
    
        #region Ribbon

        /// <summary>
        /// Gets the <see cref="T:XamRibbon"/> object that contains this group object.
        /// </summary>
        public XamRibbon Ribbon
        {
            get
            {
                if (this.Group != null)
                    return this.Group.Ribbon;

                return null;
            }
        }

        #endregion //Ribbon	
            
        #endregion //Internal Properties

        #endregion //Properties

        #region Methods

        #region Private Methods

        private void Tools_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // Tools are only registered with the ribbon once the group belongs to a ribbon; before
            // that, changes just refresh the backup. OnToolRegistered registers everything later.
            if (this.Group != null && this.Group.Ribbon != null)
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // A reset does not report the removed items, so the backup collection is used.
                    foreach (RibbonToolBase tool in this._backupItems)
                    {
                        this.Group.Ribbon.UnregisterTool(tool);
                        tool.ButtonGroup = null;
                    }

                }
                else
                {
                    if (e.NewItems != null)
                    {
                        // Every item is cast to RibbonToolBase, so an item that is not a tool
                        // throws here.
                        foreach (RibbonToolBase item in e.NewItems)
                        {
                            this.Group.Ribbon.RegisterTool(item);
                            item.ButtonGroup = this;
                        }
                    }

                    if (e.OldItems != null)
                    {
                        foreach (RibbonToolBase item in e.OldItems)
                        {
                            this.Group.Ribbon.UnregisterTool(item);
                            item.ButtonGroup = null;
                        }
                    }
                }
            }

            // Make sure the backup collection properly captures additions / removals.
            this._backupItems.Clear();
            foreach (RibbonToolBase item in this.Tools)
                this._backupItems.Add(item);

            this.OnPropertyChanged("Tools");

        }

        #endregion //Private Methods	
    
        #region Protected Methods

        #region OnToolRegistered

        /// <summary>
        /// Method called when the tool is registered
        /// </summary>
        protected internal void OnToolRegistered()
        {
            // Registers all current tools and links them to this group. Group and its Ribbon must
            // already be set, otherwise this throws.
            foreach (RibbonToolBase tool in this.Tools)
            {
                this.Group.Ribbon.RegisterTool(tool);
                tool.ButtonGroup = this;
            }
        }


        #endregion //OnToolRegistered

        #endregion //Protected Methods	
    
        #region Internal Methods
    
        #region GetToolControl

        /// <summary>
        /// Resolves an instance of <see cref="T:ButtonGroupControl"/> that represents the tool.
        /// </summary>
        /// <returns></returns>
        internal virtual ButtonGroupControl GetToolControl()
        {
            ButtonGroupControl control = ResolveToolControl();
            control.Style = this.Style;
            return control;
        }

        #endregion //GetToolControl
    
        #endregion //Internal Methods	

        #region Protected Methods

        #region ResolveToolControl

        /// <summary>
        /// Creates an instance of <see cref="T:ButtonGroupControl"/> that represents the tool.
        /// </summary>
        /// <returns></returns>
        protected ButtonGroupControl ResolveToolControl()
        {
            // A new control is created on every call, not cached.
            return new ButtonGroupControl() { Tool = this };
        }

        #endregion //ResolveToolControl

        #endregion //Protected Methods	

        #endregion //Methods

        #region IRibbonGroupItem Members

        RibbonGroupItemType IRibbonGroupItem.ItemType
        {
            get { return this.ItemType; }
        }

        /// <summary>
        /// Gets the type of the item within a ribbon group.
        /// </summary>
        protected RibbonGroupItemType ItemType
        {
            get { return RibbonGroupItemType.ToolContainer; }
        }

        XamRibbon IRibbonGroupItem.Ribbon
        {
            get
            {
                return this.Ribbon;
            }
            // Assignments are ignored; the ribbon always comes from Group.
            set
            {
                
            }
        }

        #endregion

        #region IProvideRibbonTools Members

        ObservableCollection<IRibbonGroupItem> IProvideRibbonTools.Tools
        {
            get { return this.Tools; }
        }

        #endregion

    }
}
