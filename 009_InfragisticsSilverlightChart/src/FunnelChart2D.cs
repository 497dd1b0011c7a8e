/*
 * Draws a funnel from the first series only, stacking one trapezoid per data point from the top of
 * the plotting pane downward. DrawWithException first sums the absolute values, then walks the
 * points carrying the running top edge (accumLow) and the previous bottom width (accumHigh), so
 * each slice starts as wide as the last one ended. Each point goes to AddShape or UpdateShape
 * depending on whether RenderedPoints already holds its polygon. AddLabel then adds an optional
 * label to LabelCanvas, which is emptied on every draw and added to the pane once.
 */
using System;
using System.Linq;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Infragistics.Windows;
using System.Globalization;







namespace Infragistics.Silverlight.Chart
{
	internal class FunnelChart2D : ChartSeries
	{
		internal override ChartType ChartType
		{
			get { return ChartType.Funnel; }
		}

		internal override bool HasMarkers
		{
			get { return false; }
		}

		internal override bool IsColorFromPoint
		{
			get { return true; }
		}

		internal override bool IsScene
		{
			get { return false; }
		}

		internal FunnelChart2D()
		{
		}

		internal override void Refresh()
		{
			Draw();
		}

		protected override void DrawWithException()
		{
			var seriesCollection = Series;
			ClearRemovedPoints();
			int seriesIndex = 0;
			// Only the first series is drawn, and only if its type is Funnel; any later series are
			// ignored.
			if (seriesCollection.Count == 0 || 
				seriesCollection[0].ChartType != Infragistics.Silverlight.Chart.ChartType.Funnel) return;
			Series series = seriesCollection[seriesIndex];
			FunnelChartAppearance chartTypeAppearance =
				(series.ChartTypeAppearance as FunnelChartAppearance);
			
			// if the ChartTypeAppearance was not set, set default
			if (chartTypeAppearance == null)
			{
				chartTypeAppearance = new FunnelChartAppearance();
			}

			if (LabelCanvas == null)
			{
				LabelCanvas = new Canvas();
			}

			// Label canvas gets the same size as plotting pane, and is cleared
			LabelCanvas.Width = PlottingPane.Width;
			LabelCanvas.Height = PlottingPane.Height;
			LabelCanvas.Children.Clear();

			int dataPointCount = series.DataPoints.Count;
			var plottingPaneRect = new Rect(0, 0, PlottingPane.Width, PlottingPane.Height);
			var plottingPaneCenter = RectUtil.GetCenter(plottingPaneRect);
			// accumLow is the y of the next slice's top, and accumHigh is that slice's top width,
			// starting at the full pane width.
			double accumLow = plottingPaneRect.Top;
			double accumHigh;

			// This first pass finds the total and the largest absolute value. If every value is
			// zero, both stay 0 and the divisions below give NaN.
			double totSum = 0.0;
			double maxVal = plottingPaneRect.Width;
			double maxDP = 0.0;

			for (int i = 0; i < dataPointCount; i++)
			{
				DataPoint dp = series.DataPoints[i];
				double dpValue = Math.Abs(dp.Value);
				totSum += dpValue;
				if (dpValue > maxDP)
				{
					maxDP = dpValue;
				}
			}

			accumHigh = maxVal;

			for (int i = 0; i < dataPointCount; i++)
			{
				DataPoint dp = series.DataPoints[i];
				double dpValue = Math.Abs(dp.Value);
				double startRadius = accumHigh;
				double startLoc = accumLow;
				double endRadius;
				double endLoc;
				double spac;
				// Take a 300×200 pane with values 10, 30, 60 (sum 100, max 60). HeightAndRadius
				// gives heights 20, 60, 120 and bottom widths 50, 150, 300.
				// HeightWithRadiusIncrementConstant narrows each bottom by 100.
				// HeightWithSlopeConstant narrows by 1.5 per pixel of height, giving widths 270,
				// 180, 0. Radius gives each slice height 66.7 with widths as in HeightAndRadius.
				switch (chartTypeAppearance.Axis)
				{
					case HierarchicalChartAxis.HeightAndRadius:
						endRadius = dpValue / maxDP * plottingPaneRect.Width;
						endLoc = startLoc + dpValue / totSum * (plottingPaneRect.Height);
						break;
					case HierarchicalChartAxis.HeightWithRadiusIncrementConstant:
						endRadius = startRadius - maxVal / dataPointCount;
						endLoc = startLoc + dpValue / totSum * (plottingPaneRect.Height);
						break;
					case HierarchicalChartAxis.HeightWithSlopeConstant:
						endLoc = startLoc + dpValue / totSum * (plottingPaneRect.Height);
						endRadius = startRadius -
							((plottingPaneRect.Width) / (plottingPaneRect.Height)) * (endLoc - startLoc);
						break;
					case HierarchicalChartAxis.Radius:
						endRadius = dpValue / maxDP * plottingPaneRect.Width;
						endLoc = startLoc + plottingPaneRect.Height / dataPointCount;
						break;
					// Any other axis value sets the bottom width to 1 and the bottom edge to y 1.
					default:
						endRadius = endLoc = 1.0;
						break;
				}
				// Spacing removes a fraction of the slice height, half from each end. With Spacing
				// 0.2 on a 20-pixel slice, spac is 2 and the slice is drawn from 2 to 18. Adding
				// spac back afterwards starts the next slice at 20, so the gaps never shift the
				// stack.
				spac = (endLoc - startLoc) * chartTypeAppearance.Spacing / 2.0;
				startLoc = startLoc + spac;
				endLoc = endLoc - spac;
				// The rect is centered horizontally on the pane and as wide as the bottom edge.
				// Its top is the unspaced accumLow while its height is the spaced one. AddShape
				// uses only its horizontal center; AddLabel uses its full center.
				var shapeRect = new Rect(
					plottingPaneCenter.X - endRadius / 2, accumLow, endRadius, endLoc - startLoc);
				// New points, or all points when RefreshRequired is set, get a new polygon;
				// otherwise the stored polygon is reshaped.
				bool addPoint = !RenderedPoints.ContainsKey(dp);
				if (RefreshRequired || addPoint)
				{
					AddShape(startRadius, endRadius, startLoc, endLoc, dp, series, i, seriesIndex, shapeRect);
				}
				else
				{
					UpdateShape(startRadius, endRadius, startLoc, endLoc, dp, series, i, seriesIndex, shapeRect);
				}
				AddLabel(dp, shapeRect);
				endLoc = endLoc + spac;
				accumHigh = endRadius;
				accumLow = endLoc;

			}

			// Make sure that we don't place the label canvas in the PlottingPane multiple times
			if (!PlottingPane.Children.Contains(LabelCanvas))
			{
				PlottingPane.Children.Add(LabelCanvas);
			}

		}

		/// <summary>
		/// The trapezoid's top edge is startRadius wide at startLoc and its bottom edge endRadius
		/// wide at endLoc, both centered on the shape's center x, with the first vertex repeated at
		/// the end. A point animation drives ScaleY of a transform that starts at 0 and is anchored
		/// at startLoc, so the slice grows downward from its top. The polygon is inserted at
		/// pointIndex in the pane and recorded in RenderedPoints for reuse.
		/// </summary>
		protected void AddShape(double startRadius, double endRadius, double startLoc, double endLoc, DataPoint point, Series series, int pointIndex, int seriesIndex,
	Rect shapeBounds)
		{
			if (point == null) return;
			var newCenter = new Point(
				shapeBounds.Left + shapeBounds.Width / 2, shapeBounds.Top + shapeBounds.Height / 2);
			double newStartRadiusLeft = newCenter.X - startRadius / 2.0;
			double newStartRadiusRight = newCenter.X + startRadius / 2.0;
			double newEndRadiusLeft = newCenter.X - endRadius / 2.0;
			double newEndRadiusRight = newCenter.X + endRadius / 2.0;
			double newStartLocation = startLoc;
			double newEndLocation = endLoc;
			System.Windows.Point pts1 = new System.Windows.Point(newStartRadiusLeft, newStartLocation);
			System.Windows.Point pts2 = new System.Windows.Point(newStartRadiusRight, newStartLocation);
			System.Windows.Point pts3 = new System.Windows.Point(newEndRadiusRight, newEndLocation);
			System.Windows.Point pts4 = new System.Windows.Point(newEndRadiusLeft, newEndLocation);
			PointCollection pointCollection = new PointCollection();
			pointCollection.Add(pts1);
			pointCollection.Add(pts2);
			pointCollection.Add(pts3);
			pointCollection.Add(pts4);
			pointCollection.Add(pts1);
			Polygon newShape = new Polygon();
			newShape.Points = pointCollection;
			newShape.Opacity = 1.0;
			SetShapeParameters(newShape, point, series, seriesIndex, pointIndex);
			DoubleAnimation doubleAnimation = point.GetDoubleAnimation(series, pointIndex);
			if (doubleAnimation != null)
			{
				ScaleTransform st = new ScaleTransform();
				st.ScaleX = 1.0;
				st.ScaleY = 0.0;
				st.CenterY = startLoc;
				newShape.RenderTransform = st;
				Storyboard sb = new Storyboard();
				sb.Children.Add(doubleAnimation);
				Storyboard.SetTarget(doubleAnimation, st);
				Storyboard.SetTargetProperty(
					doubleAnimation, new PropertyPath("ScaleY"));
				sb.Begin();
			}

			ChartSeries.AttachTooltip(newShape, point);
			PlottingPane.Children.Insert(pointIndex, newShape);
			RenderedPoints.Add(point, newShape);
		}

		/// <summary>
		/// Applies the same geometry and animation as AddShape to the polygon stored for the point.
		/// It inserts and records nothing, so the point must already be in RenderedPoints.
		/// </summary>
		protected void UpdateShape(double startRadius, double endRadius, double startLoc, double endLoc, DataPoint point, Series series, int pointIndex, int seriesIndex,
			Rect shapeBounds)
		{
			var newCenter = new Point(
				shapeBounds.Left + shapeBounds.Width / 2, shapeBounds.Top + shapeBounds.Height / 2);
			double newStartRadiusLeft = newCenter.X - startRadius / 2.0;
			double newStartRadiusRight = newCenter.X + startRadius / 2.0;
			double newEndRadiusLeft = newCenter.X - endRadius / 2.0;
			double newEndRadiusRight = newCenter.X + endRadius / 2.0;
			double newStartLocation = startLoc;
			double newEndLocation = endLoc;
			System.Windows.Point pts1 = new System.Windows.Point(newStartRadiusLeft, newStartLocation);
			System.Windows.Point pts2 = new System.Windows.Point(newStartRadiusRight, newStartLocation);
			System.Windows.Point pts3 = new System.Windows.Point(newEndRadiusRight, newEndLocation);
			System.Windows.Point pts4 = new System.Windows.Point(newEndRadiusLeft, newEndLocation);
			PointCollection pointCollection = new PointCollection();
			pointCollection.Add(pts1);
			pointCollection.Add(pts2);
			pointCollection.Add(pts3);
			pointCollection.Add(pts4);
			pointCollection.Add(pts1);
			Polygon newShape = RenderedPoints[point] as Polygon;
			newShape.Points = pointCollection;
			newShape.Opacity = 1.0;
			SetShapeParameters(newShape, point, series, seriesIndex, pointIndex);
			DoubleAnimation doubleAnimation = point.GetDoubleAnimation(series, pointIndex);
			if (doubleAnimation != null)
			{
				ScaleTransform st = new ScaleTransform();
				st.ScaleX = 1.0;
				st.ScaleY = 0.0;
				st.CenterY = startLoc;
				newShape.RenderTransform = st;
				Storyboard sb = new Storyboard();
				sb.Children.Add(doubleAnimation);
				Storyboard.SetTarget(doubleAnimation, st);
				Storyboard.SetTargetProperty(
					doubleAnimation, new PropertyPath("ScaleY"));
				sb.Begin();
			}

			ChartSeries.AttachTooltip(newShape, point);
		}

		/// <summary>
		/// A label appears only when the point has a marker. Its text uses the marker's font
		/// settings and is centered on shapeBounds by measuring it and offsetting by half its size.
		/// </summary>
		protected void AddLabel(DataPoint point, Rect shapeBounds)
		{
			// First check if there is a marker
			// Markers easiest to fake this way. No real markers for this chart.
			Marker marker = point.GetMarker();


			var newCenter = new Point(
				shapeBounds.Left + shapeBounds.Width / 2, shapeBounds.Top + shapeBounds.Height / 2);

			if (marker != null)
			{
				// Create Markertype and configure it
				TextBlock tb = new TextBlock();
				tb.TextWrapping = TextWrapping.NoWrap;
				tb.TextAlignment = TextAlignment.Center;
				tb.FontFamily = marker.FontFamily;
				tb.FontSize = marker.FontSize;
				tb.FontStretch = marker.FontStretch;
				tb.FontStyle = marker.FontStyle;
				tb.FontWeight = marker.FontWeight;
				tb.Foreground = marker.Foreground;
				tb.IsHitTestVisible = marker.IsHitTestVisible;
				// A marker with a Format gets text from MarkerSeries.CreateMarkerText; otherwise
				// the raw value is written in the culture from CultureInfoHelper.
				if (!String.IsNullOrEmpty(marker.Format) && !String.IsNullOrEmpty(marker.Format))
				{
					tb.Text = MarkerSeries.CreateMarkerText(ChartControl, point);
				}
				else
				{
					CultureInfo culture = CultureInfoHelper.CultureToUse;
					tb.Text = point.Value.ToString(culture);
				}

				Size sz = Platform.GetStringSizePixels(tb.Text, tb.FontFamily, tb.FontSize, tb.FontStretch, tb.FontStyle, tb.FontWeight);
				tb.RenderTransform = new TranslateTransform()
				{
					X = newCenter.X - sz.Width / 2,
					Y = newCenter.Y - sz.Height / 2,
				};
				LabelCanvas.Children.Add(tb);
			}

		}
	}
}
