namespace Infragistics.Olap.Data
{
    /// <summary>
    /// How a measure's values are aggregated when no aggregator object is set.
    /// </summary>
    public enum AggregatorType
    {
        Sum,
        Min,
        Max,
        Average,
        Count
    }
}
