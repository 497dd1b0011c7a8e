/*
 * Draws 100% stacked lines one interval at a time. For the interval from point i to point i+1,
 * each Stacked100Line series gets a two-point segment. Its ends are the series' percentage shares
 * of the totals at i and at i+1, stacked on running sums that start at InternalCrossing. Each
 * series' last segment end is remembered, so its next segment starts on the same pixel. Segments
 * are stored under their starting DataPoint and are added or updated accordingly.
 */
using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    internal class Stacked100LineChart2D : LineChart2D
    {
        internal override ChartType ChartType
        {
            get
            {
                return ChartType.Stacked100Line;
            }
        }

        internal override bool HasMarkers
        {
            get
            {
                return false;
            }
        }

        internal override bool IsColorFromPoint
        {
            get
            {
                return false;
            }
        }

        internal override bool IsStacked
        {
            get
            {
                return true;
            }
        }

        internal override bool IsStacked100
        {
            get
            {
                return true;
            }
        }

        protected override void DrawWithException()
        {

			SeriesCollection seriesList = this.Series;
            int numOfSeries = seriesList.Count;

            this.ClearRemovedPoints();

            int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.Stacked100Line, seriesList);

            double startX;
            double endX;
            Point[] prevPoint = new Point[numOfSeries];
            // This covers maxNumOfPoints-1 intervals, so fewer than two points draw nothing.
            for (int i = 0; i < maxNumOfPoints - 1; i++)
            {
                double posSum1 = 0;
                double negSum1 = 0;
                double posSum2 = 0;
                double negSum2 = 0;

                for (int j = 0; j < numOfSeries; j++)
                {
                    // Only series holding both ends of the interval feed the totals, of any chart
                    // type. Zero and negative values are summed as absolute values into the
                    // negative totals.
                    if (seriesList[j].DataPoints.Count <= i + 1)
                    {
                        continue;
                    }

                    DataPoint point1 = seriesList[j].DataPoints[i];
                    DataPoint point2 = seriesList[j].DataPoints[i + 1];
                    if (point1.Value > 0)
                    {
                        posSum1 += Math.Abs(point1.Value);
                    }
                    else
                    {
                        negSum1 += Math.Abs(point1.Value);
                    }

                    if (point2.Value > 0)
                    {
                        posSum2 += Math.Abs(point2.Value);
                    }
                    else
                    {
                        negSum2 += Math.Abs(point2.Value);
                    }
                }

                double posStackSum1 = AxisY.InternalCrossing;
                double posStackSum2 = AxisY.InternalCrossing;
                double negStackSum1 = AxisY.InternalCrossing;
                double negStackSum2 = AxisY.InternalCrossing;
                for (int j = 0; j < numOfSeries; j++)
                {
                    Series series = seriesList[j];
                    if (series.ChartType != ChartType.Stacked100Line)
                    {
                        continue;
                    }

                    if (series.DataPoints.Count <= i + 1)
                    {
                        continue;
                    }

                    bool positive = false;
                    bool negative = false;

                    DataPoint point1 = series.DataPoints[i];
                    DataPoint point2 = series.DataPoints[i + 1];

                    if (point1.Value > 0 || point2.Value > 0)
                    {
                        positive = true;
                    }

                    if (point1.Value < 0 || point2.Value < 0)
                    {
                        negative = true;
                    }

                    // A series that crosses between positive and negative within one interval
                    // cannot be stacked, so the draw fails.
                    if (positive && negative)
                    {
                        throw new InvalidOperationException(SR.GetString("Error_StackedLine_Invalid_Data"));
                    }

                    startX = i + 1;
                    endX = i + 2;
                    Point[] points = new Point[2];

                    points[0].X = AxisX.GetPosition(startX);
                    points[1].X = AxisX.GetPosition(endX);

                    if (positive)
                    {
                        // For example, values 2 and 6 at point i give posSum1 = 8. The first
                        // series then sits at InternalCrossing+25 and the second, after the sums
                        // advance, at +100.
                        points[0].Y = AxisY.GetLineValue((posStackSum1) + point1.Value / posSum1 * 100);
                        points[1].Y = AxisY.GetLineValue((posStackSum2) + point2.Value / posSum2 * 100);
                    }
                    else
                    {
                        points[0].Y = AxisY.GetLineValue((negStackSum1) + Percent(point1.Value, negSum1));
                        points[1].Y = AxisY.GetLineValue((negStackSum2) + Percent(point2.Value, negSum2));
                    }

                    // prevPoint starts as (0,0), so the first interval keeps its computed start.
                    // Later intervals start at the previous segment's end, unless that end has X
                    // or Y exactly 0.
                    if (prevPoint[j].X != 0 && prevPoint[j].Y != 0)
                    {
                        points[0] = prevPoint[j];
                    }

                    prevPoint[j] = points[1];

                    bool newPoint = !this.RenderedPoints.ContainsKey(point1);
                    if (this.RefreshRequired || newPoint)
                    {
                        this.AddShape(points, point1, series, j, i);
                    }
                    else
                    {
                        this.UpdateShape(points, point1, series, j, i);
                    }

                    // The sums advance after drawing, so this series becomes the base for the next
                    // one on the same side.
                    if (positive)
                    {
                        posStackSum1 += point1.Value / posSum1 * 100;
                        posStackSum2 += point2.Value / posSum2 * 100;
                    }
                    else
                    {
                        negStackSum1 += Percent(point1.Value, negSum1);
                        negStackSum2 += Percent(point2.Value, negSum2);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the share of total in percent, or 0 when total is 0. For example, Percent(-2, 8)
        /// is -25.
        /// </summary>
        private static double Percent(double value, double total)
        {
            return total == 0 ? 0 : value / total * 100;
        }
    }
}
