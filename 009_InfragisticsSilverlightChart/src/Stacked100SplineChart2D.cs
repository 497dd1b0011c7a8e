/*
 * Draws stacked 100 percent spline lines. For each x position, the vertices are built by scaling
 * every stacked-100 spline series to its percentage of the positive or negative total at that x.
 * The positive and negative stacks are kept apart, each starting at the axis crossing. After all
 * vertices exist, each series' curve is smoothed and emitted one interval at a time as an open
 * polyline.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
	internal class Stacked100SplineChart2D : SplineChart2D
	{
		internal override bool IsSpline { get { return true; } }
		internal override ChartType ChartType { get { return ChartType.Stacked100Spline; } }
		internal override bool HasMarkers { get { return false; } }
		internal override bool IsColorFromPoint { get { return false; } }
		internal override bool IsStacked { get { return true; } }
		internal override bool IsStacked100 { get { return true; } }

		protected override void DrawWithException()
		{
			// The shared static sample count must be set before CreateSplinePoints runs and before
			// the index*10 arithmetic below, since other chart types change it.
			SplineChart2D.MaxSplinePoints = 10;

			SeriesCollection seriesList = Series;
			int seriesNum = seriesList.Count;
			Point[][] splineVertices = new Point[seriesNum][];
			int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.Stacked100Spline, seriesList);

			ClearRemovedPoints();

			// At least two x positions are needed for a single interval.
			if (maxNumOfPoints < 2)
				return;

			for (int xIndex = 0; xIndex < maxNumOfPoints; xIndex++)
			{
				double lineTopValue = AxisY.InternalCrossing;
				double lineBottomValue = AxisY.InternalCrossing;

				// Both sums are taken over the stacked 100 spline series at this x, so only
				// those series take part in the 100 percent scale.
				double sumOfAbsPositiveValues = 0;
				double sumOfAbsNegativeValues = 0;
				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series series = seriesList[seriesIndex];
					if (series.ChartType == ChartType.Stacked100Spline && xIndex < series.DataPoints.Count)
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
					if (series.ChartType != ChartType.Stacked100Spline)
						continue;
					
					// Each array is sized by that series' own point count; a shorter series stops
					// receiving vertices once xIndex passes its end.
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

					// Current and next values are checked together because the curve between them
					// is one segment. Mixed signs throw; two zeros fall to the negative branch.
					if (dataPoint.Value > 0 || nextDataPoint.Value > 0)
						isCurrentAndNextValuePositive = true;

					if (dataPoint.Value < 0 || nextDataPoint.Value < 0)
						isCurrentAndNextValueNegative = true;

					if (isCurrentAndNextValuePositive && isCurrentAndNextValueNegative)
						throw new InvalidOperationException(SR.GetString("Error_StackedSpline_Invalid_Data"));

					double newStackedValue;
					if (isCurrentAndNextValuePositive)
					{
						// Example: values 1 and 3 at one x give a positive sum of 4, so the
						// vertices sit at 25 and 100 above the crossing.
						newStackedValue = dataPoint.Value / sumOfAbsPositiveValues * 100;
						splineVertices[seriesIndex][xIndex] = new Point(AxisX.GetPosition(xIndex + 1), AxisY.GetLineValue(lineTopValue + newStackedValue));
						lineTopValue += newStackedValue;
					}
					else
					{
						// The zero test avoids dividing by an empty negative total and leaves the
						// vertex on the running bottom.
						newStackedValue = sumOfAbsNegativeValues == 0 ? 0 : dataPoint.Value / sumOfAbsNegativeValues * 100;
						splineVertices[seriesIndex][xIndex] = new Point(AxisX.GetPosition(xIndex + 1), AxisY.GetLineValue(lineBottomValue + newStackedValue));
						lineBottomValue += newStackedValue;
					}
				}
			}

			for (int idx = 0; idx < seriesNum; idx++)
			{
				Point[] splinePoints = SplineChart2D.CreateSplinePoints(splineVertices[idx]);
				if (splinePoints != null && splinePoints.Length > 1)
                {
                    Series series = seriesList[idx];
                    int dataPointsNum = series.DataPoints.Count;
					for (int index = 0; index < dataPointsNum - 1; index++)
					{
						DataPoint dataPoint = series.DataPoints[index];
						PointCollection points = new PointCollection();

						// Eleven samples per interval, from index*10 to index*10+10, so
						// neighbouring intervals share their end sample.
						for (int idx1 = 0; idx1 <= SplineChart2D.MaxSplinePoints; idx1++)
                            points.Add(splinePoints[index * SplineChart2D.MaxSplinePoints + idx1]);

                        // A full refresh or a data point not yet rendered needs a new shape;
                        // otherwise the existing shape is moved to the new points.
                        bool isNewShape = RefreshRequired || (!RenderedPoints.ContainsKey(dataPoint));

                        if (isNewShape)
                        {
                            AddShape(points, dataPoint, series, idx, index);
                        }
                        else
                        {
                            UpdateShape(points, dataPoint, series, idx, index);
                        }
					}
				}
			}
		}
	}
}
