/*
 * Models one installer the download center can offer for a product, whether from a website, a
 * build server or a local file, and compares it with the copy installed on the machine. The
 * constructor parses the installer's version into the Installer* fields and Version.
 * CurrentlyInstalledVersion reads the installed executable's product version through the product's
 * .txt or .ini file, and as a side effect fills the Current* fields. Size and
 * InstallerCreationDate start a background FTP query through FetchFromFTPServer and return the
 * cached value. When that query finishes it updates the cache and raises PropertyChanged, so bound
 * views refresh. InstallerRelativeToCurrent, InstallerToolTip and the comparison members turn the
 * two versions into display state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using DownloadCenter.Class;
using System.ComponentModel;

namespace DownloadCenter.Model
{
    /// <summary>
    /// Sorting with CompareTo groups installers by Name. Within a name, newer versions come first,
    /// because InstallerVersionNumbers.CompareTo orders in descending order.
    /// </summary>
    public class Installers : CommonBase, IComparable<Installers>
    {
        #region Installer Comparison


        /// <summary>
        /// The checks run in priority order: the additional, daily and beta flags win over any
        /// version comparison.
        /// </summary>
        public Color InstallerRelativeToCurrent
        {
            get
            {
                if (this.IsAdditional)
                {
                    return Installers.Color.Warning;
                }
                if (this.IsDaily)
                {
                    return Installers.Color.Daily;
                }
                if (this.IsBeta)
                {
                    return Installers.Color.Beta;
                }
                // IsDowngrade is recomputed on every read of this property, so it reflects only
                // the most recent evaluation.
                IsDowngrade = false;
                // CurrentlyInstalledVersion re-reads the disk on each access, so this colour
                // follows installs made after the object was built.
                if (this.CurrentlyInstalledVersion == this.VersionString)
                {
                    return Installers.Color.Current;
                }
                if (this.CurrentlyInstalledVersion == "")
                {
                    return Installers.Color.Update;
                }
                // Both strings must parse as "a.b", "a.b.c" or "a.b.c.d". Any other shape makes
                // InstallerVersionNumbers throw, and nothing here catches it.
                InstallerVersionNumbers installed = new InstallerVersionNumbers(this.CurrentlyInstalledVersion);
                InstallerVersionNumbers thisInstaller = new InstallerVersionNumbers(this.VersionString);
                if (thisInstaller.IsLessThan(installed))
                {
                    this.IsDowngrade = true;
                    return Installers.Color.DownGrade;
                }
                return Installers.Color.Update;
            }
        }

        #endregion

        #region Properties
        private string _Name;
        private string _CurrentlyInstalledVersion;
        /// <summary>
        /// Starts as "N/A" and is overwritten by the local file size, an FTP result or "Not
        /// Downloaded".
        /// </summary>
        private string _size = "N/A";
        /// <summary>
        /// Filled asynchronously by FetchFromFTPServer with the date part of the server timestamp.
        /// </summary>
        private string installerCreationDate = "N/A";

        /// <summary>
        /// Together with currentFetchUrl, this keeps duplicate FTP queries from starting: a query
        /// for the same URL is skipped while the previous task is still running.
        /// </summary>
        public Task<FtpWebResponse> currentFetchTask;
        public string currentFetchUrl = "";
        /// <summary>
        /// Only installers whose Name is in this list send FTP queries; all others keep their
        /// default size and date text.
        /// </summary>
        public List<string> ProductNames = new List<string>(new string[] { "Audit", "EZCalibrator", "DownloadCenter", "CalvoMex.EzDiagnostic", "EZSlamX", "PLS", "EZMotion", "IOManager", "SpeedPod", "ForcePod", "PressurePod", "SensorPod", "EnergyPod", "MyPod", "SealScan", "SealScanFirmware" });
        #endregion

        #region Various Properties

        public Installers(string name, string installerVersionNum, string currentlyInstalledVersion, string fullURL, string buildDirectoryPath, string installerFullName, string extension, Boolean isDaily, Boolean isAdditional, Boolean isBeta = false)
        {
            this.Name = name;
            this.VersionString = installerVersionNum;
            this.FullURL = fullURL;
            this.BuildDirectoryPath = buildDirectoryPath;
            this.InstallerFullName = installerFullName;
            this._CurrentlyInstalledVersion = "";
            this.Extension = extension;
            this.IsDaily = isDaily;
            this.IsBeta = isBeta;
            this.IsAdditional = isAdditional;
            // Read only for its side effect: for non-additional installers the getter fills
            // CurrentMaj through CurrentBld. Name, Extension and IsAdditional must be assigned
            // before this line, because the getter uses them.
            var temp = this.CurrentlyInstalledVersion;

            if (!isAdditional)
            {
                // ParseVersion must run before the Audit check below, because IsLessThan reads the
                // Installer* fields it sets.
                this.ParseVersion();
            }

            if (this.Name == "Audit")
            {
                InstallerVersionNumbers oldFramework = new InstallerVersionNumbers("5.0.0.0");

                // For example, "4.9.3" parses to 4 < 5, so UsesOldFramework is true; "5.0.0" is
                // not less, so it is false.
                if (this.IsLessThan(oldFramework))
                {
                    this.UsesOldFramework = true;
                }
                else
                {
                    this.UsesOldFramework = false;
                }
            }
            // For additional installers the version text is replaced with a bitness label taken
            // from the name. FileLocation and IsDownloaded then look for files ending in "-32 Bit"
            // or "-64 Bit". Version stays null.
            if (isAdditional)
            {
                if (name.Contains("32"))
                {
                    this.VersionString = "32 Bit";
                }
                else
                {
                    this.VersionString = "64 Bit";
                }
            }
            else
            {
                // Parsed from the constructor argument, which equals VersionString at this point.
                this.Version = new InstallerVersionNumbers(installerVersionNum);
            }
            if (!isBeta && !this.IsDaily)
            {
                this.IsRelease = true;
            }
            else
            {
                this.IsRelease = false;
            }
        }

        public InstallerType Type
        {
            get
            {
                #region Getter
                // A non-empty BuildDirectoryPath means Build whatever FullURL holds;
                // SourceInstaller applies the same rule to produce display text.
                if (this.FullURL == "" && this.BuildDirectoryPath == "")
                {
                    return InstallerType.Local;
                }
                else if (this.FullURL != "" && this.BuildDirectoryPath == "")
                {
                    return InstallerType.Website;
                }
                else
                {
                    return InstallerType.Build;
                }
                #endregion
            }
        }
        public InstallerVersionNumbers Version { get; set; }
        public string BasePath
        {
            get
            {
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter\\";
            }
        }

        public string BaseLocalPath
        {
            get
            {
                // Has no trailing separator, so callers add "\\" before file names.
                return this.BasePath + this.Name + "\\Downloads";
            }
        }
        public string ProductPath
        {
            get
            {
                return this.BasePath + this.Name + "\\";
            }
        }

        public string InitPath
        {
            get
            {
                // For products other than DownloadCenter, removing "DownloadCenter" from the
                // product path moves the .ini up to <CommonDocuments>\CalvoMex\<Name>\<Name>.ini.
                // For example, Audit resolves to ...\CalvoMex\Audit\Audit.ini.
                if (this.Name != "DownloadCenter")
                {
                    return this.ProductPath.Replace("DownloadCenter", "") + this.Name + ".ini";
                }
                // DownloadCenter's own .ini sits in the base folder as
                // ...\DownloadCenter\DownloadCenter.ini.
                return this.BasePath + this.Name + ".ini";

            }
            set
            {

            }
        }

        public string TxtPath
        {
            get
            {
                // Unlike InitPath, the .txt file always stays under the DownloadCenter folder, as
                // ...\DownloadCenter\<Name>\<Name>.txt.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter\\" + this.Name + "\\" + this.Name + ".txt";
            }
            set
            {

            }
        }

        public string FileLocation
        {
            get
            {
                return this.BaseLocalPath + "\\" + this.Name + "-" + this.VersionString + this.Extension;
            }
            set
            {

            }
        }

        #endregion

        #region Getter and Setters
        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;

            }
        }

        public int CurrentMaj { get; set; }
        public int CurrentMin { get; set; }
        public int CurrentRev { get; set; }
        public int CurrentBld { get; set; }
        public int InstallerMaj { get; set; }
        public int InstallerMin { get; set; }
        public int InstallerRev { get; set; }
        public int InstallerBld { get; set; }

        public string CurrentlyInstalledVersion
        {
            get
            {
                string ini = InitPath;
                string txt = TxtPath;
                if (!this.IsAdditional)
                {
                    

                    // When the app was launched on behalf of this product (CallingName matches
                    // Name, ignoring case), the .txt file takes precedence, then the .ini file,
                    // then the calling path itself.
                    if (((App)Application.Current).wasCalled && ((App)Application.Current).CallingName?.ToLower() == this.Name.ToLower())
                    {
                        if (File.Exists(txt))
                        {
                            string[] lines = File.ReadAllLines(txt);
                            if (lines.Length >= 1)
                            {
                                // The first line of the .txt file is treated as the full path of
                                // the executable.
                                string path = lines[0];
                                if (lines.Length >= 1)
                                {
                                    path = lines[0];
                                    if (File.Exists(path))
                                    {
                                        FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
                                        this.CurrentMaj = myFileVersionInfo.ProductMajorPart;
                                        this.CurrentMin = myFileVersionInfo.ProductMinorPart;
                                        this.CurrentRev = myFileVersionInfo.ProductBuildPart;
                                        this.CurrentBld = myFileVersionInfo.ProductPrivatePart;
                                        _CurrentlyInstalledVersion = this.CurrentMaj.ToString() + "." + this.CurrentMin.ToString() + "." + this.CurrentRev.ToString() + "." + this.CurrentBld.ToString();
                                        return _CurrentlyInstalledVersion;
                                    }
                                    else
                                    {
                                        _CurrentlyInstalledVersion = "Not Installed";
                                        return _CurrentlyInstalledVersion;
                                    }
                                }
                            }
                        }
                        else if (File.Exists(ini))
                        {
                            string[] lines = File.ReadAllLines(ini);
                            if (lines.Length >= 2)
                            {
                                // The installed folder is the text after the first '=' on the .ini
                                // file's second line. With no '=', the whole line is used.
                                string currentPath = lines[1].Substring((lines[1].IndexOf('=')) + 1);
                                // The file looked up uses this installer's Extension, so an .ezi
                                // installer looks for <Name>.ezi in that folder.
                                currentPath = currentPath + "\\" + this.Name + this.Extension;
                                if (File.Exists(currentPath))
                                {
                                    FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(currentPath);
                                    this.CurrentMaj = myFileVersionInfo.ProductMajorPart;
                                    this.CurrentMin = myFileVersionInfo.ProductMinorPart;
                                    this.CurrentRev = myFileVersionInfo.ProductBuildPart;
                                    this.CurrentBld = myFileVersionInfo.ProductPrivatePart;
                                    _CurrentlyInstalledVersion = this.CurrentMaj.ToString() + "." + this.CurrentMin.ToString() + "." + this.CurrentRev.ToString() + "." + this.CurrentBld.ToString();
                                    return _CurrentlyInstalledVersion;
                                }
                                else
                                {
                                    _CurrentlyInstalledVersion = "Not Installed";
                                    return _CurrentlyInstalledVersion;
                                }
                            }
                        }
                        else
                        {
                            // Neither file exists, so the calling path is read directly.
                            // GetVersionInfo throws if that file is missing, and nothing here
                            // catches the exception.
                            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(((App)Application.Current).CallingPath);
                            this.CurrentMaj = myFileVersionInfo.ProductMajorPart;
                            this.CurrentMin = myFileVersionInfo.ProductMinorPart;
                            this.CurrentRev = myFileVersionInfo.ProductBuildPart;
                            this.CurrentBld = myFileVersionInfo.ProductPrivatePart;
                            _CurrentlyInstalledVersion = this.CurrentMaj.ToString() + "." + this.CurrentMin.ToString() + "." + this.CurrentRev.ToString() + "." + this.CurrentBld.ToString();
                            return _CurrentlyInstalledVersion;

                        }
                        // Reached when the .txt file is empty or the .ini file has fewer than two
                        // lines.
                        _CurrentlyInstalledVersion = "Not Installed";
                        return _CurrentlyInstalledVersion;
                    }
                    else
                    {
                        if (File.Exists(ini))
                        {
                            string[] lines = File.ReadAllLines(ini);
                            if (lines.Length >= 2)
                            {
                                string currentPath = lines[1].Substring((lines[1].IndexOf('=')) + 1);
                                currentPath = currentPath + "\\" + this.Name + this.Extension;
                                if (File.Exists(currentPath))
                                {
                                    FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(currentPath);
                                    this.CurrentMaj = myFileVersionInfo.ProductMajorPart;
                                    this.CurrentMin = myFileVersionInfo.ProductMinorPart;
                                    this.CurrentRev = myFileVersionInfo.ProductBuildPart;
                                    this.CurrentBld = myFileVersionInfo.ProductPrivatePart;
                                    _CurrentlyInstalledVersion = this.CurrentMaj.ToString() + "." + this.CurrentMin.ToString() + "." + this.CurrentRev.ToString() + "." + this.CurrentBld.ToString();
                                    return _CurrentlyInstalledVersion;
                                }
                                else
                                {
                                    _CurrentlyInstalledVersion = "Not Installed";
                                    return _CurrentlyInstalledVersion;
                                }
                            }
                            else
                            {
                                _CurrentlyInstalledVersion = "Not Installed";
                                return _CurrentlyInstalledVersion;
                            }

                        }
                        else
                        {
                            _CurrentlyInstalledVersion = "Not Installed";
                            return _CurrentlyInstalledVersion;
                        }
                    }
                }
                // Additional installers return the cached text, which the constructor sets to ""
                // and only the setter can change.
                return _CurrentlyInstalledVersion;
            }

            set
            {
                _CurrentlyInstalledVersion = value;
            }
        }

        public string VersionString { get; set; }

        public string BuildDirectoryPath { get; set; }

        public string FullURL { get; set; }
        string FileSizeOnline
        {
            get
            {
                if (IsAdditional)
                {
                    return "N/A";
                }
                // The URL is built as product folder, then an optional Beta and Daily folder, then
                // Name-VersionString+Extension, matching the local file name.
                string FullUrl = "ftp://ftp.updates.example//SoftwareUpdates//" + this.Name + "//";
                try
                {
                    if (IsBeta)
                    {
                        FullUrl += "Beta//";
                    }
                    if (IsDaily)
                    {
                        FullUrl += "Daily//";
                    }
                    FullUrl = FullUrl + this.Name + "-" + this.VersionString + this.Extension;
                    // Returns at once. _size still holds the earlier value until the background
                    // task finishes and raises PropertyChanged for Size.
                    this.FetchFromFTPServer(FullUrl);
                }
                catch (Exception)
                {
                    // Failures inside the background query are held in currentFetchTask and do not
                    // reach this catch.
                    return "N/A";
                }
                return _size;

            }
        }
        public string Size
        {
            get
            {
                // A downloaded local file wins. Its size is shown in MB to two decimals, and
                // PropertyChanged is raised only when the text changes, which stops bindings
                // re-reading in a loop.
                if (IsDownloaded && FileLocation != null)
                {
                    if (System.IO.File.Exists(FileLocation))
                    {
                        FileInfo info = new System.IO.FileInfo(FileLocation);
                        var fileSize = ConvertBytesToMegaBytes(info.Length) + " MB";
                        if (fileSize != _size)
                        {
                            _size = fileSize;
                            OnPropertyChanged("Size");
                        }
                        return _size;
                    }
                    else
                    {
                        // Each read of FileSizeOnline may start a query. The second read on the
                        // next line finds the same URL in progress and simply returns the cached
                        // _size.
                        if (FileSizeOnline != "")
                        {
                            return FileSizeOnline;
                        }
                        return _size;
                    }
                }
                else
                {
                    if (FileSizeOnline != "")
                    {
                        return FileSizeOnline;
                    }
                    else
                    {
                        if (_size != "Not Downloaded")
                        {
                            _size = "Not Downloaded";
                            OnPropertyChanged("Size");
                        }
                        return _size;
                    }
                }
            }
        }

        public String InstallerCreationDate
        {
            get
            {
                // An additional installer whose value is already "N/A" goes to the else branch.
                // FetchFromFTPServer then returns early unless its Name is in ProductNames.
                if (IsAdditional && installerCreationDate != "N/A")
                {
                    installerCreationDate = "N/A";
                    OnPropertyChanged("InstallerCreationDate");
                    return installerCreationDate;
                }
                else
                {
                    // This URL uses a single separator after the product folder, unlike
                    // FileSizeOnline's. The in-progress check in FetchFromFTPServer therefore
                    // treats the two as different requests.
                    string FullUrl = "ftp://ftp.updates.example//SoftwareUpdates//" + this.Name + "/";
                    try
                    {

                        if (IsBeta)
                        {
                            FullUrl += "Beta//";
                        }
                        if (IsDaily)
                        {
                            FullUrl += "Daily//";
                        }
                        FullUrl = FullUrl + this.Name + "-" + this.VersionString + this.Extension;
                        this.FetchFromFTPServer(FullUrl);
                    }
                    catch (Exception)
                    {
                        // Set only for synchronous failures; a successful background query sets
                        // HasCreationDate to true.
                        HasCreationDate = false;
                        if (installerCreationDate != "Not Found")
                        {
                            installerCreationDate = "Not Found";
                            OnPropertyChanged("InstallerCreationDate");
                        }

                    }
                }
                return installerCreationDate;
            }
        }

        public String DownloadedYesNo
        {
            get
            {
                if (IsDownloaded)
                {

                    return "Yes";
                }
                else
                {
                    return "No";
                }

            }
        }
        public String SourceInstaller
        {
            get
            {
                if (this.FullURL == "" && this.BuildDirectoryPath == "")
                {
                    return "Local";
                }
                else if (this.FullURL != "" && this.BuildDirectoryPath == "")
                {
                    return "Website";
                }
                else
                {
                    return "BuildServer";
                }

            }
        }

        public string InstallPath { get; set; }

        public string InstallerFullName { get; set; }

        public string ModifiedDate
        {
            get
            {
                if (IsDownloaded && FileLocation != null)
                {
                    // Reports the creation time of the downloaded file, not its last write time.
                    var modifiedDate = System.IO.File.GetCreationTime(FileLocation).ToString();
                    return modifiedDate;
                }
                else
                {
                    return "Not Found";
                }
            }
        }

        public string InstallerToolTip
        {
            get
            {
                if (CurrentlyInstalledVersion == "Not Installed")
                {
                    return "This installer is a newer version then your currently installed";
                }
                else if (CurrentlyInstalledVersion != "" && VersionString != "")
                {
                    try
                    {
                        // Both parses can throw on a version string of an unexpected shape. The
                        // catch below then falls back to the "newer" text.
                        InstallerVersionNumbers installed = new InstallerVersionNumbers(CurrentlyInstalledVersion);
                        InstallerVersionNumbers thisInstaller = new InstallerVersionNumbers(VersionString);
                        if (CurrentlyInstalledVersion == VersionString)
                        {
                            return "This installer is already installed on your computer";
                        }
                        else if (installed.IsGreaterThan(thisInstaller))
                        {
                            return "This installer is an older version then your currently installed";
                        }
                        else
                        {
                            return "This installer is a newer version then your currently installed";
                        }
                    }
                    catch
                    {
                        return "This installer is a newer version then your currently installed";
                    }
                }
                else
                {
                    if (IsAdditional)
                    {
                        return "We do not track versioning of additional installers";
                    }
                    else
                    {
                        return "This installer is a newer version then your currently installed";
                    }
                }
            }
        }

        public string Extension { get; set; }

        public bool HasCreationDate { get; set; }

        public bool IsDownloaded
        {
            get
            {
                // MCR_R2015 additional installers are stored as <Name>_installer<Extension> in the
                // product's Downloads folder, not under the versioned name.
                if (IsAdditional && Name.Contains("MCR_R2015"))
                {
                    if (File.Exists(ProductPath + "Downloads\\" + Name + "_installer" + Extension))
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
                    string FullPath = BaseLocalPath + "\\" + Name + "-" + VersionString + Extension;
                    if (File.Exists(FullPath))
                    {
                        // FileLocation's setter is empty, so this assignment has no effect; the
                        // path already matches FileLocation's own formula.
                        FileLocation = FullPath;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            set
            {

            }
        }

        public bool IsInstalled
        {
            get
            {
                string iniPath = InitPath;
                if (File.Exists(iniPath))
                {
                    string[] lines = File.ReadAllLines(iniPath);
                    if (lines.Length >= 2)
                    {
                        // Applies the same second-line rule as CurrentlyInstalledVersion, but
                        // always looks for <Name>.exe whatever the Extension is.
                        string currentPath = lines[1].Substring((lines[1].IndexOf('=')) + 1);
                        currentPath = currentPath + "\\" + this.Name + ".exe";
                        if(!File.Exists(currentPath) && this.Name == "SealScan")
                        {
                            // SealScan retries one folder deeper with no separator added, so
                            // "Dir=C:\Apps\" tries C:\Apps\\SealScan.exe first and then
                            // C:\Apps\SealScan\SealScan.exe.
                            currentPath = lines[1].Substring((lines[1].IndexOf('=')) + 1);
                            currentPath = currentPath + this.Name + "\\" + this.Name + ".exe";

                        }
                        if (File.Exists(currentPath))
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
                else
                {
                    return false;
                }
            }

        }
        public bool IsDowngrade { get; set; }
        public bool IsInstallable
        {
            get
            {
                // Only downloaded .exe or .ezi files can be installed; any other extension returns
                // false even when the file is present.
                if (IsDownloaded && Extension == ".exe")
                {
                    return true;
                }
                else if (IsDownloaded && Extension == ".ezi")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {

            }
        }
        public bool IsDaily { get; set; }
        public bool IsBeta { get; set; }
        public bool IsRelease { get; set; }
        public bool IsAdditional { get; set; }
        public bool UsesOldFramework { get; set; }
        #endregion
        #region mostly duplicated data for lack of a better way
        /// <summary>
        /// These values map one-to-one to the Local, Website and BuildServer texts of
        /// SourceInstaller.
        /// </summary>
        public enum InstallerType
        {
            Website,
            Build,
            Local
        }

        /// <summary>
        /// Chosen by InstallerRelativeToCurrent; Warning marks additional installers.
        /// </summary>
        public enum Color
        {
            Current,
            Update,
            DownGrade,
            Warning,
            Daily,
            Beta
        }

        #endregion

        #region Methods
        /// <summary>
        /// requires public variable currentFetchUrl the old one and 
        /// the new one that you want to check against so do this first
        /// </summary>
        /// <param name="fullurl"></param>
        public void FetchFromFTPServer(String fullurl)
        {
            // Names outside ProductNames never reach the server, so their cached size and date
            // keep their defaults.
            if (!this.ProductNames.Contains(this.Name))
            {
                Console.WriteLine("No need to send ftp request for " + this.Name + ".");
                return;
            }
            // Only a still-running task for the identical URL is skipped; a finished task or a
            // different URL starts a new query.
            if (currentFetchTask != null && !currentFetchTask.IsCompleted && currentFetchUrl == fullurl)
            {
                Console.WriteLine("FTP request for " + fullurl + " is still in progress.");
                return;
            }
            currentFetchUrl = fullurl;
            try
            {
                // Runs on a thread-pool thread, so the PropertyChanged events raised inside also
                // come from that thread.
                currentFetchTask = Task.Run(() =>
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(fullurl);
                    request.Credentials = new NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");

                    // Two requests run in sequence, timestamp first and then size. If the first
                    // fails, the task faults and the size is not updated.
                    request.Method = WebRequestMethods.Ftp.GetDateTimestamp;

                    FtpWebResponse dateTimeResponse = (FtpWebResponse)request.GetResponse();
                    this.HasCreationDate = true;
                    string creationDate = dateTimeResponse.LastModified.ToString();
                    dateTimeResponse.Close();
                    // Keeps the text before the first space, which removes the time portion of the
                    // default DateTime text.
                    var endIndex = creationDate.IndexOf(" ");
                    creationDate = creationDate.Substring(0, endIndex);
                    if (creationDate != installerCreationDate)
                    {
                        installerCreationDate = creationDate;
                        OnPropertyChanged("InstallerCreationDate");
                    }
                    request = (FtpWebRequest)WebRequest.Create(fullurl);
                    request.Credentials = new NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");

                    request.Method = WebRequestMethods.Ftp.GetFileSize;

                    FtpWebResponse sizeResponse = (FtpWebResponse)request.GetResponse();


                    // 1048576 is 1024 × 1024. For example, 5,242,880 bytes gives "5.00 MB".
                    var size = ((sizeResponse.ContentLength / 1048576.0).ToString("n2") + " MB");
                    sizeResponse.Close();
                    if (_size != size)
                    {
                        _size = size;
                        OnPropertyChanged("Size");
                    }


                    return sizeResponse;
                });

            }
            catch(Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message);
            }
        }
        
        /// <summary>
        /// exports this installer to a path
        /// </summary>
        /// <param name="path"></param>
        public void Export(String path)
        {
            try
            {
                // Copies from BaseLocalPath\InstallerFullName, not from FileLocation, and
                // overwrites any existing file at path.
                System.IO.File.Copy(this.BaseLocalPath + "\\" + this.InstallerFullName, path, true);
            }
            catch (Exception e)
            {
                // Copy failures are logged and not rethrown, so the caller is not told that the
                // export failed.
                Console.WriteLog("Error Message = ", e.Message);
            }

        }

        /// <summary>
        /// converts bytes to megabytes rounded to 2 decimal places
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public String ConvertBytesToMegaBytes(long length)
        {
            // For example, 1,572,864 bytes gives 1.50. The "n2" format uses culture group
            // separators, e.g. "1,024.00".
            float megaBytes = ((length / 1024f) / 1024f);

            return megaBytes.ToString("n2");
        }

        /// <summary>
        /// parses an installers version string and assigns the properties accordingly
        /// </summary>
        public void ParseVersion()
        {
            // Two dot-separated parts are taken as "a.b", for example "5.1" or "10.12". Any other
            // non-empty string must have at least three dot-separated integers, or Convert or the
            // indexing throws; a missing fourth part leaves InstallerBld at 0.
            if (this.VersionString.Split('.').Length == 2)
            {
                // Only the first two fields are set here; InstallerRev and InstallerBld keep their
                // earlier values, which are 0 on a new instance.
                string[] numbers = this.VersionString.Split('.');
                this.InstallerMaj = Convert.ToInt32(numbers[0]);
                this.InstallerMin = Convert.ToInt32(numbers[1]);

            }
            else if (this.VersionString.Length > 0)
            {
                string[] numbers = this.VersionString.Split('.');
                this.InstallerMaj = Convert.ToInt32(numbers[0]);
                this.InstallerMin = Convert.ToInt32(numbers[1]);
                this.InstallerRev = Convert.ToInt32(numbers[2]);
                this.InstallerBld = numbers.Length > 3 ? Convert.ToInt32(numbers[3]) : 0;

            }
        }

        /// <summary>
        /// returns a string representing the Installer
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (this.Version == null)
            {
                // Version is null for additional installers, so only the name is shown.
                return this.Name;
            }
            else
            {
                return this.Name + " " + this.Version.ToString();
            }
        }
        /// <summary>
        /// Compares two instances of Installers
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(Installers other)
        {
            if (IsAdditional)
            {
                // An additional installer compares as equal to every other installer, so its
                // position after sorting is not defined by this method.
                return 0;
            }
            if (this.Name == other.Name)
            {
                // Version.CompareTo orders descending, so among installers with the same name the
                // newer one sorts first.
                return Version.CompareTo(other.Version);
            }
            else
            {
                return this.Name.CompareTo(other.Name);
            }
        }

        /// <summary>
        /// returns true if and only if the current instaler is greater than the other
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean IsGreaterThan(Installers other)
        {
            if (this.InstallerMaj < other.InstallerMaj)
            {
                return false;
            }
            if (this.InstallerMaj == other.InstallerMaj)
            {
                if (this.InstallerMin < other.InstallerMin)
                {
                    return false;
                }
                if (this.InstallerMin == other.InstallerMin)
                {
                    if (this.InstallerRev < other.InstallerRev)
                    {
                        return false;
                    }
                    if (this.InstallerRev == other.InstallerRev)
                    {
                        if (this.InstallerBld < other.InstallerBld)
                        {
                            return false;
                        }
                        if (this.InstallerBld == other.InstallerBld)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// returns true if and only if the current instaler is greater than the version provided
        /// </summary>
        /// <param name="other">version numbers class</param>
        /// <returns></returns>
        public Boolean IsGreaterThan(InstallerVersionNumbers other)
        {
            // The same strict comparison as above, but against a parsed version's Major, Minor,
            // Revision and Build.
            if (this.InstallerMaj < other.Major)
            {
                return false;
            }
            if (this.InstallerMaj == other.Major)
            {
                if (this.InstallerMin < other.Minor)
                {
                    return false;
                }
                if (this.InstallerMin == other.Minor)
                {
                    if (this.InstallerRev < other.Revision)
                    {
                        return false;
                    }
                    if (this.InstallerRev == other.Revision)
                    {
                        if (this.InstallerBld < other.Build)
                        {
                            return false;
                        }
                        if (this.InstallerBld == other.Build)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// returns true if the file we are viewing is greater then what it the version that is currently installed
        /// </summary>
        /// <returns></returns>
        public Boolean IsGreaterThanCurrentInstalled
        {
            get
            {
                if (this.InstallerMaj < this.CurrentMaj)
                {
                    return false;
                }
                else if (this.InstallerMaj == this.CurrentMaj)
                {
                    if (this.InstallerMin < this.CurrentMin)
                    {
                        return false;
                    }
                    else if (this.InstallerMin == this.CurrentMin)
                    {
                        if (this.InstallerRev < this.CurrentRev)
                        {
                            return false;
                        }
                        else if (this.InstallerRev == this.CurrentRev)
                        {
                            if (this.InstallerBld < this.CurrentBld)
                            {
                                return false;
                            }
                            else if (this.InstallerBld == this.CurrentBld)
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }

        }

        /// <summary>
        /// returns true iff this version is earlier then the other
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean IsLessThan(Installers other)
        {
            // Strict: the first field that differs decides the result, and equal versions return
            // false.
            if (this.InstallerMaj < other.InstallerMaj)
            {
                return true;
            }
            else if (this.InstallerMaj == other.InstallerMaj)
            {
                if (this.InstallerMin < other.InstallerMin)
                {
                    return true;
                }
                else if (this.InstallerMin == other.InstallerMin)
                {
                    if (this.InstallerRev < other.InstallerRev)
                    {
                        return true;
                    }
                    else if (this.InstallerRev == other.InstallerRev)
                    {
                        if (this.InstallerBld < other.InstallerBld)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// returns true iff this version is ealier then the other
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean IsLessThan(InstallerVersionNumbers other)
        {
            // Mirrors IsLessThan(Installers) against a parsed version. The Audit check in the
            // constructor uses it to compare with 5.0.0.0.
            if (this.InstallerMaj < other.Major)
            {
                return true;
            }
            else if (this.InstallerMaj == other.Major)
            {
                if (this.InstallerMin < other.Minor)
                {
                    return true;
                }
                else if (this.InstallerMin == other.Minor)
                {
                    if (this.InstallerRev < other.Revision)
                    {
                        return true;
                    }
                    else if (this.InstallerRev == other.Revision)
                    {
                        if (this.InstallerBld < other.Build)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
