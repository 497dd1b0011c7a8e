using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using Infragistics.Controls.Menus.Primitives;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// The Office 2010 style application menu (the backstage): its button opens a view over the
    /// application with the <see cref="BackStage"/> items listed on the left (tabs, buttons,
    /// separators) and the selected tab's content on the right.
    /// </summary>
    [ContentProperty("BackStage")]
    [TemplatePart(Name = "ApplicationMenuButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "BackStageRoot", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "NavigationPanel", Type = typeof(Panel))]
    [TemplatePart(Name = "BackStageContentAreaSite", Type = typeof(ContentControl))]
    public class XamRibbonApplicationMenu2010 : Control, IKeyTipProvider, IKeyTipContainer, INotifyPropertyChanged
    {
        #region Member Variables

        private readonly BackStageItemCollection _backStage = new BackStageItemCollection();
        private readonly KeyTipProvidingContentControl _backStageContentArea = new KeyTipProvidingContentControl();
        private XamRibbon _ribbon;
        private Office2010ApplicationMenuTabTool _selectedTab;
        private ButtonBase _button;
        private Popup _popup;
        private FrameworkElement _backStageRoot;
        private Panel _navigationPanel;
        private ContentControl _contentAreaSite;
        private string _keyTipValueResolved;

        #endregion //Member Variables

        public XamRibbonApplicationMenu2010()
        {
            this.DefaultStyleKey = typeof(XamRibbonApplicationMenu2010);
            _backStage.CollectionChanged += this.BackStage_CollectionChanged;
        }

        #region Properties

        /// <summary>The items of the navigation list.</summary>
        public BackStageItemCollection BackStage
        {
            get { return _backStage; }
        }

        /// <summary>
        /// Shows the selected tab's content; the key tips of that content come from here.
        /// </summary>
        public KeyTipProvidingContentControl BackStageContentArea
        {
            get { return _backStageContentArea; }
        }

        public XamRibbon Ribbon
        {
            get { return _ribbon; }
            internal set
            {
                if (_ribbon == value)
                    return;

                if (_ribbon != null)
                    foreach (IRibbonBackStageItem item in _backStage)
                        this.Unregister(item);

                _ribbon = value;

                if (_ribbon != null)
                    foreach (IRibbonBackStageItem item in _backStage)
                        this.Register(item);

                this.BuildNavigation();
            }
        }

        /// <summary>
        /// The tab whose content is shown. Selecting a tab tool sets it; the other tabs then unselect.
        /// </summary>
        public Office2010ApplicationMenuTabTool SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (_selectedTab == value)
                    return;

                _selectedTab = value;
                if (value != null && !value.IsSelected)
                    value.IsSelected = true;

                _backStageContentArea.ContentTemplate = value != null ? value.ContentTemplate : null;
                _backStageContentArea.Content = value != null ? value.Content : null;
                this.OnPropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// The tab selected each time the menu opens; the first tab when not set.
        /// </summary>
        public Office2010ApplicationMenuTabTool InitialSelectedTab { get; set; }

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(Uri), typeof(XamRibbonApplicationMenu2010), null);

        public Uri Image
        {
            get { return (Uri)this.GetValue(ImageProperty); }
            set { this.SetValue(ImageProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(XamRibbonApplicationMenu2010), new PropertyMetadata("File"));

        /// <summary>The text of the menu's button.</summary>
        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty KeyTipProperty = DependencyProperty.Register("KeyTip", typeof(string), typeof(XamRibbonApplicationMenu2010), new PropertyMetadata("F"));

        public string KeyTip
        {
            get { return (string)this.GetValue(KeyTipProperty); }
            set { this.SetValue(KeyTipProperty, value); }
        }

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(XamRibbonApplicationMenu2010), new PropertyMetadata(IsOpenChanged));

        /// <summary>Whether the backstage is shown.</summary>
        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        private static void IsOpenChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamRibbonApplicationMenu2010 menu = (XamRibbonApplicationMenu2010)obj;
            bool open = (bool)e.NewValue;

            if (open)
            {
                if (menu.Ribbon != null)
                    menu.Ribbon.CloseAllOpenDropwDownMenus();

                Office2010ApplicationMenuTabTool tab = menu.InitialSelectedTab;
                if (tab == null)
                {
                    foreach (IRibbonBackStageItem item in menu._backStage)
                    {
                        tab = item as Office2010ApplicationMenuTabTool;
                        if (tab != null)
                            break;
                    }
                }
                if (tab != null)
                    tab.IsSelected = true;

                menu.SizeBackStage();
            }

            if (menu._popup != null)
                menu._popup.IsOpen = open;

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
            if (_contentAreaSite != null)
                _contentAreaSite.Content = null;

            base.OnApplyTemplate();

            _button = this.GetTemplateChild("ApplicationMenuButton") as ButtonBase;
            _popup = this.GetTemplateChild("Popup") as Popup;
            _backStageRoot = this.GetTemplateChild("BackStageRoot") as FrameworkElement;
            _navigationPanel = this.GetTemplateChild("NavigationPanel") as Panel;
            _contentAreaSite = this.GetTemplateChild("BackStageContentAreaSite") as ContentControl;

            if (_button != null)
                _button.Click += this.Button_Click;
            if (_popup != null)
            {
                _popup.Closed += this.Popup_Closed;
                _popup.IsOpen = this.IsOpen;
            }
            if (_contentAreaSite != null)
                _contentAreaSite.Content = _backStageContentArea;

            this.BuildNavigation();
        }

        #endregion //Overrides

        #region Private Methods

        private void Register(IRibbonBackStageItem item)
        {
            IRibbonGroupItem groupItem = item as IRibbonGroupItem;
            if (groupItem != null)
                _ribbon.RegisterTool(groupItem);
        }

        private void Unregister(IRibbonBackStageItem item)
        {
            IRibbonGroupItem groupItem = item as IRibbonGroupItem;
            if (groupItem != null)
                _ribbon.UnregisterTool(groupItem);
        }

        /// <summary>
        /// Fills the navigation list: a tab control per tab tool, a tool control for the other items.
        /// </summary>
        private void BuildNavigation()
        {
            if (_navigationPanel == null)
                return;

            _navigationPanel.Children.Clear();

            foreach (IRibbonBackStageItem item in _backStage)
            {
                Office2010ApplicationMenuTabTool tab = item as Office2010ApplicationMenuTabTool;
                if (tab != null)
                {
                    if (tab.ApplicationMenu != this)
                        tab.ApplicationMenu = this;
                    _navigationPanel.Children.Add(tab.ResolveToolControl());
                    continue;
                }

                RibbonToolBase tool = item as RibbonToolBase;
                if (tool != null)
                {
                    tool.Ribbon = this.Ribbon;
                    RibbonToolBaseControl control = tool.GetToolControl();
                    control.Location = ToolLocation.ApplicationMenu2010;
                    _navigationPanel.Children.Add(control);
                }
            }
        }

        /// <summary>
        /// The backstage covers the application's content.
        /// </summary>
        private void SizeBackStage()
        {
            if (_backStageRoot == null || Application.Current == null || Application.Current.Host == null || Application.Current.Host.Content == null)
                return;

            _backStageRoot.Width = Application.Current.Host.Content.ActualWidth;
            _backStageRoot.Height = Application.Current.Host.Content.ActualHeight;
        }

        private void BackStage_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_ribbon != null)
            {
                if (e.OldItems != null)
                    foreach (IRibbonBackStageItem item in e.OldItems)
                        this.Unregister(item);
                if (e.NewItems != null)
                    foreach (IRibbonBackStageItem item in e.NewItems)
                        this.Register(item);
            }

            if (e.NewItems != null)
            {
                foreach (IRibbonBackStageItem item in e.NewItems)
                {
                    Office2010ApplicationMenuTabTool tab = item as Office2010ApplicationMenuTabTool;
                    if (tab != null && tab.ApplicationMenu != this)
                        tab.ApplicationMenu = this;
                }
            }

            this.BuildNavigation();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.IsOpen = !this.IsOpen;
        }

        private void Popup_Closed(object sender, EventArgs e)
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
            get { return this.Caption ?? string.Empty; }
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
            if (!this.IsOpen || _navigationPanel == null)
                return providers.ToArray();

            foreach (UIElement child in _navigationPanel.Children)
            {
                IKeyTipProvider provider = child as IKeyTipProvider;
                if (provider != null)
                    providers.Add(provider);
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
