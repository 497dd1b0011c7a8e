/*
 * Draws bar series as horizontal bars, placed side by side in a cluster within each category, and
 * reuses the bars on later draws. DrawWithException counts the Bar series and sizes each cluster
 * through FindClusterPointWidth. It then computes a rectangle per point and either creates a
 * BarChartDataPointTemplate through AddShape or adjusts the rendered one through UpdateShape. Both
 * keep the template in RenderedPoints keyed by its data point, and AddShape inserts it into
 * PlottingPane at the index from GetShapeIndex.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
	internal class BarChart2D : ChartSeries
	{
		#region Members

		/// <summary>
		/// The share of one category step taken by a whole cluster of bars, before any PointWidth
		/// parameter scales it.
		/// </summary>
		protected double _width = 0.8;

		#endregion Members

		#region Properties

		#region TypeProperties

		internal override ChartType ChartType
		{
			get
			{
				return ChartType.Bar;
			}
		}

		internal override bool IsColorFromPoint
		{
			get 
			{
				return false;
			}
		}

		internal override bool IsBar
		{
			get { return true; }
		}

		internal override bool IsClustered
		{
			get { return true; }
		}
		#endregion TypeProperties

		#endregion Properties

		#region Constructor

		internal BarChart2D()
		{
		}

		#endregion Constructor

		#region ChartAsSeriesMethods

		internal override void Refresh()
		{
			Draw();
		}

		protected override void DrawWithException()
		{

			// Just loop through all the series if space allocation etc. is proper.
			SeriesCollection curSeries = Series;

			// For each series in the chart
			ClearRemovedPoints();

			// We need space for "numberOfBarSeries" of columns for each x-axis tick.
			int numberOfBarSeries = 0;
			foreach (Series s in curSeries)
			{
				if (s.ChartType == ChartType.Bar)
					numberOfBarSeries++;
			}

			int seriesLength = curSeries.Count;

			double pointWidth = FindClusterPointWidth(ChartType.Bar, curSeries, _width);

			int seriesCount = 0;
			for (int seriesIndex = 0; seriesIndex < seriesLength; seriesIndex++)
			{
				if (curSeries[seriesIndex].ChartType != ChartType.Bar)
					continue;

				Series series = curSeries[seriesIndex];
				int pointLength = series.DataPoints.Count;

				for (int pointIndex = 0; pointIndex < pointLength; pointIndex++)
				{
					DataPoint point = series.DataPoints[pointIndex];
					// Category i sits at Y axis position i + 1, and each bar series takes an equal
					// slice of the cluster width.
					double scaleX = pointIndex + 1;
					double width = pointWidth / numberOfBarSeries;
					double x = point.Value > AxisX.GetCrossingPosition() ? AxisX.GetCrossingPosition() : AxisX.GetColumnValue(point.Value);
					// With two bar series and pointWidth 0.8 each slice is 0.4, so for category 0
					// the first series is placed at 1 + 0.4 - 0.4 = 1.0 and the second at 1 + 0.8
					// - 0.4 = 1.4.
					double y = AxisY.GetPosition(scaleX + (seriesCount + 1) * width - pointWidth / 2);
					// The bar's length runs along the X axis and its thickness is the pixel size
					// of one slice, so the Rect below takes the length as its width and the
					// thickness as its height; bars with a negative size are skipped.
					double height = AxisX.GetColumnHeight(point.Value);
					double width2 = AxisY.SizeInPixels - AxisY.GetPosition(width);

					// handle exceptional case
					if (height < 0 || width2 < 0)
						continue;

					Rect rect = new Rect(x, y, height, width2);

					// A point with no rendered bar is added even when no full refresh is required.
					bool forceUpdate = !RenderedPoints.ContainsKey(point);
					if (RefreshRequired || forceUpdate)
					{
						// Whether the value lies above the Y axis internal crossing decides which
						// edge the grow animation starts from.
						AddShape(rect, point.Value > AxisY.InternalCrossing, point, series, pointIndex, seriesIndex);
					}
					else
					{
						UpdateShape(rect, point, series, pointIndex, seriesIndex);
					}
				}
				// seriesCount advances only for Bar series, so series of other types leave no
				// empty slot in the cluster.
				seriesCount++;
			}
		}

		protected void AddShape(Rect rect, bool positive, DataPoint point, Series series, int pointIndex, int seriesIndex)
		{
			BarChartDataPointTemplate shape = new BarChartDataPointTemplate();
			shape.Width = rect.Width;
			shape.Height = rect.Height;
			shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);

			System.Windows.Controls.Canvas.SetTop(shape, rect.Top);
			System.Windows.Controls.Canvas.SetLeft(shape, rect.Left);

			SetShapeParameters(shape, point, series, seriesIndex, pointIndex);

			DoubleAnimation doubleAnimation = point.GetDoubleAnimation(series, pointIndex);

			if (doubleAnimation != null)
			{
				Storyboard storyboard = new Storyboard();

				ScaleTransform scaleXTransform = new ScaleTransform();

				scaleXTransform.ScaleX = 0;
				scaleXTransform.ScaleY = 1;

				// Positive bars grow rightwards from their left edge, and other bars are anchored
				// at their right edge so they grow leftwards; the animation's From and To are left
				// as the point supplies them.
				scaleXTransform.CenterX = 0;

				if (!positive)
					scaleXTransform.CenterX = rect.Width;

				shape.RenderTransform = scaleXTransform;

				storyboard.Children.Add(doubleAnimation);

				Storyboard.SetTarget(doubleAnimation, scaleXTransform);
				Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("ScaleX"));

				storyboard.Begin();
			}

			ChartSeries.AttachTooltip(shape, point);

			PlottingPane.Children.Insert(GetShapeIndex(seriesIndex, pointIndex), shape);

			RenderedPoints.Add(point, shape);
		}

		/// <summary>
		/// Height, position, rounding and styling are applied at once; only a change in length is
		/// animated.
		/// </summary>
		protected void UpdateShape(Rect bounds, DataPoint point, Series series, int pointIndex, int seriesIndex)
		{
			BarChartDataPointTemplate shape = RenderedPoints[point] as BarChartDataPointTemplate;
			shape.Height = bounds.Height;

			System.Windows.Controls.Canvas.SetTop(shape, bounds.Top);
			System.Windows.Controls.Canvas.SetLeft(shape, bounds.Left);
			shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);

			SetShapeParameters(shape, point, series, seriesIndex, pointIndex);
			ChartSeries.AttachTooltip(shape, point);
			// Widths are compared to three decimals so that rounding noise does not restart the
			// animation; an unchanged length leaves Width as it is.
			if (Math.Round(shape.Width, 3) != Math.Round(bounds.Width, 3))
			{
				DoubleAnimation animation = point.GetDoubleAnimation(series, pointIndex);
				if (animation != null)
				{
					Storyboard storyboard = new Storyboard();
					// The animation runs from the bar's current length to the new one.
					animation.From = shape.Width;
					animation.To = bounds.Width;
					storyboard.Children.Add(animation);

					Storyboard.SetTarget(animation, shape);
					Storyboard.SetTargetProperty(animation, new PropertyPath("Width"));

					storyboard.Begin();
				}
				else
				{
					shape.Width = bounds.Width;
				}
			}
		}

		#endregion ChartAsSeriesMethods

		#region Helpers

		internal static double FindClusterPointWidth(ChartType type, SeriesCollection seriesList, double defaultWidth)
		{
			return FindClusterPointWidth(type, type, seriesList, defaultWidth);
		}

		/// <summary>
		/// Returns defaultWidth scaled by the PointWidth of the first series, of either type, that
		/// sets that parameter explicitly; for example, 0.8 with PointWidth 0.5 gives 0.4. If no
		/// such series sets it, defaultWidth comes back unscaled, and series of other types are
		/// ignored.
		/// </summary>
		internal static double FindClusterPointWidth(ChartType type1, ChartType type2, SeriesCollection seriesList, double defaultWidth)
		{
			double pointWidth = -1d;
			int seriesLength = seriesList.Count;
			for (int i = 0; i < seriesLength; ++i)
			{
				if (seriesList[i].ChartType != type1 && seriesList[i].ChartType != type2)
					continue;
				pointWidth = seriesList[i].GetParameterValueDouble(ChartParameterType.PointWidth);
				if (seriesList[i].IsParameterSet(ChartParameterType.PointWidth))
				{
					return defaultWidth * pointWidth;
				}
			}

			return defaultWidth;
		}

		/// <summary>
		/// Calculates the number of bar series in a list of series
		/// </summary>
		internal static int GetNumberOfBarSeries(SeriesCollection seriesList)
		{
			int numberOfSeries = 0;

			foreach (Series series in seriesList)
			{
				if (series.ChartType == ChartType.Bar)
					numberOfSeries++;
			}

			return numberOfSeries;
		}

		#endregion Helpers
	}
}
