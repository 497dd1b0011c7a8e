/*
 * Draws horizontal stacked bars. For each category, positive values are laid end to end rightward
 * from zero and negative values leftward. Each rectangle is added as a new shape or updated in
 * place.
 */
using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
	internal class StackedBarChart2D : BarChart2D
	{
		internal override ChartType ChartType { get { return ChartType.StackedBar; } }
		internal override bool IsColorFromPoint { get { return false; } }
		internal override bool IsStacked { get { return true; } }
		internal override bool IsBar { get { return true; } }

		internal StackedBarChart2D() : base() { }

		/// <summary>
		/// Refresh redraws everything through Draw.
		/// </summary>
		internal override void Refresh()
		{
			Draw();
		}

		protected override void DrawWithException()
		{
			SeriesCollection seriesList = Series;
			int seriesNum = seriesList.Count;

			int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.StackedBar, seriesList);

			ClearRemovedPoints();

			double clusterPointWidth = ColumnChart2D.FindClusterPointWidth(ChartType.StackedBar, seriesList, _width);
			// The bar thickness in pixels comes from the Y axis distance between 0 and the cluster
			// width.
			double pointWidth = AxisY.GetPosition(0) - AxisY.GetPosition(clusterPointWidth);
			for (int xIndex = 0; xIndex < maxNumOfPoints; xIndex++)
			{
				double xPosPositive = 0;
				double xPosNegative = 0;
				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series series = seriesList[seriesIndex];

					if (series.ChartType != ChartType.StackedBar || series.DataPoints.Count <= xIndex)
						continue;

					DataPoint dataPoint = series.DataPoints[xIndex];
					double yIndex = xIndex + 1;
					double seriesIndexRate = clusterPointWidth;
					Rect rect;
					if (dataPoint.Value > 0)
					{
						// A positive bar starts where the previous positive bar ended, and only
						// then is the running end advanced. Example: values 2 and 3 give bars
						// starting at 0 and 2.
						double x = AxisX.GetPosition(xPosPositive);
						double y = AxisY.GetPosition(yIndex + seriesIndexRate / 2);
						double width = AxisX.GetColumnHeight(dataPoint.Value);
						rect = new Rect(x, y, width, pointWidth);
						xPosPositive += dataPoint.Value;
					}
					else
					{
						// For negatives, the running end is moved first, so the rectangle starts
						// at the new leftmost point. Example: values −2 and −3 start at −2 and
						// then −5.
						xPosNegative += dataPoint.Value;
						double x = AxisX.GetPosition(xPosNegative);
						double y = AxisY.GetPosition(yIndex + seriesIndexRate / 2);
						double width = AxisX.GetColumnHeight(dataPoint.Value);
						rect = new Rect(x, y, width, pointWidth);
					}
					bool newItem = !RenderedPoints.ContainsKey(dataPoint);

					if (RefreshRequired || newItem)
					{
						// The flag passed here tells AddShape whether the value is above the axis
						// crossing.
						AddShape(rect, dataPoint.Value > AxisY.InternalCrossing, dataPoint, seriesList[seriesIndex], xIndex, seriesIndex);
					}
					else
					{
						UpdateShape(rect, dataPoint, seriesList[seriesIndex], xIndex, seriesIndex);
					}
				}
			}
		}
	}
}
