/*
 * Shows the members of one OLAP hierarchy as a tree of FilterMember objects that load from an
 * IDataProvider on demand. LoadFilterMembersAsync asks for the root level's members.
 * ProviderLoadMembersCompleted receives the provider's completion events and keeps only those
 * whose user state is this hierarchy, its root level or a filter member of this hierarchy; it then
 * fills the tree to match. Expanding a filter member that is not loaded yet asks for its children
 * the same way. A count of pending requests decides when the completion handler is attached and
 * detached, and a ManualResetEvent lets callers block until a completion arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Collections.Specialized;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap
{
    /// <summary>
    /// View model representing a Filter Hierarchy
    /// </summary>
    public class FilterViewModelBase : ViewModelBase, IFilterViewModel, IAreaItemViewModel, IComparable
    {
        #region constants

        public const string FilterMembersPropertyName = "FilterMembers";
        public const string IsExpandedPropertyName = "IsExpanded";

        #endregion

        #region variables

        /// <summary>
        /// Writable list of the top-level filter members; FilterMembers exposes it read-only, and
        /// FillFromLevelMembers replaces both together.
        /// </summary>
        ObservableCollection<IFilterMember> _filterMembersCollection;            // FilterMembers collection
        ReadOnlyObservableCollection<IFilterMember> _filterMembers;
        /// <summary>
        /// Number of requests started through AttachToProvider and not yet balanced by
        /// DetachFromProvider; the completion handler stays subscribed while this is above zero.
        /// </summary>
        int _providerSimultaneouslyCalls;
        /// <summary>
        /// Starts unsignalled, so WaitToLoad blocks until ProviderLoadMembersCompleted sets it; a
        /// wait before any request has been made keeps blocking until a completion reaches this
        /// view model.
        /// </summary>
        ManualResetEvent _waitToLoad = new ManualResetEvent(false);
        /// <summary>
        /// Raised only for completions that were not cancelled and belonged to this view model.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

        #endregion

        #region initializations
        
        /// <summary>
        /// ParentInFront defaults to true here; the protected constructor below leaves it false and
        /// leaves provider, cube and hierarchy null.
        /// </summary>
        public FilterViewModelBase(IDataProvider provider, ICube cube, IHierarchy hierarchy)
        {
            this.DataProvider = provider;
            this.Cube = cube;
            this.Hierarchy = hierarchy;
            this.ParentInFront = true;
        }

        /// <summary>
        /// protected parameter-less ctor for subclasses.
        /// </summary>
        protected FilterViewModelBase()
        {
        }

        #endregion

        #region Ctors

        public string Caption
        {
            get
            {
                if (this.Hierarchy == null)
                {
                    return null;
                }
                else
                {
                    return Hierarchy.Caption;
                }
            }
        }

        #region FilterMembers

        /// <summary>
        /// Gets the collection of Filter Members for this hierarchy
        /// </summary>
        public ReadOnlyObservableCollection<IFilterMember> FilterMembers
        {
            get
            {
                return _filterMembers;
            }
            private set
            {
                _filterMembers = value;
                OnPropertyChanged(FilterMembersPropertyName);
            }
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="IDataProvider"/> for this hierarchy.
        /// </summary>
        public IDataProvider DataProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the <see cref="IHierarchy"/> that this filter is supposed to work on.
        /// </summary>
        public IHierarchy Hierarchy
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parent member is displayed in front of the childs during filtering expression generation.
        /// </summary>
        public bool ParentInFront { get; set; }

        /// <summary>
        /// Gets a value indicating whether the Members for this <see cref="IFilterViewModel"/> are being loaded by the <see cref="IDataProvider"/>.
        /// </summary>
        public bool IsLoadingMembers
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Filter member collection.
        /// </summary>
        internal ObservableCollection<IFilterMember> FilterMembersCollection
        {
            get 
            {
                return this._filterMembersCollection;
            }
        }

        /// <summary>
        /// Gets the cube this FilterViewModel is representing.
        /// </summary>
        private ICube Cube { get; set; }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Synchronously waits for FilterMembers to finish loading.
        /// </summary>
        public void WaitToLoad()
        {
            // The handle is reset when a load is requested, so a load that already completed
            // does not block here.
            this._waitToLoad.WaitOne();
        }

        /// <summary>
        /// Loads all FilterMembers for this hierarchy asynchronously.
        /// </summary>
        public void LoadFilterMembersAsync()
        {
            if (this.Hierarchy != null)
            {
                this._waitToLoad.Reset();
                // Attaching before the provider call means the handler is already subscribed, even
                // if the completion is raised before LoadMembersAsync returns.
                this.AttachToProvider();
                DataProvider.LoadMembersAsync(this.Cube, Hierarchy.Levels[0]);
            }
        }

        /// <summary>
        /// Removes all hooks from Data Provider.
        /// </summary>
        public virtual void DetachFromProvider()
        {
            // The count never drops below zero; a detach with no pending request still runs the
            // unsubscribe below.
            if (this._providerSimultaneouslyCalls > 0)
            {
                this._providerSimultaneouslyCalls--;
            }

            // Example: a root-level load plus one expand request give a count of 2. The first
            // completion brings it to 1 and keeps the handler; the second brings it to 0,
            // unsubscribes and clears IsLoadingMembers.
            if (this._providerSimultaneouslyCalls == 0)
            {
                this.IsLoadingMembers = false;
                this.DataProvider.LoadMembersCompleted -= new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.ProviderLoadMembersCompleted);
            }
        }

        /// <summary>
        /// Attaches to Data Provider.
        /// </summary>
        public virtual void AttachToProvider()
        {
            // Subscribing only when the count moves up from zero keeps a single subscription,
            // however many requests overlap.
            if (this._providerSimultaneouslyCalls == 0)
            {
                this.IsLoadingMembers = true;
                this.DataProvider.LoadMembersCompleted += new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.ProviderLoadMembersCompleted);
            }
            this._providerSimultaneouslyCalls++;
        }

        /// <summary>
        /// Implements ICompable interface.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Returns 0 when the other object is a filter view model over an equal hierarchy, and
            // -1 for anything else, null included, so it only tells equal from unequal.
            var iFilterViewModel = obj as IFilterViewModel;
            if (iFilterViewModel != null && iFilterViewModel.Hierarchy != null && iFilterViewModel.Hierarchy.Equals(this.Hierarchy))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the filter member with members from it's underlying <see cref="IMember"/>.
        /// </summary>
        /// <returns></returns>
        private void FillFromFilterMemberMembers(IFilterMember filterMemberToFill)
        {
            // Clearing first means a repeated fill replaces the children instead of adding to
            // them.
            filterMemberToFill.ClearFilterMembers();
            filterMemberToFill.AddFilterMembers(this.GenerateFilterMembers(filterMemberToFill.Member.Members, filterMemberToFill));
            // Marking the member loaded stops FilterMemberPropertyChanged from asking for these
            // children again when it is expanded.
            filterMemberToFill.IsLoaded = true;
        }

        private void FillFromLevelMembers(ILevel levelToFill)
        {
            this._filterMembersCollection = this.GenerateFilterMembers(levelToFill.Members, null);
            foreach (FilterMember fm in this._filterMembersCollection)
            {
                // Each top-level member is watched for expansion, and its child collection is
                // watched for additions and removals, so members added later get the same
                // handlers.
                fm.PropertyChanged += new PropertyChangedEventHandler(this.FilterMemberPropertyChanged);
                fm.InternalFilterMembers.CollectionChanged += new NotifyCollectionChangedEventHandler(this.FilterMembersCollectionChanged);
            }
            this._filterMembersCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(this.FilterMembersCollectionChanged);
            this.FilterMembers = new ReadOnlyObservableCollection<IFilterMember>(this._filterMembersCollection);
        }

        /// <summary>
        /// Fills the whole hierarchy with FilterMembers.
        /// </summary>
        /// <param name="hierarchy">The hierarchy.</param>
        private void FillFromHierarchyMembers(IHierarchy hierarchy)
        {
            // Only the first generation comes from the level; the loops below fill two more
            // generations from each member's own Members. For a year, quarter, month hierarchy
            // this loads years, their quarters and those quarters' months.
            var rootLevel = hierarchy.Levels[0];
            this.FillFromLevelMembers(rootLevel);
            
            foreach (var filterMember in this.FilterMembers)
            {
                this.FillFromFilterMemberMembers(filterMember);

                // Fill in the children
                foreach (var childFilterMember in filterMember.FilterMembers)
                {
                    this.FillFromFilterMemberMembers(childFilterMember);
                }
            }

        }

        private void  ProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The provider raises this event for every request it serves, so the user state is
            // matched against this view model's root level, hierarchy or filter members before
            // anything is filled.
            var refereeForHierarchyLoad = e.UserState as IHierarchy;
            var refereeForLevelLoad = e.UserState as ILevel;
            var refereeFilterMember = e.UserState as FilterMember;
            bool isSuccessfull = false;
            bool isOwnLevel = refereeForLevelLoad != null && Hierarchy.Levels[0] == refereeForLevelLoad;
            bool isOwnFilterMember = refereeFilterMember != null && refereeFilterMember.Member.ParentLevel.ParentHierarchy == Hierarchy;
            bool isOwnHierarchy = refereeForHierarchyLoad != null && refereeForHierarchyLoad == Hierarchy;
            // A cancelled completion fills nothing and raises no LoadFilterMembersCompleted, but
            // it still detaches and sets the wait handle below.
            if (!e.Cancelled)
            {
                if (isOwnLevel)
                {
                    this.FillFromLevelMembers(refereeForLevelLoad);
                    isSuccessfull = true;
                }

                if (isOwnFilterMember)
                {
                    this.FillFromFilterMemberMembers(refereeFilterMember);
                    isSuccessfull = true;
                }

                if (isOwnHierarchy)
                {
                    this.FillFromHierarchyMembers(refereeForHierarchyLoad);
                    isSuccessfull = true;
                }
            }

            // Detach runs for every completion of this view model's own requests, including
            // cancelled ones, so each one balances one earlier attach.
            if (isOwnLevel || isOwnFilterMember || isOwnHierarchy)
            {
                this.DetachFromProvider();
            }

            // Raise LoadFilterMembersCompleted event
            if (this.LoadFilterMembersCompleted != null)
            {
                if (isSuccessfull)
                {
                    LoadFilterMembersCompleted(this, e);
                }
            }

            // Set on every completion this handler receives, including ones for other view models
            // that share the provider.
            this._waitToLoad.Set();
        }

        void FilterMembersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed members lose their children and both handlers, and added members get the
            // same two handlers; other actions, such as Reset, change no subscriptions.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (FilterMember filterMember in e.OldItems)
                {
                    filterMember.ClearFilterMembers();
                    filterMember.InternalFilterMembers.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.FilterMembersCollectionChanged);
                    filterMember.PropertyChanged -= new PropertyChangedEventHandler(this.FilterMemberPropertyChanged);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (FilterMember filterMember in e.NewItems)
                {
                    filterMember.InternalFilterMembers.CollectionChanged += new NotifyCollectionChangedEventHandler(this.FilterMembersCollectionChanged);
                    filterMember.PropertyChanged += new PropertyChangedEventHandler(this.FilterMemberPropertyChanged);
                }
            }
        }

        private ObservableCollection<IFilterMember> GenerateFilterMembers(IEnumerable<IMember> members, IFilterMember parent)
        {
            var result = new ObservableCollection<IFilterMember>();
            FilterMember filterMember;
            foreach (var member in members)
            {
                filterMember = new FilterMember(this, parent, member);
                result.Add(filterMember);
            }

            return result;
        }

        void FilterMemberPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var filterMemberToExpand = sender as IFilterMember;
            // A load starts only when IsExpanded changes to true on a member that is not loaded
            // yet; collapsing a member, or expanding it again after loading, makes no request.
            if (filterMemberToExpand != null && filterMemberToExpand.IsExpanded && e.PropertyName == IsExpandedPropertyName && filterMemberToExpand.IsLoaded == false)
            {
                // The counted attach comes first, so the completion for this member is received
                // and balanced by a detach.
                this.AttachToProvider();
                this.DataProvider.LoadMembersAsync(this.Cube, filterMemberToExpand);
            }
        }
        #endregion
    }
}
