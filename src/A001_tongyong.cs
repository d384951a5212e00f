/*
 * Turns a fetched product page into saved output. samlldh picks a routine by its type string:
 * title, price, item id, base link, row lookup, or the full content run in nr. nr sets the output
 * folder in pub.path_df. It then pulls main pictures (A), display pictures and video links (B),
 * and description HTML and pictures (C) through A0Fc.source_ku rules. Finally it publishes
 * matching URL and filename arrays in pub.fie_ddr and pub.fie_name and writes title, description
 * and optional image-page files. Text work goes to a new A0Fc per call, and shared state lives in
 * the static pub, usr and loadhtml members.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace allanor
{
    /// <summary>
    /// Has no fields, so every call depends only on its arguments and the static pub, usr and
    /// loadhtml state.
    /// </summary>
    class A001_tongyong
    {
        /// <summary>
        /// Dispatches on sttype, passing the page HTML, URL and rule row to the matching routine,
        /// and returns that routine's string result.
        /// </summary>
        public string samlldh(string strHTML, string url, int shis_row, string sttype)
        {
            int m_row = shis_row;


            string newtext = "";
            // The non-short-circuit `|` still evaluates both comparisons. "nr" runs the full
            // content extraction and "nr_check" skips it. Both return "True" whatever nr reports,
            // because nr's boolean is only turned into text and discarded.
            if (sttype == "nr" | sttype == "nr_check")
            {
                if (sttype == "nr")
                {
                    newtext = nr(strHTML, url, shis_row, sttype).ToString();
                }
                return "True";

            }
            // Login handling goes straight to A0Fc.source_ku with the "login" rule, passing the
            // URL as both source text and address.
            if (sttype == "need_login")
            {
                A0Fc txtdd = new A0Fc();
                return txtdd.source_ku(url, url, shis_row, "login", loadhtml.suport_from_text);

            }
            // Only one of the branches below runs. An sttype matching none of them leaves newtext
            // as "" and that is returned.
            if (sttype == "link_check")
            {
                newtext = link_check(url);
            }
            else if (sttype == "http_title")
            {
                // Appending and then removing "#39;" strips every "#39;" in the page before the
                // title is extracted, e.g. "Tom&#39;s" becomes "Tom&s".
                newtext = strHTML + "#39;";
                newtext = newtext.Replace("#39;", "");
                newtext = http_title(newtext);
            }
            else if (sttype == "http_price")
            {
                newtext = http_price(strHTML, url);
            }

            else if (sttype == "get_itemid")
            {
                // m_row is the same value as shis_row, passed on as the rule row for the item-id
                // lookup.
                newtext = get_itemid(url, m_row);
            }

            else if (sttype == "get_baselink")
            {
                newtext = get_baselink(url, m_row);
            }
            else if (sttype == "url_bool")
            {
                newtext = url_bool(url);
            }
            return newtext;
        }

        /// <summary>
        /// Returns A0Fc.source_row's integer as text, trying the lookup several times depending on
        /// user name, executable path and whether loadhtml.suport_from_text exists.
        /// </summary>
        public string url_bool(string url)
        {
            A0Fc txt = new A0Fc();

            int str_int = 0;

            // The first attempt's exception is swallowed, so a failure here only moves on to the
            // checks below.
            try
            {
                str_int = txt.source_row(url, loadhtml.suport_from_text);
                return str_int.ToString();
            }
            catch { }

            // With `|` both tests run. If the user name lacks "子" or the executable path lacks
            // "UCPassValue", the lookup is retried with nothing to catch a second exception.
            if (usr.username.IndexOf("子") < 0 | System.Windows.Forms.Application.ExecutablePath.IndexOf("UCPassValue") < 0)
            {
                str_int = txt.source_row(url, loadhtml.suport_from_text);
                return str_int.ToString();
            }


            // With a null table, the inner `|` still reads Rows.Count, which throws a
            // NullReferenceException. The catch then returns "10000".
            if (loadhtml.suport_from_text == null)
            {
                try
                {
                    if (loadhtml.suport_from_text == null | loadhtml.suport_from_text.Rows.Count < 1)
                    { }
                }
                catch
                {
                    str_int = 10000;
                    return str_int.ToString();
                }
            }

            {
                // Reached when the table is not null, so the lookup is attempted one last time
                // without a catch.
                str_int = txt.source_row(url, loadhtml.suport_from_text);
                return str_int.ToString();
            }

        }

        public string link_check(string url)
        {
            return "flase";
        }

        /// <summary>
        /// Fetches the URL's body through pub.GetHttpWebRequest_aotu, asking for UTF-8 decoding.
        /// </summary>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>
        /// Narrows the page text step by step, and each tiqu call works on the previous call's
        /// result. The start and end markers, including "{tld}", are interpreted by A0Fc.tiqu, so
        /// adding or reordering a step changes every later cut.
        /// </summary>
        public string http_title(string chtext)
        {
            string str_title = tiqu(chtext, "", "{miaoshu_html}");
            str_title = tiqu(str_title, "", "</title>{tld}</TITLE>");
            str_title = tiqu(str_title, "", @"<\TITLE>");
            str_title = tiqu(str_title, "<title>{tld}<TITLE>", "</title>{tld}");
            str_title = tiqu(str_title, "<title{tld}<TITLE", "</title>{tld}");

            str_title = tiqu(str_title, "", "{tld}</table>{tld}</div></span> ");

            str_title = tiqu(str_title, ">{tld}", "{tld}");
            return str_title;
        }

        /// <summary>
        /// Builds a price string headed by "USD". For example, an extracted "19.99" gives
        /// "USD19.99".
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string str_title = "USD";
            string price = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");
            string str_line = str_title + price;
            // A result longer than 60 characters means the first extraction caught too much. A
            // second extraction between "&yen; " and other markers is used instead, and it carries
            // no "USD" prefix.
            if (str_line.Length > 60)
            {
                str_line = tiqu(chtext, "&yen; ", "</div>{tld}\"{tld}<");
            }
            else
            {
                str_line = str_line == null ? "" : str_line;

            }
            // If the fallback is still over 60 characters, "..." is returned so callers never get
            // a long fragment as a price.
            if (str_line.Length > 60)
            {
                str_line = "...";
            }
            return str_line;
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc txt = new A0Fc();
            return txt.JPG_Save_filename(ailibaba_html);
        }

        /// <summary>
        /// Every "#" in the input becomes "?" before the name is built by A0Fc.Save_filename.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc txt = new A0Fc();
            return txt.Save_filename(ailibaba_html, Zdy_title);
        }

        public void swte(string shtml, string name)
        {
            A0Fc txt = new A0Fc();
            txt.swte(shtml, name);
        }



        /// <summary>
        /// Collects video links ending in .mpg, .mp4 or .flv from the HTML, one per line, with no
        /// leading or trailing line break. Input under 20 characters returns "".
        /// </summary>
        public string B_shipin_to_url(string shtml, string url)
        {

            string str_nr = shtml;

            A0Fc txt = new A0Fc();

            if (str_nr.Length < 20) return "";

            string str_line = "";
            // Each ")" gets a quote in front, so a URL inside something like url(...) ends at a
            // character the regex below treats as a stopper.
            str_nr = str_nr.Replace(")", "\")");
            // Prefixing "1" makes IndexOf return more than 0 whenever "http" occurs anywhere,
            // including at the very start of str_nr.
            if (("1" + str_nr).IndexOf("http") > 0)
            {
                // The pattern reads http(.*?)['\"^\s^<]. It lazily matches from "http" up to the
                // first apostrophe, quote, caret, whitespace or '<', and the stopper itself is
                // part of the match.
                string http_html = @"http(.*?)['\" + "\"" + "^" + @"\s^<]";
                // Semicolons become a quote plus line break, so they also end a URL match.
                str_nr = str_nr.Replace(";", "\"" + Environment.NewLine);
                str_nr = str_nr.Replace(";", "\"" + Environment.NewLine);
                str_nr = str_nr.Replace(";", "\"" + Environment.NewLine);
                MatchCollection pro = Regex.Matches(str_nr, http_html, RegexOptions.IgnoreCase);

                for (int ai = 0; ai < pro.Count; ai++)
                {
                    string url_html = pro[ai].Value.ToLower();

                    if (url_html.IndexOf(".mpg") > 0 || url_html.IndexOf(".mp4") > 0 || url_html.IndexOf(".flv") > 0)
                    {
                        int url_html_row = pro[ai].Value.Length;
                        url_html_row = url_html_row - 1;
                        string url_html_str = pro[ai].Value.Substring(0, url_html_row);

                        if (url_html_str.Length > 10)
                        {
                            str_line = str_line + url_html_str + Environment.NewLine;
                        }
                    }
                }
            }
            if (str_line != null)
            {
                // Collapses blank lines and relabels lines ending ".swf" as ".mp4".
                str_line = str_line.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                str_line = str_line.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);

                if (str_line != null)
                {
                    str_line = str_line.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    str_line = str_line.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    // The "{end}" marker strips up to two trailing line breaks, and the "{str}"
                    // marker below strips up to two leading ones. For example, "a\r\nb\r\n"
                    // becomes "a\r\nb".
                    str_line = (str_line + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    str_line = (str_line + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    str_line = (str_line + "{end}").Replace("{end}", "");
                    str_line = ("{str}" + str_line).Replace("{str}" + Environment.NewLine, "{str}");
                    str_line = ("{str}" + str_line).Replace("{str}" + Environment.NewLine, "{str}");
                    str_line = str_line.Replace("{str}", "");
                }
            }
            return str_line;
        }


        /// <summary>
        /// Turns a newline-separated URL list into a list of bare file names, one per line, each
        /// followed by a line break. Empty input lines are skipped.
        /// </summary>
        public string jpgtofilename(string newtext)
        {


            string sr_u = "";
            string fi_vv = "";

            foreach (string str_line in Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                sr_u = str_line;

                if (sr_u != "")
                {
                    string[] str_con = Regex.Split(sr_u, "/", RegexOptions.IgnoreCase);
                    for (int i = 0; i < str_con.Length; i++)
                    {
                        if (str_con[i].IndexOf("?") > 0 || str_con[i].IndexOf("?") > 0 || i == str_con.Length - 1)
                        {
                            sr_u = str_con[i];
                            break;
                        }
                    }

                    sr_u = sr_u.Replace("/", "?");
                    sr_u = sr_u.Replace("(", "?");
                    sr_u = sr_u.Replace(")", "?");
                    // A segment that was only "/", "(" or ")" turns into "?" and is replaced by
                    // the fallback name "_.jpg".
                    if (sr_u == "?")
                    {
                        sr_u = "_.jpg";
                    }

                    // Cuts at the first "?" past position 0, so "a.jpg?w=1" becomes "a.jpg". A "?"
                    // at position 0 is kept.
                    if (sr_u.IndexOf("?") > 0)
                    {
                        sr_u = sr_u.Substring(0, sr_u.IndexOf("?"));
                    }


                }



                if (sr_u != "")
                {
                    fi_vv = fi_vv + sr_u + Environment.NewLine;
                }


            }
            return fi_vv;
        }

        /// <summary>
        /// Runs the full extraction for one product page and returns false when the page is under
        /// 300 characters, a write fails, or no collected URL contains "http".
        /// </summary>
        public bool nr(string shtml, string url, int nr_row, string sttype)
        {


            string sturl5 = url;


            A0Fc txt = new A0Fc();
            bool nr_bool = true;

            // Cleared first, so callers see null arrays unless this run reaches the Regex.Split
            // calls below.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daohang = new A0daohang();
            string daohang_str = daohang.http_title(shtml, sturl5 + "&lk={ml}");
            string daohang_url = sturl5 + "&lk={ml}";
            // If the URL does not already carry the "&ttii={ti}" marker, a query with the page
            // title and "&end=0" is appended before the output folder is resolved.
            if (sturl5.IndexOf("&ttii={ti}") < 0)
            {
                daohang_url = sturl5 + "?&lk={ml}&ttii={ti}" + daohang_str + "&end=0";
            }
            // pub.path_df is the folder every file below is written to. It is set even when the
            // short-page check right after returns false.
            pub.path_df = daohang.load_path(loadfile.tulaodiset("0", "", ""), daohang_url);


            string ailibaba_source = shtml.ToString() == null ? "" : shtml.ToString();
            if (ailibaba_source.Length < 300) return false;

            string A_picture_content = txt.source_ku(ailibaba_source, url, nr_row, "A_zhutu", loadhtml.suport_from_text);
            string A_picture_url = jpg_to_url(A_picture_content, url);

            string atitle = "Title：" + http_title(shtml) + System.Environment.NewLine;

            atitle = atitle + "Link：" + tiqu(url, "", "{gt}{tld}&#");

            A_picture_url = Fuc.qu_tou_wei(A_picture_url, System.Environment.NewLine);

            // Main-picture names get an "A" prefix plus usr.half_filename("产品") and an underscore,
            // which keeps the groups apart in the output folder.
            string A_filename = Save_filename(A_picture_url, "A" + usr.half_filename("产品") + "_");

            string B_picture_content = txt.source_ku(shtml, sturl5, nr_row, "B_zhanshi", loadhtml.suport_from_text);
            string B_picture_url_gif = "";
            string B_picture_url = jpg_to_url(B_picture_content, sturl5);
            // Display-picture URLs go through A0Fc.passjava_shendu_url before their file names are
            // built. B_picture_url_gif holds those names, not URLs.
            B_picture_url = txt.passjava_shendu_url(Fuc.qu_tou_wei(B_picture_url, System.Environment.NewLine));
            B_picture_url_gif = Save_filename(B_picture_url, "B" + usr.half_filename("展示") + "_");




            string B_html_shi = txt.source_ku(shtml, sturl5, nr_row, "Bshipin_html", loadhtml.suport_from_text);
            string B_shipin_url = B_shipin_to_url(B_html_shi, sturl5);

            B_picture_url_gif = Fuc.qu_tou_wei(B_picture_url_gif, System.Environment.NewLine);
            string B_filename = Save_filename(B_shipin_url, "B_0" + usr.half_filename("展示") + "Vedio");


            string C_miaoshu_html = "";

            string shtml_miaoshu = shtml;

            C_miaoshu_html = miaoshu_html(shtml_miaoshu, url, sttype);

            // When the decoded description contains "{miaoshu_html}" after its start, text is cut
            // around that marker before the "Cmiaoshu_html" rule runs. Otherwise the rule sees the
            // whole decoded page.
            if (C_miaoshu_html.IndexOf("{miaoshu_html}") > 0)
            {
                C_miaoshu_html = txt.tiqu(C_miaoshu_html, "{miaoshu_html}", "");
                C_miaoshu_html = txt.source_ku(C_miaoshu_html, url, nr_row, "Cmiaoshu_html", loadhtml.suport_from_text);
            }
            else
            {

                C_miaoshu_html = txt.source_ku(C_miaoshu_html, url, nr_row, "Cmiaoshu_html", loadhtml.suport_from_text);
            }

            string C_picture_url = jpg_to_url(C_miaoshu_html, url);

            string C_html_needwrite = C_miaoshu_html;
            // Both a real "\n" and the two-character text "\\n" become platform line breaks before
            // A0Fc.passjava_shendu runs.
            C_html_needwrite = C_html_needwrite.Replace("\n", Environment.NewLine);
            C_html_needwrite = C_html_needwrite.Replace("\\n", Environment.NewLine);


            C_html_needwrite = txt.passjava_shendu(C_html_needwrite);

            // Adds "margin:0 auto;" at the front of every inline style attribute in the
            // description HTML.
            C_html_needwrite = C_html_needwrite.Replace("style=\"", "style=\"margin:0 auto;");

            string C_html_needwriteB = C_html_needwrite;

            C_html_needwrite = C_html_needwrite + "{t}" + C_picture_url;
            C_html_needwriteB = C_html_needwriteB + "{t}" + C_picture_url;






            string C_filename = Save_filename(C_picture_url, "C" + usr.half_filename("描述"));



            string allurl = "";

            allurl = allurl + "C_jpg:" + C_picture_url + System.Environment.NewLine;
            allurl = allurl + "C_fiename:" + C_filename + System.Environment.NewLine;
            allurl = allurl + "C_jpg图片源:" + C_miaoshu_html + System.Environment.NewLine;
            C_filename = C_filename.Replace("{new2}", "");


            C_html_needwrite = C_html_needwrite + "{t}" + C_filename;

            C_html_needwriteB = C_html_needwriteB + "{t}" + C_filename;



            // Groups the user has turned off are emptied. Their lines become blank but keep their
            // places in the combined lists below.
            if (usr.pic_bool("A") == false) { A_picture_url = ""; A_filename = ""; }
            if (usr.pic_bool("B") == false) { B_picture_url = ""; B_picture_url_gif = ""; }
            if (usr.pic_bool("C") == false) { C_picture_url = ""; C_filename = ""; }




            // URLs and file names follow the same order: A, B video, B pictures, a blank line,
            // then C. pub.fie_ddr[i] matches pub.fie_name[i] only while each pair of groups has
            // the same number of lines.
            string C_picture_url2 = A_picture_url
                + Environment.NewLine + B_shipin_url + Environment.NewLine + B_picture_url + Environment.NewLine + Environment.NewLine + C_picture_url;

            string C_picture_filename = A_filename + Environment.NewLine + B_filename + Environment.NewLine + B_picture_url_gif + Environment.NewLine + Environment.NewLine + C_filename;

            C_picture_url2 = Fuc.qu_tou_wei(C_picture_url2, System.Environment.NewLine);
            C_picture_filename = Fuc.qu_tou_wei(C_picture_filename, System.Environment.NewLine);


            try
            {
                pub.fie_ddr = Regex.Split(C_picture_url2, System.Environment.NewLine, RegexOptions.IgnoreCase);

                pub.fie_name = Regex.Split(C_picture_filename, System.Environment.NewLine, RegexOptions.IgnoreCase);



                // The description page is written only for an enabled C group with a picture list
                // over 20 characters and a user name that is non-empty and not "demo_account",
                // while Fuc.FUC_yanshi_ing is false.
                if (usr.pic_bool("C") & C_picture_url.Length > 20 & usr.username != null & usr.username != "" &
                    usr.username != "demo_account" & Fuc.FUC_yanshi_ing() == false)
                {
                      File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html_needwrite, pub.path_df), Encoding.GetEncoding("utf-8"));
                }


                // For URLs with "joom" after the third character, an HTML page of img tags for the
                // B pictures is also saved when it has more than 25 characters.
                if (url.IndexOf("joom") > 2 && imgurl(B_picture_url).Length > 25)
                {
                    File.WriteAllText(pub.path_df + "打开后另存为网页_图片会自动存到对应目录下.html", imgurl(B_picture_url), Encoding.GetEncoding("utf-8"));
                }



                // The title and link file is written on every run that reaches this point. Any
                // exception in this block makes the method return false.
                File.WriteAllText(pub.path_df + "@title.txt", atitle, Encoding.GetEncoding("utf-8"));



                if (pub.fie_ddr.Length < 1)
                {
                    nr_bool = false;
                }
                else
                {
                    nr_bool = true;
                }

            }
            catch
            {
                nr_bool = false;

            }



            // The "(1" prefix means IndexOf is below 1 only when "http" is absent. A run with no
            // web URL returns false even if every write worked.
            if (("(1" + C_picture_url2).IndexOf("http") < 1)
            {
                return false;
            }



            return nr_bool;
        }
        /// <summary>
        /// Wraps each line longer than 5 characters in an img tag and returns the tags inside a
        /// minimal HTML page, or "" when there are none.
        /// </summary>
        private string imgurl(string bb)
        {
            string myimgstr = "";
            // The extra line break makes sure the last URL is split off as a full line.
            string[] sendImgifno2 = Regex.Split(bb + System.Environment.NewLine, System.Environment.NewLine, RegexOptions.IgnoreCase);
            for (int jj2 = 0; jj2 < sendImgifno2.Length; jj2++)
            {
                if (sendImgifno2[jj2].Length > 5)
                {
                    myimgstr += "<img src=\"" + sendImgifno2[jj2] + "\"<br>" + Environment.NewLine;
                }
            }
            // A page wrapper is added only when at least one tag was produced, since a single tag
            // is already longer than 20 characters.
            if (myimgstr.Length > 20)
            {
                myimgstr = "<html><title>另存为网页，会自动存到对应目录下</title>" + Environment.NewLine + "<body>另存为网页，会自动存到对应目录下" + myimgstr + "</body></html>";
            }

            return myimgstr;
        }
        /// <summary>
        /// Decodes four HTML entities for the description. For "nr_check" it returns "", and nr
        /// then runs the rule on that empty text.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            if (sttype == "nr_check") return "";

            // "&amp;" is decoded first, so "&amp;lt;" ends up as "<" after the later steps.
            newtext = newtext.Replace("&amp;", "&");

            newtext = newtext.Replace("&quot;", "\"");

            newtext = newtext.Replace("&gt;", ">");

            newtext = newtext.Replace("&lt;", "<");

            return newtext;
        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc txt = new A0Fc();
            return txt.tihuan(C_html_needwrite, path);
        }

        /// <summary>
        /// Cuts the display-picture block out of the HTML after the marker comment, then rewrites
        /// image attributes into the form A0Fc.passjava expects. Replacements run in sequence, so
        /// each one sees the previous output.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {

            string str_nr = shtml;




            A0Fc txt = new A0Fc();

            str_nr = tiqu(str_nr, "<!--商品展示-->", "");

            str_nr = tiqu(str_nr, "<div class=\"zoomlists\">{tld}<span class=\"prev detail-d7\"></span>{tld}<div class=\"zoomlist-con\">{tld}<ul class=\"zoomlist-ul\">", "");
            str_nr = tiqu(str_nr, "", "<span class=\"next detail-d9\"></span>{tld}<input type=\"hidden\" id=\"Spu\" value=\"{tld}<div class=\"detail-marketable\">");
            str_nr = str_nr.Replace("src=\"http://", "class=\"");
            str_nr = str_nr.Replace(".jpg\" data-cloudzoom=", ".htm\"");
            str_nr = str_nr.Replace(".jpg\" data-cloudzoom=", ".htm\"");
            str_nr = str_nr.Replace("image: 'http://", "\" class");
            str_nr = str_nr.Replace(".jpg', zoomImage: '", "\"  src=\" ");

            str_nr = txt.passjava(str_nr);



            str_nr = str_nr.Replace("data-full-image-href=\"https:", "><img src=\"https:");
            str_nr = str_nr.Replace("data-large-image-href=\"https://", "\"why");

            str_nr = str_nr.Replace("data-large-image-href=\"https://", "\"why");

            return str_nr;
        }

        /// <summary>
        /// Passes shtml and its two markers to A0Fc.tiqu; every extraction in this class goes
        /// through it.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc txt = new A0Fc();
            return txt.tiqu(shtml, bfji, btji);
        }



        private string A_zhutu(string shtml, string url)
        {


            string A_picture_html = "";

            if (A_picture_html == "") return "";

            return A_picture_html;
        }
        public string get_itemid(string url, int g_row)
        {


            A0Fc txt = new A0Fc();
            string str_title = "";


            url = txt.source_ku(url, url, g_row, "get_itemid", loadhtml.suport_from_text);
            url = url.Replace("/item/", "?id=");
            // Every "?" becomes "&", so later searches for "?id=" only find ones added by the
            // "/p/" or "/product-" rewrites.
            url = url.Replace("?", "&");
            url = url + "&";

            if (url.IndexOf("?id=") < 1 & url.IndexOf("?id=") < 1)
            {
                url = url.Replace("/p/", "/t?id=");
            }

            if (url.IndexOf("?id=") < 1 & url.IndexOf("?id=") < 1)
            {
                url = url.Replace("/product-", "/t?id=");
            }

            if (url.IndexOf("?id=") < 1 & url.IndexOf("?id=") < 1)
            {
                url = url.Replace("/product-", "/t?id=");
            }


            url = url.Replace(".shtml", "&");
            url = url.Replace(".html", "&");
            url = url.Replace(".htm", "&");
            int item_num = 0;
            item_num = url.IndexOf("?id=");
            // If "?id=" is not found, the "&id=" form is tried. The id starts 4 characters after
            // whichever is found.
            if (item_num <= 0)
            {
                item_num = url.IndexOf("&id=");
            }
            if (item_num > 0)
            {
                str_title = url.Substring(item_num + 4, url.Length - item_num - 4);
                str_title = str_title.Replace("/", "&");
            }
            str_title = str_title + "&";
            int last_num = str_title.IndexOf("&");
            // The id is cut at its first "&" only when that "&" is past position 1. If no id was
            // found, str_title is "&", which goes to tiqu unchanged.
            if (last_num > 1)
            {
                str_title = str_title.Substring(0, last_num);
            }

            str_title = tiqu(str_title, "", "\"{tld}&{tld}\\");
            return str_title;
        }

        private string long150(string str)
        {
            A0Fc txt = new A0Fc();
            return txt.long150(str);
        }

        /// <summary>
        /// Asks A0Fc.base_mulu_fh for a folder path from path_df, the item id and the base link, so
        /// the rule lookups run twice.
        /// </summary>
        public string base_mulu(string path_df, string url, int b_row)
        {
            A0Fc txt = new A0Fc();
            return txt.base_mulu_fh(path_df, get_itemid(url, b_row), get_baselink(url, b_row));
        }
        /// <summary>
        /// Returns the text the "get_baselink" rule produces from the URL. When that text is empty,
        /// "test" is returned, and the character replacements leave it as it is.
        /// </summary>
        public string get_baselink(string url, int ge_row)
        {


            string str_title = "";
            A0Fc txt = new A0Fc();
            str_title = txt.source_ku(url, url, ge_row, "get_baselink", loadhtml.suport_from_text);
            if (str_title.Length > 0) return str_title;
            str_title = str_title.Replace(":", "_");

            if (str_title == "")
            {
                str_title = "test";
            }

            str_title = str_title.Replace("?", "§");
            str_title = str_title.Replace("*", "♥");
            str_title = str_title.Replace("#", "");
            str_title = str_title.Replace("/", "_");
            str_title = str_title.Replace(".", "_");
            str_title = str_title.Replace("/", "_");
            str_title = str_title.Replace("=", "den");
            str_title = str_title.Replace("&", "lian");
            str_title = str_title.Replace("\\", "_");
            str_title = str_title.Replace("\"", "_");

            str_title = str_title.Replace("<", "_");
            str_title = str_title.Replace(">", "_");
            str_title = str_title.Replace("|", "_");
            // Names over 50 characters keep their last 50.
            if (str_title.Length > 50)
            {
                str_title = str_title.Substring(str_title.Length - 50, 50);
            }
            return str_title;

        }

        /// <summary>
        /// Passes the HTML and base URL to A0Fc.jpg_to_url and returns its picture URL list.
        /// </summary>
        public string jpg_to_url(string newtext, string uusrl)
        {
            A0Fc txt = new A0Fc();
            return txt.jpg_to_url(newtext, uusrl);
        }


        /// <summary>
        /// Lists the links of anchor tags whose text contains both "http" and ".html", one per
        /// line.
        /// </summary>
        public string urllink_to_url(string newtext)
        {
            string contentss = newtext;
            string allurl = "";

            // At most 119 anchors are read, so the loop stops even if a removal leaves the content
            // unchanged. It also stops once "<a" is missing or only appears at position 0.
            for (int kk = 1; kk < 120; kk++)
            {
                if (contentss.IndexOf("<a") <= 0) break;

                string linkstr = tiqu(contentss, "<a", "</a>");
                // Every copy of the matched anchor text is removed, so the next pass finds a later
                // anchor.
                contentss = contentss.Replace("<a" + linkstr, "");
                if (linkstr.IndexOf("http") > 0 & linkstr.IndexOf(".html") > 0)
                {
                    string lll = tiqu(linkstr, "", ".html");
                    lll = tiqu(lll, "", ".html");

                    if (linkstr.IndexOf("http") > 0)
                    {
                        // The link is rebuilt as "http" plus what tiqu returns after "http", with
                        // ".html" put back on the end.
                        lll = "http" + tiqu(lll, "http", "") + ".html";
                        allurl = allurl + lll + System.Environment.NewLine;
                    }
                }
            }

            allurl = Fuc.qu_tou_wei(allurl, System.Environment.NewLine);

            return allurl;

        }

        public string pailiejpg(string newtext)
        {
            A0Fc txt = new A0Fc();
            return txt.pailiejpg(newtext);
        }
    }

}
