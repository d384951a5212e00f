/*
 * Turns a fetched product page into lists of image addresses and matching file names, plus single
 * values such as the title, price, item id and a folder label. samlldh dispatches on a type
 * string. nr is the main path: it cuts three page regions, turns each into newline-separated image
 * URLs with jpg_to_url, builds one file name per URL with Save_filename, and publishes both lists
 * through the shared pub.fie_ddr and pub.fie_name fields. Most extraction goes through tiqu, which
 * skips any marker it cannot find instead of failing, so callers test the result's length or
 * compare it with the input to detect a miss.
 */
using System;
using System.Text.RegularExpressions;

namespace allanor
{
    class A6dhgage
    {
        /// <summary>
        /// Returns "" for an unknown type. For "nr" and "nr_check" the bool from nr comes back as
        /// the text "True" or "False".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string htmltext = "";
            if (sttype == "nr" || sttype == "nr_check")
            {
                htmltext = nr(strHTML, url, sttype).ToString();
                return htmltext;
            }
            if (sttype == "http_title")
            {
                htmltext = http_title(strHTML);
                return htmltext;
            }
            if (sttype == "http_price")
            {
                htmltext = http_price(strHTML, url);
                return htmltext;
            }
            if (sttype == "get_itemid")
            {
                htmltext = get_itemid(url);
                return htmltext;
            }
            if (sttype == "get_baselink")
            {
                htmltext = get_baselink(url);
                return htmltext;
            }
            if (sttype == "GetHttp")
            {
                htmltext = GetHttp(url);
                return htmltext;
            }
            return htmltext;
        }

        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequestutf8(url);
        }

        /// <summary>
        /// Because tiqu leaves the text untouched when a marker is missing, a page without a title
        /// element yields the whole page, not an empty string.
        /// </summary>
        public string http_title(string chtext)
        {
            string title = "";
            title = tiqu(chtext, "<title>{tld}", "</title>{tld}");
            return title;
        }

        /// <summary>
        /// Expects the page HTML and returns either "US$" plus the first price, a value from a
        /// script assignment without the prefix, or "" when neither source gives a short result.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string prce = tiqu(chtext, "<span itemprop=\"lowPrice\">{tld}", "<{tld}");
            // More than 60 characters means tiqu found no price span and returned most of the
            // page, so the script value is tried next.
            if (prce.Length > 60)
            {
                prce = "";
                // The IndexOf guard stops tiqu from returning the whole page when the script
                // marker is absent. The same 60-character test then rejects an unusable match.
                prce = chtext.IndexOf("totalValue: \"") >= 0 ? tiqu(chtext, "totalValue: \"{tld}", "\"{tld}") : "";
                if (prce.Length > 60)
                {
                    prce = "";
                }
            }
            else
            {
                // Only the span price gets the currency prefix.
                prce = "US$" + prce;
            }
            return prce;
        }

        /// <summary>
        /// Keeps the part before the first "{ok123}" on each line and drops lines that lack the
        /// marker or start with it. For "u1{ok123}red{ok123}..." the line kept is "u1".
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            string htmltext = "";
            string htmljpg;
            foreach (string s in Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                htmljpg = s;
                if (htmljpg.IndexOf("{ok123}") > 0)
                {
                    htmljpg = Regex.Split(htmljpg, "{ok123}", RegexOptions.IgnoreCase)[0];
                    htmltext = htmltext + htmljpg + Environment.NewLine;
                }
            }
            // Each pass shortens every run of blank lines, so two passes collapse runs of up to
            // four newlines into one.
            htmltext = htmltext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            htmltext = htmltext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            // Appending the "{end}" sentinel lets Replace target only the end of the text. Two
            // passes remove up to two trailing newlines, and the third line strips every "{end}",
            // including any that appear in the data.
            htmltext = (htmltext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            htmltext = (htmltext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            htmltext = (htmltext + "{end}").Replace("{end}", "");
            // Same sentinel trick at the front with "{str}": up to two leading newlines are
            // removed.
            htmltext = ("{str}" + htmltext).Replace("{str}" + Environment.NewLine, "{str}");
            htmltext = ("{str}" + htmltext).Replace("{str}" + Environment.NewLine, "{str}");
            htmltext = htmltext.Replace("{str}", "");
            return htmltext;
        }

        /// <summary>
        /// Builds one file name per non-empty line of a URL list, in the same order, so the result
        /// lines up with jpg_to_url output. A line may carry "url{ok123}keyword{ok123}..." as built
        /// by jpg_to_url_forzhutu.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Starting at 1001 and dropping the first digit gives zero-padded counters "001",
            // "002" and so on for up to 999 entries.
            int i_I = 1001;
            string htmltext = "";
            string S_text1 = "";
            string S_jpg = "jpg";
            string[] Data_file = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int j = 0; j < Data_file.Length; j++)
            {
                if (Data_file[j] != "")
                {
                    string htmljpg = Data_file[j];
                    string htmlkwds = "";
                    // The keyword comes from the second piece, so "u{ok123}red{ok123}" yields the
                    // URL "u" and the keyword "red".
                    if (htmljpg.IndexOf("{ok123}") > 0)
                    {
                        string[] ss = Regex.Split(htmljpg, "{ok123}", RegexOptions.IgnoreCase);
                        htmljpg = ss[0];
                        Data_file[j] = htmljpg = ss[0];
                        htmlkwds = ss[1];
                    }
                    // jpgtofilename ends its output with a newline. Appending one more and cutting
                    // at the first newline keeps only the first file name, or "" for an empty
                    // result.
                    S_jpg = jpgtofilename(Data_file[j]) + Environment.NewLine;
                    S_jpg = S_jpg.Substring(0, S_jpg.IndexOf(Environment.NewLine));
                    // Up to three leading dot-separated parts are removed to leave the extension.
                    // "abc.jpg" gives "jpg", and "a.jpg_400x400.jpg" gives "jpg" after two cuts. A
                    // name with no dot is used whole.
                    if (S_jpg.IndexOf(".") >= 0)
                    {
                        S_jpg = S_jpg.Substring(S_jpg.IndexOf(".") + 1, S_jpg.Length - S_jpg.IndexOf(".") - 1);
                        if (S_jpg.IndexOf(".") >= 0)
                        {
                            S_jpg = S_jpg.Substring(S_jpg.IndexOf(".") + 1, S_jpg.Length - S_jpg.IndexOf(".") - 1);
                        }
                        if (S_jpg.IndexOf(".") >= 0)
                        {
                            S_jpg = S_jpg.Substring(S_jpg.IndexOf(".") + 1, S_jpg.Length - S_jpg.IndexOf(".") - 1);
                        }
                    }
                    // With prefix "T", counter 1002, keyword "red" and extension "png", the name
                    // is "T002red.png".
                    S_text1 = Zdy_title + i_I.ToString().Substring(1, i_I.ToString().Length - 1) + htmlkwds + "." + S_jpg;
                    if (htmltext == "")
                    {
                        htmltext = S_text1 + Environment.NewLine;
                    }
                    else
                    {
                        htmltext = htmltext + S_text1 + Environment.NewLine;
                    }
                    i_I += 1;
                }
            }
            htmltext = htmltext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            htmltext = htmltext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            htmltext = (htmltext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            htmltext = (htmltext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            htmltext = (htmltext + "{end}").Replace("{end}", "");
            htmltext = ("{str}" + htmltext).Replace("{str}" + Environment.NewLine, "{str}");
            htmltext = ("{str}" + htmltext).Replace("{str}" + Environment.NewLine, "{str}");
            htmltext = htmltext.Replace("{str}", "");
            return htmltext;
        }

        /// <summary>
        /// Writes the HTML as UTF-8 to a fixed folder as name plus ".htm", then asks the operating
        /// system to open that file.
        /// </summary>
        public void swte(string shtml, string name)
        {
            System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
        }

        /// <summary>
        /// Null becomes "". The method removes characters that Windows rejects in file names, and
        /// also spaces and newlines. "a/b c?" becomes "abc".
        /// </summary>
        public string flieformat(string name)
        {
            name = name ?? "";
            name = name.Replace("<", "") ?? "";
            name = name.Replace(">", "") ?? "";
            name = name.Replace("\\", "") ?? "";
            name = name.Replace("/", "") ?? "";
            name = name.Replace("*", "") ?? "";
            name = name.Replace(":", "") ?? "";
            name = name.Replace("?", "") ?? "";
            name = name.Replace("\"", "") ?? "";
            name = name.Replace(" ", "") ?? "";
            name = name.Replace(Environment.NewLine, "") ?? "";
            return name;
        }

        /// <summary>
        /// Returns true only when the combined URL list contains "http" and splits cleanly. As a
        /// side effect it sets pub.path_df, pub.fie_ddr and pub.fie_name, and may write a detail
        /// page. "nr_check" runs everything except the file write.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        {
            bool nr_R = true;
            // Clearing both shared lists first means a failed run never leaves the previous page's
            // URLs and names behind.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang fc = new A0daohang();
            // The title is fetched before the path is built because it is embedded in the "ttii"
            // query text passed to load_path.
            string html_d = fc.http_title(shtml, url + "&lk={ml}");
            string s_tit_html = url + "&lk={ml}";
            // If the URL does not already carry the "{ti}" title placeholder, a query with
            // placeholders, the title and "&end=0" is appended instead.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                s_tit_html = url + "?&lk={ml}&ttii={ti}" + html_d + "&end=0";
            }
            pub.path_df = fc.load_path(loadfile.tulaodiset("0", "", ""), s_tit_html);
            string A_htmla = A_zhutu(shtml, url);
            string A_html = jpg_to_url(A_htmla);
            // File names are built here, and the pic_bool checks below blank out the URLs and
            // names of a disabled group together, so the two lists stay aligned.
            string A_save = Save_filename(A_html, ("A" + usr.half_filename("产品")));
            string B_htmla = B_zhanshi(shtml, url);
            string B_html = jpg_to_url(B_htmla);
            string B_save = Save_filename(B_html, ("B" + usr.half_filename("展示")));
            string oldtext = shtml;
            string C_htmla = miaoshu_html(oldtext);
            string C_htmlb = cheackneirong(C_htmla, url);
            string C_html = jpg_to_url(C_htmlb);
            string C_save = Save_filename(C_html, ("C" + usr.half_filename("描述")));
            if (!usr.pic_bool("A"))
            {
                A_html = "";
                A_save = "";
            }
            if (!usr.pic_bool("B"))
            {
                B_html = "";
                B_save = "";
            }
            if (!usr.pic_bool("C"))
            {
                C_html = "";
                C_save = "";
            }
            // The groups are joined in the fixed order A, B, C, with one newline between them, so
            // a disabled group leaves an empty line in both lists at the same place.
            string Data_ddr_mUll = A_html + Environment.NewLine + B_html + Environment.NewLine + C_html;
            string Data_name_mUll = A_save + Environment.NewLine + B_save + Environment.NewLine + C_save;
            Data_ddr_mUll = Fuc.qu_tou_wei(Data_ddr_mUll, Environment.NewLine);
            Data_name_mUll = Fuc.qu_tou_wei(Data_name_mUll, Environment.NewLine);
            // The single & evaluates every pic_bool call, not just until the first false. The
            // detail page is written only when groups A and C are enabled, the user state is "ok",
            // the run is not a check, and FUC_yanshi_ing reports false.
            if (usr.pic_bool("C") & usr.pic_bool("A") & usr.userstate == "ok" & sttype != "nr_check")
            {
                if (!Fuc.FUC_yanshi_ing())
                {
                    System.IO.File.WriteAllText(pub.path_df + "Dtail.html", Fuc.Imgshow(Data_ddr_mUll), System.Text.Encoding.GetEncoding("utf-8"));
                }
            }
            try
            {
                // Any exception from either split sets the result to false, but the lists that
                // were assigned before it stay set.
                pub.fie_ddr = Regex.Split(Data_ddr_mUll, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(Data_name_mUll, Environment.NewLine, RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    nr_R = false;
                }
                else
                {
                    nr_R = true;
                }
            }
            catch
            {
                nr_R = false;
            }
            // The "(1" prefix makes any real match land at index 2 or later, so only a list with
            // no "http" at all, which gives -1, returns false.
            if (("(1" + Data_ddr_mUll).IndexOf("http") < 1)
            {
                return false;
            }
            return nr_R;
        }

        /// <summary>
        /// Returns "" unless one of two CDN markers appears after the first character. Otherwise it
        /// returns the input plus every matched list block that contains this URL's item id, the
        /// second CDN host and "jpg".
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string htmltext = "";
            string otmltext = ailibaba_html;
            // With neither "jpg" nor the first CDN marker present, the input is discarded, and
            // later appends start from an empty string.
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {
                htmltext = "";
                otmltext = "";
            }
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                // The greedy (.|\n)* runs to the last "</ul>", so a page normally gives one match
                // spanning from its first "<ul" to its last "</ul>".
                string pattern = @"<ul(.|\n)*(</ul>)+?";
                MatchCollection mc = Regex.Matches(ailibaba_html, pattern, RegexOptions.IgnoreCase);
                if (mc.Count > 0)
                {
                    for (int i = 0; i < mc.Count; i++)
                    {
                        // When get_itemid returns "", IndexOf("") is 0, which fails the > 0 test,
                        // so no block is appended.
                        if (mc[i].Value.IndexOf(get_itemid(url)) > 0)
                        {
                            if (mc[i].Value.IndexOf("c.aliimg.com") > 0)
                            {
                                if (mc[i].Value.IndexOf("jpg") > 0)
                                {
                                    otmltext = otmltext + mc[i]?.ToString();
                                }
                            }
                        }
                    }
                }
                htmltext = otmltext + htmltext;
            }
            return htmltext;
        }

        public string B_zhanshi(string shtml, string url)
        {
            // The start markers are cut in order, each one narrowing the text after its first
            // match, and a missing marker is skipped. The replacements then rewrite the 100x100
            // size tokens in the thumbnail URLs.
            string shtmlnr = tiqu(shtml, "<!-- 小图 竖排  -->{tld}bimgContainer{tld}bimgBlockMaskWarp{tld}div class=\"simg-list\">", "<div class=\"bimg\">{tld}<script{tld}simgRight{tld}.jpg/top-thai").Replace("100x100s", "0x0s").Replace("/100x100/", "/");
            return shtmlnr;
        }

        /// <summary>
        /// Cuts text between markers. Each "{tld}"-separated start marker, in order, drops
        /// everything through its first occurrence, and each end marker, in order, drops everything
        /// from its first occurrence. For "a&lt;title&gt;Hi&lt;/title&gt;b" with start
        /// "&lt;title&gt;{tld}" and end "&lt;/title&gt;{tld}", the start step gives
        /// "Hi&lt;/title&gt;b" and the end step gives "Hi".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] arr;
            arr = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] != "")
                {
                    int firststop = arr[i].Length;
                    int firststop2 = shtml.IndexOf(arr[i]);
                    // A missing start marker gives offset 0, so the text is kept whole. The two
                    // other branches are the same: skip past the marker.
                    if (firststop2 < 0)
                    {
                        firststop2 = 0;
                    }
                    else if (firststop2 == 0)
                    {
                        firststop2 = firststop2 + firststop;
                    }
                    else
                    {
                        firststop2 = firststop2 + firststop;
                    }
                    int shtml_length = shtml.Length;
                    // A marker that sits at the very end leaves nothing after it, so the text is
                    // not cut.
                    if (shtml_length - firststop2 > 0)
                    {
                        shtml = shtml.Substring(firststop2, shtml_length - firststop2);
                    }
                }
            }
            arr = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] != "")
                {
                    int firststop = arr[i].Length;
                    int firststop2 = 0;
                    firststop = shtml.IndexOf(arr[i]);
                    // An end marker at index 0 or not found (-1) leaves the text unchanged. Only a
                    // match after the first character truncates it.
                    if (firststop - firststop2 > 0)
                    {
                        shtml = shtml.Substring(0, firststop - firststop2);
                    }
                }
            }
            return shtml;
        }

        /// <summary>
        /// Returns "" only for empty input or an empty extraction. When no marker matches, tiqu
        /// passes the whole page through.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            if (shtml == "")
            {
                return "";
            }
            string shtmlnr = shtml;
            shtmlnr = tiqu(shtml, "<div class=\"key-info-line color-wrap\">{tld}js-attribute-wrap{tld}hiddenBuy_1{tld}key-info-ri clearfix j-options j-sku-options", "colorattr-list{tld}select-moreattr{tld}prominfooldprice");
            // The second pass narrows the first result again with the same start markers and a
            // longer list of end markers, so the earliest one found wins.
            shtmlnr = tiqu(shtmlnr, "js-attribute-wrap{tld}hiddenBuy_1", "colorattr-list{tld}select-moreattr{tld}prominfooldprice{tld}<li class=\"visa\"></li>{tld}<li class=\"visa\">{tld}<!-- 此处加榜单入口 -->");
            if (shtmlnr == "")
            {
                return "";
            }
            return shtmlnr;
        }

        /// <summary>
        /// Gets the description HTML either by downloading the page named in a script assignment or
        /// by cutting a marked region from the given page. If neither marker follows the first
        /// character, it returns "".
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string htmltext = "";
            if (newtext.IndexOf("window.runParams.descUrl=\"") > 0)
            {
                // The end markers cut at the first ";" and then at the first quote. Given
                // descUrl="//x/d"; the result is //x/d, which is fetched with GetHttpWebRequest.
                string s_url = tiqu(newtext, "window.runParams.descUrl=\"{tld}", ";{tld}\"");
                htmltext = pub.GetHttpWebRequest(s_url);
            }
            else
            {
                if (newtext.IndexOf("描述") > 0)
                {
                    htmltext = tiqu(newtext, "<!-- 详描 -->{tld}<!-- 产品描述 -->{tld}<!-- right 描述等区域-->{tld}>Item Description</li", " en描述区{tld}Customer Reviews{tle}/flag/{tld}");
                }
            }
            return htmltext;
        }

        /// <summary>
        /// Returns the text on a single line with every anchor element removed, so image links
        /// inside anchors are dropped before jpg_to_url scans it.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            string pattern = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string itemid = get_itemid(url);
            // Replacing NUL, CR and LF with spaces first keeps anchors that span lines matchable
            // by the pattern.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            // The lazy ([\s\S]+?) stops each match at its own "</a>". Replace then removes every
            // identical copy of that anchor at once.
            MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
            for (int i = 0; i < mc.Count; i++)
            {
                newtext = newtext.Replace(mc[i].Value, "");
            }
            return newtext;
        }

        /// <summary>
        /// The match is not anchored, so true means a URL-like run appears anywhere in the input.
        /// </summary>
        public bool Validatedata(string input)
        {
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }

        /// <summary>
        /// Takes the value after "?id=", or after "&amp;id=" if the first form is absent or at
        /// position 0, up to the next "&amp;". With no id marker the result is "&amp;".
        /// </summary>
        public string get_itemid(string url)
        {
            string itemid = null;
            int itemid_p;
            int itemid_p1;
            // Product-path URLs are rewritten to the ?id= form first. In
            // "…/product/name/123456.html", "name/" becomes "?id=", and the regex ".htm" turns
            // "123456.html" into "123456&&&&l", so the id is "123456".
            if (url.IndexOf("dhgate.com/product/") > 0 && url.IndexOf(".html") > 0)
            {
                string[] s2 = Regex.Split(url, "dhgate.com/product/", RegexOptions.IgnoreCase);
                int s2i = url.IndexOf("/");
                url = url.Replace(s2[1].Substring(0, s2[1].IndexOf("/")) + "/", "?id=");
                url = Regex.Replace(url, ".htm", "&&&&", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            itemid_p = 0;
            itemid_p = url.IndexOf("?id=");
            if (itemid_p <= 0)
            {
                itemid_p = url.IndexOf("&id=");
            }
            if (itemid_p > 0)
            {
                itemid = url.Substring(itemid_p + 4, url.Length - itemid_p - 4);
            }
            // Appending "&" guarantees the cut below finds a terminator. A null id plus "&" is
            // just "&".
            itemid += "&";
            itemid_p1 = itemid.IndexOf("&");
            // An id of one character, such as "5&", has its "&" at index 1 and is not cut here.
            // The tiqu call below trims it to "5".
            if (itemid_p1 > 1)
            {
                itemid = itemid.Substring(0, itemid_p1);
            }
            itemid = tiqu(itemid, "", "&");
            return itemid;
        }

        /// <summary>
        /// Builds and creates the folder path_df\label_itemid\ for a product. Doubled backslashes
        /// are collapsed twice, and the path is returned even if creat_path throws.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string path_ = null;
            string itemid = get_itemid(url);
            string path_df1 = null;
            path_ = get_baselink(url);
            path_df1 = path_df + "\\" + path_ + "_" + itemid + "\\";
            path_df1 = path_df1.Replace("\\\\", "\\");
            path_df1 = path_df1.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(path_df1);
            }
            catch
            {
            }
            return path_df1;
        }

        public string get_baselink(string url)
        {
            string path_ = null;
            int path_p = 0;
            if (url.IndexOf("dhgate.com") >= 0)
            {
                path_ = "Dhgate";
            }
            else if (url.IndexOf("item.taobao.com") >= 0)
            {
                path_ = "TaoBao";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                path_ = "Tmall";
            }
            else
            {
                path_ = url;
                path_p = path_.IndexOf("?");
                if (path_p < 1)
                {
                    path_p = path_.IndexOf("#");
                }
                if (path_p < 1)
                {
                    path_p = path_.IndexOf("&");
                }
                if (path_p > 0)
                {
                    path_ = path_.Substring(0, path_p);
                }
                if ((path_ + "11111111111").Substring(0, 7) == "http://")
                {
                    path_ = path_.Substring(7, path_.Length - 7);
                }
            }
            path_ = path_.Replace(":", "_");
            // An empty label falls back to "test" so the folder name is never blank.
            if (path_ == "")
            {
                path_ = "test";
            }
            path_ = path_.Replace("?", "§");
            path_ = path_.Replace("*", "♥");
            path_ = path_.Replace("#", "");
            path_ = path_.Replace("/", "_");
            path_ = path_.Replace(".", "_");
            path_ = path_.Replace("/", "_");
            // "=" and "&" are spelled out as "den" and "lian", and "?" and "*" become "§" and "♥",
            // so query-like text stays readable in a folder name.
            path_ = path_.Replace("=", "den");
            path_ = path_.Replace("&", "lian");
            path_ = path_.Replace("\\", "_");
            path_ = path_.Replace("\"", "_");
            path_ = path_.Replace("<", "_");
            path_ = path_.Replace(">", "_");
            path_ = path_.Replace("|", "_");
            // Only the last 50 characters are kept, which preserves the most specific part of the
            // label.
            if (path_.Length > 50)
            {
                path_ = path_.Substring(path_.Length - 50, 50);
            }
            return path_;
        }

        public string jpgtofilename(string newtext)
        {
            string jpg = "";
            string htmltext = "";
            foreach (string s in Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                jpg = s;
                if (jpg != "")
                {
                    string[] s1 = Regex.Split(jpg, "/", RegexOptions.IgnoreCase);
                    for (int k = 0; k < s1.Length; k++)
                    {
                        // Takes the first path segment with a "?" after its first character,
                        // otherwise the last segment.
                        if (s1[k].IndexOf("?") > 0 | s1[k].IndexOf("?") > 0 | k == s1.Length - 1)
                        {
                            jpg = s1[k];
                            break;
                        }
                    }
                    jpg = jpg.Replace("/", "?");
                    jpg = jpg.Replace("(", "?");
                    jpg = jpg.Replace(")", "?");
                    if (jpg == "?")
                    {
                        jpg = "_.jpg";
                    }
                    if (jpg.IndexOf("?") > 0)
                    {
                        jpg = jpg.Substring(0, jpg.IndexOf("?"));
                    }
                }
                if (jpg != "")
                {
                    htmltext = htmltext + jpg + Environment.NewLine;
                }
            }
            return htmltext;
        }

        /// <summary>
        /// Parses option list items with 50x50 thumbnails into lines of
        /// "url{ok123}keyword{ok123}{ok1234}.jpg", the form that Save_filename splits. Input
        /// shorter than 20 characters gives "".
        /// </summary>
        public string jpg_to_url_forzhutu(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string url_a = "";
            if (newtext.IndexOf("src=\"") > 0 && newtext.IndexOf("</li>") > 0)
            {
                string[] newtext_li = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int ss = 0; ss < newtext_li.Length; ss++)
                {
                    if (newtext_li[ss].IndexOf("50x50.jpg") > 0)
                    {
                        // A keyword of "as the picture" is cleared, so those options get a
                        // numbered name with no keyword.
                        string keywords = tiqu(newtext_li[ss], "sku-value{tld}title=\"", "\"");
                        if (keywords == "as the picture")
                        {
                            keywords = "";
                        }
                        string url1;
                        url1 = tiqu(newtext_li[ss], "src=\"{tld}", "\"{tld}");
                        // tiqu returns its input unchanged when the src marker is absent, so
                        // equality means there is no image address in this item.
                        if (url1 == newtext_li[ss])
                        {
                            url1 = "";
                        }
                        url1 = url1.Replace("&atilde;", "%C3%A3");
                        url1 = url1.Replace("&ccedil;", "a%C3%A7");
                        // Removing the "_50x50.jpg" suffix turns the thumbnail address into the
                        // full image address.
                        url1 = url1.Replace(".jpg_50x50.jpg", ".jpg");
                        if (url1.IndexOf("jpg") > 0)
                        {
                            url_a = url_a + url1 + "{ok123}" + flieformat(keywords) + "{ok123}{ok1234}.jpg" + Environment.NewLine;
                        }
                    }
                }
            }
            A0daohang fc = new A0daohang();
            // Passes the list through qutouwei with newline as both arguments before returning it.
            url_a = fc.qutouwei(url_a, Environment.NewLine, Environment.NewLine);
            return url_a;
        }

        /// <summary>
        /// Extracts image URLs from HTML or plain text as a newline list with duplicates by image
        /// name removed. It returns "" for text shorter than 20 characters after preparation, or
        /// text whose first "http" is at the very start.
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            // Turning newlines and ")" into quotes, plus the appended quotes, gives every URL a
            // closing quote, so the lazy pattern below always has a terminator.
            newtext = newtext.Replace(Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            newtext = newtext.Replace(".thumb/", ".0x0/");
            newtext = newtext.Replace(")", "\"") + "\"";
            if (newtext.Length < 20)
            {
                return "";
            }
            string url_a = "";
            if (newtext.IndexOf("http") > 0)
            {
                // Each match runs from "http" to the first quote, apostrophe, caret or whitespace,
                // and that terminator is dropped below by trimming one character.
                string pattern = "http(.*?)['\"^\\s]";
                MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
                for (int i = 0; i < mc.Count; i++)
                {
                    string kk = mc[i].Value.ToLower();
                    // Matches are kept only if an image extension appears after position 0. The
                    // check is on a lower-cased copy, so ".JPG" also qualifies.
                    if ((kk.IndexOf(".jpg") > 0 || kk.IndexOf(".gif") > 0 || kk.IndexOf(".tif") > 0 || kk.IndexOf(".png") > 0 || kk.IndexOf(".bmp") > 0 || kk.IndexOf(".jpeg") > 0))
                    {
                        int mclength = mc[i].Value.Length;
                        mclength -= 1;
                        string uals = mc[i].Value.Substring(0, mclength);
                        if (mclength > 5)
                        {
                            uals = uals.Replace(".jpg_400x400.", ".");
                            string S_jpg = jpgtofilename(uals);
                            if (uals.IndexOf("{ok123}") > 0)
                            {
                                string[] ss = Regex.Split(uals, "{ok123}", RegexOptions.IgnoreCase);
                                uals = ss[0];
                            }
                            // The line added is whatever pdurl returns for the accumulated list
                            // and the raw match. Results of 16 characters or fewer are discarded.
                            uals = loadfile.pdurl(url_a, mc[i].Value);
                            if (uals.Length > 16)
                            {
                                url_a = url_a + uals + Environment.NewLine;
                            }
                        }
                    }
                }
            }
            if (url_a != null)
            {
                string url_b = "";
                string url_c = "";
                string[] s = Regex.Split(url_a, Environment.NewLine, RegexOptions.IgnoreCase);
                for (int i = 0; i < s.Length; i++)
                {
                    // An IndexOf of 7 or more means ".jpg" sits inside a real URL. The key is then
                    // the URL through ".jpg", or its last "/"- or "-"-separated piece when that
                    // piece is longer than 25 characters.
                    int url_b_0 = s[i].IndexOf(".jpg") + 4;
                    if (url_b_0 > 10)
                    {
                        string url_d = s[i].Substring(0, url_b_0);
                        string[] s2 = Regex.Split(url_d.Replace("-", "/"), "/", RegexOptions.IgnoreCase);
                        if (s2[s2.Length - 1].Length > 25)
                        {
                            url_d = s2[s2.Length - 1];
                        }
                        // A line is kept only if its key does not appear after position 0 in the
                        // text of lines already kept. Lines without such a ".jpg" are always kept.
                        if ((url_b ?? "").IndexOf(url_d) <= 0)
                        {
                            url_c = url_c + Environment.NewLine + s[i];
                            url_b = url_b + s[i];
                        }
                    }
                    else
                    {
                        url_c = url_c + Environment.NewLine + s[i];
                        url_b = url_b + s[i];
                    }
                }
                if (url_c != "")
                {
                    url_a = url_c;
                }
                url_a = url_a.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (url_a != null)
                {
                    url_a = url_a.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    url_a = url_a.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    // The kept lines start with a newline. The same sentinel passes used in
                    // JPG_Save_filename remove it, along with any trailing newlines.
                    url_a = (url_a + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    url_a = (url_a + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    url_a = (url_a + "{end}").Replace("{end}", "");
                    url_a = ("{str}" + url_a).Replace("{str}" + Environment.NewLine, "{str}");
                    url_a = ("{str}" + url_a).Replace("{str}" + Environment.NewLine, "{str}");
                    url_a = url_a.Replace("{str}", "");
                }
            }
            return url_a;
        }
    }
}
