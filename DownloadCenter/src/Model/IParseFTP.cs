/*
 * Contract for turning an FTP listing and its URL into string pairs.
 */
using System;
using System.Collections.Generic;

namespace DownloadCenter.Model
{
    public interface IParseFTP
    {
        List<Tuple<string, string>> ParseTable(string ftp, string ftpURL);
    }
}
