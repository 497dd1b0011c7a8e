// Stand-in assembly: its generic theme (Themes/Generic.xaml) holds the XamDialogWindow stand-in's look.
[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]
