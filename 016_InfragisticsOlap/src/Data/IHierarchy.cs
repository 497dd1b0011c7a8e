namespace Infragistics.Olap.Data
{
    /// <summary>
    /// A hierarchy of a dimension: its levels from the root down.
    /// </summary>
    public interface IHierarchy : IOlapElement
    {
        string Description { get; }

        string DisplayFolder { get; }

        HierarchyOrigin HierarchyOrigin { get; }

        OlapElementCollection<ILevel> Levels { get; }

        IDimension ParentDimension { get; }
    }
}
