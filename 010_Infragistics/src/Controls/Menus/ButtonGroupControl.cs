using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Infragistics.Controls.Menus.Primitives;

namespace Infragistics.Controls.Menus
{
	/// <summary>
	/// Represents a ButtonGroupControl on the Ribbon.
	/// </summary>
    public class ButtonGroupControl : Control, IKeyTipContainer, IRibbonControl
    {
        private XamRibbon				_ribbon;
		private XamRibbonGroup			_group;
		private ButtonGroupPanel		_toolContainer;
		private ButtonGroup				_tool;
		private List<UIElement>			_toolControls;

        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonGroupControl()
        {
            this.DefaultStyleKey = typeof(ButtonGroupControl);
        }

        /// <summary>
        /// Called when template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (null != _toolContainer)
            {
                _toolContainer.Children.Clear();
            }

            _toolContainer = this.GetTemplateChild("ToolContainer") as ButtonGroupPanel;
            // The panel is looked up by name, so a template without a ButtonGroupPanel named
            // ToolContainer shows no tools at all.
            if (null != _toolContainer)
            {
                _toolContainer.Group = this.Group;

				if (null != this.Tool)
				{
					// Tool controls are built once and reused, so applying the template again adds
					// the same instances rather than new ones.
					if (null == _toolControls)
					{
						this.LoadToolControls();
					}

					foreach (UIElement element in _toolControls)
					{
						_toolContainer.Children.Add(element);
					}
				}
            }
        }

		/// <summary>
		/// Builds one control per tool in Tool.Tools; every item must be a RibbonTool or the cast
		/// in the loop throws.
		/// </summary>
		private void LoadToolControls()
		{
			_toolControls = new List<UIElement>();
			Collection<IRibbonGroupItem> tools = this.Tool.Tools;

			foreach (RibbonTool tool in tools)
			{
                RibbonToolBaseControl c = tool.GetToolControl();
				c.Location = ToolLocation.RibbonGroup;
				c.GroupControl = this.GroupControl;

				// Large tools in a button group are shown at normal size.
				if (c.SizingMode == RibbonToolSizingMode.ImageAndTextLarge)
				{
					c.SizingMode = RibbonToolSizingMode.ImageAndTextNormal;
				}
				_toolControls.Add(c);
			}
		}

		/// <summary>
		/// Deactivates the Tool.
		/// </summary>
		/// <returns>False if Key Tips should be discarded; otherwise, true.</returns>
		protected virtual bool Deactivate()
		{
			return true;
		}

		/// <summary>
		/// Gets an array of the <see cref="IKeyTipProvider"/> instances on this container.
		/// </summary>
		/// <returns>An array of <see cref="IKeyTipProvider"/> instances.</returns>
		protected virtual IKeyTipProvider[] GetKeyTipProviders()
		{
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>();

			// Key tips can be asked for before the template is applied, so the controls are built
			// here on demand.
			if (null == _toolControls)
			{
				this.LoadToolControls();
			}

			foreach (UIElement element in _toolControls)
			{
				IKeyTipProvider provider = element as IKeyTipProvider;

				if (null != provider)
				{
					providers.Add(provider);
				}

				// An element may be both a provider and a container; in that case it contributes
				// itself and then all of its nested providers.
				IKeyTipContainer container = element as IKeyTipContainer;

				if (null != container)
				{
					providers.AddRange(container.GetKeyTipProviders());
				}
			}

			return providers.ToArray();
		}

        /// <summary>
        /// Gets or sets the tool for this control.
        /// </summary>
        public ButtonGroup Tool
        {
            get { return this._tool; }
            internal set
            {
                // The handler is detached from the tool being replaced and attached to the new value.
                if (null != _tool)
                {
                    _tool.PropertyChanged -= new PropertyChangedEventHandler(Tool_PropertyChanged);
                }

                _tool = value;

                if (null != _tool)
                {
                    _tool.PropertyChanged += new PropertyChangedEventHandler(Tool_PropertyChanged);
                }
            }
        }

        private void Tool_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only a change to the tool list rebuilds the children.
                case "Tools":
                    // Before the template is applied, the first load builds the controls from the
                    // new list.
                    if (null == _toolContainer)
                    {
                        _toolControls = null;
                        break;
                    }

                    // Let's unload our 'tools' and reload.
                    _toolContainer.Children.Clear();
                    LoadToolControls();

                    foreach (UIElement element in _toolControls)
                    {
                        _toolContainer.Children.Add(element);
                    }

                    _toolContainer.InvalidateMeasure();
					_toolContainer.InvalidateArrange();
                    break;

				default:
					// ignore.
					break;
            }
        }

        /// <summary>
        /// The <see cref="Group"/> instance that contains this item.
        /// </summary>
        public XamRibbonGroup Group
        {
            get
            {
                return this._group;
            }
            set
            {
                this._group = value;
            }
        }

        /// <summary>
        /// Gets a value which determines the MaximumSize that the
        /// item will render at.
        /// </summary>
		public RibbonToolSizingMode MaximumSize
        {
			get { return RibbonToolSizingMode.ImageOnly; }
        }

        /// <summary>
        /// Gets or sets the <see cref="Ribbon"/> that is associated with this tool.
        /// </summary>
        protected internal XamRibbon Ribbon
        {
            get { return this._ribbon; }
            set
            {
                // Setting the same ribbon again does nothing, so tools are never registered twice
                // with one ribbon.
                if (value != _ribbon)
                {
                    if (null != _ribbon)
                    {
                        // Unregister the associated tools.
                        foreach (RibbonToolBase t in this.Tool.Tools)
                        {
                            _ribbon.UnregisterTool(t);
                        }
                    }

                    _ribbon = value;

                    // Register the associated tools.
                    if (null != _ribbon)
                    {
                        foreach (RibbonToolBase t in this.Tool.Tools)
                        {
                            _ribbon.RegisterTool(t);
                        }
                    }
                }
            }
        }

		/// <summary>
        /// Gets or sets the <see cref="RibbonToolLocation"/> of this <see cref="RibbonToolBaseControl"/>.
        /// </summary>
        protected internal ToolLocation Location
        { get; set; }

		/// <summary>
        /// Gets the <see cref="RibbonToolSizingMode"/> of this <see cref="RibbonToolBaseControl"/>.
        /// </summary>
        protected internal RibbonToolSizingMode SizingMode
        {
			get { return RibbonToolSizingMode.ImageOnly; }
        }

		internal Primitives.RibbonGroupControl GroupControl
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the <see cref="RibbonGroupItemType" /> of the item. 
		/// </summary>
        protected virtual RibbonGroupItemType ItemType
        {
            get { return RibbonGroupItemType.ToolContainer; }
        }

		/// <summary>
		/// Gets a value indicating whether child KeyTipProviders should use the prefix of the parent KeyTipProvider.
		/// </summary>
		protected virtual bool ReuseParentKeyTips
		{
			get { return false; }
		}

		#region IKeyTipContainer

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
			get { return this.ReuseParentKeyTips; }
		}

		#endregion
    }
}
