using System.Collections.Generic;

namespace Infragistics.Olap.Data
{
    /// <summary>
    /// A cube: the dimensions and measures a data provider loads for one data set.
    /// </summary>
    public interface ICube : IOlapElement
    {
        string CatalogName { get; }

        string Description { get; }

        OlapElementCollection<IMeasure> Measures { get; }

        OlapElementCollection<IDimension> Dimensions { get; }

        OlapElementCollection<IMeasureGroup> MeasureGroups { get; }

        Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions { get; }
    }
}
