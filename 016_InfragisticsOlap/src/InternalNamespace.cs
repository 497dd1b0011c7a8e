// Namespaces that `using` lines of the pivot grid (014's FieldItemControl and
// Infragistics.Controls.Grids.XamPivotGrid.v11.1.cs) name, where the engine defines no type: an
// internal type is enough to make each exist.

namespace Infragistics.Olap.Internal { internal static class GridNamespaceMarker { } }
namespace Infragistics.Olap.Data.Core { internal static class GridNamespaceMarker { } }
namespace Infragistics.Olap.Utilities { internal static class GridNamespaceMarker { } }
namespace Infragistics.Olap.Utilities.Cache { internal static class GridNamespaceMarker { } }
