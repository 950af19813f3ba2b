/*
 * Runs ParseFTP.ParseTable against the live FTP fixture. Listing a product folder gives each
 * installer name paired with the website URL plus that name, and a folder that does not exist
 * throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using DownloadCenter.Model;
using Xunit;

namespace DownloadCenter.Tests
{
    public class ParseFTPTests : IClassFixture<FtpServer>
    {
        private const string WebsiteURL = "http://downloads.example/SoftwareUpdates/Audit/";
        private readonly FtpServer ftp;

        public ParseFTPTests(FtpServer ftp)
        {
            this.ftp = ftp;
        }

        [Fact]
        public void ListsEachInstallerWithItsWebsiteUrlAndSkipsHtaccess()
        {
            string product = Path.Combine(ftp.Folder, "Audit");
            Directory.CreateDirectory(product);
            foreach (string name in new[] { "Audit-5.1.0.2.exe", "Audit-5.2.0.0.exe", ".htaccess" })
            {
                File.WriteAllText(Path.Combine(product, name), name);
            }

            // The first argument is the FTP folder to list and the second is the website base
            // joined to each name. The order of the rows is not pinned, hence the OrderBy, and
            // .htaccess must not appear.
            var rows = new ParseFTP().ParseTable(ftp.Url + "Audit/", WebsiteURL);

            Assert.Equal(new[]
            {
                Tuple.Create("Audit-5.1.0.2.exe", WebsiteURL + "Audit-5.1.0.2.exe"),
                Tuple.Create("Audit-5.2.0.0.exe", WebsiteURL + "Audit-5.2.0.0.exe")
            }, rows.OrderBy(r => r.Item1));
        }

        [Fact]
        public void AFolderThatDoesNotExistThrows()
        {
            // ThrowsAny accepts a WebException or any subclass of it.
            Assert.ThrowsAny<WebException>(() => new ParseFTP().ParseTable(ftp.Url + "NoSuchProduct/", WebsiteURL));
        }
    }
}
