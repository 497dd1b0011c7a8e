namespace Infragistics.Silverlight.Chart
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Data;
	using System.Windows.Threading;
	using Infragistics.Controls;

	#region Documentation

	#endregion //Documentation
	/// <summary>
	/// The template parts this pane reads in OnApplyTemplate; a template lacking any of them leaves
	/// the matching property null.
	/// </summary>
	[TemplatePart(Name = AXISPANEL_elementScrollPanelName, Type = typeof(Panel))]
	[TemplatePart(Name = AXISPANEL_elementLabelPanelName, Type = typeof(Panel))]
	[TemplatePart(Name = AXISPANEL_elementTickMarkPanelName, Type = typeof(Panel))]
	[TemplatePart(Name = AXISPANEL_elementRootName, Type = typeof(Panel))]
	public class AxisPaneVertical : AxisPane
	{
		#region Private Members

		private const string AXISPANEL_elementRootName = "RootElement";
		private const string AXISPANEL_elementScrollPanelName = "ScrollPanel";
		private const string AXISPANEL_elementTickMarkPanelName = "TickMarkPanel";
		private const string AXISPANEL_elementLabelPanelName = "LabelPanel";

		/// <summary>
		/// Counts zoombar change events since the last timer tick; zero means no redraw is pending.
		/// </summary>
		private int _scrollScaleChange;
        #endregion

        #region Internal Members

        internal int ScrollScaleChange { get { return this._scrollScaleChange; } set { this._scrollScaleChange = value; } }
        internal System.Windows.Threading.DispatcherTimer Timer { get; set; }
        internal Range NewRange { get; set; }

        #endregion //Internal Members


		#region Constructor

		#region Documentation

		#endregion//Documentation
		/// <summary>
		/// Wires redraw on resize and a 100 ms timer that batches zoombar changes into one redraw
		/// per tick.
		/// </summary>
		public AxisPaneVertical()
		{
			DefaultStyleKey = typeof(AxisPaneVertical);
			this.RefreshRequired = true;
			this.SizeChanged += new SizeChangedEventHandler(AxisPanel_SizeChanged);
            DispatcherTimer scrollTimer = new DispatcherTimer();
            scrollTimer.Interval = TimeSpan.FromMilliseconds(100);
            this.Timer = scrollTimer;
            this.Timer.Tick += new EventHandler(Timer_Tick);
		}

		#endregion //Constructor
		#region Base Class Overrides

		private void AxisPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.DrawAxisPanel();
		}

		#region OnApplyTemplate

		#region Documentation

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code 
		/// or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// In simplest terms, this means the method is called when the the TemplatedControl 
		/// is initialized (typically after the settings of the System.Windows.Controls.Control.Template 
		/// property change), but the name OnApplyTemplate is used instead to indicate the 
		/// point where any previous templates have been removed and any new template parts 
		/// have been added (in particular, it is important to know if any previously stored 
		/// template parts are now null and to get any new ones before working with them). 
		/// If the code is written so that it typically only runs once (for example, if it 
		/// is setting up event handers to the parts), it should typically unhook anything 
		/// that was hooked up before getting the new parts in the OnApplyTemplate, as it 
		/// may be called multiple times even without having been unloaded in between.
		/// </para>
		/// </remarks>
		/// <seealso cref="System.Windows.Controls.Control.ApplyTemplate"/>
		/// <seealso cref="FrameworkElement.OnApplyTemplate"/>
		/// <seealso cref="Control.OnApplyTemplate"/>
		/// <seealso cref="FrameworkElement.TemplatedParent"/>
		/// <seealso cref="Control.Template"/>
		/// <seealso cref="XamWebChart.Dispose"/>
		/// 
		#endregion // Documentation
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.RootElement = base.GetTemplateChild(AXISPANEL_elementRootName) as Panel;
			this.ScrollPanel = base.GetTemplateChild(AXISPANEL_elementScrollPanelName) as Panel;
			this.TickMarkPanel = base.GetTemplateChild(AXISPANEL_elementTickMarkPanelName) as Panel;
			this.LabelPanel = base.GetTemplateChild(AXISPANEL_elementLabelPanelName) as Panel;
		}

		#endregion // OnApplyTemplate

		#endregion // Base Class Overrides

		/// <summary>
		/// Rebuilds the scroll bar, tick marks and labels for the current size and axis window. It
		/// does nothing until ChartControl is set.
		/// </summary>
		private void DrawAxisPanel()
		{
			if (this.ChartControl == null)
				return;
			if (this.GridArea == null)
			{
				this.GridArea = this.ChartControl.Scene.GridArea;
			}

			// Clips tick marks to the pane bounds so marks positioned outside the window are not
			// drawn over neighbouring areas.
			Panel root = this.TickMarkPanel;
			RectangleGeometry geom = new RectangleGeometry();
			geom.Rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
			root.Clip = geom;
			if (this.Axis.ScrollEnabled)
			{
				ScrollPanel.Visibility = Visibility.Visible;
				// ScrollPanel is dereferenced on the line above, so this check cannot stop a null
				// template part from throwing there.
				if (this.ScrollPanel != null)
				{
                    try
                    {
                        // Resets the batching counter so the next zoom event starts a fresh timer
                        // cycle.
                        this.ScrollScaleChange = 0;
                        XamZoombar zb;
                        if (this.ScrollBar == null)
                        {
                            zb = new XamZoombar();


                            zb.SetBinding(FrameworkElement.StyleProperty, new Binding("ZoombarStyle") { Source = this.Axis });
                            zb.Orientation = Orientation.Vertical;
                            // Seeds the zoombar from the axis scale and position so it opens
                            // showing the current window.
                            zb.Range.FromScaleScroll(this.Axis.ScrollScale, this.Axis.ScrollPosition);
                            zb.ZoomChanging += new EventHandler<ZoomChangeEventArgs>(this.Scrollbar_ZoomChanging);

                            this.ScrollBar = zb;
                        }
                        else
                        {
                            zb = this.ScrollBar;
                        }

                        // Scrollbar is not initialized and first shown when changing WindowScale and using ReplaceValue
                        if (zb != null && this.ChartControl.IsAxisChart())
                        {
                            // The zoombar is added only once; Detach is called before adding so an
                            // earlier parent does not keep it.
                            if (!this.ScrollPanel.Children.Contains(zb))
                            {
                                zb.Detach();
                                this.ScrollPanel.Children.Add(zb);
                            }
                        }
                        else
                        {
                            this.ScrollPanel.Children.Clear();
                        }
                        

                        zb.Width = ScrollPanel.ActualWidth;
                        zb.Height = ScrollPanel.ActualHeight;
                        // Guards the division below; a zero width would give an infinite scale.
                        if (zb.Width != 0)
                        {
                            zb.RenderTransform = new ScaleTransform()
                            {
                                CenterY = 0,
                                ScaleX = this.ScrollPanel.ActualWidth / zb.Width
                            };
                        }
					}
					catch
					{
						// Any failure creating or placing the zoombar is shown as a rotated error
						// text instead of the zoombar.
						TextBlock textRef = new TextBlock();
						textRef.Text = SR.GetString("Error_Zoombar_Reference");
						textRef.Height = 30;
						textRef.Width = this.ScrollPanel.ActualHeight;
						textRef.TextWrapping = TextWrapping.Wrap;
						//set render transformation
						TransformGroup textTransforms = new TransformGroup();
						// Rotated 90 degrees so the text runs along the vertical axis.
						textTransforms.Children.Add(new RotateTransform() { Angle = 90, CenterX = 10, CenterY = 10 });
						// if our axis type is SecondaryY, we need to invert the axis text in addition
						// to the 90 degree rotation
						if (Axis.AxisType == AxisType.SecondaryY)
							textTransforms.Children.Add(new ScaleTransform() { ScaleX = 1, ScaleY = -1, CenterY = textRef.Width / 3 });
						textRef.RenderTransform = textTransforms;
						this.ScrollPanel.Children.Add(textRef); 
					}
				}
			}
			else
			{
				ScrollPanel.Visibility = Visibility.Collapsed;
			}

			if (RefreshRequired)
			{
				this.TickMarkPanel.Children.Clear();
				this.LabelPanel.Children.Clear();
			}

			// Axis size and window bounds must be recalculated before drawing because tick and
			// label positions depend on them.
			this.Axis.CalculateAxisSize();
			this.Axis.CalculateWindowMinAndMax();

            if (!this.ChartControl.IsSceneType(SceneType.Pie))
            {
			this.DrawTickMarks();
			this.DrawAxisLabels();
            }

			// If the AxisType = SecondaryY, flip the entire Panel to put the
			// labels on the proper side.
			if (this.Axis.AxisType == AxisType.SecondaryY)
			{
				// Mirroring the whole pane puts ticks and labels on the right side. Labels are
				// mirrored again in DrawAxisLabels so their text still reads correctly.
				this.RenderTransform = new ScaleTransform() { ScaleX = -1, ScaleY = 1, CenterX = this.ActualWidth / 2 };
			}
		}

        /// <summary>
        /// Records the latest range of a burst and starts the timer on the first event. Later events in
        /// the same 100 ms replace the range and bump the counter, so the tick applies the most recent range.
        /// </summary>
        private void Scrollbar_ZoomChanging(object sender, ZoomChangeEventArgs e)
        {
            if (this.Axis == null)
                return;

            this.NewRange = e.NewRange;
            if (this.ScrollScaleChange == 0)
            {
                this.Timer.Start();
            }
            this.ScrollScaleChange += 1;
        }

        /// <summary>
        /// Applies the pending zoombar range to the axis, redraws ticks and labels, and scrolls the
        /// plot layers. It then clears the counter and stops the timer so the next change starts a
        /// new cycle.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            bool shouldUpdateLayers = false;
            // If the Axis Scale Changes, we have to update the layers because OildhClip is based on the axis ScrollScale property.
            if (Math.Round(this.Axis.ScrollScale, 5) != Math.Round(this.NewRange.Scale, 5))
            {
                shouldUpdateLayers = true;
            }

            // do not update ticks, labels and layers as we handled it
            this.Axis.SuspendUpdates = true;
            // Do not animate anything, because we are scrolling, it does not make sense and
            // can lead to strange results in combination with series animation.
            this.ChartControl.IsAnimationEnabled = false;

            this.Axis.ScrollPosition = this.NewRange.Scroll;
            this.Axis.ScrollScale = this.NewRange.Scale;

            // Example: internal range 0..100, NewRange.Maximum 0.8 and Scale 0.3 give
            // WindowMinimum 20 and WindowMaximum 50. The range is taken from the top because the
            // axis grows upward.
            double internalInterval = this.Axis.InternalMaximum - this.Axis.InternalMinimum;
            double windowInterval = internalInterval * this.NewRange.Scale;
            this.Axis.WindowMinimum = this.Axis.InternalMinimum + ((1d - this.NewRange.Maximum) * internalInterval);
            this.Axis.WindowMaximum = this.Axis.WindowMinimum + windowInterval;

            

            // When changing the Scale property, the AxisSize must be calculated, otherwise the ticks
            // and labels will not be drawn correctly.
            this.Axis.CalculateAxisSize();

            this.DrawTickMarks();
            this.DrawAxisLabels();


            // Chart Plot Area (Background, Series, X-Axis) must be updated.
            if (this.Axis.IsScaleChanging || shouldUpdateLayers)
            {
                
                this.UpdateLayers();
            }
            // Now Scroll the X-Axes ScrollViewers
            // Despite the name, the AxisLayers are not only used by an XAxis
            foreach (ChartLayerViewer layer in ChartControl.GetChartLayers(Axis))
            {
                if (layer.ScrollViewer != null)
                {
                    // The offset is the axis pixel size times the range minimum. For example, 400
                    // px and a minimum of 0.25 give an offset of 100.
                    layer.ScrollViewer.ScrollToVerticalOffset(Axis.SizeInPixels * this.NewRange.Minimum); //ScrollViewer is skewed 180degree so we need to use the right index for position
                }
            }

            this.Axis.IsScrollChanging = false;
            this.Axis.IsScaleChanging = false;

            // Enable animation in chart again because scrolling is done so next operation may
            // be animated.
            this.ChartControl.IsAnimationEnabled = true;

            // Enable updating ticks, labels and layers again - wild card updates may change this values again!
            // all next updates are probably not optimized anyway
            this.Axis.SuspendUpdates = false;
            // Reset last so events raised during the redraw start a new batch.
            this.ScrollScaleChange = 0;
            this.Timer.Stop();
        }

		#region Refresh

		#region Documentation

		/// <summary> 
		/// Used after we have gotten chart of all properties, etc. to complete refresh.
		/// </summary>
		#endregion // Documentation
		public override void Refresh()
		{
			// Does nothing until the template parts and grid area exist.
			if (this.GridArea != null && this.TickMarkPanel != null && this.LabelPanel != null)
			{
				this.RefreshRequired = true;
				this.TickMarkPanel.Children.Clear();
				this.LabelPanel.Children.Clear();
				this.DrawAxisPanel();
			}
		}

		#endregion // Refresh

		#region Update

		/// <summary>
		/// Redraws without forcing the panels to be cleared first, unlike Refresh.
		/// </summary>
		public override void Update()
		{
			if (this.GridArea != null && this.TickMarkPanel != null && this.LabelPanel != null)
			{
				this.RefreshRequired = false;
				this.DrawAxisPanel();
			}
		}

		#endregion // Update

		private void DrawTickMarks()
		{
			// Clears before drawing because both major and minor marks are appended to the same
			// panel.
			if (this.TickMarkPanel == null || this.Axis == null || this.Axis.Visibility == Visibility.Collapsed)
				return;

			this.TickMarkPanel.Children.Clear();

			double tickmarkPanelWidth = 0;

			if (this.Axis.MajorTickMark != null && this.Axis.MajorTickMark.Visibility == Visibility.Visible)
			{
				this.DrawMajorTickMarks(ref tickmarkPanelWidth);
			}
			if (this.Axis.MinorTickMark != null && this.Axis.MinorTickMark.Visibility == Visibility.Visible)
			{
				this.DrawMinorTickmarks(ref tickmarkPanelWidth);
			}
			// The panel only grows to fit the widest mark and never shrinks. A NaN width means no
			// width has been set yet.
			if (double.IsNaN(this.TickMarkPanel.Width) || this.TickMarkPanel.Width < tickmarkPanelWidth)
			{
				this.TickMarkPanel.Width = tickmarkPanelWidth;
			}
		}

		private void DrawMajorTickMarks(ref double tickmarkPanelWidth)
		{
			this.Axis.MajorTickMark.Axis = this.Axis;
			// A Unit of zero or less falls back to the axis interval.
			double interval = this.Axis.MajorTickMark.Unit > 0 ? this.Axis.MajorTickMark.Unit : this.Axis.InternalInterval;
			foreach (double value in this.GetTickMarkIntervals(this.Axis, interval, true))
			{
				// On indexed axes, the end values are padding and get no tick.
				if (this.Axis.Indexed && (value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				if (!this.IsValueVisible(value, true))
					continue;

				Mark tickmark = new Mark();
				if (this.Axis.MajorTickMark.Fill != null)
				{
					tickmark.Fill = Axis.MajorTickMark.Fill;
				}
				if (this.Axis.MajorTickMark.Stroke != null)
				{
					tickmark.Stroke = Axis.MajorTickMark.Stroke;
				}
				// Scales the Mark's default width by TickMarkSize.
				tickmark.Width *= this.Axis.MajorTickMark.TickMarkSize;
				// Chart ignored the MajorTickMark.StrokeThickness value and always used a fixed value
				tickmark.Height = tickmark.StrokeThickness = this.Axis.MajorTickMark.StrokeThickness;
				tickmarkPanelWidth = Math.Max(tickmarkPanelWidth, tickmark.Width);
				XamWebChart.SetStyle(tickmark, this.Axis.MajorTickMark.TickMarkStyle);

				Canvas.SetLeft(tickmark, 0);
				// Shifts up by half the height so the mark is centred on the value.
				Canvas.SetTop(tickmark, (double)this.Axis.GetWindowBasedPosition(value) - (tickmark.Height / 2));
				this.TickMarkPanel.Children.Add(tickmark);
			}
		}

		private void DrawMinorTickmarks(ref double tickmarkPanelWidth)
		{
			this.Axis.MinorTickMark.Axis = this.Axis;
			// Without an explicit Unit, minor ticks fall halfway between major intervals.
			double interval = this.Axis.MinorTickMark.Unit > 0 ? this.Axis.MinorTickMark.Unit : this.Axis.InternalInterval / 2;
			foreach (double value in this.GetTickMarkIntervals(this.Axis, interval, false))
			{
				if (this.Axis.Indexed && (value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				if (!this.IsValueVisible(value, false))
					continue;

				Mark tickmark = new Mark();
				if (this.Axis.MinorTickMark.Fill != null)
				{
					tickmark.Fill = Axis.MinorTickMark.Fill;
				}
				if (this.Axis.MinorTickMark.Stroke != null)
				{
					tickmark.Stroke = Axis.MinorTickMark.Stroke;
				}
				tickmark.Width *= this.Axis.MinorTickMark.TickMarkSize;
				// Chart ignored the MinorTickMark.StrokeThickness value and always used a fixed value
				tickmark.Height = tickmark.StrokeThickness = this.Axis.MinorTickMark.StrokeThickness;
				tickmarkPanelWidth = Math.Max(tickmarkPanelWidth, tickmark.Width);
				XamWebChart.SetStyle(tickmark, this.Axis.MinorTickMark.TickMarkStyle);

				Canvas.SetLeft(tickmark, 0);
				double yPosition;

				// Logarithmic axes need their own position mapping for minor values.
				if (this.Axis.Logarithmic)
				{
					yPosition = this.Axis.GetWindowBasedPositionLogarithmic(value);
				}
				else
				{
					yPosition = this.Axis.GetWindowBasedPosition(value);
				}

				Canvas.SetTop(
					tickmark, 
					yPosition - (tickmark.Height / 2));


				this.TickMarkPanel.Children.Add(tickmark);
			}
		}

		/// <summary>
		/// Builds labels for values inside the visible window, optionally shrinking fonts and
		/// truncating text, then positions each label at its value.
		/// </summary>
		private void DrawAxisLabels()
		{
            if (this.Axis == null)
            {
                return;
            }
            if (this.Axis.Label != null && this.Axis.Label.Visibility == System.Windows.Visibility.Collapsed)
            {
                return;
            }
            if (this.LabelPanel == null)
            {
                return;
            }

			int labelIndex = 0;
			double angle = 0;
			double distanceFromAxis = 0;
			double fixedHeight = 0;
			double labelPanelWidth = 0;

			List<Label> allLabels = new List<Label>();
			List<Label> visibleLabels = new List<Label>();

            if (this.Axis.Label != null)
            {
			angle = this.Axis.Label.Angle;
			// DistanceFromAxis is in units of 5 pixels.
			distanceFromAxis = 5 * this.Axis.Label.DistanceFromAxis;
			}

			//initializes allLabels and visibleLabels
			InitializeLabels(allLabels, visibleLabels, labelIndex, angle, labelPanelWidth);

            if (this.Axis.Label != null && !this.Axis.Label.AutoResize)
            {
                foreach (Label l in allLabels)
                {
                    fixedHeight = Math.Max(fixedHeight, Platform.GetStringBounds(l.Text, angle, l.FontFamily, l.FontSize, l.FontStretch, l.FontStyle, l.FontWeight).Width);
                }
                labelPanelWidth = fixedHeight;
            }
            else
            {
                //adjusts label panel width to fixed size, autofits labels to label panel width
                AutoResizeLabels(allLabels, visibleLabels, out fixedHeight, out labelPanelWidth);

            }
			// When AutoResize is off, fixedHeight is the widest label bounds at the label angle.
			this.LabelPanel.Width = fixedHeight;

			this.LabelPanel.Children.Clear();
			labelIndex = 0;
			// This loop must walk the same values, in the same order, as InitializeLabels so
			// labelIndex lines up with visibleLabels.
			for (double value = this.Axis.InternalMinimum; value <= this.Axis.InternalMaximum; value += this.Axis.InternalInterval)
			{
				if (this.Axis.Indexed && (value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				// Do not skip the labels before they are added to allLabels otherwise the 
				// allLabels and visibleLabels lists wont be intialized correctly.
				if (value < this.Axis.WindowMinimum || value > this.Axis.WindowMaximum)
				{
					continue;
				}
				// visibleLabels holds only in-window labels in ascending order, matching this
				// loop's filtered index.
				Label label = visibleLabels[labelIndex];

				//invoke LabelAdding here before labelIndex is incremented
                LabelAddingEventArgs labelArgs = new LabelAddingEventArgs(label.Text);
                this.ChartControl.RaiseLabelAddingEvent(label, labelArgs);
                // A LabelAdding handler may replace the text before it is measured.
                label.Text = labelArgs.Text;
				
				TransformGroup textTransforms = new TransformGroup();
				double translateY = (double)this.Axis.GetWindowBasedPosition(value);

				Size labelSize = new Size();
				labelSize = Platform.GetStringSizePixels(label.Text, label.FontFamily, label.FontSize, label.FontStretch, label.FontStyle, label.FontWeight);
				switch (this.Axis.AxisType)
				{
				case AxisType.PrimaryY:
					// True when the angle is a whole multiple of 360, meaning the label is
					// effectively unrotated.
					if (angle / 360 == Math.Floor(angle / 360))
					{
						label.Width = fixedHeight;
						if (this.Axis.Label != null)
							label.TextAlignment = this.Axis.Label.TextAlignment;
						textTransforms.Children.Add(new RotateTransform() { Angle = angle, CenterX = labelPanelWidth / 2, CenterY = labelSize.Height / 2 }); //rotate around center so that label stays in its place
						textTransforms.Children.Add(new TranslateTransform() { X = -distanceFromAxis, Y = (double)translateY - labelSize.Height / 2 });
					}
					else
					{
						//Reverse order of rotate and translate 
						textTransforms.Children.Add(new RotateTransform() { Angle = angle, CenterX = labelSize.Width / 2, CenterY = labelSize.Height / 2 });
						textTransforms.Children.Add(new TranslateTransform()
						{
							Y = translateY - labelSize.Height / 2, X = fixedHeight / 2 - labelSize.Width / 2 - distanceFromAxis
						});
					}
					break;
				case AxisType.SecondaryY:
					if (angle / 360 == Math.Floor(angle / 360))
					{
						label.Width = fixedHeight;
						if (this.Axis.Label != null)
							label.TextAlignment = this.Axis.Label.TextAlignment;
						textTransforms.Children.Add(new RotateTransform() { Angle = angle, CenterX = labelPanelWidth / 2, CenterY = labelSize.Height / 2 }); //rotate around center so that label stays in its place
						// Mirrors the label so it reads correctly after the whole pane is mirrored
						// for the secondary axis.
						textTransforms.Children.Add(new ScaleTransform() { ScaleX = -1, ScaleY = 1, CenterX = labelPanelWidth / 2, CenterY = labelSize.Height / 2 });
						textTransforms.Children.Add(new TranslateTransform() { Y = translateY - labelSize.Height / 2, X = distanceFromAxis });
					}
					else
					{
						//Reverse order of rotate and translate 
						textTransforms.Children.Add(new RotateTransform() { Angle = angle, CenterX = labelSize.Width / 2, CenterY = labelSize.Height / 2 });
						textTransforms.Children.Add(new ScaleTransform() { ScaleX = -1, ScaleY = 1, CenterX = labelSize.Width / 2, CenterY = labelSize.Height / 2 });
						textTransforms.Children.Add(new TranslateTransform() { Y = translateY - labelSize.Height / 2, X = fixedHeight / 2 - labelSize.Width / 2 - distanceFromAxis});
					}
					break;
				}

				label.RenderTransform = textTransforms;

                // The test compares against Width, not the panel height.
                if (translateY < 0 || translateY > this.Width)
				{
					label.Visibility = Visibility.Collapsed;
				}
				else
				{
					label.Visibility = Visibility.Visible;
				}
				this.LabelPanel.Children.Add(label);

				labelIndex++;
			}
		}

		/// <summary>
		/// Creates a label for every interval value. Only values inside the window go into
		/// visibleLabels, so both lists stay aligned with the drawing loop.
		/// </summary>
		private void InitializeLabels(List<Label> allLabels, List<Label> visibleLabels, int labelIndex, double angle, double labelPanelWidth)
		{
			for (double value = this.Axis.InternalMinimum; value <= this.Axis.InternalMaximum; value += this.Axis.InternalInterval)
			{
				if (this.Axis.Indexed && (value == this.Axis.InternalMinimum || value == this.Axis.InternalMaximum))
					continue;

				Label label = new Label();
                if (this.Axis.Label != null)
                    {
					if (Axis.Label.Foreground != null)
					{
						label.Foreground = Axis.Label.Foreground;
				}
					label.FontFamily = this.Axis.Label.FontFamily;
					label.FontSize = this.Axis.Label.FontSize;
					label.FontStretch = this.Axis.Label.FontStretch;
					label.FontStyle = this.Axis.Label.FontStyle;
					label.FontWeight = this.Axis.Label.FontWeight;
					XamWebChart.SetStyle(label, this.Axis.Label.LabelStyle);
				}
                

				if (this.Axis.Indexed)
				{
					// On indexed axes, the value is 1-based, so value minus 1 gives the item
					// index.
					label.Text = this.GetLabelTextByAxisValue(value, (int)value - 1);
				}
				else
				{
					label.Text = this.GetLabelTextByAxisValue(value, labelIndex);
				}
				Size labelBounds = new Size();
				labelBounds = Platform.GetStringBounds(label.Text, angle, label.FontFamily, label.FontSize, label.FontStretch, label.FontStyle, label.FontWeight);
				labelPanelWidth = Math.Max(labelPanelWidth, labelBounds.Width);
				labelIndex++;
				allLabels.Add(label);
				if (value >= this.Axis.WindowMinimum && value <= this.Axis.WindowMaximum)
				{
					visibleLabels.Add(label);
				}
			}
		}

		/// <summary>
		/// Finds the longest label, lowers the font size step by step (not below 8) until it fits,
		/// and truncates longer visible labels with an ellipsis. The out width is the longest
		/// label's rotated bounds.
		/// </summary>
		private void AutoResizeLabels(List<Label> allLabels, List<Label> visibleLabels, out double width, out double longestLabelWidth)
		{
			longestLabelWidth = 0;

			double intervalSizeInPixels = this.Axis.GetIntervalSizeInPixels();
			double labelFontSize = 11;
			double angle = 0;

            if (this.Axis.Label != null)
            {
			labelFontSize = this.Axis.Label.FontSize;
                angle = this.Axis.Label.Angle;
			}

			Label longestLabel = new Label() { Text = "" };
			foreach (Label label in allLabels)
			{
				double label_textWidth = Platform.GetStringSizePixels(label.Text, label.FontFamily, label.FontSize, label.FontStretch, label.FontStyle, label.FontWeight).Width;
				if (label_textWidth > longestLabelWidth)
				{
					longestLabelWidth = label_textWidth;
					longestLabel = label;
				}
			}

			// Reset so that for rotated labels the out value reports 0.
			longestLabelWidth = 0;
			// A tilted label may use the interval spacing divided by sin(angle). At an angle of 0
			// this divides by zero and gives infinity, so the next branch replaces it.
			double maxLabelWidth = intervalSizeInPixels / Math.Abs(Math.Sin(MathUtil.Radians(angle)));
			if (GeometryUtil.SimplifyAngle(angle) == 0)
			{
				maxLabelWidth = Platform.GetStringSizePixels(longestLabel.Text, longestLabel.FontFamily, longestLabel.FontSize, longestLabel.FontStretch, longestLabel.FontStyle, longestLabel.FontWeight).Width;
				longestLabelWidth = maxLabelWidth;
			}


			// Font size drops 1 point at a time down to 8. If nothing fits, the loop stops at the
			// last size it tried.
			for (double newLabelFontSize = labelFontSize; newLabelFontSize >= MINIMUMFONTSIZE; newLabelFontSize -= 1d)
			{
				double longestLabelWidthOnCurrentSize = Platform.GetStringSizePixels(longestLabel.Text, longestLabel.FontFamily, newLabelFontSize, longestLabel.FontStretch, longestLabel.FontStyle, longestLabel.FontWeight).Width;
				labelFontSize = newLabelFontSize;

				if (longestLabelWidthOnCurrentSize <= maxLabelWidth)
					break;
			}

			foreach (Label label in visibleLabels)
			{
				label.FontSize = labelFontSize;
				double label_textWidth = Platform.GetStringSizePixels(label.Text, label.FontFamily, labelFontSize, label.FontStretch, label.FontStyle, label.FontWeight).Width;
				if (label_textWidth > maxLabelWidth)
				{
					// Keeps a share of the characters in proportion to the allowed width, minus 3
					// for the ellipsis. For example, 20 chars at 200 px with a 100 px limit keeps
					// 7.
					int lengthDiff = (int)(((label.Text.Length * maxLabelWidth) / label_textWidth)) - 3;
					if (lengthDiff > 0)
					{
						label.Text = label.Text.Substring(0, lengthDiff);
						label.Text += "\x2026";
					}
				}

			}
			// Measured with the longest label's own font size, since only visibleLabels received
			// the reduced size.
			width = Platform.GetStringBounds(longestLabel.Text, angle, longestLabel.FontFamily, longestLabel.FontSize, longestLabel.FontStretch, longestLabel.FontStyle, longestLabel.FontWeight).Width;
		}
	}
}
