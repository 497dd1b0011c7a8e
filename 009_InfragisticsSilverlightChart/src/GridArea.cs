/*
 * Hosts a chart's plotting surface. Each redraw groups the chart's series into layers keyed by
 * their resolved X and Y axes, lets each layer refresh itself, and puts each layer's scroll viewer
 * on the templated root canvas. Refresh clears the canvas and layers and rebuilds them with
 * RefreshRequired set; Update redraws the existing layers with it cleared. Nothing draws until
 * OnApplyTemplate has found the root canvas and ChartControl is set. Mouse handlers move the
 * crosshairs and drive a drag-to-zoom rectangle, whose bounds on release become a new scroll scale
 * and position for each axis that has a zoombar.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Infragistics.Controls;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Grid area viewer class.
    /// The grid area displays the data points of each series 
    /// in each chart layer as well as the axes and the rich data tips.
    /// </summary>
    [TemplatePart(Name = GRIDAREA_elementRootName, Type = typeof(Canvas))]
    public class GridArea : Control
    {
        #region Member Variables

        /// <summary>
        /// Name of the Canvas template part; if the template has none, RootElement stays null and
        /// Refresh does nothing.
        /// </summary>
        private const string GRIDAREA_elementRootName = "RootElement";
        private Canvas _rootElement;

        /// <summary>
        /// Reference to the chart control.
        /// </summary>
        private XamWebChart _chartControl;

        /// <summary>
        /// Emptied on every full Refresh; nothing in this class adds to it.
        /// </summary>
        private List<SeriesGroup> _seriesGroups = new List<SeriesGroup>();
        /// <summary>
        /// Survives Update and size changes, so later groupings only append series; only Refresh
        /// empties it.
        /// </summary>
        private List<ChartLayerViewer> _chartLayers = new List<ChartLayerViewer>();

        /// <summary>
        /// The refresh required flag, used internally by the grid area 
        /// and subordinate viewers to determine what
        /// data is current and which elements are being redrawn.
        /// </summary>
        private bool _refreshRequired = true;

        /// <summary>
        /// Created once by CreateSelectionRectangle and reused, but re-added to the canvas after
        /// each redraw because Refresh clears the canvas children.
        /// </summary>
        private Path _selectionRectangle;

        /// <summary>
        /// True from a left-button press with zooming enabled until the button is released;
        /// MouseMove only stretches the rectangle while it is set.
        /// </summary>
        private Boolean mousedown;

        /// <summary>
        /// Drag anchor in grid-area coordinates; end is the opposite corner taken from the latest
        /// mouse move.
        /// </summary>
        private Point start;

        private Point end;

        /// <summary>
        /// The position of the cursor inside the grid area.
        /// This value is used to tell the crosshair manager 
        /// where the axes' crosshair lines should go.
        /// </summary>
        Point position;

        #endregion  // Member Variables

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GridArea"/> class.
        /// </summary>
        public GridArea()
        {
            this.DefaultStyleKey = typeof(GridArea);
            // A transparent brush, unlike a null background, makes empty parts of the control
            // hit-testable, so mouse events fire over blank plot area.
            this.Background = new SolidColorBrush(Colors.Transparent);
            this.SizeChanged += new SizeChangedEventHandler(GridArea_SizeChanged);
            // Passing true for handledEventsToo means the zoom handlers still run when an element
            // inside the plot has already marked the press or release as handled.
            this.AddHandler(GridArea.MouseLeftButtonDownEvent,
            new MouseButtonEventHandler(GridArea_MouseLeftButtonDown), true);
            this.AddHandler(GridArea.MouseLeftButtonUpEvent,
                new MouseButtonEventHandler(GridArea_MouseLeftButtonUp), true);
            this.MouseMove += new MouseEventHandler(GridArea_MouseMove);
            this.MouseEnter += new MouseEventHandler(GridArea_MouseEnter);
            this.MouseLeave += new MouseEventHandler(GridArea_MouseLeave);
        }
        #endregion  // Constructor

        #region Properties

        internal Canvas RootElement
        {
            get { return this._rootElement; }
            set { this._rootElement = value; }
        }

        private Path SelectionRectangle
        {
            get { return this._selectionRectangle; }
            set { this._selectionRectangle = value; }
        }

        /// <summary>
        /// Gets or sets the chart control.
        /// </summary>
        /// <value>The chart control.</value>
        internal XamWebChart ChartControl
        {
            get
            {
                return this._chartControl;
            }
            set
            {
                this._chartControl = value;
                // The value must be non-null, since the getter is dereferenced right after
                // assignment; when crosshairs exist they are pointed back at this grid area.
                if (this.ChartControl.Crosshairs != null)
                    this.ChartControl.Crosshairs.GridArea = this;
            }
        }

        /// <summary>
        /// Gets or sets the series groups.
        /// </summary>
        /// <value>The series groups.</value>
        internal List<SeriesGroup> SeriesGroups
        {
            get { return this._seriesGroups; }
            set { this._seriesGroups = value; }
        }

        /// <summary>
        /// Gets or sets the chart layers.
        /// </summary>
        /// <value>The chart layers.</value>
        internal List<ChartLayerViewer> ChartLayers
        {
            get { return this._chartLayers; }
            set { this._chartLayers = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [refresh required].
        /// </summary>
        /// <value><c>true</c> if [refresh required]; otherwise, <c>false</c>.</value>
        internal bool RefreshRequired
        {
            get { return this._refreshRequired; }
            set { this._refreshRequired = value; }
        }
        #endregion  // Properties

        #region Methods

        #region Event Handling

        /// <summary>
        /// Called when the <see cref="GridArea"/> object's template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.RootElement = this.GetTemplateChild(GRIDAREA_elementRootName) as Canvas;

            // The root canvas only exists once the template is applied, so the first full draw
            // happens here.
            this.Refresh();
        }
        #endregion // Event Handling

        #region Private
        /// <summary>
        /// Gets all of the series.
        /// </summary>
        /// <returns></returns>
        internal SeriesCollection GetSeries()
        {
            return this.ChartControl.GetSeries();
        }

        /// <summary>
        /// Plots the data.
        /// </summary>
        private void DrawGridArea()
        {
            // Drawing needs a chart with a scene, a positive size and no earlier chart error;
            // otherwise the current visuals are left untouched.
            if (this.ChartControl == null ||
            this.ChartControl.Scene == null ||
            this.ActualHeight <= 0 ||
            this.ActualWidth <= 0 ||
            this.ChartControl.ExceptionOccurred)
            {  
                return; 
            }

            // Pie scenes are not clipped; the other scenes clip to a rectangle running from -1 to
            // the actual size, e.g. width 200 spans x from -1 to 200, letting one extra pixel show
            // on the left and top.
            if (this.ChartControl.IsSceneType(SceneType.Pie))
            {
                this.Clip = null;
            }
            else
            {
                RectangleGeometry rectangle = new RectangleGeometry();
                rectangle.Rect = new Rect(-1, -1,  
                                          this.ActualWidth + 1, this.ActualHeight + 1);
                this.Clip = rectangle;
            }

            // Every data point is linked to its chart, series and this grid area before any layer
            // draws.
            foreach (Series series in this.GetSeries())
            {
                foreach (DataPoint dataPoint in series.DataPoints)
                {
                    dataPoint.ChartControl = this.ChartControl;
                    dataPoint.Series = series;
                    dataPoint.GridArea = this;
                }
            }

            this.GroupSeriesIntoChartLayers();

            foreach (ChartLayerViewer layer in this.ChartLayers)
            {
                // A layer's chart type comes from its first series; GroupSeriesIntoChartLayers
                // creates each layer with one series, so index 0 exists.
                Series series = layer.Series[0];

                ChartType type = series.ChartType;
                if (type != ChartType.Pie &&
                    type != ChartType.Funnel &&
                    type != ChartType.Doughnut)
                {
                    // Axis-based layers are skipped when an axis is missing or, after Calculate,
                    // either axis range has equal minimum and maximum.
                    if (layer.AxisX == null ||
                        layer.AxisY == null)
                    { continue; }

                    layer.AxisX.Calculate();
                    layer.AxisY.Calculate();

                    if (layer.AxisX.InternalMinimum == layer.AxisX.InternalMaximum ||
                        layer.AxisY.InternalMinimum == layer.AxisY.InternalMaximum)
                    { continue; }
                }
                
                layer.ChartControl = this.ChartControl;
                layer.GridArea = this;
                // Tells the layer whether this pass is a full rebuild (after Refresh) or a redraw
                // of existing visuals (after Update).
                layer.RefreshRequired = this.RefreshRequired;
                layer.Refresh();

                // Stops the pass as soon as a layer reports an error through the chart.
                if (this.ChartControl.ExceptionOccurred)
                { return; }

                // Only on a rebuild is the scroll viewer re-placed: any existing copy is removed
                // and the viewer is detached from another parent, since an element can have only
                // one parent, before being added.
                if (this.RefreshRequired)
                {
                    if (this.RootElement.Children.Contains(layer.ScrollViewer))
                    {
                        this.RootElement.Children.Remove(layer.ScrollViewer);
                    }
                    XamWebChart.ClearParent(layer.ScrollViewer);
                    this.RootElement.Children.Add(layer.ScrollViewer);
                }
            }

            // Added after the layers, so with equal ZIndex the selection rectangle sits above
            // them.
            this.CreateSelectionRectangle();

            // Crosshairs are resized after every draw of an axis chart and reshown only if the
            // mouse last left them visible.
            if (this.ChartControl.IsAxisChart() && this.ChartControl.Crosshairs != null)
            {
                this.ChartControl.Crosshairs.SetupCrosshairSizes();

                if (this.ChartControl.Crosshairs.Visible)
                {
                    this.ChartControl.Crosshairs.Show();
                }
            }
        }

        /// <summary>
        /// Groups the series into chart layers.
        /// </summary>
        private void GroupSeriesIntoChartLayers()
        {
            // Series whose resolved X and Y axes compare equal with == share one layer. For
            // example, two series that both fall back to the primary axes end up in the same
            // layer. The Contains check keeps repeated Update passes from adding a series twice.
            foreach (Series series in this.GetSeries())
            {
                Boolean seriesAdded = false;
                series.ChartControl = this.ChartControl;
                Axis axisX = this.ChartControl.GetAxis(series.AxisX, AxisType.PrimaryX);
                Axis axisY = this.ChartControl.GetAxis(series.AxisY, AxisType.PrimaryY);

                foreach (ChartLayerViewer layer in this.ChartLayers)
                {
                    if (axisX == layer.AxisX && axisY == layer.AxisY)
                    {
                        if (!layer.Series.Contains(series))
                        {
                            layer.Series.Add(series);
                        }
                        seriesAdded = true;
                        break;
                    }
                }

                if (!seriesAdded)
                {
                    // A funnel series that matches no layer is dropped when any layer already
                    // exists, so it only gets a layer of its own when it comes first.
                    if (this.ChartLayers.Count > 0 &&
                        series.ChartType == ChartType.Funnel)
                    { continue; }

                    ChartLayerViewer layer = new ChartLayerViewer();
                    layer.Series.Add(series);
                    layer.AxisX = axisX;
                    layer.AxisY = axisY;
                    this.ChartLayers.Add(layer);
                }
            }
        }

        /// <summary>
        /// Creates the selection rectangle object.
        /// </summary>
        internal void CreateSelectionRectangle()
        {
            // Does nothing unless zooming is enabled. The path is reused, but its fill and stroke
            // are copied from the zoom settings on each call. Removing it before adding keeps a
            // single copy and moves it to the end of the children.
            if(this.ChartControl.ZoomRectangle.Enabled)
            {
                this.ChartControl.ZoomRectangle.GridArea = this;
                if (this.SelectionRectangle == null)
                {
                    this.SelectionRectangle = new Path();

                    RectangleGeometry rectangle = new RectangleGeometry();
                    
                    this.SelectionRectangle.Data = rectangle;

                }
                this.SelectionRectangle.Fill = this.ChartControl.ZoomRectangle.Fill;
                this.SelectionRectangle.Stroke = this.ChartControl.ZoomRectangle.Stroke;
                this.SelectionRectangle.StrokeThickness = this.ChartControl.ZoomRectangle.StrokeThickness;

                if (this.RootElement.Children.Contains(this.SelectionRectangle))
                {
                    this.RootElement.Children.Remove(this.SelectionRectangle);
                }
                this.RootElement.Children.Add(this.SelectionRectangle);                                             
            }
        }

        /// <summary>
        /// Forces a refresh of the draw part of the viewer.
        /// </summary>
        internal void Refresh()
        {
            // A full rebuild: the canvas and every layer's plotting pane are cleared, layers are
            // detached and discarded, and the draw runs with RefreshRequired true so new scroll
            // viewers get added.
            if (this.ChartControl != null &&
                this.ChartControl.RefreshEnabled &&
                this.RootElement != null)
            {
                this.RefreshRequired = true;
                this.RootElement.Children.Clear();
                this.SeriesGroups.Clear();
                foreach (ChartLayerViewer layer in this.ChartLayers)
                {
                    if (layer.PlottingPane != null)
                    {
                        layer.PlottingPane.Children.Clear();
                    }
                    layer.Detach();
                }
                this.ChartLayers.Clear();
                this.DrawGridArea();
            }
        }

        /// <summary>
        /// Forces a refresh of the draw part of the viewer.
        /// </summary>
        internal void Update()
        {
            // Keeps the existing layers and canvas children; with RefreshRequired false, scroll
            // viewers are not re-added and each layer refreshes in its lighter mode.
            if (this.ChartControl.RefreshEnabled)
            {
                this.RefreshRequired = false;
                this.DrawGridArea();
            }
        }

        /// <summary>
        /// Gets called when the size changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        void GridArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ChartControl == null || 
                this.ChartControl.ExceptionOccurred)
            { return; }

            // Invalid-operation and index errors during the redraw are reported through the chart
            // instead of escaping the event.
            try
            {
                // The last cursor X is shifted by the width change so the crosshair stays put
                // relative to the right edge. For example, width 500 to 400 with the cursor at 300
                // gives 300 - 100 = 200; Y is unchanged.
                Point transformedPosition = new Point(
                this.position.X - (e.PreviousSize.Width - e.NewSize.Width),
                this.position.Y);

                if (this.ChartControl.Crosshairs != null)
                    this.ChartControl.Crosshairs.UpdateByCursor(transformedPosition);
                // Redraws using whatever RefreshRequired the last Refresh or Update left.
                this.DrawGridArea();
            }
            catch (InvalidOperationException error)
            { this.ChartControl.ErrorMessage(error); }
            catch (IndexOutOfRangeException error)
            { this.ChartControl.ErrorMessage(error); }
        }

        /// <summary>
        /// Gets called when the mouse moves.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void GridArea_MouseMove(object sender, MouseEventArgs e)
        {
            this.position = new Point();
            // Stored so SizeChanged can reposition the crosshairs without a new mouse event.
            this.position = e.GetPosition(this);
            if (this.ChartControl.IsAxisChart() && this.ChartControl.Crosshairs != null)
            {
                this.ChartControl.Crosshairs.UpdateByCursor(position);
            }
            if (!this.ChartControl.ZoomRectangle.Enabled || SelectionRectangle == null 
                || !this.ChartControl.IsAxisChart())
            {
                return;
            }
            // Rect(start, end) bounds both points, so dragging in any direction gives a
            // positive-size rectangle.
            if (mousedown == true)
            {
                end = e.GetPosition(this);
                RectangleGeometry rectangle = (RectangleGeometry)this.SelectionRectangle.Data;
                rectangle.Rect = new Rect(start, end);
            }
        }

        void GridArea_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.ChartControl.Crosshairs == null)
                return;
            // Setting Visible here lets the next draw re-show the crosshairs; MouseLeave clears
            // it.
            this.ChartControl.Crosshairs.Visible = true;
            if (this.ChartControl.IsAxisChart())
            {
                this.ChartControl.Crosshairs.Show();
            }
        }

        void GridArea_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.ChartControl.Crosshairs == null)
                return;
            this.ChartControl.Crosshairs.Visible = false;
            this.ChartControl.Crosshairs.Hide();
        }

        void GridArea_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Dragging always stops on release, even when zooming is disabled.
            mousedown = false;
            if (this.ChartControl.ZoomRectangle.Enabled == true && this.SelectionRectangle != null)
            {
                Rect scaleRect = this.SelectionRectangle.Data.Bounds;
                // A click without a drag leaves a zero-size rectangle, so no zoom happens and the
                // rectangle is not cleared.
                if (scaleRect.Width <= 0 || scaleRect.Height <= 0)
                {
                    return;
                }
                
                // The fraction of the visible plot the selection covers, e.g. 100 of 400 pixels
                // gives 0.25.
                Double areaWidthScale = scaleRect.Width / this.ActualWidth;
                Double areaHeightScale = scaleRect.Height / this.ActualHeight;

                foreach (Axis ax in this.ChartControl.Axes)
                {
                    // Every axis gets scrolling turned on, even the ones below that have no
                    // zoombar to take the new values.
                    ax.ScrollEnabled = true;
                    switch (ax.AxisType)
                    {
                        case AxisType.PrimaryX:
                        case AxisType.SecondaryX:
                        // to get last scroll position:
                        Double previousXScaleVisibleWidth = this.ActualWidth / ax.ScrollScale;
                        Double previousScrollPositionX = 
                            (previousXScaleVisibleWidth - this.ActualWidth) * ax.ScrollPosition;

                        Double scrolledXPosition = scaleRect.X + previousScrollPositionX; //startPoint
                        Double xScaledPosition = (this.ActualWidth / ax.ScrollScale) - scaleRect.Width;

                        Double newScrollPositionX = scrolledXPosition / xScaledPosition;

                        // Multiplying by the covered fraction lowers the scale, and a scale below
                        // 1 makes the content wider than the view, so the plot zooms in.
                        Double newXAxisScale = ax.ScrollScale * areaWidthScale;

                        if (ax.AxisPanel != null && ax.AxisPanel.ScrollBar != null)
                        {
                            // The zoombar's range is moved first, and then the axis takes the same
                            // scale and position.
                            XamZoombar rangeSelector = ax.AxisPanel.ScrollBar;
                            if (rangeSelector != null)
                            {
                                rangeSelector.Range.FromScaleScroll(newXAxisScale, newScrollPositionX);
                                ax.ScrollScale = newXAxisScale;
                                ax.ScrollPosition = newScrollPositionX;
                                
                            }
                        }
                        break;

                    case AxisType.PrimaryY:
                    case AxisType.SecondaryY:

                        // Same conversion as for X, using heights and the selection's Y; a
                        // selection covering the full height gives a zero range and a division by
                        // zero.
                        Double previousYScaleVisibleHeight = this.ActualHeight / ax.ScrollScale;
                        Double previousScrollPositionY =
                            (previousYScaleVisibleHeight - this.ActualHeight) * ax.ScrollPosition;

                        Double scrolledYPosition = scaleRect.Y + previousScrollPositionY;
                        Double yScaledPosition = (this.ActualHeight / ax.ScrollScale) - scaleRect.Height;

                        Double newScrollPositionY = scrolledYPosition / yScaledPosition;

                        Double newYAxisScale = ax.ScrollScale * areaHeightScale;

                        if (ax.AxisPanel != null && ax.AxisPanel.ScrollBar != null)
                        {
                            XamZoombar rangeSelector = ax.AxisPanel.ScrollBar;
                            if (rangeSelector != null)
                            {
                                rangeSelector.Range.FromScaleScroll(newYAxisScale, newScrollPositionY);
                                ax.ScrollScale = newYAxisScale;
                                ax.ScrollPosition = newScrollPositionY;
                            }
                        }
                        break;
                    }
                }

                // Clearing Rect hides the rectangle until the next drag.
                this.SelectionRectangle.Data.ClearValue(RectangleGeometry.RectProperty);
            }
        }

        void GridArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.ChartControl.ZoomRectangle.Enabled == false)
            {
                return;
            }
            // The rectangle can be missing if zooming was enabled after the last draw.
            if (SelectionRectangle == null)
            {
                this.CreateSelectionRectangle();
            }
                mousedown = true;
                // Anchor and end start at the same point, so the rectangle begins with zero size
                // and grows in MouseMove.
                start = end = e.GetPosition(this);
                RectangleGeometry rectangle = (RectangleGeometry)this.SelectionRectangle.Data;
                rectangle.Rect = new Rect(start, end);
        }
        #endregion  // Private

        #endregion  // Methods
    }
}
