using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents the metadata for a measure where data is provided by a <see cref="IDataProvider"/>.
    /// </summary>
    public interface IMeasureViewModel : IAreaItemViewModel
    {
        /// <summary>
        /// Gets the data provider.
        /// </summary>
        /// <value>The data provider.</value>
        IDataProvider DataProvider { get; }

        /// <summary>
        /// Gets the measure.
        /// </summary>
        /// <value>The measure.</value>
        IMeasure Measure { get; }

        /// <summary>
        /// Gets the olap view model where <see cref="IMeasureViewModel"/> is used.
        /// </summary>
        /// <value>The olap view model.</value>
        IOlapViewModel ViewModel { get; }
    }
}
