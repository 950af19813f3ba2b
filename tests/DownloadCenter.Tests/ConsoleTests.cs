/*
 * Checks that both console loggers, DownloadCenter.Console and DownloadCenter.Class.Console, treat
 * braces as plain text rather than as format placeholders, by capturing Console.Out in a
 * StringWriter.
 */
using System;
using System.IO;
using Xunit;

namespace DownloadCenter.Tests
{
    public class ConsoleTests
    {
        [Fact]
        public void LinesWithBracesAreWrittenWholeWithTheTextThatFollows()
        {
            // The real writer is kept so the finally block can put it back even if a call throws;
            // otherwise later tests would write into this StringWriter.
            TextWriter console = System.Console.Out;
            StringWriter output = new StringWriter();
            System.Console.SetOut(output);
            try
            {
                DownloadCenter.Console.WriteLog(@"Copying C:\{Audit}");
                DownloadCenter.Console.WriteLog("Error setting default install path", "{0} is missing");
                DownloadCenter.Console.WriteLine("Error ", "{1}");
                DownloadCenter.Class.Console.WriteLog("Installing {Audit}");
                DownloadCenter.Class.Console.WriteLog(new IOException("Could not find {Audit}"));
                DownloadCenter.Class.Console.WriteLine("Copy {0} failed");
            }
            finally
            {
                System.Console.SetOut(console);
            }

            string text = output.ToString();
            // Each message is matched after a space because whatever comes before it on the line
            // is not checked; the two-argument forms are expected to join their texts with nothing
            // between them.
            Assert.Contains(@" Copying C:\{Audit}", text);
            Assert.Contains(" Error setting default install path{0} is missing", text);
            Assert.Contains(" Error {1}", text);
            Assert.Contains(" Installing {Audit}", text);
            Assert.Contains(" Could not find {Audit}", text);
            Assert.Contains(" Copy {0} failed", text);
        }
    }
}
