using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Infragistics.Olap.Data
{
	///<summary>
	/// Represents a member that can be a filter for a specified hierarchy.
	///</summary>
	public interface IFilterMember : IOlapElement, INotifyPropertyChanged
	{
		/// <summary>
		/// Gets the member which is associated with particular <see cref="IFilterMember" />.
		/// </summary>
		/// <value>The member.</value>
		IMember Member { get; }

		/// <summary>
		/// Gets the filter members.
		/// </summary>
		/// <value>The children.</value>
		ReadOnlyObservableCollection<IFilterMember> FilterMembers { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is expanded.
		/// </summary>
		/// <value><c>true</c> if this instance is expanded; otherwise, <c>false</c>.</value>
		bool IsExpanded { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether is selected.
		/// </summary>
		/// <value>
		/// A value of "true" means that this member is selected.
		/// A value of "false" means that this member is not selected.
		/// A value of Nullable means that some of it's 'children' are selected.</value>
		bool? IsSelected { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is loaded.
		/// </summary>
		/// <value><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</value>
		bool IsLoaded { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance has children.
		/// </summary>
		/// <value><c>true</c> if this instance has children; otherwise, <c>false</c>.</value>
		bool HasChildren { get; }

		///<summary>
		///Gets the parent member.
		///</summary>
		///<value>The parent member.</value>
		IFilterMember ParentMember { get; }

		/// <summary>
		/// Gets the filter view model.
		/// </summary>
		/// <value>The filter view model.</value>
		IFilterViewModel FilterViewModel { get; }

		/// <summary>
		/// Adds the filter members.
		/// </summary>
		/// <param name="filterMembers">The filter members.</param>
		void AddFilterMembers(ObservableCollection<IFilterMember> filterMembers);

		/// <summary>
		/// Clears the filter members.
		/// </summary>
		void ClearFilterMembers();
	}
}
