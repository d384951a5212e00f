/*
 * Turns the HTML of a product page into lists of image and video links with matching file names,
 * and hands them to the pub members. samlldh is the entry: it rewrites a big-image URL into an
 * item page URL and dispatches on a type string, mainly to nr. nr reads the variant ids and labels
 * (itemhj, falling back to itemhjbak), collects links from the picker blocks (A_zhutu), the
 * gallery (B_zhanshi) and a fetched or in-page description, and filters them with jpg_to_url and
 * quchongfu. A link line may carry a ",spt" suffix: Save_filename folds it into the file name and
 * quweiba strips it from the link, and both skip the same empty lines so names and links stay in
 * step. nr clears pub.fie_ddr and pub.fie_name first and then fills them together with
 * pub.path_df.
 */
namespace allanor
{
    /// <summary>
    /// Holds no fields; each helper call creates its own A0Fc or A0daohang, so calls share state
    /// only through the pub members that nr sets.
    /// </summary>
    internal class A2jditem
    {
        /// <summary>
        /// Normalizes a big-image URL to its item page, then runs the extractor chosen by sttype on
        /// strHTML and that URL and returns its text.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            var returnstr = "";
            // Prefixing "d" makes IndexOf > 0 mean the text occurs anywhere, even at index 0.
            // Example: ...bigimage.aspx?id=12345 becomes item.jd.com/12345; no "&" or "#" is left,
            // so ".html" is appended. For ...?id=12345&x the "&" becomes ".html#", giving
            // 12345.html#x, and nothing more is appended.
            if (("d" + url).IndexOf("http://item.jd.com/bigimage.aspx?id=", 0)>0) {
            url = url.Replace( "http://item.jd.com/bigimage.aspx?id=", "http://item.jd.com/");
            if (("d" + url).IndexOf("?", 0)>0) {
                url = url.Replace("&", ".html#");
            }
            if (("d" + url).IndexOf("&", 0)>0) {
                url = url.Replace("&", ".html#");
            }
                if (("d" + url).IndexOf("#", 0) < 1)
                {
                    url = url + ".html";
                }
            }
            // nr returns a bool, so both type strings give the text "True" or "False"; any sttype
            // not listed falls through and the method returns the empty string.
            if (sttype == "nr" || sttype == "nr_check")
            {
                returnstr = nr(strHTML, url) + "";
            }
            else if (sttype == "http_title")
            {
                returnstr = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                returnstr = http_price(strHTML, url);
            }
            else if (sttype == "shipin_link")
            {
                returnstr = shipin_link(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                returnstr = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                returnstr = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                returnstr = GetHttp(url);
            }
            return returnstr;
        }

        /// <summary>
        /// Collects up to three links ending in ".f30.mp4" and then links ending in .mp4 followed
        /// by a quote, one candidate per block, each accepted one appended after Fuc.l with
        /// "&amp;amp;" decoded to "&amp;".
        /// </summary>
        string shipin_link(string shtml001, string url)
        {
            var returnstr = "";
            var strstr = "";
            var strHTML = shtml001;
            var redom = new A0Fc();
            strstr = strHTML;
            var kstint = 0;
            // The IndexOf > 0 tests mean a marker at the very start of the text is not taken.
            if (strHTML.IndexOf(".f30.mp4", 0) > 0)
            {
                strstr = "";
                kstint = 0;
                // The candidate is all text before the first marker plus the marker itself, so it
                // still begins with the page text that precedes the link.
                strstr = System.Text.RegularExpressions.Regex.Split(strHTML, ".f30.mp4", (System.Text.RegularExpressions.RegexOptions.IgnoreCase))[0] + ".f30.mp4";
                if (strstr.IndexOf("https://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "https://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "https://" + nstdd[nstdd.Length -1];
                }
                if (strstr.IndexOf("http://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "http://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "http://" + nstdd[nstdd.Length -1];
                }
                // The candidate is removed from the working HTML even if it is rejected below, so
                // the next block moves on to the following occurrence; every copy of the same link
                // goes too, so a repeated link is reported once.
                strHTML = strHTML.Replace(strstr, "");
                // A candidate that still holds a quote, < or > spans markup rather than one bare
                // link and is dropped.
                if (strstr.IndexOf("\"", 0) < 0 & strstr.IndexOf(">", 0) < 0 & kstint > 0 & strstr.IndexOf("<", 0) < 0)
                {
                    returnstr = returnstr + Fuc.l + strstr.Replace("&amp;", "&");
                }
            }
            // Second of three identical passes; the three passes cap the ".f30.mp4" links at
            // three, and later occurrences are ignored.
            if (strHTML.IndexOf(".f30.mp4", 0) > 0)
            {
                strstr = "";
                kstint = 0;
                strstr = System.Text.RegularExpressions.Regex.Split(strHTML, ".f30.mp4", (System.Text.RegularExpressions.RegexOptions.IgnoreCase))[0] + ".f30.mp4";
                if (strstr.IndexOf("https://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "https://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "https://" + nstdd[nstdd.Length -1];
                }
                if (strstr.IndexOf("http://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "http://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "http://" + nstdd[nstdd.Length -1];
                }
                strHTML = strHTML.Replace(strstr, "");
                if (strstr.IndexOf("\"", 0) < 0 & strstr.IndexOf(">", 0) < 0 & kstint > 0 & strstr.IndexOf("<", 0) < 0)
                {
                    returnstr = returnstr + Fuc.l + strstr.Replace("&amp;", "&");
                }
            }
            if (strHTML.IndexOf(".f30.mp4", 0) > 0)
            {
                strstr = "";
                kstint = 0;
                strstr = System.Text.RegularExpressions.Regex.Split(strHTML, ".f30.mp4", (System.Text.RegularExpressions.RegexOptions.IgnoreCase))[0] + ".f30.mp4";
                if (strstr.IndexOf("https://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "https://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "https://" + nstdd[nstdd.Length -1];
                }
                if (strstr.IndexOf("http://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "http://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "http://" + nstdd[nstdd.Length -1];
                }
                strHTML = strHTML.Replace(strstr, "");
                if (strstr.IndexOf("\"", 0) < 0 & strstr.IndexOf(">", 0) < 0 & kstint > 0 & strstr.IndexOf("<", 0) < 0)
                {
                    returnstr = returnstr + Fuc.l + strstr.Replace("&amp;", "&");
                }
            }
            // Every .mp4 followed by a quote is first rewritten to the placeholder ".Tsd.mp4",
            // which gives the split an end marker without the quote; without this the candidate
            // would end in a quote and fail the test below.
            if (strHTML.IndexOf(".mp4\"", 0) > 0)
            {
                strstr = "";
                kstint = 0;
                strHTML = strHTML.Replace(".mp4\"", ".Tsd.mp4");
                strstr = System.Text.RegularExpressions.Regex.Split(strHTML, ".Tsd.mp4", (System.Text.RegularExpressions.RegexOptions.IgnoreCase))[0] + ".Tsd.mp4";
                if (strstr.IndexOf("https://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "https://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "https://" + nstdd[nstdd.Length -1];
                }
                if (strstr.IndexOf("http://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "http://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "http://" + nstdd[nstdd.Length -1];
                }
                strHTML = strHTML.Replace(strstr, "");
                if (strstr.IndexOf("\"", 0) < 0 & strstr.IndexOf(">", 0) < 0 & kstint > 0 & strstr.IndexOf("<", 0) < 0)
                {
                    returnstr = returnstr + Fuc.l + strstr.Replace("&amp;", "&");
                }
            }
            if (strHTML.IndexOf(".mp4\"", 0) > 0)
            {
                strstr = "";
                kstint = 0;
                strHTML = strHTML.Replace(".mp4\"", ".Tsd.mp4");
                strstr = System.Text.RegularExpressions.Regex.Split(strHTML, ".Tsd.mp4", (System.Text.RegularExpressions.RegexOptions.IgnoreCase))[0] + ".Tsd.mp4";
                if (strstr.IndexOf("https://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "https://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "https://" + nstdd[nstdd.Length -1];
                }
                if (strstr.IndexOf("http://", 0) >= 0)
                {
                    kstint += 1;
                    var nstdd = System.Text.RegularExpressions.Regex.Split(strstr, "http://", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    strstr = "http://" + nstdd[nstdd.Length -1];
                }
                strHTML = strHTML.Replace(strstr, "");
                if (strstr.IndexOf("\"", 0) < 0 & strstr.IndexOf(">", 0) < 0 & kstint > 0 & strstr.IndexOf("<", 0) < 0)
                {
                    returnstr = returnstr + Fuc.l + strstr.Replace("&amp;", "&");
                }
            }
            // Restores the real extension in the accepted links; the ".f30.mp4" links never
            // contain the placeholder and are not changed.
            returnstr = returnstr.Replace(".Tsd.mp4", ".mp4");
            return returnstr;
        }

        /// <summary>
        /// Returns whatever pub.GetHttpWebRequest gives for the URL.
        /// </summary>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest(url);
        }

        /// <summary>
        /// Title and price extraction both live in loadhtml; only the price call also gets the page
        /// URL.
        /// </summary>
        public string http_title(string chtext)
        {
           return loadhtml.http_title(chtext);
        }
        public string http_price(string chtext, string s_url)
        {
            return loadhtml.http_price(chtext, s_url);
        }

        /// <summary>
        /// Builds one file name per link line of title_html whose link part is not empty, in input
        /// order, joined with NewLine. The base is Zdy_title + "_" + the line's ",spt" suffix,
        /// followed by a four-digit counter and the link's extension: for base X and lines a.jpg
        /// and b.png,sptred the names are X_0001.jpg and X_red0002.png.
        /// </summary>
        public string Save_filename(string title_html, string Zdy_title)
        {
            var k = 10001;
            var Zdy_title_all = Zdy_title;
            var back_new_link = "";
            var back_str = "";
            var ln = "jpg";
            // Null or empty input gives the empty string, so a group without links gets no names.
            if (title_html == "" | title_html == null)
            {
                return "";
            }

            var backdd = System.Text.RegularExpressions.Regex.Split(title_html, System.Environment.NewLine, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            for (int dddint = 0; dddint < backdd.Length; dddint++)
            {
                // Appending ",spt" before splitting guarantees a second element: "u" splits to
                // ["u",""] and "u,spta" to ["u","a",""], so the suffix is "" when the line has
                // none.
                var fiele_name = System.Text.RegularExpressions.Regex.Split(backdd[dddint] + ",spt", ",spt", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                Zdy_title = Zdy_title_all + "_" + fiele_name[1];
                backdd[dddint] = fiele_name[0];
                if (backdd[dddint] != "")
                {
                    // jpgtofilename returns NewLine-terminated names; adding one more NewLine and
                    // cutting at the first one keeps just this link's name, or "" when it gives
                    // none.
                    ln = jpgtofilename(backdd[dddint]) + System.Environment.NewLine;
                    ln = ln.Substring(0, ln.IndexOf(System.Environment.NewLine, 0));
                    // Drops up to three leading dot-separated parts to leave the extension:
                    // "abc.jpg" gives "jpg" and "a.b.c.png" gives "png". A name without a dot is
                    // used whole, and one with more than four parts keeps its last two.
                    if (ln.IndexOf(".", 0) >= 0)
                    {
                        ln = ln.Substring(ln.IndexOf(".", 0) + 1, ln.Length - ln.IndexOf(".", 0) - 1);
                        if (ln.IndexOf(".", 0) >= 0)
                        {
                            ln = ln.Substring(ln.IndexOf(".", 0) + 1, ln.Length - ln.IndexOf(".", 0) - 1);
                        }
                        if (ln.IndexOf(".", 0) >= 0)
                        {
                            ln = ln.Substring(ln.IndexOf(".", 0) + 1, ln.Length - ln.IndexOf(".", 0) - 1);
                        }
                    }

                    // k starts at 10001 and loses its first digit, giving "0001", "0002" and so
                    // on; it only advances for named lines, so the numbers have no gaps.
                    back_new_link = Zdy_title + k.ToString().Substring(1, k.ToString().Length - 1) + "." + ln;
                    if (back_str == "")
                    {
                        back_str = back_new_link + System.Environment.NewLine;
                    }
                    else
                    { back_str = back_str + back_new_link + System.Environment.NewLine; }
                    k = k + 1;
                }
            }

            // Collapses doubled line breaks, then strips up to two trailing and two leading ones
            // through the {end} and {str} placeholders; every {end} and {str} is then removed,
            // including any that a name itself contained.
            back_str = back_str.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            back_str = back_str.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            back_str = (back_str + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            back_str = (back_str + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            back_str = (back_str + "{end}").Replace("{end}", "");
            back_str = ("{str}" + back_str).Replace("{str}" + System.Environment.NewLine, "{str}");
            back_str = ("{str}" + back_str).Replace("{str}" + System.Environment.NewLine, "{str}");
            back_str = back_str.Replace("{str}", "");
            return back_str;
        }

        /// <summary>
        /// Reads the variant picker of an item page and returns two strings: [0] the variant ids
        /// and [1] their labels, each comma-joined in page order with repeats skipped. Without
        /// picker blocks or n9 thumbnails the work passes to itemhjbak, which may return null.
        /// </summary>
        public string[] itemhj(string shtml, string indexSkuId)
        {
            shtml = shtml.Replace("> <b class=\"bg-icons\"></b><a", "><a");
            var jscode  = shtml;
            // The start offset is the marker position plus the marker length plus one; a missing
            // first or second marker gives -1 plus 33, which is 32 and under 50, so the next
            // marker is tried.
            var jsc_0 = shtml.IndexOf("shangpin|keycount|product|choose", 0) + 33;
            if (jsc_0 < 50)
            {
                jsc_0 = shtml.IndexOf("shangpin|keycount|product|fuwu_2", 0) + 33;
            }
            if (jsc_0 < 50)
            {
                jsc_0 = shtml.IndexOf("shangpin|keycount|product|promisefw_2", 0) + 38;
            }
            var jsc_val = shtml.Length - jsc_0;
            // jscode becomes the page text from the start offset on; the dash padding cannot
            // change that slice, whose length is measured on the unpadded page.
            if (jsc_0 > 33 & jsc_val > 0)
            {
                jscode = (shtml + "----------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------").Substring(jsc_0, jsc_val);
            }
            jscode = tiqu(jscode, "", "shangpin|keycount|product|dapeizengpin{tld}<div class=\"dd\">全球购商品支持");
            // Rewriting the first header text into the second puts the marker used by the next
            // tiqu call on pages that carry either header.
            jscode = jscode.Replace("<div class=\"dt\">规格</div>", "<div class=\"dt\">选择颜色</div>");
            jscode = tiqu(jscode, "<div class=\"dt\">选择颜色</div>", "");
            jscode = tiqu(jscode, "", "<div class=\"dt\">选择尺码</div>");
            // alt attributes are renamed to data-text, so the label lookups below, which try
            // data-text first, also reach alt text.
            jscode = jscode.Replace(" alt=", " data-text=");
            // The quick path needs both picker item blocks and n9 thumbnail links after index 0.
            if (jscode.IndexOf("<div class=\"item", 0) > 0 && jscode.IndexOf("360buyimg.com/n9/", 0) > 0)
            {
                var jcode = System.Text.RegularExpressions.Regex.Split(jscode, "<div class=\"item", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                var colorSizehtml = "";
                var titlehtml = "";
                for (int i = 0; i < jcode.Length; i++)
                {
                    // Only blocks showing an n9 thumbnail are treated as variants; other item
                    // blocks are passed over.
                    if (jcode[i].IndexOf("360buyimg.com/n9/", 0) > 0)
                    {
                        var skuidstr = "";
                        var linkstr = "";
                        // The marker set depends on whether the ids collected so far contain an
                        // item host name; on the first block colorSizehtml is empty, so the
                        // data-sku branch runs.
                        if (("dddd" + colorSizehtml).IndexOf("item.jd.com", 0) > 1 | ("dddd" + colorSizehtml).IndexOf("item.jd.hk", 0) > 1)
                        {
                            skuidstr = tiqu(jcode[i], "item.jd.com/{tld}item.jd.hk/", "\"{tld}.html");
                            linkstr = tiqu(jcode[i], "data-text=\"", "");
                            linkstr = tiqu(linkstr, "title=\"", "");
                            linkstr = tiqu(linkstr, "alt=\"", "");
                            linkstr = tiqu(linkstr, "", "\"");
                        }
                        else
                        {
                            skuidstr = tiqu(jcode[i], "<div class=\"item{tld}data-sku=\"", " data-value=\"{tld}\"{tld}.html");
                            linkstr = tiqu(jcode[i], " data-value=\"", "");
                            linkstr = tiqu(linkstr, "data-text=\"", "");
                            linkstr = tiqu(linkstr, "title=\"", "");
                            linkstr = tiqu(linkstr, "alt=\"", "");
                            linkstr = tiqu(linkstr, "", "\"");
                        }
                        // An id is kept when it has 4 to 49 characters and does not already occur
                        // in the collected text; the test is by substring, so an id contained in
                        // an earlier one is skipped too. Id and label are appended together,
                        // keeping both lists index-aligned.
                        if (skuidstr.Length > 3 & skuidstr.Length < 50 & ("dddd" + colorSizehtml).IndexOf(skuidstr, 0) < 1)
                        {
                            if (colorSizehtml.Length < 1)
                            {
                                colorSizehtml = colorSizehtml + Fuc.long150(skuidstr);
                                titlehtml = titlehtml + Fuc.long150(linkstr);
                            }
                            else
                            {
                                colorSizehtml = colorSizehtml + "," + Fuc.long150(skuidstr);
                                titlehtml = titlehtml + "," + Fuc.long150(linkstr);
                            }
                        }
                    }
                }

                // Joining with {spt} and splitting again gives [id list, label list]; when no
                // block qualified both are empty strings, which nr then reads as one empty
                // variant.
                return System.Text.RegularExpressions.Regex.Split(colorSizehtml + "{spt}" + titlehtml, "{spt}", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            }

            return itemhjbak(shtml, indexSkuId);
        }
        /// <summary>
        /// Reads the colorSize script array instead. Returns null when the array is not found;
        /// otherwise two comma-joined, index-aligned strings: the SkuId values and their labels,
        /// which are the colors, or the sizes when no record has a color, or the ids again when
        /// neither exists. The record whose SkuId equals indexSkuId is put first, and a repeated
        /// label is dropped together with its id.
        /// </summary>
        public string[] itemhjbak(string shtml, string indexSkuId)
        {
            string[] skuidhj = null;
            string jscodehtml = null;
            var skuid = ",";
            var color = ",";
            var size = ",";
            // "colorSize: [" has 12 characters, so jsc_00 points just past the bracket; the end
            // marker is "]," followed by an exact run of spaces and "warestatus", and a page
            // spaced differently returns null.
            var jsc_00= shtml.IndexOf("colorSize: [", 0) + 12;
            var jsc_01 = shtml.IndexOf("],                warestatus", 0) - jsc_00;
            if (jsc_00 > 0 & jsc_01 > 0)
            {
                jscodehtml = shtml.Substring(jsc_00, jsc_01);
            }
            else
            {
                return skuidhj;
            }

            // Records are split on "},{" and the leftover braces removed, leaving fields such as
            // "SkuId":100001,"Color":"Red".
            var skuatt = System.Text.RegularExpressions.Regex.Split(jscodehtml, "},{", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            for (int i = 0; i < skuatt.Length; i++)
            {
                skuatt[i] = skuatt[i].Replace("}", "");
                skuatt[i] = skuatt[i].Replace("{", "");
                jscodehtml=skuatt[i];
                var tt = "";
                var dd = System.Text.RegularExpressions.Regex.Split(jscodehtml, ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                var dder_t1 = "";
                // "SkuId": has 8 characters, so a value of at least 8 means it was found. The id
                // runs to the first comma, ")" or quote: from "SkuId":100001,"Color":"Red" it is
                // 100001, while a quoted value starts with a quote and gives the empty string.
                var dder_t = jscodehtml.IndexOf("\"SkuId\":", 0) + 8;
                var dder_tt = jscodehtml.Length;
                if (dder_t >= 8)
                {
                    // Doubling the record leaves the slice unchanged, since dder_tt holds the
                    // length taken before doubling.
                    jscodehtml = jscodehtml + jscodehtml;
                    dder_t1 = jscodehtml.Substring(dder_t, dder_tt - dder_t);
                    dder_t1 = dder_t1 + ",";
                    dder_t1 = dder_t1.Replace(")", ",");
                    dder_t1 = dder_t1.Replace("\"", ",");
                    dder_t1 = dder_t1.Substring(0, dder_t1.IndexOf(","));
                }

                if (dder_t1 == null)
                {
                    dder_t1 = "";
                }

                // Only ids of 6 to 19 characters count; a record with any other id, or none, adds
                // nothing to any list.
                if (dder_t1.Length <= 5 | dder_t1.Length >= 20)
                {
                    dder_t1 = null;
                }

                if (dder_t1 != null)
                {
                    for (int k = 0; k < dd.Length; k++)
                    {
                        tt = dd[k].Replace("\"Color\":", "");
                        tt = tt.Replace("\":", "");
                        // The current item's fields are prepended and all others appended, so the
                        // current variant comes first in every list. Color values still carry
                        // their quotes at this point; they are stripped after the loop.
                        if (indexSkuId == dder_t1)
                        {
                            if (("e" + dd[k]).IndexOf("Color\":", 0) > 0)
                            {
                                color = tt + "," + color;
                            }
                            if (("e" + dd[k]).IndexOf("SkuId\":", 0) > 0)
                            {
                                skuid = dd[k].Replace("\"SkuId\":", "") + "," + skuid;
                            }
                            if (("e" + dd[k]).IndexOf("Size\":", 0) > 0)
                            {
                                size = dd[k].Replace("\"Size\":", "") + "," + size;
                            }
                        }
                        else
                        {
                            if (("e" + dd[k]).IndexOf("Color\":", 0) > 0)
                            {
                                color = color + "," + tt;
                            }
                            if (("e" + dd[k]).IndexOf("SkuId\":", 0) > 0)
                            {
                                skuid = skuid + "," + dd[k].Replace("\"SkuId\":", "");
                            }
                            if (("e" + dd[k]).IndexOf("Size\":", 0) > 0)
                            {
                                size = size + "," + dd[k].Replace("\"Size\":", "");
                            }
                        }
                    }
                }
            }

            // Quotes and asterisks are removed from the collected values before the lists are
            // paired.
            color = color.Replace("\"", "");
            color = color.Replace("*", "");
            size = size.Replace("*", "");
            skuid = skuid.Replace("\"", "");
            size = size.Replace("\"", "");
            // With no color anywhere the labels come from the sizes, and with no sizes either,
            // from the ids themselves.
            if (color.Replace(",", "") == "")
            {
                // Each id is copied as its own label, so both result strings end up equal.
                if (size.Replace(",", "") == "")
                {
                    size = null;
                    string skuid_h = null;
                    var sku = System.Text.RegularExpressions.Regex.Split(skuid, ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    for (int i = 0; i < sku.Length; i++)
                    {
                        skuid_h = skuid_h + "," + sku[i];
                        size = size + "," + sku[i];
                    }

                    skuid = skuid_h;
                }
                else
                {
                    var tem = "";
                    var tem1 = "";

                    // Sizes are deduplicated by a substring test against the kept text, and the id
                    // at the same index is kept with each size.
                    var sku = System.Text.RegularExpressions.Regex.Split(size, ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    var sku1 = System.Text.RegularExpressions.Regex.Split(skuid, ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    for (int i = 0; i < sku.Length; i++)
                    {
                        if (("e" + tem).IndexOf(sku[i]) < 1)
                        {
                            tem = tem + "," + sku[i];
                            tem1 = tem1 + "," + sku1[i];
                        }
                    }

                    size = tem;
                    skuid = tem1;
                }
            }
            else
            {
                // Colors are deduplicated the same way into size, which becomes the second result,
                // with the id at the same index kept alongside. An empty entry always passes,
                // since IndexOf of "" is 0. Example: records 100001/Red and 100002/Blue with
                // indexSkuId 100002 end as 100002,,,100001 and Blue,,,Red; the empty slots stay
                // aligned in both.
                size = null;
                string skuid_h = null;
                var skucolor = System.Text.RegularExpressions.Regex.Split(color, ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                var sku = System.Text.RegularExpressions.Regex.Split(skuid, ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                for (int i = 0; i < skucolor.Length; i++)
                {
                    if (("e" + size).IndexOf(skucolor[i]) < 1)
                    {
                        size = size + "," + skucolor[i];
                        skuid_h = skuid_h + "," + sku[i];
                    }
                }

                skuid = skuid_h;
            }

            // The {s} and {e} placeholders strip leading and trailing commas; a Replace that finds
            // no match leaves its placeholder behind, but the last two steps of each group remove
            // every leftover placeholder.
            skuid = ("{s}" + skuid).Replace("{s},,", "");
            skuid = ("{s}" + skuid).Replace("{s},", "");
            skuid = ("{s}" + skuid).Replace("{s},", "");
            skuid = (skuid + "{e}").Replace(",{e}", "");
            skuid = (skuid + "{e}").Replace(",{e}", "");
            skuid = ("{s}" + skuid).Replace("{s}", "");
            skuid = (skuid + "{e}").Replace("{e}", "");
            size = ("{s}" + size).Replace("{s},,", "");
            size = ("{s}" + size).Replace("{s},", "");
            size = ("{s}" + size).Replace("{s},", "");
            size = (size + "{e}").Replace(",{e}", "");
            size = (size + "{e}").Replace(",{e}", "");
            size = ("{s}" + size).Replace("{s}", "");
            size = (size + "{e}").Replace("{e}", "");
            // Spaces and line breaks are removed from both lists, so a label such as "Dark Red"
            // becomes "DarkRed".
            skuid = skuid.Replace(" ", "");
            skuid = skuid.Replace("\n", "");
            size = size.Replace("\n", "");
            size = size.Replace("\r", "");
            size = size.Replace("\r\n", "");
            size = size.Replace(" ", "");
            size = size.Replace(System.Environment.NewLine, "");
            // Result: [0] ids and [1] labels, both comma-joined and aligned by index.
            return System.Text.RegularExpressions.Regex.Split(skuid + "{p}" + size, "{p}", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Thin wrappers that create a new A0Fc on each call and keep no state between calls.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            var a5 = new A0Fc();
            return a5.tiqu(shtml, bfji, btji);
        }

        public void swte(string shtml, string name)
        {
            var a5 = new A0Fc();
            a5.swte(shtml, name);
        }

        /// <summary>
        /// Any "jd.com/" after index 0 picks the .com item root; every other URL, including an
        /// empty one, gets the .hk root.
        /// </summary>
        string T_url(string url)
        {
            if (url.IndexOf("jd.com/", 0) > 0)
            {
                return "http://item.jd.com/";
            }
            else
            {
                return "http://item.jd.hk/";
            }
        }
       /// <summary>
       /// Runs the whole extraction for one item page and publishes pub.fie_ddr (download links),
       /// pub.fie_name (matching file names, in the group order A, video, B, C) and pub.path_df
       /// (target folder). Returns false when that setup throws or when no link contains "http",
       /// otherwise true. A list of the variant page links is also written to a text file in that
       /// folder.
       /// </summary>
       public bool nr(string shtml, string url)
        {
            bool bols = true;
            // Clearing the shared lists first means a failure before they are reassigned leaves
            // them null instead of holding the previous item's links.
            pub.fie_ddr = null;
            pub.fie_name = null;
            var yj_color_size_t = itemhj(shtml, get_itemid(url));
            if (yj_color_size_t == null)
            {
                // When itemhjbak finds nothing, the page's own id serves as the only variant id
                // and as its label.
                yj_color_size_t = System.Text.RegularExpressions.Regex.Split(get_itemid(url) + "," + get_itemid(url), ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            }
            var yj_spSkuId = System.Text.RegularExpressions.Regex.Split(yj_color_size_t[0], ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            var yj_spColorSize = System.Text.RegularExpressions.Regex.Split(yj_color_size_t[1], ",", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            // Links whose real image extension is followed by .avif or .webp are cut back to that
            // extension, so both the links and the extensions taken for file names refer to the
            // base image.
            shtml = shtml.Replace(".jpg.avif", ".jpg");
            shtml = shtml.Replace(".png.avif", ".png");
            shtml = shtml.Replace(".bmp.avif", ".bmp");
            shtml = shtml.Replace(".jpg.webp", ".jpg");
            shtml = shtml.Replace(".png.webp", ".png");
            shtml = shtml.Replace(".bmp.webp", ".bmp");
            var pp_01 = "";
            // One line per variant: item root + id + ".html#" + five spaces + label; an id without
            // a label gets an empty tail.
            for (int ieshtml = 0; ieshtml < yj_spSkuId.Length; ieshtml++)
            {
                var colorvv = "";
                if (ieshtml < yj_spColorSize.Length)
                {
                    colorvv = yj_spColorSize[ieshtml];
                }

                pp_01 = pp_01 + T_url(url) + yj_spSkuId[ieshtml] + ".html#     " + colorvv + System.Environment.NewLine;
            }

            string fiele_hj_tt1 = null;
            string fiele_hj_tt2 = null;
            string fiele_hj_tt3 = null;
            // Video links are taken from the normalized page and named with the "B_0" prefix, the
            // usr.half_filename text and "Vedio".
            string vedio_htm = shipin_link(shtml, url);
            string vedio_name = Save_filename(vedio_htm, "B_0" + usr.half_filename("展示") + "Vedio");
            var shtml2 = shtml;
            // Protocol-relative single-quoted attributes get "http:", so jpg_to_url, whose pattern
            // starts at "http", can find them.
            shtml2 = shtml2.Replace("='//", "='http://");
            var item_id = get_itemid(url);
            // ys_choose is the label of the variant whose id equals this page's id; it becomes
            // part of the gallery file names below.
            var ys_choose = yschoose(yj_spSkuId, yj_spColorSize, item_id);
            var A_zhutu_001 = A_zhutu(shtml2, item_id);
            // Group A keeps only links containing the n9 path and gets no name suffix; ?? turns a
            // null from A_zhutu into "" before the call.
            var A_zhutu_html = jpg_to_url(A_zhutu_001 ?? "", "360buyimg.com/n9", "");
            if (A_zhutu_html != "" && A_zhutu_html != null)
            {
                if (fiele_hj_tt1 == null)
                {
                    fiele_hj_tt1 = A_zhutu_html;
                }
                else
                {
                    fiele_hj_tt1 = fiele_hj_tt1 + System.Environment.NewLine + A_zhutu_html;
                }
            }

            var B_zhanshi_001 = B_zhanshi(shtml2, T_url(url) + item_id + ".html");
            // Gallery links must contain the n5 path and get the suffix id_label, so Save_filename
            // produces names ending in _id_label0001.jpg and so on.
            var B_zhanshi_html = jpg_to_url(B_zhanshi_001, "360buyimg.com/n5", item_id + "_" + ys_choose);
            if (B_zhanshi_html != "" && B_zhanshi_html != null)
            {
                if (fiele_hj_tt2 == null)
                {
                    fiele_hj_tt2 = B_zhanshi_html;
                }
                else
                {
                    fiele_hj_tt2 = fiele_hj_tt2 + System.Environment.NewLine + B_zhanshi_html;
                }
            }

            // The description id is looked up from "var pageConfig" on when that text appears
            // after index 0, skipping the markup before it.
            var dxs2 = shtml2.IndexOf("var pageConfig");
            var dxs3 = shtml2.Length - dxs2;
            if (dxs2 > 0)
            {
                shtml2 = shtml2.Substring(dxs2, dxs3);
            }

            // Picks the description service the page refers to, with a third fixed address as
            // default; all three are longer than 5 characters, so the fetch below runs for every
            // page.
            var wdf_01 = "";
            if (shtml2.IndexOf("//d.3.cn/desc/", 0) > 0)
            {
                wdf_01 = "http://d.3.cn/desc/";
            }
            else if (shtml2.IndexOf("//dx.3.cn/desc/", 0) > 0)
            {
                wdf_01 = "http://dx.3.cn/desc/";
            }
            else
            {
                wdf_01 = "http://cd.jd.com/description/";
            }

            var desc_id = "";
            shtml2 = shtml2 + "                              ";
            // The id is taken after whichever description path appears and stripped of spaces and
            // commas; the end markers are alternatives for an apostrophe followed by a line break
            // or space, and for a script bracket.
            desc_id = tiqu(shtml2, "var pageConfig{tld}//d.3.cn/desc/{tld}//dx.3.cn/desc/{tld}//cd.jd.com/description/", "");
            desc_id = desc_id.Replace(" ", "");
            desc_id = desc_id.Replace(",", "");
            desc_id = tiqu(desc_id, "", "'" + System.Environment.NewLine + "{tld}'\n{tld}' {tld}{tld}'{tld}" + System.Environment.NewLine + "{tld}[{");
            desc_id = desc_id.Replace("'", "?");
            string wdd_t = "";
            if (wdf_01.Length > 5)
            {
                wdd_t = pub.GetHttpWebRequest(wdf_01 + desc_id);
            }

            // The fetched text is replaced by the in-page description section when it lacks "jpg",
            // holds fewer than four <img tags (the split gives fewer than five parts) or is
            // shorter than 50 characters.
            if (wdd_t.ToLower().IndexOf("jpg") < 0 | System.Text.RegularExpressions.Regex.Split(wdd_t, "<img", (System.Text.RegularExpressions.RegexOptions.IgnoreCase)).Length < 5 | wdd_t.Length < 50)
            {
                wdd_t = tiqu(shtml, "<div id=\"suyuan-video\"></div>{tld}id=\"suyuan-video\"{tld}", "");
                wdd_t = tiqu(wdd_t, "", "<div data-tab=\"item\" class=\"hide\">{tld}<!--质检报告-->{tld}<h3>售后保障</h3>");
            }

            // ?? covers a null from tiqu, and protocol-relative single-quoted sources are made
            // absolute here as well.
            wdd_t = (wdd_t ?? "").Replace("='//", "='http://");
            // cheackneirong removes anchors to other items first, so their images do not join
            // group C; any image link on the image host then passes the filter.
            string webdescription_sky_html = cheackneirong(wdd_t, T_url(url) + item_id + ".html");
            string webdescription_sky_html_link = jpg_to_url(webdescription_sky_html + "<br>", "360buyimg.com/", "");
            if (webdescription_sky_html_link != "" && webdescription_sky_html_link != null)
            {
                if (fiele_hj_tt3 == null)
                {
                    fiele_hj_tt3 = webdescription_sky_html_link;
                }
                else
                {
                    fiele_hj_tt3 = fiele_hj_tt3 + System.Environment.NewLine + webdescription_sky_html_link;
                }
            }

            // Each group is deduplicated, then named while its links still carry their ",spt"
            // suffixes, and only then stripped of them; naming after quweiba would lose the suffix
            // from the names.
            fiele_hj_tt1 = quchongfu(fiele_hj_tt1);
            fiele_hj_tt2 = quchongfu(fiele_hj_tt2);
            fiele_hj_tt3 = quchongfu(fiele_hj_tt3);
            var fiele_hj_ht1 = Save_filename(fiele_hj_tt1, "A" + usr.half_filename("产品"));
            var fiele_hj_ht2 = Save_filename(fiele_hj_tt2, "B" + usr.half_filename("展示"));
            var fiele_hj_ht3 = Save_filename(fiele_hj_tt3, "C" + usr.half_filename("描述"));
            fiele_hj_tt1 = quweiba(fiele_hj_tt1);
            fiele_hj_tt2 = quweiba(fiele_hj_tt2);
            fiele_hj_tt3 = quweiba(fiele_hj_tt3);
            // Square size segments from 0x0 to 499x499 are raised to 1000x1000 in groups A and B
            // only: s350x350_jfs becomes s1000x1000_jfs and .jpg!cc_350x350 becomes
            // .jpg!cc_1000x1000, while a non-square s350x400_jfs is left alone. The names were
            // built before this, from the unchanged links.
            for (int iii = 0; iii < 500; iii++)
            {
                fiele_hj_tt1 = fiele_hj_tt1.Replace("s" + iii.ToString() + "x" + iii.ToString() + "_jfs", "s1000x1000_jfs");
                fiele_hj_tt2 = fiele_hj_tt2.Replace("s" + iii.ToString() + "x" + iii.ToString() + "_jfs", "s1000x1000_jfs");
                fiele_hj_tt1 = fiele_hj_tt1.Replace(".jpg!cc_" + iii.ToString() + "x" + iii.ToString(), ".jpg!cc_1000x1000");
                fiele_hj_tt2 = fiele_hj_tt2.Replace(".jpg!cc_" + iii.ToString() + "x" + iii.ToString(), ".jpg!cc_1000x1000");
                fiele_hj_tt2 = fiele_hj_tt2.Replace("/n9/jfs/", "/n9/s1000x1000_jfs/");
                fiele_hj_tt1 = fiele_hj_tt1.Replace("/n9/jfs/", "/n9/s1000x1000_jfs/");
            }

            // A disabled group is blanked in both the link and the name text at once, so the two
            // lists keep the same shape.
            if (!usr.pic_bool("A"))
            {
                fiele_hj_tt1 = "";
                fiele_hj_ht1 = "";
            }

            if (!usr.pic_bool("B"))
            {
                fiele_hj_tt2 = "";
                fiele_hj_ht2 = "";
            }

            if (!usr.pic_bool("C"))
            {
                fiele_hj_tt3 = "";
                fiele_hj_ht3 = "";
            }

            // Links and names are concatenated in the same group order A, video, B, C, so each
            // group sits at the same position in pub.fie_ddr and pub.fie_name.
            var fiele_deder = fiele_hj_tt1 + System.Environment.NewLine + vedio_htm + System.Environment.NewLine + fiele_hj_tt2 + System.Environment.NewLine + fiele_hj_tt3 + System.Environment.NewLine;
            var fiele_dename = fiele_hj_ht1 + System.Environment.NewLine + vedio_name + System.Environment.NewLine + fiele_hj_ht2 + System.Environment.NewLine + fiele_hj_ht3 + System.Environment.NewLine;
            fiele_deder = Fuc.qu_tou_wei(fiele_deder, System.Environment.NewLine);
            fiele_dename = Fuc.qu_tou_wei(fiele_dename, System.Environment.NewLine);
            try
            {
                var php = new A0daohang();
                // The folder comes from A0daohang.load_path with the URL plus "&lk={ml}"; an
                // exception here, in the splits or in the file write is caught and makes the
                // result false.
                pub.path_df = php.load_path(loadfile.tulaodiset("0", "", ""), url + "&lk={ml}");
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(fiele_deder, System.Environment.NewLine, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(fiele_dename, System.Environment.NewLine, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                if (pub.fie_ddr.Length < 1)
                {
                    bols = false;
                }
                else
                {
                    bols = true;
                }

                // The variant link list is written as UTF-8 only when Fuc.FUC_yanshi_ing() returns
                // false.
                if (!Fuc.FUC_yanshi_ing())
                {
                    System.IO.File.WriteAllText(pub.path_df + "@A1其他颜色的产品链接.txt", pp_01, System.Text.Encoding.GetEncoding("utf-8"));
                }
            }
            catch
            {
                bols = false;
            }

            // Prefixing "(1" makes > 0 mean "http" occurs anywhere; with no link at all the method
            // reports false whatever the try block decided.
            if (("(1" + fiele_deder).IndexOf("http") < 1)
            {
                return false;
            }

            return bols;
        }

        /// <summary>
        /// Removes unwanted and repeated links from a NewLine-separated list, keeping each
        /// surviving line whole, ",spt" suffix included. Null or empty input, or a list in which
        /// every line is dropped, gives null, which Save_filename and quweiba both treat as empty.
        /// </summary>
        public string quchongfu(string newtext)
        {
            if (newtext == "" | newtext == null)
            {
                return null;
            }

            var qu_t = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            string newtext2 = null;
            for (int i = 0; i < qu_t.Length; i++)
            {
                // The same ",spt" padding as in Save_filename splits off the suffix, so the checks
                // below see only the link.
                var fields = System.Text.RegularExpressions.Regex.Split(qu_t[i] + ",spt", ",spt", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                var text2 = fields[0];
                // Links under the da/jfs and devfe paths of the image host are discarded.
                if (("dd" + text2).IndexOf("360buyimg.com/da/jfs", 0) > 0)
                {
                    text2 = "";
                }

                if (("dd" + text2).IndexOf("360buyimg.com/devfe/", 0) > 0)
                {
                    text2 = "";
                }

                string text2t = fields[0];
                if (text2.Length > 12)
                {
                    text2t = text2.Substring(13, text2.Length - 13);
                }

                // The first surviving line is kept at once; each later one is kept only if its key
                // does not already occur somewhere in the kept text.
                if (text2 != "")
                {
                    if (newtext2 == null)
                    {
                        newtext2 = qu_t[i];
                    }
                    else if (("1" + newtext2).IndexOf(text2t) < 0)
                    {
                        newtext2 = newtext2 + System.Environment.NewLine + qu_t[i];
                    }
                }
            }

            return newtext2;
        }
        /// <summary>
        /// Strips the ",spt" suffix from each line and drops lines whose link part is empty,
        /// joining the rest with NewLine; null or empty input gives "". Its skip rule matches
        /// Save_filename's, which keeps links and names in step.
        /// </summary>
        public string quweiba(string newtext)
        {
            if (newtext == null | newtext == "")
            {
                return "";
            }

            var qu_t = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            string newtext2 = null;
            for (int i = 0; i < qu_t.Length; i++)
            {
                var fields = System.Text.RegularExpressions.Regex.Split(qu_t[i] + ",spt", ",spt", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                var text2 = fields[0];
                if (text2 != "")
                {
                    if (newtext2 == null)
                    {
                        newtext2 = text2;
                    }
                    else
                    {
                        newtext2 = newtext2 + System.Environment.NewLine + text2;
                    }
                }
            }

            return newtext2;
        }
        /// <summary>
        /// Keeps &lt;ul&gt; blocks that mention the item id, c.aliimg.com and jpg.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            // Without "jpg" and without "cdn.com/imgextra" the result starts empty; otherwise it
            // starts as the whole input.
            string return_a = "";
            string ailibaba_html_tem = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0 & ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {
                return_a = "";
                ailibaba_html_tem = "";
            }

            // Block matching only runs when "cdn.com/imgextra" or "c.aliimg.com" appears after
            // index 0; otherwise the method returns "".
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 | ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                string pp1 = "<ul[\\s\\S]*?</ul>";
                var matchCollection = System.Text.RegularExpressions.Regex.Matches(ailibaba_html, pp1, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                if (matchCollection.Count > 0)
                {
                    for (int mm = 0; mm < matchCollection.Count; mm++)
                    {
                        // The lazy pattern yields each <ul> list separately; a list is kept only
                        // when the item id, "c.aliimg.com" and "jpg" all occur after its first
                        // character.
                        if (matchCollection[mm].Value.IndexOf(get_itemid(url)) > 0 & matchCollection[mm].Value.IndexOf("c.aliimg.com") > 0 & matchCollection[mm].Value.IndexOf("jpg") > 0)
                        {
                            ailibaba_html_tem = ailibaba_html_tem + matchCollection[mm];
                        }
                    }
                }

                // The result is the starting text with the kept lists appended, not the lists on
                // their own.
                return_a = ailibaba_html_tem + return_a;
            }

            return return_a;
        }
        /// <summary>
        /// Returns the part of the page holding the gallery, or a slice chosen by two tiqu calls
        /// when that part is shorter than 20 characters.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string back_allb = "";
            if (shtml.IndexOf("jfs") > 0 | shtml.IndexOf("360buyimg.com") > 0)
            {
                // (.|\n)* is greedy, so one match runs from the first "spec-items" to the end of
                // the input.
                string zhanshi001 = "spec-items(.|\n)*(</ul>)?";
                var matche001 = System.Text.RegularExpressions.Regex.Matches(shtml, zhanshi001, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                if (matche001.Count > 0)
                {
                    for (int m = 0; m < matche001.Count; m++)
                    {
                        back_allb = back_allb + matche001[m];
                    }
                }
            }

            if (back_allb.Length < 20)
            {
                back_allb = tiqu(shtml, "", "商品编号：");
                back_allb = tiqu("s" + back_allb, "setTimeout(function (){tld}breadcrumb", "");
            }

            return back_allb;
        }
        /// <summary>
        /// Returns the concatenated picker blocks that mention both the given id and an n9
        /// thumbnail; nr passes them to jpg_to_url, which keeps the n9 links. The marker offsets
        /// are the same as in itemhj.
        /// </summary>
        public string A_zhutu(string shtml, string kuid)
        {
            string back_all = "";
            var jscode = shtml;
            var jsc_0 = shtml.IndexOf("shangpin|keycount|product|choose", 0) + 33;
            if (jsc_0 < 50)
            {
                jsc_0 = shtml.IndexOf("shangpin|keycount|product|fuwu_2", 0) + 33;
            }

            if (jsc_0 < 50)
            {
                jsc_0 = shtml.IndexOf("shangpin|keycount|product|promisefw_2", 0) + 38;
            }

            var jsoff = shtml.Length - jsc_0;
            if (jsc_0 > 33 & shtml.Length > jsc_0 + jsoff)
            {
                jscode = (shtml + "-----").Substring(jsc_0, jsoff);
            }

            jscode = tiqu(jscode, "", "shangpin|keycount|product|dapeizengpin");
            jscode = tiqu(jscode, "choose-attr", "");
            jscode = tiqu(jscode, "", "<div class=\"dt\">已选择</div><div class=\"dd\"></div>");
            foreach (var linkstr in System.Text.RegularExpressions.Regex.Split(jscode, "<div class=\"item", (System.Text.RegularExpressions.RegexOptions.IgnoreCase)))
            {
                // The "ok" prefix makes > 0 mean "occurs anywhere"; with an empty id IndexOf
                // returns 0, so no block qualifies and the result is empty.
                if (("ok" + linkstr).IndexOf(kuid, 0) > 0 & ("ok" + linkstr).IndexOf("360buyimg.com/n9", 0) > 0)
                {
                    back_all = back_all + linkstr;
                }
            }

            return back_all;
        }
        /// <summary>
        /// For each distinct link on the host named in imgpp that passes Validatedata, fetches it
        /// with pub.GetHttpWebRequest and concatenates the bodies, each followed by "&lt;br&gt;";
        /// text without that host after index 0 gives "".
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string back_all = "";
            string backstr = "";
            string newimg = "";
            string imgsrc = "";
            // The lazy group ends at the first quote, apostrophe, caret or whitespace, which is
            // part of the match; inside the class ^ is a literal caret.
            string imgpp = "http://dsc.taobaocdn.com(.*?)[\"'^\\s]";
            if (newtext.IndexOf("http://dsc.taobaocdn.com") > 0)
            {
                var matchCollection = System.Text.RegularExpressions.Regex.Matches(newtext, imgpp, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                for (int mm = 0; mm < matchCollection.Count; mm++)
                {
                    // mml is the match length less its end character, so Substring(0, mml) is the
                    // bare link.
                    int mml = matchCollection[mm].Value.Length;
                    mml -= 1;
                    // Links already recorded in backstr are skipped by a substring test, so each
                    // link is fetched at most once in the usual case.
                    if (mml > 5 && ("1" + matchCollection[mm].Value).IndexOf("http", 0) > 0 && backstr.IndexOf(matchCollection[mm].Value.Substring(0, mml), 0) < 1)
                    {
                        backstr = backstr + matchCollection[mm].Value.Substring(0, mml);
                        imgsrc = matchCollection[mm].Value.Substring(0, mml);
                        if (Validatedata(imgsrc))
                        {
                            try
                            {
                                // A failed fetch leaves newimg empty, so only "<br>" is added for
                                // that link.
                                newimg = pub.GetHttpWebRequest(matchCollection[mm].Value.Substring(0, mml));
                            }
                            catch
                            {
                                newimg = "";
                            }

                            back_all = back_all + newimg + "<br>";
                        }
                    }
                }
            }

            return back_all;
        }

        /// <summary>
        /// Flattens description HTML to one line and removes anchors that point to other item
        /// pages, keeping those that mention this item's id through &amp;id=, ?id= or id.html, or
        /// use a #-only href.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            string pp = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string get_itemid_t = get_itemid(url);
            // NUL, CR and LF become two spaces and backslashes are dropped, so escaped \"
            // sequences read as plain quotes.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            newtext = newtext.Replace("\\", "");
            // When "howdesc" appears after index 0, lazy-load attributes are renamed to src= like
            // ordinary sources.
            if (newtext.IndexOf("howdesc") > 0)
            {
                newtext = newtext.Replace("data-lazyload=", "src=");
            }

            // All matches are taken from the text as it stands here, so reusing pp for each anchor
            // does not change the search and removals from newtext do not shift later matches.
            var matchCollection = System.Text.RegularExpressions.Regex.Matches(newtext, pp, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            for (int mm = 0; mm < matchCollection.Count; mm++)
            {
                // Only anchors longer than 23 characters are checked, and nothing is removed when
                // the URL gives no item id.
                if (get_itemid_t != "" && matchCollection[mm].Value.Length - 3 > 20 && get_itemid_t.Length < 80)
                {
                    pp = matchCollection[mm].Value;
                    // An anchor is a removal candidate when "item" occurs after index 0 and it has
                    // an href starting with http; Replace then removes every copy of it.
                    if ((pp.IndexOf("item.jd.com") > 0 | pp.IndexOf("item.jd.hk") > 0 | pp.IndexOf("item") > 0) & pp.IndexOf("href=\"http") > 0)
                    {
                        if (!(pp.IndexOf("&id=" + get_itemid_t) > 0 | pp.IndexOf("?id=" + get_itemid_t) > 0 | pp.IndexOf("href=\"#") > 0 | pp.IndexOf(get_itemid_t + ".html") > 0))
                        {
                            newtext = newtext.Replace(matchCollection[mm].Value, "");
                        }
                    }
                }
            }

            return newtext;
        }

        /// <summary>
        /// True when the input contains, anywhere, http or https and :// followed by host-name
        /// characters; IsMatch is not anchored, so text around the link is allowed.
        /// </summary>
        public bool Validatedata(string input)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(input, "http(s)?://([\\w+\\.])+[\\w-]+(//[\\w-.//?%&=]*)?");
        }

        /// <summary>
        /// Extracts the item id from a URL. URLs containing "item.jd" after index 0 return the
        /// result of the A0Fc q chain unchanged; other URLs go through the id= search below, which
        /// gives "" when no id of at least 4 characters is found.
        /// </summary>
        public string get_itemid(string url)
        {
            // Runs of ampersands are shortened before parsing, so "&&&&" ends up as a single "&".
            url = url.Replace("&&&", "&");
            url = url.Replace("&&&", "&");
            url = url.Replace("&&", "&");
            string back_ddr = null;
            back_ddr = back_ddr ?? "";
            var redom = new A0Fc();
            string back_ddr_ma = "";
            if (url.IndexOf("item.jd") > 0)
            {
                back_ddr_ma = redom.q(url, "item.jd.com/", "");
                back_ddr = redom.q(back_ddr_ma, "jd.com/", "");
                back_ddr_ma = redom.q(back_ddr_ma, "jd.hk/", "");
                back_ddr_ma = redom.q(back_ddr_ma, "jd.hk/?", "");
                back_ddr_ma = redom.q(back_ddr_ma, "jd.com/?", "");
                back_ddr_ma = redom.q(back_ddr_ma, "", ".html");
                back_ddr_ma = redom.q(back_ddr_ma, "", ".h");
            }

            if (url.IndexOf("item.jd") > 0)
            {
                return back_ddr_ma;
            }

            // Because && binds tighter than |, this runs for any URL with "jd.com" after index 0,
            // or with both "jd.hk" and ".html". The rewrites turn an offer/ or item path into an
            // id= parameter and the .htm part into ampersands, so the id is followed by "&".
            if (url.IndexOf("jd.com") > 0 | url.IndexOf("jd.hk") > 0 && url.IndexOf(".html") > 0)
            {
                url = System.Text.RegularExpressions.Regex.Replace(url, "offer/", "?&&id=", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                url = System.Text.RegularExpressions.Regex.Replace(url, "item.jd.com/", "?&id=", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                url = System.Text.RegularExpressions.Regex.Replace(url, "item.jd.hk/", "?&id=", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                url = System.Text.RegularExpressions.Regex.Replace(url, ".htm", "&&&&", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            }

            // The id starts 4 characters after "?id=", or after "&id=" when "?id=" is absent or at
            // index 0. Example: a URL ending in p?id=98765&x=1 gives "98765&x=1", which the cut
            // below reduces to 98765.
            int kuinum = 0;
            kuinum = url.IndexOf("?id=");
            if (kuinum <= 0)
            {
                kuinum = url.IndexOf("&id=");
            }

            if (kuinum > 0)
            {
                back_ddr = url.Substring(kuinum + 4, url.Length - kuinum - 4);
            }

            // The id is cut at its first "&" when that lies beyond index 1.
            int kui_t1 = back_ddr.IndexOf("&");
            if (kui_t1 > 1)
            {
                back_ddr = back_ddr.Substring(0, kui_t1);
            }

            back_ddr = tiqu(back_ddr, "", "&");
            back_ddr = back_ddr.Replace("&&", "");
            // Ids shorter than 4 characters are discarded, so a URL without an id gives "".
            if (back_ddr.Length < 4)
            {
                back_ddr = "";
            }

            return back_ddr;
        }

        /// <summary>
        /// Builds path_df\label_id\ from get_baselink and get_itemid, collapsing doubled
        /// backslashes (path_df "C:\out\" gives "C:\out\label_id\"), and tries to create the
        /// folder; creation errors are ignored, so the path is returned whether or not the folder
        /// exists.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string nurl = null;
            string get_itemidt = get_itemid(url);
            string patht = null;
            nurl = get_baselink(url);
            patht = path_df + "\\" + nurl + "_" + get_itemidt + "\\";
            patht = patht.Replace("\\\\", "\\");
            patht = patht.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(patht);
            }
            catch
            {
            }

            return patht;
        }

        /// <summary>
        /// Turns a URL into a folder-name label of at most 50 characters: five known hosts map to
        /// fixed labels, and any other URL is cut before its query and rewritten with file-name
        /// friendly characters.
        /// </summary>
        public string get_baselink(string url)
        {
            string nurl = null;
            int nuint = 0;
            if (url.IndexOf("http://detail.1688.com/offer/") >= 0)
            {
                nurl = "1688";
            }
            else if (url.IndexOf("item.taobao.com") >= 0)
            {
                nurl = "TaoBao";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                nurl = "Tmall";
            }
            else if (url.IndexOf("item.jd.com") >= 0)
            {
                nurl = "Jd";
            }
            else if (url.IndexOf("item.jd.hk") >= 0)
            {
                nurl = "Jd_hk";
            }
            else
            {
                nurl = url;
                nuint = nurl.IndexOf("?");
                if (nuint < 1)
                {
                    nuint = nurl.IndexOf("#");
                }

                if (nuint < 1)
                {
                    nuint = nurl.IndexOf("&");
                }

                if (nuint > 0)
                {
                    nurl = nurl.Substring(0, nuint);
                }

                if ((nurl + "11111111111").Substring(0, 7) == "http://")
                {
                    nurl = (nurl + "________________").Substring(7, nurl.Length - 7);
                }
            }

            // Example: "ab:cd/e.f?g" is cut to "ab:cd/e.f" and becomes "ab_cd_e_f". "=" and "&"
            // become the words den and lian, "?" and "*" become symbol characters, and a label
            // that is empty before these replacements becomes "test".
            nurl = nurl.Replace(":", "_");
            if (nurl == "")
            {
                nurl = "test";
            }

            nurl = nurl.Replace("?", "§");
            nurl = nurl.Replace("*", "♥");
            nurl = nurl.Replace("#", "");
            nurl = nurl.Replace("/", "_");
            nurl = nurl.Replace(".", "_");
            nurl = nurl.Replace("/", "_");
            nurl = nurl.Replace("=", "den");
            nurl = nurl.Replace("&", "lian");
            nurl = nurl.Replace("\\", "_");
            nurl = nurl.Replace("\"", "_");
            nurl = nurl.Replace("<", "_");
            nurl = nurl.Replace(">", "_");
            nurl = nurl.Replace("|", "_");
            // Longer labels keep their last 50 characters.
            if (nurl.Length > 50)
            {
                nurl = nurl.Substring(nurl.Length - 50, 50);
            }

            return nurl;
        }

        /// <summary>
        /// Turns each link line into its file name, NewLine-terminated, dropping query text:
        /// "h/p/abc.jpg?v=2" gives "abc.jpg". Lines that give no name add nothing.
        /// </summary>
        public string jpgtofilename(string newtext)
        {
            // Anything from ".spt" on, when it occurs after index 0, is cut off before the lines
            // are read.
            if (newtext.IndexOf(".spt") > 0)
            {
                newtext = newtext.Substring(0, newtext.IndexOf(".spt", 0));
            }

            string back_back = "";
            string imgfieljpg_back = "";
            var splr = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            foreach (var imgfield in splr)
            {
                back_back = imgfield;
                if (back_back != "")
                {
                    // The first path segment holding "?" after index 0 is taken, otherwise the
                    // last segment.
                    var ddr = System.Text.RegularExpressions.Regex.Split(back_back, "/", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                    for (int i = 0; i < ddr.Length; i++)
                    {
                        if (ddr[i].IndexOf("?") > 0 | ddr[i].IndexOf("?") > 0 | i == ddr.Length - 1)
                        {
                            back_back = ddr[i];
                            break;
                        }
                    }

                    back_back = back_back.Replace("/", "?");
                    back_back = back_back.Replace("(", "?");
                    back_back = back_back.Replace(")", "?");
                    // Parentheses also act as cut points; a segment that was exactly one of them
                    // becomes "_.jpg", while a segment that begins with "?" is kept whole.
                    if (back_back == "?")
                    {
                        back_back = "_.jpg";
                    }

                    if (back_back.IndexOf("?") > 0)
                    {
                        back_back = back_back.Substring(0, back_back.IndexOf("?"));
                    }
                }

                if (back_back != "")
                {
                    imgfieljpg_back = imgfieljpg_back + back_back + System.Environment.NewLine;
                }
            }

            return imgfieljpg_back;
        }
        /// <summary>
        /// Extracts image links from HTML into a NewLine-separated list. A link must name an image
        /// extension, lie on an n-path or imgzone path of the image host or have a file name longer
        /// than 15 characters, contain baohan when that is not empty, and have a file name not yet
        /// listed. n0 to n9 paths are then rewritten to imgzone, and weiba is appended to each line
        /// after ",spt".
        /// </summary>
        public string jpg_to_url(string newtext, string baohan, string weiba)
        {
            string back_back = "";
            newtext = newtext.Replace("\\", "");
            if (newtext.IndexOf("howdesc") > 0)
            {
                newtext = newtext.Replace("data-lazyload=", "src=");
            }

            // Inputs under 20 characters give "" without any matching.
            if (newtext.Length < 20)
            {
                return "";
            }

            var redom = new A0daohang();
            // Each space becomes a quote and a parenthesis and each ")" gains a quote before it,
            // so a link inside url(...) or followed by a space ends at a quote the pattern below
            // can stop at.
            newtext = newtext.Replace(" ", "\")");
            newtext = newtext.Replace(")", "\")");
            if (newtext.IndexOf("http") > 0)
            {
                // The lazy match runs from "http" up to and including the first quote, apostrophe,
                // caret or whitespace; that end character is cut off below. The > 0 test means
                // text that starts with http is not searched.
                string pp1 = "http(.*?)['\"^\\s]";
                var matchCollection = System.Text.RegularExpressions.Regex.Matches(newtext, pp1, (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                for (int mm = 0; mm < matchCollection.Count; mm++)
                {
                    string pp11 = "";
                    pp11 = matchCollection[mm].Value;
                    string pp11ss;
                    // When the width and height taken by tiqu after ".jpg!cc_" have at most two
                    // characters each, the size is rescaled to width 1000 keeping the ratio:
                    // cc_50x75 becomes 1000x1500 (75*1000/50). If parsing fails, a 0 is appended
                    // to each side; a width of 0 throws on the division and takes the same path,
                    // so 0x75 becomes 00x750.
                    if (pp11.IndexOf(".jpg!cc_") > 0)
                    {
                        string ppdd = tiqu(pp11, ".jpg!cc_", "X");
                        ppdd = tiqu(pp11, ".jpg!cc_", "x");
                        string ppbb = tiqu(pp11, ".jpg!cc_", "");
                        ppbb = tiqu(ppbb, ppdd + "X", ".jpg");
                        ppbb = tiqu(ppbb, "X", ".jpg");
                        ppbb = tiqu(ppbb, ppdd + "x", ".jpg");
                        ppbb = tiqu(ppbb, "x", ".jpg");
                        if (ppdd.Length < 3 & ppbb.Length < 3)
                        {
                            int mf_1 = 1999;
                            int mf_0 = 1999;
                            string mf_s = ppdd + "0x" + ppbb + "0";
                            try
                            {
                                mf_1 = int.Parse(ppdd);
                                mf_0 = int.Parse(ppbb);
                                mf_0 = mf_0 * 1000 / mf_1;
                                mf_1 = 1000;
                                mf_s = mf_1.ToString() + "x" + mf_0.ToString();
                            }
                            catch
                            {
                                mf_s = ppdd + "0x" + ppbb + "0";
                            }

                            pp11 = pp11.Replace(ppdd + "x" + ppbb, mf_s);
                        }
                    }

                    pp11ss = pp11.ToLower();
                    // The extension test runs on a lowercased copy, so .JPG and .jpg are both
                    // accepted; mm_long keeps the original case.
                    if (pp11ss.IndexOf(".jpg") > 0 | pp11ss.IndexOf(".gif") > 0 | pp11ss.IndexOf(".tif") > 0 | pp11ss.IndexOf(".png") > 0 | pp11ss.IndexOf(".bmp") > 0 | pp11ss.IndexOf(".jpeg") > 0)
                    {
                        pp11ss = pp11ss.Replace("\"", "");
                        // middle is the match length less its end character; only links longer
                        // than 5 characters are considered.
                        int middle = pp11.Length;
                        middle -= 1;
                        string mm_long = pp11.Substring(0, middle);
                        if (middle > 5)
                        {
                            int mm_longint = jpgtofilename(mm_long).Length;
                            // The repeat test searches back_back for jpgtofilename's output, which
                            // ends in NewLine, so a name only counts as listed when a listed line
                            // ends with it.
                            bool boll001 = (pp11ss.IndexOf("360buyimg.com/n") > 0 | mm_longint > 15 | pp11ss.IndexOf("360buyimg.com/imgzone") > 0) && back_back.IndexOf(jpgtofilename(mm_long)) < 1;
                            if (baohan != "")
                            {
                                boll001 = (boll001) && (pp11ss.IndexOf(baohan) > 0);
                            }

                            if (boll001 && mm_long.Length > 5)
                            {
                                back_back = redom.qutouwei(back_back, System.Environment.NewLine, System.Environment.NewLine) + System.Environment.NewLine + mm_long + System.Environment.NewLine;
                            }
                        }
                    }
                }
            }

            // After filtering, every n0 to n9 path segment becomes imgzone; the baohan test above
            // still saw the original paths.
            for (int iijpgz = 0; iijpgz < 10; iijpgz++)
            {
                back_back = back_back.Replace("360buyimg.com/n" + iijpgz.ToString() + "/", "360buyimg.com/imgzone/");
            }

            if (back_back != null)
            {
                // Collapses blank lines and strips up to two leading and two trailing line breaks
                // with the {end} and {str} placeholders, as Save_filename does.
                back_back = back_back.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (back_back != null)
                {
                    back_back = back_back.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    back_back = back_back.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    back_back = (back_back + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    back_back = (back_back + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    back_back = (back_back + "{end}").Replace("{end}", "");
                    back_back = ("{str}" + back_back).Replace("{str}" + System.Environment.NewLine, "{str}");
                    back_back = ("{str}" + back_back).Replace("{str}" + System.Environment.NewLine, "{str}");
                    back_back = back_back.Replace("{str}", "");
                }
            }

            // With suffix W, "u1" + NewLine + "u2" becomes "u1,sptW" + NewLine + "u2,sptW"; the
            // last Replace turns a doubled suffix on one line back into one.
            if (weiba != "" && weiba != null)
            {
                back_back = back_back + ",spt" + weiba;
                back_back = back_back.Replace(System.Environment.NewLine, ",spt" + weiba + System.Environment.NewLine);
                back_back = back_back.Replace(",spt" + weiba + ",spt" + weiba, ",spt" + weiba);
            }

            // A list with no "/" after its first character holds no link and gives "".
            if (back_back.IndexOf("/") < 1)
            {
                back_back = null;
                return "";
            }

            back_back = back_back.Replace(System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            back_back = back_back.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            back_back = back_back.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            back_back = back_back.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            return back_back;
        }
        /// <summary>
        /// Returns the label at the index of the first id equal to SkuId, or "" when no id matches,
        /// with the characters ? : &gt; | &lt; " \ / * removed, which are not allowed in Windows
        /// file names; nr puts this label into the gallery file names.
        /// </summary>
        public string yschoose(string[] spSkuId, string[] spColorSize, string SkuId)
        {
            string back_ys = "";
            for (int i = 0; i < spSkuId.Length; i++)
            {
                // spColorSize is read at the matching index, so the two arrays are expected to be
                // aligned as itemhj and itemhjbak return them.
                if (SkuId == spSkuId[i])
                {
                    back_ys = spColorSize[i];
                    break;
                }
            }

            back_ys = back_ys.Replace("?", "");
            back_ys = back_ys.Replace(":", "");
            back_ys = back_ys.Replace(">", "");
            back_ys = back_ys.Replace("|", "");
            back_ys = back_ys.Replace("<", "");
            back_ys = back_ys.Replace("\"", "");
            back_ys = back_ys.Replace("\\", "");
            back_ys = back_ys.Replace("/", "");
            back_ys = back_ys.Replace("*", "");
            back_ys = back_ys.Replace(":", "");
            return back_ys;
        }

    }
}
