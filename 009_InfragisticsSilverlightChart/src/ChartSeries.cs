using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Input;

using Infragistics.Controls.Charts.Util;
using System.Windows.Ink;
using Infragistics.Controls.Charts.Primitives;

namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// Defines a base series for chart.
	/// </summary>
	public abstract class ChartSeries
	{
		Dictionary<DataPoint, FrameworkElement> _renderedPoints;
		internal Axis AxisX;
		internal Axis AxisY;
		private double[][] _stackedData;
		private XamWebChart _chartControl;
		private Canvas _plottingPane;
		private SeriesCollection _series;
		private ChartLayerViewer _chartLayerViewer;
		private Canvas _labelCanvas;
		/// <summary>
		/// Returns the type of the chart.
		/// </summary>
		abstract internal ChartType ChartType
		{
			get;
		}
		/// <summary>
		/// When implemented in derived classes draws the chart series.
		/// If any error is thrown then it will be caught and displayed on top of the chart.
		/// </summary>
		abstract protected void DrawWithException();
		bool _refreshRequired = true;
		internal ChartSeries()
		{
			RenderedPoints = new Dictionary<DataPoint, FrameworkElement>();
		}
		/// <summary>
		/// Gets the visual elements rendered for the data points.
		/// </summary>
		protected internal Dictionary<DataPoint, FrameworkElement> RenderedPoints
		{
			get
			{
				return _renderedPoints;
			}
			private set
			{
				_renderedPoints = value;
			}
		}
		internal virtual bool HasMarkers
		{
			get { return true; }
		}
		/// <summary>
		///Gets or sets a reference to XamWebChart control
		/// </summary>
		internal XamWebChart ChartControl
		{
			get { return _chartControl; }
			set { _chartControl = value; }
		}
		/// <summary>
		/// Gets or sets plotting pane
		/// </summary>
		internal Canvas PlottingPane
		{
			get { return _plottingPane; }
			set { _plottingPane = value; }
		}
		internal bool RefreshRequired
		{
			get
			{
				return _refreshRequired;
			}
			set
			{
				// True only when the value actually changes.
				bool old = value != RefreshRequired;
				_refreshRequired = value;
				// The cached elements are dropped only when the flag goes from false to true,
				// which forces every point to be rendered again. Setting true again while already
				// true keeps the cache.
				if (old && value)
					RenderedPoints.Clear();
			}
		}

		internal SeriesCollection Series
		{
			get { return _series; }
			set { _series = value; }
		}

		internal ChartLayerViewer ChartLayerViewer
		{
			get { return _chartLayerViewer; }
			set { _chartLayerViewer = value; }
		}

		internal Canvas LabelCanvas
		{
			get { return _labelCanvas; }
			set { _labelCanvas = value; }
		}

		#region Chart Types
		/// <summary>
		/// This series has its own color to which the other series don't contribute. Each DataPoint has its own color.
		/// </summary>
		internal virtual bool IsColorFromPoint { get { return false; } }

		/// <summary>
		/// Determines whether the palette uses the stroke for marker and point display
		/// </summary>
		internal virtual bool IsStrokeMainColor { get { return false; } }

		/// <summary>
		/// Determines whether the Y axis should be scrolled as opposed to the X axis when panning and zooming
		/// </summary>
		internal virtual bool IsBarChartAxis { get { return false; } }

		/// <summary>
		/// Determines the formula shown on the tooltip of scatter and bubble charts
		/// </summary>
		internal virtual bool IsScatter { get { return false; } }

		#endregion

		/// <summary>
		/// Gets Chart parameter depending on the chart type.
		/// </summary>
		/// <param name="parameter">Parameter of the chart which should be checked.</param>
		/// <param name="type">Type of the chart.</param>
		/// <param name="view3D">Checks only if <paramref name="type"/> of chart is 3D.</param>
		/// <returns>The value of <paramref name="parameter"/> for the chart type.</returns>
		internal static bool GetChartAttribute(ChartTypeAttribute parameter, ChartType type, bool view3D)
		{
			// A new series instance is built on every call only to read its type flags, so nothing
			// here touches chart state.
			ChartSeries series = CreateChartSeries(type, view3D);
			if (parameter == ChartTypeAttribute.ColorFromPoint)
				return series.IsColorFromPoint;
			if (parameter == ChartTypeAttribute.StrokeMainColor)
				return series.IsStrokeMainColor;
			if (parameter == ChartTypeAttribute.Bar)
				return series.IsBar;
			if (parameter == ChartTypeAttribute.Stacked)
				return series.IsStacked;
			if (parameter == ChartTypeAttribute.Scatter)
				return series.IsScatter;
			if (parameter == ChartTypeAttribute.Scene)
				return series.IsScene;
			if (parameter == ChartTypeAttribute.Stock)
				return series.IsStock;
			if (parameter == ChartTypeAttribute.Stacked100)
				return series.IsStacked100;
			if (parameter == ChartTypeAttribute.MarkerPoint)
				return series.IsMarkerPoint;
			if (parameter == ChartTypeAttribute.Bubble)
				return series.IsBubble;
			if (parameter == ChartTypeAttribute.Clustered)
				return series.IsClustered;
			return false;
		}

		protected static Marker GetMarker(DataPoint point)
		{
			Marker marker = point.GetMarker();
			// Point-marker chart types always get a marker. When the point has none, a transparent
			// one is made.
			if (marker == null && GetChartAttribute(ChartTypeAttribute.MarkerPoint, point.Series.ChartType, false))
			{
				marker = new Marker();
				marker.Foreground = new SolidColorBrush(Colors.Transparent);
			}
			return marker;
		}

	
		

		/// <summary>
		/// Refreshes chart.
		/// </summary>
		internal virtual void Refresh() { }


		/// <summary>
		/// Updates the chart series.
		/// </summary>
		internal virtual void Update()
		{
			// The flag is cleared before Refresh, so cached rendered points survive this refresh.
			RefreshRequired = false;
			Refresh();
		}
		/// <summary>
		/// Creates chart series depending on the chart type.
		/// </summary>
		/// <param name="type">Type of the chart.</param>
		/// <param name="view3D">Determines whether to create 3D chart series.</param>
		/// <returns>Instance of ChartSeries object.</returns>
		internal static ChartSeries CreateChartSeries(ChartType type, bool view3D)
		{
			// 3D views always return null. In 2D an unrecognized type falls back to a column
			// series.
			if (!view3D)
			{
				ChartSeries series = CreateChartSeries2D(type);
				if (series == null)
					series = CreateStackedChartSeries(type);
				if (series == null)
					series = new ColumnChart2D();
				return series;
			}
			else
				return null;

		}
		/// <summary>
		/// Creates 2D chart series depending on chart type.
		/// </summary>
		/// <param name="type">Type of the chart.</param>
		/// <returns>Instance of ChartSeries object.</returns>
		internal static ChartSeries CreateChartSeries2D(ChartType type)
		{
			ChartSeries series = null;
			switch (type)
			{
				case ChartType.Line:
					series = new LineChart2D();
					break;
				case ChartType.Pie:
					series = new PieChart2D();
					break;
				case ChartType.Bar:
					series = new BarChart2D();
					break;
				case ChartType.Bubble:
					series = new BubbleChart2D();
					break;
				case ChartType.Column:
					series = new ColumnChart2D();
					break;
				case ChartType.Scatter:
					series = new ScatterChart2D();
					break;
				case ChartType.Area:
					series = new AreaChart2D();
					break;
				case ChartType.Box:
					series = new BoxChart2D();
					break;
				case ChartType.Candlestick:
					series = new CandlestickChart2D();
					break;
				case ChartType.Doughnut:
					series = new DoughnutChart2D();
					break;
				case ChartType.Funnel:
					series = new FunnelChart2D();
					break;
				case ChartType.Point:
					series = new PointChart2D();
					break;
				case ChartType.ScatterLine:
					series = new ScatterLineChart2D();
					break;
				case ChartType.Spline:
					series = new SplineChart2D();
					break;
				case ChartType.SplineArea:
					series = new SplineAreaChart2D();
					break;
				case ChartType.Stock:
					series = new StockChart2D();
					break;
			}
			return series;
		}
		/// <summary>
		/// Creates stacked 2D chart series depending on the chart type.
		/// </summary>
		/// <param name="type">Type of the chart.</param>
		/// <returns>Instance of ChartSeries object.</returns>
		internal static ChartSeries CreateStackedChartSeries(ChartType type)
		{
			ChartSeries series = null;
			switch (type)
			{
				case ChartType.Stacked100Area:
					series = new Stacked100AreaChart2D();
					break;
				case ChartType.Stacked100Bar:
					series = new Stacked100BarChart2D();
					break;
				case ChartType.Stacked100Column:
					series = new Stacked100ColumnChart2D();
					break;
				case ChartType.Stacked100Line:
					series = new Stacked100LineChart2D();
					break;
				case ChartType.Stacked100Spline:
					series = new Stacked100SplineChart2D();
					break;
				case ChartType.Stacked100SplineArea:
					series = new Stacked100SplineAreaChart2D();
					break;
				case ChartType.StackedArea:
					series = new StackedAreaChart2D();
					break;
				case ChartType.StackedBar:
					series = new StackedBarChart2D();
					break;
				case ChartType.StackedColumn:
					series = new StackedColumnChart2D();
					break;
				case ChartType.StackedLine:
					series = new StackedLineChart2D();
					break;
				case ChartType.StackedSpline:
					series = new StackedSplineChart2D();
					break;
				case ChartType.StackedSplineArea:
					series = new StackedSplineAreaChart2D();
					break;
			}
			return series;
		}

		/// <summary>
		/// Initializes and creates the data required for Stacked Charts
		/// </summary>
		protected void CreateStackedData()
		{
			// Stacking covers the whole chart's series list, not only this series, so every
			// stacked series shares one table indexed [series][point].
			SeriesCollection seriesList = this.Series;
			int seriesCount = seriesList.Count;
			// An empty collection leaves _stackedData unassigned, so GetStackedValue must not be
			// called in that case.
			if (seriesCount == 0) return;

			// The point count comes only from series of the first series' chart type; series of
			// other types with more points are not stacked past that count.
			int pointsCount = GetStackedNumberOfPoints(seriesList[0].ChartType, seriesList);
			_stackedData = new double[seriesCount][];

			// Each point index is handled in two passes: the first gets the positive and negative
			// totals across all series, the second builds running sums.
			for (int i = 0; i < pointsCount; i++)
			{
				double positiveSum = 0;
				double negativeSum = 0;
				double positiveTotal = 0, negativeTotal = 0;
				int j = 0;

				for (j = 0; j < seriesCount; j++)
				{
					// Series shorter than the current index add nothing to that index's totals.
					if (seriesList[j].DataPoints.Count <= i) continue;

					DataPoint point = seriesList[j].DataPoints[i];
					// Totals are taken from every series, stacked or not, and zero counts on the
					// negative side.
					if (point.Value > 0)
					{
						positiveTotal += Math.Abs(point.Value);
						continue;
					}
					negativeTotal += Math.Abs(point.Value);
				}

				// Example for values 3, -2, 5 in three stacked series: the positive total is 8 and
				// the negative total is 2, so the stored values are 3, -2, 8. With percent
				// stacking they are 37.5, -100, 100.
				for (j = 0; j < seriesCount; j++)
				{
					// Non-stacked series keep a null row in _stackedData.
					if (!GetChartAttribute(ChartTypeAttribute.Stacked, seriesList[j].ChartType, false)) continue;
					int pointCount = seriesList[j].DataPoints.Count;
					// The row is allocated on the first index with that series' own point count,
					// so it has no slots past the series' last point.
					if (_stackedData[j] == null) _stackedData[j] = new double[pointCount];
					if (pointCount <= i) continue;
					bool isPercent = GetChartAttribute(ChartTypeAttribute.Stacked100, seriesList[j].ChartType, false);
					DataPoint point = seriesList[j].DataPoints[i];
					double dataPointValue = point.Value;
					// Positive values and values of zero or less build separate sums, so columns
					// grow up and down from zero on their own sides.
					if (dataPointValue > 0)
					{
						// Percent stacking scales each value to its share of the positive total,
						// so the top of the positive stack reaches 100.
						if (isPercent) dataPointValue = dataPointValue / positiveTotal * 100;
						positiveSum += dataPointValue;
						_stackedData[j][i] = positiveSum;
					}
					else
					{
						// Each value's share of the negative total is still negative, so the
						// bottom of the negative stack reaches -100.
						if (isPercent && negativeTotal != 0) dataPointValue = dataPointValue / negativeTotal * 100;
						negativeSum += dataPointValue;
						_stackedData[j][i] = negativeSum;
					}
				}
			}
		}
		/// <summary>
		/// Gets the maximum number of points between all series of the same type.
		/// </summary>
		/// <param name="type">Type of the chart.</param>
		/// <param name="seriesList">Collection of series.</param>
		/// <returns>The maximum number of points.</returns>
		protected static int GetStackedNumberOfPoints(ChartType type, SeriesCollection seriesList)
		{
			// If no series has the given type this returns int.MinValue, and a loop bounded by the
			// result then runs zero times.
			int pointsCount = int.MinValue;
			foreach (Series series in seriesList)
				if (series.ChartType == type)
					if (pointsCount < series.DataPoints.Count)
						pointsCount = series.DataPoints.Count;
			return pointsCount;
		}
		/// <summary>
		/// Gets the stacked value.
		/// </summary>
		/// <param name="seriesIndex">Index of the series.</param>
		/// <param name="pointIndex">Index of the point.</param>
		/// <returns>The stacked value.</returns>
		protected double GetStackedValue(int seriesIndex, int pointIndex)
		{
			return _stackedData[seriesIndex][pointIndex];
		}

		/// <summary>
		/// Sets Tag, DataContext and events. Also resolves the style that should be applied
		/// </summary>
		/// <param name="shape">Shape that will be Tag-ged with <see cref="Series"/> and <see cref="DataPoint"/></param>
		/// <param name="point">Data for the visual element</param>
		/// <param name="series">Series to which the data point belongs to</param>
		/// <param name="seriesIndex">Index of the series</param>
		/// <param name="pointIndex">Index of the point</param>

		internal void SetShapeParameters(Shape shape, DataPoint point, Series series, int seriesIndex, int pointIndex)
		{
			if (ChartControl == null || shape == null) return;
			// The palette index comes from the chart-wide series list. The caller's seriesIndex is
			// used only when the series is not in that list.
			int index = FindSeriesIndex(series);
			if (index == -1) index = seriesIndex;
			// The shape's Tag is keyed by type so handlers can get the series, the point and the
			// point index back from the shape.
			Dictionary<Type, object> dictionary = new Dictionary<Type, object>();
			dictionary[typeof(Series)] = series;
			dictionary[typeof(DataPoint)] = point; 
			dictionary[typeof(int)] = pointIndex; 
			shape.Tag = dictionary; 
			
			// A style already on the shape wins. A point style is used before a series style, and
			// either one is used only when its TargetType is exactly the shape's type.
			if (shape.Style == null)
			{
				if (point.Style != null && shape.GetType() == point.Style.TargetType)
				{
					shape.Style = point.Style;
				}
				else if (point.Series.DataPointStyle != null && shape.GetType() == point.Series.DataPointStyle.TargetType)
				{
					shape.Style = point.Series.DataPointStyle;
				}
				
				
			}
			// A value set locally on the data point always overrides the shape. Otherwise the
			// shape keeps what the style gave it and gets the computed value only when it has
			// none.
			if (point.ReadLocalValue(DataPoint.FillProperty) != DependencyProperty.UnsetValue || shape.Fill == null) shape.Fill = 
				point.GetFill(series, index, pointIndex);

			if (point.ReadLocalValue(DataPoint.StrokeProperty) != DependencyProperty.UnsetValue || shape.Stroke == null) shape.Stroke = 
				point.GetStroke(series, index, pointIndex);

			// Thickness is checked by local value, not by null, because a double has no null to
			// test.
			if (point.ReadLocalValue(DataPoint.StrokeThicknessProperty) != DependencyProperty.UnsetValue || 
				shape.ReadLocalValue(Shape.StrokeThicknessProperty) == DependencyProperty.UnsetValue) 
				shape.StrokeThickness = 
				point.GetStrokeThickness(series);

		    AddEvents(shape);
		}

		internal void SetShapeParameters(DataPointTemplate shape, DataPoint point, Series series, int seriesIndex, int pointIndex)
		{
			if (ChartControl == null || shape == null) return;
			int index = FindSeriesIndex(series);
			if (index == -1) index = seriesIndex;
			shape.Data[typeof(DataPoint)] = shape.DataPoint = point;
			shape.Data[typeof(Series)] = shape.Series = series;
			shape.Data[typeof(int)] = pointIndex;
			// The point and the series both keep a reference to the template that was set up last.
			point.Data[typeof(DataPointTemplate)] = shape;
			series.Data[typeof(DataPointTemplate)] = shape;

			if (shape.Style == null)
			{
				if (point.Style != null && shape.GetType() == point.Style.TargetType)
				{
					shape.Style = point.Style;
				}
				else if (point.Series.DataPointStyle != null && shape.GetType() == point.Series.DataPointStyle.TargetType)
				{
					shape.Style = point.Series.DataPointStyle;
				}


			}

			if (point.ReadLocalValue(DataPoint.FillProperty) != DependencyProperty.UnsetValue || shape.Fill == null) shape.Fill =
				point.GetFill(series, index, pointIndex);

			if (point.ReadLocalValue(DataPoint.StrokeProperty) != DependencyProperty.UnsetValue || shape.Stroke == null) shape.Stroke =
				point.GetStroke(series, index, pointIndex);

			if (point.ReadLocalValue(DataPoint.StrokeThicknessProperty) != DependencyProperty.UnsetValue ||
				shape.ReadLocalValue(DataPointTemplate.StrokeThicknessProperty) == DependencyProperty.UnsetValue)
				shape.StrokeThickness =
				point.GetStrokeThickness(series);

			// The border width follows the stroke thickness that was just resolved, so this must
			// run after that step.
			shape.BorderThickness = new Thickness(shape.StrokeThickness);

			  AddEvents(shape);
		}

		void AddEvents(UIElement element)
		{
			// Handlers are removed before they are added, so setting up the same element again
			// never subscribes twice. Removing a handler that is not attached does nothing.
			element.MouseEnter -= new MouseEventHandler(element_MouseEnter);
			element.MouseLeave -= new MouseEventHandler(element_MouseLeave);
			element.MouseLeftButtonDown -= new MouseButtonEventHandler(element_MouseLeftButtonDown);
			element.MouseLeftButtonUp -= new MouseButtonEventHandler(element_MouseLeftButtonUp);
			element.MouseMove -= new MouseEventHandler(element_MouseMove);

			element.MouseEnter += new MouseEventHandler(element_MouseEnter);
			element.MouseLeave += new MouseEventHandler(element_MouseLeave);
			element.MouseLeftButtonDown += new MouseButtonEventHandler(element_MouseLeftButtonDown);
			element.MouseLeftButtonUp += new MouseButtonEventHandler(element_MouseLeftButtonUp);
			element.MouseMove += new MouseEventHandler(element_MouseMove);

		}

		void element_MouseEnter(object sender, MouseEventArgs e)
		{
			if (ChartControl != null)
			{
				DataItemMouseEventArgs args = new DataItemMouseEventArgs();
				args.Element = sender;
				// The position is relative to the chart control, not to the shape.
				args.Position = e.GetPosition(ChartControl);
				ChartControl.RaiseDataItemMouseEnterEvent(sender, args);
			}
		}

		void element_MouseLeave(object sender, MouseEventArgs e)
		{
			if (ChartControl != null)
			{
				DataItemMouseEventArgs args = new DataItemMouseEventArgs();
				args.Element = sender;
				args.Position = e.GetPosition(ChartControl);
				ChartControl.RaiseDataItemMouseLeaveEvent(sender, args);
			}
		}

		void element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Marking the press as handled stops it from bubbling to parent elements, even when no
			// chart is attached.
			e.Handled = true;
			if (ChartControl != null)
			{
				DataItemMouseEventArgs args = new DataItemMouseEventArgs();
				args.Element = sender;
				args.Position = e.GetPosition(ChartControl);
				ChartControl.RaiseDataItemMouseLeftButtonDownEvent(sender, args);
			}
		}

		void element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
			if (ChartControl != null)
			{
				DataItemMouseEventArgs args = new DataItemMouseEventArgs();
				args.Element = sender;
				args.Position = e.GetPosition(ChartControl);
				ChartControl.RaiseDataItemMouseLeftButtonUpEvent(sender, args);
			}
		}

		void element_MouseMove(object sender, MouseEventArgs e)
		{
			if (ChartControl != null)
			{
				DataItemMouseEventArgs args = new DataItemMouseEventArgs();
				args.Element = sender;
				args.Position = e.GetPosition(ChartControl);
				ChartControl.RaiseDataItemMouseMoveEvent(sender, args);
			}
		}

		/// <summary>
		/// Returns all series of the chart
		/// </summary>
		/// <returns>Returns collection of <see cref="Series"/></returns>
		internal SeriesCollection GetSeries()
		{
			return ChartControl.GetSeries();
		}
		/// <summary>
		/// Returns the index of the series
		/// </summary>
		/// <param name="series"><see cref="Series"/> which index is needed</param>
		/// <returns>Index of the series</returns>
		internal int FindSeriesIndex(Series series)
		{
			int index = 0;
			foreach (Series s in GetSeries())
			{
				if (s == series) return index;
				index++;
			}
			return -1;
		}
		/// <summary>
		/// Finds the maximum Radius of all Bubble Series.
		/// </summary>
		/// <returns>The maximum radius.</returns>
		protected static double FindMaxRadius(SeriesCollection seriesList)
		{
			// With no bubble series or no points, the result is double.MinValue.
			double maxValue = double.MinValue;
			int seriesCount = seriesList.Count;
			for (int i = 0; i < seriesCount; i++)
			{
				Series series = seriesList[i];
				if (series.ChartType != ChartType.Bubble) continue;

				for (int j = 0, count = series.DataPoints.Count; j < count; j++)
				{
					DataPoint point = series.DataPoints[j];
					double radius = point.GetParameterValueDouble(series, ChartParameterType.Radius);
					if (radius > maxValue)
						maxValue = radius;
				}
			}
			return maxValue;
		}

		/// <summary>
		/// Returns the points of a star
		/// </summary>
		/// <param name="segments">Defines the number of points</param>
		/// <param name="radius">Defines the size of the star</param>
		/// <param name="startAngle">Defines the initial angle</param>
		/// <returns>Points representing star</returns>
		protected static Point[] CreateStarPoints(int segments, double radius, double startAngle)
		{
			// Outer tips go in the even slots and inner corners in the odd slots, so the array
			// traces the outline in order.
			Point[] points = new Point[segments * 2];
			//angle equals star step.
			double angle = Math.PI * 2 / segments;
			int i = 0;
			for (; i < segments; i++)
			{
				// The first tip sits at PI/4 plus startAngle. Coordinates are rounded to 5
				// decimals.
				double outerRadiusY = Math.Round(radius * Math.Cos(angle * i + Math.PI / 4 + startAngle), 5);
				double outerRadiusX = Math.Round(radius * Math.Sin(angle * i + Math.PI / 4 + startAngle), 5);
				points[i * 2] = new Point(outerRadiusX, outerRadiusY);
			}
			// Inner corners lie half a step past each tip at half the radius. For 5 segments the
			// step is 72 degrees and the inner offset is 36 degrees.
			double angle2 = angle / 2;
			i = 0;
			for (; i < segments; i++)
			{
				double innerRadiusY = Math.Round(radius / 2 * Math.Cos(angle2 + angle * i + Math.PI / 4 + startAngle), 5);
				double innerRadiusX = Math.Round(radius / 2 * Math.Sin(angle2 + angle * i + Math.PI / 4 + startAngle), 5);
				points[i * 2 + 1] = new Point(innerRadiusX, innerRadiusY);
			}
			return points;
		}
		internal bool IsAnimationEnabled(object animation)
		{
			return IsAnimationEnabled() && animation != null;
		}
		/// <summary>
		/// Returns true if animations are enabled.
		/// </summary>
		/// <returns>True if animations are enabled.</returns>
		protected bool IsAnimationEnabled()
		{
			return IsAnimationEnabledInternal(ChartControl);
		}
		internal static bool IsAnimationEnabledInternal(XamWebChart chart)
		{
			// Throws if the chart is null.
			return chart.IsAnimationEnabled;
		}
		
		internal static void AttachTooltip(Shape shape, DataPoint point)
		{
			if (shape != null && point != null)
			{
				if (point.ToolTip != null)
				{
					ClearTooltip(point.ToolTip);
					ToolTipService.SetToolTip(shape, point.ToolTip);
				}
			}
		}

		internal static void AttachTooltip(DataPointTemplate shape, DataPoint point)
		{
			if (shape != null && point != null)
			{
				if (point.ToolTip != null)
				{
					ClearTooltip(point.ToolTip);
					ToolTipService.SetToolTip(shape, point.ToolTip);
				}
				else if (shape.ToolTip != null)
				{
					ClearTooltip(shape.ToolTip);
					ToolTipService.SetToolTip(shape, shape.ToolTip);
				}
			}
		}
		static void ClearTooltip(object obj)
		{
			// A FrameworkElement can have only one parent, so the tooltip content is taken out of
			// its previous ContentControl before it is attached to another shape.
			FrameworkElement element = obj as FrameworkElement;
			if (element != null && element.Parent != null)
			{
				ContentControl parent = element.Parent as ContentControl;
				if (parent != null)
				{
					parent.Content = null;
				}
			}
		}
		/// <summary>
		/// Returns true if this charts contains the specified data point
		/// </summary>
		/// <param name="point">The data point to look for.</param>
		/// <returns>True if a series of this chart type contains the point.</returns>
		protected virtual bool ContainsPoint(DataPoint point)
		{
			foreach (Series seriesToCheck in this.Series)
			{
				// Only series of this series' chart type count, so a point moved to a series of
				// another type is treated as removed.
				if (seriesToCheck.ChartType != this.ChartType)
					continue;
				foreach (DataPoint pointToCheck in seriesToCheck.DataPoints)
				{
					if (pointToCheck == point)
						return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Clears all removed points from the RenderedPoints collection and plotting pane
		/// </summary>
		protected virtual void ClearRemovedPoints()
		{
			// Removed points are collected first because removing dictionary keys while
			// enumerating them throws.
			List<DataPoint> removed = new List<DataPoint>();
			foreach (DataPoint point in RenderedPoints.Keys)
			{
				if (!ContainsPoint(point))
					removed.Add(point);
			}
			foreach (DataPoint point in removed)
			{
				// The element is removed from the pane before the cache entry, since the lookup
				// needs the key.
				PlottingPane.Children.Remove(RenderedPoints[point]);
				RenderedPoints.Remove(point);
			}
		}

		/// <summary>
		/// Returns the index of the shape, based on the rendering order of the chart.
		/// Will only calculate indices correctly for chart types included in the RenderingOrder list.
		/// </summary>
		/// <param name="seriesIndex">Index of series</param>
		/// <param name="pointIndex">Index of point</param>
		/// <returns>Index of the shape.</returns>
		protected virtual int GetShapeIndex(int seriesIndex, int pointIndex)
		{
			// Non-stacked shapes are counted series by series: all points of earlier series of
			// this chart type come first. Example: earlier series of 4 and 3 points put point 2 of
			// the next series at index 9.
			int index = 0;

			if (!IsStacked)
			{
				for (int j = 0; j < seriesIndex; j++)
				{
					if (Series[j].ChartType == ChartType)
						index += Series[j].DataPoints.Count;
				}
				return index + pointIndex;
			}
			else
			{
				// Stacked shapes are counted point by point: each earlier point index adds one for
				// every series of this type that is long enough to have that point.
				for (int i = 0; i < pointIndex; i++)
				{
					foreach (Series series in Series)
					{
						if (series.ChartType == ChartType &&
							i < series.DataPoints.Count)
							index++;
					}
				}
				for (int j = 0; j < seriesIndex; j++)
				{
					if (Series[j].ChartType == ChartType &&
						pointIndex < Series[j].DataPoints.Count)
						index++;
				}
				return index;
			}
		}

		protected void Draw()
		{
			try
			{
				// Only InvalidOperationException is shown on the chart. Other exceptions propagate
				// to the caller.
				DrawWithException();
			}
			catch (InvalidOperationException ex)
			{
				ChartControl.ErrorMessage(ex);
			}
		}

		internal virtual bool IsStacked { get { return false; } }
		internal virtual bool IsScene { get { return true; } }
		internal virtual bool IsStacked100 { get { return false; } }
		internal virtual bool IsMarkerPoint { get { return false; } }
		internal virtual bool IsStock { get { return false; } }
		internal virtual bool IsBubble { get { return false; } }
		internal virtual bool IsBox { get { return false; } }
		internal virtual bool IsClustered { get { return false; } }
		internal virtual bool IsBar { get { return false; } }
	}
}
