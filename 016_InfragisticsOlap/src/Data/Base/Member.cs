using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A member of a level. Children are added by the data provider as they are loaded.
    /// </summary>
    public class Member : IMember
    {
        private readonly List<IMember> _members = new List<IMember>();
        private readonly int _childCount;

        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName,
            int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.ParentUniqueName = parentUniqueName;
            this.LevelName = levelName;
            this.LevelDepth = levelDepth;
            this.ParentLevel = parentLevel;
            this._childCount = childCount;
            this.DrilledDown = drilledDown;
            this.ParentSameAsPrevious = parentSameAsPrevious;
            this.IsTotal = isTotal;
            this.Members = new OlapElementCollection<IMember>(this._members);
        }

        public string Name { get; private set; }

        public string UniqueName { get; private set; }

        public string Caption { get; private set; }

        public string ParentUniqueName { get; private set; }

        public string LevelName { get; private set; }

        public int LevelDepth { get; private set; }

        public ILevel ParentLevel { get; private set; }

        /// <summary>
        /// The loaded children, or the count given at creation while none are loaded.
        /// </summary>
        public int ChildCount
        {
            get { return this._members.Count > 0 ? this._members.Count : this._childCount; }
        }

        public bool DrilledDown { get; internal set; }

        public bool ParentSameAsPrevious { get; internal set; }

        public bool IsTotal { get; internal set; }

        public OlapElementCollection<IMember> Members { get; private set; }

        internal List<IMember> MembersCollection
        {
            get { return this._members; }
        }

        /// <summary>
        /// A copy with the same identity and flags that shares the children, so per-tuple flags
        /// can differ between tuples.
        /// </summary>
        public Member Clone()
        {
            var clone = (Member)this.MemberwiseClone();
            return clone;
        }
    }
}
