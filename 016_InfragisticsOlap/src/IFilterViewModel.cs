using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents a filter items for a specified hierarchy. 
	/// </summary>
	public interface IFilterViewModel : IAreaItemViewModel, INotifyPropertyChanged
	{
		/// <summary>
		/// Loads filter members for specified hierarchy.
		/// </summary>
		void LoadFilterMembersAsync();

		/// <summary>
		/// Occurs when load filter members is completed.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

		/// <summary>
		/// Gets the filter members.
		/// </summary>
		/// <value>The filter members.</value>
		ReadOnlyObservableCollection<IFilterMember> FilterMembers { get; }

		/// <summary>
		/// Gets the data provider.
		/// </summary>
		IDataProvider DataProvider { get; }

		/// <summary>
		/// Gets the hierarchy.
		/// </summary>
		IHierarchy Hierarchy { get; }

		/// <summary>
		/// Gets or sets a value indicating whether [parent in front].
		/// </summary>
		/// <value><c>true</c> if [parent in front]; otherwise, <c>false</c>.</value>
		bool ParentInFront { get; set; }

		/// <summary>
		/// Gets a value indicating whether is loading members.
		/// </summary>
		/// <value><c>true</c> if is loading members; otherwise, <c>false</c>.</value>
		bool IsLoadingMembers { get; }
	}
}
