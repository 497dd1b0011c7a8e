namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents pivot string setting.
    /// </summary>
    public interface IPivotStringSetting
    {
        /// <summary>
        /// Gets or sets pivot string setting.
        /// </summary>
        PivotStringSettings StringSetting { get; set; }
    }
}
