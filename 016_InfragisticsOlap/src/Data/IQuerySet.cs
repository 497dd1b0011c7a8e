namespace Infragistics.Olap.Data
{
    /// <summary>
    /// A set of a query axis: a member set or a measure set.
    /// </summary>
    public interface IQuerySet
    {
    }
}
