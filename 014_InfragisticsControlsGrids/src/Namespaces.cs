// A namespace that a `using` line of the grid (FieldItemControl) names, where the grid defines no
// type: an internal type is enough to make it exist.

namespace Infragistics.Controls.Grids.AlternateRiaSupport { internal static class NamespaceMarker { } }
