using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// Each template part is looked up by name in OnApplyTemplate and cast to Panel; DrawScene and
	/// Create2DScene use RootElement, GridAreaPanel and the four axis panels without null checks,
	/// so a template must supply all six as panels.
	/// </summary>
	[TemplatePart(Name = SCENE_elementRootName, Type = typeof(Panel))]
    [TemplatePart(Name = SCENE_elementGridAreaName, Type = typeof(Panel))]
    [TemplatePart(Name = SCENE_elementXAxisPanel, Type = typeof(Panel))]
    [TemplatePart(Name = SCENE_elementYAxisPanel, Type = typeof(Panel))]
    [TemplatePart(Name = SCENE_elementX2AxisPanel, Type = typeof(Panel))]
    [TemplatePart(Name = SCENE_elementY2AxisPanel, Type = typeof(Panel))]
    public class Scene : Control
    {
        #region Members
        /// <summary>
        /// These names must match the x:Name values in the default template; a mismatch leaves the
        /// field null and the first draw throws a NullReferenceException.
        /// </summary>
        private const string SCENE_elementRootName = "RootElement";
        private const string SCENE_elementGridAreaName = "GridAreaPanel";
        private const string SCENE_elementXAxisPanel = "XAxisPanel";
        private const string SCENE_elementYAxisPanel = "YAxisPanel";
        private const string SCENE_elementX2AxisPanel = "X2AxisPanel";
        private const string SCENE_elementY2AxisPanel = "Y2AxisPanel";

        private Panel _rootElement;

        /// <summary>
        /// Root Element of the Scene
        /// </summary>
        internal Panel RootElement
        {
            get { return _rootElement; }
            set { _rootElement = value; }
        }

        private Panel _gridAreaPanel;
        private Panel _xAxisPanel;

        internal Panel XAxisPanel
        {
            get { return _xAxisPanel; }
            set { _xAxisPanel = value; }
        }

        private Panel _yAxisPanel;

        internal Panel YAxisPanel
        {
            get { return _yAxisPanel; }
            set { _yAxisPanel = value; }
        }

        private Panel _x2AxisPanel;

        internal Panel X2AxisPanel
        {
            get { return _x2AxisPanel; }
            set { _x2AxisPanel = value; }
        }

        private Panel _y2AxisPanel;

        internal Panel Y2AxisPanel
        {
            get { return _y2AxisPanel; }
            set { _y2AxisPanel = value; }
        }

        /// <summary>
        /// Panel to hold the grid area
        /// </summary>
        internal Panel GridAreaPanel
        {
            get { return _gridAreaPanel; }
            set { _gridAreaPanel = value; }
        }

        private XamWebChart _chartControl;

        /// <summary>
        /// Chart Control.
        /// </summary>
        internal XamWebChart ChartControl
        {
            get { return _chartControl; }
            set { _chartControl = value; }
        }

        /// <summary>
        /// Identifies the SceneType dependency property for the scene.
        /// </summary>
        private static readonly DependencyProperty SceneTypeProperty = DependencyProperty.Register("SceneType", typeof(SceneType), typeof(Scene),
            new PropertyMetadata(SceneType.Column, new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Gets or sets a value indicating the SceneType for the chart.
        /// </summary>
        internal SceneType SceneType
        {
            get { return (SceneType)this.GetValue(SceneTypeProperty); }
            set { this.SetValue(SceneTypeProperty, value); }
        }

        /// <summary>
        /// Identifies the GridArea dependency property for the scene.
        /// </summary>
        public static readonly DependencyProperty GridAreaProperty = DependencyProperty.Register("GridArea", typeof(GridArea), typeof(Scene),
        new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Gets or sets the grid area of the scene.
        /// </summary>
        public GridArea GridArea
        {
            get { return this.GetValue(GridAreaProperty) as GridArea; }
            set { this.SetValue(GridAreaProperty, value); }
        }

        /// <summary>
        /// Starts true so the first draw after the template is applied asks the grid area for a
        /// full refresh; Refresh sets it true again and Update sets it false.
        /// </summary>
        private bool _refreshRequired = true;

        /// <summary>
        /// Gets the Refresh variable
        /// </summary>
        internal bool RefreshRequired
        {
            get { return _refreshRequired; }
            set { _refreshRequired = value; }
        }
        #endregion

        #region Methods

        #region Constructor
        /// <summary>
        /// Constructor for the scene class
        /// </summary>
        public Scene()
            : base()
        {
            // The default style is looked up by this key, so the template holding the named parts
            // is only applied while the key stays the Scene type.
            this.DefaultStyleKey = typeof(Scene);
            // Resizing redraws the scene, because DrawScene skips all work while the actual width
            // or height is zero.
            SizeChanged += new SizeChangedEventHandler(Scene_SizeChanged);
            // The grid area is created here so that DrawScene can use it without a null check; a
            // GridArea set to null later would make DrawScene throw.
            this.GridArea = new GridArea();
        }

        #endregion //Constructor

        #region OnApplyTemplate
        /// <summary>
        /// OnApplyTemplate overriden method, which get the template parts and draws the scene.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.RootElement = this.GetTemplateChild(SCENE_elementRootName) as Panel;
            this.GridAreaPanel = this.GetTemplateChild(SCENE_elementGridAreaName) as Panel;
            this.XAxisPanel = this.GetTemplateChild(SCENE_elementXAxisPanel) as Panel;
            this.X2AxisPanel = this.GetTemplateChild(SCENE_elementX2AxisPanel) as Panel;
            this.YAxisPanel = this.GetTemplateChild(SCENE_elementYAxisPanel) as Panel;
            this.Y2AxisPanel = this.GetTemplateChild(SCENE_elementY2AxisPanel) as Panel;
            // The template parts must be assigned before drawing, because DrawScene adds the grid
            // area into GridAreaPanel and RootElement.
            DrawScene();
        }

        #endregion //OnApplyTemplate 

        #region DrawScene

        /// <summary>
        /// Draws the scene.
        /// </summary>
        private void DrawScene()
        {
            // Skips drawing until the scene has a chart, a non-zero size and no earlier error, so
            // the percentage and panel work below never runs on an empty layout.
            if (ChartControl == null || ActualHeight <= 0 ||
                ActualWidth <= 0 || ChartControl.ExceptionOccurred)
                return;

            // The grid area receives the chart and the refresh flag before it is attached and
            // refreshed, so its Refresh call sees the values for this pass.
            GridArea.ChartControl = ChartControl;
            GridArea.RefreshRequired = this.RefreshRequired;
            
            // An element can have only one parent in Silverlight, so the grid area is detached
            // from any old parent before it is added; the Contains check keeps repeated draws from
            // adding it twice.
            if (GridAreaPanel.Children.Contains(GridArea) == false)
            {
                XamWebChart.ClearParent(GridArea);
                GridAreaPanel.Children.Add(GridArea);
            }
            
            if (RootElement.Children.Contains(GridAreaPanel) == false)
            {
                XamWebChart.ClearParent(GridAreaPanel);
                RootElement.Children.Add(GridAreaPanel);
            }
            
            // The scene type has to be set before the axis loop below, because each axis's Indexed
            // value depends on the Scatter and Bar flags.
            FindSceneType(ChartControl.GetChartTypes());
            // Series mixes that cannot be shown together are reported through
            // ChartControl.ErrorMessage here rather than thrown, so drawing continues after the
            // check.
            CheckSeries();
            // A pie scene has no axes: the axis panels are emptied while the default axes are
            // still in the collection, then default axes are removed, while axes the user added
            // stay in the collection.
            if (isSceneType(SceneType.Pie))
            {
                ClearChartPanels();
                if (ChartControl.Axes != null)
                {
                    ChartControl.Axes.ClearDefaultAxes();
                }

                // Updates are suspended while removing axes so the collection does not raise a
                // change for each removal; the loop runs backwards so RemoveAt does not shift
                // indexes it has yet to visit.
                ChartControl.Axes.SuspendUpdates = true;
                for (int i = ChartControl.Axes.Count - 1; i >= 0; i--)
                {
                    if (ChartControl.Axes[i].IsDefaultAxis)
                    {
                        ChartControl.Axes.RemoveAt(i);
                    }
                }
                ChartControl.Axes.SuspendUpdates = false;

                GridArea.Refresh();
            }
            else
            {
                // Category scenes index the X axes, bar scenes index the Y axes, and scatter
                // scenes index neither; Create2DScene applies the same rule again to each axis it
                // draws.
                foreach (Axis axis in ChartControl.Axes)
                {
                    // if it is not a Scatter or Bar series the X axis should be indexed. 
                    if (!isSceneType(SceneType.Scatter) && !isSceneType(SceneType.Bar) &&
                        (axis.AxisType == AxisType.PrimaryX || axis.AxisType == AxisType.SecondaryX))
                    {
                        axis.Indexed = true;
                    }
                    else if (isSceneType(SceneType.Bar) && (axis.AxisType == AxisType.PrimaryY || axis.AxisType == AxisType.SecondaryY))
                    {
                        axis.Indexed = true;
                    }
                    else
                    {
                        axis.Indexed = false;
                    }
                }
                GridArea.Refresh();
                Create2DScene();
            }
        }

        /// <summary>
        /// Empties the tick marks, labels and every child panel of each axis pane so a pie scene
        /// shows no remains of an earlier axis drawing.
        /// </summary>
        private void ClearChartPanels()
        {
            foreach (Axis axis in ChartControl.Axes)
            {
                if (axis.AxisPanel != null)
                {
                    // Both panels are cleared only when both exist; a pane with just one of them
                    // keeps its contents.
                    if (axis.AxisPanel.TickMarkPanel != null && axis.AxisPanel.LabelPanel != null)
                    {
                        axis.AxisPanel.TickMarkPanel.Children.Clear();
                        axis.AxisPanel.LabelPanel.Children.Clear();
                    }
                    if (axis.AxisPanel.RootElement != null)
                    {
                        // The cast in this foreach requires every child of the pane root to be a
                        // Panel; any other element type throws an InvalidCastException.
                        foreach (Panel panel in axis.AxisPanel.RootElement.Children)
                        {
                            panel.Children.Clear();
                        }
                    }
                }
            }
        }
        #endregion

        #region Properties

        internal SeriesCollection GetSeries()
        {
            return ChartControl.GetSeries();
        }
        #endregion //Properties

        #region 2D Scene Methods

        /// <summary>
        /// Generates the graph and populates the panels with appropriate ticks and labels.
        /// </summary>
        private void Create2DScene()
        {
            // Repeats the guard from DrawScene because this method adds axes and throws on invalid
            // axes, which must not happen after an error has been reported.
            if (ChartControl == null || ChartControl.ExceptionOccurred == true)
                return;
            
            CreateDefaultAxes();
            // All four axis panels are hidden first; DrawAxisPanel shows only those that get a
            // visible axis in this pass, so an axis removed since the last draw leaves no panel
            // showing.
            XAxisPanel.Visibility = Visibility.Collapsed;
            YAxisPanel.Visibility = Visibility.Collapsed;
            X2AxisPanel.Visibility = Visibility.Collapsed;
            Y2AxisPanel.Visibility = Visibility.Collapsed;
            foreach (Axis axis in ChartControl.Axes)
            {
                // the check is done twice to make sure AxisType is correct even after the preparation for draw
                if (!ChartControl.IsAxisValid(axis))
                {
                    throw new InvalidOperationException(SR.GetString("Error_Axis_Type") + axis.AxisType.ToString());
                }

                axis.ChartControl = ChartControl;
                // An axis that no series uses is skipped entirely: it is not indexed, not
                // calculated and its panel stays hidden. An empty series collection skips every
                // axis.
                bool validSeries = false;
                foreach (Series series in GetSeries())
                {
                    if (validSeries)
                        break;

                    validSeries = axis.CheckSeriesAxis(series);
                }

                if (!validSeries)
                    continue;
                
                // if it is not a Scatter or Bar series the X axis should be indexed. 
                if (!isSceneType(SceneType.Scatter) && !isSceneType(SceneType.Bar) &&
                    (axis.AxisType == AxisType.PrimaryX || axis.AxisType == AxisType.SecondaryX))
                {
                    axis.Indexed = true;
                }
                else if (isSceneType(SceneType.Bar) && (axis.AxisType == AxisType.PrimaryY || axis.AxisType == AxisType.SecondaryY))
                {
                    axis.Indexed = true;
                }
                else
                {
                    axis.Indexed = false;
                }
                
                // The pane is created only once per axis and then reused; its orientation and
                // style are fixed at creation, so a later change to AxisPaneStyle does not reach
                // an existing pane.
                if (axis.AxisPanel == null)
                {
                    if (axis.Orientation == Orientation.Horizontal)
                    {
                        axis.AxisPanel = new AxisPaneHorizontal();
                    }
                    else
                    {
                        axis.AxisPanel = new AxisPaneVertical();
                    }                    
                    
                    axis.AxisPanel.Style = axis.AxisPaneStyle;                    
                }

                axis.AxisPanel.ChartControl = ChartControl;
                axis.AxisPanel.GridArea = this.GridArea;
                axis.AxisPanel.Axis = axis;
                // Labels, tick marks and gridlines must be linked to the axis and chart before
                // Calculate, which is called next.
                SetAxisProperties(axis);
                
                //call axis calculate
                axis.Calculate();
                // A hidden axis is still calculated, so its values stay up to date, but its pane
                // is neither placed nor refreshed.
                if (axis.Visibility == Visibility.Visible)
                {
                    DrawAxisPanel(axis, axis.AxisPanel);
                    axis.AxisPanel.Refresh();
                }
            }
        }

        private void SetAxisProperties(Axis currentAxis)
        {
            if (currentAxis.Label != null)
            {
                currentAxis.Label.Axis = currentAxis;
                currentAxis.Label.ChartControl = ChartControl;
            }
            
            if (currentAxis.MajorTickMark != null)
            {
                currentAxis.MajorTickMark.Axis = currentAxis;
                currentAxis.MajorTickMark.ChartControl = ChartControl;
            }
            
            if (currentAxis.MinorTickMark != null)
            {
                currentAxis.MinorTickMark.Axis = currentAxis;
                currentAxis.MinorTickMark.ChartControl = ChartControl;
            }
            
            if (currentAxis.MajorGridline != null)
            {
                currentAxis.MajorGridline.Axis = currentAxis;
                currentAxis.MajorGridline.ChartControl = ChartControl;
                currentAxis.MajorGridline.GridArea = this.GridArea;
            }
            
            if (currentAxis.MinorGridline != null)
            {
                currentAxis.MinorGridline.Axis = currentAxis;
                currentAxis.MinorGridline.ChartControl = ChartControl;
                currentAxis.MinorGridline.GridArea = this.GridArea;
            }
        }

        /// <summary>
        /// Makes sure the chart has at least one horizontal and one vertical axis. With no axes it
        /// adds primary X and Y. With one axis it adds the partner of the same rank, for example
        /// SecondaryX gets a SecondaryY. With two or more, a missing orientation is always filled
        /// with a primary axis.
        /// </summary>
        private void CreateDefaultAxes()
        {
            // Updates are suspended so the up to two added axes do not each raise a collection
            // change while the scene is still being built.
            this.ChartControl.Axes.SuspendUpdates = true;

            if (this.ChartControl.Axes.Count == 0)
            {
                this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.PrimaryX, IsDefaultAxis = true });
                this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.PrimaryY, IsDefaultAxis = true });
            }
            else if (this.ChartControl.Axes.Count == 1)
            {
                // Named xAxis, but it can hold any axis type; only the four cases below add an
                // axis, so any other type leaves this single axis alone.
                Axis xAxis = this.ChartControl.Axes[0];
                switch (xAxis.AxisType)
                {
                    case AxisType.PrimaryX:
                        this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.PrimaryY, IsDefaultAxis = true });
                        break;

                    case AxisType.PrimaryY:
                        this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.PrimaryX, IsDefaultAxis = true });
                        break;
                    case AxisType.SecondaryX:
                        this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.SecondaryY, IsDefaultAxis = true });
                        break;
                    case AxisType.SecondaryY:
                        this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.SecondaryX, IsDefaultAxis = true });
                        break;
                }
            }
            else
            {
                // Orientation decides this check, not AxisType, so two vertical axes such as
                // PrimaryY and SecondaryY still get a default PrimaryX.
                bool hasHorizontal = false;
                bool hasVertical = false;
                foreach (Axis axis in this.ChartControl.Axes)
                {
                    if (axis.Orientation == Orientation.Horizontal)
                        hasHorizontal = true;
                    else
                        hasVertical = true;
                }
                if (!hasHorizontal)
                {
                    this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.PrimaryX, IsDefaultAxis = true });
                }
                if (!hasVertical)
                {
                    this.ChartControl.Axes.Add(new Axis() { AxisType = AxisType.PrimaryY, IsDefaultAxis = true });
                }
            }
            this.ChartControl.Axes.SuspendUpdates = false;
        }

        #endregion 2d Scene Methods

        #region Draw Methods
        /// <summary>
        /// Populates the Axis panel with the specified panel.
        /// </summary>
        /// <param name="axis">Axis Type of the panel.</param>
        /// <param name="panel">Panel to populate.</param>
        private void DrawAxisPanel(Axis axis, AxisPane panel)
        {
            // Each axis slot holds one pane at a time: the slot is cleared before the new pane is
            // added, so when two axes share a type, the last one drawn wins.
            switch (axis.AxisType)
            {
                case AxisType.PrimaryX:
                    // The panel is made visible before the null check, so a null slot panel throws
                    // here before the check is reached.
                    XAxisPanel.Visibility = Visibility.Visible;
                    if (XAxisPanel != null && XAxisPanel.Children.Contains(panel) == false)
                    {
                        XamWebChart.ClearParent(panel);
                        XAxisPanel.Children.Clear();
                        XAxisPanel.Children.Add(panel);
                    }
                    break;
                case AxisType.PrimaryY:
                    YAxisPanel.Visibility = Visibility.Visible;
                    if (YAxisPanel != null && YAxisPanel.Children.Contains(panel) == false)
                    {
                        XamWebChart.ClearParent(panel);
                        YAxisPanel.Children.Clear();
                        YAxisPanel.Children.Add(panel);
                    }
                    break;
                case AxisType.SecondaryX:
                    X2AxisPanel.Visibility = Visibility.Visible;
                    if (X2AxisPanel != null && X2AxisPanel.Children.Contains(panel) == false)
                    {
                        XamWebChart.ClearParent(panel);
                        X2AxisPanel.Children.Clear();
                        X2AxisPanel.Children.Add(panel);
                    }
                    break;
                case AxisType.SecondaryY:
                    Y2AxisPanel.Visibility = Visibility.Visible;
                    if (Y2AxisPanel != null && Y2AxisPanel.Children.Contains(panel) == false)
                    {
                        XamWebChart.ClearParent(panel);
                        Y2AxisPanel.Children.Clear();
                        Y2AxisPanel.Children.Add(panel);
                    }
                    break;
            }
        }
        #endregion

        #region SceneType

        /// <summary>
        /// Determines whether the specified scene type is present in the current scene.
        /// </summary>
        /// <param name="type">Scene type.</param>
        /// <returns>Returns true if the specified type is present in the current scene; otherwise returns false.</returns>
        internal bool isSceneType(SceneType type)
        {
            // SceneType is used as a bit flag; a scene can be Scatter and Bubble at once. For
            // None, which has no bits, this returns true whatever the current value.
            return (this.SceneType & type) == type;
        }

        /// <summary>
        /// Sets the scene type based on the first chart type
        /// </summary>
        /// <param name="chartTypes">Chart types.</param>
        private void FindSceneType(ChartType[] chartTypes)
        {
            // Only the first chart type decides the scene type; mixes among the other series are
            // reported by CheckSeries and do not change it. With no chart types the scene stays
            // None.
            this.SceneType = SceneType.None;
            if (chartTypes.Length > 0)
            {
                // A chart type without the Scene attribute is treated as pie-like, which also
                // covers doughnut and funnel.
                if (!ChartSeries.GetChartAttribute(ChartTypeAttribute.Scene, chartTypes[0], false))
                {
                    // if only one pie series is present then the scene is a pie scene
                    SetSceneType(SceneType.Pie, true);
                }
                else
                {
                    //is the series stacked100
                    if (ChartSeries.GetChartAttribute(ChartTypeAttribute.Stacked100, chartTypes[0], false))
                    {
                        // Stacked100 is checked on its own so it can combine with the Bar flag set
                        // below.
                        SetSceneType(SceneType.Stacked100, true);
                    }

                    //if any of the series is of type bar column then the scene is a type Bar
                    if (ChartSeries.GetChartAttribute(ChartTypeAttribute.Bar, chartTypes[0], false))
                    {
                        SetSceneType(SceneType.Bar, true);
                    }
                    //if any of the series is of type bubble then the scene is a type Scatter/Bubble
                    else if (ChartSeries.GetChartAttribute(ChartTypeAttribute.Bubble, chartTypes[0], false))
                    {
                        // A bubble scene sets both flags, so every check for Scatter also matches
                        // bubble charts.
                        SetSceneType(SceneType.Scatter, true);
                        SetSceneType(SceneType.Bubble, true);
                    }
                    //if any of the series is of type scatter then the scene is a type Scatter
                    else if (ChartSeries.GetChartAttribute(ChartTypeAttribute.Scatter, chartTypes[0], false))
                    {
                        SetSceneType(SceneType.Scatter, true);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the scene type in the enum flag based on the value.
        /// </summary>
        /// <param name="type">SceneType </param>
        /// <param name="value">True to Set the Scene Type. False to get rid of the scene type.</param>
        private void SetSceneType(SceneType type, bool value)
        {
            if (value)
            {
                // Setting a flag ORs it in and keeps the flags that are already set.
                SceneType |= type;
            }
            else
            {
                // this will toggle all the bits except for the scene type sent in.
                ulong val = (ulong)type;
                // Builds a mask with every bit set except those of the given type. For example,
                // when type holds the value 4, the mask keeps all bits except that one. The mask
                // is then narrowed to int, so only the low 32 bits are used.
                val = ulong.MaxValue ^ val;
                SceneType = (SceneType)((int)SceneType & (int)val);
            }
        }
        #endregion

        #region CheckSeries

        /// <summary>
        /// Checks the series.
        /// </summary>
        private void CheckSeries()
        {
            // Classifies each series as bar, scatter, pie-like or other 2D, and also records
            // whether it is stacked 100 percent. Several checks can report errors in one pass, for
            // example a scatter series together with a bar series triggers both the scatter error
            // and the bar error.
            SeriesCollection series = GetSeries();
            bool scatter = false;
            bool columnbar = false;
            bool chart2d = false;
            bool pie = false;
            bool bothStoredAndNon100 = false;
            bool bothstacked100AndNot = false;
            bool bothLineAndArea = false;
            bool singlePie = false;
            bool singleDoughnut = false;
            bool singleFunnel = false;
            foreach (Series serie in series)
            {
                // bothLineAndArea is never set in this method, so every lookup here is made with
                // false as the default value.
                if (ChartSeries.GetChartAttribute(ChartTypeAttribute.Bar, serie.ChartType, bothLineAndArea))
                {
                    columnbar = true;
                }
                //if any of the series is of type scatter then the scene is a type Scatter
                else if (ChartSeries.GetChartAttribute(ChartTypeAttribute.Scatter, serie.ChartType, bothLineAndArea))
                {
                    scatter = true;
                }
                else if (!ChartSeries.GetChartAttribute(ChartTypeAttribute.Scene, serie.ChartType, bothLineAndArea))
                {
                    // if only one pie series is present then the scene is a pie scene
                    pie = true;
                    // These flags record which pie-like kinds appear; the names start with single,
                    // but any number of series of one kind sets only that kind's flag.
                    if(serie.ChartType == ChartType.Pie)
                        singlePie = true;
                    if(serie.ChartType == ChartType.Doughnut)
                        singleDoughnut = true;
                    if(serie.ChartType == ChartType.Funnel)
                        singleFunnel = true;
                }
                else
                {
                    chart2d = true; // 2D Scene
                }

                // Every series sets one of these two flags, so the error below is raised as soon
                // as stacked 100 percent series are mixed with any other series.
                if (ChartSeries.GetChartAttribute(ChartTypeAttribute.Stacked100, serie.ChartType, bothLineAndArea))
                {
                    bothstacked100AndNot = true;
                }
                else
                {
                    bothStoredAndNon100 = true;
                }
            }
            if (scatter && (columnbar || chart2d || pie))
            {
                InvalidOperationException ex = new InvalidOperationException(SR.GetString("Error_Scatter_Scene"));
                ChartControl.ErrorMessage(ex);
            }
            if (pie && (scatter || chart2d || columnbar))
            {
                InvalidOperationException ex = new InvalidOperationException(SR.GetString("Error_Pie_Scene"));
                ChartControl.ErrorMessage(ex);
            }
            if (columnbar && (scatter || chart2d || pie))
            {
                InvalidOperationException ex = new InvalidOperationException(SR.GetString("Error_Bar_Scene"));
                ChartControl.ErrorMessage(ex);
            }
            if (bothstacked100AndNot && bothStoredAndNon100)
            {
                InvalidOperationException ex = new InvalidOperationException(SR.GetString("Error_Stacked100_Scene"));
                ChartControl.ErrorMessage(ex);
            }
            // Several series of the same pie-like kind are allowed; only a mix of pie, doughnut
            // and funnel is reported.
            if (pie && ((singlePie && singleDoughnut) || (singlePie && singleFunnel) || (singleDoughnut && singleFunnel)))
            {
                InvalidOperationException ex = new InvalidOperationException(SR.GetString("Error_Multiple_Pie_Scene"));
                ChartControl.ErrorMessage(ex);
            }
        }

        #endregion CheckSeries

        #region CalculateGridAreaMargin

        /// <summary>
        /// This method sets a grid area margin of 10% to the left, top and right and 20% at the bottom. 
        /// </summary>
        private void CalculateGridAreaMargin()
        {
            if (this.GridArea != null && 
                this.GridArea.Margin.Bottom == 0 && this.GridArea.Margin.Top == 0 && 
                this.GridArea.Margin.Left == 0 && this.GridArea.Margin.Right == 0)
            {
                // Applied only when all four margins are zero, so a margin the user set is kept.
                // Example: a grid area 400 wide and 300 high gets a margin of 40, 30, 40 and 60.
                this.GridArea.Margin = new Thickness(this.GridArea.ActualWidth * 0.1, 
                    this.GridArea.ActualHeight * 0.1, this.GridArea.ActualWidth * 0.1, this.GridArea.ActualHeight * 0.2);
            }
        }
        #endregion //CalculateGridMargin

        #region Refresh
        /// <summary>
        /// Refreshes the Scene so that it can re-draw itself with respect to the new changes done to the series
        /// </summary>
        internal void Refresh()
        {
            // Refresh makes the grid area redraw fully, while Update draws with RefreshRequired
            // set to false.
            this.RefreshRequired = true;
            DrawScene();
        }

        internal void Update()
        {
            this.RefreshRequired = false;
            DrawScene();
        }
        #endregion



        #endregion

        #region Events

        /// <summary>
        /// Handles the property changed event
        /// </summary>
        /// <param name="d">Dependency object that has raised the event</param>
        /// <param name="e">Event args associated with the event being raised</param>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The handler only checks the sender type, so changing SceneType or GridArea does not
            // redraw the scene by itself.
            Scene ctrl = d as Scene;
            if (ctrl == null)
                return;
        }

        /// <summary>
        /// Handles the Scene Size Changed event
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">The event arguemnts associated with the event</param>
        private void Scene_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Drawing can throw InvalidOperationException for an invalid axis type; inside the
            // size handler it is sent to the chart's error display instead of escaping the layout
            // event.
            if (ChartControl == null || ChartControl.ExceptionOccurred == true)
                return;
            try
            {
                DrawScene();
            }
            catch (InvalidOperationException ex)
            {
                ChartControl.ErrorMessage(ex);
            }
        }
        #endregion
    }
}
