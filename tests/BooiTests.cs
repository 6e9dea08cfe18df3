/*
 * Tests the booi entry point by feeding it a script from a temporary file or from standard input
 * and capturing what it prints. Each test checks the exit code, the standard output or the error
 * text.
 */
using System;
using System.IO;
using Xunit;

namespace booi.Tests
{
    public class BooiTests
    {
        /// <summary>
        /// Swaps the console streams for in-memory ones and calls Main. The finally block restores
        /// the real streams even if Main throws, so later tests keep a working console.
        /// </summary>
        private static int Run(string stdin, string[] argv, out string output, out string errors)
        {
            StringWriter outWriter = new StringWriter();
            StringWriter errorWriter = new StringWriter();
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            TextWriter oldError = Console.Error;
            Console.SetIn(new StringReader(stdin));
            Console.SetOut(outWriter);
            Console.SetError(errorWriter);
            try
            {
                return BooiModule.Main(argv);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                output = outWriter.ToString();
                errors = errorWriter.ToString();
            }
        }

        [Fact]
        public void ScriptFileComputesFromItsArguments()
        {
            string script = Path.GetTempFileName();
            // The script's argv starts after the script path, so the arguments "3" and "4" give
            // "sum: 7".
            File.WriteAllText(script, "a = int.Parse(argv[0])\nb = int.Parse(argv[1])\nprint \"sum: ${a + b}\"\n");
            string output, errors;
            Assert.Equal(0, Run("", new[] { script, "3", "4" }, out output, out errors));
            Assert.Equal("sum: 7", output.Trim());
        }

        [Fact]
        public void ScriptOnStandardInputRunsWithDashOrNoFile()
        {
            string output, errors;
            Assert.Equal(0, Run("print 6*7\n", new[] { "-" }, out output, out errors));
            Assert.Equal("42", output.Trim());
            // With no file argument the script is read from stdin, and argv is empty.
            Assert.Equal(0, Run("print argv.Length\n", new string[0], out output, out errors));
            Assert.Equal("0", output.Trim());
        }

        [Fact]
        public void SyntaxErrorIsReportedAndNothingRuns()
        {
            string output, errors;
            Assert.NotEqual(0, Run("print \"before\"\nprint (1 +\n", new[] { "-" }, out output, out errors));
            Assert.Equal("", output);
            Assert.Contains("-(2,", errors);
        }
    }
}
