/*
 * Internal holder that pairs an OLAP element with its dimension metadata and a reflected property.
 */
using Infragistics.Olap.Data;
using System.Reflection;

namespace Infragistics.Olap.FlatData
{
    internal class DimensionInfo
    {
        public IOlapElement OlapElement { get; set; }

        public DimensionMetadata DimensionMetadata { get; set; }

        public PropertyInfo PropertyInfo { get; set; }
    }
}
