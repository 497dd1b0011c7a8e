/*
 * Draws 100% stacked area series as filled bands. CreateSplineVertices turns each value into its
 * share of that category's positive or negative total and stacks the shares into per-series pixel
 * vertices. DrawWithException then samples each series through SplineChart2D.CreateSplinePoints.
 * For every interval it closes the top edge either against the edge stored earlier for the same
 * side or against the zero line. Setting the shared sample count to 1 makes the sampled edges
 * equal the vertices, so the bands have straight sides.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    internal class Stacked100AreaChart2D : AreaChart2D
    {
        internal override bool IsSpline
        {
            get
            {
                return true;
            }
        }

        internal override ChartType ChartType
        {
            get
            {
				return Infragistics.Silverlight.Chart.ChartType.Stacked100Area;
            }
        }

        internal override bool HasMarkers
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

        internal override void Refresh()
        {
            this.Draw();
        }

        protected override void DrawWithException()
        {
            // With 1 step the spline helper returns exactly the input vertices, and the slicing
            // below relies on this same static value.
            SplineChart2D.MaxSplinePoints = 1;
            SeriesCollection seriesList = this.Series;
            int numOfSeries = seriesList.Count;
            Point[][] values = new Point[numOfSeries][];
            Point[][] splineArray = new Point[numOfSeries][];
            int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.Stacked100Area, seriesList);

            this.ClearRemovedPoints();

            // Fewer than two categories leave no interval to fill; removed points are still
            // cleared first.
            if (maxNumOfPoints < 2)
            {
                return;
            }

            this.CreateSplineVertices(seriesList, values, maxNumOfPoints, numOfSeries);

            Point[] lastPositivePath = null;
            Point[] lastNegativePath = null;
            for (int seriesIndex = 0; seriesIndex < numOfSeries; seriesIndex++)
            {
                Point[] points = values[seriesIndex];
                // Series of other chart types keep a null vertex array and get null here, and
                // single-point series get a length-1 array. The check below skips both.
                Point[] splinePoints = SplineChart2D.CreateSplinePoints(points);
                splineArray[seriesIndex] = splinePoints;

                if (splinePoints != null && splinePoints.Length > 1)
                {
                    // The side of the stack is judged by the second vertex against the area zero
                    // value.
                    bool negativeV = splinePoints[1].Y < AxisY.GetAreaZeroValue();

                    int numOfPointsInSeries = seriesList[seriesIndex].DataPoints.Count;
                    for (int i = 0; i < numOfPointsInSeries - 1; i++)
                    {
                        DataPoint point = seriesList[seriesIndex].DataPoints[i];
                        PointCollection pointsToDraw = new PointCollection();

                        for (int j = 0; j <= SplineChart2D.MaxSplinePoints; j++)
                        {
                            // With MaxSplinePoints at 1, this adds the interval's two top
                            // vertices, i and i+1.
                            pointsToDraw.Add(splinePoints[i * SplineChart2D.MaxSplinePoints + j]);
                        }

                        // True when an earlier edge is stored for this series' side:
                        // lastPositivePath when negativeV is set, lastNegativePath otherwise.
                        if ((lastPositivePath != null || !negativeV) && (lastNegativePath != null || negativeV))
                        {
                            if (negativeV)
                            {
                                // Walks the earlier edge backwards over the same interval, so the
                                // outline runs along this edge and back along the one beneath it.
                                // For example, interval 2 appends vertices 3 then 2 of the earlier
                                // edge. If that edge is too short, PadSplinePoints completes the
                                // polygon instead.
                                for (int j = SplineChart2D.MaxSplinePoints; j >= 0; j--)
                                {
                                    int pos = i * SplineChart2D.MaxSplinePoints + j;
                                    if (lastPositivePath.Length <= pos)
                                    {
                                        PadSplinePoints(pointsToDraw, splineArray, seriesIndex, i, negativeV);
                                        break;
                                    }
                                    pointsToDraw.Add(lastPositivePath[pos]);
                                }
                            }
                            else
                            {
                                for (int j = SplineChart2D.MaxSplinePoints; j >= 0; j--)
                                {
                                    int pos = i * SplineChart2D.MaxSplinePoints + j;
                                    if (lastNegativePath.Length <= pos)
                                    {
                                        PadSplinePoints(pointsToDraw, splineArray, seriesIndex, i, negativeV );
                                        break;
                                    }
                                    pointsToDraw.Add(lastNegativePath[pos]);
                                }
                            }
                        }
                        else
                        {
                            // This is the first series on its side, so the polygon closes down to
                            // the zero line, end x first, so the outline does not cross itself.
                            pointsToDraw.Add(new Point(splinePoints[i * SplineChart2D.MaxSplinePoints + SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
                            pointsToDraw.Add(new Point(splinePoints[i * SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
                        }

                        this.DrawPoint(seriesIndex, i, pointsToDraw, point, seriesList[seriesIndex]);
                    }

                    // This edge becomes the base for the next series on the same side.
                    if (negativeV)
                    {
                        lastPositivePath = splinePoints;
                    }
                    else
                    {
                        lastNegativePath = splinePoints;
                    }
                }
            }
        }

        /// <summary>
        /// For each category index, this totals the positive values and the absolute non-positive
        /// values over every series that has that index, whatever its chart type. It then walks the
        /// Stacked100Area series in order, stacking each value's percentage share on a running sum
        /// that starts at InternalCrossing. For example, values 1 and 3 give shares 25 and 75, so
        /// the vertices sit at InternalCrossing+25 and +100. Each array is allocated on first use
        /// with the series' own point count.
        /// </summary>
        private void CreateSplineVertices(SeriesCollection seriesList, Point[][] splineVertices, int maxNumOfPointsInSeries, int seriesNum)
        {
            for (int i = 0; i < maxNumOfPointsInSeries; i++)
            {
                double sum1 = AxisY.InternalCrossing;
                double sum2 = AxisY.InternalCrossing;
                double posTotal = 0.0;
                double negTotal = 0.0;
                for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
                {
                    Series series = seriesList[seriesIndex];
                    if (i < series.DataPoints.Count)
                    {
                        DataPoint point = series.DataPoints[i];
                        if (point.Value > 0)
                        {
                            posTotal += Math.Abs(point.Value);
                        }
                        else
                        {
                            negTotal += Math.Abs(point.Value);
                        }
                    }
                }

                for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
                {
                    Series series = seriesList[seriesIndex];
                    if (series.ChartType != ChartType.Stacked100Area)
                    {
                        continue;
                    }

                    if (splineVertices[seriesIndex] == null)
                    {
                        splineVertices[seriesIndex] = new Point[series.DataPoints.Count];
                    }

                    if (i < series.DataPoints.Count)
                    {
                        bool positive = false;
                        bool negative = false;
                        DataPoint startPoint = series.DataPoints[i];
                        DataPoint endPoint;

                        // The sign is judged over the interval up to the next point; the last
                        // point is compared with itself.
                        if (i < series.DataPoints.Count - 1)
                        {
                            endPoint = series.DataPoints[i + 1];
                        }
                        else
                        {
                            endPoint = series.DataPoints[i];
                        }

                        if (startPoint.Value > 0 || endPoint.Value > 0)
                        {
                            positive = true;
                        }

                        if (startPoint.Value < 0 || endPoint.Value < 0)
                        {
                            negative = true;
                        }

                        // An interval that runs between a positive and a negative value cannot sit
                        // on one side of the stack, so the draw fails.
                        if (positive && negative)
                        {
                            throw new InvalidOperationException(SR.GetString("Error_StackedArea_Invalid_Data"));
                        }

                        if (positive)
                        {
                            double stackValue = (startPoint.Value / posTotal) * 100;

                            splineVertices[seriesIndex][i] = new Point(AxisX.GetPosition(i + 1), AxisY.GetLineValue(sum1 + stackValue));

                            sum1 += stackValue;
                        }
                        else
                        {
                            // An all-zero negative total gives a share of 0.
                            double stackValue = negTotal == 0 ? 0 : (startPoint.Value / negTotal) * 100;

                            splineVertices[seriesIndex][i] = new Point(AxisX.GetPosition(i + 1), AxisY.GetLineValue(sum2 + stackValue));

                            sum2 += stackValue;
                        }
                    }
                }
            }
        }
    }
}
