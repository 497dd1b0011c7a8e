namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Returned by ExecuteCellSet as the result of a MDX SELECT statement,
    /// which queries two axes. A cell set resembles a two-dimensional table.
    /// It has two axis objects to locate each cell -- as in Cells(0,3). The
    /// cell located at (0,0) is in the upper-left corner. 
    /// </summary>
    /// <remarks>Default maximum dimensions of a cell set is 2.</remarks>
    public interface IResult
    {
        /// <summary>
        /// Gets the results on the row axis.
        /// </summary>
        /// <value>The row axis.</value>
        IResultAxis RowAxis { get; }

        /// <summary>
        /// Gets the results on the column axis.
        /// </summary>
        /// <value>The column axis.</value>
        IResultAxis ColumnAxis { get; }

        /// <summary>
        /// Gets the cells.
        /// </summary>
        /// <value>The cells.</value>
        ICell[,] Cells { get; }
    }
}
