using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
	/// <summary>
	/// A node of a simple tree: a value, its parent and its children.
	/// </summary>
	public class SimpleTreeNode<T>
	{
		/// <summary>
		/// Value held by the node
		/// </summary>
		public T Value { get; set; }
		/// <summary>
		/// Node this one hangs from; null for a root
		/// </summary>
		public SimpleTreeNode<T> Parent { get; set; }
		/// <summary>
		/// Children of the node, in the order they were added
		/// </summary>
		public SimpleTreeNodeList<T> Children { get; private set; }

		/// <summary>
		/// Constructor for a root node with no value
		/// </summary>
		public SimpleTreeNode()
		{
			Children = new SimpleTreeNodeList<T>(this);
		}

		/// <summary>
		/// Constructor for a root node that holds a value
		/// </summary>
		public SimpleTreeNode(T Value) : this()
		{
			this.Value = Value;
		}

		/// <summary>
		/// Constructor that adds the new node to the children of its parent
		/// </summary>
		public SimpleTreeNode(SimpleTreeNode<T> Parent) : this()
		{
			//Adding sets Parent as well
			Parent.Children.Add(this);
		}

		/// <summary>
		/// Enumerates this node and every node below it, once each.
		/// </summary>
		/// <param name="TraversalType">DepthFirst walks branch by branch, BreadthFirst level by level</param>
		/// <param name="TraversalDirection">TopDown gives parents before children, BottomUp children before parents</param>
		public IEnumerable<SimpleTreeNode<T>> GetEnumerable(TreeTraversalType TraversalType, TreeTraversalDirection TraversalDirection)
		{
			if (TraversalType == TreeTraversalType.DepthFirst)
				return DepthFirst(TraversalDirection);

			//Collect the levels from this node down
			List<List<SimpleTreeNode<T>>> Levels = new List<List<SimpleTreeNode<T>>>();
			for (List<SimpleTreeNode<T>> Level = new List<SimpleTreeNode<T>> { this }; Level.Count > 0; Level = Level.SelectMany(Node => Node.Children).ToList())
				Levels.Add(Level);

			if (TraversalDirection == TreeTraversalDirection.BottomUp)
				Levels.Reverse();

			return Levels.SelectMany(Level => Level);
		}

		private IEnumerable<SimpleTreeNode<T>> DepthFirst(TreeTraversalDirection TraversalDirection)
		{
			if (TraversalDirection == TreeTraversalDirection.TopDown)
				yield return this;

			foreach (SimpleTreeNode<T> Child in Children)
				foreach (SimpleTreeNode<T> Node in Child.DepthFirst(TraversalDirection))
					yield return Node;

			if (TraversalDirection == TreeTraversalDirection.BottomUp)
				yield return this;
		}
	}
}
