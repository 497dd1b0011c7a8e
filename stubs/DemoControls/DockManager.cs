// Stand-in for the outside docking controls (XamDockManager, DocumentContentHost, SplitPane,
// TabGroupPane, ContentPane) that 001's window nests its grid in; nothing in this project defines
// them. Each is the nearest plain WPF container: the panes show as tabs, nothing docks or floats.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/DockManager", "Infragistics.Windows.DockManager")]

namespace Infragistics.Windows.DockManager
{
    public class XamDockManager : ContentControl { }

    public class DocumentContentHost : ContentControl { }

    public class SplitPane : ContentControl { }

    public class TabGroupPane : TabControl { }

    public class ContentPane : TabItem { }
}
