/*
 * Exercises RestoreHelper's handling of restore-point licences in a temp folder that Dispose
 * removes. xUnit builds a new instance for each test, so each test gets its own folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using DownloadCenter.Model;
using Xunit;

namespace DownloadCenter.Tests
{
    public sealed class RestoreHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DownloadCenterRestore-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ARestorePointMadeHereHasTheLicenseFileButIsRefused()
        {
            string zipFolder = Path.Combine(folder, "Temp");
            Directory.CreateDirectory(zipFolder);
            File.WriteAllText(Path.Combine(zipFolder, "old.zip"), "left from before");

            Assert.True(RestoreHelper.ClearAndCreateTempZipFolder(zipFolder, null));

            Assert.Equal(new[] { Path.Combine(zipFolder, "license.csv") }, Directory.GetFiles(zipFolder));
            Assert.Contains("License Type,?", File.ReadAllLines(Path.Combine(zipFolder, "license.csv")));

            string restorePoint = Path.Combine(folder, "point.zip");
            // Zipping the folder puts license.csv at the root of the restore point. The presence
            // check finds it, yet the point is not counted as having a valid licence.
            ZipFile.CreateFromDirectory(zipFolder, restorePoint);
            Assert.True(RestoreHelper.LicenseFilePresentInRestorePoint(restorePoint));
            Assert.False(RestoreHelper.RestorePointHasValidLicense(restorePoint));
        }

        [Fact]
        public void ARestorePointWithoutLicenseFileOrThatDoesNotExistFails()
        {
            string content = Path.Combine(folder, "content");
            Directory.CreateDirectory(content);
            File.WriteAllText(Path.Combine(content, "Audit.exe"), "program");
            string restorePoint = Path.Combine(folder, "outdated.zip");
            ZipFile.CreateFromDirectory(content, restorePoint);

            // A zip without license.csv and a path that does not exist both give false rather than
            // throwing.
            Assert.False(RestoreHelper.LicenseFilePresentInRestorePoint(restorePoint));
            Assert.False(RestoreHelper.RestorePointHasValidLicense(restorePoint));

            string missing = Path.Combine(folder, "missing.zip");
            Assert.False(RestoreHelper.LicenseFilePresentInRestorePoint(missing));
            Assert.False(RestoreHelper.RestorePointHasValidLicense(missing));
        }
    }
}
