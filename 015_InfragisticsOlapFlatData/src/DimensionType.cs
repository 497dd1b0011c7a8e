/*
 * Bit flags, so one value can mark a field as a dimension, a measure, or both.
 */
namespace Infragistics.Olap.FlatData
{
    [System.Flags]
    public enum DimensionType
    {
        Dimension = 1 << 0,
        Measure = 1 << 1
    }
}
