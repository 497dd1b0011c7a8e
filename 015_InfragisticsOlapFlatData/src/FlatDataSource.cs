namespace Infragistics.Olap.FlatData
{
	#region Namespaces

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using System.Windows;

	using Infragistics.Olap.Data;
	using Infragistics.Olap.Data.Base;
	using System.Collections.Specialized;
	using System.Text.RegularExpressions;

	#endregion //Namespaces

    /// <summary>
    /// Represents a data source used for connectiong to an in memory collection of objects.
    /// </summary>
    public class FlatDataSource : DataSourceBase
    {

		#region Consts

		private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";

		private const string PreFilteredMemberGroupPattern = @"(\{.+?\})";

		private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";

		#endregion //Consts

		#region Members

		private List<CubeMetadata> _cubesSettings;
		private List<HierarchyDescriptor> _hierarchyDescriptors;
		private DataProviderSourceChangedInfo _providerChangeInfo;
		private bool _defferedChangesPending = false;
		private DimensionsGenerationMode _dimensionsGenerationMode;
		#endregion //Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the FlatDataSource class.
		/// </summary>
		/// <param name="provider">The data provider for this data source.</param>
		public FlatDataSource(IDataProvider provider)
			: base(provider)
		{
		}

		/// <summary>
		/// Initializes a new instance of the FlatDataSource class.
		/// </summary>
		public FlatDataSource()
		{
		}

		#endregion //Constructors

		#region Public Properties

		/// <summary>
		/// Gets or sets the items source. This is not a dependency property.
		/// </summary>

		public IEnumerable ItemsSource
		{
			get
			{
				if (this.FlatDataSettings != null)
				{
					return this.FlatDataSettings.ItemsSource;
				}

				return null;
			}
			set
			{
				// The old settings are checked before they are replaced: the schema is reloaded
				// only when settings already existed; the first assignment leaves loading to the
				// normal connection path.
				bool doLoad = this.FlatDataSettings != null;

				this.ConnectionSettings = new FlatDataConnectionSettings() { ItemsSource = value };

				if (doLoad)
				{
					// update the schema and cube lsit
					this.LoadSchemaAsync();
				}
			}
		}

		/// <summary>
		/// Gets a read-only collection of cube metadata. This represents the data that is
		/// returned as a result of calling LoadCubesAsync.
		/// </summary>
		public List<CubeMetadata> CubesSettings
		{
			get
			{
				// While a FlatDataModelProvider is attached, its list is the live one; otherwise a
				// local list holds settings until a provider arrives, and OnDataProviderChanged
				// copies it across.
				if (FlatDataProvider != null)
					return FlatDataProvider.CubesSettings;
				else
				{
					if (_cubesSettings == null)
						_cubesSettings = new List<CubeMetadata>();
					return _cubesSettings;
				}
			}
		}

		/// <summary>
		/// Same hand-over as CubesSettings: a local list is used only while no
		/// FlatDataModelProvider is attached.
		/// </summary>
		public List<HierarchyDescriptor> HierarchyDescriptors
		{
			get
			{
				if (FlatDataProvider != null)
					return FlatDataProvider.HierarchyDescriptors;
				else
				{
					if (_hierarchyDescriptors == null)
						_hierarchyDescriptors = new List<HierarchyDescriptor>();
					return _hierarchyDescriptors;
				}
			}
		}

		/// <summary>
		/// Stored locally while there is no provider and pushed to the provider in
		/// OnDataProviderChanged.
		/// </summary>
		public DimensionsGenerationMode DimensionsGenerationMode
		{
			get
			{
				if (FlatDataProvider != null)
					return this.FlatDataProvider.DimensionsGenerationMode;
				else
				{
					return this._dimensionsGenerationMode;
				}
			}
			set
			{
				if (FlatDataProvider != null)
					this.FlatDataProvider.DimensionsGenerationMode = value;
				else
				{
					this._dimensionsGenerationMode = value;
				}
			}
		}

		internal DataSourceHelper DataManager { get; set; }

		#endregion //Public Properties

		#region Properties

		protected IFlatDataConnectionSettings FlatDataSettings
		{
			get
			{
				return this.ConnectionSettings as IFlatDataConnectionSettings;
			}
		}

		protected FlatDataModelProvider FlatDataProvider
		{
			get
			{
				return this.DataProvider as FlatDataModelProvider;
			}
		}

		protected IMeasure PartialResultMeasure { get; set; }

		#endregion //Properties

		#region Public Methods

		/// <summary>
		/// Returns the flat data records associated with the specific cell.
		/// </summary>
		/// <param name="cell">The cell.</param>
		/// <returns></returns>
		public List<int> GetCellItemsIndexes(ICell cell)
		{
			if (cell == null)
				throw new ArgumentNullException("cell");

			// The cell is found by reference in the result cells; the first dimension is the row
			// index and the second is the column index.
			var cubeCellsRowLength = this.Result.Cells.GetLength(0);
			var cubeCellsColLength = this.Result.Cells.GetLength(1);

			// Determine cell coordinates in the cube

			var cubeCellRowIndex = -1;
			var cubeCellColIndex = -1;

			for (int i = 0; i < cubeCellsRowLength; i++)
			{
				for (int j = 0; j < cubeCellsColLength; j++)
				{
					if (this.Result.Cells[i, j] == cell)
					{
						cubeCellRowIndex = i;
						cubeCellColIndex = j;
						// This break only leaves the inner loop, so the outer loop keeps scanning
						// the remaining rows.
						break;
					}
				}
			}

			// A cell that is not part of the current result cannot be mapped to records.
			if (cubeCellRowIndex == -1 || cubeCellColIndex == -1)
				throw new ArgumentOutOfRangeException("cell");

			return this.FlatDataProvider.GetCellItemsIndexes(cubeCellRowIndex, cubeCellColIndex, this.Result.RowAxis, this.Result.ColumnAxis, this.Columns, this.Rows, this.Filters);
		}

		/// <summary>
		/// Returns a record from the underlying collection for the current instance of DataSourceBase.
		/// </summary>
		/// <param name="recordIndex">Raw data index.</param>
		/// <returns>Raw data item.</returns>
		public object GetRecord(int recordIndex)
		{
			return this.FlatDataProvider.DataManager.GetRecord(recordIndex);
		}

		/// <summary>
		/// Adds a <see cref="HierarchyDescriptor"/> to the HierarchyDescriptors collection
		/// </summary>
		/// <param name="hierarchyDescriptor">Instance of HierarchyDescriptor</param>
		public void AddHierarchyDescriptor(HierarchyDescriptor hierarchyDescriptor)
		{
			this.HierarchyDescriptors.Add(hierarchyDescriptor);
		}

		#endregion //Public Methods

		#region Protected Methods

		/// <summary>
		/// Creates a filter view model with the specified hierarchy
		/// </summary>
		/// <param name="hierarchy">the metadata hierarchy.</param>
		/// <returns>the new instance of IFilterViewModel</returns>
		public override IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
		{
			// Returns null unless the hierarchy's dimension exists in the current cube, so callers
			// must check the result for null.
			if (hierarchy == null || Cube == null || hierarchy.ParentDimension == null || Cube.Dimensions[hierarchy.ParentDimension.UniqueName] == null)
				return null;

			var filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(this.DataProvider.ConnectionSettings, FlatDataProvider, Cube, hierarchy);

			// Filter members start loading right away, so the returned view model fills in
			// asynchronously.
			filterViewModel.LoadFilterMembersAsync();

			return filterViewModel;
		}

		/// <summary>
		/// Creates a measure view model with the specified measure
		/// </summary>
		/// <param name="measure">the metadata measure.</param>
		/// <returns>the new instance of IMeasureViewModel</returns>
		public override IMeasureViewModel CreateMeasureViewModel(IMeasure measure)
		{
			if (measure == null || this.Cube == null || this.Cube.Measures[measure.UniqueName] == null)
				return null;

			return OlapContainer<IMeasureViewModel>.Instance.Resolve(this.DataProvider.ConnectionSettings, this, this.DataProvider, this.Cube, measure);
		}

		public override ResultBuildInfo SwitchAxisMember(IMember axisMember)
		{
			var resultBuildInfo = base.SwitchAxisMember(axisMember);
			if (resultBuildInfo == null)
				return null;

			var filterMember = resultBuildInfo.SwitchAxisFilterMember;

			// The switched filter member copies the expanded state of the visual member it
			// replaces, and an unloaded visual member is loaded before the grid refresh so the
			// refresh has its children.
			var visualMember = this.GetVisualMember(axisMember, resultBuildInfo.ExecutionContext);

			filterMember.IsExpanded = visualMember.IsExpanded;

			if (!visualMember.IsLoaded)
				this.LoadVisualMember(visualMember);

			this.RefreshGridInternal();

			return resultBuildInfo;
		}

		#endregion

		#region DataSourceBase Overrides

		protected override void OnMeasuresChanged(NotifyCollectionChangedEventArgs args)
		{
			base.OnMeasuresChanged(args);
		}

		protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
		{
			// While layout updates are deferred, a pending source change is dropped and the
			// previous raw result is returned; the flag makes the next build run in full, which
			// recalculates everything instead of applying the dropped change incrementally.
			if (this.DeferredLayoutUpdate && _providerChangeInfo != null)
			{
				this._defferedChangesPending = true;
				_providerChangeInfo = null;
				e.Result = RawResult;
				return;
			}
			else if (this._defferedChangesPending)
			{
				this._providerChangeInfo = null;
				this._defferedChangesPending = false;
			}
			VisualMember columnVisualMember = null;
			VisualMember rowVisualMember = null;

			if (this.ResultBuildInfo != null)
			{
				if (this.ResultBuildInfo.ExecutionContext == ExecutionContext.Columns)
					columnVisualMember = this.ResultBuildInfo.VisualMember;
				else
					rowVisualMember = this.ResultBuildInfo.VisualMember;
			}

			// After a source change the visual members of both axes are brought in line with the
			// changed data before the axes are regenerated.
			if (_providerChangeInfo != null)
			{
				this.SyncronizeVisualMembers(ExecutionContext.Columns);
				this.SyncronizeVisualMembers(ExecutionContext.Rows);
			}

			this.ClearTupleVisualMember();

			// Column axis
			this.CurrentExecutionContext = ExecutionContext.Columns;
			var columnAreaItems = this.GetContextAreaItems();
			var resultColumn = this.GenerateResultAxis(columnAreaItems, columnVisualMember);

			// Row axis
			this.CurrentExecutionContext = ExecutionContext.Rows;
			var rowAreaItems = this.GetContextAreaItems();
			var resultRow = this.GenerateResultAxis(rowAreaItems, rowVisualMember);

			var data = this.FlatDataProvider.BuildResult(this.Columns, this.Rows, this.Filters, this.Measures,
				this.ResultBuildInfo, this.RawResult, resultColumn, resultRow, this._providerChangeInfo);

			e.Result = this.GetFixedResult(data);
			// The change info is consumed by one build, so the next build without a new change is
			// not treated as incremental.
			_providerChangeInfo = null;
		}

		#endregion //DataSourceBase Overrides

		#region Data Provider Event Handlers

		protected override void OnChangeableDataProviderSourceChanged(DataProviderSourceChangedEventArgs e)
		{
			this._providerChangeInfo = e.ChangeInfo;
			// The full result from before the change is kept with the change info so the provider
			// can update it rather than rebuild it.
			this._providerChangeInfo.OriginalResult = this.FullResult;
			this.RefreshGrid();
		}

		protected override void OnDataProviderChanging()
		{
			base.OnDataProviderChanging();

			// The settings are copied out of the outgoing provider, so descriptors, cube settings
			// and the generation mode survive a provider swap; OnDataProviderChanged hands them to
			// the new provider.
			if (this.FlatDataProvider != null)
			{
				this._cubesSettings = new List<CubeMetadata>();
				foreach (var cube in this.FlatDataProvider.CubesSettings)
				{
					this._cubesSettings.Add(cube);
				}
				this._hierarchyDescriptors = new List<HierarchyDescriptor>();
				foreach (var hierarchyDescriptor in this.FlatDataProvider.HierarchyDescriptors)
				{
					this._hierarchyDescriptors.Add(hierarchyDescriptor);
				}
				this._dimensionsGenerationMode = this.FlatDataProvider.DimensionsGenerationMode;
			}
		}

		protected override void OnDataProviderChanged()
		{
			base.OnDataProviderChanged();

			if (this.FlatDataProvider != null)
			{
				if (_cubesSettings != null)
				{
					// Add the items instead of assigning a reference to the new list.
					foreach (var cube in this._cubesSettings)
					{
						this.FlatDataProvider.CubesSettings.Add(cube);
					}
					// Clearing the local copies makes the getters fall back to the provider again.
					this._cubesSettings = null;
				}
				if (_hierarchyDescriptors != null)
				{
					// Add the items instead of assigning a reference to the new list.
					foreach (var descriptor in this._hierarchyDescriptors)
					{
						this.FlatDataProvider.HierarchyDescriptors.Add(descriptor);
					}

					this._hierarchyDescriptors = null;
				}

				this.FlatDataProvider.DimensionsGenerationMode = this._dimensionsGenerationMode;
			}
		}

		protected override void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
		{
			base.OnSchemaLoaded(e);
			this.LoadCubesAsync(string.Empty);
		}

		protected override void OnCubesLoaded(LoadCubesCompletedEventArgs e)
		{
			base.OnCubesLoaded(e);

			// Select the first cube by default
			if (this.Cube == null && this.Cubes != null && this.Cubes.Count > 0)
				this.Cube = this.Cubes[0];
		}
		#endregion //Data Provider Event Handlers

		protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
		{
            // if the InitialValue of hierarchiesCollection has any data, loop through it and create an appropraite filter.
            string initialValue = hierarchiesCollection.InitialValue;
           
			if (initialValue != null)
			{
				// Each match is a chain of bracketed names such as [Date].[Year], optionally
				// followed by a braced member group; only the bracket part is compared with
				// hierarchy unique names.
				var filterMatches = Regex.Matches(initialValue, PreLoadedMembersPattern + PreFilteredMemberGroupsPattern);

				foreach (Match filterMatch in filterMatches)
				{
                    var filter = filterMatch.Value;
					var memberMatch = Regex.Match(filter, PreLoadedMembersPattern);

					var hierarchy = this.Cube.Dimensions.SelectMany((d) => d.Hierarchies, (d, h) => new { d, h }).Where((d) =>
					    {
							return (d.h.UniqueName) == memberMatch.Value;
					    }).Select((d) =>
					    {
							return d.h;
					    }).FirstOrDefault();

					// Entries that name no hierarchy of the current cube are skipped silently.
					if (hierarchy != null)
					{
						base.HasInitializationData = true;

						var filterVM = this.CreateFilterViewModel(hierarchy);

						hierarchiesCollection.Add(filterVM);
					}
				}
			}
		}

		#region Public Methods

		/// <summary>
		/// Adds the resources from the specified assembly to the available localization dictionary
		/// </summary>
		/// <param name="name">Name of the assembly (not required if 'assembly' is not null)</param>
		/// <param name="assembly">Optional instance of the assembly (if it is not specified, it will be determined from the 'name')</param>
		public static void RegisterResources(string name, System.Reflection.Assembly assembly)
		{
			SR.AddResource(name, assembly);
		}

		/// <summary>
		/// Removes the resources from the specified namespace from the available localization dictionary
		/// </summary>
		/// <param name="name"></param>
		public static void UnregisterResources(string name)
		{
			SR.RemoveResource(name);
		}

		#endregion //Public Methods
	}
}
