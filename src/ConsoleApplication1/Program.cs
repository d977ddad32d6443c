/*
 * Builds a syntax tree for a fixed pattern and prints the tree and its followpos sets. It then
 * builds a DKA from the tree and prints its table, and asks for strings, answering with the result
 * of TestString, until standard input ends.
 */
using System;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main()
        {
            SyntaxTree root = new SyntaxTree();

            root.DisplayTree();
            Console.WriteLine();
            root.DisplayFollowpos();

            DKA dfa = new DKA(root);
            dfa.DisplayTable();


            // The loop runs until the process is stopped or standard input ends.
            while (true)
            {
                Console.WriteLine("Enter your string here:");
                string capture = Console.ReadLine();
                if (capture == null)
                    break;

                if (dfa.TestString(capture))
                {
                    Console.WriteLine("Success! Regular language contains your string!");
                }
                else
                    Console.WriteLine("Regular language doesn't contain your string:(");

                Console.WriteLine("\nPress ENTER...");
                // Pauses until Enter and discards the line; if input has ended here, the next
                // prompt's ReadLine returns null and stops the loop.
                Console.ReadLine();
            }
        }
    }
}
