using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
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
    [TemplatePart(Name = "ApplicationMenuButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "ItemsPanel", Type = typeof(Panel))]
    [TemplatePart(Name = "RecentItemsPanel", Type = typeof(Panel))]
    [TemplatePart(Name = "RecentItemsContainer", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "FooterToolbarPanel", Type = typeof(Panel))]
    public class XamRibbonApplicationMenu : Control, IKeyTipProvider, IKeyTipContainer, INotifyPropertyChanged
    {
        #region Member Variables

        private readonly RibbonToolCollection _items = new RibbonToolCollection();
        private readonly RibbonToolCollection _recentItems = new RibbonToolCollection();
        private readonly RibbonToolCollection _footerToolbar = new RibbonToolCollection();
        private XamRibbon _ribbon;
        private ButtonBase _button;
        private Popup _popup;
        private Panel _itemsPanel;
        private Panel _recentItemsPanel;
        private Panel _footerPanel;
        private FrameworkElement _recentItemsContainer;
        private string _keyTipValueResolved;

        #endregion //Member Variables

        public XamRibbonApplicationMenu()
        {
            this.DefaultStyleKey = typeof(XamRibbonApplicationMenu);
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

        /// <summary>
        /// The ribbon the menu belongs to; its tools are registered with it.
        /// </summary>
        public XamRibbon Ribbon
        {
            get { return _ribbon; }
            internal set
            {
                if (_ribbon == value)
                    return;

                if (_ribbon != null)
                    foreach (RibbonToolBase tool in this.AllTools())
                        _ribbon.UnregisterTool(tool);

                _ribbon = value;

                if (_ribbon != null)
                    foreach (RibbonToolBase tool in this.AllTools())
                        _ribbon.RegisterTool(tool);

                this.BuildToolControls();
            }
        }

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(Uri), typeof(XamRibbonApplicationMenu), null);

        /// <summary>The image of the menu's button.</summary>
        public Uri Image
        {
            get { return (Uri)this.GetValue(ImageProperty); }
            set { this.SetValue(ImageProperty, value); }
        }

        public static readonly DependencyProperty KeyTipProperty = DependencyProperty.Register("KeyTip", typeof(string), typeof(XamRibbonApplicationMenu), new PropertyMetadata("F"));

        /// <summary>The key tip that opens the menu.</summary>
        public string KeyTip
        {
            get { return (string)this.GetValue(KeyTipProperty); }
            set { this.SetValue(KeyTipProperty, value); }
        }

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(XamRibbonApplicationMenu), new PropertyMetadata(IsOpenChanged));

        /// <summary>Whether the menu is dropped down.</summary>
        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        /// <summary>The same as <see cref="IsOpen"/>, under the name the menus use.</summary>
        internal bool IsDroppedDown
        {
            get { return this.IsOpen; }
            set { this.IsOpen = value; }
        }

        private static void IsOpenChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamRibbonApplicationMenu menu = (XamRibbonApplicationMenu)obj;
            bool open = (bool)e.NewValue;

            if (open && menu.Ribbon != null)
                menu.Ribbon.CloseAllOpenDropwDownMenus();

            if (menu._popup != null)
                menu._popup.IsOpen = open;

            if (!open)
            {
                // Submenus opened from the menu close with it.
                if (menu.Ribbon != null)
                    menu.Ribbon.CloseAllOpenDropwDownMenus(false);
            }

            VisualStateManager.GoToState(menu, open ? "Open" : "Closed", false);
            menu.OnPropertyChanged("IsOpen");
        }

        #endregion //Properties

        #region Overrides

        public override void OnApplyTemplate()
        {
            if (_button != null)
                _button.Click -= this.Button_Click;
            if (_popup != null)
                _popup.Closed -= this.Popup_Closed;

            this.ClearPanels();
            base.OnApplyTemplate();

            _button = this.GetTemplateChild("ApplicationMenuButton") as ButtonBase;
            _popup = this.GetTemplateChild("Popup") as Popup;
            _itemsPanel = this.GetTemplateChild("ItemsPanel") as Panel;
            _recentItemsPanel = this.GetTemplateChild("RecentItemsPanel") as Panel;
            _footerPanel = this.GetTemplateChild("FooterToolbarPanel") as Panel;
            _recentItemsContainer = this.GetTemplateChild("RecentItemsContainer") as FrameworkElement;

            if (_button != null)
                _button.Click += this.Button_Click;
            if (_popup != null)
            {
                _popup.Closed += this.Popup_Closed;
                _popup.IsOpen = this.IsOpen;
            }

            this.BuildToolControls();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new XamRibbonApplicationMenuAutomationPeer(this);
        }

        #endregion //Overrides

        #region Private Methods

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
                panel.Children.Clear();
            }
        }

        /// <summary>
        /// Puts a control for each tool into the panel of its part of the menu.
        /// </summary>
        private void BuildToolControls()
        {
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
                tool.Ribbon = this.Ribbon;
                RibbonToolBaseControl control = tool.GetToolControl();
                control.Location = location;

                RibbonToolControl toolControl = control as RibbonToolControl;
                if (toolControl != null && !(toolControl is MenuToolControlBase))
                    toolControl.Click += this.ToolControl_Click;

                panel.Children.Add(control);
            }
        }

        private void Tools_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_ribbon != null)
            {
                if (e.OldItems != null)
                    foreach (RibbonToolBase tool in e.OldItems)
                        _ribbon.UnregisterTool(tool);
                if (e.NewItems != null)
                    foreach (RibbonToolBase tool in e.NewItems)
                        _ribbon.RegisterTool(tool);
            }

            this.BuildToolControls();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.IsOpen = !this.IsOpen;
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            this.IsOpen = false;
        }

        private void ToolControl_Click(object sender, EventArgs e)
        {
            this.IsOpen = false;
        }

        #endregion //Private Methods

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion //INotifyPropertyChanged

        #region IKeyTipProvider Members

        bool IKeyTipProvider.Activate()
        {
            if (!this.IsEnabled)
                return false;

            if (this.Ribbon != null)
                this.Ribbon.ClearKeyInput();
            this.IsOpen = true;
            this.UpdateLayout();
            return this.IsOpen;
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            return provider == this;
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return this;
        }

        KeyTipAlignment IKeyTipProvider.Alignment
        {
            get { return KeyTipAlignment.MiddleCenter; }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return null; }
        }

        string IKeyTipProvider.Caption
        {
            get { return this.Name ?? string.Empty; }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return true; }
        }

        bool IKeyTipProvider.IsKeyTipEnabled
        {
            get { return this.IsEnabled; }
        }

        bool IKeyTipProvider.IsVisible
        {
            get { return this.Visibility == Visibility.Visible; }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get { return this.KeyTip; }
        }

        string IKeyTipProvider.KeyTipValueResolved
        {
            get { return _keyTipValueResolved; }
            set { _keyTipValueResolved = value; }
        }

        Point IKeyTipProvider.KeyTipLocation
        {
            get
            {
                UIElement root = Application.Current.RootVisual;
                if (root == null || this.ActualWidth == 0)
                    return new Point();

                Point location = this.TransformToVisual(root).Transform(new Point(0, 0));
                location.X += this.ActualWidth / 2;
                location.Y += this.ActualHeight / 2;
                return location;
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            get { return '\0'; }
        }

        UIElement IKeyTipProvider.AdornedElement
        {
            get { return this; }
        }

        char IKeyTipProvider.DefaultPrefix
        {
            get { return 'F'; }
        }

        bool IKeyTipProvider.CanAutoGenerateKeyTip
        {
            get { return true; }
        }

        #endregion //IKeyTipProvider Members

        #region IKeyTipContainer Members

        bool IKeyTipContainer.Deactivate()
        {
            this.IsOpen = false;
            return true;
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
            if (!this.IsOpen)
                return providers.ToArray();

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

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return false; }
        }

        #endregion //IKeyTipContainer Members
    }
}
