/*
 * Chooses when summaries are computed relative to filtering and paging: before both, between them,
 * or after both.
 */
namespace Infragistics.Olap.FlatData
{
    public enum SummaryExecution
    {
        PriorToFilteringAndPaging,
        AfterFilteringBeforePaging,
        AfterFilteringAndPaging
    }
}
