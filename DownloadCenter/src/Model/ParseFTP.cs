/*
 * Lists the entries of a remote FTP directory and pairs each name with a link made by appending
 * that name to ftpURL. ParseTable sends one ListDirectory request, reads the whole reply and
 * splits it on CRLF. It then drops the dot entries, the two server config names and blank names.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;

namespace DownloadCenter.Model
{
    public class ParseFTP : IParseFTP
    {
        public List<Tuple<string, string>> ParseTable(string ftp, string ftpURL)
        {
            List<Tuple<string, string>> returnList = new List<Tuple<string, string>>();

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp);

            request.Method = WebRequestMethods.Ftp.ListDirectory;



            request.Credentials = new NetworkCredential("ftpuser@files.example", "<FTP_PASSWORD>");

            FtpWebResponse response = (FtpWebResponse)request.GetResponse();

            StreamReader streamReader = new StreamReader(response.GetResponseStream());


            // StringSplitOptions.None keeps empty pieces, such as the one after a trailing CRLF,
            // and the filter below removes them.
            string[] names = streamReader.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.None);



            foreach (string name in names)
            {
                if (name != "." && name != ".." && name != ".htaccess" && name != ".htaccess.ea4bak" && name != "" && name != " ")
                {
                    // No separator is inserted, so ftpURL must end with one: base "X/" with
                    // "a.zip" gives "X/a.zip".
                    string link = ftpURL + name;

                    returnList.Add(new Tuple<string, string>(name, link));
    
                }
            }

            streamReader.Close();
            response.Close();

            return returnList;
        }

    }
}
