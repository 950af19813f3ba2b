using System;
using System.ComponentModel;
using System.IO;
using DownloadCenter.Model;
using Xunit;

namespace DownloadCenter.Tests
{
    /// <summary>
    /// Uploads through the SharePoint stand-in, whose site is a folder under the system temp folder.
    /// </summary>
    public sealed class SharePointUploaderTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DownloadCenterUpload-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder where the stub maps host company.sharepoint.example, site path
        /// /sites/DownLoadCenter and its Documents library, which is stored as Shared Documents.
        /// </summary>
        private readonly string uploads = Path.Combine(Path.GetTempPath(), "SharePoint", "company.sharepoint.example", "sites", "DownLoadCenter", "Shared Documents", "Download Center Uploads");

        public void Dispose()
        {
            // Only files whose names start with this test's unique folder name are removed, so
            // other files in the shared uploads folder stay; the wildcard leaves room for anything
            // the uploader adds to the name.
            foreach (string file in Directory.GetFiles(uploads, Path.GetFileName(folder) + "*"))
            {
                File.Delete(file);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ARestorePointUploadedEitherWayIsDeletedAgain()
        {
            Directory.CreateDirectory(uploads);
            Directory.CreateDirectory(folder);
            string location = Path.Combine(folder, Path.GetFileName(folder) + ".zip");
            File.WriteAllBytes(location, new byte[4096]);
            RestorePoints point = new RestorePoints(location, Path.GetFileNameWithoutExtension(location));
            string uploaded = Path.GetFileName(folder) + "*";

            // The BackgroundWorker is new and is never run.
            SharePointUploader.UploadFileToSharePointWithFeedBack(point, new BackgroundWorker());
            // Single means exactly one matching file, so the second upload also checks that
            // DeleteData really removed the first.
            Assert.Single(Directory.GetFiles(uploads, uploaded));
            SharePointUploader.DeleteData(point);
            Assert.Empty(Directory.GetFiles(uploads, uploaded));

            SharePointUploader.UploadFileToSharepoint("Audit", point);
            Assert.Single(Directory.GetFiles(uploads, uploaded));
            SharePointUploader.DeleteData(point);
            Assert.Empty(Directory.GetFiles(uploads, uploaded));
        }
    }
}
