// Namespaces that `using` lines of the chart (009), ribbon (010) and pivot grid (014) name, where
// this assembly defines no public type yet. An internal type is enough to make a namespace exist
// for those lines.

namespace Infragistics.AutomationPeers { internal static class NamespaceMarker { } }
namespace Infragistics.Controls.Editors { internal static class NamespaceMarker { } }
namespace Infragistics.Controls.Primitives { internal static class NamespaceMarker { } }
namespace Infragistics.Controls.Menus.Primitives { internal static class NamespaceMarker { } }
namespace Infragistics.Primitives { internal static class NamespaceMarker { } }
namespace Infragistics.Primitives.Collections { internal static class NamespaceMarker { } }
namespace Infragistics.Primitives.Collections.Generic { internal static class NamespaceMarker { } }
namespace Infragistics.Shared { internal static class NamespaceMarker { } }
namespace Infragistics.Utilities { internal static class NamespaceMarker { } }
namespace Infragistics.Windows.Chart.Util { internal static class NamespaceMarker { } }
namespace Infragistics.Windows.Controls { internal static class NamespaceMarker { } }
namespace Infragistics.Windows.DataVisualization { internal static class NamespaceMarker { } }
namespace Infragistics.Windows.DragDrop { internal static class NamespaceMarker { } }
namespace Infragistics.Windows.Helpers { internal static class NamespaceMarker { } }
namespace Infragistics.Silverlight.Controls.DataVisualization.Primitives { internal static class NamespaceMarker { } }
