/*
 * Feeds ParseHTML.ParseTable a directory-listing page and expects one row per link, in page order,
 * with the header row giving none.
 */
using System;
using DownloadCenter.Model;
using Xunit;

namespace DownloadCenter.Tests
{
    public class ParseHTMLTests
    {
        private const string WebsiteURL = "http://downloads.example/SoftwareUpdates/Audit/";

        [Fact]
        public void ListsTheFoldersAndFilesOfAListingPage()
        {
            string page = "<html><body><table>"
                + "<tr><th>Name</th><th>Last modified</th></tr>"
                + "<tr><td><a href=\"Daily/\">Daily/</a></td><td>2024-03-14 10:05</td></tr>"
                + "<tr><td><a href=\"Audit-5.1.0.2.exe\">Audit-5.1.0.2.exe</a></td><td>2024-03-14 10:05</td></tr>"
                + "</table></body></html>";

            // A folder link's trailing slash is dropped from its name but kept in its URL.
            Assert.Equal(new[]
            {
                Tuple.Create("Daily", WebsiteURL + "Daily/"),
                Tuple.Create("Audit-5.1.0.2.exe", WebsiteURL + "Audit-5.1.0.2.exe")
            }, new ParseHTML().ParseTable(page, WebsiteURL));
        }
    }
}
