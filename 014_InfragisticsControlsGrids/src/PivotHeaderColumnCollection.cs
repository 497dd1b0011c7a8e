namespace Infragistics.Controls.Grids
{
    using Infragistics.Collections;
    /// <summary>
    /// A strongly-typed collection of PivotHeaderColumn objects.
    /// </summary>
    public class PivotHeaderColumnCollection : CollectionBase<PivotHeaderColumn>
    {
        #region Constructor
        /// <summary>
        /// Creates new object of type PivotHeaderColumnCollection
        /// </summary>
        public PivotHeaderColumnCollection()
        {
        }
        #endregion // Constructor
    }
}
