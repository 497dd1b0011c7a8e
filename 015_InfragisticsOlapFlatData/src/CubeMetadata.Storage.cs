using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// What FlatDataModelProvider keeps per cube: the cube, the record-by-field storage of member
    /// and measure values, the generated field names and their storage columns, and which
    /// hierarchies and measures are loaded into the storage.
    /// </summary>
    public partial class CubeMetadata
    {
        private readonly List<string> _loadedDimensions = new List<string>();
        private readonly List<string> _loadedMeasures = new List<string>();
        private readonly List<string> _dimensionNames = new List<string>();
        private readonly Dictionary<string, int> _dimensionIndexes = new Dictionary<string, int>();

        internal CubeMetadata(ICube cube, int rows, int columns)
        {
            this.Cube = cube;
            this.MetadataObjects = new DataObjectMetadata[rows, columns];
        }

        internal ICube Cube { get; set; }

        internal DataObjectMetadata[,] MetadataObjects { get; set; }

        internal List<string> LoadedDimensions
        {
            get { return this._loadedDimensions; }
        }

        internal List<string> LoadedMeasures
        {
            get { return this._loadedMeasures; }
        }

        internal List<string> DimensionNames
        {
            get { return this._dimensionNames; }
        }

        /// <summary>
        /// The storage column of each generated field, keyed by its bracketed name.
        /// </summary>
        internal Dictionary<string, int> DimensionIndexes
        {
            get { return this._dimensionIndexes; }
        }
    }

    /// <summary>
    /// One stored field value of a record: the value, the field's metadata and the unique names
    /// of the members the value belongs to on every level.
    /// </summary>
    internal class DataObjectMetadata
    {
        private readonly List<string> _memberNames = new List<string>();

        public object DataObject { get; set; }

        public DimensionMetadata DimensionMetadata { get; set; }

        public List<string> MemberNames
        {
            get { return this._memberNames; }
        }
    }
}
