using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
	public class SimpleTree<T> : SimpleTreeNode<T>
	{
	}

	public class SimpleSubtree<T> : SimpleTreeNode<T>
	{
	}
	/// <summary>
	/// Specialty list class that inherits from List<SimpleTreeNode<T>>
	/// </summary>
	//imposes the Parent can only be assigned to a SimpleTreeNode<T>
	public class SimpleTreeNodeList<T> : List<SimpleTreeNode<T>>
	{
		/// <summary>
		/// Becomes the Parent of every node added through this list, so all siblings share one
		/// parent.
		/// </summary>
		public SimpleTreeNode<T> Parent;
		/// <summary>
		/// Constructor that takes the parent for the tree node collection
		/// </summary>
		public SimpleTreeNodeList(SimpleTreeNode<T> Parent)
		{
			//Set Parent
			this.Parent = Parent;
		}

		/// <summary>
		/// Add's a node to the collection
		/// </summary>
		/// <param name="Node">SimpleTreeNode<T> containing the value to add</param>
		public SimpleTreeNode<T> Add(SimpleTreeNode<T> Node)
		{
			//Add to list
			base.Add(Node);
			//Set its parent
			Node.Parent = this.Parent;
			// Returning the node lets callers keep adding children below it without a lookup.
			return Node;
		}

		/// <summary>
		/// Adds an item to the tree and returns the node added.
		/// </summary>
		/// <param name="Value">Value to add</param>
		/// <returns>SimpleTreeNode<T> containing the node that was added</returns>
		public SimpleTreeNode<T> Add(T Value)
		{
			//Create a tree node
			SimpleTreeNode<T> NewTreeNode = new SimpleTreeNode<T>(Parent) { Value = Value };

			//Return added SimpleTreeNode<T>
			return NewTreeNode;
		}

		/// <summary>
		/// Overrides the ToString method to provide a custom string consisting of the count.
		/// </summary>
		/// <returns>Output of Count property as string</returns>
		public override string ToString()
		{
			// For a node with three children this gives "Count=3".
			return "Count=" + this.Count.ToString();
		}

	}
}
