/*
 * Turns a syntax tree's followpos positions into a deterministic automaton by subset construction,
 * then runs strings through it. The constructor collects every position's letter, builds the
 * transition table from the root's firstpos set, and marks as accepting each state whose set
 * contains position 1. States are keyed by sorted position lists, so content lookups go through
 * CompareLists instead of the dictionary's reference-based key matching. TestString walks the
 * finished table one character at a time.
 */
using System; 
using System.Collections.Generic;
using System.Linq;

namespace ConsoleApplication1
{
    class DKA
    {
        public class State
        {
            public bool ending;
            public bool marked;
            /// <summary>
            /// Maps a letter to the sorted position set it leads to; letters with an empty target
            /// set get no entry.
            /// </summary>
            public Dictionary<string, List<int>> function;
            public State()
            {
            }
            public State(State s)
            {
                this.ending = s.ending;
                this.marked = s.marked;
                if (s.function == null) {
                    this.function = new Dictionary<string, List<int>>();
                }
                else
                {
                    // Copies the entries into a new dictionary, but the target lists stay shared
                    // with the source state.
                    this.function = new Dictionary<string, List<int>>(s.function);
                }
            }
        }

        KeyValuePair<List<int>, State> starting_state;
        /// <summary>
        /// Keys are List&lt;int&gt; objects matched by reference, so two equal sets would be
        /// separate keys; Gen_Table checks with CompareLists before adding.
        /// </summary>
        public Dictionary<List<int>, State> table
        {
            get;
            private set;
        }
        private List<string> Alfabet; 
        public DKA(SyntaxTree root_of_syntax_tree)
        {
            Alfabet = Gen_Alfabet(root_of_syntax_tree.followpos);
            table = Gen_Table(root_of_syntax_tree);
            Define_Ending_States(); 
        }

        private List<string> Gen_Alfabet(Dictionary<int, Position> followpos)
        {
            List<string> Alfabet = new List<string>();
            foreach(Position myval in followpos.Values)
            {
                if(!Alfabet.Contains(myval.letter))
                    Alfabet.Add(myval.letter); 
            }
            return Alfabet; 
        }

        private Dictionary<List<int>, State> Gen_Table(SyntaxTree root)
        {
            table = new Dictionary<List<int>, State>();
            State s = new State();  
            // The start key is the root's firstpos list itself, so the Sort below reorders that
            // list in place.
            table.Add(root.Root.Value.firstpos, s);
            table.First().Key.Sort(); 
            while (table.Any(node => node.Value.marked == false))
            {
                var to_mark = table.Where(node => node.Value.marked == false).First();
                State to_mark_s = new State(to_mark.Value); 
                to_mark_s.marked = true;
                foreach (string sign in Alfabet)
                {
                    List<int> Qs = new List<int>();
                    // The target set is the union of followpos of each position here labelled with
                    // the current letter; e.g. key [1,2], position 1 on "a" following to {3},
                    // position 2 on "b" gives Qs = [3] for "a".
                    foreach (int node in to_mark.Key.ToArray()) 
                    {
                        if (root.followpos[node].letter == sign)
                        {
                            foreach (int follow in root.followpos[node].val.ToArray())
                            {
                                if (!Qs.Contains(follow))
                                {
                                    Qs.Add(follow); 
                                }
                            }
                        }
                    }
                    if (Qs.Count != 0)
                    {
                        // Sorting lets CompareLists match sets element by element.
                        Qs.Sort(); 
                        bool add = true; 
                        foreach (List<int> key in table.Keys)
                        {
                            if (CompareLists(key, Qs))
                            {
                                add = false;
                                break; 
                            }
                        }
                        if (add)
                        {
                            State Qs_state = new State();
                            Qs_state.marked = false;
                            table.Add(Qs, Qs_state); 
                        }
                        // Stores Qs even when an equal key already exists, so TestString must find
                        // targets by content.
                        to_mark_s.function.Add(sign, Qs); 
                    }
                    // Replaces the entry with the marked copy; without it the state stays unmarked
                    // and the loop never ends.
                    table[to_mark.Key] = to_mark_s; 
                }
            }
            starting_state = table.First();
            return table;
        }

        private void Define_Ending_States()
        {
            foreach (KeyValuePair<List<int>, State> node in table)
            {
                // A state accepts when its position set includes position 1.
                if (node.Key.Contains(1))
                {
                    table[node.Key].ending = true;  
                }
            }
        }

        public void DisplayTable()
        {
            foreach (KeyValuePair<List<int>, State> node in table)
            {
                Console.Write("node: ");
                foreach (int i in node.Key)
                {
                    Console.Write("{0} ", i);
                }
                Console.WriteLine("");
                foreach (KeyValuePair<string, List<int>> state in node.Value.function)
                {
                    Console.Write("go by {0} to state ", state.Key);
                    foreach (int i in state.Value)
                    {
                        Console.Write("{0} ", i);
                    }
                    Console.WriteLine("");
                }
            } 
        }

        /// <summary>
        /// Equal only with the same length and the same value at each index, so order matters:
        /// [1,3] and [3,1] differ.
        /// </summary>
        private bool CompareLists(List<int> l1, List<int> l2)
        {
            if (l1.Count == l2.Count)
            {
                for(int i = 0; i< l1.Count; i++)
                {
                    if(l1[i] != l2[i])
                    {
                        return false; 
                    }
                }
                return true; 
            }
            else
            {
                return false; 
            }
        }
        public bool TestString(string text)
        {

            // Works on a copy so the start state in table is untouched; for empty text the result
            // is whether the start state accepts.
            State tester = new State(starting_state.Value);
            string sign; 
            foreach (char letter in text)
            {
                sign = letter.ToString(); 
                try
                {
                    // A letter without a transition throws KeyNotFoundException here, which the
                    // catch turns into rejection.
                    List<int> next = tester.function[sign];
                    foreach (KeyValuePair<List<int>, State> posibility in table)
                    {
                        if (CompareLists(next, posibility.Key))
                        {
                            tester = posibility.Value;
                            break;
                        } 
                    }
                }
                catch
                {
                    return false; 
                }
            }
            return tester.ending; 
        }
    }
}
