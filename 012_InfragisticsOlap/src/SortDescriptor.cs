using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents a structure holding a <see cref="Tuple"/> on which the sorting will be applied and the <see cref="SortDirection"/> in which the sorting will be applied.
    /// </summary>
    public class SortDescriptor
    {
        /// <summary>
        /// Gets or sets the method that will be used to sort the data.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "The API of the System is preventing us from doing more ...")]
        public SortDirection SortDirection { get; set; }

        /// <summary>
        /// Gets or sets the tuple on which the sort will be applied.
        /// </summary>
        public ITuple Tuple { get; set; }
    }
}
