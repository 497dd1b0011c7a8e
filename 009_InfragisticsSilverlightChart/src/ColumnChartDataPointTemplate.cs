/*
 * A column point whose only geometry work is rounding the corners of its template's root border.
 * The rounding can be set before or after the template is applied, and it reaches the border
 * either way.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Represents column data point visual in a column chart series.
    /// </summary>
    public class ColumnChartDataPointTemplate : DataPointTemplate
    {
        #region Members

        private double _RectangleRounding;

        #endregion //Members	
	
        #region Constructor

        /// <summary>
        /// Constructor for object of ColumnChartDataPointTemplate class.
        /// </summary>
        public ColumnChartDataPointTemplate()
        {
            this.DefaultStyleKey = typeof(ColumnChartDataPointTemplate);
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Null until OnApplyTemplate finds a Border named "RootElement", and stays null if the
        /// template has none.
        /// </summary>
        internal Border RootElement { get; private set; }


        /// <summary>
        /// Setting this before the template exists only stores the value, and OnApplyTemplate
        /// applies it later. Setting it afterwards updates the border immediately.
        /// </summary>
        internal double RectangleRounding
        {
            get { return this._RectangleRounding; }
            set
            {
                this._RectangleRounding = value;
                if (RootElement != null)
                {
                    this.RootElement.CornerRadius = new CornerRadius(RectangleRounding);
                }
            }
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
            // Re-applies the stored rounding because a new template brings a fresh border with
            // default corners.
            RootElement = GetTemplateChild("RootElement") as Border;
            if (RootElement != null)
            {
                RootElement.CornerRadius = new CornerRadius(RectangleRounding);
            }
        }
        #endregion // Public Methods

        #endregion // Methods
    }
}
