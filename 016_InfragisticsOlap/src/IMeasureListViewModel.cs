using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents a virtual item for measures.
	/// </summary>
	public interface IMeasureListViewModel : IAreaItemViewModel
	{
		/// <summary>
		/// Gets the collection of measures.
		/// </summary>
		/// <value>The measures collection.</value>
		OlapElementCollection<IMeasure> Measures { get; }

		/// <summary>
		/// Gets or sets the <see cref="MeasureListLocation"/>.
		/// </summary>
		/// <value>
		/// One of the enumeration values that specifies the position
		/// in the olap view model where this measure list is
		/// located (rows or columns).
		/// </value>
		MeasureListLocation MeasureListLocation
		{
			// The setter allows the list to move between rows and columns after construction.
			// MeasureListViewModel stores it without raising change notification.
			get;
			set;
		}

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
	    int Index { get; set; }
	}
}
