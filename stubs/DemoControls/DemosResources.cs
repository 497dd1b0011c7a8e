// Stand-in for the namespace Infragistics.Demos.Resources of the outside demo browser, which two of
// 007's views import (using) but take nothing from. A namespace exists in an assembly only through
// a type, so it holds one empty internal class.
namespace Infragistics.Demos.Resources
{
    internal static class NamespaceMarker { }
}
