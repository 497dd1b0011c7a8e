/*
 * Draws one candlestick point from coordinates a series supplies. SetParameters stores High, Low,
 * Open and Close as canvas Y values, along with half-width, center, two "negative" brushes and
 * series context. DrawCandlestickChartPoint places the high-low line and the body border, then
 * picks fill and stroke. OnApplyTemplate finds the parts and draws once. Drawing waits until
 * IsInitialized reports both drawn parts present, so values stored earlier appear when the
 * template applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Represents candlestick data point visual in a candlestick series.
    /// </summary>
    [TemplatePart(Name = CANDLESTICKDATAPOINT, Type = typeof(Border))]
    [TemplatePart(Name = LINEHIGHLOW, Type = typeof(Line))]
    [TemplatePart(Name = ROOTELEMENT, Type = typeof(Canvas))]
    public class CandlestickChartDataPointTemplate : DataPointTemplate
    {
        #region Private Const Memebers

        /// <summary>
        /// These must match the x:Name values of the parts in the control template.
        /// </summary>
        private const string ROOTELEMENT = "RootElement";
        private const string LINEHIGHLOW = "LineHighLow";
        private const string CANDLESTICKDATAPOINT = "CandlestickDataPoint";

        #endregion // Private Const Memebers

        #region Members

        private Canvas _RootElement;
        private Line _LineHighLow;
        private Border _CandlestickDataPoint;
        /// <summary>
        /// These are canvas coordinates. Low and High are the wick's ends, and Open and Close are
        /// the body's edges.
        /// </summary>
        private double _High;
        private double _Low;
        private double _Open;
        private double _Close;
        private double _ShapeWidth;
        private double _Center;
        /// <summary>
        /// Used instead of the data point's own fill and stroke when the Open coordinate is less
        /// than the Close coordinate.
        /// </summary>
        private Brush _NegativeBrush;
        private Brush _NegativeStrokeBrush;
        /// <summary>
        /// SetParameters does not set this, so it stays 0 unless assigned separately before
        /// drawing.
        /// </summary>
        private double _RectangleRounding;

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Constructor for CandlestickChartDataPointTemplate.
        /// </summary>
        public CandlestickChartDataPointTemplate()
        {
            // Makes the default style and template be looked up by this type.
            this.DefaultStyleKey = typeof(CandlestickChartDataPointTemplate);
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

        internal Border CandlestickDataPoint
        {
            get { return this._CandlestickDataPoint; }
            set { this._CandlestickDataPoint = value; }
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

        internal Brush NegativeBrush
        {
            get { return this._NegativeBrush; }
            set { this._NegativeBrush = value; }
        }

        internal Brush NegativeStrokeBrush
        {
            get { return this._NegativeStrokeBrush; }
            set { this._NegativeStrokeBrush = value; }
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
            // A missing or wrongly typed part becomes null here, and drawing is skipped until both
            // drawn parts exist.
            RootElement = GetTemplateChild(ROOTELEMENT) as Canvas;
            LineHighLow = GetTemplateChild(LINEHIGHLOW) as Line;
            CandlestickDataPoint = this.GetTemplateChild(CANDLESTICKDATAPOINT) as Border;
            // Draws with values stored by an earlier SetParameters call.
            DrawCandlestickChartPoint();
        }
        #endregion // Public Methods

        #region Private Methods

        internal void DrawCandlestickChartPoint()
        {
            // Without both parts there is nothing to position, so the method returns before
            // touching any geometry.
            if (!IsInitialized())
                return;
            // The wick is a vertical line at the center from the Low coordinate to the High
            // coordinate.
            LineHighLow.X1 = this.Center;
            LineHighLow.Y1 = this.Low;
            LineHighLow.X2 = this.Center;
            LineHighLow.Y2 = this.High;

            // ShapeWidth is half the body width, so the body spans Center - ShapeWidth to Center +
            // ShapeWidth.
            this.CandlestickDataPoint.Width = 2* this.ShapeWidth;
            // Height is at least 1 so equal open and close still show a visible body. For example,
            // Open 40 and Close 70 give height 30 at top 40, while Open 50 and Close 50 give
            // height 1 at top 50.
            this.CandlestickDataPoint.Height = Math.Max(Math.Abs(this.Open - this.Close), 1);
            this.CandlestickDataPoint.CornerRadius = new CornerRadius(this.RectangleRounding);
            Canvas.SetTop(this.CandlestickDataPoint, Math.Min(this.Open, this.Close));
            Canvas.SetLeft(this.CandlestickDataPoint, this.Center - this.ShapeWidth);
            // This runs before fill and stroke are chosen below, so the assignments below are the
            // last ones made by this method.
            if (this.ChartSeries != null)
            {
                ChartSeries.SetShapeParameters(this, this.DataPoint, this.Series, this.SeriesIndex, this.PointIndex);
            }
            // When the Open coordinate is smaller than the Close coordinate, the candle uses the
            // negative brushes. If those brushes were passed as null, null is assigned.
            if (this.Open < this.Close)
            {
                this.Fill = NegativeBrush;
                this.Stroke = NegativeStrokeBrush;
            }
            else
            {
                // With no data point, fill and stroke are left as they were.
                if (this.DataPoint != null)
                {
                    // Prefers the series' position as found by the owning ChartSeries and falls
                    // back to the stored index when there is no owner.
                    int derivedSeriesIndex = this.ChartSeries != null ? this.ChartSeries.FindSeriesIndex(this.Series) : this.SeriesIndex;
                    // A -1 result (series not found) also falls back to the stored SeriesIndex.
                    if (derivedSeriesIndex == -1)
                        derivedSeriesIndex = this.SeriesIndex;
                    this.Fill = this.DataPoint.GetFill(this.Series, derivedSeriesIndex, this.PointIndex);
                    this.Stroke = this.DataPoint.GetStroke(this.Series, derivedSeriesIndex, this.PointIndex);
                }
            }
        }

        #endregion // Private Methods

        #region Internal Methods

        /// <summary>
        /// Only stores values and does not redraw; call DrawCandlestickChartPoint afterwards,
        /// unless the template is still to be applied.
        /// </summary>
        public void SetParameters(double high,
            double low, double open, double close, double width, double center, ChartSeries chartSeries, DataPoint dataPoint, Series series, int seriesIndex, int pointIndex,
            Brush negativeBrush, Brush negativeStrokeBrush)
        {
            this.High = high;
            this.Low = low;
            this.Open = open;
            this.Close = close;
            this.ShapeWidth = width;
            this.Center = center;
            this.NegativeBrush = negativeBrush;
            this.NegativeStrokeBrush = negativeStrokeBrush;
            this.ChartSeries = chartSeries;
            this.DataPoint = dataPoint;
            this.Series = series;
            this.SeriesIndex = seriesIndex;
            this.PointIndex = pointIndex;
        }
        #endregion // Internal Methods

        #region Other Members 
        /// <summary>
        /// Checks only the two parts that drawing writes to; RootElement is not required.
        /// </summary>
        private bool IsInitialized()
        {
            return this.LineHighLow != null &&
                this.CandlestickDataPoint != null;
        }
        #endregion

        #endregion // Methods
    }
}
