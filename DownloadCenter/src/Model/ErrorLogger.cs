/*
 * Saves an error message as a zip under the shared documents folder. The constructor stores the
 * message and image, then calls CreateZip. CreateZip writes the text into a temporary folder, zips
 * that folder into the log folder and deletes the temporary folder. The image is not written.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace DownloadCenter.Model
{
    class ErrorLogger
    {

        public string BasePath { get => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter\\"; }

        public string LogFileDir { get => BasePath + "ErrorLog\\"; }


        public string TempFileDir { get => BasePath + "Test\\"; }

        public string ErrorMsg { get; set; }

        public System.Drawing.Image Img { get; set; }


        public ErrorLogger(System.Drawing.Image img, string errorMsg)
        {
            Img = img;
            ErrorMsg = errorMsg;


            CreateZip();

        }

        public void CreateZip()
        {

            DateTime now = DateTime.Now;

            // Seconds are dropped, so every error within one minute maps to the same file names.
            DateTime rounded = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);

            var year = rounded.Year.ToString();
            var day = rounded.Day.ToString();
            var hour = rounded.Hour.ToString();
            var minute = rounded.Minute.ToString();

            // For example 14:05 on 3 March 2024 gives "2024-3-3-14-5".
            var dateStr = year + "-" + rounded.Month + "-" + day + "-" + hour + "-" + minute;

 

            Directory.CreateDirectory(LogFileDir);
            Directory.CreateDirectory(TempFileDir);

            File.WriteAllText(TempFileDir + "error" + dateStr + ".txt", ErrorMsg);

            // When a zip for this minute already exists, it is left unchanged, and the new message
            // is lost once the temporary folder is deleted.
            if (!File.Exists(LogFileDir + "DLCenter" + dateStr + ".zip"))
            {
                ZipFile.CreateFromDirectory(TempFileDir, LogFileDir + "DLCenter" + dateStr + ".zip");
            }

            Directory.Delete(TempFileDir, true);
        }

    }
}
