/*
 * Records one product executable found on the machine, with its path, name and product version,
 * and reports facts about it that are read from disk on demand. The constructor reads the version
 * once. The other properties re-read the file system on every get: the creation time, whether an
 * all-users desktop shortcut points at the file, and the executable named by the product's .ini
 * file. isDefault compares Path with that .ini-derived path. Two entries are equal when their Path
 * and Name match.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using IWshRuntimeLibrary;
using DevExpress.Xpf.Core;
using File = System.IO.File;
namespace DownloadCenter.Model
{
    public class InstallPaths : IEquatable<InstallPaths>
    {

        /// <summary>
        /// Used to track install paths of different products found on the system.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <param name="defaultInstalled"></param>
        public InstallPaths(string path, string name, string defaultInstalled)
        {
            // A null path is kept as "Not Found"; Name is set either way.
            this.Name = name;
            if (path == null)
            {
                this.Path = "Not Found";
            }
            else
            {
                this.Path = path;
            }
            // DefaultInstalled has an empty setter, so this assignment stores nothing and the
            // getter always recomputes the value from the .ini file.
            this.DefaultInstalled = defaultInstalled;
            try
            {
                // GetVersionInfo throws when path is null or names no existing file; control then
                // falls to the retry below, which treats path as a folder.
                FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
                this.Version = myFileVersionInfo.ProductVersion;
            }
            catch
            {
                try
                {

                    // For example, path C:\Apps\Audit with Name Audit tries
                    // C:\Apps\Audit\Audit.exe.
                    FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(path + "\\" + Name + ".exe");
                    this.Version = myFileVersionInfo.ProductVersion;
                }
                catch
                {
                    this.Version = "Couldn't Detect A Version";
                }


            }

        }

        public string FullPath
        {
            get; set;
        }

        public string Path
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
        public string lastModified
        {
            get
            {
                // Despite the name, the value returned is the file's creation time, formatted with
                // the current culture.
                if (this.Path == "" || this.Path == "Not Found")
                {
                    return "Not Found";
                }
                else
                {
                    return (System.IO.File.GetCreationTime(this.Path).ToString());
                }
            }
        }

        public string Version { get; set; }

        public string BaseDirectory
        {
            get
            {
                // Strips Name.Length + 4 characters, which is "<Name>.exe". For example,
                // C:\Apps\Audit\Audit.exe with Name Audit (5 + 4 = 9 characters) leaves
                // C:\Apps\Audit\ with its trailing separator. A Path shorter than that makes
                // Substring throw.
                return this.Path.Substring(0, this.Path.Length - (this.Name.Length + 4));
            }
        }
        public string HasShortCut
        {
            get
            {
                // Only the all-users desktop is searched; shortcuts on a per-user desktop are not
                // examined.
                string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDesktopDirectory);
                DirectoryInfo directory = new DirectoryInfo(folder);
                // Every desktop shortcut whose name contains Name is checked. A target that is an
                // existing file exactly equal to Path counts.
                foreach (System.IO.FileInfo currentFile in directory.GetFiles("*.lnk"))
                {
                    if (currentFile.Name.Contains(this.Name))
                    {
                        // CreateShortcut on an existing .lnk loads it for reading; nothing is
                        // saved back.
                        WshShell wsh = new WshShell();
                        string currentPath = ((IWshShortcut)wsh.CreateShortcut(currentFile.FullName)).TargetPath;
                        // The comparison is ordinal and case-sensitive, so a target spelled with
                        // different case does not match.
                        if (File.Exists(currentPath) && currentPath == this.Path)
                        {
                            return "Yes";
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                return "No";
            }
        }

        public string DefaultInstalled
        {
            get
            {
                var ini = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\" + this.Name + "\\" + this.Name + ".ini";
                if (File.Exists(ini))
                {
                    string[] lines = File.ReadAllLines(ini);
                    if (lines.Length >= 2)
                    {
                        // The second line is read as key=value. With no '=', IndexOf gives -1, so
                        // the whole line is used as the folder.
                        string currentPath = lines[1].Substring((lines[1].IndexOf('=')) + 1);
                        // Name.exe is appended with no separator, so the folder value must end in
                        // one. For example, "Dir=C:\Apps\" gives C:\Apps\Audit.exe.
                        currentPath = currentPath +  this.Name + ".exe";
                        // Only SealScan gets a second try in a subfolder named after the product,
                        // e.g. C:\Apps\SealScan\SealScan.exe.
                        if(!File.Exists(currentPath) && this.Name == "SealScan")
                        {
                            currentPath = lines[1].Substring((lines[1].IndexOf('=')) + 1);
                            currentPath = currentPath + this.Name + "\\" + this.Name + ".exe";

                        }
                        if (File.Exists(currentPath))
                        {
                            return currentPath;
                        }
                        else
                        {
                            return "Not Installed";

                        }

                    }
                    else
                    {
                        return "Not Installed";
                    }
                }
                else
                {
                    return "Not Installed";
                }
            }
            set
            {

            }
        }

        public bool isDefault
        {
            get
            {
                // Ordinal string equality. A Path of "Not Found" never equals "Not Installed", so
                // an entry that was not found is never the default.
                if (this.Path == this.DefaultInstalled)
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

        /// <summary>
        /// equals method
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(InstallPaths other)
        {
            // Equality uses Path and Name only; Version and DefaultInstalled play no part. A null
            // other throws here.
            if (this.Path == other.Path && this.Name == other.Name)
            {
                return true;
            }
            return false;
        }
        public void OpenPath()
        {
            try
            {
                if (File.Exists(this.Path))
                {
                    // explorer's /select switch opens the containing folder with the file
                    // highlighted. It runs only when Path is an existing file.
                    Process.Start(new ProcessStartInfo("explorer.exe", " /select, " + this.Path));
                }
            }
            catch(Exception e)
            {
                // The full exception text, including the stack, is shown to the user.
                DXMessageBox.Show(string.Format("Could not open the file location. Error:{0}", e.ToString()));
            }
        }
        public override string ToString()
        {
            return this.Name + " - " + this.Version;
        }
    }
}
