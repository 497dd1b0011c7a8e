using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla;
using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using Infragistics.Olap.Proxies.Xmla;

namespace Infragistics.Olap.Xmla
{

	/// <summary>
	/// The XmlaDataSource implements a primary data source for data providers communicating 
	/// through the XML for Analysis(XMLA) specification.
	/// </summary>
	public class XmlaDataSource : DataSourceBase
	{
		#region Declarations

		private bool _buildDataWorking;
		private DoWorkEventArgs _buildDataEventArgs;
		private Exception _buildDataException;
		private XmlaCommand _buildDataCommand;

		private IDatabase _database;
		private OlapElementCollection<IDatabase> _databases;
		private IDatabase _initialDatabaseValue;
		private bool _databasesLoaded;
		private XmlaNetworkCredential _credentials;
		private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";
		private const string PreFilteredMemberGroupPattern =  @"(\{.+?\})";
		private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";

		private IDictionary<IFilterMember, object[]> _waitFilterLoadings = new Dictionary<IFilterMember, object[]>();
		private IDictionary<IFilterViewModel, MatchCollection> _filterViewModelPrefilters = new Dictionary<IFilterViewModel, MatchCollection>();

		#endregion Declarations

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public XmlaDataSource()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public XmlaDataSource(IDataProvider provider)
			: base(provider)
		{

		}
		#endregion Constructors

		#region Events

		/// <summary>
		/// Occurs when an XMLA SOAP method is being initialized.
		/// </summary>
		public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

		#endregion

		#region Public Properties


		/// <summary>
		/// Gets or sets the credentials used to fill out our authentication request to the HttpWebRequest header. The 
		/// credentials are used to respond to password challenges from the server.
		/// </summary>
		public XmlaNetworkCredential Credentials
		{
			// When XMLA connection settings exist, their credentials take precedence over the
			// locally stored value.
			get
			{
				// Internal reference to credentials.
				if (XmlaConnectionSettings != null)
				{
					return XmlaConnectionSettings.Credentials;
				}
				return _credentials;
			}

			set
			{
				// Internal reference to credentials.
				_credentials = value;

				// Pass the credentials to the connection settings.
				SetProviderConnectionCredentials();
			}
		}

		/// <summary>
		/// Gets or sets the target server URI.
		/// </summary>
		/// <remarks>
		/// Use this property to specify the URI reference to the target XML for Analysis server.
		/// Setting it replaces the connection settings with new XMLA connection settings.
		/// </remarks>
		[TypeConverter(typeof(UriTypeConverter))]
		public Uri ServerUri
		{
			get
			{
				var xmlaSettings = ConnectionSettings as XmlaConnectionSettings;
				if(xmlaSettings == null)
					return null;
				return xmlaSettings.ServerUri;
			}
			set
			{
				// This always creates new settings, so credentials previously placed on the old
				// settings object are not carried over here.
				ConnectionSettings = new XmlaConnectionSettings()
				{
					ServerUri = value
				};
			}
		}

		/// <summary>
		/// Gets an collection of <see>Databases</see> provided for connected xmla provider by current settings.
		/// </summary>
		public OlapElementCollection<IDatabase> Databases
		{
			get { return _databases; }
			private set
			{
				if (_databases != value)
				{
					_databases = value;
					OnPropertyChanged("Databases");
				}
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="T:Database"/> value.
		/// </summary>
		[TypeConverter(typeof(StringToDatabaseConverter))]
		public IDatabase Database
		{
			get { return _database; }
			set
			{
				// Any value set during initialization is deferred. EndInitialization assigns it
				// again after IsInitializing is cleared.
				if (IsInitializing)
				{
					_initialDatabaseValue = value;
					return;
				}
				// A StringDatabase holds only a name. Remember it, and resolve it to the real
				// database from Databases once the schema has loaded, either here or in
				// OnSchemaLoaded.
				if (value is StringDatabase)
				{
					_initialDatabaseValue = value;
					if (_databasesLoaded)
					{
						Database = Databases[_initialDatabaseValue.Name];
					}
					return;
				}
				// A real database is accepted only after the schema has loaded. Before then the
				// assignment is ignored, and the remembered _initialDatabaseValue is applied
				// later.
				if (_database != value && _databasesLoaded)
				{
					_database = value;
					OnPropertyChanged("Database");

					if (_database != null)
					{
						LoadCubesAsync(_database.Name);
					}
				}
			}
		}

		#endregion

		#region Protected and Internal Properties

		/// <summary>
		/// <para class="nocode">Gets the current query.</para>
		/// </summary>
		protected IQuery CurrentQuery
		{
			get;
			private set;
		}

		/// <summary>
		/// <para class="nocode">Gets the XMLA connection settings which is the same as <see cref="P:Infragistics.Olap.Xmla.XmlaDataProvider.ConnectionSettings"/>.</para>
		/// </summary>
		protected XmlaConnectionSettings XmlaConnectionSettings
		{
			get { return ConnectionSettings as XmlaConnectionSettings; }
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Generates a database on initialization using the provided name.
		/// </summary>
		/// <param name="databaseName">The name of the database.</param>
		/// <returns>The database.</returns>
		public static IDatabase GenerateInitialDatabase(string databaseName)
		{
			var converter = new StringToDatabaseConverter();
			if (converter.CanConvertFrom(null, typeof(string)))
			{
				return (IDatabase)converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, databaseName);
			}
			return null;
		}

		/// <summary>
		/// Creates a filter viewmodel from the specified hierarchy.
		/// </summary> 
		/// <param name="hierarchy">The hierarchy used by the filter viewmodel.</param> 
		/// <returns>A filter viewmodel object.</returns>
		public override IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
		{
			// Return null when there is no cube, or when the hierarchy's dimension does not belong
			// to the current cube.
			if (hierarchy == null || Cube == null || hierarchy.ParentDimension == null || Cube.Dimensions[hierarchy.ParentDimension.UniqueName] == null)
				return null;

			IFilterViewModel filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(
				DataProvider.ConnectionSettings,
				((XmlaDataProvider)DataProvider).Connection,
				Cube,
				hierarchy);


			filterViewModel.LoadFilterMembersAsync();

			return filterViewModel;
		}

		/// <summary>
		/// Switches the expansion of the given axis member and refreshes the result.
		/// </summary>
		/// <param name="axisMember">
		/// An axis member contained within a visual member displayed on the result grid.
		/// </param>
		/// <returns>
		/// A <see cref="T:ResultBuildInfo"/> instance or null.
		/// </returns>
		public override ResultBuildInfo SwitchAxisMember(IMember axisMember)
		{
			var resultBuildInfo = base.SwitchAxisMember(axisMember);
			if (resultBuildInfo == null) return null;

			// Find a filter containing the axis member
			var filterMember = resultBuildInfo.SwitchAxisFilterMember;

			// Get visual member obtained from the axis member
			VisualMember visualMember = GetVisualMember(axisMember, resultBuildInfo.ExecutionContext);

			// If the filter members are not loaded yet, expanding the filter member starts the
			// load. SwitchAxisMemberLoadFilterMembersCompleted then finishes the switch using the
			// saved context and axis member.
			if (!filterMember.IsLoaded)
			{
				filterMember.FilterViewModel.LoadFilterMembersCompleted += SwitchAxisMemberLoadFilterMembersCompleted;

				// In this case it's the filter provider that switches member, we'll get the visual member later.
				_waitFilterLoadings.Add(filterMember, new object[] { resultBuildInfo.ExecutionContext, axisMember });

				Processing = true;
				filterMember.IsExpanded = true;
			}
			else if (!visualMember.IsLoaded)
			{
				// Load visual member members.
				if (!visualMember.IsLoaded)
					LoadVisualMember(visualMember);
				
				// Refresh member expansion.
				filterMember.IsExpanded = visualMember.IsExpanded;

				// Build data.
				RefreshGridInternal();
			}
			else
			{
				// Refresh member expansion.
				filterMember.IsExpanded = visualMember.IsExpanded;

				// Build data.
				RefreshGridInternal();
			}

			return resultBuildInfo;
		}

		/// <summary>
		/// Swaps the row and column axes.
		/// </summary>
		public override void PivotGrid()
		{
			base.PivotGrid();

			if (CurrentQuery != null)
			{
				// Rebuild the query with the row and column axes swapped, so that a refresh
				// without a new InitializeQuery matches the pivoted grid.
				CurrentQuery = new Query(CurrentQuery.ColumnAxis, CurrentQuery.RowAxis,
					CurrentQuery.SlicerAxis, CurrentQuery.Cube);
			}
		}
		#endregion

		#region Public Virtual Methods

		/// <summary>
		/// Request to load dimension data information from metadata remote source (e.g. http service).
		/// </summary>
		/// <remarks>
		/// This method is implemented using asynchronous call to remote method of OLAP metadata explorer service.
		/// To receive result info you should implement appropriate event handler that is exposed by OLAP data source object.
		/// </remarks>
		public override void LoadSchemaAsync()
		{
			if (IsSchemaDirty)
			{
				// Reset the flag so that Database assignments are deferred until the new schema
				// arrives. A clean schema is never reloaded.
				_databasesLoaded = false;
				base.LoadSchemaAsync();
			}
		}

		#endregion

		#region Protected Virtual Methods

		/// <summary>
		/// Performs management routine required when the initialization process is finalized
		/// We'll make the final preparations and make it loading the data.
		/// </summary>
		protected override void EndInitialization()
		{
			// Clear the flag before assigning Database. Otherwise the setter would store the value
			// again instead of applying it.
			IsInitializing = false;
			Database = _initialDatabaseValue;
			
			base.EndInitialization();
		}

		/// <summary>
		/// Raises the InitXmlaMethod event.
		/// </summary>
		/// <param name="args">The event parameters.</param>
		protected void OnInitXmlaMethod(InitXmlaMethodEventArgs args)
		{
			if (this.InitXmlaMethod != null)
				InitXmlaMethod(this, args);
		}

		/// <summary>
		/// Called before the data provider changes; unsubscribes from the provider's events.
		/// </summary>
		protected override void OnDataProviderChanging()
		{
			base.OnDataProviderChanging();

			var xmlaDataProvider = this.DataProvider as XmlaDataProvider;

			if (xmlaDataProvider != null)
				xmlaDataProvider.InitXmlaMethod -= this.InitXmlaSoapMethod;
		}

		/// <summary>
		/// Called after the data provider changes; passes the credentials and subscribes to the provider's events.
		/// </summary>
		protected override void OnDataProviderChanged()
		{
			SetProviderConnectionCredentials();

			var xmlaDataProvider = this.DataProvider as XmlaDataProvider;

			if (xmlaDataProvider != null)
				xmlaDataProvider.InitXmlaMethod += this.InitXmlaSoapMethod;
		}

		/// <summary>
		/// Gets the new instance of the xmla command that will be used during the building of data.
		/// </summary>
		/// <returns></returns>
		protected virtual XmlaCommand GetXmlaCommand()
		{
			var result = OlapContainer<XmlaCommand>.Instance.Resolve(
				((XmlaDataProvider)DataProvider).Connection);
			return result;
		}

		/// <summary>
		/// Called in background thread and should perform long-running operation.
		/// </summary>
		/// <remarks>Assign <see cref="DoWorkEventArgs.Result"/> to <see cref="IResult"/> object.</remarks>
		/// <param name="backgroundWorker">The <see cref="BackgroundWorker"/> object.</param>
		/// <param name="e">The arguments of the background operation.</param>
		protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
		{
			// The lock serializes query building against InitializeQuery, which also locks this
			// instance. Without it, CurrentQuery could be replaced while it is being executed.
			lock (this)
			{
				// Reset the shared state before starting. The completion handler writes into
				// _buildDataEventArgs and _buildDataException, so they must refer to this run.
				_buildDataException = null;
				_buildDataEventArgs = e;
				_buildDataCommand = null;
				_buildDataWorking = true;

				var xmlaCommand = GetXmlaCommand();
				_buildDataCommand = xmlaCommand;

				xmlaCommand.InitXmlaMethod += this.InitXmlaSoapMethod;
				xmlaCommand.ExecuteCommandCompleted += XmlaCommandExecuteCommandCompleted;

				xmlaCommand.ExecuteCommandAsync(CurrentQuery);

				// Block this background thread until XmlaCommandExecuteCommandCompleted clears
				// _buildDataWorking, checking for cancellation every 300 ms. The result or the
				// error is only visible after that handler has run.
				while (_buildDataWorking)
				{
					if (backgroundWorker.CancellationPending) // Cancellation pending !
					{
						_buildDataWorking = false;
						xmlaCommand.ExecuteCommandCancelAsync();
						return;
					}
					// Wait async on Execute Command operation !
					System.Threading.Thread.Sleep(300);
				}

				// The command can finish in the same interval in which cancellation is requested.
				// This check makes sure a cancelled build returns without throwing and without
				// reporting a result.
				if (backgroundWorker.CancellationPending) // Cancellation pending !
				{
					_buildDataWorking = false;
					xmlaCommand.ExecuteCommandCancelAsync();
					return;
				}
				// Rethrow here, on the worker thread, so that the BackgroundWorker reports the
				// XMLA failure through its completion error instead of losing it inside the async
				// callback.
				if (_buildDataException != null)
					throw _buildDataException;
			}
		}

		/// <summary>
		/// Initializes the query.
		/// </summary>
		protected override void InitializeQuery()
		{
			var bg = new BackgroundWorker();
			bg.DoWork += (s, a) =>
				{
					lock (this)
					{
						IList<IAreaItemViewModel> contextItems;
						VisualMember rowMeasuresWithVisualMembersAsContext = null;
						VisualMember columnMeasuresWithVisualMembersAsContext = null;

						IQueryAxis rowQueryAxis = GetQueryAxis(Rows.ToList(), Measures.ToList());
						IQueryAxis columnQueryAxis = GetQueryAxis(Columns.ToList(), Measures.ToList());

						// Determine contexts.
						if (ResultBuildInfo != null)
						{
							// In column context, the visual member replaces the column axis, and
							// that member is passed to row generation below, and vice versa.
							if (ResultBuildInfo.ExecutionContext == ExecutionContext.ColumnMeasureContext)
							{
								rowMeasuresWithVisualMembersAsContext = ResultBuildInfo.VisualMember;
								columnQueryAxis = GetQueryAxis(rowMeasuresWithVisualMembersAsContext);
							}
							else
							{
								columnMeasuresWithVisualMembersAsContext = ResultBuildInfo.VisualMember;
								rowQueryAxis = GetQueryAxis(columnMeasuresWithVisualMembersAsContext);
							}
						}

						IQueryAxis slicerQueryAxis = GetSlicerAxis(Measures.ToList(), Filters.ToList());
						IQuery newQuery;

						newQuery = new Query(rowQueryAxis, columnQueryAxis, slicerQueryAxis, Cube);

						CurrentQuery = newQuery;

						// Clear cached tuple visual members before regenerating both axes. Row
						// generation runs first because each axis uses the opposite context
						// member.
						ClearTupleVisualMember();

						// Generate row axis.
						CurrentExecutionContext = ExecutionContext.RowMeasureContext;
						contextItems = GetContextAreaItems();
						GenerateResultAxis(contextItems, columnMeasuresWithVisualMembersAsContext);

						// Generate column axis.
						CurrentExecutionContext = ExecutionContext.ColumnMeasureContext;
						contextItems = GetContextAreaItems();
						GenerateResultAxis(contextItems, rowMeasuresWithVisualMembersAsContext);
					}
				};
			// This runs after the query is built. A build requested meanwhile starts now, with
			// IsReadyToBuild set back to false while it runs.
			bg.RunWorkerCompleted += (s, a) =>
				{
					IsReadyToBuild = true;
					if (IsBuildPending)
					{
						IsReadyToBuild = false;
						BuildDataAsync();
					}
				};
			bg.RunWorkerAsync();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// <para class="nocode">Handles the ExecuteCommandCompleted event of the xmla command.</para>
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecuteCommandCompletedEventArgs"/> instance containing the event data.</param>
		protected void XmlaCommandExecuteCommandCompleted(object sender, ExecuteCommandCompletedEventArgs e)
		{
			// Unsubscribe first. Each build resolves a new command, and without unsubscribing, the
			// handlers would keep that command and this source attached to each other.
			var xmlaCommand = (XmlaCommand)sender;

			xmlaCommand.InitXmlaMethod -= InitXmlaSoapMethod;
			xmlaCommand.ExecuteCommandCompleted -= XmlaCommandExecuteCommandCompleted;

			// Ignore completions of commands that are no longer the running build.
			if (xmlaCommand != _buildDataCommand || !_buildDataWorking)
				return;

			// Error while extracting data ?
			if (e.Error != null)
			{
				_buildDataException = e.Error;
			}
			else
			{
				IResult result = GetFixedResult(e.Result);
				_buildDataEventArgs.Result = result;
			}

			// Clear this flag last. BuildDataInternal reads the result or exception as soon as it
			// sees false, so both must already be stored.
			_buildDataWorking = false;
		}

		/// <summary>
		/// <para class="nocode">Handles the change of the cube.</para>
		/// </summary>
		protected override void OnCubeChanged()
		{
			base.OnCubeChanged();
			// Sort descriptors refer to the old cube's members, so they are dropped when the cube
			// changes.
			SortDescriptors.Clear();
		}

		/// <summary>
		/// <para class="nocode">Handles the <see cref="E:Infragistics.Olap.Xmla.XmlaDataSource.SchemaLoaded"/> event.</para>
		/// </summary>
		/// <param name="e">The <see cref="LoadSchemaCompletedEventArgs"/> instance containing the event data.</param> 
		protected override void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
		{
			base.OnSchemaLoaded(e);
			// A cancelled, failed or empty schema load leaves Databases and the loaded flag
			// unchanged.
			if (e.Error == null && e.Cancelled == false && e.Result != null)
			{
				ObservableCollection<IDatabase> databases = new ObservableCollection<IDatabase>();
				OlapSchema schema = (OlapSchema)e.Result;

				foreach (IDatabase db in schema.Database)
					databases.Add(db);
				if (databases.Count > 0)
				{
					// Set this before any Database assignment below, because the setter ignores
					// values until the databases are marked as loaded.
					_databasesLoaded = true;
					IDatabase oldDatabase = Database;
					Databases = new OlapElementCollection<IDatabase>(databases);

					if (oldDatabase != Database)
					{
						OnPropertyChanged("Database");
					}
					// Apply a database name that was requested before the schema arrived. Indexing
					// by a name that does not exist may yield null, which leaves Database unset.
					if (_initialDatabaseValue != null && Database == null)
					{
						Database = Databases[_initialDatabaseValue.Name];
					}
				}
			}
		}

		/// <summary>
		/// <para class="nocode">Updates the hierarchies.</para>
		/// </summary>
		protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
		{
			string initValue = hierarchiesCollection.InitialValue;
			IDictionary<IFilterViewModel, MatchCollection> filterViewModelAdded = new Dictionary<IFilterViewModel, MatchCollection>();
			if (initValue != null)
			{
				// Check hierarchy datasets matches.
				MatchCollection hierarchyMatches = Regex.Matches(initValue, PreLoadedMembersPattern + @PreFilteredMemberGroupsPattern);
				foreach (Match hierarchyMatch in hierarchyMatches)
				{
					var hierarchyValue = hierarchyMatch.Value;

					// Check dimension and hierarchy.
					Match memberMatch = Regex.Match(hierarchyValue, PreLoadedMembersPattern);
					// The bracketed part must equal a hierarchy UniqueName exactly. Entries that
					// match nothing are skipped silently.
					IHierarchy hierarchy =
						(from d in Cube.Dimensions
						 from h in d.Hierarchies
						 where h.UniqueName == memberMatch.Value
						 select h)
						 .FirstOrDefault();

					if (hierarchy != null)
					{
						// Retrieve preLoaded members
						Match prefiltersMatch = Regex.Match(hierarchyValue, PreFilteredMemberGroupPattern);
						var filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(
							DataProvider.ConnectionSettings, Cube, hierarchy);
						HasInitializationData = true;

						MatchCollection prefilters = null;
						if (!string.IsNullOrEmpty(prefiltersMatch.Value))
						{
							// Split the brace group into individual member unique names.
							// Consecutive bracketed parts joined by dots or ampersands form a
							// single match.
							prefilters = Regex.Matches(
								prefiltersMatch.Value,
								@"(\[.+?\][\.]?[&]?)+");
						}

						// Dictionary.Add throws if the same view model is resolved twice, for
						// example when a hierarchy appears twice in the initial value and the
						// container returns one instance.
						filterViewModelAdded.Add(filterViewModel, prefilters);
					}
				}

				// Add default filter note per each filterViewModelAdded
				IFilterViewModel defaultFilterViewModel;
				foreach (var filterViewModel_prefilters in filterViewModelAdded.Keys.ToList())
				{
					defaultFilterViewModel = filterViewModel_prefilters;
					MatchCollection prefilters = filterViewModelAdded[defaultFilterViewModel];

					// Hierarchies with preselected members load their members through the
					// provider, and DataProvider_LoadHierarchyMembersCompleted then applies the
					// selection. Hierarchies without preselection load normally.
					if (prefilters != null && prefilters.Count > 0)
					{
						defaultFilterViewModel.LoadFilterMembersCompleted +=
							DataProvider_LoadHierarchyMembersCompleted;
						_filterViewModelPrefilters.Add(defaultFilterViewModel, prefilters);

						((IAreaItemViewModel)defaultFilterViewModel).AttachToProvider();
						defaultFilterViewModel.DataProvider.LoadMembersAsync(Cube, defaultFilterViewModel.Hierarchy);
					}
					else
						defaultFilterViewModel.LoadFilterMembersAsync();

					hierarchiesCollection.Add(defaultFilterViewModel);
				}
			}
		}

		#region Private Methods

		private void DataProvider_LoadHierarchyMembersCompleted(object sender, AsyncCompletedEventArgs e)
		{
			IFilterViewModel filterViewModel = sender as IFilterViewModel;
			if (filterViewModel == null)
				return;
			filterViewModel.LoadFilterMembersCompleted -= DataProvider_LoadHierarchyMembersCompleted;
			MatchCollection prefilters;

			if (_filterViewModelPrefilters.TryGetValue(filterViewModel, out prefilters))
			{
				// Initialize...
				foreach (IFilterMember fm in filterViewModel.FilterMembers)
				{
					// Start from deselected, then select only the members whose unique names
					// appear in the prefilters, expanding every ancestor of each match so it is
					// visible.
					fm.IsSelected = false;
					foreach (Match prefilter in prefilters)
					{
						IFilterMember currentFilterMember = FindFilterMember(fm, prefilter.Value);

						if (currentFilterMember != null)
						{
							currentFilterMember.IsSelected = true;
							for (IFilterMember parent = currentFilterMember.ParentMember; parent != null; parent = parent.ParentMember)
							{
								parent.IsExpanded = true;
							}
						}
					}

					// FindFilterMember searches only below fm, so a top-level member that a
					// prefilter names itself is selected here. A null, partially selected state is
					// left as it is.
					if (fm.IsSelected == false && prefilters.Cast<Match>().Any(prefilter => prefilter.Value == fm.Member.UniqueName))
						fm.IsSelected = true;
				}

				// Remove the entry so that the selection is applied once and a later member load
				// does not reapply it.
				_filterViewModelPrefilters.Remove(filterViewModel);
			}
		}

		private IFilterMember FindFilterMember(IFilterMember parentFilterMember, string lookupMemberName)
		{
			// This is a depth-first search: direct children first, then each child's subtree. It
			// returns the first member with that unique name, or null.
			var result = parentFilterMember.FilterMembers.FirstOrDefault(fm => fm.Member.UniqueName == lookupMemberName);

			if (result != null)
				return result;


			foreach (IFilterMember childFilterMember in parentFilterMember.FilterMembers)
			{
				result = FindFilterMember(childFilterMember, lookupMemberName);

				if (result != null)
					return result;
			}

			return null;
		}

		private void FillMembers(ICollection<IMember> exceptMembers,
			ICollection<IMember> members, IEnumerable<IFilterMember> filterMembers, int itemIndex)
		{
			foreach (IFilterMember filterMember in filterMembers)
			{
				QueryMember newMember = new QueryMember(filterMember.Member);

				// A null IsSelected means partially selected. The member is still queried, and its
				// children are walked so the excluded ones can be collected.
				if (filterMember.IsSelected == true || filterMember.IsSelected == null)
				{
					members.Add(newMember);

					// A collapsed, fully selected member needs no child detail. Children are
					// walked only when the member is expanded or partially selected.
					if ((!filterMember.IsExpanded && filterMember.IsSelected != null)
						|| filterMember.FilterMembers == null)
						continue;

					// When this is true, the children contribute only to the exclusion list and
					// not to the axis. That happens when the member is collapsed, or in Main
					// expansion mode for every hierarchy after the first on the axis.
					bool hierarchyExpanded = !filterMember.IsExpanded || HierarchyExpansionMode == HierarchyExpansionMode.Main && itemIndex > 0;
					FillMembers(exceptMembers, newMember, filterMember.FilterMembers, hierarchyExpanded);
				}
				else
				{
					exceptMembers.Add(newMember);
				}
			}
		}

		private void FillMembers(ICollection<IMember> exceptMembers,
			QueryMember parentMember, IEnumerable<IFilterMember> filterMembers, bool exeptMembersOnly)
		{
			QueryMember newMember;

			foreach (IFilterMember filterMember in filterMembers)
			{
				newMember = new QueryMember(filterMember.Member);

				if (filterMember.IsSelected == true || filterMember.IsSelected == null)
				{
					if (filterMember.FilterMembers != null)
					{
						if (filterMember.IsExpanded || filterMember.IsSelected == null)
							FillMembers(exceptMembers, newMember, filterMember.FilterMembers,
								!filterMember.IsExpanded || exeptMembersOnly);
					}
					
					// In except-only mode, children are traversed only so that their deselected
					// members reach exceptMembers.
					if (!exeptMembersOnly)
						parentMember.AddMember(newMember);
				}
				else
				{
					exceptMembers.Add(newMember);
				}
			}
		}

		private IQueryAxis GetQueryAxis(IList<IAreaItemViewModel> items, ICollection<IAreaItemViewModel> measures)
		{
			IList<IQuerySet> querySets = new List<IQuerySet>();

			if (items.Count > 0)
			{
				for (int index = 0; index < items.Count; index++)
				{
					IAreaItemViewModel viewModel = items[index];
					// Generate query sets.
					List<ITuple> tuples = new List<ITuple>();
					IList<IMember> noSelectedMembers = new List<IMember>();
					IList<IMember> members = new List<IMember>();

					IFilterViewModel filterViewModel = viewModel as IFilterViewModel;

					if (filterViewModel != null)
					{
						if (filterViewModel.FilterMembers != null)
						{
							FillMembers(noSelectedMembers, members, filterViewModel.FilterMembers, index);
						}

						if (members.Count > 0)
						{
							Infragistics.Olap.Data.Base.Tuple newTuple = new Infragistics.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(members));
							tuples.Add(newTuple);
						}

						if (tuples.Count > 0)
						{
							QueryMemberSet queryMemberSet = new QueryMemberSet(tuples.AsReadOnly(),
								new OlapElementCollection<IMember>(noSelectedMembers), filterViewModel.ParentInFront);
							querySets.Add(queryMemberSet);
						}
					}
					else if ( measures.Count > 1 )
					{
						IMeasureListViewModel measureViewModel = viewModel as IMeasureListViewModel;
						if (measureViewModel != null)
							querySets.Add(new QueryMeasureSet(measureViewModel.Measures));
					}
				}
				if (querySets.Count > 0)
				{
					return new QueryAxis(querySets.ToList().AsReadOnly(), null);
				}
			}
			// Null means the axis has no sets, for example when it is empty or all its members are
			// deselected.
			return null;
		}

		private void FillMembersSelected(ICollection<IMember> members, IEnumerable<IFilterMember> filterMembers)
		{
			foreach (IFilterMember filterMember in filterMembers)
			{
				// The slicer takes the topmost selected member of each branch. Partially selected members
				// (null) contribute only through their descendants.
				if (filterMember.IsSelected == true)
				{
					// Use the Clone method to make sure that the cloned copy also has
					// the ParentMember set.
					Member newMember = ((Member)filterMember.Member).Clone();
					members.Add(newMember);
				}
				else if (filterMember.FilterMembers != null)
				{
					FillMembersSelected(members, filterMember.FilterMembers);
				}
			}
		}

		private IQueryAxis GetSlicerAxis(ICollection<IAreaItemViewModel> measures, ICollection<IAreaItemViewModel> filterItems)
		{
			if (measures.Count > 0 || filterItems.Count > 0)
			{
				// Check active measures and filters use.
				IList<IQuerySet> querySets = new List<IQuerySet>();

				if (filterItems.Count() > 0)
				{
					foreach (IFilterViewModel filterViewModel in filterItems)
					{
						// Generate query sets.
						List<ITuple> tuples = new List<ITuple>();

						IList<IMember> members = new List<IMember>();

						if (filterViewModel.FilterMembers != null)
						{
							FillMembersSelected(members, filterViewModel.FilterMembers);
						}

						if (members.Count > 0)
						{
							Infragistics.Olap.Data.Base.Tuple newTuple = new Infragistics.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(members));
							tuples.Add(newTuple);
						}

						if (tuples.Count > 0)
						{
							QueryMemberSet set = new QueryMemberSet(tuples.AsReadOnly(), null, filterViewModel.ParentInFront);
							querySets.Add(set);
						}
					}
				}

				// Exactly one measure goes to the slicer, as a member built from its name and
				// unique name. With several measures they sit on an axis instead.
				if (measures.Count == 1)
				{
					foreach (IMeasureViewModel measureItem in measures)
					{
						List<ITuple> tuples = new List<ITuple>();

						IList<IMember> members = new List<IMember>();

						var member =
							new Member(measureItem.Measure.Name, measureItem.Measure.UniqueName,
												 null, null, null, 0, null, 0, false, false, false);
						members.Add(member);

						Infragistics.Olap.Data.Base.Tuple newTuple = new Infragistics.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(members));
						tuples.Add(newTuple);

						QueryMemberSet set = new QueryMemberSet(tuples.AsReadOnly(), null, true);
						querySets.Add(set);
					}
				}

				if (querySets.Count > 0)
				{
					// New slicer axis.
					return new QueryAxis(querySets.ToList().AsReadOnly(), null);
				}

			}
			return null;
		}

		private IQueryAxis GetQueryAxis(VisualMember visualMember)
		{
			IList<IQuerySet> querySets = new List<IQuerySet>();

			// Get super sets.
			VisualMember currentVisualMember;
			IQuerySet querySet;
			// Walk up through the enclosing visual members and insert each one in front, so the
			// sets run from the outermost ancestor down to this member.
			for (currentVisualMember = visualMember.HierarchyRoot.Parent;
				 currentVisualMember != null;
				 currentVisualMember = currentVisualMember.HierarchyRoot.Parent)
			{
				querySet = GetMemberSet(currentVisualMember);
				querySets.Insert(0, querySet);
			}

			// Get sub sets.
			QueryMemberSet restrictedSet = GetRestrictedSet(visualMember);
			querySets.Add(restrictedSet);

			IFilterViewModel filterViewModel = ((IFilterMember)visualMember.RegisterKey).FilterViewModel;
			ExecutionContext context = visualMember.ContainingContext;

			// Collect the area items that follow the visual member's hierarchy on its axis.
			IList<IAreaItemViewModel> beforeContextItems = new List<IAreaItemViewModel>();
			if (context == ExecutionContext.RowMeasureContext)
			{
				// Only hierarchies after the drilled one on the same axis are added, each at its
				// first level, so the drilled member is crossed with them.
				int rowIndex = Rows.IndexOf(filterViewModel);
				for (int ifvmIndex = rowIndex + 1; ifvmIndex < Rows.Count; ifvmIndex++)
				{
					beforeContextItems.Add(Rows[ifvmIndex]);
				}
			}
			else
			{
				int columnIndex = Columns.IndexOf(filterViewModel);
				for (int ifvmIndex = columnIndex + 1; ifvmIndex < Columns.Count; ifvmIndex++)
				{
					beforeContextItems.Add(Columns[ifvmIndex]);
				}
			}

			// Get the first level of members for each following hierarchy.
			foreach (IAreaItemViewModel viewModel in beforeContextItems)
			{
				filterViewModel = viewModel as IFilterViewModel;
				if (filterViewModel != null)
				{
					foreach (IFilterMember filterMember in filterViewModel.FilterMembers)
					{
						QueryMember member = new QueryMember(filterMember.Member);
						ITuple tuple = new Infragistics.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(new List<IMember> { member }));

						QueryMemberSet set = new QueryMemberSet(new List<ITuple> { tuple }.AsReadOnly(), new OlapElementCollection<IMember>(new List<IMember>()), true);
						querySets.Add(set);
					}
				}
				else
				{
					IMeasureListViewModel measureViewModel = viewModel as IMeasureListViewModel;
					if (measureViewModel != null)
						querySets.Add(new QueryMeasureSet(measureViewModel.Measures));
				}
			}

			return new QueryAxis(new ReadOnlyCollection<IQuerySet>(querySets), null);
		}

		private IQuerySet GetMemberSet(VisualMember visualMember)
		{
			if (visualMember.RegisterKey is IFilterMember)
			{
				var tuples = new List<ITuple>();
				IList<IMember> members = new List<IMember>();

				QueryMember member = GetQueryMemberForVisualMember(visualMember);
				ITuple tuple = new Infragistics.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(new List<IMember> { member }));

				tuples.Add(tuple);

				return new QueryMemberSet(tuples.AsReadOnly(), new OlapElementCollection<IMember>(members), true);
			}
			return new QueryMeasureSet(new OlapElementCollection<IMeasure>(new List<IMeasure>() { (IMeasure)visualMember.RegisterKey }));
		}

		private QueryMemberSet GetRestrictedSet(VisualMember visualMember)
		{
			IList<IMember> members = new List<IMember>();

			QueryMember parentQueryMember = GetQueryMemberForVisualMember(visualMember);

			foreach (VisualMember childVisualMember in visualMember.Children)
			{
				QueryMember childQueryMember = GetQueryMemberForVisualMember(childVisualMember);

				if (childVisualMember.IsSelected)
				{
					parentQueryMember.AddMember(childQueryMember);
				}
				else
				{
					members.Add(childQueryMember);
				}
			}


			ITuple tuple = new Infragistics.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(new List<IMember> { parentQueryMember }));

			return new QueryMemberSet(new List<ITuple> { tuple }.AsReadOnly(), new OlapElementCollection<IMember>(members), true);
		}

		private QueryMember GetQueryMemberForVisualMember(VisualMember visualMember)
		{
			IFilterMember filterMember = visualMember.RegisterKey as IFilterMember;
			if (filterMember != null)
			{
				IMember member = filterMember.Member;

				return new QueryMember(member);
			}

			IMeasure measureMember = visualMember.RegisterKey as IMeasure;
			if (measureMember != null)
			{
				return new QueryMember(visualMember.SourceMember);
			}

			throw new InvalidOperationException("Unknown VisualMember.RegisterKey type.");
		}

		private void SwitchAxisMemberLoadFilterMembersCompleted(object sender, AsyncCompletedEventArgs e)
		{
			IFilterViewModel filterProvider = sender as IFilterViewModel;
			// UserState must be the filter member that was used as the key in _waitFilterLoadings.
			// Otherwise the dictionary lookup throws.
			IFilterMember filterMember = (IFilterMember)e.UserState;

			if (filterProvider != null)
			{
				filterProvider.LoadFilterMembersCompleted -= SwitchAxisMemberLoadFilterMembersCompleted;

				object[] parameters = _waitFilterLoadings[filterMember];
				_waitFilterLoadings.Remove(filterMember);

				ExecutionContext executionContext = (ExecutionContext)parameters[0];
				IMember axisMember = (IMember)parameters[1];

				// Get visual member obtained from the axis member
				VisualMember visualMember = GetVisualMember(axisMember, executionContext);

				// Load visual member members.
				if (!visualMember.IsLoaded)
					LoadVisualMember(visualMember);

				// Build data.
				RefreshGridInternal();

				// This matches the Processing = true set in SwitchAxisMember while the load was
				// pending.
				Processing = false;
			}
		}

		/// <summary>
		/// Handles the <see cref="E:InitXmlaMethod"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Infragistics.Olap.Data.Xmla.InitXmlaMethodEventArgs"/> instance containing the event data.</param>
		private void InitXmlaSoapMethod(object sender, InitXmlaMethodEventArgs e)
		{
			OnInitXmlaMethod(e);
		}

		private void SetProviderConnectionCredentials()
		{
			// Credentials are pushed only when both sides exist. If they are set before the
			// settings, OnDataProviderChanged pushes them again later.
			if (XmlaConnectionSettings != null && _credentials != null)
				XmlaConnectionSettings.Credentials = _credentials;
		}

		#endregion


		#endregion

		/// <summary>
		/// Specifies if the dll will look for localized resources or just use the defaults for these embedded resources.
		/// </summary>
		/// <param name="name">Assembly name containing resources.</param>
		/// <param name="assembly">The assembly containing the localized resources.</param>
		public static void RegisterResources(string name, System.Reflection.Assembly assembly)
		{
			global::SR.AddResource(name, assembly);
		}


		/// <summary>
		/// Removes the specified by the user localized resources.
		/// </summary>
		/// <param name="name">Assembly name for which the localizes resources will be removed.</param>
		public static void UnregisterResources(string name)
		{
			global::SR.RemoveResource(name);

		}
	}
}
