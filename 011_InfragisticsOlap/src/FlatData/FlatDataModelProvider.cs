/*
 * Builds a pivot-table model over a flat list of objects. Each property the data helper reports
 * can become a dimension, with a multi-level hierarchy from a HierarchyDescriptor or a built-in
 * one for DateTime, and numeric properties also become Sum measures. LoadSchemaAsync,
 * LoadCubesAsync, LoadDimensionsAsync and the level overload of LoadMembersAsync must run in that
 * order, because each depends on the state the previous one left. Together they build a
 * records-by-dimension grid of DataObjectMetadata and _membersMap, which records which members of
 * different dimensions share a record. GenerateResult turns the row, column and filter areas into
 * tuples, dropping combinations with no shared records or with excluded members, then scans every
 * record to aggregate measure values into the cell grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Controls;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;
using Tuple = Infragistics.Olap.Data.Base.Tuple;
// The per-measure aggregators are the 016 aggregator objects.
using MeasureAggregator = Infragistics.Olap.IAggregator;

namespace Infragistics.Olap.FlatData
{
    public partial class FlatDataModelProvider : DataProviderBase, ISupportsMeasureAggregations
    {
        /// <summary>
        /// Typed view of the connection settings. The constructor subscribes to its
        /// ItemsSourceChanged event, and UpdateDataManager reads ItemsSource from it.
        /// </summary>
        private readonly IFlatDataConnectionSettings _settings;
        /// <summary>
        /// Backing store for MeasureAggregations, created on first read.
        /// </summary>
        private Dictionary<IMeasureViewModel, MeasureAggregator> _measureAggregations;

        /// <summary>
        /// Per-type cube settings matched by DataTypeFullName. InitializeCubeMetadata appends a new
        /// entry when no setting matches the item type, so the list survives schema reloads.
        /// </summary>
        private List<CubeMetadata> _cubesSettings;
        /// <summary>
        /// Links each built cube to its metadata: dimension names and column indexes, the record
        /// grid, and the loaded-dimension and loaded-measure sets. CleanCube empties it at every
        /// schema load.
        /// </summary>
        private readonly Dictionary<ICube, CubeMetadata> _cubesMetadata = new Dictionary<ICube, CubeMetadata>();
        /// <summary>
        /// Descriptors searched in list order by GetHierarchyDescriptor; the first match wins.
        /// </summary>
        private readonly List<HierarchyDescriptor> _hierarchyDescriptors = new List<HierarchyDescriptor>();
        /// <summary>
        /// Cache of each property's custom attributes, filled by GetFieldMetadata so reflection
        /// runs once per property.
        /// </summary>
        private readonly IDictionary<PropertyInfo, object[]> _fieldsMetaAttributes = new Dictionary<PropertyInfo, object[]>();
        /// <summary>
        /// Built-in descriptors keyed by property type, created on demand by
        /// GetHierarchyDescriptorInternal.
        /// </summary>
        private readonly IDictionary<Type, HierarchyDescriptor> _internalHierarchyDescriptors = new Dictionary<Type, HierarchyDescriptor>();

        /// <summary>
        /// Wraps the current items source; null when the settings have no ItemsSource, and then
        /// InitializeCubeMetadata builds nothing.
        /// </summary>
        private DataSourceHelper _dataManager;
        /// <summary>
        /// Axes from the latest GenerateResult; they are overwritten on each call.
        /// </summary>
        private ResultAxis _columnAxis;
        private ResultAxis _rowAxis;
        /// <summary>
        /// For each leaf member unique name, lists the leaf members of other dimensions that appear
        /// in at least one of the same records. Links are added in both directions by the level
        /// overload of LoadMembersAsync, and read by UpdateAxis and the exclusion maps.
        /// </summary>
        private IDictionary<string, IList<string>> _membersMap = new Dictionary<string, IList<string>>();

        /// <summary>
        /// Exclusion state rebuilt by each GenerateResult. A false value marks a member the user
        /// unchecked, or a leaf under one. A true value marks a member hidden only because it
        /// co-occurs with an unchecked member; RemoveExclusions can clear it again.
        /// </summary>
        private IDictionary<string, bool> _excludedMembersCheckedStates = new Dictionary<string, bool>();
        private IList<IMember> _excludedMembersList = new List<IMember>();
        /// <summary>
        /// Backing field for AggregationContext; a null value is replaced on the next read.
        /// </summary>
        private AggregationContext _aggregationContext;

        /// <summary>
        /// Only settings that implement IFlatDataConnectionSettings are accepted; a null argument
        /// fails the same cast and also throws ArgumentException.
        /// </summary>
        public FlatDataModelProvider(IConnectionSettings settings)
        {
            var flatDataSettings = settings as IFlatDataConnectionSettings;
            if (flatDataSettings == null)
            {
                throw new ArgumentException("Cannot create instance of FlatDataModelProvider with propvided parameter.", "settings");
            }

            _settings = flatDataSettings;
            // Keeps the provider informed when the settings swap their items source, through
            // OnSettingsItemsSourceChanged.
            _settings.ItemsSourceChanged += OnSettingsItemsSourceChanged;
        }

        /// <summary>
        /// Seeds the provider with prepared cube metadata and descriptors. The metadata dictionary
        /// is stored as given and later cleared by CleanCube, while the descriptor sequence is
        /// copied into a new list.
        /// </summary>
        public FlatDataModelProvider(IConnectionSettings settings, Dictionary<ICube, CubeMetadata> cubesMetadata, IEnumerable<HierarchyDescriptor> hierarchyDescriptors)
            : this(settings)
        {
            _cubesMetadata = cubesMetadata;
            _hierarchyDescriptors = new List<HierarchyDescriptor>(hierarchyDescriptors);
        }

        /// <summary>
        /// Lazily created store of per-measure aggregators. CalculateData uses the dictionary
        /// passed to GenerateResult to decide which measures go through CollectCellItem instead of
        /// AggregationContext.
        /// </summary>
        public Dictionary<IMeasureViewModel, MeasureAggregator> MeasureAggregations
        {
            get { return _measureAggregations ?? (_measureAggregations = new Dictionary<IMeasureViewModel, MeasureAggregator>()); }
        }

        /// <summary>
        /// Evaluates the built-in aggregator types for measures with no custom aggregator.
        /// Assigning null makes the next read create a fresh context.
        /// </summary>
        public AggregationContext AggregationContext
        {
            get { return _aggregationContext ?? (_aggregationContext = new AggregationContext()); }
            set { _aggregationContext = value; }
        }

        public override IConnectionSettings ConnectionSettings
        {
            get { return _settings; }
        }

        protected internal List<HierarchyDescriptor> HierarchyDescriptors
        {
            get
            {
                return _hierarchyDescriptors;
            }
        }

        protected internal List<CubeMetadata> CubesSettings
        {
            get { return _cubesSettings ?? (_cubesSettings = new List<CubeMetadata>()); }
        }

        protected internal Dictionary<ICube, CubeMetadata> CubesMetadata
        {
            get
            {
                return this._cubesMetadata;
            }
        }

        /// <summary>
        /// Returns null for a cube that has no metadata, while the loader methods index
        /// _cubesMetadata directly and throw KeyNotFoundException in that case.
        /// </summary>
        public CubeMetadata GetCubeMetadata(ICube cube)
        {
            CubeMetadata cubeMetadata;
            if (this._cubesMetadata.TryGetValue(cube, out cubeMetadata))
            {
                return cubeMetadata;
            }

            return null;
        }

        /// <summary>
        /// Measure groups are not modelled, so completion is raised at once with no error and no
        /// cancellation.
        /// </summary>
        public override void LoadMeasureGroupsAsync(ICube cube)
        {
            OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(null, false, null));
        }

        /// <summary>
        /// Raises no completion event.
        /// </summary>
        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
        {
            
        }

        /// <summary>
        /// Turns every cube dimension whose property type is one of six numeric types, or their
        /// nullable forms, into a Sum measure. The caption starts as the property name, is replaced
        /// by a non-empty DisplayAttribute name, and finally by the DisplayName of a matching
        /// DimensionSettings entry. Completion is raised after all measures are added.
        /// </summary>
        public override void LoadMeasuresAsync(ICube cube)
        {
            var cubeMetadata = _cubesMetadata[cube];
            var dataProperties = _dataManager.GetDataProperties();

            foreach (var dataPropertyField in dataProperties)
            {
                var fieldName = dataPropertyField.Name;
                // DimensionNames holds only the properties InitializeCubeMetadata kept, so hidden
                // properties never become measures.
                if (!cubeMetadata.DimensionNames.Contains(fieldName))
                {
                    continue;
                }

                Type type = dataPropertyField.PropertyType;

                // Any other type is skipped, for example string, DateTime, byte or uint
                // properties.
                if (type != typeof(decimal) &&
                    type != typeof(float) &&
                    type != typeof(double) &&
                    type != typeof(int) &&
                    type != typeof(long) &&
                    type != typeof(short) &&
                    type != typeof(decimal?) &&
                    type != typeof(float?) &&
                    type != typeof(double?) &&
                    type != typeof(int?) &&
                    type != typeof(long?) &&
                    type != typeof(short?)
                    )
                {
                    continue;
                }

                var displayField = (DisplayAttribute)GetFieldMetadata(typeof(DisplayAttribute), dataPropertyField, _fieldsMetaAttributes);
                if (displayField != null && !string.IsNullOrEmpty(displayField.Name))
                {
                    fieldName = displayField.Name;
                }

                var fieldSetting =
                    cubeMetadata.DimensionSettings.Where(fm => fm.SourcePropertyName == dataPropertyField.Name);

                // A DimensionSettings entry overrides the DisplayAttribute name, even when its
                // DisplayName is empty.
                if (fieldSetting.Count() > 0)
                {
                    var dimensionData = fieldSetting.First();

                    fieldName = dimensionData.DisplayName;
                }

                // Name and unique name are both the raw property name. CalculateData relies on
                // this to find the property with CachedType.GetProperty and to find its grid
                // column in DimensionNames.
                Measure measure = new Measure(dataPropertyField.Name,
                                              dataPropertyField.Name,
                                              fieldName,
                                              dataPropertyField.Name,
                                              string.Empty,
                                              AggregatorType.Sum
                                                  );

                AddMeasure(cube as Cube, measure);
            }

            OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(null, false, cube));
        }

        /// <summary>
        /// Members of a plain member are already filled by the level overload, so completion is
        /// raised at once.
        /// </summary>
        public override void LoadMembersAsync(ICube cube, IMember member)
        {
            OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, member));
        }

        /// <summary>
        /// Fills a filter tree node's children on demand. The children are the members of the
        /// next-deeper level whose ParentUniqueName equals this member's unique name. A member on
        /// the deepest level, or a node already loaded or already holding children, gets nothing
        /// added.
        /// </summary>
        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
        {
            if (!filterMember.IsLoaded && filterMember.Member.Members.Count == 0)
            {
                var memberLevel = filterMember.Member.ParentLevel;
                if (memberLevel.Depth + 1 < memberLevel.ParentHierarchy.Levels.Count)
                {
                    var childLevelDepth = memberLevel.Depth + 1;

                    // First() throws when no level has the next depth, although the depth check
                    // above expects one to exist.
                    var childLevel = memberLevel.ParentHierarchy.Levels.Where(l => l.Depth == childLevelDepth).First();

                    foreach (IMember childMember in childLevel.Members)
                    {
                        if (filterMember.Member.UniqueName == childMember.ParentUniqueName)
                        {

                            AddMember((Member)filterMember.Member, childMember);
                        }
                    }
                }
            }

            OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, filterMember));
        }

        /// <summary>
        /// Loads every member of the level's hierarchy in one pass over all records, once per
        /// hierarchy per cube; later calls for any level of that hierarchy only raise completion.
        /// For each record it stores the value in the dimension's grid column, creates the
        /// hierarchy members, and links the new leaf members with the members already stored in the
        /// record's other columns.
        /// </summary>
        public override void LoadMembersAsync(ICube cube, ILevel level)
        {
            var hierarchy = level.ParentHierarchy;
            var cubeMetadata = _cubesMetadata[cube];
            if (!cubeMetadata.LoadedDimensions.Contains(hierarchy.UniqueName))
            {
                foreach (var l in hierarchy.Levels)
                {
                    // Existing members of every level are cleared so a reload does not duplicate
                    // them.
                    ClearMemberChildren((Level)l);
                }

                // The hierarchy carries the property name because CreateDimensionHierarchy names
                // it after the field, so this finds the source property.
                var dataPropertyField = _dataManager.CachedType.GetProperty(hierarchy.Name);
                // A DisplayFormatAttribute supplies the default member caption format; a
                // DimensionSettings entry replaces it below.
                var displayFormat = (DisplayFormatAttribute)GetFieldMetadata(typeof(DisplayFormatAttribute), dataPropertyField, _fieldsMetaAttributes);
                var format = string.Empty;
                if (displayFormat != null)
                {
                    format = displayFormat.DataFormatString;
                }

                var total = _dataManager.TotalRecordCount;
                DataObjectMetadata[,] index = cubeMetadata.MetadataObjects;

                HierarchyDescriptor hierarchyDescriptor = GetHierarchyDescriptor(dataPropertyField);

                for (int recordIndex = 0; recordIndex < total; recordIndex++)
                {

                    object record = _dataManager.GetRecord(recordIndex);

                    object recordDataObject;
                    // A generic descriptor reads whole records with its level functions, so it
                    // receives the record itself. Every other case receives the property's value.
                    if (hierarchyDescriptor != null && hierarchyDescriptor.GetType().IsGenericType)
                    {
                        recordDataObject = record;
                    }
                    else
                    {
                        recordDataObject = dataPropertyField.GetValue(record, null);    
                    }
                    

                    //use the dimension formatting info
                    DimensionMetadata dMetadata = null;
                    // The same settings query runs for every record. When a setting exists, its
                    // DisplayFormat replaces the attribute format for all later records.
                    var cubeSetting = cubeMetadata.DimensionSettings.Where(fm => fm.SourcePropertyName == dataPropertyField.Name);
                    if (cubeSetting.Count() > 0)
                    {
                        dMetadata = cubeSetting.First();
                        format = dMetadata.DisplayFormat;

                    }


                    if (dMetadata == null)
                    {
                        dMetadata = new DimensionMetadata
                                        {
                                            DisplayFormat = format,
                                            SourcePropertyName = dataPropertyField.Name
                                        };
                    }


                    var dataObjectKey = new DataObjectMetadata
                                            {
                                                DataObject = recordDataObject,
                                                DimensionMetadata = dMetadata
                                            };

                    // DimensionIndexes uses the bracketed field name as key, for example
                    // "[Region]", which is also the unique name CreateDimension gives the
                    // dimension.
                    var dimIndex = cubeMetadata.DimensionIndexes[hierarchy.ParentDimension.UniqueName];
                    index[recordIndex, dimIndex] = dataObjectKey;
                    // A null value still fills the grid cell but gets no member. Such records
                    // therefore never match a tuple of this dimension.
                    if (recordDataObject != null)
                    {
                        var members = UpdateHierarchyMembers(hierarchy, hierarchyDescriptor, dataObjectKey);

                        // Grid width; columns of dimensions not yet loaded, and measure columns
                        // not yet loaded, are still null and are skipped.
                        int cols = index.GetLength(1);
                        foreach (var member in members)
                        {
                            IList<string> memberCildrenUniqueNames;
                            if(!_membersMap.TryGetValue(member.UniqueName, out memberCildrenUniqueNames))
                            {
                                memberCildrenUniqueNames = new List<string>();
                                _membersMap.Add(member.UniqueName, memberCildrenUniqueNames);
                            }

                            // Example: a record already holds the East member in the Region
                            // column, and the Bike member is created now. East's unique name goes
                            // into Bike's list, and Bike's unique name goes into East's list.
                            for (int currentColumIndex = 0; currentColumIndex < cols; currentColumIndex++)
                            {
                                var dataObject = index[recordIndex, currentColumIndex];
                                if (dataObject != null && dimIndex != currentColumIndex)
                                {
                                    foreach (var memberName in dataObject.MemberNames)
                                    {
                                        // Looks for the record's member among the map keys. Only
                                        // leaf members are keys, so parent-level names in
                                        // MemberNames find no match.
                                        foreach (string memberInMapKey in _membersMap.Keys)
                                        {
                                            if (memberInMapKey == memberName)
                                            {
                                                IList<string> childMemberRelations;
                                                if (!_membersMap.TryGetValue(memberInMapKey, out childMemberRelations))
                                                {
                                                    break;
                                                }

                                                // The same pair shows up again for each record they
                                                // share, so the Contains checks keep each list free
                                                // of duplicates.
                                                if (!memberCildrenUniqueNames.Contains(memberInMapKey))
                                                {
                                                    memberCildrenUniqueNames.Add(memberInMapKey);
                                                }

                                                if (childMemberRelations.Contains(member.UniqueName))
                                                {
                                                    break;
                                                }

                                                childMemberRelations.Add(member.UniqueName);    
                                                break;
                                            }    
                                        }
                                        
                                    }
                                }    
                            }
                        }
                    }
                }

                // Marking the hierarchy loaded is what makes later calls skip the record scan.
                cubeMetadata.LoadedDimensions.Add(hierarchy.UniqueName);
            }

            OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, level));
        }

        /// <summary>
        /// Starts a fresh load: the cube map is emptied and the data helper is rebuilt from the
        /// current ItemsSource. The schema returned here holds no cubes, because LoadCubesAsync
        /// adds them.
        /// </summary>
        public override void LoadSchemaAsync()
        {
            //clean cube
            CleanCube();

            UpdateDataManager();

            var schema = new OlapSchema();

            OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(schema, null, false, schema));
        }

        /// <summary>
        /// Builds the cube metadata for the current data and adds each cube in _cubesMetadata to a
        /// new schema. When the items source is missing or empty right after LoadSchemaAsync, the
        /// schema has no cubes.
        /// </summary>
        public override void LoadCubesAsync(string catalogName)
        {
            InitializeCubeMetadata();

            OlapSchema schema = new OlapSchema();

            foreach (Cube cube in _cubesMetadata.Keys)
            {
                AddCube(schema, cube);
            }

            OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(schema, null, false, schema));
        }

        /// <summary>
        /// Creates one dimension, each with one hierarchy, for every property listed in the cube's
        /// DimensionNames, in the data helper's property order. Captions follow the same order of
        /// precedence as LoadMeasuresAsync, so numeric properties appear both as dimensions and as
        /// measures.
        /// </summary>
        public override void LoadDimensionsAsync(ICube cube)
        {
            var cubeMetadata = _cubesMetadata[cube];

            var dataProperties = _dataManager.GetDataProperties();

            for (int i = 0; i < dataProperties.Length; i++)
            {
                var dataPropertyField = dataProperties[i];
                string fieldId = dataPropertyField.Name;

                if (!cubeMetadata.DimensionNames.Contains(fieldId))
                {
                    continue;
                }

                var displayAttribute = (DisplayAttribute)GetFieldMetadata(typeof(DisplayAttribute), dataPropertyField, _fieldsMetaAttributes);

                string fieldName = (displayAttribute == null || string.IsNullOrEmpty(displayAttribute.Name)) ? fieldId : displayAttribute.Name;

                var fieldResult = cubeMetadata.DimensionSettings.Where(fm => fm.SourcePropertyName == dataPropertyField.Name);
                if (fieldResult.Count() > 0)
                {
                    var dimensionData = fieldResult.First();
                    fieldName = dimensionData.DisplayName;
                }

                var dimension = CreateDimension(cube, fieldId, fieldName);

                // A null descriptor yields a flat single-level hierarchy in
                // CreateDimensionHierarchy.
                var hierarchyDescriptor = GetHierarchyDescriptor(dataPropertyField);

                CreateDimensionHierarchy(dimension, hierarchyDescriptor, fieldId, fieldName);
            }

            OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(null, false, cube));
        }

        #region Methods

        /// <summary>
        /// Toggles the node's expanded state.
        /// </summary>
        internal static void SwitchMember(IFilterMember filterMember)
        {
            filterMember.IsExpanded = !filterMember.IsExpanded;
        }

        /// <summary>
        /// Produces the pivot result. Filter view models are collected from rows, then columns,
        /// then filters. The exclusion map is built and then relaxed, the column axis and row axis
        /// are generated, and the records are aggregated into a cell grid sized by tuple counts.
        /// The exclusion steps must run before GenerateAxis, since FillMembers, GenerateAxis and
        /// UpdateAxis all read _excludedMembersCheckedStates.
        /// </summary>
        internal Result GenerateResult(AreaItemsCollection measures, AreaItemsCollection rows, AreaItemsCollection columns, AreaItemsCollection filters, ICube cube, IDictionary<IMeasureViewModel, MeasureAggregator> measureOperations, bool parentInFront, bool columnsParentInFront)
        {
            _excludedMembersList.Clear();

            IList<IFilterViewModel> allAreaItems = new List<IFilterViewModel>();
            foreach (var rowItem in rows)
            {
                var rowFilter = rowItem as IFilterViewModel;
                if (rowFilter != null)
                {
                    allAreaItems.Add(rowFilter);
                }
            }

            foreach (var columnItem in columns)
            {
                var columnFilter = columnItem as IFilterViewModel;
                if (columnFilter != null)
                {
                    allAreaItems.Add(columnFilter);
                }
            }

            foreach (var filterItem in filters)
            {
                var filterFilter = filterItem as IFilterViewModel;
                if (filterFilter != null)
                {
                    allAreaItems.Add(filterFilter);
                }
            }

            // The exclusion map depends on the current check states, so it is rebuilt from scratch
            // for every result.
            _excludedMembersCheckedStates.Clear();
            CreateExcludedMembersMap(allAreaItems);
            RemapExludedMembers(allAreaItems);

            _columnAxis = GenerateAxis(columns, allAreaItems, columnsParentInFront);
            _rowAxis = GenerateAxis(rows, allAreaItems, parentInFront);

            // GenerateAxis adds Tuple.Empty to an axis that would otherwise be empty, and these
            // guards also keep each grid dimension at no less than one.
            int rowsCount = _rowAxis.Tuples.Count > 0 ? _rowAxis.Tuples.Count : 1;
            int columnsCount = _columnAxis.Tuples.Count > 0 ? _columnAxis.Tuples.Count : 1;

            var cells = new Cell[rowsCount, columnsCount];
            CalculateData(_rowAxis, _columnAxis, cube, rows, columns, filters, measures, cells, measureOperations);

            return new Result(_rowAxis, _columnAxis, cells);
        }

        /// <summary>
        /// Builds an axis from its area items in order. A filter item contributes its selected,
        /// non-excluded members, and a measure list contributes one pseudo-member per measure. The
        /// first item seeds one tuple per member, and each later item is cross-joined through
        /// UpdateAxis. Then the parent-same-as-previous flags are set and the cumulative dimension
        /// widths are computed.
        /// </summary>
        internal ResultAxis GenerateAxis(AreaItemsCollection generatedAxisAreaItems, IEnumerable<IFilterViewModel> allAreaItems, bool parenInFront)
        {
            if (generatedAxisAreaItems == null)
            {
                throw new ArgumentNullException("generatedAxisAreaItems");
            }

            var resulttuples = new List<ITuple>();
            IMeasureListViewModel measureListViewModel = null;
            foreach (var areaItemViewModel in generatedAxisAreaItems)
            {
                var axisMembers = new List<IMember>();
                IEnumerable<IMember> tupleMembers = null;
                var filterViewModel = areaItemViewModel as IFilterViewModel;
                if (filterViewModel != null)
                {
                    FillMembers(filterViewModel, axisMembers);

                    var filteredMembersList = new List<IMember>();
                    foreach (var member in axisMembers)
                    {
                        // Members excluded outright are dropped before the descendant check.
                        if (_excludedMembersCheckedStates.ContainsKey(member.UniqueName))
                        {
                            continue;
                        }

                        var memberFilterViewModel = FindFilterMember(member, allAreaItems);

                        // GetMemberChildren returns leaf-level descendants. A member without any
                        // is kept, while a member with some is kept only if at least one of them
                        // is not excluded; for example, a year whose every date is excluded
                        // disappears.
                        var memberChildren = GetMemberChildren(member, memberFilterViewModel.FilterViewModel);
                        bool includeMember = memberChildren.Count() == 0;

                        foreach (var child in memberChildren)
                        {
                            if (!_excludedMembersCheckedStates.ContainsKey(child))
                            {
                                includeMember = true;
                                break;
                            }
                        }

                        if (includeMember)
                        {
                            filteredMembersList.Add(member);
                        }
                    }

                    tupleMembers = filteredMembersList.AsEnumerable();
                }
                else
                {
                    // This variable keeps its value once a measure list has been seen, so later
                    // UpdateAxis calls for filter items still recognise the measure
                    // pseudo-members.
                    measureListViewModel = areaItemViewModel as IMeasureListViewModel;
                    if (measureListViewModel != null)
                    {
                        foreach (var measure in measureListViewModel.Measures)
                        {
                            // The pseudo-member copies the measure's name, unique name and caption
                            // at depth 0 with no level. It lets a measure take a position in
                            // tuples, and CalculateData reads the unique name back.
                            axisMembers.Add(new Member(measure.Name, measure.UniqueName, measure.Caption, string.Empty, string.Empty, 0, null, 0, false, false, false));
                        }

                        tupleMembers = axisMembers.ToList();
                    }
                }

                if (tupleMembers == null)
                {
                    continue;
                }

                if (parenInFront)
                {
                    // FillMembers adds children before their parent. Each parent is moved in front
                    // of its children's subtrees (the deeper ones just before it, whose starts the
                    // stack keeps); siblings keep their order.
                    var ordered = new List<IMember>();
                    // Each stack entry pairs a member's depth with the index where its subtree
                    // starts in the ordered list.
                    var subtrees = new Stack<KeyValuePair<int, int>>();
                    foreach (var member in tupleMembers)
                    {
                        int start = ordered.Count;
                        // Example: FillMembers yields Q1 and Q2 (depth 2), then 2020 (depth 1). Q1
                        // goes in at 0 and Q2 at 1. For 2020, both depth-2 entries are popped, so
                        // start becomes 0 and the result is 2020, Q1, Q2.
                        while (subtrees.Count > 0 && subtrees.Peek().Key > member.LevelDepth)
                        {
                            start = subtrees.Pop().Value;
                        }

                        ordered.Insert(start, member);
                        subtrees.Push(new KeyValuePair<int, int>(member.LevelDepth, start));
                    }

                    tupleMembers = ordered;
                }

                // A reference comparison with the first area item: only that item seeds tuples,
                // and every later item is crossed with them.
                if (areaItemViewModel != generatedAxisAreaItems[0])
                {
                    // Filter items are checked against the co-occurrence map, while a measure list
                    // is crossed with every tuple unfiltered.
                    UpdateAxis(resulttuples, tupleMembers, filterViewModel != null, measureListViewModel, allAreaItems);
                }
                else
                {
                    foreach (var tupleMember in tupleMembers)
                    {
                        var generatedTupleMembers = new List<IMember>();
                        generatedTupleMembers.Add(tupleMember);
                        var tuple = new Tuple(new OlapElementCollection<IMember>(generatedTupleMembers));
                        resulttuples.Add(tuple);
                    }
                }
            }

            //set the names of parent for members which have same parent but their grandparents are different
            ITuple previousTuple = null;
            foreach (var tuple in resulttuples)
            {
                int index = 0;
                foreach (var member in tuple.Members)
                {
                    if (previousTuple != null)
                    {
                        // Compares with the member at the same position in the previous tuple,
                        // which assumes all tuples of the axis have the same length. Members of
                        // the first tuple are always flagged as different.
                        bool isSame = previousTuple.Members[index].ParentUniqueName == member.ParentUniqueName;
                        SetMemberParentSameAsPrevious((Member)member, isSame);
                    }
                    else
                    {
                        SetMemberParentSameAsPrevious((Member)member, false);
                    }
                    index++;
                }

                previousTuple = tuple;
            }

            //in case there is no measures and members provide an empty stucture for the data
            if (resulttuples.Count == 0)
            {
                // An axis with no tuples still gets one empty slot, so the cell grid and the
                // layout have a row or column to work with.
                resulttuples.Add(Tuple.Empty);
            }

            // Each area item's width is the largest LevelDepth + 1 found at its tuple position.
            // The widths are then turned into running totals: maximum depths 2 and 0 give widths 3
            // and 1, stored as 3 and 4. With no area items, the result is the single value 1.
            var minDimensionCount = generatedAxisAreaItems.Count == 0 ? 1 : generatedAxisAreaItems.Count;
            var dimensionWidths = new int[minDimensionCount];
            if (generatedAxisAreaItems.Count == 0)
            {
                dimensionWidths[0] = 1;
            }

            for (var currentDimensionIndex = 0; currentDimensionIndex < generatedAxisAreaItems.Count; currentDimensionIndex++)
            {
                // Tuple.Empty has no members and is skipped.
                foreach (var tuple in resulttuples.Where(t => t.Members.Count > 0))
                {
                    if (tuple.Members[currentDimensionIndex].LevelDepth >= dimensionWidths[currentDimensionIndex])
                    {
                        dimensionWidths[currentDimensionIndex] = tuple.Members[currentDimensionIndex].LevelDepth + 1;
                    }
                }
            }

            int totalWidths = 0;
            for (int rwi = 0; rwi < dimensionWidths.Length; rwi++)
            {
                var dw = dimensionWidths[rwi];
                totalWidths += dw;
                dimensionWidths[rwi] = totalWidths;
            }

            return new ResultAxis(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(resulttuples), dimensionWidths);
        }

        /// <summary>
        /// Cross-joins every existing tuple with every new member, in tuple-major order: East and
        /// West with Bike and Car give East-Bike, East-Car, West-Bike, West-Car. For a filter item,
        /// a combination is dropped when any member already in the tuple has no link to the new
        /// member. A link is a co-occurrence map entry between the two, or between their leaf
        /// descendants, and excluded members do not count. The list passed in is replaced in place.
        /// </summary>
        private void UpdateAxis(List<ITuple> tuples, IEnumerable<IMember> axisMembersToAdd, bool checkMembersMapping, IMeasureListViewModel measureListViewModel, IEnumerable<IFilterViewModel> allAreasItems)
        {
            var resultTuples = new List<ITuple>();
            foreach (ITuple tuple in tuples)
            {
                foreach (var axisMember in axisMembersToAdd)
                {
                    if (checkMembersMapping)
                    {
                        bool foundExcludedMember = false;
                        foreach (var member in tuple.Members)
                        {
                            bool isMemberInMembersMap = false;
                            IList<string> memberUniqueNames;
                            // The new member is a leaf, so its own co-occurrence list is the
                            // starting point.
                            if (_membersMap.TryGetValue(axisMember.UniqueName, out memberUniqueNames))
                            {
                                foreach (var memberRelatedName in memberUniqueNames)
                                {
                                    if (!_excludedMembersCheckedStates.ContainsKey(memberRelatedName))
                                    {
                                        // Direct link: the existing member is itself a leaf that
                                        // shares a record with the new member.
                                        if (memberUniqueNames.Contains(member.UniqueName))
                                        {
                                            isMemberInMembersMap = true;
                                            break;
                                        }

                                        // The existing member may be a parent-level member. It
                                        // counts as linked when it is an ancestor of a related
                                        // leaf, or when it belongs to no filter area.
                                        var memberRelatedFilter = FindFilterMember(member, allAreasItems);
                                        if (memberRelatedFilter != null &&
                                            !IsMemberParentOf(member.UniqueName, memberRelatedName, memberRelatedFilter.FilterViewModel))
                                        {
                                            continue;
                                        }

                                        isMemberInMembersMap = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // The new member is not a leaf, so its leaf descendants stand in
                                // for it.
                                var filterMemberAsisAxis = FindFilterMember(axisMember, allAreasItems);

                                var axisMemberChildren = GetMemberChildren(axisMember, filterMemberAsisAxis.FilterViewModel);

                                // The existing member is a leaf: it is linked when one of its
                                // related leaves is a non-excluded descendant of the new member.
                                if(_membersMap.TryGetValue(member.UniqueName, out memberUniqueNames))
                                {
                                    foreach (var memberUniqueName in memberUniqueNames)
                                    {
                                        if (axisMemberChildren.Contains(memberUniqueName) &&
                                            !_excludedMembersCheckedStates.ContainsKey(memberUniqueName))
                                        {
                                            isMemberInMembersMap = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Both members are parent-level. A member not found in any
                                    // filter area is accepted as linked.
                                    var filterMember = FindFilterMember(member, allAreasItems);
                                    if(filterMember == null)
                                    {
                                        isMemberInMembersMap = true;
                                    }

                                    if(!isMemberInMembersMap)
                                    {
                                        // Each non-excluded leaf under the existing member is
                                        // tested against the new member's leaf descendants through
                                        // its co-occurrence list.
                                        IEnumerable<string> memberChildren = GetMemberChildren(member, filterMember.FilterViewModel);
                                        foreach (var memberChild in memberChildren)
                                        {
                                            if (_excludedMembersCheckedStates.ContainsKey(memberChild))
                                            {
                                                continue;
                                            }

                                            if (!_membersMap.TryGetValue(memberChild, out memberUniqueNames))
                                            {
                                                continue;
                                            }

                                            foreach (var memberRelatedName in memberUniqueNames)
                                            {
                                            
                                                if (axisMemberChildren.Contains(memberRelatedName) &&
                                                    !_excludedMembersCheckedStates.ContainsKey(memberRelatedName))
                                                {
                                                    isMemberInMembersMap = true;
                                                    break;
                                                }
                                            }

                                            if (isMemberInMembersMap)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Last attempt: a leaf under the new member whose list names
                                    // the existing member directly, provided that member is not
                                    // excluded.
                                    if(!isMemberInMembersMap)
                                    {
                                        foreach (var axisMemberChild in axisMemberChildren)
                                        {
                                            if (_membersMap.TryGetValue(axisMemberChild, out memberUniqueNames))
                                            {
                                                if (memberUniqueNames.Contains(member.UniqueName) &&
                                                    !_excludedMembersCheckedStates.ContainsKey(member.UniqueName))
                                                {
                                                    isMemberInMembersMap = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Measure pseudo-members have no co-occurrence entries, so an unlinked
                            // member is tolerated when the measure list resolves its unique name.
                            if (!isMemberInMembersMap)
                            {
                                //check if the member is in the mesures collection
                                if(measureListViewModel == null || measureListViewModel.Measures[member.UniqueName] == null)
                                {
                                    foundExcludedMember = true;
                                    break;
                                }
                            }
                        }

                        if (foundExcludedMember)
                        {
                            continue;
                        }
                    }

                    //We need to clone the members because the deep nested members could have different parents for the same bottom leaf. This help us preserve the members tree.
                    var generatedTupleMembers = new List<IMember>();

                    foreach (var member in tuple.Members)
                    {
                        generatedTupleMembers.Add(((Member)member).Clone());
                    }

                    //join the member with the clone
                    Member clonedMember = ((Member)axisMember).Clone();
                    generatedTupleMembers.Add(clonedMember);
                    var newTuple = new Tuple(new OlapElementCollection<IMember>(generatedTupleMembers));
                    resultTuples.Add(newTuple);
                }
            }

            // Replaces the caller's list contents, which is how the caller sees the result.
            tuples.Clear();
            tuples.AddRange(resultTuples);
        }

        /// <summary>
        /// Maps each area item to its grid column: the dimension column of a filter item's
        /// hierarchy, or -1 for the measure list. For example, rows holding Region (column 2) and
        /// the measure list give [2, -1]. Filter items without a hierarchy contribute no entry.
        /// </summary>
        private int[] GetDimensionCols(ICube cube, IEnumerable<IAreaItemViewModel> filterViewModels)
        {
            var cubeMetadata = _cubesMetadata[cube];
            List<int> resultRelations = new List<int>();
            foreach (var item in filterViewModels)
            {
                var filterItem = item as IFilterViewModel;
                if (filterItem != null)
                {
                    if(filterItem.Hierarchy != null)
                    {
                        resultRelations.Add(cubeMetadata.DimensionIndexes[filterItem.Hierarchy.ParentDimension.UniqueName]);    
                    }
                }
                else
                {
                    var measureItem = item as IMeasureListViewModel;
                    if (measureItem != null)
                    {
                        resultRelations.Add(-1);
                    }
                }
            }

            return resultRelations.ToArray();
        }

        /// <summary>
        /// Returns the first cached attribute whose exact runtime type equals the requested type,
        /// so subclasses of it do not match; null when none matches. Attributes, inherited ones
        /// included, are read once per property and cached in the given dictionary.
        /// </summary>
        private Attribute GetFieldMetadata(Type metaAttributeType, PropertyInfo propertyInfo, IDictionary<PropertyInfo, object[]> cacheCollection)
        {
            object[] attributes;
            if (!cacheCollection.TryGetValue(propertyInfo, out attributes))
            {
                if (propertyInfo != null)
                {
                    attributes = propertyInfo.GetCustomAttributes(true);
                    cacheCollection.Add(propertyInfo, attributes);
                }
            }

            foreach (var attribute in attributes)
            {
                if (attribute.GetType() == metaAttributeType)
                {
                    return (Attribute)attribute;
                }
            }

            return null;
        }

        /// <summary>
        /// Tests one record against a filter tree. No filter members means no constraint. Otherwise
        /// the record must hold a member that is not unchecked: a fully checked member accepts it,
        /// and a partially checked one defers to its children. Example: 2020 is partial with Q1
        /// checked and Q2 unchecked. A Q1 record matches 2020, then matches Q1 (checked), so it
        /// passes. A Q2 record finds only the unchecked Q2 and fails.
        /// </summary>
        private bool MatchChildFilters(DataObjectMetadata[,] index, int row, int filterColumnIndex, IList<IFilterMember> filterMembers)
        {
            if (filterMembers == null || filterMembers.Count == 0)
            {
                return true;
            }

            foreach (var filterMember in filterMembers)
            {
                if (filterMember.IsSelected != false && index[row, filterColumnIndex].MemberNames.Contains(filterMember.Member.UniqueName))
                {
                    if (filterMember.IsSelected == true)
                    {
                        return true;
                    }

                    return MatchChildFilters(index, row, filterColumnIndex, filterMember.FilterMembers);
                }
            }

            return false;
        }

        /// <summary>
        /// A record passes only if it satisfies every filter item of the area. The measure list is
        /// not a filter view model and is skipped. The column for position i is taken from the same
        /// position in filtersAreaColums.
        /// </summary>
        private bool MatchFilterForRow(DataObjectMetadata[,] index, int row, int[] filtersAreaColums, AreaItemsCollection filters)
        {
            for (int i = 0; i < filtersAreaColums.Length; i++)
            {
                var filterViewModel = filters[i] as IFilterViewModel;
                int filterColumnIndex = filtersAreaColums[i];
                if (filterViewModel != null && !MatchChildFilters(index, row, filterColumnIndex, filterViewModel.FilterMembers))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns every tuple of the axis whose member at each position is among the record's
        /// member names for that position's column; measure positions (-1) always match.
        /// MemberNames holds a member from each level, so one record can match both a year tuple
        /// and its quarter tuple, and totals accumulate at every level.
        /// </summary>
        private int[] GetIntersectionTuplesIndexes(DataObjectMetadata[,] index, ResultAxis axis, int[] areaColumns, int row)
        {
            var resultIndexes = new List<int>();
            for (int tupleIndex = 0; tupleIndex < axis.Tuples.Count; tupleIndex++)
            {
                var tuple = axis.Tuples[tupleIndex];
                bool isMatch = true;
                for (int i = 0; i < areaColumns.Length; i++)
                {
                    int column = areaColumns[i];
                    if (column != -1 && !index[row, column].MemberNames.Contains(tuple.Members[i].UniqueName))
                    {
                        isMatch = false;
                        break;
                    }
                }

                if (isMatch)
                {
                    resultIndexes.Add(tupleIndex);
                }
            }

            return resultIndexes.ToArray();
        }

        /// <summary>
        /// Aggregates measures into the cell grid. Cells stay null when there are no measures.
        /// Every record that passes the filter, row and column areas adds its measure value to each
        /// intersection of a matching row tuple and a matching column tuple. Measure values are
        /// read into the grid on first use, and custom aggregators are evaluated after all records
        /// are processed.
        /// </summary>
        private void CalculateData(ResultAxis rowAxis, ResultAxis columnsAxis, ICube cube, AreaItemsCollection rows, AreaItemsCollection columns, AreaItemsCollection filters, AreaItemsCollection measures, Cell[,] cells, IDictionary<IMeasureViewModel, MeasureAggregator> measureOperations)
        {
            if (measures.Count == 0)
            {
                return;
            }

            int[] rowsAreaColumns = GetDimensionCols(cube, rows);
            int[] columnsAreaColumns = GetDimensionCols(cube, columns);
            int[] filtersAreaColumns = GetDimensionCols(cube, filters);
            int[] measureColumns = new int[measures.Count];

            var cubeMetadata = _cubesMetadata[cube];
            var dimensionNames = cubeMetadata.DimensionNames;
            // Finds each measure's grid column through its name in DimensionNames; a measure with
            // no match keeps column 0.
            for (int measureIndex = 0; measureIndex < measures.Count; measureIndex++)
            {
                var measureViewModel = measures[measureIndex] as IMeasureViewModel;
                if (measureViewModel != null)
                {
                    for (int dimensionIndex = 0; dimensionIndex < dimensionNames.Count; dimensionIndex++)
                    {
                        if (dimensionNames[dimensionIndex] == measureViewModel.Measure.Name)
                        {
                            measureColumns[measureIndex] = dimensionIndex;
                            break;
                        }
                    }
                }
            }

            //find where the measures are placed when there is more than one
            int measuresAreaIndex = -1;
            bool measuresInColumns = true;
            // With one measure its index is always 0, so the measure list is not searched for.
            if (measureColumns.Length > 1)
            {
                bool foundInColumns = false;
                for (int i = 0; i < columns.Count; i++)
                {
                    if (columns[i] is IMeasureListViewModel)
                    {
                        measuresAreaIndex = i;
                        foundInColumns = true;
                        break;
                    }
                }

                if (!foundInColumns)
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        if (rows[i] is IMeasureListViewModel)
                        {
                            measuresAreaIndex = i;
                            measuresInColumns = false;
                            break;
                        }
                    }
                }
            }

            DataObjectMetadata[,] index = cubeMetadata.MetadataObjects;
            for (int row = 0; row < index.GetLength(0); row++)
            {
                // Row and column areas act as filters too, so records under unchecked axis members
                // never reach a cell.
                if (!MatchFilterForRow(index, row, filtersAreaColumns, filters) ||
                    !MatchFilterForRow(index, row, rowsAreaColumns, rows) ||
                    !MatchFilterForRow(index, row, columnsAreaColumns, columns))
                {
                    continue;
                }

                int[] rowTuplesIndexes = GetIntersectionTuplesIndexes(index, rowAxis, rowsAreaColumns, row);
                int[] columnTuplesIndexes = GetIntersectionTuplesIndexes(index, columnsAxis, columnsAreaColumns, row);

                foreach (var rowTupleIndex in rowTuplesIndexes)
                {
                    var rowTuple = rowAxis.Tuples[rowTupleIndex];
                    foreach (var columnTupleIndex in columnTuplesIndexes)
                    {
                        var columnTuple = columnsAxis.Tuples[columnTupleIndex];

                        int currentMeasureIndex = 0;
                        // With several measures, the measure comes from the pseudo-member at the
                        // measure list's position in the column or row tuple.
                        if (measureColumns.Length > 1)
                        {
                            string measureUniqueName = measuresInColumns
                                                           ? columnTuple.Members[measuresAreaIndex].UniqueName
                                                           : rowTuple.Members[measuresAreaIndex].UniqueName;

                            // There is no break, so the last measure with a matching unique name
                            // wins; with no match, index 0 is used.
                            for (int i = 0; i < measures.Count; i++)
                            {
                                var measureViewModel = measures[i] as IMeasureViewModel;
                                if (measureViewModel != null && measureViewModel.Measure.UniqueName == measureUniqueName)
                                {
                                    currentMeasureIndex = i;
                                }
                            }
                        }

                        var currentMeasure = (IMeasureViewModel)measures[currentMeasureIndex];
                        int measureColumn = measureColumns[currentMeasureIndex];

                        //load the measure values for all records on first use
                        if (!cubeMetadata.LoadedMeasures.Contains(currentMeasure.Measure.UniqueName))
                        {
                            var measureProperty = _dataManager.CachedType.GetProperty(currentMeasure.Measure.UniqueName);
                            var displayFormat = (DisplayFormatAttribute)GetFieldMetadata(typeof(DisplayFormatAttribute), measureProperty, _fieldsMetaAttributes);
                            var format = string.Empty;
                            if (displayFormat != null)
                            {
                                format = displayFormat.DataFormatString;
                            }

                            var total = _dataManager.TotalRecordCount;
                            for (int recordIndex = 0; recordIndex < total; recordIndex++)
                            {
                                // Cells already filled, for example because the numeric property
                                // was also loaded as a dimension, are reused as they are.
                                if (index[recordIndex, measureColumn] != null)
                                {
                                    continue;
                                }

                                object record = _dataManager.GetRecord(recordIndex);
                                object measureValue = measureProperty.GetValue(record, null);

                                DimensionMetadata dMetadata = null;
                                // DimensionSettings take precedence over the
                                // DisplayFormatAttribute, as in the level overload of
                                // LoadMembersAsync.
                                var measureSetting = cubeMetadata.DimensionSettings.Where(fm => fm.SourcePropertyName == measureProperty.Name);
                                if (measureSetting.Count() > 0)
                                {
                                    dMetadata = measureSetting.First();
                                    format = dMetadata.DisplayFormat;
                                }

                                if (dMetadata == null)
                                {
                                    dMetadata = new DimensionMetadata
                                                    {
                                                        DisplayFormat = format,
                                                        SourcePropertyName = measureProperty.Name
                                                    };
                                }

                                index[recordIndex, measureColumn] = new DataObjectMetadata
                                                                        {
                                                                            DataObject = measureValue,
                                                                            DimensionMetadata = dMetadata
                                                                        };
                            }

                            // Marking the measure as loaded skips the record scan for later cells;
                            // InitializeCubeMetadata clears this set on reload.
                            cubeMetadata.LoadedMeasures.Add(currentMeasure.Measure.UniqueName);
                        }

                        var measureData = index[row, measureColumn];
                        // Records with a null measure value add nothing to the cell.
                        if (measureData.DataObject == null)
                        {
                            continue;
                        }

                        // Measures with a custom aggregator are handed to CollectCellItem with the
                        // cell coordinates and record, and the built-in aggregation below is
                        // skipped for them.
                        if (measureOperations.ContainsKey(currentMeasure))
                        {
                            CollectCellItem(rowTupleIndex, columnTupleIndex, row, measureColumn, currentMeasure, measureOperations[currentMeasure]);
                            continue;
                        }

                        // Running aggregation: the record's value and the cell's current value, or
                        // null for an empty cell, are folded together by the measure's aggregator
                        // type. Measures built in LoadMeasuresAsync use Sum.
                        object currentValue = cells[rowTupleIndex, columnTupleIndex] != null ? cells[rowTupleIndex, columnTupleIndex].Value : null;
                        object aggregatedValue = this.AggregationContext.Evaluate(currentMeasure.Measure.AggregatorType, new object[] { measureData.DataObject, currentValue });
                        if (aggregatedValue != null)
                        {
                            string formattedValue = aggregatedValue.ToString();
                            // The format is a composite format string applied with string.Format;
                            // without one, the value's ToString is used.
                            if (!string.IsNullOrEmpty(measureData.DimensionMetadata.DisplayFormat))
                            {
                                formattedValue = string.Format(measureData.DimensionMetadata.DisplayFormat, aggregatedValue);
                            }

                            cells[rowTupleIndex, columnTupleIndex] = new Cell(aggregatedValue, formattedValue);
                        }
                    }
                }
            }

            // Runs after every record has been processed, so collected values are evaluated once.
            EvaluateCollectedCells(cells);
        }

        /// <summary>
        /// Gathers the axis members of one filter item. Only top-level members are checked against
        /// the exclusion map here; nested excluded members are removed afterwards in GenerateAxis.
        /// </summary>
        private void FillMembers(IFilterViewModel filterViewModel, ICollection<IMember> axisMembers)
        {
            if (filterViewModel != null)
            {
                if (filterViewModel.FilterMembers != null)
                {
                    foreach (var filterMember in filterViewModel.FilterMembers)
                    {
                        if (_excludedMembersCheckedStates.ContainsKey(filterMember.Member.UniqueName))
                        {
                            continue;
                        }
                        FillMembers(axisMembers, filterMember);
                    }
                }
            }
        }

        /// <summary>
        /// Unchecked members and their subtrees are skipped. For an expanded member, its children
        /// are added first and then the member itself, marked as a total unless drilled down. A
        /// collapsed member is added alone and is not a total.
        /// </summary>
        private void FillMembers(ICollection<IMember> membersList, IFilterMember filterMember)
        {
            if (filterMember.IsSelected == true || filterMember.IsSelected == null)
            {
                if (filterMember.IsExpanded && filterMember.FilterMembers != null)
                {
                    foreach (var fm in filterMember.FilterMembers)
                    {
                        FillMembers(membersList, fm);
                    }

                    SetMemberIsTotal((Member)filterMember.Member, !((Member)filterMember.Member).DrilledDown);
                }
                else
                {
                    SetMemberIsTotal((Member)filterMember.Member, false);
                }

                membersList.Add(filterMember.Member);
            }
        }

        /// <summary>
        /// Depth-first search over all area items for the filter node whose member has the
        /// requested unique name; the first match wins and null means not found.
        /// </summary>
        private IFilterMember FindFilterMember(IMember requestedMember, IEnumerable<IFilterViewModel> areaItems)
        {
            foreach (IFilterViewModel filterModel in areaItems)
            {
                if (filterModel.FilterMembers != null)
                {
                    foreach (var fm in filterModel.FilterMembers)
                    {
                        if (fm.Member.UniqueName == requestedMember.UniqueName)
                        {
                            return fm;
                        }

                        var result = FindFilterMember(requestedMember, fm.FilterMembers);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same depth-first search within one subtree.
        /// </summary>
        private IFilterMember FindFilterMember(IMember requestedMember, IEnumerable<IFilterMember> members)
        {
            if (members != null)
            {
                foreach (var fm in members)
                {
                    if (fm.Member.UniqueName == requestedMember.UniqueName)
                    {
                        return fm;
                    }

                    var result = FindFilterMember(requestedMember, fm.FilterMembers);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the unique names of the leaf-level descendants of a member. Example with levels
        /// Year (0), Quarter (1) and Date (2): a Date has none, a Quarter returns its dates
        /// directly, and a Year recurses through its quarters to their dates. LevelDepth is used as
        /// the index into Levels.
        /// </summary>
        private IEnumerable<string> GetMemberChildren(IMember parent, IFilterViewModel filterViewModel)
        {
            IList<string> resultMembersUniqueNames = new List<string>();
            if (parent.LevelDepth + 1 == filterViewModel.Hierarchy.Levels.Count)
            {
                return resultMembersUniqueNames;
            }

            if (parent.LevelDepth + 1 == filterViewModel.Hierarchy.Levels.Count - 1)
            {
                var levelMembersCollection = filterViewModel.Hierarchy.Levels[parent.LevelDepth + 1].Members;
                var collection = levelMembersCollection.Where(m => m.ParentUniqueName == parent.UniqueName).ToList();
                foreach (var member in collection)
                {
                    resultMembersUniqueNames.Add(member.UniqueName);
                }
            }
            else
            {
                var levelMembersCollection = filterViewModel.Hierarchy.Levels[parent.LevelDepth + 1].Members;
                var collection = levelMembersCollection.Where(m => m.ParentUniqueName == parent.UniqueName).ToList();
                foreach (var member in collection)
                {
                    var children = GetMemberChildren(member, filterViewModel);
                    foreach (var child in children)
                    {
                        resultMembersUniqueNames.Add(child);    
                    }
                }
            }

            return resultMembersUniqueNames;
        }

        /// <summary>
        /// True when the member named parentUniqueName is any ancestor of the child, following the
        /// ParentUniqueName chain upward one level at a time. False when the child is not found or
        /// the chain ends without a match.
        /// </summary>
        private bool IsMemberParentOf(string parentUniqueName, string childUniqueName, IFilterViewModel filterViewModel)
        {
            for (int i = filterViewModel.Hierarchy.Levels.Count - 1; i >= 0; i--)
            {
                var level = filterViewModel.Hierarchy.Levels[i];
                foreach (var member in level.Members)
                {
                    if (member.UniqueName == childUniqueName)
                    {
                        if(member.ParentUniqueName == parentUniqueName)
                        {
                            return true;
                        }

                        if(i > 0)
                        {
                            var parentMember = filterViewModel.Hierarchy.Levels[i - 1].Members.FirstOrDefault(m => m.UniqueName == member.ParentUniqueName);
                            if(parentMember != null)
                            {
                                return IsMemberParentOf(parentUniqueName, parentMember.UniqueName, filterViewModel);
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the exclusion pass to every filter tree from all three areas.
        /// </summary>
        private void CreateExcludedMembersMap(IEnumerable<IFilterViewModel> allAreasItems)
        {
            foreach (var item in allAreasItems)
            {
                if (item.FilterMembers != null)
                {
                    CreateExcludedMembersMap(item.FilterMembers, allAreasItems);
                }
            }
        }

        /// <summary>
        /// Applies the relaxing pass to every filter tree after all exclusions are recorded.
        /// </summary>
        private void RemapExludedMembers(IEnumerable<IFilterViewModel> allAreasItems)
        {
            foreach (var item in allAreasItems)
            {
                if (item.FilterMembers != null)
                {
                    RemapExcludedMembers(item.FilterMembers, allAreasItems);
                }
            }
        }

        /// <summary>
        /// For every checked member, releases exclusions that it still needs. Unchecked members are
        /// ignored, and partial or expanded members are handled through their children. A checked
        /// leaf frees its own co-occurring members. A checked parent does this for each leaf under
        /// it that was not unchecked.
        /// </summary>
        private void RemapExcludedMembers(IEnumerable<IFilterMember> filterMembers, IEnumerable<IFilterViewModel> allAreasItems)
        {
            foreach (var member in filterMembers)
            {
                if (member.IsSelected == false)
                {
                    continue;
                }
                
                if (member.IsSelected == null || member.IsExpanded)
                {
                    if (member.FilterMembers != null)
                    {
                        RemapExcludedMembers(member.FilterMembers, allAreasItems);
                    }

                    continue;
                }

                if (member.IsSelected == true)
                {
                    IList<string> memberUniqueNames;
                    if (_membersMap.TryGetValue(member.Member.UniqueName, out memberUniqueNames))
                    {
                        // A member marked false was unchecked in another area, and it does not
                        // free anything.
                        if (_excludedMembersCheckedStates.ContainsKey(member.Member.UniqueName) && !_excludedMembersCheckedStates[member.Member.UniqueName])
                        {
                            continue;
                        }

                        foreach (string uniqueName in memberUniqueNames)
                        {
                            RemoveExclusions(uniqueName, member.Member.UniqueName);
                        }
                    }
                    else
                    {
                        
                        var memberChildren = GetMemberChildren(member.Member, member.FilterViewModel);
                        
                        foreach (var memberChild in memberChildren)
                        {
                            if (_excludedMembersCheckedStates.ContainsKey(memberChild) && !_excludedMembersCheckedStates[memberChild])
                            {
                                continue;
                            }

                            if (!_membersMap.TryGetValue(memberChild, out memberUniqueNames))
                            {
                                continue;
                            }
                            
                            foreach (var uniqueName in memberUniqueNames)
                            {
                                RemoveExclusions(uniqueName, memberChild);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a co-occurrence exclusion (a true entry) on behalf of a checked member. The
        /// exclusion stays when a directly unchecked member related to it also co-occurs with the
        /// requesting member. Entries marked false are never removed here.
        /// </summary>
        private void RemoveExclusions(string member, string requestedByMember)
        {
            if (_excludedMembersCheckedStates.ContainsKey(member) && _excludedMembersCheckedStates[member])
            {
                IList<string> memberRelatedMembers;
                
                if (_membersMap.TryGetValue(member, out memberRelatedMembers))
                {
                    foreach (var relatedMember in memberRelatedMembers)
                    {
                        IList<string> relatedUniqueNames;
                        if (_excludedMembersCheckedStates.ContainsKey(relatedMember) && !_excludedMembersCheckedStates[relatedMember] && _membersMap.TryGetValue(relatedMember, out relatedUniqueNames))
                        {
                            //there is at least one tuple which include the requested member
                            if (relatedUniqueNames.Contains(requestedByMember))
                            {
                                return;
                            }
                        }
                    }
                }

                _excludedMembersCheckedStates.Remove(member);
            }
        }

        /// <summary>
        /// Records exclusions for unchecked members. A checked member is skipped with its subtree,
        /// while a partial or expanded member, including an expanded unchecked one, is handled
        /// through its children. Example: East is unchecked and shares records with Bike and Car,
        /// so East becomes false and Bike and Car become true. If West is checked and also sells
        /// Bike, RemapExcludedMembers later clears Bike's entry but keeps Car's.
        /// </summary>
        private void CreateExcludedMembersMap(IEnumerable<IFilterMember> filterMembers, IEnumerable<IFilterViewModel> allAreasItems)
        {
            foreach (var member in filterMembers)
            {
                if (member.IsSelected == true)
                {
                    continue;
                }

                if (member.IsSelected == null || member.IsExpanded)
                {
                    if (member.FilterMembers != null)
                    {
                        CreateExcludedMembersMap(member.FilterMembers, allAreasItems);    
                    }

                    continue;
                }


                if (member.IsSelected == false)
                {
                    IList<string> memberUniqueNames;
                    // Only a leaf has a map entry, so only a leaf marks itself and its
                    // co-occurring members here.
                    if (_membersMap.TryGetValue(member.Member.UniqueName, out memberUniqueNames))
                    {
                        if (_excludedMembersCheckedStates.ContainsKey(member.Member.UniqueName))
                        {
                            _excludedMembersCheckedStates[member.Member.UniqueName] = false;
                        }
                        else
                        {
                            _excludedMembersCheckedStates.Add(member.Member.UniqueName, false);
                        }

                        foreach (var uniqueName in memberUniqueNames)
                        {
                            // Existing entries are left alone, so a false mark is not weakened to
                            // true.
                            if (!_excludedMembersCheckedStates.ContainsKey(uniqueName))
                            {
                                _excludedMembersCheckedStates.Add(uniqueName, true);
                            }
                        }
                    }

                    // Every leaf under the unchecked member is marked false, and the leaves it
                    // co-occurs with are marked true.
                    var memberChildren = GetMemberChildren(member.Member, member.FilterViewModel);
                    foreach (var memberChild in memberChildren)
                    {
                        if (_membersMap.TryGetValue(memberChild, out memberUniqueNames))
                        {
                            foreach (var uniqueName in memberUniqueNames)
                            {
                                if (!_excludedMembersCheckedStates.ContainsKey(uniqueName))
                                {
                                    _excludedMembersCheckedStates.Add(uniqueName, true);
                                }
                            }
                        }

                        if (_excludedMembersCheckedStates.ContainsKey(memberChild))
                        {
                            _excludedMembersCheckedStates[memberChild] = false;
                        }
                        else
                        {
                            _excludedMembersCheckedStates.Add(memberChild, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties only the cube map. CubesSettings is kept, so a reload finds the same
        /// CubeMetadata again by type name.
        /// </summary>
        private void CleanCube()
        {
            _cubesMetadata.Clear();
        }

        /// <summary>
        /// The old helper is dropped first, so with no ItemsSource the provider is left without
        /// data.
        /// </summary>
        protected internal void UpdateDataManager()
        {
            _dataManager = null;

            if (_settings.ItemsSource != null)
            {
                _dataManager = new DataSourceHelper(_settings.ItemsSource);
            }
        }

        /// <summary>
        /// Prepares the cube for the current data type. It finds or creates the CubeMetadata by
        /// type full name, creates the cube, and sizes the record grid to records by properties. It
        /// then rebuilds DimensionNames and DimensionIndexes from the properties that are not
        /// hidden. Nothing happens when there is no data helper or no record.
        /// </summary>
        protected internal void InitializeCubeMetadata()
        {
            if (_dataManager == null || _dataManager.TotalRecordCount == 0)
            {
                return;
            }

            var dataProperies = _dataManager.GetDataProperties();

            //get cube settings
            CubeMetadata cubeMetadata = null;
            var colResult = this.CubesSettings.Where(c => c.DataTypeFullName == _dataManager.CachedType.FullName);
            if (colResult.Count() > 0)
            {
                cubeMetadata = colResult.First();
            }

            var cubeCaption = _dataManager.CachedType.Name;
            if (cubeMetadata != null)
            {
                cubeCaption = (string.IsNullOrEmpty(cubeMetadata.DisplayName)) ? _dataManager.CachedType.Name : cubeMetadata.DisplayName;
            }

            var rows = _dataManager.TotalRecordCount;

            // The constructor receives the record count and property count for the new metadata.
            if (cubeMetadata == null)
            {
                Cube cube = new Cube(_dataManager.CachedType.Name, string.Empty, cubeCaption,
                                     _dataManager.CachedType.Name);

                cubeMetadata = new CubeMetadata(cube, rows, dataProperies.Length)
                {
                    DataTypeFullName = _dataManager.CachedType.FullName,
                    DisplayName = _dataManager.CachedType.Name
                };
                this.CubesSettings.Add(cubeMetadata);

                if (!this._cubesMetadata.ContainsKey(cube))
                {
                    this._cubesMetadata.Add(cube, cubeMetadata);
                }
            }
            else
            {
                // Reused metadata keeps its cube, but its loaded sets are reset so dimensions and
                // measures are read again from the new data.
                if (cubeMetadata.Cube != null)
                {
                    cubeMetadata.LoadedDimensions.Clear();
                    cubeMetadata.LoadedMeasures.Clear();
                }
                else
                {
                    cubeMetadata.Cube = new Cube(_dataManager.CachedType.Name, string.Empty, cubeCaption, _dataManager.CachedType.Name);
                }

                // A fresh grid replaces the old one, so changes in record count or property count
                // take effect.
                var cubeStorage = new DataObjectMetadata[rows, dataProperies.Length];
                cubeMetadata.MetadataObjects = cubeStorage;

                if (!this._cubesMetadata.ContainsKey(cubeMetadata.Cube))
                {
                    this._cubesMetadata.Add(cubeMetadata.Cube, cubeMetadata);
                }
            }

            cubeMetadata.DimensionNames.Clear();
            cubeMetadata.DimensionIndexes.Clear();

            var currentFieldIndex = 0;
            for (int i = 0; i < dataProperies.Length; i++)
            {
                var dataPropertyField = dataProperies[i];

                // A property with a DimensionSettings entry follows that entry's
                // AutoGenerateField. Without one, it is kept unless its DisplayAttribute sets
                // AutoGenerateField to false.
                var autoGenerateField = true;
                var hideField = true;
                foreach (var dimData in cubeMetadata.DimensionSettings)
                {
                    if (dimData.SourcePropertyName == dataPropertyField.Name)
                    {
                        autoGenerateField = dimData.AutoGenerateField;
                        hideField = false;
                        break;
                    }
                }

                if (hideField)
                {
                    //default dimension status
                    //check if the property is hidden
                    var metadataAttr = (DisplayAttribute)GetFieldMetadata(typeof(DisplayAttribute), dataPropertyField, _fieldsMetaAttributes);
                    if (metadataAttr != null)
                    {
                        var visible = metadataAttr.GetAutoGenerateField();
                        if (visible != null && visible.Value == false)
                        {
                            autoGenerateField = false;
                        }
                    }
                }

                if (!autoGenerateField)
                {
                    continue;
                }

                var fieldId = dataPropertyField.Name;
                var bracketedName = "[" + fieldId + "]";

                // Column indexes are compact: hidden properties take no slot. For example, with Id
                // hidden, Region and Sales get "[Region]" 0 and "[Sales]" 1.
                cubeMetadata.DimensionNames.Add(fieldId);
                cubeMetadata.DimensionIndexes.Add(bracketedName, currentFieldIndex);

                currentFieldIndex++;
            }
        }

        #endregion

        #region Hierarchies

        /// <summary>
        /// Returns the first descriptor in list order that matches. A generic descriptor needs its
        /// type argument to equal the property's declaring type and the property name to match. A
        /// non-generic one matches on property name or on property type. Without a match, the
        /// built-in descriptor for the property type is used, which may be null.
        /// </summary>
        private HierarchyDescriptor GetHierarchyDescriptor(PropertyInfo propertyInfo)
        {
            foreach (var hierarchyDescriptor in this.HierarchyDescriptors)
            {
                var type = hierarchyDescriptor.GetType();
                if (type.IsGenericType)
                {
                    var genericDataType = type.GetGenericArguments()[0];
                    if (genericDataType != propertyInfo.DeclaringType || propertyInfo.Name != hierarchyDescriptor.SourcePropertyName)
                    {
                        continue;
                    }
                    return hierarchyDescriptor;
                }
                else
                {
                    if (hierarchyDescriptor.SourcePropertyName == propertyInfo.Name || hierarchyDescriptor.AppliesToPropertiesOfType == propertyInfo.PropertyType)
                    {
                        return hierarchyDescriptor;
                    }
                }
            }

            return GetHierarchyDescriptorInternal(propertyInfo);
        }

        /// <summary>
        /// Only a property typed exactly DateTime gets a built-in hierarchy. It has six levels: all
        /// periods, years, semesters, quarters, months and dates, and is built once and cached by
        /// type. Nullable DateTime gets none.
        /// </summary>
        private HierarchyDescriptor GetHierarchyDescriptorInternal(PropertyInfo propertyInfo)
        {
            if (propertyInfo.PropertyType == typeof(DateTime))
            {
                HierarchyDescriptor hierarchyDescriptor;
                if (!_internalHierarchyDescriptors.TryGetValue(propertyInfo.PropertyType, out hierarchyDescriptor))
                {
                    hierarchyDescriptor = new HierarchyDescriptor
                    {
                        AppliesToPropertiesOfType =
                            typeof (DateTime)
                    };
                    // The first level maps every date to the same value, so it forms a single root
                    // member.
                    hierarchyDescriptor.AddLevel<DateTime>(dt => SR.GetString("AllPeriods"), "All Periods");
                    hierarchyDescriptor.AddLevel<DateTime>(dt => dt.Year, "Years");
                    hierarchyDescriptor.AddLevel<DateTime>(dt => dt.Semester("{1} CY {0}"), "Semesters");
                    hierarchyDescriptor.AddLevel<DateTime>(dt => dt.Quarter("{2} CY {0}"), "Quarters");
                    hierarchyDescriptor.AddLevel<DateTime>(dt => dt.Month("{3} {0}"), "Months");
                    hierarchyDescriptor.AddLevel<DateTime>(dt => dt.Date.ToShortDateString(), "Dates");

                    _internalHierarchyDescriptors.Add(propertyInfo.PropertyType, hierarchyDescriptor);
                }

                return hierarchyDescriptor;
            }

            return null;
        }

        /// <summary>
        /// The bracketed name must equal the key InitializeCubeMetadata stored in DimensionIndexes,
        /// because loaders find a dimension's grid column through it.
        /// </summary>
        private IDimension CreateDimension(ICube cube, string columnName, string caption)
        {
            string uniqueDimensionName = "[" + columnName + "]";
            IDimension dimension = new Dimension(columnName, uniqueDimensionName, caption, columnName);
            AddDimension(cube as Cube, dimension);
            return dimension;
        }

        private IHierarchy CreateDimensionHierarchy(IDimension dimension, HierarchyDescriptor hierarchyDescriptor, string columnName, string caption)
        {
            // A descriptor gives a user-defined hierarchy with one level per level descriptor, at
            // depth i. Without one, a system hierarchy is built with a single level named after
            // the column.
            HierarchyOrigin hierarchyOrigin = hierarchyDescriptor == null ? HierarchyOrigin.SystemEnabled : HierarchyOrigin.UserDefined;
            var dymensionUniqueName = dimension.UniqueName;
            IHierarchy hierarchy = new Hierarchy(columnName,
                                                 dymensionUniqueName,
                                                 caption,
                                                 columnName,
                                                 columnName,
                                                 columnName,
                                                 dimension,
                                                 string.Empty,
                                                 hierarchyOrigin);
            if (hierarchyDescriptor != null)
            {
                for (int i = 0; i < hierarchyDescriptor.LevelDescriptors.Count; i++)
                {
                    var level = hierarchyDescriptor.LevelDescriptors[i];
                    string levelName = level.LevelName;
                    var lvlUniqueName = hierarchy.UniqueName + ".[" + levelName + "]";

                    // A level descriptor whose name repeats one already added creates no new
                    // level.
                    var lvl = hierarchy.Levels[lvlUniqueName];
                    if (lvl == null)
                    {
                        lvl = new Level(levelName, levelName,
                                        lvlUniqueName,
                                        level.Description, i,
                                        hierarchy);
                        AddLevel((Hierarchy)hierarchy, lvl);
                    }
                }
            }
            else
            {
                string levelName = hierarchy.Name;
                var lvlUniqueName = hierarchy.UniqueName + ".[" + levelName + "]";

                ILevel lvl = new Level(levelName, levelName,
                                       lvlUniqueName,
                                       string.Empty, 0, hierarchy);
                AddLevel((Hierarchy)hierarchy, lvl);
            }


            AddHierarchy((Dimension)dimension, hierarchy);
            return hierarchy;
        }

        /// <summary>
        /// Creates or reuses the members for one record value and returns the leaf members. Each
        /// level's unique name is appended to the record's MemberNames, so filters and tuple
        /// matching can find the record at any level. A null level value becomes the member name
        /// "N/A".
        /// </summary>
        private IEnumerable<IMember> UpdateHierarchyMembers(IHierarchy hierarchy, HierarchyDescriptor hierarchyDescriptor, DataObjectMetadata dataObjectMetadata)
        {
            IMember member;
            string memberUniqueNameStructure = ".&";
            IList<IMember> resultMembers = new List<IMember>();

            if (hierarchyDescriptor != null)
            {
                var parentUniqueName = string.Empty;
                for (var i = 0; i < hierarchyDescriptor.LevelDescriptors.Count; i++)
                {
                    var descriptor = hierarchyDescriptor.LevelDescriptors[i];
                    var dataMemberContent = descriptor.GetDataFromInstance(dataObjectMetadata.DataObject);
                    var memberCaption = descriptor.LevelName;
                    var levelUniqueName = hierarchy.Levels[i].UniqueName;

                    var memberName = "N/A";
                    if (dataMemberContent != null)
                    {
                        memberName = dataMemberContent is string
                                          ? (string) dataMemberContent
                                          : dataMemberContent.ToString();
                    }

                    // The unique name encodes the whole path. For values A, B and C on three
                    // levels, the names are level0.&[A], level1.&[A]&[B] and level2.&[A]&[B]&[C],
                    // so the same month in two years gives two distinct members.
                    string memberUniqueName = levelUniqueName + memberUniqueNameStructure + "[" + memberName + "]";
                    string finalName = memberName;

                    //determine final name base on the indicated format
                    if (i == hierarchyDescriptor.LevelDescriptors.Count - 1 && !string.IsNullOrEmpty(dataObjectMetadata.DimensionMetadata.DisplayFormat))
                    {
                        if (dataObjectMetadata.DataObject is DateTime)
                        {
                            var dateField = (DateTime) dataObjectMetadata.DataObject;
                            finalName = dateField.ToString(dataObjectMetadata.DimensionMetadata.DisplayFormat, DateTimeFormatInfo.CurrentInfo);
                        }
                        else
                        {
                            finalName = string.Format(dataObjectMetadata.DimensionMetadata.DisplayFormat, dataObjectMetadata.DataObject);
                        }
                    }

                    var level = hierarchy.Levels[i];
                    member = level.Members.Where(m => m.UniqueName == memberUniqueName).FirstOrDefault();

                    // Passes 0 for the last level and 1 for the others.
                    var isLeaf = i == hierarchyDescriptor.LevelDescriptors.Count - 1 ? 0 : 1;
                    if (member == null)
                    {
                        //create new
                        member = new Member(memberName, memberUniqueName,
                                            finalName, parentUniqueName, memberCaption,
                                            i, level, isLeaf,
                                            false, false, false
                            );

                        AddMember((Level) level, member);
                    }

                    if (i == hierarchyDescriptor.LevelDescriptors.Count - 1)
                    {
                        resultMembers.Add(member);
                    }

                    dataObjectMetadata.MemberNames.Add(memberUniqueName);

                    // Each member becomes the parent of the member on the next level, and its name
                    // extends the path used by deeper unique names.
                    parentUniqueName = memberUniqueName;

                    memberUniqueNameStructure += "[" + memberName + "]&";
                }
            }
            else
            {
                // Flat hierarchy: one member per distinct value on the single level, named with
                // the same ".&[value]" pattern and formatted the same way.
                var level = hierarchy.Levels[0];
                var levelUniqueName = level.UniqueName;
                var memberUniqueName = level.UniqueName;
                var memberValue = dataObjectMetadata.DataObject;
                string memberName = "N/A";
                if (memberValue != null)
                {
                    memberName = memberValue is string ? (string)memberValue : memberValue.ToString();
                }

                string uniqueName = memberUniqueName + memberUniqueNameStructure + "[" + memberName + "]";
                string finalName = memberName;

                //determine final name base on the indicated format
                if (!string.IsNullOrEmpty(dataObjectMetadata.DimensionMetadata.DisplayFormat))
                {
                    if (dataObjectMetadata.DataObject is DateTime)
                    {
                        var dateField = (DateTime)dataObjectMetadata.DataObject;
                        finalName = dateField.ToString(dataObjectMetadata.DimensionMetadata.DisplayFormat, DateTimeFormatInfo.CurrentInfo);
                    }
                    else
                    {
                        finalName = string.Format(dataObjectMetadata.DimensionMetadata.DisplayFormat, dataObjectMetadata.DataObject);
                    }
                }

                member = level.Members[memberName];

                if (member == null)
                {
                    //create new
                    member = new Member(memberName, uniqueName,
                                        finalName, string.Empty, levelUniqueName,
                                        0, level, 0,
                                        false, false, false
                        );

                    AddMember((Level)level, member);
                }

                resultMembers.Add(member);

                dataObjectMetadata.MemberNames.Add(member.UniqueName);
            }

            return resultMembers;
        }

        #endregion
    }
}
