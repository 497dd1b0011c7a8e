/*
 * Builds the outline of a sector of the ellipse that fills Bounds, between StartAngle and EndAngle
 * in degrees. Its inner edge sits at a percentage of the outer radius that changes linearly from
 * InnerExtentEnd to InnerExtentStart. CreateShape assembles a Path with two figures: the outer arc
 * with a line down to the inner edge, and the inner edge traced back in one-degree steps.
 * DefiningGeometry hands that Path's Data to the Shape base, and every point comes from
 * EllipsePointAlternate.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
	internal class Arc : Shape
	{
		public Arc()
		{
		}
		/// <summary>
		/// The geometry is rebuilt on every read. When CreateShape returns null because an angle is
		/// NaN, Geometry.Empty is rendered instead.
		/// </summary>
		protected override Geometry DefiningGeometry => (CreateShape() as Path)?.Data ?? Geometry.Empty;


		private Rect boundsValue;

		/// <summary>
		/// These setters only store the value and invalidate nothing, so a change shows the next
		/// time DefiningGeometry is read.
		/// </summary>
		public virtual Rect Bounds
		{
			get
			{
				return this.boundsValue;
			}
			set
			{
				this.boundsValue = value;
			}
		}

		private double startAngleValue;

		public virtual double StartAngle
		{
			get
			{
				return this.startAngleValue;
			}
			set
			{
				this.startAngleValue = value;
			}
		}
		private double endAngleValue;

		public virtual double EndAngle
		{
			get
			{
				return this.endAngleValue;
			}
			set
			{
				this.endAngleValue = value;
			}
		}

		private double innerExtentStartValue;
		public virtual double InnerExtentStart
		{
			get
			{
				return this.innerExtentStartValue;
			}
			set
			{
				this.innerExtentStartValue = value;
			}
		}

		private double innerExtentEndValue;
		public virtual double InnerExtentEnd
		{
			get
			{
				return this.innerExtentEndValue;
			}
			set
			{
				this.innerExtentEndValue = value;
			}
		}

		public Shape CreateShape()
		{
			if (double.IsNaN(this.StartAngle) || double.IsNaN(this.EndAngle))
			{
				return null;
			}

			double eccentricity = GeometryUtil.Eccentricity(this.Bounds);
			double halfHeight = this.Bounds.Height / 2;
			Point center = RectUtil.GetCenter(this.Bounds);
			// Outer points use extent 100, the full ellipse radius; the inner points use the inner
			// extents, so 50 puts a point halfway to the center.
			Point start = EllipsePointAlternate(MathUtil.Radians(this.StartAngle), eccentricity, center, halfHeight, 100);
			Point end = EllipsePointAlternate(MathUtil.Radians(this.EndAngle), eccentricity, center, halfHeight, 100);
			Point end2 = EllipsePointAlternate(MathUtil.Radians(this.EndAngle), eccentricity, center, halfHeight, this.InnerExtentEnd);
			Point start2 = EllipsePointAlternate(MathUtil.Radians(this.StartAngle), eccentricity, center, halfHeight, this.InnerExtentStart);

			Point curEnd = end;
			// An ArcSegment whose end equals its start draws nothing. A sweep of exactly 360
			// degrees therefore stops its arc one degree early, and a line segment closes the last
			// degree to the true end.
			bool fullCircle = (this.EndAngle - this.StartAngle) == 360;
			if (fullCircle)
			{
				end = EllipsePointAlternate(MathUtil.Radians(this.EndAngle - 1), eccentricity, center, halfHeight, 100);
			}

			Path p = new Path();
			p.Opacity = this.Opacity;
			PathGeometry pathGeometry = new PathGeometry();
			p.Data = pathGeometry;

			PathFigure figure = new PathFigure();
			PathFigure innerFigure = new PathFigure();
			pathGeometry.Figures = new PathFigureCollection();
			pathGeometry.Figures.Add(figure);
			pathGeometry.Figures.Add(innerFigure);
			figure.StartPoint = start;
			innerFigure.StartPoint = end2;
			bool isLargeArcVal;
			if (Math.Abs(this.EndAngle - this.StartAngle) > 180)
			{
				isLargeArcVal = true;
			}
			else
			{
				isLargeArcVal = false;
			}

			ArcSegment segment = new ArcSegment();
			segment.Point = end;
			segment.Size = new Size(this.Bounds.Width / 2, this.Bounds.Height / 2);
			segment.IsLargeArc = isLargeArcVal;
			// Because y grows downward, increasing angles from EllipsePointAlternate move
			// clockwise on screen, so the sweep follows the sign of EndAngle − StartAngle.
			if (this.EndAngle > this.StartAngle)
			{
				segment.SweepDirection = SweepDirection.Clockwise;
			}
			else
			{
				segment.SweepDirection = SweepDirection.Counterclockwise;
			}

			figure.Segments = new PathSegmentCollection();
			innerFigure.Segments = new PathSegmentCollection();
			figure.Segments.Add(segment);



			// For a full circle the outer figure ends back at its true end point. Otherwise a line
			// drops to the inner end point, outlining the sector's side.
			if (fullCircle)
			{
				var ls1 = new LineSegment();
				ls1.Point = curEnd;
				figure.Segments.Add(ls1);
			}
			else
			{
				LineSegment ls1 = new LineSegment();
				ls1.Point = end2;
				figure.Segments.Add(ls1);
			}


			// Now the inner Figure

			double startAngle = MathUtil.Radians(StartAngle);
			double endAngle = MathUtil.Radians(EndAngle);
			// There is one step per whole degree of sweep, capped at 5000. A sweep from 0 to 90
			// gives 90 parts, and the loop adds points at indices 1 to 88, walking from EndAngle
			// toward StartAngle while the extent moves a 90th of the difference each step. A sweep
			// under one degree adds only end2 and start2.
			int numberOfParts = Math.Min(5000, (int)Math.Floor(Math.Abs(endAngle - startAngle) / (Math.PI / 180)));

			PointCollection points = new PointCollection();
			points.Add(end2); // the first point is the starting point
			double extentDifference = InnerExtentEnd - InnerExtentStart;
			double extentIncrement = extentDifference / numberOfParts;
			for (int index = 1; index < numberOfParts - 1; index++)
			{
				double angle = endAngle + Math.Sign(startAngle - endAngle) * (Math.PI / 180) * index;
				double thisExtent = InnerExtentEnd - extentIncrement * index;
				points.Add(EllipsePointAlternate(angle, eccentricity, center, halfHeight, thisExtent));
			}
			points.Add(start2);

			PolyLineSegment lineSegment = new PolyLineSegment();
			lineSegment.Points = points;
			innerFigure.Segments.Add(lineSegment);

			LineSegment lineSegment1 = new LineSegment();
			if (fullCircle)
			{
				lineSegment1.Point = end2;
			}
			else
			{
				lineSegment1.Point = start;
			}

			innerFigure.Segments.Add(lineSegment1);
		
			return p;
		}

		/// <summary>
		/// Uses the polar form about the center, r² = halfHeight² / (1 − eccentricity·cos²θ), then
		/// scales r by extent/100. At θ = 90° r is halfHeight whatever the eccentricity; at θ = 0
		/// it is halfHeight / √(1 − eccentricity).
		/// </summary>
		private static Point EllipsePointAlternate(double theta, double eccentricity, Point center, double halfHeight,
			double extent)
		{

			double cosTheta = Math.Cos(theta);
			double sinTheta = Math.Sin(theta);


			double rootBase = halfHeight * halfHeight / (1 - eccentricity * Math.Pow(cosTheta, 2));
			double rootVal = Math.Sqrt(rootBase);

			rootVal = rootVal * extent / 100.0;

			Point val = new Point(rootVal * cosTheta + center.X, rootVal * sinTheta + center.Y);
			return val;
		}


	}
}
