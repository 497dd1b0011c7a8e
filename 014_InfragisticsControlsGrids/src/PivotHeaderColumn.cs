namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// PivotColumnBase inherited class
    /// </summary>
    public class PivotHeaderColumn : PivotColumnBase
    {
        #region Constructor

        /// <summary>
        /// Creates new object of type PivotHeaderColumn
        /// </summary>
        /// <param name="gridLayout"></param>
        public PivotHeaderColumn(PivotGridLayout gridLayout)
            : base(gridLayout)
        {
        }

        #region ColumnOffset

        /// <summary>
        /// Gets or sets the column offset
        /// </summary>
        public double ColumnOffset
        {
            // Stored only; nothing in this class reads or validates it.
            get;
            set;
        }

        #endregion // ColumnOffset

        #region IsResizable

        /// <summary>
        /// Indicates whether the column is resizable
        /// </summary>
        public override bool IsResizable
        {
            // Header columns can always be resized; the property has no setter.
            get { return true; }
        }
        #endregion // IsResizable
        #endregion // Constructor
    }
}
