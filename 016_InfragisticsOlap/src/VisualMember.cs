/*
 * Models one node of a tree of displayed OLAP members and builds the tuples that address them. A
 * node holds two kinds of children, ordinary children and hierarchy roots, and VisualMembers lists
 * both in insertion order. GenerateTuples walks upward from a node through HierarchyRoot.Parent
 * links, cloning each source member into one tuple and attaching that tuple and a shared TupleInfo
 * to every node on the walk. Changes to IsExpanded and IsSelected recompute the visibility flags
 * on those TupleInfo objects, and a filter member's PropertyChanged drives IsSelected.
 * GenerateTuples only appends, so ClearTuples runs on a subtree before it is regenerated.
 */
namespace Infragistics.Olap
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Infragistics.Olap.Data;
    using Infragistics.Olap.Data.Base;

    #endregion    

    public class VisualMember
    {
        #region Fields

        /// <summary>
        /// Read-only views handed out by Children, HierarchyRoots and VisualMembers; they wrap the
        /// mutable lists below, so they show every AddChild and DetachFromParent without being
        /// rebuilt.
        /// </summary>
        private ReadOnlyCollection<VisualMember> _childrenMembers;
        private ReadOnlyCollection<VisualMember> _hierarchyRoots;
        private ReadOnlyCollection<VisualMember> _visualMembers;

        /// <summary>
        /// Mutable backing lists, changed in this class only by AddChild and DetachFromParent;
        /// AddChild puts a child in one of the first two and always in the third.
        /// </summary>
        private IList<VisualMember> _childrenMembersList;
        private IList<VisualMember> _hierarchyRootsList;
        private IList<VisualMember> _visualMembersList;

        /// <summary>
        /// Lazily filled cache behind SourceMember.
        /// </summary>
        private IMember _sourceMember;
        private IOlapElement _registerKey;
        private bool _isExpanded;
        private bool _isLoaded;
        private ExecutionContext _parentContext;
        /// <summary>
        /// Filled by GenerateTuples and emptied by ClearTuples; Members gets one fresh clone for
        /// each upward walk that passes through this node.
        /// </summary>
        private IList<IMember> _members = new List<IMember>();
        private IList<ITuple> _tuples = new List<ITuple>();
        private IList<TupleInfo> _tuplesInfo = new List<TupleInfo>();
        private bool _isInvalid;
        private bool _isSelected;

        #endregion //Fields

        #region Constructor

        public VisualMember()
        {
            // create the lists
            this._childrenMembersList = new List<VisualMember>();
            this._childrenMembers = new ReadOnlyCollection<VisualMember>(this._childrenMembersList);

            this._hierarchyRootsList = new List<VisualMember>();
            this._hierarchyRoots = new ReadOnlyCollection<VisualMember>(this._hierarchyRootsList);

            this._visualMembersList = new List<VisualMember>();
            this._visualMembers = new ReadOnlyCollection<VisualMember>(this._visualMembersList);

            // A new node has no children; the first AddChild clears this.
            this.IsLeaf = true;
        }

        #endregion //Constructor
        
        #region Properties
        public string Name { get; set; }

        /// <summary>
        /// Only true is stored: assigning false is ignored, so a loaded node stays loaded, and
        /// loading also leaves the invalid state.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return this._isLoaded;
            }
            set
            {
                if (value)
                {
                    this._isLoaded = true;
                    this.IsInInvalidState = false;
                }
            }
        }

        public ExecutionContext ContainingContext
        {
            get
            {
                return this._parentContext;
            }
            set
            {
                // The inequality check stops the push once a node already has the value; otherwise
                // the new context goes recursively to ordinary children and hierarchy roots, so
                // the whole subtree shares it.
                if (this._parentContext != value)
                {
                    this._parentContext = value;
                    foreach (VisualMember child in this.Children)
                    {
                        child.ContainingContext = this.ContainingContext;
                    }

                    foreach (VisualMember root in this.HierarchyRoots)
                    {
                        root.ContainingContext = this.ContainingContext;
                    }
                }
            }
        }

        /// <summary>
        /// Set by Invalidate for loaded, collapsed nodes and by ClearTuples; cleared by loading, by
        /// expanding a loaded node, and by GenerateTuples on an expanded, loaded node.
        /// </summary>
        public bool IsInInvalidState { get; private set; }

        public bool IsInvalid
        {
            get
            {
                // True when every TupleInfo reports invalid; with no TupleInfo both counts are 0,
                // so a node without tuples counts as invalid.
                return (this.TuplesInfo.Where(ti => ti.IsInvalid).Count() == this.TuplesInfo.Count);
            }
        }

        public IList<ITuple> Tuples
        {
            get
            {
                return this._tuples;
            }
        }

        public IList<TupleInfo> TuplesInfo
        {
            get
            {
                return this._tuplesInfo;
            }
        }

        public IMember SourceMember
        {
            get
            {
                // Resolved from RegisterKey on first use: a filter member yields its Member, and a
                // measure yields a new Member built from its name, unique name and caption, with
                // the other arguments empty, zero, null or false. The first non-null result is
                // cached and returned afterwards even if RegisterKey changes; for any other key it
                // stays null and is looked up again on each call.
                if (this._sourceMember == null)
                {
                    IFilterMember filterMember = this.RegisterKey as IFilterMember;
                    if (filterMember != null)
                    {
                        this._sourceMember = filterMember.Member;
                        return this._sourceMember;
                    }

                    IMeasure measure = this.RegisterKey as IMeasure;
                    if (measure != null)
                    {
                        this._sourceMember = new Member(
                            measure.Name,
                            measure.UniqueName,
                            measure.Caption,
                            string.Empty,
                            string.Empty,
                            0,
                            null,
                            0,
                            false,
                            false,
                            false);
                        return this._sourceMember;
                    }
                }

                return this._sourceMember;
            }
        }

        public IOlapElement RegisterKey
        {
            get
            {
                return this._registerKey;
            }

            set
            {
                // Moves the PropertyChanged subscription from the old filter member to the new
                // one, so only the current key drives IsSelected; assigning the same instance does
                // nothing, which avoids subscribing twice.
                if (this._registerKey != value)
                {
                    if (this._registerKey != null)
                    {
                        IFilterMember filterMember = this._registerKey as IFilterMember;
                        if (filterMember != null)
                        {
                            filterMember.PropertyChanged -= this.FilterMemberPropertyChanged;
                        }
                    }

                    this._registerKey = value;

                    if (this._registerKey != null)
                    {
                        IFilterMember filterMember = this._registerKey as IFilterMember;
                        if (filterMember != null)
                        {
                            filterMember.PropertyChanged += this.FilterMemberPropertyChanged;
                        }
                    }
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this._isExpanded;
            }

            set
            {
                // On change, each ordinary child's subtree gets tuple visibility from the new
                // expanded flag combined with that child's selection; hierarchy roots of this node
                // are not visited here. Expanding a loaded node also leaves the invalid state.
                if (this._isExpanded != value)
                {
                    this._isExpanded = value;
                    foreach (VisualMember child in this.Children)
                    {
                        UpdateTuplesVisibiliti(child, this._isExpanded);
                    }

                    if (this._isExpanded && this.IsLoaded)
                    {
                        this.IsInInvalidState = false;
                    }
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }

            set
            {
                // The new value is passed as the incoming visibility, so this node's own tuples
                // become visible exactly when it is selected, with hierarchy roots and children
                // then narrowed further by their own selection.
                if (this._isSelected != value)
                {
                    this._isSelected = value;
                    UpdateTuplesVisibiliti(this, this.IsSelected);
                }
            }
        }

        public bool IsHierarchyRoot { get; set; }

        public ITuple Tuple
        {
            get
            {
                // The first TupleInfo's tuple, or null before GenerateTuples has run or after
                // ClearTuples.
                if (this.TuplesInfo.Count > 0)
                {
                    return this.TuplesInfo[0].Tuple;
                }

                return null;
            }
        }

        public ITuple OrderByTuple { get; set; }

        public TupleInfo TupleInfo
        {
            get
            {
                if (this.TuplesInfo.Count > 0)
                {
                    return this.TuplesInfo[0];
                }

                return null;
            }
        }

        public bool IsVisualLeaf { get; set; }

        /// <summary>
        /// Becomes false on the first AddChild and is not set back by DetachFromParent.
        /// </summary>
        public bool IsLeaf { get; private set; }

        public ReadOnlyCollection<VisualMember> Children
        {
            get
            {
                return this._childrenMembers;
            }
        }

        public ReadOnlyCollection<VisualMember> HierarchyRoots
        {
            get
            {
                return this._hierarchyRoots;
            }
        }

        public ReadOnlyCollection<VisualMember> VisualMembers
        {
            get
            {
                return this._visualMembers;
            }
        }

        public IList<IMember> Members
        {
            get
            {
                return this._members;
            }
        }

        /// <summary>
        /// Set only by AddChild and cleared by DetachFromParent.
        /// </summary>
        public VisualMember Parent { get; private set; }

        public VisualMember HierarchyRoot { get; set; }

        #endregion //Properties

        #region Methods

        public void Invalidate()
        {
            // Only a loaded, collapsed node is marked invalid; other nodes keep their state, but
            // the call still recurses through all hierarchy roots and children.
            if (this.IsLoaded && !this.IsExpanded)
            {
                this.IsInInvalidState = true;
            }
            
            foreach (VisualMember child in this.HierarchyRoots)
            {
                child.Invalidate();
            }

            foreach (VisualMember child in this.Children)
            {
                child.Invalidate();
            }
        }

        public void AddChild(VisualMember child, bool addInFront, bool ishierarchyRoot)
        {
            // Only Parent is set on the child; its IsHierarchyRoot, HierarchyRoot and
            // ContainingContext stay as they were. A child still held by another parent remains in
            // that parent's lists, so DetachFromParent comes first when moving a node. addInFront
            // inserts at index 0 in both the kind-specific list and VisualMembers; otherwise the
            // child is appended to both.
            this.IsLeaf = false;            
            child.Parent = this;

            if (addInFront)
            {
                if (ishierarchyRoot)
                {
                    this._hierarchyRootsList.Insert(0, child);
                }
                else
                {
                    this._childrenMembersList.Insert(0, child);
                }

                this._visualMembersList.Insert(0, child);
            }
            else
            {
                if (ishierarchyRoot)
                {
                    this._hierarchyRootsList.Add(child);
                }
                else
                {
                    this._childrenMembersList.Add(child);
                }

                this._visualMembersList.Add(child);
            }
        }

        public void DetachFromParent()
        {
            if (this.Parent != null)
            {
                // All three lists are searched because the node doesn't record which kind of child
                // it was; Remove returns false without error where it is absent.
                this.Parent._visualMembersList.Remove(this);
                this.Parent._childrenMembersList.Remove(this);
                this.Parent._hierarchyRootsList.Remove(this);

                this.Parent = null;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        internal static void ClearTuples(VisualMember visualMember)
        {
            // Recursively resets the whole subtree to no members, tuples or tuple info and marks
            // every node in it invalid.
            visualMember.Members.Clear();
            visualMember.Tuples.Clear();
            visualMember.TuplesInfo.Clear();
            visualMember.IsInInvalidState = true;

            foreach (VisualMember child in visualMember.HierarchyRoots)
            {
                ClearTuples(child);
            }

            foreach (VisualMember child in visualMember.Children)
            {
                ClearTuples(child);
            }
        }

        internal static void GenerateTuples(VisualMember visualMember)
        {
            // A node with hierarchy roots gets no tuple of its own here; it recurses into those
            // roots instead.
            if (visualMember.HierarchyRoots.Count > 0)
            {
                foreach (VisualMember child in visualMember.HierarchyRoots)
                {
                    GenerateTuples(child);
                }
            }
            else
            {
                // Example: node C whose HierarchyRoot has Parent P, where P has no HierarchyRoot.
                // The first pass clones C's member (members = [C']), moves to P, clones and
                // inserts in front (members = [P', C']), then stops, giving tuple (P', C').
                // SourceMember on each step must be a non-null Data.Base.Member, or the cast or
                // Clone fails.
                IList<IMember> members = new List<IMember>();
                VisualMember hierarchy = visualMember;
                bool isTupleVisible = true;

                while (true)
                {
                    IMember member = ((Data.Base.Member)hierarchy.SourceMember).Clone();
                    members.Insert(0, member);
                    hierarchy.Members.Add(member);

                    if (isTupleVisible)
                    {
                        // A step counts as visible if it is a hierarchy root or its parent is
                        // expanded; once one step fails the flag stays false for the rest of the
                        // walk.
                        isTupleVisible = hierarchy.IsHierarchyRoot || (hierarchy.Parent != null && hierarchy.Parent.IsExpanded);
                    }

                    if (hierarchy.HierarchyRoot != null
                        && hierarchy.HierarchyRoot.Parent != null)
                    {
                        hierarchy = hierarchy.HierarchyRoot.Parent;
                    }
                    else
                    {
                        break;
                    }
                }

                // One tuple and one TupleInfo are shared, not copied, by every node on the walk,
                // so a visibility change made through any of them shows on all.
                ITuple tuple = new Data.Base.Tuple(new OlapElementCollection<IMember>(members));
                TupleInfo tupleInfo = new TupleInfo
                {
                    IsTupleVisible = isTupleVisible,
                    Tuple = tuple
                };

                // Repeats the same upward walk to attach the shared tuple and info, recording each
                // node in TupleInfo.VisualMembers.
                hierarchy = visualMember;
                while (true)
                {
                    hierarchy.Tuples.Add(tuple);
                    hierarchy.TuplesInfo.Add(tupleInfo);
                    tupleInfo.VisualMembers.Add(hierarchy);

                    if (hierarchy.HierarchyRoot != null
                        && hierarchy.HierarchyRoot.Parent != null)
                    {
                        hierarchy = hierarchy.HierarchyRoot.Parent;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Children of a collapsed, unloaded node get no tuples; either flag is enough to
            // descend.
            if (visualMember.IsExpanded || visualMember.IsLoaded)
            {
                foreach (VisualMember child in visualMember.Children)
                {
                    GenerateTuples(child);
                }
            }

            // The invalid state is cleared only when both flags hold.
            if (visualMember.IsExpanded && visualMember.IsLoaded)
            {
                visualMember.IsInInvalidState = false;
            }
        }

        internal static void UpdateTuplesVisibiliti(VisualMember visualMember, bool isTupleVisible)
        {
            // A node's tuple visibility is the incoming flag AND its own IsSelected; a node with
            // hierarchy roots hands that combined flag to them instead of setting its own.
            // Children are visited only while this node is expanded and receive the incoming flag
            // combined with their own selection, not this node's.
            if (visualMember.HierarchyRoots.Count > 0)
            {
                foreach (VisualMember child in visualMember.HierarchyRoots)
                {
                    UpdateTuplesVisibiliti(child, isTupleVisible && visualMember.IsSelected);
                }
            }
            else
            {
                foreach (TupleInfo tupleInfo in visualMember.TuplesInfo)
                {
                    tupleInfo.IsTupleVisible = isTupleVisible && visualMember.IsSelected;
                }
            }

            if (visualMember.IsExpanded)
            {
                foreach (VisualMember child in visualMember.Children)
                {
                    UpdateTuplesVisibiliti(child, isTupleVisible && child.IsSelected);
                }
            }
        }

        private void FilterMemberPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelected changes matter. A null IsSelected counts as selected: null gives
            // true through GetValueOrDefault(true), true gives true, false gives false.
            if (e.PropertyName == "IsSelected")
            {
                IFilterMember filterMember = this.RegisterKey as IFilterMember;
                if (filterMember != null)
                {
                    this.IsSelected = filterMember.IsSelected.GetValueOrDefault(true) || !filterMember.IsSelected.HasValue;
                }
            }
        }

        #endregion //Methods
    }
}
