using System.Collections.ObjectModel;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
	/// Represents a collection of <see cref="Series"/> objects.
	/// </summary>
	public class SeriesCollection : ObservableCollection<Series>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SeriesCollection"/> class.
        /// </summary>
        public SeriesCollection()
        {
        }
    }
}
