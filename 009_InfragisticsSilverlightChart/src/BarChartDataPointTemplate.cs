/*
 * Holds the template for one bar chart item and keeps the corner radius of its root border in step
 * with a rounding value. The value may be set before or after the template loads: the setter
 * updates the border if present, and OnApplyTemplate applies the stored value once the border is
 * found.
 */
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// A template used for bar Chart items
    /// </summary>
    public class BarChartDataPointTemplate : DataPointTemplate
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BarChartDataPointTemplate"/> class.
        /// </summary>
        public BarChartDataPointTemplate()
        {
            DefaultStyleKey = typeof(BarChartDataPointTemplate);
        }
        
        #region Private Members
        /// <summary>
        /// Zero gives square corners until a value is set.
        /// </summary>
        private double _RectangleRounding = 0.0;
        #endregion

        #region Internal Members
        internal Border RootElement
        {
            get;
            private set;
        }

        internal double RectangleRounding
        {
            get
            {
                return _RectangleRounding;
            }
            set
            {
                _RectangleRounding = value;
                // RootElement is still null before OnApplyTemplate, so the value is only stored
                // then.
                if (RootElement != null)
                {
                    RootElement.CornerRadius = new CornerRadius(RectangleRounding);
                }
            }
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Called when the template is loaded.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as cast leaves RootElement null when the part is missing or not a Border.
            this.RootElement = this.GetTemplateChild("RootElement") as Border;
            if (RootElement != null)
            {
                RootElement.CornerRadius = new CornerRadius(RectangleRounding);
            }
        }
        #endregion
    }
}
