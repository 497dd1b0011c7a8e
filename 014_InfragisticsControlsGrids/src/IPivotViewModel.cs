using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region IPivotViewModel

    /// <summary>
    /// Represents pivot view model.
    /// </summary>
    public interface IPivotViewModel
    {
        /// <summary>
        /// Gets or sets pivot view model.
        /// </summary>
        IOlapViewModel DataSource { get; set; }
    }

    #endregion IPivotViewModel
}
