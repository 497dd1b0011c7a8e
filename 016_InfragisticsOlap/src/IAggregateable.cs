namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an object whose values can be aggregated.
    /// </summary>
    public interface IAggregateable
    {
        /// <summary>
        /// Gets or sets a custom <see cref="IAggregator"/> instance.
        /// </summary>
        /// <value>The aggregator.</value>
        IAggregator Aggregator { get; set; }

		/// <summary>
		/// Gets the value from <see cref="IAggregateable"/> that corresponds to data property during aggregation.
		/// </summary>
		/// <param name="instance">The instance.</param>
		object GetValue(object instance);
    }
}
