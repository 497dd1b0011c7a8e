using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// The line-only variant uses the same per-side stacking as the area chart, but each segment
	/// stays an open curve.
	/// </summary>
	internal class StackedSplineChart2D : SplineChart2D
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
				return ChartType.StackedSpline;
			}
		}

		internal override bool IsStacked
		{
			get
			{
				return true;
			}
		}

		#region Drawing
		#region protected
		protected override void DrawWithException()
		{
			// This is a static setting shared by all spline charts. Segment k uses spline points
			// k*10 through k*10+10.
			SplineChart2D.MaxSplinePoints = 10;

			SeriesCollection seriesList = Series;

			int seriesNum = seriesList.Count;

			Point[][] splinePoints = new Point[seriesNum][];

			int maxNumOfPoints = ChartSeries.GetStackedNumberOfPoints(ChartType.StackedSpline, seriesList);

			// Clear any removed points from the previous draw.
			this.ClearRemovedPoints();

			if (maxNumOfPoints < 2)
			{
				return;
			}

			// Totals restart at the axis crossing for every category, so series stack only within
			// a category.
			for (int pointIndex = 0; pointIndex < maxNumOfPoints; pointIndex++)
			{
				// "Stackers" used to accummulate the values of subsequent series.
				double posStacker = this.AxisY.InternalCrossing;
				double negStacker = this.AxisY.InternalCrossing;

				// loop through each series in stacked spline mode.
				for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
				{
					Series s = seriesList[seriesIndex];

					// Series of other chart types neither contribute to nor shift the totals.
					if (s.ChartType != ChartType.StackedSpline)
					{
						continue;
					}

					if (pointIndex >= s.DataPoints.Count)
					{
						continue;
					}

					// Boolean flages to decide if is horizontal line is positive or negative.
					bool anyPosValues = false;
					bool anyNegValues = false;

					if (null == splinePoints[seriesIndex])
					{
						splinePoints[seriesIndex] = new Point[s.DataPoints.Count];
					}

					DataPoint currentPoint = seriesList[seriesIndex].DataPoints[pointIndex];
					DataPoint nextPoint;

					// The next value is included so a segment heading across zero is caught too.
					if (pointIndex < s.DataPoints.Count - 1)
					{
						nextPoint = s.DataPoints[pointIndex + 1];
					}
					else
					{
						// If this is the last point in the series just continue the positive/negative dependent horizontal line for this series.
						nextPoint = s.DataPoints[pointIndex];
					}

					// If the value or the next value is positive this series contains at least one positive value and should be treated like one.
					if (currentPoint.Value > 0 || nextPoint.Value > 0)
					{
						anyPosValues = true;
					}

					// If the value or the next value is negative this series contains at least one negative value and should be treated like one.
					if (currentPoint.Value < 0 || nextPoint.Value < 0)
					{
						anyNegValues = true;
					}

					// If data is in the positive and negatives throw exception.
					if (anyPosValues && anyNegValues)
					{
						throw new System.InvalidOperationException(SR.GetString("Error_StackedSpline_Invalid_Data"));
					}

					if (anyPosValues)
					{
						splinePoints[seriesIndex][pointIndex] = new Point(this.AxisX.GetPosition(pointIndex + 1), this.AxisY.GetLineValue(posStacker + currentPoint.Value));
						posStacker += currentPoint.Value;
					}
					else
					{
						splinePoints[seriesIndex][pointIndex] = new Point(this.AxisX.GetPosition(pointIndex + 1), this.AxisY.GetLineValue(negStacker + currentPoint.Value));
						negStacker += currentPoint.Value;
					}
				}
			}

			for (int seriesIndex = 0; seriesIndex < seriesNum; seriesIndex++)
			{
				Series s = seriesList[seriesIndex];

				Point[] Points = SplineChart2D.CreateSplinePoints(splinePoints[seriesIndex]);

				// Results that are null or have a single point give no segment to draw.
				if (null != Points && Points.Length > 1)
				{
					int pointCount = s.DataPoints.Count;

					for (int pointIndex = 0; pointIndex < pointCount - 1; pointIndex++)
					{
						DataPoint realCurrnetPoint = s.DataPoints[pointIndex];

						PointCollection splineOnlyPoints = new PointCollection();

						for (int splinePointIndex = 0; splinePointIndex <= SplineChart2D.MaxSplinePoints; splinePointIndex++)
						{
							splineOnlyPoints.Add(Points[pointIndex * SplineChart2D.MaxSplinePoints + splinePointIndex]);
						}

						// Shapes are keyed by data point. Existing ones are updated in place
						// unless a full refresh is required.
						bool newPointMarker = !this.RenderedPoints.ContainsKey(realCurrnetPoint);

						if (this.RefreshRequired || newPointMarker)
						{
							this.AddShape(splineOnlyPoints, realCurrnetPoint, s, seriesIndex, pointIndex);
						}
						else
						{
							this.UpdateShape(splineOnlyPoints, realCurrnetPoint, s, seriesIndex, pointIndex);
						}
					}
				}

			}
		}
		#endregion
		#endregion
	}
}
