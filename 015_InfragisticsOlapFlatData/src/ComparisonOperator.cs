/*
 * Enumerates twelve comparison operators: six equality and ordering tests, then six text tests
 * (starts with, ends with, contains), each followed by its negation.
 */
namespace Infragistics.Olap.FlatData
{
    public enum ComparisonOperator
    {
        Equals,
        NotEquals,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,

        StartsWith,
        DoesNotStartWith,
        EndsWith,
        DoesNotEndWith,
        Contains,
        DoesNotContain,
    }
}
