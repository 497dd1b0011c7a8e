using System.Windows;
using Infragistics;

// Default templates come from this assembly's Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

// SRRibbon reads its strings from Strings.resx (embedded under this name, see Ribbon.csproj).
[assembly: StringResourceLocation("Infragistics.Controls.Menus.Strings")]
