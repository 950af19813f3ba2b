/*
 * Builds the list of products whose installers can be fetched, downloads or copies those
 * installers, and searches local drives for installed product executables. The constructor fills
 * ProductsList in a fixed order: FTP listing entries, then build-server folders that enrich a
 * same-named entry or add one, then any ProductNames entry still missing. DownloadStart streams
 * website installers through one shared WebClient or copies build-server files on a background
 * task, with isDownloading allowing one transfer at a time. The drive search runs on a background
 * task, is stopped through tokenSource, and reports back through the events declared here.
 */
using DownloadCenter.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace DownloadCenter.Model
{
    public class Updater
    {
        IParseHTML HTMLParser = new ParseHTML();
        IParseFTP FTPParser = new ParseFTP();
        
        #region Events
        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        /// <summary>
        /// Each On* method raises its event only when a handler is attached, so raising it with no
        /// subscribers does nothing.
        /// </summary>
        public void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (DownloadProgressChanged != null)
                DownloadProgressChanged(sender, e);
        }

        public event EventHandler<AsyncCompletedEventArgs> DownloadCompleted;

        public void OnDownloadComplete(object sender, AsyncCompletedEventArgs e)
        {
            if (DownloadCompleted != null)
                DownloadCompleted(sender, e);
        }

        public event EventHandler<EventArgs> DownloadStarted;

        public void OnDownloadStarted(object sender, EventArgs e)
        {
            if (DownloadStarted != null)
                DownloadStarted(sender, e);
        }

        public event EventHandler<EventArgs> CopyStarted;

        public void OnCopyStarted(object sender, EventArgs e)
        {
            if (CopyStarted != null)
                CopyStarted(sender, e);
        }

        public event EventHandler<StartingAppSelectEventArgs> StartingAppSelect;

        public void OnStartingAppSelect(object sender, StartingAppSelectEventArgs e)
        {
            if (StartingAppSelect != null)
                StartingAppSelect(sender, e);
        }

        public event EventHandler<EventArgs> UpdateView;

        public void OnUpdateView(object sender, EventArgs e)
        {
            if (UpdateView != null)
            {
                UpdateView(sender, e);
            }

        }

        public event EventHandler<EventArgs> SearchCancelled;

        public void OnSearchCancelled(object sender, EventArgs e)
        {
            if (SearchCancelled != null)
            {
                SearchCancelled(sender,e);
            }
            
        }

        public event EventHandler<EventArgs> SearchFinished;

        public void OnSearchFinished(object sender, EventArgs e)
        {
            if (SearchFinished != null)
            {
                SearchFinished(sender, e);
            }

        }

        public event EventHandler<EventArgs> UpdateInstaller;

        public void OnUpdateInstaller(object sender, EventArgs e)
        {
            if (UpdateInstaller != null)
            {
                UpdateInstaller(sender, e);
            }

        }
        #endregion
        #region Static Variables
        internal static string ezInstallerExtension = "exe";
        internal static string ezRestoreExtension = "zip";
        internal static string BuildPath = @"\\BUILDSERVER\Shares\DownloadCenter";
        internal static string WebsiteURL = @"http://downloadcenter.calvomex.com//intdocs//SoftwareUpdates//";
        internal static string FTP_URL = @"ftp://ftp.calvomex.com//SoftwareUpdates//";
        internal static string StartingAppLocation = "";

        /// <summary>
        /// Folder under the public Common Documents folder whose product subfolders decide which
        /// executables the drive search looks for.
        /// </summary>
        internal static string BaseCalvoMexPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\CalvoMex";
        /// <summary>
        /// Root for per-product folders: each holds a Downloads folder for fetched installers and
        /// the &lt;name&gt;\&lt;name&gt;.txt path handed to WriteFoundPaths.
        /// </summary>
        internal static string BaseUpdaterPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\CalvoMex\DownloadCenter";

        #endregion
        /// <summary>
        /// One WebClient serves every website download, and it handles a single async operation at
        /// a time, which is why DownloadStart checks isDownloading before using it.
        /// </summary>
        private WebClient webClient = new WebClient();
        /// <summary>
        /// Shared result list that every FindFileForDiscover call, at any depth of the recursion,
        /// appends to and returns.
        /// </summary>
        public List<String> FoundFiles = new List<string>();
        private List<String> foundFiles = new List<string>();

        //names of all products that we are interested in for discover
      public List<string> ProductNames = new List<string>() { "Audit", "EZCalibrator", "DownloadCenter", "CalvoMex.EzDiagnostic", "EZSlamX", "PLS",
            "EZMotion", "IOManager", "SpeedPod", "ForcePod", "PressurePod", "SensorPod", "EnergyPod", "MyPod","SealScan","SealScanFirmware"};

        /// <summary>
        /// True from the start of a transfer until the completion handler or the copy continuation
        /// clears it. A DownloadStart call made while it is set does nothing.
        /// </summary>
        public bool isDownloading { get; set; }

        /// <summary>
        /// Set while a rediscovery runs; it is cleared when the search returns its result, is
        /// stopped, or completes in ReDiscover.
        /// </summary>
        public bool Rediscover { get; set; }

        private List<Products> products = new List<Products>();
        public List<Products> ProductsList
        {
            get { return products; }
            set { products = value; }
        }

        /// <summary>
        /// Order matters here: the build-server step looks up names added by the website step, and
        /// PopulateFoundProducts only adds names neither source supplied. Product folders are
        /// created only until a completed ReDiscover has saved Settings.Default.Discovered.
        /// </summary>
        public Updater()
        {
            Console.WriteLog("Populating website products");
            PopulateWebsiteProducts();
            Console.WriteLog("Populating buildserver products");
            PopulateBuildServerProducts();
            Console.WriteLog("Populating products found on user computer");
            PopulateFoundProducts();
            //products created here 
            webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
            webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
            if (!Settings.Default.Discovered)
            {
                CreateProductFolders();
            }
        }

        #region Download Logic
        /// <summary>
        /// Forwards progress with this Updater as sender, so listeners need not know about the
        /// WebClient.
        /// </summary>
        void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            OnDownloadProgressChanged(this, e);
        }
        /// <summary>
        /// Runs for success, failure and cancellation alike, with any error in e.Error. Clearing
        /// the flag before raising the event lets a handler start the next download.
        /// </summary>
        void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            isDownloading = false;
            OnDownloadComplete(this, e);
        }
        public void DownloadStart(Products products, Installers installers)
        {
            try
            {
                // Website installers download asynchronously into <BaseUpdaterPath>\<product
                // name>\Downloads. DownloadFileAsync returns at once, and completion arrives
                // through WebClient_DownloadFileCompleted.
                if (installers.Type == Installers.InstallerType.Website)
                {
                    if (!isDownloading)
                    {
                        // CombineInside throws IOException if a product or installer name would
                        // resolve outside the base folder; the outer catch logs it and nothing is
                        // started.
                        string downloadFolder = CombineInside(BaseUpdaterPath, products.Name + "\\Downloads");
                        string downloadFile = CombineInside(downloadFolder, installers.InstallerFullName);
                        OnDownloadStarted(this, new EventArgs());
                        Uri uri = new Uri(installers.FullURL);
                        webClient.DownloadFileAsync(uri, downloadFile);
                        isDownloading = true;
                        installers.IsDownloaded = true;
                    }
                }
                else if (installers.Type == Installers.InstallerType.Build)
                {
                    if (!isDownloading)
                    {
                        // This branch checks that the product's folder exists on the share, but it
                        // copies from installers.BuildDirectoryPath, overwriting any file already
                        // at the destination.
                        if (Directory.Exists(BuildPath + "\\" + products.Name))
                        {
                            string destFile = CombineInside(CombineInside(BaseUpdaterPath, installers.Name + "\\Downloads"), installers.InstallerFullName);
                            OnCopyStarted(this, new EventArgs());
                            string destBasePath = Path.GetDirectoryName(destFile);
                            // The flag is set before the task starts, so a second call made during
                            // the copy is ignored.
                            isDownloading = true;
                            Task.Run(() =>
                            {
                                if (!Directory.Exists(destBasePath))
                                {
                                    Directory.CreateDirectory(destBasePath);
                                }

                                File.Copy(installers.BuildDirectoryPath, destFile, true);
                                installers.IsDownloaded = true;
                            }).ContinueWith(t =>
                            {
                                // A failed copy ends like a finished one, so the next download
                                // is taken and the progress panel goes.
                                isDownloading = false;
                                if (t.IsFaulted)
                                {
                                    Console.WriteLog(t.Exception.InnerException);
                                }
                                // The continuation runs on a thread-pool thread, so the event is
                                // marshalled to the WPF dispatcher thread for handlers that update
                                // the UI; the installer is passed as the sender.
                                App.Current.Dispatcher.Invoke(() => {
                                    UpdateInstaller(installers, new EventArgs());
                                });
                            });
                        }
                        else
                        {
                            Console.WriteLog("path does not exist");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Only exceptions thrown synchronously land here. Failures inside the copy task
                // are handled by its continuation, and async download errors arrive through
                // DownloadCompleted.
                Console.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// Resolves name under baseFolder and rejects anything that escapes it. With base
        /// "C:\Base", "Foo\Downloads" gives "C:\Base\Foo\Downloads", while "..\Other" resolves to
        /// "C:\Other" and a rooted name like "D:\x" replaces the base; both then throw. The
        /// appended separator stops "C:\BaseX" passing the prefix test.
        /// </summary>
        private static string CombineInside(string baseFolder, string name)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, name));
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Path is outside of " + root + ": " + name);
            return full;
        }
        #endregion

        /// <summary>
        /// Each row from the FTP parser becomes a product, with Item1 as its name and Item2 plus a
        /// trailing slash as its second argument. If parsing throws, the method returns with
        /// nothing added, and the list then comes only from the build server and ProductNames.
        /// </summary>
        private void PopulateWebsiteProducts()
        {
            try
            {
                List<Tuple<string, string>> rows = new List<Tuple<string, string>>();
                try
                {
                    rows = FTPParser.ParseTable(Updater.FTP_URL, Updater.WebsiteURL);
                }
                catch (Exception ex)
                {
                    Console.WriteLog("Unable to parse the ftp server correctly, ", ex.ToString());
                    return;
                }


                foreach (var r in rows)
                {
                    //Remove unnecessary links on page
                    if(!r.Item1.Contains("Parent Directory") && !r.Item1.Contains(".ftpquota"))
                    {
                        Products tempProducts = new Products(r.Item1, r.Item2 + "/", "");
                        ProductsList.Add(tempProducts);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLog("Error reading from {0}, Message = {1}", FTP_URL, ex.Message);
            }
        }

        /// <summary>
        /// Adds an entry with empty second and third arguments for every ProductNames name that no
        /// earlier source supplied. Names are compared exactly, so a case difference adds a second
        /// entry.
        /// </summary>
        private void PopulateFoundProducts()
        {
            foreach (string name in ProductNames)
                if (!ProductsList.Any(x => x.Name == name))
                    ProductsList.Add(new Products(name,"",""));
        }

        /// <summary>
        /// Handles each folder directly under the build share. A product with the same name gets
        /// its build path set and its installers refreshed; otherwise a new product is added with
        /// the folder path as its third argument. An unreachable share makes Directory.Exists
        /// false, and the step adds nothing.
        /// </summary>
        private void PopulateBuildServerProducts()
        {
            try
            {
                if (Directory.Exists(BuildPath))
                {
                    string[] folder = Directory.GetDirectories(BuildPath);
                    foreach (string s in folder)
                    {
                        // Takes the text after the last backslash as the folder name, e.g. a path
                        // ending in "\Foo" gives "Foo".
                        string filename = s.Substring(s.LastIndexOf('\\') + 1).Trim();
                        Products existingProduct = ProductsList.Where(x => x.Name == filename).FirstOrDefault();
                        if (existingProduct != null)
                        {
                            existingProduct.BuildDirectoryPath = (BuildPath + "\\" + filename);
                            existingProduct.UpdateInstallers();//get build server path

                        }
                        else
                        {
                            Products temp = new Products(filename, "", s);//ones with blank url is not from websites. and these directories need to be accessed with Directory.
                            ProductsList.Add(temp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLog("Error reading from {0}, Message = {1}", BuildPath, ex.Message);
            }
        }

        /// <summary>
        /// CreateDirectory creates missing parents and does nothing for folders that already exist,
        /// so repeated runs leave existing folders as they are.
        /// </summary>
        private void CreateProductFolders()
        {
            Directory.CreateDirectory(BaseUpdaterPath);
                foreach(string s in ProductNames)
            {
                Directory.CreateDirectory(BaseUpdaterPath + "\\" + s);
            }
        }

        /// <summary>
        /// Runs the drive search on the current tokenSource without replacing it, so a
        /// CancelDiscover made before this call stops the search at its first check. A null result,
        /// whether stopped or failed and logged, ends here. Otherwise each product reloads its
        /// installed paths, UpdateView is raised per product, then SearchFinished. Unlike
        /// ReDiscover, it does not set Settings.Default.Discovered.
        /// </summary>
        public async void DiscoverFirstTime()
        {
            Console.WriteLog("Checking users computer for installed CalvoMex software");
            List<WriteFoundPaths> result = null;
            try
            {
                // Task.Run unwraps the Task<List> returned by DiscoverInstalledPaths, so await
                // yields the list itself.
                result = await Task.Run(() => DiscoverInstalledPaths(tokenSource.Token));
            }
            catch (Exception ex)
            {
                Console.WriteLog(ex);
            }
            if (result == null)
                return;
            foreach (Products p in ProductsList)
            {
                p.UpdateInstalledPaths();
                OnUpdateView(this, new EventArgs());


            }
            SearchFinished(this, new EventArgs());
        }

        /// <summary>
        /// Replaced by each ReDiscover; CancelDiscover and DiscoverFirstTime use whichever instance
        /// is current.
        /// </summary>
        public CancellationTokenSource tokenSource = new CancellationTokenSource();

        public async void ReDiscover()
        {
            // Cancelling the old source first makes any search still running on it stop at its
            // next check and raise SearchCancelled.
            tokenSource.Cancel();
            tokenSource = new CancellationTokenSource();
            Rediscover = true;

            // Captured locally so this run keeps its own token even if another ReDiscover replaces
            // tokenSource in the meantime.
            var ct = tokenSource.Token;

            try
            {
            Console.WriteLog("Checking users computer for installed CalvoMex software");

            var result = await Task.Run(() => DiscoverInstalledPaths(ct));
            // Null means the search was stopped and SearchStopped has already raised the events;
            // Discovered stays unset.
            if (result == null)
                return;

            foreach (Products p in ProductsList)
            {
                p.UpdateInstalledPaths();
                OnUpdateView(this, new EventArgs());


            }
            Rediscover = false;
            // Persisting this makes later constructions skip CreateProductFolders.
            Settings.Default.Discovered = true;
            Settings.Default.Save();
            OnSearchFinished(this, new EventArgs());
        }
            catch (AggregateException ae)
            {
                foreach (var e in ae.InnerExceptions)
                {
                    Console.WriteLog(ae.Message + e.Message);
                }
                return;
            }
            catch (Exception ex)
            {
                Console.WriteLog(ex);
            }

        }

        /// <summary>
        /// Signals the current token. The running search notices at its next check, so it stops
        /// once the folder it is reading finishes, not instantly.
        /// </summary>
        public void CancelDiscover()
        {
            tokenSource.Cancel();
        }

        /// <summary>
        /// Runs in stages with a cancel check between each. It picks product folders under the base
        /// folder, searches every ready drive for their executables, groups the found paths per
        /// executable, and builds one WriteFoundPaths entry per executable. A cancel at any check
        /// calls SearchStopped and returns null. If the base folder is missing, GetDirectories
        /// throws and the task faults; the callers catch and log it.
        /// </summary>
        private Task<List<WriteFoundPaths>> DiscoverInstalledPaths(CancellationToken ct = default(CancellationToken))
        {
             return Task.Factory.StartNew(() =>
            {

                #region New Logic
                Dictionary<string, HashSet<string>> pathsForFile = new Dictionary<string, HashSet<string>>();

                if (ct.IsCancellationRequested)
                {
                    Console.WriteLine("STOPPED1");
                    SearchStopped(ct);
                    return null;
                }


                //Get all directories in CommonDocuments/CalvoMex
                String[] folders = Directory.GetDirectories(BaseCalvoMexPath);
                //Get all product names that will be used to get files by names
                List<string> foldersList = new List<string>();
                List<string> FilesList = new List<string>();

                //if the folder corresponds with product names we are looking for
                foreach (string s in folders)
                {
                    // Only folders whose name exactly matches a ProductNames entry count, and the
                    // file looked for is that name plus ".exe", e.g. folder "Foo" gives "Foo.exe".
                    if (ProductNames.Any(x => x ==Path.GetFileName(s)))
                    {
                        var di = new DirectoryInfo(s);
                            //product name is the folderName pulled from paths
                            string productName = di.Name;
                            string productNameEX = productName + ".exe";
                            foldersList.Add(productName);
                            FilesList.Add(productNameEX);                    
                    }
                }
                if (ct.IsCancellationRequested)
                {
                    Console.WriteLine("STOPPED2");
                    SearchStopped(ct);
                    return null;
                }

                List<string> foundfilepaths = new List<string>();
                //for each drive on users computer
                foreach (DriveInfo d in DriveInfo.GetDrives().Where(x => x.IsReady))
                {
                    if (ct.IsCancellationRequested)
                    {
                        Console.WriteLine("STOPPED3");
                        // Breaking leaves the cancel to the check after the loop, which raises the
                        // events once.
                        break;
                    }
                    // FindFileForDiscover returns the same accumulated FoundFiles list on every
                    // call, so from the second drive on this AddRange repeats earlier paths; the
                    // HashSets below drop the repeats.
                    List<string> Files = FindFileForDiscover(d.Name, FilesList, ct);
                    foundfilepaths.AddRange(Files);
                }
                if (ct.IsCancellationRequested)
                {
                    Console.WriteLine("STOPPED8");
                    SearchStopped(ct);
                    return null;
                }
                //build dictionary between file names and paths

                foreach (string s in FilesList)
                {
                    HashSet<string> productFilePathsHashset = new HashSet<string>();
                    foreach (string path in foundfilepaths)
                    {
                        // A case-sensitive substring test on the whole path: "D:\Tools\Foo.exe"
                        // joins the set for "Foo.exe", and "d:\tools\foo.EXE" does not.
                        if (path.Contains(s))
                        {
                            productFilePathsHashset.Add(path);
                        }
                    }

                    // Every executable gets a key even when its set is empty, so each product
                    // folder found earlier yields an entry below.
                    pathsForFile.Add(s, productFilePathsHashset);
                }
                if (ct.IsCancellationRequested)
                {
                    Console.WriteLine("Stopped9");
                    SearchStopped(ct);
                    return null;
                }
                //write
                List<WriteFoundPaths> writtenPaths = new List<WriteFoundPaths>();
                foreach(KeyValuePair<string,HashSet<string>> entry in pathsForFile)
                {
                    string fileName = entry.Key;
                    List<string> paths = entry.Value.ToList();

                    string productTxtPath = BaseUpdaterPath;

                    // Strips the four-character ".exe" to get the folder name: "Foo.exe" gives
                    // "Foo" and the path <BaseUpdaterPath>\Foo\Foo.txt.
                    string folderName = fileName.Substring(0, fileName.Length - 4);
                    productTxtPath = productTxtPath + "\\" + folderName + "\\" + folderName + ".txt";

                    // Creates the product folder and its Downloads folder if missing, so later
                    // downloads for a discovered product have a target.
                    Directory.CreateDirectory(BaseUpdaterPath + "\\" + folderName + "\\Downloads");

                    WriteFoundPaths fp = new WriteFoundPaths(fileName, productTxtPath, paths);
                    writtenPaths.Add(fp);
                }

                if (ct.IsCancellationRequested)
                {
                    Console.WriteLine("Stopped 10");
                    SearchStopped(ct);
                    return null;
                }

                    //the search is done.
                    Rediscover = false;


                return writtenPaths;
                #endregion


            // No token here: the checks inside see a cancel, even one made before the task
            // starts, and end it through SearchStopped.
            });


        }

        /// <summary>
        /// Clears Rediscover and refreshes the view, then raises SearchCancelled if the token was
        /// cancelled, otherwise SearchFinished. Within this class it is called from the search
        /// task, so these handlers run on a background thread.
        /// </summary>
        public void SearchStopped(CancellationToken ct)
        {
            Rediscover = false;
            OnUpdateView(this, new EventArgs());

            if (ct.IsCancellationRequested)
            {
            Console.WriteLog("SearchStopped method aborted due to cancellation request.");
            OnSearchCancelled(this, new EventArgs());
            return;
            }
            OnSearchFinished(this, new EventArgs());
        }

    
        /// <summary>
        /// Depth-first walk: subfolders are searched first, then this folder is checked for each
        /// wanted file name. Folder paths containing "VisualStudio", "C:\Windows.old" or "RECYCLE"
        /// (case-sensitive) are skipped, e.g. "C:\$RECYCLE.BIN". Matches go into the shared
        /// FoundFiles list, which is what every call returns, so the recursive call's return value
        /// can be ignored.
        /// </summary>
        private List<string> FindFileForDiscover(string folder, List<string> fName, CancellationToken ct = default(CancellationToken))
        {
            //iterate over all folders in folder to increase search precision. Not all folders are accessable, but some folders
            //contain the files we are looking for.
            try
            {
                if (ct.IsCancellationRequested)
                {
                    Console.WriteLine("Stopped 5");
                    // On cancel it returns what has been collected so far; recursive callers
                    // ignore the value, and the top-level caller checks the token again.
                    return FoundFiles;
                }
                if (!folder.Contains(@"VisualStudio") && !folder.Contains(@"C:\Windows.old") && !folder.Contains(@"RECYCLE")) //remove non dependent folders
                {
                    // A folder that can't be listed, such as one the user may not read, throws
                    // here; the outer catch logs it and the file checks below still run for this
                    // folder.
                    foreach (string dir in Directory.GetDirectories(folder))
                    {
                        if (ct.IsCancellationRequested)
                        {
                            Console.WriteLine("Stoppd 6");
                            return FoundFiles;
                        }
                        if (!dir.Contains(@"VisualStudio") && !dir.Contains(@"C:\Windows.old") && !dir.Contains(@"RECYCLE")) //remove non dependent folders
                        {
                            try
                            {
                                FindFileForDiscover(dir, fName, ct);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("Error reading from {0}, Message = {1}", dir, ex.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error reading from FOLDER {0}, Message = {1}", folder, ex.Message);
            }

            foreach (string fileName in fName)
            {
                try
                {
                    if (ct.IsCancellationRequested)
                    {
                        Console.WriteLine("Stopped 7");
                        return FoundFiles;
                    }

                    // File.Exists returns false rather than throwing for paths it cannot check, so
                    // unreadable locations simply yield no match.
                    if (File.Exists(folder + "\\" + fileName))
                    {
                        try
                        {
                            FoundFiles.Add(folder + "\\" + fileName);

                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Error reading from FILE {0}, Message = {1}", folder + "\\" + fileName,ex.Message);
                        }

                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error reading from {0}, Message = {1}", folder, ex.Message);
                }
            }
            return FoundFiles;

        }
    }
}
