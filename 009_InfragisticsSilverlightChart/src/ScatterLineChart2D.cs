/*
 * Draws scatter-line series as a chain of two-point segments between consecutive data points,
 * placing X through AxisX.GetPositionLogarithmic and Y through AxisY.GetLineValue. Each segment is
 * keyed by its first data point, so an existing shape is updated in place unless a full refresh is
 * required. Removed points are cleared before the loop, and a series with no usable starting point
 * throws InvalidOperationException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Silverlight.Chart
{
	internal class ScatterLineChart2D : LineChart2D
	{
        internal override ChartType ChartType
        {
            get
            {
                return ChartType.ScatterLine;
            }
        }

		internal override bool IsColorFromPoint
		{
			get
			{
				return false;
			}
		}

		
		internal override bool IsStrokeMainColor
		{
			get
			{
				return true;
			}
		}

		internal override bool IsScatter
        {
            get { return true; }
        }

		internal ScatterLineChart2D()
		{
		}

		internal override void Refresh()
		{
			this.Draw();
		}

		protected override void DrawWithException()
		{
            SeriesCollection series = this.Series;
            int seriesCount = series.Count;
            ClearRemovedPoints();
            double x1, x2, y1, y2;
			for (int i = 0; i < seriesCount; i++)
			{
				Series serie = series[i];
                bool isDataSetted = false;
				if (serie.ChartType != ChartType.ScatterLine)
					continue;
                

				// n points give n-1 segments, with the pair at ind being (ind, ind+1), so a series
				// of 0 or 1 points draws nothing.
				for (int ind = 0; ind < serie.DataPoints.Count - 1; ind++)
				{
					DataPoint d1 = serie.DataPoints[ind];
					DataPoint d2 = serie.DataPoints[ind + 1];

					x1 = d1.GetParameterValueDouble(serie, ChartParameterType.ValueX);
					x2 = d2.GetParameterValueDouble(serie, ChartParameterType.ValueX);
					y1 = d1.GetParameterValueDouble(serie, ChartParameterType.ValueY);
					y2 = d2.GetParameterValueDouble(serie, ChartParameterType.ValueY);

                    // Only the first point of each pair is checked, so the last point never
                    // counts, and a series with fewer than two points always throws below.
                    if (d1.IsParameterSet(serie, ChartParameterType.ValueX) &&
                         d1.IsParameterSet(serie, ChartParameterType.ValueY))
                    {
                        isDataSetted = true;
                    }

					Point[] points = new Point[2];
					
                    points[0].X = AxisX.GetPositionLogarithmic(x1);
					points[0].Y = AxisY.GetLineValue(y1);
					points[1].X = AxisX.GetPositionLogarithmic(x2);
					points[1].Y = AxisY.GetLineValue(y2);
                    // True when d1 has no rendered shape yet, in which case a new shape is added
                    // instead of an update.
                    bool isUpdate = !this.RenderedPoints.ContainsKey(d1);
                    if (RefreshRequired || isUpdate)
                        AddShape(points, d1, serie, i, ind);
                    else
                        UpdateShape(points, d1, serie, i, ind);
					
				}

                if (!isDataSetted)
                {
                    throw new InvalidOperationException(SR.GetString("Error_Scatter_Invalid_Data"));
                }                
            }		    
        }
	}
}
