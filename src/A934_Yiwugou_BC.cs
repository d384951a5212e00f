/*
 * Collects what one product page yields from its HTML and URL. samlldh picks a task by a type
 * string: title, price, item id, base label, an HTTP fetch through pub, or the full nr run. nr
 * sets the shared pub.path_df, pub.fie_ddr and pub.fie_name. It cuts the display and description
 * blocks out of the page, turns them into image and video URL lists, and gets matching save names
 * through Save_filename. It then writes @title.txt and, when allowed, miaoshu.html under
 * pub.path_df. The class has no fields; each wrapper makes a new A0Fc for its call and passes the
 * arguments on.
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
    /// Instances hold no fields, so one instance can be reused for any page and any sttype.
    /// </summary>
    class A934_Yiwugou_BC
    {
        /// <summary>
        /// Both "nr" and "nr_check" run nr and return its bool as text ("True" or "False"); inside
        /// nr the type is only passed to miaoshu_html, which returns nothing for the check type. An
        /// sttype that matches no branch returns an empty string.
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
                // Adding "#39;" and then deleting every "#39;" strips all such fragments from the
                // page text before the title is read, for example "It&#39;s" turns into "It&s".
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
        /// Each tiqu call works on the previous call's result, so the order matters: the text is
        /// first narrowed with the end markers "{miaoshu_html}" and "&lt;/title&gt;{tld}", and only
        /// then handed over with the "&lt;title&gt;{tld}" start marker.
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
        /// Prefixes the itemprop price result with "USD" and treats 60 characters as the limit. A
        /// longer result makes the method try the "&amp;yen; " pattern instead, and if that is also
        /// over 60 characters it returns "...". Example: an extracted "12.50" gives "USD12.50", 8
        /// characters, which is returned unchanged.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string hhh = "USD";
            string getprice = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");
            string hj = hhh + getprice;
            if (hj.Length > 60)
            {
                // The fallback value is returned without the "USD" prefix.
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
            // Every '#' in the URL list becomes '?' before A0Fc builds the names, so A0Fc sees
            // both characters as '?'.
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
        /// Pulls video links ending in .mpg, .mp4 or .flv out of an HTML fragment and returns them
        /// one per line, with the leading and trailing newline removed.
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            // Text shorter than 20 characters returns an empty string at once.
            if (newtext.Length < 20)
            {
                return "";
            }

            string returntext = "";
            // A double quote before each ')' gives a link written inside url(...) a stop character
            // that the pattern below ends on.
            newtext = newtext.Replace(")", "\")");

            // The "1" prefix moves any hit to index 1 or later, so this test is true whenever
            // "http" occurs anywhere, even at the very start.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                //匹配HTML中的所有链接    
                string pattern = "http(.*?)['\"^\\s^<]";
                // Turning ';' into a quote plus newline also ends a match at each semicolon. The
                // pattern takes the shortest run from "http" up to and including the first
                // apostrophe, double quote, caret, whitespace or '<'.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                MatchCollection matches = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
                for (var i = 0; i < matches.Count; i++)
                {
                    string smssage = matches[i].Value.ToLower();
                    // The lowercase copy makes the extension test ignore case; the extension must
                    // sit after the first character of the match.
                    if (smssage.IndexOf(".mpg") > 0 || smssage.IndexOf(".mp4") > 0 || smssage.IndexOf(".flv") > 0)
                    {
                        int len;
                        len = matches[i].Value.Length;
                        len = len - 1;
                        //返回，不包括末尾的双引号、分号等
                        string urllink = matches[i].Value.Substring(0, len);
                        // Trimmed links of 10 characters or fewer are left out.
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
                    // The {end} steps drop a newline right before the end and the {str} steps one
                    // right after the start, and then every marker is deleted. For example, "u1"
                    // NewLine "u2" NewLine comes out as "u1" NewLine "u2". A literal "{end}" or
                    // "{str}" inside a link is deleted too.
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
                    // A segment that is only "?" would otherwise be kept as "?" because the cut
                    // below needs an index above 0, so it is given the name "_.jpg" instead.
                    if (word == "?")
                    {
                        word = "_.jpg";
                    }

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
            // The shared lists are cleared first, so a run that throws before the split leaves
            // them null rather than holding the previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang d01 = new A0daohang();
            string uuiititle;
            uuiititle = d01.http_title(shtml, url + "&lk={ml}");
            string uuiiurl;
            uuiiurl = url + "&lk={ml}";
            // Unless the url already carries "&ttii={ti}", the key given to load_path gets
            // "?&lk={ml}&ttii={ti}", the page title and "&end=0" added. Otherwise it is only the
            // url plus "&lk={ml}".
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                uuiiurl = url + "?&lk={ml}&ttii={ti}" + uuiititle + "&end=0";
            }
            // pub.path_df is set here and later put directly in front of the output file names
            // with no separator added, so it has to end where a file name can follow.
            pub.path_df = d01.load_path(loadfile.tulaodiset("0", "", ""), uuiiurl);
            string s01 = "";
            //产品图片
            string aproductjpg = jpg_to_url(s01, url);
            // atext becomes the two-line @title.txt text: the page title after "Title：" and the
            // tiqu result of the url after "Link：".
            string atext = "";
            //标题
            atext = "Title：" + http_title(shtml) + Environment.NewLine;
            //链接
            atext = atext + "Link：" + tiqu(url, "", "{gt}{tld}&#");
            aproductjpg = Fuc.qu_tou_wei(aproductjpg, Environment.NewLine);
            // Each section passes its own prefix as Zdy_title (A, B, B_0…Vedio, C), so the names
            // of the four lists are built apart from each other.
            string fielproductjpg = Save_filename(aproductjpg, "A" + usr.half_filename("产品") + "_");

            // The display block is cut once and feeds both the display image list and the display
            // video list.
            string sZshanshitext = B_zhanshi(shtml, url);

            //展示图片
            string bzhanshijpg = "";
            string bzhanshijpg0 = "";
            bzhanshijpg0 = jpg_to_url(sZshanshitext, url);
            // Names are made from the processed list, after Fuc.qu_tou_wei and
            // passjava_shendu_url, so they match the URLs that go into pub.fie_ddr.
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

            string bb = shtml;
            // For "nr_check" this gives empty text, so a check run starts the description part
            // from an empty string.
            aCmiaoshujpg0 = miaoshu_html(bb, url, sttype);
            aCmiaoshujpg = jpg_to_url(aCmiaoshujpg0, url);
            // The image URLs were taken before this cut, so they come from the whole description
            // block, while the HTML written to miaoshu.html is only what tiqu keeps with the
            // "{mainhtml}" marker.
            aCmiaoshujpg0 = tiqu(aCmiaoshujpg0, "", "{mainhtml}");

            aCmiaoshujpg0 = A0c.passjava_shendu(aCmiaoshujpg0);
            string sssttt = aCmiaoshujpg0;
            // Both real newline characters and the two-character text \n become
            // Environment.NewLine.
            sssttt = sssttt.Replace("\n", Environment.NewLine);
            sssttt = sssttt.Replace("\\n", Environment.NewLine);
            sssttt = A0c.passjava_shendu(sssttt);
            // Puts "margin:0 auto;" at the start of every style attribute in the description HTML.
            sssttt = sssttt.Replace("style=\"", "style=\"margin:0 auto;");
            // sssttt is laid out as description HTML, "{t}", URL list, "{t}", name list; tihuan
            // gets all three parts together.
            sssttt = sssttt + "{t}" + aCmiaoshujpg;

            string fielaCmiaoshujpg = Save_filename(aCmiaoshujpg, "C" + usr.half_filename("描述"));
            fielaCmiaoshujpg = fielaCmiaoshujpg.Replace("{new2}", "");
            sssttt = sssttt + "{t}" + fielaCmiaoshujpg;


            // These switches empty both the URL lists and the matching name lists.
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
            // URLs and names are joined in the same section order: product, video, display, an
            // empty line, description. Line i of pub.fie_ddr therefore pairs with line i of
            // pub.fie_name as long as each section's URL and name lists have equal line counts.
            string f_ddr = aproductjpg + Environment.NewLine + fieldzhanshishipin + Environment.NewLine + bzhanshijpg + Environment.NewLine + Environment.NewLine + aCmiaoshujpg;
            string f_nmae = fielproductjpg + Environment.NewLine + fielldzshdz + Environment.NewLine + fielbzhanshijpg + Environment.NewLine + Environment.NewLine + fielaCmiaoshujpg;

            f_ddr = Fuc.qu_tou_wei(f_ddr, Environment.NewLine);
            f_nmae = Fuc.qu_tou_wei(f_nmae, Environment.NewLine);

            try
            {
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(f_ddr, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(f_nmae, Environment.NewLine, RegexOptions.IgnoreCase);

                // miaoshu.html is written only when section C is on, its URL list is longer than
                // 20 characters and usr.username is set to something other than "demouser".
                // @title.txt is written in every run that reaches this point.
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
            // With the two-character prefix, any "http" is found at index 2 or later, so this is
            // true only when f_ddr has no "http" at all. False is then returned even if both
            // writes succeeded.
            if (("(1" + f_ddr).IndexOf("http") < 1)
            {
                return false;
            }
            return nr;
        }

        /// <summary>
        /// Narrows the page to the detail block with four tiqu calls, each working on the previous
        /// result, and then decodes four HTML entities.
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
            // "&amp;" is decoded first, so a double-encoded "&amp;lt;" ends as "<".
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
            atext = tiqu(atext, "<div class=\"view_pro_con_text\">", "");
            atext = tiqu(atext, "<p class=\"view_tem_conbigimg\" style=\"overflow: hidden\">", "");
            atext = tiqu(atext, "", "li class=\"fontbold succ_title font666\"><span id=\"close_btn\" /></span> 收藏商品 </li>");
            atext = tiqu(atext, "", "<li class=\"erwm c-blue\">");
            // Closing the quote after an image extension that is followed by '@' moves the suffix
            // into a class value. For example, a src of a.jpg@200w becomes a.jpg followed by a
            // separate class="@200w".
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
        /// The item id is taken from lei and the base label from ge before both go to A0Fc.tiqur.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc A0c = new A0Fc();
            return A0c.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }

        /// <summary>
        /// Works on the text from the pBigPic paragraph up to the prodConTopInLiImg div: href
        /// attributes become src, and the imgorg and w450_450 pieces are broken up with extra
        /// quotes.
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
        /// Returns the product id found in a page url, cut at the first '&amp;', and passed through
        /// tiqu at the end.
        /// </summary>
        public string get_itemid(string url)
        {
            string item_id = "";
            // '?' becomes '&' before the "/t?id=" markers are inserted, so "?id=" can only come
            // from those markers, and an original "?id=" query is found by the "&id=" fallback.
            // Example: .../x?id=77&y=1 gives "77" before the final tiqu call.
            url = url.Replace("?", "&");
            url = url + "&";
            // Path styles are rewritten into one query form. Example:
            // .../product/detail/12345.html becomes .../t?id=12345&& and yields "12345".
            url = url.Replace("/product/detail/", "/t?id=");
            url = url.Replace("/detail/", "/t?id=");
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
                // Everything after the 4-character marker is kept, and '/' inside it turns into
                // '&', so the cut below also stops at a path separator.
                item_id = url.Substring(i_idt + 4, url.Length - i_idt - 4);
                item_id = item_id.Replace("/", "&");
            }
            // The added '&' gives the IndexOf below a cut point even when the id ran to the end of
            // the url.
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

            // Every call returns the fixed label "Yiwugou" whatever the url; base_mulu and tiqur
            // hand this label to A0Fc.
            sreturn = "Yiwugou";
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
            // At most 119 passes; the loop also ends when "<a" is missing or is found only at
            // index 0.
            for (int zzz = 1; zzz < 120; zzz++)
            {
                if (snewtext.IndexOf("<a") <= 0)
                {
                    break;
                }

                string a3 = tiqu(snewtext, "<a", "</a>");                                   //提取
                // Removing "<a" plus the piece just taken from the working copy lets the next pass
                // reach the next anchor; Replace removes every identical copy at once.
                snewtext = snewtext.Replace("<a" + a3, "");                                //清除

                // An anchor is kept only when "http" and ".html" both occur after its first
                // character; the link is rebuilt as "http", the text after "http", and ".html".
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
