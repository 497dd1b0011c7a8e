namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a level of a hierarchy.
	/// </summary>
	public interface ILevel : IOlapElement
	{
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		string Description { get; }

		/// <summary>
		/// Gets the depth.
		/// </summary>
		/// <value>The depth.</value>
		int Depth { get; }

		/// <summary>
		/// Gets the parent hierarchy.
		/// </summary>
		/// <value>The parent hierarchy.</value>
		IHierarchy ParentHierarchy { get; }

		/// <summary>
		/// Gets the members.
		/// </summary>
		/// <value>The members.</value>
		OlapElementCollection<IMember> Members { get; }
	}
}
