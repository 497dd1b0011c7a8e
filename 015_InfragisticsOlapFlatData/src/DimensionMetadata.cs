/*
 * Settings for one dimension generated from a source property. They cover the display name and
 * format, whether to auto-generate the field, and whether it acts as a dimension, a measure or
 * both. They also hold its hierarchy descriptors, a group name and its aggregation.
 */
using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.FlatData
{
	public class DimensionMetadata
    {
        #region members
        private List<HierarchyDescriptor> _hierarchyDescriptors;
        #endregion

        #region ctor
        /// <summary>
        /// Defaults are auto-generation on, Sum aggregation, and both the Dimension and Measure
        /// flags set.
        /// </summary>
        public DimensionMetadata()
        {
            this.AutoGenerateField = true;
            this.AggregatorType = Data.AggregatorType.Sum;
            this.DimensionType = DimensionType.Dimension | DimensionType.Measure;
        }
        #endregion

        #region properties
        
        public string SourcePropertyName { get; set; }

        public string DisplayName { get; set; }

        public string DisplayFormat { get; set; }

        public bool AutoGenerateField { get; set; }

        public DimensionType DimensionType { get; set; }

        /// <summary>
        /// Created on first read, never null, with no setter.
        /// </summary>
        public List<HierarchyDescriptor> HierarchyDescriptors
        {
            get
            {
                if (_hierarchyDescriptors == null)
                {
                    _hierarchyDescriptors = new List<HierarchyDescriptor>();
                }
                return _hierarchyDescriptors;
            }
        }

        public string GroupName { get; set; }

        public IAggregator Aggregator { get; set; }

        public AggregatorType AggregatorType { get; set; }

        #endregion
    }
}
