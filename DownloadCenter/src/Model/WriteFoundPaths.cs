/*
 * Records a list of found install paths in a text file, merging them with any lines the file
 * already holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ioPath = System.IO.Path;
using ioFile = System.IO.File;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DownloadCenter.Model
{
    public class WriteFoundPaths
    {
        public WriteFoundPaths(string name, string txtPath, List<string> paths)
        {
            Name = name;
            TxtPath = txtPath;
            InstalledPaths = paths;
            WriteFile();
        }

        public string Name { get; set; }
        public string TxtPath { get; set; }

        public List<string> InstalledPaths { get; set; }

        public void WriteFile()
        {
            if (File.Exists(TxtPath))
            {
                List<string> allLines = File.ReadAllLines(TxtPath).ToList();

                foreach(string s in allLines)
                {
                    // Appends to the very list passed to the constructor, so the caller's list
                    // gains the file's lines too.
                    InstalledPaths.Add(s);
                }

                // Distinct keeps the first of each exact, case-sensitive repeat: new paths [A, B]
                // and file lines [B, C] give A, B, C.
                allLines = InstalledPaths.Distinct().ToList();

                File.Delete(TxtPath);
                File.WriteAllLines(TxtPath, allLines);
            }
            else
            {
                File.WriteAllLines(TxtPath, InstalledPaths);
            }
        }
    }
}
