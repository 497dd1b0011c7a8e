/*
 * Loads OLAP metadata and members from an XMLA server by sending Discover requests for schema
 * rowsets and turning the returned rows into catalog, cube, measure, dimension, hierarchy, level
 * and member objects. Each load method builds a fresh web client and hooks one completion handler.
 * It merges the connection's discover properties, lets InitXmlaMethod subscribers adjust the
 * request, adds a Catalog property and catalog and cube restrictions, and sends the request with
 * the object to fill as user state. The completion handlers read the rowset rows, add the objects
 * they build to that user-state object, and raise the matching base-class completed event. Loading
 * dimensions takes three chained requests (dimensions, then hierarchies, then levels) and signals
 * completion only after the last one or at the first error.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Data.Xmla;
using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using System.Xml.Linq;
using System;
using Cube = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube;
using CubeType = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.CubeType;
using Database = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Database;
using Dimension = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Dimension;
using DimensionType = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.DimensionType;
using Hierarchy = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy;
using KeyPerformanceIndicator = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.KeyPerformanceIndicator;
using Level = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Level;
using Measure = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Measure;
using MeasureGroup = Infragistics.Olap.Data.Base.MeasureGroup;
using Member = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
using OlapSchema = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema;

namespace Infragistics.Olap.Xmla
{
    /// <summary>
    /// XMLA data binding provider.
    /// </summary>
    public class XmlaDataProvider : DataProviderBase
    {
        #region Const Strings
        /// <summary>
        /// Schema rowset names (the MDSCHEMA_ and DBSCHEMA_ values below) are passed as the request
        /// type of each Discover call; the other upper-case values are restriction keys or column
        /// element names read from result rows.
        /// </summary>
        protected const string SchemaCatalogsStringConstant = "DBSCHEMA_CATALOGS";

        protected const string SchemaCubesStringConstant = "MDSCHEMA_CUBES";

        protected const string RestrictionListStringConstant = "RestrictionList";

        protected const string PropertyListStringConstant = "PropertyList";

        /// <summary>
        /// Used both as a restriction key on outgoing requests and as the column element read from
        /// catalog and cube rows.
        /// </summary>
        protected const string CatalogNameStringConstant = "CATALOG_NAME";

        protected const string DataSourceInfoStringConstant = "DataSourceInfo";

        /// <summary>
        /// Name of the request property, separate from the CATALOG_NAME restriction, that
        /// EnsureCatalogNameProperty adds when it is absent.
        /// </summary>
        protected const string CatalogPropertyNameStringConstant = "Catalog";

        protected const string SchemaNameStringConstant = "SCHEMA_NAME";

        /// <summary>
        /// Element name of each result row; every handler looks it up in the XMLA rowset namespace.
        /// </summary>
        protected const string RowStringConstant = "row";

        protected const string CubeNameStringConstant = "CUBE_NAME";

        protected const string CubeCaptionStringConstant = "CUBE_CAPTION";

        protected const string DescriptionStringConstant = "DESCRIPTION";

        protected const string CubeTypeStringConstant = "CUBE_TYPE";

        protected const string LastDataUpdateStringConstant = "LAST_DATA_UPDATE";

        protected const string LastSchemaUpdateStringConstant = "LAST_SCHEMA_UPDATE";

        /// <summary>
        /// Compared with the CUBE_TYPE column text to choose CubeType.Cube, and the next value to
        /// choose CubeType.Dimension.
        /// </summary>
        protected const string CubeStringConstant = "CUBE";

        protected const string DimensionStringConstant = "DIMENSION";

        protected const string SchemaDimensionsStringConstant = "MDSCHEMA_DIMENSIONS";

        protected const string SchemaMeasureGroupsStringConstant = "MDSCHEMA_MEASUREGROUPS";

        protected const string MeasureGroupNameStringConstant = "MEASUREGROUP_NAME";

        protected const string MeasureGroupCaptionStringConstant = "MEASUREGROUP_CAPTION";

        protected const string SchemaMeasureGroupDimensionsStringConstant = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";

        protected const string DimensionNameStringConstant = "DIMENSION_NAME";
        
        protected const string DimensionUniqueNameStringConstant = "DIMENSION_UNIQUE_NAME";
        
        protected const string DimensionCaptionStringConstant = "DIMENSION_CAPTION";

        protected const string SchemaMeasuresStringConstant = "MDSCHEMA_MEASURES";

        protected const string MeasureNameStringConstant = "MEASURE_NAME";

        protected const string MeasureUniqueNameStringConstant = "MEASURE_UNIQUE_NAME";

        protected const string MeasureCaptionStringConstant = "MEASURE_CAPTION";

        protected const string MeasureAggregatorStringConstant = "MEASURE_AGGREGATOR";

        protected const string DimensionTypeStringConstant = "DIMENSION_TYPE";

        protected const string SchemaHierarchiesStringConstant = "MDSCHEMA_HIERARCHIES";

        protected const string HierarchyNameStringConstant = "HIERARCHY_NAME";

        protected const string HierarchyUniqueNameStringConstant = "HIERARCHY_UNIQUE_NAME";

        protected const string HierarchyCaptionStringConstant = "HIERARCHY_CAPTION";

        protected const string HierarchyOriginStringConstant = "HIERARCHY_ORIGIN";

        protected const string DefaultMemberStringConstant = "DEFAULT_MEMBER";

        protected const string AllMemberStringConstant = "ALL_MEMBER";

        protected const string LevelNameStringConstant = "LEVEL_NAME";

        protected const string LevelCaptionStringConstant = "LEVEL_CAPTION";

        protected const string LevelUniqueNameStringConstant = "LEVEL_UNIQUE_NAME";

        /// <summary>
        /// LEVEL_NUMBER is read as the level depth, and it is also compared as text against
        /// Level.Depth when hierarchy-wide members are split by level.
        /// </summary>
        protected const string LevelNumberStringConstant = "LEVEL_NUMBER";

        protected const string SchemaLevelsStringConstant = "MDSCHEMA_LEVELS";

        protected const string SchemaMembersStringConstant = "MDSCHEMA_MEMBERS";

        /// <summary>
        /// Restriction key that selects which relatives of MEMBER_UNIQUE_NAME the members rowset
        /// returns.
        /// </summary>
        protected const string TreeOpStringConstant = "TREE_OP";

        protected const string MemberNameStringConstant = "MEMBER_NAME";

        protected const string MemberUniqueNameStringConstant = "MEMBER_UNIQUE_NAME";

        protected const string MemberCaptionStringConstant = "MEMBER_CAPTION";

        protected const string ParentUniqueNameStringConstant = "PARENT_UNIQUE_NAME";

        /// <summary>
        /// Read with IntValue, so a row without this column gives 0.
        /// </summary>
        protected const string ChildrenCardinalityStringConstant = "CHILDREN_CARDINALITY";

        protected const string DefaultFormatStringConstant = "DEFAULT_FORMAT_STRING";

        protected const string HierarchyDisplayFolderStringConstant = "HIERARCHY_DISPLAY_FOLDER";
        #endregion

        #region Private members

        /// <summary>
        /// Set once in the constructor; every request creates its own web client from this
        /// connection.
        /// </summary>
        private readonly XmlaConnection _xmlaConnection;

        #endregion Private members

        #region Public events

        /// <summary>
        /// Fires when instance of <see cref="IXmlaSoapMethod"/> being initialized.
        /// Works only after loading 'metadata' - dimensions.
        /// </summary>
        [PublishedForComponentProviderOnly]
        public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

        #endregion Public events

        #region Ctor
        /// <summary>
        /// Creates new instance of the class.
        /// </summary>
        /// <param name="connection">The connections.</param>
        public XmlaDataProvider(IOlapConnection connection)
            : base()
        {
            // Only an XmlaConnection is kept; any other IOlapConnection leaves the field null, and
            // every property and load method below reaches the server through it.
            _xmlaConnection = connection as XmlaConnection;
        }

        #endregion //Ctor

        #region DataProviderBase overrides
        public override IConnectionSettings ConnectionSettings
        {
            // Delegates to the connection, so it needs the field to be set.
            get { return _xmlaConnection.ConnectionSettings; }
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        [PublishedForComponentProviderOnly]
        public XmlaConnection Connection
        {
            get { return _xmlaConnection; }
        }

        /// <summary>
        /// Gets the XML connection settings.
        /// </summary>
        /// <value>The XML connection settings.</value>
        protected XmlaConnectionSettings XmlaConnectionSettings
        {
            // Yields null when the connection's settings are some other IConnectionSettings type.
            get { return ConnectionSettings as XmlaConnectionSettings; }
        }

        /// <summary>
        /// Gets the discover properties.
        /// </summary>
        /// <value>The discover properties.</value>
        protected XmlaPropertiesCollection DiscoverProperties
        {
            // These properties are merged into every Discover request built here, before
            // subscribers and the catalog property are applied.
            get { return XmlaConnectionSettings.DiscoverProperties; }
        }

        /// <summary>
        /// Asynchronously loads schema.
        /// </summary>
        public override void LoadSchemaAsync()
        {
            // A new client is created for each call, and the handler is attached before the
            // request is sent, so the completion on this client reaches
            // XmlaServiceDiscoverSchemaCompleted.
            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += new EventHandler<RequestCompletedEventArgs<DiscoverResponseResult>>(XmlaServiceDiscoverSchemaCompleted);
            // DBSCHEMA_CATALOGS lists catalogs, so this request carries no catalog restriction or
            // Catalog property, because no catalog is chosen yet.
            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaCatalogsStringConstant);
            // Merging comes before OnInitXmlaMethod so that subscribers see, and can change, the
            // final property set.
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            // The new OlapSchema rides along as user state; the completion handler fills it with
            // one database per catalog row.
            service.RequestAsync(method, new OlapSchema());
        }

        /// <summary>
        /// Asynchronously loads cubes.
        /// </summary>
        /// <param name="catalogName">Name of the catalog.</param>
        public override void LoadCubesAsync(string catalogName)
        {
            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += XmlaServiceDiscoverCubesCompleted;

            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaCubesStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            // Runs after OnInitXmlaMethod so that it can tell whether the merged properties or a
            // subscriber already supplied a Catalog property.
            EnsureCatalogNameProperty(method, catalogName);
            // Limits the cubes rowset to the requested catalog.
            method.Restrictions.Add(CatalogNameStringConstant, catalogName);
            // A fresh OlapSchema is the user state; XmlaServiceDiscoverCubesCompleted fills its
            // cube list and hands it back through LoadCubesCompletedEventArgs.
            service.RequestAsync(method, new OlapSchema());
        }

        /// <summary>
        /// Asynchronously loads measures.
        /// </summary>
        /// <param name="cube">The cube.</param>
        public override void LoadMeasuresAsync(ICube cube)
        {
            Cube cubeToLoad = cube as Cube;
            // Any ICube that is not this provider's Cube type, which carries the catalog name used
            // below, is ignored: no request is sent and no completion event is raised.
            if (cubeToLoad == null)
                return;
            
            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += XmlaServiceDiscoverMeasuresCompleted;

            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaMeasuresStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            EnsureCatalogNameProperty(method, cubeToLoad.CatalogName);
            method.Restrictions.Add(CatalogNameStringConstant, cubeToLoad.CatalogName);
            // Both the catalog and the cube name restrict the rowset, so only that cube's measures
            // come back, and the cube itself is the user state that receives them.
            method.Restrictions.Add(CubeNameStringConstant, cube.Name);
            service.RequestAsync(method, cubeToLoad);
        }

        /// <summary>
        /// Asynchronously loads dimensions, cannot pass null as hierarchy
        /// </summary>
        /// <param name="cube">The cube.</param>
        public override void LoadDimensionsAsync(ICube cube)
        {
            Cube cubeToLoad = cube as Cube;
            if (cubeToLoad == null)
                return;

            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            // This is only the first step of a three-request chain: the dimensions handler
            // requests hierarchies, the hierarchies handler requests levels, and
            // LoadDimensionsCompleted fires after the levels arrive.
            service.RequestCompleted += XmlaServiceDiscoverDimensionsCompleted;

            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaDimensionsStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            EnsureCatalogNameProperty(method, cubeToLoad.CatalogName);
            method.Restrictions.Add(CatalogNameStringConstant, cubeToLoad.CatalogName);
            method.Restrictions.Add(CubeNameStringConstant, cube.Name);
            service.RequestAsync(method, cubeToLoad);
        }
        
        /// <summary>
        /// Asynchronously loads measure group dimensions.
        /// </summary>
        /// <param name="cube">The cube.</param>
        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
        {
            Cube cubeToLoad = cube as Cube;
            if (cubeToLoad == null)
                return;

            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += XmlaServiceDiscoverMeasureGroupDimensionsCompleted;

            // The returned rows pair measure group names with dimension unique names, and the
            // handler records each pair on the cube.
            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaMeasureGroupDimensionsStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            EnsureCatalogNameProperty(method, cubeToLoad.CatalogName);
            method.Restrictions.Add(CatalogNameStringConstant, cubeToLoad.CatalogName);
            method.Restrictions.Add(CubeNameStringConstant, cube.Name);
            service.RequestAsync(method, cubeToLoad);
        }

        /// <summary>
        /// Asynchronously loads measure groups.
        /// </summary>
        /// <param name="cube">The cube.</param>
        public override void LoadMeasureGroupsAsync(ICube cube)
        {
            Cube cubeToLoad = cube as Cube;
            if (cubeToLoad == null)
                return;
            
            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += XmlaServiceDiscoverMeasureGroupsCompleted;

            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaMeasureGroupsStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            EnsureCatalogNameProperty(method, cubeToLoad.CatalogName);
            method.Restrictions.Add(CatalogNameStringConstant, cubeToLoad.CatalogName);
            method.Restrictions.Add(CubeNameStringConstant, cube.Name);
            // The cube is the user state, and its MeasureGroups collection is what the completed
            // event carries back.
            service.RequestAsync(method, cubeToLoad);
        }

        /// <summary>
        /// Asynchronously loads members
        /// </summary>
        /// <param name="cube">The cube</param>
        /// <param name="level">The level</param>
        public override void LoadMembersAsync(ICube cube, ILevel level)
        {
            // Only this provider's Level type can be filled; any other level returns without a
            // request.
            Level levelToFill = level as Level;
            if (levelToFill == null)
                return;

            // Params: level unique name
            Dictionary<string, object> restrictions = new Dictionary<string, object>();
            // Restricting by level unique name returns just that level's members, and the
            // completion handler puts these in place of the level's current children.
            restrictions.Add(LevelUniqueNameStringConstant, level.UniqueName);

            LoadMembersAsyncImpl(cube, levelToFill, restrictions);
        }

        /// <summary>
        /// Asynchronously loads members, only usable for Measures or 'All Level' - cannot pass null as hierarchy
        /// </summary>
        /// <param name="cube">The cube</param>
        /// <param name="hierarchy">The hierarchy</param>
        public override void LoadMembersAsync(ICube cube, IHierarchy hierarchy)
        {
            Hierarchy hierarchyToFill = hierarchy as Hierarchy;
            if (hierarchyToFill == null)
                return;
            
            // Params: hierarchy unique name
            Dictionary<string, object> restrictions = new Dictionary<string, object>();
            // Restricting by hierarchy unique name returns members from every level of the
            // hierarchy at once; the completion handler sorts them into levels by LEVEL_NUMBER and
            // links each one to its parent.
            restrictions.Add(HierarchyUniqueNameStringConstant, hierarchy.UniqueName);

            // The hierarchy itself is the user state, which is how
            // XmlaServiceDiscoverMembersCompleted chooses the hierarchy path.
            LoadMembersAsyncImpl(cube, hierarchyToFill, restrictions);
        }

        /// <summary>
        /// Asynchronously loads members.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="filterMember">Filter member.</param>
        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
        {
            // filterMember must not be null, and its Member must be this provider's Member type or
            // nothing is loaded.
            Member memberToFill = filterMember.Member as Member;
            if (memberToFill == null)
                return;

            // Those codes are from MDSCHEMA_MEMBERS_TreeOp_Enum
            // http://msdn.microsoft.com/en-us/library/ms126084.aspx
            const int Children = 1; // Returns the children of the specified element. Default.

            // Params: member unique name, tree operator
            Dictionary<string, object> restrictions = new Dictionary<string, object>();
            restrictions.Add(TreeOpStringConstant, Children);
            restrictions.Add(MemberUniqueNameStringConstant, memberToFill.UniqueName);

            // The filter member, not its Member, is passed as user state; the completion handler
            // unwraps it and fills the inner member's children.
            LoadMembersAsyncImpl(cube, filterMember, restrictions);
        }

        /// <summary>
        /// Loads the children of a member; the member is the user state, and the handler clears its
        /// existing children and then adds the returned members under it.
        /// </summary>
        public override void LoadMembersAsync(ICube cube, IMember member)
        {
            Member membetToFill = member as Member;
            if (membetToFill == null)
                return;

            // Those codes are from MDSCHEMA_MEMBERS_TreeOp_Enum
            // http://msdn.microsoft.com/en-us/library/ms126084.aspx
            const int Children = 1; // Returns the children of the specified element. Default.

            // Params: member unique name, tree operator
            Dictionary<string, object> restrictions = new Dictionary<string, object>();
            restrictions.Add(TreeOpStringConstant, Children);
            restrictions.Add(MemberUniqueNameStringConstant, membetToFill.UniqueName);

            LoadMembersAsyncImpl(cube, membetToFill, restrictions);
        }

        /// <summary>
        /// Loads the members that the tree operator treeOpValue relates to memberUniqueName and
        /// hands them to action as a chain of PrefilteredMemberInfo nodes, without adding anything
        /// to the cube.
        /// </summary>
        public override void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue,
            Action<IFilterViewModel, PrefilteredMemberInfo> action)
        {
            Cube cubeToLoad = cube as Cube;
            if (cubeToLoad == null)
                return;

            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();

            // A lambda is used so the handler can reach memberUniqueName and action; the view
            // model comes back through the user state.
            service.RequestCompleted += (sender, args) =>
            {
                // fvm is null if the user state is not an IFilterViewModel. An error, a
                // cancellation or a missing result leaves the member list empty, so action still
                // runs and receives only the requested member's node.
                IFilterViewModel fvm = args.UserState as IFilterViewModel;

                // Only select the unique names.  Leave out the filtered out or error output elements.
                IEnumerable<string> members = (args.Error != null || args.Cancelled || args.Result == null)
                    ? Enumerable.Empty<string>()
                    : args.Result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                    .Select(c => StringOrNull(c.Element(XName.Get(MemberUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))));

                // The root member with the full Unique Name path is the start of our linked list
                // Everything else gets added on as we step into the chain.
                PrefilteredMemberInfo root = new PrefilteredMemberInfo();
                // The requested member is the bottom of the chain and the only node marked
                // selected.
                root.UniqueName = memberUniqueName;
                root.IsSelected = true;
                root.Parent = null;

                PrefilteredMemberInfo parent;

                // Each member has a parent, we do not know the names of these yet.
                // Create and make direct relationships where necessary.
                foreach (string memberName in members)
                {
                    // Each returned unique name becomes a new node above the current top. Example:
                    // rows A then B give B, A, requested member going down through Child links,
                    // with Parent links pointing the other way, and B, the last row, is the node
                    // passed to action.
                    parent = new PrefilteredMemberInfo();
                    parent.UniqueName = memberName;
                    parent.IsSelected = false;
                    parent.Child = root;
                    parent.Parent = null;

                    // The root child has no parent when we start.
                    // found a new parent.
                    // Let's actually assign it.
                    root.Parent = parent;

                    // attach the new parent into the chain
                    // move the pointer up a level
                    root = parent;
                }

                // call the callback.
                action(fvm, root);

            };

            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaMembersStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            EnsureCatalogNameProperty(method, cubeToLoad.CatalogName);
            method.Restrictions.Add(CatalogNameStringConstant, cubeToLoad.CatalogName);
            method.Restrictions.Add(CubeNameStringConstant, cube.Name);
            // Unlike the other member loads, the tree operator here comes from the caller instead
            // of being fixed to children.
            method.Restrictions.Add(TreeOpStringConstant, treeOpValue);
            method.Restrictions.Add(MemberUniqueNameStringConstant, memberUniqueName);

            // The view model is the user state that the handler above reads back as fvm.
            service.RequestAsync(method, filterViewModel);
        }

        #endregion //DataProviderBase overrides

        #region Protected methods

        /// <summary>
        /// Raised for every request this class builds, including the hierarchy and level requests
        /// chained from completion handlers. Copying the delegate to a local before the null check
        /// means an unsubscribe on another thread cannot leave a null to invoke.
        /// </summary>
        protected void OnInitXmlaMethod(IXmlaSoapMethod method)
        {
            InitXmlaMethodEventArgs eventArgs = new InitXmlaMethodEventArgs(method);
            EventHandler<InitXmlaMethodEventArgs> handler = InitXmlaMethod;
            if (handler != null)
                handler(this, eventArgs);
        }

        #endregion //Protected methods

        #region Protected static methods

        /// <summary>
        /// Appends a KPI to the cube's key performance indicator collection.
        /// </summary>
        protected static void AddKeyPerformanceIndicator(Cube cube, KeyPerformanceIndicator keyPerformanceIndicator)
        {
            cube.KeyPerformanceIndicatorsCollection.Add(keyPerformanceIndicator);
        }

        /// <summary>
        /// The schema handler uses this to add one database per catalog row.
        /// </summary>
        protected static void AddDatabase(OlapSchema schema, IDatabase database)
        {
            schema.DatabasesCollection.Add(database);
        }

        #endregion //Protected static methods

        #region Private methods

        /// <summary>
        /// Adds the Catalog property only if the method has none, so a value already supplied by
        /// the merged discover properties or by an InitXmlaMethod subscriber takes precedence over
        /// catalogName.
        /// </summary>
        private void EnsureCatalogNameProperty(XmlaSoapMethod method, string catalogName)
        {
            if (!method.Properties.Contains(CatalogPropertyNameStringConstant))
            {
                method.Properties.Add(new XmlaQueryProperty(CatalogPropertyNameStringConstant, catalogName));
            }
        }

        /// <summary>
        /// The explicit string conversion returns the element's text; a missing column gives null.
        /// </summary>
        private static string StringOrNull(XElement element)
        {
            return element != null ? (string)element : null;
        }

        /// <summary>
        /// Works like StringOrNull, except that a missing column gives an empty string.
        /// </summary>
        private static string StringOrEmpty(XElement element)
        {
            return element != null ? (string)element : string.Empty;
        }

        /// <summary>
        /// The explicit DateTime conversion parses the element text as an XML date; a missing
        /// column gives defaultDateTime instead, which the cubes handler sets to DateTime.MinValue.
        /// </summary>
        private static DateTime DateTimeOrDeafult(XElement element, DateTime defaultDateTime)
        {
            return element != null ? (DateTime)element : defaultDateTime;
        }

        /// <summary>
        /// A missing column counts as 0; a column that is present must hold integer text or the
        /// conversion throws.
        /// </summary>
        private static int IntValue(XElement element)
        {
            return element != null ? (int)element : 0;
        }

        /// <summary>
        /// Returns the column text, or the default written as a decimal string; Enum.Parse accepts
        /// either a member name or a number, so both forms can be parsed.
        /// </summary>
        private static string EnumValue(XElement element, int enumDefault)
        {
            return element != null ? (string)element : enumDefault.ToString();
        }

        /// <summary>
        /// Shared by the member overloads. It adds the catalog and cube restrictions, then the
        /// caller's extra ones, and sends userState, whose runtime type later decides how
        /// XmlaServiceDiscoverMembersCompleted stores the rows.
        /// </summary>
        private void LoadMembersAsyncImpl(ICube cube, object userState, IDictionary<string, object> restrictions)
        {
            Cube cubeToLoad = cube as Cube;

            // With a null user state the handler would have nothing to fill, so no request is
            // sent.
            if (userState == null || cubeToLoad == null)
                return;

            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += XmlaServiceDiscoverMembersCompleted;

            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaMembersStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            EnsureCatalogNameProperty(method, cubeToLoad.CatalogName);
            method.Restrictions.Add(CatalogNameStringConstant, cubeToLoad.CatalogName);
            method.Restrictions.Add(CubeNameStringConstant, cube.Name);
            foreach (var item in restrictions)
            {
                method.Restrictions.Add(item.Key, item.Value);
            }

            service.RequestAsync(method, userState);
        }

        /// <summary>
        /// Fills the OlapSchema passed in by LoadSchemaAsync and raises LoadSchemaCompleted on
        /// every outcome, with whatever the schema holds, which is nothing after an error.
        /// </summary>
        private void XmlaServiceDiscoverSchemaCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            OlapSchema schema = e.UserState as OlapSchema;
            if (e.Error == null)
            {
                DiscoverResponseResult result = e.Result;
                if (result != null)
                {
                    // CATALOG_NAME feeds the first three Database arguments and DESCRIPTION the
                    // fourth; the query is lazy and runs in the foreach below.
                    var databases = result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new Database(
                                          StringOrNull(c.Element(XName.Get(CatalogNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                          StringOrNull(c.Element(XName.Get(CatalogNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                          StringOrNull(c.Element(XName.Get(CatalogNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                          StringOrNull(c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))
                                     ));

                    foreach (Database dat in databases)
                        AddDatabase(schema, dat);
                }
            }
            OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(schema, e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// Handles cube rows. An error or a user state that is not an OlapSchema leaves the cubes
        /// untouched, but the completed event is raised in every case.
        /// </summary>
        private void XmlaServiceDiscoverCubesCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            OlapSchema schema = e.UserState as OlapSchema;
            if (schema != null && e.Error == null)
            {
                DiscoverResponseResult result = e.Result;
                if (result != null)
                {
                    // CUBE_TYPE text equal to CUBE maps to CubeType.Cube and text equal to
                    // DIMENSION maps to CubeType.Dimension; any other text, or a missing column,
                    // gives CubeType.Virtual. Missing update dates become DateTime.MinValue.
                    var cubes = result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new Cube(
                                          StringOrNull(c.Element(XName.Get(CubeNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                          StringOrNull(c.Element(XName.Get(CubeCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                          StringOrNull(c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                          (CubeType)(StringOrNull(c.Element(XName.Get(CubeTypeStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))) == CubeStringConstant ? CubeType.Cube :
                                              (string)c.Element(XName.Get(CubeTypeStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")) == DimensionStringConstant ? CubeType.Dimension : CubeType.Virtual),
                                          StringOrNull(c.Element(XName.Get(CatalogNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                          DateTimeOrDeafult(c.Element(XName.Get(LastDataUpdateStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")), DateTime.MinValue),
                                          DateTimeOrDeafult(c.Element(XName.Get(LastSchemaUpdateStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")), DateTime.MinValue)
                                     ));

                    ClearCubes(schema);

                    foreach (Cube cube in cubes)
                        AddCube(schema, cube);
                }
            }
            OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(schema, e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// Adds the measure rows to the cube and marks its measures as loaded. An error skips both
        /// but still raises LoadMeasuresCompleted, while a user state that is not a Cube returns
        /// without raising it.
        /// </summary>
        private void XmlaServiceDiscoverMeasuresCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            if (e.Error == null)
            {
                DiscoverResponseResult result = e.Result;
                Cube cubeToFill = e.UserState as Cube;
                if (cubeToFill == null)
                    return;

                // MEASURE_AGGREGATOR text is parsed into AggregatorType with case ignored, so the
                // column must be present and must name a member of that enum or be numeric;
                // otherwise Enum.Parse throws when the foreach runs the query.
                var measures = result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                    .Select(c => new Measure(
                                      StringOrNull(c.Element(XName.Get(MeasureNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                      StringOrNull(c.Element(XName.Get(MeasureUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                      StringOrNull(c.Element(XName.Get(MeasureCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                      StringOrNull(c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                      StringOrNull(c.Element(XName.Get(DefaultFormatStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                      StringOrNull(c.Element(XName.Get(MeasureGroupNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                      (AggregatorType)Enum.Parse(typeof(AggregatorType),
                                                                 StringOrNull(
                                                                     c.Element(XName.Get(MeasureAggregatorStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),true)))
                    ;

                foreach (Measure mes in measures)
                    AddMeasure(cubeToFill, mes);
                // Set only after every measure has been added, so a true flag comes after the
                // whole response has been stored.
                cubeToFill.MeasuresLoaded = true;
            }
            OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// First link of the dimension chain. On error it raises LoadDimensionsCompleted at once;
        /// otherwise it stores the dimensions and requests hierarchies, leaving the completed event
        /// to the levels handler.
        /// </summary>
        private void XmlaServiceDiscoverDimensionsCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            if (e.Error != null)
            {
                OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                return;
            }
            
            Cube cubeToFill = e.UserState as Cube;
            if (cubeToFill == null)
                return;

            // DIMENSION_TYPE is read as an integer and cast to DimensionType, and the explicit int
            // conversion throws if a row lacks that column.
            var result = e.Result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                .Select(c => new Dimension(
                                  StringOrNull(c.Element(XName.Get(DimensionNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                  StringOrNull(c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                  StringOrNull(c.Element(XName.Get(DimensionCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                  StringOrNull(c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                  (DimensionType)((int)c.Element(XName.Get(DimensionTypeStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))));

            // Measure-type dimensions are not added to the cube.
            foreach (Dimension dim in result)
                if (dim.DimensionType != DimensionType.Measure)
                    AddDimension(cubeToFill, dim);
            // The flag is set before hierarchies and levels arrive; the end of the chain is marked
            // by LoadDimensionsCompleted, not by this flag.
            cubeToFill.DimensionsLoaded = true;

            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += XmlaServiceDiscoverHierarchiesCompleted;

            XmlaSoapMethodDiscover method = new XmlaSoapMethodDiscover(SchemaHierarchiesStringConstant);
            method.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(method);
            EnsureCatalogNameProperty(method, cubeToFill.CatalogName);
            method.Restrictions.Add(CatalogNameStringConstant, cubeToFill.CatalogName);
            method.Restrictions.Add(CubeNameStringConstant, cubeToFill.Name);
            // The same cube is passed along as user state so the hierarchies handler can look
            // dimensions up on it.
            service.RequestAsync(method, cubeToFill);
        }

        /// <summary>
        /// Records each pair of measure group and dimension through AddMeasureGroupDimensions,
        /// marks them loaded, and returns the cube's MeasureGroups as the event state; after an
        /// error the state is null.
        /// </summary>
        private void XmlaServiceDiscoverMeasureGroupDimensionsCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            object state = null;
            if (e.Error == null)
            {
                Cube cubeToFill = e.UserState as Cube;
                if (cubeToFill == null)
                    return;

                // Anonymous pairs are enough here because each pair is recorded by name and not
                // kept as a new object.
                var result = e.Result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                   .Select(c => new
                   {
                       DimensionUniqueName = StringOrNull(c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                       MeasureGroupName = StringOrNull(c.Element(XName.Get(MeasureGroupNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))
                   });

                foreach (var r in result)
                    AddMeasureGroupDimensions(cubeToFill, r.MeasureGroupName, r.DimensionUniqueName);
                // The flag is set after every pair has been added.
                cubeToFill.MeasureGroupDimensionsLoaded = true;
                state = cubeToFill.MeasureGroups;
            }
            OnLoadMeasureGroupDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, state));
        }

        /// <summary>
        /// Adds measure groups to the cube and passes its MeasureGroups collection as the event
        /// state, which is null after an error.
        /// </summary>
        private void XmlaServiceDiscoverMeasureGroupsCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            object state = null;
            if (e.Error == null)
            {
                Cube cubeToFill = e.UserState as Cube;
                if (cubeToFill == null)
                    return;

                var result = e.Result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                    .Select(c => new MeasureGroup(
                                     StringOrNull(c.Element(XName.Get(MeasureGroupNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                     StringOrNull(c.Element(XName.Get(MeasureGroupCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                     StringOrNull(c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))
                               ));

                // The AllMeasureGroup entry goes in first, and only when the response has at least
                // one group. Count() runs the lazy query once and the foreach below runs it again,
                // so the groups added are the ones built by the second pass.
                if (result.Count() > 0)
                    AddMeasureGroup(cubeToFill, MeasureGroup.AllMeasureGroup);
                foreach (MeasureGroup group in result)
                    AddMeasureGroup(cubeToFill, group);
                cubeToFill.MeasureGroupsLoaded = true;
                state = cubeToFill.MeasureGroups;

            }
            OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, state));
        }

        /// <summary>
        /// Second link of the chain: it attaches each hierarchy to its dimension and then requests
        /// levels. An error ends the chain here with LoadDimensionsCompleted.
        /// </summary>
        private void XmlaServiceDiscoverHierarchiesCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            if (e.Error != null)
            {
                OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                return;
            }

            Cube dimensionsCube = e.UserState as Cube;
            if (dimensionsCube == null)
                return;

            // The parent dimension comes from the cube's Dimensions, looked up by
            // DIMENSION_UNIQUE_NAME. HIERARCHY_ORIGIN text is parsed into HierarchyOrigin with
            // case ignored, and a missing column is parsed as the number 1.
            var result = e.Result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                .Select(c => new Hierarchy(
                                 StringOrNull(c.Element(XName.Get(HierarchyNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(HierarchyUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(HierarchyCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(DefaultMemberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(AllMemberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 dimensionsCube.Dimensions[StringOrNull(c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))],
                                 StringOrNull(c.Element(XName.Get(HierarchyDisplayFolderStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 (HierarchyOrigin)Enum.Parse(typeof(HierarchyOrigin), EnumValue(c.Element(XName.Get(HierarchyOriginStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")), 1) ,true)));

            // Hierarchies whose dimension lookup gave null are not attached anywhere.
            foreach (Hierarchy hierarchy in result)
                if (hierarchy.ParentDimension != null)
                    AddHierarchy((hierarchy.ParentDimension as Dimension), hierarchy);

            // The cube travels on as user state so the levels handler can reach hierarchies
            // through its dimensions.
            XmlaSoapWebClient<DiscoverResponseResult> service = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();
            service.RequestCompleted += XmlaServiceDiscoverLevelsCompleted;

            XmlaSoapMethodDiscover methodLevels = new XmlaSoapMethodDiscover(SchemaLevelsStringConstant);
            methodLevels.MergeProperties(DiscoverProperties);
            OnInitXmlaMethod(methodLevels);
            EnsureCatalogNameProperty(methodLevels, dimensionsCube.CatalogName);
            methodLevels.Restrictions.Add(CatalogNameStringConstant, dimensionsCube.CatalogName);
            methodLevels.Restrictions.Add(CubeNameStringConstant, dimensionsCube.Name);
            service.RequestAsync(methodLevels, dimensionsCube);

            // Cannot continue loading members here because XmlaServiceDiscoverLevelsCompleted instantly returns
            // Service requests are asynchronous
        }

        /// <summary>
        /// Last link of the chain. It builds levels, attaches them to their hierarchies, and raises
        /// LoadDimensionsCompleted whether or not an error occurred; a user state that is not a
        /// Cube returns without raising it.
        /// </summary>
        private void XmlaServiceDiscoverLevelsCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            if (e.Error == null)
            {
                Cube dimensionsCube = e.UserState as Cube;
                if (dimensionsCube == null)
                    return;

                // A level's hierarchy is found through its dimension first; when the dimension
                // lookup gives null, the level gets a null hierarchy and the hierarchy indexer is
                // not called on null. LEVEL_NUMBER becomes the level's depth and must be present.
                var result = e.Result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                     .Select(c => new Level(
                                 StringOrNull(c.Element(XName.Get(LevelNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(LevelCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(LevelUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 StringOrNull(c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                 (int)c.Element(XName.Get(LevelNumberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                 dimensionsCube.Dimensions[StringOrNull(c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))] == null ? null : dimensionsCube.Dimensions[StringOrNull(c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))].Hierarchies[StringOrNull(c.Element(XName.Get(HierarchyUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")))]));

                // Levels are added in ascending Depth whatever the row order; ResolveLoadedMembers
                // later looks up the level above at index Depth - 1.
                foreach (Level level in result.OrderBy(l => l.Depth))
                    if (level.ParentHierarchy != null)
                        AddLevel((level.ParentHierarchy as Hierarchy), level);
            }
            OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// Calls ClearMemberChildren on the level and then adds each member of the lazy sequence,
        /// which builds its Member objects as it is enumerated here.
        /// </summary>
        private void XmlaServiceDiscoverLevelMembersCompleted(IEnumerable<Member> members, Level levelToFill)
        {
            ClearMemberChildren(levelToFill);
            foreach (Member member in members)
                AddMember(levelToFill, member);
        }

        /// <summary>
        /// Follows the same pattern as the level version, but adds the returned members under the
        /// parent member.
        /// </summary>
        private void XmlaServiceDiscoverMemberMembersCompleted(IEnumerable<Member> members, Member parentMember)
        {
            ClearMemberChildren(parentMember);
            foreach (Member member in members)
                AddMember(parentMember, member);
        }

        /// <summary>
        /// Handles hierarchy-wide member loads. The rows are put into a list once, so each level
        /// can filter them without reading the response again.
        /// </summary>
        private void XmlaServiceDiscoverHierarchyMembersCompleted(IEnumerable<XElement> members, IHierarchy parentHierarchy)
        {
            var allElements = members.ToList();

            // Process levels non-recursively.  This recursion eats up all stack space.
            var level = parentHierarchy.Levels;
            // Walking the levels from index 0 upward means the members of level i - 1 have already
            // been added by the time level i is linked to its parents.
            for (var i = 0; i < level.Count; i++)
            {
                // The cast throws if a level of the hierarchy is not this provider's Level type.
                var dLevel = ((Level)level[i]);
                ResolveLoadedMembers(allElements, dLevel);
            }
        }

        /// <summary>
        /// Builds members for one level from the rows whose LEVEL_NUMBER matches the level's Depth
        /// and adds them to the level; for any level below the top, it also adds each member under
        /// its parent member from the level one index up.
        /// </summary>
        private void ResolveLoadedMembers(IEnumerable<XElement> allElements, Level parenLevel)
        {
            // The comparison is on text: Depth 2 matches a row whose LEVEL_NUMBER is 2. Elements
            // without that column give null and match no level.
            var elements = allElements.Where(e => StringOrNull(e.Element(XName.Get(LevelNumberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))) == parenLevel.Depth.ToString());

            // ToList builds each Member once, so the same objects are added to the level and then
            // under their parent.
            var levelMembers = elements.Select(c => new Member(
                                                     StringOrNull(c.Element(XName.Get(MemberNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                                     StringOrNull(c.Element(XName.Get(MemberUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                                     StringOrNull(c.Element(XName.Get(MemberCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                                     StringOrNull(c.Element(XName.Get(ParentUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                                     StringOrNull(c.Element(XName.Get(LevelUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                                     IntValue(c.Element(XName.Get(LevelNumberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                                     parenLevel,
                                                     IntValue(c.Element(XName.Get(ChildrenCardinalityStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                                     false, false, false)).ToList();

                        // Every member is added to its level, even one for which no parent is
                        // found below.
                        foreach (Member levelMember in levelMembers)
                            AddMember(parenLevel, levelMember);

                // Only one level above
                if (parenLevel.Depth > 0)
                {
                    // Looks up the level above at index Depth - 1; for a level with Depth 2 that
                    // is Levels[1].
                    var pLevel = parenLevel.ParentHierarchy.Levels[parenLevel.Depth - 1];
                    if (pLevel != null)
                    {
                        foreach (Member levelMember in levelMembers)
                        {
                            // Parents are matched by unique name: a member whose
                            // PARENT_UNIQUE_NAME equals a member of the level above is added under
                            // that member, and a member with no match stays only in its level. The
                            // search is linear for every member.
                            Func<IMember, bool> pred = m => m.UniqueName == levelMember.ParentUniqueName;
                            var parentMember = (Member)pLevel.Members.Where(pred).FirstOrDefault();

                            if (parentMember != null)
                            {
                                AddMember(parentMember, levelMember);
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Routes member rows by the type of the user state. An IHierarchy takes the hierarchy
        /// path, a Level has its members replaced, and a Member, or an IFilterMember wrapping one,
        /// has its children replaced. An unrecognized state returns without raising
        /// LoadMembersCompleted; an error skips loading but still raises it.
        /// </summary>
        private void XmlaServiceDiscoverMembersCompleted(object sender, RequestCompletedEventArgs<DiscoverResponseResult> e)
        {
            if (e.Error == null)
            {
                // IHierarchy is tested before Level, so a state object that is both takes the
                // hierarchy path.
                var hierarchyToFill = e.UserState as IHierarchy;
                var levelToFill = e.UserState as Level;
                Member memberToFill = null;

                if (hierarchyToFill == null && levelToFill == null)
                {
                    memberToFill = e.UserState as Member;
                    if (memberToFill == null)
                    {
                        var filterMember = e.UserState as IFilterMember;
                        if (filterMember == null)
                            return;
                        memberToFill = filterMember.Member as Member;
                        if (memberToFill == null)
                            return;
                    }
                }

                if (hierarchyToFill != null)
                {
                    // All child elements of the return are passed, not just rows, and
                    // ResolveLoadedMembers filters them by level number.
                    XmlaServiceDiscoverHierarchyMembersCompleted(e.Result.Return.Elements(), hierarchyToFill);
                }
                else
                {
                    // For a member's children the level is the one below the member's own: a
                    // member at Depth 1 gives its children Levels[2] of the same hierarchy.
                    var result = e.Result.Return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new Member(
                                         StringOrNull(c.Element(XName.Get(MemberNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                         StringOrNull(c.Element(XName.Get(MemberUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                         StringOrNull(c.Element(XName.Get(MemberCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                         StringOrNull(c.Element(XName.Get(ParentUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                         StringOrNull(c.Element(XName.Get(LevelUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                         IntValue(c.Element(XName.Get(LevelNumberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                         levelToFill ?? memberToFill.ParentLevel.ParentHierarchy.Levels[memberToFill.ParentLevel.Depth + 1],
                                         IntValue(c.Element(XName.Get(ChildrenCardinalityStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                         false, false, false));

                    if (levelToFill != null)
                        XmlaServiceDiscoverLevelMembersCompleted(result, levelToFill);
                    else
                        XmlaServiceDiscoverMemberMembersCompleted(result, memberToFill);
                }
            }
            // Raised after a hierarchy, level or member load, and after an error, with the
            // original user state.
            OnLoadMembersCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }

        #endregion // Private methods
    }
}
