using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;
using System.Linq;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents the base class for members filter viewmodel.
    /// </summary>
    /// <remarks>
    ///	<para class="body">
    /// This is the object that is responsible for holding the filter members for a chosen hierarchy.
    /// It also provides some services like <see cref="LoadFilterMembersAsync"/> which will make query to the server for the members of the hierarchy.
    /// </para>
    /// <para class="note"><b>Note:</b>
    /// Make sure that this class is inherited before using it.
    /// </para>
    /// </remarks>
    public class FilterViewModelBase : ViewModelBase, IFilterViewModel
    {
        /// <summary>
        /// Identifies the FilterMembers property.
        /// </summary>
        public const string FilterMembersPropertyName = "FilterMembers";

        /// <summary>
        /// Identifies the IsExpanded property.
        /// </summary>
        public const string IsExpandedPropertyName = "IsExpanded";

        #region Private Fields

        /// <summary>
        /// Store the filter member for further use.
        /// </summary>
        private ReadOnlyObservableCollection<IFilterMember> _filterMembers;
        
        /// <summary>
        /// Holds the count of the simultaneous calls made to the provider.
        /// </summary>
        private int _providerSimultaneouslyCalls;

        /// <summary>
        /// Holds the modifiable collection wrapped by <see cref="FilterMembers"/>.
        /// </summary>
        private ObservableCollection<IFilterMember> _filterMembersCollection;

        #endregion // Private Fields

        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModelBase"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="cube">The cube.</param>
        /// <param name="hierarchy">The hierarchy.</param>
        /// <param name="parentInFront">if set to <c>true</c> [parent in front].</param>
        public FilterViewModelBase(IDataProvider provider, ICube cube, IHierarchy hierarchy, bool parentInFront)
        {
            this.DataProvider = provider;
            this.Cube = cube;
            this.Hierarchy = hierarchy;
            this.ParentInFront = parentInFront;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModelBase"/> class.
        /// </summary>
        protected FilterViewModelBase() { }

        #endregion // Constructors

        #region Public Events

        /// <summary>
        /// Occurs when [load filter members completed].
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

        #endregion //Public Events

        #region Public Properties

        /// <summary>
        /// Gets the caption same as the caption of the <see cref="Hierarchy"/>.
        /// </summary>
        public string Caption
        {
            get
            {
                if (this.Hierarchy == null)
                {
                    return null;
                }

                return this.Hierarchy.Caption;
            }
        }

        /// <summary>
        /// Gets the filter member for the <see cref="Hierarchy"/>
        /// </summary>
        /// <remarks>This property wraps internally a <see cref="ObservableCollection&lt;T&gt;"/> which is why <see cref="PropertyChanged"/> event is raised when this propery is changed.</remarks>
        public ReadOnlyObservableCollection<IFilterMember> FilterMembers
        {
            get
            {
                return this._filterMembers;
            }
            private set
            {
                this._filterMembers = value;
                this.OnPropertyChanged(FilterMembersPropertyName);
            }
        }

        /// <summary>
        /// Gets the modifiable collection wrapped by <see cref="FilterMembers"/>.
        /// </summary>
        internal ObservableCollection<IFilterMember> FilterMembersCollection
        {
            get
            {
                return this._filterMembersCollection;
            }
        }

        /// <summary>
        /// Gets the <see cref="IDataProvider"/> instance.
        /// </summary>
        public IDataProvider DataProvider { get; private set; }

        /// <summary>
        /// Gets the underlying <see cref="IHierarchy"/> instance.
        /// </summary>
        public IHierarchy Hierarchy { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating the layout of the <see cref="IFilterMember"/> objects.
        /// </summary>
        /// <value><c>true</c> if parent will appear in front / left of children; otherwise <c>false</c>.</value>
        public bool ParentInFront { get; set; }

        /// <summary>
        /// Gets or sets the underlying <see cref="ICube"/> instance.
        /// </summary>
        private ICube Cube { get; set; }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Loads the members from the server for <see cref="Hierarchy"/>.
        /// </summary>
        public void LoadFilterMembersAsync()
        {
            // Without a Hierarchy nothing is loaded and LoadFilterMembersCompleted is not raised.
            if (this.Hierarchy != null)
            {
                // Attaching before the request keeps the completion handler subscribed when the
                // provider answers.
                this.AttachToProvider();
                // Only the first level is requested; deeper members load on demand when a filter
                // member is expanded.
                this.DataProvider.LoadMembersAsync(this.Cube, this.Hierarchy.Levels[0]);
            }
        }

        /// <summary>
        /// Detaches the current instance from the events of the <see cref="DataProvider"/>
        /// </summary>
        public virtual void DetachFromProvider()
        {
            // Counts down one outstanding request; the count never goes below zero, even when
            // detach is called more often than attach.
            if (this._providerSimultaneouslyCalls > 0)
            {
                this._providerSimultaneouslyCalls--;
            }
            // The handler is unsubscribed only when no request is left in flight, so shared
            // completions still reach this instance.
            if (this._providerSimultaneouslyCalls == 0)
            {
                this.DataProvider.LoadMembersCompleted -= ProviderLoadMembersCompleted;
            }
        }

        /// <summary>
        /// Attaches the current instance to the events of the <see cref="DataProvider"/>.
        /// </summary>
        public virtual void AttachToProvider()
        {
            // Subscribes only for the first outstanding request, so several concurrent loads do
            // not add the handler more than once.
            if (this._providerSimultaneouslyCalls == 0)
            {
                this.DataProvider.LoadMembersCompleted += ProviderLoadMembersCompleted;
            }

            this._providerSimultaneouslyCalls++;
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance is less than <paramref name="obj"/>. Zero This instance is equal to <paramref name="obj"/>. Greater than zero This instance is greater than <paramref name="obj"/>.
        /// </returns>
        public int CompareTo(object obj)
        {
            // Only equality is meaningful: matching hierarchies give 0 and everything else gives
            // -1, so this is not a usable sort order.
            var filterViewModel = obj as IFilterViewModel;
            if (filterViewModel != null
                && filterViewModel.Hierarchy != null
                && filterViewModel.Hierarchy.Equals(this.Hierarchy))
            {
                return 0;
            }

            return -1;
        }

        #endregion // Public Methods

        #region Private methods

        /// <summary>
        /// Handles the LoadMembersCompleted event of the DataProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.AsyncCompletedEventArgs"/> instance containing the event data.</param>
        /// <remarks>This method generates new filter members by using <see cref="FilterMember"/> object. After that it adds it to a started collection.</remarks>
        private void ProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // UserState tells which request completed: a level for the first-level load, a filter
            // member for an expanded child load.
            var level = e.UserState as ILevel;
            var filterMember = e.UserState as IFilterMember;

            bool isOwnLevel = level != null && this.Hierarchy.Levels[0] == level;
            bool isOwnFilterMember = filterMember != null && filterMember.Member.ParentLevel.ParentHierarchy == this.Hierarchy;
            bool shouldCallEvent = false;
            if (!e.Cancelled)
            {
                // Completions for other hierarchies on the same provider are ignored by these two
                // checks.
                if (isOwnLevel)
                {
                    // Replaces the whole root collection; FilterMembers is reassigned so bindings
                    // get a property change notification.
                    this._filterMembersCollection = this.GenerateFilterMembers(level.Members, null);
                    this.FilterMembers = new ReadOnlyObservableCollection<IFilterMember>(this._filterMembersCollection);
                    shouldCallEvent = true;
                }

                if (isOwnFilterMember)
                {
                    if (filterMember.FilterMembers != null)
                    {
                    
                        // Handlers on the old children are removed before clearing so discarded
                        // members no longer trigger loads.
                        foreach (IFilterMember fm in filterMember.FilterMembers)
                        {
                            fm.PropertyChanged -= FilterMemberPropertyChanged;
                        }
                    }
                    filterMember.ClearFilterMembers();
                    filterMember.AddFilterMembers(this.GenerateFilterMembers(filterMember.Member.Members, filterMember));
                    // Marks the member loaded so expanding it again does not request the children
                    // a second time.
                    filterMember.IsLoaded = true;
                    shouldCallEvent = true;
                }
            }

            // Detached for every completion of this hierarchy, cancelled or not, to balance the
            // attach made for the request.
            if (isOwnLevel || isOwnFilterMember)
            {
                this.DetachFromProvider();
            }

            if (this.LoadFilterMembersCompleted != null)
            {
                // The event is raised only when this instance consumed the result; cancelled or
                // foreign completions stay silent.
                if (shouldCallEvent)
                {
                    this.LoadFilterMembersCompleted(this, e);
                }
            }
        }


        /// <summary>
        /// Generates the filter members for the specified members collection and returns them in <see cref="System.Collections.ObjectModel.ObservableCollection&lt;T&gt;"/>.
        /// </summary>
        /// <param name="members">The members.</param>
        /// <param name="parent">The parent of the generated filter members. Should be <c>null</c> if current instance <see cref="Hierarchy"/> is <c>flat/multi-level</c></param>
        /// <returns>New <see cref="System.Collections.ObjectModel.ObservableCollection&lt;T&gt;"/> of <see cref="IFilterMember"/> instances.</returns>
        private ObservableCollection<IFilterMember> GenerateFilterMembers(IEnumerable<IMember> members, IFilterMember parent)
        {
            var collection = new ObservableCollection<IFilterMember>();
            IFilterMember filterMember;
            foreach (IMember member in members)
            {
                // Each generated member is wired to FilterMemberPropertyChanged so its expansion
                // can trigger the load of its children.
                filterMember = new FilterMember(this, parent, member);
                filterMember.PropertyChanged += FilterMemberPropertyChanged;
                collection.Add(filterMember);
            }
            return collection;
        }

        /// <summary>
        /// Handles the PropertyChanged event of FilterMember
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void FilterMemberPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IFilterMember filterMember = sender as IFilterMember;
            // A load starts only when IsExpanded changes to true on a member whose children are
            // not loaded yet.
            if (filterMember != null
                && filterMember.IsExpanded
                && e.PropertyName == IsExpandedPropertyName
                && !filterMember.IsLoaded)
            {
                this.AttachToProvider();
                this.DataProvider.LoadMembersAsync(this.Cube, filterMember);
            }
        }

        #endregion // Private Methods
    }
}
