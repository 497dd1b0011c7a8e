// Namespaces that the chart's using lines name and that hold none of its classes. A namespace
// exists only through a type, so each has one internal marker.
namespace Infragistics.AutomationPeers { internal static class NamespaceDoc { } }
namespace Infragistics.Controls.Menus { internal static class NamespaceDoc { } }
namespace Infragistics.Controls.Charts.Util { internal static class NamespaceDoc { } }
namespace Infragistics.Controls.Charts.Primitives { internal static class NamespaceDoc { } }
namespace Infragistics.Windows { internal static class NamespaceDoc { } }
namespace Infragistics.Windows.Controls { internal static class NamespaceDoc { } }
namespace Infragistics.Windows.Chart.Util { internal static class NamespaceDoc { } }
namespace Infragistics.Windows.DataVisualization { internal static class NamespaceDoc { } }
namespace Infragistics.Silverlight.Chart.Utility { internal static class NamespaceDoc { } }
namespace Infragistics.Silverlight.Controls.DataVisualization.Primitives { internal static class NamespaceDoc { } }
