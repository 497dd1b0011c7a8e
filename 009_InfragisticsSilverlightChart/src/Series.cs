/*
 * Holds one chart series as dependency properties and keeps the owning chart in step with them.
 * Changes to chart type or axes refresh the whole chart. Appearance changes rebuild only this
 * series' layer and the legend. Changes inside the point or parameter collections redraw the layer
 * in place through UpdateSeries. Points come from the DataPoints collection directly or from
 * DataBind, which turns each DataSource item into a bound point and replaces the collection, so
 * binding also ends in UpdateSeries. Drawing code reads per-series settings back through the
 * GetParameterValue helpers, GetRandomBrush and CreateDoubleAnimation. Until ChartControl is set,
 * changes are only stored and nothing redraws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// A series of data points drawn with one chart type against a pair of axes. Points come from
    /// <see cref="DataPoints"/> or from <see cref="DataSource"/> through <see cref="DataMapping"/>.
    /// </summary>
    public class Series : FrameworkElement
    {
        #region Dependency Properties

        /// <summary>
        /// ChartType, AxisX and AxisY use OnRefreshChanged and refresh the whole chart; the
        /// appearance properties below use OnLayerChanged and rebuild only this series' layer.
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(ChartType), typeof(Series), new PropertyMetadata(ChartType.Column, OnRefreshChanged));
        /// <summary>
        /// The metadata default is null rather than a collection because a reference default would
        /// be shared by every Series; the constructor gives each instance its own collection.
        /// </summary>
        public static readonly DependencyProperty DataPointsProperty = DependencyProperty.Register("DataPoints", typeof(DataPointCollection), typeof(Series), new PropertyMetadata(null, OnDataPointsChanged));
        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register("AxisX", typeof(string), typeof(Series), new PropertyMetadata(string.Empty, OnRefreshChanged));
        public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register("AxisY", typeof(string), typeof(Series), new PropertyMetadata(string.Empty, OnRefreshChanged));
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(Series), new PropertyMetadata(string.Empty, OnLayerChanged));
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnLayerChanged));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnLayerChanged));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Series), new PropertyMetadata(1.0, OnLayerChanged));
        public static readonly DependencyProperty DataPointStyleProperty = DependencyProperty.Register("DataPointStyle", typeof(Style), typeof(Series), new PropertyMetadata(null, OnLayerChanged));
        public static readonly DependencyProperty MarkerProperty = DependencyProperty.Register("Marker", typeof(Marker), typeof(Series), new PropertyMetadata(null, OnLayerChanged));
        public static readonly DependencyProperty AnimationProperty = DependencyProperty.Register("Animation", typeof(Animation), typeof(Series), new PropertyMetadata(null, OnLayerChanged));
        public static readonly DependencyProperty DataPointColorProperty = DependencyProperty.Register("DataPointColor", typeof(DataPointColor), typeof(Series), new PropertyMetadata(DataPointColor.Auto, OnLayerChanged));
        public static readonly DependencyProperty ChartParametersProperty = DependencyProperty.Register("ChartParameters", typeof(ChartParameterCollection), typeof(Series), new PropertyMetadata(null, OnChartParametersChanged));
        public static readonly DependencyProperty ChartTypeAppearanceProperty = DependencyProperty.Register("ChartTypeAppearance", typeof(ChartTypeAppearance), typeof(Series), new PropertyMetadata(null, OnLayerChanged));
        /// <summary>
        /// DataSource and DataMapping share one callback, so changing either of them rebuilds the
        /// bound points through DataBind.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(Series), new PropertyMetadata(null, OnDataSourceChanged));
        public static readonly DependencyProperty DataMappingProperty = DependencyProperty.Register("DataMapping", typeof(string), typeof(Series), new PropertyMetadata(null, OnDataSourceChanged));

        #endregion

        public Series()
        {
            // Setting DataPoints and ChartParameters here runs their change callbacks, which hook
            // the collection events; ChartControl is still null at this point, so UpdateSeries
            // returns at once.
            this.Data = new Dictionary<Type, object>();
            this.DataPoints = new DataPointCollection();
            this.ChartParameters = new ChartParameterCollection();
        }

        #region Properties

        public ChartType ChartType { get { return (ChartType)GetValue(ChartTypeProperty); } set { SetValue(ChartTypeProperty, value); } }
        public DataPointCollection DataPoints { get { return (DataPointCollection)GetValue(DataPointsProperty); } set { SetValue(DataPointsProperty, value); } }
        /// <summary>Gets or sets the name of the X axis; empty uses the primary X axis.</summary>
        public string AxisX { get { return (string)GetValue(AxisXProperty); } set { SetValue(AxisXProperty, value); } }
        /// <summary>Gets or sets the name of the Y axis; empty uses the primary Y axis.</summary>
        public string AxisY { get { return (string)GetValue(AxisYProperty); } set { SetValue(AxisYProperty, value); } }
        /// <summary>Gets or sets the text the legend shows for the series.</summary>
        public string Label { get { return (string)GetValue(LabelProperty); } set { SetValue(LabelProperty, value); } }
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
        public Style DataPointStyle { get { return (Style)GetValue(DataPointStyleProperty); } set { SetValue(DataPointStyleProperty, value); } }
        public Marker Marker { get { return (Marker)GetValue(MarkerProperty); } set { SetValue(MarkerProperty, value); } }
        public Animation Animation { get { return (Animation)GetValue(AnimationProperty); } set { SetValue(AnimationProperty, value); } }
        public DataPointColor DataPointColor { get { return (DataPointColor)GetValue(DataPointColorProperty); } set { SetValue(DataPointColorProperty, value); } }
        public ChartParameterCollection ChartParameters { get { return (ChartParameterCollection)GetValue(ChartParametersProperty); } set { SetValue(ChartParametersProperty, value); } }
        public ChartTypeAppearance ChartTypeAppearance { get { return (ChartTypeAppearance)GetValue(ChartTypeAppearanceProperty); } set { SetValue(ChartTypeAppearanceProperty, value); } }
        /// <summary>Gets or sets the items the data points are made from.</summary>
        public IEnumerable DataSource { get { return (IEnumerable)GetValue(DataSourceProperty); } set { SetValue(DataSourceProperty, value); } }
        /// <summary>
        /// Gets or sets which item property feeds which data point value, as
        /// "Value = Sales; Label = Name" (data point names: Value, Label, ValueX, ValueY, High, Low,
        /// Open, Close, Radius, Min, Max, Q1, Q2, Q3, ToolTip).
        /// </summary>
        public string DataMapping { get { return (string)GetValue(DataMappingProperty); } set { SetValue(DataMappingProperty, value); } }

        private XamWebChart _chartControl;
        internal XamWebChart ChartControl
        {
            get { return _chartControl; }
            // The parameter collection received ChartControl when it was assigned, usually while
            // it was still null, so this setter pushes the new chart down to the current
            // collection.
            set
            {
                _chartControl = value;
                if (ChartParameters != null)
                    ChartParameters.ChartControl = value;
            }
        }
        internal ChartSeries ChartSeries { get; set; }
        internal Dictionary<Type, object> Data { get; set; }

        #endregion

        #region Palette

        /// <summary>
        /// Brush number <paramref name="index"/> of the chart palette, which runs from the chart's
        /// StartPaletteBrush to its EndPaletteBrush over the points (colour from point) or over the
        /// series.
        /// </summary>
        internal Brush GetRandomBrush(int index, bool colorFromPoint)
        {
            // Fallback ends of the palette, used when there is no chart or its palette brushes are
            // not solid colours.
            Color start = Color.FromArgb(255, 230, 191, 2);
            Color end = Color.FromArgb(255, 7, 108, 176);
            // Number of palette steps: the points of this series when colour comes from the point,
            // otherwise the chart's series, or 1 when there is no chart.
            int count = colorFromPoint ? DataPoints.Count : (ChartControl != null ? ChartControl.GetSeries().Count : 1);
            if (ChartControl != null)
            {
                SolidColorBrush s = ChartControl.StartPaletteBrush as SolidColorBrush;
                SolidColorBrush e = ChartControl.EndPaletteBrush as SolidColorBrush;
                if (s != null) start = s.Color;
                if (e != null) end = e.Color;
            }
            // f is the share of the way from start to end, and the index wraps by modulo. With 3
            // steps, index 1 and index 4 both give f = 0.5. A single step always gives f = 0,
            // which is the start colour.
            double f = count == 1 ? 0 : (double)(index % count) / (count - 1);
            // Each channel is interpolated and truncated to a byte: red from 230 to 7 at f = 0.5
            // is 230 - 111.5 = 118.5, stored as 118.
            return new SolidColorBrush(Color.FromArgb(
                (byte)(start.A + (end.A - start.A) * f),
                (byte)(start.R + (end.R - start.R) * f),
                (byte)(start.G + (end.G - start.G) * f),
                (byte)(start.B + (end.B - start.B) * f)));
        }

        #endregion

        #region Chart Parameters

        /// <summary>
        /// Returns null when the series has no parameter collection; the callers treat a null
        /// result as the parameter being absent.
        /// </summary>
        private ChartParameter FindParameter(ChartParameterType type)
        {
            return ChartParameters != null ? ChartParameters[type] : null;
        }

        internal double GetParameterValueDouble(ChartParameterType type)
        {
            // An absent parameter is replaced by a throwaway one with no value, so the caller gets
            // that type's default double instead of a null.
            ChartParameter p = FindParameter(type) ?? new ChartParameter(type, null);
            return p.GetDefaultDouble();
        }

        internal Brush GetParameterValueBrush(ChartParameterType type)
        {
            // Same fallback as for doubles: a missing parameter yields the type's default brush
            // from a temporary parameter.
            ChartParameter p = FindParameter(type) ?? new ChartParameter(type, null);
            return p.GetDefaultBrush();
        }

        internal bool GetParameterValueBool(ChartParameterType type)
        {
            ChartParameter p = FindParameter(type);
            // An absent flag is off; a parameter that is present with no value counts as on.
            return p != null && p.GetDefaultBool();
        }

        internal Animation GetParameterValueAnimation(ChartParameterType type)
        {
            // Absent means no animation at all, not a default one.
            ChartParameter p = FindParameter(type);
            return p != null ? p.GetDefaultAnimation() : null;
        }

        internal bool IsParameterSet(ChartParameterType type)
        {
            // Unlike the GetParameterValue methods, this tells a parameter that is actually
            // present apart from one whose default was supplied.
            return FindParameter(type) != null;
        }

        #endregion

        #region Animation

        /// <summary>
        /// For line and area types the series animation runs point by point: point i of n starts
        /// i/n of the way through and lasts 1/n of it. Other types get null (the whole animation
        /// applies to each point).
        /// </summary>
        internal DoubleAnimation CreateDoubleAnimation(int pointIndex)
        {
            // Null unless the series has an animation with a fixed length and
            // DataPoint.ShouldUseAnimation accepts the series; an Automatic or Forever duration
            // has no TimeSpan.
            Animation animation = this.Animation;
            if (animation == null || !DataPoint.ShouldUseAnimation(this) || !animation.Duration.HasTimeSpan)
                return null;
            // The duration is split into count - 1 steps, with at least 1. With 5 points and 4
            // seconds, each step is 1 second, and point 2 begins 2 seconds after the animation's
            // BeginTime.
            int count = Math.Max(1, DataPoints.Count - 1);
            TimeSpan step = TimeSpan.FromTicks(animation.Duration.TimeSpan.Ticks / count);
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            // Runs from 0 to 1; the stock chart, for one, applies it as a ScaleY factor so the
            // shape grows from nothing to full size.
            doubleAnimation.From = 0.0;
            doubleAnimation.To = 1.0;
            doubleAnimation.BeginTime = animation.BeginTime + TimeSpan.FromTicks(step.Ticks * pointIndex);
            doubleAnimation.Duration = new Duration(step);
            return doubleAnimation;
        }

        #endregion

        #region Updates

        /// <summary>
        /// Redraws the series after its points or parameters changed; while the chart shows an
        /// error (such as a scatter series with no data yet), the whole chart is drawn again.
        /// </summary>
        internal void UpdateSeries()
        {
            // With no chart, or with refresh switched off, changes are kept but nothing redraws.
            if (ChartControl == null || !ChartControl.RefreshEnabled)
                return;
            // After an error the layer lookup is skipped and the full Refresh runs instead, so the
            // chart can rebuild once the data is valid; a series with no layer yet also takes the
            // full path.
            ChartLayerViewer layer = ChartControl.ExceptionOccurred ? null : ChartControl.GetChartLayer(this);
            if (layer == null)
            {
                ChartControl.Refresh();
                return;
            }
            // Axes are recalculated first, because the grid and the shapes are positioned from
            // them.
            XamWebChart.RefreshAxies(layer);
            XamWebChart.RefreshAxisPanels(layer);
            // With RefreshRequired false the layer moves existing shapes instead of recreating
            // them; the drawing code adds a shape only when this flag is set or the point has no
            // shape yet.
            layer.RefreshRequired = false;
            layer.RefreshGrid();
            layer.Refresh();
            // The legend is refreshed last, so it reflects the redrawn series.
            if (ChartControl.Legend != null)
                ChartControl.Legend.Refresh();
        }

        private static void OnRefreshChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Series series = (Series)d;
            // Whole-chart refresh, skipped while the chart is missing or has refresh switched off.
            if (series.ChartControl != null && series.ChartControl.RefreshEnabled)
                series.ChartControl.Refresh();
        }

        private static void OnLayerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Series series = (Series)d;
            // Appearance changes are ignored while the chart is in its error state.
            if (series.ChartControl == null || !series.ChartControl.RefreshEnabled || series.ChartControl.ExceptionOccurred)
                return;
            ChartLayerViewer layer = series.ChartControl.GetChartLayer(series);
            if (layer != null)
            {
                // With RefreshRequired true the layer recreates every shape, so new brushes,
                // styles, markers and animations take effect on all points.
                layer.RefreshRequired = true;
                layer.Refresh();
            }
            // The legend is refreshed even when the series has no layer, since the legend shows
            // Label.
            if (series.ChartControl.Legend != null)
                series.ChartControl.Legend.Refresh();
        }

        private static void OnDataPointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Series series = (Series)d;
            DataPointCollection old = e.OldValue as DataPointCollection;
            DataPointCollection points = e.NewValue as DataPointCollection;
            // Unhooking the old collection stops it from redrawing this series after it has been
            // replaced, for example by DataBind.
            if (old != null)
                old.CollectionChanged -= series.DataPoints_CollectionChanged;
            if (points != null)
            {
                // Each point present at this moment is given its series and chart, and the
                // collection also records its series.
                points.Series = series;
                foreach (DataPoint point in points)
                {
                    point.Series = series;
                    point.ChartControl = series.ChartControl;
                }
                points.CollectionChanged += series.DataPoints_CollectionChanged;
            }
            // Runs for every replacement, including the one that DataBind makes.
            series.UpdateSeries();
        }

        /// <summary>
        /// Any add, remove, move, replace or reset in the collection redraws the series.
        /// </summary>
        private void DataPoints_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateSeries();
        }

        private static void OnChartParametersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Series series = (Series)d;
            ChartParameterCollection old = e.OldValue as ChartParameterCollection;
            ChartParameterCollection parameters = e.NewValue as ChartParameterCollection;
            if (old != null)
                old.CollectionChanged -= series.ChartParameters_CollectionChanged;
            if (parameters != null)
            {
                // The collection gets the chart known at this moment; the ChartControl setter
                // updates it later.
                parameters.ChartControl = series.ChartControl;
                parameters.Owner = series;
                parameters.CollectionChanged += series.ChartParameters_CollectionChanged;
            }
            series.UpdateSeries();
        }

        private void ChartParameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateSeries();
        }

        #endregion

        #region Data Binding

        /// <summary>
        /// The source whose CollectionChanged is hooked, kept so the handler can be removed when
        /// DataSource or DataMapping changes.
        /// </summary>
        private INotifyCollectionChanged _boundSource;

        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Series)d).DataBind();
        }

        /// <summary>
        /// Replaces the bound data points with one point per item of DataSource, each value read
        /// from the item property that DataMapping names and set through DataPoint.SetBindValue.
        /// Points added by hand stay. The points follow later changes of an observable source.
        /// </summary>
        internal void DataBind()
        {
            // The handler is moved from the previous source to the current one before rebuilding,
            // so each rebind leaves one subscription even when the same source is set again.
            if (_boundSource != null)
                _boundSource.CollectionChanged -= DataSource_CollectionChanged;
            _boundSource = DataSource as INotifyCollectionChanged;
            if (_boundSource != null)
                _boundSource.CollectionChanged += DataSource_CollectionChanged;

            // Points not created by binding are kept first, in their order, and the bound points
            // follow them.
            List<DataPoint> points = new List<DataPoint>();
            foreach (DataPoint point in DataPoints)
                if (!point.DataBound)
                    points.Add(point);

            // With a null DataSource, only the hand-added points remain.
            if (DataSource != null)
            {
                // The mapping is parsed once and then applied to every item.
                List<KeyValuePair<string, string>> mapping = ParseMapping(DataMapping);
                foreach (object item in DataSource)
                {
                    DataPoint point = new DataPoint();
                    point.DataBound = true;
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                    if (mapping.Count == 0)
                    {
                        // Without a mapping a plain number is the point's value.
                        point.SetBindValue("Value", item);
                    }
                    foreach (KeyValuePair<string, string> map in mapping)
                    {
                        // Find with ignoreCase true matches "sales" to a Sales property. A name
                        // that matches no property throws, which stops the whole bind before
                        // DataPoints is replaced.
                        PropertyDescriptor property = properties.Find(map.Value, true);
                        if (property == null)
                            throw new InvalidOperationException("Data Binding Error - Wrong Data Point value.");
                        point.SetBindValue(map.Key, property.GetValue(item));
                    }
                    points.Add(point);
                }
            }

            // A fresh collection is assigned rather than the old one edited, so
            // OnDataPointsChanged moves the event hook and calls UpdateSeries once.
            DataPointCollection collection = new DataPointCollection();
            foreach (DataPoint point in points)
                collection.Add(point);
            DataPoints = collection;
        }

        private void DataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every change to an observable source rebuilds all bound points, not just the items
            // that changed.
            DataBind();
        }

        /// <summary>Splits "Value = Sales; Label = Name" into (Value, Sales), (Label, Name).</summary>
        private static List<KeyValuePair<string, string>> ParseMapping(string mapping)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            // A null or empty mapping gives an empty list, which DataBind reads as one plain value
            // per item.
            if (string.IsNullOrEmpty(mapping))
                return result;
            foreach (string part in mapping.Split(';'))
            {
                // Pieces without exactly one '=' or with an empty name are skipped. "Value =
                // Sales;" yields one pair, because the empty piece after ';' splits into one part.
                // "A = B = C" is dropped, while "Value =" is kept with an empty property name.
                string[] pair = part.Split('=');
                if (pair.Length != 2 || pair[0].Trim().Length == 0)
                    continue;
                result.Add(new KeyValuePair<string, string>(pair[0].Trim(), pair[1].Trim()));
            }
            return result;
        }

        #endregion
    }
}
