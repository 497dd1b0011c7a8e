/*
 * Holds a hierarchy's names, parent dimension and levels. Levels starts empty. Internal code fills
 * it through LevelsCollection, and the public Levels collection is built over that same list.
 */
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A hierarchy of a dimension.
    /// </summary>
    public class Hierarchy : IHierarchy
    {
        /// <summary>
        /// Both Levels and LevelsCollection refer to this one list instance.
        /// </summary>
        private readonly List<ILevel> _levels = new List<ILevel>();

        public Hierarchy(string name, string uniqueName, string caption, string description, string displayFolder,
            string allMemberName, IDimension parentDimension, string defaultMember, HierarchyOrigin hierarchyOrigin)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.ParentDimension = parentDimension;
            // Levels is built over the list that LevelsCollection returns, not over a separate
            // copy.
            this.Levels = new OlapElementCollection<ILevel>(this._levels);
        }

        public string Name { get; private set; }

        public string UniqueName { get; private set; }

        public string Caption { get; private set; }

        public IDimension ParentDimension { get; private set; }

        public OlapElementCollection<ILevel> Levels { get; private set; }

        /// <summary>
        /// Gives internal code the underlying list, so it can add levels after construction. The
        /// public collection has no way to do this.
        /// </summary>
        internal List<ILevel> LevelsCollection
        {
            get { return this._levels; }
        }
    }
}
