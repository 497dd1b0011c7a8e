using System.Windows;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// Implementation of a <see cref="StripeGroup"/>.
    /// </summary>
    public class StripeGroup : StripeGroupBase
    {

        /// <summary>
        /// Both stay null until assigned internally; while ChartControl is null, property changes
        /// cause no refresh.
        /// </summary>
        private XamWebChart _chartControl;
        private Axis _axis;
        #region Public

        /// <summary>
        ///  Initializes an instance of <see cref="StripeGroup"/>.
        /// </summary>
        public StripeGroup()
        {
        }

        #endregion // Public

        #region Internal
        /// <summary>
        /// Gets/sets the Chart control
        /// </summary>
        internal XamWebChart ChartControl
        {
            get { return _chartControl; }
            set { _chartControl = value; }
        }

        /// <summary>
        /// Gets/sets the Axis
        /// </summary>
        internal Axis Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }

        #endregion // Internal

        #region Public Properties
        /// <summary>
        /// Gets/sets the <see cref="Animation"/> of the stripe group.
        /// </summary>
        public Animation Animation
        {
            // A null value means the stripe group has no animation.
            get { return (Animation)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="System.Windows.DependencyProperty"/> of the <see cref="Animation"/> property.
        /// </summary>
        public static readonly DependencyProperty AnimationProperty = DependencyProperty.Register(
            "Animation",
            typeof(Animation),
            typeof(StripeGroup),
            new PropertyMetadata(null,
                new PropertyChangedCallback(StripeGroupBase.OnPropertyChanged)));

        #endregion // Public Properties

        #region Overrides

        /// <summary>
        /// Runs on every change to a registered property of this group, Animation included, since
        /// its metadata routes changes through StripeGroupBase.OnPropertyChanged. Only the grid is
        /// redrawn, once for each chart layer that uses this group's axis.
        /// </summary>
        protected override void OnPropertyChanged(
            DependencyPropertyChangedEventArgs e)
        {
            // Changes made before the group is attached to a chart, or after the chart has
            // recorded an exception, are ignored and trigger no redraw.
            if (ChartControl != null && !ChartControl.ExceptionOccurred)
            {
                foreach (ChartLayerViewer chartLayer in ChartControl.GetChartLayers(this.Axis))
                {
                    chartLayer.RefreshGrid();
                }
            }
        }
        #endregion // Overrides
    }
}
