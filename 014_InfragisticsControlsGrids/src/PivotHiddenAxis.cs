namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// How hidden rows and columns are shown. Joins the names of <see cref="HiddenAxis"/>
    /// (None, Clue) with those the grid's callers compare against (Column, DoNotExpand).
    /// </summary>
    public enum PivotHiddenAxis
    {
        /// <summary>Points to undefined axis.</summary>
        None,

        /// <summary>A run of hidden rows or columns leaves a one-pixel clue.</summary>
        Clue,

        /// <summary>Hidden columns leave no clue.</summary>
        Column,

        /// <summary>Hidden rows leave no clue.</summary>
        DoNotExpand,
    }
}
