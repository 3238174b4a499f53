using System;
using System.IO;
using Xunit;

// The engine stand-in keeps its clock, held keys, display and console as static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Robo.Tests
{
    static class TestSupport
    {
        /// <summary>
        /// Runs the action and returns what it wrote to the console and its error stream.
        /// </summary>
        public static string CaptureConsole(Action inAction)
        {
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            Console.SetError(writer);
            try { inAction(); }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetError(oldError);
            }
            return writer.ToString();
        }
    }
}
