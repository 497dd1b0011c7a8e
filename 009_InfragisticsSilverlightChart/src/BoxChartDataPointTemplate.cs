/*
 * Draws one box-and-whisker point from values a series pushes in. SetParameters stores canvas
 * coordinates (minimum, maximum, three quartiles, half-width and horizontal center) plus the
 * series context. DrawBoxChartPoint then positions the template's whisker lines and box border
 * from those values. OnApplyTemplate looks up the named template parts and draws once. Drawing is
 * skipped while any required part is missing, so values stored earlier appear once the template
 * applies. Values changed after that only show after another DrawBoxChartPoint call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Represents a box data point visual in a box chart series.
    /// </summary>
    [TemplatePart(Name = LINESPAN, Type = typeof(Line))]
    [TemplatePart(Name = BOXDATAPOINT, Type = typeof(Border))]
    [TemplatePart(Name = ROOTELEMENT, Type = typeof(Canvas))]
    [TemplatePart(Name = LINEMAX, Type = typeof(Line))]
    [TemplatePart(Name = LINEMIN, Type = typeof(Line))]
    [TemplatePart(Name = LINEMEDIAN, Type = typeof(Line))]
    public class BoxChartDataPointTemplate : DataPointTemplate
    {
        #region Private Const Memebers

        /// <summary>
        /// These names must match the x:Name values in the control template; GetTemplateChild looks
        /// the parts up by them.
        /// </summary>
        private const string ROOTELEMENT = "RootElement";
        private const string LINEMIN = "LineMin";
        private const string LINEMAX = "LineMax";
        private const string LINESPAN = "LineSpan";
        private const string LINEMEDIAN = "LineMedian";
        private const string BOXDATAPOINT = "BoxDataPoint";

        #endregion // Private Const Memebers

        #region Memebers

        private Canvas _RootElement;
        private Line _LineMin;
        private Line _LineMax;
        private Line _LineSpan;
        private Line _LineMedian;
        private Border _BoxDataPoint;
        /// <summary>
        /// The following values are canvas coordinates, not data values. The Y-type values (Min,
        /// Max, Q1, Q2, Q3) feed line Y positions and the box top directly.
        /// </summary>
        private double _Min;
        private double _Max;
        private double _Q1;
        private double _Q2;
        private double _Q3;
        /// <summary>
        /// Half of the drawn width: caps, median and box all span Center - ShapeWidth to Center +
        /// ShapeWidth.
        /// </summary>
        private double _ShapeWidth;
        private double _Center;
        /// <summary>
        /// SetParameters does not set this, so it stays 0 (square corners) unless assigned
        /// separately before drawing.
        /// </summary>
        private double _RectangleRounding;

        #endregion //Memebers	
	
        #region Constructor

        /// <summary>
        /// Constructor for object of BoxChartDataPointTemplate class.
        /// </summary>
        public BoxChartDataPointTemplate()
        {
            // Makes the default style, and so the template with the named parts, be looked up by
            // this type.
            this.DefaultStyleKey = typeof(BoxChartDataPointTemplate);
        }

        #endregion // Constructor

        #region Properties

        internal Canvas RootElement
        {
            get { return this._RootElement; }
            set { this._RootElement = value; }
        }

        internal Line LineMin
        {
            get { return this._LineMin; }
            set { this._LineMin = value; }
        }

        internal Line LineMax
        {
            get { return this._LineMax; }
            set { this._LineMax = value; }
        }

        internal Line LineSpan
        {
            get { return this._LineSpan; }
            set { this._LineSpan = value; }
        }

        internal Line LineMedian
        {
            get { return this._LineMedian; }
            set { this._LineMedian = value; }
        }

        internal Border BoxDataPoint
        {
            get { return this._BoxDataPoint; }
            set { this._BoxDataPoint = value; }
        }

        internal double Min
        {
            get { return this._Min; }
            set { this._Min = value; }
        }

        internal double Max
        {
            get { return this._Max; }
            set { this._Max = value; }
        }

        internal double Q1
        {
            get { return this._Q1; }
            set { this._Q1 = value; }
        }

        internal double Q2
        {
            get { return this._Q2; }
            set { this._Q2 = value; }
        }

        internal double Q3
        {
            get { return this._Q3; }
            set { this._Q3 = value; }
        }

        internal double ShapeWidth
        {
            get { return this._ShapeWidth; }
            set { this._ShapeWidth = value; }
        }

        internal double Center
        {
            get { return this._Center; }
            set { this._Center = value; }
        }

        internal double RectangleRounding
        {
            get { return this._RectangleRounding; }
            set { this._RectangleRounding = value; }
        }

        #endregion // Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Builds control template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each "as" cast gives null when a part is absent or has another type, which
            // DrawBoxChartPoint then treats as "not ready".
            this.RootElement = this.GetTemplateChild(ROOTELEMENT) as Canvas;
            this.LineMin = this.GetTemplateChild(LINEMIN) as Line;
            this.LineMax = this.GetTemplateChild(LINEMAX) as Line;
            this.LineSpan = this.GetTemplateChild(LINESPAN) as Line;
            this.LineMedian = this.GetTemplateChild(LINEMEDIAN) as Line;
            this.BoxDataPoint = this.GetTemplateChild(BOXDATAPOINT) as Border;
            // Draws with whatever values SetParameters stored before the template was applied.
            DrawBoxChartPoint();
        }
        #endregion // Public Methods

        #region Private Methods

        internal void DrawBoxChartPoint()
        {
            // Only these five parts are required; RootElement may be null and drawing still
            // proceeds.
            if (this.LineSpan == null ||
                this.LineMin == null ||
                this.LineMax == null ||
                this.LineMedian == null ||
                this.BoxDataPoint == null)
                return;
            // Vertical whisker at the center, running from the Min coordinate to the Max
            // coordinate.
            this.LineSpan.X1 = this.Center;
            this.LineSpan.Y1 = this.Min;
            this.LineSpan.X2 = this.Center;
            this.LineSpan.Y2 = this.Max;
            // Horizontal cap at Min, twice ShapeWidth long; for example Center 50 and ShapeWidth
            // 10 give X from 40 to 60.
            this.LineMin.X1 = this.Center - this.ShapeWidth;
            this.LineMin.Y1 = this.Min;
            this.LineMin.X2 = this.Center + this.ShapeWidth;
            this.LineMin.Y2 = this.Min;
            this.LineMax.X1 = this.Center - this.ShapeWidth;
            this.LineMax.Y1 = this.Max;
            this.LineMax.X2 = this.Center + this.ShapeWidth;
            this.LineMax.Y2 = this.Max;
            // The median line spans the same width as the box at the Q2 coordinate.
            this.LineMedian.X1 = this.Center - this.ShapeWidth;
            this.LineMedian.Y1 = this.Q2;
            this.LineMedian.X2 = this.Center + this.ShapeWidth;
            this.LineMedian.Y2 = this.Q2;

            // The box runs from Q3 down to Q1, so Q1 is expected to be the larger coordinate. For
            // example, Q1 = 120 and Q3 = 80 give height 40. If Q3 exceeds Q1, the height is
            // clamped to 0 rather than going negative.
            double height = Math.Max(0, this.Q1 - this.Q3);
            // The top-left is (Center - ShapeWidth, Q3) and the width is the full 2 * ShapeWidth;
            // e.g. Center 50 and ShapeWidth 10 give X 40 and width 20.
            Rect rect = new Rect(this.Center - this.ShapeWidth, this.Q3, 2 * this.ShapeWidth, height);
            this.BoxDataPoint.Width = rect.Width;
            this.BoxDataPoint.Height = rect.Height;
            this.BoxDataPoint.CornerRadius = new CornerRadius(this.RectangleRounding);
            // Canvas attached properties only take effect when the border's parent is a Canvas.
            Canvas.SetTop(this.BoxDataPoint, rect.Y);
            Canvas.SetLeft(this.BoxDataPoint, rect.X);

            // This runs after geometry is set and is skipped when no series was supplied.
            if (this.ChartSeries != null)
            {
                ChartSeries.SetShapeParameters(this, this.DataPoint, this.Series, this.SeriesIndex, this.PointIndex);
            }
        }
        #endregion //  Private Methods

        #region Internal Methods

        /// <summary>
        /// Only stores values and does not redraw; call DrawBoxChartPoint afterwards, or let
        /// OnApplyTemplate do it, to see the change.
        /// </summary>
        public void SetParameters(double min, double max, double quantity1, double quantity2, double quantity3,
            double width, double center, ChartSeries chartSeries, DataPoint dataPoint, Series series, int seriesIndex, int pointIndex)
        {
            this.Min = min;
            this.Max = max;
            this.Q1 = quantity1;
            this.Q2 = quantity2;
            this.Q3 = quantity3;
            this.ShapeWidth = width;
            this.Center = center;
            this.ChartSeries = chartSeries;
            this.DataPoint = dataPoint;
            this.Series = series;
            this.SeriesIndex = seriesIndex;
            this.PointIndex = pointIndex;
        }
        #endregion //Internal Methods

        #endregion // Methods
    }
}
