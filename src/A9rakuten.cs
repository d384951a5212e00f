/*
 * Pulls titles, prices, item ids and image lists out of shop page HTML by plain string cutting,
 * and turns image lists into matching download URLs and file names. samlldh is the entry point and
 * picks one extractor by a type key; almost every extractor relies on tiqu, which cuts text after
 * start markers and before end markers. nr is the main path: it cuts the image block from the
 * page, extracts URLs with jpg_to_url, derives numbered names with Save_filename, and leaves both
 * as arrays in pub.fie_ddr and pub.fie_name, where the n-th name belongs to the n-th URL. Lists
 * move between methods as NewLine-separated strings, and a line may carry a name suffix after a
 * "{ok123}" marker.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace allanor
{
    class A9rakuten
    {
        /// <summary>
        /// Dispatches on sttype. "nr" and "nr_check" run the same code and return the bool as
        /// "True" or "False", and any unknown key returns an empty string. Each branch passes only
        /// the arguments its extractor takes, so get_itemid, get_baselink and GetHttp never see
        /// strHTML.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string A = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                A = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                A = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                A = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                A = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                A = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                A = GetHttp(url);
            }

            return A;
        }

        /// <summary>
        /// Fetches the page through pub.GetHttpWebRequest_aotu, passing the encoding name "EUC-JP";
        /// the returned text is what the other extractors take as their HTML.
        /// </summary>
        public string GetHttp(string url)
        {
            string shtml;
            shtml = pub.GetHttpWebRequest_aotu(url, "EUC-JP");
            return shtml;
        }

        /// <summary>
        /// Returns the text between the first "&lt;title&gt;" and the next "&lt;/title&gt;".
        /// Because tiqu leaves text uncut when a marker is missing, a page without a title comes
        /// back whole, and an empty title (where "&lt;/title&gt;" then sits at position 0) yields
        /// "&lt;/title&gt;" plus the rest of the page.
        /// </summary>
        public string http_title(string chtext)
        {
            return tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }

        /// <summary>
        /// Tries two price markers in turn: first the text between " price:[" and "]", then the
        /// text between totalValue: " and the next quote. Since tiqu returns the remaining page
        /// when a marker is absent, a result longer than 60 characters counts as a miss. Only a hit
        /// on the first marker gets "円" appended; a fallback hit is returned bare, and two misses
        /// return an empty string.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string A = tiqu(chtext, " price:[{tld}", "]");

            if (A.Length > 60)
            {
                A = "";
                A = tiqu(chtext, "totalValue: \"{tld}", "\"{tld}");
                if (A.Length > 60)
                {
                    A = "";
                }
            }
            else
            {
                A += "円";
            }

            return A;
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            string A = "";
            string AA = "";
            foreach (string B in System.Text.RegularExpressions.Regex.Split(ailibaba_html, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {

                AA = B;

                if (AA.IndexOf("{ok123}") > 0)
                {
                    AA = System.Text.RegularExpressions.Regex.Split(AA, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
                    A = A + AA + System.Environment.NewLine;
                }

            }

            // Tidy-up shared with Save_filename and jpg_to_url: two passes collapse blank lines
            // (four breaks become one), the "{end}" steps drop up to two trailing breaks and the
            // "{str}" steps drop up to two leading ones, so a later split yields no empty first or
            // last item.
            A = A.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            A = A.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            // Appending "{end}" anchors the match to the very end: "x\n\n" becomes "x\n{end}"
            // here, "x{end}{end}" on the next line, and "x" once the markers are removed.
            A = (A + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            A = (A + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            A = (A + "{end}").Replace("{end}", "");
            A = ("{str}" + A).Replace("{str}" + System.Environment.NewLine, "{str}");
            A = ("{str}" + A).Replace("{str}" + System.Environment.NewLine, "{str}");
            A = A.Replace("{str}", "");
            return A;
        }

        /// <summary>
        /// Builds one file name per non-empty line of a URL list, in the same order: Zdy_title, a
        /// three-digit counter, any name text between the first and second "{ok123}", a dot, and an
        /// extension taken from the URL's file name. Empty lines are skipped without using up a
        /// counter value.
        /// </summary>
        public string Save_filename( string ailibaba_html, string Zdy_title)
        {
            // Starting at 1001 and dropping the first digit gives "001", "002" and so on; after
            // 999 names the counter reaches 2000 and the text restarts at "000".
            int i = 1001;
            string A = "";
            string a123 = "";
            string a234 = "jpg";

            string[] lines = System.Text.RegularExpressions.Regex.Split(ailibaba_html, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int n = 0; n < lines.Length; n++)
            {
                if (lines[n] != "")
                {
                    string BB;
                    BB = lines[n];
                    string cccc = "";
                    if (BB.IndexOf("{ok123}") > 0)
                    {
                        cccc = "";
                        string[] mm = System.Text.RegularExpressions.Regex.Split(BB, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        BB = mm[0];
                        lines[n] = BB = mm[0];
                        // mm[1] is the name suffix that jpg_to_url_forzhutu places between the
                        // first two markers; a line without the marker gets no suffix.
                        cccc = mm[1];
                    }

                    // jpgtofilename ends each name with a NewLine; appending one more guarantees
                    // that IndexOf finds a break, so the Substring keeps just the first name even
                    // when jpgtofilename returns an empty string.
                    a234 = jpgtofilename(lines[n]) + System.Environment.NewLine;
                    a234 = a234.Substring(0, a234.IndexOf(System.Environment.NewLine));

                    if (a234.IndexOf(".") >= 0)
                    {
                        a234 = a234.Substring(a234.IndexOf(".") + 1, a234.Length - a234.IndexOf(".") - 1);
                        if (a234.IndexOf(".") >= 0)
                        {
                            a234 = a234.Substring(a234.IndexOf(".") + 1, a234.Length - a234.IndexOf(".") - 1);
                        }
                        if (a234.IndexOf(".") >= 0)
                        {
                            a234 = a234.Substring(a234.IndexOf(".") + 1, a234.Length - a234.IndexOf(".") - 1);
                        }
                    }
                    a123 = Zdy_title + i.ToString().Substring(1, i.ToString().Length - 1) + cccc + "." + a234;
                    if (A == "")
                    {
                        A = a123 + System.Environment.NewLine;

                    }
                    else
                    {
                        A = A + a123 + System.Environment.NewLine;
                    }
                    i++;
                }
            }

            A = A.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            A = A.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            A = (A + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            A = (A + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            A = (A + "{end}").Replace("{end}", "");
            A = ("{str}" + A).Replace("{str}" + System.Environment.NewLine, "{str}");
            A = ("{str}" + A).Replace("{str}" + System.Environment.NewLine, "{str}");
            A = A.Replace("{str}", "");
            return A;
        }

        /// <summary>
        /// Writes the HTML as UTF-8 to a .htm file named after name in a fixed folder, overwriting
        /// any earlier file, then opens it with the program the system associates with .htm.
        /// WriteAllText throws if the folder does not exist.
        /// </summary>
        public void swte(string shtml, string name)
        {
            System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
        }

        /// <summary>
        /// Removes &lt;, &gt;, backslash, /, *, :, ?, double quote, space and NewLine; null becomes
        /// an empty string. jpg_to_url_forzhutu runs alt text through this before it becomes a name
        /// suffix.
        /// </summary>
        public string flieformat(string name)
        {
            return (name ?? "").Replace("<", "").Replace(">", "").Replace("\\", "").Replace("/", "").Replace("*", "").Replace(":", "").Replace("?", "").Replace("\"", "").Replace(" ", "").Replace(System.Environment.NewLine, "");
        }

        /// <summary>
        /// Prepares the image download for one page. It resets the shared lists, sets pub.path_df
        /// through A0daohang, builds URL and name lists for groups A, B and C, and empties any
        /// group for which usr.pic_bool returns false. It then splits the joined lists into
        /// pub.fie_ddr and pub.fie_name. The result is false when the URL text contains no "http"
        /// at all or the split throws.
        /// </summary>
        public bool nr(string shtml, string url)
        {
            bool Me2 = true;
            // Cleared first, so if a later step throws, the arrays are null rather than still
            // holding the previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;

            //创建抓图路径
            A0daohang B = new A0daohang();
            string TT = B.http_title(shtml, url + "&lk={ml}");

            // When the URL does not already carry "&ttii={ti}", it is extended with
            // "?&lk={ml}&ttii={ti}", the title TT and "&end=0" before load_path receives it.
            string new_text = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                new_text = url + "?&lk={ml}&ttii={ti}" + TT + "&end=0";
            }

            #region A图
            pub.path_df = B.load_path(loadfile.tulaodiset("0", "", ""), new_text);

            string q1 = "";
            string So = jpg_to_url_forzhutu(q1);
            // Each group's names begin with its letter followed by usr.half_filename of a label,
            // and every group restarts its counter at "001", so the letter keeps names from
            // different groups apart.
            string SoFA = Save_filename(So, "A" + usr.half_filename("产品"));
            string SoFN = JPG_Save_filename(So);

            #endregion

            #region B图

            // Group B: the block after "rakutenLimitedId_ImageList", reduced to image URLs one per
            // line.
            string B1 = B_zhanshi(shtml, url);
            string Bo = jpg_to_url(B1);
            // Bo itself serves as the URL list instead of passing through JPG_Save_filename.
            // jpg_to_url has already cut every line at "{ok123}", and JPG_Save_filename would drop
            // lines without that marker. Bo and BoFA come from the same lines, so they stay in
            // step.
            string BoFA = Save_filename(Bo, "B" + usr.half_filename("展示"));

            #endregion

            #region C图
            string C1 = "";
            C1 = "";
            string Cort = jpg_to_url(C1);
            string CCC = Save_filename(Cort, "C" + usr.half_filename("描述"));
            #endregion

            // A disabled group empties both its URL list and its name list, so the two arrays
            // keep the same length.
            if (usr.pic_bool("A") == false) { SoFN = ""; SoFA = ""; }
            if (usr.pic_bool("B") == false) { Bo = ""; BoFA = ""; }
            if (usr.pic_bool("C") == false) { Cort = ""; CCC = ""; }

            // Both strings join the groups in the same A, B, C order, which keeps the n-th URL
            // paired with the n-th name after the split below.
            string q2 = SoFN + System.Environment.NewLine + Bo + System.Environment.NewLine + Cort;
            string q3 = SoFA + System.Environment.NewLine + BoFA + System.Environment.NewLine + CCC;

            q2 = Fuc.qu_tou_wei(q2, System.Environment.NewLine);
            q3 = Fuc.qu_tou_wei(q3, System.Environment.NewLine);

            try
            {
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(q2, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(q3, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    Me2 = false;
                }
                else
                {
                    Me2 = true;
                }
            }
            catch { Me2 = false; }
            // Prefixing "(1" puts any match at position 2 or later, so a value below 1 means q2
            // holds no "http" at all; nr then returns false whatever the split gave.
            if (("(1" + q2).IndexOf("http") < 1)
            {
                return false;
            }
            return Me2;
        }

        /// <summary>
        /// Returns an empty string unless the text contains "cdn.com/imgextra" or "c.aliimg.com"
        /// after position 0. Otherwise the result is BB: the whole input, or nothing when it has
        /// neither "jpg" nor "cdn.com/imgextra", followed by every &lt;ul&gt; block that contains
        /// the item id, "c.aliimg.com" and "jpg" after position 0.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string AA = "";
            string BB = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {
                AA = "";
                BB = "";
            }

            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                string XXstr = "<ul[\\s\\S]*?</ul>";
                // The lazy pattern takes each <ul> only up to its first </ul>, so a nested list is
                // cut at the inner closing tag.
                System.Text.RegularExpressions.MatchCollection MM2 = System.Text.RegularExpressions.Regex.Matches(ailibaba_html, XXstr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (MM2.Count > 0)
                {
                    for (int k = 0; k < MM2.Count; k++)
                    {
                        if (MM2[k].Value.IndexOf(get_itemid(url)) > 0 && MM2[k].Value.IndexOf("c.aliimg.com") > 0 && MM2[k].Value.IndexOf("jpg") > 0)
                        {
                            BB = BB + MM2[k]?.ToString();

                        }
                    }

                }
                AA = BB + AA;
            }


            return AA;
        }

        /// <summary>
        /// Cuts the image-list block out of a page: everything after "rakutenLimitedId_ImageList",
        /// then up to the first "script", then up to the first "&lt;/table&gt;", with each cut
        /// applied only if its marker is found. Line breaks are normalised first, so the block's
        /// lines end in NewLine, which jpg_to_url later turns into URL terminators.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            // "\r\n" is replaced before the single characters, so one Windows break becomes one
            // marker rather than two. The collapse steps then shrink runs: four markers become two
            // after the triple passes and one after the double pass.
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", System.Environment.NewLine);


            string ai0 = "";
            // An empty start marker means no cut on that side, because tiqu skips empty pieces.
            ai0 = tiqu(shtml, "rakutenLimitedId_ImageList{tld}", "");
            ai0 = tiqu(ai0, "", "script{tld}script");
            ai0 = tiqu(ai0, "", "</table>");
            return ai0;
        }

        /// <summary>
        /// Cuts shtml by marker lists split on "{tld}". Each start marker in turn drops everything
        /// up to and including its first occurrence; a missing marker changes nothing, and neither
        /// does one that ends exactly at the end of the text. Each end marker then drops everything
        /// from its first occurrence on, but only if that occurrence is after position 0. Example:
        /// tiqu("a&lt;b&gt;X&lt;/b&gt;c", "&lt;b&gt;", "&lt;/b&gt;") gives "X".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] stri;
            stri = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int k = 0; k < stri.Length; k++)
            {
                if (stri[k] != "")
                {
                    int l = 0;
                    l = stri[k].Length;
                    int StartIndex = shtml.IndexOf(stri[k]);
                    if (StartIndex < 0)
                    {
                        StartIndex = 0;
                    }
                    else if (StartIndex == 0)
                    {
                        StartIndex += l;
                    }
                    else
                    {
                        StartIndex += l;
                    }

                    int i2 = shtml.Length;
                    if ((i2 - StartIndex) > 0)
                    {
                        shtml = shtml.Substring(StartIndex, i2 - StartIndex);
                    }
                }
            }
            string[] stri2;
            stri2 = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int k = 0; k < stri2.Length; k++)
            {
                if (stri2[k] != "")
                {
                    int l = 0;
                    int StartIndex = 0;
                    StartIndex = shtml.IndexOf(stri2[k]);

                    // l stays 0 here, so the end marker is cut off together with everything after
                    // it.
                    if (StartIndex - l > 0)
                    {
                        shtml = shtml.Substring(0, StartIndex - l);
                    }
                }
            }
            return shtml;
        }

        /// <summary>
        /// Looks up a nested entry in usr.datatest: the text after "{"+tow+"}" up to "{6999}",
        /// inside that the text after "{"+lei+"}" up to "{6715}", and inside that the text after
        /// "{"+ge+"}" up to "{2399}", which zhuanma then decodes. A missing key leaves its level
        /// uncut, so the lookup falls through to the enclosing text.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            string FF = tiqu(usr.datatest, "{" + tow + "}", "{6999}");
            string FFF = tiqu(FF, "{" + lei + "}", "{6715}");
            string e = "";
            if (ge == "T")
            {
                e = tiqu(FFF, "{" + ge + "}", "{2399}");
            }
            else
            {
                e = tiqu(FFF, "{" + ge + "}", "{2399}");
            }
            return zhuanma(e);
        }

        /// <summary>
        /// Turns the placeholders $CNXY, $CNDY, $CNKG and $CNYH back into &lt;, &gt;, a space and a
        /// double quote; A_zhutu uses the decoded entries as tiqu markers.
        /// </summary>
        public string zhuanma(string tow)
        {
            return tow.Replace("$CNXY", "<").Replace("$CNDY", ">").Replace("$CNKG", " ").Replace("$CNYH", "\"");
        }

        /// <summary>
        /// Cuts the main image block from the page. For URLs containing "amazon.cn" after position
        /// 0, the start and end markers come from the tiqur entries "T" and "W" under "A8cn" and
        /// "A_zhutu"; other URLs use fixed markers around the colour and size variation markup. An
        /// empty page returns an empty string.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            if (shtml == "") { return ""; }
            string ai0 = shtml;
            string BT = tiqur("A8cn", "A_zhutu", "T");
            string BW = tiqur("A8cn", "A_zhutu", "W");

            if (url.IndexOf("amazon.cn") > 0)
            {
                ai0 = tiqu(shtml, BT, BW);
            }
            else if (url.IndexOf("amazon.com") > 0)
            {
                ai0 = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            else
            {
                ai0 = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }

            if (ai0 == "")
            {
                return "";
            }

            return ai0;
        }

        /// <summary>
        /// Returns the product description block when the text contains "amazon.cn" after position
        /// 0, and an empty string otherwise. After a first cut between the description markers and
        /// the review markers, it trims around carousel and spacing class markers and finally cuts
        /// before the review headers.
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string ai0 = "";
            if (newtext.IndexOf("amazon.cn") > 0)
            {
                string ai01 = tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
                ai0 = ai01;
                // Each trim below acts only when its marker lies beyond position 100. The prefix
                // before the marker is kept alone when it holds a "bucket" table cell or an
                // "aplus" div; otherwise that prefix is deleted and the text from the marker on
                // remains.
                string X1 = "class=\"a-carousel-col a-carousel-right\"";
                if (ai01.IndexOf(X1) > 0 && ai01.IndexOf(X1) > 100)
                {
                    // For this marker the kept prefix runs 38 characters past the marker's start;
                    // the later markers cut directly before the marker.
                    string mm = ai01.Substring(0, ai01.IndexOf(X1) + 38);
                    if (mm.IndexOf("td class=\"bucket\">") > 0 || mm.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        ai01 = mm;
                    }
                    else
                    {
                        ai01 = ai01.Replace(mm, "");
                    }

                }

                string mm3 = "a-carousel-heading";
                if (ai01.IndexOf(mm3) > 0 && ai01.IndexOf(mm3) > 100)
                {
                    string mm = ai01.Substring(0, ai01.IndexOf(mm3));
                    if (mm.IndexOf("td class=\"bucket\">") > 0 || mm.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        ai01 = mm;
                    }
                    else
                    {
                        ai01 = ai01.Replace(mm, "");
                    }
                    if (ai01.IndexOf(mm3) > 0)
                    {
                        mm = ai01.Substring(0, ai01.IndexOf(mm3));
                        if (mm.IndexOf("td class=\"bucket\">") > 0 || mm.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            ai01 = mm;
                        }
                        else
                        {
                            ai01 = ai01.Replace(mm, "");
                        }
                    }

                }

                string mm2;
                string mm3321 = "a-spacing-mini";

                if (ai01.IndexOf(mm3321) > 0 && ai01.IndexOf(mm3321) > 100)
                {
                    mm2 = ai01.Substring(0, ai01.IndexOf(mm3321));

                    if (mm2.IndexOf("td class=\"bucket\">") > 0 || mm2.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        ai01 = mm2;
                    }
                    else
                    {
                        ai01 = ai01.Replace(mm2, "");
                    }

                }

                string mm3444 = "a-spacing-micro";
                if (ai01.IndexOf(mm3444) > 0 && ai01.IndexOf(mm3444) > 100)
                {
                    mm2 = ai01.Substring(0, ai01.IndexOf(mm3444));

                    if (mm2.IndexOf("td class=\"bucket\">") > 0 || mm2.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        ai01 = mm2;
                    }
                    else
                    {
                        ai01 = ai01.Replace(mm2, "");
                    }

                }

                // Final cuts before the two review markers, again only when they lie past position
                // 100, so a marker near the start cannot empty the block.
                string mm335 = "reviewBucketHeader";
                int iLen1 = ai01.IndexOf(mm335);
                if (iLen1 > 100)
                {
                    ai01 = ai01.Substring(0, iLen1);
                }
                string mm345 = "商品评论";
                iLen1 = ai01.IndexOf(mm345);
                if (iLen1 > 100)
                {
                    ai01 = ai01.Substring(0, iLen1);
                }
                ai0 = ai01;
            }
            else
            {
                ai0 = "";
            }
            return ai0;
        }

        /// <summary>
        /// Removes links to other items from HTML. An &lt;a&gt;...&lt;/a&gt; longer than 23
        /// characters is deleted when it contains "detail" or "item", has an absolute href="http,
        /// and neither points at this page's item id (via "&amp;id=", "?id=" or the id plus
        /// ".html") nor is an in-page "#" link. Nothing is removed when get_itemid returns an empty
        /// string or an id of 80 or more characters.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            string MyString = @"<a\s*[^>]*>([\s\S]+?)</a>";
            string ai12 = get_itemid(url);
            // NUL, CR and LF each become two spaces, putting the whole text on one line before
            // matching; the Replace below then deletes every copy of a removed link.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            System.Text.RegularExpressions.MatchCollection MM3 = System.Text.RegularExpressions.Regex.Matches(newtext, MyString, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int k = 0; k < MM3.Count; k++)
            {
                if (ai12 != "" && MM3[k].Value.Length - 3 > 20 && ai12.Length < 80)
                {
                    MyString = MM3[k].Value;
                    if ((MyString.IndexOf("detail") > 0 || MyString.IndexOf("item") > 0) && MyString.IndexOf("href=\"http") > 0)
                    {
                        if (!(MyString.IndexOf("&id=" + ai12) > 0 || MyString.IndexOf("?id=" + ai12) > 0 || MyString.IndexOf("href=\"#") > 0 || MyString.IndexOf(ai12 + ".html") > 0))
                        {
                            newtext = newtext.Replace(MM3[k].Value, "");
                        }

                    }
                }
            }
            return newtext;
        }

        /// <summary>
        /// True when any part of input looks like an http or https URL; the pattern is not
        /// anchored, so surrounding text does not matter.
        /// </summary>
        public bool Validatedata(string input)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }

        public string get_itemid(string url)
        {
            string A = null;
            if (url.IndexOf("item.rakuten.co.jp") >= 0)
            {
                // "{e}" marks the end of the URL, so the "/{e}" step can fold a trailing slash
                // into it and the id is cut there later.
                url = url + "{e}";

                url = url.Replace("?", "&");
                url = url.Replace("rakuten.co.jp//", "rakuten.co.jp?id=");
                url = url.Replace("rakuten.co.jp/", "rakuten.co.jp?id=");
                url = url.Replace("/product/", "?id=");
                url = url.Replace("/dp/", "?id=");
                url = url.Replace("&ref", "&ref=");
                url = url.Replace("/ref", "&ref=");

                url = url.Replace("/?", "{e}");
                url = url.Replace("/&", "{e}");
                url = url.Replace("/{e}", "{e}");

                url = url.Replace("/", "_XX");
            }

            int a = 0;
            a = url.IndexOf("?id=");
            // With no id parameter, A stays null; null + "{e}" is "{e}", and that literal is what
            // the method returns.
            if (a <= 0) { a = url.IndexOf("&id="); }
            if (a > 0)
            {
                A = url.Substring(a + 4, url.Length - a - 4);
            }

            A = A + "{e}";
            int n = A.IndexOf("{e}");
            // n > 1 requires at least two characters before the marker, so a one-character id
            // keeps its "{e}" text.
            if (n > 1)
            {
                A = long150(A.Substring(0, n));
            }
            A = tiqu(A, "", "&");
            return A;
        }

        /// <summary>
        /// Cuts str at the first newline, #, :, *, ?, &gt;, &lt;, |, double quote or backslash,
        /// turns "/" into "_", and keeps at most the first 150 characters.
        /// </summary>
        string long150(string str)
        {
            string MC = "";
            str = (str + "{g}").Replace("\n", "{g}").Replace("#", "{g}").Replace(":", "{g}").Replace("*", "{g}");
            str = str.Replace("?", "{g}").Replace(">", "{g}").Replace("<", "{g}");
            str = str.Replace("|", "{g}").Replace("\"", "{g}").Replace("\\", "{g}");
            str = System.Text.RegularExpressions.Regex.Split(str.Replace("/", "_"), "{g}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
            if ((str + "1").Length < 150) { MC = str; } else { MC = str.Substring(0, 150); }

            return MC;
        }

        /// <summary>
        /// Builds the download folder path_df\baselink_itemid\ and creates it. Doubled backslashes
        /// are collapsed twice, so a path_df ending in a backslash does not leave "\\". Example:
        /// "d:\pics\" and an item.rakuten.co.jp URL with id "shop_XXabc123" give
        /// "d:\pics\Rakutencojp_shop_XXabc123\". Failures of loadfile.creat_path are ignored and
        /// the path is returned anyway.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string A = null;
            string cc = get_itemid(url);
            string a = null;
            A = get_baselink(url);
            a = path_df + "\\" + A + "_" + cc + "\\";
            a = a.Replace("\\\\", "\\");
            a = a.Replace("\\\\", "\\");

            try
            {
                loadfile.creat_path(a);
            }
            catch { }

            return a;
        }

        public string get_baselink(string url)
        {
            string A = null;
            int a = 0;
            if (url.IndexOf("amazon.cn") >= 0)
            {
                A = "Amazoncn";
            }
            else if (url.IndexOf("amazon.com") >= 0)
            {
                A = "Amazoncom";
            }
            else if (url.IndexOf("item.rakuten.co.jp") >= 0)
            {
                A = "Rakutencojp";
            }
            else
            {
                A = url;
                a = A.IndexOf("?");
                if (a < 1) { a = A.IndexOf("#"); }
                if (a < 1) { a = A.IndexOf("&"); }
                if (a > 0)
                {
                    A = A.Substring(0, a);
                }

                // Padding with "1"s lets Substring(0, 7) run on URLs shorter than seven
                // characters.
                if ((A + "11111111111").Substring(0, 7) == "http://")
                {
                    A = A.Substring(7, A.Length - 7);
                }
            }

            A = A.Replace(":", "_");
            // An empty result at this point becomes "test".
            if (A == "") { A = "test"; }

            A = A.Replace("?", "§");
            A = A.Replace("*", "♥");
            A = A.Replace("#", "");

            A = A.Replace("/", "_");
            A = A.Replace(".", "_");
            A = A.Replace("/", "_");

            A = A.Replace("=", "den");
            A = A.Replace("&", "lian");

            A = A.Replace("\\", "_");
            A = A.Replace("\"", "_");
            A = A.Replace("<", "_");
            A = A.Replace(">", "_");
            A = A.Replace("|", "_");

            if (A.Length > 50) { A = A.Substring(A.Length - 50, 50); }
            return A;
        }

        public string jpgtofilename(string newtext)
        {
            string Z = "";
            string Z2 = "";
            foreach (string A in System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                Z = A;
                if (Z != "")
                {
                    string[] N = System.Text.RegularExpressions.Regex.Split(Z, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int k = 0; k < N.Length; k++)
                    {
                        if (N[k].IndexOf("?") > 0 || N[k].IndexOf("?") > 0 || k == N.Length - 1)
                        {
                            Z = N[k];
                            break;
                        }
                    }
                    Z = Z.Replace("/", "?");
                    Z = Z.Replace("(", "?");
                    Z = Z.Replace(")", "?");
                    if (Z == "?") { Z = "_.jpg"; }
                    if (Z.IndexOf("?") > 0)
                    {
                        Z = Z.Substring(0, Z.IndexOf("?"));
                    }
                }
                if (Z != "") { Z2 = Z2 + Z + System.Environment.NewLine; }
            }
            return Z2;
        }

        /// <summary>
        /// Collects main images from list items: each &lt;/li&gt;-separated chunk with "._" after
        /// position 0 yields its src URL and alt text. "._" in the URL becomes ".jpg?ok=", so the
        /// name before the size suffix ends in .jpg, and the line is kept only if it then contains
        /// "jpg". Output lines read URL{ok123}name{ok123}{ok1234}.jpg, and the alt text "as the
        /// picture" gives an empty name. Input under 20 characters gives an empty string.
        /// </summary>
        public string jpg_to_url_forzhutu(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }


            string Z2 = "";

            if (newtext.IndexOf("src=\"") > 0 && newtext.IndexOf("</li>") > 0)
            {
                string[] Nil = System.Text.RegularExpressions.Regex.Split(newtext, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int k = 0; k < Nil.Length; k++)
                {
                    if (Nil[k].IndexOf("._") > 0)
                    {
                        string JPGJPG = tiqu(Nil[k], "src=\"{tld}", "\"{tld}");
                        string strName = tiqu(Nil[k], JPGJPG + "{tld}alt=\"", "\"");
                        if (strName == "as the picture")
                        {
                            strName = "";
                        }

                        // tiqu returns the chunk unchanged when src=" is missing; that case is
                        // cleared here.
                        if (JPGJPG == Nil[k]) { JPGJPG = ""; }
                        JPGJPG = JPGJPG.Replace("._", ".jpg?ok=");

                        if (JPGJPG.IndexOf("jpg") > 0)
                        {
                            Z2 = Z2 + JPGJPG + "{ok123}" + flieformat(strName) + "{ok123}{ok1234}.jpg" + System.Environment.NewLine;

                        }
                    }
                }
            }

            A0daohang Nz = new A0daohang();
            Z2 = Nz.qutouwei(Z2, System.Environment.NewLine, System.Environment.NewLine);

            return Z2;
        }

        /// <summary>
        /// Extracts image URLs from HTML or from a URL list, one per line, then keeps only the
        /// first URL per image stem. Line breaks become double quotes and a final quote is
        /// appended, so every URL ends at a character the pattern stops at. A few entity and
        /// size-suffix rewrites come first. Text under 20 characters, or text beginning with
        /// "http", gives an empty string.
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            newtext = newtext.Replace(System.Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");

            if (newtext.Length < 20)
            {
                return "";
            }


            string Z2 = "";
            if (newtext.IndexOf("http") > 0)
            {
                // The lazy match runs from "http" to the first single quote, double quote, caret
                // or whitespace, including that character, which the Substring below drops. The
                // filter tests a lower-cased copy but keeps the original case. It requires an
                // image extension, excludes .bmp and sprite, common and g-ecx paths, and accepts
                // "images/g/28/" only together with "/aplus_rbs/". The "+++" prefix makes "< 1"
                // mean the text is absent.
                string ReachLine = "http(.*?)['\"^\\s]";
                System.Text.RegularExpressions.MatchCollection MM = System.Text.RegularExpressions.Regex.Matches(newtext, ReachLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int k = 0; k < MM.Count; k++)
                {
                    string Z = MM[k].Value.ToLower();
                    if ((Z.IndexOf(".jpg") > 0 || Z.IndexOf(".gif") > 0 || Z.IndexOf(".tif") > 0 || Z.IndexOf(".png") > 0 || Z.IndexOf(".jpeg") > 0)
                        && Z.IndexOf(".bmp") < 0
                        && ("+++" + Z).IndexOf("http://g-ecx.") < 1
                        && ("+++" + Z).IndexOf("/sprites/") < 1
                        && ("+++" + Z).IndexOf("/common/") < 1
                        && (("+++" + Z).IndexOf("images/g/28/") < 1 || ("+++" + Z).IndexOf("/aplus_rbs/") > 1))
                    {
                        int iii = MM[k].Value.Length;
                        iii = iii - 1;
                        string ss = MM[k].Value.Substring(0, iii);

                        if (iii > 5)
                        {
                            // A "{ok123}" suffix, if any, is dropped, so a list built by
                            // jpg_to_url_forzhutu yields bare URLs.
                            ss = ss.Replace(".jpg_400x400.", ".");
                            if (ss.IndexOf("{ok123}") > 0)
                            {
                                ss = System.Text.RegularExpressions.Regex.Split(ss, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
                            }
                            Z2 = Z2 + ss + System.Environment.NewLine;
                        }
                    }
                }

            }

            // Deduplication: a URL with "._" beyond position 10 is reduced to its part before "._"
            // plus ".jpg", and skipped if that stem, minus its first seven characters, already
            // appears in TTorg. Any other URL over 15 characters is skipped if it, minus its last
            // four characters, already appears. Example: ".../abc._SX300_.jpg" followed by
            // ".../abc._SL1500_.jpg" gives one line, ".../abc.jpg". If nothing survives, Z2 keeps
            // its earlier value.
            if (Z2 != null)
            {
                string TTorg = "";
                string ZP = "";
                string[] stril = System.Text.RegularExpressions.Regex.Split(Z2, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int k = 0; k < stril.Length; k++)
                {
                    int j1 = stril[k].IndexOf("._");
                    if (j1 > 10)
                    {
                        string T2 = stril[k].Substring(0, j1);
                        string Tte = stril[k].Substring(7, j1 - 7);
                        // Tte is searched in "{Te}" + TTorg, so a hit inside TTorg is at position
                        // 4 or later, and "<= 3" means this stem has not been added yet.
                        if (("{Te}" + TTorg).IndexOf(Tte) <= 3)
                        {
                            ZP = ZP + System.Environment.NewLine + T2 + ".jpg";
                            TTorg = TTorg + T2 + ".jpg";
                        }

                    }
                    else if (stril[k].Length > 15)
                    {
                        string T2 = stril[k].Substring(0, stril[k].Length - 4);
                        if (("{Te}" + TTorg).IndexOf(T2) <= 3)
                        {
                            ZP = ZP + System.Environment.NewLine + stril[k]; TTorg = TTorg + stril[k];
                        }
                    }

                }
                if (ZP != "")
                {
                    Z2 = ZP;
                }
            }

            // ZP starts with a NewLine before its first URL, which the leading "{str}" steps below
            // remove.
            if (Z2 != null)
            {
                Z2 = Z2.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (Z2 != null)
                {
                    Z2 = Z2.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    Z2 = Z2.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    Z2 = (Z2 + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    Z2 = (Z2 + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    Z2 = (Z2 + "{end}").Replace("{end}", "");
                    Z2 = ("{str}" + Z2).Replace("{str}" + System.Environment.NewLine, "{str}");
                    Z2 = ("{str}" + Z2).Replace("{str}" + System.Environment.NewLine, "{str}");
                    Z2 = Z2.Replace("{str}", "");
                }
            }
            return Z2;
        }
    }
}
