namespace Infragistics.Olap
{
    /// <summary>
    /// An aggregator whose result, cache and input are of one type.
    /// </summary>
    public interface IAggregator<T> : IAggregator<T, T, T>
    {
    }

    /// <summary>
    /// An aggregator whose input is of the result type, with a cache of its own type.
    /// </summary>
    public interface IAggregator<T, TCache> : IAggregator<T, TCache, T>
    {
    }
}
