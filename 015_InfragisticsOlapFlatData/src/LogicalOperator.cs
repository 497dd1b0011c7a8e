/*
 * Two ways to combine conditions: both must hold, or either one.
 */
namespace Infragistics.Olap.FlatData
{
    public enum LogicalOperator
    {
        And,
        Or
    }
}
