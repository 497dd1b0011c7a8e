namespace Infragistics.Olap
{
    /// <summary>
    /// Used to store final and cache results from <see cref="IAggregator"/>.
    /// </summary>
    public interface IAggregationResult
    {
        /// <summary>
        /// Gets final calculated result for current aggregation.
        /// </summary>
        /// <value>The value of the result.</value>
        object Value { get; }

        /// <summary>
        /// Gets the intermediate result of aggregations.
        /// </summary>
        /// <value>The cache.</value>
        object Cache { get; }
    }

	/// <typeparam name="TResult">The type of the result for aggregation calculation.</typeparam>
	/// <typeparam name="TCache">The type of the cache for aggregation calculation.</typeparam>
	public interface IAggregationResult<TResult, TCache> : IAggregationResult
	{
		/// <summary>
		/// Gets or sets final calculated result for current aggregation.
		/// </summary>
		/// <value>The value.</value>
		new TResult Value { get; set; }

		/// <summary>
		/// Gets the cache value which holds intermediate results for calculation.
		/// </summary>
		/// <value>The cache.</value>
		new TCache Cache { get; }
	}
}
