/*
 * Holds a level's names, description, depth and parent hierarchy, plus the members loaded on it.
 * Members starts empty, and internal code adds members through MembersCollection, the list the
 * public Members collection is built over.
 */
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A level of a hierarchy and the members loaded on it.
    /// </summary>
    public class Level : ILevel
    {
        /// <summary>
        /// Both Members and MembersCollection refer to this one list instance.
        /// </summary>
        private readonly List<IMember> _members = new List<IMember>();

        public Level(string name, string caption, string uniqueName, string description, int depth, IHierarchy parentHierarchy)
        {
            this.Name = name;
            this.Caption = caption;
            this.UniqueName = uniqueName;
            this.Description = description;
            this.Depth = depth;
            this.ParentHierarchy = parentHierarchy;
            this.Members = new OlapElementCollection<IMember>(this._members);
        }

        public string Name { get; private set; }

        public string Caption { get; private set; }

        public string UniqueName { get; private set; }

        public string Description { get; private set; }

        public int Depth { get; private set; }

        public IHierarchy ParentHierarchy { get; private set; }

        public OlapElementCollection<IMember> Members { get; private set; }

        /// <summary>
        /// Gives the data provider the same list that Members wraps, so it can add members as they
        /// are loaded.
        /// </summary>
        internal List<IMember> MembersCollection
        {
            get { return this._members; }
        }
    }
}
