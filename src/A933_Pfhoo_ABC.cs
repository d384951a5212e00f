/*
 * Pulls product data out of another site's downloaded page and turns it into download lists, a
 * title file and, when allowed, a description page. samlldh picks a task by the sttype string, and
 * nr runs the main sequence: it resets the shared pub.fie_ddr and pub.fie_name arrays, sets
 * pub.path_df, and gathers image URLs for the main-image section A, the gallery section B with its
 * video links, and the description section C. A name list is built beside each URL list, and both
 * are stored in pub in matching section order. Text slicing and rewriting go to a fresh A0Fc per
 * call, with tiqu taking a start and an end marker.
 */
using System;
using System.Text;
using System.IO;
using System.Management;
using System.Web;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace allanor
{
    /// <summary>
    /// Holds no fields; the state it shares sits in the static pub and usr members, which nr reads
    /// and overwrites.
    /// </summary>
    class A933_Pfhoo_ABC
    {
        #region      
        //数据拼接函数
        public string samlldh(string strHTML, string url, string sttype)
        {
            // Any sttype outside the listed values returns ""; "nr" and "nr_check" both run nr,
            // and sttype reaches only miaoshu_html from there.
            string C_NR = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                // nr's bool is returned as "True" or "False".
                C_NR = this.nr(strHTML, url, sttype).ToString();


            }
            else if (sttype == "http_title")
            {
                string file_html = strHTML;

                // Adding "#39;" and then removing all of them deletes every "#39;" in the page
                // along with the added one.
                file_html = file_html + "#39;";
                file_html = file_html.Replace("#39;", "");
                C_NR = http_title(file_html);
            }
            else if (sttype == "http_price")
            {
                C_NR = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                C_NR = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                C_NR = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                C_NR = GetHttp(url);
            }

            return C_NR;
        }
        public string GetHttp(string url)
        {
            // Downloads url through pub.GetHttpWebRequest_aotu with utf-8 named as the encoding.
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }
        /// <summary>
        /// 提取网页标题
        /// </summary>
        public string http_title(string chtext)
        {
            // The page is passed through tiqu three times: first with "{miaoshu_html}" as end
            // marker, then "</title>{tld}", then between "<title>{tld}" and "</title>{tld}".
            string C_NR = tiqu(chtext, "", "{miaoshu_html}");

            C_NR = tiqu(C_NR, "", "</title>{tld}");
            C_NR = tiqu(C_NR, "<title>{tld}", "</title>{tld}");


            return C_NR;

        }
        /// <summary>
        /// 价格
        /// </summary>
        /// <returns></returns>
        public string http_price(string chtext, string s_url)
        {
            string a_Quo_bbz = "USD";//币种
            string price = "";

            //价格
            price = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");

            // "USD" is put in front of the first extraction, so a null or empty result still gives
            // a 3-character string.
            price = a_Quo_bbz + price;


            // Over 60 characters means the first extraction failed. "9.90" gives "USD9.90" (7
            // characters) and stays, while a longer result is retried from the "&yen; " marker
            // without the currency prefix.
            if (price.Length > 60)
            {
                price = tiqu(chtext, "&yen; ", "</div>{tld}\"{tld}<");
            }
            else
            {
                price = price ?? "";
            }

            // A retry that is still over 60 characters is reported as "...".
            if (price.Length > 60)
            {
                price = "...";
            }

            return price;

        }
        /// <summary>
        /// JPG图片编号
        /// </summary>
        /// <returns></returns>
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc wnqn = new A0Fc();
            string C_NR = wnqn.JPG_Save_filename(ailibaba_html);
            return C_NR;
        }

        /// <summary>
        /// 数据替换规则
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Each "#" becomes "?" before A0Fc.Save_filename receives the list with Zdy_title; nr
            // passes labels starting "A", "B", "B_0" and "C".
            ailibaba_html = ailibaba_html.Replace("#", "?");


            A0Fc wnqn = new A0Fc();
            string reseve_text = wnqn.Save_filename(ailibaba_html, Zdy_title);

            return reseve_text;

        }

        public void swte(string shtml, string name)
        {
            A0Fc wnqn = new A0Fc();
            wnqn.swte(shtml, name);
        }
        /// <summary>
        /// 视频
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            // Fewer than 20 characters returns an empty video list.
            if (newtext.Length < 20)
            {
                return "";
            }

            string fileeu = "";
            // Each ")" gets a quote in front, which gives a link inside url(...) an end character
            // the pattern below accepts.
            newtext = newtext.Replace(")", "\")");

            // With "1" in front, a leading "http" sits at index 1, so the test is true whenever
            // "http" occurs anywhere.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                //点aspx的时候 这里没文件名 就一个; 是不通过的！
                string reg_jpg = "http(.*?)['\"^\\s^<]";//正则判断

                // Each ";" turns into a quote and a line break, ending any match at a semicolon.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                // Lazy match from "http" to the first apostrophe, quote, caret, whitespace or "<";
                // the carets inside the class are literal, and the end character belongs to the
                // match.
                MatchCollection reg_jpg_mc = Regex.Matches(newtext, reg_jpg, RegexOptions.IgnoreCase);

                for (int i = 0; i < reg_jpg_mc.Count; i++)
                {

                    // Lowercased, so ".MP4" passes as well as ".mp4"; only .mpg, .mp4 and .flv
                    // links are kept.
                    string str_jpg = reg_jpg_mc[i].Value.ToLower();
                    if (str_jpg.IndexOf(".mpg") > 0 || str_jpg.IndexOf(".mp4") > 0 || str_jpg.IndexOf(".flv") > 0)
                    {
                        int l = reg_jpg_mc[i].Value.Length;
                        l = l - 1;
                        string ttljj = reg_jpg_mc[i].Value.Substring(0, l);

                        if (ttljj.Length > 10)                                          //if 5为要求的规则符合才操作
                        {
                            fileeu = fileeu + ttljj + Environment.NewLine;

                        }
                    }
                }
            }
            if (fileeu != null)
            {

                // Pairs of line breaks are merged into one.
                fileeu = fileeu.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                // ".swf" at a line end is changed to ".mp4".
                fileeu = fileeu.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);

                if (fileeu != null)
                {
                    fileeu = fileeu.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    fileeu = fileeu.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                    // The temporary "{end}" marker exposes a trailing line break to Replace; two
                    // passes trim up to two, and the next line removes the marker.
                    fileeu = (fileeu + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    fileeu = (fileeu + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    fileeu = (fileeu + "{end}").Replace("{end}", "");

                    // Leading line breaks are trimmed the same way with a "{str}" marker, up to
                    // two.
                    fileeu = ("{str}" + fileeu).Replace("{str}" + Environment.NewLine, "{str}");
                    fileeu = ("{str}" + fileeu).Replace("{str}" + Environment.NewLine, "{str}");
                    fileeu = fileeu.Replace("{str}", "");
                }
            }

            // Returns one link per line with the outer breaks trimmed, or "" when nothing matched.
            return fileeu;
        }

        public string jpgtofilename(string newtext)
        {
            string C_W = "";
            string C_JPGURL = "";

            // Every non-empty line is cut down to a file name and kept with a trailing line break.
            String[] C_Sill = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string ilink in C_Sill)
            {

                C_W = ilink;
                if (C_W != "")
                {
                    String[] C_Dl_ml = Regex.Split(C_W, "/", RegexOptions.IgnoreCase);
                    for (int a = 0; a < C_Dl_ml.Length; a++)
                    {
                        if (C_Dl_ml[a].IndexOf("?") > 0 || C_Dl_ml[a].IndexOf("?") > 0 || a == C_Dl_ml.Length - 1)
                        {
                            C_W = C_Dl_ml[a];
                            break;
                        }

                    }

                    // Slashes and parentheses turn into "?", so "pic(2).jpg" becomes "pic?2?.jpg"
                    // and is cut to "pic" below.
                    C_W = C_W.Replace("/", "?");
                    C_W = C_W.Replace("(", "?");
                    C_W = C_W.Replace(")", "?");

                    // A bare "?" gets the name "_.jpg"; a name starting with "?" and longer than
                    // that is kept whole.
                    if (C_W == "?")
                    {
                        C_W = "_.jpg";
                    }
                    // Everything from the first "?" on is dropped, so "p.png?v=2" becomes "p.png".
                    if (C_W.IndexOf("?") > 0)
                    {
                        C_W = C_W.Substring(0, C_W.IndexOf("?"));
                    }

                }

                if (C_W != "")
                {
                    C_JPGURL = C_JPGURL + C_W + Environment.NewLine;
                }
            }
            return C_JPGURL;
        }

        //主体大块数据合集
        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc sa = new A0Fc();

            bool returnnr = true;


            // Both shared arrays are nulled first, so an exception before they are reassigned
            // leaves no stale lists behind.
            pub.fie_ddr = null;

            pub.fie_name = null;

            A0daohang b5 = new A0daohang();

            // The A0daohang.http_title value only feeds goods_url, which in turn is used only to
            // choose the output folder.
            string ChunXiuTWO = b5.http_title(shtml, url + "&lk={ml}");//为NGC取的URL
            string goods_url = url + "&lk={ml}";
            // If url lacks "&ttii={ti}", then "?&lk={ml}&ttii={ti}", the title value and "&end=0"
            // are appended; otherwise only "&lk={ml}" is.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                goods_url = url + "?&lk={ml}&ttii={ti}" + ChunXiuTWO + "&end=0";
            }

            // pub.path_df is the prefix for every file path written below; names are appended to
            // it directly.
            pub.path_df = b5.load_path(loadfile.tulaodiset("0", "", ""), goods_url);


            //A产品

            string C_html_A = shtml;
            // Section A: A_zhutu cuts and rewrites the main-image block, and jpg_to_url takes the
            // links from it.
            string c_str = A_zhutu(C_html_A, url);//C2 格式化了的源码
            string Aurl = jpg_to_url(c_str, url);//C3 A列表

            //A标题
            string Title = "Title：" + http_title(shtml) + Environment.NewLine;
            // The title file gets a "Title：" line and a "Link：" line that tiqu takes from url.
            Title = Title + "Link：" + tiqu(url, "", "{gt}{tld}&#");


            Aurl = Fuc.qu_tou_wei(Aurl, Environment.NewLine);
            // A's names are built from A's URL list under the A label.
            string Afieltu = Save_filename(Aurl, "A" + usr.half_filename("产品") + "_"); //C5 文件名


            //B展示
            string str_bi = B_zhanshi(shtml, url);

            string Cfieltui = "";
            // Section B's gallery block, cut by B_zhanshi, gives the image links here and the
            // video links just below.
            string urltc = jpg_to_url(str_bi, url);
            urltc = sa.passjava_shendu_url(Fuc.qu_tou_wei(urltc, Environment.NewLine));//公用组合 & &
            Cfieltui = Save_filename(urltc, "B" + usr.half_filename("展示") + "_");//C5 文件名


            //视频调用
            string C_shiping = str_bi;
            string pdgshipin = shipin_to_url(C_shiping);

            Cfieltui = Fuc.qu_tou_wei(Cfieltui, Environment.NewLine);
            // Video names use the label that begins "B_0" and ends "Vedio".
            string cfieltuic_shipin = Save_filename(pdgshipin, "B_0" + usr.half_filename("展示") + "Vedio");


            //C商品描述
            string str_bdb = "";
            string C_txy = shtml;
            // Section C: for "nr_check" the description is "", so no C links are found.
            str_bdb = miaoshu_html(C_txy, url, sttype);

            // C's links are read from the raw description before the line-break and style rewrites
            // below.
            string pdg = jpg_to_url(str_bdb, url);



            // Line feeds become the platform line break, and the literal two characters \n become
            // one as well.
            str_bdb = str_bdb.Replace("\n", Environment.NewLine);
            str_bdb = str_bdb.Replace("\\n", Environment.NewLine);
            str_bdb = sa.passjava_shendu(str_bdb);
            // "margin:0 auto;" is added at the start of every inline style.
            str_bdb = str_bdb.Replace("style=\"", "style=\"margin:0 auto;");

            // The stored text is the HTML, "{t}", the URL list, and after the names are built,
            // "{t}" and the name list.
            str_bdb = str_bdb + "{t}" + pdg;//这是新版数据记录

            string cfieltui = Save_filename(pdg, "C" + usr.half_filename("描述")); ;//JPG文件名

            // "{new2}" markers are removed from the C names.
            cfieltui = cfieltui.Replace("{new2}", "");
            str_bdb = str_bdb + "{t}" + cfieltui;



            //拼接

            if (usr.pic_bool("A") == false)
            {
                // A switched off by usr.pic_bool clears both A's URL list and its names.
                Aurl = "";
                Afieltu = "";
            }
            if (usr.pic_bool("B") == false)
            {
                // B switched off clears its URLs and names; the video lists stay.
                urltc = "";
                Cfieltui = "";
            }
            if (usr.pic_bool("C") == false)
            {
                // C switched off clears its URLs and names.
                pdg = "";
                cfieltui = "";
            }

            // URL and name strings share one order: A, video, B, an empty line, C.
            string pailiejpg = Aurl + Environment.NewLine + pdgshipin + Environment.NewLine + urltc + Environment.NewLine + Environment.NewLine + pdg;


            string pailiefile = Afieltu + Environment.NewLine + cfieltuic_shipin + Environment.NewLine + Cfieltui + Environment.NewLine + Environment.NewLine + cfieltui;


            // "1" is found at index 3 of "XRR1", so this trimming always runs.
            int setislade = "XRR1".IndexOf("1"); //判断数据重复生成的
            if (setislade >= 0)
            {


                pailiejpg = Fuc.qu_tou_wei(pailiejpg, Environment.NewLine);
                pailiefile = Fuc.qu_tou_wei(pailiefile, Environment.NewLine);

            }


            // An exception anywhere in here, such as a failed write, turns the result into false.
            try
            {
                pub.fie_ddr = (Regex.Split(pailiejpg, Environment.NewLine, RegexOptions.IgnoreCase));
                pub.fie_name = (Regex.Split(pailiefile, Environment.NewLine, RegexOptions.IgnoreCase));
                //上面的是带不带图片源 重新调整赋值！

                bool isputusername = (usr.username != null & usr.username != "" & usr.username != "tldtest");
                // miaoshu.html is written only when C is on, the C URL list is over 20 characters,
                // and usr.username is non-null, non-empty and not "tldtest"; every part is
                // evaluated because of the single &.
                if (usr.pic_bool("C") == true & pdg.Length > 20 & isputusername == true)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(str_bdb, pub.path_df), Encoding.GetEncoding("utf-8"));
                }


                // The title file is written regardless of the picture flags.
                File.WriteAllText(pub.path_df + "@title.txt", Title, Encoding.GetEncoding("utf-8"));
                if (pub.fie_ddr.Length < 1)
                {
                    returnnr = false;
                }
                else
                {
                    returnnr = true;
                }
            }
            catch
            {
                returnnr = false;
            }
            // The "(1" prefix means any "http" lands at index 2 or later, so false comes back when
            // the combined URL list holds no "http", whatever the try block decided.
            if (("(1" + pailiejpg).IndexOf("http") < 1)
            {
                return false;
            }
            return returnnr;
        }

        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            // "nr_check" skips the description.
            if (sttype == "nr_check")
            {
                return "";
            }

            string Cstr = "";
            Cstr = newtext;

            // Two start markers reach the productmain div, then two end markers come before the
            // trading-record blocks.
            Cstr = tiqu(newtext, "products-main", "");
            Cstr = tiqu(Cstr, "<div class=\"products-main\" id=\"productmain\">", "");
            Cstr = tiqu(Cstr, "", " <div class=\"trading-record-state\">");
            Cstr = tiqu(Cstr, "", " <div class=\"trading-record-top\">");

            // "&amp;" is decoded first, so "&amp;lt;" ends up as "<" (double decoding).
            Cstr = Cstr.Replace("&amp;", "&");
            Cstr = Cstr.Replace("&quot;", "\"");
            Cstr = Cstr.Replace("&gt;", ">");
            Cstr = Cstr.Replace("&lt;", "<");




            return Cstr;
        }//商品描述
        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc c_001 = new A0Fc();
            return c_001.tihuan(C_html_needwrite, path);
        }
        public string B_zhanshi(string shtml, string url)
        {
            string C_NR = shtml;

            A0Fc dbnn = new A0Fc();


            // Three tiqu calls narrow the page to the zoom gallery list: a comment marker, a start
            // marker spanning the zoom list header, and an end marker spanning the "next" button
            // and hidden Spu input.
            C_NR = tiqu(C_NR, "<!--商品展示-->", "");
            C_NR = tiqu(C_NR, "<div class=\"zoomlists\">{tld}<span class=\"prev detail-d7\"></span>{tld}<div class=\"zoomlist-con\">{tld}<ul class=\"zoomlist-ul\">", "");
            C_NR = tiqu(C_NR, "", "<span class=\"next detail-d9\"></span>{tld}<input type=\"hidden\" id=\"Spu\" value=\"{tld}<div class=\"detail-marketable\">");
            //变换

            C_NR = C_NR.Replace("src=\"http://", "class=\"");
            C_NR = C_NR.Replace(".jpg\" data-cloudzoom=", ".htm\"");
            C_NR = C_NR.Replace(".jpg\" data-cloudzoom=", ".htm\"");
            C_NR = C_NR.Replace("image: 'http://", "\" class");

            C_NR = C_NR.Replace(".jpg', zoomImage: '", "\"  src=\" ");
            C_NR = dbnn.passjava(C_NR);
            C_NR = C_NR.Replace("data-full-image-href=\"https:", "><img src=\"https:");
            C_NR = C_NR.Replace("data-large-image-href=\"https://", "\"why");
            C_NR = C_NR.Replace("data-large-image-href=\"https://", "\"why");


            return C_NR;
        }
        //模块区
        public string tiqu(string shtml, string bfji, string btji)// C1@@用于 文件正文提取++++++++++++++++++++
        {
            A0Fc sa = new A0Fc();
            // All marker-based cuts in this class go through this call to a fresh A0Fc.
            string a1 = sa.tiqu(shtml, bfji, btji);
            return a1;
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc sa = new A0Fc();
            // lei is turned into an item id first; ge goes through get_baselink, which returns the
            // fixed name for any input.
            string a1 = sa.tiqur(tow, this.get_itemid(lei), get_baselink(ge));
            return a1;
        }
        //简洁图片地址
        /// <summary>
        /// A私域====================================================================================
        /// </summary>
        /// <param name="shtml"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        private string A_zhutu(string shtml, string url)//A目标 主图
        {
            string C_NR = "";
            // Cuts from the detail-style block and its title to the first script tag, using three
            // end markers in turn.
            C_NR = tiqu(shtml, "<div class=\"detail-style\">", "");
            C_NR = tiqu(C_NR, "<div class=\"detail-style-title\">", "");
            C_NR = tiqu(C_NR, "", "<script type=\"text/javascript\">");
            C_NR = tiqu(C_NR, "", " type=\"text/javascript\">");
            C_NR = tiqu(C_NR, "", "<script");

            C_NR = C_NR.Replace(" href=\"", " src=\"");
            C_NR = C_NR.Replace("imgorg=\"http://", "\" css");


            C_NR = C_NR.Replace("w450_450", "\" <\"class=");


            if (C_NR == "") { return ""; }

            return C_NR;
        }

        public string get_itemid(string url)//10位检测
        {
            string a = "";
            // "?" is turned into "&", and a final "&" guarantees a delimiter after the id.
            url = url.Replace("?", "&");
            url = url + "&";


            // The path forms "/p/" and "/product-" become "/t?id=" so they are found like a query
            // id.
            url = url.Replace("/p/", "/t?id=");
            url = url.Replace("/product-", "/t?id=");
            url = url.Replace(".shtml", "&");
            // ".html" is replaced before ".htm"; the reverse order would leave "&l" behind.
            url = url.Replace(".html", "&");
            url = url.Replace(".htm", "&");
            int l = 0;

            l = url.IndexOf("?id=");
            if (l <= 0) { l = url.IndexOf("&id="); }

            if (l > 0)
            {
                a = url.Substring(l + 4, url.Length - l - 4);
                a = a.Replace("/", "&");


            }


            a = a + "&";
            int b = a.IndexOf("&");
            // The cut at the first "&" happens only at index 2 or later. So "55&&&" gives "55",
            // while a one-character id stays "x&&" and a missing id stays "&".
            if (b > 1)
            {
                a = a.Substring(0, b);
            }

            // One more tiqu pass uses "\"{tld}&" as end marker.
            a = tiqu(a, "", "\"{tld}&");

            return a;
        }
        private string long150(string str)
        {
            A0Fc sa = new A0Fc();
            string a1 = sa.long150(str);
            return a1;
        }

        public string base_mulu(string path_df, string url)
        {
            A0Fc sa = new A0Fc();
            // Sends the folder, url's item id and the fixed base name to A0Fc.base_mulu_fh.
            string a1 = sa.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
            return a1;
        }
        public string get_baselink(string url)//主目录
        {
            string domain_str = null;
            // A non-empty literal is assigned, so the method returns it for every url.
            domain_str = "Pfhoo";
            if (domain_str.Length > 0)
            {
                return domain_str;
            }


            domain_str = domain_str.Replace(":", "_");
            if (domain_str == "")
            {
                domain_str = "test";
            }
            domain_str = domain_str.Replace("?", "§");
            domain_str = domain_str.Replace("*", "♥");
            domain_str = domain_str.Replace("#", "");
            domain_str = domain_str.Replace("/", "_");
            domain_str = domain_str.Replace(".", "_");
            domain_str = domain_str.Replace("/", "_");
            domain_str = domain_str.Replace("=", "den");
            domain_str = domain_str.Replace("&", "lian");
            domain_str = domain_str.Replace("\\", "_");
            domain_str = domain_str.Replace("\"", "_");
            domain_str = domain_str.Replace("<", "_");
            domain_str = domain_str.Replace(">", "_");
            domain_str = domain_str.Replace("|", "_");

            if (domain_str.Length > 50)
            {
                domain_str = domain_str.Substring(domain_str.Length - 50, 50);
            }

            return domain_str;
        }

        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc sa = new A0Fc();
            return sa.jpg_to_url(newtext, uurl);
        }//从JPG集合获取出URL集合
        public string urllink_to_url(string newtext)
        {

            string newjpg = newtext;
            string urljpgcbx = "";
            // Reads at most 119 anchors and stops early when "<a" is absent or only at index 0.
            for (int a = 1; a < 120; a++)
            {
                if (newjpg.IndexOf("<a") <= 0)
                {
                    break;
                }
                string C_aa = tiqu(newjpg, "<a", "</a>");
                // Removing every "<a" plus the extracted text from the working copy keeps the same
                // anchor from being read again.
                newjpg = newjpg.Replace("<a" + C_aa, "");

                // Only anchors with "http" and ".html" past index 0 count. Each gives a line built
                // from "http", the part after "http" and ".html".
                if (C_aa.IndexOf("http") > 0 & C_aa.IndexOf(".html") > 0)
                {
                    string urlnwed = tiqu(C_aa, "", ".html");
                    urlnwed = tiqu(urlnwed, "", ".html");

                    if (C_aa.IndexOf("http") > 0)
                    {
                        urlnwed = "http" + tiqu(urlnwed, "http", "") + ".html";
                        urljpgcbx = urljpgcbx + urlnwed + Environment.NewLine;

                    }
                }
            }
            urljpgcbx = Fuc.qu_tou_wei(urljpgcbx, Environment.NewLine);
            return urljpgcbx;
        }
        public string pailiejpg(string newtext)
        {
            A0Fc wnqn = new A0Fc();
            string reseve_text = wnqn.pailiejpg(newtext);
            return reseve_text;

        }
        #endregion
    }
}
