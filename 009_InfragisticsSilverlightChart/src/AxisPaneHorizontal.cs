/*
 * Draws a horizontal chart axis pane from its Axis and ChartControl: a clipped tick-mark panel, a
 * label panel and an optional zoombar in a scroll panel. Resizes, Refresh and Update all lead to
 * DrawAxisPanel, which sets up the zoombar, clears the panels when RefreshRequired is set,
 * recalculates the axis size and window, and then draws ticks and labels unless the scene is a
 * pie. Zoombar changes are batched: each ZoomChanging event stores its range, the first of a burst
 * starts a 100 ms timer, and the tick applies the last range to the axis window, redraws, scrolls
 * the layer viewers and resets the counter. Labels are built in two passes: InitializeLabels
 * creates and measures them, AutoResizeLabels may shrink or truncate them, and DrawAxisLabels
 * positions the in-window ones. Secondary X axes are mirrored vertically, and their labels and
 * error text carry a counter-flip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using Infragistics.Controls;
using System.Windows.Threading;
using Infragistics.Controls.Charts;
namespace Infragistics.Silverlight.Chart
{
	#region AxisPanelHorizontal
	[TemplatePartAttribute(Name = AXISPANEL_elementTickMarkPanelName, Type = typeof(System.Windows.Controls.Panel))]
    [TemplatePartAttribute(Name = AXISPANEL_elementLabelPanelName, Type = typeof(System.Windows.Controls.Panel))]
	[TemplatePartAttribute(Name = AXISPANEL_elementScrollPanelName, Type = typeof(System.Windows.Controls.Panel))]
	[TemplatePartAttribute(Name = AXISPANEL_elementRootName, Type = typeof(System.Windows.Controls.Panel))]
	public class AxisPaneHorizontal : AxisPane
	{
		#region Constants
		/// <summary>
		/// Template part names. OnApplyTemplate looks the panels up by these strings, so a template
		/// that uses other names leaves the matching panel property null.
		/// </summary>
		private const string AXISPANEL_elementRootName = "RootElement";
		private const string AXISPANEL_elementScrollPanelName = "ScrollPanel";
		private const string AXISPANEL_elementTickMarkPanelName = "TickMarkPanel";
        private const string AXISPANEL_elementLabelPanelName = "LabelPanel";

		#endregion // Constants

		#region Fields
		/// <summary>
		/// Number of ZoomChanging events since the last timer tick. Zero means no burst is pending,
		/// so the next event starts the timer; Timer_Tick sets it back to zero.
		/// </summary>
		private int _scrollScaleChange;
		private System.Windows.Threading.DispatcherTimer _timer;
		/// <summary>
		/// Range captured from the latest ZoomChanging event of a burst. Later events in the same
		/// burst overwrite it.
		/// </summary>
		private Infragistics.Controls.Range _newRange;
		#endregion //Fields

		#region Properties
		internal int ScrollScaleChange
		{
			get { return this._scrollScaleChange; }
			set { this._scrollScaleChange = value; }
		}

		internal System.Windows.Threading.DispatcherTimer Timer { get { return this._timer; } set { this._timer = value; } }

		internal Infragistics.Controls.Range NewRange { get { return this._newRange; } set { this._newRange = value; } }
		#endregion
		#region Construction
		public AxisPaneHorizontal()
		{
			DefaultStyleKey = typeof(AxisPaneHorizontal);
			this.RefreshRequired = true;
			// Every resize redraws the pane, because the tick clip and the zoombar size are taken
			// from the current actual sizes.
			this.SizeChanged += new SizeChangedEventHandler(this.AxisPanel_SizeChanged);


			DispatcherTimer timer = new DispatcherTimer();
			// A burst of ZoomChanging events that arrives within this window is applied once, on
			// the next tick, with only its last range.
			timer.Interval = TimeSpan.FromMilliseconds(100);
			this.Timer = timer;
			this.Timer.Tick += new EventHandler(this.Timer_Tick);
		}

		private void AxisPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.DrawAxisPanel();
		}
		#endregion //Construction

		#region Methods
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Each part is cast with as, so a missing part or one of the wrong type leaves the
			// property null; Refresh and Update check TickMarkPanel and LabelPanel before drawing.
			this.RootElement =				GetTemplateChild(AXISPANEL_elementRootName) as Panel;
			this.ScrollPanel =				GetTemplateChild(AXISPANEL_elementScrollPanelName) as Panel;
			this.TickMarkPanel =			GetTemplateChild(AXISPANEL_elementTickMarkPanelName) as Panel;
			this.LabelPanel =				GetTemplateChild(AXISPANEL_elementLabelPanelName) as Panel;
		}

		private void DrawAxisPanel()
		{
			if (ChartControl == null)
				return;

			// Refresh and Update skip drawing while GridArea is null, so this lazy lookup during a
			// size-change draw is what lets them run afterwards.
			if (this.GridArea == null)
				this.GridArea = this.ChartControl.Scene.GridArea;

			Panel tickMarkPanel = this.TickMarkPanel;
			if (tickMarkPanel != null)
			{
				// Clips ticks to the pane's own bounds, so ticks placed outside the visible window
				// do not paint over neighbouring areas.
				RectangleGeometry clip = new RectangleGeometry();
				clip.Rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
				tickMarkPanel.Clip = clip;
			}

			if (this.Axis.ScrollEnabled)
			{
				this.ScrollPanel.Visibility = Visibility.Visible;

				if (ScrollPanel != null)
				{
					try
					{
						XamZoombar scrollbar;

						// The zoombar is created once and then reused. Its style is bound to the
						// axis's ZoombarStyle, so later style changes still reach it, and its
						// starting range comes from the axis scroll scale and position.
						if (this.ScrollBar == null)
						{
							scrollbar = new XamZoombar();
							scrollbar.SetBinding(XamZoombar.StyleProperty, new Binding("ZoombarStyle") { Source = this.Axis });

							scrollbar.Orientation = Orientation.Horizontal;
							scrollbar.Range.FromScaleScroll(this.Axis.ScrollScale, this.Axis.ScrollPosition);
							scrollbar.ZoomChanging += new EventHandler<ZoomChangeEventArgs>(this.Scrollbar_ZoomChanging);

							ScrollBar = scrollbar;
						}
						else
							scrollbar = this.ScrollBar;

						if (scrollbar != null && this.ChartControl.IsAxisChart())
						{
							// Adds the zoombar only when it is not already a child, so repeated
							// draws do not add it twice. Detach is called first, before it is
							// parented here.
							if (!ScrollPanel.Children.Contains(scrollbar))
							{
								scrollbar.Detach();
								this.ScrollPanel.Children.Add(scrollbar);
							}
						}
						else
						{
							// On charts that are not axis charts the panel is emptied, but the
							// zoombar is kept in ScrollBar for later draws.
							this.ScrollPanel.Children.Clear();
						}

						scrollbar.Height = this.ScrollPanel.ActualHeight;
						scrollbar.Width = this.ScrollPanel.ActualWidth;

						if (scrollbar.Height != 0)
						{
							scrollbar.RenderTransform = new ScaleTransform() { CenterY = 0, ScaleY = this.ScrollPanel.ActualHeight / scrollbar.Height };
						}

					}
					catch
					{
						// Any exception while setting up the zoombar replaces it with an error
						// message. For a secondary X axis the text is flipped in advance, because
						// the whole pane is mirrored at the end of this method.
						TextBlock text = new TextBlock();
						text.Text = SR.GetString("Error_Zoombar_Reference");
						text.TextWrapping = TextWrapping.Wrap;
						text.Height = 30;
						text.Width = this.ScrollPanel.ActualWidth;

						if (this.Axis.AxisType == AxisType.SecondaryX)
						{
							text.RenderTransform = new ScaleTransform() { ScaleX = 1, ScaleY = -1, CenterY = text.Height / 3 };
						}

						this.ScrollPanel.Children.Add(text);
					}
				}
			}
			else
			{
				this.ScrollPanel.Visibility = Visibility.Collapsed;
			}

			// Refresh sets RefreshRequired to true and Update sets it to false, so only a refresh
			// clears both panels at this point.
			if (this.RefreshRequired)
			{
				this.TickMarkPanel.Children.Clear();
				this.LabelPanel.Children.Clear();
			}

			// Recomputed before drawing because tick and label placement depends on
			// GetWindowBasedPosition and on WindowMinimum and WindowMaximum.
			this.Axis.CalculateAxisSize();
			this.Axis.CalculateWindowMinAndMax();

			// Pie scenes have no axis scale, so they get no ticks or labels.
			if (!ChartControl.IsSceneType(SceneType.Pie))
			{
				this.DrawTickMarks();
				this.DrawAxisLabels();
			}

			// Mirroring about half the height keeps the pane inside its own bounds.
			if (this.Axis.AxisType == AxisType.SecondaryX)
			{
				// flip the horizontal axes the correct way up
				this.RenderTransform = new ScaleTransform() { ScaleX = 1, ScaleY = -1, CenterY = this.ActualHeight / 2 };
			}
		}

		/// <summary>
		/// Stores the latest range of a burst and starts the timer. The counter keeps later
		/// events in the burst from restarting it.
		/// </summary>
		private void Scrollbar_ZoomChanging(object sender, ZoomChangeEventArgs e)
		{
			if (this.Axis == null)
				return;

			this.NewRange = e.NewRange;
			// Only the first event of a burst starts the timer, which is when the counter is still
			// zero.
			if (this.ScrollScaleChange == 0)
			{
				this.Timer.Start();
			}

			this.ScrollScaleChange++;
        }

		private void Timer_Tick(object sender, System.EventArgs e)
		{
			bool scaleHasChanged = false;

			// Scales are compared after rounding to 5 decimals, so floating drift such as
			// 0.300000001 against 0.3 does not count as a zoom.
			if (Math.Round(this.Axis.ScrollScale, 5) != Math.Round(NewRange.Scale, 5))
				scaleHasChanged = true;

			// Suspends updates for this axis, so that only one match update is fired from Axis.set_ScrollPosition
			this.Axis.SuspendUpdates = true;
			//Suspends the chart from animating axis changes, so that axis changes are visible immediately
			ChartControl.IsAnimationEnabled = false;

			this.Axis.ScrollPosition = NewRange.Scroll;

			this.Axis.ScrollScale = NewRange.Scale;
			// Maps the zoombar's fractional range onto axis values. For example, with an internal
			// range of 0 to 100, Scale 0.25 and Minimum 0.4, the length is 100, the window length
			// is 25, and the window runs from 40 to 65.
			double length = this.Axis.InternalMaximum - this.Axis.InternalMinimum;
			double windowLength = length * NewRange.Scale;
			this.Axis.WindowMinimum =  this.Axis.InternalMinimum + (NewRange.Minimum * length);
			this.Axis.WindowMaximum = Axis.WindowMinimum + windowLength;

			this.Axis.CalculateAxisSize();

			DrawTickMarks();
			DrawAxisLabels();

			// Layers are updated only when the zoom level changed. A pure scroll just moves the
			// layer scroll viewers below.
			if (this.Axis.IsScaleChanging || scaleHasChanged) //should not update the layers when just scrolling
			{
				UpdateLayers();
			}
			foreach (ChartLayerViewer layer in ChartControl.GetChartLayers(Axis))
			{
				if (layer.ScrollViewer != null)
				{
					// The offset is SizeInPixels × Scroll × (1 − Scale). For example, 1000 × 0.5 ×
					// 0.8 = 400 px for a half-way scroll at scale 0.2.
					layer.ScrollViewer.ScrollToHorizontalOffset(this.Axis.SizeInPixels * (NewRange.Scroll - (NewRange.Scroll * NewRange.Scale)));
				}
			}

			this.Axis.IsScrollChanging = false;
			this.Axis.IsScaleChanging = false;

			// Re-enable animation of axis changes
			ChartControl.IsAnimationEnabled = true;
			// Re-enable matching of axis offsets
			this.Axis.SuspendUpdates = false;

			// Resetting the counter and stopping the timer lets the next ZoomChanging event start
			// a new burst.
			this.ScrollScaleChange = 0;
			this.Timer.Stop();
		}

		public override void Refresh()
		{
			if (this.GridArea != null && this.TickMarkPanel != null && this.LabelPanel != null)
			{
				this.RefreshRequired = true;

				this.TickMarkPanel.Children.Clear();
				this.LabelPanel.Children.Clear();

					this.DrawAxisPanel();
			}
		}

		/// <summary>
		/// Redraws without the up-front panel clearing, although DrawTickMarks and DrawAxisLabels
		/// still clear their own panels.
		/// </summary>
		public override void Update()
		{
			if (this.GridArea != null && this.TickMarkPanel != null && this.LabelPanel != null)
			{
				this.RefreshRequired = false;
				this.DrawAxisPanel();
			}
		}

		/// <summary>
		/// Draws the tick marks on the axis panel.
		/// </summary>
		private void DrawTickMarks()
		{
            // Returns without touching the panel when there is nothing to draw, or when the axis
            // is collapsed.
            if (this.TickMarkPanel == null || this.Axis == null || this.Axis.Visibility == Visibility.Collapsed)
				return;

			this.TickMarkPanel.Children.Clear();
            
            // Ticks are rotated 90°, so each tick's width becomes its vertical extent, and the
            // panel must be as tall as the longest tick.
            double tickmarkPanelHeight = 0d;

			if (this.Axis.MajorTickMark != null && this.Axis.MajorTickMark.Visibility == Visibility.Visible)
				this.DrawMajorTickMarks(ref tickmarkPanelHeight);

			if (this.Axis.MinorTickMark != null && this.Axis.MinorTickMark.Visibility == Visibility.Visible)
				this.DrawMinorTickMarks(ref tickmarkPanelHeight);

			// The panel height only grows. It is set when unset (NaN) or smaller, and it is never
			// reduced here.
			if (Double.IsNaN(this.TickMarkPanel.Height) || this.TickMarkPanel.Height < tickmarkPanelHeight)
				this.TickMarkPanel.Height = tickmarkPanelHeight;
		}

		private void DrawMajorTickMarks(ref double tickmarkPanelHeight)
		{
			this.Axis.MajorTickMark.Axis = this.Axis;
			// A positive Unit on the tick mark overrides the axis interval. Minor ticks default to
			// half the interval, so an interval of 10 gives minor ticks every 5.
			double interval = this.Axis.MajorTickMark.Unit > 0 ? this.Axis.MajorTickMark.Unit : this.Axis.InternalInterval;
			foreach (double value in this.GetTickMarkIntervals(this.Axis, interval, true))
			{
				// Indexed axes draw no ticks at either end of the internal range.
				if (this.Axis.Indexed &&
					(value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				if (!this.IsValueVisible(value, true))
					continue;

				Mark tick = new Mark();
				if (this.Axis.MajorTickMark.Fill != null)
					tick.Fill = this.Axis.MajorTickMark.Fill;
				if (this.Axis.MajorTickMark.Stroke != null)
					tick.Stroke = this.Axis.MajorTickMark.Stroke;

				// The Mark's default width is scaled by TickMarkSize, and its height is the stroke
				// thickness. After the 90° rotation the width runs down from the top edge.
				tick.Width *= this.Axis.MajorTickMark.TickMarkSize;
				tick.Height = tick.StrokeThickness = this.Axis.MajorTickMark.StrokeThickness;
                tickmarkPanelHeight = Math.Max(tickmarkPanelHeight, tick.Width);
				XamWebChart.SetStyle(tick, this.Axis.MajorTickMark.TickMarkStyle);

                Canvas.SetTop(tick, 0);
                // The half-height shift centres the rotated stroke on the value's window position.
                Canvas.SetLeft(tick, this.Axis.GetWindowBasedPosition(value) + (tick.Height/2));
                tick.RenderTransform = new RotateTransform() { Angle = 90 };

				this.TickMarkPanel.Children.Add(tick);
			}
		}

		private void DrawMinorTickMarks(ref double tickmarkPanelHeight)
		{
			this.Axis.MinorTickMark.Axis = this.Axis;
			double interval = this.Axis.MinorTickMark.Unit > 0 ? this.Axis.MinorTickMark.Unit : this.Axis.InternalInterval / 2;
			foreach (double value in this.GetTickMarkIntervals(this.Axis, interval, false))
			{
				if (this.Axis.Indexed &&
					(value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				if (!this.IsValueVisible(value, false))
					continue;

				Mark tick = new Mark();
				if (this.Axis.MinorTickMark.Fill != null)
					tick.Fill = this.Axis.MinorTickMark.Fill;
				if (this.Axis.MinorTickMark.Stroke != null)
					tick.Stroke = this.Axis.MinorTickMark.Stroke;

				tick.Width *= this.Axis.MinorTickMark.TickMarkSize;
				tick.Height = tick.StrokeThickness = this.Axis.MinorTickMark.StrokeThickness;
                tickmarkPanelHeight = Math.Max(tickmarkPanelHeight, tick.Width);
                
				XamWebChart.SetStyle(tick, this.Axis.MinorTickMark.TickMarkStyle);

                Canvas.SetTop(tick, 0);
                double position;
                // Only minor ticks use logarithmic placement on logarithmic axes. Major ticks
                // always use GetWindowBasedPosition.
                if (this.Axis.Logarithmic)
                {
                    position = this.Axis.GetWindowBasedPositionLogarithmic(value);
                }
                else
                {
                    position = this.Axis.GetWindowBasedPosition(value);
                }
                Canvas.SetLeft(tick, position + (tick.Height / 2));
                tick.RenderTransform = new RotateTransform() { Angle = 90 };

				this.TickMarkPanel.Children.Add(tick);
			}
		}

		private void DrawAxisLabels()
		{
			if (this.Axis == null)
                return;

			// Label settings that are null still produce labels with default fonts. Only an
			// explicitly collapsed label setting suppresses them.
			if (this.Axis.Label != null && this.Axis.Label.Visibility == Visibility.Collapsed)
				return;

            if (this.LabelPanel == null)
                return;

			int labelIndex = 0;

			double angleDegrees = 0;
			double yOffset = 0;
            double longestLabelWidth = 0;
			double labelPanelHeight = 0;

			// Collections to store labels. Label visibility is manipulated when we render the panel,
			// to place all labels in the centre of the area
			List<Label> labels = new List<Label>();
			List<Label> visibleLabels = new List<Label>();

			if (this.Axis.Label != null)
			{
                angleDegrees = this.Axis.Label.Angle;
				// Every unit of DistanceFromAxis moves labels 5 px away from the axis, so 2 gives
				// 10 px.
				yOffset = 5 * this.Axis.Label.DistanceFromAxis;
			}

			// Initialize the labels so we can figure out the longest label and the label panel height
			this.InitializeLabels(labels, visibleLabels, labelIndex, angleDegrees, out labelPanelHeight);

			// See if we need to AutoResize the labels to fit in the available space
            double labelHeight;
            // Auto-resizing (the default when Label is null) picks one font size and truncates
            // labels. Otherwise the longest width is measured from all labels as they are.
            if (this.Axis.Label == null || this.Axis.Label.AutoResize)
                this.AutoResizeLabels(labels, visibleLabels, out labelHeight, out longestLabelWidth);
            else
                foreach (Label curLabel in labels)
                    if (curLabel.Text != null)
                        longestLabelWidth = Math.Max(longestLabelWidth, Platform.GetStringSizePixels(curLabel.Text, curLabel.FontFamily, curLabel.FontSize, curLabel.FontStretch, curLabel.FontStyle, curLabel.FontWeight).Width);

			// We've figured out how big the label panel needs to be so set it
			this.LabelPanel.Height = labelPanelHeight;

			// We've already created labels and don't want duplicates, so clear existing labels before we add new ones
			this.LabelPanel.Children.Clear();
			// This loop walks the same values with the same in-window filter as InitializeLabels,
			// so the n-th in-window value matches visibleLabels[n].
			labelIndex = 0;
            
			for (double value = this.Axis.InternalMinimum; value <= this.Axis.InternalMaximum; value += this.Axis.InternalInterval)
			{
				if (this.Axis.Indexed &&
					(value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				if (value < this.Axis.WindowMinimum || value > this.Axis.WindowMaximum)
					continue;

                Label label = visibleLabels[labelIndex];
                // The LabelAdding handler may replace the text, so the text is read back from the
                // event args before the label is measured.
                LabelAddingEventArgs cancelable = new LabelAddingEventArgs(label.Text);
                ChartControl.RaiseLabelAddingEvent(label, cancelable);
                label.Text = cancelable.Text;
                TransformGroup labelTransform = new TransformGroup();
				double position = this.Axis.GetWindowBasedPosition(value);
				Size boundingBox = Platform.GetStringSizePixels(label.Text, label.FontFamily, label.FontSize, label.FontStretch, label.FontStyle, label.FontWeight);
				Size rotatedBoundingBox = Platform.GetStringBounds(label.Text, angleDegrees, label.FontFamily, label.FontSize, label.FontStretch, 
					label.FontStyle, label.FontWeight);

                switch (this.Axis.AxisType)
				{
				    case AxisType.PrimaryX:	
					    // place the label at Y = 0 on rotated axes and at negative y with non rotated axes
					    if ((angleDegrees - 90)/360 == Math.Floor((angleDegrees - 90)/360))
					    {
						    label.Width = longestLabelWidth;
						    label.TextAlignment = this.Axis.Label.TextAlignment;
						    labelTransform.Children.Add(new RotateTransform() { Angle = angleDegrees, CenterX = rotatedBoundingBox.Width / 2, CenterY = rotatedBoundingBox.Width / 2 });
						    labelTransform.Children.Add(new TranslateTransform() { X = position - (rotatedBoundingBox.Width / 2), Y = yOffset });
					    }
					    else
					    {
						    labelTransform.Children.Add(new RotateTransform() { Angle = angleDegrees, CenterX = rotatedBoundingBox.Width / 2, CenterY = rotatedBoundingBox.Width / 2 });
						    labelTransform.Children.Add(new TranslateTransform() { X = position - (rotatedBoundingBox.Width / 2), Y = yOffset });
					    }
					    break;

				    // Each transform group includes a ScaleY of −1 to cancel the whole-pane flip
				    // that DrawAxisPanel applies to secondary X axes, so the text reads upright.
				    case AxisType.SecondaryX:
					    // for rotate 90, place the label to the left at +ve longestlabelwidth units
					    // to handle the flipped y-axis
					    if ((angleDegrees - 90)/360 == Math.Floor((angleDegrees - 90)/360))
					    {            
						    label.Width = longestLabelWidth;
						    label.TextAlignment = this.Axis.Label.TextAlignment;
						    labelTransform.Children.Add(new RotateTransform() { Angle = angleDegrees, CenterX = longestLabelWidth / 2, CenterY = labelPanelHeight / 2 });
						    labelTransform.Children.Add(new ScaleTransform() { ScaleX = 1, ScaleY = -1, CenterX = boundingBox.Width / 2, CenterY = longestLabelWidth / 2 });
						    labelTransform.Children.Add(new TranslateTransform() { X = position - longestLabelWidth + (boundingBox.Height / 2), Y = yOffset });
					    }
					    else
					    {
						    labelTransform.Children.Add(new RotateTransform() { Angle = angleDegrees, CenterX = boundingBox.Width / 2, CenterY = labelPanelHeight / 2 - boundingBox.Height });
						    labelTransform.Children.Add(new ScaleTransform() { ScaleX = 1, ScaleY = -1, CenterX = boundingBox.Width / 2 , CenterY = boundingBox.Height / 2 });
						    labelTransform.Children.Add(new TranslateTransform() { X = position - (boundingBox.Width / 2), Y = (labelPanelHeight / 2 ) - (boundingBox.Height / 2) + yOffset });
					    }
					    break;
				}
	
                label.RenderTransform = labelTransform;

				// Labels whose position falls outside 0 to Width are added but collapsed.
				if (position < 0 || position > this.Width)
					label.Visibility = Visibility.Collapsed;
				else
					label.Visibility = Visibility.Visible;

				LabelPanel.Children.Add(label);
				// Advances only for in-window values, which keeps the index aligned with
				// visibleLabels.
				labelIndex++;
			}
		}

		/// <summary>
		/// labelIndex is passed by value and counts every label created. Indexed axes instead use
		/// (int)value − 1, so the value 3 reads entry 2.
		/// </summary>
		private void InitializeLabels(List<Label> allLabels, List<Label> visibleLabels, int labelIndex, double angle, out double labelPanelHeight)
		{
			labelPanelHeight = 0;
			for (double value = this.Axis.InternalMinimum; value <= this.Axis.InternalMaximum; value += this.Axis.InternalInterval)
			{
				if (this.Axis.Indexed &&
					(value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				Label curLabel = new Label();
                if (this.Axis.Label != null)
                {
                    if (this.Axis.Label.Foreground != null)
                    {
                        curLabel.Foreground = this.Axis.Label.Foreground;
                    }
                    curLabel.FontFamily = this.Axis.Label.FontFamily;
                    curLabel.FontSize = this.Axis.Label.FontSize;
                    curLabel.FontStretch = this.Axis.Label.FontStretch;
                    curLabel.FontStyle = this.Axis.Label.FontStyle;
                    curLabel.FontWeight = this.Axis.Label.FontWeight;

                    XamWebChart.SetStyle(curLabel, this.Axis.Label.LabelStyle);
				}
				if (this.Axis.Indexed)
					curLabel.Text = this.GetLabelTextByAxisValue(value, (int)value - 1);
				else
					curLabel.Text = this.GetLabelTextByAxisValue(value, labelIndex);

				// figure out the maximum height required
				Size captionSize = Platform.GetStringBounds(curLabel.Text, angle, curLabel.FontFamily, curLabel.FontSize, curLabel.FontStretch,
												   curLabel.FontStyle, curLabel.FontWeight);
				// The panel height is the tallest caption measured at the label angle.
				labelPanelHeight = Math.Max(labelPanelHeight, captionSize.Height);

				labelIndex++;
				allLabels.Add(curLabel);
                // Every label goes into allLabels for the longest-label search, but only those
                // inside the window are drawn.
                if (value >= this.Axis.WindowMinimum && value <= this.Axis.WindowMaximum)
                    visibleLabels.Add(curLabel);
			}
		}

		private void AutoResizeLabels(List<Label> allLabels, List<Label> visibleLabels, out double height, out double longestLabelWidth)
		{
			longestLabelWidth = 0;
			double intervalSizeInPixels = this.Axis.GetIntervalSizeInPixels();

			// 11 is the starting font size when the axis has no label settings.
			double fontsize = 11;
            double rotationAngle = 0;
            if (this.Axis.Label != null)
            {
                fontsize = this.Axis.Label.FontSize;
                rotationAngle = this.Axis.Label.Angle;
            }

			// The longest label is chosen by character count, not by pixel width. The empty
			// placeholder remains if no label has text.
			Label longestLabel = new Label() { Text = "" };
			foreach (Label curLabel in allLabels)
			{
				if (curLabel.Text != null && curLabel.Text.Length > longestLabel.Text.Length)
					longestLabel = curLabel;
			}

			// This is the room one interval gives along the label's direction. For example, a 60
			// px interval at 60° gives 60 / 0.5 = 120 px, and at 0° it gives 60 px.
			double maxLabelSize = intervalSizeInPixels / Math.Abs(Math.Cos(MathUtil.Radians(rotationAngle)));

			// At right angles the cosine is at or near zero, so the limit becomes the longest
			// label's own width, and the loop below accepts the starting font size.
			if (GeometryUtil.SimplifyAngle(rotationAngle) == 90)
			{
				// special case: when the angled label is at right angle to the axis, restrict to one label width
				maxLabelSize = Platform.GetStringSizePixels(longestLabel.Text, longestLabel.FontFamily, longestLabel.FontSize, longestLabel.FontStretch, longestLabel.FontStyle, longestLabel.FontWeight).Width;
			}

			// Find the maximum font size where the longest label fits with the current interval size
				for (double curFontSize = fontsize; curFontSize >= MINIMUMFONTSIZE; curFontSize -= 1)
				{
					// The font size steps down by 1 until the longest label fits. If none fits,
					// the last size tried (the minimum) is kept.
					double labelWidth = Platform.GetStringSizePixels(longestLabel.Text, longestLabel.FontFamily,
						curFontSize, longestLabel.FontStretch, longestLabel.FontStyle, longestLabel.FontWeight).Width;

					longestLabelWidth = labelWidth;
                    fontsize = curFontSize;

					if (labelWidth <= maxLabelSize)
						break;
				}

			// Truncate the labels that are too long, after resizing the fonts to fit
			foreach (Label curLabel in visibleLabels)
			{
				// Every visible label gets the chosen size, even labels that already fit.
				curLabel.FontSize = fontsize;
				double labelWidth = Platform.GetStringSizePixels(curLabel.Text, curLabel.FontFamily,
					fontsize, curLabel.FontStretch, curLabel.FontStyle, curLabel.FontWeight).Width;
				if (labelWidth > maxLabelSize)
				{
					// Keeps a proportional number of characters minus 3. For example, a
					// 20-character label 100 px wide with an 80 px limit keeps 16 − 3 = 13
					// characters plus '…'; a result of 0 or less leaves the text whole.
					int labelLength = (int)(curLabel.Text.Length * maxLabelSize / labelWidth) - 3;
					if (labelLength > 0)
					{
						curLabel.Text = curLabel.Text.Substring(0, labelLength);
						curLabel.Text += '…';
					}
				}
			}

			// Now measure the longest label with all settings in place
			height = Platform.GetStringBounds(longestLabel.Text, rotationAngle, longestLabel.FontFamily, longestLabel.FontSize, longestLabel.FontStretch,
											   longestLabel.FontStyle, longestLabel.FontWeight).Height;
		}
		#endregion // Methods
	}
	#endregion // AxisPanelHorizontal
}
