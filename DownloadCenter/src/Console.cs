using System;
using System.Threading.Tasks;
using System.IO;

namespace DownloadCenter
{
    /// <summary>
    /// Inside this namespace this class hides System.Console, so console output is written through
    /// the fully qualified System.Console.
    /// </summary>
    public static class Console
    {
        /// <summary>
        /// Logging path.
        /// </summary>
        public static string BasePath
        {
            get
            {
                // CommonDocuments is shared by all users of the machine, so every user's logs go
                // into the same folder.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter\\";
            }
        }

        /// <summary>
        /// Log file path.
        /// </summary>
        public static string LogPath
        {
            get
            {
                return BasePath + "logging\\";
            }
        }

        /// <summary>
        /// Log file name.
        /// </summary>
        public static string FileName
        {
            get
            {
                // This is rebuilt from DateTime.Now on every read, month first and without zero
                // padding, so each call may name a different day's file.
                return "Console-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Year.ToString() + ".txt";
            }
        }

        /// <summary>
        /// Mutex for logging.
        /// </summary>
        public static object FileLock = new object();

        /// <summary>
        /// Writes log with time
        /// </summary>
        /// <param name="stuff"></param>
        public static void WriteLog(string stuff)
        {
            string t = "DC " + DateTime.Now.ToString() + " " + stuff;
            System.Console.WriteLine(t);
            LogLine(t);
        }

        /// <summary>
        /// Writes log with time.
        /// </summary>
        /// <param name="stuff"></param>
        public static void WriteLog(object stuff)
        {
            // A null argument throws here, before anything is printed or logged.
            string t = "DC " + DateTime.Now.ToString() + " " + stuff.ToString();
            System.Console.WriteLine(t);
            LogLine(t);
        }

        /// <summary>
        /// Write log with time.
        /// </summary>
        /// <param name="stuff"></param>
        public static void WriteLog(Exception stuff)
        {
            // Only the exception message is written, not its type or stack trace.
            string t = "DC " + DateTime.Now.ToString() + " " + stuff.Message.ToString();
            System.Console.WriteLine(t);
            LogLine(t);
        }

        /// <summary>
        /// Write log with time.
        /// </summary>
        /// <param name="stuff"></param>
        /// <param name="stuff2"></param>
        public static void WriteLog(string stuff, object stuff2)
        {
            string t = "DC " + DateTime.Now.ToString() + " " + stuff + stuff2;
            System.Console.WriteLine(t);
            LogLine(t);
        }

        /// <summary>
        /// Write log with time.
        /// </summary>
        /// <param name="stuff"></param>
        /// <param name="object0"></param>
        /// <param name="object1"></param>
        public static void WriteLog(string stuff, object object0, object object1)
        {
            string t = string.Format("DC " + DateTime.Now.ToString() + " " + stuff, object0, object1);
            System.Console.WriteLine(t);
            LogLine(t);
        }

        /// <summary>
        /// Writes a string to log file.
        /// </summary>
        /// <param name="text"></param>
        public static void LogLine(string text)
        {
            // The task is not awaited, so the caller returns at once and lines may reach the file
            // in a different order than the calls were made.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    if (!Directory.Exists(LogPath))
                        Directory.CreateDirectory(LogPath);

                    // The file check and the append are serialized across tasks, so a second
                    // task cannot create the file again over lines already appended. The
                    // directory check above runs outside the lock.
                    lock (FileLock)
                    {
                        // FileName is read again below, so the file checked here and the file
                        // appended to can differ around midnight.
                        if (!File.Exists(LogPath + FileName))
                            File.Create(LogPath + FileName).Dispose();

                        try
                        {
                            File.AppendAllText(LogPath + FileName, text + Environment.NewLine);
                        }
                        catch (Exception ex2)
                        {
                            // This goes to the console only, because WriteLine never calls
                            // LogLine, so a failing write cannot loop back into logging.
                            WriteLine(ex2.ToString());
                            return;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any other failure is dropped without output.
                    return;
                }
            });
        }

        /// <summary>
        /// Write line with time.
        /// </summary>
        /// <param name="stuff"></param>
        public static void WriteLine(string stuff)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff);
        }

        /// <summary>
        /// Write line with time.
        /// </summary>
        /// <param name="stuff"></param>
        public static void WriteLine(object stuff)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff.ToString());
        }

        /// <summary>
        /// Write line with time.
        /// </summary>
        /// <param name="stuff"></param>
        public static void WriteLine(Exception stuff)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff.Message.ToString());
        }

        /// <summary>
        /// Write line with time.
        /// </summary>
        /// <param name="stuff"></param>
        /// <param name="stuff2"></param>
        public static void WriteLine(string stuff, object stuff2)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff + stuff2.ToString());
        }

        /// <summary>
        /// Write line with time.
        /// </summary>
        /// <param name="stuff"></param>
        /// <param name="object0"></param>
        /// <param name="object1"></param>
        public static void WriteLine(string stuff, object object0, object object1)
        {
            System.Console.WriteLine(string.Format("DC " + DateTime.Now.ToString() + " " + stuff, object0, object1));
        }
    }
}
