/*
 * Pins how InstallerVersionNumbers parses version strings, compares them part by part, and sorts.
 */
using System.Collections.Generic;
using System.Linq;
using DownloadCenter.Model;
using Xunit;

namespace DownloadCenter.Tests
{
    public class InstallerVersionNumbersTests
    {
        /// <summary>
        /// Shorter versions are padded with zero parts, and text that is not a version, such as
        /// "Not Installed", reads as 0.0.0.0.
        /// </summary>
        [Theory]
        [InlineData("5.1", "5.1.0.0")]
        [InlineData("10.12", "10.12.0.0")]
        [InlineData("5.1.2", "5.1.2.0")]
        [InlineData("5.1.2.3", "5.1.2.3")]
        [InlineData("Not Installed", "0.0.0.0")]
        public void ParsesTwoThreeAndFourPartVersions(string version, string parsed)
        {
            Assert.Equal(parsed, new InstallerVersionNumbers(version).ToString());
        }

        [Theory]
        [InlineData("2.0.0.0", "1.9.9.9")]
        [InlineData("1.2.0.0", "1.1.9.9")]
        [InlineData("1.1.2.0", "1.1.1.9")]
        [InlineData("1.1.1.2", "1.1.1.1")]
        public void TheFirstPartThatDiffersDecides(string newer, string older)
        {
            InstallerVersionNumbers newVersion = new InstallerVersionNumbers(newer);
            InstallerVersionNumbers oldVersion = new InstallerVersionNumbers(older);

            Assert.True(newVersion.IsGreaterThan(oldVersion));
            Assert.False(oldVersion.IsGreaterThan(newVersion));
            Assert.True(oldVersion.IsLessThan(newVersion));
            Assert.False(newVersion.IsLessThan(oldVersion));
            // An equal version is neither greater nor less.
            Assert.False(newVersion.IsGreaterThan(new InstallerVersionNumbers(newer)));
            Assert.False(newVersion.IsLessThan(new InstallerVersionNumbers(newer)));
        }

        [Fact]
        public void SortingPutsTheNewestFirst()
        {
            List<InstallerVersionNumbers> versions = new[] { "1.0.0.0", "2.0.5.0", "2.0.4.9", "2.1.0.0", "2.0.5.1" }
                .Select(v => new InstallerVersionNumbers(v)).ToList();

            versions.Sort();

            Assert.Equal(new[] { "2.1.0.0", "2.0.5.1", "2.0.5.0", "2.0.4.9", "1.0.0.0" }, versions.Select(v => v.ToString()));
        }
    }
}
