/*
 * Draws stacked 100 percent spline areas. At each x position, every series' value is turned into
 * its percentage of that x's positive or negative total and stacked on the series before it. The
 * stacked vertices are then smoothed into spline curves. Each data-point interval becomes a closed
 * band: the series' curve segment on top, and either the zero line or the previous same-side
 * curve, walked backwards, underneath.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
	internal class Stacked100SplineAreaChart2D : AreaChart2D
	{
		internal override bool IsSpline { get { return true; } }
		internal override ChartType ChartType { get { return ChartType.Stacked100SplineArea; } }
		internal override bool HasMarkers { get { return false; } }
		internal override bool IsColorFromPoint { get { return false; } }
		internal override bool IsStacked { get { return true; } }
		internal override bool IsStacked100 { get { return true; } }

		protected override void DrawWithException()
		{
			// The spline sample count is a static shared with the other chart types (the stacked
			// area sets it to 1), so it is set before any curve is built or indexed. With 10,
			// interval index spans samples index*10 through index*10+10.
			SplineChart2D.MaxSplinePoints = 10;

			SeriesCollection seriesList = Series;
			int seriesNum = seriesList.Count;
			Point[][] splineVertices = new Point[seriesNum][];
			Point[][] splineCurve = new Point[seriesNum][];
			int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.Stacked100SplineArea, seriesList);

			ClearRemovedPoints();

			if (maxNumOfPoints < 2)
				return;

			// All vertices are built before any band is drawn, because each band reads the
			// finished curve of an earlier series through splineCurve.
			CreateSplineVertices(seriesList, splineVertices, maxNumOfPoints, seriesNum);

			Point[] upperPolylinePoints = null;
			Point[] lowerPolylinePoints = null;
			for (int idx = 0; idx < seriesNum; idx++)
			{
				Point[] splinePoints = splineCurve[idx] = SplineChart2D.CreateSplinePoints(splineVertices[idx]);
				if (splinePoints != null && splinePoints.Length > 1)
				{
					// Samples are screen pixels, where a smaller Y lies above the zero line, so
					// the second sample decides whether the whole series stacks upward or
					// downward.
					bool isFirstPositiveSeries = splinePoints[1].Y < AxisY.GetAreaZeroValue();

					int dataPointsNum = seriesList[idx].DataPoints.Count;
					for (int index = 0; index < dataPointsNum - 1; index++)
					{
						DataPoint dataPoint = seriesList[idx].DataPoints[index];
						PointCollection points = new PointCollection();
						for (int idx1 = 0; idx1 <= SplineChart2D.MaxSplinePoints; idx1++)
							points.Add(splinePoints[index * SplineChart2D.MaxSplinePoints + idx1]);

						// When no series has been drawn yet on this side of zero, the band is
						// closed with two zero-line points, right end then left end, so the
						// outline runs in order.
						if (upperPolylinePoints == null && isFirstPositiveSeries || (lowerPolylinePoints == null && !isFirstPositiveSeries))
						{
							points.Add(new Point(splinePoints[index * SplineChart2D.MaxSplinePoints + SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
							points.Add(new Point(splinePoints[index * SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
						}
						else 
						{
							if (isFirstPositiveSeries)
							{
								// The earlier curve is added from the right end of the interval
								// back to the left so the outline does not cross itself. If that
								// curve is shorter, PadSplinePoints finishes the outline and the
								// walk stops.
								for (int idx1 = SplineChart2D.MaxSplinePoints; idx1 >= 0;idx1--)
								{
									int currentSplinePointIndex = index * SplineChart2D.MaxSplinePoints + idx1;

									if (upperPolylinePoints.Length <= currentSplinePointIndex)
									{
										PadSplinePoints(points, splineCurve, idx, index, isFirstPositiveSeries);
										break;
									}
									
									points.Add(upperPolylinePoints[currentSplinePointIndex]);		
								}
							}
							else
							{
								for (int idx1 = SplineChart2D.MaxSplinePoints; idx1 >= 0;idx1--)
								{
									int currentSplinePointIndex = index * SplineChart2D.MaxSplinePoints + idx1;

									if (lowerPolylinePoints.Length <= currentSplinePointIndex)
									{
										PadSplinePoints(points, splineCurve, idx, index, isFirstPositiveSeries);
										break;
									}

									points.Add(lowerPolylinePoints[currentSplinePointIndex]);														
								}
							}
						}

						DrawPoint(idx, index, points, dataPoint, seriesList[idx]);
					}

					// This curve becomes the lower edge for the next series on the same side of
					// zero.
					if (isFirstPositiveSeries)
						upperPolylinePoints = splinePoints;
					else 
						lowerPolylinePoints = splinePoints;
				}
			}
		}

		/// <summary>
		/// Example: three series valued 2, 3 and 5 at one x give a positive sum of 10, so their
		/// vertices land at 20, 50 and 100 percent above the axis crossing.
		/// </summary>
		private void CreateSplineVertices(SeriesCollection seriesList, Point[][] splineVertices, int maxNumOfPoints, int seriesNum)
		{
			for (int xIndex = 0; xIndex < maxNumOfPoints; xIndex++)
			{
				double lineTopValue = AxisY.InternalCrossing;
				double lineBottomValue = AxisY.InternalCrossing;

				// These sums cover every series that has a point at this x. A zero value falls
				// into the negative sum, where it adds nothing.
				double sumOfAbsPositiveValues = 0;
				double sumOfAbsNegativeValues = 0;
				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series series = seriesList[seriesIndex];
					if (xIndex < series.DataPoints.Count)
					{
						DataPoint dataPoint = series.DataPoints[xIndex];
						if (dataPoint.Value > 0)
							sumOfAbsPositiveValues += Math.Abs(dataPoint.Value);
						else
							sumOfAbsNegativeValues += Math.Abs(dataPoint.Value);
					}
				}

				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series series = seriesList[seriesIndex];
					if (series.ChartType != ChartType.Stacked100SplineArea)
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

					// The sign is judged on the current and next point together, since the
					// interval between them is drawn as one piece. A pair that crosses zero raises
					// the error; a pair of zeros takes the negative branch.
					if (dataPoint.Value > 0 || nextDataPoint.Value > 0)
						isCurrentAndNextValuePositive = true;

					if (dataPoint.Value < 0 || nextDataPoint.Value < 0)
						isCurrentAndNextValueNegative = true;

					if (isCurrentAndNextValuePositive && isCurrentAndNextValueNegative)
						throw new InvalidOperationException(SR.GetString("Error_StackedSpline_Invalid_Data"));

					double newStackedValue;
					if (isCurrentAndNextValuePositive)
					{
						newStackedValue = dataPoint.Value / sumOfAbsPositiveValues * 100;
						splineVertices[seriesIndex][xIndex] = new Point(AxisX.GetPosition(xIndex + 1), AxisY.GetLineValue(lineTopValue + newStackedValue));
						lineTopValue += newStackedValue;
					}
					else
					{
						// An all-zero negative side would divide by zero, so the percentage is 0
						// and the vertex sits on the running bottom.
						newStackedValue = sumOfAbsNegativeValues == 0 ? 0 : dataPoint.Value / sumOfAbsNegativeValues * 100;
						splineVertices[seriesIndex][xIndex] = new Point(AxisX.GetPosition(xIndex + 1), AxisY.GetLineValue(lineBottomValue + newStackedValue));
						lineBottomValue += newStackedValue;
					}
				}
			}
		}
	}
}
