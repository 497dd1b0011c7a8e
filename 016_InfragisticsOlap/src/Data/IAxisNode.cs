using System.Collections.Generic;

namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Contains information about a member that will serve as a row or column header in a pivot grid.
	/// </summary>
	public interface IAxisNode
	{
		/// <summary>
		/// Gets the parent node, which can be a <see cref="IAxisNode"/> or a Total.
		/// </summary>
		/// <value>The parent node.</value>
		IAxisNode ParentNode { get; }

		/// <summary>
		/// Gets children of node.
		/// </summary>
		/// <value>The children.</value>
		IList<IAxisNode> Children { get; }

		/// <summary>
		/// Gets or sets the member.
		/// </summary>
		/// <value>The member.</value>
		IMember Member { get; set; }

		/// <summary>
		/// Gets or sets the index of the tuple.
		/// </summary>
		/// <value>The index of the tuple.</value>
		int TupleIndex { get; set; }

		/// <summary>
		/// Sets the parent.
		/// </summary>
		/// <param name="parentNode">The parent node.</param>
		/// <param name="postOrder">if set to <c>true</c> [post order].</param>
		void SetParent(IAxisNode parentNode, bool postOrder);
	}
}
