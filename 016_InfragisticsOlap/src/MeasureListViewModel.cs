using System;
using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents a virtual item for measures.
	/// </summary>
	public class MeasureListViewModel : IMeasureListViewModel

	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MeasureListViewModel"/> class.
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="measures">The measures.</param>
		public MeasureListViewModel(string caption, IList<IMeasure> measures)
		{
			// The setter is private, so the caption is fixed once constructed.
			this.Caption = caption;
			// The caller's list is wrapped in a new collection.
			this.Measures = new OlapElementCollection<IMeasure>(measures);
		}

		/// <summary>
		/// Gets the collection of measures.
		/// </summary>
		/// <value>The measures collection.</value>
		public OlapElementCollection<IMeasure> Measures { get; private set; }

		/// <summary>
		/// Gets or sets the <see cref="MeasureListLocation"/>.
		/// </summary>
		/// <value>
		/// One of the enumeration values that specifies the position
		/// in the olap view model where this measure list is
		/// located (rows or columns).
		/// </value>
		public MeasureListLocation MeasureListLocation { get; set; }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index { get; set; }

		/// <summary>
		/// Gets or sets the caption.
		/// </summary>
		/// <value>The caption.</value>
		public string Caption { get; private set; }

		/// <summary>
		/// Detaches from provider.
		/// </summary>
		public virtual void DetachFromProvider()
		{
			
		}

		/// <summary>
		/// Attaches to provider.
		/// </summary>
		public virtual void AttachToProvider()
		{
			
		}

		/// <summary>
		/// Updates the measures.
		/// </summary>
		/// <param name="measures">The measures.</param>
		public void UpdateMeasures(IList<IMeasure> measures)
		{
		    // Replaces the collection instance instead of changing it. Anyone holding the previous
		    // Measures keeps the old list, and no change notification is raised.
		    this.Measures = new OlapElementCollection<IMeasure>(measures);
		}
	}
}
