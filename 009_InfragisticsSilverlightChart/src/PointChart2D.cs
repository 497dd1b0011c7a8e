/*
 * Declares a point series with IsColorFromPoint false and IsMarkerPoint and IsStrokeMainColor
 * true; Refresh calls the inherited Draw.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
	internal class PointChart2D : ChartSeries 
	{
		internal override ChartType ChartType
		{
			get { return ChartType.Point; }
		}

		internal override bool IsColorFromPoint
		{
			get { return false; }
		}

		internal override bool IsMarkerPoint
		{
			get { return true; }
		}

		internal override bool IsStrokeMainColor
		{
			get { return true; }
		}

		internal override void Refresh()
		{
			Draw();
		}

		protected override void DrawWithException()
		{
			var seriesCollection = Series;
			int seriesCount = seriesCollection.Count;
			// Series not of type Point are skipped, and the loop does nothing else, so no shapes
			// are created here.
			for (int seriesIndex = 0; seriesIndex < seriesCount; seriesIndex++)
			{
				Series series = seriesCollection[seriesIndex];
				if (series.ChartType != ChartType.Point)
					continue;

			}

		}
	}
}
