/*
 * Contract for turning an HTML page and its URL into string pairs.
 */
using System;
using System.Collections.Generic;

namespace DownloadCenter.Model
{
    public interface IParseHTML
    {
       List<Tuple<string, string>> ParseTable(string html, string WebsiteURL);
    }
}
