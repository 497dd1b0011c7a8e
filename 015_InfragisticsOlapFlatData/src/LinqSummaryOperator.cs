/*
 * Five summary operations that can be computed over a set of values.
 */
namespace Infragistics.Olap.FlatData
{
    public enum LinqSummaryOperator
    {
        Count,
        Minimum,
        Maximum,
        Sum,
        Average
    }
}
