using System;
using System.Collections;
using System.Collections.Specialized;

namespace Infragistics
{
    /// <summary>
    /// The untyped face of <see cref="Infragistics.Collections.CollectionBase{T}"/>: a list that
    /// reports its changes.
    /// </summary>
    public interface ICollectionBase : IList, INotifyCollectionChanged, IDisposable
    {
    }
}
