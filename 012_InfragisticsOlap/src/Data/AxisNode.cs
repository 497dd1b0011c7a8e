using System.Collections.Generic;

namespace Infragistics.Olap.Data
{
	public class AxisNode : IAxisNode
	{
		public AxisNode()
		{
			Children = new List<IAxisNode>();
		}

		public IAxisNode ParentNode { get; private set; }
		public IList<IAxisNode> Children { get; private set; }
		public IMember Member { get; set; }
		public int TupleIndex { get; set; }

		/// <summary>
		/// The node is detached from its old parent first, so it is never in two child lists.
		/// postOrder inserts at the front, which reverses the order of repeated calls. A non-null
		/// parentNode is required unless it equals the current parent.
		/// </summary>
		public void SetParent(IAxisNode parentNode, bool postOrder)
		{
			if (ParentNode != parentNode)
			{
				// Remove node from the parent node current children
				if (ParentNode != null)
				{
					(ParentNode.Children).Remove(this);
				}

				// Assign new parent to the node
				ParentNode = parentNode;

				// Add node to the parent node children
				if (postOrder)
				{
					ParentNode.Children.Insert(0, this);
				}
				else
				{
					ParentNode.Children.Add(this);
				}
			}
		}
	}
}
