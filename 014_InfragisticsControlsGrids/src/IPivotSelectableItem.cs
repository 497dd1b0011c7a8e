namespace Infragistics.Controls.Grids
{
    #region IPivotSelectableItem

    /// <summary>
    /// Represents selectable item.
    /// </summary>
    public interface IPivotSelectableItem
    {
        /// <summary>
        /// Gets or sets whether the item is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Sets selected state.
        /// </summary>
        /// <param name="isSelected">Selected state.</param>
        void SetSelected(bool isSelected);
    }

    #endregion IPivotSelectableItem
}
