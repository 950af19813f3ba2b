/*
 * Holds one file's details as plain strings (type, name, size, link, version and upload date),
 * with no parsing or checks.
 */
namespace DownloadCenter.Classes
{
    class Files
    {
        public string type { get; set; }
        public string name { get; set; }

        public string dateUploaded { get; set; }

        public string size { get; set; }

        public string url { get; set; }

        public string versionNumber { get; set; }

        /// <summary>
        /// The upload date comes last here, unlike the property order, so callers must pass it
        /// sixth.
        /// </summary>
        public Files(string type, string name, string size, string url, string versionNumber, string dateUploaded)
        {
            this.type = type;
            this.name = name;
            this.size = size;
            this.url = url;
            this.versionNumber = versionNumber;
            this.dateUploaded = dateUploaded;

        }
    }
}
