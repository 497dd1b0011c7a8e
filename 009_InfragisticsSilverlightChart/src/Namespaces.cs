// Namespaces that the chart's using lines name and that hold none of its classes (the shared
// framework declares the others). A namespace exists only through a type, so each has one
// internal marker. Infragistics.Silverlight.Copyright: XamWebChart's TrialHelper call binds to
// the framework's Infragistics.TrialHelper, the one trial watermark of all the controls.
namespace Infragistics.Controls.Charts.Util { internal static class NamespaceDoc { } }
namespace Infragistics.Controls.Charts.Primitives { internal static class NamespaceDoc { } }
namespace Infragistics.Silverlight.Chart.Utility { internal static class NamespaceDoc { } }
namespace Infragistics.Silverlight.Copyright { internal static class NamespaceDoc { } }
