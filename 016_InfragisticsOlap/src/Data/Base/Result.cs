using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A computed pivot: row and column axes and the cells, indexed [row, column].
    /// </summary>
    public class Result : IResult
    {
        public Result(IResultAxis rowAxis, IResultAxis columnAxis, ICell[,] cells)
        {
            this.RowAxis = rowAxis;
            this.ColumnAxis = columnAxis;
            this.Cells = cells;
        }

        public IResultAxis RowAxis { get; private set; }

        public IResultAxis ColumnAxis { get; private set; }

        public ICell[,] Cells { get; private set; }
    }

    /// <summary>
    /// The tuples of one result axis and the running end offsets of its dimensions' depths.
    /// </summary>
    public class ResultAxis : IResultAxis
    {
        public ResultAxis(ReadOnlyCollection<ITuple> tuples, int[] maxDepthAxis)
        {
            this.Tuples = tuples;
            this.MaxDepthAxis = maxDepthAxis;
        }

        public ReadOnlyCollection<ITuple> Tuples { get; private set; }

        public int[] MaxDepthAxis { get; private set; }
    }
}
