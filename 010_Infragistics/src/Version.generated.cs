/// <summary>
/// Holds compile-time string constants for assembly metadata: the name with its prefix and suffix,
/// the product and description text, and the build configuration with a matching title suffix.
/// </summary>
internal class AssemblyRef
{
    internal const string AssemblyName      = "DalbeLor.Controls.Menus.XamRibbon.v10.3";
    internal const string AssemblyProduct   = "Infragistics NetAdvantage for Silverlight";
    internal const string AssemblyDescriptionBase  = "Infragistics XamRibbon for Silverlight";
    internal const string Configuration     = "Trial";
    internal const string ProductTitleSuffix= " [Trial]";
	internal const string AssemblyNamePrefix= "DalbeLor";
    internal const string AssemblyNameSuffix= ".v10.3";
}
