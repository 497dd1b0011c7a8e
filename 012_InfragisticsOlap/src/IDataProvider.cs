using System.Diagnostics.CodeAnalysis;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    #region Public Events

    /// <summary>
    /// Represents the method that will handle the <see cref="E:LoadCubesCompleted"/> event.
    /// </summary>
    public delegate void LoadCubesListCompletedEventHandler(object sender, LoadCubesListCompletedEventArgs e);

    /// <summary>
    /// Represents the method that will handle the <see cref="E:ExecuteDrillThroughCompleted"/> event.
    /// </summary>
    public delegate void ExecuteDrillThroughCompletedEventHandler(object sender, ExecuteDrillThroughCompletedEventArgs e);

    #endregion // Public Events
} // Infragistics.Olap
