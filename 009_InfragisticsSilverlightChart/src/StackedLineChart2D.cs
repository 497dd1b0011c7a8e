/*
 * Draws stacked lines one segment at a time. For each interval between point index and index+1,
 * each series' endpoints are offset by the running totals of the series before it. Positive and
 * negative intervals use separate totals. Each series' previous end point is reused as the next
 * start, so segments join.
 */
using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
	internal class StackedLineChart2D : LineChart2D
	{
		internal override bool IsColorFromPoint { get { return false; } }
		internal override bool IsStrokeMainColor { get { return true; } }
		internal override bool IsStacked { get { return true; } }

		protected override void DrawWithException()
		{
			SeriesCollection seriesList = Series;
			int seriesNum = seriesList.Count;

			ClearRemovedPoints();

			int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.StackedLine, seriesList);
			Point[] oldPoints = new Point[seriesNum];

			for (int index = 0; index < maxNumOfPoints - 1; index++)
            {
				// Four running totals: the start and end of the positive stack, and the start and
				// end of the negative stack. Example: series A 2→4 and series B 3→1 draw A from 2
				// to 4 and B from 5 to 5.
				double yPos = AxisY.InternalCrossing;
				double yPosForNegativeSeries = AxisY.InternalCrossing;
				double yPosNegative = AxisY.InternalCrossing;
				double yPosNegativeForNegativeSeries = AxisY.InternalCrossing;
				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series series = seriesList[seriesIndex];

					// A series needs both index and index+1 to form this segment.
					if (series.ChartType != ChartType.StackedLine 
						|| series.DataPoints.Count <= index + 1)
						continue;

					bool isCurrentAndNextValuePositive = false;
					bool isCurrentAndNextValueNegative = false;

					DataPoint currentDataPoint = series.DataPoints[index];
					DataPoint nextDataPoint = series.DataPoints[index + 1];

					if (currentDataPoint.Value > 0 || nextDataPoint.Value > 0)
						isCurrentAndNextValuePositive = true;

					if (currentDataPoint.Value < 0 || nextDataPoint.Value < 0)
						isCurrentAndNextValueNegative = true;

					// A segment that crosses zero cannot be placed on one stack, so it throws.
					if (isCurrentAndNextValuePositive && isCurrentAndNextValueNegative)
						throw new InvalidOperationException(SR.GetString("Error_StackedLine_Invalid_Data"));
		
					double xIndex1 = index + 1;
					double xIndex2 = index + 2;

					var points = new Point[2];

					points[0].X = AxisX.GetPosition(xIndex1);
					points[1].X = AxisX.GetPosition(xIndex2);

					if (isCurrentAndNextValuePositive)
					{
						points[0].Y = AxisY.GetLineValue(yPos + currentDataPoint.Value);
						points[1].Y = AxisY.GetLineValue(yPosForNegativeSeries + nextDataPoint.Value);
					}
					else 
					{
						points[0].Y = AxisY.GetLineValue(yPosNegative + currentDataPoint.Value);
						points[1].Y = AxisY.GetLineValue(yPosNegativeForNegativeSeries + nextDataPoint.Value);
					}
					
					// Point defaults to (0,0), so the first segment of each series keeps its
					// computed start. Later segments start exactly where the previous one ended.
					if (oldPoints[seriesIndex].X != 0.0 && oldPoints[seriesIndex].Y != 0.0)
						points[0] = oldPoints[seriesIndex];
					
					oldPoints[seriesIndex] = points[1];

					bool newItem = !RenderedPoints.ContainsKey(currentDataPoint);

					if (RefreshRequired || newItem)
					{
						AddShape(points, currentDataPoint, series, seriesIndex, index);
					}
					else
					{
						UpdateShape(points, currentDataPoint, series, seriesIndex, index);
					}

					// The totals are advanced after drawing, so the next series stacks on top of
					// this one.
					if (isCurrentAndNextValuePositive)
					{
						yPos += currentDataPoint.Value;
						yPosForNegativeSeries += nextDataPoint.Value;
					}
					else
					{
						yPosNegative += currentDataPoint.Value;
						yPosNegativeForNegativeSeries += nextDataPoint.Value;
					}
				}
			}
		}
	}
}
