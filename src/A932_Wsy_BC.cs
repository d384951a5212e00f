/*
 * Pulls product data out of one site's downloaded page and turns it into download lists and side
 * files. samlldh is the entry point: it picks a task by the sttype string and returns text, and nr
 * reports its outcome as "True" or "False". nr runs the main sequence. It clears the shared
 * pub.fie_ddr and pub.fie_name arrays and sets pub.path_df. It then gathers image URLs for
 * sections A, B and C plus video links, builds a name list per section, stores both lists back in
 * pub, and writes a title file and, when allowed, a description page and an .ini file. Most text
 * work goes to a fresh A0Fc instance per call, with tiqu taking a start and an end marker.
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
    /// Has no fields of its own; the state it shares with other code sits in the static pub and usr
    /// members, which nr reads and overwrites.
    /// </summary>
    class A932_Wsy_BC
    {
        #region      
        //数据拼接函数
        public string samlldh(string strHTML, string url, string sttype)
        {
            // An sttype that matches no branch returns the empty string; "nr" and "nr_check" both
            // run nr, and nr passes sttype on only to miaoshu_html.
            string C_NR = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                // The bool from nr comes back as the text "True" or "False".
                C_NR = this.nr(strHTML, url, sttype).ToString();


            }
            else if (sttype == "http_title")
            {

                string file_html = strHTML;

                // Appending the marker and then removing every "#39;" strips all its occurrences,
                // the appended one included, so http_title gets the page without any "#39;".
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
            // Hands the download of url to pub.GetHttpWebRequest_aotu, naming utf-8 as the
            // encoding.
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }
        /// <summary>
        /// 提取网页标题
        /// </summary>
        public string http_title(string chtext)
        {
            // Three tiqu passes: first with "{miaoshu_html}" as end marker, then "</title>{tld}",
            // and last with "<title>{tld}" and "</title>{tld}" as start and end markers.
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
            // The currency code is put in front of whatever the first extraction gives, so even an
            // empty or null extraction yields "USD".
            string a_Quo_bbz = "USD";//币种
            string price = "";

            //价格
            price = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");

            price = a_Quo_bbz + price;


            // A length above 60 counts as a failed first extraction. For example, "12.50" gives
            // "USD12.50" (8 characters) and is kept, while a grabbed block of markup is retried
            // with the "&yen; " start marker and no currency prefix.
            if (price.Length > 60)
            {
                price = tiqu(chtext, "&yen; ", "</div>{tld}\"{tld}<");
            }
            else
            {
                price = price ?? "";
            }

            // A retry result still over 60 characters is reported as "..." instead.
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
            // Every "#" becomes "?" before the list and the Zdy_title label go to
            // A0Fc.Save_filename; nr calls this once per section with labels starting "A", "B",
            // "B_0" and "C".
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
            // Text shorter than 20 characters gives no video list at all.
            if (newtext.Length < 20)
            {
                return "";
            }

            string fileeu = "";
            // A quote is placed before each ")", so a link written inside url(...) meets a
            // character from the pattern's end class right there.
            newtext = newtext.Replace(")", "\")");

            // The "1" prefix moves a match at the very start to index 1, so the test means
            // "contains http" even when the text begins with it.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                //点aspx的时候 这里没文件名 就一个; 是不通过的！
                string reg_jpg = "http(.*?)['\"^\\s^<]";//正则判断

                // Every ";" becomes a quote plus a line break, which gives the pattern an end
                // character at each semicolon.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                // The lazy pattern runs from "http" to the first apostrophe, quote, caret,
                // whitespace or "<"; the carets inside the class are literal, and the end
                // character is part of each match.
                MatchCollection reg_jpg_mc = Regex.Matches(newtext, reg_jpg, RegexOptions.IgnoreCase);

                for (int i = 0; i < reg_jpg_mc.Count; i++)
                {

                    string str_jpg = reg_jpg_mc[i].Value.ToLower();
                    // Only matches naming .mpg, .mp4 or .flv are kept; ToLower makes the test
                    // ignore case.
                    if (str_jpg.IndexOf(".mpg") > 0 || str_jpg.IndexOf(".mp4") > 0 || str_jpg.IndexOf(".flv") > 0)
                    {
                        int l = reg_jpg_mc[i].Value.Length;
                        l = l - 1;
                        string ttljj = reg_jpg_mc[i].Value.Substring(0, l);

                        // Links of 10 characters or fewer are skipped.
                        if (ttljj.Length > 10)                                          //if 5为要求的规则符合才操作
                        {
                            fileeu = fileeu + ttljj + Environment.NewLine;

                        }
                    }
                }
            }
            if (fileeu != null)
            {

                // Double line breaks collapse to single ones.
                fileeu = fileeu.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                // A ".swf" ending a line is renamed to ".mp4".
                fileeu = fileeu.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);

                if (fileeu != null)
                {
                    fileeu = fileeu.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    fileeu = fileeu.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                    // Appending "{end}" lets a Replace strip a line break only where it sits right
                    // before the end. Two passes remove up to two trailing breaks, and the third
                    // line drops the marker again.
                    fileeu = (fileeu + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    fileeu = (fileeu + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    fileeu = (fileeu + "{end}").Replace("{end}", "");

                    // The same trick with a "{str}" marker removes up to two leading line breaks.
                    fileeu = ("{str}" + fileeu).Replace("{str}" + Environment.NewLine, "{str}");
                    fileeu = ("{str}" + fileeu).Replace("{str}" + Environment.NewLine, "{str}");
                    fileeu = fileeu.Replace("{str}", "");
                }
            }

            // The result lists one link per line with the outer line breaks trimmed, or is "" when
            // nothing matched.
            return fileeu;
        }

        public string jpgtofilename(string newtext)
        {
            string C_W = "";
            string C_JPGURL = "";

            // Each line of the list is reduced to a bare file name; an empty line adds nothing.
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

                    // Slashes and parentheses become "?" so that the cut below also ends the name
                    // there: "img(1).jpg" turns into "img?1?.jpg" and then "img".
                    C_W = C_W.Replace("/", "?");
                    C_W = C_W.Replace("(", "?");
                    C_W = C_W.Replace(")", "?");

                    // A name that is only "?" gets the fallback "_.jpg"; a "?" at position 0 of a
                    // longer name is not cut.
                    if (C_W == "?")
                    {
                        C_W = "_.jpg";
                    }
                    // Cutting at the first "?" turns "b.jpg?x=1" into "b.jpg".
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


            // Both shared arrays are set to null first, so an exception before they are reassigned
            // leaves them null rather than holding earlier lists.
            pub.fie_ddr = null;

            pub.fie_name = null;

            A0daohang b5 = new A0daohang();

            // The value from A0daohang.http_title is spliced into goods_url, which serves only to
            // find the output folder below.
            string ChunXiuTWO = b5.http_title(shtml, url + "&lk={ml}");//为NGC取的URL
            string goods_url = url + "&lk={ml}";
            // A url that already carries "&ttii={ti}" keeps just the "&lk={ml}" suffix. Otherwise
            // "?&lk={ml}&ttii={ti}", the title value and "&end=0" are appended.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                goods_url = url + "?&lk={ml}&ttii={ti}" + ChunXiuTWO + "&end=0";
            }

            // pub.path_df is the folder prefix for every file written below; file names are
            // appended to it directly.
            pub.path_df = b5.load_path(loadfile.tulaodiset("0", "", ""), goods_url);


            //A产品

            string c_str = "";
            // Section A starts from an empty string here, so jpg_to_url receives no page text for
            // the main images.
            string Aurl = jpg_to_url(c_str, url);//C3 A列表

            //A标题
            string Title = "Title：" + http_title(shtml) + Environment.NewLine;
            // The title file holds a "Title：" line and a "Link：" line that tiqu takes from the
            // url.
            Title = Title + "Link：" + tiqu(url, "", "{gt}{tld}&#");


            Aurl = Fuc.qu_tou_wei(Aurl, Environment.NewLine);
            // Each name list is built from the URL list of the same section and carries that
            // section's label.
            string Afieltu = Save_filename(Aurl, "A" + usr.half_filename("产品") + "_"); //C5 文件名


            //B展示
            string str_bi = B_zhanshi(shtml, url);

            string Cfieltui = "";
            // Section B: image links come from the gallery block cut by B_zhanshi, and the video
            // links below are taken from that same block.
            string urltc = jpg_to_url(str_bi, url);
            urltc = sa.passjava_shendu_url(Fuc.qu_tou_wei(urltc, Environment.NewLine));//公用组合 & &
            Cfieltui = Save_filename(urltc, "B" + usr.half_filename("展示") + "_");//C5 文件名


            //视频调用
            string C_shiping = str_bi;
            string pdgshipin = shipin_to_url(C_shiping);

            Cfieltui = Fuc.qu_tou_wei(Cfieltui, Environment.NewLine);
            // Video names use the label that starts with "B_0" and ends with "Vedio".
            string cfieltuic_shipin = Save_filename(pdgshipin, "B_0" + usr.half_filename("展示") + "Vedio");


            //C商品描述
            string str_bdb = "";
            string C_txy = shtml;
            // Section C: with sttype "nr_check", miaoshu_html returns "", so the description and
            // its image list start empty.
            str_bdb = miaoshu_html(C_txy, url, sttype);

            // Image URLs are read before the text is cut at "{mainhtml}" and passed through
            // passjava_shendu, so they come from the whole description block.
            string pdg = jpg_to_url(str_bdb, url);

            str_bdb = tiqu(str_bdb, "", "{mainhtml}");

            str_bdb = sa.passjava_shendu(str_bdb);

            // Bare line feeds become the platform line break, and the two-character text \n
            // becomes a real one.
            str_bdb = str_bdb.Replace("\n", Environment.NewLine);
            str_bdb = str_bdb.Replace("\\n", Environment.NewLine);
            str_bdb = sa.passjava_shendu(str_bdb);
            // Every inline style gets "margin:0 auto;" in front of its existing rules.
            str_bdb = str_bdb.Replace("style=\"", "style=\"margin:0 auto;");

            string C_str_bdb = str_bdb;//整体版式，用于图片代码生成相关
            // The stored layout is the HTML, "{t}" and the URL list, and then "{t}" and the name
            // list are added below.
            str_bdb = str_bdb + "{t}" + pdg;//这是新版数据记录

            string C_html_needwrite_all = C_str_bdb + "{t}" + pdg;
            string cfieltui = Save_filename(pdg, "C" + usr.half_filename("描述")); ;//JPG文件名

            // "{new2}" markers are stripped from the C names.
            cfieltui = cfieltui.Replace("{new2}", "");
            str_bdb = str_bdb + "{t}" + cfieltui;
            C_html_needwrite_all = C_html_needwrite_all + "{t}" + cfieltui;



            //拼接

            if (usr.pic_bool("A") == false)
            {
                // When usr.pic_bool turns A off, only the URL list is cleared; Afieltu keeps its
                // names.
                Aurl = "";
            }
            if (usr.pic_bool("B") == false)
            {
                // When B is off, both its URL and name lists are cleared; the video entries stay
                // either way.
                urltc = "";
                Cfieltui = "";
            }
            if (usr.pic_bool("C") == false)
            {
                pdg = "";
            }

            // Both strings follow the same order: A, video, B, an empty line, C.
            string pailiejpg = Aurl + Environment.NewLine + pdgshipin + Environment.NewLine + urltc + Environment.NewLine + Environment.NewLine + pdg;


            string pailiefile = Afieltu + Environment.NewLine + cfieltuic_shipin + Environment.NewLine + Cfieltui + Environment.NewLine + Environment.NewLine + cfieltui;


            // IndexOf finds "1" at position 3, so the trimming below runs on every call.
            int setislade = "XRR1".IndexOf("1"); //判断数据重复生成的
            if (setislade >= 0)
            {


                pailiejpg = Fuc.qu_tou_wei(pailiejpg, Environment.NewLine);
                pailiefile = Fuc.qu_tou_wei(pailiefile, Environment.NewLine);

            }


            // Any exception in this block, such as a failed file write, makes nr return false.
            try
            {
                pub.fie_ddr = (Regex.Split(pailiejpg, Environment.NewLine, RegexOptions.IgnoreCase));
                pub.fie_name = (Regex.Split(pailiefile, Environment.NewLine, RegexOptions.IgnoreCase));
                //上面的是带不带图片源 重新调整赋值！

                bool isputusername = (usr.username != null & usr.username != "" & usr.username != "tldtest");
                // The description page and the .ini file are written only when all of these hold:
                // C is on, its URL list is over 20 characters, usr.username is set and not
                // "tldtest", and Fuc.FUC_yanshi_ing() is false. The single & evaluates every part.
                if (usr.pic_bool("C") == true & pdg.Length > 20 & isputusername == true & (Fuc.FUC_yanshi_ing() == false))
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(str_bdb, pub.path_df), Encoding.GetEncoding("utf-8"));
                    File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", sa.tihuanini(C_html_needwrite_all) ?? "", Encoding.GetEncoding("utf-8"));
                }


                // The title file is written whatever the picture flags say.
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
            // The "(1" prefix puts any match at index 2 or later, so this returns false whenever
            // the combined URL list has no "http", overriding a true result from the try block.
            if (("(1" + pailiejpg).IndexOf("http") < 1)
            {
                return false;
            }
            return returnnr;
        }

        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            // "nr_check" skips the description entirely.
            if (sttype == "nr_check")
            {
                return "";
            }

            string Cstr = "";
            Cstr = newtext;

            // The text found from the sales-config marker to the goodsIntroBox marker is then used
            // itself as the start marker on the whole page.
            string C_s1 = tiqu(newtext, "\t<div class=\"sales-config-mod\">", "");
            C_s1 = tiqu(C_s1, "", "<div class=\"goodsIntroBox\">");
            Cstr = tiqu(Cstr, C_s1, "");


            // tiqu is applied again, with the empty details-proinfo div as end marker.
            Cstr = tiqu(Cstr, "", "<div class=\"details-cont details-proinfo details-cont-now\"></div>");

            // "&amp;" is decoded first, so encoded entities are decoded twice.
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


            // Four tiqu calls narrow the page: two start markers lead to the gallery list, then
            // two end markers come before the favourite link and the sale item.
            C_NR = tiqu(C_NR, "<!--商品展示-->", "");
            C_NR = tiqu(C_NR, "<ul class=\"item  fs-item clearfix\" id=\"detail\">", "");
            C_NR = tiqu(C_NR, "", " <a href=\"javascript:;\" id=\"addfavitem\" data-mid=\"");
            C_NR = tiqu(C_NR, "", "<li class=\"item-sale\">");
            //变换
            C_NR = C_NR.Replace("_60x60", "?_60x60");
            // href attributes are renamed to src before A0Fc.passjava rewrites the block.
            C_NR = C_NR.Replace(" href=\"", " src=\"");
            C_NR = dbnn.passjava(C_NR);
            C_NR = C_NR.Replace("data-full-image-href=\"https:", "><img src=\"https:");
            C_NR = C_NR.Replace("data-large-image-href=\"https://", "\"why");
            C_NR = C_NR.Replace("data-large-image-href=\"https://", "\"why");


            return C_NR;
        }
        //模块区
        public string tiqu(string shtml, string bfji, string btji)// C1@@用于 文件正文提取++++++++++++++++++++
        {
            // Every marker-based cut in this class goes through here to a fresh A0Fc.
            A0Fc sa = new A0Fc();
            string a1 = sa.tiqu(shtml, bfji, btji);
            return a1;
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc sa = new A0Fc();
            // lei passes through get_itemid first; ge passes through get_baselink, which returns
            // the fixed folder name whatever it is given.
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
            C_NR = tiqu(shtml, "<p class=\"pBigPic\"", "");
            C_NR = tiqu(C_NR, "", "<div class=\"prodConTopInLiImg\">");

            //变换
            C_NR = C_NR.Replace(" href=\"", " src=\"");
            C_NR = C_NR.Replace("imgorg=\"http://", "\" css");


            C_NR = C_NR.Replace("w450_450", "\" <\"class=");


            if (C_NR == "") { return ""; }

            return C_NR;
        }

        public string get_itemid(string url)//10位检测
        {
            string a = "";
            // Every "?" becomes "&", and a trailing "&" is added so the id always has a delimiter
            // after it.
            url = url.Replace("?", "&");
            url = url + "&";

            // The path forms "/product/" and "/product-" are rewritten to "/t?id=" so they match
            // the query form searched below.
            url = url.Replace("/product/", "/t?id=");
            url = url.Replace("/product-", "/t?id=");
            url = url.Replace(".shtml", "&");
            // ".html" must be replaced before ".htm"; the other order would leave "&l" behind.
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
            // The cut at the first "&" happens only when that "&" lies at index 2 or later. So
            // "123&&&" gives "123", but a one-character id such as "7&" is left as "7&&", and a
            // missing id stays "&".
            if (b > 1)
            {
                a = a.Substring(0, b);
            }

            // A final tiqu pass uses "\"{tld}&" as end marker.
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
            // Passes the folder, the item id from url and the fixed base name to
            // A0Fc.base_mulu_fh.
            string a1 = sa.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
            return a1;
        }
        public string get_baselink(string url)//主目录
        {
            string domain_str = null;
            // The name is a non-empty literal, so this method returns it for any url.
            domain_str = "Ehaier";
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
            // At most 119 anchors are read; the loop also stops when "<a" is missing or found only
            // at index 0.
            for (int a = 1; a < 120; a++)
            {
                if (newjpg.IndexOf("<a") <= 0)
                {
                    break;
                }
                string C_aa = tiqu(newjpg, "<a", "</a>");
                // Every occurrence of "<a" followed by the extracted text is removed from the
                // working copy, so the same anchor is not read twice.
                newjpg = newjpg.Replace("<a" + C_aa, "");

                // An anchor with both "http" and ".html" past index 0 gives one link per line,
                // rebuilt as "http", then the part after "http", then ".html".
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
