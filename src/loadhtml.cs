namespace allanor
{
    using System.Data;
    using System.Text.RegularExpressions;

    /// <summary>The site table read from set.upfile, the shop-link list handed back by listfrom, and page readers.</summary>
    public static class loadhtml
    {
        public static DataTable suport_from_text;
        public static string copy_listform = "";

        /// <summary>The text of the page's title, read before any cached description.</summary>
        public static string http_title(string html)
        {
            html = html ?? "";
            int cut = html.IndexOf("{miaoshu_html}");
            if (cut >= 0) { html = html.Substring(0, cut); }
            Match m = Regex.Match(html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        /// <summary>The first price (or price range) the page shows, "" when it shows none.</summary>
        public static string http_price(string html, string url)
        {
            Match m = Regex.Match(html ?? "", "(?:￥|¥|\"price\"\\s*:\\s*\"?)\\s*(\\d+(?:\\.\\d+)?(?:\\s*-\\s*\\d+(?:\\.\\d+)?)?)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.Replace(" ", "") : "";
        }
    }
}
