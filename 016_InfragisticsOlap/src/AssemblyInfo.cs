using System.Runtime.CompilerServices;

// SR reads its strings from the Strings.resx embedded under this name.
[assembly: Infragistics.StringResourceLocation("Infragistics.Olap.Strings")]

// The flat data part calls SR and the engine's internal members.
[assembly: InternalsVisibleTo("LordeDex.Olap.FlatData.v11.1")]
