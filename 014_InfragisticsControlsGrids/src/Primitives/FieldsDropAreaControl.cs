/*
 * Hosts the field headers of one pivot grid area as an items control whose containers are
 * FieldItemControl instances, each tagged with this control as its Owner. Assigning Grid
 * subscribes to its PropertyChanged and builds a ResizingFrame that drives column resizing through
 * the IResizable members, which scale every row-panel column together. OnApplyTemplate rebinds the
 * optional scroll viewer and repeat buttons, and ScrollWidth mirrors the viewer's scrollable width
 * to show or hide the horizontal scroll bar. Drag sources and their event triggers are stripped
 * from containers when they are cleared and when the control unloads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Automation.Provider;
using Infragistics.Olap;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using Infragistics.Controls.Grids.AutomationPeers;
using System.ComponentModel;
using Infragistics.DragDrop;

namespace Infragistics.Controls.Grids.Primitives
{
    /// <summary>
    /// A base control for a drop area in the Data Field Area of XamPivotGrid.
    /// </summary>
    public class FieldsDropAreaControl : ItemsControl, IResizable
    {
        #region Constants

        /// <summary>
        /// Fallback width used by ValidateColumnWidth only when the grid has no
        /// ColumnResizingSettings and the scaled width is zero or negative.
        /// </summary>
        private const double MinResizedColumnWidth = 5.0;

        #endregion

        #region Private members

        /// <summary>
        /// Field which stores the reference to the ItemsHost.
        /// </summary>
        private Panel _itemsHost;

        /// <summary>
        /// Storing the reference to the associated XamPivotGrid.
        /// </summary>
        private XamPivotGrid _grid;

        /// <summary>
        /// Reference to the resizing frame.
        /// </summary>
        private ResizingFrame _resizingFrame;

        /// <summary>
        /// Determines in what direction can be resize.
        /// </summary>
        private ResizingDirection _allowResizing;

        /// <summary>
        /// Field which stores the reference to the ScrollViewer.
        /// </summary>
        private ScrollViewer _scrollViewerElement;

        /// <summary>
        /// Field which stores the reference to the Left scrolling button.
        /// </summary>
        private RepeatButton _leftButton;

        /// <summary>
        /// Field which stores the reference to the Right scrolling button.
        /// </summary>
        private RepeatButton _rightButton;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsDropAreaControl"/> class.
        /// </summary>
        public FieldsDropAreaControl()
        {
            // The property is registered without metadata, so its default is Visible; starting
            // Collapsed keeps the scroll bar hidden until ScrollWidthChanged sees a positive
            // scrollable width.
            this.ComputedHorizontalScrollBarVisibility = Visibility.Collapsed;

            this.Unloaded += delegate(object sender, RoutedEventArgs args)
                {
                    if (_resizingFrame != null)
                    {
                        _resizingFrame.Unload();
                    }

                    // Only realized containers are cleaned; items whose container was never
                    // generated return null and are skipped.
                    foreach (object item in this.Items)
                    {
                        FieldItemControl itemControl = this.ItemContainerGenerator.ContainerFromItem(item) as FieldItemControl;
                        if (itemControl != null)
                        {

                            FieldsDropAreaControl.SetDropSourceToNull(itemControl);
                        }
                    }
                };
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Depth-first walk of the visual tree below the given element that removes the first drag
        /// source found on each branch, detaching and clearing its event triggers before clearing
        /// the DragSource property itself.
        /// </summary>
        internal static void SetDropSourceToNull(object originalSource)
        {
            // Non-visual inputs are ignored, so passing an item instead of its container does
            // nothing.
            if (originalSource is DependencyObject)
            {
                DependencyObject originalSourceParent = originalSource as DependencyObject;
                int childrenCount = VisualTreeHelper.GetChildrenCount(originalSourceParent);
                for (int i = 0; i < childrenCount; i++)
                {
                    DependencyObject originalSourceChild = VisualTreeHelper.GetChild(originalSourceParent, i);
                    DragSource source = DragDropManager.GetDragSource(originalSourceChild);
                    if (source != null)
                    {
                        XamEventTriggerCollection triggers = XamTriggers.GetEventTriggers(source);
                        if (triggers != null)
                        {
                            foreach (XamEventTriggerBase trigger in triggers)
                            {
                                trigger.Detach();
                            }
                            triggers.Clear();
                            source.SetValue(XamTriggers.EventTriggersProperty, null);
                        }

                        originalSourceChild.ClearValue(DragDropManager.DragSourceProperty);
                        DragDropManager.SetDragSource(originalSourceChild, null);
                        // Stops scanning the remaining siblings at this level once a drag source
                        // is removed; children of that element are not visited either.
                        break;
                    }

                    // Only elements without a drag source are descended into; the recursion's own
                    // break does not end this loop.
                    FieldsDropAreaControl.SetDropSourceToNull(originalSourceChild);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Specifies whether the associated <see cref="XamPivotGrid"/> can be resized.
        /// </summary>
        public ResizingDirection AllowResizing
        {
            get
            {
                return _allowResizing;
            }
            set
            {
                // Stored even when no frame exists yet, because RegisterResizingFrame copies this
                // value into the frame when a grid is later assigned.
                _allowResizing = value;

                if (_resizingFrame != null)
                {
                    _resizingFrame.ResizingDirection = value;
                }
            }
        }

        #region ComputedHorizontalScrollBarVisibility

        /// <summary>
        /// Identifies the <see cref="ComputedHorizontalScrollBarVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ComputedHorizontalScrollBarVisibilityProperty =
            DependencyProperty.Register("ComputedHorizontalScrollBarVisibility", typeof(Visibility), typeof(FieldsDropAreaControl), null);

        /// <summary>
        /// Determines the <see cref="Visibility"/> of the Horizontal Scroolbar implicitly from the <see cref="ScrollWidth"/> property.
        /// </summary>
        public Visibility ComputedHorizontalScrollBarVisibility
        {
            get { return (Visibility)GetValue(ComputedHorizontalScrollBarVisibilityProperty); }
            set { SetValue(ComputedHorizontalScrollBarVisibilityProperty, value); }
        }

        #endregion

        /// <summary>
        /// Gets the drop target type.
        /// </summary>
        public virtual PivotPartType DropTargetType
        {
            get
            {
                return PivotPartType.None;
            }
        }

        /// <summary>
        /// Identifies the <see cref="EmptyContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EmptyContentProperty =
            DependencyProperty.Register("EmptyContent", typeof(object), typeof(FieldsDropAreaControl), 
                new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the content which is presented when <see cref="FieldsDropAreaControl"/> does not have any children.
        /// </summary>
        public object EmptyContent
        {
            get
            {
                return GetValue(EmptyContentProperty);
            }
            set
            {
                this.SetValue(EmptyContentProperty, value);
            }
        }

        #region ScrollWidth

        /// <summary>
        /// Identifies the <see cref="ScrollWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScrollWidthProperty =
            DependencyProperty.Register("ScrollWidth", typeof(double), typeof(FieldsDropAreaControl), 
                new PropertyMetadata(new PropertyChangedCallback(ScrollWidthChanged)));

        private static void ScrollWidthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FieldsDropAreaControl ar = obj as FieldsDropAreaControl;
            if (ar != null)
            {
                // ScrollWidth is bound to ScrollableWidth, so for example a value of 120 shows the
                // bar and 0 collapses it.
                ar.ComputedHorizontalScrollBarVisibility = (double)e.NewValue > 0.0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets the total desired width for all items.
        /// </summary>
        public double ScrollWidth
        {
            get { return (double)GetValue(ScrollWidthProperty); }
            // Set only through the one-way binding created in OnApplyTemplate, which tracks the
            // ScrollViewer's ScrollableWidth.
            internal set { SetValue(ScrollWidthProperty, value); }
        }

        #endregion

        /// <summary>
        /// Gets or sets the instance of the <see cref="XamPivotGrid"/> this control belongs to.
        /// </summary>
        internal XamPivotGrid Grid
        {
            get
            {
                return _grid;
            }
            set
            {
                // Reassigning the same grid is a no-op, so the handler is never subscribed twice
                // to one grid.
                if (_grid != value)
                {
                    if (_grid != null)
                    {
                        _grid.PropertyChanged -= new PropertyChangedEventHandler(Grid_PropertyChanged);
                    }

                    _grid = value;

                    if (value != null)
                    {
                        _grid.PropertyChanged += new PropertyChangedEventHandler(Grid_PropertyChanged);
                        // Each non-null assignment creates a new frame; Grid.GridPanel must
                        // already be set because its DataRowsPanel is read immediately.
                        RegisterResizingFrame();
                    }
                }
            }
        }

        void Grid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "GridPanel")
            {
                // Keeps the resizing frame pointed at the current rows panel when the grid
                // replaces its panel; the frame exists here because it is created in the same
                // setter that subscribes this handler.
                _resizingFrame.ResizingPanel = Grid.GridPanel.DataRowsPanel;
            }
        }

        internal Panel ItemsHost
        {
            get
            {
                // Resolved lazily from the parent of the first generated container and cached
                // until OnApplyTemplate clears it.
                if (_itemsHost == null)
                {
                    if (Items.Count > 0)
                    {
                        DependencyObject container = ItemContainerGenerator.ContainerFromIndex(0);
                        if (container == null)
                        {
                            // Returns null without caching when there are no items or the first
                            // container is not generated yet, so a later call retries.
                            return null;
                        }

                        _itemsHost = VisualTreeHelper.GetParent(container) as Panel;
                    }
                }

                return _itemsHost;
            }
        }

        /// <summary>
        /// Overridden by each area subclass to return the grid's matching HeaderAreaSettings; null
        /// here means no area styles are applied.
        /// </summary>
        internal virtual HeaderAreaSettings Settings
        {
            get { return null; }
        }

        #endregion

        #region Overriders

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. 
        /// In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // A new template produces a new items panel, so the cached host is dropped and found
            // again on next access.
            _itemsHost = null;
            base.OnApplyTemplate();

            EnsureVisualState();

            // Handlers are detached from the previous template's buttons before the new parts are
            // looked up, so reapplying a template never leaves a button firing twice.
            if (_leftButton != null)
            {
                _leftButton.Click -= new RoutedEventHandler(LeftButton_Scroll);
            }

            if (_rightButton != null)
            {
                _rightButton.Click -= new RoutedEventHandler(RightButton_Scroll);
            }

            // Each template part is optional; a missing scroll viewer leaves ScrollWidth unbound
            // and the buttons inert.
            _scrollViewerElement = this.GetTemplateChild("scrollViewer") as ScrollViewer;

            if (_scrollViewerElement != null)
            {
                Binding scrollWidthBinding = new Binding("ScrollableWidth") { Source = _scrollViewerElement, Mode = BindingMode.OneWay };
                this.SetBinding(ScrollWidthProperty, scrollWidthBinding);
            }

            _leftButton = this.GetTemplateChild("leftRepeat") as RepeatButton;
            if (_leftButton != null)
            {
                _leftButton.Click += new RoutedEventHandler(LeftButton_Scroll);
            }

            _rightButton = this.GetTemplateChild("rightRepeat") as RepeatButton;
            if (_rightButton != null)
            {
                _rightButton.Click += new RoutedEventHandler(RightButton_Scroll);
            }
        }

        private void LeftButton_Scroll(object sender, RoutedEventArgs e)
        {
            if ( _scrollViewerElement != null)
            {
                // Each click moves a tenth of the scrollable width, clamped at 0; with
                // ScrollableWidth 400 and offset 30 the step is 40 and the result 0.
                double scrollOffsetFactor = _scrollViewerElement.ScrollableWidth / 10;
                double scrollOffset = _scrollViewerElement.HorizontalOffset - scrollOffsetFactor;

                if (scrollOffset < 0)
                {
                    scrollOffset = 0;
                }

                _scrollViewerElement.ScrollToHorizontalOffset(scrollOffset);
            }
        }

        private void RightButton_Scroll(object sender, RoutedEventArgs e)
        {
            if (_scrollViewerElement != null)
            {
                // Mirror of LeftButton_Scroll clamped at ScrollableWidth; with ScrollableWidth 400
                // and offset 100 the new offset is 140.
                double scrollOffsetFactor = _scrollViewerElement.ScrollableWidth / 10;
                double scrollOffset = _scrollViewerElement.HorizontalOffset + scrollOffsetFactor;

                if (scrollOffset > _scrollViewerElement.ScrollableWidth)
                {
                    scrollOffset = _scrollViewerElement.ScrollableWidth;
                }

                _scrollViewerElement.ScrollToHorizontalOffset(scrollOffset);
            }
        }

        /// <summary>
        /// Creates or identifies the element that is used to display the given item.
        /// </summary>
        /// <returns>The element that is used to display the given item.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new FieldItemControl();
        }

        /// <summary>
        /// Determines whether the item is an item, or an item container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>
        /// True if the specified item is an item container; otherwise, false.
        /// </returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // A FieldItemControl added directly to Items is used as is instead of being wrapped in
            // a new container.
            return item is FieldItemControl;
        }

        /// <summary>
        /// Prepares the specified element to display the specified item.
        /// </summary>
        /// <param name="element">The element that is used to display the given item.</param>
        /// <param name="item">The item to display.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            ((ContentControl)element).Content = item;
            FieldItemControl fieldItem = (FieldItemControl)element;
            // Owner lets the container ask this control's generator for its item, which
            // FieldItemControl.OnApplyTemplate uses to hide measure items.
            fieldItem.Owner = this;

            if (Grid != null)
            {
                // The area's HeaderCellStyle is applied only when set; otherwise the container
                // keeps its default style key.
                if(Settings != null && Settings.HeaderCellStyle != null)
                    element.SetValue(FrameworkElement.StyleProperty, Settings.HeaderCellStyle);
            }

            base.PrepareContainerForItemOverride(element, item);
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            ClearCommand(element);
            // Containers being cleared lose their drag source and triggers so a removed field no
            // longer reacts to dragging.
            SetDropSourceToNull(element);
        }

        /// <summary>
        /// Called when the collection used to generate the content of the <see cref="T:ItemsControl"/> changes.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.Controls.ItemsControl.ItemsChanged"/> event.</param>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Switches between the "Empty" and "NonEmpty" visual states after every collection
            // change.
            EnsureVisualState();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FieldsDropAreaControlAutomationPeer(this);
        }

        #region Methods

        /// <summary>
        /// Reads only the local value, so a value coming from a style, binding default or
        /// inheritance still counts as default here.
        /// </summary>
        internal static bool HasDefaultValue(DependencyObject control, DependencyProperty property)
        {
            return control.ReadLocalValue(property) == DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Reapplies the area styles when the settings object reports a change; nothing happens
        /// until both Grid and Settings are available.
        /// </summary>
        internal virtual void DropAreaSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Grid != null && Settings != null)
            {
                if (e.PropertyName == "HeaderAreaStyle")
                {
                    SetValue(StyleProperty, Settings.HeaderAreaStyle);
                    return;
                }

                if (e.PropertyName == "HeaderCellStyle")
                {
                    // When no container exists yet there is nothing to restyle; containers created
                    // later get the style in PrepareContainerForItemOverride.
                    if (this.ItemsHost == null)
                        return;

                    foreach (UIElement child in this.ItemsHost.Children)
                    {
                        FrameworkElement childElement = child as FrameworkElement;
                        if (childElement != null)
                        {
                            childElement.Style = Settings.HeaderCellStyle;
                        }
                    }
                }
            }
        }

        private void ClearCommand(DependencyObject element)
        {
        }

        private void EnsureVisualState()
        {
            // Items.Count drives the state, so an area with zero items shows the Empty state.
            VisualStateManager.GoToState(this, this.Items.Count != 0 ? "NonEmpty" : "Empty", false);
        }

        #endregion

        #region Resizing

        private void RegisterResizingFrame()
        {
            // The frame receives this control as its IResizable target and the grid's column
            // resizing settings, with the direction taken from AllowResizing.
            _resizingFrame = new ResizingFrame(this);
            _resizingFrame.ResizingPanel = Grid.GridPanel.DataRowsPanel;
            _resizingFrame.Settings = Grid.ColumnResizingSettings;
            _resizingFrame.ResizingDirection = this.AllowResizing;
        }

        /// <summary>
        /// Scales every row-panel column by resizeValue over the current ActualWidth, marking each
        /// as explicitly sized; with ActualWidth 200, a 50 wide column and resizeValue 300, the new
        /// width is 75.
        /// </summary>
        private void ResizeColumns(double resizeValue)
        {
            foreach (PivotHeaderColumn column in this.Grid.GridLayout.PrivateColumnsForRowPanel)
            {
                column.IsColumnWidthSetFrom = true;

                double width = column.ColumnWidthInternal;
                column.ColumnWidthInternal = this.ValidateColumnWidth((width / this.ActualWidth) * resizeValue);
            }
        }

        /// <summary>
        /// With settings the width is raised to MinColumnWidth, so 12 becomes 20 when the minimum
        /// is 20; without settings only non-positive widths are replaced by the 5.0 fallback.
        /// </summary>
        private double ValidateColumnWidth(double width)
        {
            if (Grid.ColumnResizingSettings != null)
            {
                return Math.Max(Grid.ColumnResizingSettings.MinColumnWidth, width);
            }
            else
            {
                if (width > 0)
                    return width;
                else
                    return MinResizedColumnWidth;
            }
        }

        bool IResizable.DeterminateCursor(Point mousePosition)
        {
            return false;
        }

        bool IResizable.ResizingStarting()
        {
            // Returning false when the grid disables column resizing prevents the drag from
            // starting.
            return Grid.ColumnResizingSettings.AllowColumnResizing != PivotColumnResizingType.Disabled;
        }

        void IResizable.ResizeStarted()
        {
            // Only Immediate mode flags the grid as resizing while the drag is in progress.
            if (Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                Grid.IsColumnResizing = true;
            }
        }

        void IResizable.ResizeStoped(double resizeValue, bool userCanceled)
        {
            if (Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                Grid.IsColumnResizing = false;
            }

            // The final size is applied here in every mode, so non-immediate modes resize the
            // columns only once the drag ends.
            this.ResizeColumns(resizeValue);
            this.Grid.InvalidateScrollPanel();
        }

        void IResizable.Resizing(double resizeValue)
        {
            if (Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                // In Immediate mode columns are rescaled and the scroll panel invalidated on every
                // drag step; other modes wait for ResizeStoped.
                this.ResizeColumns(resizeValue);
                this.Grid.InvalidateScrollPanel();
            }
        }

        double IResizable.ResizingStartValue
        {
            get
            {
                // The start value matches the resize axis: width for left or right, height for top
                // or bottom, and 0 for any other direction.
                if (this.AllowResizing == ResizingDirection.Right || this.AllowResizing == ResizingDirection.Left)
                {
                    return this.ActualWidth;
                }
                else if (this.AllowResizing == ResizingDirection.Top || this.AllowResizing == ResizingDirection.Bottom)
                {
                    return this.ActualHeight;
                }
                else
                {
                    return 0;
                }
            }
        }

        void IResizable.DoubleClick(double resizeValue)
        {
            return;
        }

        #endregion

        #endregion
    }
}
