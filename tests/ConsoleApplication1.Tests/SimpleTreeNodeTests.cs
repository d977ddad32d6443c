/*
 * Checks that Children.Add appends either a value or a ready node in order, sets the new child's
 * Parent to the owner, and returns that child. Also checks that GetEnumerable yields every node of
 * a small tree in the order each traversal type and direction gives.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ConsoleApplication1.Tests
{
    public class SimpleTreeNodeTests
    {
        [Fact]
        public void ChildrenAddHangsTheNodeUnderItsOwner()
        {
            SimpleTreeNode<string> root = new SimpleTreeNode<string>("r");
            SimpleTreeNode<string> byValue = root.Children.Add("a");
            SimpleTreeNode<string> byNode = root.Children.Add(new SimpleTreeNode<string>("b"));

            Assert.Equal(new[] { byValue, byNode }, root.Children);
            Assert.Same(root, byValue.Parent);
            Assert.Same(root, byNode.Parent);
            Assert.Equal("a", byValue.Value);
            Assert.Equal("Count=2", root.Children.ToString());
        }

        [Theory]
        [InlineData(TreeTraversalType.DepthFirst, TreeTraversalDirection.TopDown, "racbd")]
        [InlineData(TreeTraversalType.DepthFirst, TreeTraversalDirection.BottomUp, "cadbr")]
        [InlineData(TreeTraversalType.BreadthFirst, TreeTraversalDirection.TopDown, "rabcd")]
        [InlineData(TreeTraversalType.BreadthFirst, TreeTraversalDirection.BottomUp, "cdabr")]
        public void GetEnumerableVisitsEveryNodeInTheNamedOrder(TreeTraversalType type, TreeTraversalDirection direction, string expected)
        {
            SimpleTreeNode<string> root = new SimpleTreeNode<string>("r");
            // Add returns the new child, so chaining hangs c under a and d under b.
            root.Children.Add("a").Children.Add("c");
            root.Children.Add("b").Children.Add("d");

            // Breadth-first bottom-up reverses the order of the levels but not the order within a
            // level, so the result is "cdabr" and not "dcbar".
            Assert.Equal(expected, string.Concat(root.GetEnumerable(type, direction).Select(node => node.Value)));
        }
    }
}
