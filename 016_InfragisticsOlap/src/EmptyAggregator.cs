/*
 * Aggregator that ignores its inputs, and both Evaluate overloads return one shared
 * EmptyAggregationResult. Reading Identity throws NotImplementedException.
 */
using System.Collections;

namespace Infragistics.Olap
{
    public class EmptyAggregator : IAggregator
    {
        /// <summary>
        /// Static, so every EmptyAggregator returns this same instance.
        /// </summary>
        private static EmptyAggregationResult _emptyResult = new EmptyAggregationResult();

        #region IAggregator Members

        public string Identity
        {
            get { throw new System.NotImplementedException(); }
        }

        public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
        {
            return _emptyResult;
        }

        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            return _emptyResult;
        }

        #endregion IAggregator Members
    }
}
