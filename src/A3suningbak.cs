/*
 * Pulls product image URLs and a price out of shop page HTML, and builds matching numbered file
 * names for saving the images. nr is the entry point. It resets the shared pub.fie_ddr and
 * pub.fie_name arrays and sets pub.path_df. It then runs three image groups (main, display,
 * description), each through jpg_to_url to get URLs and then Save_filename to get names, and
 * splits the joined lists into two parallel arrays. http_price reads partNumber, storeId and
 * catalogId from the page, requests a shop-list URL built from them and reads productPrice from
 * the reply. Most helpers pass newline-separated strings and use "{end}"/"{str}" marker
 * replacements to trim line breaks from the ends.
 */
using System;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace allanor
{
    static class A3suningbak
    {
        public static string http_title(string chtext)
        {
            return loadhtml.http_title(chtext);
        }
        /// <summary>
        /// Returns the quoted value after "partNumber":"; IndexOf gives -1 when the key is absent,
        /// so a becomes 13, the a &gt; 14 test fails and the whole text is scanned instead.
        /// </summary>
        public static string fcpartNumber(string chtext)
        {
            int a = chtext.IndexOf("\"partNumber\":\"") + 14;
            int b = chtext.Length;
            int c = b - a;
            if (a > 14)
            {
                chtext = chtext.Substring(a, c);
            }
            // Each "{s}" prefix makes the replace hit a quote at the very start, so these two
            // lines strip up to two leading quotes; the third line drops any marker left behind.
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}", "");
            a = 0;
            b = chtext.IndexOf("\"");
            // The value must be 6 to 49 characters long. For example, text 12345678","x gives b =
            // 8 and returns "12345678". If there is no closing quote, b is -1 and the result is
            // null.
            if (b - a > 5 && b - a < 50)
            {
                return chtext.Substring(a, b);
            }
            return null;
        }
        /// <summary>
        /// Same scheme as fcpartNumber for "storeId":", but it accepts 2 to 49 characters. Because
        /// the test is a &gt; 13 with an offset of 11, a key found at index 0 to 2 is treated as
        /// absent.
        /// </summary>
        public static string fcstoreId(string chtext)
        {
            string result = chtext;
            int a = result.IndexOf("\"storeId\":\"") + 11;
            int b = result.Length;
            int c = b - a;
            if (a > 13)
            {
                result = result.Substring(a, c);
            }
            result = ("{s}" + result).Replace("{s}\"", "");
            result = ("{s}" + result).Replace("{s}\"", "");
            result = ("{s}" + result).Replace("{s}", "");
            a = 0;
            b = result.IndexOf("\"");
            if (b - a > 1 && b - a < 50)
            {
                result = result.Substring(a, b);
            }
            else
            {
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Same scheme for "catalogId":", accepting values of 2 to 49 characters.
        /// </summary>
        public static string fccatalogId(string chtext)
        {
            string result = chtext;
            int a = result.IndexOf("\"catalogId\":\"") + 13;
            int b = result.Length;
            int c = b - a;
            if (a > 13)
            {
                result = result.Substring(a, c);
            }
            result = ("{s}" + result).Replace("{s}\"", "");
            result = ("{s}" + result).Replace("{s}\"", "");
            result = ("{s}" + result).Replace("{s}", "");
            a = 0;
            b = result.IndexOf("\"");
            if (b - a > 1 && b - a < 50)
            {
                result = result.Substring(a, b);
            }
            else
            {
                result = null;
            }

            return result;
        }
        /// <summary>
        /// Reads "productPrice":" without stripping leading quotes. For example,
        /// "productPrice":"199.00","x" yields "199.00"; a value of 0 or 1 character, or one with no
        /// closing quote, yields null.
        /// </summary>
        public static string fcproductPrice(string chtext)
        {
            int a = chtext.IndexOf("\"productPrice\":\"") + 16;
            int b = chtext.Length;
            int c = b - a;
            if (a > 16)
            {
                chtext = chtext.Substring(a, c);
            }
            a = 0;
            b = chtext.IndexOf("\"");
            if (b - a > 1 && b - a < 50)
            {
                return chtext.Substring(a, b);
            }
            return null;
        }
        public static string http_price(string chtext, string s_url)
        {
            // Strips spaces so that the key patterns such as "partNumber":" match even when the
            // page puts whitespace around the colon.
            chtext = chtext.Replace(" ", "");
            chtext = chtext.Replace(" ", "");
            string itemid = get_itemid(s_url);
            string b = fcpartNumber(chtext);
            string c = fcstoreId(chtext);
            string d = fccatalogId(chtext);
            // The URL takes storeId, catalogId and partNumber in that order; a null from any
            // extractor becomes an empty segment in the string.
            string result = pub.GetHttpWebRequestutf8("http://www.suning.com/emall/psl_" + c + "_" + d + "_" + b + "_9017__gMain.processShopList_.html?callback=gMain.processShopList");
            return fcproductPrice(result);
        }
        /// <summary>
        /// Turns a newline-separated URL list into a newline-separated list of names of the form
        /// prefix + four-digit counter + "." + extension. One name is made per non-empty line, so
        /// nr can pair names with URLs by index.
        /// </summary>
        public static string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Starts at 10001 so that dropping the first digit yields zero-padded numbers: "0001",
            // "0002" and so on.
            int a = 10001;
            string result = "";
            string s = "";
            string s2 = "jpg";
            string[] a22 = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < a22.Length; i++)
            {
                if (a22[i] != "")
                {
                    s2 = jpgtofilename(a22[i]) + Environment.NewLine;
                    s2 = s2.Substring(0, s2.IndexOf(Environment.NewLine));
                    // Takes the text after the first dot, then after up to two more dots. For
                    // example, "abc.400.jpg" becomes "400.jpg" and then "jpg". A name with no dot
                    // keeps the whole name as its extension.
                    if (s2.IndexOf(".") >= 0)
                    {
                        s2 = s2.Substring(s2.IndexOf(".") + 1, s2.Length - s2.IndexOf(".") - 1);
                        if (s2.IndexOf(".") >= 0)
                        {
                            s2 = s2.Substring(s2.IndexOf(".") + 1, s2.Length - s2.IndexOf(".") - 1);
                        }
                        if (s2.IndexOf(".") >= 0)
                        {
                            s2 = s2.Substring(s2.IndexOf(".") + 1, s2.Length - s2.IndexOf(".") - 1);
                        }
                    }
                    s = Zdy_title + a.ToString().Substring(1, a.ToString().Length - 1) + "." + s2;
                    if (result == "")
                    {
                        result = s + Environment.NewLine;
                    }
                    else
                    {
                        result = result + s + Environment.NewLine;
                    }
                    a++;
                }
            }
            // Collapses blank lines, then removes up to two trailing and two leading line breaks
            // with the marker trick.
            result = result.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            result = result.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            result = (result + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            result = (result + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            result = (result + "{end}").Replace("{end}", "");

            result = ("{str}" + result).Replace("{str}" + Environment.NewLine, "{str}");
            result = ("{str}" + result).Replace("{str}" + Environment.NewLine, "{str}");
            result = result.Replace("{str}", "");
            return result;
        }
        /// <summary>
        /// Returns false when no "http" appears in the combined URL list. The pub arrays are still
        /// assigned in that case.
        /// </summary>
        public static bool nr(string shtml, string url)
        {
            bool bo = true;
            // Cleared first so that an exception in the splits below leaves both arrays null.
            pub.fie_ddr = null;
            pub.fie_name = null;

            A0daohang aa = new A0daohang();
            string Zdy_title = aa.http_title(shtml, url + "&lk={ml}");
            string s_down = url + "&lk={ml}";
            // Appends a "ttii" marker that carries the page title when the URL does not already
            // have one; the result is passed to load_path to pick pub.path_df.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                s_down = url + "?&lk={ml}&ttii={ti}" + Zdy_title + "&end=0";
            }
            pub.path_df = aa.load_path(loadfile.tulaodiset("0", "", ""), s_down);

            //主图url
            string http_pic = jpg_to_url(A_zhutu(shtml, url));
            string Save_path = Save_filename(http_pic, "A" + usr.half_filename("产品"));
            //展示图url
            string http_classimg = jpg_to_url(B_zhanshi(shtml, url));
            string classimg_path = Save_filename(http_classimg, "B" + usr.half_filename("展示"));
            //详情图url

            string miaoshu = jpg_to_url(cheackneirong(miaoshu_html(shtml), url));
            string html_path = Save_filename(miaoshu, "C" + usr.half_filename("描述"));

            // Joining the three groups leaves blank lines where a group is empty; the replacements
            // below remove those lines so the URL list and the name list stay aligned line by
            // line.
            string all_html = http_pic + Environment.NewLine + http_classimg + Environment.NewLine + miaoshu;
            string all_path = Save_path + Environment.NewLine + classimg_path + Environment.NewLine + html_path;

            all_html = all_html.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            all_path = all_path.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

            all_html = all_html.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            all_html = (all_html + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            all_html = (all_html + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            all_html = (all_html + "{end}").Replace("{end}", "");

            all_path = all_path.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

            all_path = (all_path + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            all_path = (all_path + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            all_path = (all_path + "{end}").Replace("{end}", "");
            try
            {
                pub.fie_ddr = Regex.Split(all_html, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(all_path, Environment.NewLine, RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    bo = false;
                }
                else
                {
                    bo = true;
                }
            }
            catch
            {
                bo = false;
            }
            // The "(1" prefix means IndexOf returns 2 or more when "http" is present and -1 when
            // it is not.
            if (("(1" + all_html).IndexOf("http") < 1)
            {
                return false;
            }
            return bo;
        }
        /// <summary>
        /// Fallback source for display images. When the page mentions imgextra or c.aliimg.com, it
        /// returns the page text followed by each &lt;ul&gt; block that contains the item id,
        /// c.aliimg.com and "jpg". Otherwise it returns an empty string.
        /// </summary>
        public static string beiyong(string ailibaba_html, string url)
        {

            string result = "";
            string ss = ailibaba_html;
            // A page with neither "jpg" nor an imgextra link has its text cleared, so no page HTML
            // is carried into the result.
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {
                result = "";
                ss = "";
            }
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                // Each match runs from a <ul to the nearest </ul>.
                string strPattern = "<ul[\\s\\S]*?</ul>";
                MatchCollection match = Regex.Matches(ailibaba_html, strPattern, RegexOptions.IgnoreCase);
                if (match.Count > 0)
                {
                    for (int i = 0; i < match.Count; i++)
                    {
                        if (match[i].Value.IndexOf(get_itemid(url)) > 0 && match[i].Value.IndexOf("c.aliimg.com") > 0 && match[i].Value.IndexOf("jpg") > 0)
                        {
                            ss = ss + match[i];
                        }
                    }
                }
                result = ss + result;
            }

            return result;
        }
        /// <summary>
        /// Collects the display-image block. The greedy (.|\n)* makes a match run from the J_UlThum
        /// list to the page's last &lt;/ul&gt;, and only the first match is used, if it holds an
        /// imgextra .jpg link.
        /// </summary>
        public static string B_zhanshi(string shtml, string url)
        {

            string result = "";
            string ss = shtml;
            string ss1 = shtml;
            if (shtml.IndexOf("jpg") < 0 && shtml.IndexOf("c.aliimg.com") < 0)
            {
                result = "";
            }
            string strPattern = "<ul id=\"J_UlThum\"</i>(.|\\n)*(</ul>)+?";
            MatchCollection match = Regex.Matches(ss, strPattern, RegexOptions.IgnoreCase);
            if (match.Count > 0 && match[0].Value.IndexOf("cdn.com/imgextra") > 0 && match[0].Value.IndexOf(".jpg") > 0)
            {
                result += match[0].Value;
                ss1 = ss.Replace(result, "");
            }
            // beiyong runs only when the thumbnail block was not found; in that case ss1 still
            // holds the full page.
            if (result == "")
            {
                result += beiyong(ss1, url);
            }
            // The rewritten URLs contain ".alicdn.com/tps", which jpg_to_url rejects, so images
            // under cdn.com/bao/uploaded are left out of the display group.
            result = result.Replace("cdn.com/bao/uploaded", ".alicdn.com/tps/");

            return result;
        }
        /// <summary>
        /// Main images are taken only for tmall.com URLs. The match runs from data-property= to the
        /// last &lt;/ul&gt;, and the block must contain J_TSaleProp and a cdn.com/bao/uploade link.
        /// </summary>
        public static string A_zhutu(string shtml, string url)
        {
            string result = "";
            if (shtml.IndexOf("jpg") < 0 && shtml.IndexOf("cdn.com/bao/uploaded") < 0)
            {
                result = "";
            }
            if (shtml.IndexOf("cdn.com/bao") > 0 || shtml.IndexOf("cdn.com/bao/uploaded") > 0)
            {
                string strPattern = "data-property=(.|\\n)*(</ul>)+?";
                MatchCollection match = Regex.Matches(shtml, strPattern, RegexOptions.IgnoreCase);
                if (match.Count > 0)
                {
                    for (int i = 0; i < match.Count; i++)
                    {
                        if (match[i].Value.IndexOf("J_TSaleProp") > 0 && url.IndexOf("tmall.com") > 0 && match[i].Value.IndexOf("cdn.com/bao/uploade") > 0)
                        {
                            result = result + match[i];
                        }

                    }
                }
            }

            // As in B_zhanshi, this rewrite produces ".alicdn.com/tps" URLs, which jpg_to_url
            // filters out.
            result = result.Replace("icdn.com/imgextra", ".alicdn.com/tps/");
            return result;
        }

        /// <summary>
        /// Fetches each description URL on dsc.taobaocdn.com found in the page and joins the
        /// responses, each followed by "&lt;br&gt;". A failed fetch contributes only the
        /// "&lt;br&gt;".
        /// </summary>
        public static string miaoshu_html(string newtext)
        {
            string result = "";
            string s1 = "";
            string s2 = "";
            // A match ends at a quote, a caret or whitespace; that last character is cut off below
            // with Substring(0, ii).
            string strPattern = "http://dsc.taobaocdn.com(.*?)[\"'^\\s]";
            if (newtext.IndexOf("http://dsc.taobaocdn.com") > 0)
            {
                MatchCollection match = Regex.Matches(newtext, strPattern, RegexOptions.IgnoreCase);
                for (int i = 0; i < match.Count; i++)
                {
                    int ii = match[i].Value.Length;
                    ii--;
                    // s1 accumulates the URLs already taken, so a URL found in s1 is not fetched
                    // again.
                    if (ii > 5 && ("1" + match[i].Value).IndexOf("http") > 0 && s1.IndexOf(match[i].Value.Substring(0, ii)) < 1)
                    {
                        s1 = s1 + match[i].Value.Substring(0, ii);
                        if (Validatedata(match[i].Value.Substring(0, ii)))
                        {
                            try
                            {
                                s2 = pub.GetHttpWebRequest(match[i].Value.Substring(0, ii));
                            }
                            catch
                            {
                                s2 = "";
                            }
                            result = result + s2 + "<br>";
                        }

                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Removes &lt;a&gt; links that point to another product: links containing "detail" or
        /// "item" and an href="http..." are dropped unless they mention this item's id or are
        /// same-page "#" links.
        /// </summary>
        public static string cheackneirong(string newtext, string url)
        {
            string strPattern = "<a\\s*[^>]*>([\\s\\S]+?)</a>";

            string itemid = get_itemid(url);
            // Line breaks and NULs become spaces before matching; the same replaced text is what
            // the match values are removed from.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            MatchCollection match = Regex.Matches(newtext, strPattern, RegexOptions.IgnoreCase);
            for (int i = 0; i < match.Count; i++)
            {
                if (itemid != "" && match[i].Value.Length - 3 > 20 && itemid.Length < 80)
                {
                    strPattern = match[i].Value;
                    if ((strPattern.IndexOf("detail") > 0 || strPattern.IndexOf("item") > 0) && strPattern.IndexOf("href=\"http") > 0)
                    {
                        if (strPattern.IndexOf("&id=" + itemid) > 0 || strPattern.IndexOf("?id=" + itemid) > 0 || strPattern.IndexOf("href=\"#") > 0 || strPattern.IndexOf(itemid + ".html") > 0)
                        { }
                        else
                        {
                            newtext = newtext.Replace(match[i].Value, "");
                        }
                    }
                }
            }
            return newtext;
        }
        /// <summary>
        /// Unanchored, so the check passes if any part of the input looks like http(s)://host.
        /// </summary>
        public static bool Validatedata(string input)
        {
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }

        /// <summary>
        /// Returns the text after "?id=" or "&amp;id=" up to the next "&amp;". If no id is found,
        /// it returns "&amp;". An id of one character is not cut, because i2 must be above 1.
        /// </summary>
        public static string get_itemid(string url)
        {
            string s1 = null;
            int i;
            if (url.IndexOf("product.suning.com") > 0 && url.IndexOf(".html") > 0)
            { 
                string[] ld = System.Text.RegularExpressions.Regex.Split(url, @"/", RegexOptions.IgnoreCase);
                for (int i4 = 0; i4 < ld.Length; i4++)
                {
                    if (ld[i4].IndexOf(".html") > 0)
                    {
                        url = "http://product.suning.com/" + ld[i4];
                       break;
                    }
                }

                // These are regex replaces, so the dots match any character; ".htm" turns "9.htm"
                // into "&&&&" and so ends the id.
                url = System.Text.RegularExpressions.Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, "product.suning.com/", "?&&id=", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
            }
            i = 0;
            i = url.IndexOf("?id=");
            if (i <= 0)
            {
                i = url.IndexOf("&id=");
            }
            if (i > 0)
            {
                s1 = url.Substring(i + 4, url.Length - i - 4);
            }
            s1 = s1 + "&";
            int i2 = s1.IndexOf("&");
            if (i2 > 1)
            {
                s1 = s1.Substring(0, i2);
            }
            return s1;
        }

        /// <summary>
        /// Builds and creates the folder path_df\site_itemid\. For example, "D:\out" and a Tmall
        /// URL with id=42 give "D:\out\Tmall_42\". Creation errors are ignored and the path is
        /// still returned.
        /// </summary>
        public static string base_mulu(string path_df, string url)
        {
            string Result = null;
            string itemid = get_itemid(url);
            string sok = null;

            Result = get_baselink(url);

            sok = path_df + "\\" + Result + "_" + itemid + "\\";
            // Two passes of the replace reduce doubled backslashes left by joining, such as a
            // path_df that already ends in one.
            sok = sok.Replace("\\\\", "\\");
            sok = sok.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(sok);
            }
            catch
            { }
            return sok;
        }
        public static string get_baselink(string url)
        {
            string Result = null;
            int i = 0;
            if (url.IndexOf("http://detail.1688.com/offer/") >= 0)
            {
                Result = "1688";
            }
            else if (url.IndexOf("item.taobao.com") >= 0)
            {
                Result = "TaoBao";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                Result = "Tmall";
            }
            else if (url.IndexOf("product.suning.com") >= 0)
            {
                Result = "Suning";
            }
            else
            {
                Result = url;
                i = Result.IndexOf("?");
                if (i < 1)
                {
                    i = Result.IndexOf("#");
                }
                if (i < 1)
                {
                    i = Result.IndexOf("&");
                }

                if (i > 0)
                {
                    Result = Result.Substring(0, i);
                }
                if ((Result + "11111111111").Substring(0, 7) == "http://")
                {
                    Result = Result.Substring(7, Result.Length - 7);
                }

            }

            Result = Result.Replace(":", "_");
            if (Result == "")
                Result = "test";
            Result = Result.Replace("?", "§");
            Result = Result.Replace("*", "♥");
            Result = Result.Replace("#", "");
            Result = Result.Replace("/", "_");
            Result = Result.Replace(".", "_");
            Result = Result.Replace("/", "_");
            Result = Result.Replace("=", "den");
            Result = Result.Replace("&", "lian");
            Result = Result.Replace("\\", "_");

            Result = Result.Replace("\"", "_");
            Result = Result.Replace("<", "_");
            Result = Result.Replace(">", "_");
            Result = Result.Replace("|", "_");
            // Keeps the last 50 characters, so long names lose their start rather than their end.
            if (Result.Length > 50)
            {
                Result = Result.Substring(Result.Length - 50, 50);
            }
            return Result;
        }

        public static string jpgtofilename(string newtext)
        {
            string Result = "";
            string Result2 = "";

            string[] ddl = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string d in ddl)
            {
                Result = d;

                if (Result != "")
                {
                    string[] ld = System.Text.RegularExpressions.Regex.Split(Result, @"/", RegexOptions.IgnoreCase);
                    for (int i = 0; i < ld.Length; i++)
                    {
                        if (ld[i].IndexOf("?") > 0 || ld[i].IndexOf("?") > 0 || i == ld.Length - 1)
                        {
                            Result = ld[i];
                            break;
                        }
                    }
                    Result = Result.Replace(@"/", "?");
                    Result = Result.Replace(@"(", "?");
                    Result = Result.Replace(@")", "?");
                    // A segment that is only "?" still gets a usable default name.
                    if (Result == "?")
                    { Result = "_.jpg"; }

                    if (Result.IndexOf("?") > 0)
                    {
                        Result = Result.Substring(0, Result.IndexOf("?"));
                    }

                }
                if (Result != "")
                {
                    Result2 = Result2 + Result + Environment.NewLine;
                }
            }
            return Result2;
        }
        /// <summary>
        /// Extracts image URLs (jpg, gif, tif, png, bmp or jpeg) from HTML, one per line, dropping
        /// duplicates by file name and several excluded hosts and paths.
        /// </summary>
        public static string jpg_to_url(string newtext)
        {
            string Result = "";
            int s_1 = newtext.IndexOf("<a ");
            // Adds a quote before ")" so that a URL inside url(...) ends at a character the lazy
            // pattern below stops on.
            newtext = newtext.Replace(")", "\")");
            if (newtext.IndexOf("http") > 0)
            {
                string strPattern = "http(.*?)['\"^\\s]";
                MatchCollection match = Regex.Matches(newtext, strPattern, RegexOptions.IgnoreCase);
                for (int i = 0; i < match.Count; i++)
                {
                    string minmin = match[i].Value.ToLower();
                    if (minmin.IndexOf(".jpg") > 0 || minmin.IndexOf(".gif") > 0 || minmin.IndexOf(".tif") > 0 || minmin.IndexOf(".png") > 0 || minmin.IndexOf(".bmp") > 0 || minmin.IndexOf(".jpeg") > 0)
                    {
                        int ii = match[i].Value.Length;
                        ii--;
                        string s2 = match[i].Value.Substring(0, ii);
                        if (ii > 5)
                        {
                            // Removes size suffixes. ".jpg_400x400." becomes "."; then a dotted
                            // segment of 4 to 15 word characters that contains Q90, x or jpg is
                            // collapsed. For example, "…/abc.jpg_60x60.jpg" becomes "…/abc.jpg".
                            s2 = s2.Replace(".jpg_400x400.", ".");

                            string pattern22 = "[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";

                            MatchCollection ma = Regex.Matches(jpgtofilename(s2), pattern22, RegexOptions.IgnoreCase);
                            if (ma.Count > 0)
                            {
                                pattern22 = ma[0].Value.ToString() + "jjjjjjj";
                                if (pattern22.IndexOf("Q90") >= 0 || pattern22.IndexOf("x") >= 0 || pattern22.IndexOf("jpg") >= 0)
                                {
                                    s2 = s2.Replace(ma[0].Value, ".");
                                }
                            }
                            // The length includes the trailing line break from jpgtofilename, so
                            // lenlen > 25 means a file name of more than 23 characters on Windows.
                            int lenlen = jpgtofilename(s2).Length;
                            // A URL is kept when it is from ibank or imgextra or has a long file
                            // name, its file name is not already in Result, it avoids the listed
                            // hosts and paths, and it is under 500 characters.
                            if ((minmin.IndexOf("aliimg.com/img/ibank") > 0
                                || lenlen > 25
                                || minmin.IndexOf("aobaocdn.com/imgextra") > 0) && Result.IndexOf(jpgtofilename(s2)) < 1
                                && s2.IndexOf(".alicdn.com/tps") < 0
                                && s2.IndexOf("taobaocdn.com/app") < 0
                                && s2.Length < 500
                                && s2.IndexOf("img.taobao.com") < 0
                                && s2.IndexOf(".summ.jpg") < 0
                                && minmin.IndexOf("assets.alicdn.com/app") < 0)
                            {
                                Result = Result + s2 + Environment.NewLine;
                            }
                        }
                    }
                }
            }

            if (Result != null)
            {
                // The same trimming as in Save_filename, so callers get no blank, leading or
                // trailing lines.
                Result = Result.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (Result != null)
                {
                    Result = Result.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                    Result = Result.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    Result = (Result + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    Result = (Result + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    Result = (Result + "{end}").Replace("{end}", "");

                    Result = ("{str}" + Result).Replace("{str}" + Environment.NewLine, "{str}");
                    Result = ("{str}" + Result).Replace("{str}" + Environment.NewLine, "{str}");
                    Result = Result.Replace("{str}", "");
                }
            }
            return Result;
        }
    }
}
