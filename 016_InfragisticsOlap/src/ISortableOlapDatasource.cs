using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Provides an interface to the supporting sorting methods.
	/// </summary>
	public interface ISortableOlapDatasource
	{
		/// <summary>
		/// Gets the sort descriptors collection.
		/// </summary>
		/// <value>The sort descriptors.</value>
		SortDescriptionCollection SortDescriptors { get; }

		/// <summary>
		/// Sorts the data.
		/// </summary>
		/// <param name="sortedTuple">The sorted tuple.</param>
		/// <param name="sortDirection">The sort direction.</param>
		/// <param name="removeExistingSortings">Determines whether the existing sortings should be removed.</param>
		void Sort(ITuple sortedTuple, SortDirection sortDirection, bool removeExistingSortings);

		/// <summary>
		/// Switches the member sort direction.
		/// </summary>
		/// <param name="member">The member.</param>
		void SwitchMemberSortDirection(IMember member);
	}
}
