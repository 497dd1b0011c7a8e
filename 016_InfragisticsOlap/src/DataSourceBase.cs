/*
 * Manages a pivot view over an OLAP data provider: it holds the provider, the chosen cube and four
 * area collections (columns, rows, filters, measures) that share one group, and rebuilds the
 * result whenever the layout changes. Setting ConnectionSettings or DataProvider subscribes to the
 * provider's load events, and each completed load continues the chain: cubes replace a placeholder
 * cube, the cube's dimensions then measures load, and LayOutAreas fills the areas from their
 * layout strings. Layout changes lead to RefreshGridInternal, which runs the derived
 * BuildDataInternal on one BackgroundWorker at a time and reruns it once if more changes arrived
 * meanwhile. RunLayoutChange batches several changes so that only one rebuild follows.
 * GetFixedResult reorders a built result by two kinds of sorting: per-hierarchy member name
 * directions and cell-value sorts keyed by a tuple of the other axis.
 */
namespace Infragistics.Olap
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using Infragistics.Olap.Data;
    using Infragistics.Olap.Data.Base;

    /// <summary>
    /// The base of the OLAP data sources: keeps the connection, the cube and the pivot layout
    /// (rows, columns, filters, measures), loads the metadata through the data provider and
    /// builds the result on a <see cref="BackgroundWorker"/>, raising ResultChanged when done.
    /// </summary>
    public abstract class DataSourceBase : IOlapViewModel, ISortableOlapDatasource
    {
        /// <summary>
        /// SetAreaItems attaches every area collection to this one group and removes a replaced
        /// collection from its Collections.
        /// </summary>
        private readonly UniqueItemsCollectionsGroup<AreaItemsCollection> _areaGroup = new UniqueItemsCollectionsGroup<AreaItemsCollection>();
        /// <summary>
        /// Keyed by HierarchyKey, so it holds the hierarchy unique name, or the level name when the
        /// hierarchy is unknown. SwitchMemberSortDirection toggles the entries and OrderAxis reads
        /// them.
        /// </summary>
        private readonly Dictionary<string, SortDirection> _memberSortDirections = new Dictionary<string, SortDirection>();
        /// <summary>
        /// Pairs of a tuple and a direction, added by Sort. GetFixedResult applies them in the
        /// collection's order, and each one reorders the order that the previous ones left.
        /// </summary>
        private readonly SortDescriptionCollection _sortDescriptors = new SortDescriptionCollection();
        private IConnectionSettings _connectionSettings;
        private IDataProvider _dataProvider;
        private OlapElementCollection<ICube> _cubes;
        private ICube _cube;
        private AreaItemsCollection _columns;
        private AreaItemsCollection _rows;
        private AreaItemsCollection _filters;
        private AreaItemsCollection _measures;
        private MeasureListViewModel _measureListViewModel;
        private MeasureListLocation _measureListLocation;
        private bool _deferredLayoutUpdate;
        /// <summary>
        /// True while RunLayoutChange runs a batch, so AreaItemsChanged does not start a rebuild
        /// for each item the batch adds or removes.
        /// </summary>
        private bool _initializingLayout;
        /// <summary>
        /// Non-null only while a build runs. RefreshGridInternal checks it to avoid starting a
        /// second worker, and BuildCompleted clears it.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Set when a refresh is asked for during a build. BuildCompleted then starts one new build
        /// instead of publishing the result that just finished.
        /// </summary>
        private bool _buildPending;
        /// <summary>
        /// The last trees built by GenerateResultAxis for each axis. GetVisualMember searches them
        /// and ClearTupleVisualMember clears them.
        /// </summary>
        private VisualMember _columnVisualRoot;
        private VisualMember _rowVisualRoot;
        /// <summary>
        /// The arguments of the last successful schema load. LoadSchemaAsync replays them, and a
        /// provider change resets them so the new provider is asked again.
        /// </summary>
        private LoadSchemaCompletedEventArgs _loadedSchema;

        protected DataSourceBase()
        {
            this.ParentInFrontForColumns = true;
            this.ParentInFrontForRows = true;
            // Assigning null goes through SetAreaItems, which puts an empty collection in the
            // shared group, so the four areas are never null.
            this.Columns = null;
            this.Rows = null;
            this.Filters = null;
            this.Measures = null;
        }

        protected DataSourceBase(IDataProvider provider)
            : this()
        {
            // The settings field is set directly: the ConnectionSettings setter would resolve
            // another provider from the container instead of using the one passed in.
            this._connectionSettings = provider == null ? null : provider.ConnectionSettings;
            this.DataProvider = provider;
        }

        #region Events

        public event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;

        public event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;

        public event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

        public event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;

        public event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

        public event EventHandler<AsyncCompletedEventArgs> ResultChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Setting the settings resolves the data provider registered for their type.
        /// </summary>
        public IConnectionSettings ConnectionSettings
        {
            get { return this._connectionSettings; }
            set
            {
                this._connectionSettings = value;
                // Null settings detach the current provider; other settings get the provider the
                // container resolves for them.
                this.DataProvider = value == null ? null : OlapContainer<IDataProvider>.Instance.Resolve(value);
                this.OnPropertyChanged("ConnectionSettings");
            }
        }

        public IDataProvider DataProvider
        {
            get { return this._dataProvider; }
            protected set
            {
                // Setting the same provider again raises no hooks and keeps the loaded schema.
                if (this._dataProvider == value)
                {
                    return;
                }

                this.OnDataProviderChanging();
                // The schema cache belongs to the old provider; clearing it makes the next
                // LoadSchemaAsync ask the new one.
                this._loadedSchema = null;
                // Old handlers are removed before the new provider is hooked, so loads still
                // completing on the old provider no longer reach this source.
                this.AttachProvider(this._dataProvider, false);
                this._dataProvider = value;
                this.AttachProvider(this._dataProvider, true);
                this.OnDataProviderChanged();
            }
        }

        public OlapElementCollection<ICube> Cubes
        {
            get { return this._cubes; }
        }

        /// <summary>
        /// A cube of the loaded schema loads its dimensions and measures (unless it has them) and
        /// then the layout; a cube made by <see cref="GenerateInitialCube"/> only names the cube
        /// to pick once the cubes are loaded.
        /// </summary>
        public ICube Cube
        {
            get { return this._cube; }
            set
            {
                if (this._cube == value)
                {
                    return;
                }

                this._cube = value;
                this.OnPropertyChanged("Cube");
                // A placeholder cube starts no load; OnCubesLoaded swaps it for a loaded cube
                // later. Without a data provider the cube is only stored.
                if (value != null && !(value is StringCube) && this.DataProvider != null)
                {
                    // Only the dimension count is checked. A cube that already has dimensions goes
                    // straight to LayOutAreas, with no measure load; an empty one starts the chain
                    // in which ProviderLoadDimensionsCompleted loads the measures and
                    // ProviderLoadMeasuresCompleted lays the areas out.
                    if (value.Dimensions.Count == 0)
                    {
                        this.DataProvider.LoadDimensionsAsync(value);
                    }
                    else
                    {
                        this.LayOutAreas();
                    }
                }
            }
        }

        public AreaItemsCollection Columns
        {
            get { return this._columns; }
            set { this.SetAreaItems(ref this._columns, value, "Columns"); }
        }

        public AreaItemsCollection Rows
        {
            get { return this._rows; }
            set { this.SetAreaItems(ref this._rows, value, "Rows"); }
        }

        public AreaItemsCollection Filters
        {
            get { return this._filters; }
            set { this.SetAreaItems(ref this._filters, value, "Filters"); }
        }

        public AreaItemsCollection Measures
        {
            get { return this._measures; }
            set { this.SetAreaItems(ref this._measures, value, "Measures"); }
        }

        /// <summary>
        /// The measure list item that stands on the columns or rows while more than one measure
        /// is shown; null otherwise.
        /// </summary>
        public IMeasureListViewModel MeasureListViewModel
        {
            get { return this._measureListViewModel; }
        }

        /// <summary>
        /// The position of the measure list among the items of its area, or -1.
        /// </summary>
        public int MeasureListIndex
        {
            get
            {
                if (this._measureListViewModel == null)
                {
                    return -1;
                }

                // The area is chosen by location, and IndexOf gives -1 if the list is not in that
                // area.
                var area = this.MeasureListLocation == MeasureListLocation.OnColumns ? this.Columns : this.Rows;
                return area.IndexOf(this._measureListViewModel);
            }
        }

        public MeasureListLocation MeasureListLocation
        {
            get { return this._measureListLocation; }
            set
            {
                if (this._measureListLocation == value)
                {
                    return;
                }

                this._measureListLocation = value;
                if (this._measureListViewModel != null)
                {
                    // The list is removed from both areas because it may sit in either. Removing
                    // it and adding it back inside one batch gives a single rebuild.
                    this.RunLayoutChange(() =>
                    {
                        this.Columns.Remove(this._measureListViewModel);
                        this.Rows.Remove(this._measureListViewModel);
                        this._measureListViewModel.MeasureListLocation = value;
                        (value == MeasureListLocation.OnColumns ? this.Columns : this.Rows).Add(this._measureListViewModel);
                    });
                }

                this.OnPropertyChanged("MeasureListLocation");
            }
        }

        /// <summary>
        /// Set only by BuildCompleted after a build that neither failed nor was cancelled; any
        /// other build leaves the previous result in place.
        /// </summary>
        public IResult Result { get; private set; }

        /// <summary>
        /// The last result as the data provider built it, before sorting.
        /// </summary>
        protected IResult RawResult { get; private set; }

        /// <summary>
        /// The last full result shown.
        /// </summary>
        protected IResult FullResult { get; private set; }

        /// <summary>
        /// Before every build, these flags are copied onto each filter view model of their axis.
        /// OrderAxis and OrderByCells use them to put a parent before its children (true) or after
        /// them.
        /// </summary>
        public bool ParentInFrontForColumns { get; set; }

        public bool ParentInFrontForRows { get; set; }

        /// <summary>
        /// While true, layout changes do not rebuild the result; setting it back to false
        /// rebuilds it once.
        /// </summary>
        public bool DeferredLayoutUpdate
        {
            get { return this._deferredLayoutUpdate; }
            set
            {
                if (this._deferredLayoutUpdate == value)
                {
                    return;
                }

                this._deferredLayoutUpdate = value;
                // Only switching deferral off rebuilds; switching it on has no immediate effect.
                if (!value)
                {
                    this.RefreshGrid();
                }
            }
        }

        /// <summary>
        /// True from the start of a worker until a build's result is published; it stays true while
        /// a pending rerun restarts the worker.
        /// </summary>
        public bool Processing { get; private set; }

        public bool IsSwitchingAreaItemLocation { get; set; }

        public SortDescriptionCollection SortDescriptors
        {
            get { return this._sortDescriptors; }
        }

        /// <summary>
        /// Set by SwitchAxisMember for the next build to read; BuildCompleted clears it.
        /// </summary>
        protected ResultBuildInfo ResultBuildInfo { get; set; }

        /// <summary>
        /// Chooses the axis that GetContextAreaItems and GenerateResultAxis work on;
        /// GetVisualMember switches it for a moment and then restores it.
        /// </summary>
        protected ExecutionContext CurrentExecutionContext { get; set; }

        /// <summary>
        /// Set when the layout strings named something found in the cube.
        /// </summary>
        protected bool HasInitializationData { get; set; }

        #endregion

        #region Static methods

        /// <summary>
        /// A placeholder cube naming the cube to use once the cubes are loaded.
        /// </summary>
        public static ICube GenerateInitialCube(string cubeName)
        {
            return new StringCube(cubeName);
        }

        /// <summary>
        /// An area collection holding a layout string such as "[ProductName],[Country]"; its items
        /// are created once the cube is loaded.
        /// </summary>
        public static AreaItemsCollection GenerateInitialItems(string initialValue)
        {
            // The collection gets a group of its own; when it is assigned to an area, SetAreaItems
            // moves it into this data source's group by setting UniqueGroup.
            return new AreaItemsCollection(new UniqueItemsCollectionsGroup<AreaItemsCollection>()) { InitialValue = initialValue };
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads the schema once per data provider: a provider reloading it would drop the
        /// members loaded for the layout, so a later call only reports the loaded schema again.
        /// </summary>
        public void LoadSchemaAsync()
        {
            if (this._loadedSchema != null)
            {
                // The stored arguments object is raised again as it is, with no new request to the
                // provider.
                var handler = this.LoadSchemaCompleted;
                if (handler != null)
                {
                    handler(this, this._loadedSchema);
                }
            }
            else if (this.DataProvider != null)
            {
                this.DataProvider.LoadSchemaAsync();
            }
        }

        /// <summary>
        /// Without a data provider nothing happens. The loaded cubes come back through
        /// ProviderLoadCubesCompleted and OnCubesLoaded.
        /// </summary>
        public void LoadCubesAsync(string catalogName)
        {
            if (this.DataProvider != null)
            {
                this.DataProvider.LoadCubesAsync(catalogName);
            }
        }

        /// <summary>
        /// Member loads run against the current cube, and their completion is forwarded as
        /// LoadMembersCompleted.
        /// </summary>
        public void FillMembers(ILevel level)
        {
            this.DataProvider.LoadMembersAsync(this.Cube, level);
        }

        public void FillMembers(IMember member)
        {
            this.DataProvider.LoadMembersAsync(this.Cube, member);
        }

        /// <summary>
        /// Finds the filter member behind an axis member (columns first, then rows) and switches
        /// the expanded state of its visual member. Returns null when the member is on no axis.
        /// </summary>
        public virtual ResultBuildInfo SwitchAxisMember(IMember axisMember)
        {
            // Columns are searched before rows, and the first filter view model whose member tree
            // holds the unique name decides the result.
            foreach (var context in new[] { ExecutionContext.Columns, ExecutionContext.Rows })
            {
                var area = context == ExecutionContext.Columns ? this.Columns : this.Rows;
                foreach (var filterViewModel in area.OfType<IFilterViewModel>())
                {
                    var filterMember = FindFilterMember(axisMember.UniqueName, filterViewModel.FilterMembers);
                    if (filterMember == null)
                    {
                        continue;
                    }

                    var visualMember = this.GetVisualMember(axisMember, context);
                    // The new expanded state is the inverse of the filter member's current state.
                    // The filter member itself is not changed here and no rebuild starts.
                    visualMember.IsExpanded = !filterMember.IsExpanded;
                    // Stored for the derived build to read; BuildCompleted clears it once the
                    // build is published.
                    this.ResultBuildInfo = new ResultBuildInfo
                    {
                        ExecutionContext = context,
                        VisualMember = visualMember,
                        SwitchAxisFilterMember = filterMember
                    };
                    return this.ResultBuildInfo;
                }
            }

            return null;
        }

        public void RefreshGrid()
        {
            this.RefreshGridInternal();
        }

        /// <summary>
        /// Swaps the items of the rows and the columns.
        /// </summary>
        public void PivotGrid()
        {
            this.RunLayoutChange(() =>
            {
                // Both lists are copied before clearing, since clearing the areas first would lose
                // the items to move.
                var columns = this.Columns.ToList();
                var rows = this.Rows.ToList();
                this.Columns.Clear();
                this.Rows.Clear();
                this.Columns.AddRange(rows);
                this.Rows.AddRange(columns);
                // The field is set directly rather than through MeasureListLocation, whose setter
                // would move the list again. The list already moved with the rows and columns, and
                // the setter's PropertyChanged is not raised here.
                this._measureListLocation = this._measureListLocation == MeasureListLocation.OnColumns ? MeasureListLocation.OnRows : MeasureListLocation.OnColumns;
                if (this._measureListViewModel != null)
                {
                    this._measureListViewModel.MeasureListLocation = this._measureListLocation;
                }

                // The parent-in-front flags are swapped too, so each set of items keeps its parent
                // placement on its new axis.
                bool parentInFront = this.ParentInFrontForColumns;
                this.ParentInFrontForColumns = this.ParentInFrontForRows;
                this.ParentInFrontForRows = parentInFront;
            });
        }

        public void CancelExecutionAsync()
        {
            if (this._worker != null)
            {
                // Clearing the pending flag keeps BuildCompleted from starting another build. The
                // completion still arrives, and its Cancelled is true only if BuildDataInternal
                // set Cancel on its DoWorkEventArgs.
                this._buildPending = false;
                this._worker.CancelAsync();
            }
        }

        public abstract IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy);

        public abstract IMeasureViewModel CreateMeasureViewModel(IMeasure measure);

        /// <summary>
        /// Sets the aggregator used for a shown measure and rebuilds the result; false when the
        /// data provider takes no aggregators.
        /// </summary>
        public bool SetMeasureAggregator(IMeasureViewModel measureViewModel, IAggregator aggregator)
        {
            var provider = this.DataProvider as ISupportsMeasureAggregations;
            if (provider == null)
            {
                return false;
            }

            // A null aggregator removes the measure's entry; otherwise the entry is keyed by the
            // view model instance and overwrites any previous one.
            if (aggregator == null)
            {
                provider.MeasureAggregations.Remove(measureViewModel);
            }
            else
            {
                provider.MeasureAggregations[measureViewModel] = aggregator;
            }

            this.RefreshGrid();
            return true;
        }

        /// <summary>
        /// Sorts the tuples of the other axis by the cells of the given tuple; None removes that
        /// sort.
        /// </summary>
        public void Sort(ITuple sortedTuple, SortDirection sortDirection, bool removeExistingSortings)
        {
            // Clearing drops every sort. Otherwise only this tuple's old descriptor is removed, so
            // a new direction for the same tuple replaces the old one instead of adding a second.
            if (removeExistingSortings)
            {
                this._sortDescriptors.Clear();
            }
            else
            {
                this._sortDescriptors.Remove(sortedTuple);
            }

            // With None the tuple's sort is just removed, and the grid is rebuilt unsorted on that
            // tuple.
            if (sortDirection != SortDirection.None)
            {
                this._sortDescriptors.Add(new KeyValuePair<ITuple, SortDirection>(sortedTuple, sortDirection));
            }

            this.RefreshGrid();
        }

        /// <summary>
        /// Orders the members of the member's hierarchy on its axis by name, ascending at first,
        /// then switching between descending and ascending.
        /// </summary>
        public void SwitchMemberSortDirection(IMember member)
        {
            var key = HierarchyKey(member);
            SortDirection direction;
            // An absent entry or Descending becomes Ascending, and Ascending becomes Descending.
            // Three calls on one hierarchy therefore give Ascending, Descending, Ascending.
            this._memberSortDirections[key] = this._memberSortDirections.TryGetValue(key, out direction) && direction == SortDirection.Ascending
                ? SortDirection.Descending
                : SortDirection.Ascending;
            this.RefreshGrid();
        }

        #endregion

        #region Protected methods

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RefreshGridInternal()
        {
            // Without a provider or a real cube there is nothing to build, and the call returns
            // silently.
            if (this.DataProvider == null || this.Cube == null || this.Cube is StringCube)
            {
                return;
            }

            // A build is already running: the request is remembered, and BuildCompleted runs one
            // new build over the latest layout. Several requests during one build therefore
            // collapse into a single rerun.
            if (this._worker != null)
            {
                this._buildPending = true;
                return;
            }

            // The hierarchies tell the data provider whether parents go in front of children.
            foreach (var filterViewModel in this.Columns.OfType<IFilterViewModel>())
            {
                filterViewModel.ParentInFront = this.ParentInFrontForColumns;
            }

            foreach (var filterViewModel in this.Rows.OfType<IFilterViewModel>())
            {
                filterViewModel.ParentInFront = this.ParentInFrontForRows;
            }

            // The worker is stored before RunWorkerAsync, so a change made while it runs sees it.
            // BackgroundWorker raises RunWorkerCompleted, and so BuildCompleted, through the
            // synchronization context captured at start.
            this.Processing = true;
            var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            worker.DoWork += (sender, e) => this.BuildDataInternal((BackgroundWorker)sender, e);
            worker.RunWorkerCompleted += this.BuildCompleted;
            this._worker = worker;
            worker.RunWorkerAsync();
        }

        protected abstract void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e);

        protected IList<IAreaItemViewModel> GetContextAreaItems()
        {
            // Any context other than Columns reads the rows.
            return this.CurrentExecutionContext == ExecutionContext.Columns ? this.Columns : this.Rows;
        }

        /// <summary>
        /// Builds the visual member tree of an axis from its area items: one hierarchy root per
        /// root filter member, with the loaded children below it.
        /// </summary>
        protected VisualMember GenerateResultAxis(IList<IAreaItemViewModel> areaItems, VisualMember switchedMember)
        {
            // The root is named after the context and marked expanded and loaded. Each top-level
            // filter member becomes a subtree through CreateVisualMember, and each measure of a
            // measure list becomes a loaded hierarchy root with no children.
            var root = new VisualMember { Name = this.CurrentExecutionContext.ToString(), ContainingContext = this.CurrentExecutionContext, IsExpanded = true, IsLoaded = true };
            foreach (var areaItem in areaItems)
            {
                var filterViewModel = areaItem as IFilterViewModel;
                if (filterViewModel != null && filterViewModel.FilterMembers != null)
                {
                    foreach (var filterMember in filterViewModel.FilterMembers)
                    {
                        root.AddChild(CreateVisualMember(filterMember), false, true);
                    }
                }

                var measureList = areaItem as IMeasureListViewModel;
                if (measureList != null)
                {
                    foreach (var measure in measureList.Measures)
                    {
                        root.AddChild(new VisualMember { Name = measure.Caption, RegisterKey = measure, IsHierarchyRoot = true, IsLoaded = true }, false, true);
                    }
                }
            }

            root.ContainingContext = this.CurrentExecutionContext;
            if (this.CurrentExecutionContext == ExecutionContext.Columns)
            {
                // The replaced tree is released before the new root is stored, so its visual
                // members drop their filter members.
                ReleaseVisualMembers(this._columnVisualRoot);
                this._columnVisualRoot = root;
            }
            else
            {
                ReleaseVisualMembers(this._rowVisualRoot);
                this._rowVisualRoot = root;
            }

            return root;
        }

        protected void ClearTupleVisualMember()
        {
            // An axis whose tree was never built is skipped.
            if (this._columnVisualRoot != null)
            {
                VisualMember.ClearTuples(this._columnVisualRoot);
            }

            if (this._rowVisualRoot != null)
            {
                VisualMember.ClearTuples(this._rowVisualRoot);
            }
        }

        protected VisualMember GetVisualMember(IMember axisMember, ExecutionContext context)
        {
            var root = context == ExecutionContext.Columns ? this._columnVisualRoot : this._rowVisualRoot;
            // The stored tree is searched by the source member's unique name. If nothing is found,
            // the axis tree is rebuilt under the requested context and searched again; the rebuild
            // replaces the stored root.
            var found = FindVisualMember(root, axisMember.UniqueName);
            if (found == null)
            {
                var current = this.CurrentExecutionContext;
                this.CurrentExecutionContext = context;
                found = FindVisualMember(this.GenerateResultAxis(this.GetContextAreaItems(), null), axisMember.UniqueName);
                this.CurrentExecutionContext = current;
            }

            return found;
        }

        /// <summary>
        /// Loads the children of the visual member's filter member.
        /// </summary>
        protected void LoadVisualMember(VisualMember visualMember)
        {
            var filterMember = visualMember.RegisterKey as IFilterMember;
            // Only a filter member not yet loaded asks for its children. Its view model is
            // attached to the provider first when it derives from FilterViewModelBase.
            if (filterMember != null && !filterMember.IsLoaded)
            {
                var filterViewModel = filterMember.FilterViewModel as FilterViewModelBase;
                if (filterViewModel != null)
                {
                    filterViewModel.AttachToProvider();
                }

                this.DataProvider.LoadMembersAsync(this.Cube, filterMember);
            }

            // The visual member is marked loaded at once, while the asynchronous member load may
            // still be running.
            visualMember.IsLoaded = true;
        }

        /// <summary>
        /// After the source data changed, reloads the members of the context's hierarchies (the
        /// rows' also the filters') keeping their expanded and selected states.
        /// </summary>
        protected void SyncronizeVisualMembers(ExecutionContext context)
        {
            // The area is copied into a new list, so adding the filters for the rows does not
            // change the rows area itself.
            var areaItems = new List<IAreaItemViewModel>(this.GetAreaItems(context));
            if (context == ExecutionContext.Rows)
            {
                areaItems.AddRange(this.Filters);
            }

            foreach (var filterViewModel in areaItems.OfType<IFilterViewModel>())
            {
                // Per unique name, the expanded state and the selection are saved before the
                // reload. RestoreStates then runs on the FilterMembers present right after
                // LoadFilterMembersAsync returns.
                var states = new Dictionary<string, KeyValuePair<bool, bool?>>();
                SaveStates(filterViewModel.FilterMembers, states);
                filterViewModel.LoadFilterMembersAsync();
                RestoreStates(filterViewModel.FilterMembers, states);
            }
        }

        /// <summary>
        /// Applies the sortings to the built result and keeps the built one as the raw result.
        /// </summary>
        protected IResult GetFixedResult(IResult data)
        {
            // The raw result is kept even when it is null.
            this.RawResult = data;
            if (data == null)
            {
                return null;
            }

            // Member name sorts run first, and the cell sorts then reorder the orders they leave.
            var rowOrder = this.OrderAxis(data.RowAxis, this.ParentInFrontForRows);
            var columnOrder = this.OrderAxis(data.ColumnAxis, this.ParentInFrontForColumns);
            foreach (var sortDescriptor in this._sortDescriptors)
            {
                // A descriptor's tuple is looked up on the column axis first. Found there, it
                // orders the rows by that column's cells, Cells[i, column]; otherwise a match on
                // the row axis orders the columns. A tuple on neither axis is ignored.
                int column = IndexOfTuple(data.ColumnAxis, sortDescriptor.Key);
                if (column >= 0)
                {
                    rowOrder = OrderByCells(data.RowAxis, rowOrder, i => data.Cells[i, column], sortDescriptor.Value, this.ParentInFrontForRows);
                    continue;
                }

                int row = IndexOfTuple(data.RowAxis, sortDescriptor.Key);
                if (row >= 0)
                {
                    columnOrder = OrderByCells(data.ColumnAxis, columnOrder, i => data.Cells[row, i], sortDescriptor.Value, this.ParentInFrontForColumns);
                }
            }

            // With no reordering on either axis, the built result object is returned unchanged.
            if (rowOrder.SequenceEqual(Enumerable.Range(0, rowOrder.Count)) && columnOrder.SequenceEqual(Enumerable.Range(0, columnOrder.Count)))
            {
                return data;
            }

            // Cells are copied in the new order: cells[r, c] = old[rowOrder[r], columnOrder[c]].
            // For example, rowOrder [2, 0, 1] puts old row 2 first.
            var cells = new ICell[rowOrder.Count, columnOrder.Count];
            for (int r = 0; r < rowOrder.Count; r++)
            {
                for (int c = 0; c < columnOrder.Count; c++)
                {
                    cells[r, c] = data.Cells[rowOrder[r], columnOrder[c]];
                }
            }

            // MaxDepthAxis is passed on unchanged, since only the order of the tuples changes.
            return new Result(
                new ResultAxis(new ReadOnlyCollection<ITuple>(rowOrder.Select(i => data.RowAxis.Tuples[i]).ToList()), data.RowAxis.MaxDepthAxis),
                new ResultAxis(new ReadOnlyCollection<ITuple>(columnOrder.Select(i => data.ColumnAxis.Tuples[i]).ToList()), data.ColumnAxis.MaxDepthAxis),
                cells);
        }

        /// <summary>
        /// Fills an area from its layout string once the cube is loaded. The base handles the
        /// measures; data sources override it for hierarchies.
        /// </summary>
        protected virtual void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {
        }

        protected virtual void OnMeasuresChanged(NotifyCollectionChangedEventArgs args)
        {
            // Only IMeasureViewModel items count. Two or more measures need a measure list on the
            // columns or rows; one or none need no list.
            var measures = this.Measures.OfType<IMeasureViewModel>().Select(m => m.Measure).ToList();
            if (measures.Count > 1)
            {
                if (this._measureListViewModel == null)
                {
                    // The list is created once and added to the area its location names; later
                    // changes only update its measures.
                    this._measureListViewModel = new MeasureListViewModel("Measures", measures) { MeasureListLocation = this.MeasureListLocation };
                    (this.MeasureListLocation == MeasureListLocation.OnColumns ? this.Columns : this.Rows).Add(this._measureListViewModel);
                }
                else
                {
                    this._measureListViewModel.UpdateMeasures(measures);
                }
            }
            else if (this._measureListViewModel != null)
            {
                var measureList = this._measureListViewModel;
                // The field is cleared before the removals, so code run by the removals' change
                // events already sees no measure list.
                this._measureListViewModel = null;
                this.Columns.Remove(measureList);
                this.Rows.Remove(measureList);
            }
        }

        protected virtual void OnChangeableDataProviderSourceChanged(DataProviderSourceChangedEventArgs e)
        {
            this.RefreshGrid();
        }

        protected virtual void OnDataProviderChanging()
        {
        }

        protected virtual void OnDataProviderChanged()
        {
        }

        protected virtual void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
        {
            // Only a successful, uncancelled load is cached. A failed load is still forwarded, but
            // the next LoadSchemaAsync asks the provider again.
            if (e.Error == null && !e.Cancelled)
            {
                this._loadedSchema = e;
            }

            var handler = this.LoadSchemaCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Takes the loaded cubes; a placeholder cube is replaced by the loaded cube of its name,
        /// and a name that the loaded cubes lack is reported as WrongCube. A cube already set (the schema of a
        /// new data provider, the source was replaced) is replaced the same way, its layout laid
        /// out again through the new provider.
        /// </summary>
        protected virtual void OnCubesLoaded(LoadCubesCompletedEventArgs e)
        {
            if (e.Error == null && e.Schema != null)
            {
                this._cubes = e.Schema.Cubes;
                this.OnPropertyChanged("Cubes");
                if (this.Cube != null && !(this.Cube is StringCube))
                {
                    this.RunLayoutChange(() =>
                    {
                        foreach (var area in new[] { this.Columns, this.Rows, this.Filters })
                        {
                            // The current layout is written back as layout strings of hierarchy
                            // unique names (and measure unique names below) so it can be rebuilt
                            // against the new cubes. The areas are cleared inside one batch.
                            area.InitialValue = string.Join(",", area.OfType<IFilterViewModel>().Select(f => f.Hierarchy.UniqueName).ToArray());
                            area.Clear();
                        }

                        this.Measures.InitialValue = string.Join(",", this.Measures.OfType<IMeasureViewModel>().Select(m => m.Measure.UniqueName).ToArray());
                        this.Measures.Clear();
                    });
                    // The field is set directly to a placeholder of the same name, which starts no
                    // load and raises no PropertyChanged; the lookup below then treats it like any
                    // placeholder.
                    this._cube = new StringCube(this.Cube.Name);
                }

                var placeholder = this.Cube as StringCube;
                if (placeholder != null)
                {
                    // The name indexer gives null when no loaded cube has that name.
                    var cube = this._cubes[placeholder.Name];
                    if (cube != null)
                    {
                        this._cube = null;
                        // Going through the Cube setter raises PropertyChanged and loads or lays
                        // out the found cube.
                        this.Cube = cube;
                    }
                    else if (this._cubes.Count > 0)
                    {
                        // The exception leaves this method before LoadCubesCompleted is raised.
                        throw new ArgumentException(OlapResources.GetString(OlapResources.WrongCubeStringConstant));
                    }

                    // An empty source registers no cube (FlatDataModelProvider.InitializeCubeMetadata):
                    // the placeholder stays and there is no result until records come.
                }
            }

            var handler = this.LoadCubesCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Private methods

        private void SetAreaItems(ref AreaItemsCollection field, AreaItemsCollection value, string propertyName)
        {
            // The old collection is unhooked and removed from the group before the new one takes
            // its place.
            if (field != null)
            {
                field.CollectionChanged -= this.AreaItemsChanged;
                this._areaGroup.Collections.Remove(field);
            }

            // A null value becomes a new empty collection in the shared group; a supplied
            // collection is moved into the group through UniqueGroup.
            field = value ?? new AreaItemsCollection(this._areaGroup);
            if (value != null)
            {
                value.UniqueGroup = this._areaGroup;
            }

            field.CollectionChanged += this.AreaItemsChanged;
            this.OnPropertyChanged(propertyName);
        }

        private void AreaItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Measure changes are handled first, so the measure list is already updated when a
            // rebuild starts.
            if (sender == this.Measures)
            {
                this.OnMeasuresChanged(e);
            }

            // Changes inside a batch or while updates are deferred do not rebuild; the batch's end
            // or the end of the deferral rebuilds instead.
            if (!this._initializingLayout && !this.DeferredLayoutUpdate)
            {
                this.RefreshGrid();
            }
        }

        private void RunLayoutChange(Action change)
        {
            // The previous flag is saved so a batch nested in another restores the outer state.
            // Only the outermost batch rebuilds, and the finally block restores the flag even when
            // the change throws, in which case no rebuild follows.
            bool initializing = this._initializingLayout;
            this._initializingLayout = true;
            try
            {
                change();
            }
            finally
            {
                this._initializingLayout = initializing;
            }

            if (!initializing && !this.DeferredLayoutUpdate)
            {
                this.RefreshGrid();
            }
        }

        private IEnumerable<IAreaItemViewModel> GetAreaItems(ExecutionContext context)
        {
            return context == ExecutionContext.Columns ? this.Columns : this.Rows;
        }

        private void AttachProvider(IDataProvider provider, bool attach)
        {
            // A null provider is ignored, so the first attach and the final detach need no checks
            // at the call site.
            if (provider == null)
            {
                return;
            }

            // Only providers whose source can change expose DataProviderSourceChanged.
            var changeable = provider as IChangeableDataProvider;
            if (attach)
            {
                provider.LoadSchemaCompleted += this.ProviderLoadSchemaCompleted;
                provider.LoadCubesCompleted += this.ProviderLoadCubesCompleted;
                provider.LoadDimensionsCompleted += this.ProviderLoadDimensionsCompleted;
                provider.LoadMeasuresCompleted += this.ProviderLoadMeasuresCompleted;
                provider.LoadMembersCompleted += this.ProviderLoadMembersCompleted;
                if (changeable != null)
                {
                    changeable.DataProviderSourceChanged += this.ProviderSourceChanged;
                }
            }
            else
            {
                provider.LoadSchemaCompleted -= this.ProviderLoadSchemaCompleted;
                provider.LoadCubesCompleted -= this.ProviderLoadCubesCompleted;
                provider.LoadDimensionsCompleted -= this.ProviderLoadDimensionsCompleted;
                provider.LoadMeasuresCompleted -= this.ProviderLoadMeasuresCompleted;
                provider.LoadMembersCompleted -= this.ProviderLoadMembersCompleted;
                if (changeable != null)
                {
                    changeable.DataProviderSourceChanged -= this.ProviderSourceChanged;
                }
            }
        }

        private void ProviderLoadSchemaCompleted(object sender, LoadSchemaCompletedEventArgs e)
        {
            this.OnSchemaLoaded(e);
        }

        private void ProviderLoadCubesCompleted(object sender, LoadCubesCompletedEventArgs e)
        {
            this.OnCubesLoaded(e);
        }

        private void ProviderLoadDimensionsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var handler = this.LoadDimensionsCompleted;
            if (handler != null)
            {
                handler(this, e);
            }

            // The reference check against the current cube lets a completion for a cube that was
            // switched away from be forwarded without going on to its measures.
            if (e.Error == null && e.UserState == this.Cube)
            {
                this.DataProvider.LoadMeasuresAsync(this.Cube);
            }
        }

        /// <summary>
        /// With the cube's metadata loaded, the areas are filled from their layout strings and the
        /// result is built once. A cube whose metadata a provider kept is laid out at once.
        /// </summary>
        private void ProviderLoadMeasuresCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var handler = this.LoadMeasuresCompleted;
            if (handler != null)
            {
                handler(this, e);
            }

            // As with dimensions, only the current cube's measures lead to a layout.
            if (e.Error == null && e.UserState == this.Cube)
            {
                this.LayOutAreas();
            }
        }

        private void LayOutAreas()
        {
            // All four areas are filled in one batch, so a single rebuild follows. The hierarchies
            // come before the measures, so a measure list added by OnMeasuresChanged lands after
            // the hierarchy items of its area.
            this.RunLayoutChange(() =>
            {
                this.UpdateHierarchiesCollection(this.Columns);
                this.UpdateHierarchiesCollection(this.Rows);
                this.UpdateHierarchiesCollection(this.Filters);
                this.UpdateMeasuresCollection(this.Measures);
            });
        }

        private void ProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var handler = this.LoadMembersCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// While layout updates are deferred, the build drops the change and the next one runs in
        /// full, over the members loaded then: the areas' members are reloaded from the changed
        /// source here, keeping their states.
        /// </summary>
        private void ProviderSourceChanged(object sender, DataProviderSourceChangedEventArgs e)
        {
            if (this.DeferredLayoutUpdate)
            {
                // Columns are synchronized before rows. In either case the overridable handler
                // runs afterwards, and its default rebuilds.
                this.SyncronizeVisualMembers(ExecutionContext.Columns);
                this.SyncronizeVisualMembers(ExecutionContext.Rows);
            }

            this.OnChangeableDataProviderSourceChanged(e);
        }

        /// <summary>
        /// The measures' layout string lists measure names, with or without brackets, separated
        /// by commas; names no measure has are skipped.
        /// </summary>
        private void UpdateMeasuresCollection(AreaItemsCollection measures)
        {
            // Without a layout string there is nothing to add.
            if (measures.InitialValue == null)
            {
                return;
            }

            foreach (var part in measures.InitialValue.Split(','))
            {
                var name = part.Trim();
                // Each name is tried as written and then with its outer brackets stripped. For
                // example, "[Sales], Cost" tries "[Sales]", then "Sales", then "Cost".
                var measure = this.Cube.Measures[name] ?? this.Cube.Measures[name.Trim('[', ']')];
                if (measure != null)
                {
                    this.HasInitializationData = true;
                    measures.Add(this.CreateMeasureViewModel(measure));
                }
            }
        }

        private void BuildCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker is cleared first so RefreshGridInternal can start another one.
            this._worker = null;
            // A pending change makes the finished result stale: a new build starts, and nothing is
            // published and no event is raised for this one.
            if (this._buildPending)
            {
                this._buildPending = false;
                this.RefreshGridInternal();
                return;
            }

            this.Processing = false;
            this.ResultBuildInfo = null;
            // BackgroundWorker's Result throws when the work failed or was cancelled, so it is
            // read only after both checks.
            if (e.Error == null && !e.Cancelled)
            {
                this.Result = (IResult)e.Result;
                this.FullResult = this.Result;
                this.OnPropertyChanged("Result");
            }

            var handler = this.ResultChanged;
            if (handler != null)
            {
                // ResultChanged is raised for every completion that is not restarted, carrying its
                // error or cancellation.
                handler(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, null));
            }
        }

        /// <summary>
        /// Orders an axis by the member sort directions switched per hierarchy: tuples keep their
        /// groups of the members before the sorted position, and within a group are ordered by
        /// the names along the sorted member's path, a parent staying in front of (or after) its
        /// children as the axis puts it.
        /// </summary>
        private List<int> OrderAxis(IResultAxis axis, bool parentInFront)
        {
            var order = Enumerable.Range(0, axis.Tuples.Count).ToList();
            // Without member sorts or tuples the identity order is returned.
            if (this._memberSortDirections.Count == 0 || axis.Tuples.Count == 0)
            {
                return order;
            }

            // The first tuple's width and members are used for every tuple: its member at each
            // position gives the hierarchy key that is looked up.
            int width = axis.Tuples[0].Members.Count;
            // Positions run from last to first and every pass is stable, so the outer positions,
            // sorted last, decide first, as in a multi-key sort.
            for (int position = width - 1; position >= 0; position--)
            {
                SortDirection direction;
                if (!this._memberSortDirections.TryGetValue(HierarchyKey(axis.Tuples[0].Members[position]), out direction))
                {
                    continue;
                }

                int p = position;
                var groups = new List<string>();
                // A group is the joined unique names of the members before the position. Groups
                // keep the order in which they first appear, and tuples are sorted only within
                // their group. For example, with (Europe, France), (Asia, Japan), (Europe,
                // Germany) sorted descending at position 1, the order becomes Europe/Germany,
                // Europe/France, Asia/Japan.
                Func<int, string> groupOf = i => string.Join("|", axis.Tuples[i].Members.Take(p).Select(m => m.UniqueName).ToArray());
                foreach (var i in order)
                {
                    if (!groups.Contains(groupOf(i)))
                    {
                        groups.Add(groupOf(i));
                    }
                }

                int sign = direction == SortDirection.Descending ? -1 : 1;
                Comparison<int> compare = (x, y) =>
                {
                    int groupCompare = groups.IndexOf(groupOf(x)).CompareTo(groups.IndexOf(groupOf(y)));
                    return groupCompare != 0 ? groupCompare : ComparePaths(MemberPath(axis.Tuples[x].Members[p]), MemberPath(axis.Tuples[y].Members[p]), sign, parentInFront);
                };
                // Ties fall back to the tuple's current index, so equal tuples keep their order.
                order = order.Select((i, n) => new { i, n }).OrderBy(x => x.i, Comparer<int>.Create(compare)).ThenBy(x => x.n).Select(x => x.i).ToList();
            }

            return order;
        }

        /// <summary>
        /// The names of a member and its ancestors from the root, read from the "&amp;[A]&amp;[B]"
        /// end of its unique name.
        /// </summary>
        private static string[] MemberPath(IMember member)
        {
            // For "[Geo].&[Europe]&[France]", the text after ".&[" without the final "]" is
            // "Europe]&[France", which splits into Europe and France. A name without ".&[" gives
            // itself as the only element.
            int start = member.UniqueName.IndexOf(".&[", StringComparison.Ordinal);
            var path = start < 0 ? member.UniqueName : member.UniqueName.Substring(start + 3, member.UniqueName.Length - start - 4);
            return path.Split(new[] { "]&[" }, StringSplitOptions.None);
        }

        private static int ComparePaths(string[] x, string[] y, int sign, bool parentInFront)
        {
            // Names are compared step by step in the current culture, and the first difference,
            // times sign, decides.
            for (int i = 0; i < x.Length && i < y.Length; i++)
            {
                int compare = string.Compare(x[i], y[i], StringComparison.CurrentCulture);
                if (compare != 0)
                {
                    return sign * compare;
                }
            }

            // When one path is a prefix of the other, the shorter one (the ancestor) goes first if
            // parentInFront and last otherwise; sign does not change this. For example, [Europe]
            // comes before [Europe, France] when parentInFront is true.
            return x.Length == y.Length ? 0 : (x.Length < y.Length) == parentInFront ? -1 : 1;
        }

        /// <summary>
        /// Orders an axis by the cells of a tuple of the other axis. BASC and BDESC break the
        /// hierarchy: every tuple goes by its cell. Ascending and Descending keep it: position by
        /// position from the last, tuples stay in their groups of the members before it, and
        /// siblings there move with their descendants, each by the cell of its own tuple (the
        /// first in order where it has several, or its block's first where it has none), a parent
        /// staying in front of (or after) its children; ties keep their order.
        /// </summary>
        private static List<int> OrderByCells(IResultAxis axis, List<int> order, Func<int, ICell> cellOf, SortDirection direction, bool parentInFront)
        {
            // Each cell value is formatted and parsed with the invariant culture. A missing or
            // non-numeric cell counts as double.MinValue, so it sorts first ascending and last
            // descending.
            Func<int, double> key = i =>
            {
                var cell = cellOf(i);
                double value;
                return cell != null && cell.Value != null && double.TryParse(Convert.ToString(cell.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : double.MinValue;
            };

            if (direction == SortDirection.BASC || direction == SortDirection.BDESC || axis.Tuples.Count == 0)
            {
                // The flat sorts order every tuple by its own cell alone. OrderBy is stable, so
                // equal cells keep the current order.
                return direction == SortDirection.BDESC ? order.OrderByDescending(key).ToList() : order.OrderBy(key).ToList();
            }

            int sign = direction == SortDirection.Descending ? -1 : 1;
            for (int position = axis.Tuples[0].Members.Count - 1; position >= 0; position--)
            {
                int p = position;
                // A block is the group of members before the position plus the first depth names
                // of this member's path. Depth 0 is just the group; a tuple's full path is its own
                // block.
                Func<int, int, string> blockOf = (i, depth) => string.Join("|", axis.Tuples[i].Members.Take(p).Select(m => m.UniqueName).ToArray())
                    + "|" + string.Join("]&[", MemberPath(axis.Tuples[i].Members[p]).Take(depth).ToArray());
                var first = new Dictionary<string, int>();
                var value = new Dictionary<string, double>();
                var own = new HashSet<string>();
                // Each block records the first position where it occurs, and the value of the
                // tuple seen first there. The first tuple whose own block it is then overwrites
                // that value with its own cell.
                for (int n = 0; n < order.Count; n++)
                {
                    int length = MemberPath(axis.Tuples[order[n]].Members[p]).Length;
                    for (int depth = 0; depth <= length; depth++)
                    {
                        var block = blockOf(order[n], depth);
                        if (!first.ContainsKey(block))
                        {
                            first[block] = n;
                            value[block] = key(order[n]);
                        }

                        if (depth == length && own.Add(block))
                        {
                            value[block] = key(order[n]);
                        }
                    }
                }

                Comparison<int> compare = (x, y) =>
                {
                    int lengthX = MemberPath(axis.Tuples[x].Members[p]).Length, lengthY = MemberPath(axis.Tuples[y].Members[p]).Length;
                    // The comparison walks down the depths until the blocks differ. Different
                    // groups (depth 0) keep their order of first appearance; deeper blocks compare
                    // by value times sign and then by first position. For example, descending with
                    // Europe 30, Europe/France 10, Europe/Germany 20 and Asia 5, Europe comes
                    // before Asia and Germany before France.
                    for (int depth = 0; depth <= Math.Min(lengthX, lengthY); depth++)
                    {
                        string blockX = blockOf(x, depth), blockY = blockOf(y, depth);
                        if (blockX != blockY)
                        {
                            int byValue = depth == 0 ? 0 : sign * value[blockX].CompareTo(value[blockY]);
                            return byValue != 0 ? byValue : first[blockX].CompareTo(first[blockY]);
                        }
                    }

                    // A tuple whose path holds the other's goes after it (its ancestor) when
                    // parentInFront, and before it otherwise.
                    return lengthX == lengthY ? 0 : (lengthX < lengthY) == parentInFront ? -1 : 1;
                };
                order = order.Select((i, n) => new { i, n }).OrderBy(x => x.i, Comparer<int>.Create(compare)).ThenBy(x => x.n).Select(x => x.i).ToList();
            }

            return order;
        }

        private static int IndexOfTuple(IResultAxis axis, ITuple tuple)
        {
            for (int i = 0; i < axis.Tuples.Count; i++)
            {
                var members = axis.Tuples[i].Members;
                // Tuples match by member unique names in order, not by reference, so a tuple taken
                // from an earlier result still finds its index in a new one.
                if (members.Count == tuple.Members.Count && members.Select(m => m.UniqueName).SequenceEqual(tuple.Members.Select(m => m.UniqueName)))
                {
                    return i;
                }
            }

            return -1;
        }

        private static string HierarchyKey(IMember member)
        {
            // Without a level or hierarchy, the level name serves as the key.
            return member.ParentLevel != null && member.ParentLevel.ParentHierarchy != null
                ? member.ParentLevel.ParentHierarchy.UniqueName
                : member.LevelName;
        }

        private static VisualMember CreateVisualMember(IFilterMember filterMember)
        {
            // Only an explicit false leaves the visual member unselected; a null selection counts
            // as selected. The children are built recursively.
            var visualMember = new VisualMember
            {
                Name = filterMember.Caption,
                RegisterKey = filterMember,
                IsHierarchyRoot = filterMember.ParentMember == null,
                IsSelected = filterMember.IsSelected != false,
                IsLoaded = filterMember.IsLoaded
            };
            visualMember.IsExpanded = filterMember.IsExpanded;
            if (filterMember.FilterMembers != null)
            {
                foreach (var child in filterMember.FilterMembers)
                {
                    visualMember.AddChild(CreateVisualMember(child), false, false);
                }
            }

            return visualMember;
        }

        /// <summary>
        /// Takes the visual members of a replaced tree off their filter members' PropertyChanged.
        /// </summary>
        private static void ReleaseVisualMembers(VisualMember visualMember)
        {
            if (visualMember == null)
            {
                return;
            }

            // The recursion clears every node of the tree.
            visualMember.RegisterKey = null;
            foreach (var child in visualMember.VisualMembers)
            {
                ReleaseVisualMembers(child);
            }
        }

        private static VisualMember FindVisualMember(VisualMember visualMember, string uniqueName)
        {
            if (visualMember == null)
            {
                return null;
            }

            // The search is depth-first: the node itself is checked before its children, and the
            // first match is returned.
            if (visualMember.SourceMember != null && visualMember.SourceMember.UniqueName == uniqueName)
            {
                return visualMember;
            }

            foreach (var child in visualMember.VisualMembers)
            {
                var found = FindVisualMember(child, uniqueName);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private static IFilterMember FindFilterMember(string uniqueName, IEnumerable<IFilterMember> filterMembers)
        {
            if (filterMembers == null)
            {
                return null;
            }

            foreach (var filterMember in filterMembers)
            {
                // The search is depth-first by the wrapped member's unique name; null child lists
                // are skipped.
                if (filterMember.Member.UniqueName == uniqueName)
                {
                    return filterMember;
                }

                var found = FindFilterMember(uniqueName, filterMember.FilterMembers);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private static void SaveStates(IEnumerable<IFilterMember> filterMembers, Dictionary<string, KeyValuePair<bool, bool?>> states)
        {
            if (filterMembers == null)
            {
                return;
            }

            foreach (var filterMember in filterMembers)
            {
                // Entries are keyed by unique name, so a name that occurs twice keeps the last
                // state seen.
                states[filterMember.UniqueName] = new KeyValuePair<bool, bool?>(filterMember.IsExpanded, filterMember.IsSelected);
                SaveStates(filterMember.FilterMembers, states);
            }
        }

        private static void RestoreStates(IEnumerable<IFilterMember> filterMembers, Dictionary<string, KeyValuePair<bool, bool?>> states)
        {
            if (filterMembers == null)
            {
                return;
            }

            foreach (var filterMember in filterMembers)
            {
                KeyValuePair<bool, bool?> state;
                // Only members whose unique name was saved are changed. A saved null selection
                // leaves the current one, and children are visited even when their parent had no
                // saved state.
                if (states.TryGetValue(filterMember.UniqueName, out state))
                {
                    filterMember.IsExpanded = state.Key;
                    if (state.Value.HasValue)
                    {
                        filterMember.IsSelected = state.Value;
                    }
                }

                RestoreStates(filterMember.FilterMembers, states);
            }
        }

        #endregion
    }

    /// <summary>
    /// A data provider that takes an aggregator per shown measure.
    /// </summary>
    public interface ISupportsMeasureAggregations
    {
        /// <summary>
        /// Keyed by view model instance; SetMeasureAggregator writes and removes its entries.
        /// </summary>
        Dictionary<IMeasureViewModel, IAggregator> MeasureAggregations { get; }
    }
}
