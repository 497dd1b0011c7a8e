/*
 * Draws line series as one Line shape per pair of consecutive data points, keyed in RenderedPoints
 * by the first point of each pair. DrawWithException maps each point's 1-based index through AxisX
 * and its value through AxisY. It then calls AddShape for new segments (or all of them when
 * RefreshRequired is set) and UpdateShape for existing ones. GetShapeIndex picks the child index
 * at which each new segment is inserted in the plotting pane.
 */
using System.Windows.Shapes;
using System.Windows;
using Infragistics.Windows.DataVisualization;
using System.Windows.Media.Animation;
using Infragistics.Windows.Controls;
using Infragistics.Windows;





namespace Infragistics.Silverlight.Chart
{
	internal class LineChart2D : ChartSeries
	{
		internal virtual bool IsSpline
		{
			get { return false; }
		}

		internal override ChartType ChartType
		{
			get { return ChartType.Line; }
		}

		internal override bool IsColorFromPoint
		{
			get { return false; }
		}

		internal override bool IsStrokeMainColor
		{
			get { return true; }
		}

		internal LineChart2D()
		{
		}

		internal override void Refresh()
		{
			Draw();
		}


		protected override void DrawWithException()
		{
			var seriesCollection = Series;
			int seriesCount = seriesCollection.Count;
			ClearRemovedPoints();

			for (int seriesIndex = 0; seriesIndex < seriesCount; seriesIndex++)
			{
				Series series = seriesCollection[seriesIndex];
				if (series.ChartType != ChartType.Line)
					continue;

				int pointCount = series.DataPoints.Count;
				// A series with n points yields n − 1 segments, so one with fewer than two points
				// draws nothing and the last point never gets a shape of its own.
				for (int pointIndex = 0; pointIndex < pointCount - 1; pointIndex++)
				{
				
				
					DataPoint firstPoint = series.DataPoints[pointIndex];
					DataPoint secondPoint = series.DataPoints[pointIndex + 1];


					// The x position comes from the 1-based point index, not from the point
					// itself, so the segment for pointIndex 0 runs from position 1 to position 2.
					double x = pointIndex + 1;
					double x1 = pointIndex + 2;

	   


					Point[] points = new Point[2];


					points[0].X = AxisX.GetPosition(x);
					points[0].Y = AxisY.GetLineValue(firstPoint.Value);


					points[1].X = AxisX.GetPosition(x1);
					points[1].Y = AxisY.GetLineValue(secondPoint.Value);


					bool addPoint = !RenderedPoints.ContainsKey(firstPoint);
					if (RefreshRequired || addPoint)
					{
						AddShape(points, firstPoint, series, seriesIndex, pointIndex);
					}
					else
					{
						UpdateShape(points, firstPoint, series, seriesIndex, pointIndex);
					}
				}
			}
		}

		protected void AddShape(Point[] points, DataPoint point, Series series, int seriesIndex, int pointIndex)
		{

			Line newShape = new Line();
			newShape.X1 = points[0].X;
			newShape.Y1 = points[0].Y;
			newShape.X2 = points[points.Length - 1].X;
			newShape.Y2 = points[points.Length - 1].Y;

			SetShapeParameters(newShape, point, series, seriesIndex, pointIndex);

			DoubleAnimation doubleAnimation1 = point.GetDoubleAnimation(series, pointIndex);
			// With an animation, the end is first collapsed onto the start. Two animations, the
			// second from another GetDoubleAnimation call, then carry X2 and Y2 to the second
			// point, overwriting their From and To.
			if(doubleAnimation1!=null)
			{
			    // The line starts collapsed at the first point
			    newShape.X2 = points[0].X;
			    newShape.Y2 = points[0].Y;

			    // Second animation for Y
			    DoubleAnimation doubleAnimation2 = point.GetDoubleAnimation(series, pointIndex);

			    doubleAnimation1.From = points[0].X;
			    doubleAnimation2.From = points[0].Y;
			    doubleAnimation1.To = points[1].X;
			    doubleAnimation2.To = points[1].Y;


				Storyboard sb = new Storyboard();
				sb.Children.Add(doubleAnimation1);
			    sb.Children.Add(doubleAnimation2);


				Storyboard.SetTarget(doubleAnimation1, newShape);
				Storyboard.SetTargetProperty(
					doubleAnimation1, new PropertyPath("X2"));
			    Storyboard.SetTarget(doubleAnimation2, newShape);
			    Storyboard.SetTargetProperty(
			        doubleAnimation2, new PropertyPath("Y2"));

				sb.Begin();
			}


			PlottingPane.Children.Insert(GetShapeIndex(seriesIndex, pointIndex), newShape);
			RenderedPoints.Add(point, newShape);

		}

		/// <summary>
		/// Reuses the stored line. With an animation, four new animations share its duration and
		/// move both ends from their current coordinates to the new ones; otherwise the coordinates
		/// are set directly.
		/// </summary>
		protected void UpdateShape(Point[] points, DataPoint point, Series series, int seriesIndex, int pointIndex)
		{
			Line oldShape = RenderedPoints[point] as Line;
			SetShapeParameters(oldShape, point, series, seriesIndex, pointIndex);

			DoubleAnimation pointAnimation = point.GetDoubleAnimation(series, pointIndex);
			if(pointAnimation!=null)
			{
				Storyboard sb = new Storyboard();
				DoubleAnimation X1Animation = new DoubleAnimation();
				DoubleAnimation X2Animation = new DoubleAnimation();
				DoubleAnimation Y1Animation = new DoubleAnimation();
				DoubleAnimation Y2Animation = new DoubleAnimation();

				Y1Animation.Duration = Y2Animation.Duration = X2Animation.Duration = X1Animation.Duration = 
					pointAnimation.Duration;
				Y1Animation.From = oldShape.Y1;
				Y1Animation.To = points[0].Y;
				Y2Animation.From = oldShape.Y2;
				Y2Animation.To = points[points.Length - 1].Y;
				X1Animation.From = oldShape.X1;
				X1Animation.To = points[0].X;
				X2Animation.From = oldShape.X2;
				X2Animation.To = points[points.Length - 1].X;
				sb.Children.Add(X1Animation);
				sb.Children.Add(X2Animation);
				sb.Children.Add(Y1Animation);
				sb.Children.Add(Y2Animation);
				Storyboard.SetTarget(X1Animation, oldShape);
				Storyboard.SetTarget(Y1Animation, oldShape);
				Storyboard.SetTarget(Y2Animation, oldShape);
				Storyboard.SetTarget(X2Animation, oldShape);
				Storyboard.SetTargetProperty(
					X1Animation, new PropertyPath("X1"));
				Storyboard.SetTargetProperty(
					X2Animation, new PropertyPath("X2"));
				Storyboard.SetTargetProperty(
					Y1Animation, new PropertyPath("Y1"));
				Storyboard.SetTargetProperty(
					Y2Animation, new PropertyPath("Y2"));
				
				sb.Begin();
			}
			else
			{
				oldShape.X1 = points[0].X;
								oldShape.Y1 = points[0].Y;
				oldShape.X2 = points[points.Length - 1].X;
				oldShape.Y2 = points[points.Length - 1].Y;
			}
		}

		/// <summary>
		/// Unstacked or spline series are laid out series by series, with each earlier series of
		/// this chart type adding Count − 1. After a 5-point series, pointIndex 2 of the next
		/// series maps to 4 + 2 = 6. An empty earlier series adds −1, and a negative total returns
		/// 0 without adding pointIndex.
		/// </summary>
		protected override int GetShapeIndex(int seriesIndex, int pointIndex)
		{
			int returnValue = 0;
			if (!IsStacked || IsSpline)
			{
				for (int i = 0; i < seriesIndex; i++)
				{
					if (Series[i].ChartType == ChartType)
						returnValue += (Series[i].DataPoints.Count - 1);
				}
				if (returnValue < 0)
				{
					return 0;
				}
				return returnValue + pointIndex;
			}
			// Stacked series interleave by point index. The loops count every segment of this type
			// at earlier indices, then earlier series that also have a segment at this index. Two
			// 3-point series give s0p0 = 0, s1p0 = 1, s0p1 = 2, s1p1 = 3.
			for (int i = 0; i < pointIndex; i++)
			{
				foreach (var serie in Series)
				{
					if (serie.ChartType == ChartType &&
					    i < serie.DataPoints.Count - 1)
					{
						returnValue++;
					}
				}
			}
			for (int j = 0; j < seriesIndex; j++)
			{
				if (Series[j].ChartType == ChartType &&
				    pointIndex < Series[j].DataPoints.Count - 1)
				{
					returnValue++;
				}
			}


			return returnValue;
		}
	}
}
