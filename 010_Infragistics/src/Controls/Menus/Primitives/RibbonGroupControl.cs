using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using Infragistics;
using Infragistics.Shared;
using Infragistics.AutomationPeers;

namespace Infragistics.Controls.Menus.Primitives
{
	public class RibbonGroupControl : Control, System.ComponentModel.INotifyPropertyChanged, IKeyTipProvider, IKeyTipContainer
	{ 
		#region Private Members

		#region Instance Variables
		
		private RibbonToolPanelBase _toolPanelNormal;
		private RibbonToolPanelBase _toolPanelCollapsed;
		private XamRibbonGroup _group;
		private bool _isMouseOver = false;
		private bool _isDroppedDown = false;
		private bool _isPressed = false;
		private GroupLocation _groupLocation;
		private FrameworkElement _popupRootElement;
		private ScrollViewer _horizontalToolScrollViewer;
		private Popup _popup;
		private bool _popupMouseOver = false;
		private ContentControl _dialogButtonPlaceholder;
		private ContentControl _collapsedDialogButtonPlaceholder;
		private Point _location;
		private TextBlock _caption;
		private TextBlock _captionOverflow;
		private bool _shrinkText;

		// Number utilized to modify global size. Should be a value from 0 to 10,000. We don't want a specific width measure.
		// This number with trigger specific tool of the RibbonGroup to cascade their size throughout their container.
		private double _captionWidth;
		/// <summary>
		/// Starting at 10000 makes the first MeasureGroup call use 10001.
		/// </summary>
		private double _previousMeasureWidth = 10000;
		private Canvas _elementOutofPopup;
		private Canvas _elementPopupRoot;
        private bool _isLoaded = false;

		#endregion 


		#endregion 

		#region Constructor
		public RibbonGroupControl()
		{
			this.DefaultStyleKey = typeof(RibbonGroupControl);
			// handledEventsToo is true so presses still register when child tools mark the mouse
			// events as handled.
			this.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(RibbonGroupControl_MouseLeftButtonDown), true);
			this.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(RibbonGroupControl_MouseLeftButtonUp), true);
			// NaN means no shrunken caption width has been chosen yet; MeasureOverride seeds it
			// from the caption's desired width on its first shrink pass.
			_captionWidth = double.NaN;
			this.Loaded += new RoutedEventHandler(RibbonGroupControl_Loaded);
			this.Unloaded += new RoutedEventHandler(RibbonGroupControl_Unloaded);
			this.LayoutUpdated += new EventHandler(RibbonGroupControl_LayoutUpdated);
		}

		#endregion 

		#region Public Properties

		#region Group
		/// <summary>
		/// Returns or sets the XamRibbonGroup that this control is associated with.
		/// </summary>
		public XamRibbonGroup Group
		{
			get
			{
				return _group;
			}
			internal set
			{
				// Subscriptions follow the current group. Panels are wired here only if the
				// template has already been applied; OnApplyTemplate wires them otherwise.
				if (_group != value)
				{
					if (_group != null)
						_group.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Group_PropertyChanged);
					_group = value;
					if (_group != null)
					{
						SetupPanels();
						_group.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Group_PropertyChanged);
					}
				}
			}
		}
		#endregion
		
		#region IsCollapsed
		/// <summary>
		/// Identifies the IsCollapsed dependency property.
		/// </summary>
		/// <seealso cref="IsCollapsed"/>
		public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(RibbonGroupControl), new PropertyMetadata(new PropertyChangedCallback(IsCollapsedChanged)));
		/// <summary>
		/// Gets or sets the collapsed state of the group
		/// </summary>
		public bool IsCollapsed
		{
			get
			{ 
				return (bool)this.GetValue(IsCollapsedProperty);
			}
			set
			{
				this.SetValue(IsCollapsedProperty, value);
			}
		}

		private static void IsCollapsedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			RibbonGroupControl group = (RibbonGroupControl)obj;
			group.OnPropertyChanged("IsCollapsed");
			// Collapsing always closes an open drop-down.
			if ((bool)e.NewValue)
				group.IsDroppedDown = false;

			group.EnsureVisualState();
		} 
		#endregion 

		#region ShrinkText
		internal bool ShrinkText
		{
			get
			{
				return _shrinkText;
			}
			set
			{
				if (_shrinkText != value)
				{
					// Turning shrinking off clears the stored width, so a later shrink starts
					// again from the full caption width.
					if (!value)
						_captionWidth = double.NaN;
					_shrinkText = value;
				}
			}
		} 
		#endregion 

		#region TextShrunkenAsSmallAsPossible
		internal bool TextShrunkenAsSmallAsPossible { get; set; } 
		#endregion 
		
		#region CanReduceGalleryPreview
		/// <summary>
		/// This is true when any gallery shows more columns than its minimum, and a
		/// MinPreviewColumns of 0 counts as 1. For example, a minimum of 0 and 2 columns gives
		/// true. Each tool is cast to MenuToolBase.
		/// </summary>
		internal bool CanReduceGalleryPreview
		{
			get
			{
				bool result = false;
				if (Group.RegisteredMenuTools.Count > 0)
				{
					foreach (MenuToolControlBase control in Group.RegisteredMenuTools)
					{
						if (control != null && control.GalleryPreviewWrapPanel != null)
						{
							int min = (((MenuToolBase)(control.Tool)).GalleryTool.MinPreviewColumns == 0 ? 1 : ((MenuToolBase)(control.Tool)).GalleryTool.MinPreviewColumns);
							if (control.GalleryPreviewWrapPanel.ColumnsAtLastMeasure > min)
							{
								result = true;
								break;
							}
						}
					}
				}
				return result;
			}
		} 
		#endregion 
		
		#region CanCollapseGalleryPreview
		/// <summary>
		/// Each control with preview content overwrites the result, so the value reflects the last
		/// such control in the list.
		/// </summary>
		internal bool CanCollapseGalleryPreview
		{
			get
			{
				bool result = false;
				if (Group.RegisteredMenuTools.Count > 0)
				{
					foreach (MenuToolControlBase control in Group.RegisteredMenuTools)
					{
						if (control != null && control.GalleryPreviewContent != null)
						{
							result = (control.GalleryPreviewContent).Visibility == Visibility.Visible;
						}
					}
				}
				return result;
			}
		}
		#endregion 

		#region PreviousWidth
		internal double PreviousWidth { get; set; }
		#endregion 

		/// <summary>
		/// Gets or sets the SizingMode of the tools in the RibbonGroup.
		/// </summary>
		internal RibbonToolSizingMode SizingMode { get; set; }

		/// <summary>
		/// Gets or sets the sort order of the RibbonGroupControl
		/// </summary>
		internal int SortOrder { get; set; }
		/// <summary>
		/// Gets or Sets the original index of the RibbonGroupControl
		/// </summary>
		internal int OriginalIndex { get; set; }
		/// <summary>
		/// Gets or Sets the horizontal row size (number of rows as items are populated horizontally)
		/// </summary>
		internal int HorizontalRowSize { get; set; }

		#region IsMouseOver
		internal bool IsMouseOver
		{
			get
			{
				return _isMouseOver;
			}
			set
			{
				if (_isMouseOver != value)
				{
					_isMouseOver = value;
					// Leaving the control clears the pressed state, so a press dragged out and
					// back does not toggle on release.
					if (!value)
						_isPressed = false;
					EnsureVisualState();
				}
			}
		} 
		#endregion

		#region PopupIsMouseOver
		internal bool PopupIsMouseOver
		{
			get
			{
				return _popupMouseOver;
			}
			set
			{
				if (_popupMouseOver != value)
				{
					_popupMouseOver = value;
					EnsureVisualState();
				}
			}
		} 
		#endregion 

		#region IsDroppedDown
		internal bool IsDroppedDown
		{
			get
			{
				return _isDroppedDown;
			}
			set
			{
				if (_isDroppedDown != value)
				{
					_isDroppedDown = value;
					this.EnsureVisualState();
					if (value)
					{
						if (this.Group != null && this.Group.Ribbon != null)
						{
							// Other open drop-downs are closed first. This one registers itself at
							// the end, so the ribbon can close it in turn.
							this.Group.Ribbon.CloseAllOpenDropwDownMenus();
						}

						Content content = Application.Current.Host.Content;
						double currentIEWindowWidth = content.ActualWidth;
						// Inside the drop-down the tools are laid out large in a single row.
						_toolPanelCollapsed.SizingMode = RibbonToolSizingMode.ImageAndTextLarge;
						HorizontalRowSize = 1;
						_popupRootElement.Visibility = Visibility.Visible;
						// The popup is opened before the measures below so the sizes come from its
						// shown content.
						_popup.IsOpen = true;
						InvalidateElementOutofPopup();
						_popupRootElement.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
						_toolPanelCollapsed.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
						
						double desiredPopupWidth = _toolPanelCollapsed.DesiredSize.Width;
						GeneralTransform gt = this.TransformToHost();
						Point rootPoint = gt.Transform(new Point(0, 0));
						double controlXPosition = rootPoint.X;

						// With a zero host or popup width this returns with the popup already
						// open. The offsets, the gallery refresh and RegisterOpenDropDown are then
						// skipped for this opening.
						if (currentIEWindowWidth == 0 || desiredPopupWidth == 0)
							return;
						
						double calculatedOffset = controlXPosition;
						// When the popup is wider than the host, the offset -X lines it up with
						// the host's left edge, and the scroll viewer is limited to the host
						// width.
						if (desiredPopupWidth > currentIEWindowWidth)
						{
							calculatedOffset = -controlXPosition;
							_horizontalToolScrollViewer.Width = currentIEWindowWidth;
						}
						else if (calculatedOffset < 0)	// Control is off screen - say left side (offset is negative) - adjust via the offset.
							calculatedOffset = System.Math.Abs(calculatedOffset);
						else	// Right side
						{
							// Determine if the popup goes off screen...
							if (currentIEWindowWidth < (calculatedOffset + desiredPopupWidth))
							{
								// By how much do we need to move back?
								calculatedOffset = (currentIEWindowWidth - (calculatedOffset + desiredPopupWidth));
							
								// If we're adjusting the offset, we don't want to hit the edge of the screen - keep it 5px away
								calculatedOffset -= 5;
							}

							// We don't need to adjust the offset, both sides of the popup are on screen. Don't adjust
							// the offset.
							calculatedOffset = Math.Min(calculatedOffset, 0);
						}

						calculatedOffset = Math.Min(calculatedOffset, 0);
						_popup.HorizontalOffset = calculatedOffset;
						// The popup opens directly below the group.
						_popup.VerticalOffset = this.ActualHeight;

						// Make sure all gallery tools inside the dropdown are measured so they resize if necessary
						if (Group.RegisteredMenuTools.Count > 0)
						{
							foreach (MenuToolControlBase control in Group.RegisteredMenuTools)
							{
								if (control != null && control.GalleryPreviewContent != null)
								{
									// Galleries refresh their visual state once the drop-down
									// content has been measured.
									control.EnsureVisualState();
								}
							}
						}

						if (this.Group != null && this.Group.Ribbon != null)
						{
							Group.Ribbon.RegisterOpenDropDown(this);
						}
					}
					else
					{
						if (this.Group != null && this.Group.Ribbon != null)
						{
							Group.Ribbon.UnregisterOpenDropDown(this);
						}

						_popupRootElement.Visibility = Visibility.Collapsed;
						_popup.IsOpen = false;
					}
				}
			}
		} 
		#endregion 

		#region IsPressed
		internal bool IsPressed
		{
			get
			{
				return _isPressed;
			}
			set
			{
				if (_isPressed != value)
				{
					_isPressed = value;
					EnsureVisualState();
				}
			}
		} 
		#endregion

		#region Location
		/// <summary>
		/// Indicates where the current RibbonGroup is being rendered.
		/// </summary>
		public GroupLocation Location
		{
			get
			{
				return _groupLocation;
			}
			set
			{
				if (_groupLocation != value)
				{
					_groupLocation = value;
					EnsureVisualState();
				}
			}
		} 
		#endregion 

		#region ToolPanelNormal
		/// <summary>
		/// The panel containing the child tools when displayed normally.
		/// </summary>
		protected internal RibbonToolPanelBase ToolPanelNormal
		{
			get
			{
				return _toolPanelNormal;
			}
		}
		#endregion 

		#region ToolPanelCollapsed
		/// <summary>
		/// The panel containing the child tools when collapsed.
		/// </summary>
		protected internal RibbonToolPanelBase ToolPanelCollapsed
		{
			get
			{
				return _toolPanelCollapsed;
			}
		}
		#endregion 
		#endregion 

		#region Private Methods
		/// <summary>
		/// State priority is dropped down, then pressed, then hover, then normal. Outside the
		/// ribbon group and the Quick Access Toolbar, an uncollapsed group keeps its current main
		/// state. The popup hover state is set on every call.
		/// </summary>
		private void EnsureVisualState()
		{
			if (IsCollapsed)
			{
				// Collapsed state
				if (IsDroppedDown)
				{
					// Dropped down 
					VisualStateManager.GoToState(this, "DroppedDown", false);
				}
				else if (IsPressed)
				{
					// Pressed
					VisualStateManager.GoToState(this, "CollapsedPressed", true);
				}
				else if (IsMouseOver)
				{
					// Mouse over
					VisualStateManager.GoToState(this, "CollapsedHover", true);
				}
				else
				{
					// Normal
					VisualStateManager.GoToState(this, "Collapsed", false);
				}
			}
			else 
			{
				// Uncollapsed

				if (Location == GroupLocation.Tab)
				{
					// Group Location
					if (IsMouseOver)
						VisualStateManager.GoToState(this, "Hover", true);
					else
						VisualStateManager.GoToState(this, "Normal", true);
						
				}
				else if (Location == GroupLocation.QuickAccessToolbar)
				{
					if (IsDroppedDown)
					{
						VisualStateManager.GoToState(this, "SmallDroppedDown", false);
					}
					else if (IsPressed)
					{
						VisualStateManager.GoToState(this, "SmallPressed", false);
					}
					else if (IsMouseOver)
					{
						VisualStateManager.GoToState(this, "SmallHover", false);
					}
					else
					{
						VisualStateManager.GoToState(this, "Small", false);
					}
				}
			}

			// Ensure the popup visual state..
			if (PopupIsMouseOver && IsDroppedDown)
				VisualStateManager.GoToState(this, "PopupHover", true);
			else
				VisualStateManager.GoToState(this, "PopupNormal", true);
			
		}

		private void SetupPanels()
		{
			if (Group != null)
			{
				if (_toolPanelNormal != null && _toolPanelCollapsed != null)
				{
					_toolPanelNormal.ToolProvider = Group;
					_toolPanelCollapsed.ToolProvider = Group;
					_toolPanelCollapsed.GroupControl = this;
					_toolPanelNormal.GroupControl = this;
				}
			}
		}

		/// <summary>
		/// While the popup is open, a transparent canvas inside it is stretched to the host's full
		/// size and shifted back to the host's origin. A click anywhere outside the drop-down
		/// content then lands on it and closes the drop-down. This runs on every LayoutUpdated to
		/// keep the canvas aligned.
		/// </summary>
		private void InvalidateElementOutofPopup()
		{
            if (_isLoaded && _popup.IsOpen)
            {
                Content content = Application.Current.Host.Content;
                double currentIEWindowWidth = content.ActualWidth;
                double currentIEWindowHeight = content.ActualHeight;
                _elementOutofPopup.Height = currentIEWindowHeight;
                _elementOutofPopup.Width = currentIEWindowWidth;
                // Negating the popup's own position puts the canvas at the host's top-left. For
                // example, a popup at (200, 40) places the canvas at (-200, -40).
                Point point = _popup.TransformToHost().Transform(new Point(0, 0));
                Canvas.SetLeft(_elementOutofPopup, point.X * (-1));
                Canvas.SetTop(_elementOutofPopup, point.Y * (-1));
            }
			
		}

		#endregion 

		#region Internal Methods
		/// <summary>
		/// Collapsing is allowed only when some variant has the CollapseRibbonGroup action;
		/// otherwise this returns false and IsCollapsed is unchanged. Expanding is always applied,
		/// and so is collapsing when Group is null.
		/// </summary>
		internal bool SetIsCollapsed(bool value)
		{
			if (Group != null && value)
			{
				bool found = false;
				foreach (GroupVariant variant in Group.Variants)
				{
					if (variant.ResizeAction == GroupVariantResizeAction.CollapseRibbonGroup)
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					return false; // Not ableto collapse.
				}
			}

			IsCollapsed = value;
			return true;
		}

		internal virtual void MeasureGroup(double height)
		{
			// The constraint alternates between 10000 and 10001 on every call. Silverlight skips a
			// Measure whose available size equals the previous one, so changing the width by one
			// forces a real measure pass each time; the actual width has no meaning. For example,
			// the first call measures with 10001, the next with 10000, then 10001 again.
			_previousMeasureWidth = _previousMeasureWidth == 10000 ? 10001 : 10000;

			Size size = new Size(_previousMeasureWidth, height);
			if (_toolPanelNormal != null)
				_toolPanelNormal.SizingMode = SizingMode;
			this.Measure(size);
		}

		internal void ResetGallerySize()
		{
			if (Group.RegisteredMenuTools.Count > 0)
			{
				foreach (MenuToolControlBase control in Group.RegisteredMenuTools)
				{
					if (control != null)
					{
						if (control.GalleryPreviewWrapPanel != null)
						{
							// The largest preferred count lifts the column cap so the gallery can
							// return to its widest layout.
							control.GalleryPreviewWrapPanel.PreferredColumns = Int32.MaxValue;
							control.GalleryPreviewWrapPanel.InvalidateMeasure();
						}

						if (control.GalleryPreviewContent != null)
						{
							control.EnsureVisualState();
						}
					}
				}
			}
		}

		internal void ReduceGallerySize()
		{
			if (Group.RegisteredMenuTools.Count > 0)
			{
				foreach (MenuToolControlBase control in Group.RegisteredMenuTools)
				{
					if (control != null && control.GalleryPreviewWrapPanel != null)
					{
						// Each call removes one preferred column per gallery and stops at
						// MinColumns.
						if (control.GalleryPreviewWrapPanel.PreferredColumns > control.GalleryPreviewWrapPanel.MinColumns)
						{
							control.GalleryPreviewWrapPanel.PreferredColumns -= 1;
							control.GalleryPreviewWrapPanel.InvalidateMeasure();
						}
					}
				}
			}
		}

		internal void CollapseGalleryPreview()
		{
			if (Group.RegisteredMenuTools.Count > 0)
			{
				foreach (MenuToolControlBase control in Group.RegisteredMenuTools)
				{
					if (control != null)
					{
						// Every registered menu tool is put into its "Large" state, whether or not
						// it has a gallery preview.
						VisualStateManager.GoToState(control, "Large", false);
					}
				}
			}
		}

		#endregion 

		#region Base class overrides
		/// <summary>
		/// While ShrinkText is on and the group is not collapsed, each pass narrows the caption by
		/// one pixel toward the tool panel width minus twice the overflow marker width. For
		/// example, a 120 wide caption, a 100 wide panel and an 8 wide marker give a target of 84.
		/// The first pass seeds 112 and sets 111, and later passes step down until the width equals
		/// 84, which sets TextShrunkenAsSmallAsPossible.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			// The width is cleared so the measure below sees the caption's full text width, not
			// the width clipped on an earlier pass.
			if (_caption != null)
				_caption.Width = Double.NaN;

			// The overflow marker is hidden before the first measure so it is not counted in
			// measureSize.
			VisualStateManager.GoToState(this, "HideCaptionOverflow", false);
			Size measureSize = base.MeasureOverride(availableSize);

			if (!IsCollapsed && ShrinkText && _toolPanelNormal != null && _caption != null)
			{
				if (_caption.DesiredSize.Width > _toolPanelNormal.DesiredSize.Width)
				{
					VisualStateManager.GoToState(this, "ShowCaptionOverflow", false);

					// We're now trying to shrink the text - so our desired size is the tool panel's desired size.
					double newDesiredSize = _toolPanelNormal.DesiredSize.Width;

					double captionOverflowDesiredSize = 0;
					if (_captionOverflow != null)
					{
						_captionOverflow.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
						captionOverflowDesiredSize = _captionOverflow.DesiredSize.Width;
						newDesiredSize -= (captionOverflowDesiredSize * 2);

						if (newDesiredSize < 0)
						{
							newDesiredSize = 0;
						}
					}

					if (_captionWidth != newDesiredSize)
					{
						if (Double.IsNaN(_captionWidth))
						{
							_captionWidth = _caption.DesiredSize.Width - captionOverflowDesiredSize;
						}

						_captionWidth = Math.Max(_captionWidth - 1, newDesiredSize);
					}

					if (_captionWidth < 0)
					{
						_captionWidth = 0;
					}

					_caption.Width = _captionWidth;

					// If the caption width can't get any smaller than the new desired width, we need
					// to stop checking for shrinkage in the future.
					if (_caption.Width == newDesiredSize)
					{
						TextShrunkenAsSmallAsPossible = true;
					}

					// Remeasure before evaluating the final measure size.  When text is increased in size, tools could become
					// pushed off to another row creating a need to convert back to base size...
					Size secondStepMeasure = base.MeasureOverride(availableSize);
					// If the remeasure is not at least one pixel narrower than the first,
					// shrinking gained nothing, for example because tools wrapped onto another
					// row. The caption then goes back to auto width and the group is measured
					// again without the overflow marker.
					if (secondStepMeasure.Width >= (measureSize.Width - 1))
					{
						// Text is increasing causing new rows to be added to group - set it to auto again and
						// cause our next measure pass to convert the text back to autosize.  We don't want to wait
						// until the next resize to do this since a larger group adds some amount of complexity to the
						// code of how things are converted since on the previous pass we couldn't convert a group - too large then...

						// This will cause the next time through that each element
						// will be the size we expect (including the text).
						_caption.Width = Double.NaN;
						VisualStateManager.GoToState(this, "HideCaptionOverflow", false);
						return base.MeasureOverride(availableSize);
					}
					return secondStepMeasure;
				}
				else if (Double.IsNaN(_caption.Width))
				{
					VisualStateManager.GoToState(this, "HideCaptionOverflow", false);
				}
			}

			// If we're here, we aren't trying to shrink the text any longer - we've reached 
			// the shrink limit.
			TextShrunkenAsSmallAsPossible = true;
			return measureSize;
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			IsMouseOver = true;
		} 
		 
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			IsMouseOver = false;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			if (Group != null)
			{
				EnsureVisualState();
				GroupVariantsCollection variants = Group.Variants;
				// A group with no variants receives the default set, so later sizing steps have
				// variants to work with.
				if (variants.Count <= 0)
				{
					variants = XamRibbonGroup.CreateDefaultVariants();
					foreach (GroupVariant variant in variants)
					{
						Group.Variants.Add(variant);
					}
				}

				_dialogButtonPlaceholder = GetTemplateChild("DialogButtonPlaceholder") as ContentControl;
				if (_dialogButtonPlaceholder != null && Group.DialogButton != null)
				{
					ButtonToolControl control = (ButtonToolControl)Group.DialogButton.GetToolControl();
					control.Tool.Ribbon = Group.Ribbon;
					control.GroupControl = this;
					control.Location = ToolLocation.RibbonGroupDialog;
					_dialogButtonPlaceholder.Content = control;

				}

				_collapsedDialogButtonPlaceholder = GetTemplateChild("CollapsedGroupDialogButtonPlaceholder") as ContentControl;
				if (_collapsedDialogButtonPlaceholder != null && Group.DialogButton != null)
				{
					ButtonToolControl control = (ButtonToolControl)Group.DialogButton.GetToolControl();
					control.Tool.Ribbon = Group.Ribbon;
					control.GroupControl = this;
					control.Location = ToolLocation.RibbonGroupDialog;
					_collapsedDialogButtonPlaceholder.Content = control;
				}
			}

			_toolPanelNormal = GetTemplateChild("ToolsPanelNormal") as RibbonToolPanelBase;
			if (_toolPanelNormal != null)
				_toolPanelNormal.Group = Group;

			// The old collapsed panel is detached from the group before the template's new panel
			// replaces it.
			if (_toolPanelCollapsed != null)
				_toolPanelCollapsed.Group = null;
			_toolPanelCollapsed = GetTemplateChild("ToolsPanelCollapsed") as RibbonToolPanelBase;
			if (_toolPanelCollapsed != null)
				_toolPanelCollapsed.Group = Group;

			_horizontalToolScrollViewer = GetTemplateChild("ToolsScrollViewer") as ScrollViewer;

			_popup = GetTemplateChild("Popup") as Popup;
			_popupRootElement = GetTemplateChild("ToolsContainer") as FrameworkElement;
			if (_popupRootElement != null) 
			{
				_popupRootElement.MouseEnter += new MouseEventHandler(Popup_MouseEnter);
				_popupRootElement.MouseLeave += new MouseEventHandler(Popup_MouseLeave);
				// The template's popup child is wrapped in a new canvas. The click catcher is
				// added first, so it renders beneath the original content and that content keeps
				// receiving its own clicks.
				_elementPopupRoot = new Canvas();
				_elementOutofPopup = new Canvas();
				_elementOutofPopup.Background = new SolidColorBrush(Colors.Transparent);
				_elementOutofPopup.MouseLeftButtonDown +=new MouseButtonEventHandler(ElementOutofPopup_MouseLeftButtonDown);
				UIElement child = _popup.Child;
				_popup.Child = _elementPopupRoot;
				_elementPopupRoot.Children.Add(_elementOutofPopup);
				_elementPopupRoot.Children.Add(child);
			}
			
			_caption = GetTemplateChild("Caption") as TextBlock;
			_captionOverflow = GetTemplateChild("CaptionOverflow") as TextBlock;
			SetupPanels();
		}

		/// <summary>
		/// Creates a <see cref="XamRibbonGroupAutomationPeer"/> Automation Peer.
		/// </summary>
		/// <returns>An <see cref="AutomationPeer"/>.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new XamRibbonGroupAutomationPeer(this);
		}

		#endregion 

		#region EventHandlers
		private void RootVisual_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (!IsMouseOver)
				IsDroppedDown = false;
		}

		private void RootVisual_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			IsPressed = false;
		}
		/// <summary>
		/// A click toggles the drop-down only if the press began on this control, and only when the
		/// group is collapsed or in the Quick Access Toolbar.
		/// </summary>
		private void RibbonGroupControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (IsPressed)
			{
				if (IsCollapsed || Location == GroupLocation.QuickAccessToolbar)
					IsDroppedDown = !IsDroppedDown;

			}
		}

		private void RibbonGroupControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (IsCollapsed || Location == GroupLocation.QuickAccessToolbar)
				IsPressed = true;
		}

		private void Popup_MouseLeave(object sender, MouseEventArgs e)
		{
			PopupIsMouseOver = false;
		}

		private void Popup_MouseEnter(object sender, MouseEventArgs e)
		{
			PopupIsMouseOver = true;
		}

		void Group_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Style")
			{
				// The group's Style is forwarded to this control whenever it changes.
				this.Style = Group.Style;
			}

			if (e.PropertyName == "DialogButton" && this.Group.DialogButton != null)
			{
				ButtonToolControl control = (ButtonToolControl)Group.DialogButton.GetToolControl();
				control.Tool.Ribbon = Group.Ribbon;
				control.GroupControl = this;
				control.Location = ToolLocation.RibbonGroupDialog;
				if (_collapsedDialogButtonPlaceholder != null)
					_collapsedDialogButtonPlaceholder.Content = control;

				control = (ButtonToolControl)Group.DialogButton.GetToolControl();
				control.Tool.Ribbon = Group.Ribbon;
				control.GroupControl = this;
				control.Location = ToolLocation.RibbonGroupDialog;
				if (_dialogButtonPlaceholder != null)
					_dialogButtonPlaceholder.Content = control;
			}
		}

		private void RibbonGroupControl_Unloaded(object sender, RoutedEventArgs e)
		{
            _isLoaded = false;
            // *** Make sure no static references are left - memory leaks.
            if (Application.Current.RootVisual != null)
            {
                // Removing these handlers releases the root visual's reference to this control.
                Application.Current.RootVisual.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
                Application.Current.RootVisual.RemoveHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonUp));
            }
		}

		private void RibbonGroupControl_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;
			if (Application.Current.RootVisual != null)
			{
				// Removing before adding keeps a repeated Loaded from subscribing twice; delegates
				// with the same target and method compare equal. The root visual sees clicks
				// anywhere, which closes the drop-down when a press is outside this control and
				// clears the pressed state when the button is released elsewhere.
				Application.Current.RootVisual.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown));
				Application.Current.RootVisual.RemoveHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonUp));
				Application.Current.RootVisual.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonDown), true);
				Application.Current.RootVisual.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(RootVisual_MouseLeftButtonUp), true);
			}
      	}
		#endregion 

		private void ElementOutofPopup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			IsDroppedDown = false;
		}



		private void RibbonGroupControl_LayoutUpdated(object sender, EventArgs e)
		{
			InvalidateElementOutofPopup();
		}

		#region INotifyPropertyChanged Members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		#endregion

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		#region IKeyTipContainer Members

		bool IKeyTipContainer.Deactivate()
		{
			return this.Deactivate();
		}

		/// <summary>
		/// Invoked when the element is being deactivated via its container. Returns true of the deactivation was successful.
		/// </summary>
		protected virtual bool Deactivate()
		{
			this.IsDroppedDown = false;

			return true;
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			return this.GetKeyTipProviders();
		}

		/// <summary>
		/// Retrieves the active key tip providers for a specific container.
		/// </summary>
		protected virtual IKeyTipProvider[] GetKeyTipProviders()
		{
			// Collapsed groups and Quick Access Toolbar groups take their providers from the
			// drop-down panel; expanded groups take them from the normal panel plus the dialog
			// button. Nested containers are flattened into one list.
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>();

			if (this.Location == GroupLocation.QuickAccessToolbar || this.IsCollapsed)
			{
				if (this._toolPanelCollapsed != null)
				{
					foreach (UIElement child in this._toolPanelCollapsed.Children)
					{
						IKeyTipProvider provider = child as IKeyTipProvider;
						if (provider != null)
							providers.Add(provider);

						IKeyTipContainer container = child as IKeyTipContainer;
						if (container != null)
							providers.AddRange(container.GetKeyTipProviders());
					}
				}
			}
			else if (this.IsCollapsed == false)
			{
				if (this._toolPanelNormal != null)
				{
					foreach (UIElement toolControl in this._toolPanelNormal.Children)
					{
						IKeyTipProvider provider = toolControl as IKeyTipProvider;
						if (provider != null)
							providers.Add(provider);

						IKeyTipContainer container = toolControl as IKeyTipContainer;
						if (container != null)
							providers.AddRange(container.GetKeyTipProviders());
					}

					if (this._dialogButtonPlaceholder != null && this._dialogButtonPlaceholder.Content != null)
						providers.Add((IKeyTipProvider)this._dialogButtonPlaceholder.Content);
				}
			}

			// A closed collapsed group offers itself, so its key tip opens the drop-down. The
			// collapsed dialog button is listed whenever the group is collapsed.
			if (this.IsCollapsed)
			{
				if (this.IsDroppedDown == false)
					providers.Add(this);

				if (this._collapsedDialogButtonPlaceholder != null && this._collapsedDialogButtonPlaceholder.Content != null)
					providers.Add((IKeyTipProvider)this._collapsedDialogButtonPlaceholder.Content);
			}

			return providers.ToArray();
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get { return this.ReuseParentKeyTips; }
		}

		protected virtual bool ReuseParentKeyTips
		{
			get { return true; }
		}

		#endregion

		#region IKeyTipProvider Members

		bool IKeyTipProvider.Activate()
		{
			return this.Activate();
		}

		/// <summary>
		/// Invoked when a the KeyTip associated with the provider is activated. Returns a value indicating if the provider is still active after the action is taken.
		/// </summary>
		protected virtual bool Activate()
		{
			// Returns true while the drop-down is open, which keeps key tip navigation inside this
			// container.
			if (this.IsEnabled)
			{
				this.IsDroppedDown = !this.IsDroppedDown;

				// If it is gaining focus from a key tip, we don't want the button to show as if a key is still pressed. Either way the first key
				// is pressed (F6 or Alt on desktop) or released (Alt on SL).
				if (this.IsDroppedDown)
					this.Group.Ribbon.ClearKeyInput();
			}

			return this.IsDroppedDown;
		}

		bool IKeyTipProvider.Equals(IKeyTipProvider provider)
		{
			return this.Equals(provider);
		}

		/// <summary>
		/// Compares the provider with the current one to see if they reference the same item. Returns true if they are the same.
		/// </summary>
		/// <param name="provider">Provider being compared.</param>
		protected virtual bool Equals(IKeyTipProvider provider)
		{
			// Reference equality: only this same instance matches.
			return provider == this;
		}

		IKeyTipContainer IKeyTipProvider.GetContainer()
		{
			return GetContainer();
		}

		/// <summary>
		/// Returns an associated container if there is one.
		/// </summary>
		protected virtual IKeyTipContainer GetContainer()
		{
			return this;
		}

		KeyTipAlignment IKeyTipProvider.Alignment
		{
			get { return this.Alignment; }
		}

		protected virtual KeyTipAlignment Alignment
		{
			get { return KeyTipAlignment.BottomCenter; }
		}

		string IKeyTipProvider.AutoGeneratePrefix
		{
			get { return null; }
		}

		protected virtual string AutoGeneratePrefix
		{
			get { return null; }
		}

		string IKeyTipProvider.Caption
		{
			get { return Caption; }
		}

		/// <summary>
		/// returns the caption for the provider
		/// </summary>
		protected virtual string Caption
		{
			get
			{
				return this.Group.Caption;
			}
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			get { return this.DeactivateParentContainersOnActivate; }
		}

		/// <summary>
		/// Used to indicate if the parent containers should be deactivated if the current control is activated.
		/// </summary>
		protected virtual bool DeactivateParentContainersOnActivate
		{
			get { return true; }
		}

		bool IKeyTipProvider.IsKeyTipEnabled
		{
			get { return this.IsEnabled; }
		}

		bool IKeyTipProvider.IsVisible
		{
			get { return this.IsVisible; }
		}

		protected virtual bool IsVisible
		{
			get
			{
				return this.Visibility == Visibility.Visible;
			}
		}

		string IKeyTipProvider.KeyTipValue
		{
			get { return this.KeyTipValue; }
		}

		/// <summary>
		/// Returns a string value to display as the KeyTip if the KeyTipVisibility property of the Ribbon is set to KeyTipVisibility.Visible. This value can be in the format of (i.e. H,F,RP) or an number - in which case each level of elements will use numerical indexes to activate them (i.e. 1,1,4). A format control will also be available to determine which one the end user can select.
		/// </summary>
		protected virtual string KeyTipValue
		{
			get
			{
				return this.Group.KeyTip;
			}
		}


		string IKeyTipProvider.KeyTipValueResolved
		{
			get
			{
				return this.KeyTipValueResolved;
			}
			set
			{
				this.KeyTipValueResolved = value;
			}
		}

		/// <summary>
		/// Gets or sets the actual string that the manager is to display for the provider. When the Ribbon is initialized, it
		/// will call each visible IKeyTipProvider and IKeyTipContainer to resolve the key tips since several considerations need to
		/// be made to determine if it should be something manually defined or if it should be numerical or string based.
		/// </summary>
		protected virtual string KeyTipValueResolved { get; set; }

		Point IKeyTipProvider.KeyTipLocation
		{
			get { return this.KeyTipLocation; }
		}

		protected virtual Point KeyTipLocation
		{
			get
			{
				// Before layout, the last computed location is returned.
				if (ActualHeight == 0 || ActualWidth == 0)
					return _location;

				String keyTipValue = ((IKeyTipProvider)this).KeyTipValueResolved;

				GeneralTransform gt = this.TransformToVisual(Application.Current.RootVisual);
				_location = gt.Transform(new Point(0, 0));
				if (this._groupLocation == GroupLocation.QuickAccessToolbar)
				{
					// This centres the tip horizontally and places it two thirds down. For
					// example, a height of 30 adds 20 to Y.
					_location.X += (ActualWidth / 2) - ((this.Group.Ribbon.KeyTipManager).GetKeyTipWidth(keyTipValue) / 2);
					_location.Y += (ActualHeight - (ActualHeight / 3));
				}
				if (IsCollapsed)
				{
					// A collapsed group's tip sits centred below its bottom edge. For a collapsed
					// Quick Access Toolbar group, both adjustments apply.
					_location.X += (ActualWidth / 2) - ((this.Group.Ribbon.KeyTipManager).GetKeyTipWidth(keyTipValue) / 2);
					_location.Y += ActualHeight;
				}

				return _location;
			}
		}

		char IKeyTipProvider.Mnemonic
		{
			get { return this.Mnemonic; }
		}

		/// <summary>
		/// Returns the character to display in the KeyTip if the KeyTipVisibility property is set to KeyTipVisibility.Visible if the KeyTip number (i.e. H,2) can not be generated.
		/// </summary>
		protected virtual char Mnemonic
		{
			get
			{
				if (this.Location == GroupLocation.QuickAccessToolbar)
				{
					foreach (QatPlaceholderTool tool in this.Group.Ribbon.QuickAccessToolbar.Tools)
					{
						if (tool.TargetId == this.Group.Id)
						{
							// The mnemonic is the first character of the one-based toolbar
							// position. Index 0 gives '1', and index 9 gives "10", so '1'.
							return ((this.Group.Ribbon.QuickAccessToolbar.Tools.IndexOf(tool)) + 1).ToString()[0];
						}
					}
				}

				return Utilities.GetFirstMnemonicChar(this.Group.Caption, System.Globalization.CultureInfo.CurrentCulture);
			}
		}

		UIElement IKeyTipProvider.AdornedElement
		{
			get { return this.AdornedElement; }
		}

		protected virtual UIElement AdornedElement
		{
			get { return this; }
		}

		char IKeyTipProvider.DefaultPrefix
		{
			get { return this.DefaultPrefix; }
		}

		protected virtual char DefaultPrefix
		{
			get { return 'G'; }
		}

		bool IKeyTipProvider.CanAutoGenerateKeyTip
		{
			get { return this.CanAutoGenerateKeyTip; }
		}

		protected virtual bool CanAutoGenerateKeyTip
		{
			get { return true; }
		}

		#endregion
	}
}
