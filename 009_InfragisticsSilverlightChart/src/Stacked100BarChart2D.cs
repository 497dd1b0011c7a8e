/*
 * Lays out 100% stacked horizontal bars. For each category index, every Stacked100Bar series that
 * has a point there gets one rectangle, sized by its share of that category's positive or negative
 * total. Values run along AxisX and categories along AxisY, with category i at position i+1. Each
 * rectangle goes to AddShape or UpdateShape depending on whether its DataPoint is already
 * rendered.
 */
using System;
using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    internal class Stacked100BarChart2D : BarChart2D
    {
        internal override ChartType ChartType
        {
            get
            {
                return ChartType.Stacked100Bar;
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

        internal override bool IsBar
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
			SeriesCollection seriesList = this.Series;
            int numOfSeries = seriesList.Count;

            this.ClearRemovedPoints();

            double offsetDirectionValue;
            int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.Stacked100Bar, seriesList);
            double width = ColumnChart2D.FindClusterPointWidth(ChartType.Stacked100Bar, seriesList, this._width);
            for (int i = 0; i < maxNumOfPoints; i++)
            {
                double posOffset = 0;
                double posVal = 0;
                double negOffset = 0;
                double negVal = 0;

                // Totals count every series with a point at i, whatever its chart type. Zero and
                // negative values go into negVal as absolute values.
                for (int j = 0; j < numOfSeries; j++)
                {
                    if (seriesList[j].DataPoints.Count <= i)
                    {
                        continue;
                    }

                    DataPoint point = seriesList[j].DataPoints[i];
                    if (point.Value > 0)
                    {
                        posVal += Math.Abs(point.Value);
                    }
                    else
                    {
                        negVal += Math.Abs(point.Value);
                    }
                }

                for (int j = 0; j < numOfSeries; j++)
                {
                    Series series = seriesList[j];
                    if (series.ChartType != ChartType.Stacked100Bar || series.DataPoints.Count <= i)
                    {
                        continue;
                    }

                    DataPoint point = series.DataPoints[i];
                    offsetDirectionValue = i + 1;

                    Rect barRect;
                    if (point.Value > 0)
                    {
                        // A positive bar starts at the running offset, which then advances. For
                        // example, values 1 and 3 span 0..25 and 25..100.
                        double stackValue = (point.Value / posVal) * 100;
                        double x = AxisX.GetPosition(posOffset);
                        // The top edge sits half a cluster width above the category position, and
                        // the height is the pixel size of one cluster width.
                        double y = AxisY.GetPosition(offsetDirectionValue + width / 2);

                        double stackWidth = AxisX.GetColumnHeight(stackValue);
                        double stackHeight = AxisY.SizeInPixels - AxisY.GetPosition(width);
                        barRect = new Rect(x, y, stackWidth, stackHeight);
                        posOffset += stackValue;
                    }
                    else
                    {
                        // Negative shares are negative, so the offset moves first and the bar
                        // starts at its far end. For example, -1 and -3 give x at -25 and then at
                        // -100. An all-zero total yields 0.
                        double stackValue = negVal == 0 ? 0 : (point.Value / negVal) * 100;
                        negOffset += stackValue;
                        double x = AxisX.GetPosition(negOffset);
                        double y = AxisY.GetPosition(offsetDirectionValue + width / 2);

                        double stackWidth = AxisX.GetColumnHeight(stackValue);
                        double stackHeight = AxisY.SizeInPixels - AxisY.GetPosition(width);
                        barRect = new Rect(x, y, stackWidth, stackHeight);
                    }

                    bool newPoint = !this.RenderedPoints.ContainsKey(point);
                    if (this.RefreshRequired || newPoint)
                    {
                        this.AddShape(barRect, point.Value > this.AxisY.Crossing, point, series, i, j);
                    }
                    else
                    {
                        this.UpdateShape(barRect, point, series, i, j);
                    }
                }
            }
        }
    }
}
