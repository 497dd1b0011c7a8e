namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents a query on an OLAP data source. The collection is composed
    /// of axes used to combine the SELECT statements, each of which is represented
    /// by a <see cref="IQueryAxis"/>.
    /// </summary>
    public interface IQuery
    {
        /// <summary>
        /// Gets the row axis.
        /// </summary>
        /// <value>The row axis.</value>
        IQueryAxis RowAxis { get; }

        /// <summary>
        /// Gets the column axis.
        /// </summary>
        /// <value>The column axis.</value>
        IQueryAxis ColumnAxis { get; }

        /// <summary>
        /// Gets the slicer axis.
        /// </summary>
        /// <value>The slicer axis.</value>
        IQueryAxis SlicerAxis { get; }

        /// <summary>
        /// Gets the cube.
        /// </summary>
        /// <value>The cube.</value>
        ICube Cube { get; }
    }
}
