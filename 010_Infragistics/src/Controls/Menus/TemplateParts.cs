namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Names of the template parts that act as the drop-down (split) part of a segmented menu tool,
    /// one per location and size the tool can take.
    /// </summary>
    public static class TemplateParts
    {
        public const string AppMenuSplit = "AppMenuSplit";
        public const string AppMenuWithDescripSplit = "AppMenuWithDescripSplit";
        public const string LargeSplit = "LargeSplit";
        public const string MediumSplit = "MediumSplit";
        public const string MenuSplit = "MenuSplit";
        public const string MenuWithDescripSplit = "MenuWithDescripSplit";
        public const string SmallSplit = "SmallSplit";
    }
}
