/*
 * Displays the ribbon's tab strip and the groups of the selected tab, keeping SelectedTab and
 * SelectedIndex in step with each other and with the ribbon's tab collections. SelectedIndex is
 * one combined index: the regular tabs come first, then the tabs of each visible contextual tab,
 * in order. Setting Ribbon subscribes to its tab collections and to IsMinimized, and every
 * collection change rebuilds the tab panel and re-checks the selection. While the ribbon is
 * minimized, the group area moves from its template panel into a popup. The popup opens when a tab
 * is selected and closes when SelectedTab becomes null, for example after a click anywhere outside
 * this control's tabs. Template parts are optional, and the work that needs a missing part is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Collections;
using System.Collections.Specialized;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// Within this class PropertyChanged is raised only for SelectedTab, after its dependency
    /// property callback has run.
    /// </summary>
    public class RibbonTabControl : Control, INotifyPropertyChanged
    {
        #region Private members

        /// <summary>
        /// Its Owner points back to this control and is cleared again in ResetTemplate.
        /// </summary>
        RibbonTabItemPanel _panel;
        XamRibbon _ribbon;
        /// <summary>
        /// Child of _groupAreaPanel while the ribbon is expanded, and Child of _groupAreaPopup
        /// while it is minimized.
        /// </summary>
        FrameworkElement _groupArea;
        Popup _groupAreaPopup;
        Panel _groupAreaPanel;
        /// <summary>
        /// Refilled by OnSelectedTabChanged with one control per group of the selected tab.
        /// </summary>
        RibbonGroupPanel _groupsPanel;
        HorizontalRibbonScrollViewer _groupScrollViewer;
        HorizontalRibbonScrollViewer _tabScrollViewer;
        #endregion

        #region Constructor
        public RibbonTabControl()
        {
            this.DefaultStyleKey = typeof(RibbonTabControl);
            // Loaded and Unloaded add and remove the application-wide click handler that closes
            // the minimized group popup.
            this.Loaded += new RoutedEventHandler(RibbonTabControl_Loaded);
            this.Unloaded += new RoutedEventHandler(RibbonTabControl_Unloaded);
        }
        #endregion //Constructor
        #region Base class overrides
 
        public override void OnApplyTemplate()
        {
            // Clears the children and Owner of the previous template's parts before the new parts
            // are looked up.
            ResetTemplate();
            _panel = GetTemplateChild("TabPanel") as RibbonTabItemPanel;
            if (_panel != null)
            {
                _panel.Owner = this;
            }

            _groupAreaPopup = GetTemplateChild("Popup") as Popup;
            _groupArea = GetTemplateChild("GroupArea") as FrameworkElement;
            _groupAreaPanel = GetTemplateChild("GroupAreaPanel") as Panel;
            _groupsPanel = GetTemplateChild("GroupsPanel") as RibbonGroupPanel;
            // Runs once the group-area parts are known, so a ribbon that is already minimized gets
            // its group area moved into the popup.
            InvalidateMinimizedState();

            _groupScrollViewer = GetTemplateChild("GroupScrollViewer") as HorizontalRibbonScrollViewer;
            _tabScrollViewer = GetTemplateChild("TabScrollViewer") as HorizontalRibbonScrollViewer;

            // Fills the new groups panel with the groups of the current selection.
            OnSelectedTabChanged();
        }


        #endregion //Base class overrides

        #region Public/Internal properties

        public XamRibbon Ribbon
        {
            get
            {
                return this._ribbon;
            }
            // The old ribbon's handlers are removed first, so its events no longer reach this
            // control after it is replaced.
            protected internal set
            {
                if (_ribbon != null)
                {
                    _ribbon.PropertyChanged -= new PropertyChangedEventHandler(Ribbon_PropertyChanged);
                    _ribbon.Tabs.CollectionChanged -= new NotifyCollectionChangedEventHandler(Tabs_CollectionChanged);
                    _ribbon.ContextualTabs.CollectionChanged -= new NotifyCollectionChangedEventHandler(ContextualTabs_CollectionChanged);
                    _ribbon.ContextualTabs.ItemPropertyChanged -= new EventHandler<ItemPropertyChangedEventArgs<XamRibbonContextualTab>>(ContextualTabs_ItemPropertyChanged);
                }
                _ribbon = value;
                if (_ribbon != null)
                {
                    _ribbon.PropertyChanged += new PropertyChangedEventHandler(Ribbon_PropertyChanged);
                    _ribbon.Tabs.CollectionChanged += new NotifyCollectionChangedEventHandler(Tabs_CollectionChanged);
                    foreach (XamRibbonTabItem tab in Ribbon.Tabs)
                    {
                        tab.TabControl = this;
                    }
                    // Called after each regular tab points back to this control, so a default tab
                    // can be selected.
                    EnsureSelectedTab();
                    _ribbon.ContextualTabs.CollectionChanged += new NotifyCollectionChangedEventHandler(ContextualTabs_CollectionChanged);
                    _ribbon.ContextualTabs.ItemPropertyChanged += new EventHandler<ItemPropertyChangedEventArgs<XamRibbonContextualTab>>(ContextualTabs_ItemPropertyChanged);
                }
                // When value is null, nothing happens here because InvalidateMinimizedState
                // requires a ribbon.
                InvalidateMinimizedState();
            }
        }

        /// <summary>
        /// Null before a template is applied or when the template has no "GroupsPanel" part.
        /// </summary>
        public RibbonGroupPanel GroupsPanel
        {
            get
            {
                return this._groupsPanel;
            }
        }

        public HorizontalRibbonScrollViewer TabScrollViewer
        {
            get
            {
                return this._tabScrollViewer;
            }
        }

        #endregion //Public/Internal properties

        #region Dependency Properties

        /// <summary>
        /// Combined index; -1 means no tab. For example, with 3 regular tabs and one visible
        /// contextual tab holding 2 tabs, index 4 is the second contextual tab.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)this.GetValue(SelectedIndexProperty); }
            set { this.SetValue(SelectedIndexProperty, value); }
        }

        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex",
            typeof(int),
            typeof(RibbonTabControl),
            new PropertyMetadata(SelectedIndexChanged));

        /// <summary>
        /// Maps the new index to a tab and selects it. Either SelectedIndex is reset to -1, or
        /// EnsureSelectedIndex rewrites it from the tab that ends up selected. It reads
        /// tabControl.Ribbon.Tabs, so Ribbon is expected to be set.
        /// </summary>
        private static void SelectedIndexChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonTabControl tabControl = (RibbonTabControl)obj;

            int newIndex = (int)e.NewValue;
            RibbonTabItemCollection tabs = tabControl.Ribbon.Tabs;

            // count of all tabs
            int tabCount = tabs.Count;
            // Tabs of hidden contextual tabs are left out, both from tabCount and from this list,
            // so the combined index only counts visible ones.
            List<XamRibbonTabItem> contextualTabs = new List<XamRibbonTabItem>();
            foreach (XamRibbonContextualTab contextual in tabControl.Ribbon.ContextualTabs)
            {
                if (contextual.IsVisible)
                {
                    tabCount += contextual.Tabs.Count;
                    contextualTabs.AddRange(contextual.Tabs);
                }
            }

            if (newIndex > -1)
            {
                // this is a regular tab
                if (newIndex < tabs.Count)
                {
                    XamRibbonTabItem tabToSelect = tabs[newIndex];

                    // For example, moving from old index 1 to new index 2 when tab 2 is collapsed
                    // selects tab 3, if there is one.
                    int increment = (int)e.NewValue - (int)e.OldValue;
                    // increment can be -1 or 1
                    // if the selected tab is different than the tab at that index, selected it
                    if (tabControl.SelectedTab != tabToSelect && tabToSelect.Visibility != Visibility.Collapsed)
                    {
                        tabControl.SelectedTab = tabToSelect;
                    }
                    // if the selected tab is the same as the tab at that index and is hidden, then
                    // select in the up or down direction one that is
                    else if (tabToSelect.Visibility == Visibility.Collapsed && ((newIndex + increment) > -1 && (newIndex + increment) < tabs.Count))
                    {
                        tabControl.SelectedTab = tabs[newIndex + increment];
                    }
                }
                else if (newIndex < tabCount)
                {
                    // Converts to a position in contextualTabs. With 3 regular tabs, combined
                    // index 4 becomes 1, the second contextual tab in the list.
                    newIndex -= tabs.Count;
                    XamRibbonTabItem tabToSelect = contextualTabs[newIndex];
                    if (tabControl.SelectedTab != tabToSelect)
                    {
                        tabControl.SelectedTab = tabToSelect;
                    }
                }
            }

            // An index that selected nothing drops to -1, which re-enters this callback with -1.
            // Otherwise the index is rewritten from SelectedTab; for example, an index past
            // tabCount reverts to the index of the tab that is still selected.
            if (tabControl.SelectedTab == null && newIndex != -1)
            {
                tabControl.SelectedIndex = -1;
            }
            else
            {
                tabControl.EnsureSelectedIndex();
            }
        }

        public XamRibbonTabItem SelectedTab
        {
            get { return (XamRibbonTabItem)this.GetValue(SelectedTabProperty); }
            set { this.SetValue(SelectedTabProperty, value); }
        }

        public static readonly DependencyProperty SelectedTabProperty = DependencyProperty.Register(
            "SelectedTab",
            typeof(XamRibbonTabItem),
            typeof(RibbonTabControl),
            new PropertyMetadata(SelectedTabChanged));

        /// <summary>
        /// Clears IsSelected on the old tab and sets it on the new one. While minimized, it opens
        /// the popup for a tab and closes it for null. It then re-syncs the index, rebuilds the
        /// groups and notifies listeners.
        /// </summary>
        private static void SelectedTabChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonTabControl tabControl = (RibbonTabControl)obj;
            XamRibbonTabItem oldSelectedItem = e.OldValue as XamRibbonTabItem;
            if (oldSelectedItem != null)
            {
                oldSelectedItem.IsSelected = false;
            }
            XamRibbonTabItem newSelectedTab = e.NewValue as XamRibbonTabItem;
            if (newSelectedTab != null)
            {
                // Only written when false, so a tab that is already marked selected is not set
                // again.
                if (newSelectedTab.IsSelected == false)
                {
                    newSelectedTab.IsSelected = true;
                }
                if (tabControl.Ribbon != null && tabControl.Ribbon.IsMinimized==true)
                {
                    tabControl.DisplayGroupArea();
                }
            }
            else
            {
                if (tabControl.Ribbon != null && tabControl.Ribbon.IsMinimized==true)
                {
                    tabControl.HideGroupArea();
                }
            }
            // The re-entered SelectedIndexChanged finds this same tab at the new index and does
            // not set SelectedTab again.
            tabControl.EnsureSelectedIndex();
            tabControl.OnSelectedTabChanged();
            tabControl.OnPropertyChanged("SelectedTab");
        }

        internal RibbonTabItemPanel TabItemPanel
        {
            get { return _panel; }
        }
        #endregion //Dependency Properties

        #region Methods

        /// <summary>
        /// Does nothing without a groups panel. With no selected tab, the panel is only emptied.
        /// Otherwise it holds each group's control from ResolveGroupControl, and the group scroll
        /// resets to 0.
        /// </summary>
        protected internal virtual void OnSelectedTabChanged()
        {
            if (this._groupsPanel != null)
            {
                this._groupsPanel.Children.Clear();
                if (SelectedTab != null)
                {
                    foreach (XamRibbonGroup group in SelectedTab.Groups)
                    {
                        this._groupsPanel.Children.Add(SelectedTab.ResolveGroupControl(group));
                    }
                    this._groupsPanel.InvalidateMeasure();
                    if (this._groupScrollViewer != null)
                    {
                        this._groupScrollViewer.ScrollPosition = 0;
                        this._groupScrollViewer.InvalidateMeasure();
                    }
                    EnsureVisualState();
                }
            }
        }

        /// <summary>
        /// Acts in two cases: nothing is selected on an expanded ribbon, or the selected tab
        /// belongs to a contextual tab that is now hidden. It picks the first regular tab, or else
        /// the first tab of the first visible contextual tab that has tabs. It selects through the
        /// tab's IsSelected, not SelectedTab, and changes nothing when neither kind of tab exists.
        /// </summary>
        protected internal void EnsureSelectedTab()
        {
            // A minimized ribbon is left without a selection, which matches
            // InvalidateMinimizedState clearing SelectedTab on minimize.
            if ((this.SelectedTab == null && this.Ribbon != null && this.Ribbon.IsMinimized==false) ||
                (this.SelectedTab != null && this.SelectedTab.ContextualTab != null && this.SelectedTab.ContextualTab.IsVisible == false))
            {
                if (this.Ribbon.Tabs.Count > 0)
                {
                    this.Ribbon.Tabs[0].IsSelected = true;
                }
                else
                {
                    RibbonContextualTabCollection contextuals = this.Ribbon.ContextualTabs;
                    foreach (XamRibbonContextualTab contextual in contextuals)
                    {
                        if (contextual.IsVisible == true && contextual.Tabs.Count > 0)
                        {
                            contextual.Tabs[0].IsSelected = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses "Selected" when the selected tab is contextual and "Normal" for a regular tab, and
        /// leaves the state alone when nothing is selected.
        /// </summary>
        protected internal void EnsureVisualState()
        {
            if (SelectedTab != null)
            {
                if (SelectedTab.ContextualTab != null)
                {
                    VisualStateManager.GoToState(this, "Selected", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Normal", true);
                }
            }
        }

        /// <summary>
        /// Also detaches the width tracking added by DisplayGroupArea. Removing a handler that was
        /// never added has no effect.
        /// </summary>
        protected internal void HideGroupArea()
        {
            if (this.Ribbon != null && this._groupAreaPopup != null)
            {
                this._groupAreaPopup.IsOpen = false;
                LayoutUpdated -= new EventHandler(RibbonTabControl_LayoutUpdated);
            }
        }

        /// <summary>
        /// Computes the combined index of SelectedTab. For example, with 3 regular tabs and a
        /// visible contextual tab holding 2 tabs, the second tab of the next visible contextual tab
        /// gets 3 + 2 + 1 = 6. If the tab is in no visible contextual tab, SelectedIndex keeps its
        /// value.
        /// </summary>
        protected internal void EnsureSelectedIndex()
        {
            int index = this.Ribbon.Tabs.IndexOf(SelectedTab);
            if (index != -1)
            {
                if (this.SelectedIndex != index)
                {
                    this.SelectedIndex = index;
                }
            }
            else
            {
                RibbonContextualTabCollection contextuals = this.Ribbon.ContextualTabs;
                int offset = this.Ribbon.Tabs.Count;
                foreach (XamRibbonContextualTab contextual in contextuals)
                {
                    if (contextual.IsVisible == true)
                    {
                        if (contextual.Tabs.Contains(this.SelectedTab))
                        {
                            index = offset + contextual.Tabs.IndexOf(this.SelectedTab);
                            if (this.SelectedIndex != index)
                            {
                                this.SelectedIndex = index;
                            }
                            break;
                        }
                        else
                        {
                            offset += contextual.Tabs.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called on every change to the tabs, the contextual tabs or a contextual tab's
        /// properties. After clearing the panel it re-checks the selection, for example when a
        /// contextual tab has just been hidden.
        /// </summary>
        private void InvalidatePanel()
        {
            if (this._panel != null)
            {
                this._panel.Children.Clear();
                this._panel.InvalidateMeasure();
            }
            this.EnsureSelectedTab();
        }

        /// <summary>
        /// Requires a laid-out control, the parts and a closed popup; the IsOpen check keeps the
        /// LayoutUpdated handler from being added twice. For example, with a panel 800 wide and
        /// margins of 5 and 5, the popup is 800 and the group area 790.
        /// </summary>
        private void DisplayGroupArea()
        {
            if (this.ActualWidth != 0 && this.ActualHeight != 0 &&
                this.Ribbon != null && _groupAreaPopup != null && 
                !_groupAreaPopup.IsOpen &&
                _groupAreaPanel != null)
            {
                this._groupAreaPopup.Width=this._groupAreaPanel.ActualWidth;
                // this is the width that it gets set to after it's measured
                this._groupArea.Width = this._groupAreaPanel.ActualWidth - this._groupArea.Margin.Right - this._groupArea.Margin.Left;
                // make sure when the ribbon resizes, that we're adjusting the popup's width
                LayoutUpdated += new EventHandler(RibbonTabControl_LayoutUpdated);
                _groupAreaPopup.IsOpen = true;
            }
        }

        /// <summary>
        /// Follows ribbon resizes while the popup is open, and writes each width only when it
        /// differs from the panel-derived value.
        /// </summary>
        void RibbonTabControl_LayoutUpdated(object sender, EventArgs e)
        {
            if(this._groupAreaPopup.Width != this._groupAreaPanel.ActualWidth)
            {
                this._groupAreaPopup.Width = this._groupAreaPanel.ActualWidth;
            }
            if (this._groupArea.Width != this._groupAreaPanel.ActualWidth - this._groupArea.Margin.Right - this._groupArea.Margin.Left)
            {
                this._groupArea.Width = this._groupAreaPanel.ActualWidth - this._groupArea.Margin.Right - this._groupArea.Margin.Left;
            }
        }

        /// <summary>
        /// Needs the ribbon and all three group-area parts. Minimizing moves the group area into
        /// the popup and clears the selection, so the popup stays closed until a tab is chosen.
        /// Expanding closes the popup and puts the group area back into the panel. The Contains
        /// checks keep repeated calls from moving the element or hooking the click handler twice.
        /// </summary>
        private void InvalidateMinimizedState()
        {
            if (this.Ribbon != null && this._groupArea != null && this._groupAreaPanel != null && this._groupAreaPopup != null)
            {
                if (this.Ribbon.IsMinimized)
                {
                    if (this._groupAreaPanel.Children.Contains(_groupArea))
                    {
                        // An element can have only one parent, so it must leave the panel before
                        // it becomes the popup's Child.
                        this._groupAreaPanel.Children.Remove(_groupArea);
                        this._groupArea.MouseLeftButtonDown += new MouseButtonEventHandler(GroupArea_MouseLeftButtonDown);
                    }
                    this._groupAreaPopup.Child = _groupArea;
                    this._groupAreaPopup.Width = this._groupAreaPanel.ActualWidth;
                    this._groupAreaPopup.Height = _groupArea.ActualHeight;
                    // have to call measure to get the initial size to be calculated correctly
                    this._groupArea.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    // make sure that no tab is selected
                    SelectedTab = null;
                }
                else
                {
                    HideGroupArea();
                    this._groupAreaPopup.Child = null;
                    if (!this._groupAreaPanel.Children.Contains(this._groupArea))
                    {
                        this._groupAreaPanel.Children.Add(_groupArea);
                        this._groupArea.MouseLeftButtonDown -= GroupArea_MouseLeftButtonDown;
                    }
                    // this is set again in DisplayGroupArea
                    this._groupArea.Width = Double.NaN;
                }
            }
        }

        /// <summary>
        /// Registered on the root visual with handledEventsToo, so it sees clicks that other
        /// elements have already handled. It walks up the visual parents of the clicked element. It
        /// keeps the selection only when it finds a tab owned by this control; otherwise
        /// SelectedTab becomes null, and SelectedTabChanged closes the popup.
        /// </summary>
        void RootVisual_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(this.Ribbon!=null && this.Ribbon.IsMinimized)
            {
                // if we've clicked within a XamRibbonTabItem of this tabcontrol, then don't unselect anything
                DependencyObject originalSource = e.OriginalSource as DependencyObject;
                while (originalSource != null)
                {
                    XamRibbonTabItem tab = originalSource as XamRibbonTabItem;
                    if (tab != null)
                    {
                        // click was on a tab of this control, don't hide group area
                        if (tab.TabControl == this)
                        {
                            return;
                        }
                    }
                    originalSource = VisualTreeHelper.GetParent(originalSource);
                }
                // it was not on a tab of this control, so  set the selected tab to null
                SelectedTab = null;
            }
        }

        /// <summary>
        /// The fields are not cleared here; OnApplyTemplate assigns them again straight afterwards.
        /// </summary>
        internal void ResetTemplate()
        {
            if (_panel != null)
            {
                _panel.Owner = null;
                _panel.Children.Clear();
            }
            if (_groupAreaPopup != null)
            {
                _groupAreaPopup.Child = null;
            }
            if (_groupAreaPanel != null)
            {
                _groupAreaPanel.Children.Clear();
            }
            if (_groupsPanel != null)
            {
                _groupsPanel.Children.Clear();
            }
        }

        /// <summary>
        /// When the selected tab is removed, the tab now at its index is selected, or the previous
        /// one if it was the last. For example, removing index 3 of 4 tabs leaves Count 3, which
        /// equals the index, so Tabs[2] is picked. Removing index 1 picks the tab formerly at index
        /// 2.
        /// </summary>
        private void Tabs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidatePanel();
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (XamRibbonTabItem tab in e.OldItems)
                {
                    if (tab == this.SelectedTab)
                    {
                        // this part of the template may have been collapsed, if so then don't worry about it
                        if (this._groupsPanel != null)
                        {
                            this._groupsPanel.Children.Clear();
                            this._groupsPanel.InvalidateMeasure();
                        }
                        if (this.Ribbon.Tabs.Count > 0)
                        {
                            this.SelectedTab = this.Ribbon.Tabs.Count == e.OldStartingIndex ? this.Ribbon.Tabs[e.OldStartingIndex - 1] : this.Ribbon.Tabs[e.OldStartingIndex];
                        }
                        // Only the first removed item that matches the selection is handled.
                        break;
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (this._groupsPanel != null)
                {
                    this._groupsPanel.Children.Clear();
                    this._groupsPanel.InvalidateMeasure();
                }
            }
            if (this._tabScrollViewer != null)
            {
                this._tabScrollViewer.ScrollPosition = 0;
                this._tabScrollViewer.InvalidateMeasure();
            }
            // With no regular tabs left, the selection is cleared even if it was a contextual tab.
            if (this.Ribbon.Tabs.Count == 0)
            {
                this.SelectedTab = null;
            }
        }

        /// <summary>
        /// Unlike regular tab changes, this leaves the groups panel and the current selection to
        /// InvalidatePanel.
        /// </summary>
        private void ContextualTabs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidatePanel();
            if (this._tabScrollViewer != null)
            {
                this._tabScrollViewer.ScrollPosition = 0;
                this._tabScrollViewer.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Through InvalidatePanel and EnsureSelectedTab, a contextual tab that is hidden here
        /// loses the selection to another tab.
        /// </summary>
        private void ContextualTabs_ItemPropertyChanged(object sender, ItemPropertyChangedEventArgs<XamRibbonContextualTab> e)
        {
            InvalidatePanel();
        }

        private void Ribbon_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsMinimized")
            {
                // Moves the group area first; EnsureSelectedTab then reselects a tab when the
                // ribbon expands, since minimizing cleared the selection.
                InvalidateMinimizedState();
                EnsureSelectedTab();
            }
        }

        /// <summary>
        /// Hooked only while the group area lives in the popup, so that clicks inside it close the
        /// ribbon's open drop-down menus.
        /// </summary>
        private void GroupArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Ribbon != null)
            {
                this.Ribbon.CloseAllOpenDropwDownMenus();
            }
        }

        private void RibbonTabControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate for the same method and instance matches the one that was added.
            Application.Current.RootVisual.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
        }

        private void RibbonTabControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding leaves only one registration when Loaded is raised more than
            // once; true passes handledEventsToo.
            Application.Current.RootVisual.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
            Application.Current.RootVisual.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown), true);
        }
        #endregion //Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        } 

        #endregion
    }
}
