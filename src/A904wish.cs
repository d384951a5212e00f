/*
 * Pulls image URLs out of a web page's HTML and gives each one a file name. samlldh picks one
 * extractor by a type key. Its main path, nr, runs the page through B_zhanshi and jpg_to_url to
 * get URLs, names them with Save_filename and jpgtofilename, and stores matching link and name
 * arrays in pub.fie_ddr and pub.fie_name. Most extraction goes through tiqu, which narrows text by
 * chains of start and end markers separated by "{tld}" and skips any marker it cannot find, so a
 * failed cut returns more text rather than an empty string. Lists move between methods as strings
 * with one Environment.NewLine-separated entry per line, and a "{ok123}" marker on a line
 * separates a URL from a suffix that goes into its file name.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using allanor;
using Newtonsoft.Json.Linq;
namespace allanor
{
    /// <summary>
    /// Has no fields of its own; nr publishes results through pub.fie_ddr, pub.fie_name and
    /// pub.path_df, and tiqur reads its marker configuration from usr.datatest.
    /// </summary>
    class A904wish
    {
        /// <summary>
        /// Dispatches on sttype and returns the chosen extractor's string; "nr" and "nr_check" both
        /// run nr and return its bool as "True" or "False", and an unrecognised key returns an
        /// empty string.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)//提取源码
        {
            string actext = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                actext = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                actext = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                actext = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                actext = get_itemid(url);
            }
            else if (sttype == "get_baselink")//取网站地址
            {
                actext = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                actext = GetHttp(url);
            }
            return actext;
        }
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }
        public string http_title(string chtext)
        {

            // Gives the text between the first "<title>" and the next "</title>"; since tiqu skips
            // absent markers, a page without a title tag comes back whole, not empty.
            return tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }
        public string http_price(string chtext, string s_url)
        {

            // Both values are read by their quoted key in a JSON-like block; with currency "USD"
            // and price "12.50" the result is "USD12.50".
            string str_currency = tiqu(chtext, "\"priceCurrency\" : \"", "\", ");
            string str_price = tiqu(chtext, "\"price\" : \"", "\", ");
            string a = str_currency + str_price;
            // A result over 60 characters means a marker was missing and tiqu returned page text,
            // so the price alone is tried next and "..." is the last resort.
            if (a.Length > 60)
            {
                a = tiqu(chtext, "\"price\" : \"", "\", ");
            }
            if (a.Length > 60)
            {
                a = "...";
            }
            return a;
        }
        /// <summary>
        /// Returns the part before "{ok123}" for each line that carries the marker after its first
        /// character, one per line; lines without the marker are dropped.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            string saveffn_jpg_list = "";
            string s_lk = "";
            string[] ailib_a_null = Regex.Split(ailibaba_html, System.Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string ailibaba_line_text in ailib_a_null)
            {
                s_lk = ailibaba_line_text;
                if (s_lk.IndexOf("{ok123}") > 0)
                {
                    s_lk = Regex.Split(s_lk, "{ok123}", RegexOptions.IgnoreCase)[0];
                    saveffn_jpg_list = saveffn_jpg_list + s_lk + System.Environment.NewLine;
                }

            }
            // Each Replace turns pairs of breaks into one, so two passes shrink runs of up to
            // four; the {end} passes strip up to two trailing breaks and then delete the sentinel,
            // and the {str} passes do the same at the start. For lines "a{ok123}x", "b",
            // "c{ok123}y" the result is "a" and "c" on two lines.
            saveffn_jpg_list = saveffn_jpg_list.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            saveffn_jpg_list = saveffn_jpg_list.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            saveffn_jpg_list = (saveffn_jpg_list + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            saveffn_jpg_list = (saveffn_jpg_list + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            saveffn_jpg_list = (saveffn_jpg_list + "{end}").Replace("{end}", "");
            saveffn_jpg_list = ("{str}" + saveffn_jpg_list).Replace("{str}" + System.Environment.NewLine, "{str}");
            saveffn_jpg_list = ("{str}" + saveffn_jpg_list).Replace("{str}" + System.Environment.NewLine, "{str}");
            saveffn_jpg_list = saveffn_jpg_list.Replace("{str}", "");
            return saveffn_jpg_list;

        }
        /// <summary>
        /// Builds one name per non-empty line: the title prefix, a three-digit counter, any suffix
        /// after "{ok123}", a dot, and the extension taken from the URL's file name.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // The counter starts at 1001 and loses its first digit, giving "001", "002" and so on;
            // at 2000 the digits run from "000" again.
            int i_number = 1001;
            string saveffn_jpg_list = "";
            string saveffn_jpg_a = "";
            string ailibaba_a_pianduan_t_e = "jpg";
            string[] ailib_a_null = Regex.Split(ailibaba_html, System.Environment.NewLine, RegexOptions.IgnoreCase);
            for (int ia = 0; ia < ailib_a_null.Length; ia++)
            {


                // Empty lines get no name and do not advance the counter, so names follow the
                // non-empty lines of the input in order.
                if (ailib_a_null[ia] != "")
                {
                    ailibaba_a_pianduan_t_e = ailib_a_null[ia];

                    string ailibaba_a_pianduan_b = "";

                    // A marker at index 0 is not split, so such a line is used whole, marker
                    // included; only the first piece after the marker becomes the suffix.
                    if (ailibaba_a_pianduan_t_e.IndexOf("{ok123}") > 0)
                    {
                        string[] ok_fen_ge = Regex.Split(ailibaba_a_pianduan_t_e, "{ok123}", RegexOptions.IgnoreCase);
                        ailibaba_a_pianduan_t_e = ok_fen_ge[0];
                        ailib_a_null[ia] = ok_fen_ge[0];
                        ailibaba_a_pianduan_b = ok_fen_ge[1];
                    }
                    // jpgtofilename ends each name with a line break; the appended break
                    // guarantees one is found, so this keeps the first name even when the result
                    // is empty.
                    ailibaba_a_pianduan_t_e = jpgtofilename(ailib_a_null[ia]) + System.Environment.NewLine;
                    ailibaba_a_pianduan_t_e = ailibaba_a_pianduan_t_e.Substring(0, ailibaba_a_pianduan_t_e.IndexOf(System.Environment.NewLine));
                    // Drops everything up to and including the first dot, up to three times:
                    // "abc.jpg" gives "jpg", while "a.b.c.d.png" stops at "d.png". A name with no
                    // dot is used whole as the extension.
                    if (ailibaba_a_pianduan_t_e.IndexOf(".") >= 0)
                    {
                        ailibaba_a_pianduan_t_e = ailibaba_a_pianduan_t_e.Substring(ailibaba_a_pianduan_t_e.IndexOf(".") + 1, ailibaba_a_pianduan_t_e.Length - ailibaba_a_pianduan_t_e.IndexOf(".") - 1);
                        if (ailibaba_a_pianduan_t_e.IndexOf(".") >= 0)
                        {
                            ailibaba_a_pianduan_t_e = ailibaba_a_pianduan_t_e.Substring(ailibaba_a_pianduan_t_e.IndexOf(".") + 1, ailibaba_a_pianduan_t_e.Length - ailibaba_a_pianduan_t_e.IndexOf(".") - 1);
                        }
                        if (ailibaba_a_pianduan_t_e.IndexOf(".") >= 0)
                        {
                            ailibaba_a_pianduan_t_e = ailibaba_a_pianduan_t_e.Substring(ailibaba_a_pianduan_t_e.IndexOf(".") + 1, ailibaba_a_pianduan_t_e.Length - ailibaba_a_pianduan_t_e.IndexOf(".") - 1);
                        }
                    }
                    saveffn_jpg_a = Zdy_title + i_number.ToString().Substring(1, i_number.ToString().Length - 1) + ailibaba_a_pianduan_b + "." + ailibaba_a_pianduan_t_e;

                    if (saveffn_jpg_list == "")
                    {
                        saveffn_jpg_list = saveffn_jpg_a + System.Environment.NewLine;
                    }
                    else
                    {
                        saveffn_jpg_list = saveffn_jpg_list + saveffn_jpg_a + System.Environment.NewLine;
                    }


                    i_number = i_number + 1;
                }


            }
            saveffn_jpg_list = saveffn_jpg_list.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            saveffn_jpg_list = saveffn_jpg_list.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            saveffn_jpg_list = (saveffn_jpg_list + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            saveffn_jpg_list = (saveffn_jpg_list + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            saveffn_jpg_list = (saveffn_jpg_list + "{end}").Replace("{end}", "");
            saveffn_jpg_list = ("{str}" + saveffn_jpg_list).Replace("{str}" + System.Environment.NewLine, "{str}");
            saveffn_jpg_list = ("{str}" + saveffn_jpg_list).Replace("{str}" + System.Environment.NewLine, "{str}");
            saveffn_jpg_list = saveffn_jpg_list.Replace("{str}", "");
            return saveffn_jpg_list;

        }

        public void swte(string shtml, string name)//测试编码
        {
            // Writes shtml as UTF-8 to name.htm in d:\123 and starts that file; WriteAllText
            // throws if the folder does not exist.
            File.WriteAllText(@"d:\123\" + name + ".htm", shtml, Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start(@"d:\123\" + name + ".htm");
        }
        public string flieformat(string name)//转换可用做文件名
        {
            // Null becomes empty; then <, >, backslash, slash, *, :, ?, double quote and space are
            // removed, and only whole Environment.NewLine sequences are taken out, so a lone line
            // feed on a CR-LF platform stays.
            name = name ?? "";
            name = name.Replace("<", "");
            name = name.Replace(">", "");
            name = name.Replace(@"\", "");
            name = name.Replace(@"/", "");
            name = name.Replace(@"*", "");
            name = name.Replace(@":", "");
            name = name.Replace(@"?", "");
            name = name.Replace(@""""+"", "");
            name = name.Replace(@" ", "");
            name = name.Replace(System.Environment.NewLine, "");
            return name;
        }
        public bool nr(string shtml, string url)
        {


            // The pub fields are cleared first, so if the split below throws, the previous page's
            // lists are not left in place.
            bool bool_nr = true;
            //两个保存变量初始化
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang a101dao_http = new A0daohang();
            string sekw = a101dao_http.http_title(shtml, url + "&lk={ml}");
            string str_ailibaba = url + "&lk={ml}";
            // The built URL carries "{ml}" and "{ti}" placeholders and the title from http_title;
            // when url already contains "&ttii={ti}", only "&lk={ml}" is added.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                str_ailibaba = url + "?&lk={ml}&ttii={ti}" + sekw + "&end=0";
            }

            pub.path_df = a101dao_http.load_path(loadfile.tulaodiset("0", "", ""), str_ailibaba);

            string firname = "";

            string firname_a = Save_filename(firname, "A" + usr.half_filename("产品"));
            string ail_jpg_a = JPG_Save_filename(firname);

            // Group B: B_zhanshi cuts the photo-URL block out of the page, jpg_to_url turns it
            // into one image URL per line, and Save_filename names each of those lines with the B
            // prefix.
            string xinwen_a_zsh = B_zhanshi(shtml, url);
            string ailibaba_html = jpg_to_url(xinwen_a_zsh);

            string ailij = Save_filename(ailibaba_html, "B" + usr.half_filename("展示"));
            string calcname = "";
            //抓描述

            calcname = "";

            string descrip = jpg_to_url(calcname);


            string descrip_re = Save_filename(descrip, "C" + usr.half_filename("描述"));






            // When a group is switched off, its link list is blanked, and so are the gallery names.
            if (!usr.pic_bool("A"))
            {
                // For groups A and C only the link lists are cleared; firname_a and descrip_re
                // keep their names.
                ail_jpg_a = "";

            }
            if (!usr.pic_bool("B"))
            {
                ailibaba_html = "";
                ailij = "";
            }
            if (!usr.pic_bool("C"))
            {
                descrip = "";
            }

            // Links and names are joined in the same A, B, C order, so index i in pub.fie_ddr
            // matches index i in pub.fie_name as long as each group gives both lists the same
            // count.
            string list_http = ail_jpg_a + System.Environment.NewLine + ailibaba_html + System.Environment.NewLine + descrip;
            string fie_name = firname_a + System.Environment.NewLine + ailij + System.Environment.NewLine + descrip_re;
            list_http = Fuc.qu_tou_wei(list_http, System.Environment.NewLine);
            fie_name = Fuc.qu_tou_wei(fie_name, System.Environment.NewLine);
            try
            {
                pub.fie_ddr = Regex.Split(list_http, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(fie_name, System.Environment.NewLine, RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    bool_nr = false;
                }
                else
                {
                    bool_nr = true;
                }
            }
            catch
            {
                bool_nr = false;
            }

            // The "(1" prefix pushes any hit to index 2 or later, so this test fails only when
            // "http" does not occur at all; nr then returns false even though the arrays are set.
            if (("(1" + list_http).IndexOf("http") < 1)
            {
                return false;
            }

            return bool_nr;
        }
        /// <summary>
        /// Joins, in page order, the &lt;ul&gt; blocks that mention the URL's item id, the second
        /// image host string and "jpg"; a page without either host string after its first character
        /// gives an empty string.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string jpg_listp = "";
            string s_lk = "";
            if ((ailibaba_html.IndexOf("jpg") < 0) && (ailibaba_html.IndexOf("cdn.com/imgextra") < 0))
            {
                jpg_listp = "";
                s_lk = "";
            }

            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                // Each match runs from a "<ul" to the nearest "</ul>".
                string sPattern = "<ul[\\s\\S]*?</ul>";
                MatchCollection matches_hand = Regex.Matches(ailibaba_html, sPattern, RegexOptions.IgnoreCase);
                if (matches_hand.Count > 0)
                {
                    for (int jj = 0; jj < matches_hand.Count; jj++)
                    {
                        // get_itemid is called once per block; when it returns an empty id,
                        // IndexOf finds it at 0, the > 0 test fails and no block is kept.
                        if (matches_hand[jj].Value.IndexOf(get_itemid(url)) > 0 & matches_hand[jj].Value.IndexOf("c.aliimg.com") > 0 && matches_hand[jj].Value.IndexOf("jpg") > 0)
                        {
                            s_lk = s_lk + matches_hand[jj];
                        }
                    }
                }

                jpg_listp = s_lk + jpg_listp;
            }




            return jpg_listp;


        }

        public string B_zhanshi(string shtml, string url)
        {
            // Every CR-LF, LF-CR, LF or CR becomes a {NewLine} placeholder so mixed endings are
            // treated alike; the two-character forms must go first or each would turn into two
            // placeholders.
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            // Runs of placeholders shrink before converting back: a run of nine becomes three,
            // then one; a run of four becomes two, then one.
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", System.Environment.NewLine);




            string b_zhs = "";
            // Keeps the text after "mainContestObj" and then after the first
            // "\"extra_photo_urls\":" that follows it; the next call ends it at the first
            // "</script>" and then at ", \"active_sweep\":" inside that.
            b_zhs = tiqu(shtml, "mainContestObj{tld}\"extra_photo_urls\":", "");
            b_zhs = tiqu(b_zhs, "", "</script>{tld}, \"active_sweep\":{tld}");
            b_zhs = b_zhs.Replace("-small.jpg", "-big.jpg");
            string b_zhs_one = b_zhs;
            // In a copy, sizes 0 to 39 in "-N-big.jpg" are all set to 1; a number of 40 or more is
            // left as it is.
            for (int i_big = 0; i_big < 40; i_big++)
            {
                b_zhs_one = b_zhs_one.Replace("-" + i_big.ToString() + "-big.jpg", "-1-big.jpg");
            }
            // Returns three variants back to back: for "x-5-small.jpg" the output holds
            // "x-0-big.jpg", then "x-1-big.jpg", then "x-5-big.jpg".
            b_zhs = b_zhs_one.Replace("-1-big.jpg", "-0-big.jpg") + b_zhs_one + b_zhs;

            return b_zhs;
        }

        /// <summary>
        /// Narrows shtml by marker chains split on "{tld}": each start marker in turn keeps the
        /// text after its first occurrence, then each end marker in turn keeps the text before its
        /// first occurrence. tiqu("a&lt;b&gt;c&lt;/b&gt;d", "&lt;b&gt;", "&lt;/b&gt;") gives "c";
        /// empty pieces are skipped, so "" means no cut on that side.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            //取前
            string[] bfj = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int a = 0; a < bfj.Length; a++)
            {
                if (bfj[a] != "")
                {
                    int _bflength = bfj[a].Length;
                    // A missing start marker gives offset 0, which leaves the text as it is
                    // instead of emptying it.
                    int shtml_n = shtml.IndexOf(bfj[a]);
                    if (shtml_n < 0)
                    {
                        shtml_n = 0;
                    }
                    else if (shtml_n == 0)
                    {
                        shtml_n = shtml_n + _bflength;
                    }
                    else
                    {
                        shtml_n = shtml_n + _bflength;
                    }

                    int shtml_length = shtml.Length;
                    // If the marker ends exactly at the end of the text, nothing follows it, and
                    // the text is kept whole rather than becoming empty.
                    if (shtml_length - shtml_n > 0)
                    {
                        shtml = shtml.Substring(shtml_n, shtml_length - shtml_n);
                    }
                }
            }
            //取后
            string[] btj = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int a = 0; a < btj.Length; a++)
            {
                if (btj[a] != "")
                {
                    int bti = 0;
                    int shtml_n = shtml.IndexOf(btj[a]);
                    // bti is always 0; an end marker that is missing or found at index 0 leaves
                    // the text unchanged, so end markers never turn non-empty text into an empty
                    // string.
                    if ((shtml_n - bti) > 0)
                    {
                        shtml = shtml.Substring(0, shtml_n - bti);
                    }
                }
            }
            return shtml;
        }
        public string tiqur(string tow, string lei, string ge)
        {
            // Reads a stored marker from usr.datatest through three nested slices: after "{tow}"
            // up to "{6999}", inside that after "{lei}" up to "{6715}", then after "{ge}" up to
            // "{2399}", and decodes the result with zhuanma. A missing tag is skipped by tiqu, so
            // an unknown key returns a wider slice, not an empty string.
            string shaw = tiqu(usr.datatest, "{" + tow + "}", "{6999}");//类
            string shaw_lei = tiqu(shaw, "{" + lei + "}", "{6715}");//字段

            string s_hand = "";
            if (ge == "T")//类
            {
                s_hand = tiqu(shaw_lei, "{" + ge + "}", "{2399}");
            }
            else
            {
                s_hand = tiqu(shaw_lei, "{" + ge + "}", "{2399}");
            }
            return zhuanma(s_hand);
        }
        public string zhuanma(string tow)
        {

            // Turns each of the four $CN tokens back into <, >, a space or a double quote; the
            // rest of the text is left unchanged.
            tow = tow.Replace("$CNXY", "<");
            tow = tow.Replace("$CNDY", ">");
            tow = tow.Replace("$CNKG", " ");
            tow = tow.Replace("$CNYH", "\"");




            return tow;
        }

       



        public string A_zhutu(string shtml, string url)
        {
            // An empty page returns "" at once; for URLs containing the first host string, the
            // start and end markers come from usr.datatest through tiqur (T for the start, W for
            // the end), and every other URL uses a fixed chain.
            if (shtml == "")
            {
                return "";
            }
            string s_fid_a = shtml;
            string ah = tiqur("A8cn", "A_zhutu", "T");
            string bt = tiqur("A8cn", "A_zhutu", "W");



            if (url.IndexOf("amazon.cn") > 0)
            {
                s_fid_a = tiqu(shtml, ah, bt);
            }
            else if (url.IndexOf("amazon.com") > 0)
            {
                // Start chain: the twisterNonJsData span, then the hidden ASIN input, then the
                // first colour list item; the end is cut at whichever of the jQuery execute call,
                // the variation_size_name div or "</ul>" comes first.
                s_fid_a = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            else
            {
                s_fid_a = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");




            }

            if (s_fid_a == "")
            {
                return "";
            }
            else
            {
                return s_fid_a;
            }

        }
        public string miaoshu_html(string newtext)
        {
            string a_miaoshu_list = "";
            // The host test runs on the page text, not on a URL; a page without the host string
            // gives an empty description.
            if (newtext.IndexOf("amazon.cn") > 0)
            {

                // The start chain narrows to the description header; the end cut lands at
                // whichever of the bucket cell, the review popup script, the detail bullets div,
                // reviewBucketHeader or the review heading appears first.
                string shaw_a = tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>",
             "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
                a_miaoshu_list = shaw_a;
                string cdg_a = "class=\"a-carousel-col a-carousel-right\"";

                // A carousel column found past offset 100 splits the text; sh_lf runs to 38
                // characters past the marker's start, which is the whole marker except its closing
                // quote.
                if (shaw_a.IndexOf(cdg_a) > 0 && shaw_a.IndexOf(cdg_a) > 100)
                {
                    string sh_lf = shaw_a.Substring(0, shaw_a.IndexOf(cdg_a) + 38);

                    // If the text before the marker holds a bucket cell or an aplus div, that part
                    // is kept as the description; otherwise it is removed, and Replace takes out
                    // every copy of it, not just the leading one. The same rule repeats for each
                    // marker below.
                    if (sh_lf.IndexOf("td class=\"bucket\">") > 0 || sh_lf.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        shaw_a = sh_lf;
                    }
                    else
                    {
                        shaw_a = shaw_a.Replace(sh_lf, "");
                    }
                }
                string cd = "a-carousel-heading";
                if (shaw_a.IndexOf(cd) > 0 && shaw_a.IndexOf(cd) > 100)
                {

                    string sh_lf = shaw_a.Substring(0, shaw_a.IndexOf(cd));
                    if (sh_lf.IndexOf("td class=\"bucket\">") > 0 || sh_lf.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        shaw_a = sh_lf;
                    }
                    else
                    {
                        shaw_a = shaw_a.Replace(sh_lf, "");
                    }

                    if (shaw_a.IndexOf(cd) > 0)
                    {
                        sh_lf = shaw_a.Substring(0, shaw_a.IndexOf(cd));
                        if (sh_lf.IndexOf("td class=\"bucket\">") > 0 || sh_lf.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            shaw_a = sh_lf;
                        }
                        else
                        {
                            shaw_a = shaw_a.Replace(sh_lf, "");

                        }
                    }
                }
                cd = "a-spacing-mini";
                if (shaw_a.IndexOf(cd) > 0 && shaw_a.IndexOf(cd) > 100)
                {

                    string sh_lf = shaw_a.Substring(0, shaw_a.IndexOf(cd));
                    if (sh_lf.IndexOf("td class=\"bucket\">") > 0 || sh_lf.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        shaw_a = sh_lf;
                    }
                    else
                    {
                        shaw_a = shaw_a.Replace(sh_lf, "");
                    }

                }
                cd = "a-spacing-micro";
                if (shaw_a.IndexOf(cd) > 0 && shaw_a.IndexOf(cd) > 100)
                {

                    string sh_lf = shaw_a.Substring(0, shaw_a.IndexOf(cd));
                    if (sh_lf.IndexOf("td class=\"bucket\">") > 0 || sh_lf.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        shaw_a = sh_lf;
                    }
                    else
                    {
                        shaw_a = shaw_a.Replace(sh_lf, "");
                    }

                }
                cd = "reviewBucketHeader";
                int _ckcdg = shaw_a.IndexOf(cd);
                // Review sections are cut only when their marker lies past offset 100, so a marker
                // near the start cannot empty the description.
                if (_ckcdg > 100)
                {

                    shaw_a = shaw_a.Substring(0, _ckcdg);

                }

                cd = "商品评论";
                _ckcdg = shaw_a.IndexOf(cd);
                if (_ckcdg > 100)
                {

                    shaw_a = shaw_a.Substring(0, _ckcdg);

                }
                a_miaoshu_list = shaw_a;

            }
            else
            {
                a_miaoshu_list = "";
            }
            return a_miaoshu_list;
        }
        public string cheackneirong(string newtext, string url)
        {
            // Removes anchors that link to other items, keeping links to the current item id and
            // same-page "#" links; when get_itemid returns an empty id, nothing is removed.
            string sPattern = @"<a\s*[^>]*>([\s\S]+?)</a>";

            string wis_ai_id = get_itemid(url);
            // NUL, CR and LF each become two spaces before matching; the match list is taken once,
            // and the removals below act on newtext, not on that list.
            newtext = newtext.Replace("\0", "  ");//unicode 0 空格
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            MatchCollection matches_hand = Regex.Matches(newtext, sPattern, RegexOptions.IgnoreCase);
            for (int brohj = 0; brohj < matches_hand.Count; brohj++)
            {
                if (wis_ai_id != "")
                {
                    // Only anchors longer than 23 characters are examined, and only while the id
                    // is shorter than 80 characters.
                    if ((matches_hand[brohj].Value.Length - 3 > 20) && (wis_ai_id.Length < 80))
                    {

                        string by2 = matches_hand[brohj].Value;
                        // A candidate must contain "detail" or "item" and an absolute http href,
                        // both after its first character; it is kept if it has "&id=" or "?id="
                        // followed by the id, a "#" href, or the id followed by ".html".
                        if ((by2.IndexOf("detail") > 0 || by2.IndexOf("item") > 0)
                            && (by2.IndexOf("href=\"http") > 0))
                        {

                            if ((by2.IndexOf("&id=" + wis_ai_id) > 0
                                || by2.IndexOf("?id=" + wis_ai_id) > 0
                                || by2.IndexOf("href=\"#") > 0
                                || by2.IndexOf(wis_ai_id + ".html") > 0))
                            {

                            }
                            else
                            {
                                // Replace removes every copy of this anchor text from the page.
                                newtext = newtext.Replace(matches_hand[brohj].Value, "");
                            }
                        }


                    }
                }
            }
            return newtext;
        }
        #region   验证URL地址是否有效
        public bool Validatedata(String input)
        {
            /*
             验证URL地址是否有效
             */
            String sqlString = @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?";
            return Regex.IsMatch(input, sqlString);
        }
        #endregion VaildataIsUrl()




        public string get_itemid(string url)
        {
            url = url + "&t=";
            string idstr = null;

            if ((url.IndexOf("/c/") >= 0) | (url.IndexOf("#cid=") >= 0))
            {
                url = url + "{e}";
                url = url.Replace("?", "&");
                url = url.Replace("#cid=", "?id=");
                url = url.Replace("/c/", "?id=");
                url = url.Replace("?itemID=", "?id=");
                url = url.Replace("&itemID=", "?id=");
                url = url.Replace("/product/", "?id=");
                url = url.Replace("/dp/", "?id=");
                url = url.Replace(".html", "{e}");
                url = url.Replace("&ref", "&ref=");
                url = url.Replace("/ref", "&ref=");
                url = url.Replace("/?", "{e}");
                url = url.Replace("/&", "{e}");
                url = url.Replace("/{e}", "{e}");


                url = url.Replace("/", "_XX");
            }
            int idurlh = 0;
            // A "?id=" at index 0 is ignored and "&id=" is tried next; if neither is found, idstr
            // stays null, null + "{e}" is "{e}", and the result is empty.
            idurlh = url.IndexOf("?id=");
            if (idurlh <= 0) { idurlh = url.IndexOf("&id="); }
            if (idurlh > 0)
            {
                idstr = url.Substring(idurlh + 4, url.Length - idurlh - 4);
            }
            idstr = idstr + "{e}";
            int wis_id_n = idstr.IndexOf("{e}");
            if (wis_id_n == 0)
            {
                idstr = "";
            }
            // The id is cut at the first "{e}" and passed through long150; a one-character id
            // skips this step and relies on the "&" cut below.
            if (wis_id_n > 1)
            {
                idstr = long150(idstr.Substring(0, wis_id_n));
            }
            idstr = tiqu(idstr, "", "&");
            return idstr;



        }

        /// <summary>
        /// Keeps the text before the first newline, #, :, *, ?, &gt;, &lt;, |, double quote or
        /// backslash, turns slashes into underscores, and cuts long values to 150 characters;
        /// "ab/cd:ef" gives "ab_cd".
        /// </summary>
        private string long150(string str)//限在150个字符
        {
            string long150 = "";

            string oldtext = str + "{g}";

            oldtext = oldtext.Replace("\n", "{g}");
            oldtext = oldtext.Replace("#", "{g}");
            oldtext = oldtext.Replace(":", "{g}");
            oldtext = oldtext.Replace("*", "{g}");
            oldtext = oldtext.Replace("?", "{g}");
            oldtext = oldtext.Replace(">", "{g}");
            oldtext = oldtext.Replace("<", "{g}");
            oldtext = oldtext.Replace("|", "{g}");
            oldtext = oldtext.Replace("\"", "{g}");
            oldtext = oldtext.Replace("\\", "{g}");
            str = oldtext.Replace("/", "_");
            string[] fe_str = Regex.Split(str, "{g}", RegexOptions.IgnoreCase);
            str = fe_str[0];



            if ((str + "1").Length < 150)
            {
                long150 = str;
            }
            else
            {
                long150 = str.Substring(0, 150);
            }
            return long150;


        }
        public string base_mulu(string path_df, string url)
        {
            // Builds path_df\<site label>_<item id>\ from get_baselink and get_itemid and passes
            // it to loadfile.creat_path; any exception from that call is swallowed and the path is
            // returned anyway.
            string a_wis_id = get_itemid(url);

            string baseaa = null;
            string t_001_4 = null;

            t_001_4 = get_baselink(url);
            baseaa = path_df + "\\" + t_001_4 + "_" + a_wis_id + "\\";

            // Each pass turns a doubled backslash into one, which covers a path_df that already
            // ends in a backslash.
            baseaa = baseaa.Replace("\\\\", "\\");//防止有两个
            baseaa = baseaa.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(baseaa);
            }
            catch
            { }
            return baseaa;
        }
        public string get_baselink(string url)
        {
            string baselink = null;
            int baseplace = 0;


            if (url.IndexOf("wish.com") >= 0)
            {
                baselink = "Wish";

            }

            else
            {

                baselink = url;
                baseplace = baselink.IndexOf("?");
                if (baseplace < 1)
                {
                    baseplace = baselink.IndexOf("#");
                }
                if (baseplace < 1)
                {
                    baseplace = baselink.IndexOf("&");
                }
                if (baseplace > 0)
                {
                    baselink = baselink.Substring(0, baseplace);
                }
                if ((baselink + "11111111111").Substring(0, 7) == "http://")
                {
                    baselink = baselink.Substring(7, baselink.Length - 7);
                }
            }
            baselink = baselink.Replace(":", "_");
            if (baselink == "")
            { baselink = "test"; }
            baselink = baselink.Replace("?", "§");
            baselink = baselink.Replace("*", "♥");
            baselink = baselink.Replace("#", "");
            baselink = baselink.Replace("/", "_");
            baselink = baselink.Replace(".", "_");
            baselink = baselink.Replace("/", "_");
            baselink = baselink.Replace("=", "den");
            baselink = baselink.Replace("&", "lian");
            baselink = baselink.Replace(@"\", "_");
            baselink = baselink.Replace("\"", "_");
            baselink = baselink.Replace("<", "_");
            baselink = baselink.Replace(">", "_");
            baselink = baselink.Replace("|", "_");
            // An empty URL gives "test"; labels over 50 characters keep only their last 50.
            if (baselink.Length > 50)
            {
                baselink = baselink.Substring(baselink.Length - 50, 50);
            }


            return baselink;

        }
        //*************取url表面文字*************
        public string jpgtofilename(string newtext)
        {
            string jpg_wj_now = "";
            string jpg_wj = "";
            string[] snow3 = Regex.Split(newtext, System.Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string url_bbb_c_1 in snow3)
            {
                jpg_wj_now = url_bbb_c_1;
                if (jpg_wj_now != "")
                {
                    string[] duan_ljg_a = Regex.Split(jpg_wj_now, "/", RegexOptions.IgnoreCase);
                    for (int i_url = 0; i_url < duan_ljg_a.Length; i_url++)
                    {
                        
                        string m_a = duan_ljg_a[i_url];
                        if (m_a.IndexOf("?") > 0 || i_url == duan_ljg_a.Length - 1)
                        {
                            jpg_wj_now = m_a;
                            break;
                        }
                        
                    }

                    // Parentheses also become "?", so "x(1).png" is cut to "x"; a part that is
                    // only "(" or ")" becomes "_.jpg".
                    jpg_wj_now = jpg_wj_now.Replace("/", "?");
                    jpg_wj_now = jpg_wj_now.Replace("(", "?");
                    jpg_wj_now = jpg_wj_now.Replace(")", "?");
                    if (jpg_wj_now == "?")
                    {
                        jpg_wj_now = "_.jpg";
                    }
                    // A "?" at index 0 is not cut, so "(a).jpg" stays as "?a?.jpg".
                    if (jpg_wj_now.IndexOf("?") > 0)
                    {
                        jpg_wj_now = jpg_wj_now.Substring(0, jpg_wj_now.IndexOf("?"));
                    }
                }
                if (jpg_wj_now != "")
                {
                    jpg_wj = jpg_wj + jpg_wj_now + System.Environment.NewLine;
                }
            }


            return jpg_wj;
        }

        public string jpg_to_url(string newtext)
        {
            // Line breaks become double quotes and one more is added at the end, so every URL is
            // followed by a character that ends the regex match below.
            newtext = newtext.Replace(System.Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            // Thumbnail names ending ".jpg_50x50.jpg" become plain ".jpg", so a thumbnail and its
            // full image give the same URL.
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            // Text shorter than 20 characters after these steps returns "" at once.
            if (newtext.Length < 20)
            {
                return "";
            }
            string finame = "";




            if (newtext.IndexOf("http") > 0)
            {
                // The lazy match runs from "http" to the first single quote, double quote, caret
                // or whitespace, and that end character is part of the value.
                string sPattern = @"http(.*?)['" + "\"" + @"^\s]";
                MatchCollection matches_hand = Regex.Matches(newtext, sPattern, RegexOptions.IgnoreCase);
                for (int i1 = 0; i1 < matches_hand.Count; i1++)
                {
                    string jpg_wj_now = matches_hand[i1].Value.ToLower();
                    // A match is kept when its lower-case form has .jpg, .gif, .tif, .png or .jpeg
                    // after its first character and contains neither .bmp nor "product/small/";
                    // the "+++" prefix puts any hit at index 3 or later, so < 1 means absent.
                    if ((jpg_wj_now.IndexOf(".jpg") > 0 | jpg_wj_now.IndexOf(".gif") > 0 | jpg_wj_now.IndexOf(".tif") > 0 | jpg_wj_now.IndexOf(".png") > 0 | jpg_wj_now.IndexOf(".jpeg") > 0) & jpg_wj_now.IndexOf(".bmp") < 0 && ("+++"+jpg_wj_now).IndexOf("product/small/") <1)
                    {


                        int jpg_wj_xunh = matches_hand[i1].Value.Length;
                        jpg_wj_xunh = jpg_wj_xunh - 1;
                        // The original-case value minus its end character is used; values longer
                        // than five characters are added, with ".jpg_400x400." shortened to "."
                        // and everything from "{ok123}" on removed.
                        string jpg_wj_now1 = matches_hand[i1].Value.Substring(0, jpg_wj_xunh);
                        if (jpg_wj_xunh > 5)
                        {
                            jpg_wj_now1 = jpg_wj_now1.Replace(".jpg_400x400.", ".");
                            int finame_i = jpgtofilename(jpg_wj_now1).Length;
                            if (jpg_wj_now1.IndexOf("{ok123}") > 0)
                            {
                                //默认ok不参与处理，直接放过去
                                jpg_wj_now1 = Regex.Split(jpg_wj_now1, "{ok123}", RegexOptions.IgnoreCase)[0];
                            }
                            
                            finame = finame + jpg_wj_now1 + System.Environment.NewLine;

                        }
                    }
                }



            }

            if (finame != null)
            {
                string finame_v2a = "";
                string finame_v2a_e = "";
                // Removes near-duplicates. A URL with "._" after index 10 becomes the part before
                // "._" plus ".jpg", and is compared without its first seven characters. Any other
                // URL longer than 15 characters is compared without its last four.
                string[] v2a_sh = Regex.Split(finame, System.Environment.NewLine, RegexOptions.IgnoreCase);
                for (int im1 = 0; im1 < v2a_sh.Length; im1++)
                {
                    int _finame_v2a_ne = v2a_sh[im1].IndexOf("._");
                    if (_finame_v2a_ne > 10)
                    {
                        string finame_v2a_tamege_f = v2a_sh[im1].Substring(0, _finame_v2a_ne);
                        string finame_v2a_tamege = v2a_sh[im1].Substring(7, _finame_v2a_ne - 7);

                        if (("{Te}" + finame_v2a).IndexOf(finame_v2a_tamege) <= 3)
                        {
                            finame_v2a_e = finame_v2a_e + System.Environment.NewLine + finame_v2a_tamege_f + ".jpg";
                            finame_v2a = finame_v2a + finame_v2a_tamege_f + ".jpg";
                        }
                    }
                    else if (v2a_sh[im1].Length > 15)
                    {
                        string finame_v2a_tamege_f = v2a_sh[im1].Substring(0, v2a_sh[im1].Length - 4);

                        if (("{Te}" + finame_v2a).IndexOf(finame_v2a_tamege_f) <= 3)
                        {
                            finame_v2a_e = finame_v2a_e + System.Environment.NewLine + v2a_sh[im1];
                            finame_v2a = finame_v2a + v2a_sh[im1];
                        }
                    }
                }
                // If no URL passes the second pass, the regex list is kept; otherwise only the
                // shorter list is used, and the break it starts with is removed below.
                if (finame_v2a_e != "")
                {
                    finame = finame_v2a_e;
                }
            }
            if (finame != null)
            {
                // Collapses blank lines and trims both ends as in JPG_Save_filename; with three
                // pairing passes, runs of up to eight breaks become one.
                finame = finame.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (finame != null)
                {
                    finame = finame.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    finame = finame.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    finame = (finame + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    finame = (finame + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    finame = (finame + "{end}").Replace("{end}", "");
                    finame = ("{str}" + finame).Replace("{str}" + System.Environment.NewLine, "{str}");
                    finame = ("{str}" + finame).Replace("{str}" + System.Environment.NewLine, "{str}");
                    finame = finame.Replace("{str}", "");
                }
            }
            return finame;
        }


    }
}
