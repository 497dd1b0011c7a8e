using Infragistics.Controls.Grids;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a header row.
    /// </summary>
    public class PivotHeaderRow : PivotRowBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotHeaderRow"/> class.
        /// </summary>
        /// <param name="gridLayout">Grid layout manager.</param>
        public PivotHeaderRow(PivotGridLayout gridLayout): base(gridLayout)
		{
		}
    }
}
