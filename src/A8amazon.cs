/*
 * Pulls a product title, price, item ID and image address lists out of downloaded shopping pages,
 * mostly for URLs containing "amazon.cn" or "amazon.com". Nearly every extraction goes through
 * tiqu, which cuts text between "{tld}"-separated start and end markers. samlldh dispatches on a
 * type string, while nr builds three image groups: A from A_zhutu, B from B_zhanshi and C from the
 * description. Each group becomes an address list and a matching list of numbered file names,
 * which nr publishes as the aligned arrays pub.fie_ddr and pub.fie_name. Lines passed between
 * jpg_to_url_forzhutu, Save_filename and JPG_Save_filename carry a label separated by "{ok123}".
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace allanor
{
    class A8amazon
    {
        /// <summary>
        /// Dispatches on sttype. An unrecognised sttype returns an empty string, and "nr" or
        /// "nr_check" return nr's bool as the text "True" or "False".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            String lefttext = "";
            if (sttype == "nr" | sttype == "nr_check")
            { lefttext = nr(strHTML, url).ToString(); }
            else if (sttype == "http_title")
            { lefttext = http_title(strHTML); }

            else if (sttype == "http_price")
            { lefttext = http_price(strHTML, url); }

            else if (sttype == "get_itemid")
            { lefttext = get_itemid(url); }

            else if (sttype == "get_baselink")
            { lefttext = get_baselink(url); }
            else if (sttype == "GetHttp")
            { lefttext = GetHttp(url); }

            return lefttext;
        }

        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequestutf8(url);
        }

        public String http_title(string chtext)
        {
            // IndexOf <= 0 treats a "<title>" at position 0 the same as a missing one. In either
            // case the product-title element's id attribute is turned into a "<title>" start
            // marker for tiqu.
            if (chtext.IndexOf("<title>") <= 0)
            {
                chtext = chtext.Replace("id=\"productTitle\">", "<title>");
            }
            // Example: "x<title>Hi</title>y" becomes "Hi</title>y" after the start marker and "Hi"
            // after cutting at "</title>". Each further end marker can only shorten the result.
            return tiqu(chtext, "<title>{tld}", "</title>{tld}<table{tld}<script{tld}<div{tld}<a{tld}<sp{tld}<l{tld}");

        }
        public String http_price(string chtext, string s_url)
        {
            string text;
            text = tiqu(chtext, "<span itemprop=\"lowPrice\">{tld}", "<{tld}");
            // When its start marker is missing, tiqu returns the uncut page, so a result over 60
            // characters counts as a failed extraction and the second source is tried.
            if (text.Length > 60)
            {
                text = "";
                text = tiqu(chtext, "totalValue: \"{tld}", "\"{tld}");
                if (text.Length > 60)
                {
                    text = "";
                }
            }
            else
            {
                // Only the first source gets the "US$" prefix. The fallback value is returned as
                // found.
                text = "US$" + text;
            }
            return text;

        }
        /// <summary>
        /// Keeps the address part of each labelled line. Lines built by jpg_to_url_forzhutu always
        /// contain "{ok123}", so this output lines up one-to-one with Save_filename's names for the
        /// same input.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            string text;
            string lein = "";
            string[] strline;
            strline = Regex.Split(ailibaba_html, System.Environment.NewLine, RegexOptions.IgnoreCase);
            string a = "";

            foreach (string LefTB in strline)
            {
                a = LefTB;
                // Lines without "{ok123}", or with it at position 0, are dropped, and only the
                // text before the first marker is kept.
                if (a.IndexOf("{ok123}") > 0)
                {
                    string[] kk = Regex.Split(a, "{ok123}", RegexOptions.IgnoreCase);
                    a = kk[0];
                    lein += a + System.Environment.NewLine;

                }
            }
            // Collapses doubled newlines twice, then strips up to two trailing and two leading
            // newlines. Example: "a\r\n\r\n" becomes "a\r\n{end}", then "a{end}{end}", and then
            // "a" once the markers are removed. Any literal "{end}" or "{str}" in the content is
            // removed too.
            text = lein.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            text = text.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            text = (text + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            text = (text + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            text = (text + "{end}").Replace("{end}", "");
            text = ("{str}" + text).Replace("{str}" + System.Environment.NewLine, "{str}");
            text = ("{str}" + text).Replace("{str}" + System.Environment.NewLine, "{str}");
            text = text.Replace("{str}", "");
            return text;
        }
        /// <summary>
        /// Builds one file name per non-empty input line: the Zdy_title prefix, a three-digit
        /// counter, the label text from "{ok123}" if present, then the extension taken from the
        /// line's URL.
        /// </summary>
        public String Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Starting at 1001 and dropping the first digit gives "001", "002" and so on. The
            // 999th line gets "999", and a 1000th line would get "000".
            int i = 1001;
            string text = "";
            string lefttext;
            string[] strline;
            string tt = "jpg";
            strline = Regex.Split(ailibaba_html, System.Environment.NewLine, RegexOptions.IgnoreCase);

            for (int t = 0; t < strline.Length; t++)
            {
                if (strline[t] != "")
                {
                    string a = strline[t];
                    string hou = "";
                    if (a.IndexOf("{ok123}") > 0)
                    {
                        string[] kk = Regex.Split(a, "{ok123}", RegexOptions.IgnoreCase);
                        a = kk[0];
                        strline[t] = a = kk[0];
                        // hou is the text between the first and second "{ok123}", such as the
                        // cleaned alt label added by jpg_to_url_forzhutu.
                        hou = kk[1];
                    }
                    // The extension is whatever follows the first dot, stripped up to three times.
                    // "img.jpg" gives "jpg" and "a.b.c.png" gives "png". A name with no dot is
                    // used whole as the extension.
                    tt = jpgtofilename(strline[t]) + System.Environment.NewLine;
                    tt = tt.Substring(0, tt.IndexOf(System.Environment.NewLine));
                    if (tt.IndexOf(".") >= 0)
                    {
                        tt = tt.Substring(tt.IndexOf(".") + 1, tt.Length - tt.IndexOf(".") - 1);
                        if (tt.IndexOf(".") >= 0)
                        {
                            tt = tt.Substring(tt.IndexOf(".") + 1, tt.Length - tt.IndexOf(".") - 1);
                        }
                        if (tt.IndexOf(".") >= 0)
                        {
                            tt = tt.Substring(tt.IndexOf(".") + 1, tt.Length - tt.IndexOf(".") - 1);
                        }
                    }

                    lefttext = Zdy_title + i.ToString().Substring(1, i.ToString().Length - 1) + hou + "." + tt;
                    if (text == "")
                    {
                        text = lefttext + System.Environment.NewLine;
                    }
                    else
                    {
                        text = text + lefttext + System.Environment.NewLine;
                    }

                    i = i + 1;
                }
            }
            // Same newline trimming as JPG_Save_filename, so empty lines never become names.
            text = text.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            text = text.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            text = (text + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            text = (text + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            text = (text + "{end}").Replace("{end}", "");
            text = ("{str}" + text).Replace("{str}" + System.Environment.NewLine, "{str}");
            text = ("{str}" + text).Replace("{str}" + System.Environment.NewLine, "{str}");
            text = text.Replace("{str}", "");
            return text;
        }

        /// <summary>
        /// Writes shtml as UTF-8 to name + ".htm" in a fixed folder, then starts that file by path.
        /// </summary>
        public void swte(string shtml, string name)
        {
            File.WriteAllText("d:\\123\\" + name + ".htm", shtml, Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
        }

        /// <summary>
        /// Strips characters that Windows file names reject, plus spaces and the NewLine sequence.
        /// A null name gives an empty string, and a lone line feed that differs from NewLine is
        /// left in.
        /// </summary>
        public string flieformat(string name)
        {
            string text, text2;
            text2 = name;



            text = (text2 ?? "").Replace("<", "") ?? "";
            text = (text ?? "").Replace(">", "") ?? "";
            text = (text ?? "").Replace("\\", "") ?? "";
            text = (text ?? "").Replace("/", "") ?? "";
            text = (text ?? "").Replace("*", "") ?? "";
            text = (text ?? "").Replace(":", "") ?? "";
            text = (text ?? "").Replace("?", "") ?? "";
            text = (text ?? "").Replace("\"", "") ?? "";
            text = (text ?? "").Replace(" ", "") ?? "";
            text = (text ?? "").Replace(System.Environment.NewLine, "");

            return text;
        }

        /// <summary>
        /// Builds the A, B and C image groups, each as an address list and a name list, stores them
        /// in pub.fie_ddr and pub.fie_name, and returns false when no address contains "http".
        /// </summary>
        public bool nr(string shtml, string url)//获取包括主图，属性图片，描述类图片
        {

            bool bol = true;
            // Cleared first, so the arrays set by an earlier run do not outlive this one.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang dhh = new A0daohang();

            string http_title = dhh.http_title(shtml, url + "&lk={ml}");//产品标题
            string urlle = url + "&lk={ml}";
            // Without an existing "&ttii={ti}", the title from A0daohang is appended into the
            // query-style string passed to load_path.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                urlle = url + "?&lk={ml}&ttii={ti}" + http_title + "&end=0";
            }


            pub.path_df = dhh.load_path(loadfile.tulaodiset("0", "", ""), urlle);
            string strnr = A_zhutu(shtml, url);//属性图
            string Astrnr = jpg_to_url_forzhutu(strnr);
            // The A group's names and addresses both come from Astrnr, whose lines all carry
            // "{ok123}", so the two lists have equal counts.
            string Afile_name = Save_filename(Astrnr, "A" + usr.half_filename("产品"));

            string Afile_dizhi = JPG_Save_filename(Astrnr);



            string strTH = B_zhanshi(shtml, url);//展示图
            // For B and C the address list is jpg_to_url's output itself, and Save_filename makes
            // one name per non-empty line of it.
            string Bstrnr = jpg_to_url(strTH);
            string Bfile_name = Save_filename(Bstrnr, "B" + usr.half_filename("展示"));


            string strms = "";
            // Descriptions are read only for "amazon.cn" URLs. An empty strms passes through
            // jpg_to_url and Save_filename as empty strings.
            if (url.IndexOf("amazon.cn") > 0)
            {
                strms = cheackneirong(miaoshu_html(shtml), url);//描述
            }
            else
            {
                strms = "";
            }



            string Sstrnr = jpg_to_url(strms);
            string Sfile_name = Save_filename(Sstrnr, "C" + usr.half_filename("描述"));

            // Turning a type off empties both its addresses and its names, so the two arrays stay
            // aligned.
            if (!usr.pic_bool("A"))
            {
                Afile_dizhi = "";
                Afile_name = "";
            }
            if (!usr.pic_bool("B"))
            {
                Bstrnr = "";
                Bfile_name = "";
            }
            if (!usr.pic_bool("C"))
            {
                Sstrnr = "";
                Sfile_name = "";
            }
            // The "S" switch also clears the C group, so either "C" or "S" being off removes
            // description images.
            if (!usr.pic_bool("S"))
            {
                Sstrnr = "";
                Sfile_name = "";
            }
            

            // Groups are joined in the order A, B, C, so index k in fie_ddr pairs with index k in
            // fie_name.
            string fie_ddr = Afile_dizhi + System.Environment.NewLine + Bstrnr + System.Environment.NewLine + (Sstrnr);
            string fie_name = Afile_name + System.Environment.NewLine + Bfile_name + System.Environment.NewLine + Sfile_name;
            fie_ddr = Fuc.qu_tou_wei(fie_ddr, System.Environment.NewLine);
            fie_name = Fuc.qu_tou_wei(fie_name, System.Environment.NewLine);
            try
            {
                pub.fie_ddr = Regex.Split(fie_ddr, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(fie_name, System.Environment.NewLine, RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    bol = false;
                }
                else
                {
                    bol = true;
                }
            }
            catch
            {
                bol = false;
            }


            // Prefixing "1" (int plus string gives the text "1...") shifts every match to index 1
            // or later, so this returns false only when no address contains "http", whatever bol
            // is.
            if ((1 + fie_ddr).IndexOf("http") < 1)
            {
                return false;
            }
            return bol;

        }




        /// <summary>
        /// Returns the page plus any "&lt;ul&gt;" blocks that mention the item ID, "c.aliimg.com"
        /// and "jpg". A page matching neither test below returns an empty string.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string strnr = "";
            string newtext = ailibaba_html;

            // A page with neither "jpg" nor "cdn.com/imgextra" clears newtext.
            if ((ailibaba_html.IndexOf("jpg") < 0) & (ailibaba_html.IndexOf("cdn.com/imgextra") < 0))
            {
                strnr = "";
                newtext = "";
            }

            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 | ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                // Each match runs from a "<ul" to the nearest "</ul>". Blocks are kept only if
                // they mention the item ID, the image host and "jpg".
                string pattern = @"<ul[\s\S]*?</ul>";
                MatchCollection theMatchCole = Regex.Matches(ailibaba_html, pattern, RegexOptions.IgnoreCase);
                if (theMatchCole.Count > 0)
                {
                    for (int i = 0; i < theMatchCole.Count; i++)
                    {

                        // get_itemid returns "&" when it finds no ID, so in that case a block only
                        // needs an "&" after its start.
                        if (theMatchCole[i].Value.IndexOf(get_itemid(url)) > 0 & theMatchCole[i].Value.IndexOf("c.aliimg.com") > 0 & theMatchCole[i].Value.IndexOf("jpg") > 0)
                        {
                            newtext = newtext + theMatchCole[i].ToString();
                        }
                    }
                }
                // newtext still holds the whole page unless it was cleared above, so the kept
                // blocks are appended after it.
                strnr = newtext + strnr;
            }




            return strnr;



        }

        /// <summary>
        /// Normalises line endings, then cuts out the script block that holds the image gallery
        /// data. The two tiqu calls differ only by a leading space on the first start marker.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        { 


            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            // Example: "\r\n\r\n" becomes "{NewLine}{NewLine}" and collapses to one newline. Runs
            // of up to nine breaks shrink to a single one.
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", Environment.NewLine);

            string strTH = "";
            if (url.IndexOf("amazon.com") > 0)
            {
                strTH = tiqu(shtml, "http://z-ecx.images-amazon.com/images/G/01/AUIClients/ImageBlockJSA{tld}P.when('jQuery', 'cf').execute(function($, c{tld} var data = {\"isHoverZoomShawdowEnabled\":{data[\"customerImages\"] = eval('[]');}", "</script>{tld}class=\"asinReviewsSummary{tld}isEnhancedImageBlockSize{tld}isAltImageAutoCycleEnabled");
            }
            else
            {
                strTH = tiqu(shtml, " http://z-ecx.images-amazon.com/images/G/01/AUIClients/ImageBlockJSA{tld}P.when('jQuery', 'cf').execute(function($, c{tld} var data = {\"isHoverZoomShawdowEnabled\":{data[\"customerImages\"] = eval('[]');}", "</script>{tld}class=\"asinReviewsSummary{tld}isEnhancedImageBlockSize{tld}isAltImageAutoCycleEnabled");
            }
            strTH = strTH.Replace("\"large\":\"http://", "DEL\":http://g-ecx.");
            strTH = strTH.Replace("\"hiRes\":\"http://", "DEL\":http://g-ecx.");
            strTH = strTH.Replace("\"thumb\":\"http://", "DEL\":http://g-ecx.");
            strTH = strTH.Replace("],\"http://", "DEL\":http://g-ecx.");


            return strTH;
        }

        /// <summary>
        /// Narrows shtml in sequence: after each start marker that is found, then before each end
        /// marker that is found. Missing markers are skipped, so a page without them comes back
        /// uncut.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] bfjijj = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            foreach (string bfjii in bfjijj)
            {
                if (bfjii != "")
                {
                    int sl = bfjii.Length;
                    int bfph = shtml.IndexOf(bfjii);
                    // A missing start marker sets bfph to 0, which keeps the whole text.
                    if (bfph < 0)
                    {
                        bfph = 0;
                    }
                    else
                    {
                        if (bfph == 0)
                        {
                            bfph = bfph + sl;
                        }
                        else
                        {
                            bfph = bfph + sl;
                        }
                    }
                    int a = shtml.Length;

                    // If the marker ends exactly at the end of the text, a - bfph is 0 and the
                    // text is not cut.
                    if (a - bfph > 0)
                    {
                        shtml = shtml.Substring(bfph, a - bfph);
                    }
                }
            }
            string[] btjijj = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            foreach (string btjii in btjijj)
            {
                if (btjii != "")
                {
                    int sl = 0;
                    int bfph = shtml.IndexOf(btjii);

                    // An end marker found at position 0, or not found, leaves the text as it is.
                    // Otherwise the text ends just before it.
                    if (bfph - sl > 0)
                    {
                        shtml = shtml.Substring(0, bfph - sl);
                    }

                }
            }
            return shtml;
        }

        /// <summary>
        /// Reads a nested setting from usr.datatest: the section after "{tow}" up to "{6999}", then
        /// after "{lei}" up to "{6715}", then after "{ge}" up to "{2399}". The value is then
        /// decoded with zhuanma. Missing markers leave that stage uncut.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {//获取数据库相关记录  
            string tow1 = tiqu(usr.datatest, "{" + tow + "}", "{6999}");
            string lef2 = tiqu(tow1, "{" + lei + "}", "{6715}");
            string lefttext3;
            if (ge == "T")
            {
                lefttext3 = tiqu(lef2, "{" + ge + "}", "{2399}");
            }
            else
            {
                lefttext3 = tiqu(lef2, "{" + ge + "}", "{2399}");
            }
            return zhuanma(lefttext3);
        }


        /// <summary>
        /// Turns the four escape tokens back into "&lt;", "&gt;", a space and a double quote, so
        /// stored marker strings can contain them.
        /// </summary>
        public string zhuanma(string tow)
        {
            return tow.Replace("$CNXY", "<").Replace("$CNDY", ">").Replace("$CNKG", " ").Replace("$CNYH", "\"");

        }
        /// <summary>
        /// Cuts out the variant image list. For "amazon.cn" its start and end markers come from the
        /// stored settings, and other hosts use fixed markers.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            if (shtml == "")
            {
                return "";
            }
            string strnr = shtml;
            string A_key_taobaot = tiqur("A8cn", "A_zhutu", "T");
            string A_key_taobaot2 = tiqur("A8cn", "A_zhutu", "W");

            if (url.IndexOf("amazon.cn") > 0)
            {
                strnr = tiqu(shtml, A_key_taobaot, A_key_taobaot2);
            }
            else if (url.IndexOf("amazon.com") > 0)
            {
                strnr = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            else
            {
                strnr = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }

            if (strnr == "")
            {
                return "";
            }
            return strnr;
        }

        /// <summary>
        /// Checks the page text, not the URL, for "amazon.cn", and returns an empty string for
        /// other pages.
        /// </summary>
        public string miaoshu_html(string newtext)
        {

            string strnr = "";
            if (newtext.IndexOf("amazon.cn") > 0)
            {
                #region  "amazon.cn"
                string pp = tiqu(newtext, "<div id=\"productDescription_feature_div\" " +
                    "data-feature-name=\"productDescription\" data-template-name=\"productDescription\" " +
                    "class=\"a-row feature\">{tld}<div id=\"productDescription\" " +
                    "class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
                strnr = pp;

                string aa = "class=\"a-carousel-col a-carousel-right\"";
                // Markers within the first 100 characters are ignored. If the text before the
                // marker contains a review-bucket cell or an "aplus" div, only that text is kept.
                // Otherwise that text is removed, with every copy of it, and the rest is kept.
                if (pp.IndexOf(aa) > 0 & pp.IndexOf(aa) > 100)
                {
                    string ii = pp.Substring(0, pp.IndexOf(aa) + 38);
                    if (ii.IndexOf("td class=\"bucket\">") > 0 || ii.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        pp = ii;
                    }
                    else
                    {
                        pp = pp.Replace(ii, "");
                    }
                }

                string aa11 = "a-carousel-heading";
                if (pp.IndexOf(aa11) > 0 & pp.IndexOf(aa11) > 100)
                {
                    string ii = pp.Substring(0, pp.IndexOf(aa11));
                    if (ii.IndexOf("td class=\"bucket\">") > 0 || ii.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        pp = ii;
                    }
                    else
                    {
                        pp = pp.Replace(ii, "");
                    }
                    // Checked again after the first cut, since the heading can appear twice.
                    if (pp.IndexOf(aa11) > 0)
                    {
                        ii = pp.Substring(0, pp.IndexOf(aa11));
                        if (ii.IndexOf("td class=\"bucket\">") > 0 || ii.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            pp = ii;
                        }
                        else
                        {
                            pp = pp.Replace(ii, "");
                        }
                    }
                }

                string aa2 = "a-spacing-mini";
                if (pp.IndexOf(aa2) > 0 & pp.IndexOf(aa2) > 100)
                {
                    string ii = pp.Substring(0, pp.IndexOf(aa2));
                    if (ii.IndexOf("td class=\"bucket\">") > 0 || ii.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        pp = ii;
                    }
                    else
                    {
                        pp = pp.Replace(ii, "");
                    }
                }

                string aa3 = "a-spacing-micro";
                if (pp.IndexOf(aa3) > 0 & pp.IndexOf(aa3) > 100)
                {
                    string ii = pp.Substring(0, pp.IndexOf(aa3));
                    if (ii.IndexOf("td class=\"bucket\">") > 0 || ii.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        pp = ii;
                    }
                    else
                    {
                        pp = pp.Replace(ii, "");
                    }
                }

                string a4 = "reviewBucketHeader";
                // The cut at the review header or "商品评论" applies only when it is found beyond
                // position 100.
                int a4w = pp.IndexOf(a4);
                if (a4w > 100)
                {
                    pp = pp.Substring(0, a4w);
                }

                string a5 = "商品评论";
                a4w = pp.IndexOf(a5);
                if (a4w > 100)
                {
                    pp = pp.Substring(0, a4w);
                }
                strnr = pp;

                #endregion
            }
            else
            {
                strnr = "";
            }
            return strnr;
        }

        /// <summary>
        /// Removes links that point to other items, keeping links to this item ID, "#" links and
        /// short anchors.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            string pattern = @"<a\s*[^>]*>([\s\S]+?)</a>";
            string WWW = get_itemid(url);
            // Line breaks and NUL characters become spaces, so one anchor cannot be split across
            // lines for the pattern below.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");

            MatchCollection theMatchCole = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
            for (int i = 0; i < theMatchCole.Count; i++)
            {

                // Only anchors whose match is longer than 23 characters are considered, and only
                // when the ID is non-empty and under 80 characters.
                if (WWW != "" && theMatchCole[i].Value.Length - 3 > 20 && WWW.Length < 80)
                {
                    pattern = theMatchCole[i].Value;
                    if ((pattern.IndexOf("detail") > 0 | pattern.IndexOf("item") > 0) & pattern.IndexOf("href=\"http") > 0)
                    {

                        // A detail or item link with an absolute href survives only if it carries
                        // "&id=", "?id=" or "<id>.html", or is a "#" link. Each other such anchor
                        // is removed everywhere in the text.
                        if (!(pattern.IndexOf("&id=" + WWW) > 0 || pattern.IndexOf("?id=" + WWW) > 0 || pattern.IndexOf("href=\"#") > 0 || (pattern.IndexOf(WWW + ".html") > 0)))
                        {
                            newtext = newtext.Replace(theMatchCole[i].Value, "");
                        }
                    }
                }
            }
            return newtext;
        }

        public bool Validatedata(string input)
        {   //判断是否是网址，
            string par = @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?";
            return Regex.IsMatch(input, @par);
        }//测试输入的字符串是否复合par

        /// <summary>
        /// Example: ".../Name/dp/X123/ref=a?b=1" becomes "...Name?id=X123&amp;ref==a&amp;b=1", and
        /// cutting at the next "&amp;" gives "X123".
        /// </summary>
        public string get_itemid(string url)
        {
            string kkkid = null;
            if (url.IndexOf("amazon.cn") >= 0 | url.IndexOf("amazon.com") >= 0)
            {
                if ((url.IndexOf("/product/") >= 0) | (url.IndexOf("/dp/") >= 0))
                {
                    url = url.Replace("?", "&");
                    url = url.Replace("/product/", "?id=");
                    url = url.Replace("/product/", "?id=");
                    url = url.Replace("/dp/", "?id=");
                    url = url.Replace("&ref", "&ref=");
                    url = url.Replace("/ref", "&ref=");
                }
            }
            Int32 kk = 0;
            kk = url.IndexOf("?id=");
            if (kk <= 0)
            {
                kk = url.IndexOf("&id=");
            }
            if (kk > 0)
            {
                kkkid = url.Substring(kk + 4, url.Length - kk - 4);
            }
            // Concatenating with a null kkkid gives "&", so a URL with no ID returns "&" and not
            // null or an empty string.
            kkkid = kkkid + "&";
            Int32 kf = kkkid.IndexOf("&");
            if (kf > 1)
            {
                kkkid = kkkid.Substring(0, kf);
            }
            // Handles a one-character ID: "A&" has its "&" at index 1, which the kf > 1 test
            // skips, and tiqu cuts it to "A".
            kkkid = tiqu(kkkid, "", "&");
            return kkkid;
        }//强行提取产品ID号


        /// <summary>
        /// Example: path_df "C:\out\" with an "amazon.cn" URL whose ID is X1 gives
        /// "C:\out\Amazoncn_X1\". The two replacements collapse doubled backslashes.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string itemid = get_itemid(url);
            string ffff = null;
            string qq = null;
            ffff = get_baselink(url);

            qq = path_df + "\\" + ffff + "_" + itemid + "\\";

            qq = qq.Replace("\\\\", "\\");
            qq = qq.Replace("\\\\", "\\");
            try
            {
                // A failure to create the folder is ignored, and the path is still returned.
                loadfile.creat_path(qq);
            }
            catch { }


            return qq;
        }

        /// <summary>
        /// Maps known hosts to fixed labels. Any other URL is cut at its query or fragment and
        /// turned into a folder-safe name of at most 50 characters.
        /// </summary>
        public string get_baselink(string url)
        {
            string ffff = null;
            int ifff = 0;
            if (url.IndexOf("amazon.cn") >= 0)
            {
                ffff = null;
                ffff = "Amazoncn";
            }
            else if (url.IndexOf("amazon.com") >= 0)
            {
                ffff = null;
                ffff = "Amazoncom";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                ffff = null;
                ffff = "Tmall";
            }
            else
            {
                ffff = url;
                ifff = ffff.IndexOf("?");
                if (ifff < 1)
                    ifff = ffff.IndexOf("#");
                if (ifff < 1)
                    ifff = ffff.IndexOf("&");
                if (ifff > 0)
                    ffff = ffff.Substring(0, ifff);
                if ((ffff + "11111111111").Substring(0, 7) == "http://")
                {
                    ffff = ffff.Substring(7, ffff.Length - 7);
                }
            }

            ffff = ffff.Replace(":", "_");
            if (ffff == "")
            {
                // Applied before the other replacements, so an empty label becomes "test".
                ffff = "test";
            }
            ffff = ffff.Replace("?", "§");
            ffff = ffff.Replace("*", "♥");
            ffff = ffff.Replace("#", "");
            ffff = ffff.Replace("/", "_");
            ffff = ffff.Replace(".", "_");
            ffff = ffff.Replace("/", "_");
            ffff = ffff.Replace("=", "den");
            ffff = ffff.Replace("&", "lian");
            ffff = ffff.Replace("\\", "_");
            ffff = ffff.Replace("\"", "_");
            ffff = ffff.Replace("<", "_");
            ffff = ffff.Replace(">", "_");
            ffff = ffff.Replace("|", "_");
            if (ffff.Length > 50)
            {
                ffff = ffff.Substring(ffff.Length - 50, 50);
            }
            return ffff;
        }//强行提取url分类






        public string jpgtofilename(string newtext)
        {
            string tu = "";
            string File_tu7 = "";
            foreach (string strLeftTB in Regex.Split(newtext, System.Environment.NewLine, RegexOptions.IgnoreCase))
            {
                tu = strLeftTB;

                if (tu != "")
                {
                    string[] jpg = Regex.Split(tu, "/", RegexOptions.IgnoreCase);
                    for (int i = 0; i < jpg.Length; i++)
                    {
                        if (jpg[i].IndexOf("?") > 0 || (jpg[i].IndexOf("?") > 0) || (i == jpg.Length - 1))
                        {
                            tu = jpg[i]; break;
                        }
                    }
                    tu = tu.Replace("/", "?");
                    tu = tu.Replace("(", "?");
                    tu = tu.Replace(")", "?");
                    // A bare "?" segment becomes "_.jpg", so every non-empty line still gives a
                    // name.
                    if (tu == "?")
                    {
                        tu = "_.jpg";
                    }
                    if (tu.IndexOf("?") > 0)
                    {
                        tu = tu.Substring(0, tu.IndexOf("?"));
                    }
                }
                if (tu != "")
                {
                    File_tu7 = File_tu7 + tu + System.Environment.NewLine;
                }
            }
            return File_tu7;
        }

        /// <summary>
        /// Turns the variant list into lines of the form url{ok123}label{ok123}{ok1234}.jpg, one
        /// per "&lt;/li&gt;" item whose src has a "._" size suffix. Input under 20 characters, or
        /// input lacking src or "&lt;/li&gt;", gives an empty result.
        /// </summary>
        public string jpg_to_url_forzhutu(string newtext)
        {


            if (newtext.Length < 20)
            {
                return "";
            }
            string strnr = "";
            if (newtext.IndexOf("src=\"") > 0 && newtext.IndexOf("</li>") > 0)
            {
                string[] t = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int z = 0; z < t.Length; z++)
                {
                    if (t[z].IndexOf("._") > 0)
                    {
                        string tp = tiqu(t[z], "src=\"{tld}", "\"{tld}");
                        // The label is the alt text found after the image address. The stock text
                        // "as the picture" counts as no label.
                        string hou = tiqu(t[z], tp + "{tld}alt=\"", "\"");
                        if (hou == "as the picture")
                        {
                            hou = "";
                        }
                        // If tiqu returns the item unchanged, no src was found, and the item is
                        // dropped.
                        if (tp == t[z])
                        {
                            tp = "";
                        }

                        tp = tp.Replace("._", ".jpg?ok=");
                        if (tp.IndexOf("jpg") > 0)
                        {
                            strnr = strnr + tp + "{ok123}" + flieformat(hou) + "{ok123}{ok1234}" + ".jpg" + System.Environment.NewLine;
                        }
                    }

                }
            }

            A0daohang dsg = new A0daohang();
            strnr = dsg.qutouwei(strnr, System.Environment.NewLine, System.Environment.NewLine);


            return strnr;
        }


        /// <summary>
        /// Collects image URLs from text, filters out sprites, common assets, tagged gallery
        /// entries and BMPs, and keeps one URL per base image name.
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            // Every line ends with a quote, so the last URL also has a delimiter for the pattern
            // below to stop at.
            newtext = (newtext.Replace(System.Environment.NewLine, "\"")) + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            if (newtext.Length < 20)
            {
                return "";
            }
            string strnr = "";

            if (newtext.IndexOf("http") > 0)
            {
                // Matches lazily from "http" up to the first quote, apostrophe, "^" or whitespace,
                // and the match includes that delimiter.
                string pattern = @"http(.*?)['""^\s]";
                MatchCollection theMatchCole = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
                for (int i = 0; i < theMatchCole.Count; i++)
                {
                    string kldkls = theMatchCole[i].Value.ToLower();
                    // Needs an image extension after position 0. The "+++" prefix makes each "< 1"
                    // test mean the text is absent. Paths under "images/g/28/" pass only if they
                    // also contain "/aplus_rbs/".
                    if ((kldkls.IndexOf(".jpg") > 0 || kldkls.IndexOf(".gif") > 0 || (kldkls.IndexOf(".tif") > 0) || (kldkls.IndexOf(".png") > 0) || (kldkls.IndexOf(".jpeg") > 0))
                       & (kldkls.IndexOf(".bmp") < 0) & ("+++" + kldkls).IndexOf("http://g-ecx.") < 1 & 
                       (("+++" + kldkls).IndexOf("/sprites/") < 1) & (("+++" + kldkls).IndexOf("/common/") < 1) & 
                       (("+++" + kldkls).IndexOf("images/g/28/") < 1 || (("+++" + kldkls).IndexOf("/aplus_rbs/") > 1)))
                    {
                        // Drops the delimiter character that ends the match.
                        int o1 = theMatchCole[i].Value.Length;
                        o1 = o1 - 1;
                        string o2 = theMatchCole[i].Value.Substring(0, o1);
                        if (o1 > 5)
                        {
                            o2 = o2.Replace(".jpg_400x400.", ".");
                            int seng = jpgtofilename(o2).Length;
                            if (o2.IndexOf("{ok123}") > 0)
                            {
                                string[] kk = Regex.Split(o2, "{ok123}", RegexOptions.IgnoreCase);
                                o2 = kk[0];
                            }





                            strnr = strnr + o2 + System.Environment.NewLine;
                        }
                    }
                }
            }


            if (strnr != null)
            {
                string url11 = "";
                string url112 = "";
                string[] t11 = Regex.Split(strnr, System.Environment.NewLine, RegexOptions.IgnoreCase);
                for (int zz = 0; zz < t11.Length; zz++)
                {
                    int waiz = t11[zz].IndexOf("._");
                    if (waiz > 10)
                    {
                        string i1 = t11[zz].Substring(0, waiz);
                        string i2 = t11[zz].Substring(7, waiz - 7);

                        // "{Te}" is four characters long, so a match inside url11 lands at index 4
                        // or later. "<= 3" therefore means the base has not been seen yet.
                        if (("{Te}" + url11).IndexOf(i2) <= 3)
                        {

                            url112 = url112 + System.Environment.NewLine + i1 + ".jpg";
                            url11 = url11 + i1 + ".jpg";
                        }
                    }
                    else
                    {
                        // Lines without a size suffix are deduplicated on all but their last four
                        // characters. Lines of 15 characters or fewer are dropped.
                        if (t11[zz].Length > 15)
                        {
                            string i1 = t11[zz].Substring(0, t11[zz].Length - 4);
                            string i2 = t11[zz].Substring(7, t11[zz].Length - 4 - 7);
                            if (("{Te}" + url11).IndexOf(i1) <= 3)
                            {

                                url112 = url112 + System.Environment.NewLine + t11[zz];
                                url11 = url11 + t11[zz];
                            }
                        }
                    }
                }

                // If no line qualified, the unfiltered list from the first pass is kept.
                if (url112 != "")
                {
                    strnr = url112;
                }

            }



            if (strnr != null)
            {
                strnr = strnr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            }
            if (strnr != null)
            {
                // Same newline trimming as Save_filename, leaving no empty or edge lines.
                strnr = strnr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                strnr = strnr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                strnr = (strnr + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                strnr = (strnr + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                strnr = (strnr + "{end}").Replace("{end}", "");
                strnr = ("{str}" + strnr).Replace("{str}" + System.Environment.NewLine, "{str}");
                strnr = ("{str}" + strnr).Replace("{str}" + System.Environment.NewLine, "{str}");
                strnr = strnr.Replace("{str}", "");
            }

            return strnr;
        }


    }

}
