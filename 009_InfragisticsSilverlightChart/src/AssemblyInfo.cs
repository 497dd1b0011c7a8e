// Platform (text measuring) is used by name in files that import only Infragistics.Controls.
global using Infragistics.Silverlight.Utilities;
using System.Windows;
using System.Windows.Markup;

// Default templates live in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
// The zoom bar, which 005 names in XAML with this namespace.
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls")]
