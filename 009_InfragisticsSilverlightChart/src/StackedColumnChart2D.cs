/*
 * Draws stacked columns. Positive values build upward and negative values downward from zero, one
 * running total for each direction per x position. Rectangles are added as new shapes or updated
 * in place.
 */
using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
	internal class StackedColumnChart2D : ColumnChart2D
	{
		internal override ChartType ChartType { get { return ChartType.StackedColumn; } }
		internal override bool IsColorFromPoint { get { return false; } }
		internal override bool IsStacked { get { return true; } }

		protected override void DrawWithException()
		{
			SeriesCollection seriesList = Series;
			ClearRemovedPoints();

			int seriesNum = seriesList.Count;

			int numOfVisibleSeriesList = 0;
			// The loop bound is the longest stacked-column series. Shorter series are skipped once
			// xIndex passes their end.
			double maxNumOfPoints = 0;
			foreach (Series series in seriesList)
			{
				if (series.ChartType == ChartType.StackedColumn)
				{
					if (maxNumOfPoints < series.DataPoints.Count)
						maxNumOfPoints = series.DataPoints.Count;

					numOfVisibleSeriesList++;
				}
			}

			double clusterPointWidth = ColumnChart2D.FindClusterPointWidth(ChartType.StackedColumn, seriesList, _width);
			// The column width in pixels is the X-axis distance between 0 and the cluster width.
			double seriesWidth = (AxisX.GetPosition(clusterPointWidth) - AxisX.GetPosition(0));
			for (int xIndex = 0; xIndex < maxNumOfPoints; xIndex++)
			{
				double yPosPositive = 0;
				double yPosNegative = 0;

				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series series = seriesList[seriesIndex];

					if (series.ChartType != ChartType.StackedColumn || series.DataPoints.Count <= xIndex)
						continue;
					
					DataPoint dataPoint = series.DataPoints[xIndex];
					double xIndexShifted = xIndex + 1;
					Rect rect = new Rect();

					if (dataPoint.Value > 0)
					{
						yPosPositive += dataPoint.Value;

						// Columns are centred on the 1-based x position.
						rect.X = AxisX.GetPosition(xIndexShifted - clusterPointWidth / 2);
						// The running total is advanced before placing the rectangle, so the axis
						// helpers receive the stack top. Example: values 3 then 5 give tops of 3
						// and 8.
						rect.Y = AxisY.GetStackedColumnValue(dataPoint.Value, yPosPositive);
						rect.Width = seriesWidth;
						rect.Height = AxisY.GetStackedColumnHeight(dataPoint.Value, yPosPositive);
					}
					else
					{
						yPosNegative += dataPoint.Value;

						rect.X = AxisX.GetPosition(xIndexShifted - clusterPointWidth / 2);
						rect.Y = AxisY.GetStackedColumnValue(dataPoint.Value, yPosNegative);
						rect.Width = seriesWidth;
						rect.Height = AxisY.GetStackedColumnHeight(dataPoint.Value, yPosNegative);
					}

					bool newItem = !RenderedPoints.ContainsKey(dataPoint);

					if (RefreshRequired || newItem)
					{
						AddShape(rect, dataPoint.Value > AxisY.InternalCrossing, dataPoint, series, seriesIndex, xIndex);
					}
					else
					{
						UpdateShape(rect, dataPoint, series, seriesIndex, xIndex);
					}
				}
			}
		}
	}
}
