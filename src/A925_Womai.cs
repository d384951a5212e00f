/*
 * Handles product pages of one shop. samlldh maps a mode string to the title, price, item-id,
 * site-label or fetch helper, or to nr for a full run. nr cuts the gallery and description regions
 * out of the HTML, turns them into image and video address lists with matching save names, and
 * publishes both lists through the shared pub.fie_ddr and pub.fie_name arrays. It sets pub.path_df
 * first, because the title file and the optional miaoshu.html are written under that folder.
 * Cutting and naming are handed to a fresh A0Fc on each call, and the class has no fields, so it
 * keeps no state of its own.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Security.Cryptography;
namespace allanor
{
//////////////////////////////////////////////////////
    class A925_Womai
    {
        /// <summary>
        /// Chooses the work by sttype, and any unknown mode gives an empty string. Both "nr" and
        /// "nr_check" run nr and return its Boolean as the text "True" or "False". The check mode
        /// differs only inside miaoshu_html.
        /// </summary>
        public String samlldh(String strHTML, String url, String sttype)
        {
            // The Item.aspx segment is lowercased before dispatch, so every branch, including the
            // id and fetch branches, sees the same spelling.
            url = url.Replace("Item.aspx", "item.aspx");
            String url_win = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                url_win = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                String chtext = strHTML;
                // Appending "#39;" and then replacing every "#39;" removes all occurrences, the
                // appended one included. For example "Tom&#39;s" reaches http_title as "Tom&s".
                chtext = (chtext + "#39;").Replace("#39;", "");
                url_win = http_title(chtext);
            }
            else if (sttype == "http_price")
            {
                url_win = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                url_win = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                url_win = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                url_win = GetHttp(url);
            }
            else
            {
                url_win = "";
            }
            return url_win;
        }
        /// <summary>
        /// Used by the "GetHttp" mode of samlldh. The encoding name handed to the pub helper is
        /// fixed for every url.
        /// </summary>
        public String GetHttp(String url)
        {
            return pub.GetHttpWebRequest_aotu(url, "gb2312");
        }

        /// <summary>
        /// Narrows the text twice through tiqu, first with the {miaoshu_html} marker as the second
        /// argument and then with the title tag pair. The {tld} tokens inside the markers are
        /// passed as they stand to A0Fc.tiqu.
        /// </summary>
        public String http_title(String chtext)
        {
            String title = tiqu(chtext, "", "{miaoshu_html}");
            title = tiqu(title, "<title>{tld}", "</title>{tld}");
            return title;
        }
        /// <summary>
        /// Builds a display price: the text cut after the yitianPrice marker gets the ¥ symbol in
        /// front. A result over 60 characters is treated as a failed cut and a second marker pair
        /// is tried, and that result is used without the symbol. If it is also over 60 characters
        /// the price becomes "...". Example: a cut of "12.50" gives "¥12.50", 6 characters, which
        /// is kept.
        /// </summary>
        public String http_price(String chtext, String s_url)
        {
            String jinbi = "¥"; //CNY
            String price_a = tiqu(chtext, "yitianPrice", "</del>");

            String price = jinbi + price_a;
            if (price.Length > 60)
            {
                price = tiqu(chtext, "&yen; ", "\"{tld}<");
            }
            else
            {
                price = price ?? "";
            }

            if (price.Length > 60)
            {
                price = "...";
            }
            return price;
        }

        /// <summary>
        /// Passes straight through to A0Fc, as swte, tihuan, tiqu, long150, jpg_to_url and
        /// pailiejpg also do. Each of these builds a fresh A0Fc.
        /// </summary>
        public String JPG_Save_filename(String ailibaba_html)
        {
            A0Fc tea = new A0Fc(); return tea.JPG_Save_filename(ailibaba_html);
        }

        /// <summary>
        /// Every "#" in the address list becomes "?" before it reaches A0Fc.Save_filename, so
        /// fragments and query strings reach the naming code in the same form.
        /// </summary>
        public String Save_filename(String ailibaba_html, String Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc tea = new A0Fc(); return tea.Save_filename(ailibaba_html, Zdy_title);
        }

        public void swte(String shtml, String name)
        {
            A0Fc tea = new A0Fc(); tea.swte(shtml, name);
        }

        /// <summary>
        /// Pulls video addresses out of page text and returns them one per line. Text under 20
        /// characters returns an empty string at once.
        /// </summary>
        public String shipin_to_url(String newtext)
        {
            if (newtext.Length < 20) { return ""; }
            String str_again = "";

            // A quote is put before each ")", so an address written inside url(...) ends at a
            // character the pattern below stops on.
            newtext = newtext.Replace(")", "\")");
            // The "1" prefix means a found "http" can never sit at index 0, so > 0 simply means
            // the text contains "http".
            if (("1" + newtext).IndexOf("http") > 0)
            {
                String rp = @"http(.*?)['""^\s^<]"; //这个方法可以实现限制匹配范围  
                // Each ";" becomes a quote plus a line break, so an address followed by a
                // semicolon also ends at a stop character. The pattern's stop set is a single
                // quote, a double quote, a literal caret, whitespace or "<".
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                MatchCollection Matches = Regex.Matches(newtext, rp, RegexOptions.IgnoreCase);
                for (Int32 i = 0; i < Matches.Count; i++)
                {
                    String lei = Matches[i].Value.ToLower();
                    // A match is kept only if its lowercased text contains .mpg, .mp4 or .flv
                    // after the first character.
                    if (lei.IndexOf(".mpg") > 0 || lei.IndexOf(".mp4") > 0 || lei.IndexOf(".flv") > 0)
                    {
                        Int32 n = Matches[i].Value.Length; n--;
                        String Match_onlyUrl = Matches[i].Value.Substring(0, n);
                        if (Match_onlyUrl.Length > 10)
                        {
                            str_again += Match_onlyUrl + Environment.NewLine;
                        }
                    }
                }
            }
            if (str_again != null)
            {
                // Blank lines are collapsed and a .swf address at a line end is renamed to .mp4.
                // The two {end} passes then strip up to two trailing line breaks and the two {str}
                // passes strip up to two leading ones. The last pass of each pair removes every
                // leftover marker.
                str_again = str_again.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                str_again = str_again.Replace(".swf"+Environment.NewLine, ".mp4"+Environment.NewLine);
                if (str_again != null)
                {
                    str_again = str_again.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    str_again = str_again.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    str_again = (str_again + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    str_again = (str_again + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    str_again = (str_again + "{end}").Replace("{end}", "");
                    str_again = ("{str}" + str_again).Replace("{str}" + Environment.NewLine, "{str}");
                    str_again = ("{str}" + str_again).Replace("{str}" + Environment.NewLine, "{str}");
                    str_again = str_again.Replace("{str}", "");
                }
            }
            return str_again;
        }

        /// <summary>
        /// Turns addresses, one per line, into bare file names, each followed by a line break. Each
        /// line is split on "/". The first segment with a "?" after its first character is taken,
        /// or else the last segment. Then "(" and ")" become "?" and the name is cut at the first
        /// "?" past index 0.
        /// </summary>
        public String jpgtofilename(String newtext)
        {
            String again_url = "";
            String neirong_url = ""; String[] aa = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (String Match_onlyUrl in aa)
            {
                neirong_url = Match_onlyUrl;
                if (neirong_url != "")
                {
                    String[] bb = Regex.Split(neirong_url, "/", RegexOptions.IgnoreCase);

                    for (Int32 i = 0; i < bb.Length; i++)
                    {
                        if (bb[i].IndexOf("?") > 0 | bb[i].IndexOf("?") > 0 | i == bb.Length - 1)
                        {
                            neirong_url = bb[i]; break;
                        }
                    }

                    neirong_url = neirong_url.Replace("/", "?");
                    neirong_url = neirong_url.Replace("(", "?");
                    neirong_url = neirong_url.Replace(")", "?");
                    // A segment that is only "?" is replaced by "_.jpg". Example: "img/p1.jpg?x=1"
                    // picks "p1.jpg?x=1" and yields "p1.jpg", while "pic(1).jpg" becomes
                    // "pic?1?.jpg" and then "pic".
                    if (neirong_url == "?")
                    { neirong_url = "_.jpg"; }
                    if (neirong_url.IndexOf("?") > 0)
                    {
                        neirong_url = neirong_url.Substring(0, neirong_url.IndexOf("?"));
                    }
                }
                // An empty input line leaves neirong_url empty, so blank lines produce no name.
                if (neirong_url != "")
                {
                    again_url += neirong_url + Environment.NewLine;
                }
            }
            return again_url;
        }


        //////////////////////////////////////////
        public Boolean nr(String shtml, String url, String sttype)
        {
            A0Fc tea = new A0Fc();
            Boolean re = true;
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang tso_ali = new A0daohang();
            String filename2 = tso_ali.http_title(shtml, url + "&lk={ml}");
            String fenduiurl_new = url + "&lk={ml}";
            // When the url lacks the &ttii={ti} marker, a query is appended holding the {ml} and
            // {ti} markers, the title from A0daohang.http_title and a closing &end=0. This
            // extended address is what load_path receives below.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                fenduiurl_new = url + "?&lk={ml}&ttii={ti}" + filename2 + "&end=0";
            }
            // Output file names are appended directly to pub.path_df, so the value returned here
            // must already end with a path separator for the files to land inside that folder.
            pub.path_df = tso_ali.load_path(loadfile.tulaodiset("0", "", ""), fenduiurl_new);
            String shtmlsearch_A = shtml;
            A_zhutu(shtmlsearch_A, url);
            String A_html = "";
            String A_vedio_filename = "";
            // The title file holds two lines: the title cut from the page and the link cut from
            // url by tiqu.
            String biaoti = "Title：" + http_title(shtml) + Environment.NewLine;
            biaoti += "Link：" + tiqu(url, "", "{gt}{tld}&#");
            

            //B
            String ESAY1 = B_zhanshi(shtml, url);
            String B_html = "";
            // Section B: the gallery text from B_zhanshi yields the image list here and, through
            // shipin_to_url, the video list. Each list goes to Save_filename with its own prefix
            // built around usr.half_filename, "B" and "_" for images and "B_0" and "Vedio" for
            // videos, so the two kinds get distinct names.
            String B_jpg_url = jpg_to_url(ESAY1, url);
            B_jpg_url = Fuc.qu_tou_wei(B_jpg_url, Environment.NewLine);
            B_html = Save_filename(B_jpg_url, "B" + usr.half_filename("展示") + "_");
            String B_zhanshi_text = ESAY1;
            String B_vedio_url = shipin_to_url(B_zhanshi_text);
            B_html = Fuc.qu_tou_wei(B_html, Environment.NewLine);
            String B_vedio_filename = Save_filename(B_vedio_url, "B_0" + usr.half_filename("展示") + "Vedio");

            //C
            String shtml_oooooooo = "";
            String shtmlsearch_cccccccc = shtml;
            // Section C: miaoshu_html cuts the description region, and it returns an empty string
            // in nr_check mode, so a check run works on an empty description.
            shtml_oooooooo = miaoshu_html(shtmlsearch_cccccccc, url, sttype);
            String c_jpg_url = jpg_to_url(shtml_oooooooo, url);
            shtml_oooooooo = tiqu(shtml_oooooooo, "", "{mainhtml}");
            shtml_oooooooo = tea.passjava_shendu(shtml_oooooooo);
            String shtml_oooooooo_text = shtml_oooooooo;
            // Literal line feeds and the two-character text \n both become platform line breaks,
            // and passjava_shendu runs again on the result. Each style attribute then gets
            // margin:0 auto; in front of its existing rules.
            shtml_oooooooo_text = shtml_oooooooo_text.Replace("\n", Environment.NewLine);
            shtml_oooooooo_text = shtml_oooooooo_text.Replace("\\n", Environment.NewLine);
            shtml_oooooooo_text = tea.passjava_shendu(shtml_oooooooo_text);
            shtml_oooooooo_text = shtml_oooooooo_text.Replace("style=\"", "style=\"margin:0 auto;");
            String shtml_oooooooo_text_all2 = shtml_oooooooo_text;


            // The {jp}, {pg} and {gf} tokens before {mulu123} in the C list become .jpg, .png and
            // .gif followed by "?", so each line carries a real extension ahead of the {mulu123}
            // token.
            c_jpg_url = c_jpg_url.Replace("{jp}{mulu123}", ".jpg?{mulu123}");
            c_jpg_url = c_jpg_url.Replace("{pg}{mulu123}", ".png?{mulu123}");
            c_jpg_url = c_jpg_url.Replace("{gf}{mulu123}", ".gif?{mulu123}");
            
            // The text for miaoshu.html is the cleaned description, then the C address list, then
            // the C file names, joined by {t} markers. This combined string is what tihuan
            // receives.
            shtml_oooooooo_text = shtml_oooooooo_text + "{t}" + c_jpg_url; ;
            String shtml_oooooooo_text_all = shtml_oooooooo_text_all2 + "{t}" + c_jpg_url;

            String C_xuwei_mulu = "";
            String C_jpg_filename = Save_filename(c_jpg_url, "C" + usr.half_filename("描述") + C_xuwei_mulu);



            // Every {new2} token is removed from the C names before they are joined to the
            // description text.
            C_jpg_filename = C_jpg_filename.Replace("{new2}", "");
            shtml_oooooooo_text = shtml_oooooooo_text + "{t}" + C_jpg_filename;
            shtml_oooooooo_text_all = shtml_oooooooo_text_all + "{t}" + C_jpg_filename;

            // Each picture section switched off through usr.pic_bool is blanked here, before the
            // lists are joined, so its addresses never reach pub.fie_ddr.
            if (!usr.pic_bool("A")) { A_html = ""; };
            if (!usr.pic_bool("B")) { B_jpg_url = ""; B_html = ""; };
            if (!usr.pic_bool("C")) { c_jpg_url = ""; };

            // The address list and the name list are built in the same section order: A, B videos,
            // B images, an empty line, C. Position n in pub.fie_ddr lines up with position n in
            // pub.fie_name as long as each section has equal line counts.
            String url_16fen = A_html + Environment.NewLine + B_vedio_url + Environment.NewLine + B_jpg_url + Environment.NewLine + Environment.NewLine + c_jpg_url;
            String fie_16fen = A_vedio_filename + Environment.NewLine + B_vedio_filename + Environment.NewLine + B_html + Environment.NewLine + Environment.NewLine + C_jpg_filename;


            
            url_16fen = Fuc.qu_tou_wei(url_16fen, Environment.NewLine);
            fie_16fen = Fuc.qu_tou_wei(fie_16fen, Environment.NewLine);
            


            try
            {
                pub.fie_ddr = Regex.Split(url_16fen, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(fie_16fen, Environment.NewLine, RegexOptions.IgnoreCase);

                // The non-short-circuit & is harmless here, because comparing a null username with
                // != never dereferences it. A null, empty or demo_account name blocks the
                // description file.
                Boolean true_name = (usr.username != null & usr.username != "" & usr.username != "demo_account");

                // miaoshu.html is written only when section C is on, the C address list is longer
                // than 20 characters and the account test passed. @title.txt below is written in
                // every run that gets that far.
                if (usr.pic_bool("C") & c_jpg_url.Length > 20 & true_name)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(shtml_oooooooo_text, pub.path_df), Encoding.GetEncoding("utf-8"));
                }
                else
                {
                }

                System.IO.File.WriteAllText(pub.path_df + "@title.txt", biaoti, Encoding.GetEncoding("utf-8"));

                if (pub.fie_ddr.Length < 1)
                {
                    re = false;
                }
                else
                {
                    re = true;
                }
            }
            catch
            {
                // Any exception from splitting or writing, such as a file that cannot be created
                // under pub.path_df, turns the result into false.
                re = false;
            }
            // This test overrides the earlier result. If no "http" appears anywhere in the joined
            // address list, for example because every section is switched off or came back empty,
            // the method returns false even though the files were written. The "(1" prefix puts
            // any found index at 2 or more, so < 1 means not found.
            if (("(1" + url_16fen).IndexOf("http") < 1) { return false; }
            return re;
        }

        //////////////////////////////////////////////////////////////////////////////

        public String miaoshu_html(string newtext, String uurrll, String sttype)
        {
            // Returns an empty description in nr_check mode. Otherwise it narrows the page by a
            // fixed chain of tiqu cuts, each working on the previous result, from the details tab
            // down to the markers before the next section title and the closing body tag.
            if (sttype == "nr_check")
            { return ""; }
            String tihuan = "";
            tihuan = newtext;

            tihuan = tiqu(tihuan, "<ul><li class=\"cur\" id=\"pro_mark\">商品详情</a>", "");
            tihuan = tiqu(tihuan, "<div class=\"detailed-right\">", "");
            tihuan = tiqu(tihuan, "<div class=\"detail_tab detail_tab_contain\"><div class='w'> ", "");
            tihuan = tiqu(tihuan, "", "<div class=\"common_tit\">商品评价</div>");
            tihuan = tiqu(tihuan, "", "<div class=\"common_tit\">");

            tihuan = tiqu(tihuan, "", "</body>");
            return tihuan;
        }
        /////////////////////
        public String tihuan(String C_html_needwrite, String path)
        {
            A0Fc tea = new A0Fc();
            return tea.tihuan(C_html_needwrite, path);
        }
        public String B_zhanshi(String shtml, String url)
        {
            // Cuts the gallery region with chained tiqu calls. It then renames the image
            // attributes so their values start with del="mss: and del="dss: instead of bimg="http
            // and src="http, and runs passjava last.
            String aaa_B = shtml;
            A0Fc tea = new A0Fc();

            aaa_B = tiqu(aaa_B, "<div class=\"nav_cont\"></div></li></ul>", "");
            aaa_B = tiqu(aaa_B, "<div class=\"details-left fl\">", "");
            aaa_B = tiqu(aaa_B, "src=\"http://static.womai.com/zhongliang/js/2014/consignee.js?t=201406", "");
            aaa_B = tiqu(aaa_B, "", "<i class=\"fx\"></i> 分享</span></a>");
            aaa_B = tiqu(aaa_B, "", "<span class=\"close\"></span>");
            aaa_B = tiqu(aaa_B, "", "var pictures= [];");
            
            aaa_B = tiqu(aaa_B, "<div id=\"spec-list\" class=\"myspeclist\">", "");
            // The :\ variants are replaced first. Done the other way round, the shorter pattern
            // would match them and leave a stray colon and backslash after the new prefix:
            // src="http:\x would become del="dss::\x.
            aaa_B = aaa_B.Replace(" bimg=\"http:\\", " del=\"mss:");
            aaa_B = aaa_B.Replace(" bimg=\"http", " del=\"mss:");
            aaa_B = aaa_B.Replace(" src=\"http:\\", " del=\"dss:");
            aaa_B = aaa_B.Replace(" src=\"http", " del=\"dss:");
            aaa_B = tea.passjava(aaa_B);
            return aaa_B;
        }
        /// <summary>
        /// Every cut in this class goes through here, and each cut builds a fresh A0Fc.
        /// </summary>
        public String tiqu(String shtml, String bfji, String btji)
        {
            A0Fc tea = new A0Fc();
            return tea.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// A0Fc.tiqur receives the item id derived from lei and the site label from ge, not the raw
        /// strings.
        /// </summary>
        public String tiqur(String tow, String lei, String ge)
        {
            A0Fc tea = new A0Fc(); return tea.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }

        /// <summary>
        /// Cuts a buy-box region between fixed comment markers, then rewrites _s.jpg? to _X.html?
        /// and _c.jpg to _l.jpg. An empty cut returns an empty string.
        /// </summary>
        String A_zhutu(String shtml, String url)
        {
            String A1_jpg_url = "";
            A1_jpg_url = tiqu(shtml, "<div class=\"buy ylbgbd mt5 goods_buy\">", "");
            A1_jpg_url = tiqu(A1_jpg_url, "", "<!-- 尺码 start -->");
            A1_jpg_url = tiqu(A1_jpg_url, "<!-- 颜色 start -->", "");
            A1_jpg_url = tiqu(A1_jpg_url, "", "<!-- 颜色 end -->");

            A1_jpg_url = tiqu(A1_jpg_url, "", "<!-- 尺码 start -->");
            A1_jpg_url = tiqu(A1_jpg_url, "", "<p class=\"prosize prosizenew\">");
            A1_jpg_url = tiqu(A1_jpg_url, "", "<div class=\"goods_erweima\">");
            A1_jpg_url = tiqu(A1_jpg_url, "<p class=\"ht31 cmnt none\">{tld}<span id=\"commentStatisticsData\" class=\"fl\">", "");
            A1_jpg_url = tiqu(A1_jpg_url, "", "src=\"http://s1.ygimg.cn/template/common/images/qrcode.png");
            A1_jpg_url = A1_jpg_url.Replace("_s.jpg?", "_X.html?");
            A1_jpg_url = A1_jpg_url.Replace("_c.jpg", "_l.jpg");


            if (A1_jpg_url == "")
            { return ""; }

            return A1_jpg_url;
        }
        ///////////////////
        public String get_itemid(String url)
        {
            String ul = "";
            url = url.Replace("?", "&"); url += "&";
            // The product path and the three page extensions are rewritten before searching. .html
            // is replaced before .htm, because ".htm" would otherwise match inside ".html" and
            // leave a stray "l". Example: "/Product-123.htm" becomes "/t?id=123&&", the search
            // finds "?id=", and the cut at the first "&" leaves "123".
            url = url.Replace("/Product-", "/t?id=");
            url = url.Replace("/product-", "/t?id=");
            url = url.Replace(".shtml", "&");
            url = url.Replace(".html", "&");
            url = url.Replace(".htm", "&");

            Int32 jj = 0;
            // The only "?" left is the one inserted by the product rewrite, because every original
            // "?" became "&". Without that rewrite, the id is looked up as an &id= query value.
            jj = url.IndexOf("?id=");
            if (jj <= 0) { jj = url.IndexOf("&id="); }
            if (jj > 0)
            {
                ul = url.Substring(jj + 4, url.Length - jj - 4);
                ul = ul.Replace("/", "&");
            }
            // When no id marker was found, ul is just "&", which the test below leaves uncut.
            ul += "&";
            Int32 d = ul.IndexOf("&");
            if (d > 1)
            {
                ul = ul.Substring(0, d);
            }
            //13979312";i=13979312"
            ul = tiqu(ul, "", "\"{tld}&");
            return ul;
        }
        ////////////////////////////////////////////////////longdest
        private String long150(String str)
        {
            A0Fc tea = new A0Fc();
            return tea.long150(str);
        }
        ///////////////////////////////////////////////////////////
        public String base_mulu(String path_df, String url)
        {
            // Builds the folder path from path_df, the item id and the fixed site label.
            A0Fc tea = new A0Fc(); return tea.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }
        /// <summary>
        /// Always returns the fixed site label through the early return, so the url argument has no
        /// effect on the result.
        /// </summary>
        public String get_baselink(String url)
        {
            String url_name = null;
            url_name =  "Womai";
            if (url_name.Length > 0) { return url_name; }
            url_name = url_name.Replace(":", "_");
            if (url_name == "") { url_name = "test"; }
            url_name = url_name.Replace("?", "§"); url_name = url_name.Replace("*", "♥"); url_name = url_name.Replace("#", "");
            url_name = url_name.Replace("/", "_");
            url_name = url_name.Replace(".", "_"); url_name = url_name.Replace("/", "_");
            url_name = url_name.Replace("=", "den"); url_name = url_name.Replace("&", "lian");
            url_name = url_name.Replace("\\", "_"); url_name = url_name.Replace("\"", "_");
            url_name = url_name.Replace("<", "_"); url_name = url_name.Replace(">", "_"); url_name = url_name.Replace("|", "_");
            if (url_name.Length > 50) { url_name = url_name.Substring(url_name.Length - 50, 50); }
            return url_name;
        }
        public String jpg_to_url(String newtext, String uurl)
        {
            A0Fc tea = new A0Fc();
            return tea.jpg_to_url(newtext, uurl);
        }

        /// <summary>
        /// Collects links ending in .html from anchor elements, one per line. Each pass takes the
        /// text between the next "&lt;a" and "&lt;/a&gt;", removes every copy of "&lt;a" plus that
        /// text from the search text, and keeps it only if "http" and ".html" both appear after its
        /// first character. The loop stops when no "&lt;a" is left past index 0, or after at most
        /// 119 passes.
        /// </summary>
        public String urllink_to_url(String newtext)
        {
            String shtmlsearch = newtext;
            String neirong1 = "";
            for (Int32 q = 1; q < 120; q++)
            {
                if (shtmlsearch.IndexOf("<a") <= 0) { break; }
                String xc = tiqu(shtmlsearch, "<a", "</a>");
                shtmlsearch = shtmlsearch.Replace("<a" + xc, "");
                if (xc.IndexOf("http") > 0 & xc.IndexOf(".html") > 0)
                {
                    String jj1 = tiqu(xc,"",".html");jj1 = tiqu(jj1, "", ".html");
                    if (xc.IndexOf("http") > 0)
                    {
                        // The kept address is rebuilt as "http", then what tiqu returns after
                        // "http" in the part before ".html", then ".html" again.
                        jj1 = "http" + tiqu(jj1, "http", "") + ".html";
                        neirong1 += jj1 + Environment.NewLine;
                    }
                }
            }
            neirong1 = Fuc.qu_tou_wei(neirong1, Environment.NewLine);
            return neirong1;
        }

        public String pailiejpg(String newtext)
        {
            A0Fc tea = new A0Fc();
            return tea.pailiejpg(newtext);
        }
    }
}
