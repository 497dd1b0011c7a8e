/*
 * Validates scatter series before drawing. For every series of the scatter type, it copies the
 * series fill and stroke onto its marker. It then checks that at least one data point has both an
 * X and a Y value set. When a series has no such point, the error goes to
 * ChartControl.ErrorMessage rather than being thrown, so the loop continues with the next series.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Infragistics.Silverlight.Chart
{
	internal class ScatterChart2D : MarkerSeries
	{
        internal override ChartType ChartType
        {
            get
            {
                return ChartType.Scatter;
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

		internal override bool IsMarkerPoint 
		{
			get { return true; }
		}


        internal override bool IsScatter
        {
            get { return true; }
        }

		internal ScatterChart2D()
		{
		}

		internal override void Refresh()
		{
			this.Draw();
		}

		protected override void DrawWithException()
		{
            SeriesCollection series = this.Series;
            int coutSeries = series.Count;
            
            for (int i = 0; i < coutSeries; i++)
            {
                Series serie = series[i];
                bool isDataSetted = false;
                // The collection holds series of every chart type, and only those marked Scatter
                // are handled here.
                if (serie.ChartType != Chart.ChartType.Scatter)
                    continue;

                #region apply series fill and stroke to marker
                if (serie.Marker != null)
                {
                    // A null fill or stroke leaves the marker's own value in place.
                    if (serie.Fill != null)
                        serie.Marker.Fill = serie.Fill;
                    if (serie.Stroke != null)
                        serie.Marker.Stroke = serie.Stroke;
                }
                #endregion

                // check if one of data point(s) filled correctly
                int coutPoints = serie.DataPoints.Count;
                for (int ind = 0; ind < coutPoints; ind++)
			    {                    
			        DataPoint dp = serie.DataPoints[ind];

			        // A point counts only when both coordinates are set, and the search stops at
			        // the first such point. A series with zero points, or with only partially set
			        // points, is reported as invalid.
			        if ( dp.IsParameterSet(serie, ChartParameterType.ValueX) &&
                         dp.IsParameterSet(serie, ChartParameterType.ValueY) )
			        {
			            isDataSetted = true;
			            break;
			        }
			    }

			    if (!isDataSetted)
			    {
                    Exception ex = new InvalidOperationException(SR.GetString("Error_Scatter_Invalid_Data"));
			        ChartControl.ErrorMessage(ex);
			    }
            }		    
        }
	}
}
