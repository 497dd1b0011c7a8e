/*
 * Turns the values of the series drawn against one axis into a numeric scale, and maps that scale
 * to pixels of the plotting pane. Calculate gathers the series that the chart resolves to this
 * axis and reads their values through CollectValues. It then sets the internal minimum, maximum,
 * interval and crossing, followed by the pixel length and the visible window. The position methods
 * read only these internal values, so Calculate must run before drawing asks for positions. On a
 * logarithmic axis the internal values are exponents of LogarithmicBase. Ordinary property changes
 * ask the chart for a refresh, while zoom and scroll changes recompute the window and redraw only
 * the axis pane and this axis's layers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// A chart axis: its range and interval, crossing, scroll window, logarithmic and date scales,
    /// and the position functions that turn axis values into pixels of the plotting pane.
    /// </summary>
    public class Axis : FrameworkElement, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// Every property except the two styles registers a change callback. The two scroll
        /// properties use OnScrollChanged for a window-only redraw; the others use
        /// OnPropertyChanged, which refreshes the whole chart.
        /// </summary>
        public static readonly DependencyProperty AxisTypeProperty = DependencyProperty.Register("AxisType", typeof(AxisType), typeof(Axis), new PropertyMetadata(AxisType.PrimaryX, OnPropertyChanged));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(Axis), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(Axis), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(double), typeof(Axis), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty CrossingProperty = DependencyProperty.Register("Crossing", typeof(double), typeof(Axis), new PropertyMetadata(0.0, OnPropertyChanged));
        public static readonly DependencyProperty LogarithmicProperty = DependencyProperty.Register("Logarithmic", typeof(bool), typeof(Axis), new PropertyMetadata(false, OnPropertyChanged));
        public static readonly DependencyProperty LogarithmicBaseProperty = DependencyProperty.Register("LogarithmicBase", typeof(double), typeof(Axis), new PropertyMetadata(10.0, OnPropertyChanged));
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(Label), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty MajorTickMarkProperty = DependencyProperty.Register("MajorTickMark", typeof(TickMark), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty MinorTickMarkProperty = DependencyProperty.Register("MinorTickMark", typeof(TickMark), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty MajorGridlineProperty = DependencyProperty.Register("MajorGridline", typeof(Gridline), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty MinorGridlineProperty = DependencyProperty.Register("MinorGridline", typeof(Gridline), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty StripeGroupsProperty = DependencyProperty.Register("StripeGroups", typeof(StripeGroupCollection), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));
        public static readonly DependencyProperty ScrollEnabledProperty = DependencyProperty.Register("ScrollEnabled", typeof(bool), typeof(Axis), new PropertyMetadata(false, OnPropertyChanged));
        /// <summary>
        /// ScrollScale defaults to 1, so the whole axis is visible until the axis is zoomed.
        /// </summary>
        public static readonly DependencyProperty ScrollScaleProperty = DependencyProperty.Register("ScrollScale", typeof(double), typeof(Axis), new PropertyMetadata(1.0, OnScrollChanged));
        public static readonly DependencyProperty ScrollPositionProperty = DependencyProperty.Register("ScrollPosition", typeof(double), typeof(Axis), new PropertyMetadata(0.0, OnScrollChanged));
        public static readonly DependencyProperty AxisPaneStyleProperty = DependencyProperty.Register("AxisPaneStyle", typeof(Style), typeof(Axis), new PropertyMetadata(null));
        public static readonly DependencyProperty ZoombarStyleProperty = DependencyProperty.Register("ZoombarStyle", typeof(Style), typeof(Axis), new PropertyMetadata(null));

        #endregion

        public Axis()
        {
            // The default sub-objects are created per instance because the registered defaults are
            // null. A reference-type default in PropertyMetadata would be one object shared by
            // every axis.
            this.Label = new Label();
            this.MajorTickMark = new TickMark();
            // Minor tick marks and minor gridlines start collapsed, so only the major ones draw
            // until a caller makes the minor ones visible.
            this.MinorTickMark = new TickMark() { Visibility = Visibility.Collapsed };
            this.MajorGridline = new Gridline();
            this.MinorGridline = new Gridline() { Visibility = Visibility.Collapsed };
            this.StripeGroups = new StripeGroupCollection();
        }

        #region Public Properties

        public AxisType AxisType { get { return (AxisType)GetValue(AxisTypeProperty); } set { SetValue(AxisTypeProperty, value); } }
        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
        /// <summary>Gets or sets the interval between labels, ticks and gridlines; 0 lets the axis choose.</summary>
        public double Unit { get { return (double)GetValue(UnitProperty); } set { SetValue(UnitProperty, value); } }
        /// <summary>Gets or sets the value at which the other axis crosses this one.</summary>
        public double Crossing { get { return (double)GetValue(CrossingProperty); } set { SetValue(CrossingProperty, value); } }
        public bool Logarithmic { get { return (bool)GetValue(LogarithmicProperty); } set { SetValue(LogarithmicProperty, value); } }
        public double LogarithmicBase { get { return (double)GetValue(LogarithmicBaseProperty); } set { SetValue(LogarithmicBaseProperty, value); } }
        public Label Label { get { return (Label)GetValue(LabelProperty); } set { SetValue(LabelProperty, value); } }
        public TickMark MajorTickMark { get { return (TickMark)GetValue(MajorTickMarkProperty); } set { SetValue(MajorTickMarkProperty, value); } }
        public TickMark MinorTickMark { get { return (TickMark)GetValue(MinorTickMarkProperty); } set { SetValue(MinorTickMarkProperty, value); } }
        public Gridline MajorGridline { get { return (Gridline)GetValue(MajorGridlineProperty); } set { SetValue(MajorGridlineProperty, value); } }
        public Gridline MinorGridline { get { return (Gridline)GetValue(MinorGridlineProperty); } set { SetValue(MinorGridlineProperty, value); } }
        public StripeGroupCollection StripeGroups { get { return (StripeGroupCollection)GetValue(StripeGroupsProperty); } set { SetValue(StripeGroupsProperty, value); } }
        /// <summary>Gets or sets whether the axis shows its zoom bar and can be zoomed and scrolled.</summary>
        public bool ScrollEnabled { get { return (bool)GetValue(ScrollEnabledProperty); } set { SetValue(ScrollEnabledProperty, value); } }
        /// <summary>Gets or sets the visible part of the axis, from 0 (nothing) to 1 (all).</summary>
        public double ScrollScale { get { return (double)GetValue(ScrollScaleProperty); } set { SetValue(ScrollScaleProperty, value); } }
        /// <summary>Gets or sets where the visible window lies, from 0 (start) to 1 (end).</summary>
        public double ScrollPosition { get { return (double)GetValue(ScrollPositionProperty); } set { SetValue(ScrollPositionProperty, value); } }
        public Style AxisPaneStyle { get { return (Style)GetValue(AxisPaneStyleProperty); } set { SetValue(AxisPaneStyleProperty, value); } }
        public Style ZoombarStyle { get { return (Style)GetValue(ZoombarStyleProperty); } set { SetValue(ZoombarStyleProperty, value); } }

        #endregion

        #region Internal Properties

        internal XamWebChart ChartControl { get; set; }
        internal bool IsDefaultAxis { get; set; }
        /// <summary>True for a category axis: points sit at 1..N, the range runs 0..N+1.</summary>
        internal bool Indexed { get; set; }
        internal AxisPane AxisPanel { get; set; }
        /// <summary>
        /// The internal range and interval are in axis units. On a logarithmic axis these units are
        /// exponents, so a range of 0..3 with base 10 spans values 1 to 1000.
        /// </summary>
        internal double InternalMinimum { get; set; }
        internal double InternalMaximum { get; set; }
        internal double InternalInterval { get; set; }
        internal double InternalCrossing { get; set; }
        /// <summary>
        /// WindowMinimum and WindowMaximum bound the visible part of the internal range.
        /// CalculateWindowMinAndMax sets them from ScrollScale and ScrollPosition.
        /// </summary>
        internal double WindowMinimum { get; set; }
        internal double WindowMaximum { get; set; }
        /// <summary>Length of the whole (zoomed) axis in pixels; the visible part is SizeInPixels * ScrollScale.</summary>
        internal double SizeInPixels { get; set; }
        /// <summary>
        /// While SuspendUpdates is true, both change callbacks do nothing. This lets a caller
        /// change several properties without a redraw after each one.
        /// </summary>
        internal bool SuspendUpdates { get; set; }
        internal bool IsScaleChanging { get; set; }
        internal bool IsScrollChanging { get; set; }
        /// <summary>
        /// Calculate resets IsDateTime to false. CollectValues sets it to true when a scatter
        /// point's value on this axis is a date.
        /// </summary>
        internal bool IsDateTime { get; set; }

        internal Orientation Orientation
        {
            get
            {
                // X axes are horizontal and Y axes are vertical; every position method branches on
                // this.
                return (AxisType == AxisType.PrimaryX || AxisType == AxisType.SecondaryX) ? Orientation.Horizontal : Orientation.Vertical;
            }
        }

        #endregion

        #region Calculate

        /// <summary>True when the series is drawn against this axis.</summary>
        internal bool CheckSeriesAxis(Series series)
        {
            // A series is matched only when a chart is attached. A horizontal axis is compared
            // with the axis the chart returns for the series' AxisX, and a vertical axis with the
            // one for AxisY.
            if (ChartControl == null || series == null)
                return false;
            if (Orientation == Orientation.Horizontal)
                return ChartControl.GetAxis(series.AxisX, AxisType.PrimaryX) == this;
            return ChartControl.GetAxis(series.AxisY, AxisType.PrimaryY) == this;
        }

        /// <summary>
        /// Works out the internal minimum, maximum, interval and crossing from the data of the
        /// series on this axis (or from Minimum and Maximum when Maximum is set above Minimum).
        /// </summary>
        internal void Calculate()
        {
            List<Series> series = new List<Series>();
            if (ChartControl != null)
            {
                foreach (Series s in ChartControl.GetSeries())
                    if (CheckSeriesAxis(s))
                        series.Add(s);
            }

            IsDateTime = false;
            // On an indexed axis the range always runs from 0 to one more than the longest series,
            // so the points at 1..N never touch the edges. With 30 points and no Unit, the
            // interval is ceil(30 / 25) = 2 and the range is 0..31. With no points, the range is
            // 0..1 with interval 1.
            if (Indexed)
            {
                int count = 0;
                foreach (Series s in series)
                    count = Math.Max(count, s.DataPoints.Count);
                InternalMinimum = 0;
                InternalMaximum = count + 1;
                InternalInterval = Unit > 0 ? Unit : Math.Max(1, Math.Ceiling(count / 25.0));
            }
            else
            {
                // min and max start inverted, so they stay inverted when no value is read; the
                // check that follows the loop relies on this.
                double min = double.MaxValue, max = double.MinValue;
                bool zeroBased = true;
                foreach (double v in CollectValues(series, ref zeroBased))
                {
                    double value = v;
                    if (Logarithmic)
                    {
                        // Values at or below zero have no logarithm and are skipped. The remaining
                        // values are turned into exponents, so 1000 with base 10 counts as 3.
                        if (value <= 0) continue;
                        value = Math.Log(value, LogarithmicBase);
                    }
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
                // When no values arrived, the range defaults to 0..10, or 0..1 on a logarithmic
                // axis, which is one decade.
                if (min > max)
                {
                    min = 0;
                    max = Logarithmic ? 1 : 10;
                }
                // A zero-based linear axis always includes 0. Values from 3 to 47 give a raw range
                // of 0..47.
                if (zeroBased && !Logarithmic)
                {
                    min = Math.Min(min, 0);
                    max = Math.Max(max, 0);
                }
                // A single repeated value would give a zero-length range, so the range is widened
                // by one unit.
                if (min == max)
                {
                    max = min + 1;
                }
                // Setting Maximum above Minimum replaces the data range entirely. Those bounds are
                // used as given, with no rounding to the interval.
                if (Maximum > Minimum)
                {
                    min = Logarithmic ? Math.Log(Minimum, LogarithmicBase) : Minimum;
                    max = Logarithmic ? Math.Log(Maximum, LogarithmicBase) : Maximum;
                }
                // On a logarithmic axis the default interval is one power of the base. Otherwise
                // about eight steps are aimed for: a range of 0..47 gives NiceInterval(5.875) =
                // 10.
                double interval = Unit > 0 ? Unit : (Logarithmic ? 1 : NiceInterval((max - min) / 8));
                if (Maximum <= Minimum)
                {
                    // Automatic bounds are widened outward to whole intervals. For example, 0..47
                    // with interval 10 becomes 0..50. If the rounded bounds meet, the range is
                    // widened by one interval.
                    min = Math.Floor(min / interval) * interval;
                    max = Math.Ceiling(max / interval) * interval;
                    if (min == max) max = min + interval;
                }
                InternalMinimum = min;
                InternalMaximum = max;
                InternalInterval = interval;
            }

            // A logarithmic axis always crosses at its minimum. Otherwise Crossing is clamped into
            // the range, so Crossing = -5 on a 0..50 axis crosses at 0.
            double crossing = Logarithmic ? InternalMinimum : Crossing;
            InternalCrossing = Math.Max(InternalMinimum, Math.Min(InternalMaximum, crossing));
            // The pixel size and the window depend on the internal range just set, so they are
            // computed last.
            CalculateAxisSize();
            CalculateWindowMinAndMax();
        }

        /// <summary>Rounds a raw interval to 1, 2 or 5 times a power of ten.</summary>
        private static double NiceInterval(double raw)
        {
            // Zero, negative and non-finite inputs fall back to an interval of 1.
            if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw))
                return 1;
            // The raw value is split into a power of ten and a residual, and the residual is
            // rounded up to 1, 2, 5 or 10. For example, 5.875 has magnitude 1 and residual 5.875,
            // giving 10. Likewise 0.3 has magnitude 0.1 and residual about 3, giving 0.5.
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double residual = raw / magnitude;
            double nice = residual <= 1 ? 1 : residual <= 2 ? 2 : residual <= 5 ? 5 : 10;
            return nice * magnitude;
        }

        /// <summary>
        /// Yields every value the series put on this axis: ValueX/ValueY for scatter scenes, stacked
        /// sums for stacked types, percentages for 100% stacked types, high/low and box extremes.
        /// </summary>
        private IEnumerable<double> CollectValues(List<Series> seriesList, ref bool zeroBased)
        {
            // The values are gathered into a list instead of being yielded, so the changes to
            // zeroBased are made before Calculate reads any value.
            List<double> values = new List<double>();
            bool scatter = ChartControl != null && ChartControl.IsSceneType(SceneType.Scatter);
            bool horizontal = Orientation == Orientation.Horizontal;
            // Scatter scenes, and any stock or box series, turn off the zero base, so their range
            // fits the data instead of reaching down to 0.
            if (scatter)
                zeroBased = false;
            // Running stack sums are kept per point index, with positive and negative values in
            // separate stacks. Series A = [3, -2] and B = [4, -1] yield 3, -2, 7 and -3.
            Dictionary<int, double> positive = new Dictionary<int, double>();
            Dictionary<int, double> negative = new Dictionary<int, double>();
            foreach (Series s in seriesList)
            {
                ChartSeries kind = ChartSeries.CreateChartSeries(s.ChartType, false);
                // Only chart types that draw in a scene contribute values; other types are
                // skipped.
                if (!kind.IsScene)
                    continue;
                if (kind.IsStock || kind.IsBox)
                    zeroBased = false;
                for (int i = 0; i < s.DataPoints.Count; i++)
                {
                    DataPoint point = s.DataPoints[i];
                    // The point is linked to its series before any of its parameters are read.
                    point.Series = s;
                    if (scatter)
                    {
                        // In a scatter scene a horizontal axis reads each point's ValueX and a
                        // vertical axis reads its ValueY.
                        ChartParameterType type = horizontal ? ChartParameterType.ValueX : ChartParameterType.ValueY;
                        if (point.IsDateTimeType(type))
                            IsDateTime = true;
                        values.Add(point.GetParameterValueDouble(s, type));
                    }
                    else if (kind.IsStacked100)
                    {
                        // A 100% stacked series spans at most ±100, so only the sign of each value
                        // matters here.
                        values.Add(point.Value > 0 ? 100 : point.Value < 0 ? -100 : 0);
                    }
                    else if (kind.IsStacked)
                    {
                        Dictionary<int, double> sums = point.Value > 0 ? positive : negative;
                        double sum;
                        sums.TryGetValue(i, out sum);
                        sums[i] = sum + point.Value;
                        values.Add(sums[i]);
                    }
                    else if (kind.IsStock)
                    {
                        // A stock point contributes all four prices, so the range covers the whole
                        // candle or bar.
                        values.Add(point.GetParameterValueDouble(s, ChartParameterType.High));
                        values.Add(point.GetParameterValueDouble(s, ChartParameterType.Low));
                        values.Add(point.GetParameterValueDouble(s, ChartParameterType.Open));
                        values.Add(point.GetParameterValueDouble(s, ChartParameterType.Close));
                    }
                    else if (kind.IsBox)
                    {
                        values.Add(point.GetParameterValueDouble(s, ChartParameterType.Min));
                        values.Add(point.GetParameterValueDouble(s, ChartParameterType.Max));
                    }
                    else
                    {
                        values.Add(point.Value);
                    }
                }
            }
            return values;
        }

        /// <summary>Sets SizeInPixels from the grid area and the scroll scale.</summary>
        internal void CalculateAxisSize()
        {
            // Without a scene grid area the previous SizeInPixels is kept.
            GridArea area = ChartControl != null && ChartControl.Scene != null ? ChartControl.Scene.GridArea : null;
            if (area == null)
                return;
            double visible = Orientation == Orientation.Horizontal ? area.ActualWidth : area.ActualHeight;
            // A ScrollScale outside (0, 1] counts as 1. With a 400-pixel grid area and a scale of
            // 0.5, the whole axis is 800 pixels long, twice the visible part.
            double scale = ScrollScale > 0 && ScrollScale <= 1 ? ScrollScale : 1;
            SizeInPixels = visible / scale;
        }

        /// <summary>
        /// Sets the visible window from ScrollScale and ScrollPosition. A vertical window is
        /// measured from the top, as the vertical zoom bar is.
        /// </summary>
        internal void CalculateWindowMinAndMax()
        {
            double scale = ScrollScale > 0 && ScrollScale <= 1 ? ScrollScale : 1;
            double length = InternalMaximum - InternalMinimum;
            // start is the share of the range that lies before the window. With a range of 0..100,
            // a scale of 0.25 and a position of 1, start is 0.75. A horizontal window is then
            // 75..100. A vertical window is 0..25, because position 1 is the bottom of the pane,
            // where values are lowest.
            double start = ScrollPosition * (1 - scale);
            if (Orientation == Orientation.Horizontal)
                WindowMinimum = InternalMinimum + start * length;
            else
                WindowMinimum = InternalMinimum + (1 - start - scale) * length;
            WindowMaximum = WindowMinimum + scale * length;
        }

        #endregion

        #region Positions

        private double Fraction(double value)
        {
            double length = InternalMaximum - InternalMinimum;
            // A zero-length range maps every value to the start, which avoids dividing by zero.
            return length == 0 ? 0 : (value - InternalMinimum) / length;
        }

        private double Scaled(double value)
        {
            return Logarithmic ? Math.Log(value, LogarithmicBase) : value;
        }

        /// <summary>Pixel position of an axis (internal) value in the plotting pane.</summary>
        internal double GetPosition(double value)
        {
            double fraction = Fraction(value);
            // Pixel y grows downward, so a vertical axis inverts the fraction. On a 400-pixel axis
            // over 0..50, the value 10 lies at x = 80 or y = 320.
            return Orientation == Orientation.Horizontal ? fraction * SizeInPixels : (1 - fraction) * SizeInPixels;
        }

        /// <summary>Axis value at a pixel position of the plotting pane (inverse of GetPosition).</summary>
        internal double GetPixelValue(double pixel)
        {
            // Inverts GetPosition: on the same 400-pixel vertical axis over 0..50, y = 320 gives
            // back the value 10.
            double fraction = SizeInPixels == 0 ? 0 : pixel / SizeInPixels;
            if (Orientation == Orientation.Vertical)
                fraction = 1 - fraction;
            return InternalMinimum + fraction * (InternalMaximum - InternalMinimum);
        }

        /// <summary>Pixel position of a data value, taking the logarithm first on a logarithmic axis.</summary>
        internal double GetPositionLogarithmic(double value)
        {
            return GetPosition(Scaled(value));
        }

        /// <summary>Pixel position of a data value inside the visible window (axis pane coordinates).</summary>
        internal double GetWindowBasedPosition(double value)
        {
            // This method measures against the visible window, which is SizeInPixels × ScrollScale
            // pixels long, not against the whole zoomed axis.
            double visible = SizeInPixels * (ScrollScale > 0 && ScrollScale <= 1 ? ScrollScale : 1);
            double length = WindowMaximum - WindowMinimum;
            double fraction = length == 0 ? 0 : (value - WindowMinimum) / length;
            return Orientation == Orientation.Horizontal ? fraction * visible : (1 - fraction) * visible;
        }

        /// <summary>Window position of a value given in raised (not logarithmic) units.</summary>
        internal double GetWindowBasedPositionLogarithmic(double value)
        {
            return GetWindowBasedPosition(Scaled(value));
        }

        internal double GetIntervalSizeInPixels()
        {
            // This is the pixel distance one interval covers in the window. A 0..25 window shown
            // over 200 pixels with an interval of 5 gives 40.
            return Math.Abs(GetWindowBasedPosition(WindowMinimum + InternalInterval) - GetWindowBasedPosition(WindowMinimum));
        }

        /// <summary>Length in pixels of a span of axis units.</summary>
        internal double GetSize(double length)
        {
            double axisLength = InternalMaximum - InternalMinimum;
            // This uses the whole zoomed axis length and ignores the direction of the axis, so the
            // result is never negative.
            return axisLength == 0 ? 0 : Math.Abs(length / axisLength * SizeInPixels);
        }

        internal double GetCrossingPosition()
        {
            return GetPosition(InternalCrossing);
        }

        /// <summary>Pixel position of a line or area vertex.</summary>
        internal double GetLineValue(double value)
        {
            return GetPositionLogarithmic(value);
        }

        /// <summary>Pixel position of the base of an area: the crossing.</summary>
        internal double GetAreaZeroValue()
        {
            return GetCrossingPosition();
        }

        /// <summary>Top (or left) pixel of a column (or bar) drawn from the crossing to the value.</summary>
        internal double GetColumnValue(double value)
        {
            // A column runs between the crossing and the value, and its top (or left) edge is the
            // smaller pixel coordinate. If the crossing is at y = 400 and the value at y = 250,
            // the top is 250 and the height is 150. This works for values on either side of the
            // crossing.
            return Math.Min(GetLineValue(value), GetCrossingPosition());
        }

        /// <summary>Pixel length of a column (or bar) drawn from the crossing to the value.</summary>
        internal double GetColumnHeight(double value)
        {
            return Math.Abs(GetLineValue(value) - GetCrossingPosition());
        }

        /// <summary>Top (or left) pixel of a stacked piece that ends at the running sum.</summary>
        internal double GetStackedColumnValue(double value, double stackedValue)
        {
            // A stacked piece spans from the sum below it to the running sum. A value of 4 whose
            // running sum is 7 covers 3..7.
            return Math.Min(GetLineValue(stackedValue), GetLineValue(stackedValue - value));
        }

        internal double GetStackedColumnHeight(double value, double stackedValue)
        {
            return Math.Abs(GetLineValue(stackedValue) - GetLineValue(stackedValue - value));
        }

        #endregion

        #region Changes

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Axis axis = (Axis)d;
            // Changes made before the axis joins a chart, while the chart has refreshing disabled,
            // or while updates are suspended, do not trigger a refresh.
            if (axis.ChartControl != null && axis.ChartControl.RefreshEnabled && !axis.SuspendUpdates)
                axis.ChartControl.Refresh(false);
        }

        /// <summary>
        /// Scale and position changes redraw the axis pane and the layers on this axis and move the
        /// zoom bar, unless the pane's zoom bar timer is applying them (SuspendUpdates).
        /// </summary>
        private static void OnScrollChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Axis axis = (Axis)d;
            // The changing flag is set before the early return and is cleared only at the end of
            // the full path, so a change made while updates are suspended leaves its flag set.
            if (e.Property == ScrollScaleProperty)
                axis.IsScaleChanging = true;
            else
                axis.IsScrollChanging = true;
            if (axis.SuspendUpdates || axis.ChartControl == null || !axis.ChartControl.RefreshEnabled)
                return;
            axis.CalculateAxisSize();
            axis.CalculateWindowMinAndMax();
            // The zoom bar range is synced from the new scale and position before the axis pane
            // redraws.
            if (axis.AxisPanel != null)
            {
                if (axis.AxisPanel.ScrollBar != null)
                    axis.AxisPanel.ScrollBar.Range.FromScaleScroll(axis.ScrollScale, axis.ScrollPosition);
                axis.AxisPanel.Update();
            }
            List<ChartLayerViewer> layers = axis.ChartControl.GetChartLayers(axis);
            if (layers != null)
            {
                foreach (ChartLayerViewer layer in layers)
                {
                    // Setting RefreshRequired to false makes each layer update its existing shapes
                    // and re-scroll, instead of rebuilding its series groups.
                    layer.RefreshRequired = false;
                    layer.Refresh();
                }
            }
            axis.IsScaleChanging = false;
            axis.IsScrollChanging = false;
        }

        #endregion

        public void Dispose()
        {
            // The pane is removed from its parent before it is disposed, and the reference is
            // cleared, so a second Dispose does nothing.
            if (AxisPanel != null)
            {
                XamWebChart.ClearParent(AxisPanel);
                AxisPanel.Dispose();
                AxisPanel = null;
            }
        }
    }
}
