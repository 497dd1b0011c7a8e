using Infragistics.Controls.Grids;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a collection of header rows.
    /// </summary>
    public class PivotHeaderRowCollection : Infragistics.Collections.CollectionBase<PivotHeaderRow>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotHeaderRowCollection"/> class.
        /// </summary>
        public PivotHeaderRowCollection()
        {
        }
    }
}
