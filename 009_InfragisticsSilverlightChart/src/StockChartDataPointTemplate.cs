/*
 * Draws one open-high-low-close bar from canvas coordinates a series supplies. SetParameters
 * stores High, Low, Open, Close, tick length and center plus series context. DrawStockChartPoint
 * places a vertical high-low line with an open tick to the left and a close tick to the right.
 * OnApplyTemplate finds the three line parts and draws once. Drawing is skipped until all three
 * exist, so later value changes need another DrawStockChartPoint call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// A class that represents template for a stock data point.
    /// </summary>
    [TemplatePart(Name = LINEOPEN, Type = typeof(Line))]
    [TemplatePart(Name = ROOTELEMENT, Type = typeof(Canvas))]
    [TemplatePart(Name = LINECLOSE, Type = typeof(Line))]
    [TemplatePart(Name = LINEHIGHLOW, Type = typeof(Line))]
    public class StockChartDataPointTemplate : DataPointTemplate
    {
        #region Private Const Memebers

        /// <summary>
        /// These must match the x:Name values of the template's parts.
        /// </summary>
        private const string ROOTELEMENT = "RootElement";
        private const string LINEHIGHLOW = "LineHighLow";
        private const string LINEOPEN = "LineOpen";
        private const string LINECLOSE = "LineClose";

        #endregion // Private Const Memebers

        #region Memebers

        private Canvas _RootElement;
        private Line _LineHighLow;
        private Line _LineOpen;
        private Line _LineClose;
        /// <summary>
        /// These are canvas Y coordinates, not raw prices.
        /// </summary>
        private double _High;
        private double _Low;
        private double _Open;
        private double _Close;
        /// <summary>
        /// This is the length of each tick, measured from the center line outward.
        /// </summary>
        private double _ShapeWidth;
        private double _Center;
        #endregion //Memebers

        #region Constructor

        /// <summary>
        /// Constructor for object of StockChartDataPointTemplate class.
        /// </summary>
        public StockChartDataPointTemplate()
        {            
            // Makes the default style and template be looked up by this type.
            this.DefaultStyleKey = typeof(StockChartDataPointTemplate);
        }

        #endregion // Constructor

        #region Properties

        internal Canvas RootElement
        {
            get { return this._RootElement; }
            set { this._RootElement = value; }
        }

        internal Line LineHighLow
        {
            get { return this._LineHighLow; }
            set { this._LineHighLow = value; }
        }

        internal Line LineOpen
        {
            get { return this._LineOpen; }
            set { this._LineOpen = value; }
        }

        internal Line LineClose
        {
            get { return this._LineClose; }
            set { this._LineClose = value; }
        }

        internal double High
        {
            get { return this._High; }
            set { this._High = value; }
        }

        internal double Low
        {
            get { return this._Low; }
            set { this._Low = value; }
        }

        internal double Open
        {
            get { return this._Open; }
            set { this._Open = value; }
        }

        internal double Close
        {
            get { return this._Close; }
            set { this._Close = value; }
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
        #endregion // Properties

        #region Methods

        #region Public Methods
        /// <summary>
        /// Builds control template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A missing or wrongly typed part becomes null here.
            RootElement = GetTemplateChild(ROOTELEMENT) as Canvas;
            LineHighLow = GetTemplateChild(LINEHIGHLOW) as Line;
            LineOpen = GetTemplateChild(LINEOPEN) as Line;
            LineClose = GetTemplateChild(LINECLOSE) as Line;
            // Draws with values stored by an earlier SetParameters call.
            DrawStockChartPoint();
        }
        #endregion // Public Methods

        #region Private Methods

        internal void DrawStockChartPoint()
        {
            // All three lines are required, and RootElement is not checked.
            if (this.LineHighLow == null ||
                this.LineOpen == null ||
                this.LineClose == null)
                return;
            // Vertical line at the center from the Low coordinate to the High coordinate.
            this.LineHighLow.X1 = this.Center;
            this.LineHighLow.Y1 = this.Low;
            this.LineHighLow.X2 = this.Center;
            this.LineHighLow.Y2 = this.High;
            // Each line's opacity is forced to 1 on every draw, overriding any other value set on
            // that line.
            this.LineHighLow.Opacity = 1;

            // The open tick runs left from the center, e.g. Center 50 and ShapeWidth 8 give X from
            // 50 to 42 at the Open coordinate.
            this.LineOpen.X1 = this.Center;
            this.LineOpen.Y1 = this.Open;
            this.LineOpen.X2 = this.Center - this.ShapeWidth;
            this.LineOpen.Y2 = this.Open;
            this.LineOpen.Opacity = 1;

            // The close tick mirrors the open tick to the right, e.g. X from 50 to 58 at the Close
            // coordinate.
            this.LineClose.X1 = this.Center;
            this.LineClose.Y1 = this.Close;
            this.LineClose.X2 = this.Center + this.ShapeWidth;
            this.LineClose.Y2 = this.Close;
            this.LineClose.Opacity = 1;

            // This runs only when a series was supplied, after the line geometry is set.
            if (this.ChartSeries != null)
            {
                ChartSeries.SetShapeParameters(this, this.DataPoint, this.Series, this.SeriesIndex, this.PointIndex);
            }
        }

        #endregion // Private Methods

        #region Internal Methods
        /// <summary>
        /// Only stores values and does not redraw; call DrawStockChartPoint afterwards unless the
        /// template is still to be applied.
        /// </summary>
        public void SetParameters(double high,
            double low, double open, double close, double width, double center, ChartSeries chartSeries, DataPoint dataPoint, Series series, int seriesIndex, int pointIndex)
        {
            this.High = high;
            this.Low = low;
            this.Open = open;
            this.Close = close;
            this.ShapeWidth = width;
            this.Center = center;
            this.ChartSeries = chartSeries;
            this.DataPoint = dataPoint;
            this.Series = series;
            this.SeriesIndex = seriesIndex;
            this.PointIndex = pointIndex;
        }
        #endregion // Internal Methods

        #endregion // Methods
    }
}
