// Platform (text measuring) is used by name in files that import only Infragistics.Controls.
global using Infragistics.Silverlight.Utilities;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

// Default templates live in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Silverlight.Chart")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls")]
[assembly: InternalsVisibleTo("Tests")]
