namespace Infragistics.Olap.Data
{
    /// <summary>
    /// An object that represents values at the intersection of a particular row and column in the grid.
    /// </summary>
    public interface ICell
    {
        /// <summary>
        /// Gets the value in the cell.
        /// </summary>
        /// <value>The value.</value>
        object Value { get; }

        /// <summary>
        /// Gets a formatted version of the value in the cell.
        /// </summary>
        /// <value>The formatted value.</value>
        string FormattedValue { get; }

        /// <summary>
        /// Gets the display format of the cell.
        /// </summary>
        /// <value>The display format.</value>
        string DisplayFormat { get; }

        /// <summary>
        /// Sets the data in the cell.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="formattedValue">Formatted version of the value.</param>
        /// <param name="displayFormat">The display format.</param>
        void SetValue(object value, string formattedValue, string displayFormat);
    }
}
