namespace Infragistics.Silverlight.Chart
{
    #region Documentation

    #endregion //Documentation
    /// <summary>
    /// Funnel chart settings. The defaults are descending sort, full maximum radius, and a 3
    /// percent threshold for the Others category.
    /// </summary>
    public class FunnelChartAppearance : ChartTypeAppearance
    {
        #region Constructors

        #region Documentation

        #endregion //Constructors
        public FunnelChartAppearance()
        {

        }

        #endregion //Constructors

        #region Private Members
        private double _spacing = 0;
        /// <summary>
        /// A value of 0 lets the chart choose the minimum size itself.
        /// </summary>
        private double _radiusMin = 0; // default to 0, the chart will help determine the minimum size automatically if needed.
        private SortStyle _sort = SortStyle.Descending;
        private HierarchicalChartAxis _axis = HierarchicalChartAxis.HeightAndRadius;
        private double _radiusMax = 1.0d;
        private double _othersCategoryPercent = 3;
        private const string OTHERSCATEGORYTEXT_DEFAULT = "Others";
        private string _othersCategoryText = OTHERSCATEGORYTEXT_DEFAULT;
        #endregion Private Members

        #region Public Members
        



        #region Sort

        #region Documentation

        #endregion //Documentation
		public virtual SortStyle Sort
        {
            get
            {
                return _sort;
            }
            set
            {
                _sort = value;
            }
        }
        #endregion //Sort

        #region Axis

        #region Documentation

        #endregion //Documentation
        public HierarchicalChartAxis Axis
        {
            get
            {
                return _axis;
            }
            set
            {
                _axis = value;
            }
        }
        #endregion //Axis

        #region Spacing

        #region Documentation
        /// <summary>
        /// Gets or sets the space between slices in the funnel chart
        /// </summary>
        /// <remarks>
        /// The space between slices should be between 0 and 1, where .1 = 10% of the minimum slice height.
        /// </remarks>
        #endregion //Documentation
		public virtual double Spacing
        {
            get
            {
                return _spacing;
            }
            set
            {
                // No range check is done, even though the documented range is 0 to 1.
                _spacing = value;
            }
        }
        #endregion //Spacing

        #region RadiusMax

        #region Documentation
        /// <summary>
        /// Gets or sets the maximum radius (as a percentage, 0-1) that the Funnel chart will draw.
        /// </summary>
        #endregion //Documentation
        public double RadiusMax
        {
            get
            {
                return _radiusMax;
            }
            set
            {
                _radiusMax = value;
            }
        }
        #endregion //RadiusMax

        #region RadiusMin

        #region Documentation
        /// <summary>
        /// Gets or sets the minimum radius (as a percentage, 0-1) that the Funnel chart will draw.
        /// </summary>
        #endregion //Documentation
        public double RadiusMin
        {
            get
            {
                return _radiusMin;
            }
            set
            {
                _radiusMin = value;
            }
        }
        #endregion //RadiusMin


        #region OthersCategoryPercent

        #region Documentation
        /// <summary>
        /// Gets or sets the percent of the total sum after which funnel slices
        /// will be put into an 'Others' category.
        /// </summary>
        #endregion //Documentation
		public virtual double OthersCategoryPercent
        {
            get
            {
                return _othersCategoryPercent;
            }
            set
            {
                // The value is stored as given, with no range check.
                _othersCategoryPercent = value;
            }
        }
        #endregion //OthersCategoryPercent


        #region OthersCategoryText

        #region Documentation

        #endregion //Documentation
		public virtual string OthersCategoryText
        {
            get
            {
                return _othersCategoryText;
            }
            set
            {
                _othersCategoryText = value;
            }
        }
        #endregion //OthersCategoryText
        #endregion //Public Members
    }
}
