/*
 * Describes a cube measure by its names, description and group. It also carries the aggregator
 * type used when no aggregator object is set.
 */
namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A measure of a cube.
    /// </summary>
    public class Measure : IMeasure
    {
        public Measure(string name, string uniqueName, string caption, string description, string groupName, AggregatorType aggregatorType)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.Description = description;
            this.GroupName = groupName;
            this.AggregatorType = aggregatorType;
        }

        public string Name { get; private set; }

        public string UniqueName { get; private set; }

        public string Caption { get; private set; }

        public string Description { get; private set; }

        public string GroupName { get; private set; }

        /// <summary>
        /// This is the only property with a public setter, so the aggregator type can change after
        /// construction while the names stay fixed.
        /// </summary>
        public AggregatorType AggregatorType { get; set; }
    }
}
