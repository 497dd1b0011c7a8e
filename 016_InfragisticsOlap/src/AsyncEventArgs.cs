using System;
using System.ComponentModel;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap
{
    /// <summary>
    /// Raised when a data provider has loaded its schema.
    /// </summary>
    public class LoadSchemaCompletedEventArgs : AsyncCompletedEventArgs
    {
        public LoadSchemaCompletedEventArgs(ISchema schema, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.Schema = schema;
        }

        public ISchema Schema { get; private set; }
    }

    /// <summary>
    /// Raised when a data provider has loaded the cubes of a catalog.
    /// </summary>
    public class LoadCubesCompletedEventArgs : AsyncCompletedEventArgs
    {
        public LoadCubesCompletedEventArgs(ISchema schema, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.Schema = schema;
        }

        public ISchema Schema { get; private set; }
    }

    /// <summary>
    /// Raised by an <see cref="IChangeableDataProvider"/> when its source data has changed.
    /// </summary>
    public class DataProviderSourceChangedEventArgs : EventArgs
    {
        public DataProviderSourceChangedEventArgs(DataProviderSourceChangedInfo changeInfo)
        {
            this.ChangeInfo = changeInfo;
        }

        public DataProviderSourceChangedInfo ChangeInfo { get; private set; }
    }
}
