/*
 * Hosts a backstage-style application menu: items added to BackStage are registered, tab tools are
 * bound to this menu, and the navigation panel is rebuilt on every collection change. Template
 * parts are looked up in OnApplyTemplate, where the single shared content area is placed in the
 * content site and the list is rebuilt, since it cannot be built before the panel exists. Each
 * opening selects the initial or first tab through its IsSelected and sizes the root to the host's
 * content. SelectedTab copies the chosen tab's template and content into the shared content area,
 * and key tips come from the navigation panel's children.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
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
    [TemplatePart(Name = "BackStageRoot", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "NavigationPanel", Type = typeof(Panel))]
    [TemplatePart(Name = "BackStageContentAreaSite", Type = typeof(ContentControl))]
    public class XamRibbonApplicationMenu2010 : ApplicationMenuBase
    {
        #region Member Variables

        private readonly BackStageItemCollection _backStage = new BackStageItemCollection();
        /// <summary>
        /// Created once and kept across template changes; each applied template gets this same
        /// control in its content site.
        /// </summary>
        private readonly KeyTipProvidingContentControl _backStageContentArea = new KeyTipProvidingContentControl();
        private Office2010ApplicationMenuTabTool _selectedTab;
        private FrameworkElement _backStageRoot;
        private Panel _navigationPanel;
        private ContentControl _contentAreaSite;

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

        /// <summary>
        /// The tab whose content is shown. Selecting a tab tool sets it; the other tabs then unselect.
        /// </summary>
        public Office2010ApplicationMenuTabTool SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                // An unchanged value returns early, so re-setting the same tab neither resets the
                // content area nor raises a change notice.
                if (_selectedTab == value)
                    return;

                _selectedTab = value;
                // IsSelected is set only when it is false, so a tab that is already selected is
                // not assigned again.
                if (value != null && !value.IsSelected)
                    value.IsSelected = true;

                // A null tab clears both the template and the content, leaving the area empty.
                _backStageContentArea.ContentTemplate = value != null ? value.ContentTemplate : null;
                _backStageContentArea.Content = value != null ? value.Content : null;
                this.OnPropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// The tab selected each time the menu opens; the first tab when not set.
        /// </summary>
        public Office2010ApplicationMenuTabTool InitialSelectedTab { get; set; }

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(XamRibbonApplicationMenu2010), new PropertyMetadata("File"));

        /// <summary>The text of the menu's button.</summary>
        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        #endregion //Properties

        #region Overrides

        public override void OnApplyTemplate()
        {
            // The shared content area is taken out of the old site first, because an element can
            // have only one parent and the new site could not host it otherwise.
            if (_contentAreaSite != null)
                _contentAreaSite.Content = null;

            base.OnApplyTemplate();

            _backStageRoot = this.GetTemplateChild("BackStageRoot") as FrameworkElement;
            _navigationPanel = this.GetTemplateChild("NavigationPanel") as Panel;
            _contentAreaSite = this.GetTemplateChild("BackStageContentAreaSite") as ContentControl;

            if (_contentAreaSite != null)
                _contentAreaSite.Content = _backStageContentArea;

            // Rebuilt here because any earlier build found no panel and did nothing.
            this.BuildToolControls();
        }

        protected override void OnIsOpenChanged(bool open)
        {
            if (!open)
                return;

            // With no InitialSelectedTab, the first tab tool in collection order is used: for
            // items [button, separator, tabA, tabB] that is tabA. With no tab at all, nothing is
            // selected and SelectedTab keeps its previous value.
            Office2010ApplicationMenuTabTool tab = this.InitialSelectedTab;
            if (tab == null)
            {
                foreach (IRibbonBackStageItem item in _backStage)
                {
                    tab = item as Office2010ApplicationMenuTabTool;
                    if (tab != null)
                        break;
                }
            }
            if (tab != null)
                tab.IsSelected = true;

            // The size is taken only when the menu opens, so a later resize of the host is not
            // followed until the next opening.
            this.SizeBackStage();
        }

        protected override IEnumerable Tools
        {
            get { return _backStage; }
        }

        protected override string KeyTipCaption
        {
            get { return this.Caption; }
        }

        #endregion //Overrides

        #region Private Methods

        /// <summary>
        /// Fills the navigation list: a tab control per tab tool, a tool control for the other items.
        /// </summary>
        protected override void BuildToolControls()
        {
            if (_navigationPanel == null)
                return;

            // The whole list is recreated on each call, so a single added item rebuilds every
            // control.
            _navigationPanel.Children.Clear();

            foreach (IRibbonBackStageItem item in _backStage)
            {
                Office2010ApplicationMenuTabTool tab = item as Office2010ApplicationMenuTabTool;
                if (tab != null)
                {
                    // Tabs get their control from ResolveToolControl. Other RibbonToolBase items
                    // get GetToolControl with the application-menu location, and items of any
                    // other type are skipped.
                    if (tab.ApplicationMenu != this)
                        tab.ApplicationMenu = this;
                    _navigationPanel.Children.Add(tab.ResolveToolControl());
                    continue;
                }

                RibbonToolBase tool = item as RibbonToolBase;
                if (tool != null)
                {
                    // The ribbon is reassigned on every build, so the tools follow the menu's
                    // current Ribbon.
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
            if (_backStageRoot == null)
                return;

            _backStageRoot.Width = Application.Current.Host.Content.ActualWidth;
            _backStageRoot.Height = Application.Current.Host.Content.ActualHeight;
        }

        private void BackStage_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Old items are unregistered before new ones are registered, so a replace action runs
            // both steps in that order.
            this.Register(e.OldItems, false);
            this.Register(e.NewItems, true);

            if (e.NewItems != null)
            {
                foreach (IRibbonBackStageItem item in e.NewItems)
                {
                    Office2010ApplicationMenuTabTool tab = item as Office2010ApplicationMenuTabTool;
                    // Binding tabs here as well means they know this menu even while no template
                    // has been applied and BuildToolControls returns early.
                    if (tab != null && tab.ApplicationMenu != this)
                        tab.ApplicationMenu = this;
                }
            }

            this.BuildToolControls();
        }

        protected override IKeyTipProvider[] GetItemKeyTipProviders()
        {
            // The providers keep the panel's child order, which is the BackStage order. Before a
            // template is applied, the result is an empty array.
            List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
            if (_navigationPanel == null)
                return providers.ToArray();

            foreach (UIElement child in _navigationPanel.Children)
            {
                IKeyTipProvider provider = child as IKeyTipProvider;
                if (provider != null)
                    providers.Add(provider);
            }

            return providers.ToArray();
        }

        #endregion //Private Methods
    }
}
