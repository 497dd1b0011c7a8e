/*
 * Aggregation result whose Value and Cache both always read as null, with no state of its own.
 */
namespace Infragistics.Olap
{
    public class EmptyAggregationResult : IAggregationResult
    {
        #region IAggregationResult Members

        public object Value
        {
            get { return null; }
        }

        public object Cache
        {
            get { return null; }
        }

        #endregion IAggregationResult Members
    }
}
