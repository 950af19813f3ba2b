// Stand-in for IWshRuntimeLibrary, the Windows Script Host COM interop, which no registry
// serves here. Only the members the program calls: a shortcut's target is read from the .lnk
// file itself, from the local base path in its LinkInfo.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; }
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(ReadLocalBasePath(pathLink));
        }

        // Shell link layout: a 0x4C byte header whose LinkFlags (offset 0x14) say whether a
        // target ID list (0x1) and a LinkInfo (0x2) follow; the LinkInfo's flag 0x1 says it holds
        // a local base path, a NUL-terminated string at LocalBasePathOffset (LinkInfo + 0x10).
        private static string ReadLocalBasePath(string pathLink)
        {
            if (!File.Exists(pathLink))
            {
                return "";
            }
            byte[] link = File.ReadAllBytes(pathLink);
            int linkFlags = BitConverter.ToInt32(link, 0x14);
            int position = 0x4C;
            if ((linkFlags & 0x1) != 0)
            {
                position += 2 + BitConverter.ToUInt16(link, position);
            }
            if ((linkFlags & 0x2) == 0 || (BitConverter.ToInt32(link, position + 0x8) & 0x1) == 0)
            {
                return "";
            }
            int start = position + BitConverter.ToInt32(link, position + 0x10);
            int end = Array.IndexOf(link, (byte)0, start);
            return Encoding.Default.GetString(link, start, end - start);
        }

        private class WshShortcut : IWshShortcut
        {
            public WshShortcut(string targetPath)
            {
                TargetPath = targetPath;
            }

            public string TargetPath { get; }
        }
    }
}
