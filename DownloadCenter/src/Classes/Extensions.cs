using System;
using System.Linq;
using System.Net;

namespace DownloadCenter.Classes
{
    class Extensions
    {
        //funtion to test internet connection
        public static bool CheckForInternetConnection()
        {
            // Any exception, including a timeout or proxy refusal, counts as no connection; only a
            // successful open of the endpoint returns true.
            try
            {
                using (var client = new WebClient())
                using (var stream = client.OpenRead("http://clients3.google.com/generate_204"))
                    return true;
            }
            catch
            {
                return false;
            }
        }
        public static string GetVersionNumberFromName(string name) {
            // The lookahead drops a run followed by a letter, hyphen or ")", so only the first run
            // not touching those is taken.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"[\d\.]+(?![a-zA-Z\-)])"); //regex to return sets of digits separated by "."

            System.Text.RegularExpressions.Match VersionMatch = r.Match(name); //Take the match(es) from the regex

            if (VersionMatch.Success) //if it is successful then return the regex results
            {
                return VersionMatch.Value; //return regex results
            }
            else //otherwise return this string below
            {
                // Callers get this text instead of null, so it lands in the version column as is.
                return "Could Not Find Version Number"; //return not found
            }
        }
        public static bool ExistsOnPath(string fileName)
        {
            return GetFullPath(fileName) != null;
        }

        public static string GetFullPath(string fileName)
        {
            // A name that already resolves from the working directory wins before PATH is
            // searched.
            if (System.IO.File.Exists(fileName))
                return System.IO.Path.GetFullPath(fileName);

            var values = Environment.GetEnvironmentVariable("PATH");
            // PATH is read raw: entries are split on ";" only, and a null PATH would throw here.
            foreach (var path in values.Split(';'))
            {
                var fullPath = System.IO.Path.Combine(path, fileName);
                if (System.IO.File.Exists(fullPath))
                    return fullPath;
            }
            // Null means not found; ExistsOnPath relies on this.
            return null;
        }
    }
}
