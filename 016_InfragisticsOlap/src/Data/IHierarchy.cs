namespace Infragistics.Olap.Data
{
    /// <summary>
    /// A hierarchy of a dimension: its levels from the root down.
    /// </summary>
    public interface IHierarchy : IOlapElement
    {
        OlapElementCollection<ILevel> Levels { get; }

        IDimension ParentDimension { get; }
    }
}
