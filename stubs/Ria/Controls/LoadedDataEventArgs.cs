// Stand-in for the toolkit's System.Windows.Controls.LoadedDataEventArgs (DomainDataSource's
// LoadedData): the outcome of a finished load.
using System;
using System.Collections.Generic;
using System.ServiceModel.DomainServices.Client;

namespace System.Windows.Controls
{
    public sealed class LoadedDataEventArgs : EventArgs
    {
        private readonly LoadOperation operation;

        public LoadedDataEventArgs(LoadOperation operation)
        {
            this.operation = operation;
        }

        public IEnumerable<Entity> AllEntities => operation.AllEntities;
        public Exception Error => operation.Error;
        public bool HasError => operation.HasError;

        public void MarkErrorAsHandled() => operation.MarkErrorAsHandled();
    }
}
