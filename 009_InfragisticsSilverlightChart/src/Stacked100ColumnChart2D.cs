/*
 * Lays out a 100% stacked column chart. For each x slot it sums the positive and negative values
 * across all series, then scales each Stacked100Column point to a percentage of its side's total
 * and stacks the percentages upward or downward. Shapes are reused between draws unless a full
 * rebuild is flagged.
 */
using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Draws 100% stacked columns: at each x slot every value is turned into its share of the
    /// positive (or negative) total, so the positive stack reaches 100 and the negative -100.
    /// </summary>
    internal class Stacked100ColumnChart2D : ColumnChart2D
    {
        internal override ChartType ChartType { get { return ChartType.Stacked100Column; } }
        internal override bool HasMarkers { get { return false; } }
        internal override bool IsColorFromPoint { get { return false; } }
        internal override bool IsClustered { get { return false; } }
        internal override bool IsStacked { get { return true; } }
        internal override bool IsStacked100 { get { return true; } }

        internal override void Refresh()
        {
            this.Draw();
        }

        protected override void DrawWithException()
        {
            SeriesCollection seriesList = this.Series;
            int numOfSeries = seriesList.Count;
            this.ClearRemovedPoints();

            int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.Stacked100Column, seriesList);
            // width is the column's share of one x slot; pixelWidth converts it to pixels as the
            // distance from 0 to width on the X axis.
            double width = ColumnChart2D.FindClusterPointWidth(ChartType.Stacked100Column, seriesList, this._width);
            double pixelWidth = AxisX.GetPosition(width) - AxisX.GetPosition(0);
            for (int i = 0; i < maxNumOfPoints; i++)
            {
                // The totals use every series that has a point at slot i, whatever its chart type;
                // zero values fall on the negative side and add nothing.
                double posTotal = 0;
                double negTotal = 0;
                for (int j = 0; j < numOfSeries; j++)
                {
                    if (seriesList[j].DataPoints.Count <= i)
                        continue;
                    double value = seriesList[j].DataPoints[i].Value;
                    if (value > 0)
                        posTotal += Math.Abs(value);
                    else
                        negTotal += Math.Abs(value);
                }

                double posSum = 0;
                double negSum = 0;
                for (int j = 0; j < numOfSeries; j++)
                {
                    Series series = seriesList[j];
                    if (series.ChartType != ChartType.Stacked100Column || series.DataPoints.Count <= i)
                        continue;

                    DataPoint point = series.DataPoints[i];
                    double stackValue;
                    double top;
                    // Example: values 30, 10 and -20 give totals 40 and 20, so the stacks are 75
                    // (top 75), 25 (top 100) and -100 (top -100). A positive value always has a
                    // nonzero positive total, since it is part of that total.
                    if (point.Value > 0)
                    {
                        stackValue = point.Value / posTotal * 100;
                        posSum += stackValue;
                        top = posSum;
                    }
                    else
                    {
                        // A zero value with no negative values in the slot gives 0 rather than
                        // dividing by zero.
                        stackValue = negTotal == 0 ? 0 : point.Value / negTotal * 100;
                        negSum += stackValue;
                        top = negSum;
                    }

                    // The column is centred on slot i + 1, since x slots are numbered from 1.
                    Rect rect = new Rect(AxisX.GetPosition(i + 1 - width / 2),
                        AxisY.GetStackedColumnValue(stackValue, top),
                        pixelWidth,
                        AxisY.GetStackedColumnHeight(stackValue, top));

                    // A new shape is added on a full rebuild or for a point not drawn before;
                    // otherwise the existing shape is moved. The bool argument tells whether the
                    // value lies above the Y axis crossing.
                    if (this.RefreshRequired || !this.RenderedPoints.ContainsKey(point))
                        this.AddShape(rect, point.Value > this.AxisY.InternalCrossing, point, series, j, i);
                    else
                        this.UpdateShape(rect, point, series, j, i);
                }
            }
        }
    }
}
