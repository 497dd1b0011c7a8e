/*
 * Keeps three tool collections and puts a control for each tool into the matching template panel.
 * Any change to a collection registers the removed and added tools and then rebuilds all three
 * panels, and applying a template first empties the old panels before it looks up the new ones and
 * rebuilds. Clicking a non-menu tool control sets IsOpen to false, and closing asks the ribbon to
 * close its open drop-down menus. Tools and key tip providers are always gathered in the same
 * order: items, recent items, then footer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.AutomationPeers;
using Infragistics.Controls.Menus.Primitives;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// The Office 2007 style application menu: a button at the ribbon's top-left corner that
    /// drops down its <see cref="Items"/> (buttons, menus, separators) beside its
    /// <see cref="RecentItems"/>, with the <see cref="FooterToolbar"/> tools below. Clicking a tool
    /// closes the menu.
    /// </summary>
    [ContentProperty("Items")]
    [TemplatePart(Name = "ItemsPanel", Type = typeof(Panel))]
    [TemplatePart(Name = "RecentItemsPanel", Type = typeof(Panel))]
    [TemplatePart(Name = "RecentItemsContainer", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "FooterToolbarPanel", Type = typeof(Panel))]
    public class XamRibbonApplicationMenu : ApplicationMenuBase
    {
        #region Member Variables

        /// <summary>
        /// Created once and never replaced; the constructor subscribes to their changes for the
        /// life of the menu.
        /// </summary>
        private readonly RibbonToolCollection _items = new RibbonToolCollection();
        private readonly RibbonToolCollection _recentItems = new RibbonToolCollection();
        private readonly RibbonToolCollection _footerToolbar = new RibbonToolCollection();
        private Panel _itemsPanel;
        private Panel _recentItemsPanel;
        private Panel _footerPanel;
        private FrameworkElement _recentItemsContainer;

        #endregion //Member Variables

        public XamRibbonApplicationMenu()
        {
            this.DefaultStyleKey = typeof(XamRibbonApplicationMenu);
            // A collection can change before any template is applied; BuildToolControls then skips
            // the still-null panels.
            _items.CollectionChanged += this.Tools_CollectionChanged;
            _recentItems.CollectionChanged += this.Tools_CollectionChanged;
            _footerToolbar.CollectionChanged += this.Tools_CollectionChanged;
        }

        #region Properties

        /// <summary>The tools of the menu's left column.</summary>
        public RibbonToolCollection Items
        {
            get { return _items; }
        }

        /// <summary>The tools of the recent items column.</summary>
        public RibbonToolCollection RecentItems
        {
            get { return _recentItems; }
        }

        /// <summary>The tools at the bottom of the menu.</summary>
        public RibbonToolCollection FooterToolbar
        {
            get { return _footerToolbar; }
        }

        /// <summary>
        /// The element around the recent items; a submenu opened from the menu takes its size.
        /// </summary>
        public FrameworkElement RecentItemsContainer
        {
            get { return _recentItemsContainer; }
        }

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(Uri), typeof(XamRibbonApplicationMenu), null);

        /// <summary>The image of the menu's button.</summary>
        public Uri Image
        {
            get { return (Uri)this.GetValue(ImageProperty); }
            set { this.SetValue(ImageProperty, value); }
        }

        /// <summary>The same as <see cref="IsOpen"/>, under the name the menus use.</summary>
        internal bool IsDroppedDown
        {
            get { return this.IsOpen; }
            set { this.IsOpen = value; }
        }

        #endregion //Properties

        #region Overrides

        public override void OnApplyTemplate()
        {
            // Runs before the new parts are read, so the old panels lose their controls and Click
            // handlers and those controls are free to be added to the new panels.
            this.ClearPanels();
            base.OnApplyTemplate();

            _itemsPanel = this.GetTemplateChild("ItemsPanel") as Panel;
            _recentItemsPanel = this.GetTemplateChild("RecentItemsPanel") as Panel;
            _footerPanel = this.GetTemplateChild("FooterToolbarPanel") as Panel;
            _recentItemsContainer = this.GetTemplateChild("RecentItemsContainer") as FrameworkElement;

            // Tools added before the template existed get their controls only here.
            this.BuildToolControls();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new XamRibbonApplicationMenuAutomationPeer(this);
        }

        /// <summary>
        /// Only a close acts here; opening needs no extra work.
        /// </summary>
        protected override void OnIsOpenChanged(bool open)
        {
            // Submenus opened from the menu close with it.
            if (!open && this.Ribbon != null)
                this.Ribbon.CloseAllOpenDropwDownMenus(false);
        }

        protected override IEnumerable Tools
        {
            get { return this.AllTools(); }
        }

        protected override string KeyTipCaption
        {
            // The key tip caption is the element's Name.
            get { return this.Name; }
        }

        #endregion //Overrides

        #region Private Methods

        /// <summary>
        /// Lazy iterator; the order here sets the order of Tools.
        /// </summary>
        private IEnumerable<RibbonToolBase> AllTools()
        {
            foreach (RibbonToolBase tool in _items)
                yield return tool;
            foreach (RibbonToolBase tool in _recentItems)
                yield return tool;
            foreach (RibbonToolBase tool in _footerToolbar)
                yield return tool;
        }

        private void ClearPanels()
        {
            // Any of the panels may be null if the template lacked that part or none was applied
            // yet.
            foreach (Panel panel in new Panel[] { _itemsPanel, _recentItemsPanel, _footerPanel })
            {
                if (panel == null)
                    continue;
                foreach (UIElement child in panel.Children)
                {
                    RibbonToolControl control = child as RibbonToolControl;
                    if (control != null)
                        control.Click -= this.ToolControl_Click;
                }
                // Cleared only after the handlers are removed, since the loop needs the children
                // to find them.
                panel.Children.Clear();
            }
        }

        /// <summary>
        /// Puts a control for each tool into the panel of its part of the menu.
        /// </summary>
        protected override void BuildToolControls()
        {
            // Clearing first keeps a rebuild from adding a second control or a second Click
            // handler for the same tool.
            this.ClearPanels();
            this.AddToolControls(_items, _itemsPanel, ToolLocation.ApplicationMenu);
            this.AddToolControls(_recentItems, _recentItemsPanel, ToolLocation.ApplicationMenuRecentItems);
            this.AddToolControls(_footerToolbar, _footerPanel, ToolLocation.ApplicationMenuFooterToolbar);
        }

        private void AddToolControls(RibbonToolCollection tools, Panel panel, ToolLocation location)
        {
            if (panel == null)
                return;

            foreach (RibbonToolBase tool in tools)
            {
                // The tool's Ribbon is set before its control is fetched, and the location is set
                // on every rebuild, so a tool moved to another collection gets the new location.
                tool.Ribbon = this.Ribbon;
                RibbonToolBaseControl control = tool.GetToolControl();
                control.Location = location;

                RibbonToolControl toolControl = control as RibbonToolControl;
                // Controls of menu tools are not hooked, so clicking them does not close this menu
                // through ToolControl_Click.
                if (toolControl != null && !(toolControl is MenuToolControlBase))
                    toolControl.Click += this.ToolControl_Click;

                panel.Children.Add(control);
            }
        }

        private void Tools_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removed tools are unregistered before added ones are registered, then every panel is
            // rebuilt, even those whose collection did not change.
            this.Register(e.OldItems, false);
            this.Register(e.NewItems, true);
            this.BuildToolControls();
        }

        private void ToolControl_Click(object sender, EventArgs e)
        {
            // Closing this way raises OnIsOpenChanged, which closes the ribbon's drop-down menus
            // as well.
            this.IsOpen = false;
        }

        protected override IKeyTipProvider[] GetItemKeyTipProviders()
        {
            List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
            // A child that is both a provider and a container adds itself first, then the
            // providers it contains.
            foreach (Panel panel in new Panel[] { _itemsPanel, _recentItemsPanel, _footerPanel })
            {
                if (panel == null)
                    continue;
                foreach (UIElement child in panel.Children)
                {
                    IKeyTipProvider provider = child as IKeyTipProvider;
                    if (provider != null)
                        providers.Add(provider);
                    IKeyTipContainer container = child as IKeyTipContainer;
                    if (container != null)
                        providers.AddRange(container.GetKeyTipProviders());
                }
            }

            return providers.ToArray();
        }

        #endregion //Private Methods
    }
}
