/*
 * Prepares folders for restore archives and checks zipped restore points for a license file. The
 * folder helpers wipe and recreate a directory, optionally adding a license.csv built from a
 * product checker. The two restore-point checks each unpack the archive into one shared temp
 * folder under Common Documents and look for license.csv there. Because both checks reuse that
 * folder, each call discards what the previous call extracted, and the unpacked files stay on disk
 * after returning. RestorePoints wraps one archive file for display with its creation time and
 * size.
 */
using CalvoMex.DRM;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.AccessControl;

namespace DownloadCenter.Model
{
    public static class RestoreHelper
    {
       /// <summary>
       /// Recomputed on each access; it ends with a separator so Path.Combine appends file names
       /// directly.
       /// </summary>
       static string tempZipPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\CalvoMex\DownloadCenter\Temp\";

        #region Utilities
        /// <summary>
        /// Deletes the folder recursively, then recreates it, so the result is an empty folder plus
        /// whatever AttachLicenseInfo writes. Any failure, including one inside AttachLicenseInfo,
        /// is logged and reported as false rather than thrown.
        /// </summary>
        public static bool ClearAndCreateTempZipFolder(string path, ProductChecker appProdChecker)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }

                Directory.CreateDirectory(path);
                AttachLicenseInfo(path, appProdChecker);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLog(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same wipe-and-recreate as the overload above, but it leaves the folder empty. It returns
        /// false after logging if deleting or creating fails.
        /// </summary>
        public static bool ClearAndCreateTempZipFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }

                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLog(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Builds license.csv from a checker created in the branch below, one "key,value" line per
        /// field. This is the format RestorePointHasValidLicense reads back.
        /// </summary>
        public static void AttachLicenseInfo(string path, ProductChecker appProdChecker)
        {
            List<string> csvConfig = new List<string>();

            string licenseFilePath = Path.Combine(path, "license.csv");

            //get activated license info from the product checker and write to license.csv

            if (appProdChecker == null)
            {
                appProdChecker = new ProductChecker(CalvoMex.DRM.Product.EzMotion);
                csvConfig.Add("Device ID," + appProdChecker.DeviceId_string);
                csvConfig.Add("License Type," + appProdChecker.Key_LicType_string);
                csvConfig.Add("Company Name," + appProdChecker.Key_OrgName);
                csvConfig.Add("User Name," + appProdChecker.Key_UserName);
                csvConfig.Add("Email," + appProdChecker.Key_Email);
                csvConfig.Add("Customer ID," + appProdChecker.Key_CustomerId);
                csvConfig.Add("Expiration Date," + appProdChecker.Key_ExpirationDate_string);
                csvConfig.Add("Instances Number," + appProdChecker.Key_InstancesNumber);
                csvConfig.Add("# of devices," + appProdChecker.Key_DevicesNumber);
                // Commas inside the license list become spaces, so the line still splits into
                // exactly a key and a value when read back with Split(',').
                csvConfig.Add("Licenses," + appProdChecker.Key_Licenses_string.Replace(",", " "));

                if (File.Exists(licenseFilePath))
                {
                    //if license.csv exists, then delete it.
                    File.Delete(licenseFilePath);
                }
                File.WriteAllLines(licenseFilePath, csvConfig);
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// Returns true only when the archive unpacks, contains license.csv, and neither the first
        /// "License Type" value nor the first "Email" value is "?". A missing file, a failed
        /// extraction or any other exception gives false. A key absent from the file is simply not
        /// checked, so a file with neither line passes.
        /// </summary>
        public static bool RestorePointHasValidLicense(string path)
        {
            bool returnvalue = true;

            try
            {
                // ExtractToDirectory throws when a target file already exists, so the previous
                // extraction is removed first.
                if (Directory.Exists(tempZipPath))
                {
                    Directory.Delete(tempZipPath, true);
                }

                //Create temp folder
                Directory.CreateDirectory(tempZipPath);
                ZipFile.ExtractToDirectory(path, tempZipPath);

                string file = Path.Combine(tempZipPath, "license.csv");
                if (File.Exists(file))
                {
                    // Each line is split on commas and grouped by its first field; only the two
                    // keys of interest are kept, each mapped to the second fields of all its
                    // lines. E.g. lines "Email,x" and "License Type,?" give {Email:[x], License
                    // Type:[?]}, and the "?" makes the result false. A kept line with no comma
                    // throws on s[1] and ends in the catch.
                    var resultsDictionary = File.ReadAllLines(file).Select(x => x.Split(',')).GroupBy(y => y[0])
                   .Where(x => x.Key == "License Type" || x.Key == "Email")
                   .ToDictionary(line => line.Key, line => line.Select(s => s[1]).ToArray());

                    foreach (var dictionary in resultsDictionary)
                    {
                        if (dictionary.Value[0].ToString() == "?")
                        {
                            returnvalue = false;
                            break;
                        }
                    }
                }
                else
                {
                    returnvalue = false;
                }
            }
            catch (Exception ex)
            {
                Console.LogLine(ex.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        /// <summary>
        /// Unpacks into the same shared temp folder and reports only whether license.csv exists at
        /// its root; the contents are not inspected. Any exception, such as a corrupt or missing
        /// archive, gives false.
        /// </summary>
        public static bool LicenseFilePresentInRestorePoint(string path)
        {
            bool returnvalue = false;
            try
            {
                if (Directory.Exists(tempZipPath))
                {
                    Directory.Delete(tempZipPath, true);
                }

                //Create temp folder
                Directory.CreateDirectory(tempZipPath);
                ZipFile.ExtractToDirectory(path, tempZipPath);

                string ProdLicensePath = Path.Combine(tempZipPath, "license.csv");
                if (File.Exists(ProdLicensePath))
                {
                    returnvalue = true;
                }
            }

            catch (Exception e)
            {
                Console.LogLine(e.ToString());
                returnvalue = false;
            }

            return returnvalue;
        }


        #endregion
    }
    /// <summary>
    /// Describes one restore-point file for display: the path and name given, plus the file's
    /// creation time, read once at construction.
    /// </summary>
    public class RestorePoints
    {
        public RestorePoints(string location, string filename)
        {
            this.Location = location;
            this.Name = filename;
            this.DateCreated = File.GetCreationTime(location);
        }

        public DateTime DateCreated { get; set; }
        public string Location { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Reads the file length afresh on every get, so it reflects the current file and throws
        /// FileNotFoundException if the file is gone.
        /// </summary>
        public string size
        {
            get
            {
                FileInfo length = new FileInfo(Location);
                return ConvertToMegaBytes(length.Length) + " MB";
            }
        }

        /// <summary>
        /// Divides bytes by 1024 twice in float arithmetic and formats with the current culture,
        /// unrounded: 1,572,864 bytes gives "1.5", and 1,000,000 gives "0.9536743".
        /// </summary>
        public string ConvertToMegaBytes(long length)
        {
            return (length / 1024f / 1024f).ToString();
        }

        /// <summary>
        /// The name followed by the creation time in the current culture's default date and time
        /// format.
        /// </summary>
        public override string ToString()
        {
            return this.Name + " - " + this.DateCreated.ToString();
        }

    }
}
