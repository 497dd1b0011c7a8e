/*
 * A control that hosts one child element inside a panel from its template and scrolls it
 * vertically with a top and a bottom button. OnApplyTemplate finds the panel and buttons by name,
 * hooks the button clicks and moves Child into the panel; ChildChanged keeps the panel in step
 * when Child changes later. A click stores a start position and a signed distance and plays an
 * animation. Each tick of that animation sets the panel's scroll position and requests a new
 * measure. MeasureOverride then measures the panel with unlimited height and picks the visual
 * states that show or hide each button.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Menus.Primitives
{
	[ContentProperty("Child")]
	public class VerticalRibbonScrollViewer : Control
	{
		#region Member Variables

		private VerticalRibbonScrollViewerPanel _scrollPanel;
		private Button _topScrollButton;
		private Button _bottomScrollButton;
		/// <summary>
		/// Its Tick handler is attached in the constructor and does the actual scrolling.
		/// </summary>
		private Infragistics.Animation _scrollAnimation;

		/// <summary>
		/// Signed: positive scrolls down and negative scrolls up. It is set only by the click
		/// handlers.
		/// </summary>
		double _scrollDistance;
		/// <summary>
		/// Each tick offsets from this saved start, not from the current position, so ticks don't
		/// accumulate.
		/// </summary>
		double _orginalPosition;
		/// <summary>
		/// Set by every animation tick and cleared at the end of MeasureOverride. While it is set,
		/// a button that is already visible is not forced back to its Normal state.
		/// </summary>
		private bool _causedByButtonPress;

		#endregion // Member Variables

		#region Constructors

		public VerticalRibbonScrollViewer()
		{
			this.DefaultStyleKey = typeof(VerticalRibbonScrollViewer);
			_scrollAnimation = new Infragistics.Animation();
			_scrollAnimation.Duration = 30;
			_scrollAnimation.Tick += new EventHandler<Infragistics.AnimationEventArgs>(ScrollAnimation_Tick);
		}

		#endregion // Constructors

		#region Public Methods

		#region Child


		public UIElement Child
		{
			get { return (UIElement)GetValue(ChildProperty); }
			set { SetValue(ChildProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="Child"/>.
		/// </summary>
		public static readonly DependencyProperty ChildProperty =
			DependencyProperty.Register("Child",
										typeof(UIElement),
										typeof(VerticalRibbonScrollViewer),
										new PropertyMetadata(new PropertyChangedCallback(ChildChanged)));

		/// <summary>
		/// Does nothing until a template panel exists; OnApplyTemplate adds the current Child at
		/// that point. Removing the old value before adding the new one keeps the panel at a single
		/// child.
		/// </summary>
		private static void ChildChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			VerticalRibbonScrollViewer me = (VerticalRibbonScrollViewer)obj;

			if (me._scrollPanel != null)
			{
				if (e.OldValue != null)
				{
					me._scrollPanel.Children.Remove((UIElement)e.OldValue);
				}
				if (e.NewValue != null)
				{
					me._scrollPanel.Children.Add((UIElement)e.NewValue);
				}
			}
		}

		#endregion

		#endregion //Public Methods

		#region Internal Methods

		/// <summary>
		/// Read only by EnsureMenuAreClosed; when it is null, clicks close nothing.
		/// </summary>
		internal MenuToolControlBase OwnerMenu	{ get; set; }

		protected internal VerticalRibbonScrollViewerPanel ScrollPanel
		{
			get { return _scrollPanel; }
		}

        protected internal Infragistics.Animation ScrollAnimation
        {
            get { return _scrollAnimation; }
        }

        protected internal double ScrollDistance
        {
            get { return _scrollDistance; }
            set { _scrollDistance = value; }
        }

        protected internal double OriginalPosition
        {
            get { return _orginalPosition; }
            set { _orginalPosition = value; }
        }

		#endregion // Internal Methods

		#region Overridden

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			if(_topScrollButton != null)
			{
				_topScrollButton.Click -= new RoutedEventHandler(TopScrollButton_Click);
				_topScrollButton = null;
			}

			if(_bottomScrollButton != null)
			{
				_bottomScrollButton.Click -= new RoutedEventHandler(BottomScrollButton_Click);
				_bottomScrollButton = null;
			}

			if (_scrollPanel != null)
			{
				// Detaches Child from the previous panel so it can be added to the new one, since
				// an element can't have two visual parents.
				_scrollPanel.Children.Clear();
			}

			_scrollPanel = this.GetTemplateChild("ScrollPanel") as VerticalRibbonScrollViewerPanel;

			if(_scrollPanel != null)
			{
				_scrollPanel.Owner = this;

				// The buttons are looked up only when the panel exists. A template without
				// ScrollPanel gets no scrolling, and Child is not shown.
				_topScrollButton = this.GetTemplateChild("TopScrollButton") as Button;
				if (_topScrollButton != null)
				{
					_topScrollButton.Click += new RoutedEventHandler(TopScrollButton_Click);
				}

				_bottomScrollButton = this.GetTemplateChild("BottomScrollButton") as Button;
				if (_bottomScrollButton != null)
				{
					_bottomScrollButton.Click += new RoutedEventHandler(BottomScrollButton_Click);
				}

				if (Child != null)
				{
					_scrollPanel.Children.Add(Child);
				}
			}		
		}

		/// <summary>
		/// The panel is measured with infinite height so ActualDesiredHeight is the full content
		/// height. For example, with content 500 high in 200 of space the maximum scroll is 300. At
		/// position 0 only the bottom button shows, at 300 only the top one, and at 120 both show.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{		
			Size s = base.MeasureOverride(availableSize);

			if (_scrollPanel != null)
				_scrollPanel.Measure(new Size(availableSize.Width, double.PositiveInfinity));

			if (_scrollPanel != null)
			{
				if (_scrollPanel.ActualDesiredHeight > availableSize.Height)
				{
					// We need vertical scroll
					if(_scrollPanel.ScrollPosition <= 0)
					{
						VisualStateManager.GoToState(this, "NoTopScroll", false);
						VisualStateManager.GoToState(this, "BottomScroll", false);
					}
					else
					{
						if (_topScrollButton != null)
						{
							if (!_causedByButtonPress || _topScrollButton.Visibility == System.Windows.Visibility.Collapsed)
							{
								VisualStateManager.GoToState(_topScrollButton, "Normal", false);
							}
						}

						VisualStateManager.GoToState(this, "TopScroll", false);

						double maxScrollValue = _scrollPanel.ActualDesiredHeight - availableSize.Height;

						if (_scrollPanel.ScrollPosition >= maxScrollValue)
						{
							VisualStateManager.GoToState(this, "NoBottomScroll", false);
						}
						else
						{
							if (_bottomScrollButton != null)
							{
								if (!_causedByButtonPress || _bottomScrollButton.Visibility == System.Windows.Visibility.Collapsed)
								{
									VisualStateManager.GoToState(_bottomScrollButton, "Normal", false);
								}
							}

							VisualStateManager.GoToState(this, "BottomScroll", false);
						}
					}
				}
				else
				{
					// No scroll needed
					VisualStateManager.GoToState(this, "NoTopScroll", false);
					VisualStateManager.GoToState(this, "NoBottomScroll", false);
					// When content fits, any leftover offset is cleared so the content isn't shown
					// shifted after a resize.
					_scrollPanel.ScrollPosition = 0;
				}

				_causedByButtonPress = false;
			}

			return s;
		}

		#endregion // Overridden

		#region Private Methods

		private void BottomScrollButton_Click(object sender, RoutedEventArgs e)
		{
			if (!_scrollAnimation.IsPlaying)
			{
				// Remaining distance to the bottom. For example, content 500 high, view 200 and
				// position 100 leave 200, which is not more than one page, so it is scrolled in
				// one step.
				double allowedHeight = this._scrollPanel.ActualDesiredHeight - this.ActualHeight;
				allowedHeight -= this._scrollPanel.ScrollPosition;

				if (allowedHeight > 0)
				{
					// When more than one page is left, the step is a whole number of items that
					// fit in the view. For example, a view of 200 with 30 high items gives 6
					// items, so the step is 180; with no item height it is one view height. Less
					// than one page left is scrolled as it is.
					if (allowedHeight > this.ActualHeight)
					{
						if (_scrollPanel.ItemHeight != 0)
						{
							int visibleCount = (int)(this.ActualHeight / _scrollPanel.ItemHeight);
							allowedHeight = (visibleCount) * _scrollPanel.ItemHeight;
						}
						else
						{
							allowedHeight = this.ActualHeight;
						}
					}

					_orginalPosition = this.ScrollPanel.ScrollPosition;
					_scrollDistance = allowedHeight;

					// Clicks made while the animation is playing don't start a new scroll, but
					// they still close menus.
					_scrollAnimation.Play();			
				}
			}

			EnsureMenuAreClosed();
		}

		private void TopScrollButton_Click(object sender, RoutedEventArgs e)
		{
			if (!_scrollAnimation.IsPlaying)
			{
				// Scrolling up can move at most the current position. For example, position 250,
				// view 200 and item height 30 give a step of 180, ending at 70. From position 150
				// the step is the full 150, back to 0.
				double allowedHeight = this._scrollPanel.ScrollPosition;

				if (allowedHeight < this._scrollPanel.ActualDesiredHeight)
				{
					if (allowedHeight > this.ActualHeight)
					{
						if (_scrollPanel.ItemHeight != 0)
						{
							int visibleCount = (int)(this.ActualHeight / _scrollPanel.ItemHeight);
							allowedHeight = (visibleCount) * _scrollPanel.ItemHeight;
						}
						else
						{
							allowedHeight = this.ActualHeight;
						}
					}

					_orginalPosition = this.ScrollPanel.ScrollPosition;
					_scrollDistance = allowedHeight * -1;

					_scrollAnimation.Play();					
				}
			}

			EnsureMenuAreClosed();
		}

		private void ScrollAnimation_Tick(object sender, Infragistics.AnimationEventArgs e)
        {
			_causedByButtonPress = true;
            // The position is the start plus the distance scaled by e.Value, so a Value of 1 lands
            // exactly on start plus distance.
            _scrollPanel.ScrollPosition = _orginalPosition + (_scrollDistance * e.Value);
            this.InvalidateMeasure();
            this.InvalidateMeasure();
        }

		/// <summary>
		/// Closes the drop-down and clears the hover flag on each MenuToolControlBase in the owner
		/// menu's items panel. Other children are skipped, and it does nothing when OwnerMenu or
		/// its ItemsPanel is null.
		/// </summary>
		private void EnsureMenuAreClosed()
		{
			if (null != this.OwnerMenu && null != this.OwnerMenu.ItemsPanel)
			{
				UIElementCollection children = this.OwnerMenu.ItemsPanel.Children;
				foreach (UIElement element in children)
				{
					MenuToolControlBase control = element as MenuToolControlBase;
					if (null != control)
					{
						control.IsDroppedDown = false;
						control.IsMouseOver = false;
					}
				}
			}
		}

		#endregion // Private Methods
	}
}
