using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    ///     Defines a flat data source that is ideal for binding IEnumerable of FlatData to OlapGrid.
    /// </summary>
    public class FlatDataSource : DataSourceBase
    {
        private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";
        private const string PreFilteredMemberGroupPattern = @"(\{.+?\})";
        private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";

        private readonly Dictionary<IMeasureViewModel, MeasureAggregator> _measureOperations =
            new Dictionary<IMeasureViewModel, MeasureAggregator>();

        private IEnumerable _itemsSource;
        private IFlatDataConnectionSettings _connectionSettings;

        public FlatDataSource(IDataProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        ///     Initializes a new instance of <see cref="FlatDataSource"/> class with no specific <see cref="IDataProvider"/>.
        ///     The instance <see cref="IDataProvider"/> will be resolved using <see cref="OlapContainer"/>
        ///     where the current instance will be passed as a parameter.
        /// </summary>
        public FlatDataSource()
        {
        }

        /// <remarks>
        ///     Filtering and sorting of the collection specified by<see cref="ItemsSource"/> is handled by WPF's entire data binding infrastructure.
        ///     If consistent filtering and sorting behavior is required between OlapGrid and other items controls, FlatDataSource
        ///     ItemsSource property should be bound to the source collection's filtered and sorted view (for example to the
        ///     view returned by CollectionViewSource.View).
        /// </remarks>
        public IEnumerable ItemsSource
        {
            // Without connection settings there is no items source, so null is returned rather
            // than throwing.
            get { return FlatDataSettings != null ? FlatDataSettings.ItemsSource : null; }
            set
            {
                if (FlatDataSettings != null)
                {
                    FlatDataSettings.ItemsSource = value;
                }
                else
                {
                    // Setting ItemsSource before any settings exist creates flat-data settings
                    // implicitly; this replaces ConnectionSettings, which is expected to bring in
                    // a new provider through the base class.
                    ConnectionSettings = new FlatDataConnectionSettings {ItemsSource = value};
                }
            }
        }

        /// <summary>
        ///     Represents descriptors of dimension hierarchies.
        /// </summary>
        public List<HierarchyDescriptor> HierarchyDescriptors
        {
            get { return FlatDataProvider == null ? null : FlatDataProvider.HierarchyDescriptors; }
        }

        /// <summary>
        ///     Represents the descriptors of cubes, that determine the location of the dimensions relative to the fact data.
        /// </summary>
        public List<CubeMetadata> CubesSettings
        {
            get { return FlatDataProvider == null ? null: FlatDataProvider.CubesSettings; }
        }

        /// <summary>
        ///     Gets the specific connection settings used for flat data connection.
        /// </summary>
        protected FlatDataConnectionSettings FlatDataSettings
        {
            get { return ConnectionSettings as FlatDataConnectionSettings; }
        }

        /// <summary>
        ///     Gets the specific data provider used for flat data connection.
        /// </summary>
        protected FlatDataModelProvider FlatDataProvider
        {
            get { return DataProvider as FlatDataModelProvider; }
        }

        /// <summary>
        ///     This method allows the developer to set the descriptor of a hierarchy
        /// </summary>
        /// <param name="hierarchyDescriptor">
        ///     An instance of <see cref="HierarchyDescriptor"/> or <see cref="HierarchyDescriptor{T}"/>
        ///     that describe some details of the dimension that will be created, including its name.
        /// </param>
        public void AddHierarchyDescriptor(HierarchyDescriptor hierarchyDescriptor)
        {
            FlatDataProvider.HierarchyDescriptors.Add(hierarchyDescriptor);
        }

        /// <summary>
        ///     The DataSource class implements the first standard use case by passing slice information to the overridable
        ///     BuildDataInternal method, which must be overridden in all derived classes.
        /// </summary>
        /// <param name="backgroundWorker">The background worker instance that is executing the database operation.</param>
        /// <param name="e">Provides snapshot information to execute the query asynchronously.</param>
        protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
        {
            // The measure aggregator map is passed by reference, so the provider can reuse or fill
            // the per-measure aggregators across builds.
            e.Result = ((FlatDataModelProvider)DataProvider).GenerateResult(Measures, Rows, Columns, Filters, Cube, _measureOperations, ParentInFront);
        }

        /// <summary>
        ///     Updates the hieararchies collection.
        /// </summary>
        ///<param name="hierarchiesCollection">The hierarchies collection.</param>
        protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {
            // first lets check whether should refer to predefined members
            // [hiera{predefined member}][hiera{predefined member}]
            if (hierarchiesCollection.InitialValue != null)
            {
                // Matches one or more bracketed segments such as "[Dim].[Hier]", each followed by
                // an optional brace group of preselected members. Only the bracketed part is
                // compared with hierarchy unique names; the brace group is matched but ignored
                // here.
                const string regexPattern = PreLoadedMembersPattern + PreFilteredMemberGroupsPattern;

                // apply pattern
                MatchCollection mc = Regex.Matches(hierarchiesCollection.InitialValue, regexPattern);

                // iterator
                foreach (Match m in mc)
                {
                    string member = m.Value;

                    Match memberMatch = Regex.Match(member, PreLoadedMembersPattern);

                    // now using hiera and predefined members
                    // lets assume we have also finded a suitable parent dimension and its parent dimension hierarchy names
                    var hierarchy = Cube.Dimensions.SelectMany(d => d.Hierarchies, (d, h) => new {d, h}).Where(
                        c => c.h.UniqueName == memberMatch.Value).Select(c => c.h).FirstOrDefault();

                    // Segments that name no hierarchy in the current cube are skipped silently, so
                    // a stale initial layout loses those hierarchies instead of failing.
                    if (hierarchy != null)
                    {
                        // we will assume hasInitializationData to be true
                        HasInitializationData = true;

                        // we have finded the parent-hiera. We can create the object
                        var createdHierarchy = CreateFilterViewModel(hierarchy);

                        // add the parent-hiera to the hieararchies collection
                        hierarchiesCollection.Add(createdHierarchy);
                    }
                }
            }
        }

        public override IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
        {
            // A hierarchy whose dimension is not in the current cube, for example one left over
            // from an earlier schema, yields null instead of a view model.
            if (hierarchy == null ||
                Cube == null ||
                hierarchy.ParentDimension == null ||
                Cube.Dimensions[hierarchy.ParentDimension.UniqueName] == null)
                return null;

            var filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, FlatDataProvider, Cube, hierarchy, ParentInFront);
            // Members load asynchronously, so the returned view model may still have no
            // FilterMembers when the caller receives it.
            filterViewModel.LoadFilterMembersAsync();
            return filterViewModel;
        }

        public override IMeasureViewModel CreateMeasureViewModel(IMeasure measure)
        {
            if (measure == null ||
                Cube == null ||
                Cube.Measures[measure.UniqueName] == null)
                return null;

            return OlapContainer<IMeasureViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, this, DataProvider, Cube, measure);
        }

        /// <summary>
        /// Columns are searched before rows, and the first filter member found, at any depth, is
        /// switched; a member not found on either axis is ignored and no rebuild takes place.
        /// </summary>
        public override void SwitchAxisMember(IMember axisMember)
        {
            // 1. Find the corresponding filter member
            IFilterMember fm = null;
            foreach (var viewModel in Columns)
            {
                IFilterViewModel filterViewModel = viewModel as IFilterViewModel;
                if (filterViewModel != null && filterViewModel.FilterMembers != null)
                {
                    fm = FindFilterMemberFromMember(axisMember, filterViewModel.FilterMembers);
                    if (fm != null)
                        break;
                }
            }
            if (fm == null)
            {
                foreach (var viewModel in Rows)
                {
                    IFilterViewModel filterViewModel = viewModel as IFilterViewModel;
                    if (filterViewModel != null && filterViewModel.FilterMembers != null)
                    {
                        fm = FindFilterMemberFromMember(axisMember, filterViewModel.FilterMembers);
                        if (fm != null)
                            break;
                    }
                }
            }
            if (fm == null)
                return;

            FlatDataModelProvider.SwitchMember(fm);

            BuildDataAsync();
        }

        protected override void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
        {
            base.OnSchemaLoaded(e);
            // An empty string is passed to LoadCubesAsync as soon as the schema has loaded.
            LoadCubesAsync(string.Empty);
        }

        /// <summary>
        /// The handler is detached from the previous settings before the new ones are captured, so
        /// events from old settings cannot trigger a refresh against the new provider. The cached
        /// items source reference is the baseline OnItemsSourceChanged uses to tell a replaced
        /// collection from one changed in place.
        /// </summary>
        protected override void OnDataProviderChanged()
        {
            if (_connectionSettings != null)
            {
                _connectionSettings.ItemsSourceChanged -= OnItemsSourceChanged;
            }

            _connectionSettings = null;

            if (FlatDataProvider != null)
            {
                _connectionSettings = FlatDataSettings;
                // This assumes that whenever the provider is a FlatDataModelProvider, the settings
                // are FlatDataConnectionSettings; otherwise this dereferences null.
                _connectionSettings.ItemsSourceChanged += OnItemsSourceChanged;
                _itemsSource = FlatDataSettings.ItemsSource;
            }

            IsSchemaDirty = true;
        }

        /// <summary>
        /// A new collection reference means the schema may differ, so the schema is reloaded. The
        /// same reference means only its contents changed, so dimensions are kept and only the data
        /// and members are refreshed.
        /// </summary>
        private void OnItemsSourceChanged(object sender, System.EventArgs e)
        {
            // check whether the dimension structure is the same
            // in that case dimensions and hierarchies can remain and we just need to refresh the data to show new items source

            if (_itemsSource != FlatDataSettings.ItemsSource)
            {
                _itemsSource = FlatDataSettings.ItemsSource;

                // While the schema is already dirty, a reload is pending or will happen, so
                // starting a second one is avoided.
                if (!IsSchemaDirty)
                {
                    // the data source has changed
                    // when the entire data source is replaced it is necessary to reload the schema metadata
                    IsSchemaDirty = true;
                    LoadSchemaAsync();
                }

                return;
            }

            // The data manager and cube metadata are rebuilt before any member reload, so the
            // reloaded filter members reflect the new items.
            FlatDataProvider.UpdateDataManager();
            FlatDataProvider.InitializeCubeMetadata();

            // If the items source has been modified in any other way then
            // all the view models need to update their children to reflect the new data.

            // 0. Preserve the member expansion state in all live hierarchies (filter members)
            var preservedRows = new Dictionary<IFilterViewModel, IEnumerable<IFilterMember>>();
            // Snapshots keep references to the old member lists, because the reload below replaces
            // FilterMembers on each view model.
            var preservedColumns = new Dictionary<IFilterViewModel, IEnumerable<IFilterMember>>();
            var preservedFilters = new Dictionary<IFilterViewModel, IEnumerable<IFilterMember>>();
            PreserveAreaItems(Rows, preservedRows);
            PreserveAreaItems(Columns, preservedColumns);
            PreserveAreaItems(Filters, preservedFilters);

            // 1. Cause all filter view models to reload their filter members
            ReloadAreaHierarchyMembers(Rows);
            ReloadAreaHierarchyMembers(Columns);
            ReloadAreaHierarchyMembers(Filters);

            // 2. Restore expansion state of all filter members
            // We want to delay the axis evaluation until after the live filter members
            // have been updated by re-creating the Filters view models.  If we don't use
            // the deferred update this may cause telligent exceptions involving
            // indexing out of range of the member's children.
            bool oldValue = DeferredLayoutUpdate;
            // The previous DeferredLayoutUpdate value is restored rather than forced to false, so
            // a caller's own deferral is not ended here.
            DeferredLayoutUpdate = true;

            RecoverAreaItems(Rows, preservedRows);
            RecoverAreaItems(Columns, preservedColumns);
            RecoverAreaItems(Filters, preservedFilters);

            DeferredLayoutUpdate = oldValue;
        }

        private void PreserveAreaItems(IEnumerable<IAreaItemViewModel> areaItems, IDictionary<IFilterViewModel, IEnumerable<IFilterMember>> preservedItems)
        {
            IFilterViewModel viewModel;
            foreach (var areaItem in areaItems)
            {
                viewModel = areaItem as IFilterViewModel;
                if (viewModel != null)
                {
                    // Dictionary.Add throws if the same view model appears twice in one area.
                    preservedItems.Add(viewModel, viewModel.FilterMembers);
                }
            }
        }

        private void ReloadAreaHierarchyMembers(IEnumerable<IAreaItemViewModel> areaItems)
        {
            IFilterViewModel viewModel;
            foreach (var areaItem in areaItems)
            {
                viewModel = areaItem as IFilterViewModel;
                if (viewModel != null)
                {
                    viewModel.LoadFilterMembersAsync();
                }
            }
        }

        /// <summary>
        /// Expansion is matched by member UniqueName, not by reference, because the reloaded
        /// members are new objects. Members present in only one tree are left unchanged. Cost grows
        /// as source times targets at each level.
        /// </summary>
        private void CopyFilterMemberLevels(IEnumerable<IFilterMember> source, IEnumerable<IFilterMember> targets)
        {
            foreach (var srcMember in source)
            {
                foreach (var t in targets)
                {
                    if (srcMember.Member.UniqueName == t.Member.UniqueName)
                    {
                        // set expansion
                        t.IsExpanded = srcMember.IsExpanded;

                        // recurse to set expansion on children
                        if (srcMember.FilterMembers != null && t.FilterMembers != null)
                        {
                            CopyFilterMemberLevels(srcMember.FilterMembers, t.FilterMembers);
                        }
                    }
                }
            }
        }

        private void RecoverAreaItems(IEnumerable<IAreaItemViewModel> itemsCollection, IDictionary<IFilterViewModel, IEnumerable<IFilterMember>> source)
        {
            IFilterViewModel viewModel;
            IEnumerable<IFilterMember> expanded;
            foreach (var areaItem in itemsCollection)
            {
                viewModel = areaItem as IFilterViewModel;

                if (viewModel != null)
                {
                    if (source.TryGetValue(viewModel, out expanded) && viewModel.FilterMembers != null)
                    {
                        CopyFilterMemberLevels(expanded, viewModel.FilterMembers);
                    }
                }
            }

            // Clearing releases the old member trees once their state has been copied.
            source.Clear();
        }

        /// <summary>
        /// Depth-first search: each member is checked before its descendants, and siblings in
        /// order, returning the first match or null.
        /// </summary>
        private IFilterMember FindFilterMemberFromMember(IMember member, IEnumerable<IFilterMember> filterMembers)
        {
            IFilterMember fm = null;

            foreach (var filterMember in filterMembers)
            {
                if (filterMember.Member.UniqueName == member.UniqueName)
                {
                    fm = filterMember;
                    break;
                }

                if (filterMember.FilterMembers != null)
                {
                    fm = FindFilterMemberFromMember(member, filterMember.FilterMembers);
                    if (fm != null)
                        break;
                }
            }

            return fm;
        }
    }
}
