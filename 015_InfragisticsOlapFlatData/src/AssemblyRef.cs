/// <summary>
/// Compile-time string constants for the assembly's full name, its name prefix and suffix, product
/// and description text, title suffix and build configuration.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName = "LordeDex.Olap.FlatData.v11.1";
	internal const string AssemblyProduct = "Infragistics NetAdvantage for WPF";
	internal const string AssemblyDescriptionBase = "Infragistics Olap FlatData for WPF";
    internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";
	internal const string AssemblyNamePrefix = "LordeDex";
	internal const string AssemblyNameSuffix = ".v11.1";
}
