namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents a measure of a cube.
    /// </summary>
    public interface IMeasure : IOlapElement
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        ///<summary>
        /// Gets the group name.
        ///</summary>
        string GroupName { get; }

		///<summary>
		///Gets or sets the type of the aggregator.
		///</summary>
		///<value>The type of the aggregator.</value>
		AggregatorType AggregatorType { get; set; }
    }
}
