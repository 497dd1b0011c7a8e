using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// Draws each stacked spline series as one closed polygon per segment between neighbouring data
	/// points, so each segment can be drawn and updated on its own.
	/// </summary>
	internal class StackedSplineAreaChart2D : AreaChart2D
	{
		internal override bool IsSpline
		{
			get
			{
				return true;
			}
		}
		#region Type Related

		internal override ChartType ChartType
		{
			get
			{
				return ChartType.StackedSplineArea;
			}
		}

		internal override bool IsStacked
		{
			get
			{
				return true;
			}
		}

		internal override bool IsColorFromPoint
		{
			get { return false; }
		}

		#endregion
    #region Drawing
    #region protected
    protected override void DrawWithException()
		{
			// MaxSplinePoints is static on SplineChart2D, so this sets it for every spline chart.
			// All index math below assumes segment k covers points k*10 through k*10+10. For
			// example, segment 2 uses points 20 to 30, sharing its ends with its neighbours.
			SplineChart2D.MaxSplinePoints = 10;
			
			SeriesCollection seriesList = Series;

			int seriesNum = seriesList.Count;
			
			Point[][] splineVertices = new Point[seriesNum][];
			Point[][] splinePoints = new Point[seriesNum][];

			int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.StackedSplineArea, seriesList);
			
			
			

			// Clear any removed points from the previous draw.
			this.ClearRemovedPoints();

			// At least two points are needed to form a segment.
			if (maxNumOfPoints < 2)
			{
				
				return;
			}

			// All vertices are built first, so every running total is complete before any polygon
			// is closed.
			CreateSplineVertices(seriesList, splineVertices, maxNumOfPoints, seriesNum);

			Point[] lastPosValues = null;
			Point[] lastNegValues = null;

			// Each series closes its area against the previous series on the same side of zero,
			// or against the zero line if it is the first series on that side.
			for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
			{

				// Spline points are MaxSplinePoints + 1 number of pieces.
				Point[] splineControlPoints = splinePoints[seriesIndex] = SplineChart2D.CreateSplinePoints(splineVertices[seriesIndex]);

				if (null != splineControlPoints && splineControlPoints.Length > 1)
				{
					// Screen Y grows downward, so a smaller Y than the zero line means above zero.
					// A single point is enough because a series that crosses zero was already
					// rejected.
					bool isPositive = splineControlPoints[1].Y < this.AxisY.GetAreaZeroValue();

					int pointCount = seriesList[seriesIndex].DataPoints.Count;

					// Loop through the points
					for (int pointIndex = 0; pointIndex < pointCount - 1; pointIndex++)
					{
						DataPoint realCurrnetPoint = seriesList[seriesIndex].DataPoints[pointIndex];

						// Create the area polygon for three cases.
						PointCollection areaPolygon = new PointCollection();

						for (int splinePointIndex = 0; splinePointIndex <= SplineChart2D.MaxSplinePoints; splinePointIndex++)
						{
							areaPolygon.Add(splineControlPoints[pointIndex * SplineChart2D.MaxSplinePoints + splinePointIndex]);
						}


						// case 1: the first series on its side of zero.
						if ((lastPosValues == null && isPositive) || (lastNegValues == null && !isPositive))
						{
							// The shape should be drawn down to 
							// the current baseline parallel to the x-axis 
							// starts form end point to start point.

							// Add the two points to the enclosed shape that runs along the x Axis.
							areaPolygon.Add(new Point(splineControlPoints[pointIndex * SplineChart2D.MaxSplinePoints + SplineChart2D.MaxSplinePoints].X, this.AxisY.GetAreaZeroValue()));
							// The polygon returns along the zero line from the right end to the
							// left end, so the outline closes without crossing itself.
							areaPolygon.Add(new Point(splineControlPoints[pointIndex * SplineChart2D.MaxSplinePoints].X, this.AxisY.GetAreaZeroValue()));
						}
						// case 2: positive series stacked on a previous positive series.
						else if (isPositive)
						{
							// Go from right to left so the polygon will be able to close.
							for (int splinePointIndex = SplineChart2D.MaxSplinePoints; splinePointIndex >= 0; splinePointIndex--)
							{
								// Get the value from the previous positive series, that marks the boundary for this series.
								int values2index = pointIndex * SplineChart2D.MaxSplinePoints + splinePointIndex;

								// The previous series on this side may have fewer points than this
								// one. When its curve runs out, PadSplinePoints closes the polygon
								// instead.
								if (lastPosValues.Length <= values2index)
								{
									this.PadSplinePoints(areaPolygon, splinePoints, seriesIndex, pointIndex, isPositive);
									break;
								}

								// The lower boundary is walked right to left so it joins the upper
								// curve's right end.
								areaPolygon.Add(lastPosValues[pointIndex * SplineChart2D.MaxSplinePoints + splinePointIndex]);
							}
						}
						// case 3: negative series stacked on a previous negative series.
						else
						{
							// Go from right to left so the polygon will be able to close.
							for (int splinePointIndex = SplineChart2D.MaxSplinePoints; splinePointIndex >= 0; splinePointIndex--)
							{
								// Get the value from the previous negative series, that marks the boundary for this series.
								int values2index = pointIndex * SplineChart2D.MaxSplinePoints + splinePointIndex;

								if (lastNegValues.Length <= values2index)
								{
									this.PadSplinePoints(areaPolygon, splinePoints, seriesIndex, pointIndex, isPositive);
									break;
								}

								areaPolygon.Add(lastNegValues[pointIndex * SplineChart2D.MaxSplinePoints + splinePointIndex]);
							}
						}

						DrawPoint(seriesIndex, pointIndex, areaPolygon, realCurrnetPoint, seriesList[seriesIndex]);
					}

					// This is stored only after drawing, so the next series on the same side
					// closes against this curve.
					if (isPositive)
					{
						lastPosValues = splineControlPoints;
					}
					else
					{
						lastNegValues = splineControlPoints;
					}
				}
			}

		}

		/// <summary>
		/// For each category, adds up values per side of zero, starting from the axis crossing.
		/// Each vertex sits at the running total. For example, values 3 then 2 give vertices at 3
		/// and 5 above the crossing.
		/// </summary>
		private void CreateSplineVertices(SeriesCollection seriesList, Point[][] splineVertices, int maxNumOfPoints, int seriesNum)
		{

			// loop through the max number of points across all visible series.
			for (int pointIndex = 0; pointIndex < maxNumOfPoints; pointIndex++)
			{
				// "stackers" used to accummulate the values of subsequent series.
				double posStacker = this.AxisY.InternalCrossing;
				double negStacker = this.AxisY.InternalCrossing;

				// loop through each series in stacked spline mode.
				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series s = seriesList[seriesIndex];

					if (s.ChartType != ChartType.StackedSplineArea)
					{
						continue;
					}

					if (null == splineVertices[seriesIndex])
					{
						// Sized to this series' own point count and allocated on the first pass
						// only.
						splineVertices[seriesIndex] = new Point[s.DataPoints.Count];
					}

					if (pointIndex >= s.DataPoints.Count)
					{
						continue;
					}

					bool anyPosValues = false;
					bool anyNegValues = false;

					DataPoint currentPoint = s.DataPoints[pointIndex];
					DataPoint nextPoint;

					if (pointIndex < s.DataPoints.Count - 1)
					{
						nextPoint = s.DataPoints[pointIndex + 1];
					}
					else
					{
						// if this is the last point in the series just continue the positive/negative dependent horizontal line for this series.
						nextPoint = s.DataPoints[pointIndex];
					}

					// The next value is tested too, because the segment toward it must stay on one
					// side. The last point compares with itself. A zero counts as neither side, so
					// it falls to the negative stacker and adds nothing.
					if (currentPoint.Value > 0 || nextPoint.Value > 0)
					{
						anyPosValues = true;
					}


					if (currentPoint.Value < 0 || nextPoint.Value < 0)
					{
						anyNegValues = true;
					}

					if (anyPosValues && anyNegValues)
					{
						// A series cannot cross zero, since it would have no single baseline to
						// stack on.
						throw new System.InvalidOperationException(SR.GetString("Error_StackedSpline_Invalid_Data"));
					}

					if (anyPosValues)
					{
						// X positions are 1-based, so category 0 sits at position 1.
						splineVertices[seriesIndex][pointIndex] = new Point(this.AxisX.GetPosition(pointIndex + 1), this.AxisY.GetLineValue(posStacker + currentPoint.Value));
						posStacker += currentPoint.Value;
					}
					else
					{
						splineVertices[seriesIndex][pointIndex] = new Point(this.AxisX.GetPosition(pointIndex + 1), this.AxisY.GetLineValue(negStacker + currentPoint.Value));
						negStacker += currentPoint.Value;
					}

				}

			}
		}
		#endregion

		#endregion
	}
}
