/*
 * Checks how WriteFoundPaths merges paths into a text file: the paths given come first, in their
 * order, followed by the earlier lines not among them, with each line written once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DownloadCenter.Model;
using Xunit;

namespace DownloadCenter.Tests
{
    public class WriteFoundPathsTests
    {
        [Fact]
        public void NewPathsComeFirstThenTheOldLinesWithNoLineTwice()
        {
            string txtPath = Path.Combine(Path.GetTempPath(), "Audit-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                new WriteFoundPaths("Audit.exe", txtPath, new List<string> { @"C:\A\Audit.exe", @"C:\C\Audit.exe" });
                Assert.Equal(new[] { @"C:\A\Audit.exe", @"C:\C\Audit.exe" }, File.ReadAllLines(txtPath));

                // Over a file holding C:\A and C:\C, this call gives D:\B, C:\A, C:\C, so C:\A
                // moves to its new place and is not repeated.
                new WriteFoundPaths("Audit.exe", txtPath, new List<string> { @"D:\B\Audit.exe", @"C:\A\Audit.exe" });
                Assert.Equal(new[] { @"D:\B\Audit.exe", @"C:\A\Audit.exe", @"C:\C\Audit.exe" }, File.ReadAllLines(txtPath));
            }
            finally
            {
                // The temp file is deleted even when an assertion fails.
                File.Delete(txtPath);
            }
        }
    }
}
