using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Defines sorting for a tuple.
    /// </summary>
    public class SortDescriptor
    {
        /// <summary>
        /// Gets or sets the sort direction on the axis.
        /// </summary>
        /// <value>The sort direction.</value>
        public SortDirection SortDirection
        { get; set; }

        /// <summary>
        /// Gets or sets the tuple.
        /// </summary>
        /// <value>The tuple.</value>
        public ITuple Tuple
        { get; set; }
    }
}
