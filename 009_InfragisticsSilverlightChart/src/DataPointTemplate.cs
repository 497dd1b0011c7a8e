using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
	/// <summary>
	/// Represents a data point template within a series.
	/// </summary>
	public class DataPointTemplate : Control
	{
		#region Members
        private int _pointIndex;
        private int _seriesIndex;
        private DataPoint _dataPoint;
        private Series _series;
        private ChartSeries _chartSeries;
		#endregion // Members

		#region Dependency Properties

		#region Stroke

        /// <summary>
        /// Identifies the Stroke dependency property.
        /// </summary>
		public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register( "Stroke", typeof( Brush ), typeof( DataPointTemplate ), null);

		#endregion // Stroke
 
        #region Fill

        /// <summary>
        /// Identifies the Fill dependency property.
        /// </summary>
		public static readonly DependencyProperty FillProperty = DependencyProperty.Register( "Fill", typeof( Brush ), typeof( DataPointTemplate ), null);

		#endregion // Fill
 
		#region StrokeThickness

        /// <summary>
        /// Identifies the StrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = 
            DependencyProperty.Register( "StrokeThickness", typeof( double ), typeof( DataPointTemplate ), new PropertyMetadata( 1d ) );

		#endregion // StrokeThickness
 
		#region Tooltip

        /// <summary>
        /// Identifies the Tooltip dependency property.
        /// </summary>
        public static readonly DependencyProperty TooltipProperty = 
            DependencyProperty.Register("ToolTip", typeof(object), typeof(DataPointTemplate), new PropertyMetadata(null));

		#endregion // Tooltip

		#endregion //Dependency Properties

		#region Constructor

		/// <summary>
		/// DefaultStyleKey makes the control look up its default template by this type.
		/// </summary>
		public DataPointTemplate()
		{
			this.DefaultStyleKey = typeof( DataPointTemplate );
            // Every template instance gets its own empty store keyed by Type.
            Data = new Dictionary<Type, object>();
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		#region Stroke

        /// <summary>
        /// Gets/sets the Stroke dependency property.
        /// </summary>
		public Brush Stroke
		{
			// Stroke, Fill, StrokeThickness and ToolTip are registered without change callbacks.
			// Setting them redraws nothing here; they only carry values for the template to bind
			// to.
			get
			{ 
				return (Brush)this.GetValue( StrokeProperty ); 
			}
			set
			{
				this.SetValue( StrokeProperty, value ); 
			}
		}

		#endregion // Stroke	
		#region Fill

        /// <summary>
        /// Gets/sets the Fill dependency property.
        /// </summary>
		public Brush Fill
		{
			get 
			{ 
				return (Brush)this.GetValue( FillProperty ); 
			}
			set 
			{
				this.SetValue( FillProperty, value ); 
			}
		}

		#endregion // Fill

		#region StrokeThickness

        /// <summary>
        /// Gets/sets the StrokeThickness dependency property.
        /// </summary>
		public double StrokeThickness
		{
			get
			{ 
				return (double)this.GetValue( StrokeThicknessProperty );
			}
			set 
			{ 
				this.SetValue( StrokeThicknessProperty, value ); 
			}
		}


		#endregion // StrokeThickness

		#region Tooltip

        /// <summary>
        /// Gets/sets the Tooltip dependency property.
        /// </summary>
        public object ToolTip
        {
            // The property is registered as "ToolTip", matching this CLR name. Bindings and XAML
            // must use that spelling, not the field name TooltipProperty.
            get
            {
                return this.GetValue(TooltipProperty);
            }
            set
            {
                this.SetValue(TooltipProperty, value);
            }
        }

		#endregion // Tooltip

		#region PointIndex

        /// <summary>
        /// Gets the point index.
        /// </summary>
		public int PointIndex
		{
			// The index setters are internal, so code outside the assembly can read them but not
			// set them.
			get { return _pointIndex; }
			internal set { _pointIndex = value; }
		}
		#endregion // PointIndex

		#region SeriesIndex

        /// <summary>
        /// Gets the series index.
        /// </summary>
		public int SeriesIndex
		{
			get { return _seriesIndex; }
			internal set { _seriesIndex = value; }
		}
		#endregion // SeriesIndex

		#region DataPoint

        /// <summary>
        /// Gets the data point.
        /// </summary>
		public DataPoint DataPoint
		{
			// DataPoint, Series and ChartSeries are plain fields, not dependency properties.
			// Assigning them raises no change notification, so template bindings do not see later
			// assignments.
			get { return _dataPoint; }
			internal set { _dataPoint = value; }
		}
		#endregion // DataPoint

		#region Series

		/// <summary>
		/// Gets the owning series
		/// </summary>
		public Series Series
		{
			get { return _series; }
			internal set { _series = value; }
		}

		#endregion // Series

		#region ChartSeries

		/// <summary>
		/// Gets the owning ChartSeries
		/// </summary>
		public ChartSeries ChartSeries
		{
			get { return _chartSeries; }
			internal set { _chartSeries = value; }
		}

		#endregion // ChartSeries

		#endregion //Public Properties

		#region Internal Properties

		#region Data

        /// <summary>
        /// Gets and sets the Data. 
        /// </summary>
        internal Dictionary<Type, object> Data
		{
			get;
			set;
        }

		#endregion // Data	
		#endregion //Internal Properties

		#endregion //Properties
	}
}
