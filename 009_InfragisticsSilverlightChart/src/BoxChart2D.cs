/*
 * Draws box plots, one box per data point, from five per-point parameters for the minimum, maximum
 * and three quartiles, and reuses the rendered boxes on later draws. DrawWithException converts
 * those values to Y axis pixel positions. It hands them, with the box's X position and width, to
 * AddShape for new points or to UpdateShape for rendered ones, and the BoxChartDataPointTemplate
 * lays out the box. Both methods keep the template in RenderedPoints keyed by its data point. A
 * Box series in which no point sets all five parameters raises an InvalidOperationException after
 * its shapes have been placed.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
	internal class BoxChart2D : ChartSeries
	{
		#region Members

		/// <summary>
		/// The default box width in category steps, before any PointWidth parameter scales it.
		/// </summary>
		protected double _width = 0.4;

		#endregion

		#region Properties

		#region TypeProperties

		internal override ChartType ChartType
		{
			get 
			{
				return ChartType.Box;
			}
		}

		internal override bool HasMarkers
		{
			get 
			{
				return false;
			}
		}

		internal override bool IsColorFromPoint
		{
			get 
			{
				return false;
			}
		}

		internal override bool IsBox
		{
			get { return true; }
		}

		#endregion TypeProperties

		#endregion Properties

		internal override void Refresh()
		{
			Draw();
		}

		#region Constructor

		internal BoxChart2D()
		{
		}

		#endregion

		protected override void DrawWithException()
		{
			SeriesCollection curSeries = Series;

			// For each series in the chart
			ClearRemovedPoints();
			int numberOfBoxSeries = 0;
			foreach (Series s in curSeries)
			{
				if (s.ChartType == ChartType.Box)
					numberOfBoxSeries++;
			}

			int seriesLength = curSeries.Count;

			// The box width comes from the shared cluster-width helper, with 0.4 as its default.
			double pointWidth = ColumnChart2D.FindClusterPointWidth(ChartType.Box, curSeries, _width);

			int seriesCount = 0;
			for (int seriesIndex = 0; seriesIndex < seriesLength; seriesIndex++)
			{
				// Despite its name, this flag turns true once any point in the series sets all
				// five parameters, and only then is the series accepted.
				bool boxChartError = false;
				Series series = curSeries[seriesIndex];

				if (series.ChartType != ChartType.Box)
					continue;

				int pointsCount = series.DataPoints.Count;

				for (int pointIndex = 0; pointIndex < pointsCount; pointIndex++)
				{
					DataPoint point = series.DataPoints[pointIndex];
					double min = point.GetParameterValueDouble(series, ChartParameterType.Min);
					double max = point.GetParameterValueDouble(series, ChartParameterType.Max);
					double q1 = point.GetParameterValueDouble(series, ChartParameterType.Q1);
					double q2 = point.GetParameterValueDouble(series, ChartParameterType.Q2);
					double q3 = point.GetParameterValueDouble(series, ChartParameterType.Q3);
					// All five values are read whether they are set or not; only the flag depends
					// on IsParameterSet.
					if (point.IsParameterSet(series, ChartParameterType.Min) &&
						point.IsParameterSet(series, ChartParameterType.Max) &&
						point.IsParameterSet(series, ChartParameterType.Q1) &&
						point.IsParameterSet(series, ChartParameterType.Q2) &&
						point.IsParameterSet(series, ChartParameterType.Q3))
						boxChartError = true;
					// Point i is centred at X axis position i + 1; boxes from different series get
					// the same X, with no per-series offset.
					double scaleX = pointIndex + 1;

					double scaledMin = AxisY.GetColumnValue(min);
					double scaledMax = AxisY.GetColumnValue(max);
					double scaledQ1 = AxisY.GetColumnValue(q1);
					double scaledQ2 = AxisY.GetColumnValue(q2);
					double scaledQ3 = AxisY.GetColumnValue(q3);

					// width is the pixel size of pointWidth on the X axis.
					double width = AxisX.GetSize(pointWidth);
					double x = AxisX.GetPosition(scaleX);

					// A point with no rendered box is added even when no full refresh is required.
					bool forceUpdate = !RenderedPoints.ContainsKey(point);
					if (RefreshRequired || forceUpdate)
					{
						AddShape(scaledMin, scaledMax, scaledQ1, scaledQ2, scaledQ3, x, width, point, series, pointIndex, seriesIndex);
					}
					else
					{
						UpdateShape(scaledMin, scaledMax, scaledQ1, scaledQ2, scaledQ3, x, width, point, series, pointIndex, seriesIndex);
					}
				}
				seriesCount++;

				// The check runs only after the whole series has been added or updated, and an
				// empty series also throws because the flag is never set.
				if (!boxChartError)
					throw new InvalidOperationException(SR.GetString("Error_Box_Invalid_Data"));
			}
		}

		/// <summary>
		/// SetParameters gives the template its geometry before SetShapeParameters styles it.
		/// </summary>
		protected void AddShape(
			double min, double max,
			double q1, double q2, double q3,
			double x, double width,
			DataPoint point, Series series, int pointIndex, int seriesIndex)
		{
			BoxChartDataPointTemplate shape = new BoxChartDataPointTemplate();
			shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);
			shape.SetParameters(min, max, q1, q2, q3, width, x, this, point, series, seriesIndex, pointIndex);
			SetShapeParameters(shape, point, series, seriesIndex, pointIndex);

			DoubleAnimation doubleAnimation = point.GetDoubleAnimation(series, pointIndex);

			if (doubleAnimation != null)
			{
				// The box starts flattened (ScaleY 0) about its bottom edge at shape.Height, and
				// the point's animation scales it up, so it grows upward.
				ScaleTransform scaleYTransform = new ScaleTransform();
				scaleYTransform.ScaleX = 1;
				scaleYTransform.ScaleY = 0;
				scaleYTransform.CenterY = shape.Height;
				shape.RenderTransform = scaleYTransform;

				Storyboard storyboard = new Storyboard();

				storyboard.Children.Add(doubleAnimation);

				Storyboard.SetTarget(doubleAnimation, scaleYTransform);
				Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("ScaleY"));

				storyboard.Begin();
			}

			ChartSeries.AttachTooltip(shape, point);

			PlottingPane.Children.Insert(GetShapeIndex(seriesIndex, pointIndex), shape);

			RenderedPoints.Add(point, shape);
		}

		protected void UpdateShape(
			double min, double max,
			double q1, double q2, double q3,
			double x, double width,
			DataPoint point, Series series, int pointIndex, int seriesIndex)
		{
			BoxChartDataPointTemplate shape = RenderedPoints[point] as BoxChartDataPointTemplate;
			shape.RectangleRounding = point.GetParameterValueDouble(series, ChartParameterType.RectangleRounding);
			if (shape == null)
				return;

			shape.SetParameters(min, max, q1, q2, q3, width, x, this, point, series, seriesIndex, pointIndex);
			// After new parameters are set, the template is redrawn here explicitly through
			// DrawBoxChartPoint, a call that AddShape does not make.
			shape.DrawBoxChartPoint();

			ChartSeries.AttachTooltip(shape, point);

			DoubleAnimation doubleAnimation = point.GetDoubleAnimation(series, pointIndex);

			// The bar and area updates animate from the old geometry, but a box with an animation
			// replays the full grow-from-bottom effect on every update.
			if (doubleAnimation != null)
			{
				ScaleTransform scaleYTransform = new ScaleTransform();
				scaleYTransform.ScaleX = 1;
				scaleYTransform.ScaleY = 0;
				scaleYTransform.CenterY = shape.Height;
				shape.RenderTransform = scaleYTransform;

				Storyboard storyboard = new Storyboard();

				storyboard.Children.Add(doubleAnimation);

				Storyboard.SetTarget(doubleAnimation, scaleYTransform);
				Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("ScaleY"));

				storyboard.Begin();
			}

			SetShapeParameters(shape, point, series, seriesIndex, pointIndex);
		}
	}
}
