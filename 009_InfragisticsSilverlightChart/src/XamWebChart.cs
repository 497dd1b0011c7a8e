using System;
using System.Text;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Markup;

using Infragistics.Silverlight.Controls.DataVisualization.Primitives;
using Infragistics.Silverlight.Copyright;
using Infragistics.Silverlight.Utilities;
using Infragistics.Silverlight.Chart.AutomationPeers;
using Infragistics.Silverlight.Chart.Utility;

namespace Infragistics.Silverlight.Chart
{
    [TemplatePart(Name = CHART_elementCaptionName, Type = typeof(Panel))]
    [TemplatePart(Name = CHART_elementLegendName, Type = typeof(Panel))]
    [TemplatePart(Name = CHART_elementRootName, Type = typeof(Panel))]
    [TemplatePart(Name = CHART_elementSceneName, Type = typeof(Panel))]
    public class XamWebChart : Control
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the XamWebChart.Series dependency property.
        /// </summary>
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register("Series", typeof(SeriesCollection),
            typeof(XamWebChart), new System.Windows.PropertyMetadata(
                null,
                new PropertyChangedCallback(OnSeriesChanged)));
        /// <summary>
        /// Identifies the XamWebChart.Axes dependency property.
        /// </summary>
        public static readonly DependencyProperty AxesProperty =
            DependencyProperty.Register("Axes", typeof(AxisCollection),
            typeof(XamWebChart), new System.Windows.PropertyMetadata(
                null,
                new PropertyChangedCallback(OnAxesChanged)));
        /// <summary>
        /// Identifies the XamWebChart.Caption dependency property.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(Caption),
            typeof(XamWebChart),
            new System.Windows.PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Identifies the XamWebChart.Scene dependency property.
        /// </summary>
        public static readonly DependencyProperty SceneProperty =
            DependencyProperty.Register("Scene", typeof(Scene),
            typeof(XamWebChart),
            new System.Windows.PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Identifies the XamWebChart.Legend dependency property.
        /// </summary>
        public static readonly DependencyProperty LegendProperty =
            DependencyProperty.Register("Legend", typeof(Legend),
            typeof(XamWebChart), new System.Windows.PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Identifies the XamWebChart.RefreshEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty RefreshEnabledProperty =
            DependencyProperty.Register("RefreshEnabled", typeof(bool),
            typeof(XamWebChart),
            new System.Windows.PropertyMetadata(true, new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Identifies the XamWebChart.StartPaletteBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty StartPaletteBrushProperty =
            DependencyProperty.Register("StartPaletteBrush", typeof(Brush),
            typeof(XamWebChart), new System.Windows.PropertyMetadata(
                new SolidColorBrush(Color.FromArgb(255, 230, 191, 2)),
                new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Identifies the XamWebChart.EndPaletteBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty EndPaletteBrushProperty =
            DependencyProperty.Register("EndPaletteBrush", typeof(Brush),
            typeof(XamWebChart), new System.Windows.PropertyMetadata(
                new SolidColorBrush(Color.FromArgb(255, 7, 108, 176)),
                new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Identifies the XamWebChart.ZoomRectangle dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomRectangleProperty =
            DependencyProperty.Register("ZoomRectangle", typeof(ZoomRectangle),
            typeof(XamWebChart),
            new System.Windows.PropertyMetadata(new ZoomRectangle(), new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// Identifies the XamWebChart.Crosshairs dependency property.
        /// </summary>
        public static readonly DependencyProperty CrosshairsProperty =
            DependencyProperty.Register("Crosshairs", typeof(Crosshairs),
            typeof(XamWebChart),
            new System.Windows.PropertyMetadata(null, new PropertyChangedCallback(OnCrosshairsChanged)));
        private static readonly DependencyProperty InternalStyleProperty =
            DependencyProperty.Register("InternalStyle", typeof(Style),
            typeof(XamWebChart), new System.Windows.PropertyMetadata(
                null,
                new PropertyChangedCallback(OnInternalStyleChanged)));
        #endregion


        #region Members

        //Templates
        /// <summary>
        /// Identifies the RootElement template part.
        /// </summary>
        private const string CHART_elementRootName = "RootElement";
        /// <summary>
        /// Identifies the SceneElement template part.
        /// </summary>
        private const string CHART_elementSceneName = "ScenePanel";
        /// <summary>
        /// Identifies the LegendElement template part.
        /// </summary>
        private const string CHART_elementLegendName = "LegendPanel";
        /// <summary>
        /// Identifies the CaptionElement template part.
        /// </summary>
        private const string CHART_elementCaptionName = "CaptionPanel";

        private Panel _rootElement;
        /// <summary>
        /// Gets and within the class sets the Root element.
        /// </summary>
        private Panel RootElement
        {
            get { return _rootElement; }
            set { _rootElement = value; }
        }

        private Panel _captionPanel;
        /// <summary>
        /// Gets and within the class sets the Caption element.
        /// </summary>
        private Panel CaptionPanel
        {
            get { return _captionPanel; }
            set { _captionPanel = value; }
        }
        private Panel _scenePanell;
        /// <summary>
        /// Gets and within the class sets the Scene element.
        /// </summary>
        private Panel ScenePanel
        {
            get { return _scenePanell; }
            set { _scenePanell = value; }
        }
        private Panel _legendPanel;
        /// <summary>
        /// Gets and within the class sets the Legend element.
        /// </summary>
        private Panel LegendPanel
        {
            get { return _legendPanel; }
            set { _legendPanel = value; }
        }
        private Canvas _errorCanvas;
        /// <summary>
        /// Gets and within the class sets the ErrorCanvas element.
        /// </summary>
        private Canvas ErrorCanvas
        {
            get { return _errorCanvas; }
            set { _errorCanvas = value; }
        }

        private bool _isAnimationEnabled = true;
        internal bool IsAnimationEnabled
        {
            get { return _isAnimationEnabled; }
            set { _isAnimationEnabled = value; }
        }

        private bool _exceptionOccurred;
        internal bool ExceptionOccurred
        {
            get { return _exceptionOccurred; }
            set { _exceptionOccurred = value; }
        }

        private Axis _defaultXAxis = new Axis() { AxisType = AxisType.PrimaryX, IsDefaultAxis = true };
        internal Axis DefaultXAxis
        {
            get { return _defaultXAxis; }
            set { _defaultXAxis = value; }
        }
        private Axis _defaultYAxis = new Axis() { AxisType = AxisType.PrimaryY, IsDefaultAxis = true };
        internal Axis DefaultYAxis
        {
            get { return _defaultYAxis; }
            set { _defaultYAxis = value; }
        }    
    

        private bool _suspendChartUpdates;
        private bool SuspendChartUpdates
        {
            get { return _suspendChartUpdates; }
            set { _suspendChartUpdates = value; }
        }

        private static bool? _isInDesignMode;
        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the XamWebChart.Series property.
        /// </summary>
        public SeriesCollection Series
        {
            get { return (SeriesCollection)base.GetValue(SeriesProperty); }
            set { base.SetValue(SeriesProperty, value); }
        }
        private static void OnSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamWebChart)d).OnSeriesChanged((SeriesCollection)e.OldValue,
                (SeriesCollection)e.NewValue);
        }
        private void OnSeriesChanged(SeriesCollection oldValue, SeriesCollection newValue)
        {
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(Series_CollectionChanged);

            }
            if (newValue != null)
            {
                newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(Series_CollectionChanged);
            }
            Refresh(false);
        }
        internal SeriesCollection GetSeries()
        {
            if (Series != null)
            {
                return Series;
            }
            else
                return new SeriesCollection();
        }

        /// <summary>
        /// Gets or sets the XamWebChart.Axes property.
        /// </summary>
        public AxisCollection Axes
        {
            get { return (AxisCollection)base.GetValue(AxesProperty); }
            set { base.SetValue(AxesProperty, value); }
        }
        private static void OnAxesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamWebChart)d).OnAxesChanged((AxisCollection)e.OldValue,
                (AxisCollection)e.NewValue);
        }
        private void OnAxesChanged(AxisCollection oldValue, AxisCollection newValue)
        {
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(Axes_CollectionChanged);
            }
            if (newValue != null)
            {
                newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(Axes_CollectionChanged);
                AxesChanged = true;
            }
            else
            {
                Axes = new AxisCollection() { ChartControl = this };
                AxesChanged = false;
            }
            Refresh(false);
        }

        /// <summary>
        /// Gets or sets the XamWebChart.Caption property.
        /// </summary>
        public Caption Caption
        {
            get { return (Caption)base.GetValue(CaptionProperty); }
            set { base.SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the XamWebChart.Scene property.
        /// </summary>
        public Scene Scene
        {
            get { return base.GetValue(SceneProperty) as Scene; }
            set { base.SetValue(SceneProperty, value); }
        }

        /// <summary>
        /// Gets or sets the XamWebChart.Legend property.
        /// </summary>
        public Legend Legend
        {
            get { return (Legend)base.GetValue(LegendProperty); }
            set { base.SetValue(LegendProperty, value); }
        }

        /// <summary>
        /// Gets or sets the XamWebChart.RefreshEnabled property.
        /// </summary>
        public bool RefreshEnabled
        {
            get { return (bool)base.GetValue(RefreshEnabledProperty); }
            set { base.SetValue(RefreshEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the XamWebChart.StartPaletteBrush property.
        /// </summary>
        public Brush StartPaletteBrush
        {
            get { return base.GetValue(StartPaletteBrushProperty) as Brush; }
            set { base.SetValue(StartPaletteBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the XamWebChart.EndPaletteBrush property.
        /// </summary>
        public Brush EndPaletteBrush
        {
            get { return base.GetValue(EndPaletteBrushProperty) as Brush; }
            set { base.SetValue(EndPaletteBrushProperty, value); }
        }


        /// <summary>
        /// Gets or sets the XamWebChart.ZoomRectangle property.
        /// </summary>
        public ZoomRectangle ZoomRectangle
        {
            get { return (ZoomRectangle)base.GetValue(ZoomRectangleProperty); }
            set { base.SetValue(ZoomRectangleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the XamWebChart.Crosshairs property.
        /// </summary>
        public Crosshairs Crosshairs
        {
            get { return (Crosshairs)base.GetValue(CrosshairsProperty); }
            set { base.SetValue(CrosshairsProperty, value); }
        }
        private static void OnCrosshairsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamWebChart)d).OnCrosshairsChanged((Crosshairs)e.OldValue,
                (Crosshairs)e.NewValue);
        }
        private void OnCrosshairsChanged(Crosshairs oldValue, Crosshairs newValue)
        {
            if (Scene != null && Scene.GridArea != null)
            {
                if (newValue == null)
                {
                    if (oldValue != null)
                    {
                        oldValue.Hide();
                    }
                    return;
                }
                newValue.GridArea = Scene.GridArea;
                newValue.SetupCrosshairSizes();
                if (oldValue != null)
                {
                    oldValue.Hide();
                    newValue.UpdateByCursor(new Point(oldValue.ScreenX, oldValue.ScreenY));
                }
                newValue.Show();
            }

        }

        private bool _axesChanged = false;
        /// <summary>
        /// Gets or sets the XamWebChart.AxesChanged property.
        /// </summary>
        public bool AxesChanged
        {
            get { return _axesChanged; }
            set { _axesChanged = value; }
        }
     
        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the XamWebChart class.
        /// </summary>
        public XamWebChart()
        {
            base.DefaultStyleKey = typeof(XamWebChart);
            this.Series = new SeriesCollection();
            this.Axes = new AxisCollection() { ChartControl = this };
            this.AxesChanged = false;
            this.Scene = new Scene();
            this.SizeChanged += new SizeChangedEventHandler(XamWebChart_SizeChanged);
            this.Crosshairs = new Crosshairs();

            try
            {
                TrialHelper.SetWatermark(this);
            }
            catch { }

        }
        #endregion


        #region Methods
        /// <summary>
        /// Overridden. Called by the parent framework element's arrange logic 
        /// to position this element and determine its final size.
        /// </summary>
        /// <param name="finalSize">The final area provided by the parent.</param>
        /// <returns>The actual size used by this element.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            return base.ArrangeOverride(finalSize);
        }
        /// <summary>
        /// Overridden. Called by the parent framework element's 
        /// measure logic to determine the desired size of this element.
        /// </summary>
        /// <param name="availableSize">The available size provided by the parent.</param>
        /// <returns>The desired size of this element in layout.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            base.MeasureOverride(availableSize);
            if (double.IsInfinity(availableSize.Width) && double.IsInfinity(availableSize.Height))
            {
                availableSize.Width = 400;
                availableSize.Height = 300;
            }
            else if (double.IsInfinity(availableSize.Width))
            {
                availableSize.Width = Math.Min(400, availableSize.Width = availableSize.Height * 1.3);
            }
            else if (double.IsInfinity(availableSize.Height))
            {
                availableSize.Height = Math.Min(300, availableSize.Width * 3 / 4);
            }
            return availableSize;
        }
        /// <summary>
        /// Returns a XamWebChartAutomationPeer for use by the 
        /// Silverlight automation infrastructure. 
        /// </summary>
        /// <returns>A AutomationPeer subclass.</returns>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new XamWebChartAutomationPeer(this);
        }
        public override void OnApplyTemplate()
        {
#if !SILVERLIGHT || WIN8
            base.OnApplyTemplate();
#endif
            //get the template parts
            this.RootElement = this.GetTemplateChild(CHART_elementRootName) as Panel;
            this.ScenePanel = this.GetTemplateChild(CHART_elementSceneName) as Panel;
            this.LegendPanel = this.GetTemplateChild(CHART_elementLegendName) as Panel;
            this.CaptionPanel = this.GetTemplateChild(CHART_elementCaptionName) as Panel;
            DrawChart();
            this.SetBinding(InternalStyleProperty, new System.Windows.Data.Binding("Style") { Source = this });
        }
        private void DrawChart()
        {
            try
            {
                this.SuspendChartUpdates = true;
                this.ClearChartWarnings();
                if (ActualHeight <= 0 || ActualWidth <= 0 || RootElement == null)
                {
                    return; 
                }
                bool isInDesignMode = GetIsInDesignMode();
                if (isInDesignMode && this.Series != null && this.Series.Count == 0)
                {
                    Series firstSeries = new Series() { ChartType = ChartType.Column };
                    firstSeries.DataPoints.Add(new DataPoint() { Value = 4 });
                    firstSeries.DataPoints.Add(new DataPoint() { Value = 7 });
                    firstSeries.DataPoints.Add(new DataPoint() { Value = 15 });
                    firstSeries.DataPoints.Add(new DataPoint() { Value = 6 });
                    Series secondSeries = new Series() { ChartType = ChartType.Column };
                    secondSeries.DataPoints.Add(new DataPoint() { Value = 8 });
                    secondSeries.DataPoints.Add(new DataPoint() { Value = 5 });
                    secondSeries.DataPoints.Add(new DataPoint() { Value = 12 });
                    secondSeries.DataPoints.Add(new DataPoint() { Value = 8 });
                    this.Series.Add(firstSeries);
                    this.Series.Add(secondSeries);

                }
                foreach (Series eachSeries in this.GetSeries())
                {
                    eachSeries.ChartControl = this;
                    if (eachSeries.Parent == null)
                    {
                        RootElement.Children.Add(eachSeries);
                    }
                }
                foreach (Axis eachAxis in this.Axes)
                {
                    eachAxis.ChartControl = this;
                }

                if (Legend == null)
                {
                    Legend = new Legend();
                }
                if (this.Caption != null)
                {

                    this.Caption.ChartControl = this;
                    Size size = Infragistics.Silverlight.Utilities.Platform.GetStringSizePixels(
                      this.Caption.Text, this.Caption.FontFamily, this.Caption.FontSize, this.Caption.FontStretch, this.Caption.FontStyle, this.Caption.FontWeight);
                    this.Caption.Height = Math.Max(size.Height, 20);
                    this.Caption.Width = ActualWidth;

                    if (!CaptionPanel.Children.Contains(this.Caption))
                    {
                        ClearParent(this.Caption);
                        CaptionPanel.Children.Add(Caption);
                    }
                    this.Caption.Refresh();

                }
                Scene.ChartControl = this;
                this.Legend.ChartControl = this;
                if (LegendPanel != null && !this.LegendPanel.Children.Contains(this.Legend))
                {
                    ClearParent(this.Legend);
                    this.LegendPanel.Children.Clear();
                    this.LegendPanel.Children.Add(this.Legend);
                }
                if (!ScenePanel.Children.Contains(Scene))
                {
                    ClearParent(Scene);
                    ScenePanel.Children.Add(Scene);
                }                    
                if (this.Scene.RefreshRequired)
                {
                    Scene.Refresh();
                }
                else
                {
                    Scene.Update();
                }
                Legend.Refresh();

                
                ScenePanel.SizeChanged += new SizeChangedEventHandler(ScenePanel_SizeChanged);

                if (!RootElement.Children.Contains(ScenePanel))
                {
                    ClearParent(ScenePanel);
                    RootElement.Children.Add(ScenePanel);
                }

                if (!RootElement.Children.Contains(LegendPanel))
                {
                    ClearParent(LegendPanel);
                    RootElement.Children.Add(LegendPanel);
                }
                if (!RootElement.Children.Contains(CaptionPanel))
                {
                    ClearParent(CaptionPanel);
                    RootElement.Children.Add(CaptionPanel);
                }

            }
            catch (Exception ex)
            {
                this.ErrorMessage(ex);
            }
            finally
            {
                SuspendChartUpdates = false;
            }
        }

        private void ScenePanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

       
        internal bool IsSceneType(SceneType type)
        {
            return Scene.isSceneType(type);
        }
        internal ChartType[] GetChartTypes()
        {
            if (this.Series == null)
            {
                return new ChartType[] { };
            }

            SeriesCollection collection = GetSeries();
            List<ChartType> list = new List<ChartType>();
            foreach (Series s in collection)
            {
                bool alreadyAdded = false;
                foreach (ChartType chartType in list)
                {
                    if (chartType == s.ChartType)
                    {
                        alreadyAdded = true;
                    }
                }
                if (!alreadyAdded)
                {
                    list.Add(s.ChartType);
                }
            }
            ChartType[] result = new ChartType[list.Count];
            int index = 0;
            foreach (ChartType chartType in list)
            {
                result[index] = chartType;
                index++;
            }
            return result;
        }
        internal bool IsAxisChart()
        {
            if (this.Series == null || this.Series.Count == 0)
            {
                return false;
            }
            if (Series[0].ChartType == ChartType.Pie ||
                Series[0].ChartType == ChartType.Doughnut ||
                Series[0].ChartType == ChartType.Funnel)
            {
                return false;
            }
            return true;
        }
        internal double[][] GetData()
        {
            SeriesCollection collection = GetSeries();
            double[][] data = new double[collection.Count][];
            for (int i = 0; i < collection.Count; i++)
            {
                data[i] = new double[collection[i].DataPoints.Count];
                for (int j = 0; j < collection[i].DataPoints.Count; j++)
                {
                    data[i][j] = collection[i].DataPoints[j].Value;
                }
            }
            return data;
        }
        internal Axis GetAxis(string axisName, AxisType axisType)
        {
            Axis firstAxis = null;
            Axis secondAxis = null;
            foreach (Axis axis in Axes)
            {
                if ((axis.Name.Equals(axisName) && !string.IsNullOrEmpty(axisName)) ||
                    (axis.Name.Equals(axisName) && axis.AxisType == axisType))
                {
                    return axis;
                }
                if (axisType == AxisType.PrimaryX)
                {
                    if (axis.AxisType == AxisType.PrimaryX)
                    {
                        firstAxis = axis;
                    }
                    if (axis.AxisType == AxisType.SecondaryX)
                    {
                        secondAxis = axis;
                    }
                }
                else
                {
                    if (axis.AxisType == AxisType.PrimaryY)
                    {
                        firstAxis = axis;
                    }
                    if (axis.AxisType == AxisType.SecondaryY)
                    {
                        secondAxis = axis;
                    }
                }
            }
            if (firstAxis != null)
            {
                return firstAxis;
            }
            else
            {
                return secondAxis;
            }
        }
        internal bool IsAxisValid(Axis axis)
        {
            int count = 0;
            foreach (Axis currAxis in Axes)
            {
                if (currAxis.AxisType == axis.AxisType)
                {
                    count++;
                }
            }
            if (count > 1)
            {
                return false;
            }
            return true;
        }
        internal ChartLayerViewer GetChartLayer(Series series)
        {
            if (Scene != null && Scene.GridArea != null)
            {
                GridArea area = Scene.GridArea;
                foreach (ChartLayerViewer layer in area.ChartLayers)
                {
                    if (layer.Series.Contains(series))
                    {
                        return layer;
                    }
                }
            }
            return null;
        }
        internal List<ChartLayerViewer> GetChartLayers(Axis axis)
        {
            List<ChartLayerViewer> layers = new List<ChartLayerViewer>();
            if (Scene == null || Scene.GridArea == null || Scene.GridArea.ChartLayers == null)
            {
                return null;
            }
            foreach (ChartLayerViewer layer in Scene.GridArea.ChartLayers)
            {
                if (layer.AxisX == axis || layer.AxisY == axis)
                {
                    layers.Add(layer);
                }
            }
            return layers;



        }
        internal static void ClearPanel(Panel panel)
        {
            if (panel != null)
            {
                panel.Children.Clear();
                ClearParent(panel);
            }
        }
        internal static void ClearParent(FrameworkElement element)
        {
            if (element != null && element.Parent != null)
            {
                Panel panel = element.Parent as Panel;
                if (panel != null)
                {
                    if (panel.Children.Contains(element))
                    {
                        panel.Children.Remove(element);
                    }
                }
            }
        }
        internal static void SetStyle(Control target, Control source)
        {
            if (source.Template != null)
            {
                target.Template = source.Template;
            }
            else if (source.Style != null)
            {
                target.Style = source.Style;
            }
        }
        internal static void SetStyle(Control target, Style style)
        {
            if (style != null && target.Style == null)
            {
                target.Style = style;
            }
        }

        private void Axes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.AxesChanged = true;
        }
        private void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Scene == null)
            {
                return;
            }
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    break;
                case NotifyCollectionChangedAction.Replace:
                    if (e.OldItems != null)
                    {
                        foreach (object eachSeries in e.OldItems)
                        {
                            Series series = (Series)eachSeries;
                            if (RootElement != null && RootElement.Children.Contains(series))
                            {
                                RootElement.Children.Remove(series);
                            }
                        }

                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (object eachSeries in e.OldItems)
                        {
                            Series series = (Series)eachSeries;
                            if (RootElement != null && RootElement.Children.Contains(series))
                            {
                                RootElement.Children.Remove(series);
                            }
                            ChartLayerViewer layerWithSeries = GetChartLayer(series);
                            series.ChartSeries = null;
                            if (layerWithSeries != null)
                            {
                                layerWithSeries.Series.Remove(series);
                                if (RefreshEnabled)
                                {
                                    Scene.Refresh();
                                }
                            }
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    {
                        if (RootElement != null)
                        {
                            for (int i = RootElement.Children.Count - 1; i >= 0; i--)
                            {
                                Series series = RootElement.Children[i] as Series;
                                if (series != null)
                                {
                                    RootElement.Children.Remove(series);
                                }
                            }
                        }
                        break;
                    }
            }
            if (!this.RefreshEnabled)
            {
                return;
            }
            if (IsDisplayingError())
            {
                Refresh();
            }
            switch (e.Action)
            {

                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    foreach (object eachSeries in e.NewItems)
                    {
                        Series series = (Series)eachSeries;
                        series.ChartControl = this;
                        if (series.Parent == null && RootElement != null)
                        {
                            RootElement.Children.Add(series);
                        }
                        foreach (ChartParameter param in series.ChartParameters)
                        {
                            param.Owner = series;
                            param.ChartControl = this;
                        }
                        foreach (DataPoint datapoint in series.DataPoints)
                        {
                            datapoint.ChartControl = series.ChartControl;
                            datapoint.Series = series;
                            foreach (ChartParameter param in datapoint.ChartParameters)
                            {
                                param.Owner = datapoint;
                                param.ChartControl = this;
                            }
                        }
                        Scene.Refresh();
                    }
                    if (Legend != null)
                    {
                        Legend.Refresh();
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (Legend != null)
                    {
                        Legend.Refresh(true);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    Scene.Refresh();
                    if (Legend != null)
                    {
                        Legend.Refresh(true);
                    }
                    break;
            }
        }

        private bool IsDisplayingError()
        {
            return RootElement != null &&
                ErrorCanvas != null &&
                RootElement.Children.Contains(this.ErrorCanvas);
        }

        private void XamWebChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DrawChart();
        }
        public void Refresh()
        {
            Refresh(true);
        }
        public void Refresh(bool forceRepaint)
        {
            if (Scene != null)
            {
                Scene.RefreshRequired = forceRepaint;
            }
            DrawChart();
        }
        internal void ClearRootElement()
        {
            if (this.RootElement != null)
            {
                this.RootElement.Children.Clear();
            }
        }
        internal static void RefreshAxisPanels(ChartLayerViewer layer)
        {
            if (layer != null)
            {
                if (layer.AxisX != null && layer.AxisX.AxisPanel != null)
                {
                    layer.AxisX.AxisPanel.Refresh();
                }
                if (layer.AxisY != null && layer.AxisY.AxisPanel != null)
                {
                    layer.AxisY.AxisPanel.Refresh();
                }
            }
        }
        internal static void RefreshAxies(ChartLayerViewer layer)
        {
            if (layer != null)
            {
                if (layer.AxisX != null)
                {
                    layer.AxisX.Calculate();
                }
                if (layer.AxisY != null)
                {
                    layer.AxisY.Calculate();
                }
            }
        }
        internal static void ApplyTransform(UIElement uiElement, Transform transform)
        {
            if (uiElement.RenderTransform == null)
            {
                uiElement.RenderTransform = transform;
            }
            else
            {
                TransformGroup group;
                if (uiElement.RenderTransform is TransformGroup)
                {
                    group = (TransformGroup)uiElement.RenderTransform;
                    group.Children.Add(transform);
                }
                else
                {
                    group = new TransformGroup();
                    group.Children.Add(uiElement.RenderTransform);
                    group.Children.Add(transform);
                    uiElement.RenderTransform = group;
                }
            }
        }
        internal void ErrorMessage(Exception e )
        {
            ExceptionOccurred = true;
            if (RootElement != null)
            {
                RootElement.Children.Clear();
                Border border = new Border();
                border.BorderBrush = new SolidColorBrush(Colors.Red);
                border.Background = new SolidColorBrush(Colors.White);
                border.CornerRadius = new CornerRadius(6);
                border.BorderThickness = new Thickness(1);
                ErrorCanvas = new Canvas();
                ErrorCanvas.Background = new SolidColorBrush(Colors.Yellow);
                TextBlock textblock = new TextBlock();
                textblock.TextWrapping = TextWrapping.Wrap;
                textblock.Width = ActualWidth;
                textblock.Height = ActualHeight;
                textblock.Foreground = new SolidColorBrush(Colors.Black);
                textblock.FontWeight = FontWeights.Bold;
                textblock.FontSize = 14;
                textblock.Text = SR.GetString("WarningString") + e.Message;
                border.Child = textblock;
                ErrorCanvas.Children.Add(border);
                RootElement.Children.Add(ErrorCanvas);
            }
        }
        internal void ClearChartWarnings()
        {
            ExceptionOccurred = false;
            if (RootElement != null && RootElement.Children.Contains(ErrorCanvas))
            {
                RootElement.Children.Remove(ErrorCanvas);
            }
        }
        #endregion

        #region Events

        internal void RaiseDataItemMouseEnterEvent(object sender, DataItemMouseEventArgs e)
        {
            OnDataItemMouseEnter(e);
        }

        internal void RaiseDataItemMouseLeaveEvent(object sender, DataItemMouseEventArgs e)
        {
            OnDataItemMouseLeave(e);
        }

        internal void RaiseDataItemMouseLeftButtonDownEvent(object sender, DataItemMouseEventArgs e)
        {
            OnDataItemMouseLeftButtonDown(e);
        }

        internal void RaiseDataItemMouseLeftButtonUpEvent(object sender, DataItemMouseEventArgs e)
        {
            OnDataItemMouseLeftButtonUp(e);
        }

        internal void RaiseDataItemMouseMoveEvent(object sender, DataItemMouseEventArgs e)
        {
            OnDataItemMouseMove(e);
        }

        internal void RaiseLabelAddingEvent(object sender, LabelAddingEventArgs e)
        {
            OnLabelAdding(e);
        }
        
        #endregion

        #region DataItemMouseEnter

        /// <summary>
        /// Occurs when a Series mouse enter event occurs.
        /// </summary>
        public event EventHandler<DataItemMouseEventArgs> DataItemMouseEnter;

        /// <summary>
        /// Raises the DataItemMouseEnter event.
        /// </summary>
        protected virtual void OnDataItemMouseEnter(DataItemMouseEventArgs e)
        {
            if (DataItemMouseEnter != null)
            {
                DataItemMouseEnter(this, e);
            }
        }

        #endregion
        #region DataItemMouseLeave

        /// <summary>
        /// Occurs when a Series mouse leave event occurs.
        /// </summary>
        public event EventHandler<DataItemMouseEventArgs> DataItemMouseLeave;

        /// <summary>
        /// Raises the DataItemMouseLeave event.
        /// </summary>
        protected virtual void OnDataItemMouseLeave(DataItemMouseEventArgs e)
        {
            if (DataItemMouseLeave != null)
            {
                DataItemMouseLeave(this, e);
            }
        }

        #endregion
        #region DataItemMouseMove

        /// <summary>
        /// Occurs when a Series mouse move event occurs.
        /// </summary>
        public event EventHandler<DataItemMouseEventArgs> DataItemMouseMove;

        /// <summary>
        /// Raises the DataItemMouseMove event.
        /// </summary>
        protected virtual void OnDataItemMouseMove(DataItemMouseEventArgs e)
        {
            if (DataItemMouseMove != null)
            {
                DataItemMouseMove(this, e);
            }
        }

        #endregion
        #region DataItemMouseLeftButtonDown

        /// <summary>
        /// Occurs when a Series mouse left button down event occurs.
        /// </summary>
        public event EventHandler<DataItemMouseEventArgs> DataItemMouseLeftButtonDown;

        /// <summary>
        /// Raises the DataItemMouseLeftButtonDown event.
        /// </summary>
        protected virtual void OnDataItemMouseLeftButtonDown(DataItemMouseEventArgs e)
        {
            if (DataItemMouseLeftButtonDown != null)
            {
                DataItemMouseLeftButtonDown(this, e);
            }
        }

        #endregion
        #region DataItemMouseLeftButtonUp

        /// <summary>
        /// Occurs when a Series mouse left button up event occurs.
        /// </summary>
        public event EventHandler<DataItemMouseEventArgs> DataItemMouseLeftButtonUp;

        /// <summary>
        /// Raises the DataItemMouseLeftButtonUp event.
        /// </summary>
        protected virtual void OnDataItemMouseLeftButtonUp(DataItemMouseEventArgs e)
        {
            if (DataItemMouseLeftButtonUp != null)
            {
                DataItemMouseLeftButtonUp(this, e);
            }
        }

        #endregion

        #region LabelAdding

        /// <summary>
        /// Occurs when a label is being added to the chart.
        /// </summary>
        public event EventHandler<LabelAddingEventArgs> LabelAdding;

        /// <summary>
        /// Raises the LabelAdding event.
        /// </summary>
        protected virtual void OnLabelAdding(LabelAddingEventArgs e)
        {
            if (LabelAdding != null)
            {
                LabelAdding(this, e);
            }
        }

        #endregion

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamWebChart chart = d as XamWebChart;
            if (chart == null ||
                !chart.RefreshEnabled ||
                chart.SuspendChartUpdates)
            {
                return;
            }
            else
                if (e.Property == AxesProperty ||
                    e.Property == CaptionProperty ||
                    e.Property == EndPaletteBrushProperty ||
                    e.Property == LegendProperty ||
                    e.Property == RefreshEnabledProperty ||
                    e.Property == SceneProperty ||
                    e.Property == SeriesProperty ||
                    e.Property == StartPaletteBrushProperty)
            {
                chart.Refresh(false);
            }
        }

        private Style InternalStyle
        {
            get { return (Style)base.GetValue(InternalStyleProperty); }
            set { base.SetValue(InternalStyleProperty, value); }
        }
        private static void OnInternalStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamWebChart)d).OnInternalStyleChanged(e);
        }
        protected virtual void OnInternalStyleChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!AxesChanged && base.Style != null)
            {
                foreach (SetterBase sb in base.Style.Setters)
                {
                    Setter s = (Setter)sb;
                    if (s.Property == XamWebChart.AxesProperty)
                    {
                        this.ClearValue(XamWebChart.AxesProperty);
                        this.Refresh(false);
                        break;
                    }
                }
            }
        }

        private static Boolean GetIsInDesignMode()
        {
            if (!_isInDesignMode.HasValue)
            {
                _isInDesignMode = (Application.Current == null) ||
                    (Application.Current.GetType() == typeof(Application));
            }
            return _isInDesignMode.Value;
        }
    }
}
