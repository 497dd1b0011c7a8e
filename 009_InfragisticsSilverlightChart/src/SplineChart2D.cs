/*
 * Draws spline series as smoothed curves. DrawWithException turns each series' values into pixel
 * points, CreateSplinePoints fits a cubic curve through them and samples it MaxSplinePoints times
 * per interval, and each interval between two data points becomes its own Path. AddShape builds
 * that Path when the DataPoint is new or RefreshRequired is set, and UpdateShape otherwise
 * rewrites the existing one found through RenderedPoints. The sample count is a static shared with
 * Stacked100AreaChart2D, so it has to be set before sampling.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    internal class SplineChart2D : LineChart2D
    {

        internal override ChartType ChartType
        {
            get
            {
                return ChartType.Spline;
            }
        }

        internal override bool IsColorFromPoint
        {
            get
            {
                return false;
            }
        }

        internal SplineChart2D()
        {

        }

        internal override void Refresh()
        {
            this.Draw();
        }

        /// <summary>
        /// Sample steps per interval, read both by CreateSplinePoints and by every caller that
        /// slices its result. Being static, it is shared with Stacked100AreaChart2D, which sets it
        /// to 1.
        /// </summary>
        private static int _splinePoints = 10;
        internal static int MaxSplinePoints
        {
            get
            {
                return _splinePoints;
            }
            set
            {
                _splinePoints = value;
            }
        }


        protected override void DrawWithException()
        {
            // Reset here because another chart type may have left it at 1. The sampling and the
            // slicing below must both see the same value.
            SplineChart2D.MaxSplinePoints = 10;
            SeriesCollection seriesList = this.Series;
            int numOfSeries = seriesList.Count;

            this.ClearRemovedPoints();

            for (int seriesIndex = 0; seriesIndex < numOfSeries; seriesIndex++)
            {
                Series series = seriesList[seriesIndex];
                if (series.ChartType != ChartType.Spline)
                {
                    continue;
                }

                int numOfPointsInSeries = series.DataPoints.Count;
                if (numOfPointsInSeries < 1)
                {
                    continue;
                }

                Point[] points = new Point[numOfPointsInSeries];

                for (int i = 0; i < numOfPointsInSeries; i++)
                {
                    DataPoint dataPoint = series.DataPoints[i];

                    double x = AxisX.GetPosition(i + 1);
                    double y = AxisY.GetLineValue(dataPoint.Value);

                    points[i].X = x;
                    points[i].Y = y;
                }

                Point[] splinePoints = CreateSplinePoints(points);
                // A single point comes back as a length-1 array and the loop below runs zero
                // times, so nothing is drawn. Interval k takes samples k*Max through k*Max+Max.
                // For example, 3 points at 10 steps give 21 samples: interval 0 uses 0..10 and
                // interval 1 uses 10..20, and the two share sample 10, so the pieces join.
                if (splinePoints != null)
                {
                    for (int pointIndex = 0; pointIndex < numOfPointsInSeries - 1; pointIndex++)
                    {
                        DataPoint point = series.DataPoints[pointIndex];
                        PointCollection pointsToDraw = new PointCollection();

                        for (int i = 0; i <= MaxSplinePoints; i++)
                        {
                            pointsToDraw.Add(splinePoints[pointIndex * MaxSplinePoints + i]);
                        }

                        // Each interval's Path is stored under its starting DataPoint.
                        bool newPoint = !this.RenderedPoints.ContainsKey(point);
                        if (this.RefreshRequired || newPoint)
                        {
                            this.AddShape(pointsToDraw, point, series, seriesIndex, pointIndex);
                        }
                        else
                        {
                            this.UpdateShape(pointsToDraw, point, series, seriesIndex, pointIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each consecutive sample pair gets its own figure, so SetSplineAnimation can grow every
        /// small segment separately. The Path is inserted at GetShapeIndex and registered in
        /// RenderedPoints, where UpdateShape later finds it.
        /// </summary>
        protected void AddShape(PointCollection points, DataPoint point, Series series, int seriesIndex, int pointIndex)
        {
            DoubleAnimation animation = point.GetDoubleAnimation(series, pointIndex);

            Path splineShape = new Path();

            PathGeometry pathGeometry = new PathGeometry();

            splineShape.Data = pathGeometry;

            for (int i = 0; i < points.Count - 1; i++)
            {
                PathFigure pathFigure = new PathFigure();
                pathFigure.StartPoint = points[i];
                pathGeometry.Figures.Add(pathFigure);

                LineSegment lineSegment = new LineSegment();
                lineSegment.Point = points[i + 1];
                pathFigure.Segments.Add(lineSegment);
            }

            this.SetShapeParameters(splineShape, point, series, seriesIndex, pointIndex);

            // Assigned after SetShapeParameters, so the open curve ends up with no fill whatever
            // that call assigned.
            splineShape.Fill = null;

            SetSplineAnimation(animation, points, pathGeometry);

            int index = this.GetShapeIndex(seriesIndex, pointIndex);

            this.PlottingPane.Children.Insert(index, splineShape);

            this.RenderedPoints.Add(point, splineShape);
        }

        protected void UpdateShape(PointCollection points, DataPoint point, Series series, int seriesIndex, int pointIndex)
        {
            DoubleAnimation animation = point.GetDoubleAnimation(series, pointIndex);

            // Expects the layout AddShape built for the same sample count: figures 0 to
            // points.Count-2, each starting with a LineSegment.
            Path splineShape = this.RenderedPoints[point] as Path;

            PathGeometry pathGeometry = (PathGeometry)splineShape.Data;

            for (int i = 0; i < points.Count - 1; i++)
            {
                PathFigure pathFigure = pathGeometry.Figures[i];

                pathFigure.StartPoint = points[i];

                LineSegment lineSegment = (LineSegment)pathFigure.Segments[0];
                lineSegment.Point = points[i + 1];
            }

            this.SetShapeParameters(splineShape, point, series, seriesIndex, pointIndex);

            splineShape.Fill = null;

            SetSplineAnimation(animation, points, pathGeometry);
        }

        /// <summary>
        /// Without an animation this returns at once and leaves the segments at their final
        /// positions. Otherwise each segment's end is pulled back onto its start and then animated
        /// out to the next sample, one segment after another. BeginTime must have a value and
        /// Duration must hold a time span, since both are read directly.
        /// </summary>
        private static void SetSplineAnimation(DoubleAnimation animation, PointCollection points, PathGeometry pathGeometry)
        {
            if (animation == null)
            {
                return;
            }

            TimeSpan beginTime = animation.BeginTime.Value;
            // The total is divided by the number of samples, not segments. With 11 samples, each
            // of the 10 segments gets one eleventh, so the last one ends after ten elevenths.
            Duration duration = new Duration(TimeSpan.FromTicks(animation.Duration.TimeSpan.Ticks / points.Count));
            Storyboard storyboard = new Storyboard();

            for (int i = 0; i < points.Count - 1; i++)
            {
                PathFigure pathFigure = pathGeometry.Figures[i];
                LineSegment lineSegment = (LineSegment)pathFigure.Segments[0];
                lineSegment.Point = pathFigure.StartPoint;

                PointAnimation pointAnimation = new PointAnimation();
                pointAnimation.From = points[i];
                pointAnimation.To = points[i + 1];
                pointAnimation.BeginTime = beginTime;
                pointAnimation.Duration = duration;
                beginTime = beginTime.Add(duration.TimeSpan);

                storyboard.Children.Add(pointAnimation);
                Storyboard.SetTarget(pointAnimation, lineSegment);
                Storyboard.SetTargetProperty(pointAnimation, new PropertyPath("Point"));
            }

            storyboard.Begin();
        }

        /// <summary>
        /// Fits a natural cubic spline through the points in input order and returns
        /// MaxSplinePoints*(n-1)+1 samples, evenly spaced in x within each interval. A null input
        /// gives null, an empty input gives an empty array, and a single point returns the same
        /// array instance. Each knot is reproduced exactly, so with MaxSplinePoints at 1 the output
        /// equals the input.
        /// </summary>
        internal static Point[] CreateSplinePoints(Point[] pointList)
        {
            if (pointList == null)
            {
                return null;
            }
            else if (pointList.Length == 0)
            {
                return new Point[0];
            }
            else if (pointList.Length == 1)
            {
                return pointList;
            }

            double[] x = new double[pointList.Length];
            double[] y = new double[pointList.Length];

            double[] hi = new double[pointList.Length];
            double[] ai = new double[pointList.Length];
            // Zero second derivatives at both ends is the natural end condition.
            ai[0] = ai[pointList.Length - 1] = 0.0;

            for (int i = 0; i < pointList.Length; i++)
            {
                x[i] = pointList[i].X;
                y[i] = pointList[i].Y;
            }

            for (int i = 0; i < pointList.Length - 1; i++)
            {
                hi[i] = x[i + 1] - x[i];
            }

            for (int i = 1; i < pointList.Length - 1; i++)
            {
                // This is one forward pass. ai[i-1] is the value just computed, while ai[i+1] is
                // still zero when ai[i] is computed.
                ai[i] = (6 * ((y[i + 1] - y[i]) / hi[i] - (y[i] - y[i - 1]) / hi[i - 1]) - hi[i - 1] * ai[i - 1] - hi[i] * ai[i + 1]) / (2 * (hi[i - 1] + hi[i]));
            }

            double[] x_coords = new double[MaxSplinePoints * (pointList.Length - 1) + 1];
            double[] y_coords = new double[MaxSplinePoints * (pointList.Length - 1) + 1];

            for (int i = 0; i < pointList.Length - 1; i++)
            {
                for (int j = 0; j <= MaxSplinePoints; j++)
                {
                    // The last sample of interval i and the first of interval i+1 share a slot.
                    // Both evaluate to y[i+1] at x[i+1], so the overwrite keeps the same value.
                    int pos = i * MaxSplinePoints + j;
                    x_coords[pos] = x[i] + (x[i + 1] - x[i]) * j / MaxSplinePoints;
                    double portion1 = (ai[i + 1] * Math.Pow(x_coords[pos] - x[i], 3) + ai[i] * Math.Pow(x[i + 1] - x_coords[pos], 3)) / (6 * hi[i]);
                    double portion2 = (y[i + 1] / hi[i] - hi[i] * ai[i + 1] / 6) * (x_coords[pos] - x[i]);
                    double portion3 = (y[i] / hi[i] - hi[i] * ai[i] / 6) * (x[i + 1] - x_coords[pos]);
                    y_coords[pos] = portion1 + portion2 + portion3;
                }
            }

            Point[] coords = new Point[x_coords.Length];
            for (int i = 0; i < x_coords.Length; i++)
            {
                coords[i] = new Point(x_coords[i], y_coords[i]);
            }

            return coords;
        }
    }
}
