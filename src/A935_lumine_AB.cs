/*
 * Collects what one product page yields from its HTML and URL, under the fixed base label
 * "Lumine". samlldh picks a task by a type string: title, price, item id, base label, an HTTP
 * fetch through pub, or the full nr run. nr sets the shared pub.path_df, pub.fie_ddr and
 * pub.fie_name. It turns the page's display block into image and video URL lists, gets matching
 * save names through Save_filename, and writes @title.txt and, when allowed, miaoshu.html under
 * pub.path_df. The class has no fields; each wrapper makes a new A0Fc for its call.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using mshtml;
using CefSharp.WinForms;
using CefSharp;

namespace allanor
{
    /// <summary>
    /// No fields are declared, so one instance can serve any page and any sttype.
    /// </summary>
    class A935_lumine_AB
    {
        /// <summary>
        /// "nr" and "nr_check" both return nr's bool as the text "True" or "False". An sttype
        /// matching no branch yields an empty string.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string sreturn = ""; 
            if (sttype == "nr" || sttype == "nr_check")
            {
                sreturn = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string kui = strHTML;
                // Appending "#39;" and then removing every "#39;" leaves the input without any
                // "#39;" fragments, including the one added here. For example, "It&#39;s" becomes
                // "It&s".
                kui = kui + "#39;";
                kui = kui.Replace("#39;", "");
                sreturn = http_title(kui);
            }
            else if (sttype == "http_price")
            {
                sreturn = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                sreturn = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                sreturn = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                sreturn = GetHttp(url);
            }
            return sreturn;
        }

        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>
        /// The three tiqu calls are chained, each taking the previous result. The text is narrowed
        /// with the end markers "{miaoshu_html}" and "&lt;/title&gt;{tld}" before the last call
        /// with the "&lt;title&gt;{tld}" start marker.
        /// </summary>
        public string http_title(string chtext)
        {
            string title = chtext;
            title = tiqu(title, "", "{miaoshu_html}");
            title = tiqu(title, "", "</title>{tld}");
            title = tiqu(title, "<title>{tld}", "</title>{tld}");
            return title;
        }

        /// <summary>
        /// Returns "USD" plus the itemprop price when that totals at most 60 characters. Otherwise
        /// it tries the "&amp;yen; " pattern, whose result has no prefix, and returns "..." if that
        /// is also longer than 60. Example: an extracted "9.99" gives "USD9.99", 7 characters,
        /// which is returned.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string hhh = "USD";
            string getprice = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");
            string hj = hhh + getprice;
            if (hj.Length > 60)
            {
                hj = tiqu(chtext, "&yen; ", "</div>{tld}\"{tld}<");
            }
            else
            {
                hj = hj==null?"":hj;
            }
            if (hj.Length > 60)
            {
                hj = "...";
            }
            return hj;
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc a0 = new A0Fc();
            return a0.JPG_Save_filename(ailibaba_html);
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // '#' is turned into '?' before A0Fc builds the names, so both reach it as '?'.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc a0 = new A0Fc();
            return a0.Save_filename(ailibaba_html, Zdy_title);
        }

        public void swte(string shtml, string name)
        {
            A0Fc a0 = new A0Fc();
            a0.swte(shtml, name);
        }

        /// <summary>
        /// Finds .mpg, .mp4 and .flv links in an HTML fragment and returns them one per line,
        /// without a leading or trailing newline.
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            // Fragments shorter than 20 characters give an empty string straight away.
            if (newtext.Length < 20)
            {
                return "";
            }

            string returntext = "";
            // A double quote placed before each ')' ends a link written inside url(...) at a
            // character the pattern stops on.
            newtext = newtext.Replace(")", "\")");

            // Prefixing "1" pushes any hit to index 1 or beyond, so this only asks whether "http"
            // appears at all.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                //匹配HTML中的所有链接    
                string pattern = "http(.*?)['\"^\\s^<]";
                // Semicolons become a quote plus newline, so a match also stops there. The pattern
                // lazily takes "http" through the first apostrophe, double quote, caret,
                // whitespace or '<', with that character included.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                MatchCollection matches = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
                for (var i = 0; i < matches.Count; i++)
                {
                    string smssage = matches[i].Value.ToLower();
                    // Matching runs on a lowercase copy, so ".MP4" counts as well; the extension
                    // has to appear after the first character.
                    if (smssage.IndexOf(".mpg") > 0 || smssage.IndexOf(".mp4") > 0 || smssage.IndexOf(".flv") > 0)
                    {
                        int len;
                        len = matches[i].Value.Length;
                        len = len - 1;
                        //返回，不包括末尾的双引号、分号等
                        string urllink = matches[i].Value.Substring(0, len);
                        // Links of 10 characters or fewer after trimming are skipped.
                        if (urllink.Length > 10)
                        {
                            returntext = returntext + urllink + Environment.NewLine;
                        }
                    }
                }
            }

            if (returntext != null)
            {
                returntext = returntext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                returntext = returntext.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                if (returntext != null)
                {
                    returntext = returntext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    returntext = returntext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    // The {end} passes strip a newline just before the end and the {str} passes
                    // one just after the start, then all markers are erased. For example, NewLine
                    // "u1" NewLine yields "u1". Literal "{end}" or "{str}" text inside a link is
                    // erased as well.
                    returntext = (returntext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    returntext = (returntext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    returntext = (returntext + "{end}").Replace("{end}", "");
                    returntext = ("{str}" + returntext).Replace("{str}" + Environment.NewLine, "{str}");
                    returntext = ("{str}" + returntext).Replace("{str}" + Environment.NewLine, "{str}");
                    returntext = returntext.Replace("{str}", "");
                }
            }
            return returntext;
        }

        public string jpgtofilename(string newtext)
        {
            string word = "";

            string sretext = "";
            var wordall = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (var kkk in wordall)
            {
                word = kkk;
                if (word != "")
                {
                    string[] snewtext;
                    snewtext = System.Text.RegularExpressions.Regex.Split(word, "/", RegexOptions.IgnoreCase);
                    for (var i = 0; i < snewtext.Length; i++)
                    {
                        if (snewtext[i].IndexOf("?") > 0 || snewtext[i].IndexOf("?") > 0 || i == snewtext.Length - 1)
                        {
                            word = snewtext[i];
                            break;
                        }
                    }
                    //为了统统查看方便，所以将不合法字符改为问号
                    word = word.Replace("/", "?");
                    word = word.Replace("(", "?");
                    word = word.Replace(")", "?");
                    // A lone "?" would stay as "?" because the cut below needs a '?' above index
                    // 0, so it becomes "_.jpg".
                    if (word == "?")
                    {
                        word = "_.jpg";
                    }

                    // A '?' at index 0 is not treated as a cut point, so such a name is kept
                    // whole.
                    if (word.IndexOf("?") > 0)
                    {
                        word = word.Substring(0, word.IndexOf("?"));
                    }
                }
                if (word != "")
                {
                    sretext = sretext + word + Environment.NewLine;
                }
            }
            return sretext;
        }

        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc A0c = new A0Fc();
            bool nr = true;
            // Clearing the shared lists first means a run that throws before the split leaves them
            // null instead of holding the last page's data.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang d01 = new A0daohang();
            string uuiititle;
            uuiititle = d01.http_title(shtml, url + "&lk={ml}");
            string uuiiurl;
            uuiiurl = url + "&lk={ml}";
            // A url without "&ttii={ti}" gets "?&lk={ml}&ttii={ti}", the title and "&end=0"
            // appended before load_path; a url that has it only gets "&lk={ml}".
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                uuiiurl = url + "?&lk={ml}&ttii={ti}" + uuiititle + "&end=0";
            }
            // pub.path_df is joined directly with "miaoshu.html" and "@title.txt" later, with no
            // separator added between them.
            pub.path_df = d01.load_path(loadfile.tulaodiset("0", "", ""), uuiiurl);
            string s01 = "";
            //产品图片
            string aproductjpg = jpg_to_url(s01, url);
            // atext holds the @title.txt lines: "Title：" plus the page title, and "Link：" plus
            // tiqu's result for the url.
            string atext = "";
            //标题
            atext = "Title：" + http_title(shtml) + Environment.NewLine;
            //链接
            atext = atext + "Link：" + tiqu(url, "", "{gt}{tld}&#");
            aproductjpg = Fuc.qu_tou_wei(aproductjpg, Environment.NewLine);
            // The prefixes A, B, B_0…Vedio and C, given as Zdy_title, keep the name lists of the
            // four sections distinct.
            string fielproductjpg = Save_filename(aproductjpg, "A" + usr.half_filename("产品") + "_");

            // One cut of the display block serves both the display image list and the video list.
            string sZshanshitext = B_zhanshi(shtml, url);

            //展示图片
            string bzhanshijpg = "";
            string bzhanshijpg0 = "";
            bzhanshijpg0 = jpg_to_url(sZshanshitext, url);
            // Names are built from the list after qu_tou_wei and passjava_shendu_url, the same
            // list that goes into pub.fie_ddr.
            bzhanshijpg = A0c.passjava_shendu_url(Fuc.qu_tou_wei(bzhanshijpg0, Environment.NewLine));
            string fielbzhanshijpg = Save_filename(bzhanshijpg, "B" + usr.half_filename("展示") + "_");

            //展示视频
            string vzhanshishipin = sZshanshitext;
            string fieldzhanshishipin = shipin_to_url(vzhanshishipin);

            fielbzhanshijpg = Fuc.qu_tou_wei(fielbzhanshijpg, Environment.NewLine);
            string fielldzshdz = Save_filename(fieldzhanshishipin, "B_0" + usr.half_filename("展示") + "Vedio");

            //描述图片

            string aCmiaoshujpg = "";
            string aCmiaoshujpg0 = "";

            aCmiaoshujpg = jpg_to_url(aCmiaoshujpg0, url);

            // sssttt gets the layout that tihuan receives: description HTML, "{t}", URL list,
            // "{t}", name list. Real newlines and the two-character text \n are both turned into
            // Environment.NewLine, and "margin:0 auto;" is put at the start of every style
            // attribute.
            string sssttt = aCmiaoshujpg0;
            sssttt = sssttt.Replace("\n", Environment.NewLine);
            sssttt = sssttt.Replace("\\n", Environment.NewLine);
            sssttt = A0c.passjava_shendu(sssttt);
            sssttt = sssttt.Replace("style=\"", "style=\"margin:0 auto;");
            sssttt = sssttt + "{t}" + aCmiaoshujpg;

            string fielaCmiaoshujpg = Save_filename(aCmiaoshujpg, "C" + usr.half_filename("描述"));
            fielaCmiaoshujpg = fielaCmiaoshujpg.Replace("{new2}", "");
            sssttt = sssttt + "{t}" + fielaCmiaoshujpg;


            // These user switches empty both the URL list and the name list of a section, so the
            // two lists keep the same length once they are split.
            if (!usr.pic_bool("A"))
            {
                aproductjpg = "";
                fielproductjpg = "";
            }
            if (!usr.pic_bool("B"))
            {
                bzhanshijpg = "";
                fielbzhanshijpg = "";
            }
            if (!usr.pic_bool("C"))
            {
                aCmiaoshujpg = "";
                fielaCmiaoshujpg = "";
            }
            // Both strings follow one section order: product, video, display, a blank line,
            // description. Line i of pub.fie_ddr thus goes with line i of pub.fie_name when each
            // section's two lists have equal line counts.
            string f_ddr = aproductjpg + Environment.NewLine + fieldzhanshishipin + Environment.NewLine + bzhanshijpg + Environment.NewLine + Environment.NewLine + aCmiaoshujpg;
            string f_nmae = fielproductjpg + Environment.NewLine + fielldzshdz + Environment.NewLine + fielbzhanshijpg + Environment.NewLine + Environment.NewLine + fielaCmiaoshujpg;

            f_ddr = Fuc.qu_tou_wei(f_ddr, Environment.NewLine);
            f_nmae = Fuc.qu_tou_wei(f_nmae, Environment.NewLine);

            try
            {
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(f_ddr, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(f_nmae, Environment.NewLine, RegexOptions.IgnoreCase);

                // miaoshu.html is written only if section C is on, its URL list exceeds 20
                // characters and usr.username is non-empty and not "demouser". @title.txt is
                // written whenever this point is reached.
                bool tlitrue = usr.username != null && usr.username != "" && usr.username != "demouser";
                if (usr.pic_bool("C") && aCmiaoshujpg.Length > 20 && tlitrue)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(sssttt, pub.path_df), Encoding.GetEncoding("utf-8"));
                }
                File.WriteAllText(pub.path_df + "@title.txt", atext, Encoding.GetEncoding("utf-8"));
                if (pub.fie_ddr.Length < 1)
                {
                    nr = false;

                }
                else
                {
                    nr = true;
                }
            }
            catch
            {
                nr = false;
            }            
            // The two-character prefix puts any "http" at index 2 or higher, so this fires only
            // when f_ddr lacks "http" entirely, and false is returned even after successful
            // writes.
            if (("(1" + f_ddr).IndexOf("http") < 1)
            {
                return false;
            }
            return nr;
        }

        /// <summary>
        /// Cuts the detail block out with four chained tiqu calls and then decodes four HTML
        /// entities; "nr_check" gets an empty string.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
           if (sttype == "nr_check")
            {
                return "";
            }
            string nr = "";
            nr = newtext;
            nr = tiqu(nr, "<li class=\"pro_info_infoyes\">详细信息</li>", "");
            nr = tiqu(nr, "", "<div id=\"J_DcBottomRight\" class=\"J_DcAsyn tb-shop\"");
            nr = tiqu(nr, "<div class=\"pro_info_detail\">", "");
            nr = tiqu(nr, "", "div id=\"J_DcBottomRightWrap\"");
            // Decoding "&amp;" first means a double-encoded "&amp;gt;" ends as ">".
            nr = nr.Replace("&amp;", "&");
            nr = nr.Replace("&quot;", "\"");
            nr = nr.Replace("&gt;", ">");
            nr = nr.Replace("&lt;", "<");
            return nr;
        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc A0c = new A0Fc();
            return A0c.tihuan(C_html_needwrite, path);
        }

        public string B_zhanshi(string shtml, string url)
        {
            string atext = shtml;
            A0Fc A0c = new A0Fc();
            // Each call narrows the previous result: from view_pro_con_text, then the "lass="
            // mainContent marker as written, then contentNoOrder, ending at the itemModColorItem
            // divs.
            atext = tiqu(atext, "<div class=\"view_pro_con_text\">", "");
            atext = tiqu(atext, "lass=\"mainContent itemDetail\"", "");
            atext = tiqu(atext, "<div class=\"contentNoOrder\">", "");
            // The leading spaces are part of these marker strings, so a change in the page's
            // indentation changes what they can match.
            atext = tiqu(atext, "", " <div class=\"itemModColorItem\">");
            atext = tiqu(atext, "", "     <div class=\"itemModColorItemInner\">");



            // A '@' after an image extension gets a closing quote and a class start before it. For
            // example, a src of b.png@80h becomes b.png with a separate class="@80h", so the
            // suffix leaves the URL.
            atext = atext.Replace(".png@", ".png\"  class=\"@");
            atext = atext.Replace(".jpg@", ".jpg\"  class=\"@");
            atext = atext.Replace(".gif@", ".gif\"  class=\"@");
            atext = atext.Replace(".jpeg@", ".jpeg\"  class=\"@");
            atext = A0c.passjava(atext);
            atext = atext.Replace("data-full-image-href=\"https:", "><img src=\"https:");
            atext = atext.Replace("data-large-image-href=\"https://", "\"why");
            atext = atext.Replace("data-large-image-href=\"https://", "\"why");

            return atext;
        }

        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc A0c = new A0Fc();
            return A0c.tiqu(shtml, bfji, btji);
        }

        /// <summary>
        /// lei supplies the item id and ge the base label before A0Fc.tiqur is called.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc A0c = new A0Fc();
            return A0c.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }

        /// <summary>
        /// Takes the text from the pBigPic paragraph to the prodConTopInLiImg div, turns href into
        /// src, and breaks the imgorg and w450_450 pieces apart with extra quotes.
        /// </summary>
        private string A_zhutu(string shtml, string url)
        {
            //主图图片获取
            string ssdswshdsjpgalt = "";
            //获取主图
            ssdswshdsjpgalt = tiqu(shtml, "<p class=\"pBigPic\"", "");
            ssdswshdsjpgalt = tiqu(ssdswshdsjpgalt, "", "<div class=\"prodConTopInLiImg\">");
            ssdswshdsjpgalt = ssdswshdsjpgalt.Replace(" href=\"", " src=\"");                            //清理
            ssdswshdsjpgalt = ssdswshdsjpgalt.Replace("imgorg=\"http://", "\" css");                //清理http
            ssdswshdsjpgalt = ssdswshdsjpgalt.Replace("w450_450", "\" <\"class=");                 //清理
            if (ssdswshdsjpgalt == "")
            {
                return "";
            }
            return ssdswshdsjpgalt;
        }

        /// <summary>
        /// Gives the product id from a page url, cut at the first '&amp;' and passed through tiqu
        /// at the end.
        /// </summary>
        public string get_itemid(string url)
        {
            string item_id = "";
            // Since '?' becomes '&' before the "/t?id=" markers are added, "?id=" only ever comes
            // from them, and an original "?id=" query is caught by the "&id=" fallback. Example:
            // .../x?id=5&k=1 yields "5".
            url = url.Replace("?", "&");
            url = url + "&";
            // Known path forms are mapped to one query form. Example: .../item/889.html turns into
            // .../t?id=889&& and yields "889".
            url = url.Replace("/product/detail/", "/t?id=");
            url = url.Replace("/item/", "/t?id=");
            url = url.Replace("/product-", "/t?id=");
            url = url.Replace(".shtml", "&");
            url = url.Replace(".html", "&");
            url = url.Replace(".htm", "&");
            int i_idt = 0;
            i_idt = url.IndexOf("?id=");
            if (i_idt <= 0)
            {
                i_idt = url.IndexOf("&id=");
            }
            if (i_idt > 0)
            {
                // The part after the 4-character marker is kept, with '/' mapped to '&' so the cut
                // below also ends at a path separator.
                item_id = url.Substring(i_idt + 4, url.Length - i_idt - 4);
                item_id = item_id.Replace("/", "&");
            }
            // The appended '&' makes sure the IndexOf below always finds a cut point.
            item_id = item_id + "&";
            int nn_no = 0;
            nn_no = item_id.IndexOf("&");
            if (nn_no > 1)
            {
                item_id = item_id.Substring(0, nn_no);
            }
            item_id = tiqu(item_id, "", "\"{tld}&");
            return item_id;
        }

        private string long150(string str)
        {
            A0Fc A0c = new A0Fc();
            string sreturn = A0c.long150(str);

            return sreturn;
        }

        public string base_mulu(string path_df, string url)
        {
            A0Fc A0c = new A0Fc();
            string sreturn = A0c.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));

            return sreturn;
        }

        public string get_baselink(string url)
        {
            string sreturn = null;

            // The label is the constant "Lumine" for every url; base_mulu and tiqur pass it on to
            // A0Fc.
            sreturn = "Lumine";
            if ((sreturn.Length > 0))
            {
                return sreturn;
            }
            //剔除非法文件夹字符
            sreturn = sreturn.Replace(":", "_");

            if (sreturn == "")
            {
                sreturn = "test";
            }
            sreturn = sreturn.Replace("?", "§");
            sreturn = sreturn.Replace("*", "♥");
            sreturn = sreturn.Replace("#", "");
            sreturn = sreturn.Replace(@"/", "_");
            sreturn = sreturn.Replace(".", "_");
            sreturn = sreturn.Replace("/", "_");
            sreturn = sreturn.Replace("=", "den");
            sreturn = sreturn.Replace("&", "lian");
            sreturn = sreturn.Replace(@"\", "_");
            sreturn = sreturn.Replace(@"""", "_");
            sreturn = sreturn.Replace(@"<", "_");
            sreturn = sreturn.Replace(@">", "_");
            sreturn = sreturn.Replace(@"|", "_");
            if (sreturn.Length > 50)
            {
                sreturn = sreturn.Substring(sreturn.Length - 50, 50);
            }
            return sreturn;
        }

        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc A0c = new A0Fc();
            return A0c.jpg_to_url(newtext,uurl);
        }

        public string urllink_to_url(string newtext)
        {
            string snewtext = newtext;
            string hj = "";
            // Runs at most 119 passes and stops early when "<a" is absent or only found at index
            // 0.
            for (int zzz = 1; zzz < 120; zzz++)
            {
                if (snewtext.IndexOf("<a") <= 0)
                {
                    break;
                }

                string a3 = tiqu(snewtext, "<a", "</a>");                                   //提取
                // Deleting "<a" plus the extracted piece moves the next pass to a later anchor;
                // Replace deletes every identical copy in one go.
                snewtext = snewtext.Replace("<a" + a3, "");                                //清除

                // Only anchors with both "http" and ".html" past their first character are kept,
                // rebuilt as "http", the text after "http", and ".html".
                if (a3.IndexOf("http") > 0 && a3.IndexOf(".html") > 0)
                {
                    string a1 = tiqu(a3, "", ".html");                                //清理
                    a1 = tiqu(a1, "", ".html");                                       //清理
                    if (a3.IndexOf("http") > 0)
                    {
                        a1 = "http" + tiqu(a1, "http", "") + ".html";
                        hj = hj + a1 + Environment.NewLine;
                    }
                }
            }
            hj = Fuc.qu_tou_wei(hj, Environment.NewLine);
            return hj;
        }

        public string pailiejpg(string newtext)
        {
            A0Fc A0c = new A0Fc();
            return A0c.pailiejpg(newtext);
        }
    }
}
