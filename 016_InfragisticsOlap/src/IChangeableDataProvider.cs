using System;

namespace Infragistics.Olap
{
	/// <summary>
	/// Describes and interface for changeable data source provider.
	/// </summary>
	public interface IChangeableDataProvider
	{
		///<summary>
		///Occurs when the data source changes for the provider.
		///</summary>
		event EventHandler<DataProviderSourceChangedEventArgs> DataProviderSourceChanged;
	}
}
