/*
 * Builds a fixed syntax tree for (b*(ab)*)(a|aa)# and works out nullable, firstpos and lastpos for
 * every node, plus followpos for each letter position, as used when turning a regular expression
 * into a DFA. The constructor first adds nodes top-down, numbering letters in the order they are
 * added. DefineFunctions then walks the tree bottom-up, replacing each operator's Data and filling
 * the followpos dictionary. The display methods only print these results, so they expect
 * construction to have finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConsoleApplication1
{
    /// <summary>
    /// Payload of one tree node: firstpos and lastpos hold position numbers, and nullable tells
    /// whether the subtree can match the empty string. Because it is a struct, a node's value is
    /// replaced whole, not edited in place.
    /// </summary>
    public struct Data
    {
        public string symbol;
        public List<int> firstpos, lastpos;
        public bool nullable;

        public Data(string symbol)
        {
            this.firstpos = new List<int>();
            this.lastpos = new List<int>();
            this.nullable = false;
            this.symbol = symbol;
        }
    }

    /// <summary>
    /// One followpos entry: the letter at a position and the positions that may come right after
    /// it.
    /// </summary>
    public struct Position
    {
        public string letter;
        public List<int> val;

        public Position(string letter)
        {
            this.letter = letter;
            this.val = new List<int>();
        }
    }

    public class SyntaxTree
    {
        /// <summary>
        /// Number of letters added so far; each new value becomes that letter's unique position.
        /// </summary>
        private int letter_count;
        public Dictionary<int, Position> followpos;

        public SimpleTreeNode<Data> Root { get; private set; }

        #region Construction

        public SyntaxTree()
        {
            Data data = new Data(".");
            letter_count = 0;

            Root = new SimpleTreeNode<Data>(data);

            // # is added before any other letter, so it gets position 1; then b=2, a=3, b=4, a=5,
            // a=6, a=7.
            SimpleTreeNode<Data> p = AddOperation(Root, ".");
            AddLetter(Root, "#");

            p = AddOperation(p, ".");
            p = AddOperation(p, "*");
            AddLetter(p, "b");
            // Parent steps back from the first * to its concatenation, so the second * becomes its
            // sibling.
            p = AddOperation(p.Parent, "*");
            p = AddOperation(p, ".");
            AddLetter(p, "a");
            AddLetter(p, "b");

            // Three Parent steps climb from the inner concatenation (a,b) through * and the lower
            // concatenation to the root's first child, making | that node's right operand.
            p = AddOperation(p.Parent.Parent.Parent, "|");
            AddLetter(p, "a");
            p = AddOperation(p, ".");
            AddLetter(p, "a");
            AddLetter(p, "a");

            // Must run last, because it reads the complete tree.
            followpos = DefineFunctions();
        }

        public void DisplayTree()
        {
            DisplaySubTree(Root, 0);
        }

        /// <summary>
        /// Writes one line per position, with the numbers run together and no separator; position 1
        /// (#) has no followers, so its line is empty.
        /// </summary>
        public void DisplayFollowpos()
        {
            foreach (var item in followpos)
            {
                foreach (var i in item.Value.val)
                {
                    Console.Write(i);
                }

                Console.WriteLine();
            }
        }

        /// <summary>
        /// A leaf's firstpos and lastpos hold only its own position, and a letter never matches the
        /// empty string.
        /// </summary>
        private SimpleTreeNode<Data> AddLetter(SimpleTreeNode<Data> pointer, string letter)
        {
            Data data = new Data(letter);
            letter_count += 1;

            data.lastpos.Add(letter_count);
            data.firstpos.Add(letter_count);
            data.nullable = false;

            return pointer.Children.Add(data);
        }

        /// <summary>
        /// The sets stay empty and nullable stays false until DefineFunctions replaces this Data.
        /// </summary>
        private SimpleTreeNode<Data> AddOperation(SimpleTreeNode<Data> pointer, string operation)
        {
            Data data = new Data(operation);
            return pointer.Children.Add(data);
        }

        /// <summary>
        /// Indents three spaces per depth level, leaving the root unindented, and prints firstpos,
        /// symbol and lastpos before recursing into the children in order.
        /// </summary>
        private void DisplaySubTree(SimpleTreeNode<Data> Subtree, int Level)
        {
            Level += 1;

            for (int i = 1; i < Level; i++)
            {
                Console.Write("   ");
            }

            foreach (int integer in Subtree.Value.firstpos)
            {
                Console.Write("{0} ", integer);
            }

            Console.Write("{0} ", Subtree.Value.symbol);

            foreach (int integer in Subtree.Value.lastpos)
            {
                Console.Write("{0} ", integer);
            }

            Console.WriteLine();

            foreach (var child in Subtree.Children)
            {
                DisplaySubTree(child, Level);
            }
        }
        #endregion

        #region Functions to followpos

        /// <summary>
        /// Relies on the traversal yielding each node's children before the node itself, so every
        /// leaf has its followpos entry and every child has its final sets when its parent is
        /// handled.
        /// </summary>
        private Dictionary<int, Position> DefineFunctions()
        {
            followpos = new Dictionary<int, Position>();

            foreach (var item in Root.GetEnumerable(TreeTraversalType.DepthFirst, TreeTraversalDirection.BottomUp))
            {
                Data data = new Data(item.Value.symbol);

                switch (item.Value.symbol)
                {
                    case "|":
                        data.symbol = "|";
                        // Union of both sides; each leaf has a distinct position, so the lists
                        // cannot hold duplicates.
                        data.nullable = item.Children.First().Value.nullable || item.Children.Last().Value.nullable;
                        item.Children.ForEach(n => data.firstpos = data.firstpos.Concat(n.Value.firstpos).ToList());
                        item.Children.ForEach(n => data.lastpos = data.lastpos.Concat(n.Value.lastpos).ToList());
                        item.Value = data;
                        break;

                    case ".":
                        data.symbol = ".";
                        data.nullable = item.Children.First().Value.nullable && item.Children.Last().Value.nullable;

                        // The right side's firstpos joins only when the left side can match empty;
                        // otherwise the parent shares the child's list object.
                        if (item.Children.First().Value.nullable)
                            item.Children.ForEach(n => data.firstpos = data.firstpos.Concat(n.Value.firstpos).ToList());
                        else
                            data.firstpos = item.Children.First().Value.firstpos;

                        if (item.Children.Last().Value.nullable)
                            item.Children.ForEach(n => data.lastpos = data.lastpos.Concat(n.Value.lastpos).ToList());
                        else
                            data.lastpos = item.Children.Last().Value.lastpos;
                            
                        item.Value = data;

                        // Any position that can end the left operand may be followed by any that
                        // starts the right one; for example, a=3 and b=4 put 4 into followpos[3].
                        foreach (var integer in item.Children.First().Value.lastpos)
                        {
                            foreach (var integer2 in item.Children.Last().Value.firstpos)
                            {
                                if (!followpos[integer].val.Contains(integer2))
                                    followpos[integer].val.Add(integer2);
                            }
                        }

                        break;

                    case "*":
                        data.symbol = "*";
                        data.lastpos = item.Children.First().Value.lastpos;
                        data.firstpos = item.Children.First().Value.firstpos;
                        data.nullable = true;
                        item.Value = data;

                        // The loop back: each last position of the body may be followed by each
                        // first one, so b* puts 2 into followpos[2] and (ab)* puts 3 into
                        // followpos[4].
                        foreach (var integer in item.Children.First().Value.lastpos)
                        {
                            foreach (var integer2 in item.Children.First().Value.firstpos)
                            {
                                if (!followpos[integer].val.Contains(integer2))
                                    followpos[integer].val.Add(integer2);
                            }
                        }
                        break;

                    default:
                        // Leaves keep the Data set by AddLetter; only a followpos entry is
                        // created, keyed by the leaf's single position.
                        Position pos = new Position(item.Value.symbol);
                        followpos.Add(item.Value.firstpos.First(), pos);
                        break;
                }
            }

            return followpos;
        }
        #endregion

        /// <summary>
        /// Reverses the string one UTF-16 char at a time.
        /// </summary>
        public static string ReverseString(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }
    }

}
