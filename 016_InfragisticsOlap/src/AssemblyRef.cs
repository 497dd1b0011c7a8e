/*
 * Holds compile-time string constants for the assembly's name, product, description and build
 * configuration, plus the prefix and suffix that its name is built from.
 */
using System.Reflection;

internal class AssemblyRef
{
    internal const string AssemblyName		= "LordeDex.Olap.v11.1";
    internal const string AssemblyProduct	= "Infragistics NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "Infragistics Olap for WPF";

	#region License

    internal const string Configuration = "Release";
 
	#endregion	// License 

    #region Product title suffix

    internal const string ProductTitleSuffix = "";

    #endregion


    /// <summary>
    /// AssemblyName is these two strings joined around ".Olap".
    /// </summary>
    internal const string AssemblyNamePrefix	= "LordeDex";
    internal const string AssemblyNameSuffix = ".v11.1";

 }
