using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.ComponentModel;


using DownloadCenter.Class;
using DownloadCenter.Model;
using DownloadCenter.Properties;
using DevExpress.Xpf.Core;

namespace DownloadCenter.ViewModel
{
    /// <summary>
    /// Every notification goes through OnPropertyChanged from CommonBase with a literal property
    /// name, so renaming a property also means updating each string that names it, including those
    /// raised from other methods.
    /// </summary>
    public class ViewModel : CommonBase
    {
        #region Private Fields

        /// <summary>
        /// View controls that this class shows, hides, enables, disables and refreshes directly.
        /// They are assigned from outside, and apart from the lsbProducts check in setSelectedProd
        /// nothing here tests them for null, so they must be set before any method that uses them
        /// runs.
        /// </summary>
        internal System.Windows.Controls.Panel RestoreProgPnl;
        internal System.Windows.Controls.Panel RestorebnsPnl;
        internal DevExpress.Xpf.Core.BackgroundPanel pnlLoading;
        internal System.Windows.Controls.ComboBox cmdPrdList;
        internal System.Windows.Controls.ListBox lsbProducts;
        internal System.Windows.Controls.ListBox lsbRestore;
        internal System.Windows.Controls.ListBox lsbLocations;
        internal System.Windows.Controls.Panel pnlProgress;
        internal System.Windows.Controls.Panel pnlProgressLocal;
        internal System.Windows.Controls.Panel pnlProductbtns;
        internal System.Windows.Controls.Button btnGoHome;
        internal System.Windows.Controls.Button btnBackToSoftware;
        /// <summary>
        /// Passed unchanged to the product's restore point creation and rollback calls; this class
        /// never reads it itself.
        /// </summary>
        public CalvoMex.DRM.ProductChecker AppProductChecker;

        private string _titleVersionNumber = null;
        /// <summary>
        /// Backing fields for the upload progress properties, fed by Updater_UploadProgressChanged
        /// and reset to zero when the upload worker completes.
        /// </summary>
        private double _currentUploadPercentage;
        private double _currentUploadedSize;
        private double _totalUploadSize;

        /// <summary>
        /// Backing fields for the Has* flags; all except hasinternet are written only through
        /// ProductSoftwareCheck.
        /// </summary>
        private bool hasinternet;
        private bool hasAudit;
        private bool hasPLS;
        private bool hasSDK;
        private bool hasEZ3D;
        private bool hasEZSlam2;
        private bool hasEZSlamX;
        private bool hasEZMotion;
        private bool _hasIOManager;
        private bool hasEZMatix;
        private bool hasCalibrator;
        private bool hasDiagnostics;
        private bool _hasMyPod;
        private bool _hasSealScan;
        private bool hasDownloadCenter;
        private bool _hasFirmware;
        /// <summary>
        /// Becomes true through FirstDiscovered once discovery finishes or is cancelled; nothing
        /// here sets it back to false.
        /// </summary>
        private bool _firstDiscovered = false;

        /// <summary>
        /// One worker shared by restore point creation and restore point upload. A new instance
        /// replaces it only when the current one is idle, so a request made while it is busy is
        /// dropped without notice, and Install polls it before installing.
        /// </summary>
        private BackgroundWorker bw;
        private int _DownloadProgressValue;
        private int _RestoreProgressValue;
        private Visibility _IsVisible;
        /// <summary>
        /// Created in SetUpViewModel. ProductsAvailable reads and writes its ProductsList, so the
        /// product list lives on the updater and not on this class.
        /// </summary>
        private Updater updater;
        private Products _SelectedProduct;
        private Installers _SelectedInstaller;
        private InstallPaths _SelectedLocation;
        private RestorePoints _SelectedRestorePoint;
        private DeviceTest _SelectedDeviceTest;
        private Device _SelectedDevice;
        private string _appName;
        private string _appVersion;
        private List<string> _Updates;
        private bool _shouldHideUninstall = false;

        /// <summary>
        /// Share whose presence is checked with Directory.Exists on each read of
        /// IsOnMetrologyNetwork. It is static, so every instance uses the same value.
        /// </summary>
        internal static string BuildPath = "\\\\build.example\\Shares\\DownloadCenter";

        #endregion

        /// <summary>
        /// Leaves every field at its default, including Updater, so ProductsAvailable throws a
        /// NullReferenceException until SetUpViewModel has run.
        /// </summary>
        public ViewModel()
        {

        }

        /// <summary>
        /// Startup sequence. The order matters: the permission check can end the process before
        /// anything else is built, and the event handlers can only be attached once the Updater
        /// exists.
        /// </summary>
        public void SetUpViewModel()
        {
            TitleVersionNumber = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Class.Console.WriteLog("Testing read/write permissions");
            // Runs first because on any failure it shows a message and exits the process with code
            // 0, so nothing below runs.
            CheckForReadWritePermissions();

            Class.Console.WriteLog("Testing internet connection");
            // The result only feeds HasInternet; startup continues whether or not the probe
            // succeeded.
            HasInternet = CheckForInternetConnection();
            if (HasInternet)
            {
                Class.Console.WriteLog("Users computer has an internet connection");
            }
            else
            {
                Class.Console.WriteLog("Users computer has no internet connection");

            }


            Class.Console.WriteLog("Checking if user is on metrology network");
            // The returned flag is ignored here; the call matters only because it stores
            // HasMetrology.
            CheckMetrology();

            // A fresh Updater replaces any earlier one, and the handlers below are attached to the
            // new instance only.
            Updater = new Updater();

            // Subscribe to our events
            Updater.DownloadStarted += Updater_DownloadStarted;
            // The download and copy events switch the progress panels on and off, UpdateView and
            // UpdateInstaller refresh the bound properties and lists, and the search events close
            // out discovery.
            Updater.CopyStarted += Updater_CopyStarted;
            Updater.DownloadProgressChanged += Updater_DownloadProgressChanged;
            Updater.DownloadCompleted += Updater_DownloadCompleted;
            Updater.UpdateView += Updater_UpdateView;
            Updater.UpdateInstaller += Updater_UpdateInstaller;
            Updater.SearchFinished += Updater_SearchFinished;
            Updater.SearchCancelled += Updater_SearchCancelled;

            // Upload progress comes from SharePointUploader rather than from the Updater and is
            // copied into the three upload progress properties.
            SharePointUploader.UpdateUpload += Updater_UploadProgressChanged;

            Class.Console.WriteLog("Viewmodel finished loading, turning control to user");
        }

        /// <summary>
        /// Gets and sets the title version number
        /// </summary>
        public string TitleVersionNumber
        {
            get
            {
                return _titleVersionNumber;
            }
            set
            {
                // Raised so the title binding picks up the value assigned in SetUpViewModel.
                _titleVersionNumber = value;
                OnPropertyChanged("TitleVersionNumber");
            }
        }

        /// <summary>
        /// Product image source
        /// </summary>
        public string ProductImageName { get; set; }

        #region Upload Progress

        /// <summary>
        /// Holds the description given to CreateDefaultRestorePoint so that bw_DoWorkCreateRestore
        /// can read it on the worker thread. It raises no change notification.
        /// </summary>
        public string RestoreTxt { get; set; }

        /// <summary>
        /// ReceivedSize, TotalDownloadSize and TimeRemaining are auto-properties;
        /// Updater_DownloadProgressChanged raises their notifications by hand after writing them.
        /// </summary>
        public long ReceivedSize { get; set; }

        public long TotalDownloadSize { get; set; }

        public string TimeRemaining { get; set; }

        /// <summary>
        /// Set when a download starts and used as the zero point of the time-remaining estimate.
        /// </summary>
        public DateTime _startTime { get; set; }

        public double CurrentUploadPercentage
        {
            get
            {
                // Progress reported by the upload. It is reset to 0, together with the two size
                // properties, when the upload worker completes.
                return _currentUploadPercentage;
            }
            set
            {
                _currentUploadPercentage = value;
                OnPropertyChanged("CurrentUploadPercentage");
            }
        }


        public double CurrentUploadedSize
        {
            get
            {
                return _currentUploadedSize;
            }
            set
            {
                _currentUploadedSize = value;
                OnPropertyChanged("CurrentUploadedSize");
            }
        }


        public double TotalUploadSize
        {
            get
            {
                return _totalUploadSize;
            }
            set
            {
                _totalUploadSize = value;
                OnPropertyChanged("TotalUploadSize");
            }
        }
        #endregion

        #region Has Properties


        // Make sure the user has internet
        public bool HasInternet
        {
            get
            {
                // Set once in SetUpViewModel from the FTP probe; nothing here repeats the probe.
                return hasinternet;
            }
            set
            {
                hasinternet = value;
                OnPropertyChanged("HasInternet");
            }
        }

        // Check if user has access to the metrology network
        public bool HasMetrology { get; set; }

        //check to see if user is on network
        public bool IsOnMetrologyNetwork
        {
            get
            {
                // Evaluated afresh on every read, so each binding or call touches the network
                // share. Directory.Exists returns false instead of throwing when the share is
                // absent, unreachable or access is denied.
                if (Directory.Exists(BuildPath))
                {
                    return true;
                }

                return false;
            }
        }

        // Product has audit
        public bool HasAudit
        {
            get
            {
                // The Has* flags from here through HasFirmware are set together by
                // ProductSoftwareCheck from a device test's software checks, and each raises its
                // own change notification.
                return hasAudit;
            }
            set
            {
                hasAudit = value;
                OnPropertyChanged("HasAudit");
            }
        }

        // Product has PLS
        public bool HasPLS
        {
            get
            {
                return hasPLS;
            }
            set
            {
                hasPLS = value;
                OnPropertyChanged("HasPLS");
            }
        }

        // Product has SDK
        public bool HasSDK
        {
            get
            {
                return hasSDK;
            }
            set
            {
                hasSDK = value;
                OnPropertyChanged("HasSDK");
            }
        }

        // Product has EZ3D
        public bool HasEZ3D
        {
            get
            {
                return hasEZ3D;
            }
            set
            {
                hasEZ3D = value;
                OnPropertyChanged("HasEZ3D");
            }
        }

        // Product has EZSlam2
        public bool HasEZSlam2
        {
            get
            {
                return hasEZSlam2;
            }
            set
            {
                hasEZSlam2 = value;
                OnPropertyChanged("HasEZSlam2");
            }
        }

        // Product has EZSlamX
        public bool HasEZSlamX
        {
            get
            {
                return hasEZSlamX;
            }
            set
            {
                hasEZSlamX = value;
                OnPropertyChanged("HasEZSlamX");
            }
        }
        // Product has EZMotion
        public bool HasEZMotion
        {
            get
            {
                return hasEZMotion;
            }
            set
            {
                hasEZMotion = value;
                OnPropertyChanged("HasEZMotion");
            }
        }

        //product has IOManager
        public bool HasIOManager
        {
            get
            {
                return _hasIOManager;
            }
            set
            {
                _hasIOManager = value;
                OnPropertyChanged("HasIOManager");
            }
        }
        // Product has EZMatix
        public bool HasEZMatix
        {
            get
            {
                return hasEZMatix;
            }
            set
            {
                hasEZMatix = value;
                OnPropertyChanged("HasEZMatix");
            }
        }

        // Product has Calibrator
        public bool HasCalibrator
        {
            get
            {
                return hasCalibrator;
            }
            set
            {
                hasCalibrator = value;
                OnPropertyChanged("HasCalibrator");
            }
        }
        // Product has Diagnostics
        public bool HasDiagnostics
        {
            get
            {
                return hasDiagnostics;
            }
            set
            {
                hasDiagnostics = value;
                OnPropertyChanged("HasDiagnostics");
            }
        }

        //Product has MyPod
        public bool HasMyPod
        {
            get
            {
                return _hasMyPod;
            }
            set
            {
                _hasMyPod = value;
                OnPropertyChanged("HasMyPod");
            }
        }

        //Product has SealScan
        public bool HasSealScan
        {
            get
            {
                return _hasSealScan;
            }
            set
            {
                _hasSealScan = value;
                OnPropertyChanged("HasSealScan");
            }
        }

        // This product is download center
        public bool HasDownloadCenter
        {
            get
            {
                return hasDownloadCenter;
            }
            set
            {
                hasDownloadCenter = value;
                OnPropertyChanged("HasDownloadCenter");
            }
        }

        public bool HasFirmware
        {
            get
            {
                return _hasFirmware;
            }
            set
            {
                _hasFirmware = value;
                OnPropertyChanged("HasFirmware");
            }
        }
        #endregion

        #region Properties

        public bool NotNullIsInstallable { get; set; }

        public bool NotNullNotDownloaded { get; set; }

        #region Is Properties

        public bool IsDailyInstaller
        {
            get
            {
                // The Is*Installer getters below are computed from SelectedInstaller on each read
                // and return false when no installer is selected. The SelectedInstaller setter and
                // FirePropChanged raise their notifications.
                if (SelectedInstaller != null)
                {
                    if (SelectedInstaller.IsDaily)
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
            set
            {

            }
        }

        public bool IsBetaInstaller
        {
            get
            {
                if (SelectedInstaller != null)
                {
                    if (SelectedInstaller.IsBeta)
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
            set
            {

            }
        }

        public bool IsAdditionalInstallerslam2
        {
            get
            {
                if (SelectedInstaller != null)
                {
                    // Reads SelectedProduct.Name without a null check, so whenever an installer is
                    // selected a product must be selected too. The product-name literal decides
                    // which of the three IsAdditional* flags can be true.
                    if (SelectedInstaller.IsAdditional && SelectedProduct.Name == "EZSlam2")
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
            set
            {

            }
        }

        public bool IsAdditionalInstaller
        {
            get
            {
                if (SelectedInstaller != null)
                {
                    if (SelectedInstaller.IsAdditional && SelectedProduct.Name == "EZSlamX")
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
            set
            {

            }
        }

        public bool IsAdditionalZebraInstaller
        {
            get
            {
                if (SelectedInstaller != null)
                {
                    if (SelectedInstaller.IsAdditional && SelectedProduct.Name == "PLS")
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
            set
            {

            }
        }

        public bool IsDefaultInstaller
        {
            get
            {
                if (SelectedInstaller != null)
                {
                    // True only for a plain release, meaning an installer that is none of
                    // additional, daily or beta.
                    if (!SelectedInstaller.IsAdditional && !SelectedInstaller.IsDaily && !SelectedInstaller.IsBeta)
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
            set
            {

            }
        }

        #region Audit stuff

        /// <summary>
        /// Set by the SelectedProduct setter to whether the product name is exactly "Audit".
        /// </summary>
        public bool IsAudit { get; set; }

        /// <summary>
        /// Both framework flags are set by the SelectedInstaller setter and are false for any
        /// product other than "Audit". For Audit, exactly one of them is true.
        /// </summary>
        public bool IsAuditNewFramework { get; set; }

        public bool IsAuditOldFramework { get; set; }

        #endregion
        #endregion
        #region Install stuff
        /// <summary>
        /// Return true if product has mathworks downloaded
        /// </summary>
        public bool HasMathWorksDownloaded
        {
            get
            {
                // Picks the bitness from the installer name. A name containing "32" checks the
                // 32-bit flag; otherwise a name containing "64" checks the 64-bit flag; a name
                // with neither returns false. "32" is tested first, so a name holding both counts
                // as 32-bit, while for example "Runtime x64" reads Has64MathWorksDownloaded.
                if (SelectedProduct != null && SelectedInstaller != null)
                {
                    if (SelectedInstaller.Name.Contains("32"))
                    {
                        if (SelectedProduct.Has32MathWorksDownloaded)
                        {
                            return true;
                        }
                        else { return false; }
                    }
                    else if (SelectedInstaller.Name.Contains("64"))
                    {
                        if (SelectedProduct.Has64MathWorksDownloaded)
                        {
                            return true;
                        }
                        else { return false; }
                    }
                    else { return false; }
                }
                else { return false; }
            }
        }

        /// <summary>
        /// Return true if product has mathworks downloaded for slam2
        /// </summary>
        public bool HasMathWorksDownloadedSlam2
        {
            get
            {
                // Unlike HasMathWorksDownloaded, any name without "32" falls through to the 64-bit
                // Slam2 flag, so a name containing neither number reads
                // Has64MathWorksSlam2Downloaded.
                if (SelectedProduct != null && SelectedInstaller != null)
                {
                    if (SelectedInstaller.Name.Contains("32"))
                    {
                        if (SelectedProduct.Has32MathWorksSlam2Downloaded)
                        {
                            return true;
                        }
                        else { return false; }
                    }
                    else
                    {
                        if (SelectedProduct.Has64MathWorksSlam2Downloaded)
                        {
                            return true;
                        }
                        else { return false; }
                    }
                }
                else { return false; }
            }
        }

        /// <summary>
        /// Return true if product has mathworks downloaded
        /// </summary>
        public bool Has64MathWorksDownloaded
        {
            get
            {
                // Reads the product's flag directly, without looking at the selected installer's
                // name.
                if (SelectedProduct != null)
                {
                    if (SelectedProduct.Has64MathWorksDownloaded)
                    {
                        return true;
                    }
                    else { return false; }
                }
                else { return false; }
            }
        }
        /// <summary>
        /// Return true if product has mathworks downloaded
        /// </summary>
        public bool Has32MathWorksDownloadedSlam2
        {
            get
            {
                if (SelectedProduct != null)
                {
                    if (SelectedProduct.Has32MathWorksSlam2Downloaded)
                    {
                        return true;
                    }
                    else { return false; }
                }
                else { return false; }
            }
        }

        public bool Has64MathWorksDownloadedSlam2
        {
            get
            {
                if (SelectedProduct != null)
                {
                    if (SelectedProduct.Has64MathWorksSlam2Downloaded)
                    {
                        return true;
                    }
                    else { return false; }
                }
                else { return false; }
            }
        }

        /// <summary>
        /// Return true if product has Zebra downloaded
        /// </summary>
        public bool HasZebraScannerDownloaded
        {
            get
            {
                // False without a selected product; otherwise it mirrors the product's
                // HasZebraDownloaded flag.
                if (SelectedProduct != null)
                {
                    if (SelectedProduct.HasZebraDownloaded)
                    { return true; }
                    else { return false; }
                }
                else { return false; }
            }
        }

        /// <summary>
        /// Return true if product has Mathworks Installed
        /// </summary>
        public bool HasMathWorksInstalled
        {
            get
            {
                if (SelectedProduct != null)
                {
                    // Mirrors the product's HasMathWorksInstalled flag. DeleteMathworks and
                    // InstallMathWorks raise its notification after changing the product.
                    if (SelectedProduct.HasMathWorksInstalled)
                    {
                        return true;
                    }
                    else { return false; }
                }
                else { return false; }
            }
        }

        /// <summary>
        /// Show instructions to user depending on 64 or 32 bit OS
        /// </summary>
        public string MathworksText
        {
            get
            {
                // Chooses the text by whether the operating system is 64-bit, so the bitness named
                // follows the machine, not the selected installer.
                if (Environment.Is64BitOperatingSystem) { return "Download the installer provided in the update list and run it.  After, you can successfully install EZSLAMX.  You need to download the 64 bit version on this computer.  "; }
                else if (!Environment.Is64BitOperatingSystem) { return "Download the installer provided in the update list and run in.  After, you can successfully install EZSLAMX.  You need to download the 32 bit version on this computer.  "; }
                else { return "Are You Even On A Computer?"; }
            }
        }

        /// <summary>
        /// Show instructions to user depending on 64 or 32 bit OS
        /// </summary>
        public string Mathworks2Text
        {
            get
            {
                if (Environment.Is64BitOperatingSystem) { return "Download the installer provided in the update list and run it.  After, you can successfully install EZSLAM2.  You need to download the 64 bit version on this computer.  "; }
                else if (!Environment.Is64BitOperatingSystem) { return "Download the installer provided in the update list and run in.  After, you can successfully install EZSLAMX.  You need to download the 32 bit version on this computer.  "; }
                else { return "Are You Even On A Computer?"; }
            }
        }

        /// <summary>
        /// Show Instructions for Zebra
        /// </summary>
        public string ZebraText
        {
            // Fixed text that does not depend on the selection.
            get { return "Download the zip provided in the update list and unzip it"; }
        }

        /// <summary>
        /// Return true if product is installed
        /// </summary>
        public bool ProductIsInstalled
        {
            get
            {
                // False when no product is selected. setStartingProd and setSelectedProd raise its
                // notification after changing the selection.
                if (SelectedProduct != null)
                {
                    if (SelectedProduct.IsInstalled)
                    {
                        return true;
                    }
                    else { return false; }
                }
                else { return false; }
            }
            set
            {

            }
        }

        #endregion

        /// <summary>
        /// Gets and sets if this is the first time the viewmodel has been set up
        /// </summary>
        public bool FirstDiscovered
        {
            get
            {
                return _firstDiscovered;
            }
            set
            {
                // Set to true when discovery finishes or is cancelled, from work queued on the
                // dispatcher, so bindings update on the UI thread.
                _firstDiscovered = value;
                OnPropertyChanged("FirstDiscovered");
            }
        }
        /// <summary>
        /// Gets and sets the value of the download progress bar
        /// </summary>
        public int DownloadProgressValue
        {
            get
            {
                // Holds ProgressPercentage from the download progress event, in the range 0 to
                // 100, and goes back to 0 when the download completes.
                return _DownloadProgressValue;
            }
            set
            {
                _DownloadProgressValue = value;
                OnPropertyChanged("DownloadProgressValue");
            }
        }

        /// <summary>
        /// Gets and sets the value of the restore progress bar
        /// </summary>
        public int RestoreProgressValue
        {
            get
            {
                return _RestoreProgressValue;
            }
            set
            {
                _RestoreProgressValue = value;
                OnPropertyChanged("RestoreProgressValue");
            }
        }

        /// <summary>
        /// Gets and sets whether or not the product panel is visible or not
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                _IsVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }
        /// <summary>
        /// Gets and sets the updater
        /// </summary>
        public Updater Updater
        {
            get
            {
                return updater;
            }
            set
            {
                updater = value;
                // Raised by several handlers so that everything bound through the updater
                // re-reads, for example after discovery.
                OnPropertyChanged("Updater");
            }
        }


        /// <summary>
        /// Gets and sets the products availible
        /// </summary>
        public List<Products> ProductsAvailable
        {
            get
            {
                // Passes straight through to Updater.ProductsList. It therefore throws until
                // SetUpViewModel has created the Updater, and changes made to that list elsewhere
                // raise no notification here.
                return Updater.ProductsList;
            }
            set
            {
                Updater.ProductsList = value;
                OnPropertyChanged("ProductsAvailable");
            }
        }
        /// <summary>
        /// Gets and sets the product that was selected
        /// </summary>
        public Products SelectedProduct
        {
            get
            {
                return _SelectedProduct;
            }
            // Reads value.Name right away, so assigning null throws a NullReferenceException. A
            // product must also be selected before SelectedInstaller is assigned, because that
            // setter reads SelectedProduct.Name too.
            set
            {
                _SelectedProduct = value;

                // If product its audit set isaudit
                if (_SelectedProduct.Name == "Audit")
                {
                    IsAudit = true;

                }
                else { IsAudit = false; }

                // IsAudit is an auto-property, so its notification is raised here by hand, before
                // the one for SelectedProduct.
                OnPropertyChanged("IsAudit");
                OnPropertyChanged("SelectedProduct");
            }
        }
        /// <summary>
        /// Gets and sets the installer that was selected
        /// </summary>
        public Installers SelectedInstaller
        {
            get
            {
                return _SelectedInstaller;
            }

            // Recomputes the installer-dependent flags in one pass, then raises notifications for
            // every property whose getter reads SelectedInstaller, so a bound control refreshes
            // whichever of them it uses. Null is accepted and clears the installer flags.
            set
            {
                _SelectedInstaller = value;

                // If the product is audit
                if (SelectedProduct.Name == "Audit")
                {
                    // For Audit, an installer that uses the old framework selects the
                    // old-framework flag; a null installer or any other installer selects the
                    // new-framework flag.
                    if (_SelectedInstaller != null && _SelectedInstaller.UsesOldFramework)
                    {
                        IsAuditNewFramework = false;
                        IsAuditOldFramework = true;
                    }
                    else
                    {
                        IsAuditNewFramework = true;
                        IsAuditOldFramework = false;
                    }
                }
                else
                {
                    IsAuditNewFramework = false;
                    IsAuditOldFramework = false;
                }

                if (_SelectedInstaller != null && !_SelectedInstaller.IsAdditional)
                {
                    IsAdditionalInstaller = false;
                    IsDefaultInstaller = true;
                }
                else
                {
                    IsAdditionalInstaller = true;
                    IsDefaultInstaller = false;
                }

                // NotNullNotDownloaded is true exactly when the installer is non-null and
                // IsDownloaded is true.
                if (_SelectedInstaller != null && _SelectedInstaller.IsDownloaded)
                {
                    NotNullNotDownloaded = true;
                }
                else
                {
                    NotNullNotDownloaded = false;
                }

                if (_SelectedInstaller != null && _SelectedInstaller.IsInstallable)
                {
                    NotNullIsInstallable = true;
                }
                else
                {
                    NotNullIsInstallable = false;
                }

                // Raised only after all flags have been written, so any binding that re-reads them
                // sees the complete new state.
                OnPropertyChanged("IsAuditNewFramework");
                OnPropertyChanged("IsAuditOldFramework");
                OnPropertyChanged("NotNullIsInstallable");
                OnPropertyChanged("NotNullNotDownloaded");
                OnPropertyChanged("IsAdditionalInstallerslam2");
                OnPropertyChanged("IsAdditionalInstaller");
                OnPropertyChanged("IsAdditionalZebraInstaller");
                OnPropertyChanged("IsDailyInstaller");
                OnPropertyChanged("IsBetaInstaller");
                OnPropertyChanged("IsDefaultInstaller");
                OnPropertyChanged("HasMathWorksDownloaded");
                OnPropertyChanged("HasMathWorksDownloadedSlam2");
                OnPropertyChanged("HasMathWorksInstalled");
                OnPropertyChanged("HasZebraScannerDownloaded");
                OnPropertyChanged("SelectedInstaller");
            }
        }
        /// <summary>
        /// Gets and sets the current selected location
        /// </summary>
        public InstallPaths SelectedLocation
        {
            get
            {
                return _SelectedLocation;
            }
            set
            {
                _SelectedLocation = value;
                OnPropertyChanged("SelectedLocation");
            }
        }
        /// <summary>
        /// Gets and sets the current selected rp
        /// </summary>
        public RestorePoints SelectedRestorePoint
        {
            get
            {
                return _SelectedRestorePoint;
            }
            set
            {

                // A plain store. The restore actions read this value at the moment they run, while
                // uploads copy it into RestorePointCurrentlyBeingUploaded.
                _SelectedRestorePoint = value;

                OnPropertyChanged("SelectedRestorePoint");
            }
        }

        /// <summary>
        /// Snapshot of the restore point an upload works on. It is set by UploadToSharePoint and
        /// read by the worker, the cancel method and the completion handler; nothing here clears
        /// it.
        /// </summary>
        private RestorePoints RestorePointCurrentlyBeingUploaded { get; set; }

        /// <summary>
        /// Gets and sets the selected device test
        /// </summary>
        public DeviceTest SelectedDeviceTest
        {
            get
            {
                return _SelectedDeviceTest;
            }
            set
            {
                // Set by setSelectedDevice, which then checks which products that device uses.
                _SelectedDeviceTest = value;
                OnPropertyChanged("SelectedDeviceTest");
            }
        }
        /// <summary>
        /// Gets and sets the selected device
        /// </summary>
        public Device SelectedDevice
        {
            get
            {
                return _SelectedDevice;
            }
            set
            {
                // Set by SetProdImage from a device name.
                _SelectedDevice = value;
                OnPropertyChanged("SelectedDevice");
            }
        }
        /// <summary>
        /// Gets and sets the app name (product name)
        /// </summary>
        public string AppName
        {
            get
            {
                return _appName;
            }
            set
            {
                _appName = value;
                OnPropertyChanged("AppName");
            }
        }
        /// <summary>
        /// Gets and sets the app version (product version)
        /// </summary>
        public string AppVersion
        {
            get
            {
                return _appVersion;
            }
            set
            {
                _appVersion = value;
                OnPropertyChanged("AppVersion");
            }
        }

        /// <summary>
        /// Gets and sets the updates avalible for the selected product
        /// </summary>
        public List<string> Updates
        {
            get
            {
                return _Updates;
            }
            set
            {
                _Updates = value;
                OnPropertyChanged("Updates");
            }
        }
        #endregion

        /// <summary>
        /// Root folder under the machine's shared Common Documents folder, rebuilt on each read.
        /// The permission check writes its test folder here, and OpenZebra opens a folder below the
        /// same root.
        /// </summary>
        private string BaseUpdaterPath { get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter"; } }

        #region Show/Hide getters/setters
        public bool ShouldHideUninstall
        {
            get
            {
                return _shouldHideUninstall;
            }
            set
            {
                _shouldHideUninstall = value;
                OnPropertyChanged("ShouldHideUninstall");
            }
        }
        #endregion

        /// <summary>
        /// Proves the app can create, write and delete under BaseUpdaterPath by working through a
        /// scratch folder and file. Any exception is logged and shown, and then the process ends,
        /// so a normal return means the test passed.
        /// </summary>
        public void CheckForReadWritePermissions()
        {
            try
            {
                string dir = Path.Combine(BaseUpdaterPath, "TestFolder1");
                string file = Path.Combine(BaseUpdaterPath, "TestFolder1", "TestFile.txt");

                //make sure the directory/file we test with doesnt already exist
                if (Directory.Exists(dir)) { Directory.Delete(dir, true); }
                // After the recursive delete above, the folder never exists at this point, so it
                // is always created. CreateDirectory also builds any parent folders that do not
                // exist yet, including the root itself.
                if (!Directory.Exists(dir)) { Directory.CreateDirectory(dir); }
                if (File.Exists(file)) { File.Delete(file); }
                // Close releases the handle that File.Create opens; without it, WriteAllText below
                // would fail because the file is still in use.
                if (!File.Exists(file)) { File.Create(file).Close(); }

                //write a test file, delete it then delete the folder
                File.WriteAllText(file, "test");
                // Removes the file and then the folder, leaving the root as it was apart from
                // having been created if needed.
                File.Delete(file);
                Directory.Delete(dir, true);
            }
            catch (UnauthorizedAccessException ua)
            {
                Class.Console.WriteLog("Access to " + BaseUpdaterPath + " was denied, please contact your local network administrator for permissions. \n\nDownload Center will shut down." + ua.ToString());
                DXMessageBox.Show("Access to " + BaseUpdaterPath + " was denied, please contact your local network administrator for permissions. \n\nDownload Center will shut down.", "Access Denied", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Ends the whole process with exit code 0, the same code used for the general
                // failure below.
                Environment.Exit(0);
            }
            catch (Exception exc)
            {
                Class.Console.WriteLog("Access to " + BaseUpdaterPath + " was denied, please contact your local network administrator for permissions. \n\nDownload Center will shut down." + exc.ToString());
                DXMessageBox.Show("Unable to access " + BaseUpdaterPath + ", please contact your local network administrator for permissions. \n\nDownload Center will shut down", "Access Denied", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Any other failure, such as an IOException or an invalid path, gets a different
                // message but the same shutdown.
                Environment.Exit(0);
            }

            Class.Console.WriteLog("File read/write permissions present");
        }

        /// <summary>
        /// Treats a successful FTP directory listing as proof of internet access. Any exception,
        /// whether from name resolution, a timeout, the login or the protocol, is logged and yields
        /// false.
        /// </summary>
        private static bool CheckForInternetConnection()
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://ftp.downloads.example//SoftwareUpdates//");
                // ListDirectory makes the server answer with a listing, which requires a completed
                // login and data connection.
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.Credentials = new NetworkCredential("buildserver@downloads.example", "PASSWORD_PLACEHOLDER");

                // Reaching this line without an exception is the whole test.
                FtpWebResponse res = (FtpWebResponse)request.GetResponse();
                // Closes the response to release the FTP connection; the listing itself is never
                // read.
                res.Close();
                return true;
            }
            catch (Exception ex)
            {
                Class.Console.WriteLog(ex);
                return false;
            }

        }

        /// <summary>
        /// Stores the result of the network share check in HasMetrology and returns it.
        /// HasMetrology is an auto-property, so bindings are not notified of the change.
        /// </summary>
        private bool CheckMetrology()
        {
            if (IsOnMetrologyNetwork)
            {
                HasMetrology = true;

                Class.Console.WriteLog("User is on the metrology network");
            }
            else
            {
                HasMetrology = false;
                Class.Console.WriteLog("User is not on the metrology network");
            }
            return HasMetrology;
        }

        /// <summary>
        /// Lets callers find out whether a restore point creation or upload is still running before
        /// they start work that should not overlap it.
        /// </summary>
        public bool BackgroundWorkerIsBusy()
        {
            if (bw != null && bw.IsBusy)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Sets the product image to the name given
        /// </summary>
        /// <param name="name"></param>
        public void SetProdImage(string name)
        {
            // Builds a Device from the given name and publishes it through SelectedDevice, whose
            // setter raises the notification.
            Device device = new Device(name);
            SelectedDevice = device;
        }

        /// <summary>
        /// called if software is open to start application. sets our selected product
        /// </summary>
        /// <param name="name"></param>
        /// <param name="path"></param>
        public void setStartingProd(string name, string path)
        {
            // Compares the given name case-insensitively with each product. A matching product
            // gets the given path as its default install path and becomes selected. With duplicate
            // names the last match stays selected; with no match the selection is unchanged.
            foreach (Products p in ProductsAvailable)
            {
                // The prefix is added at most once: the line below lowercases name, so on later
                // passes it no longer equals the mixed-case literal.
                if (name == "EZDiagnostic") { name = "CalvoMex." + name; }

                string prodname = p.Name.ToLower();

                // Lowercasing runs on every pass, but repeating it changes nothing, so each pass
                // compares the same value.
                name = name.ToLower();

                if (prodname == name)
                {
                    p.DefaultInstalledpath = path;
                    SelectedProduct = p;
                }
            }
            // Unlike setSelectedProd, this does not check whether lsbProducts is null or empty
            // before selecting the first entry.
            lsbProducts.SelectedIndex = 0;
            OnPropertyChanged("ProductIsInstalled");
            OnPropertyChanged("SelectedProduct");
        }
        /// <summary>
        /// sets our selected product (from device test)
        /// </summary>
        /// <param name="Name"></param>
        public void setSelectedProd(string Name)
        {
            // Two aliases map the incoming name onto product names: "EZDiagnostic" gets the
            // namespace-style prefix, and "EZMatixSoft" becomes "EZMatix".
            if (Name == "EZDiagnostic") { Name = "CalvoMex." + Name; }

            if (Name == "EZMatixSoft") { Name = "EZMatix"; }

            // Case-insensitive lookup that takes the first match. Every product name must be
            // non-null, since ToLower is called on each one.
            Products p = ProductsAvailable.FirstOrDefault(x => x.Name.ToLower() == Name.ToLower());

            if (p == null)
            {
                // When nothing matches, the user is told and nothing changes; no notifications are
                // raised either.
                DXMessageBox.Show("Could not find your selected product, please try again");
                return;
            }
            else
            {
                SelectedProduct = p;

                // Selecting the first entry is only attempted when the list control exists and has
                // items.
                if (lsbProducts != null && lsbProducts.Items.Count > 0)
                {
                    lsbProducts.SelectedIndex = 0;
                }
            }
            OnPropertyChanged("ProductIsInstalled");
            OnPropertyChanged("SelectedProduct");
        }


        /// <summary>
        /// called if started with a device test. sets our selected device test
        /// </summary>
        /// <param name="Name"></param>
        public void setSelectedDevice(string Name)
        {
            // Builds the device test from its name, then checks which of the available products
            // that device uses and sets the Has* flags from the result.
            DeviceTest device = new DeviceTest(Name);
            SelectedDeviceTest = device;

            // Reads ProductsAvailable, so the Updater must already exist.
            DeviceUsesSoftwareCheck softwaresUsed = new DeviceUsesSoftwareCheck(ProductsAvailable, SelectedDeviceTest);

            ProductSoftwareCheck(softwaresUsed);

            OnPropertyChanged("SelectedDeviceTest");

        }

        /// <summary>
        /// Sets the hasProduct properties
        /// </summary>
        /// <param name="deviceCheck"></param>
        public void ProductSoftwareCheck(DeviceUsesSoftwareCheck deviceCheck)
        {
            // Copies each check result into its Has* property. Every assignment raises its own
            // change notification, 15 in all, so bindings update flag by flag rather than all at
            // once.
            HasAudit = deviceCheck.CheckForAudit();
            HasPLS = deviceCheck.CheckForPLS();
            HasSDK = deviceCheck.CheckForSDK();
            HasEZ3D = deviceCheck.CheckForEZ3D();
            HasEZMotion = deviceCheck.CheckForEZMotion();
            HasEZMatix = deviceCheck.CheckForEZMatix();
            HasEZSlam2 = deviceCheck.CheckForEZSlam2();
            HasEZSlamX = deviceCheck.CheckForEZSlamX();
            HasDiagnostics = deviceCheck.CheckForDiagnostics();
            HasCalibrator = deviceCheck.CheckForCalibrator();
            HasDownloadCenter = deviceCheck.CheckForDownloadCenter();
            HasIOManager = deviceCheck.CheckForIOManager();
            HasMyPod = deviceCheck.CheckForMyPod();
            HasSealScan = deviceCheck.CheckForSealScan();
            HasFirmware = deviceCheck.CheckForFirmware();
        }

        public void ShowUpdates()
        {
        }

        /// <summary>
        /// Launches the installed software
        /// </summary>
        public void Launch()
        {

            // Returns quietly when no product is selected; otherwise it starts the product's
            // default installed path as a process.
            if (SelectedProduct == null)
            {
                return;
            }
            Class.Console.WriteLog("Launching " + SelectedProduct.Name);
            string path = SelectedProduct.DefaultInstalledpath;
            // For "SealScan", the stored path points into a data folder. The code removes
            // Name.Length * 2 + 5 characters from the end, here 8 * 2 + 5 = 21, which is the
            // length of the tail named in the comment below, and then appends the executable's
            // file name.
            if (SelectedProduct.Name == "SealScan")
            {
                //strip off \wsSealScan\sealfiles
                path = path.Substring(0, path.Length - SelectedProduct.Name.Length * 2 - 5) + "qcad.exe";
            }
            try
            {
                Process p = new Process();
                p.StartInfo = new ProcessStartInfo()
                {
                    FileName = path,
                };
                // A missing or invalid path makes Process.Start throw inside the try; the
                // exception is only logged, and the user sees no message.
                p.Start();
            }
            catch (Exception ex)
            {
                Class.Console.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Toggles between regular and daily installers
        /// </summary>
        public void IncludeDaily()
        {
            if (SelectedProduct != null)
            {
                // DoorKitSDK never gets daily installers added; ExcludeDaily below has no such
                // exception.
                if (SelectedProduct.Name != "DoorKitSDK")
                {
                    // lsbProducts lists installers (its SelectedItem is set to an installer
                    // elsewhere), so it is refreshed to re-read the product's installer collection
                    // after that collection changed in place.
                    SelectedProduct.IncludeDailyInstallers();
                    lsbProducts.Items.Refresh();
                    OnPropertyChanged("SelectedInstaller");
                    OnPropertyChanged("SelectedProduct");
                }
            }
        }

        public void ExcludeDaily()
        {
            if (SelectedProduct != null)
            {
                // Reverses IncludeDaily for any product, without the DoorKitSDK check.
                SelectedProduct.ExcludeDaily();
                lsbProducts.Items.Refresh();
                OnPropertyChanged("SelectedInstaller");
                OnPropertyChanged("SelectedProduct");
            }
        }


        /// <summary>
        /// Deletes the selected Installer
        /// </summary>
        public void DeleteInstaller()
        {
            // Does nothing when no installer is selected. When one is selected, SelectedProduct
            // must be non-null as well.
            if (SelectedInstaller != null)
            {
                Class.Console.WriteLog("Deleting ", SelectedInstaller.Name);

                //Due to a quirk in our design the beta aka EZ3D daily installer does not contain the URL needed to download, so we do what we gotta do 
                if (SelectedProduct.BetaInstaller != null && SelectedInstaller.FullURL == "" && SelectedInstaller.InstallerFullName == SelectedProduct.BetaInstaller.InstallerFullName && SelectedInstaller.IsBeta && SelectedProduct.BetaInstaller.FullURL != "")
                {
                    // Copies the download URL from the product's beta installer only when every
                    // part of the condition holds: the selected installer has an empty URL,
                    // matches the beta installer by full name, is flagged IsBeta, and the beta
                    // record has a non-empty URL.
                    SelectedInstaller.FullURL = SelectedProduct.BetaInstaller.FullURL;
                }

                // The product does the deletion itself; the refresh and notifications that follow
                // make the list re-render the entry.
                SelectedProduct.DeleteInstaller(SelectedInstaller);
                lsbProducts.Items.Refresh();
                OnPropertyChanged("SelectedInstaller");
                OnPropertyChanged("SelectedProduct");

                //reset the selected profile since it get cleared out 
                Installers SelectedInstallerCopy = SelectedInstaller;
                // Resetting SelectedIndex and then restoring SelectedItem forces the list to
                // re-select the entry. The copy is taken first, so the restored item is still the
                // one that was selected even if the index change updates the bound
                // SelectedInstaller.
                lsbProducts.SelectedIndex = 0;
                lsbProducts.SelectedItem = SelectedInstallerCopy;
            }
        }

        /// <summary>
        /// Installs the selected installer
        /// </summary>
        public void Install()
        {
            // Skipped when no installer is selected.
            if (SelectedInstaller != null)
            {
                Class.Console.WriteLog("Installing ", SelectedInstaller.Name);
                // Checks once a second until any restore point worker has finished, so an install
                // never overlaps a restore point creation or upload. The calling thread is blocked
                // while it waits.
                while (bw != null && bw.IsBusy)
                {
                    Thread.Sleep(1000);
                }
                // Runs on the calling thread. The UI refresh afterwards goes through
                // Dispatcher.Invoke, so it lands on the UI thread whichever thread called Install.
                SelectedProduct.Install(SelectedInstaller);
                Application.Current.Dispatcher.Invoke((Action)delegate
                {
                    // Re-reads the product's default path after installing, before the lists are
                    // refreshed, so the locations list shows the new install.
                    SelectedProduct.UpdateDefaultPath();
                    lsbLocations.Items.Refresh();
                    lsbProducts.Items.Refresh();
                    lsbProducts.Items.Refresh();
                    OnPropertyChanged("SelectedInstaller");
                    OnPropertyChanged("SelectedProduct");
                });
            }
        }

        /// <summary>
        /// Installs the selected installer
        /// </summary>
        public void InstallDownloadCenter()
        {
            // Installs only after the user answers Yes; the prompt warns that the app will close
            // for the upgrade. Neither SelectedProduct nor SelectedInstaller is null-checked here.
            if (DXMessageBox.Show("We will automatically close download center for upgrade, are you ready?", "Upgrade", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                SelectedProduct.Install(SelectedInstaller);
            }
        }

        /// <summary>
        /// Uninstalls the installed program
        /// </summary>
        public void Uninstall()
        {
            if (SelectedInstaller != null)
            {
                Class.Console.WriteLog("Uninstalling ", SelectedInstaller.Name);
                // The product reports the outcome through IsSuccessfulUninstall and
                // IsCurrentlyRunning, which are read straight after this call.
                SelectedProduct.Uninstall();
                // A running product takes priority: its message is shown even when the uninstall
                // also failed.
                if (!SelectedProduct.IsSuccessfulUninstall || SelectedProduct.IsCurrentlyRunning)
                {
                    if (SelectedProduct.IsCurrentlyRunning) { DXMessageBox.Show("Please close the software before trying to uninstall it"); }

                    else { DXMessageBox.Show("Software was not uninstalled"); }
                }

                lsbProducts.Items.Refresh();
                OnPropertyChanged("SelectedInstaller");
                OnPropertyChanged("SelectedProduct");
                lsbProducts.Items.Refresh();
            }
        }

        /// <summary>
        /// Imports a manually given Installer
        /// </summary>
        /// <param name="name"></param>
        /// <param name="directory"></param>
        public void ImportInstaller(string name, string directory)
        {
            // Skipped only when both strings are empty; a single empty string or a null still
            // reaches the product.
            if (name != "" || directory != "")
            {
                Class.Console.WriteLog("Imporing installer ", name);
                SelectedProduct.ImportInstaller(name, directory);
                lsbProducts.Items.Refresh();
                OnPropertyChanged("SelectedProduct");
            }
        }

        /// <summary>
        /// Downloads Mathworks
        /// </summary>
        public void DownloadMathworks()
        {
            // This download goes through the same Updater download path as any installer, so
            // DownloadStarted, progress and DownloadCompleted all fire for it. A null
            // SelectedInstaller throws in the log line and ends up in the catch.
            try
            {
                Class.Console.WriteLog("Downloading mathworks ", SelectedInstaller.Name);
                Updater.DownloadStart(SelectedProduct, SelectedInstaller);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show("Error installing Mathworks ", ex.ToString());
                Class.Console.WriteLog(ex);
            }

        }

        /// <summary>
        /// Deletes Mathworks
        /// </summary>
        public void DeleteMathworks()
        {
            // Stays empty when no installer is selected, and in that case the empty string is what
            // gets passed on.
            string version = "";

            if (SelectedInstaller != null)
            {
                // Same bitness rule as HasMathWorksDownloadedSlam2: "32" anywhere in the name
                // means 32-bit, and anything else means 64-bit.
                if (SelectedInstaller.Name.Contains("32"))
                {
                    version = "32";
                }
                else
                {
                    version = "64";
                }
            }

            if (SelectedProduct != null)
            {
                SelectedProduct.DeleteMathWorks(version);
            }

            // These notifications are raised even when no product was selected and nothing was
            // deleted.
            OnPropertyChanged("SelectedInstaller");
            OnPropertyChanged("HasMathWorksInstalled");
            OnPropertyChanged("HasMathWorksDownloaded");
            OnPropertyChanged("HasMathWorksDownloadedSlam2");
            OnPropertyChanged("Has64MathWorksDownloadedSlam2");
            OnPropertyChanged("Has32MathWorksDownloadedSlam2");
        }

        /// <summary>
        /// Installs MathWorks
        /// </summary>
        public bool InstallMathWorks(string version)
        {
            // Returns true whenever no exception occurs. That includes the case where neither
            // downloaded flag for the requested bitness is set and nothing runs, and the case
            // where the version is neither "64" nor "32". Only an exception from an install call
            // yields false.
            bool didInstall = false;
            try
            {
                if (version == "64")
                {
                    // For each bitness the non-Slam2 installer is preferred; the Slam2 one runs
                    // only when the first has not been downloaded.
                    if (SelectedProduct.Has64MathWorksDownloaded)
                    {
                        SelectedProduct.Install64MathWorksInstaller();
                    }
                    else if (SelectedProduct.Has64MathWorksSlam2Downloaded)
                    {
                        SelectedProduct.Install64MathworksInstallerSlam2();
                    }
                }
                else if (version == "32")
                {
                    if (SelectedProduct.Has32MathWorksDownloaded)
                    {
                        SelectedProduct.Install32MathWorksInstaller();
                    }
                    else if (SelectedProduct.Has32MathWorksSlam2Downloaded)
                    {
                        SelectedProduct.Install32MathworksInstallerSlam2();
                    }
                }
                else
                {
                    // Reached for any version string other than "64" or "32"; the flow still
                    // continues to didInstall = true below.
                    MessageBox.Show("How did you get here? You Don't Have Any Installed?!?!?!??! WHOOP SWOOP - Kanye 2018");
                }

                OnPropertyChanged("HasMathWorksInstalled");
                OnPropertyChanged("HasMathWorksDownloadedSlam2");
                OnPropertyChanged("Has64MathWorksDownloadedSlam2");
                OnPropertyChanged("Has32MathWorksDownloadedSlam2");
                didInstall = true;
            }
            catch
            {
                // A bare catch, so any exception type counts as a failed install, and the
                // notifications above are skipped.
                didInstall = false;
            }

            return didInstall;
        }

        public void InstallMathWorksSlam2()
        {

        }

        /// <summary>
        /// Downloads Zebra scanner
        /// </summary>
        public void DownloadZebra()
        {
            // Uses the same download path as DownloadMathworks, but errors are only logged, with
            // no message to the user.
            try
            {
                Class.Console.WriteLog("Installing zebra ", SelectedInstaller.Name);

                Updater.DownloadStart(SelectedProduct, SelectedInstaller);

                // Raised as soon as DownloadStart returns, and raised again by
                // Updater_DownloadCompleted once the download ends.
                OnPropertyChanged("HasZebraScannerDownloaded");
            }
            catch (Exception ex)
            {
                Class.Console.WriteLog(ex);
            }
        }

        /// <summary>
        /// Opens zebra folder after download
        /// </summary>
        public void OpenZebra()
        {
            try
            {
                // Opens the PLS downloads folder under the same Common Documents root as
                // BaseUpdaterPath. If the folder does not exist, Process.Start throws and the
                // exception is logged.
                System.Diagnostics.Process.Start(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter\\PLS\\Downloads\\");
            }
            catch (Exception ex)
            {
                Class.Console.WriteLog(ex);
            }
        }
        /// <summary>
        /// Creates a restore and then rolls back
        /// </summary>
        /// <param name="restoreTxt"></param>
        public void CreateRestoreThenRollback(string restoreTxt)
        {
            // Creates a restore point from the default install, synchronously on the calling
            // thread; no rollback happens in this method. CreateDefaultRestorePoint makes the same
            // product call on the background worker instead.
            SelectedProduct.CreateRestorePointFromDefault(restoreTxt, AppProductChecker);
        }

        /// <summary>
        /// Creates a restore point from the selected instaler
        /// </summary>
        /// <param name="restoreTxt"></param>
        public void CreateRestorePointByLocation(string restoreTxt)
        {
            // SelectedLocation is read for the log message, so a location must be selected before
            // this is called.
            Class.Console.WriteLog("Creating restore point for ", SelectedLocation.Name);
            SelectedProduct.CreateRestorePointByLocation(restoreTxt, SelectedLocation, AppProductChecker);
            lsbRestore.Items.Refresh();
            OnPropertyChanged("SelectedProduct");
            Class.Console.WriteLog("Finished restore point for ", SelectedLocation.Name);
        }

        /// <summary>
        /// gets the restore point size after the UI is created
        /// </summary>
        public void CheckRestoreSize()
        {
            // Recomputes the product's folder size, then raises SelectedProduct so any bound size
            // text re-reads it.
            SelectedProduct.GetFolderSize();
            OnPropertyChanged("SelectedProduct");
        }

        public bool RestorePointAbleToUpload()
        {
            // Both license checks pass the selected restore point's Location to RestoreHelper, so
            // each needs a restore point to be selected.
            return RestoreHelper.RestorePointHasValidLicense(SelectedRestorePoint.Location);
        }

        public bool RestorePointContainsLicenseFile()
        {
            return RestoreHelper.LicenseFilePresentInRestorePoint(SelectedRestorePoint.Location);
        }

        /// <summary>
        /// begins the upload process to sharepoint for the selected restore point
        /// </summary>
        public void UploadToSharePoint()
        {
            // Starts the upload on the shared worker. The completion handler restores the UI and
            // deletes the uploaded data when the upload is cancelled or fails.
            if (SelectedRestorePoint != null)
            {
                RestorePointCurrentlyBeingUploaded = SelectedRestorePoint;
                // A worker that is still busy is left alone, and this request goes no further.
                if (bw == null || !bw.IsBusy)
                {
                    bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    // Cancellation support is required for the CancelAsync call in
                    // CancelUploadToSharePoint; without it, BackgroundWorker throws
                    // InvalidOperationException there.
                    bw.WorkerSupportsCancellation = true;
                    bw.DoWork += new DoWorkEventHandler(bw_DoworkUploadRestore);
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedUploadRestore);
                    // RunWorkerAsync runs DoWork on a thread-pool thread and returns right away.
                    bw.RunWorkerAsync();
                }
            }
        }

        public void CancelUploadToSharePoint()
        {
            // Requests cancellation only after some upload has been started. The worker
            // acknowledges the request when the uploader returns and bw_DoworkUploadRestore sees
            // CancellationPending.
            if (RestorePointCurrentlyBeingUploaded != null)
            {
                Application.Current.Dispatcher.Invoke((Action)delegate
                {
                    // CancelAsync only sets CancellationPending; nothing stops until the running
                    // code checks that flag.
                    bw.CancelAsync();
                });
            }
        }

        /// <summary>
        /// Creates a default restore point
        /// </summary>
        /// <param name="restoreTxt"></param>
        public void CreateDefaultRestorePoint(string restoreTxt)
        {
            // Stored before the worker starts, because the DoWork handler reads the text from this
            // property.
            RestoreTxt = restoreTxt;
            // Same single-worker rule as uploads: while a creation or upload is running, this call
            // is ignored.
            if (bw == null || !bw.IsBusy)
            {
                bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                bw.DoWork += new DoWorkEventHandler(bw_DoWorkCreateRestore);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedCreateRestore);
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Deletes restore point
        /// </summary>
        public void DeleteRestorePoint()
        {
            if (SelectedRestorePoint != null)
            {
                // Refreshes lsbRestore after the product removes the point, so the list stops
                // showing it.
                SelectedProduct.DeleteRestorePoint(SelectedRestorePoint);
                lsbRestore.Items.Refresh();
                OnPropertyChanged("SelectedProduct");
            }

        }

        /// <summary>
        /// Rolls back restore point
        /// </summary>
        public void RollBackRestorePoint()
        {
            if (SelectedRestorePoint != null)
            {
				Class.Console.WriteLog("Started rollback to ", SelectedRestorePoint.Name);
                // Runs on the calling thread and does not refresh the view; UpdateUIAfterRollback
                // does that and shows the success message.
                SelectedProduct.RollBackRestorePoint(SelectedRestorePoint, AppProductChecker);
				Class.Console.WriteLog("Finished rollback to ", SelectedRestorePoint.Name);
            }

        }
        /// <summary>
        /// Exports restore point to give location
        /// </summary>
        /// <param name="location"></param>
        public void ExportRestorePoint(string location)
        {
            if (SelectedRestorePoint != null)
            {
                // Copies the point to the given location and then refreshes the restore list.
                SelectedProduct.ExportRestorePoint(SelectedRestorePoint, location);
                lsbRestore.Items.Refresh();
                Class.Console.WriteLog("Exported restore point ", SelectedRestorePoint.Name);
            }
        }
        /// <summary>
        /// Imports restore point
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileLocation"></param>
        public void ImportRestorePoint(string fileName, string fileLocation)
        {
            if (fileName != "" || fileLocation != "")
            {
                SelectedProduct.ImportRestorePoint(fileName, fileLocation);
                lsbRestore.Items.Refresh();
                // Selects the imported point by an exact match of its name against fileName. When
                // nothing matches, FirstOrDefault yields null and that null is assigned to the
                // setter.
                SelectedRestorePoint = SelectedProduct.RestorePointsList.Where(rp => rp.Name == fileName).FirstOrDefault();
                OnPropertyChanged("SelectedProduct");
            }

        }
        /// <summary>
        /// Sets the selected restore point from name
        /// </summary>
        /// <param name="name"></param>
        public void SetSelectedRestorePoint(string name)
        {
            // The Any test keeps the current selection when no point has that name; when several
            // share the name, the first one wins.
            if (SelectedProduct.RestorePointsList.Any(rp => rp.Name == name))
            {
                SelectedRestorePoint = SelectedProduct.RestorePointsList.FirstOrDefault(rp => rp.Name == name);
            }
        }

        private void bw_DoWorkCreateRestore(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread with RestoreTxt already set. An exception here surfaces as
            // e.Error in the completion handler.
            SelectedProduct.CreateRestorePointFromDefault(RestoreTxt, AppProductChecker);
        }

        private void bw_DoworkUploadRestore(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread and uploads the snapshot taken in UploadToSharePoint,
            // the same point a cancel or an error deletes, whatever is selected meanwhile.
            SharePointUploader.UploadFileToSharePointWithFeedBack(RestorePointCurrentlyBeingUploaded, bw);
            // CancelAsync can arrive at any point during the upload. A single check after the
            // upload returns marks the whole run as cancelled, so the completion handler deletes
            // the partial data.
            if (bw.CancellationPending)
            {
                e.Cancel = true;
            }
        }


        private void bw_RunWorkerCompletedUploadRestore(object sender, RunWorkerCompletedEventArgs e)
        {
            // Everything here runs on the UI thread through the dispatcher because it touches
            // controls.
            Application.Current.Dispatcher.Invoke((Action)delegate
            {
                lsbRestore.Items.Refresh();
                // Cancelled is tested before Error, and both outcomes lead to
                // SharePointUploader.DeleteData on the same snapshot that was uploaded.
                if (e.Cancelled)
                {
                    DXMessageBox.Show("Restore point upload has been canceled.");
                    SharePointUploader.DeleteData(RestorePointCurrentlyBeingUploaded);
                }
                else if (e.Error != null)
                {
                    DXMessageBox.Show("There was an error uploading your restore point");
                    SharePointUploader.DeleteData(RestorePointCurrentlyBeingUploaded);
                }
                else
                {
                    DXMessageBox.Show("Restore point uploaded");
                }
                // The panels, the navigation buttons and the upload counters are reset whatever
                // the outcome.
                RestoreProgPnl.Visibility = Visibility.Collapsed;
                lsbProducts.IsEnabled = true;
                btnBackToSoftware.IsEnabled = true;
                btnGoHome.IsEnabled = true;
                RestorebnsPnl.Visibility = Visibility.Visible;
                CurrentUploadedSize = 0;
                CurrentUploadPercentage = 0;
                TotalUploadSize = 0;
                OnPropertyChanged("SelectedProduct");

            });

        }

        private void bw_RunWorkerCompletedCreateRestore(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread for the same reason as the upload completion. SelectedProduct
            // is re-raised only on success.
            Application.Current.Dispatcher.Invoke((Action)delegate
            {
                lsbRestore.Items.Refresh();
                // The progress panel and the navigation controls are restored whether the creation
                // succeeded, was cancelled or failed.
                RestoreProgPnl.Visibility = Visibility.Collapsed;
                lsbProducts.IsEnabled = true;
                btnBackToSoftware.IsEnabled = true;
                btnGoHome.IsEnabled = true;
                RestorebnsPnl.Visibility = Visibility.Visible;
                if (e.Cancelled)
                {
                    DXMessageBox.Show("Creation of restore point canceled");
                }
                else if (e.Error != null)
                {
                    DXMessageBox.Show("There was an error creating your restore point");
                }
                else
                {
                    DXMessageBox.Show("Restore point created"); OnPropertyChanged("SelectedProduct");
                }
            });

        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        #region Global Button Functions
        /// <summary>
        /// Sets the current product to be default under the software
        /// </summary>
        public void SetStartingAsDefault()
        {
            // Applies the product's own default-setting logic using its current name, then
            // refreshes all three lists and re-raises the selection properties so every dependent
            // view re-reads.
            string name = SelectedProduct.Name;
            SelectedProduct.SetStartingAsDefault(name);

            OnPropertyChanged("isDefault");
            lsbLocations.Items.Refresh();
            lsbProducts.Items.Refresh();
            lsbRestore.Items.Refresh();
            OnPropertyChanged("SelectedLocation");
            OnPropertyChanged("SelectedProduct");
            OnPropertyChanged("SelectedInstaller");
        }

        /// <summary>
        /// Sets the selected path to be default
        /// </summary>
        public void SetAsDefaultInstalled()
        {
            if (SelectedLocation != null)
            {
                // Makes the selected location the product's default install path and recomputes
                // its installed paths before the lists refresh. Does nothing when no location is
                // selected.
                SelectedProduct.SetDefaultInstalledPath(SelectedLocation);
                SelectedProduct.UpdateInstalledPaths();
                OnPropertyChanged("isDefault");
                lsbLocations.Items.Refresh();
                lsbProducts.Items.Refresh();
                lsbRestore.Items.Refresh(); OnPropertyChanged("SelectedLocation");
                OnPropertyChanged("SelectedProduct");
                OnPropertyChanged("SelectedInstaller");
            }
        }

        /// <summary>
        /// REDISCOVERS INSTALLS
        /// </summary>
        public void ReDiscover()
        {
            // Discovered is cleared and saved before discovery starts. If the app stops before
            // ReDiscoverDone or Updater_SearchFinished runs, the stored setting still says
            // discovery has not completed.
            Settings.Default.Discovered = false;
            Settings.Default.Save();
            updater.ReDiscover();
            OnPropertyChanged("Updater");
        }

        /// <summary>
        ///  indicate a passed redisocver
        /// </summary>
        public void ReDiscoverDone()
        {
            // Sets and saves Discovered; the updater itself is not touched.
            Settings.Default.Discovered = true;
            Settings.Default.Save();
            OnPropertyChanged("Updater");
        }

        /// <summary>
        /// updater discover cancellation
        /// </summary>
        public void StopDiscover()
        {
            // A cancelled discovery is stored as not discovered.
            Settings.Default.Discovered = false;
            Settings.Default.Save();
            updater.CancelDiscover();
        }
        #endregion

        #region Event Handlers
        private void Updater_DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Each product-name check raises only the download flags relevant to that product.
            // SelectedProduct must be non-null when this event arrives.
            if (SelectedProduct.Name == "EZSlamX")
            {
                OnPropertyChanged("HasMathWorksDownloaded");
            }
            if (SelectedProduct.Name == "EZSlam2")
            {
                OnPropertyChanged("HasMathWorksDownloadedSlam2");
            }
            if (SelectedProduct.Name == "PLS")
            {
                OnPropertyChanged("HasZebraScannerDownloaded");
                OnPropertyChanged("IsAdditionalZebraInstaller");
            }
            // Same recomputation as in the SelectedInstaller setter, since the download may have
            // changed IsDownloaded and IsInstallable on the selected installer.
            if (_SelectedInstaller != null && _SelectedInstaller.IsDownloaded)
            {
                NotNullNotDownloaded = true;
            }
            else
            {
                NotNullNotDownloaded = false;
            }

            if (_SelectedInstaller != null && _SelectedInstaller.IsInstallable)
            {
                NotNullIsInstallable = true;
            }
            else
            {
                NotNullIsInstallable = false;
            }

            // Re-selects the current installer with the same index-reset trick used by
            // DeleteInstaller, so the list shows its new downloaded state.
            Installers SelectedInstallerCopy = SelectedInstaller;
            lsbProducts.SelectedIndex = 0;
            lsbProducts.SelectedItem = SelectedInstallerCopy;
            OnPropertyChanged("NotNullNotDownloaded");
            OnPropertyChanged("NotNullIsInstallable");
            OnPropertyChanged("SelectedInstaller");
            OnPropertyChanged("HasZebraScannerDownloaded");

            // Unlike the progress handler, this touches controls without going through the
            // dispatcher, so the event has to arrive on the UI thread.
            pnlProgress.Visibility = Visibility.Collapsed;
            lsbProducts.IsEnabled = true;
            btnBackToSoftware.IsEnabled = true;
            btnGoHome.IsEnabled = true;
            DownloadProgressValue = 0;
        }

        private void Updater_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Progress may be reported from another thread, so every write is dispatched to the UI
            // thread synchronously.
            Application.Current.Dispatcher.Invoke((Action)delegate
            {
                DownloadProgressValue = e.ProgressPercentage;

                ReceivedSize = e.BytesReceived;

                TotalDownloadSize = e.TotalBytesToReceive;

                // The estimate is skipped until at least one byte has arrived, which avoids
                // dividing by zero.
                if (e.BytesReceived > 0)
                {
                    var timeSpan = (DateTime.Now - _startTime).TotalSeconds;

                    // Scales the elapsed time by total over received to estimate the full
                    // duration, then subtracts the time already spent. For example, 20 s with 25
                    // of 100 MB received gives 20 * 100 / 25 - 20 = 60 s, shown as 1 minute, 0
                    // seconds.
                    var remainingTime = TimeSpan.FromSeconds(timeSpan * e.TotalBytesToReceive / e.BytesReceived - timeSpan);


                    // Whole minutes include the hours, so 3700 s shows as 61 minutes, 40 seconds.
                    TimeRemaining = string.Format("Time Remaining: {0} Minutes, {1} Seconds", (int)remainingTime.TotalMinutes, remainingTime.Seconds);
                }

                OnPropertyChanged("ReceivedSize");
                OnPropertyChanged("TotalDownloadSize");
                OnPropertyChanged("TimeRemaining");
            });
        }

        private void Updater_DownloadStarted(object sender, EventArgs e)
        {
            // Records the start time for the remaining-time estimate and locks navigation while
            // the download runs.
            _startTime = DateTime.Now;

            pnlProgress.Visibility = Visibility.Visible;
            lsbProducts.IsEnabled = false;
            btnBackToSoftware.IsEnabled = false;
            btnGoHome.IsEnabled = false;
        }

        private void Updater_CopyStarted(object sender, EventArgs e)
        {
            // Copies from a local source use their own progress panel; Updater_UpdateInstaller
            // hides it and unlocks navigation again.
            pnlProgressLocal.Visibility = Visibility.Visible;
            lsbProducts.IsEnabled = false;
            btnBackToSoftware.IsEnabled = false;
            btnGoHome.IsEnabled = false;
        }

        private void Updater_UploadProgressChanged(object sender, UploadingUpdateEventArgs e)
        {
            // Writes through the notifying setters, so upload progress bindings update with each
            // report.
            CurrentUploadPercentage = e.PercentageOfTotal;
            CurrentUploadedSize = e.CurrentlyUploaded;
            TotalUploadSize = e.TotalBytes;
        }



        #region Global PropertyChanged Helpers (fires proper property for UI refresh)
        /// <summary>
        /// Udpates all the necessary properties if a installer was updated
        /// </summary>
        /// <param name="installer"></param>
        public void FirePropChanged(Installers installer)
        {
            // Re-raises every installer-dependent property name, so views bound to any of them
            // re-read after an installer changes.
            OnPropertyChanged("NotNullNotDownloaded");
            OnPropertyChanged("NotNullIsInstallable");
            OnPropertyChanged("IsDailyInstaller");
            OnPropertyChanged("IsBetaInstaller");
            OnPropertyChanged("IsAdditionalInstaller");
            OnPropertyChanged("IsAdditionalInstallerslam2");
            OnPropertyChanged("IsAdditionalZebraInstaller");
            OnPropertyChanged("IsDefaultInstaller");
            OnPropertyChanged("installer");
            OnPropertyChanged("SelectedProduct");
            OnPropertyChanged("SelectedInstaller");
            OnPropertyChanged("SelectedLocation");
        }

        /// <summary>
        /// Updates property changed for Product
        /// </summary>
        /// <param name="prod"></param>
        public void FirePropChangedProd(Products prod)
        {
            OnPropertyChanged("SelectedProduct");
        }

        /// <summary>
        /// Updates property changed for restore
        /// </summary>
        public void UpdateViewRestore()
        {
            // Refreshes all three lists and re-raises the selection properties, so the view
            // matches product data that changed elsewhere.
            lsbRestore.Items.Refresh();
            lsbLocations.Items.Refresh();
            lsbProducts.Items.Refresh();
            OnPropertyChanged("NotNullIsInstallable");
            OnPropertyChanged("NotNullNotDownloaded");
            OnPropertyChanged("SelectedProduct");
            OnPropertyChanged("SelectedInstaller");
            OnPropertyChanged("SelectedLocation");
        }


        /// <summary>
        /// Updates property changed for location box
        /// </summary>
        public void UpdateProductLocation()
        {
            // Refreshes the lists and re-raises the product and location selections after the
            // install locations change.
            lsbLocations.Items.Refresh();
            lsbProducts.Items.Refresh();
            lsbRestore.Items.Refresh();
            OnPropertyChanged("SelectedProduct");
            OnPropertyChanged("SelectedLocation");
        }
        #endregion

        /// <summary>
        /// Updates view for specific installer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Updater_UpdateInstaller(object sender, EventArgs e)
        {
            // The sender must be the installer that changed; any other sender type throws
            // InvalidCastException here.
            Installers installer = (Installers)sender;
            FirePropChanged(installer);

            Installers SelectedInstallerCopy = installer;
            // Re-selects the changed installer rather than the previous selection, using the same
            // index-reset trick.
            lsbProducts.SelectedIndex = 0;
            lsbProducts.SelectedItem = SelectedInstallerCopy;

            // Ends the local copy started in Updater_CopyStarted by hiding its panel and unlocking
            // navigation.
            pnlProgressLocal.Visibility = Visibility.Collapsed;
            lsbProducts.IsEnabled = true;
            btnBackToSoftware.IsEnabled = true;
            btnGoHome.IsEnabled = true;
        }

        /// <summary>
        /// Updates the entire view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void Updater_UpdateView(object sender, EventArgs e)
        {
            try
            {
                // Queues the refresh on the UI dispatcher, so the event can be raised from any
                // thread. Exceptions from the queued work come back through the await and are
                // logged.
                await Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                {
                    OnPropertyChanged("Updater");
                    OnPropertyChanged("SelectedProduct");
                    OnPropertyChanged("SelectedInstaller");
                    OnPropertyChanged("SelectedLocation");
                    lsbLocations.Items.Refresh();
                    lsbRestore.Items.Refresh();
                    lsbProducts.Items.Refresh();
                }));
            }
            catch (Exception ex)
            {
                Class.Console.WriteLog(ex);
            }
        }

        /// <summary>
        /// Informs user that search was cancelled and updates view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void Updater_SearchCancelled(object sender, EventArgs e)
        {
            await Application.Current.Dispatcher.InvokeAsync(new Action(() =>
            {
                // Marks discovery as done for the view even though it was cancelled; the stored
                // Discovered setting is not changed here.
                FirstDiscovered = true;
                OnPropertyChanged("Updater"); DXMessageBox.Show("Discovery has been cancelled.");
            }));
        }

        /// <summary>
        /// Open a messagebox to indicate seccess and updates view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void Updater_SearchFinished(object sender, EventArgs e)
        {
            // The setting is saved before the UI work is queued, so it persists even if showing
            // the message fails.
            Settings.Default.Discovered = true;
            Settings.Default.Save();
            await Application.Current.Dispatcher.InvokeAsync(new Action(() =>
            {
                FirstDiscovered = true;
                OnPropertyChanged("Updater"); DXMessageBox.Show("Discovery has finished, installed locations have been updated");
            }));
            // Written only after the awaited UI work has completed.
            Class.Console.WriteLog("Discovery finished, installed locations have been updated");
        }

        /// <summary>
        /// Updates entire view after rollback
        /// </summary>
        public void UpdateUIAfterRollback()
        {
            // Re-raises the selection properties, refreshes the lists and then shows the success
            // message; nothing here checks whether the rollback actually succeeded.
            OnPropertyChanged("SelectedProduct");
            OnPropertyChanged("SelectedInstaller");
            OnPropertyChanged("SelectedLocation");
            lsbRestore.Items.Refresh();
            lsbProducts.Items.Refresh();
            lsbLocations.Items.Refresh();
            DXMessageBox.Show("Roll back successful!");
        }
        #endregion

    }
}
