/*
 * Enumerations naming the direction and order of a tree traversal.
 */
namespace System.Collections.Generic
{
    public enum TreeTraversalDirection { TopDown, BottomUp }
    public enum TreeTraversalType { DepthFirst, BreadthFirst }


}
