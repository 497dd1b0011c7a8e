namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A query over a cube: row, column and slicer axes.
    /// </summary>
    public class Query : IQuery
    {
        public Query(ICube cube, IQueryAxis rowAxis, IQueryAxis columnAxis, IQueryAxis slicerAxis)
        {
            this.Cube = cube;
            this.RowAxis = rowAxis;
            this.ColumnAxis = columnAxis;
            this.SlicerAxis = slicerAxis;
        }

        public IQueryAxis RowAxis { get; private set; }

        public IQueryAxis ColumnAxis { get; private set; }

        public IQueryAxis SlicerAxis { get; private set; }

        public ICube Cube { get; private set; }
    }
}
