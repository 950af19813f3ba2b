/*
 * Code-behind for the main window of a desktop tool that lets the user pick a device, then a
 * product, then install, export, import or uninstall that product's installers and manage its
 * restore points. The constructor moves settings files to their new folders, takes the view model
 * from the window's DataContext and hands it the panels it shows and hides itself. The Loaded
 * handler then asks about a first search for installed software, opens the product the launching
 * program asked for, and offers a self-update. The click handlers mostly swap which grids are
 * visible and pass the real work to the view model. Long work runs on pool threads, with
 * continuations on the UI thread that turn the navigation controls back on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

using DownloadCenter.Model;
using DownloadCenter.ViewModel;


namespace DownloadCenter
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : DevExpress.Xpf.Core.DXWindow
    {

        #region properties

        //The current view model
        private ViewModel.ViewModel TheViewModel;

        //Named list of illegal characters for file names
        private List<String> illegalCharList = new List<string>() { @"\", @"/", ":", "*", "?", "<", ">", "|" };

        //Indicator to check if the user is making a restore
        public bool IsCreatingRestore = false;

        #endregion

        //entry/startup location for the software
        public MainWindow()
        {
            // The ini move below reads paths only, so it does not depend on any control, but
            // InitializeComponent must come first so the DataContext the view model comes from is
            // already built.
            InitializeComponent();
            // The ini migration runs before the view model is set up, so anything the view model
            // reads from the CalvoMex folder already sees the moved files. It only runs when the
            // Updater folder exists.
            if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\Updater\\"))
            {
                // Any failure inside the move is caught and written to the console, so a problem
                // with one folder never stops the window from opening.
                Move_INI_Files();
            }
            // The view model is whatever object the XAML set as DataContext; the `as` cast gives
            // null if it is another type, and every handler in this window then goes through this
            // reference.
            TheViewModel = base.DataContext as ViewModel.ViewModel;
            // SetUpViewModel runs before the control references below are handed over, so nothing
            // it does can use those panels yet.
            TheViewModel.SetUpViewModel();

            // From here on the view model holds direct references to these lists, panels and
            // buttons and changes their visibility or enabled state itself, for example when a
            // restore or download finishes.
            TheViewModel.lsbLocations = lsbLocations;
            TheViewModel.lsbRestore = lsbRestore;
            TheViewModel.lsbProducts = lsbUpdates;
            TheViewModel.pnlProgress = pnlProgress;
            TheViewModel.pnlLoading = pnlLoading;
            TheViewModel.RestorebnsPnl = pnlRestoreBtns;
            TheViewModel.RestoreProgPnl = pnlRestoreProgress;
            TheViewModel.pnlProgressLocal = pnlProgressLocal;
            TheViewModel.pnlProductbtns = pnlProductBtns;
            TheViewModel.btnBackToSoftware = btnBackToSoftware;
            TheViewModel.btnGoHome = btnGoHome;
        }

        /// <summary>
        /// Walks Tablet.TabletDevices and returns true at the first device whose type is Touch; a
        /// machine with only a mouse or a pen gives false.
        /// </summary>
        public bool HasTouchInput()
        {
            foreach (TabletDevice tabletDevice in Tablet.TabletDevices)
            {
                if (tabletDevice.Type == TabletDeviceType.Touch)
                    return true;
            }

            return false;
        }

        /* Load initial objects to their need state and 
         * Check for things that need to be taken care of when
         * the application is first opened.
         * ex: if offline display the local settings
         *     If there is an update for the software.
         *     
         * Cases where the software was not opened:
         * If a previous software was open and the user selects the 
         * [Open] button from the Discover Installed section
        */
        #region Loading Method
        public void Test_Loaded(object sender, RoutedEventArgs e)
        {
            // The splash screen that App showed during the set-up goes once the window has loaded.
            DevExpress.Xpf.Core.DXSplashScreen.Close();

            // Name and path of the program that started this one, kept by App; a null name means
            // the window opened with no product asked for.
            string CallingProduct = ((App)App.Current).CallingName;
            string path = ((App)App.Current).CallingPath;

            // If this is the first time the user is booting up EZ Download Center then show a dialog box for checking installed versions
            if (Properties.Settings.Default.Discovered == false)
            {
                // Only a Yes answer starts the first search; FirstDiscovered is not set on this
                // branch and is left to the view model's discovery code.
                if (DevExpress.Xpf.Core.DXMessageBox.Show("Would you like to run a search on your computer for previously installed software?", "Welcome To EZ Download Center",
                                                          MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    TheViewModel.Updater.DiscoverFirstTime();
                    // This second box is informational only and is shown right after
                    // DiscoverFirstTime returns.
                    DevExpress.Xpf.Core.DXMessageBox.Show("A search for EZ Metrology installed software will start. The search may be incomplete if Download Center is closed. The search may be started again by clicking Rescan from the Installed Locations menu.", "Welcome to EZ Download Center", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                else
                {
                    // Declining the search still marks discovery as done for the view model's own
                    // state, so its later logic treats the machine as handled.
                    TheViewModel.FirstDiscovered = true;
                }
            }
            else
            {
                TheViewModel.FirstDiscovered = true;
            }


            // The loop has no break, so every matching product is selected in turn and the last
            // match in ProductsAvailable order stays selected; the page change below is the same
            // for each match.
            if (CallingProduct != null)
            {
                // Lowering the caller's name once, and each product name inside the loop, makes
                // the Contains test case-insensitive on both sides.
                CallingProduct = CallingProduct.ToLower();
                // A product matches when its name contains the caller's name, ignoring case. For
                // example, "ezslam" matches both "EZSlam" and "EZSlamX". Each match selects the
                // product by its own name, p.Name.
                foreach (Products p in TheViewModel.ProductsAvailable)
                {
                    if (p.Name.ToLower().Contains(CallingProduct))
                    {
                        TheViewModel.setSelectedProd(p.Name);
                        // Runs after setSelectedProd, since it acts on whichever product that call
                        // selected.
                        TheViewModel.SetStartingAsDefault();
                        lblStartedSoftware.Visibility = Visibility.Visible;
                        // Skips the device list and goes straight to the release tabs, with the
                        // "back to beginning" button as the only way back to the start.
                        gridDevices.Visibility = Visibility.Hidden;
                        tabControl.Visibility = Visibility.Visible;
                        BackToBeginning.Visibility = Visibility.Visible;
                    }
                }
            }

            // DLHasUpdate is a saved user setting; when the user declines, it stays true and the
            // same prompt comes back on the next load.
            if (Properties.Settings.Default.DLHasUpdate == true)
            {
                //if yes - do download update installer logic.
                if (DevExpress.Xpf.Core.DXMessageBox.Show("There is a newer release version available for the download center! \n\n Would you like to download it now?", "Update", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The flag is cleared and saved before the download starts, so accepting
                    // clears it even if the download later fails.
                    Properties.Settings.Default.DLHasUpdate = false;
                    Properties.Settings.Default.Save();
                    foreach (Products p in TheViewModel.ProductsAvailable)
                    {
                        // The search is case-insensitive on the product list, but the selection
                        // uses the fixed string "DownloadCenter", so a product must exist under
                        // exactly that name.
                        if (p.Name.ToLower().Contains("downloadcenter"))
                        {
                            TheViewModel.setSelectedProd("DownloadCenter");
                            // The installer is set to the product's AutoUpdate entry before
                            // DownloadStart, so the installer bound in the UI matches the one
                            // being downloaded.
                            TheViewModel.SelectedInstaller = TheViewModel.SelectedProduct.AutoUpdate;
                            TheViewModel.Updater.DownloadStart(TheViewModel.SelectedProduct, TheViewModel.SelectedProduct.AutoUpdate);

                            lblStartedSoftware.Visibility = Visibility.Visible;
                            gridDevices.Visibility = Visibility.Hidden;
                            tabControl.Visibility = Visibility.Visible;
                            BackToBeginning.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }

        private void Test_Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so both the changed button and the
            // live button state are checked.
            if (e.ChangedButton == MouseButton.Left && Mouse.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// Moves "&lt;name&gt;.ini" from Updater\&lt;name&gt;\ to CalvoMex\&lt;name&gt;\ for each
        /// immediate subfolder of Updater. If both copies exist, the newer write time wins and the
        /// Updater copy is always gone afterwards.
        /// </summary>
        private void Move_INI_Files()
        {
            // Both paths are built from the shared public Documents folder; the source is the
            // Updater subfolder and the target is its parent.
            string sourceDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\Updater\\";
            string destinationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\";

            // One try wraps the whole loop, so an exception on any subfolder stops the remaining
            // subfolders from being handled in this run.
            try
            {
                // Get a list of all immediate subdirectories
                string[] subDirectories = Directory.GetDirectories(sourceDirectory);

                // Only immediate subfolders are visited, and each one is expected to hold an ini
                // named after the folder, e.g. Updater\Foo\Foo.ini moves to Foo\Foo.ini under the
                // parent folder.
                foreach (string subDir in subDirectories)
                {
                    // Get the subdirectory name
                    string subDirName = new DirectoryInfo(subDir).Name;

                    // Define the source and target file paths
                    string sourceFilePath = Path.Combine(subDir, subDirName + ".ini");
                    // The target folder has the same name as the source subfolder, one level up.
                    string targetDir = Path.Combine(destinationDirectory, subDirName);
                    string targetFilePath = Path.Combine(targetDir, subDirName + ".ini");

                    // Case one: only the source copy exists, so the file is moved as is, creating
                    // the target folder when needed.
                    if (File.Exists(sourceFilePath) && !File.Exists(targetFilePath))
                    {
                        // Check if the target directory exists, create if not
                        if (!Directory.Exists(targetDir))
                        {
                            // File.Move does not create missing folders, so the folder must exist
                            // first.
                            Directory.CreateDirectory(targetDir);
                        }

                        // Move the file to the target directory
                        File.Move(sourceFilePath, targetFilePath);
                        Console.WriteLine($"Moved {subDirName}.ini from {subDirName} to {targetDir}");
                    }
                    else if (File.Exists(sourceFilePath) && File.Exists(targetFilePath))
                    {
                        // Case two: both copies exist, so their last write times decide which
                        // content is kept.
                        DateTime sourceLastModified = File.GetLastWriteTime(sourceFilePath);
                        DateTime targetLastModified = File.GetLastWriteTime(targetFilePath);
                        if (sourceLastModified > targetLastModified)
                        {
                            // File.Move fails when the target file already exists, so the older
                            // target is deleted first.
                            File.Delete(targetFilePath);
                            File.Move(sourceFilePath, targetFilePath);
                            Console.WriteLine($"Updated {subDirName}.ini in {targetDir}");
                        }
                        else
                        {
                            // Equal times land here too, so the existing target is kept and the
                            // Updater copy is removed.
                            File.Delete(sourceFilePath);
                            Console.WriteLine($"No need to update {subDirName}.ini in {targetDir}");
                        }
                    }
                    else
                    {
                        // Case three: no source ini in this subfolder; the subfolder itself is
                        // left in place.
                        Console.WriteLine($"No {subDirName}.ini found in {subDirName}");
                    }

                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the files handled before the failure stay moved.
                Console.WriteLine($"An error occurred: {ex.Message}");
            }
        }

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            // Only changes the window state; nothing in the view model is told.
            base.WindowState = WindowState.Minimized;
        }

        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between maximized and normal, so a minimized window goes straight to
            // maximized.
            if (base.WindowState == WindowState.Maximized)
            {
                base.WindowState = WindowState.Normal;
            }
            else
            {
                base.WindowState = WindowState.Maximized;
            }
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLog("User closed the software");
            // Ends the whole application, not only this window, so any pool-thread work still
            // running is cut off.
            System.Windows.Application.Current.Shutdown();
        }
        #endregion

        #region Button Clicks Methods
        #region Product Page
        private void HyperLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The absolute URI is handed to the operating system so the link opens outside this
            // window.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marks the event handled so the Hyperlink does not also try to navigate inside the
            // window.
            e.Handled = true;
        }

        /*BTN click for the go home button.
          This is used if a user is attempting to go home from a soft
          page or if they are going home from the release page
        */

        private void btnGoHome_Click(object sender, RoutedEventArgs e)
        {
            // If the user is on the soft page and not a release page Just use the buttons that are on the releas page

            if (lblProductSelection.Visibility == Visibility.Visible)
            {
                // Leaves the product list page, the state btnSelectDevice_Click sets up.
                lblProductSelection.Visibility = Visibility.Hidden;
                gridSoftware.Visibility = Visibility.Hidden;
                gridBackToDeviceButton.Visibility = Visibility.Hidden;
            }
            if (lblUpdateSelection.Visibility == Visibility.Visible || lblStartedSoftware.Visibility == Visibility.Visible)
            {
                // Leaves the release tabs, whether they were reached by picking a product or by
                // the launching program selecting one at load.
                lblUpdateSelection.Visibility = Visibility.Hidden;
                lblStartedSoftware.Visibility = Visibility.Hidden;
                tabControl.Visibility = Visibility.Hidden;
                btnBackToBeginning.Visibility = Visibility.Hidden;
            }
            // These back buttons are hidden whatever page was open, so none stays visible on the
            // device list.
            gridBackToDeviceButton.Visibility = Visibility.Hidden;
            gridBackToSoftwareBtn.Visibility = Visibility.Hidden;
            gridDownloadCenterBackToDeviceButton.Visibility = Visibility.Hidden;

            // Clearing the device selection lets the device list start with nothing selected.
            TheViewModel.SelectedDeviceTest = null;
            gridDevices.Visibility = Visibility.Visible;
            DownloadCenter.Visibility = Visibility.Visible;
            // Takes focus away from any text box so a pending key press does not go to a hidden
            // control.
            Keyboard.ClearFocus();

        }

        //Selection of a product. Products can be seen in a device list. Devices also have products associated 

        /* Click Event for selection of Device.
         * Remove the previus page from view
         * Run the methods found in VIEW MODEL.CS
         * bottom of the device has Uninstall etc.
         * Top of device has the opitons to see product page (What we are going to view) This is the main click point (IE the user is booting the software and sees the device list. If they select a device the product list is in scope)
         */

        private void btnSelectDevice_Click(object sender, RoutedEventArgs e)
        {
            // The button name is read here on the UI thread, since the background task below may
            // not touch WPF controls.
            var btn = sender as Button;
            // The button's Name is the device key passed on to setSelectedDevice.
            string btnName = btn.Name;

            // The selection runs on a pool thread so the spinner set below can show while the view
            // model loads the device's products.
            Task.Factory.StartNew(() =>
            {
                btnSelectDevice(btnName);
            }).ContinueWith(_ =>
            {
                // ContinueWith runs on a pool thread here, so the page change is sent to the UI
                // thread through the dispatcher.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Home is enabled again only after the device has loaded, so the user cannot
                    // leave mid-load.
                    btnGoHome.IsEnabled = true;
                    gridSpinny.Visibility = Visibility.Hidden;
                    lblProductSelection.Visibility = Visibility.Visible;
                    gridDevices.Visibility = Visibility.Hidden;
                    gridSoftware.Visibility = Visibility.Visible;
                    gridBackToDeviceButton.Visibility = Visibility.Visible;
                });
            });


            // These lines run right after StartNew returns, usually before the background work
            // ends, so the spinner shows at once.
            gridSpinny.Visibility = Visibility.Visible;
            gridDevices.Visibility = Visibility.Hidden;
            DownloadCenter.Visibility = Visibility.Hidden;
            // Disabled to stop a second navigation while the device selection is still running.
            btnGoHome.IsEnabled = false;

        }
        private void btnSelectDevice(string name)
        {
            System.Threading.Thread.Sleep(100);
            // Called on a pool thread from btnSelectDevice_Click; any work it does on UI objects
            // must go through the dispatcher.
            TheViewModel.setSelectedDevice(name);
        }
        #endregion

        #region Release Page
        private void btnBackToDevice_Click(object sender, RoutedEventArgs e)
        {
            // Returns from the product list to the device list, undoing what btnSelectDevice_Click
            // showed.
            lblProductSelection.Visibility = Visibility.Hidden;
            gridSoftware.Visibility = Visibility.Hidden;
            gridDevices.Visibility = Visibility.Visible;
            DownloadCenter.Visibility = Visibility.Visible;
            gridBackToDeviceButton.Visibility = Visibility.Hidden;
            // Clearing the device selection lets the device list start with nothing selected.
            TheViewModel.SelectedDeviceTest = null;
            
        }

        private void btnSelectProduct_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's Name is the product key; the cast throws if the sender is not a
            // Button.
            Button s = (Button)sender;
            // The window's own Name property is reused here to carry the product name through the
            // checks below.
            this.Name = s.Name;


            // One button name differs from its product name and is mapped to it here.
            if (this.Name == "EZMotionSoft")
                this.Name = "EZMotion";

            // The one exact name skipped here is handled as a normal product even though it
            // contains "Pod".
            if (this.Name != "MyPod")
            {
                // Buttons for firmware-style products carry a "Btn" suffix that is stripped, e.g.
                // "XPodBtn" becomes "XPod"; only this branch strips it, so every other button's
                // Name must equal its product name.
                if (this.Name.Contains("Pod") || this.Name.Contains("SealScanFirmware"))
                {
                    // The first tab is forced for firmware products before the product is
                    // selected.
                    tabControl.SelectedItem = tabControl.Items[0];
                    this.Name = this.Name.Replace("Btn", "");
                    // The uninstall button is hidden for firmware products;
                    // btnBackToSoftware_Click sets this back to false.
                    TheViewModel.ShouldHideUninstall = true;
                }
            }

            // Must run after the name fixes above, since the view model looks up the product by
            // this exact name.
            TheViewModel.setSelectedProd(this.Name);
            lblProductSelection.Visibility = Visibility.Hidden;
            lblUpdateSelection.Visibility = Visibility.Visible;
            gridSoftware.Visibility = Visibility.Hidden;
            tabControl.Visibility = Visibility.Visible;
            gridBackToSoftwareBtn.Visibility = Visibility.Visible;
            gridBackToDeviceButton.Visibility = Visibility.Hidden;
        }

        private void btnSelectDownloadCenter_Click(object sender, RoutedEventArgs e)
        {
            // Same Name-as-product-key rule as btnSelectProduct_Click, with no renaming.
            Button s = (Button)sender;
            this.Name = s.Name;
            TheViewModel.setSelectedProd(this.Name);
            gridSoftware.Visibility = Visibility.Hidden;
            gridDevices.Visibility = Visibility.Hidden;
            lblUpdateSelection.Visibility = Visibility.Visible;
            tabControl.Visibility = Visibility.Visible;
            // This path uses its own back button, which goes back to the device list rather than
            // the product list.
            gridDownloadCenterBackToDeviceButton.Visibility = Visibility.Visible;

        }

        private void btnBackToSoftware_Click(object sender, RoutedEventArgs e)
        {
            // Returns from the release tabs to the product list, undoing what
            // btnSelectProduct_Click showed.
            lblUpdateSelection.Visibility = Visibility.Hidden;
            lblProductSelection.Visibility = Visibility.Visible;
            gridSoftware.Visibility = Visibility.Visible;
            tabControl.Visibility = Visibility.Hidden;
            gridBackToSoftwareBtn.Visibility = Visibility.Hidden;
            gridBackToDeviceButton.Visibility = Visibility.Visible;
            // Resets the firmware-only flag so the next product selected shows uninstall again
            // unless it sets the flag itself.
            TheViewModel.ShouldHideUninstall = false;
        }
        #endregion

        #region Start Software- Already Installed 

        //Back button to the start screen
        private void btnBackToBeginning_Click(object sender, RoutedEventArgs e)
        {
            // Undoes the page change made at load when a launching program asked for a product.
            this.lblStartedSoftware.Visibility = Visibility.Hidden;
            this.tabControl.Visibility = Visibility.Hidden;
            this.gridDevices.Visibility = Visibility.Visible;
            this.BackToBeginning.Visibility = Visibility.Hidden;
        }
        #endregion
        #region Update and Restore Logic

        //Daily Checkbox event handlers
        //Only affect if the user had a gwnted product selected
        #region Daily Checkbox Logic
        private void ChkDaily_Checked(object sender, RoutedEventArgs e)
        {
            // Daily builds are added only when a product is selected; with none, checking the box
            // changes nothing in the list.
            if (TheViewModel.SelectedProduct != null)
                TheViewModel.IncludeDaily();
        }
        private void ChkDaily_Unchecked(object sender, RoutedEventArgs e)
        {
            // The list selection moves to the first item before the daily builds are removed, even
            // when no product is selected.
            lsbUpdates.SelectedIndex = 0;
            if (TheViewModel.SelectedProduct != null)
                TheViewModel.ExcludeDaily();
        }

        #endregion

        #region Launch Button Logic
        //Launch button 
        //Can't be used unless a product has been installed
        private void btnLaunchProd_Click(object sender, RoutedEventArgs e)
        {
            // A launch request for a product that is not installed is ignored with no message.
            if (TheViewModel.ProductIsInstalled)
            {
                TheViewModel.Launch();
            }
        }
        #endregion
        #region Download Center Update Logic
        //A progress bar that is taken care of in the download async methods.
        private void wc_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs 0 to 100 and goes straight into the bar's value.
            DownloadProgressBar.Value = e.ProgressPercentage;
        }
        #endregion
        #region Installer

        //Export Installer button. Export is used if a user wants to export an already downloaded installer
        private void btnExportInstaller_Click(object sender, RoutedEventArgs e)
        {

            // With no installer selected the button does nothing.
            if (TheViewModel.SelectedInstaller != null)
            {

                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                // The suggested file name is the installer's full name as stored by the view
                // model.
                sfd.FileName = TheViewModel.SelectedInstaller.InstallerFullName;

                // Same product rule as elsewhere: names containing "Pod", except the one exact
                // name excluded, and the firmware product name get the firmware extension.
                if (this.TheViewModel.SelectedProduct.Name != "MyPod")
                {
                    // Unlike btnSelectProduct_Click, the firmware product is matched here by exact
                    // name, not by Contains.
                    if (this.TheViewModel.SelectedProduct.Name.Contains("Pod") || this.TheViewModel.SelectedProduct.Name == "SealScanFirmware")
                        sfd.DefaultExt = ".ezi";
                    else
                        sfd.DefaultExt = Model.Updater.ezInstallerExtension;
                }
                else
                    sfd.DefaultExt = Model.Updater.ezInstallerExtension;
                // Personal is the user's Documents folder.
                sfd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                // Cancelling the dialog skips the export and shows no message.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string path = sfd.FileName;
                    // The path is the one the user chose; the default extension is added only when
                    // the typed name has none.
                    TheViewModel.SelectedInstaller.Export(path);
                    // The success box appears once Export returns without throwing.
                    DevExpress.Xpf.Core.DXMessageBox.Show("Successfully exported installer");

                }
            }
        }

        //Download the selected installer
        private void btnDownloadInstaller_Click(object sender, RoutedEventArgs e)
        {
            // Passes both current selections; neither is checked for null here.
            TheViewModel.Updater.DownloadStart(TheViewModel.SelectedProduct, TheViewModel.SelectedInstaller);
        }

        //Intall the installer. 
        //Note this is where we make sure there are not already installed files for the selected software.
        private void btnInstallInstaller_Click(object sender, RoutedEventArgs e)
        {
            // With no installer selected the button does nothing.
            if (TheViewModel.SelectedInstaller != null)
            {
                // The self-update installer goes through its own install path and skips the
                // running-process and restore-point checks below.
                if (TheViewModel.SelectedInstaller.Name == "DownloadCenter")
                    TheViewModel.InstallDownloadCenter();
                else
                {


                    // Places an indicator to see if the product is running. If it is running we block to user from installing another version.
                    string selectedProd = TheViewModel.SelectedProduct.Name;
                    // We look for exact match: IE Don't find EZSlam if EZSlamX (close &  x) Both True.

                    if (System.Diagnostics.Process.GetProcessesByName(selectedProd).Length == 0)
                    {
                        // If the restore button appears grey/not accsesable you always have the ability to add one by selecting the install button.
                        if (TheViewModel.SelectedProduct.IsInstalled)
                        {
                            // For an installed product the install is not started here: this shows
                            // the restore-point panel, and btnSubmitCreateRestore_Click makes the
                            // restore point and then installs.
                            DevExpress.Xpf.Core.DXMessageBox.Show("Please create a restore point.", "Restore Point");
                            this.pnlInstallCreateRestore.Visibility = Visibility.Visible;
                            // Focus goes to the name box so Enter and Escape reach
                            // TxtRestoreInstallDescription_KeyDown.
                            this.txtRestoreInstallDescription.Focus();
                            // The product buttons are hidden until the restore panel is submitted
                            // or cancelled.
                            this.pnlProductBtns.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            // A product not yet installed is installed at once, except firmware
                            // products, which are handed to a separate firmware tool.
                            if (this.TheViewModel.SelectedProduct.Name != "MyPod")
                            {

                                if (this.TheViewModel.SelectedProduct.Name.Contains("Pod") || this.TheViewModel.SelectedProduct.Name == "SealScanFirmware")
                                {
                                    // GetProcessesByName matches the process name without ".exe";
                                    // if the firmware tool is already running the user is only
                                    // told so.
                                    if (System.Diagnostics.Process.GetProcessesByName("MyPod").Length != 0)
                                    {
                                        DevExpress.Xpf.Core.DXMessageBox.Show("MyPod is running. Please see MyPod.");
                                    }
                                    else
                                    {
                                        // The firmware tool is looked for only at this fixed
                                        // Program Files path.
                                        var mypodpath = "C:\\Program Files\\CalvoMex\\MyPod\\MyPod.exe";
                                        if (File.Exists(mypodpath))
                                        {
                                            // Starts the tool and returns at once; this window
                                            // does not wait for it or install anything itself.
                                            System.Diagnostics.Process.Start(mypodpath);
                                        }
                                        else
                                        {
                                            DevExpress.Xpf.Core.DXMessageBox.Show("MyPod does not exist at the specified path: " + mypodpath);
                                        }

                                    }
                                }
                                else
                                    TheViewModel.Install();

                            }

                            else
                                TheViewModel.Install();
                        }
                    }
                    else
                    {
                        // Reached when a process with the selected product's exact name is
                        // running; nothing is installed.
                        DevExpress.Xpf.Core.DXMessageBox.Show("We have detected the program is running, Please shut it down and try again");
                    }
                }
            }
        }
        #region Restore etc Create, Upload
        //Create Restore, User will be prompted to browse or restore.
        private void btnSubmitCreateRestore_Click(object sender, RoutedEventArgs e)
        {
            //Name for Restore
            string restoreTxtDefault = this.txtRestoreInstallDescription.Text;

            //Set a Flag to see if any of the Error codes actually hit. This prevents thr UI landing on the restore/upload screens.
            bool nameIsValid = true;

            //If the name is empty/null
            if (String.IsNullOrEmpty(restoreTxtDefault))
            {
                // The three checks below do not stop one another, so one bad name can raise more
                // than one message box.
                DevExpress.Xpf.Core.DXMessageBox.Show("File name must not be empty.");
                this.txtRestoreInstallDescription.Focus();
                nameIsValid = false;
            }

            //If the user used any of the ILLEGALS
            if (illegalCharList.Any(restoreTxtDefault.Contains))
            {
                // Each entry in the illegal list is a single character, so a name like "a/b" fails
                // on "/".
                DevExpress.Xpf.Core.DXMessageBox.Show("Name cannot include any special characters (\\/:*?<>|).");
                this.txtRestoreInstallDescription.Focus();
                nameIsValid = false;
            }

            //If the user picks the same name of an existing file.
            foreach (RestorePoints item in TheViewModel.SelectedProduct.RestorePointsList)
            {
                // Names are compared case-sensitively with every existing restore point of the
                // selected product.
                if (txtRestoreInstallDescription.Text.Equals(item.Name))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("File name already exists.");
                    this.txtRestoreInstallDescription.Focus();
                    nameIsValid = false;
                }
            }

            // The box is cleared whatever the outcome; the name already copied into
            // restoreTxtDefault is what the task below uses.
            this.txtRestoreInstallDescription.Text = "";

            // Only a name that passed all three checks continues; otherwise the restore panel
            // stays open for another try.
            if (nameIsValid)
            {
                pnlInstallCreateRestore.Visibility = Visibility.Hidden;
                pnlProgressLocal.Visibility = Visibility.Visible;
                // List and navigation are locked so the selection cannot change while the
                // background task uses it.
                lsbUpdates.IsEnabled = false;
                btnBackToSoftware.IsEnabled = false;
                btnGoHome.IsEnabled = false;

                // The order matters: the size check, then the restore point of the current
                // version, then the install, so the old version is saved before it is replaced.
                Task.Run(() =>
                {
                    this.TheViewModel.CheckRestoreSize();
                    this.TheViewModel.CreateDefaultRestorePoint(restoreTxtDefault);
                    TheViewModel.Install();
                }).ContinueWith(_ =>
                {
                    // The continuation runs on the UI thread and, with
                    // TaskContinuationOptions.None, also after the task throws, so the controls
                    // come back on either way.
                    pnlProgressLocal.Visibility = Visibility.Collapsed;
                    lsbUpdates.IsEnabled = true;
                    btnBackToSoftware.IsEnabled = true;
                    btnGoHome.IsEnabled = true;
                    // Brings back the product buttons that btnInstallInstaller_Click hid.
                    pnlProductBtns.Visibility = Visibility.Visible;
                }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

            }
        }
        //Upload the restore to Sharepoint
        private void btnUploadRestore_Click(object sender, RoutedEventArgs e)
        {
            // The gates run in this order and each returns with its own message: internet, then
            // the restore point's license file, then the license check.
            if (!TheViewModel.HasInternet)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("No internet connection detected, go online and try again.", "No Internet", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (!this.TheViewModel.RestorePointContainsLicenseFile())
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("The selected restore point is outdated and cannot be uploaded, please create a new restore point and try again.", "Outdated restore point", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            //we need a license to upload a restorepoint
            if (!TheViewModel.RestorePointAbleToUpload())
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Please register a license with CalvoMex to gain access to the upload feature.", "License check", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The UI is locked the same way as for restore creation, with the upload panel in
            // place of the restore buttons.
            pnlRestoreBtns.Visibility = Visibility.Hidden;
            pnlUploadProgress.Visibility = Visibility.Visible;
            lsbUpdates.IsEnabled = false;
            btnBackToSoftware.IsEnabled = false;
            btnGoHome.IsEnabled = false;

            Task.Run(() =>
            {
                // The upload is started by the view model's background worker, so the loop keeps
                // this task alive until the worker stops being busy.
                TheViewModel.UploadToSharePoint();
                // Polled once a second, so the UI can unlock up to a second after the upload ends.
                while (TheViewModel.BackgroundWorkerIsBusy())
                    System.Threading.Thread.Sleep(1000);
            }).ContinueWith(_ =>
            {
                // Runs on the UI thread after the polling loop ends, whether the upload finished,
                // was cancelled or threw.
                pnlRestoreBtns.Visibility = Visibility.Visible;
                pnlUploadProgress.Visibility = Visibility.Hidden;
                lsbUpdates.IsEnabled = true;
                btnBackToSoftware.IsEnabled = true;
                btnGoHome.IsEnabled = true;
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }
        
        private void btnCancelRestoreUpload_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only means something while the background worker is busy; otherwise the user
            // is told there is nothing to cancel.
            if (!TheViewModel.BackgroundWorkerIsBusy())
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("No uploads are currently taking place", "No uploads", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Asks the view model to cancel; the polling loop in btnUploadRestore_Click then sees
            // the worker stop and unlocks the UI.
            TheViewModel.CancelUploadToSharePoint();
        }

        //If the user chooses to create a PP via the install page this cancels it.
        private void btnCancelCreateRestore_Click(object sender, RoutedEventArgs e)
        {
            // Undoes what btnInstallInstaller_Click showed for an installed product; no restore
            // point is made and nothing is installed.
            this.pnlProductBtns.Visibility = Visibility.Visible;
            this.pnlInstallCreateRestore.Visibility = Visibility.Collapsed;
        }
        #endregion

        //ONly uninstaller. - If none is in product path wont allow you do unisntall.
        private void btnUninstall_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation is shown first; the installer null check comes after it, so with no
            // installer a Yes does nothing.
            if (DevExpress.Xpf.Core.DXMessageBox.Show("Are you sure you want to uninstall this version?", "Uninstall?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                if (TheViewModel.SelectedInstaller != null)
                    TheViewModel.Uninstall();
        }


        //Deletes the installer
        private void btnDeleteInstaller_Click(object sender, RoutedEventArgs e)
        {
            // The view model deletes the currently selected installer only after a Yes.
            if (DevExpress.Xpf.Core.DXMessageBox.Show("Are you sure you want to delete this installer?", "Delete?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                TheViewModel.DeleteInstaller();
            }
        }

        //Import an installer - run the file tate page. 
        private void btnImportInstaller_Click(object sender, RoutedEventArgs e)
        {
            // Firmware products get an .ezi filter, every other product an .exe filter, by the
            // same name rule as btnExportInstaller_Click.
            var ofd = new System.Windows.Forms.OpenFileDialog();

            if (this.TheViewModel.SelectedProduct.Name != "MyPod")
            {
                if (this.TheViewModel.SelectedProduct.Name.Contains("Pod") || this.TheViewModel.SelectedProduct.Name == "SealScanFirmware")
                {
                    ofd.Title = "Select Firmware To Import";
                    ofd.DefaultExt = ".ezi";
                    ofd.Filter = "Firmware Images (.ezi)|*.ezi";
                }
                else
                {
                    ofd.Title = "Select Installer To Import";
                    ofd.DefaultExt = ".exe";
                    ofd.Filter = "EXE Files (.exe)|*.exe";
                }
            }
            else
            {
                ofd.Title = "Select Installer To Import";
                ofd.DefaultExt = ".exe";
                ofd.Filter = "EXE Files (.exe)|*.exe";
            }


            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string tempPath = ofd.FileName;
                // Takes the text after the last backslash, i.e. the file name with its extension,
                // e.g. "C:\in\Foo 1.2.exe" gives "Foo 1.2.exe".
                string exeName = tempPath.Substring(tempPath.LastIndexOf("\\") + 1, tempPath.Length - tempPath.LastIndexOf("\\") - 1);

                // The name without extension is used only for the product match below.
                var fileName = Path.GetFileNameWithoutExtension(ofd.FileName);

                // Accepted when either name contains the other, case-sensitively: for product
                // "Foo", a file "Foo_1.2" passes and "Bar" is refused.
                if (!this.TheViewModel.SelectedProduct.Name.Contains(fileName) && !fileName.Contains(this.TheViewModel.SelectedProduct.Name))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("This installer is for a different product and cannot be imported here.");
                }
                else
                {

                    // Duplicates are found by comparing the installer's full name with the chosen
                    // file's name and extension.
                    var selected = TheViewModel.SelectedProduct.Installers.Where(installer => installer.InstallerFullName == exeName).FirstOrDefault();
                    // An installer already in the list is refused before ImportInstaller is
                    // called.
                    if (selected != null)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("This installer is already in the list.");
                        return;
                    }

                    //and here is the call to import.
                    TheViewModel.ImportInstaller(exeName, tempPath);
                }
            }
        }
        #endregion

        #region Additinal Shit - Mathoworks/Zebra (Pod only at this time)
        private void btnDownloadMathworks_Click(object sender, RoutedEventArgs e)
        {
            // Starts the runtime download through the view model; any progress or error handling
            // is left to it.
            TheViewModel.DownloadMathworks();
        }

        private void btnDeleteMathworks_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the downloaded runtime through the view model, with no confirmation box.
            TheViewModel.DeleteMathworks();
        }

        private void btnInstallMathworks_Click(object sender, RoutedEventArgs e)
        {
            // a GUI for pods. Refer to System 64 or 32 bit.
            //installs MW Installer based on product.
            String bitVersion = "";

            // The bit version comes from the selected installer's name: "64" is tested first, so a
            // name with both gives "64", and a name with neither returns with no install and no
            // message.
            if (TheViewModel.SelectedInstaller.Name.Contains("64"))
                bitVersion = "64";
            else if (TheViewModel.SelectedInstaller.Name.Contains("32"))
                bitVersion = "32";

            else return;

            TheViewModel.InstallMathWorks(bitVersion);
            // This advice box is shown once InstallMathWorks returns.
            DevExpress.Xpf.Core.DXMessageBox.Show("It is recommended that computer is restarted after installing Mathworks or else there could be unforseen issues.");
        }

        private void btnDownloadZebra_Click(object sender, RoutedEventArgs e)
        {
            // Starts the download through the view model, with no check of the current selection
            // here.
            TheViewModel.DownloadZebra();
        }

        private void btnOpenZebra_Click(object sender, RoutedEventArgs e)
        {
            // Opens it through the view model.
            TheViewModel.OpenZebra();
        }

        #endregion

        #region Restore
        private void btnCreateRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            // The description grid is shown only when a product is selected; otherwise the click
            // does nothing.
            if (TheViewModel.SelectedProduct != null)
            {
                gridRestoreButtonsDefault.Visibility = Visibility.Hidden;
                gridRestoreDefaultDescription.Visibility = Visibility.Visible;
            }
        }

        //Restore location button entryapoint
        private void btnCreateRestore_Click(object sender, RoutedEventArgs e)
        {
            // Same guard as btnCreateRestoreDefault_Click, for the location-based restore form.
            if (TheViewModel.SelectedProduct != null)
            {
                gridRestoreDetails.Visibility = Visibility.Visible;
                gridLocationsBtns.Visibility = Visibility.Hidden;
            }
        }

        private void btnImportRestore_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new System.Windows.Forms.OpenFileDialog();
            // Only .zip files are offered, the same format btnExportRestore_Click writes.
            ofd.Title = "Select Restore Point to Import";
            ofd.DefaultExt = ".zip";
            ofd.Filter = "ZIP Folders (.ZIP)|*.zip";

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string tempPath = ofd.FileName;
                // The file name with extension is the import name, e.g. "Backup1.zip"; the restore
                // point is then selected by "Backup1", without the extension.
                string selectedRestorePointName = tempPath.Substring(tempPath.LastIndexOf("\\") + 1, tempPath.Length - tempPath.LastIndexOf("\\") - 1);
                TheViewModel.ImportRestorePoint(selectedRestorePointName, tempPath);
                // Selection runs after the import so the new restore point can be found by name.
                TheViewModel.SetSelectedRestorePoint(Path.GetFileNameWithoutExtension(ofd.FileName));
            }
        }

        private void btnSubmitRestore_Click(object sender, RoutedEventArgs e)
        {
            //check to see if this restore name and location are correct

            string restoreTxt = txtRestoreDescription.Text;

            // Only the illegal-character test is made here; the text goes to the view model as
            // typed.
            if (!illegalCharList.Any(restoreTxt.Contains))
            {
                gridLocationsBtns.Visibility = Visibility.Visible;
                gridRestoreDetails.Visibility = Visibility.Hidden;

                // The self-update product cannot have a location restore point; the user is told
                // and nothing is created.
                if (TheViewModel.SelectedProduct.Name == "DownloadCenter")
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Sorry, a restore point of this product could no be created.");
                }
                else
                {
                    TheViewModel.CreateRestorePointByLocation(restoreTxt);
                }
                // The box is cleared on both branches so the next attempt starts empty.
                txtRestoreDescription.Text = string.Empty;
            }
            else
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Name cannot include any special characters (\\/:*?<>|).");
                // A refused name is cleared instead of kept for editing.
                txtRestoreDescription.Text = string.Empty;
            }
        }

        private void btnSubmitRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            // check to see if this restore name and location are correct

            string restoreTxtDefault = txtRestoreDescriptionDefault.Text;

            // Same character test as btnSubmitRestore_Click, for the default-location form.
            if (!illegalCharList.Any(restoreTxtDefault.Contains))
            {
                // The self-update product is refused here too, and the form goes back to its
                // buttons.
                if (TheViewModel.SelectedProduct.Name == "DownloadCenter")
                { 
                    DevExpress.Xpf.Core.DXMessageBox.Show("Sorry a restore point of this product could not be created.");

                    gridRestoreButtonsDefault.Visibility = Visibility.Visible;
                    gridRestoreDefaultDescription.Visibility = Visibility.Hidden;
                }
                else
                {
                  
                    // The form is closed and the list and navigation are locked before the restore
                    // point is made.
                    gridRestoreButtonsDefault.Visibility = Visibility.Visible;
                    gridRestoreDefaultDescription.Visibility = Visibility.Hidden;
                    pnlRestoreProgress.Visibility = Visibility.Visible;
                    lsbUpdates.IsEnabled = false;
                    btnBackToSoftware.IsEnabled = false;
                    btnGoHome.IsEnabled = false;
                    this.pnlRestoreBtns.Visibility = Visibility.Hidden;
                    // Runs on the UI thread; this method turns none of the controls back on, and
                    // the view model holds the progress and button panels from the constructor.
                    TheViewModel.CreateDefaultRestorePoint(restoreTxtDefault);
                }
                // Cleared after the call, so the name passed on is the one that was typed.
                txtRestoreDescriptionDefault.Text = "";
            }
            else
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Name cannot include any special characters (\\/:*?<>|).");
                txtRestoreDescriptionDefault.Clear();
            }
        }

        private void btnCancelRestore_Click(object sender, RoutedEventArgs e)
        {
            // Closes the location form without creating anything.
            gridRestoreDetails.Visibility = Visibility.Hidden;
            gridLocationsBtns.Visibility = Visibility.Visible;
        }

        private void btnCancelRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            // Closes the default form without creating anything.
            gridRestoreDefaultDescription.Visibility = Visibility.Hidden;
            gridRestoreButtonsDefault.Visibility = Visibility.Visible;
        }

        private void btnRollBack_Click(object sender, RoutedEventArgs e)
        {
            // Rollback is only offered to a process running as a member of the built-in
            // Administrators role.
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                // An admin gets the rollback form; btnSubmitRollBack_Click does the work.
                gridRollBack.Visibility = Visibility.Visible;
                gridRestoreButtonsDefault.Visibility = Visibility.Hidden;
            }
            else
            {
                if (DevExpress.Xpf.Core.DXMessageBox.Show("You must be an admin to rollback to a previous restore point.  Would you like to restart in Admin Mode?", "Admin", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The current executable is started again with elevation; this instance then
                    // closes whatever RunElevated returns, so declining the prompt still closes
                    // the program.
                    RunElevated(System.Windows.Forms.Application.ExecutablePath);
                    Close();
                    // Both Close and the Forms Exit call run, ending this window and the Forms
                    // message loop.
                    System.Windows.Forms.Application.Exit();
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Please contact a system admin to roll back the software");
                }
            }
        }

        static bool RunElevated(string fileName)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            // The "runas" verb asks Windows for elevation, which shows the UAC prompt.
            processInfo.Verb = "runas";
            processInfo.FileName = fileName;
            try
            {
                // Declining the prompt raises Win32Exception, caught below so the method gives
                // false instead of throwing.
                Process.Start(processInfo);
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            return false;
        }

        private void btnSubmitRollBack_Click(object sender, RoutedEventArgs e)
        {
            // check to see if this restore name and location are correct

            string rollbackTxt = txtRollBackDescription.Text;

            // Same character test as the other restore forms; an empty name passes.
            if (!illegalCharList.Any(rollbackTxt.Contains))
            {
                gridRollBack.Visibility = Visibility.Hidden;
                gridRestoreButtonsDefault.Visibility = Visibility.Visible;
                // The UI is locked before either branch starts work on a pool thread.
                pnlRestoreProgress.Visibility = Visibility.Visible;
                lsbUpdates.IsEnabled = false;
                btnBackToSoftware.IsEnabled = false;
                btnGoHome.IsEnabled = false;
                pnlRestoreBtns.Visibility = Visibility.Hidden;

                // For an installed product a restore point of the current state is made first, so
                // the state being rolled back from is kept.
                if (TheViewModel.SelectedProduct.IsInstalled)
                {
                    Task.Run(() =>
                    {
                        // Both calls run on the same pool thread in order, so the rollback starts
                        // only after the restore point is done.
                        this.TheViewModel.CreateRestoreThenRollback(rollbackTxt);
                        TheViewModel.RollBackRestorePoint();
                    }).ContinueWith(_ =>
                    {
                        // Runs on the UI thread after the task, even if it threw, unlocks the
                        // controls and has the view model refresh its rollback and restore views.
                        pnlRestoreProgress.Visibility = Visibility.Hidden;
                        lsbUpdates.IsEnabled = true;
                        btnBackToSoftware.IsEnabled = true;
                        btnGoHome.IsEnabled = true;
                        pnlRestoreBtns.Visibility = Visibility.Visible;
                        TheViewModel.UpdateUIAfterRollback();
                        TheViewModel.UpdateViewRestore();
                        // The name is cleared only when the work ends, so it stays visible while
                        // the rollback runs.
                        txtRollBackDescription.Text = "";
                    }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    Task.Run(() =>
                    {
                        // A product that is not installed has nothing to save first, so only the
                        // rollback runs.
                        TheViewModel.RollBackRestorePoint();
                    }).ContinueWith(_ =>
                    {
                        // Same UI-thread unlock and refresh as the installed branch.
                        pnlRestoreProgress.Visibility = Visibility.Hidden;
                        lsbUpdates.IsEnabled = true;
                        btnBackToSoftware.IsEnabled = true;
                        btnGoHome.IsEnabled = true;
                        pnlRestoreBtns.Visibility = Visibility.Visible;
                        TheViewModel.UpdateUIAfterRollback();
                        TheViewModel.UpdateViewRestore();
                        txtRollBackDescription.Text = "";
                    }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            else
            {
                // A refused name clears the box but leaves the rollback form open.
                DevExpress.Xpf.Core.DXMessageBox.Show("Name cannot include any special characters (\\/:*?<>|).");
                txtRollBackDescription.Text = string.Empty;
            }
        }
        private void btnCancelRollBack_Click(object sender, RoutedEventArgs e)
        {
            // Closes the rollback form without doing anything.
            gridRestoreButtonsDefault.Visibility = Visibility.Visible;
            gridRollBack.Visibility = Visibility.Hidden;
        }

        private void btnDeleteRestore_Click(object sender, RoutedEventArgs e)
        {
            // The view model deletes the currently selected restore point only after a Yes.
            if (DevExpress.Xpf.Core.DXMessageBox.Show("Are you sure you want to delete this restore point?", "Delete?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                TheViewModel.DeleteRestorePoint();
            }
        }

        private void btnExportRestore_Click(object sender, RoutedEventArgs e)
        {
            var sfd = new System.Windows.Forms.SaveFileDialog();
            // The suggested name is the selected restore point's name; with none selected this
            // line throws.
            sfd.FileName = TheViewModel.SelectedRestorePoint.Name;
            // The ".zip" default matches the filter btnImportRestore_Click uses, so an export can
            // be imported again.
            sfd.DefaultExt = ".zip";

            sfd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = sfd.FileName;
                // The view model writes the archive to the chosen path; the success box follows
                // once it returns.
                TheViewModel.ExportRestorePoint(path);
                DevExpress.Xpf.Core.DXMessageBox.Show("Successfully exported restore point");
            }
        }
        #endregion

        #region Locations
        private void btnSetAsDefault_Click(object sender, RoutedEventArgs e)
        {
            // The default is set only when a location is selected; otherwise the click does
            // nothing.
            if (TheViewModel.SelectedLocation != null)
            {
                TheViewModel.SetAsDefaultInstalled();
            }
        }

        private void btnCreateRestoreLocation_Click(object sender, RoutedEventArgs e)
        {
            // Opens the same location restore form as btnCreateRestore_Click, without its product
            // check.
            gridLocationsBtns.Visibility = Visibility.Hidden;
            gridRestoreDetails.Visibility = Visibility.Visible;
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            if (TheViewModel.SelectedLocation != null)
            {
                // The selected location opens its own folder.
                TheViewModel.SelectedLocation.OpenPath();
            }
        }
        private void btnCreateAndExport_Click(object sender, RoutedEventArgs e)
        {
            if (TheViewModel.SelectedLocation != null)
            {
            }
        }



        private void btnReDiscover_Click(object sender, RoutedEventArgs e)
        {
            // The flag is cleared before the search starts so the view model knows discovery is
            // running again.
            TheViewModel.FirstDiscovered = false;

            Task.Run(() =>
            {
                // The search runs on a pool thread so the window stays responsive;
                // btnStopDiscover_Click can stop it.
                TheViewModel.ReDiscover();
            }).ContinueWith(_ =>
            {
                return;
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

        }

        private void btnStopDiscover_Click(object sender, RoutedEventArgs e)
        {
            // Asks the view model to stop the search started by btnReDiscover_Click or the
            // first-run search.
            TheViewModel.StopDiscover();
        }
        #endregion

        private void lsbInstallers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Raising property change for SelectedInstaller makes bindings that depend on the
            // installer re-read it when the installer list changes.
            TheViewModel.FirePropChanged(TheViewModel.SelectedInstaller);
        }

        private void Product_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Raises the same change as lsbInstallers_SelectionChanged, so a product change also
            // refreshes the installer bindings.
            TheViewModel.FirePropChanged(TheViewModel.SelectedInstaller);
        }

        private void btnBack_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hover image is loaded from the application's resources as a pack URI, as a new
            // BitmapImage on each entry.
            BitmapImage btnImg = new BitmapImage(new Uri("pack://application:,,,/Resources/back_hover.png"));
            backbtnImg.Source = btnImg;
        }
        private void btnBack_MouseLeave(object sender, MouseEventArgs e)
        {
            // Puts back the normal back-button image when the mouse leaves.
            BitmapImage btnImg = new BitmapImage(new Uri("pack://application:,,,/Resources/back-01.png"));
            backbtnImg.Source = btnImg;
        }


        private void TxtRestoreInstallDescription_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter submits the restore name exactly as the submit button does, with the same
            // checks.
            if (e.Key == Key.Return)
                this.btnSubmitCreateRestore_Click(sender, new RoutedEventArgs());

            // Escape closes the restore panel as the cancel button does.
            if (e.Key == Key.Escape)
                this.btnCancelCreateRestore_Click(sender, new RoutedEventArgs());
        }
        private void TxtRestoreInstallDescription_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all text on focus makes the next keystroke replace any old name.
            this.txtRestoreInstallDescription.SelectAll();
        }
        #endregion
        #endregion
    }
}
