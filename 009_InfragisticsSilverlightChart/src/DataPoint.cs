/*
 * Holds one plotted value together with optional per-point appearance overrides and a collection
 * of extra typed parameters. When the chart asks for a fill, stroke, thickness, marker, animation
 * or parameter, the point answers from its own settings first and falls back to its series, or to
 * a generated brush. Changing a property or the parameter collection refreshes the owning chart
 * layer, axes or legend, but only once ChartControl and Series have been assigned and refresh is
 * enabled. Data binding goes through SetBindValue, which sends each named field either to a
 * property or to a parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// Represents a single data value to be plotted.
	/// </summary>
	public class DataPoint : DependencyObject
    {
		#region Members
       /// <summary>
       /// Owning chart; stays null until assigned through ChartControl, and every refresh path
       /// checks it before touching the chart.
       /// </summary>
       private XamWebChart _chartControl;
       /// <summary>
       /// Owning series; it is the fallback source for brushes, markers and parameter values, and
       /// is needed with ChartControl to find the layer to refresh.
       /// </summary>
       private Series  _series;
       private GridArea  _gridArea;
       private bool _dataBound;
       #endregion

       #region Dependency Properties

       #region Animation Dependency Property

       /// <summary>
       /// Identifies the Animation dependency property.
       /// </summary>
       public static readonly DependencyProperty AnimationProperty = DependencyProperty.Register("Animation", typeof(Animation), typeof(DataPoint), new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
       #endregion // Animation

       #region ChartParameters Dependency Property

       /// <summary>
       /// Identifies the ChartParameters dependency property.
       /// </summary>
       public static readonly DependencyProperty ChartParametersProperty = DependencyProperty.Register("ChartParameters", typeof(ChartParameterCollection), typeof(DataPoint), new PropertyMetadata(null, new PropertyChangedCallback(OnChartParametersChanged)));
       #endregion // ChartParameters

       #region Value Dependency Property

       /// <summary>
       /// Identifies the Value dependency property.
       /// </summary>
       public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(System.Double), typeof(DataPoint), new PropertyMetadata(0.0, new PropertyChangedCallback(OnPropertyChanged)));
       #endregion // Value

       #region Label Dependency Property

       /// <summary>
       /// Identifies the Label dependency property.
       /// </summary>
       public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(System.String), typeof(DataPoint), new PropertyMetadata("", new PropertyChangedCallback(OnPropertyChanged)));
       #endregion // Label

       #region Fill Dependency Property

       /// <summary>
       /// Identifies the Fill dependency property.
       /// </summary>
       public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(DataPoint), new PropertyMetadata(new SolidColorBrush(Colors.Black), new PropertyChangedCallback(OnPropertyChanged)));
       #endregion //Fill

       #region Stroke Dependency Property

       /// <summary>
       /// Identifies the Stroke dependency property.
       /// </summary>
       public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(DataPoint), new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
       #endregion // Stroke

       #region StrokeThickness Dependency Property

       /// <summary>
       /// Identifies the StrokeThickness dependency property.
       /// </summary>
       public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(System.Double), typeof(DataPoint), new PropertyMetadata(1.0, new PropertyChangedCallback(OnPropertyChanged)));
       #endregion // StrokeThickness

       #region Style Dependency Property

       /// <summary>
       /// Identifies the Style dependency property.
       /// </summary>
       public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(DataPoint), new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
       #endregion //Style	

       #region Marker Dependency Property

       /// <summary>
       /// Identifies the Marker dependency property.
       /// </summary>
       public static readonly DependencyProperty MarkerProperty = DependencyProperty.Register("Marker", typeof(Marker), typeof(DataPoint), new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
       #endregion //Marker

       #region ToolTip Dependency Property

       /// <summary>
       /// Identifies the ToolTip dependency property.
       /// </summary>
       public static readonly DependencyProperty ToolTipProperty = DependencyProperty.Register("ToolTip", typeof(object), typeof(DataPoint), new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
       #endregion //ToolTip

       #endregion //Dependency Properties

		#region Constructors
        /// <summary>
        ///  Initializes a new instance of the DataPoint class.
        /// </summary>
        /// <param name="value"> The value of the unit data.</param>
        public DataPoint(double value) : this(value, "", null) { }

        /// <summary>
        ///  Initializes a new instance of the DataPoint class.
        /// </summary>
        /// <param name="value"> The value of the unit data.</param>
        /// <param name="label"> The label for the unit data point.</param>
        public DataPoint( double value, string label ) : this(value, label, null) { }

        /// <summary>
        /// Parameterless form, usable from markup; it leaves the point at value 0, with an empty
        /// label and no fill.
        /// </summary>
        public DataPoint() : this(0d, "", null) { }

        /// <summary>
        /// The chained constructor has already built a parameter collection; this one replaces it
        /// with another empty collection, which runs OnChartParametersChanged again.
        /// </summary>
        public DataPoint(double value, Brush fill) : this(value, "", fill) {
            ChartParameters = new ChartParameterCollection();
        }



        /// <summary>
        /// Setting Value, Fill and Label here raises OnPropertyChanged, but ChartControl and Series
        /// are still null, so no refresh happens during construction.
        /// </summary>
        protected internal DataPoint(double value, string label, Brush fill) {
            Value = value;
            Fill = fill;
            Label = label;
            // Each ChartParameters assignment runs OnChartParametersChanged, which detaches the
            // handler from the previous collection. The collection left in place is the one
            // assigned last.
            ChartParameters = new ChartParameterCollection(this, ChartControl);
            Data = new Dictionary<Type, object>();
            ChartParameters = new ChartParameterCollection();          
        }
        #endregion //Constructors

       #region Internal Methods
       /// <summary>
       /// Builds the reveal animation for one point, or returns null when there is no series or the
       /// chart has animation switched off.
       /// </summary>
       internal DoubleAnimation GetDoubleAnimation(Series series, int pointIndex)
       {
           if (series == null)
               return null;

           // True for line and area style chart types; for those the series-level animation is
           // preferred over the point's own Animation.
           bool useAnimation = DataPoint.ShouldUseAnimation(series);
           if (ChartControl != null && !ChartControl.IsAnimationEnabled)
           {
               return null;
           }

           DoubleAnimation doubleAnimation = null;
           Animation animation = series.Animation;

           // The point's own Animation is used only for chart types outside the line/area group.
           // For example, a Column point with an Animation skips the series path, while a Line
           // point with one still asks the series first.
           if (this.Animation != null && !useAnimation)
           {
               animation = this.Animation;
           }
           else
           {
               // Series-specific animation wins when the series produces one; otherwise the code
               // falls through and builds a plain animation from series.Animation.
               doubleAnimation = series.CreateDoubleAnimation(pointIndex);
               if (doubleAnimation != null)
               {
                   return doubleAnimation;
               }
           }
           if (animation != null)
           {
               // The fallback animation always runs from 0 to 1, with timing copied from the
               // chosen Animation, so it drives a progress fraction rather than the data value
               // itself.
               doubleAnimation = new DoubleAnimation();
               doubleAnimation.From = 0.0;
               doubleAnimation.To = 1.0;
               doubleAnimation.BeginTime = animation.BeginTime;
               doubleAnimation.Duration = animation.Duration;
               doubleAnimation.RepeatBehavior = animation.RepeatBehavior;
           }
           return doubleAnimation;
       }

       /// <summary>
       /// Returns true for exactly the 13 chart types listed, all of them line, spline, area or
       /// scatter-line forms, and false for every other type.
       /// </summary>
       internal static bool ShouldUseAnimation(Series series)
       {
           bool useAnimation = false;
           switch (series.ChartType)
           {
               case ChartType.Line:
               case ChartType.Area:
               case ChartType.Spline:
               case ChartType.SplineArea:
               case ChartType.StackedArea:
               case ChartType.StackedLine:
               case ChartType.StackedSpline:
               case ChartType.StackedSplineArea:
               case ChartType.Stacked100Area:
               case ChartType.Stacked100Line:
               case ChartType.Stacked100Spline:
               case ChartType.Stacked100SplineArea:
               case ChartType.ScatterLine:
                  
                   useAnimation = true;
                   break;
           }
           return useAnimation;
       }

       /// <summary>
       /// Decides whether colors are chosen per point or per series. The chart type's
       /// ColorFromPoint attribute is the default. DataPointColor.Different forces per point and
       /// DataPointColor.Same forces per series, and any other setting keeps the chart type's
       /// default.
       /// </summary>
       static  bool IsColorFromPoint(Series series)
        {
            bool colorFromPoint = ChartSeries.GetChartAttribute(ChartTypeAttribute.ColorFromPoint, 
                series.ChartType, false);
            if (series.DataPointColor == DataPointColor.Different)
            {
                colorFromPoint = true;
            }
            else if (series.DataPointColor == DataPointColor.Same)
            {
                colorFromPoint = false;
            }
            return colorFromPoint;
        }

		/// <summary>
		/// Fill precedence: the point's Fill, then the series Fill, then a generated brush. The
		/// constructors that take no brush leave Fill null, so such points use the series color
		/// unless one is set on them.
		/// </summary>
		internal Brush GetFill( Series series, int seriesIndex, int pointIndex )
		{
			Brush brush = null;
            bool colorFromPoint = IsColorFromPoint(series);

            if (Fill != null)
			{
                brush = Fill;
			}
			else if ( series.Fill != null )
			{
                brush = series.Fill;
			}
			else
			{
                // With per-point coloring the generated brush is indexed by point position, so
                // neighboring points differ. Otherwise it is indexed by series position, so the
                // whole series shares one color.
                if (colorFromPoint)
                {
                    brush = series.GetRandomBrush(pointIndex, colorFromPoint);
                }
                else
                {
                    brush = series.GetRandomBrush(seriesIndex, colorFromPoint);
                }
			}

			return brush;
		}

        /// <summary>
        /// Outline brush. For chart types without the StrokeMainColor attribute, the stroke chain
        /// ends in black. For types that have it, the outline follows exactly the same chain as
        /// GetFill, so the edge matches the fill.
        /// </summary>
        internal Brush GetStroke(Series series, int seriesIndex, int pointIndex)
        {
            Brush brush = null;
            bool colorFromPoint = IsColorFromPoint(series);
            bool strokeMainColor = ChartSeries.GetChartAttribute(ChartTypeAttribute.StrokeMainColor,
                series.ChartType, false);

            if (!strokeMainColor)
            {
                if (Stroke != null)
                {
                    brush = Stroke;
                }
                else if (series.Stroke != null)
                {
                    brush = series.Stroke;
                }
                else
                {
                    brush = new SolidColorBrush(Colors.Black);
                }
            }
            else
            {
                if (Fill != null)
                {
                    brush = Fill;
                }
                else if (series.Fill != null)
                {
                    brush = series.Fill;
                }
                else
                {
                    if (colorFromPoint)
                    {
                        brush = series.GetRandomBrush(pointIndex, colorFromPoint);
                    }
                    else
                    {
                        brush = series.GetRandomBrush(seriesIndex, colorFromPoint);
                    }
                }
            }

            return brush;
        }

        internal double GetStrokeThickness(Series series)
        {
            double strokeThickness = 1.0;
            // ReadLocalValue tells an explicitly assigned thickness apart from the metadata
            // default of 1.0. A point left at its default therefore takes the series thickness,
            // while one explicitly set to 1.0 keeps 1.0.
            if (ReadLocalValue(StrokeThicknessProperty) != DependencyProperty.UnsetValue)
            {
                strokeThickness = StrokeThickness;
            }
            else
            {
                strokeThickness = series.StrokeThickness;
            }
            return strokeThickness;
        }

        /// <summary>
        /// Legend fill. The point's own Fill counts only with per-point coloring. Otherwise the
        /// series Fill or a series-indexed brush is used, so every point of a series gives the same
        /// legend look.
        /// </summary>
        internal Brush GetLegendFill(Series series, int seriesIndex, int pointIndex)
        {
            Brush brush = null;
            bool colorFromPoint = IsColorFromPoint(series);

            if (colorFromPoint && Fill != null)
            {
                brush = Fill;
            }
            else if (series.Fill != null)
            {
                brush = series.Fill;
            }
            else
            {
                if (colorFromPoint)
                {
                    brush = series.GetRandomBrush(pointIndex, colorFromPoint);
                }
                else
                {
                    brush = series.GetRandomBrush(seriesIndex, colorFromPoint);
                }
            }

            return brush;
        }

        /// <summary>
        /// Legend outline, following the GetStroke structure. The point's own Stroke or Fill is
        /// used only with per-point coloring; otherwise the series brushes, black, or a
        /// series-indexed brush apply.
        /// </summary>
        internal Brush GetLegendStroke(Series series, int seriesIndex, int pointIndex)
        {
            Brush brush = null;
            bool colorFromPoint = IsColorFromPoint(series);
            bool strokeMainColor = ChartSeries.GetChartAttribute(ChartTypeAttribute.StrokeMainColor,
                series.ChartType, false);

            if (!strokeMainColor)
            {
                if (colorFromPoint && Stroke != null)
                {
                    brush = Stroke;
                }
                else if (series.Stroke != null)
                {
                    brush = series.Stroke;
                }
                else
                {
                    brush = new SolidColorBrush(Colors.Black);
                }
            }
            else
            {
                if (colorFromPoint && Fill != null)
                {
                    brush = Fill;
                }
                else if (series.Fill != null)
                {
                    brush = series.Fill;
                }
                else
                {
                    if (colorFromPoint)
                    {
                        brush = series.GetRandomBrush(pointIndex, colorFromPoint);
                    }
                    else
                    {
                        brush = series.GetRandomBrush(seriesIndex, colorFromPoint);
                    }
                }
            }

            return brush;
        }

        internal double GetLegendStrokeThickness(Series series)
        {
            double strokeThickness = 1.0;
            // The point's explicit thickness reaches the legend only with per-point coloring;
            // otherwise the series thickness is used.
            if (IsColorFromPoint(series) && ReadLocalValue(StrokeThicknessProperty) != DependencyProperty.UnsetValue)
            {
                strokeThickness = StrokeThickness;
            }
            else
            {
                strokeThickness = series.StrokeThickness;
            }
            return strokeThickness;
        }

        /// <summary>
        /// Point marker first, then the series marker. The result is null when neither is set or
        /// the point has no series.
        /// </summary>
        internal Marker GetMarker()
        {
            if (this.Marker != null)
            {
                return this.Marker;
            }
            if (this.Series != null)
            {
                return this.Series.Marker;
            }
            return null;
        }

        /// <summary>
        /// Turns a bound field into a double. Any parse or conversion failure is swallowed and
        /// yields 0.0, so bad input never throws from here.
        /// </summary>
        private static double ConvertDataValue(object value) 
        {
            double val = 0.0;
            string strVal = value as string;
            try
            {
                if (value is int)
                {
                    val = (int)value;
                }
                else if (strVal != null)
                {
                    // Strings are parsed with the current UI culture. For example, "1,5" under a
                    // culture that uses a comma as decimal separator gives 1.5; an unparsable
                    // string ends in the catch and gives 0.
                    val = double.Parse(strVal, CultureInfo.CurrentUICulture);
                }
                else if (value is short)
                {
                    val = (short)value;
                }
                else if (value is double)
                {
                    val = (double)value;
                }
                else if ((value is System.DBNull))
                {
                    val = 0;
                }
                else
                {
                    // Other formattable values, such as a decimal, are formatted and parsed with
                    // the invariant culture so the round trip keeps the separator consistent. A
                    // null value throws inside the try and so produces 0.
                    string strValue = value is IFormattable ? ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture) : value.ToString();
                    val = double.Parse(strValue, CultureInfo.InvariantCulture);
                }

                return val;
            }
            catch (Exception)
            {

            }

            return val;
        }
        #endregion // Internal Methods

        #region Properties

        #region Public Properties
            #region Animation Property
            /// <summary>
            /// Returns and sets the value of the Animation property.
            /// </summary>
            public Animation Animation
            {
                get { return (Animation)GetValue(AnimationProperty); }
                set { SetValue(AnimationProperty, value); }
            }
            #endregion // Animation

            #region ChartParameters Property
            /// <summary>
            /// Returns and sets the value of the ChartParameters property.
            /// </summary>
            public ChartParameterCollection ChartParameters
            {
                get { return (ChartParameterCollection)GetValue(ChartParametersProperty); }
                // Assigning runs OnChartParametersChanged, which moves the change subscription to
                // the new collection and links it to this point and chart.
                set { SetValue(ChartParametersProperty, value); }
            }

            static void OnChartParametersChanged(DependencyObject d, 
                DependencyPropertyChangedEventArgs e) {
                (d as DataPoint).OnChartParametersChanged(e.OldValue as ChartParameterCollection, 
                    e.NewValue as ChartParameterCollection);
            }
            /// <summary>
            /// Order matters: the old collection is unsubscribed first, so edits to a replaced
            /// collection no longer refresh this point. Then the current collection is subscribed
            /// and given this point as Owner along with the chart.
            /// </summary>
            void OnChartParametersChanged(ChartParameterCollection oldValue, ChartParameterCollection newValue) {

                if (oldValue != null) {
                    oldValue.CollectionChanged -= ChartParameters_CollectionChanged;
                }

                ChartParameters.CollectionChanged += ChartParameters_CollectionChanged;
                newValue.Owner = this;
                newValue.ChartControl = ChartControl;

                // Redraws only the layer for this point's series, and only after the point is
                // attached to both a series and a chart.
                if (Series != null && ChartControl != null) {
                    ChartLayerViewer Layer = ChartControl.GetChartLayer(Series);
                    if (Layer != null) {
                        Layer.Refresh();
                    }
                }
            }

            /// <summary>
            /// Any add or remove on the parameter collection redraws the series layer and the
            /// legend. Refresh is skipped once the chart has recorded an exception.
            /// </summary>
            private void ChartParameters_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
                if (ChartControl != null &&
                    this.Series != null && ChartControl.ExceptionOccurred == false) {
                    try {
                        ChartLayerViewer CurrentLayer = ChartControl.GetChartLayer(Series);
                        if (CurrentLayer != null) {
                            CurrentLayer.Refresh();
                            if (ChartControl.Legend != null) {
                                ChartControl.Legend.Refresh();                                
                            }
                        }
                    } catch (InvalidOperationException error) {
                        ChartControl.ErrorMessage(error);
                    }

                }
            }

            #endregion // ChartParameters

            #region Value Property
            /// <summary>
            /// Returns and sets the value of the Value property.
            /// </summary>
            public double Value
            {
                get { return (double)GetValue(ValueProperty); }
                set
                { 
                    // Once attached, this assignment triggers the heaviest refresh in
                    // OnPropertyChanged, recalculating the axes as well as redrawing.
                    SetValue(ValueProperty, value); 
                }
            }
            #endregion // Value

            #region Label Property
            /// <summary>
            /// Returns and sets the value of the Label property.
            /// </summary>
            public string Label
            {
                get { return (string)GetValue(LabelProperty); }
                set { SetValue(LabelProperty, value); }
            }
            #endregion // Label
            #region Fill Property
            /// <summary>
            /// Returns and sets the value of the Fill property.
            /// </summary>
            public Brush Fill
            {
                get { return (Brush)GetValue(FillProperty); }
                set { SetValue(FillProperty, value); }
            }
            #endregion // Fill
            #region Stroke Property
            /// <summary>
            /// Returns and sets the value of the Stroke property.
            /// </summary>
            public Brush Stroke
            {
                get { return (Brush)GetValue(StrokeProperty); }
                set { SetValue(StrokeProperty, value); }
            }
            #endregion // Stroke
            #region StrokeThickness Property
            /// <summary>
            /// Returns and sets the value of the StrokeThickness property.
            /// </summary>
            public double StrokeThickness
            {
                get { return (double)GetValue(StrokeThicknessProperty); }
                set { SetValue(StrokeThicknessProperty, value); }
            }
            #endregion // StrokeThickness
            #region Style Property
            
            /// <summary>
            /// Returns and sets the value of the Style property.
            /// </summary>
            public Style Style
            {
                get { return (Style)GetValue(StyleProperty); }
                set { SetValue(StyleProperty, value); }
            }
            #endregion //Style
            #region Marker Property
            
            /// <summary>
            /// Returns and sets the value of the Marker property.
            /// </summary>
            public Marker Marker
            {
                get { return (Marker)GetValue(MarkerProperty); }
                set { SetValue(MarkerProperty, value); }
            }
            #endregion //Marker

            #region ToolTip Property
            /// <summary>
            /// Returns and sets the value of the ToolTip property.
            /// </summary>
            public object ToolTip
            {
                get
                { 
                    return this.GetValue(ToolTipProperty); 
                }
                set 
                {
                    this.SetValue(ToolTipProperty, value); 
                }
            }
            #endregion // ToolTip
        #endregion // Public Properties
        #region Internal Properties
          #region ChartControl Internal Property

        /// <summary>
        /// Returns and sets the value of the ChartControl property.
        /// </summary>
        internal XamWebChart ChartControl
        {
              get => this._chartControl;
              set => this._chartControl = value;
        }
            #endregion // ChartControl

            #region Series Internal Property

        /// <summary>
        /// Returns and sets the value of the Series property.
        /// </summary>
        internal Series Series
        {
              get => this._series;
              set => this._series = value;
        }
            #endregion // Series

            #region GridArea Internal Property

        /// <summary>
        /// Returns and sets the value of the GridArea property.
        /// </summary>
        internal GridArea GridArea
        {
              get => this._gridArea;
              set => this._gridArea = value;
        }
            #endregion // GridArea

            #region Data Internal Property

        /// <summary>
        /// Returns and sets the value of the Data property.
        /// </summary>
        internal Dictionary<Type, object> Data
        {
              // Per-type storage, created empty in the constructor; entries are keyed by a Type
              // object.
              get;
              set;
        }
            #endregion // Data

            #region DataBound Internal Property

        /// <summary>
        /// Returns and sets the value of the DataBound property.
        /// </summary>
        internal bool DataBound
        {
              get => this._dataBound;
              set => this._dataBound = value;
        }
            #endregion // DataBound

        #endregion // Internal Properties

        #endregion //Properties

        #region Event Management
        /// <summary>
        /// Central change handler for every registered property. The refresh is scoped to what the
        /// property affects, and every branch does nothing until Series and ChartControl are set
        /// and RefreshEnabled is true.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           DataPoint dataPoint = d as DataPoint;

           if (dataPoint != null)
           {
               // Marker and tooltip affect only the drawn point, so only its layer is redrawn and
               // the legend is left alone.
               if (e.Property == MarkerProperty ||
                   e.Property == ToolTipProperty)
               {
                   if (dataPoint.Series != null && dataPoint.ChartControl != null && dataPoint.ChartControl.RefreshEnabled)
                   {
                       ChartLayerViewer dataPointLayer = dataPoint.ChartControl.GetChartLayer(dataPoint.Series);
                       if (dataPointLayer != null)
                       {
                           dataPointLayer.Refresh();
                       }
                   }
               }
               else if (e.Property == LabelProperty )
               {
                   if (dataPoint.ChartControl != null && dataPoint.Series != null && dataPoint.ChartControl.RefreshEnabled)
                   {
                       ChartLayerViewer dataPointLayer = dataPoint.ChartControl.GetChartLayer(dataPoint.Series);
                       XamWebChart.RefreshAxisPanels(dataPointLayer);
                       if (dataPoint.ChartControl.Legend != null)
                       {
                           dataPoint.ChartControl.Legend.Refresh();
                       }
                   }

               }
               else if (e.Property == ValueProperty)
               {
                   if (dataPoint.ChartControl != null && dataPoint.Series != null && dataPoint.ChartControl.RefreshEnabled)
                   {
                       ChartLayerViewer dataPointLayer = dataPoint.ChartControl.GetChartLayer(dataPoint.Series);
                       XamWebChart.RefreshAxies(dataPointLayer);
                       XamWebChart.RefreshAxisPanels(dataPointLayer);
                       if (dataPointLayer != null)
                       {
                           // RefreshRequired is cleared immediately before the explicit Refresh
                           // call on the layer.
                           dataPointLayer.RefreshRequired = false;
                           dataPointLayer.Refresh();
                       }
                       if (dataPoint.ChartControl.Legend != null)
                       {
                           dataPoint.ChartControl.Legend.Refresh();
                       }
                   }
               }
               else
               {
                   // Remaining properties (Fill, Stroke, StrokeThickness, Style, Animation) change
                   // appearance only, so the layer and the legend are redrawn.
                   if (dataPoint.Series != null && dataPoint.ChartControl != null && dataPoint.ChartControl.RefreshEnabled)
                   {
                       ChartLayerViewer dataPointLayer = dataPoint.ChartControl.GetChartLayer(dataPoint.Series);
                       if (dataPointLayer != null)
                       {
                           dataPointLayer.Refresh();
                       }
                       if (dataPoint.ChartControl.Legend != null)
                       {
                           dataPoint.ChartControl.Legend.Refresh();
                       }
                   }
               }
           }
        }

        /// <summary>
        /// Applies one bound field by name, compared case-insensitively through invariant
        /// upper-casing, so "valuex" and "ValueX" are the same.
        /// </summary>
        internal void SetBindValue( string propertyName, object value )
		{
            string stringVal = value as string;
            bool dateTime = value is DateTime;
			if ( propertyName.ToUpper( System.Globalization.CultureInfo.InvariantCulture ) == "LABEL" && stringVal != null )
			{
				Label = stringVal;
			}
            else if (propertyName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "LABEL" && dateTime)
            {
                return;
            }
            else if (propertyName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "VALUEX" && dateTime)
            {
                SetChartAttributeObject(ChartParameterType.ValueX, value);
            }

            else if (propertyName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TOOLTIP")
            {
                ToolTip = value;
            }
            else
			{
                // Every other value is converted before the name is checked. For example,
                // ("Value", "3.5") sets Value to 3.5 in a culture with a dot separator, and
                // ("High", 7) stores a High parameter of 7.0.
                double val = ConvertDataValue(value);
				switch ( propertyName.ToUpper( System.Globalization.CultureInfo.InvariantCulture ) )
				{
				case "VALUE": 
					Value = val;
					break;
				case "VALUEX": 
					SetChartAttribute( ChartParameterType.ValueX, val );
					break;
				case "VALUEY": 
					SetChartAttribute( ChartParameterType.ValueY, val );
					break;
                case "HIGH":
                    SetChartAttribute(ChartParameterType.High, val);
                    break;
                case "LOW":
                    SetChartAttribute(ChartParameterType.Low, val);
                    break;
                case "OPEN":
                    SetChartAttribute(ChartParameterType.Open, val);
                    break;
                case "CLOSE":
                    SetChartAttribute(ChartParameterType.Close, val);
                    break;
				case "RADIUS": 
					SetChartAttribute( ChartParameterType.Radius, val );
					break;
				case "MIN": 
					SetChartAttribute( ChartParameterType.Min, val );
					break;
				case "MAX": 
					SetChartAttribute( ChartParameterType.Max, val );
					break;
                case "Q1":
                    SetChartAttribute(ChartParameterType.Q1, val);
                    break;
                case "Q2":
                    SetChartAttribute(ChartParameterType.Q2, val);
                    break;
                case "Q3":
                    SetChartAttribute(ChartParameterType.Q3, val);
                    break;
				// Unknown names throw, and so does Label bound to something that is neither a
				// string nor a DateTime, because "LABEL" reaches this switch and has no case.
				default: 
					throw new InvalidOperationException( "Data Binding Error - Wrong Data Point value." );
				}
			}
		}

        /// <summary>
        /// Replace-or-add for a parameter type. Items are first copied into a separate list so the
        /// collection can be modified without enumerating it at the same time. Every existing entry
        /// of the given type is removed before the single new one is added.
        /// </summary>
        private void SetChartAttributeObject( ChartParameterType type, object value )
		{
            List<object> removeParameters = new List<object>();
			foreach (ChartParameter item in this.ChartParameters )
			{
                removeParameters.Add(item);
			}

			for (int i = 0; i < removeParameters.Count; i++)
			{
                if (((ChartParameter)removeParameters[i]).Type == type)
                {
                    this.ChartParameters.Remove((ChartParameter)removeParameters[i]);
                }
			}

			this.ChartParameters.Add( new ChartParameter( type, value ) );
		}

        /// <summary>
        /// Same replace-or-add as SetChartAttributeObject, but it stores a double. After the call,
        /// this type has exactly one entry in the point's collection.
        /// </summary>
        private void SetChartAttribute(ChartParameterType type, double value)
        {
            List<object> removeParameters = new List<object>();
            foreach (ChartParameter item in this.ChartParameters)
            {
                removeParameters.Add(item);
            }

            for (int i = 0; i < removeParameters.Count; i++)
            {
                if (((ChartParameter)removeParameters[i]).Type == type)
                {
                    this.ChartParameters.Remove((ChartParameter)removeParameters[i]);
                }
            }

            this.ChartParameters.Add(new ChartParameter(type, value));
        }
        #endregion //Event Management

        #region Other Methods
        
        #region Internal Methods
		/// <summary>
		/// The first point-level parameter of the requested type wins; without one, the series is
		/// asked for the brush.
		/// </summary>
		internal Brush GetParameterValueBrush( Series series, ChartParameterType type )
		{
			foreach ( ChartParameter param  in this.ChartParameters )
			{
				if ( param.Type == type )
				{
					return param.GetDefaultBrush();
				}
			}

			return series.GetParameterValueBrush( type );
		}

        /// <summary>
        /// Same point-then-series lookup, returning the parameter's default as a bool.
        /// </summary>
        internal bool GetParameterValueBool(Series series, ChartParameterType type)
        {
            foreach (ChartParameter param in this.ChartParameters)
            {
                if (param.Type == type)
                {
                    return param.GetDefaultBool();
                }
            }

            return series.GetParameterValueBool(type);
        }
		/// <summary>
		/// Same point-then-series lookup, returning a double. This is how values stored by
		/// SetChartAttribute, such as High or Q1, are read back.
		/// </summary>
		internal double GetParameterValueDouble( Series series, ChartParameterType type )
		{
			foreach ( ChartParameter param  in this.ChartParameters )
			{
				if ( param.Type == type )
				{
					return param.GetDefaultDouble();
				}
			}

			return series.GetParameterValueDouble( type );
		}

        /// <summary>
        /// Gets the animation value (from point or series).
        /// </summary>
        internal Animation GetParameterValueAnimation(ChartParameterType type)
        {
            foreach (ChartParameter param in this.ChartParameters)
            {
                if (param.Type == type)
                {
                    return param.GetDefaultAnimation();
                }
            }

            // Unlike the other lookups, the fallback goes through the point's own Series property,
            // so it needs Series assigned when the point has no matching parameter.
            return this.Series.GetParameterValueAnimation(type);
        }


        /// <summary>
        /// Checks if value is set (from series or point).
        /// </summary>
        internal bool IsParameterSet(Series series, ChartParameterType type)
        {
            foreach (ChartParameter param in this.ChartParameters)
            {
                if (param.Type == type)
                {
                    return true;
                }
            }

            // True when the point has a parameter of this type, or otherwise when the series
            // reports one.
            return series.IsParameterSet(type);
        }

        /// <summary>
        /// Reports whether a parameter holds a date. The point's own parameter answers if present;
        /// otherwise a blank parameter of the same type gives its default answer, and the series is
        /// not consulted.
        /// </summary>
        internal bool IsDateTimeType(ChartParameterType type)
        {
            bool dateTime = false;
            foreach (ChartParameter param in this.ChartParameters)
            {
                if (param.Type == type)
                {
                    param.GetDefaultDouble(out dateTime);
                    return dateTime;
                }
            }

            ChartParameter NewParm = new ChartParameter();
            NewParm.Type = type;
            NewParm.GetDefaultDouble(out dateTime);
            return dateTime;
          
        }
		/// <summary>
        /// Refreshes the ChartControl's associated Axies and AxisPanels and ChartLayers.
		/// </summary>
		internal void UpdatePoints()
		{
            // Resolves the chart series through the point's Series; when either link is missing,
            // the method does nothing.
            ChartSeries cs = null;
            if (this.Series != null && this.Series.ChartSeries != null)
            {
               cs = this.Series.ChartSeries;
            }
            // A full axis pass runs only when both axes, both axis panels and the layer viewer
            // exist. The axes are recalculated before their panels and the grid are refreshed.
            if (cs != null && cs.AxisX != null && cs.AxisX.AxisPanel != null && cs.AxisY != null && cs.AxisY.AxisPanel != null && cs.ChartLayerViewer != null)
            {            
                    cs.AxisX.Calculate();
                    cs.AxisY.Calculate();                
                    cs.AxisX.AxisPanel.Refresh();
                    cs.AxisY.AxisPanel.Refresh();
                    cs.ChartLayerViewer.RefreshRequired = false;
                    cs.ChartLayerViewer.RefreshGrid();
                                
			}

            // Point positions are updated whenever a layer viewer exists, even if the axis pass
            // above was skipped. RefreshRequired is cleared before UpdatePoints is called.
            if (cs != null && cs.ChartLayerViewer != null)
            {
                cs.ChartLayerViewer.RefreshRequired = false;
                cs.ChartLayerViewer.UpdatePoints();
            }
		}
        #endregion //Internal Methods
        #endregion //Other Methods
    }
}
