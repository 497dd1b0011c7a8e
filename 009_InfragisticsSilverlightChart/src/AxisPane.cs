using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Infragistics.AutomationPeers;
using Infragistics.Controls;
using Infragistics.Controls.Menus;
using Infragistics.Windows.Chart.Util;


namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// A class that hosts axes.
	/// </summary>
	public class AxisPane : Control, IDisposable
	{
		#region Constructor

		/// <summary>
		/// Creates and initializes a new instance of the <see cref="AxisPane"/> class.
		/// </summary>
		public AxisPane()
		{
			// Makes the control take the AxisPane style and template from the theme.
			this.DefaultStyleKey = typeof(AxisPane);
		}
		#endregion Constructor

		#region Members

		#region Public

		#region ScrollPanel
		/// <summary>
		/// Identifies the <see cref="ScrollPanel"/> property.
		/// </summary>
		public static readonly DependencyProperty ScrollPanelProperty =
			DependencyProperty.Register("ScrollPanel", typeof(Panel), typeof(AxisPane),
				new PropertyMetadata(null, OnPropertyChanged));

		/// <summary>
		/// Gets or sets the <see cref="Panel"/> that is used for the origin line and the plot area lines.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <b>ScrollPanel</b> property can be used to gain access to the panel that the axis uses for 
		/// its origin line and plot area lines. Each axis uses this panel to display the tickmarks and the labels.
		/// </para>
		/// </remarks>
		public Panel ScrollPanel
		{
			get
			{
				return (Panel)this.GetValue(AxisPane.ScrollPanelProperty);
			}
			internal set
			{	
				this.SetValue(AxisPane.ScrollPanelProperty, value);
			}
		}
		#endregion //ScrollPanel

		#region TickMarkPanel
		/// <summary>
		/// Identifies the <see cref="TickMarkPanel"/> property.
		/// </summary>
		public static readonly DependencyProperty TickMarkPanelProperty =
			DependencyProperty.Register("TickMarkPanel", typeof(Panel), typeof(AxisPane),
				new PropertyMetadata(null, OnPropertyChanged));

		/// <summary>
		/// Gets or sets the <see cref="Panel"/> that is used to display the tickmarks for an axis.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <b>TickMarkPanel</b> property can be used to gain access to the panel that the axis uses for 
		/// it's tickmarks. Each axis uses this panel to display the tickmarks and the labels.
		/// </para>
		/// </remarks>
		public Panel TickMarkPanel
		{
			get
			{
				return (Panel)this.GetValue(AxisPane.TickMarkPanelProperty);
			}
			internal set
			{
				this.SetValue(AxisPane.TickMarkPanelProperty, value);
			}
		}
		#endregion //TickMarkPanel

		#region LabelPanel
		/// <summary>
		/// Identifies the <see cref="LabelPanel"/> property.
		/// </summary>
		public static readonly DependencyProperty LabelPanelProperty =
			DependencyProperty.Register("LabelPanel", typeof(Panel), typeof(AxisPane),
				new PropertyMetadata(null, OnPropertyChanged));

		/// <summary>
		/// Gets or sets the <see cref="Panel"/> that is used to display the labels for an axis.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <b>LabelPanel</b> property can be used to gain access to the panel that the axis uses for 
		/// its labels. Each axis uses this panel to display the tickmarks and the labels.
		/// </para>
		/// </remarks>
		public Panel LabelPanel
		{
			get
			{
				return (Panel)this.GetValue(AxisPane.LabelPanelProperty);
			}
			internal set
			{
				this.SetValue(AxisPane.LabelPanelProperty, value);
			}
		}
		#endregion //LabelPanel

		#endregion //Public

		#region Protected & Internal

		protected const Double MINIMUMFONTSIZE = 8.0;

		#region ChartControl

		private XamWebChart chartControl;

		/// <summary>
		/// Gets a reference to the XamWebChart.
		/// </summary>
		protected internal XamWebChart ChartControl
		{
			get { return this.chartControl; }
			set { this.chartControl = value; }
		}
		#endregion //ChartControl

		#region RootElement

		private Panel rootElement;

		/// <summary>
		/// Gets or sets the root element of the AxisPane
		/// </summary>
		protected internal Panel RootElement
		{
			get { return this.rootElement; }
			set
			{
				this.rootElement = value;
			}
		}
		#endregion //RootElement

		#region Axis

		private Axis axis;

		/// <summary>
		/// Gets or sets the axis object its hosting.
		/// </summary>
		protected internal Axis Axis
		{
			get { return this.axis; }
			set { this.axis = value; }
		}
		#endregion //Axis

		#region GridArea

		private GridArea gridArea;

		/// <summary>
		/// Gets or sets the grid area the <see cref="AxisPane"/> belongs to.
		/// </summary>
		protected internal GridArea GridArea
		{
			get { return this.gridArea; }
			set { this.gridArea = value; }
		}
		#endregion //GridArea

		#region RefreshRequired

		private bool refreshRequired;

		/// <summary>
		/// Gets or sets a value indicating if the <see cref="AxisPane"/> needs to be refreshed
		/// </summary>
		protected internal bool RefreshRequired
		{
			get { return this.refreshRequired; }
			set { this.refreshRequired = value; }
		}
		#endregion RefreshRequired

		#region ScrollBar

		private Infragistics.Controls.XamZoombar scrollBar;

		/// <summary>
		/// Gets or sets the scrollbar for the <see cref="AxisPane"/>
		/// </summary>
		protected internal Infragistics.Controls.XamZoombar ScrollBar
		{
			get { return this.scrollBar; }
			set { this.scrollBar = value; }
		}
		#endregion //ScrollBar

		#region SuspendScrollBarUpdates

		private bool suspendScrollBarUpdates;

		/// <summary>
		/// Flag to signal whether the AxisPane's scrollbare updates should be suspended.
		/// </summary>
		protected internal bool SuspendScrollBarUpdates
		{
			get { return this.suspendScrollBarUpdates; }
			set { this.suspendScrollBarUpdates = value; }
		}
		#endregion SuspendScrollBarUpdates

		#endregion //Protected & Internal

		#endregion // Members

		#region Methods

		#region Public

		#region Dispose

		/// <summary>
		/// Clears and releases the panels and references held by the <see cref="AxisPane"/>.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Each panel's children are cleared before the reference is dropped, so its elements
			// are detached from the panel.
			if (this.ScrollPanel != null)
				this.ScrollPanel.Children.Clear();
			this.ScrollPanel = null;

			if (this.TickMarkPanel != null)
				this.TickMarkPanel.Children.Clear();
			this.TickMarkPanel = null;

			if (this.LabelPanel != null)
				this.LabelPanel.Children.Clear();
			this.LabelPanel = null;

			if (this.RootElement != null)
				this.RootElement.Children.Clear();
			this.RootElement = null;

			this.ChartControl = null;
			this.GridArea = null;
			this.ScrollBar = null;
		}

		/// <summary>
		/// Releases the resources used by the <see cref="AxisPane"/>.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion //Dispose

		#region Refresh



		/// <summary>
		/// Redraws the layer.
		/// </summary>
		public virtual void Refresh()
		{
		}

		#endregion //Refresh

		#region Update

		/// <summary>
		/// Updates the Axis and all its child elements.
		/// </summary>
		public virtual void Update( )
		{
		}
		#endregion //Update

		#endregion //Public

		#region Protected & Internal

		#region GetTickMarkIntervals
		/// <summary>
		/// Method that is used to get the tick mark intervals 
		/// based on the major and minor tick mark unit settings.
		/// </summary>
		/// <param name="axis">The axis for which the intervals are required.</param>
		/// <param name="interval">Must be an interval of the current
		/// axis's interval field.</param>
		protected internal IEnumerable<double> GetTickMarkIntervals(Axis axis, double interval, bool major)
		{
			// Logarithmic minor ticks come back as raised values, not positions; IsValueVisible
			// raises the window bounds for the same case.
			if (axis.Logarithmic && !major)
				return this.GetLogarithmicMinorTickMarkIntervals(axis, interval);

			return GetTickMarkIntervals(axis, interval);
		}

		#region GetTickMarkIntervals

		private IEnumerable<double> GetTickMarkIntervals(Axis axis, double interval)
		{
			// interval must be greater than zero or this loop never advances. Both ends are
			// inclusive: minimum 0, maximum 10 and interval 2.5 yield 0, 2.5, 5, 7.5 and 10.
			for (double i = axis.InternalMinimum; i <= axis.InternalMaximum; i += interval)
			{
				yield return (double)i;
			}
		}

		/// <summary>
		/// Steps in axis units and yields the matching position for each step, so major ticks line
		/// up with the gridlines.
		/// </summary>
		private IEnumerable<double> GetLogTickMarkIntervals(Axis axis, double interval)
		{
			for (double i = axis.InternalMinimum; i <= axis.InternalMaximum; i += interval)
			{
				//we want to iterate the axis positions based on the axis unit 
				//NOT position, because this is what the Axis.Position enumeration is 
				//based on; the position of gridlines.
				yield return axis.GetPosition(i);
			}
		}

		#endregion // GetTickMarkIntervals

		#endregion //GetTickMarkIntervals

		#region GetLogarithmicMinorTickMarkIntervals

		/// <summary>
		/// Gets the minor tick mark intervals of a logarithmic axis.
		/// </summary>
		/// <param name="axis"></param>
		/// <param name="interval"></param>
		private IEnumerable<double> GetLogarithmicMinorTickMarkIntervals(Axis axis, double interval)
		{
			List<double> list = new List<double>();

			//cheat a bit, if the MajorTickMark.Unit is zero, change it to 
			//axis.InternalInterval
			double actualMajorUnit = axis.InternalInterval;
			// A missing major tick mark or a Unit of zero falls back to the axis interval, so the
			// major stepping below never uses a zero step.
			if ((null != axis.MajorTickMark) && axis.MajorTickMark.Unit != 0.0d)
				actualMajorUnit = axis.MajorTickMark.Unit;

			//cheat a bit; initialize prevPoint to at -infinity so ALL minor
			//tickmarks are recognized when moving the window
			double prevPoint = Double.MinValue;

			//get an enumerator for all the major tickmarks
			foreach (double point in this.GetLogTickMarkIntervals(axis, actualMajorUnit))
			{
				// The first major tick only seeds prevPoint; minor ticks are produced between each
				// pair of consecutive majors, so fewer than two majors give an empty list.
				if (prevPoint == Double.MinValue)
				{
					//must be the first time through, set prevPoint for use
					//next go around
					prevPoint = point;
					continue;
				}
				
				//get the pixel values as logs since we're going to have to
				//raise to the log_base to get back to axis units
				double prevPointPixel = axis.GetPixelValue(prevPoint);
				double currentPixel	= axis.GetPixelValue(point);
				// Raising the base brings both ends back to axis units, so the minor ticks are
				// spaced evenly in value rather than evenly on screen. With base 10, values 1 and
				// 2 become 10 and 100.
				prevPointPixel = Math.Pow(axis.LogarithmicBase, prevPointPixel);
				currentPixel = Math.Pow(axis.LogarithmicBase, currentPixel);

				//reverse our max and min points if neccessary to make the maths
				//a little more simple
				if (prevPointPixel > currentPixel)
				{
					// Swapping keeps prevPointPixel as the lower bound, so the stepping below only
					// has to move upward.
					double temp = prevPointPixel;
					prevPointPixel = currentPixel;
					currentPixel = temp;
				}

				// Each minor step is the fraction interval of the span between two raised major
				// ticks. With base 10, majors raising to 10 and 100 and interval 0.1, the step is
				// 9, giving minor ticks at 19, 28, ... 91; 100 itself is left to the major tick.
				double difference = ((currentPixel - prevPointPixel) * interval);

				double subPoint = prevPointPixel + difference;
				while (subPoint < currentPixel)
				{
					list.Add(subPoint);

					//increment the new subpoint
					subPoint += difference;
				}

				prevPoint = point;
			}

			// Unlike the major enumerators, this one builds the whole list up front.
			return list;
		}

		#endregion //GetLogarithmicMinorTickMarkIntervals

		#region IsValueVisible

		/// <summary>
		/// Determines whether a value lies within the visible window of the axis.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="major"></param>
		/// <returns></returns>
		protected internal bool IsValueVisible(double value, bool major)
		{
			//must raise the axis values to the log_base
			//to get back to axis value
			double minimum = this.Axis.WindowMinimum;
			double maximum = this.Axis.WindowMaximum;
			// Minor values on a logarithmic axis are in raised units, so the window bounds are
			// raised to match before the comparison. Both bounds count as visible.
			if (this.Axis.Logarithmic && !major)
			{
				minimum = Math.Pow(this.Axis.LogarithmicBase, minimum);
				maximum = Math.Pow(this.Axis.LogarithmicBase, maximum);
			}

			if (value < minimum || value > maximum)
				return false;

			return true;
		}

		#endregion //IsValueVisible

		#region GetLabelTextByAxisValue

		/// <summary>
		/// Assumes that value is an actual axis value; not a position.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string GetLabelTextByAxisValue(double value, int labelIndex)
		{
			// Only the first layer that uses this axis, and only its first series, supplies
			// indexed labels.
			List<ChartLayerViewer> list = this.ChartControl.GetChartLayers(this.Axis);

			
			//assumes that any axis that has a generic label for it's values
			//only contains a single series
			ChartLayerViewer model = null;
			System.Globalization.CultureInfo ci = CultureInfoHelper.CultureToUse;
			if (list != null && list.Count > 0)
				model = list[0];

			if (this.Axis.Indexed && model != null && model.Series.Count > 0)
			{
				// Falls back to the numeric value when labelIndex is past the last data point or
				// the point has no label.
				if ( (model.Series.Count == 0)			||
					(model.Series[0].DataPoints.Count <= labelIndex)		||
					(string.IsNullOrEmpty(model.Series[0].DataPoints[labelIndex].Label)) )
					return value.ToString(ci);
				else
				{
					Series series = model.Series[0];
					// A label format takes precedence over the data point's own label. The format
					// receives the numeric value, not the label text.
					if (!string.IsNullOrEmpty(this.Axis.Label.Format))
						return string.Format(ci,
							this.Axis.Label.Format,
							value);
					else
						return series.DataPoints[labelIndex].Label.ToString(ci);
				}
			}
			
			//where the axis is a DateTime axis we want to format the date value
			if (this.Axis.IsDateTime)
			{
				//date time axes get formatted as OADates
				DateTime date = DateTime.FromOADate(value);

				// Date labels use the current culture, while the other labels use
				// CultureInfoHelper.CultureToUse. Without a format, the date is shown as
				// day/month/two-digit year.
				if (this.Axis.Label != null && !string.IsNullOrEmpty(this.Axis.Label.Format))
				{
					//current culture date formatting
					return string.Format(CultureInfo.CurrentCulture, this.Axis.Label.Format, date);
				}
				else return string.Format(CultureInfo.CurrentCulture, "{0:dd/MM/yy}", date);
			}

			if (this.Axis.Logarithmic)
			{
				// A logarithmic value is the exponent, so it is shown raised: with base 10, a
				// value of 2 shows as 100.
				return FormatString(ci, Math.Pow(this.Axis.LogarithmicBase, value));
			}
			
			return FormatString(ci, value);
		}

		#endregion //GetLabelTextByAxisValue

		#region FormatString

		internal string FormatString(CultureInfo cultureToUse, double position)
		{
			string formattedString = string.Empty;
			string format = string.Empty;
			if (this.Axis != null && this.Axis.Label != null)
			{
				format = this.Axis.Label.Format;
			}

			// The label format is a composite format with the value as {0}. For example, "{0:N1}"
			// turns 1234.5 into "1,234.5" under a culture that uses comma grouping.
			if (!string.IsNullOrEmpty(format))
			{
				formattedString = string.Format(cultureToUse,
					   format,
					   position);
			}
			else
			{
				formattedString = position.ToString(cultureToUse);
			}

			return formattedString;
		}

		#endregion //FormatString

		#region UpdateLayers

		internal void UpdateLayers( )
		{
			foreach( ChartLayerViewer layer in this.GridArea.ChartLayers )
			{
				// Only layers that plot against this axis on X or Y are redrawn. Their pending
				// flag is cleared because they are refreshed here directly.
				if ( layer.AxisX == this.Axis || layer.AxisY == this.Axis )
				{
					layer.RefreshRequired = false;
					layer.Refresh();
				}
			}
		}

		#endregion // UpdateLayers

		#region OnPropertyChanged

		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			AxisPane axisPane = d as AxisPane;

			if (axisPane != null)
			{
			}
		}

		#endregion // OnPropertyChanged

		#endregion //Protected & Internal

		#endregion // Methods
	}
}
