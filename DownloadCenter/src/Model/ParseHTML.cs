/*
 * Turns an HTML directory listing into pairs of entry name and link. Every table cell's text is
 * first printed to the console. The cells are then read again in document order and heading and
 * navigation text is dropped. Each remaining cell yields a name, with spaces and a trailing slash
 * removed, and the site address joined to the raw cell text.
 */
using CalvoMex;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DownloadCenter.Model
{
    public class ParseHTML : IParseHTML
    {
        /// <summary>
        /// Returns an empty list when the page has no table; with a WebsiteURL of "base/dir/" and a
        /// cell "a.txt", the pair is ("a.txt", "base/dir/a.txt").
        /// </summary>
        public List<Tuple<string, string>> ParseTable(string html, string WebsiteURL)
        {
            List<Tuple<string, string>> conforms = new List<Tuple<string, string>>();

            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);


            //Traverse all the nodes
            var nodes = htmlDoc.DocumentNode.SelectNodes("//table");
            // A page without a table has nothing to list.
            if (nodes == null)
            {
                return conforms;
            }
            foreach (HtmlNode table in nodes)
            {
                foreach (HtmlNode row in table.SelectNodes("tr"))
                {
                    foreach (HtmlNode cell in row.SelectNodes("th|td"))
                    {
                        Console.WriteLine("cell: " + cell.InnerText);
                    }
                }
            }

            // Flattens every table's rows and cells into one sequence, in the same order the loop
            // above printed them.
            var cellValues = htmlDoc.DocumentNode.SelectNodes("//table")
                .Cast<HtmlNode>()
                                   .SelectMany(table => table.SelectNodes("tr").Cast<HtmlNode>(), (table, row) => new { table, row })
                                   .SelectMany(e => e.row.SelectNodes("th|td").Cast<HtmlNode>(), (e, cell) => new { Parent_ID = e.table.Id, CellText = cell.InnerText });

            foreach (var cellValue in cellValues)
            {
                if (cellValue != null)
                {
                    string item = cellValue.CellText;
                    // The link uses the cell text before spaces are stripped, so for "my file" the
                    // name is "myfile" but the link keeps the space.
                    string item_url = WebsiteURL + item;
                    // Drops the listing's column headings, the parent-directory link, blank or
                    // dash cells and any text with a colon, such as a time.
                    if (!(item.Contains("Parent Directory") || item == "Size" || item == "  - " || item == "" | item == " - " || item == "Description" || item.Contains(":") || item.Contains("&nbsp;") || item == "Name" || item == "&nbsp;" || item == " " || item == "Last modified"))
                    {
                        item = item.Replace(" ", "");
                        // Spaces are removed first, then a folder's trailing slash, so "Audit/"
                        // becomes "Audit" and a file name is kept whole.
                        string file = item.TrimEnd('/');
                        conforms.Add(new System.Tuple<string, string>(file, item_url));
                    }
                }
            }

            return conforms;

        }
    }
}
