namespace Infragistics.Olap.FlatData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using Infragistics.Olap.Data;
    using Infragistics.Olap.Data.Base;

    /// <summary>
    /// The members through which FlatDataSource drives the provider: results, drill-through,
    /// per-measure aggregators and changes of the source collection.
    /// </summary>
    public partial class FlatDataModelProvider : IChangeableDataProvider
    {
        private readonly Dictionary<IMeasureViewModel, Dictionary<long, List<int>>> _cellItems = new Dictionary<IMeasureViewModel, Dictionary<long, List<int>>>();
        private readonly Dictionary<IMeasureViewModel, int> _cellItemsMeasureColumns = new Dictionary<IMeasureViewModel, int>();

        public event EventHandler<DataProviderSourceChangedEventArgs> DataProviderSourceChanged;

        public DimensionsGenerationMode DimensionsGenerationMode { get; set; }

        internal DataSourceHelper DataManager
        {
            get { return _dataManager; }
        }

        private ICube CurrentCube
        {
            get { return _cubesMetadata.Keys.FirstOrDefault(); }
        }

        /// <summary>
        /// Builds the axes and cells of the layout over all records; an emptied source gives no
        /// result, as an empty one does. On each axis its first hierarchy tells whether parents
        /// go in front of their children.
        /// </summary>
        public IResult BuildResult(AreaItemsCollection columns, AreaItemsCollection rows, AreaItemsCollection filters, AreaItemsCollection measures,
            ResultBuildInfo resultBuildInfo, IResult rawResult, VisualMember columnAxis, VisualMember rowAxis, DataProviderSourceChangedInfo changeInfo)
        {
            var cube = this.CurrentCube;
            if (cube == null || _dataManager == null || _dataManager.TotalRecordCount == 0)
            {
                return null;
            }

            _cellItems.Clear();
            return GenerateResult(measures, rows, columns, filters, cube, this.MeasureAggregations, ParentInFront(rows), ParentInFront(columns));
        }

        private static bool ParentInFront(AreaItemsCollection area)
        {
            var firstHierarchy = area.OfType<IFilterViewModel>().FirstOrDefault();
            return firstHierarchy == null || firstHierarchy.ParentInFront;
        }

        /// <summary>
        /// The indexes of the records that pass the filters and belong to both tuples of the cell,
        /// chosen as CalculateData chooses the records a cell aggregates.
        /// </summary>
        public List<int> GetCellItemsIndexes(int rowIndex, int columnIndex, IResultAxis rowAxis, IResultAxis columnAxis,
            AreaItemsCollection columns, AreaItemsCollection rows, AreaItemsCollection filters)
        {
            var result = new List<int>();
            var cube = this.CurrentCube;
            if (cube == null)
            {
                return result;
            }

            int[] rowsAreaColumns = GetDimensionCols(cube, rows);
            int[] columnsAreaColumns = GetDimensionCols(cube, columns);
            int[] filtersAreaColumns = GetDimensionCols(cube, filters);
            DataObjectMetadata[,] index = _cubesMetadata[cube].MetadataObjects;
            for (int row = 0; row < index.GetLength(0); row++)
            {
                if (MatchFilterForRow(index, row, filtersAreaColumns, filters) &&
                    MatchFilterForRow(index, row, rowsAreaColumns, rows) &&
                    MatchFilterForRow(index, row, columnsAreaColumns, columns) &&
                    GetIntersectionTuplesIndexes(index, (ResultAxis)rowAxis, rowsAreaColumns, row).Contains(rowIndex) &&
                    GetIntersectionTuplesIndexes(index, (ResultAxis)columnAxis, columnsAreaColumns, row).Contains(columnIndex))
                {
                    result.Add(row);
                }
            }

            return result;
        }

        /// <summary>
        /// Notes a record of a cell whose measure has an aggregator object; the cell is evaluated
        /// over all its records once every record is seen.
        /// </summary>
        private void CollectCellItem(int rowTupleIndex, int columnTupleIndex, int record, int measureColumn, IMeasureViewModel measure, IAggregator aggregator)
        {
            Dictionary<long, List<int>> cells;
            if (!_cellItems.TryGetValue(measure, out cells))
            {
                cells = new Dictionary<long, List<int>>();
                _cellItems.Add(measure, cells);
                _cellItemsMeasureColumns[measure] = measureColumn;
            }

            long key = ((long)rowTupleIndex << 32) | (uint)columnTupleIndex;
            List<int> records;
            if (!cells.TryGetValue(key, out records))
            {
                records = new List<int>();
                cells.Add(key, records);
            }

            records.Add(record);
        }

        /// <summary>
        /// Evaluates the collected cells in row then column order. A compound aggregator gets its
        /// part evaluated over the cell's records and over all the measure's records (the total).
        /// </summary>
        private void EvaluateCollectedCells(Cell[,] cells)
        {
            var cube = this.CurrentCube;
            foreach (var measureCells in _cellItems)
            {
                var aggregator = this.MeasureAggregations[measureCells.Key];
                var compound = aggregator as ICompoundAggregator;
                var valueAggregator = compound != null && compound.Parts.Count > 0 ? compound.Parts[0] : aggregator;
                var values = new MeasureValues(_cubesMetadata[cube].MetadataObjects, _cellItemsMeasureColumns[measureCells.Key], valueAggregator);
                IList<IAggregationResult> totals = null;
                if (compound != null)
                {
                    var allRecords = measureCells.Value.Values.SelectMany(r => r).Distinct().ToList();
                    totals = compound.Parts.Select(p => p.Evaluate(null, values, allRecords)).ToList();
                }

                foreach (var cell in measureCells.Value.OrderBy(c => c.Key))
                {
                    IAggregationResult result = compound != null
                        ? compound.Evaluate(totals, compound.Parts.Select(p => p.Evaluate(null, values, cell.Value)).ToList())
                        : aggregator.Evaluate(null, values, cell.Value);
                    if (result == null || result.Value == null)
                    {
                        continue;
                    }

                    var format = _cubesMetadata[cube].MetadataObjects[cell.Value[0], _cellItemsMeasureColumns[measureCells.Key]].DimensionMetadata.DisplayFormat;
                    string formattedValue = string.IsNullOrEmpty(format) ? Convert.ToString(result.Value, CultureInfo.CurrentCulture) : string.Format(format, result.Value);
                    cells[(int)(cell.Key >> 32), (int)(cell.Key & 0xffffffff)] = new Cell(result.Value, formattedValue);
                }
            }

            _cellItems.Clear();
        }

        /// <summary>
        /// When the items source changes the storage and cube metadata are rebuilt from the
        /// records, and the change is reported with the added and removed records. The member
        /// relations are dropped too: reloading the hierarchies relates the current records only.
        /// </summary>
        private void OnSettingsItemsSourceChanged(object sender, EventArgs e)
        {
            _membersMap.Clear();
            UpdateDataManager();
            InitializeCubeMetadata();

            var added = new List<DataRowMetadata>();
            var removed = new List<DataRowMetadata>();
            var changeType = FlatDataModelProviderChangeType.Replace;
            var collectionChange = e as NotifyCollectionChangedEventArgs;
            if (collectionChange != null)
            {
                AddRows(added, collectionChange.NewItems);
                AddRows(removed, collectionChange.OldItems);
                if (collectionChange.Action == NotifyCollectionChangedAction.Add)
                {
                    changeType = FlatDataModelProviderChangeType.Add;
                }
                else if (collectionChange.Action == NotifyCollectionChangedAction.Remove)
                {
                    changeType = FlatDataModelProviderChangeType.Remove;
                }
            }

            var handler = this.DataProviderSourceChanged;
            if (handler != null)
            {
                handler(this, new DataProviderSourceChangedEventArgs(new FlatDataModelProviderSourceChangedInfo(changeType, added, removed)));
            }
        }

        private static void AddRows(List<DataRowMetadata> rows, IList items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    rows.Add(new DataRowMetadata { DataObject = item });
                }
            }
        }

        /// <summary>
        /// Reads a measure's stored value for a record index, converted to the input type of the
        /// aggregator it is given to.
        /// </summary>
        private class MeasureValues : IAggregateable
        {
            private readonly DataObjectMetadata[,] _index;
            private readonly int _column;
            private readonly Type _inputType;

            public MeasureValues(DataObjectMetadata[,] index, int column, IAggregator aggregator)
            {
                _index = index;
                _column = column;
                this.Aggregator = aggregator;
                var typed = aggregator.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IAggregator<,,>));
                _inputType = typed == null ? null : typed.GetGenericArguments()[2];
            }

            public IAggregator Aggregator { get; set; }

            public object GetValue(object instance)
            {
                object value = _index[(int)instance, _column].DataObject;
                if (value == null || _inputType == null || _inputType.IsInstanceOfType(value))
                {
                    return value;
                }

                return Convert.ChangeType(value, Nullable.GetUnderlyingType(_inputType) ?? _inputType, CultureInfo.InvariantCulture);
            }
        }
    }
}
