/*
 * Draws spline-area series by placing each series's values at category positions and smoothing
 * them into a spline. Every span between two neighbouring points is then filled as its own polygon
 * down to the axis zero line.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
	internal class SplineAreaChart2D : AreaChart2D
	{
        internal override ChartType ChartType
        {
            get
            {
                return ChartType.SplineArea;
            }
        }

		public SplineAreaChart2D():base()
		{
		}

		protected override void DrawWithException()
        {
            // Set on the static field shared with SplineChart2D before CreateSplinePoints runs,
            // because the indexing below assumes 10 spline steps per span.
            SplineChart2D.MaxSplinePoints = 10;
			SeriesCollection series = this.Series;
            int seriesCount = series.Count;
            ClearRemovedPoints();
			for (int i = 0; i < seriesCount; i++)
			{
				Series serie = series[i];
                if (serie.ChartType != ChartType.SplineArea)
                    continue;

				int count = serie.DataPoints.Count;
				if (count < 1)
					continue;
                Point[] points = new Point[count];
				for (int ind = 0; ind < count; ind++)
				{
					DataPoint d1 = serie.DataPoints[ind];
				    // X uses 1-based category positions, so the first point sits at position 1.
				    points[ind] =
					     new Point(AxisX.GetPosition(ind + 1), AxisY.GetLineValue(d1.Value));
				}
                Point[] splinePoints = SplineChart2D.CreateSplinePoints(points);
                if (splinePoints == null) 
                    continue;

                for (int ind = 0; ind < count - 1; ind++)
                {
                    DataPoint d1 = serie.DataPoints[ind];
                    PointCollection points1 = new PointCollection();
                    // Span ind takes spline indices ind*10 through ind*10+10 inclusive, so span 2
                    // uses 20..30 and neighbouring spans share an edge point.
                    for (int j = 0; j <= SplineChart2D.MaxSplinePoints; j++)
                    {
                        points1.Add(splinePoints[ind * SplineChart2D.MaxSplinePoints + j]);
                    }
                    // Two baseline points, first under the span's end and then under its start,
                    // close the polygon to 13 points.
                    points1.Add(new Point(splinePoints[ind * SplineChart2D.MaxSplinePoints +
                        SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
                    points1.Add(new Point(splinePoints[ind * SplineChart2D.MaxSplinePoints].X, AxisY.GetAreaZeroValue()));
                    this.DrawPoint(i, ind, points1, d1, serie);
                }
            }		    
        }
    }
}
