using System.Collections.Generic;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents the default viewmodel for the consumer.
    /// </summary>
    /// <remarks>This class follows <b>MVVM</b> design pattern.</remarks>
    public class MeasureListViewModel : IMeasureListViewModel
    {
        /// <summary>
        /// Initializes a new instance of <see cref="T:MeasureListViewModel"/>
        /// </summary>
        /// <param name="caption">Name of the measure list.</param>
        /// <param name="measures">The measures.</param>
        public MeasureListViewModel(string caption, IList<IMeasure> measures)
        {
            // The measures are wrapped in a new collection; later changes go through
            // UpdateMeasures.
            this.Caption = caption;
            this.Measures = new OlapElementCollection<IMeasure>(measures);
        }

        /// <summary>
        /// Gets the collection of the <see cref="IMeasure">measures</see> for this instance.
        /// </summary>
        /// <value>The collection of the <c>measures</c> for this instance.</value>
        public OlapElementCollection<IMeasure> Measures { get; private set; }
        /// <summary>
        /// Gets the name of the measure list.
        /// </summary>
        /// <value>The measure list caption.</value>
        public string Caption { get; private set; }

        /// <summary>
        /// Detaches the current instance from the events of the <see cref="DataProvider"/>
        /// </summary>
        public virtual void DetachFromProvider()
        {
        }

        /// <summary>
        /// Attaches the current instance to the events of the <see cref="DataProvider"/>.
        /// </summary>
        public virtual void AttachToProvider()
        {
        }

        /// <summary>
        /// Replaces Measures with a new collection; no change notification is raised, so bindings
        /// keep the old one.
        /// </summary>
        public void UpdateMeasures(IList<IMeasure> measures)
        {
            this.Measures = new OlapElementCollection<IMeasure>(measures);
        }
    }
}
