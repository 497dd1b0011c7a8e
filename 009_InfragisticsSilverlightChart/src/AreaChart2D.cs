/*
 * Draws area series as one closed four-cornered polygon per pair of neighbouring data points, and
 * reshapes those polygons on later draws. DrawWithException walks each Area series and builds the
 * corners from the two values and the area zero line. DrawPoint then either creates a Path through
 * AddShape or reshapes the existing one through UpdateShape. Both rely on RenderedPoints, keyed by
 * the first data point of each pair, to find that Path again, and GetShapeIndex sets where each
 * new Path is inserted in PlottingPane. PadSplinePoints appends a return edge for spline variants,
 * which follows an earlier series' spline or the axis crossing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
	internal class AreaChart2D : ChartSeries
	{
		#region Properties

		#region TypeProperties

		/// <summary>
		/// Returns false here; GetShapeIndex numbers shapes series by series, as in the unstacked
		/// case, whenever this is true.
		/// </summary>
		internal virtual bool IsSpline
		{
			get 
			{
				return false;
			}
		}

		internal override ChartType ChartType
		{
			get { return ChartType.Area; }
		}

		internal override bool IsColorFromPoint
		{
			get 
			{
				return false;
			}
		}

		#endregion TypeProperties

		#endregion Properties

		#region Constructor

		internal AreaChart2D()
		{
		}

		#endregion Constructor

		#region ChartAsSeriesMethods

		internal override void Refresh()
		{
			Draw();
		}

		/// <summary>
		/// Only neighbouring pairs are drawn, so a series of n points yields n - 1 polygons, and a
		/// series of one or zero points yields none.
		/// </summary>
		protected override void DrawWithException()
		{
			// Just loop through all the series if space allocation etc. is proper.
			SeriesCollection curSeries = Series;

			// For each series in the chart
			int len = curSeries.Count;

			ClearRemovedPoints();

			for (int seriesIndex = 0; seriesIndex < len; seriesIndex++)
			{
				Series series = curSeries[seriesIndex];

				if (series.ChartType != ChartType.Area)
					continue;

				for (int i = 0; i < series.DataPoints.Count - 1; i++)
				{
					
					DataPoint point = series.DataPoints[i];
					DataPoint point2 = series.DataPoints[i + 1];

					// Positions are 1-based: the pair (0,1) spans axis positions 1 to 2, and the
					// pair (3,4) spans 4 to 5.
					double scaleX2 = i + 1;
					double scaleX3 = i + 2; //scaleX+1

					// Corners go top-left, top-right, bottom-right, bottom-left, so the last entry
					// is the bottom-left corner that AddShape and UpdateShape use as the figure's
					// start point.
					PointCollection collection = new PointCollection();
					collection.Add(new Point(AxisX.GetPosition(scaleX2), AxisY.GetLineValue(point.Value)));
					collection.Add(new Point(AxisX.GetPosition(scaleX3), AxisY.GetLineValue(point2.Value)));
					collection.Add(new Point(AxisX.GetPosition(scaleX3), AxisY.GetAreaZeroValue()));
					collection.Add(new Point(AxisX.GetPosition(scaleX2), AxisY.GetAreaZeroValue()));

					DrawPoint(seriesIndex, i, collection, point, series);
				}
			}
		}

		protected void DrawPoint(int seriesIndex, int pointIndex, PointCollection points, DataPoint dataPoint, Series series)
		{
			// Only AddShape uses the bounding rectangle, to anchor its reveal animation at the
			// polygon's left edge.
			Rect rect = FindBoundingRect(points);
			// A pair whose first point has no Path yet is added even when no full refresh is
			// required; otherwise the existing Path is reshaped.
			bool forceUpdate = !RenderedPoints.ContainsKey(dataPoint);

			if (RefreshRequired || forceUpdate)
			{
				AddShape(rect, points, dataPoint, series, pointIndex, seriesIndex);
			}
			else
			{
				UpdateShape(points, dataPoint, series, pointIndex, seriesIndex);
			}


		}

		/// <summary>
		/// Scans every corner for the smallest and largest X and Y; for example, corners (10,40),
		/// (30,20), (30,100) and (10,100) give Rect(10, 20, 20, 80).
		/// </summary>
		private static Rect FindBoundingRect(PointCollection points)
		{
			double left = double.MaxValue;
			double right = double.MinValue;
			double top = double.MaxValue;
			double bottom = double.MinValue;
			for (int i = 0; i < points.Count; i++)
			{
				if (left > points[i].X)
				{
					left = points[i].X;
				}
				if (right < points[i].X)
				{
					right = points[i].X;
				}
				if (top > points[i].Y)
					top = points[i].Y;
				if (bottom < points[i].Y)
					bottom = points[i].Y;
			}

			return new Rect(left, top, right - left, bottom - top);
		}


		/// <summary>
		/// The figure starts at the last point and then gets a segment to every point, including
		/// that last one, so the outline closes on itself; UpdateShape relies on this layout of one
		/// LineSegment per corner.
		/// </summary>
		protected void AddShape(Rect rect, PointCollection points, DataPoint point, Series series, int pointIndex, int seriesIndex)
		{
			Path path = new Path();
			PathGeometry pathGeometry = new PathGeometry();
			PathFigure pathFigure = new PathFigure();
			pathFigure.StartPoint = points[points.Count - 1];
			foreach (Point pt in points)
			{
				LineSegment lineSegment = new LineSegment();
				lineSegment.Point = pt;
				pathFigure.Segments.Add(lineSegment);
			}

			pathGeometry.Figures.Add(pathFigure);

			path.Data = pathGeometry;

			SetShapeParameters(path, point, series, seriesIndex, pointIndex);

			DoubleAnimation doubleAnimation = point.GetDoubleAnimation(series, pointIndex);

			if (doubleAnimation != null)
			{
				// The Path starts collapsed horizontally (ScaleX 0) around the polygon's left
				// edge, and the point's animation stretches it to full width, so the area sweeps
				// in from left to right.
				Storyboard storyboard = new Storyboard();

				ScaleTransform scaleYTransform = new ScaleTransform();

				scaleYTransform.ScaleX = 0;
				scaleYTransform.ScaleY = 1;

				scaleYTransform.CenterX = rect.Left;

				doubleAnimation.From = 0;
				doubleAnimation.To = 1;

				path.RenderTransform = scaleYTransform;

				storyboard.Children.Add(doubleAnimation);

				Storyboard.SetTarget(doubleAnimation, scaleYTransform);
				Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("ScaleX"));

				storyboard.Begin();
			}

			// Inserting at the computed index, rather than appending, keeps the pane's children in
			// the order that GetShapeIndex defines.
			int shapeIndex = GetShapeIndex(seriesIndex, pointIndex);
			PlottingPane.Children.Insert(shapeIndex, path);

			RenderedPoints.Add(point, path);
		}

		/// <summary>
		/// Expects the Path built by AddShape: a PathGeometry whose first figure holds one
		/// LineSegment per corner.
		/// </summary>
		protected void UpdateShape(PointCollection points, DataPoint point, Series series, int pointIndex, int seriesIndex)
		{
			Path path = RenderedPoints[point] as Path;
			PathGeometry pathGeometry = path.Data as PathGeometry;
			PathFigure pathFigure = pathGeometry.Figures[0];

			SetShapeParameters(path, point, series, seriesIndex, pointIndex);

			DoubleAnimation doubleAnimation = point.GetDoubleAnimation(series, pointIndex);

			// The point's DoubleAnimation only supplies the duration here; the start point and
			// every segment end are animated from their current positions to the new corners, so
			// the polygon morphs rather than jumps.
			if (doubleAnimation != null)
			{
				Storyboard storyboard = new Storyboard();

				PointAnimation animationSP = new PointAnimation();
				animationSP.From = pathFigure.StartPoint;
				animationSP.To = points[points.Count - 1];

				animationSP.Duration = doubleAnimation.Duration;
				animationSP.BeginTime = TimeSpan.Zero;

				storyboard.Children.Add(animationSP);

				Storyboard.SetTarget(animationSP, pathFigure);
				Storyboard.SetTargetProperty(animationSP, new PropertyPath("StartPoint"));

				for (int i = 0; i < points.Count; i++)
				{
					PointAnimation animationSeg = new PointAnimation();
					LineSegment lineSegment = pathFigure.Segments[i] as LineSegment;
					animationSeg.From = lineSegment.Point;
					animationSeg.To = points[i];

					animationSeg.Duration = doubleAnimation.Duration;
					animationSeg.BeginTime = TimeSpan.Zero;

					storyboard.Children.Add(animationSeg);

					Storyboard.SetTarget(animationSeg, lineSegment);
					Storyboard.SetTargetProperty(animationSeg, new PropertyPath("Point"));
				}

				storyboard.Begin();
			}
			else
			{
				// Without an animation the corners are set directly, and any missing segments are
				// appended so the figure can take the new corner count.
				pathFigure.StartPoint = points[points.Count - 1];

				for (int i = 0; i < points.Count; i++)
				{
					LineSegment lineSegment = null;
					if (!(pathFigure.Segments.Count > i))
					{
						lineSegment = new LineSegment();
						pathFigure.Segments.Add(lineSegment);
					}
					else
						lineSegment = pathFigure.Segments[i] as LineSegment;

					if (lineSegment != null)
						lineSegment.Point = points[i];
				}
			}

			// Trailing segments beyond the new corner count are removed; a figure with six
			// segments reshaped to four corners loses segments 5 and then 4.
			for (int i = pathFigure.Segments.Count - 1; i >= points.Count; i--)
			{
				pathFigure.Segments.RemoveAt(i);
			}
		}

		#endregion ChartAsSeriesMethods

		#region Helpers


		/// <summary>
		/// Each series of this chart type contributes Count - 1 shapes, one per neighbouring pair.
		/// In the unstacked case shapes are grouped by series: after an earlier series of 5 points
		/// (4 shapes), point 2 of the next series gets index 4 + 2 = 6. An empty series subtracts
		/// one, and a negative sum falls back to index 0.
		/// </summary>
		protected override int GetShapeIndex(int seriesIndex, int pointIndex)
		{
			int pivot = 0;

			// Calculating the ShapeIndex for different chart types is not straightforward.

			if (!IsStacked || IsSpline)
			{
				for (int i = 0; i < seriesIndex; i++)
				{
					if (Series[i].ChartType == this.ChartType)
						pivot += Series[i].DataPoints.Count - 1;
				}

				if (pivot < 0)
					return 0;

				return pivot + pointIndex;
			}
			else
			{
				// In the stacked case shapes are interleaved by pair position. Each earlier
				// position counts every series that reaches it, and then earlier series at the
				// same position are added; two series of 4 points each put series 1, pair 2 at 2 +
				// 2 + 1 = 5.
				for (int i = 0; i < pointIndex; i++)
				{
					foreach (Series s in Series)
					{
						if (s.ChartType == this.ChartType)
						{
							if (i < s.DataPoints.Count - 1)
								pivot++;
						}
					}
				}

				for (int i = 0; i < seriesIndex; i++)
				{
					if (Series[i].ChartType == this.ChartType && pointIndex < Series[i].DataPoints.Count - 1)
						pivot++;
				}

				return pivot;
			}
		}

		/// <summary>
		/// Appends MaxSplinePoints + 1 points, reading the first MaxSplinePoints + 1 X values of
		/// points backwards so the outline returns right to left, which means points must already
		/// hold that many entries. The Y values come from the nearest earlier series that lies on
		/// the same side of the zero line and is long enough for this segment; otherwise they come
		/// from the Y axis crossing position.
		/// </summary>
		protected virtual void PadSplinePoints(PointCollection points, Point[][] splines, int seriesIndex, int pointIndex, bool positive)
		{
			Point[] prevSplines = null;
			for (int i = seriesIndex - 1; i >= 0; i--)
			{
				// A series counts as positive when its first spline point has a smaller Y than the
				// area zero value; an empty spline array counts as not positive.
				bool prevPositive = splines[i].Length > 0 && splines[i][0].Y < this.AxisY.GetAreaZeroValue();
				if (prevPositive == positive && splines[i].Length >= (pointIndex + 1) * SplineChart2D.MaxSplinePoints + 1)
				{
					prevSplines = splines[i];
					break;
				}
			}

			for (int i = SplineChart2D.MaxSplinePoints; i >= 0; i--)
			{
				Point point = new Point();
				point.X = points[i].X;
				if (prevSplines != null)
				{
					// Segment pointIndex of the earlier spline starts at offset pointIndex *
					// MaxSplinePoints, so both outlines share X steps; if MaxSplinePoints were 10,
					// pointIndex 2 would read offsets 30 down to 20.
					point.Y = prevSplines[pointIndex * SplineChart2D.MaxSplinePoints + i].Y;
				}
				else
				{
					point.Y = this.AxisY.GetCrossingPosition();
				}
				points.Add(point);
			}
		}

		#endregion Helpers
	}
}
