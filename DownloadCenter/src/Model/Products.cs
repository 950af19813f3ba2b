/*
 * Models one installable product and builds all of its state eagerly in the constructor. It
 * resolves the installed executable from the product's .ini, then collects installer entries into
 * one sorted Installers list. Entries come from a remote FTP listing or a build folder, from the
 * local Downloads folder, and from the Daily, Beta and additional channels. Later calls run
 * installers and uninstallers, rewrite the .ini and the path-list .txt, and create, restore,
 * import and export zip restore points. The constructor's call order matters:
 * UpdateFoundDailyInstallers matches downloads against DailyInstaller and BetaInstaller, and
 * merges keep the first entry for each VersionString.
 */
using DevExpress.Xpf.Core;
using CalvoMex.DRM;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DownloadCenter.Model
{
    /// <summary>
    /// Products are equal when their Name strings match exactly, and CompareTo also looks only at
    /// Name; no other state takes part in identity or ordering.
    /// </summary>
    public class Products : IComparable<Products>, IEquatable<Products>
    {
        private ProductChecker _appProductChecker;

        private Installers _DailyInstaller;

        private Installers _BetaInstaller;
        private IParseHTML HTMLParse = new ParseHTML();

        /// <summary>
        /// Every remote listing in this class goes through FTPParse.ParseTable, which yields (file
        /// name, URL) pairs. The main, Daily, Beta, Image and additional folders are all read this
        /// way, with the website directory as the second argument.
        /// </summary>
        private IParseFTP FTPParse = new ParseFTP();
        private List<InstallPaths> _InstallPaths = new List<InstallPaths>();
        /// <summary>
        /// Same list object as the Installers property. Some methods append through this field and
        /// then assign a regrouped copy through the property, which swaps this field to the new
        /// list.
        /// </summary>
        private List<Installers> installers = new List<Installers>();
        private List<Installers> additionalInstallers = new List<Installers>();
        private List<string> productImages = new List<string>();
        private List<string> dailyList = new List<string>();
        /// <summary>
        /// Filled from the RestorePoints folder by UpdateRestorePoints, which replaces the whole
        /// list each time rather than merging into it.
        /// </summary>
        public List<RestorePoints> RestorePointsList { get; set; } = new List<RestorePoints>();

        /// <summary>
        /// Runs every discovery step synchronously, including network listings and one timestamp
        /// request per remote image, so constructing a product can take as long as all of those
        /// calls together. websiteDirectory and buildDirectory choose the installer source: a URL
        /// with no build path makes WebsiteType true, and a non-empty build path makes the folder
        /// scans run instead.
        /// </summary>
        public Products(string name, string websiteDirectory = "", string buildDirectory = "")
        {
            WebsiteProductDirectoryURL = websiteDirectory;
            BuildDirectoryPath = buildDirectory;
            IsInstalled = false;
            IsCreatingRestore = false;
            Name = name;


            // An access denial while creating the product folders shows a message and ends the
            // process. Any other failure logs and returns at once, leaving a product that has a
            // Name but no installers, images, restore points or install paths.
            try
            {
                Console.WriteLog("Checking/Creating file structure for ", Name);
                UpdateProductFolder();
            }
            catch (UnauthorizedAccessException)
            {
                DXMessageBox.Show("Access to file and folder system is denied, please contact your local network administrator for permissions. \n\nDownload Center will shut down.", "Access Denied", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                Environment.Exit(0);

            }
            catch (Exception ex)
            {
                Console.WriteLog(ex.ToString());
                Console.WriteLog("Skipping product " + Name);
                return;
            }
            Console.WriteLog("Updating default install path for " + Name);
            // Of what this call computes, InstalledBuildNum is the value other code reads:
            // ProductIsDaily turns true when the installed executable's build part is not zero.
            UpdateDefaultInstallPath();

            // Remote or build-folder entries must be added before the local scans. Those scans
            // regroup by VersionString and keep the first entry of each group, so a downloaded
            // file with the same version as a listed installer gives way to the listed one.
            UpdateInstallers();

            Console.WriteLog("Updating locally found installers");
            UpdateFoundInstallers();
            Console.WriteLog("Finished updating locally found installers");


            List<Installers> dCInstallers = new List<Installers>();

            // Self-update check for the special-cased name. Every installer newer than the
            // installed version is collected, the first after ordering by Version becomes
            // AutoUpdate, and the DLHasUpdate setting records whether any was found. When the
            // product is not installed, the flag is cleared.
            if (Name == "DownloadCenter")
            {
                if (IsInstalled)
                {
                    foreach (Installers inst in Installers)
                    {
                        if (inst.IsGreaterThanCurrentInstalled)
                        {
                            dCInstallers.Add(inst);
                        }
                    }

                    if (dCInstallers.Count > 0)
                    {
                        // Sort by version
                        Installers installer = dCInstallers.OrderBy(x => x?.Version).ToList()[0];
                        // Dispatcher.Invoke runs the settings write on the application's UI thread
                        // and blocks until it finishes, so the saved flag is in place before
                        // AutoUpdate is assigned.
                        Application.Current.Dispatcher.Invoke((Action)delegate
                        {
                            Properties.Settings.Default.DLHasUpdate = true;
                            Properties.Settings.Default.Save();
                        });
                        AutoUpdate = installer;
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke((Action)delegate
                        {
                            Properties.Settings.Default.DLHasUpdate = false;
                            Properties.Settings.Default.Save();
                        });
                    }
                }
                else
                {
                    Application.Current.Dispatcher.Invoke((Action)delegate
                    {
                        Properties.Settings.Default.DLHasUpdate = false;
                        Properties.Settings.Default.Save();
                    });
                }
            }



            Console.WriteLog("Updating daily installers for " + Name);
            UpdateDailyInstallers();


            Console.WriteLog("Updating beta installers for " + Name);
            UpdateBetaInstallers();


            Console.WriteLog("Updating product iamges for " + Name);
            UpdateProductImages();



            // Must follow UpdateDailyInstallers and UpdateBetaInstallers: this scan copies FullURL
            // and the beta flag from DailyInstaller or BetaInstaller when a downloaded file's name
            // and version match one of them.
            Console.WriteLog("Updating found daily installers for " + Name);
            UpdateFoundDailyInstallers();



            Console.WriteLog("Updating found restore points for " + Name);
            UpdateRestorePoints();


            Console.WriteLog("Updating installation paths for " + Name);
            UpdateInstalledPaths();


            // Only these names pull extra installers, each from its own named subfolder of the
            // product's remote directory. Products with a build folder get none, since
            // UpdateAdditionalInstallers only reads remote listings.
            if (Name == "EZSlamX" || Name == "EZSlam2")
            {
                Console.WriteLog("Slam detected updating runtime installers");
                UpdateAdditionalInstallers("RunTime");
            }
            if (Name == "PLS")
            {
                Console.WriteLog("PLS detected updating zebrascanner installers");
                UpdateAdditionalInstallers("ZebraScanner");
            }
            IncludeAdditionalInstallers();

            // Both Include calls regroup the whole list by VersionString. Additional installers
            // appended just above therefore also collapse when their version string equals that of
            // an earlier entry.
            IncludeDailyInstallers();
            IncludeBetaInstallers();


            // The final order comes from the Installers type's own comparison, applied after all
            // merges so that appended daily, beta and additional entries are placed too.
            Installers.Sort();
        }

        /// <summary>
        /// Every path here is built from the shared Public Documents folder. BaseProductPath
        /// already ends with a separator, so strings such as "Downloads\\file.exe" can be appended
        /// to it directly.
        /// </summary>
        public string BaseCalvoMexPath { get => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\"; }


        /// <summary>
        /// Staging folder for restore point zips, the same for every product.
        /// RestoreHelper.ClearAndCreateTempZipFolder empties it before it is filled or extracted
        /// into.
        /// </summary>
        public string tempZipPath { get => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter\\Temp\\"; }

        public string BaseUpdaterPath { get => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter"; }
        /// <summary>
        /// Because PubDocsName returns Name, the public data folder is the product's own folder
        /// directly under the base path. That is the same folder that holds the product's .ini, so
        /// the .ini sits inside the data that restore points capture and rollbacks replace.
        /// </summary>
        public string BaseProductPubPath { get => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\" + PubDocsName; }
        public string BaseProductPath { get => BaseUpdaterPath + "\\" + Name + "\\"; }
        public string Name { get; set; }

        public string PubDocsName { get => Name; set { } }
        public string WebsiteProductDirectoryURL { get; set; }
        public string BuildDirectoryPath { get; set; }
        /// <summary>
        /// Maj, Min, Rev and Bld are overwritten each time InstalledVersion is read from an
        /// existing executable; otherwise they keep their earlier values.
        /// </summary>
        public int Maj { get; set; }
        public int Min { get; set; }
        public int Rev { get; set; }
        public int Bld { get; set; }
        /// <summary>
        /// Derived entirely from DefaultInstalledpath: any value other than null and the two
        /// placeholder strings counts as installed. These literals must stay identical to the ones
        /// DefaultInstalledpath returns, or the placeholders would read as real paths.
        /// </summary>
        public bool IsInstalled
        {
            get
            {
                if (DefaultInstalledpath != null)
                {
                    if (DefaultInstalledpath != "Not Installed")
                    {
                        if (DefaultInstalledpath != "Discovering! Please Wait...")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;

            }
            set { }
        }

        public string InstalledVersion
        {
            get
            {
                if (File.Exists(DefaultInstalledpath))
                {
                    FileVersionInfo currFileVerInfo = FileVersionInfo.GetVersionInfo(DefaultInstalledpath);
                    Maj = currFileVerInfo.ProductMajorPart;
                    Min = currFileVerInfo.ProductMinorPart;
                    Rev = currFileVerInfo.ProductPrivatePart;
                    Bld = currFileVerInfo.ProductBuildPart;


                    string ver = Maj + "." + Min + "." + Bld + "." + Rev;


                    return ver;


                }
                return null;
            }
            set { }
        }

        public int InstalledBuildNum { get; set; }

        public bool alreadyExists { get; set; }

        /// <summary>
        /// Resolved fresh on every read, with file system access each time. A path passed in by a
        /// calling program wins when the calling name matches Name ignoring case. Otherwise the
        /// product's .ini decides, and with no .ini the result is one of two placeholder strings.
        /// </summary>
        public string DefaultInstalledpath
        {
            get
            {
                if (((App)Application.Current).wasCalled)
                {
                    string callName = ((App)Application.Current).CallingName.ToLower();
                    string productName = Name.ToLower();
                    if (callName == productName)
                    {
                        // Returned as given, so it may be a folder or a file path; IsEXE and
                        // IsRestorable then depend on whether it contains ".exe".
                        return ((App)Application.Current).CallingPath;
                    }
                }

                string path = BaseCalvoMexPath + Name + "\\" + Name + ".ini";

                if (File.Exists(path))
                {
                    string[] lines = File.ReadAllLines(path);
                    if (lines.Length >= 2)
                    {


                        // The second line holds the install folder after the first '='. For
                        // "Path=C:\Apps\Tool\" and Name "Tool", this gives "C:\Apps\Tool\" and the
                        // candidate "C:\Apps\Tool\Tool.exe". A line with no '=' is taken whole,
                        // since IndexOf returns -1 and the substring starts at 0.
                        string stringPath = lines[1].Substring(lines[1].IndexOf('=') + 1);

                        string exePath = stringPath + Name + ".exe";

                        if (!File.Exists(exePath))
                        {
                            // This special-cased name may sit in a subfolder of the same name, so
                            // a folder F is retried as F + Name + "\\" + Name + ".exe".
                            if (Name == "SealScan")
                            {
                                exePath = stringPath + Name + "\\" + Name + ".exe";
                            }

                        }
                        if (File.Exists(exePath))
                        {
                            return exePath;
                        }
                        // Covers a stored folder without a trailing separator. "C:\Apps\Tool" +
                        // "Tool.exe" gives "C:\Apps\ToolTool.exe", while Path.Combine inserts the
                        // separator and finds "C:\Apps\Tool\Tool.exe".
                        if (File.Exists(Path.Combine(stringPath, (Name + ".exe"))))
                        {
                            return Path.Combine(stringPath, (Name + ".exe"));
                        }
                        // An .ini whose second line names no existing executable resolves to the
                        // not-installed placeholder. This includes one written by
                        // ResetDefaultInstalledPath, whose "Not Installed" folder yields the
                        // candidate "Not InstalledTool.exe" for Name "Tool".
                        return "Not Installed";

                    }
                    return "Not Installed";
                }


                // With no .ini, only the path-list file and the Discovered setting matter. An
                // existing list or a finished discovery gives "Not Installed"; otherwise the
                // discovery placeholder is returned.
                string pdmPath = BaseProductPath + "\\" + Name + ".txt";

                if (File.Exists(pdmPath))
                {
                   
                    return "Not Installed";
                }

                if (!File.Exists(pdmPath))
                {
                    if (!Properties.Settings.Default.Discovered)
                    {
                        return "Discovering! Please Wait...";
                    }
                    else
                    {
                        return "Not Installed";
                    }
                }
                return "Not Installed";
            }
            set { }
        }

        /// <summary>
        /// True only for a non-empty website URL with an empty or null build path. It selects the
        /// remote listing branches in the Update methods and in UpdateProductImages.
        /// </summary>
        public bool WebsiteType
        {
            get
            {
                if (!string.IsNullOrEmpty(WebsiteProductDirectoryURL) && string.IsNullOrEmpty(BuildDirectoryPath))
                {
                    return true;
                }
                return false;

            }

        }

        /// <summary>
        /// Looks up a settings entry named by the lower-cased Name plus "description"; the one
        /// dotted name is mapped to a fixed key instead. The settings indexer throws for a key that
        /// does not exist, and the catch turns that into a fixed fallback text.
        /// </summary>
        public string Description
        {
            get
            {
                try
                {
                    if (Name.ToLower() == "calvomex.ezdiagnostic")
                    {
                        return Properties.Settings.Default["ezdiagnosticdescription"] as string;
                    }
                    return Properties.Settings.Default[Name.ToLower() + "description"] as string;
                }
                catch
                {
                    return "This is a great product";
                }
            }
        }

        public bool IsSuccessfulUninstall { get; set; }

        public bool IsCurrentlyRunning { get; set; }

        /// <summary>
        /// True whenever the resolved path text contains ".exe". The placeholder strings, and
        /// folder paths passed in by a calling program, give false.
        /// </summary>
        public bool IsEXE
        {
            get
            {
                if (DefaultInstalledpath.Contains(".exe"))
                {
                    return true;
                }


                return false;
            }

            set { }
        }

        public bool IsCreatingRestore
        {
            get
            {
                return true;
            }

            set { }
        }

        public bool ListHasDaily { get; set; }
        public bool ListHasBeta { get; set; }

        /// <summary>
        /// Depends on InstalledBuildNum, which UpdateDefaultInstallPath sets from the installed
        /// executable's build part. An executable with build part 0, or no executable at all, gives
        /// false.
        /// </summary>
        public bool ProductIsDaily
        {
            get
            {
                if (InstalledBuildNum != 0)
                {

                    return true;
                }
                return false;
            }

            set { }
        }

        /// <summary>
        /// Each of these download checks looks for one fixed file name in the Downloads folder. The
        /// Install methods and DeleteMathWorks below use the same names, so a rename has to change
        /// all of them together.
        /// </summary>
        public bool Has64MathWorksDownloaded
        {
            get
            {
                if (File.Exists(BaseProductPath + "Downloads\\MCR_R2015a_win64_installer.exe"))
                {
                    return true;
                }
                return false;
            }

            set { }
        }



        public bool Has32MathWorksDownloaded
        {
            get
            {
                if (File.Exists(BaseProductPath + "Downloads\\MCR_R2015a_win32_installer.exe"))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Has64MathWorksSlam2Downloaded
        {
            get
            {
                if (File.Exists(BaseProductPath + "Downloads\\MCRInstaller_R714_win64_installer.exe"))
                {
                    return true;
                }
                return false;
            }


        }



        public bool Has32MathWorksSlam2Downloaded
        {


            get
            {
                if (File.Exists(BaseProductPath + "Downloads\\MCRInstaller_R714_win32_installer.exe"))
                {
                    return true;
                }
                return false;
            }
        }

        public bool HasZebraDownloaded
        {
            get
            {
                if (File.Exists(BaseProductPath + "Downloads\\Zebra_Scanner.zip"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This check looks only for one fixed folder under Program Files on drive C, so an
        /// installation anywhere else reads as absent.
        /// </summary>
        public bool HasZebraInstalled
        {
            get
            {
                if (Directory.Exists(@"C:\Program Files\Zebra Technologies\Barcode Scanners"))
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Same folder-only test as HasZebraInstalled, for one fixed runtime version folder.
        /// </summary>
        public bool HasMathWorksInstalled
        {

            get
            {
                if (Directory.Exists(@"C:\Program Files\MATLAB\MATLAB Runtime\v85"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Set by GetFolderSize when the install folder plus the public data folder exceed 250 MiB,
        /// and cleared after a restore point is created.
        /// </summary>
        public bool LargeFileSizeDetected { get; set; }

        /// <summary>
        /// False for the special-cased name regardless of state. Otherwise both tests go through
        /// DefaultInstalledpath: the placeholders fail IsInstalled, and a calling-program path
        /// without ".exe" fails IsEXE.
        /// </summary>
        public bool IsRestorable
        {
            get
            {
                if (Name == "DownloadCenter")
                {
                    return false;
                }
                if (IsInstalled && IsEXE)
                {
                    return true;
                }
                return false;
            }
            set { }
        }

        public List<InstallPaths> InstallPaths
        {
            get { return _InstallPaths; }
            set { _InstallPaths = value; }
        }

        public List<Installers> Installers
        {
            get { return installers; }
            set { installers = value; }
        }


        public List<Installers> AdditionalInstallers
        {
            get { return additionalInstallers; }
            set { additionalInstallers = value; }
        }
        public Installers DailyInstaller
        {
            get
            {
                return _DailyInstaller;
            }
            set
            {
                _DailyInstaller = value;
            }
        }

        public Installers BetaInstaller
        {
            get
            {
                return _BetaInstaller;
            }
            set
            {
                _BetaInstaller = value;
            }
        }
        public List<string> ProductImages
        {
            get
            {
                return productImages;
            }
            set
            {
                productImages = value;
            }
        }
        public Installers AutoUpdate { get; set; }

        /// <summary>
        /// The bitmap is looked up as an embedded resource named after the product; if creating the
        /// image throws, the default icon resource is returned instead.
        /// </summary>
        public BitmapImage ImagePath
        {
            get
            {
                try
                {
                    return new BitmapImage(new Uri(@"pack://application:,,,/Resources/" + Name + "/" + Name + ".bmp", UriKind.Absolute));

                }
                catch
                {
                    return new BitmapImage(new Uri(@"pack://application:,,,/Resources/Default/EZM-logo.ico", UriKind.Absolute));
                }
            }
        }

        /// <summary>
        /// Other methods depend on these folders existing. The local installer scans enumerate
        /// Downloads and UpdateRestorePoints lists RestorePoints; without the folders, both would
        /// throw into their catch blocks.
        /// </summary>
        private void UpdateProductFolder()
        {
            if (!Directory.Exists(BaseProductPath))
            {
                Directory.CreateDirectory(BaseProductPath);
            }
            if (!Directory.Exists(BaseProductPath + "/Downloads")) { Directory.CreateDirectory(BaseProductPath + "/Downloads"); }
            if (!Directory.Exists(BaseProductPath + "/RestorePoints")) { Directory.CreateDirectory(BaseProductPath + "/RestorePoints"); }
        }

        /// <summary>
        /// Looks for the product's .ini among the files of the product folder under the base path
        /// and, when the executable it names exists, reads its version. A missing product folder,
        /// or an .ini with fewer than two lines, throws, and the catch only logs it.
        /// </summary>
        private void UpdateDefaultInstallPath()
        {
            try
            {
                if (Directory.Exists(BaseCalvoMexPath))
                {
                    bool foundProper = false;
                    string[] files = Directory.GetFiles(BaseCalvoMexPath + Name);
                    foreach (string spec in files)
                    {
                        if (spec == BaseCalvoMexPath + Name + "\\" + Name + ".ini")
                        {
                            string[] lines = File.ReadAllLines(spec);
                            string stringPath = lines[1].Substring(lines[1].IndexOf('=') + 1);
                            string exePath = stringPath + "\\" + Name + ".exe";
                            if (!File.Exists(exePath))
                            {
                                if (Name == "SealScan")
                                {
                                    exePath = stringPath + Name + "\\" + Name + ".exe";
                                }

                            }

                            if (File.Exists(exePath))
                            {
                                if (!foundProper)
                                {
                                    DefaultInstalledpath = stringPath;
                                    foundProper = true;
                                }
                                IsInstalled = true;
                                // The locals declared here hide the Maj, Min, Rev and Bld
                                // properties, so those properties are not touched;
                                // InstalledBuildNum is what keeps the build part.
                                FileVersionInfo currFileVerInfo = FileVersionInfo.GetVersionInfo(exePath);
                                int Maj = currFileVerInfo.ProductMajorPart;
                                int Min = currFileVerInfo.ProductMinorPart;
                                int Rev = currFileVerInfo.ProductPrivatePart;
                                int Bld = currFileVerInfo.ProductBuildPart;


                                InstalledVersion = Maj + "." + Min + "." + Bld + "." + Rev;
                                InstalledBuildNum = Bld;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Adds entries from the remote listing when WebsiteType is true and from the build folder
        /// when BuildDirectoryPath is not empty. Both sources expect names shaped
        /// "&lt;product&gt;-&lt;version&gt;.&lt;ext&gt;" and split them the same way.
        /// </summary>
        public void UpdateInstallers()
        {
            try
            {

                //FTP or Website
                if (WebsiteType)
                {

                    List<Tuple<string, string>> listing = new List<Tuple<string, string>>();
                    bool ftpRequestSuccess = false;
                    Console.WriteLog("Starting parsing of ftp installers found for " + Name);
                    try
                    {
                        string ftp = "ftp://ftp.updates.example//SoftwareUpdates//" + Name + "//";
                        listing = FTPParse.ParseTable(ftp, WebsiteProductDirectoryURL);
                        ftpRequestSuccess = true;
                    }
                    catch (Exception ftpException)
                    {
                        Console.WriteLog(ftpException.ToString() + Name);
                    }
                    if (ftpRequestSuccess)
                    {
                        try
                        {
                            List<Installers> installerList = new List<Installers>();
                            // Entries named "Daily" and "Description.txt" are skipped before
                            // parsing. Any other entry is parsed only if its name contains one of
                            // the installer extensions.
                            foreach (Tuple<string, string> entry in listing)
                            {
                                string installerName = entry.Item1;
                                if (installerName == "Daily")
                                {
                                    continue;
                                }
                                if (installerName == "Description.txt")
                                {
                                    continue;
                                }
                                string directoryURL = entry.Item2;
                                if (installerName.Contains(Updater.ezInstallerExtension) || installerName.Contains(".zip") || installerName.Contains(".ezi"))
                                {
                                    bool isDaily = false;
                                    bool isAdditional = false;
                                    string name = installerName.Substring(0, installerName.IndexOf('-'));
                                    int subNumberLength = installerName.LastIndexOf('.') - installerName.IndexOf('-') - 1;
                                    string versionString = installerName.Substring(installerName.IndexOf('-') + 1, subNumberLength);
                                    string fullURL = installerName;
                                    string installerProductVersionString = "";
                                    string extension = installerName.Substring(installerName.LastIndexOf('.'), 4);
                                    if (extension != ".exe")
                                    {
                                        IsEXE = false;

                                    }
                                    else
                                    {
                                        IsEXE = true;
                                    }

                                    // When nothing is installed, an empty string is passed as the
                                    // installed version for each entry.
                                    if (InstalledVersion != null)
                                    {

                                        installerProductVersionString = InstalledVersion;

                                    }
                                    // Remote entries carry the listing URL in the fourth argument
                                    // and leave the fifth empty. Build-folder entries below do the
                                    // opposite and pass the full file path.
                                    Installers installer = new Installers(name, versionString, installerProductVersionString, directoryURL, "", fullURL, extension, isDaily, isAdditional);
                                    installerList.Add(installer);



                                }

                            }
                            // Distinct relies on the Installers type's own equality to drop
                            // repeats within this listing. It does not compare against entries
                            // already in Installers.
                            Installers.AddRange(installerList.Distinct());

                        }
                        catch (Exception ftpException)
                        {
                            Console.WriteLog(ftpException.ToString() + Name);
                        }
                    }
                }






                //Build directory
                if (BuildDirectoryPath != "")
                {
                    List<Installers> buildInstallers = new List<Installers>();

                    string[] filePaths = Directory.GetFiles(BuildDirectoryPath);

                    foreach (string filePath in filePaths)
                    {


                        // Here the extension test is prefixed with a dot, unlike the remote
                        // branch, and it is applied to the whole file path rather than the file
                        // name alone.
                        if (filePath.Contains("." + Updater.ezInstallerExtension) || filePath.Contains(".zip") || filePath.Contains(".ezi"))
                        {

                            bool isDaily = false;
                            bool isAdditional = false;

                            // Keeps the text after the last backslash:
                            // "D:\Builds\Tool-2.3.1.0.zip" gives "Tool-2.3.1.0.zip", which is then
                            // split like the remote names.
                            string fullFileName = filePath.Substring(filePath.LastIndexOf('\\') + 1, filePath.Length - filePath.LastIndexOf('\\') - 1);

                            string versionNumber = fullFileName.Substring(fullFileName.IndexOf('-') + 1, fullFileName.LastIndexOf('.') - fullFileName.IndexOf('-') - 1);

                            string productName = fullFileName.Substring(0, fullFileName.IndexOf('-'));

                            string installerProductVersionString = "";

                            string extension = fullFileName.Substring(fullFileName.LastIndexOf('.'), 4);

                            if (InstalledVersion != null)
                            {

                                installerProductVersionString = InstalledVersion;

                            }

                            Installers installer = new Installers(productName, versionNumber, installerProductVersionString, "", filePath, fullFileName, extension, isDaily, isAdditional);

                            buildInstallers.Add(installer);

                        }

                    }
                    this.Installers.AddRange(buildInstallers.Distinct());

                }



                // The outer catch reports every failure in this method as an FTP parsing error,
                // including ones raised while reading the build folder.
                this.Installers.Sort(); // Sort by versionNumbers

                Console.WriteLog("Parsing of ftp installers finished for " + Name);
            }
            catch (Exception)
            {
                Console.WriteLog("Error parsing ftp installers for " + Name);
            }
        }
        /// <summary>
        /// For setting installers that are found within the downloads folder;
        /// </summary>
        public void UpdateFoundInstallers()
        {
            // Only .exe and .ezi files in Downloads are enumerated, and paths containing "MCR" are
            // skipped, which keeps the fixed runtime installer downloads out of the version list.
            // This pass keeps only files whose parsed InstallerBld is 0.
            // UpdateFoundDailyInstallers keeps the rest, so the two passes divide the folder
            // between them.
            try
            {

                List<Installers> localInstallers = new List<Installers>();
                DirectoryInfo downloadsDirectory = new DirectoryInfo(BaseProductPath + "\\Downloads\\");
                foreach (var file in downloadsDirectory.EnumerateFiles("*.exe").Union(downloadsDirectory.EnumerateFiles("*.ezi")).ToArray())
                {




                    if (file.FullName.Contains("." + Updater.ezInstallerExtension) || file.FullName.Contains(".zip") || file.FullName.Contains(".ezi"))
                    {
                        if (file.FullName.Contains("MCR")) { continue; }

                        bool isAdditional = false;
                        string fileName = file.Name;

                        string versionNumber = fileName.Substring(fileName.IndexOf("-") + 1, (fileName.LastIndexOf('.') - fileName.IndexOf("-") - 1));

                        string productName = fileName.Substring(0, fileName.IndexOf('-'));


                        // Classification comes from the version text. A non-zero fourth part marks
                        // daily, and only a non-daily version is tested for beta on its third
                        // part; see CheckIfDaily and CheckIfBeta.
                        bool isDaily = CheckIfDaily(versionNumber);

                        bool isBeta = false;
                        if (!isDaily)
                        {
                            isBeta = CheckIfBeta(versionNumber);
                        }
                        string installerProductVersionString = "";

                        string extension = fileName.Substring(fileName.LastIndexOf('.'), 4);

                        if (InstalledVersion != null)
                        {

                            installerProductVersionString = InstalledVersion;

                        }
                        // If the Installers constructor throws for a file, the file is deleted
                        // from Downloads. installer stays null, and the null-conditional test
                        // below then compares null with 0, which is false, so nothing is added.
                        Installers installer = null;
                        try
                        {
                            installer = new Installers(productName, versionNumber, installerProductVersionString, "", "", fileName, extension, isDaily, isAdditional, isBeta);

                        }
                        catch (Exception)
                        {
                            file.Delete();
                        }
                        if (installer?.InstallerBld == 0)
                        {
                            localInstallers.Add(installer);
                        }
                    }



                }
                installers.AddRange(localInstallers);
                List<Installers> FullInstall = (from x in installers
                                                group x by x.VersionString into y
                                                select y.FirstOrDefault()).ToList();
                this.Installers = FullInstall;
            }
            catch (Exception ex)
            {
                Console.WriteLog(ex);
            }
        }

        public bool CheckIfDaily(string ver)
        {
            try
            {
                List<String> values = ver.Split('.').ToList<string>();
                if (values[3] == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        public bool CheckIfBeta(string ver)
        {
            try
            {
                List<String> values = ver.Split('.').ToList<string>();
                string rev = values[2];
                string bugfix = values[3];
                if (rev == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// Sets DailyInstaller from the Daily subfolder. The remote branch picks only the newest
        /// listing entry through IndexOfNewest. The build branch assigns each matching file in
        /// turn, so the last one GetFiles returns is kept without any version comparison. The
        /// special-cased name skips the remote branch.
        /// </summary>
        public void UpdateDailyInstallers()
        {



            if (WebsiteType && Name != "DoorKitSDK")
            {

                List<Tuple<string, string>> listing = new List<Tuple<string, string>>();
                bool ftpRequestSuccess = false;

                try
                {
                    string ftp = "ftp://ftp.updates.example//SoftwareUpdates//" + Name + "/Daily/";
                    listing = FTPParse.ParseTable(ftp, WebsiteProductDirectoryURL + "/Daily/");
                    ftpRequestSuccess = true;
                }
                catch (Exception ftpException)
                {
                    Console.WriteLog(ftpException.Message);
                }



                if (ftpRequestSuccess)
                {
                    try
                    {
                        // An empty listing returns from the whole method, leaving DailyInstaller
                        // as it was.
                        if (listing.Count <= 0)
                        {
                            return;
                        }
                        int index = IndexOfNewest(listing);
                        Tuple<string, string> entry = listing[index];
                        string installerName = entry.Item1;
                        string directoryURL = entry.Item2;
                        // IndexOfNewest compares all names, installer or not. If the newest one is
                        // not an installer file, no daily entry is set at all rather than falling
                        // back to an older one.
                        if (installerName.Contains(Updater.ezInstallerExtension) || installerName.Contains(".zip") || installerName.Contains(".ezi"))
                        {
                            bool isDaily = true;
                            bool isAdditional = false;
                            string name = installerName.Substring(0, installerName.IndexOf('-'));
                            int subNumberLength = installerName.LastIndexOf('.') - installerName.IndexOf('-') - 1;
                            string versionString = installerName.Substring(installerName.IndexOf('-') + 1, subNumberLength);
                            string fullURL = installerName;
                            string installerProductVersionString = "";
                            string extension = installerName.Substring(installerName.LastIndexOf('.'), 4);
                            if (extension != ".exe")
                            {
                                IsEXE = false;
                            }
                            else
                            {
                                IsEXE = true;
                            }
                            if (InstalledVersion != null)
                            {
                                installerProductVersionString = InstalledVersion;
                            }
                            Installers installer = new Installers(name, versionString, installerProductVersionString, directoryURL, "", fullURL, extension, isDaily, isAdditional);
                            DailyInstaller = installer;

                        }
                    }
                    catch (Exception ftpException)
                    {
                        Console.WriteLine(ftpException.ToString());
                    }
                }
            }

            if (BuildDirectoryPath != "")
            {
                // A missing Daily folder makes GetFiles throw, and the empty catch leaves
                // DailyInstaller unchanged without logging.
                try
                {
                    string[] filePaths = Directory.GetFiles(BuildDirectoryPath + "\\Daily\\");
                    foreach (string filePath in filePaths)
                    {

                        if (filePath.Contains("." + Updater.ezInstallerExtension) || filePath.Contains(".zip") || filePath.Contains(".ezi"))
                        {

                            bool isDaily = true;
                            bool isAdditional = false;
                            string fullFileName = filePath.Substring(filePath.LastIndexOf("\\") + 1, filePath.Length - filePath.LastIndexOf("\\") - 1);

                            string versionNumber = fullFileName.Substring(fullFileName.IndexOf('-') + 1, fullFileName.LastIndexOf('.') - fullFileName.IndexOf('-') - 1);

                            string productName = fullFileName.Substring(0, fullFileName.IndexOf('-'));

                            string installerProductVersionString = "";

                            string extension = fullFileName.Substring(fullFileName.LastIndexOf('.'), 4);

                            if (InstalledVersion != null)
                            {
                                installerProductVersionString = InstalledVersion;
                            }

                            Installers installer = new Installers(productName, versionNumber, installerProductVersionString, "", filePath, fullFileName, extension, isDaily, isAdditional);
                            DailyInstaller = installer;

                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Same flow as UpdateDailyInstallers on the Beta subfolder, producing entries flagged beta
        /// rather than daily; build-folder errors here are logged instead of ignored.
        /// </summary>
        public void UpdateBetaInstallers()
        {

            if (WebsiteType && Name != "DoorKitSDK")
            {

                List<Tuple<string, string>> listing = new List<Tuple<string, string>>();
                bool ftpRequestSuccess = false;

                try
                {
                    string ftp = "ftp://ftp.updates.example//SoftwareUpdates//" + Name + "/Beta/";
                    listing = FTPParse.ParseTable(ftp, WebsiteProductDirectoryURL + "/Beta/");
                    ftpRequestSuccess = true;
                }
                catch (Exception ftpException)
                {
                    Console.WriteLog(ftpException.Message);
                }



                if (ftpRequestSuccess)
                {
                    try
                    {
                        if (listing.Count <= 0)
                        {
                            return;
                        }
                        int index = IndexOfNewest(listing);
                        Tuple<string, string> entry = listing[index];
                        string installerName = entry.Item1;
                        string directoryURL = entry.Item2;
                        if (installerName.Contains(Updater.ezInstallerExtension) || installerName.Contains(".zip") || installerName.Contains(".ezi"))
                        {
                            bool isDaily = false;
                            bool isBeta = true;
                            bool isAdditional = false;
                            string name = installerName.Substring(0, installerName.IndexOf('-'));
                            int subNumberLength = installerName.LastIndexOf('.') - installerName.IndexOf('-') - 1;
                            string versionString = installerName.Substring(installerName.IndexOf('-') + 1, subNumberLength);
                            string fullURL = installerName;
                            string installerProductVersionString = "";
                            string extension = installerName.Substring(installerName.LastIndexOf('.'), 4);
                            if (extension != ".exe")
                            {
                                IsEXE = false;
                            }
                            else
                            {
                                IsEXE = true;
                            }
                            if (InstalledVersion != null)
                            {
                                installerProductVersionString = InstalledVersion;
                            }
                            Installers installer = new Installers(name, versionString, installerProductVersionString, directoryURL, "", fullURL, extension, isDaily, isAdditional, isBeta);
                            BetaInstaller = installer;

                        }
                    }
                    catch (Exception ftpException)
                    {
                        Console.WriteLine(ftpException.ToString());
                    }
                }
            }

            if (BuildDirectoryPath != "")
            {
                try
                {
                    string[] filePaths = Directory.GetFiles(BuildDirectoryPath + "\\Beta\\");
                    foreach (string filePath in filePaths)
                    {

                        if (filePath.Contains("." + Updater.ezInstallerExtension) || filePath.Contains(".zip") || filePath.Contains(".ezi"))
                        {

                            bool isDaily = false;
                            bool isBeta = true;
                            bool isAdditional = false;
                            string fullFileName = filePath.Substring(filePath.LastIndexOf("\\") + 1, filePath.Length - filePath.LastIndexOf("\\") - 1);

                            string versionNumber = fullFileName.Substring(fullFileName.IndexOf('-') + 1, fullFileName.LastIndexOf('.') - fullFileName.IndexOf('-') - 1);

                            string productName = fullFileName.Substring(0, fullFileName.IndexOf('-'));

                            string installerProductVersionString = "";

                            string extension = fullFileName.Substring(fullFileName.LastIndexOf('.'), 4);

                            if (InstalledVersion != null)
                            {
                                installerProductVersionString = InstalledVersion;
                            }

                            Installers installer = new Installers(productName, versionNumber, installerProductVersionString, "", filePath, fullFileName, extension, isDaily, isAdditional, isBeta);
                            BetaInstaller = installer;

                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// Collects up to three image URLs from the remote Image folder, newest first. Each listed
        /// image costs one extra FTP request for its modification time, and an image whose request
        /// fails is left out. Entries are appended to productImages, which is not cleared first.
        /// </summary>
        public void UpdateProductImages()
        {
            if (WebsiteType && Name != "DoorKitSDK")
            {
                List<Tuple<string, string>> listing = new List<Tuple<string, string>>();
                bool ftpRequestSuccess = false;

                try
                {
                    string ftp = "ftp://ftp.updates.example//SoftwareUpdates//" + Name + "/Image/";
                    listing = FTPParse.ParseTable(ftp, WebsiteProductDirectoryURL + "/Image/");
                    ftpRequestSuccess = true;
                }
                catch (Exception ftpException)
                {
                    Console.WriteLog(ftpException.Message);
                }

                if (ftpRequestSuccess)
                {
                    try
                    {
                        if (listing.Count <= 0)
                        {
                            return;
                        }
                        List<Tuple<string, DateTime>> imageData = new List<Tuple<string, DateTime>>();

                        foreach (var entry in listing)
                        {
                            string imageName = entry.Item1;
                            string directoryURL = entry.Item2;

                            // MDTM asks the FTP server for the file's last-modified time, which
                            // FtpWebResponse.LastModified exposes. The listing's URL, not this
                            // request path, is what gets stored.
                            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://ftp.updates.example//SoftwareUpdates//" + Name + "/Image/" + imageName);
                            request.Credentials = new NetworkCredential("buildserver@updates.example", "<FTP_PASSWORD>");
                            request.Method = "MDTM"; // Get last modified timestamp

                            try
                            {
                                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                                {
                                    DateTime lastModified = response.LastModified;
                                    imageData.Add(new Tuple<string, DateTime>(directoryURL, lastModified));
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("Error retrieving last modified timestamp for " + imageName + ": " + ex.Message);
                            }
                        }

                        // Sort the imageData list based on the last modified timestamp
                        imageData.Sort((tuple1, tuple2) => tuple2.Item2.CompareTo(tuple1.Item2));

                        int count = 0;

                        // Limit the iteration to a maximum of 3
                        foreach (var tuple in imageData)
                        {
                            if (count >= 3)
                            {
                                break;
                            }
                            // Process the tuple
                            productImages.Add(tuple.Item1);

                            count++;
                        }
                    }
                    catch (Exception ftpException)
                    {
                        Console.WriteLine(ftpException.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Opens a response only to read its headers and closes the stream at once. A missing
        /// Content-Length header yields null, which Convert.ToInt64 turns into 0, so the result is
        /// false. Network errors are not caught here and reach the caller.
        /// </summary>
        public bool HasSize(string url)
        {
            WebClient client = new WebClient();
            client.OpenRead(url).Close();
            var strTotalSize = client.ResponseHeaders["Content-Length"];

            long i = Convert.ToInt64(strTotalSize);
            if (i > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Second pass over Downloads that keeps only files with a non-zero InstallerBld, each
        /// marked daily by default. There is no per-file try here, so one file the Installers
        /// constructor rejects ends the scan, and the catch only logs it.
        /// </summary>
        public void UpdateFoundDailyInstallers()
        {
            try
            {


                List<Installers> localInstallers = new List<Installers>();
                DirectoryInfo downloadsDirectory = new DirectoryInfo(BaseProductPath + "\\Downloads\\");
                foreach (var file in downloadsDirectory.EnumerateFiles("*.exe").Union(downloadsDirectory.EnumerateFiles("*.ezi")).ToArray())
                {
                    if (file.FullName.Contains("." + Updater.ezInstallerExtension) || file.FullName.Contains(".zip") || file.FullName.Contains(".ezi"))
                    {
                        if (file.FullName.Contains("MCR"))
                        {
                            continue;
                        }
                        bool isDaily = true;
                        bool isAdditional = false;
                        bool isBeta = false;
                        string fileName = file.Name;
                        string versionNumber = fileName.Substring(fileName.IndexOf("-") + 1, (fileName.LastIndexOf('.') - fileName.IndexOf("-") - 1));
                        string productName = fileName.Substring(0, fileName.IndexOf('-'));
                        string installerProductVersionString = "";
                        string extension = fileName.Substring(fileName.LastIndexOf('.'), 4);
                        // A file matching DailyInstaller by name and version string takes its
                        // FullURL. One matching BetaInstaller takes its FullURL and is flagged
                        // beta instead of daily. Any other file keeps an empty URL and stays
                        // daily.
                        string fullURL = "";



                        //this is for the daily downloads

                        if (DailyInstaller != null && DailyInstaller.Name == productName && DailyInstaller.VersionString == versionNumber)
                        {
                            fullURL = DailyInstaller.FullURL;

                        }
                        else if (BetaInstaller != null && BetaInstaller.Name == productName && BetaInstaller.VersionString == versionNumber)
                        {
                            fullURL = BetaInstaller.FullURL;

                            isDaily = false;
                            isBeta = true;
                        }

                        if (InstalledVersion != null)
                        {

                            installerProductVersionString = InstalledVersion;

                        }


                        // The matched URL goes in the fourth argument, the slot remote entries use
                        // for their listing URL.
                        Installers installer = new Installers(productName, versionNumber, installerProductVersionString, fullURL, "", fileName, extension, isDaily, isAdditional, isBeta);
                        if (installer.InstallerBld != 0)
                        {
                            localInstallers.Add(installer);
                        }






                    }



                }
                installers.AddRange(localInstallers);
                // Same regrouping as UpdateFoundInstallers: a version already in the list keeps
                // its earlier entry, so a rescan never duplicates a version.
                List<Installers> FullInstall = (from x in installers
                                                group x by x.VersionString into y
                                                select y.FirstOrDefault()).ToList();
                this.Installers = FullInstall;
            }
            catch (Exception ex)
            {
                Console.WriteLog(ex.ToString());
            }
        }
        /// <summary>
        /// Finds the newest version in a daily or beta listing, in one pass
        /// </summary>
        /// <param name="list">list</param>
        /// <returns>index of the newest entry in the provided list</returns>
        private static int IndexOfNewest(List<Tuple<string, string>> list)
        {
            InstallerVersionNumbers newInstVer = null;
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                string fileName = list[i].Item1;
                int dashIndex = fileName.LastIndexOf('-');
                int extIndex = fileName.LastIndexOf('.');
                InstallerVersionNumbers checkInstVer = new InstallerVersionNumbers(fileName.Substring(dashIndex + 1, extIndex - dashIndex - 1));
                if (newInstVer == null)
                {
                    newInstVer = checkInstVer;
                    index = i;
                }
                else
                {
                    if (checkInstVer.IsGreaterThan(newInstVer))
                    {
                        newInstVer = checkInstVer;
                        index = i;
                    }
                }
            }
            return index;
        }
        /// <summary>
        /// Appends DailyInstaller and regroups by VersionString, keeping the first entry. When the
        /// list already holds that version string, the daily entry is dropped, yet ListHasDaily
        /// still becomes true. The null-conditional key lets null entries form their own group
        /// instead of throwing.
        /// </summary>
        public void IncludeDailyInstallers()
        {
            if (DailyInstaller != null)
            {
                Installers.Add(DailyInstaller);
                List<Installers> installer = (from x in Installers
                                              group x by x?.VersionString into y
                                              select y.FirstOrDefault()).ToList();
                Installers = installer.Distinct().ToList();
                ListHasDaily = true;
            }
            else
            {
                ListHasDaily = false;
            }
        }
        /// <summary>
        /// Same rule as IncludeDailyInstallers for BetaInstaller. Because the constructor calls
        /// this after the daily include, a beta with the daily's version string is the one dropped.
        /// </summary>
        public void IncludeBetaInstallers()
        {
            if (BetaInstaller != null)
            {
                Installers.Add(BetaInstaller);
                List<Installers> installer = (from x in Installers
                                              group x by x?.VersionString into y
                                              select y.FirstOrDefault()).ToList();
                Installers = installer.Distinct().ToList();
                ListHasBeta = true;
            }
            else
            {
                ListHasBeta = false;
            }
        }
        /// <summary>
        /// Removes entries flagged daily, skipping nulls, and reorders the rest by Version
        /// ascending instead of using Sort. DailyInstaller itself stays set, so
        /// IncludeDailyInstallers can put it back.
        /// </summary>
        public void ExcludeDaily()
        {

            Installers.RemoveAll(x => x?.IsDaily ?? false);
            List<Installers> newList = Installers.OrderBy(x => x?.Version).ToList();
            Installers = newList;


            ListHasDaily = false;
        }

        //Puts a list of installers from the additionalinstallers folder into this product
        public void UpdateAdditionalInstallers(string folderName)
        {
            if (WebsiteType)
            {

                List<Tuple<string, string>> listing = new List<Tuple<string, string>>();
                bool ftpRequestSuccess = false;

                try
                {
                    string ftp = "ftp://ftp.updates.example//SoftwareUpdates//" + Name + "//" + folderName + "//";
                    listing = FTPParse.ParseTable(ftp, WebsiteProductDirectoryURL + "//" + folderName + "//");
                    ftpRequestSuccess = true;
                }
                catch (Exception ftpException)
                {
                    Console.WriteLine(ftpException.ToString());
                }



                if (ftpRequestSuccess)
                {
                    try
                    {
                        foreach (Tuple<string, string> entry in listing)
                        {
                            string installerName = entry.Item1;
                            string directoryURL = entry.Item2;
                            if (installerName.Contains(Updater.ezInstallerExtension) || installerName.Contains(".zip") || installerName.Contains(".ezi"))
                            {
                                bool isDaily = false;
                                bool isAdditional = true;
                                string name = installerName.Substring(0, installerName.LastIndexOf("_"));
                                int subNumberLength = installerName.LastIndexOf('.') - installerName.IndexOf('-') - 1;
                                string versionString = installerName.Substring(installerName.IndexOf('-') + 1, subNumberLength);
                                string fullURL = installerName;
                                string installerProductVersionString = "";
                                string extension = installerName.Substring(installerName.LastIndexOf('.'), 4);
                                if (extension != ".exe")
                                {
                                    IsEXE = false;
                                }
                                else
                                {
                                    IsEXE = true;
                                }
                                if (InstalledVersion != null)
                                {
                                    installerProductVersionString = InstalledVersion;
                                }
                                Installers installer = new Installers(name, versionString, installerProductVersionString, directoryURL, "", fullURL, extension, isDaily, isAdditional);
                                AdditionalInstallers.Add(installer);
                            }
                        }
                    }
                    catch (Exception ftpException)
                    {
                        Console.WriteLog(ftpException.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Appends without regrouping. Version duplicates are collapsed only later, by
        /// IncludeDailyInstallers or IncludeBetaInstallers, and only when those have an entry to
        /// add.
        /// </summary>
        public void IncludeAdditionalInstallers()
        {
            if (AdditionalInstallers.Count > 0)
            {
                Installers.AddRange(AdditionalInstallers);
            }

        }
        /// <summary>
        /// Method to handle the process start and return of a file
        /// </summary>
        /// <param name="installer"></param>
        public void Install(Installers installer)
        {

            // A null installer does nothing. For the special-cased name, the installer is started
            // and the process exits at once, so neither the waiting nor the .ini move below
            // happens for it. Other installers block the calling thread until the started process
            // ends.
            if (installer != null)
            {



                if (Name == "DownloadCenter")
                {
                    Process.Start(installer.FileLocation ?? "");
                    Environment.Exit(0);

                }
                Process proc = Process.Start(installer.FileLocation ?? "");
                proc.WaitForExit();

                //after install code
                //move updater.ini to the correct directory if not done through installer
                string updaterPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\Updater\\";
                string ezmPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\";
                // After installing, an .ini left in the Updater folder is moved into the product's
                // folder under the base path, where DefaultInstalledpath reads it.
                if (Directory.Exists(updaterPath))
                {

                    string updaterInstallFile = Path.Combine(updaterPath, Name + "\\" + Name + ".ini");
                    string newInstallPath = Path.Combine(ezmPath, Name);
                    string installPath = Path.Combine(newInstallPath, Name + ".ini");

                    if (File.Exists(updaterInstallFile) && !File.Exists(installPath))
                    {
                        if (!Directory.Exists(newInstallPath))
                        {
                            Directory.CreateDirectory(newInstallPath);

                        }
                        File.Move(updaterInstallFile, installPath);

                        Console.WriteLine("Moved " + Name + ".ini from " + Name + " to " + newInstallPath);





                    }
                    else if (File.Exists(updaterInstallFile) && File.Exists(installPath))
                    {

                        // File.Move does not overwrite an existing target, so the old .ini is
                        // deleted first.
                        File.Delete(installPath);
                        File.Move(updaterInstallFile, installPath);
                        Console.WriteLine("Updated " + Name + ".ini in " + newInstallPath);
                    }


                }


                IsInstalled = true;
                Console.WriteLog("Finished installing ", installer.Name);
            }
        }
        public void Uninstall()
        {

            // Does nothing unless the product resolves as installed. A running process with the
            // product's name, or with the extra process name checked for one product, sets
            // IsCurrentlyRunning and returns before any uninstaller starts.
            if (IsInstalled)
            {
                try
                {
                    try
                    {
                        List<Process> processesList = Process.GetProcessesByName(Name).ToList();
                        if (Name == "SealScan")
                        {
                            processesList.AddRange(Process.GetProcessesByName("qcad").ToList());
                        }
                        if (processesList.Count > 0)
                        {
                            foreach (Process process in processesList)
                            {

                                // For the special-cased name, OK leaves the loop and continues the
                                // uninstall, while any other answer marks the product as running
                                // and returns.
                                if (Name == "DownloadCenter")
                                {
                                    if (DXMessageBox.Show("We will close download center to complete the uninstall process.", "Uninstall", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        IsCurrentlyRunning = true;
                                        return;
                                    }

                                }
                                if (process.ProcessName == Name || (process.ProcessName == "qcad" && Name == "SealScan"))
                                {
                                    IsCurrentlyRunning = true;
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLog(ex.ToString());
                    }
                    IsCurrentlyRunning = false;



                    // Strips Name plus ".exe" from the resolved executable path to get its folder:
                    // "C:\Apps\Tool\Tool.exe" minus 8 characters is "C:\Apps\Tool\". For the
                    // nested product, when no uninstaller is found there, one more level of Name
                    // plus separator is removed, turning F\Name\ into F\.
                    string backpath = DefaultInstalledpath.Substring(0, DefaultInstalledpath.Length - Name.Length - 4);
                    if (!File.Exists(backpath + "\\unins000.exe"))
                    {
                        if (Name == "SealScan")
                        {

                            backpath = backpath.Substring(0, backpath.Length - Name.Length - 1);
                        }
                    }

                    if (File.Exists(backpath + "\\unins000.exe"))
                    {
                        // The special-cased name exits right after starting its uninstaller.
                        // Otherwise the thread waits for the uninstaller and pauses three seconds.
                        // The uninstall then counts as successful when the folder or the
                        // uninstaller file is gone.
                        Process proc = Process.Start(backpath + "\\unins000.exe");
                        if (Name == "DownloadCenter")
                        {
                            Environment.Exit(0);
                        }
                        proc.WaitForExit();
                        Thread.Sleep(3000);
                        if (!Directory.Exists(backpath))
                        {

                            IsSuccessfulUninstall = true;
                            IsInstalled = false;
                            DefaultInstalledpath = "Not Installed";
                        }
                        else
                        {
                            if (!File.Exists(backpath + "\\unins000.exe"))
                            {

                                IsSuccessfulUninstall = true;
                                IsInstalled = false;
                                DefaultInstalledpath = "Not Installed";
                            }
                            else
                            {
                                IsSuccessfulUninstall = false;
                                IsInstalled = true;
                            }

                        }
                    }
                    else
                    {
                        // Without an uninstaller in the folder nothing is run, and the uninstall
                        // is reported as failed.
                        IsSuccessfulUninstall = false;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLog("Not running the unintstaller, try deleting it through windows", ex);
                }

            }

        }
        public void DeleteInstaller(Installers installer)
        {
            // Deletes the downloaded file if present and marks the entry as not downloaded. Only
            // Local-type entries are also removed from Installers, so entries of other types stay
            // listed.
            if (installer != null)
            {

                string installerPath = installer.FileLocation;
                if (File.Exists(installerPath))
                {
                    File.Delete(installerPath);
                    installer.IsDownloaded = false;
                }
                if (installer.Type == DownloadCenter.Model.Installers.InstallerType.Local)
                {
                    Installers.Remove(installer);
                }
            }

        }
        public void ImportInstaller(string name, string directory)
        {
            // Copies the file into Downloads under the given name, overwriting any existing one,
            // then reruns both local scans. Their VersionString regrouping keeps versions already
            // listed from being added twice.
            try
            {
                File.Copy(directory, (BaseProductPath + "\\Downloads\\" + name), true);
                UpdateFoundInstallers();
                UpdateFoundDailyInstallers();
            }
            catch (Exception ex)
            {
                Console.WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// puts the path at the top of the txt file and updates the installed path
        /// </summary>
        /// <param name="path"></param>
        public void SetDefaultInstalledPath(InstallPaths path)
        {
            // Rewrites both records of the install location. First the path-list .txt is
            // rewritten, through a temp file that replaces the original, with the currently
            // resolved path on top followed by the remaining distinct lines. Then the .ini is
            // rebuilt as an "[Install Path]" line followed by "Path=" and the folder, which is the
            // second line DefaultInstalledpath reads.
            try
            {
                Console.WriteLog("Setting default install path to ", path.Path);
                string pdmCont = "";
                char[] newInfo;
                List<string> collected = new List<string>();
                List<string> distinctCollected = new List<string>();

                if (File.Exists(BaseProductPath + "\\" + Name + ".txt"))
                {

                    foreach (string line in File.ReadAllLines(BaseProductPath + "\\" + Name + ".txt"))
                    {

                        collected.Add(line);
                    }
                    distinctCollected = collected.Distinct().ToList();
                    TextWriter tw = new StreamWriter(BaseProductPath + "\\" + Name + "Temp.txt");
                    // The current resolved path, not the new one, is moved to the top, and only
                    // when it is a real path, so placeholder strings are never written into the
                    // list.
                    if (distinctCollected.Contains(DefaultInstalledpath))
                    {
                        distinctCollected.Remove(DefaultInstalledpath);
                    }

                    if (IsInstalled) { tw.WriteLine(DefaultInstalledpath); }

                    foreach (string line in distinctCollected)
                    {

                        tw.WriteLine(line);
                    }
                    tw.Close();
                    File.Delete(BaseProductPath + "\\" + Name + ".txt");
                    File.Move(BaseProductPath + "\\" + Name + "Temp.txt", BaseProductPath + "\\" + Name + ".txt");
                }

                pdmCont = "[Install Path]";
                newInfo = pdmCont.ToCharArray();
                byte[] t = Encoding.ASCII.GetBytes(Environment.NewLine);

                // The old .ini is deleted because FileMode.OpenOrCreate does not truncate: writing
                // a shorter text over a longer file would leave its old trailing bytes.
                if (File.Exists(BaseCalvoMexPath + Name + "\\" + Name + ".ini"))
                {
                    File.Delete(BaseCalvoMexPath + Name + "\\" + Name + ".ini");
                }

                // An executable path is cut back to its folder so the getter can append Name +
                // ".exe" again: "Path=C:\Apps\Tool\Tool.exe" becomes "Path=C:\Apps\Tool\". A
                // folder path is stored unchanged.
                string newBody = "Path=" + path.Path;
                if (newBody.Contains(".exe") || newBody.Contains(".zip"))
                {
                    newBody = newBody.Substring(0, newBody.Length - Name.Length - 4);
                }
                // Encoding.ASCII replaces any non-ASCII character with '?', so a path containing
                // such characters is stored altered. A missing product folder under the base path
                // makes this open throw, and the catch only logs it.
                using (Stream m = new FileStream(BaseCalvoMexPath + Name + "\\" + Name + ".ini", FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    m.Seek(0, SeekOrigin.Begin);
                    m.Write(Encoding.ASCII.GetBytes(newInfo), 0, Encoding.ASCII.GetBytes(newInfo).Length);
                    m.Write(t, 0, t.Length);
                    m.Write(Encoding.ASCII.GetBytes(newBody.ToCharArray()), 0, Encoding.ASCII.GetBytes(newBody.ToCharArray()).Length);
                    m.Close();
                }

                DefaultInstalledpath = path.Path;
            }
            catch (Exception ex)
            {

                Console.WriteLog("Error setting default install path", ex.ToString());
            }
        }

        /// <summary>
        /// Same rewrite as SetDefaultInstalledPath, with "Path=Not Installed" as the body;
        /// DefaultInstalledpath then finds no executable and returns the placeholder. Unlike
        /// SetDefaultInstalledPath, the resolved path is written to the top of the list even when
        /// it is a placeholder, and every error is swallowed.
        /// </summary>
        public void ResetDefaultInstalledPath()
        {
            try
            {
                string pdmCont = "";
                char[] newInfo;
                List<string> collected = new List<string>();
                List<string> distinctCollected = new List<string>();


                // Without a path list there is nothing to reorder; the .ini is still reset below.
                if (File.Exists(BaseProductPath + "\\" + Name + ".txt"))
                {
                    foreach (string line in File.ReadAllLines(BaseProductPath + "\\" + Name + ".txt"))
                    {

                        collected.Add(line);
                    }
                    distinctCollected = collected.Distinct().ToList();
                    TextWriter tw = new StreamWriter(BaseProductPath + "\\" + Name + "Temp.txt");

                    tw.WriteLine(DefaultInstalledpath);

                    foreach (string line in distinctCollected)
                    {

                        tw.WriteLine(line);
                    }
                    tw.Close();
                    File.Delete(BaseProductPath + "\\" + Name + ".txt");
                    File.Move(BaseProductPath + "\\" + Name + "Temp.txt", BaseProductPath + "\\" + Name + ".txt");
                }


                pdmCont = "[Install Path]";
                newInfo = pdmCont.ToCharArray();
                byte[] t = Encoding.ASCII.GetBytes(Environment.NewLine);

                if (File.Exists(BaseCalvoMexPath + Name + "\\" + Name + ".ini"))
                {
                    File.Delete(BaseCalvoMexPath + Name + "\\" + Name + ".ini");
                }

                string newBody = "Path=Not Installed";

                using (Stream m = new FileStream(BaseCalvoMexPath + Name + "\\" + Name + ".ini", FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    m.Seek(0, SeekOrigin.Begin);
                    m.Write(Encoding.ASCII.GetBytes(newInfo), 0, Encoding.ASCII.GetBytes(newInfo).Length);
                    m.Write(t, 0, t.Length);
                    m.Write(Encoding.ASCII.GetBytes(newBody.ToCharArray()), 0, Encoding.ASCII.GetBytes(newBody.ToCharArray()).Length);
                    m.Close();
                }

                DefaultInstalledpath = "Not Installed";
            }
            catch
            {

            }
        }

        public void SetStartingAsDefault(string name)
        {

            // Uses the path the calling program passed in as both the path and the base directory
            // of the new entry.
            string path = ((App)Application.Current).CallingPath;
            InstallPaths installPath = new InstallPaths(path, name, path);
            SetDefaultInstalledPath(installPath);
        }



        /// <summary>
        /// Each runtime installer method starts one fixed file from Downloads and blocks until it
        /// exits. This one logs failures; the others below swallow them.
        /// </summary>
        public void Install64MathworksInstallerSlam2()
        {
            try
            {


                ProcessStartInfo slam2InstallMathworks = new ProcessStartInfo
                {
                    FileName = (BaseProductPath + "Downloads\\MCRInstaller_R714_win64_installer.exe"),

                };
                Process exeProcess = Process.Start(slam2InstallMathworks);
                exeProcess.WaitForExit();
            }
            catch(Exception ex)
            {
                Console.WriteLog(ex);
            }
        }

        public void Install64MathWorksInstaller()
        {
            try
            {
                ProcessStartInfo InstallMathwork = new ProcessStartInfo
                {
                    FileName = (BaseProductPath + "Downloads\\MCR_R2015a_win64_installer.exe"),

                };
                Process exeProcess = Process.Start(InstallMathwork);
                exeProcess.WaitForExit();
            }
            catch
            {

            }
        }
        /// <summary>
        /// removes the mathworks installers depending on the version (SLAMX)
        /// </summary>
        /// <param name="version"> 32 or 64 </param>
        public void DeleteMathWorks(string version)
        {
            // One product name uses one pair of runtime file names, and every other name uses the
            // other pair. For that name, any version other than "64" deletes the win32 file; for
            // the others, any value other than "32" deletes the win64 file.
            try
            {
                Console.WriteLog("Removing mathworks ", version);
                if (Name == "EZSlamX")
                {
                    if (version == "64")
                    {
                        if (File.Exists(BaseProductPath + "Downloads\\MCR_R2015a_win64_installer.exe"))
                        {

                            File.Delete(BaseProductPath + "Downloads\\MCR_R2015a_win64_installer.exe");


                        }

                    }
                    else
                    {
                        if (File.Exists(BaseProductPath + "Downloads\\MCR_R2015a_win32_installer.exe"))
                        {

                            File.Delete(BaseProductPath + "Downloads\\MCR_R2015a_win32_installer.exe");


                        }
                    }
                }
                else
                {
                    if (version == "32")
                    {
                        if (File.Exists(BaseProductPath + "Downloads\\MCRInstaller_R714_win32_installer.exe"))
                        {

                            File.Delete(BaseProductPath + "Downloads\\MCRInstaller_R714_win32_installer.exe");


                        }
                    }
                    else
                    {
                        if (File.Exists(BaseProductPath + "Downloads\\MCRInstaller_R714_win64_installer.exe"))
                        {

                            File.Delete(BaseProductPath + "Downloads\\MCRInstaller_R714_win64_installer.exe");


                        }

                    }
                }
            }
            catch
            {

            }
        }

        public void Install32MathworksInstallerSlam2()
        {
            try
            {


                ProcessStartInfo slam2InstallMathworks = new ProcessStartInfo
                {
                    FileName = (BaseProductPath + "Downloads\\MCRInstaller_R714_win32_installer.exe"),

                };
                Process exeProcess = Process.Start(slam2InstallMathworks);
                exeProcess.WaitForExit();
            }
            catch
            {

            }
        }

        public void Install32MathWorksInstaller()
        {
            try
            {
                ProcessStartInfo InstallMathwork = new ProcessStartInfo
                {
                    FileName = (BaseProductPath + "Downloads\\MCR_R2015a_win32_installer.exe"),

                };
                Process exeProcess = Process.Start(InstallMathwork);
                exeProcess.WaitForExit();
            }
            catch
            {

            }
        }
        public void CheckForNewerRelease()
        {

        }

        internal void RollBackRestorePoint(RestorePoints restorePoint, ProductChecker appProdChecker)
        {

            // The install folder is the resolved executable path minus Name plus ".exe". When
            // nothing is installed, a fixed folder under Program Files named after the product is
            // used, and it is created if needed.
            string path = IsInstalled ? DefaultInstalledpath.Substring(0, DefaultInstalledpath.Length - Name.Length - 4) : "";
            string tempPath = tempZipPath;
            string restorePath = restorePoint.Location;
            string pubDir = BaseProductPubPath;
            string installPath = path;

            try
            {

                if (!IsInstalled)
                {
                    installPath = @"C:\Program Files\CalvoMex\" + Name;
                }
                if (!Directory.Exists(installPath))
                {
                    Directory.CreateDirectory(installPath);
                }

                // The archive is unpacked into the cleared temp folder before anything is deleted,
                // so a missing or unreadable restore zip fails while the installed files are still
                // intact. It is expected to hold Name.zip and NameData.zip, the names the
                // CreateRestorePoint methods give.
                RestoreHelper.ClearAndCreateTempZipFolder(tempPath);

                ZipFile.ExtractToDirectory(restorePath, tempPath);


                    DirectoryInfo installDir = new DirectoryInfo(installPath);

                // ZipFile.ExtractToDirectory fails when a target file already exists, which is why
                // the install folder and then the public data folder are emptied before each
                // extraction.
                foreach (FileInfo file in installDir.GetFiles())

                {
                    file.Delete();
                }

                foreach (DirectoryInfo subDirectory in installDir.GetDirectories())

                {
                    subDirectory.Delete(true);
                }


                ZipFile.ExtractToDirectory(tempZipPath + "//" + Name + ".zip", installPath);


                // Because the public data folder is the product folder that also holds the .ini,
                // this wipe replaces the .ini with the copy captured in the restore point.
                if (Directory.Exists(pubDir))
                {
                    DirectoryInfo pubDirectory = new DirectoryInfo(pubDir);

                    foreach (FileInfo file in pubDirectory.GetFiles())

                    {
                        file.Delete();
                    }

                    foreach (DirectoryInfo subDirectory in pubDirectory.GetDirectories())

                    {
                        subDirectory.Delete(true);
                    }
                }
                ZipFile.ExtractToDirectory(tempZipPath + "//" + Name + "Data.zip", BaseProductPubPath);


                // Create a new DirectoryInfo instance from the specified directory path
                DirectoryInfo directoryInfo = new DirectoryInfo(installPath);

                // Get the current access control list (ACL) for the directory
                DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();

                // Give full control to the account doing the rollback, not to every local user
                directorySecurity.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));

                // Set the modified ACL back to the directory
                directoryInfo.SetAccessControl(directorySecurity);
                // DefaultInstalledpath is normally an executable path while installPath is a
                // folder, so they usually differ. The .ini is then rewritten with the folder,
                // which SetDefaultInstalledPath stores as given because it contains no ".exe".
                if (DefaultInstalledpath != installPath)
                {
                    InstallPaths rollbackPath = new InstallPaths(installPath, Name, installPath);
                    SetDefaultInstalledPath(rollbackPath);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLog("Failed to rollback ");
                Console.WriteLog(ex.ToString());
            }


        }

        internal void DeleteRestorePoint(RestorePoints restorePoint)
        {
            // A restore point whose file is missing is left alone; otherwise the file is deleted
            // and the list is cleared and rebuilt from the folder.
            if (restorePoint != null)
            {

                string restorePath = restorePoint.Location;
                if (File.Exists(restorePath))
                {
                    File.Delete(restorePath);
                    RestorePointsList.Clear();
                    UpdateRestorePoints();
                }
            }
        }
        private void UpdateRestorePoints()
        {
            // Rebuilds the list from every .zip in RestorePoints. The sort compares only the date
            // part of DateCreated, newest first, so restore points from the same day have no
            // defined order among themselves.
            try
            {

                string[] filePaths = Directory.GetFiles(BaseProductPath + "\\RestorePoints", "*.zip");
                List<RestorePoints> tempList = new List<RestorePoints>();

                if (filePaths != null)
                {
                    foreach (string filePath in filePaths)
                    {
                        string fileResFileName = Path.GetFileNameWithoutExtension(filePath);

                        RestorePoints restorePoint = new RestorePoints(filePath, fileResFileName);
                        tempList.Add(restorePoint);
                    }
                    RestorePointsList = tempList.Distinct().ToList();
                    RestorePointsList.Sort((x, y) => DateTime.Compare(y.DateCreated.Date, x.DateCreated.Date));
                }

            }
            catch (Exception ex)
            {
                Console.WriteLog(ex.ToString());
            }
        }
        /// <summary>
        /// Sums the install folder and the public data folder and flags totals above 250 MiB: 200
        /// MiB plus 60 MiB is 260 MiB, which sets the flag. The flag is written on the UI thread.
        /// Any failure, such as a placeholder path that names no folder, leaves it unchanged.
        /// </summary>
        public void GetFolderSize()
        {
            try
            {
                string path = DefaultInstalledpath.Substring(0, DefaultInstalledpath.Length - Name.Length - 4);
                long productSize = GetFolderSize(path);
                long dataSize = GetFolderSize(BaseProductPubPath);

                if (((float)(productSize + dataSize) / (1024 * 1024)) > 250)
                {
                    Application.Current.Dispatcher.Invoke((Action)delegate
                    {
                        LargeFileSizeDetected = true;
                    });
                }
                else
                {
                    Application.Current.Dispatcher.Invoke((Action)delegate
                    {
                        LargeFileSizeDetected = false;
                    });
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Requires an installed product and a cleared temp folder. The install folder is zipped
        /// into temp as Name.zip and the public data as NameData.zip. Temp itself is then zipped
        /// into RestorePoints, with the description as the file name, giving the layout
        /// RollBackRestorePoint unpacks. A description with characters invalid in file names makes
        /// the zip fail, and the catch rebuilds the list and logs.
        /// </summary>
        public void CreateRestorePointFromDefault(string restoreDescription, ProductChecker appProdChecker)
        {
            Console.WriteLog("Creating restore point ", Name);

            IsCreatingRestore = true;
            if (IsInstalled && RestoreHelper.ClearAndCreateTempZipFolder(tempZipPath, appProdChecker) && DefaultInstalledpath != "")
            {
                string path = DefaultInstalledpath.Substring(0, DefaultInstalledpath.Length - Name.Length - 4);
                string restorePointPath = BaseProductPath + "\\RestorePoints";
                try
                {

                    ZipFile.CreateFromDirectory(path, tempZipPath + Name + ".zip");
                    ZipFile.CreateFromDirectory(BaseProductPubPath, tempZipPath + Name + "Data.zip");
                    ZipFile.CreateFromDirectory(tempZipPath, restorePointPath + "\\" + restoreDescription + ".zip");
                    // UpdateRestorePoints rebuilds RestorePointsList from the folder right after,
                    // replacing this added entry.
                    RestorePoints newRestore = new RestorePoints(tempZipPath, restoreDescription);
                    RestorePointsList.Add(newRestore);
                    UpdateRestorePoints();
                    LargeFileSizeDetected = false;
                }
                catch (Exception ex)
                {
                    UpdateRestorePoints();
                    Console.WriteLog(ex);
                }
            }
            IsCreatingRestore = false;
        }

        /// <summary>
        /// Same layout as CreateRestorePointFromDefault, but it zips path.BaseDirectory. There is
        /// no catch, so errors reach the caller. The temp folder must be empty, because
        /// ZipFile.CreateFromDirectory fails when the target zip already exists.
        /// </summary>
        public void CreateRestorePointByLocation(string restoreDescription, InstallPaths path, ProductChecker appProdChecker)
        {

            IsCreatingRestore = true;
            if (IsInstalled && RestoreHelper.ClearAndCreateTempZipFolder(tempZipPath, appProdChecker) && path.Path != "")
            {
                string restorePointPath = BaseProductPath + "\\RestorePoints";
                ZipFile.CreateFromDirectory(path.BaseDirectory, tempZipPath + Name + ".zip");
                ZipFile.CreateFromDirectory(BaseProductPubPath, tempZipPath + Name + "Data.zip");
                ZipFile.CreateFromDirectory(tempZipPath, restorePointPath + "\\" + restoreDescription + ".zip");
                LargeFileSizeDetected = false;
                UpdateRestorePoints();
            }
            IsCreatingRestore = false;
        }

        /// <summary>
        /// Adds the length of every file in all subfolders; a missing folder throws to the caller.
        /// </summary>
        private long GetFolderSize(string path)
        {
            string[] files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);
            long totalSize = 0;

            foreach (string file in files)
            {
                FileInfo fileInfo = new FileInfo(file);
                totalSize += fileInfo.Length;
            }
            return totalSize;
        }
        public void ExportRestorePoint(RestorePoints restore, string location)
        {
            // Copies with overwrite; a missing source does nothing.
            if (File.Exists(restore.Location))
            {
                File.Copy(restore.Location, location, true);
            }
        }
        public void ImportRestorePoint(string Name, string Directory)
        {
            // The Name and Directory parameters hide the property and the System.IO class. Name
            // becomes the file name, and it must end in .zip for the rescan's filter to list it.
            File.Copy(Directory, (BaseProductPath + "\\RestorePoints\\" + Name), true);
            UpdateRestorePoints();
        }
        public void UpdateDefaultPath()
        {
            // Marks every InstallPaths entry whose Path equals the resolved path as default,
            // without clearing the flag on the others. If none matches, a new default entry goes
            // to the front. The discovery placeholder passes this check and can be inserted as a
            // path.
            if (DefaultInstalledpath != "Not Installed")
            {
                bool found = false;
                foreach (InstallPaths path in InstallPaths)
                {
                    if (path.Path == DefaultInstalledpath)
                    {
                        found = true;
                        path.isDefault = true;

                    }

                }
                if (!found)
                {
                    InstallPaths path = new InstallPaths(DefaultInstalledpath, Name, DefaultInstalledpath);
                    path.isDefault = true;
                    InstallPaths.Insert(0, path);
                }

            }

        }
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares Name only, with case-sensitive ordinal string equality.
        /// </summary>
        public bool Equals(Products other)
        {
            return Name == other.Name;
        }

        /// <summary>
        /// Equal names give 0; otherwise the comparison is reversed, so sorting gives descending
        /// Name order. For "Alpha" and "Beta", "Beta".CompareTo("Alpha") is positive, so Alpha
        /// sorts after Beta.
        /// </summary>
        public int CompareTo(Products other)
        {
            if (Name == other.Name)
            {
                return Name.CompareTo(other.Name);
            }
            else
            {
                return other.Name.CompareTo(Name);
            }

        }

        internal void UpdateInstalledPaths()
        {
            // Gathers install paths from the .ini and then from the path-list .txt, and adds to
            // InstallPaths each one that Contains does not already find.
            try
            {
                string productName = Name;
                string filePath = BaseUpdaterPath + "\\" + productName + "\\" + productName + ".txt";
                List<InstallPaths> localInstallPathList = new List<InstallPaths>();
                List<string> programInstallPaths = new List<string>();
                List<string> localInstallPaths = new List<string>();

                string initializerPath = BaseCalvoMexPath + Name + "\\" + Name + ".ini";
                if (File.Exists(initializerPath))
                {
                    programInstallPaths.Add(initializerPath);
                    string[] initLines = File.ReadAllLines(initializerPath);
                    if (initLines.Length >= 2)
                    {


                        // A folder is not a file, so for the nested product the subfolder form
                        // F\Name\Name.exe is used here whenever the stored value is a folder,
                        // while the getter tries F\Name.exe first. Other products get F + Name +
                        // ".exe".
                        string stringPath = initLines[1].Substring(initLines[1].IndexOf('=') + 1);

                        if (!File.Exists(stringPath) && Name == "SealScan")
                        {
                            stringPath = stringPath + Name + "\\" + Name + ".exe";
                        }
                        else
                        {
                            stringPath = stringPath + Name + ".exe";
                        }
                        if (File.Exists(stringPath))
                        {
                            localInstallPaths.Add(stringPath);
                            InstallPaths installPath = new InstallPaths(stringPath, Name, DefaultInstalledpath);
                            localInstallPathList.Add(installPath);
                        }



                    }
                }

                if (File.Exists(filePath))
                {

                    // Read the lines from the file
                    string[] lines = File.ReadAllLines(filePath);

                    // Iterate through each line in the file
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // Each line of the path list is taken as a path as it stands, blank lines
                        // included; a line already collected from the .ini, compared by Path, is
                        // skipped.
                        string line = lines[i];

                        // Check if the current line doesn't already exist in the list
                        if (!localInstallPathList.Any(p => p.Path == line))
                        {
                            // Create a new installPath object with the current line and properties
                            InstallPaths installPath = new InstallPaths(line, Name, DefaultInstalledpath);

                            // Add the new installPath object to the list
                            localInstallPathList.Add(installPath);
                        }
                    }
                }
                // Contains uses the InstallPaths type's own equality, so running this method again
                // adds only entries that this equality treats as new.
                foreach (InstallPaths foundPath in localInstallPathList)
                {
                    if (!InstallPaths.Contains(foundPath))
                    {
                        this.InstallPaths.Add(foundPath);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLog(e.ToString());
            }


        }
    }
}
