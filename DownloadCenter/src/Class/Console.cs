/*
 * Logging helpers whose class name hides System.Console inside this namespace. The WriteLog
 * overloads prefix text with "DC" and the current timestamp, echo it to the standard console and
 * append it through LogLine to a per-day text file under the Common Documents folder. The
 * WriteLine overloads only echo. LogLine puts appends behind one static lock and swallows every
 * failure.
 */
using System;
using System.IO;
using System.Threading;


namespace DownloadCenter.Class
{
    public static class Console
    {
        //General Methods

        public static string BasePath => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\CalvoMex\DownloadCenter\";
        public static string LogPath => BasePath + @"logging\";
        /// <summary>
        /// Recomputed on every access from the current date, so logging moves to a new file when
        /// the date changes. The order is month-day-year, and month and day are not zero-padded.
        /// </summary>
        public static string FileName => "Console-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "-" + DateTime.Now.Year + ".txt";

        public static void WriteLog(string stuff)
        {
            string logString = "DC " + DateTime.Now.ToString() + " " + stuff;
            System.Console.WriteLine(logString);
            LogLine(logString);
        }
        public static void WriteLog(object stuff)
        {
            string logString = "DC " + DateTime.Now.ToString() + " " + stuff.ToString();
            System.Console.WriteLine(logString);
            LogLine(logString);
        }
        public static void WriteLog(Exception stuff)
        {
            string logString = "DC " + DateTime.Now.ToString() + " " + stuff.Message.ToString();
            System.Console.WriteLine(logString);
            LogLine(logString);
        }
        public static void WriteLog(string stuff, object stuff2)
        {
            try
            {
                // Any failure, such as a null second argument, is swallowed and nothing is logged.
                string logString = "DC " + DateTime.Now.ToString() + " " + stuff + stuff2.ToString();
                System.Console.WriteLine(logString);
                LogLine(logString);
            }
            catch (Exception)
            {

                
            }
            
        }
        public static void WriteLog(string stuff, object object0, object object1)
        {
            // The timestamp is joined into the format string, so placeholders {0} and {1} in stuff
            // are filled from object0 and object1. For example, "copied {0} of {1}" with 3 and 10
            // ends in "copied 3 of 10".
            string logString = String.Format("DC " + DateTime.Now.ToString() + " " + stuff, object0, object1);
            System.Console.WriteLine(logString);
            LogLine(logString);
        }
        /// <summary>
        /// Process-wide lock shared by every LogLine caller, so threads in this process do not
        /// collide on the same day's file.
        /// </summary>
        public static object FileLock = new object();
        public static void LogLine(string text)
        {

            try
            {
                lock (FileLock)
                {
                    if (!File.Exists(LogPath + FileName))
                    {
                        // Creates an empty file and disposes the returned stream at once, so no
                        // handle stays open to block the append below.
                        File.Create(LogPath + FileName).Dispose();
                    }
                    var txt = text;
                    try
                    {
                        File.AppendAllText(LogPath + FileName, text + Environment.NewLine);
                    }
                    catch (Exception)
                    {
                        // A failed append, for instance while another process holds the file, is
                        // retried once after 100 ms. A second failure drops the line.
                        Thread.Sleep(100);
                        try
                        {
                            File.AppendAllText(LogPath + FileName, txt + Environment.NewLine);
                        }
                        catch (Exception)
                        {

                        }


                    }
                }

            }
            catch (Exception)
            {

                //logging is not important
            }
        }

        public static void WriteLine(string stuff)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff);
        }
        public static void WriteLine(object stuff)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff.ToString());
        }
        public static void WriteLine(Exception stuff)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff.Message.ToString());
        }
        public static void WriteLine(string stuff, object stuff2)
        {
            System.Console.WriteLine("DC " + DateTime.Now.ToString() + " " + stuff + stuff2.ToString());
        }
        public static void WriteLine(string stuff, object object0, object object1)
        {
            System.Console.WriteLine(string.Format("DC " + DateTime.Now.ToString() + " " + stuff, object0, object1));
        }
    }
}
