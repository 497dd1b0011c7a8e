namespace Infragistics.Olap.Data
{
    /// <summary>
    /// A member of a hierarchy level; axis tuples are made of members.
    /// </summary>
    public interface IMember : IOlapElement
    {
        string LevelName { get; }

        int LevelDepth { get; }

        int ChildCount { get; }

        bool IsTotal { get; }

        ILevel ParentLevel { get; }

        OlapElementCollection<IMember> Members { get; }

        string ParentUniqueName { get; }
    }
}
