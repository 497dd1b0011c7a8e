/*
 * Draws stacked areas from raw values. At each x, every series' value is added to a running top
 * (for positive intervals) or bottom (otherwise), starting at the axis crossing. Each series'
 * stacked vertices pass through the spline helper with one sample per interval, so the edges stay
 * straight. Each interval is drawn as a band closed either by the zero line or by the earlier
 * curve on the same side, walked backwards.
 */
using System;
using System.Windows;
using System.Windows.Media;


namespace Infragistics.Silverlight.Chart
{
	internal class StackedAreaChart2D : AreaChart2D
	{
		internal override bool IsSpline { get { return true; } }
		internal override ChartType ChartType { get { return ChartType.StackedArea; } }
		internal override bool IsColorFromPoint { get { return false; } }
		internal override bool IsStacked { get { return true; } }

		protected override void DrawWithException()
		{
			// With one sample per interval the curve keeps only its vertices, giving straight
			// segments. The value is a shared static that other chart types set differently, so it
			// is set before any curve is built.
			SplineChart2D.MaxSplinePoints = 1;

			SeriesCollection seriesList = Series;
			int seriesNum = seriesList.Count;
			Point[][] splineVertices = new Point[seriesNum][];
			Point[][] splineCurve = new Point[seriesNum][];
			int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.StackedArea, seriesList);

			ClearRemovedPoints();

			if (maxNumOfPoints < 2)
				return;

			// Every vertex is built before drawing starts, because later bands read the curves of
			// earlier series.
			CreateSplineVertices(splineVertices, seriesList, seriesNum, maxNumOfPoints);

            Point[] upperPolylinePoints = null;
            Point[] lowerPolylinePoints = null;
			for (int idx = 0; idx < seriesNum; idx++)
			{
				Point[] splinePoints = splineCurve[idx] = SplineChart2D.CreateSplinePoints(splineVertices[idx]);
				if (splinePoints != null && splinePoints.Length > 1)
				{
					// A smaller screen Y than the zero line puts the series above it, so the
					// second sample decides which stack the series joins.
					bool isFirstPositiveSeries = splinePoints[1].Y < AxisY.GetAreaZeroValue();

					int dataPointsNum = seriesList[idx].DataPoints.Count;
					for (int index = 0; index < dataPointsNum - 1; index++)
					{
						DataPoint dataPoint = seriesList[idx].DataPoints[index];
						PointCollection points = new PointCollection();
						for (int idx1 = 0; idx1 <= SplineChart2D.MaxSplinePoints; idx1++)
							points.Add(splinePoints[index * SplineChart2D.MaxSplinePoints + idx1]);

						// The first series on each side of zero closes its band with two points on
						// the zero line, right end first.
						if (upperPolylinePoints == null && isFirstPositiveSeries || (lowerPolylinePoints == null && !isFirstPositiveSeries))
						{
							points.Add(new Point(splinePoints[index * SplineChart2D.MaxSplinePoints + SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
							points.Add(new Point(splinePoints[index * SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
						}
						else
						{
							if (isFirstPositiveSeries)
							{
								// The earlier curve is added from the right end back to the left
								// so the band outline does not cross itself. If that curve runs
								// out, PadSplinePoints completes the outline and the walk ends.
								for (int idx1 = SplineChart2D.MaxSplinePoints; idx1 >= 0; idx1--)
								{
									int currentSplinePointIndex = index * SplineChart2D.MaxSplinePoints + idx1;

									if (upperPolylinePoints.Length <= currentSplinePointIndex)
									{
										PadSplinePoints(points, splineCurve, idx, index, isFirstPositiveSeries);
										break;
									}
									
									points.Add(upperPolylinePoints[index * SplineChart2D.MaxSplinePoints + idx1]);											
								}
							}
							else 
							{
								for (int idx1 = SplineChart2D.MaxSplinePoints; idx1 >= 0; idx1--)
								{
									int currentSplinePointIndex = index * SplineChart2D.MaxSplinePoints + idx1;

									if (lowerPolylinePoints.Length <= currentSplinePointIndex)
									{
										PadSplinePoints(points, splineCurve, idx, index, isFirstPositiveSeries);
										break;
									}

									points.Add(lowerPolylinePoints[index * SplineChart2D.MaxSplinePoints + idx1]);
								}
							}
						}

						DrawPoint(idx, index, points, dataPoint, seriesList[idx]);
					}

					// The stored curve becomes the lower edge of the next band on the same side.
					if (isFirstPositiveSeries)
						upperPolylinePoints = splinePoints;
					else 
						lowerPolylinePoints = splinePoints;
				}
			}
		}

		/// <summary>
		/// Example: two series valued 2 and 3 at one x get vertices at crossing+2 and crossing+5.
		/// Series of other chart types keep a null vertex array.
		/// </summary>
		private void CreateSplineVertices(Point[][] splineVertices, SeriesCollection seriesList, int seriesNum, int maxNumOfPoints)
		{
			for (int xIndex = 0; xIndex < maxNumOfPoints; xIndex++)
			{
				double lineTopValue = AxisY.InternalCrossing;
				double lineBottomValue = AxisY.InternalCrossing;

				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series series = seriesList[seriesIndex];	
					
					if (series.ChartType != ChartType.StackedArea)
						continue;

					if (splineVertices[seriesIndex] == null)
						splineVertices[seriesIndex] = new Point[series.DataPoints.Count];

					if (xIndex >= series.DataPoints.Count)
						continue;

					bool isCurrentAndNextValuePositive = false;
					bool isCurrentAndNextValueNegative = false;

					DataPoint dataPoint = series.DataPoints[xIndex];
					DataPoint nextDataPoint;
					if (xIndex < series.DataPoints.Count - 1)
						nextDataPoint = series.DataPoints[xIndex + 1];
					else
						nextDataPoint = series.DataPoints[xIndex];

					// A rising or falling interval that crosses zero cannot belong to one stack,
					// so it throws. Two zero values take the negative branch.
					if (dataPoint.Value > 0 || nextDataPoint.Value > 0)
						isCurrentAndNextValuePositive = true;

					if (dataPoint.Value < 0 || nextDataPoint.Value < 0)
						isCurrentAndNextValueNegative = true;

					if (isCurrentAndNextValuePositive && isCurrentAndNextValueNegative)
						throw new InvalidOperationException(SR.GetString("Error_StackedArea_Invalid_Data"));

					if (isCurrentAndNextValuePositive)
					{
						splineVertices[seriesIndex][xIndex] = new Point(AxisX.GetPosition(xIndex + 1), AxisY.GetLineValue(lineTopValue + dataPoint.Value));
						lineTopValue += dataPoint.Value;
					}
					else
					{
						splineVertices[seriesIndex][xIndex] = new Point(AxisX.GetPosition(xIndex + 1), AxisY.GetLineValue(lineBottomValue + dataPoint.Value));
						lineBottomValue += dataPoint.Value;
					}
				}
			}
		}
	}
}
