/*
 * Connection settings that supply a flat item collection and raise ItemsSourceChanged when that
 * collection changes.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Olap.FlatData
{
    public interface IFlatDataConnectionSettings : IConnectionSettings
    {
        event EventHandler<EventArgs> ItemsSourceChanged;

        System.Collections.IEnumerable ItemsSource { get; }
    }
}
