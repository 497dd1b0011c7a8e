namespace Infragistics.Olap
{
    /// <summary>
    /// Specifies the area where the measure list is located.
    /// </summary>
    public enum MeasureListLocation
    {
        /// <summary>
        /// The measure list is located in the columns.
        /// </summary>
        OnColumns,

        /// <summary>
        /// The measure list is located in the rows.
        /// </summary>
        OnRows
    }
}
