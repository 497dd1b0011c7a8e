namespace Infragistics.Olap
{
    /// <summary>
    /// The settings a data provider connects with; their type selects the provider and view
    /// models that <see cref="OlapContainer{T}"/> resolves.
    /// </summary>
    public interface IConnectionSettings
    {
    }
}
