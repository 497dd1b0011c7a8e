/*
 * Declares a chart stripe control that uses its own type as the default style key. It carries
 * internal references to the owning chart control and to the axis it belongs to, both plain fields
 * that stay null until assigned.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Resources;


namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// highlight a section of an XamWebChart
    /// </summary>
    public class Stripe : StripeBase
    {
        #region Fields

        XamWebChart _chartControl;

        Axis _axis;
        #endregion Fields
        #region Constructor


        /// <summary>
        /// constructor
        /// </summary>
        public Stripe()
        {
           // Makes the platform look up the default template keyed by Stripe rather than the base
           // class.
           DefaultStyleKey = typeof(Stripe);
        }
        #endregion Constructor
        #region Internal Properties
        internal XamWebChart ChartControl
        {
            get { return _chartControl; }
            set { _chartControl = value; }
        }
        internal Axis Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }
        #endregion Internal Properties
    }
}
