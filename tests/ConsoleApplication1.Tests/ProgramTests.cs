/*
 * Pins the exact console output of a fresh SyntaxTree and of the DKA built from it, checks which
 * strings TestString accepts, and runs the built program as a child process to check its prompt
 * loop. Capture swaps Console.Out for a StringWriter around each print call. Lines builds the
 * expected text with Environment.NewLine, so the comparisons hold on any platform.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ConsoleApplication1;
using Xunit;

namespace ConsoleApplication1.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Built once for the class and shared by the table test and every TestString case.
        /// </summary>
        private static readonly DKA dfa = new DKA(new SyntaxTree());

        /// <summary>
        /// Restores the saved writer in finally, so a throwing print cannot leave later tests
        /// writing into a discarded StringWriter.
        /// </summary>
        private static string Capture(Action print)
        {
            TextWriter saved = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                print();
            }
            finally
            {
                Console.SetOut(saved);
            }
            return writer.ToString();
        }

        /// <summary>
        /// Appends one more newline after the join because every printed line ends with one; for
        /// example Lines("a", "") gives "a", then NL, then NL.
        /// </summary>
        private static string Lines(params string[] lines)
        {
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        [Fact]
        public void DisplayTreePrintsEveryNodeWithFirstposAndLastpos()
        {
            SyntaxTree tree = new SyntaxTree();
            Assert.Equal(Lines(
                "2 3 5 6 . 1 ",
                "   2 3 5 6 . 5 7 ",
                "      2 3 . 2 4 ",
                "         2 * 2 ",
                "            2 b 2 ",
                "         3 * 4 ",
                "            3 . 4 ",
                "               3 a 3 ",
                "               4 b 4 ",
                "      5 6 | 5 7 ",
                "         5 a 5 ",
                "         6 . 7 ",
                "            6 a 6 ",
                "            7 a 7 ",
                "   1 # 1 "), Capture(tree.DisplayTree));
        }

        [Fact]
        public void DisplayFollowposPrintsALinePerPosition()
        {
            // The final empty string is the line for a position whose followpos set is empty.
            Assert.Equal(Lines("2356", "4", "356", "1", "7", "1", ""), Capture(new SyntaxTree().DisplayFollowpos));
        }

        [Fact]
        public void DisplayTableShowsFourStatesFromTheStartState()
        {
            Assert.Equal(Lines(
                "node: 2 3 5 6 ",
                "go by b to state 2 3 5 6 ",
                "go by a to state 1 4 7 ",
                "node: 1 4 7 ",
                "go by b to state 3 5 6 ",
                "go by a to state 1 ",
                "node: 3 5 6 ",
                "go by a to state 1 4 7 ",
                "node: 1 "), Capture(dfa.DisplayTable));
            // Of the four states, only "1 4 7" and "1" are ending. Their keys are joined with
            // spaces, so they compare against the same sets that DisplayTable prints.
            Assert.Equal(new[] { "1 4 7", "1" },
                dfa.table.Where(node => node.Value.ending).Select(node => string.Join(" ", node.Key)));
        }

        [Theory]
        [InlineData("aba", true)]
        [InlineData("bbabaa", true)]
        [InlineData("", false)]
        [InlineData("ab", false)]
        [InlineData("aaa", false)]
        [InlineData("c", false)]
        public void TestStringAcceptsOnlyTheLanguage(string text, bool expected)
        {
            // Covers accepted strings of different lengths, the empty string, near misses, and
            // "c", a character that no transition in the table uses.
            Assert.Equal(expected, dfa.TestString(text));
        }

        [Fact]
        public void ReverseStringReversesTheCharacters()
        {
            Assert.Equal("cba", SyntaxTree.ReverseString("abc"));
        }

        [Fact]
        public void ProgramAnswersEachTypedStringAndEndsWithItsInput()
        {
            // Runs the test assembly's copy of the program through dotnet. The quotes keep a path
            // with spaces as one argument.
            string dll = typeof(SyntaxTree).Assembly.Location;
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process program = Process.Start(start))
            {
                // Types "a" and "b", each followed by an Enter for the "Press ENTER..." pause.
                // Closing stdin then leaves the third prompt unanswered, which is why the expected
                // output ends there.
                program.StandardInput.Write("a\n\nb\n\n");
                program.StandardInput.Close();
                // Reads all output before WaitForExit, so the child cannot block on a full output
                // pipe.
                List<string> output = program.StandardOutput.ReadToEnd().Split('\n').ToList();
                program.WaitForExit();

                Assert.Equal(0, program.ExitCode);

                Assert.Equal("2 3 5 6 . 1 ", output.First());
                // Skipping past the last table line, "node: 1 ", leaves only the dialogue. The
                // trailing empty element comes from splitting after the final newline.
                Assert.Equal(new[] {
                    "Enter your string here:",
                    "Success! Regular language contains your string!",
                    "",
                    "Press ENTER...",
                    "Enter your string here:",
                    "Regular language doesn't contain your string:(",
                    "",
                    "Press ENTER...",
                    "Enter your string here:",
                    "" }, output.Skip(output.IndexOf("node: 1 ") + 1));
            }
        }
    }
}
