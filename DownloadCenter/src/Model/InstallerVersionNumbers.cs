using System;

namespace DownloadCenter.Model
{
    /// <summary>
    /// Four-part version parsed from "a.b", "a.b.c" or "a.b.c.d". Fields 3 and 4 go to Revision and
    /// Build, in that order; a missing field is 0.
    /// </summary>
    public class InstallerVersionNumbers : IComparable<InstallerVersionNumbers>
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }
        public int Revision { get; set; }
        public String FullVersion { get; set; }

        /// <summary>
        /// Class that parses a version number string.
        /// </summary>
        /// <param name="versionNumber"></param>
        public InstallerVersionNumbers(string versionNumber)
        {

            if (versionNumber != "Not Installed")
            {
                this.FullVersion = versionNumber;
            }
            else
            {
                this.FullVersion = "0.0.0.0";
            }
            // Two dot-separated parts mean "a.b", whatever their length. Null input throws here.
            if (this.FullVersion.Split('.').Length == 2)
            {
                string[] numbers = this.FullVersion.Split('.');
                this.Major = Convert.ToInt32(numbers[0]);
                this.Minor = Convert.ToInt32(numbers[1]);
                this.Build = 0;
                this.Revision = 0;
            }
            else
            {
                string[] numbers = this.FullVersion.Split('.');
                this.Major = Convert.ToInt32(numbers[0]);
                this.Minor = Convert.ToInt32(numbers[1]);
                this.Revision = Convert.ToInt32(numbers[2]);
                this.Build = numbers.Length > 3 ? Convert.ToInt32(numbers[3]) : 0;
            }         
        }

        /// <summary>
        /// compares version numbers, ordering newer versions first
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(InstallerVersionNumbers other)
        {
            if (this.Major == other.Major)
            {
                if (this.Minor == other.Minor)
                {
                    if (this.Revision == other.Revision)
                    {
                        if (this.Build == other.Build)
                        {
                            return this.Build.CompareTo(other.Build);
                        }
                        else
                        {
                            return other.Build.CompareTo(this.Build);
                        }
                    }
                    else
                    {
                        return other.Revision.CompareTo(this.Revision);
                    }
                }
                else
                {
                    return other.Minor.CompareTo(this.Minor);
                }
            }
            else
            {
                return other.Major.CompareTo(this.Major);
            }
        }
        /// <summary>
        /// determines if version number is greater then another version number
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean IsGreaterThan(InstallerVersionNumbers other)
        {
            if (this.Major > other.Major)
            {
                return true;
            }
            else if (this.Major == other.Major)
            {
                if (this.Minor > other.Minor)
                {
                    return true;
                }
                else if (this.Minor == other.Minor)
                {
                    if (this.Revision > other.Revision)
                    {
                        return true;
                    }
                    else if (this.Revision == other.Revision)
                    {
                        if (this.Build > other.Build)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// deterimines if this version number is less then another version number
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean IsLessThan(InstallerVersionNumbers other)
        {
            if (this.Major < other.Major)
            {
                return true;
            }
            else if (this.Major == other.Major)
            {
                if (this.Minor < other.Minor)
                {
                    return true;
                }
                else if (this.Minor == other.Minor)
                {
                    if (this.Revision < other.Revision)
                    {
                        return true;
                    }
                    else if (this.Revision == other.Revision)
                    {
                        if (this.Build < other.Build)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Prints this version number out in string form.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Printed as Major.Minor.Revision.Build, the same order as parsed, so the text
            // round-trips.
            return Major.ToString() + "." + Minor.ToString() + "." + Revision.ToString() + "." + Build.ToString();
        }
    }
}
