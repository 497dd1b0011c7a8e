using System;
using System.ComponentModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Contains the metadata for an OLAP (online analytical processing) structure and 
    /// provides support for querying, formatting, and sorting OLAP multidimensional data sources.
    /// </summary>
    public interface IOlapViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when load schema is completed.
        /// </summary>
        event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;

        /// <summary>
        /// Occurs when cubes loading is finished.
        /// </summary>
        event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;

        /// <summary>
        /// Occurs when the loading of the measures for cube is complete.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

        /// <summary>
        /// Occurs when the loading of the dimensions for cube is complete.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;

        /// <summary>
        /// Occurs when the loading of the members is complete.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

		/// <summary>
		/// Occurs when the pivot grid data is built.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> ResultChanged;

        /// <summary>
        /// Gets the cubes.
        /// </summary>
        OlapElementCollection<ICube> Cubes { get; }

        /// <summary>
        /// Gets or sets the selected cube.
        /// </summary>
        /// <value>
        /// The cube.
        /// </value>
        ICube Cube { get; set; }

        /// <summary>
        /// Gets or sets the column fields.
        /// </summary>
        /// <value>
        /// The source items.
        /// </value>
        AreaItemsCollection Columns { get; set; }

        /// <summary>
        /// Gets or sets the row fields.
        /// </summary>
        /// <value>
        /// The source items.
        /// </value>
        AreaItemsCollection Rows { get; set; }

        /// <summary>
        /// Gets or sets the measure fields.
        /// </summary>
        /// <value>
        /// The source items.
        /// </value>
        AreaItemsCollection Measures { get; set; }

        /// <summary>
        /// Gets or sets the filter fields.
        /// </summary>
        /// <value>
        /// The source items.
        /// </value>
        AreaItemsCollection Filters { get; set; }

        /// <summary>
        /// Gets the measure list virtual item for this view model.
        /// </summary>
        IMeasureListViewModel MeasureListViewModel { get; }

        /// <summary>
        /// Gets the result for view model.
        /// </summary>
        /// <value>The view model result.</value>
        IResult Result { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [parent in front for columns].
        /// </summary>
        /// <value><c>true</c> if [parent in front for columns]; otherwise, <c>false</c>.</value>
        bool ParentInFrontForColumns { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [parent in front for rows].
        /// </summary>
        /// <value><c>true</c> if [parent in front for rows]; otherwise, <c>false</c>.</value>
        bool ParentInFrontForRows { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether deferred layout update is set or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if deferred; otherwise, <c>false</c>.
        /// </value>
        bool DeferredLayoutUpdate { get; set; }

        /// <summary>
        /// Gets a value indicating whether processing is in progress or not.
        /// </summary>
        /// <value><c>true</c> if processing; otherwise, <c>false</c>.</value>
        bool Processing { get; }

        /// <summary>
        /// Gets or sets the <see cref="MeasureListLocation"/>.
        /// </summary>
        /// <value>
        /// One of the enumeration values that specifies the position
        /// in the olap view model where the measure virtual axis item
        /// are located (rows or columns).
        /// </value>
	    MeasureListLocation MeasureListLocation { get; set; }

	    /// <summary>
	    /// Gets a value indicating whether is switching position of area item.
	    /// </summary>
	    /// <value>
	    ///   <c>true</c> if is switching area item; otherwise, <c>false</c>.
	    /// </value>
	    bool IsSwitchingAreaItemLocation { get; set; }

	    /// <summary>
        /// Loads the schema.
        /// </summary>
        void LoadSchemaAsync();

        /// <summary>
        /// Fills the members for specified <paramref name="level" />.
        /// </summary>
        /// <param name="level">The level.</param>
        void FillMembers(ILevel level);

        /// <summary>
        /// Fills the members for specified <paramref name="member" />.
        /// </summary>
        /// <param name="member">The member.</param>
        void FillMembers(IMember member);

        /// <summary>
        /// Arranges the field axis.
        /// </summary>
        /// <param name="axisMember">The axis member.</param>
        ResultBuildInfo SwitchAxisMember(IMember axisMember);

        /// <summary>
        /// Refreshes the grid.
        /// </summary>
        void RefreshGrid();

		/// <summary>
		/// Pivots this grid.
		/// </summary>
	    void PivotGrid();

        /// <summary>
        /// Cancels the execution of current operation.
        /// </summary>
        void CancelExecutionAsync();

        /// <summary>
        /// Creates the filter view model.
        /// </summary>
        /// <param name="hierarchy">The hierarchy.</param>
        IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy);

	    /// <summary>
	    /// Creates the measure view model.
	    /// </summary>
	    /// <param name="measure">The measure.</param>
	    IMeasureViewModel CreateMeasureViewModel(IMeasure measure);

	    /// <summary>
	    /// Sets the aggregator for measure view model.
	    /// </summary>
	    /// <param name="measureViewModel">The measure view model.</param>
	    /// <param name="aggregator">The aggregator.</param>
	    bool SetMeasureAggregator(IMeasureViewModel measureViewModel, IAggregator aggregator);
	}
}
