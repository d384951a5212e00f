/*
 * Handles listing pages of one shop in the same shape as the other shop classes. samlldh maps a
 * mode string to the title, price, item-id, site-label or fetch helper, or to nr for a full run.
 * nr sets pub.path_df first, because the files are written there. It turns the gallery region into
 * image and video address lists with matching save names and publishes them through pub.fie_ddr
 * and pub.fie_name. Text cutting and naming go to a fresh A0Fc per call, and the class has no
 * fields of its own.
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
    class A929_Etsy_B
    {
        /// <summary>
        /// Dispatches on sttype and returns an empty string for any unknown mode. "nr" and
        /// "nr_check" both run nr and give back "True" or "False" as text.
        /// </summary>
        public String samlldh(String strHTML, String url, String sttype)
        {
            String url_win = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                url_win = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                String chtext = strHTML;
                // Adding "#39;" and then replacing every "#39;" removes all of them, the added one
                // too. For example "Tom&#39;s" becomes "Tom&s" before the title is cut.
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
        /// Used by the "GetHttp" mode. The encoding name passed to the pub helper is the same for
        /// every url.
        /// </summary>
        public String GetHttp(String url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>
        /// Cuts the title in three tiqu steps: before {miaoshu_html}, before the closing title
        /// marker, then between the title markers. Each step works on the previous result.
        /// </summary>
        public String http_title(String chtext)
        {
            String title = tiqu(chtext, "", "{miaoshu_html}");
            title = tiqu(title, "", "</title>{tld}");
            title = tiqu(title, "<title>{tld}", "</title>{tld}");
            return title;
        }
        /// <summary>
        /// Prefixes the text cut after the price attribute with "USD". A result over 60 characters
        /// counts as a failed cut, and a second marker pair is tried, whose result is used without
        /// the prefix. If that is still over 60 characters, "..." is returned. Example: a cut of
        /// "24.00" gives "USD24.00", 8 characters, which is kept.
        /// </summary>
        public String http_price(String chtext, String s_url)
        {
            String jinbi = "USD";
            String price_a = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");

            String price = jinbi + price_a;
            if (price.Length > 60)
            {
                price = tiqu(chtext, "&yen; ", "</div>{tld}\"{tld}<");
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

        public String JPG_Save_filename(String ailibaba_html)
        {
            A0Fc tea = new A0Fc(); return tea.JPG_Save_filename(ailibaba_html);
        }

        /// <summary>
        /// Each "#" becomes "?" before the list reaches A0Fc.Save_filename, so fragments and query
        /// strings reach the naming code alike.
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
        /// Finds video addresses in page text and returns them one per line. Input shorter than 20
        /// characters gives an empty string.
        /// </summary>
        public String shipin_to_url(String newtext)
        {
            if (newtext.Length < 20) { return ""; }
            String str_again = "";

            // A quote placed before each ")" lets an address inside url(...) end at a stop
            // character of the pattern.
            newtext = newtext.Replace(")", "\")");
            // With "1" in front, "http" can never be found at index 0, so > 0 means the text
            // contains it somewhere.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                String rp = @"http(.*?)['""^\s^<]"; //这个方法可以实现限制匹配范围  
                // A ";" becomes a quote plus a line break, so an address ending at a semicolon
                // still stops the lazy match. The stop set is a single quote, a double quote, a
                // literal caret, whitespace or "<".
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                MatchCollection Matches = Regex.Matches(newtext, rp, RegexOptions.IgnoreCase);
                for (Int32 i = 0; i < Matches.Count; i++)
                {
                    String lei = Matches[i].Value.ToLower();
                    // A match is kept only if its lowercased text has .mpg, .mp4 or .flv after the
                    // first character.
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
                // Doubled line breaks collapse and a .swf ending before a break turns into .mp4.
                // The {end} passes strip up to two trailing breaks and the {str} passes up to two
                // leading ones, and the last pass of each pair removes the leftover markers.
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
        /// Reduces each address line to a bare file name and ends each name with a line break. The
        /// path is split on "/", and the first segment with a "?" after its first character is
        /// chosen, or the last segment if none has one. "(" and ")" turn into "?" and the name is
        /// cut at the first "?" past index 0.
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
                    // A lone "?" becomes "_.jpg". Example: "img/p1.jpg?x=1" gives "p1.jpg", and
                    // "pic(1).jpg" turns into "pic?1?.jpg" and then "pic".
                    if (neirong_url == "?")
                    { neirong_url = "_.jpg"; }
                    if (neirong_url.IndexOf("?") > 0)
                    {
                        neirong_url = neirong_url.Substring(0, neirong_url.IndexOf("?"));
                    }
                }
                // Blank input lines leave neirong_url empty and add nothing to the result.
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
            // Without the &ttii={ti} marker in the url, a query with the {ml} and {ti} markers,
            // the title from A0daohang.http_title and &end=0 is appended. That address is what
            // load_path uses to produce pub.path_df.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                fenduiurl_new = url + "?&lk={ml}&ttii={ti}" + filename2 + "&end=0";
            }
            // File names are later appended directly to pub.path_df, so it must end with a
            // separator for the files to go inside that folder.
            pub.path_df = tso_ali.load_path(loadfile.tulaodiset("0", "", ""), fenduiurl_new);
            String A_html = "";
            // @title.txt gets two lines, the title cut from the page and the link cut from url.
            String biaoti = "Title：" + http_title(shtml) + Environment.NewLine;
            biaoti += "Link：" + tiqu(url, "", "{gt}{tld}&#");
            String A_vedio_filename = "";

            //B
            String ESAY1 = B_zhanshi(shtml, url);
            String B_html = "";
            String B_jpg_url = jpg_to_url(ESAY1, url);
            // Section B: the gallery text gives the image list, which here also passes through
            // passjava_shendu_url before naming. shipin_to_url on the same text gives the video
            // list. The "B"/"_" and "B_0"/"Vedio" prefixes keep image and video names apart.
            B_jpg_url = tea.passjava_shendu_url(Fuc.qu_tou_wei(B_jpg_url, Environment.NewLine));
            B_html = Save_filename(B_jpg_url, "B" + usr.half_filename("展示") + "_");
            String B_zhanshi_text = ESAY1;
            String B_vedio_url = shipin_to_url(B_zhanshi_text);
            B_html = Fuc.qu_tou_wei(B_html, Environment.NewLine);
            
            String B_vedio_filename = Save_filename(B_vedio_url, "B_0" + usr.half_filename("展示") + "Vedio");

            //C
            String shtml_oooooooo = "";
            String c_jpg_url = jpg_to_url(shtml_oooooooo, url);
            shtml_oooooooo = tiqu(shtml_oooooooo, "", "{mainhtml}");
            shtml_oooooooo = tea.passjava_shendu(shtml_oooooooo);
            String shtml_oooooooo_text = shtml_oooooooo;
            // Real line feeds and the literal text \n both become platform line breaks before a
            // second passjava_shendu pass. Each style attribute then gains margin:0 auto; at its
            // start.
            shtml_oooooooo_text = shtml_oooooooo_text.Replace("\n", Environment.NewLine);
            shtml_oooooooo_text = shtml_oooooooo_text.Replace("\\n", Environment.NewLine);
            shtml_oooooooo_text = tea.passjava_shendu(shtml_oooooooo_text);
            shtml_oooooooo_text = shtml_oooooooo_text.Replace("style=\"", "style=\"margin:0 auto;");
            
            String shtml_oooooooo_text_all2 = shtml_oooooooo_text;
            // miaoshu.html content is the description text, the C addresses and the C file names,
            // separated by {t} markers. This is the string handed to tihuan.
            shtml_oooooooo_text = shtml_oooooooo_text + "{t}" + c_jpg_url; ;
            String shtml_oooooooo_text_all = shtml_oooooooo_text_all2 + "{t}" + c_jpg_url;

            String C_xuwei_mulu = "";
            String C_jpg_filename = Save_filename(c_jpg_url, "C" + usr.half_filename("描述") + C_xuwei_mulu);

            // {new2} tokens are removed from the C names before they are appended.
            C_jpg_filename = C_jpg_filename.Replace("{new2}", "");
            shtml_oooooooo_text = shtml_oooooooo_text + "{t}" + C_jpg_filename;
            shtml_oooooooo_text_all = shtml_oooooooo_text_all + "{t}" + C_jpg_filename;

            // Disabled picture sections are emptied before joining. Switching C off blanks both
            // the C addresses and the C names, so the two lists lose that section together.
            if (!usr.pic_bool("A")) { A_html = ""; };
            if (!usr.pic_bool("B")) { B_jpg_url = ""; B_html = ""; };
            if (!usr.pic_bool("C")) { c_jpg_url = ""; C_jpg_filename = ""; };

            // Both lists follow one section order, A, B videos, B images, an empty line, C, so
            // entry n of pub.fie_ddr pairs with entry n of pub.fie_name when the sections have
            // equal line counts.
            String url_16fen = A_html + Environment.NewLine + B_vedio_url + Environment.NewLine + B_jpg_url + Environment.NewLine + Environment.NewLine + c_jpg_url;
            String fie_16fen = A_vedio_filename + Environment.NewLine + B_vedio_filename + Environment.NewLine + B_html + Environment.NewLine + Environment.NewLine + C_jpg_filename;


            
            url_16fen = Fuc.qu_tou_wei(url_16fen, Environment.NewLine);
            fie_16fen = Fuc.qu_tou_wei(fie_16fen, Environment.NewLine);
            
            try
            {
                pub.fie_ddr = Regex.Split(url_16fen, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(fie_16fen, Environment.NewLine, RegexOptions.IgnoreCase);

                // With the non-short-circuit &, a null username is still only compared, never
                // dereferenced. A null, empty or demo_account name stops the description file.
                Boolean true_name = (usr.username != null & usr.username != "" & usr.username != "demo_account");

                // The description file needs section C on, a C address list over 20 characters and
                // a passing account test. The title file is written regardless.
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
                // An exception while splitting or writing, for example a path under pub.path_df
                // that cannot be created, makes the result false.
                re = false;
            }
            // This final test wins over re. When the joined address list has no "http", for
            // instance because all sections are off or empty, false is returned even after the
            // files were written. The "(1" prefix puts any found index at 2 or more.
            if (("(1" + url_16fen).IndexOf("http") < 1) { return false; }
            return re;
        }

        //////////////////////////////////////////////////////////////////////////////

        public String miaoshu_html(string newtext, String uurrll, String sttype)
        {
            // In nr_check mode the description is empty. Otherwise a fixed chain of tiqu cuts
            // narrows the page, from the product introduction image and the name label down to the
            // markers before later headings, the related-products block and the closing body tag.
            if (sttype == "nr_check")
            { return ""; }
            String tihuan = "";
            tihuan = newtext;

            tihuan = tiqu(tihuan, "<img alt=\"产品介绍\" s", "");
            tihuan = tiqu(tihuan, "<span class=\"STYLE1\">商品名称</span> ", "");
            tihuan = tiqu(tihuan, "", " <h5>保税国际优势：</h5>");
            tihuan = tiqu(tihuan, "", " <h5>海关通关模式:</h5>");

            tihuan = tiqu(tihuan, "", "<div id=\"product_related\"");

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
            // Cuts the listing's image carousel with chained tiqu calls and runs passjava on the
            // result. Then each full-image link attribute is rewritten into img src markup, while
            // the large-image attribute is turned into a "why" prefix, so only the full-size
            // address keeps the https src form.
            String aaa_B = shtml;
            A0Fc tea = new A0Fc();

            aaa_B = tiqu(aaa_B, "", "\"/images/grey-dark-colored.gif\"");
            aaa_B = tiqu(aaa_B, "", "ta-appears-component-name=\"listing_page_description\">");
            aaa_B = tiqu(aaa_B, " <!-- Main Image -->{tld}<div id=\"listing-image\" data-palette-listing-id=\"{tld}<ul id=\"image-carousel\">", ""); ;
            aaa_B = tiqu(aaa_B, "", "<div id=\"image-footer\">{tld}src=\"/images/grey-dark-colored.gif\"{tld}<div class=\"customize-nag clear\">"); ;

            aaa_B = tea.passjava(aaa_B);
            aaa_B = aaa_B.Replace("data-full-image-href=\"https:", "><img src=\"https:");
            aaa_B = aaa_B.Replace("data-large-image-href=\"https://", "\"why");
            aaa_B = aaa_B.Replace("data-large-image-href=\"https://", "\"why");            
            return aaa_B;
        }
        /// <summary>
        /// All cuts in this class route through this wrapper, each with a new A0Fc.
        /// </summary>
        public String tiqu(String shtml, String bfji, String btji)
        {
            A0Fc tea = new A0Fc();
            return tea.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// Sends the item id from lei and the site label from ge to A0Fc.tiqur, not the raw inputs.
        /// </summary>
        public String tiqur(String tow, String lei, String ge)
        {
            A0Fc tea = new A0Fc(); return tea.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }

        /// <summary>
        /// Cuts a buy-box region between fixed comment markers and rewrites _s.jpg? to _X.html? and
        /// _c.jpg to _l.jpg. An empty cut returns an empty string.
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
            // Every "?" becomes "&" and a trailing "&" is added, so the only "?id=" the search can
            // find is the one produced by the listing or product rewrite. .html is replaced before
            // .htm so that ".htm" cannot match inside ".html".
            url = url.Replace("?", "&"); url += "&";
            url = url.Replace("www.etsy.com/listing/", "/t?id=");
            url = url.Replace("/product-", "/t?id=");

            url = url.Replace(".shtml", "&");
            url = url.Replace(".html", "&");
            url = url.Replace(".htm", "&");

            Int32 jj = 0;
            // Example: a listing path with id segment 12345 followed by /some-title becomes
            // "/t?id=12345/some-title&". The id text "12345/some-title&" has "/" turned into "&",
            // and the cut at the first "&" leaves "12345".
            jj = url.IndexOf("?id=");
            if (jj <= 0) { jj = url.IndexOf("&id="); }
            if (jj > 0)
            {
                ul = url.Substring(jj + 4, url.Length - jj - 4);
                ul = ul.Replace("/", "&");
            }
            // If no id marker was found, ul is only "&", and the test below leaves it uncut.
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
            // Combines path_df, the item id and the fixed site label into the folder path.
            A0Fc tea = new A0Fc(); return tea.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }
        /// <summary>
        /// Returns the fixed site label through the early return, whatever url is passed.
        /// </summary>
        public String get_baselink(String url)
        {
            String url_name = null;
            url_name =  "Etsy";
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
        /// Gathers .html links from anchor elements, one per line. Each pass takes the text between
        /// the next "&lt;a" and "&lt;/a&gt;", removes every copy of "&lt;a" plus that text from the
        /// search text, and keeps it when both "http" and ".html" occur after its first character.
        /// The loop ends when no "&lt;a" remains past index 0, or after 119 passes.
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
                    String jj1 = tiqu(xc, "", ".html"); jj1 = tiqu(jj1, "", ".html");
                    if (xc.IndexOf("http") > 0)
                    {
                        // The address is put back together as "http", what tiqu returns after
                        // "http" in the part before ".html", and ".html".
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
