/*
 * Pulls product image URLs out of fetched shop pages and turns them into matching lists of
 * download URLs and numbered file names. samlldh picks an operation by a type string. Its main
 * path, nr, sends the page HTML through three steps: B_zhanshi rewrites the page's image script
 * into lines, jpg_to_url collects and dedupes the image URLs, and Save_filename builds one name
 * per URL. nr then stores the URL and name lists, aligned by index, in pub.fie_ddr and
 * pub.fie_name. Most extraction rests on tiqu, a marker-based substring cutter. get_itemid and
 * get_baselink derive an item id and a folder-safe site label, and base_mulu joins the two into a
 * directory path.
 */
using System;
using System.Text.RegularExpressions;

namespace allanor
{
    /// <summary>
    /// Keeps no state of its own; nr writes its results into pub.fie_ddr, pub.fie_name and
    /// pub.path_df.
    /// </summary>
    internal class A903lottedfs
    {
        /// <summary>
        /// Matching on sttype is exact and case-sensitive. "nr" and "nr_check" both run nr and
        /// return "True" or "False". Any unknown type returns the empty string.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string str = "";
            if ((sttype == "nr") | (sttype == "nr_check"))
            {
                str = this.nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                str = this.http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                str = this.http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                str = this.get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                str = this.get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                str = this.GetHttp(url);
            }
            return str;
        }

        public string GetHttp(string url)
        {
            // Hands the URL and the encoding name "euc-kr" to the shared request helper; the
            // "GetHttp" type in samlldh comes here.
            return pub.GetHttpWebRequest_aotu(url, "euc-kr");
        }

        public string http_title(string chtext)
        {
            // Trace: for "<title>Abc</title>x", tiqu cuts after "<title>" and then before
            // "</title>", giving "Abc".
            return this.tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }

        public string http_price(string chtext, string s_url)
        {
            // tiqu returns the remaining text when a marker is missing, so a miss usually yields a
            // long chunk of page. A result over 60 characters therefore counts as a miss, and the
            // second marker pair is tried. If that result is also over 60 characters, the price is
            // empty.
            string str = this.tiqu(chtext, "floatProductInfoBox{tld}<dt class=\"name\">价格：</dt>", "floatCatalogs{tld}</span></dd>");
            if (str.Length > 60)
            {
                str = "";
                str = this.tiqu(chtext, "<span class=\"count\">", "</span></dd>");
                if (str.Length > 60)
                {
                    str = "";
                }
            }
            // Concatenating null leaves the string unchanged.
            return (str + null);
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            string str = "";
            string newtext = "";
            foreach (string input in Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                newtext = input;
                if (newtext.IndexOf("{ok123}") > 0)
                {
                    newtext = Regex.Split(newtext, "{ok123}", RegexOptions.IgnoreCase)[0];
                    str = str + newtext + Environment.NewLine;
                }
            }

            // Each replace pass halves runs of blank lines, so two passes collapse up to four line
            // breaks into one. The "{end}" and "{str}" steps each strip up to two trailing or
            // leading line breaks and then remove the markers. Any literal "{end}" or "{str}" text
            // already in the input is removed too.
            str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            str = (str + "{end}").Replace("{end}", "");
            str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
            str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
            return str.Replace("{str}", "");
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // The counter starts at 1001 and its first digit is dropped, so the names get 001,
            // 002, and so on.
            int num = 0x3e9;
            string str = "";
            string str2 = "";
            string origingstr = "jpg";
            string[] input = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] != "")
                {
                    string str4 = input[i];
                    string str5 = "";
                    // str5 is the text between the first and second "{ok123}", or all text after
                    // the first when there is no second. It becomes part of the name, and the URL
                    // part before the first marker is kept.
                    if (str4.IndexOf("{ok123}") > 0)
                    {
                        str5 = Regex.Split(str4, "{ok123}", RegexOptions.IgnoreCase)[1];
                        str4 = Regex.Split(str4, "{ok123}", RegexOptions.IgnoreCase)[0];
                        input[i] = str4 = Regex.Split(str4, "{ok123}", RegexOptions.IgnoreCase)[0];
                    }
                    // Takes the first file name from jpgtofilename. Each step removes everything
                    // up to and including the first dot, at most three times. "abc.jpg" gives
                    // "jpg", "a.b.c.png" gives "png", and a name with no dot is used whole as the
                    // extension.
                    origingstr = this.jpgtofilename(input[i]) + Environment.NewLine;
                    origingstr = origingstr.Substring(0, origingstr.IndexOf(Environment.NewLine));
                    if (origingstr.IndexOf(".") >= 0)
                    {
                        origingstr = origingstr.Substring(origingstr.IndexOf(".") + 1, (origingstr.Length - origingstr.IndexOf(".")) - 1);
                        if (origingstr.IndexOf(".") >= 0)
                        {
                            origingstr = origingstr.Substring(origingstr.IndexOf(".") + 1, (origingstr.Length - origingstr.IndexOf(".")) - 1);
                        }
                        if (origingstr.IndexOf(".") >= 0)
                        {
                            origingstr = origingstr.Substring(origingstr.IndexOf(".") + 1, (origingstr.Length - origingstr.IndexOf(".")) - 1);
                        }
                    }
                    str2 = Zdy_title + num.ToString().Substring(1, num.ToString().Length - 1) + str5 + "." + origingstr;
                    if (str == "")
                    {
                        str = str2 + Environment.NewLine;
                    }
                    else
                    {
                        str = str + str2 + Environment.NewLine;
                    }
                    // Only non-empty lines advance the counter, so the nth name pairs with the nth
                    // non-empty URL line.
                    num++;
                }
            }
            // Same newline trimming as in JPG_Save_filename.
            str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            str = (str + "{end}").Replace("{end}", "");
            str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
            str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
            return str.Replace("{str}", "");
        }

        public void swte(string shtml, string name)
        {
            // Writes the HTML as UTF-8 and then starts the file path, so the shell opens it with
            // whatever program is associated with .htm. WriteAllText throws if the folder does not
            // exist.
            System.IO.File.WriteAllText(@"d:\123\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start(@"d:\123\" + name + ".htm");
        }

        public string flieformat(string name)
        {
            // Removes < > \ / * : ? " spaces and line breaks. A null name gives the empty string,
            // because null + null concatenates to "".
            return ((((((((((name + null).Replace("<", "") + null).Replace(">", "") + null).Replace(@"\", "") + null).Replace("/", "") + null).Replace("*", "") + null).Replace(":", "") + null).Replace("?", "") + null).Replace("\"", "") + null).Replace(" ", "") + null).Replace(Environment.NewLine, "");
        }

        public bool nr(string shtml, string url)
        {
            bool flag = true;
            // Cleared first, so a page whose split fails does not leave the previous page's arrays
            // behind.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daoang = new A0daohang();
            string itemTitle = daoang.http_title(shtml, url + "&lk={ml}");
            string input = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                // load_path receives the URL with "&lk={ml}" added. Unless the URL already has
                // "&ttii={ti}", the page title is also embedded between "&ttii={ti}" and "&end=0".
                input = url + "?&lk={ml}&ttii={ti}" + itemTitle + "&end=0";
            }
            pub.path_df = daoang.load_path(loadfile.tulaodiset("0", "", ""), input);
            string str2 = "";
            string str3 = this.Save_filename(str2, "A" + usr.half_filename("产品"));
            string fie_ddr = "";
            // Image path: script lines from B_zhanshi, then image URLs from jpg_to_url, then names
            // prefixed "B" from Save_filename.
            string newtext = this.B_zhanshi(shtml, url);
            string str5 = this.jpg_to_url(newtext);
            string fie_name = this.Save_filename(str5, "B" + usr.half_filename("展示"));
            string str7 = "";
            string ailibaba_html = this.jpg_to_url(str7);
            string str10 = this.Save_filename(ailibaba_html, "C" + usr.half_filename("描述"));
            // A list that is switched off loses its URLs and its names, so the arrays keep the same
            // length.
            if (!usr.pic_bool("A"))
            {
                fie_ddr = "";
            }
            if (!usr.pic_bool("B"))
            {
                str5 = "";
                fie_name = "";
            }
            if (!usr.pic_bool("C"))
            {
                ailibaba_html = "";
                str10 = "";
            }
            // URLs and names are joined group by group in the same order, so line i of pub.fie_ddr
            // pairs with line i of pub.fie_name.
            string str11 = (((fie_ddr + Environment.NewLine) + str5) + Environment.NewLine) + ailibaba_html;
            string str12 = (((str3 + Environment.NewLine) + fie_name) + Environment.NewLine) + str10;
            str11 = Fuc.qu_tou_wei(str11, Environment.NewLine);
            str12 = Fuc.qu_tou_wei(str12, Environment.NewLine);
            try
            {
                pub.fie_ddr = Regex.Split(str11, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(str12, Environment.NewLine, RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
            }
            catch
            {
                flag = false;
            }
            // The "(1" prefix puts any "http" at index 2 or later, so the test fails only when no
            // "http" occurs at all, and then the result is false.
            string strA = "(1" + str11;
            if ((strA.IndexOf("http")) < 1)
            {
            	flag = false;
            }
            return flag;
        }

        public string beiyong(string ailibaba_html, string url)
        {
            string str = "";
            string input = ailibaba_html;
            // HTML with neither "jpg" nor the imgextra host string starts from an empty result.
            // Otherwise it starts from the whole HTML.
            if ((ailibaba_html.IndexOf("jpg") < 0) && (ailibaba_html.IndexOf("cdn.com/imgextra") < 0))
            {
                str = "";
                input = "";
            }
            if ((ailibaba_html.IndexOf("cdn.com/imgextra") > 0) || (ailibaba_html.IndexOf("c.aliimg.com") > 0))
            {
                // Each match runs from a "<ul" to the nearest "</ul>", one list at a time.
                string pattern = "<ul[\\s\\S]*?</ul>";
                MatchCollection matchs = Regex.Matches(ailibaba_html, pattern, RegexOptions.IgnoreCase);
                if (matchs.Count > 0)
                {
                    for (int i = 0; i < matchs.Count; i++)
                    {
                        // A <ul> block is appended only when it holds the item id, the image host
                        // and "jpg". If get_itemid gives "", IndexOf("") returns 0, which fails
                        // the > 0 test, so no block is appended.
                        if (((matchs[i].Value.IndexOf(this.get_itemid(url)) > 0) && (matchs[i].Value.IndexOf("c.aliimg.com") > 0)) && (matchs[i].Value.IndexOf("jpg") > 0))
                        {
                            input = input + matchs[i] + null;
                        }
                    }
                }
                // When neither host string appears after index 0, the result is "" whatever input
                // holds.
                str = input + str;
            }
            return str;
        }
        public string B_zhanshi(string shtml, string url)
        {
            // Every line-ending style goes through a placeholder, so mixed endings collapse the
            // same way before becoming Environment.NewLine.
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", Environment.NewLine);
            string str = "";
            // Keeps only the script between the product view assignment and the restock function,
            // then removes all line breaks so each image call lies on one line for the
            // replacements below.
            str = this.tiqu(shtml, "productInfo.viewProduct =", "function restock_check()");
            str = str.Replace("\n", "");
            str = str.Replace(Environment.NewLine, "");
            str = str.Replace("\r", "");
            string str2 = this.tiqu(shtml, "PRODUCT_ID : '", "'");
            // Hypothetical trace: "productInfo.addImage(new productImage('123',
            // 'ab/cd','01','x'))" with id 123 first gets the base URL. After the space removal and
            // the "/l/'" fix, the "','01','" replacement gives a line "<base>ab/cd_01_l.jpg\" > "
            // followed by a line "x'))". The exact form "('ID'," must match before the spaces are
            // removed.
            str = str.Replace("productInfo.addImage(new productImage('" + str2.ToString() + "',", "{t}http://image.lottedfs.com/image/product/l/");
            str = str.Replace(" ", "");
            str = str.Replace("/product/l/'", "/product/l/");
            // Sequence numbers 00 to 09 are matched zero-padded; 10 to 98 are matched as written.
            for (int i = 0; i < 10; i++)
            {
                str = str.Replace("','0" + i.ToString() + "','", "_0" + i.ToString() + "_l.jpg\" > {t}");
            }
            for (int j = 10; j < 0x63; j++)
            {
                str = str.Replace("','" + j.ToString() + "','", "_" + j.ToString() + "_l.jpg\" > {t}");
            }
            return str.Replace("{t}", Environment.NewLine);
        }

        public string tiqu(string shtml, string bfji, string btji)
        {
            // Start and end markers are lists split on "{tld}". Each start marker narrows the text
            // to what follows its first occurrence, and each end marker then cuts before its first
            // occurrence. A marker that is missing leaves the text as it is, so a failed
            // extraction returns the input rather than "".
            string[] array = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            string[] strArray2;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != "")
                {
                    int length = array[i].Length;
                    int num3 = shtml.IndexOf(array[i]);
                    if (num3 < 0)
                    {
                        // A missing start marker sets the cut point to 0, which keeps the whole
                        // text.
                        num3 = 0;
                    }
                    else if (num3 == 0)
                    {
                        num3 += length;
                    }
                    else
                    {
                        num3 += length;
                    }
                    int num4 = shtml.Length;
                    // A marker found at the very end leaves nothing after it; the text is then
                    // kept whole, marker included.
                    if ((num4 - num3) > 0)
                    {
                        shtml = shtml.Substring(num3, num4 - num3);
                    }
                }
            }
            strArray2 = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int j = 0; j < strArray2.Length; j++)
            {
                if (strArray2[j] != "")
                {
                    int startIndex = 0;
                    int num7 = shtml.IndexOf(strArray2[j]);
                    // An end marker found at index 0 or not found leaves the text untouched.
                    if ((num7 - startIndex) > 0)
                    {
                        shtml = shtml.Substring(startIndex, num7 - startIndex);
                    }
                }
            }
            return shtml;
        }
        public string tiqur(string tow, string lei, string ge)
        {
            // Narrows usr.datatest three times: to the section after "{tow}" up to "{6999}", then
            // "{lei}" up to "{6715}", then "{ge}" up to "{2399}". The result is then unescaped.
            string str = this.tiqu(usr.datatest, "{" + tow.ToString() + "}", "{6999}");
            string str2 = this.tiqu(str, "{" + lei.ToString() + "}", "{6715}");
            string tow2 = "";
            if (ge == "T")
            {
                tow2 = this.tiqu(str2, "{" + ge.ToString() + "}", "{2399}");
            }
            else
            {
                tow2 = this.tiqu(str2, "{" + ge.ToString() + "}", "{2399}");
            }
            return this.zhuanma(tow2);
        }
        public string zhuanma(string tow)
        {
            // Turns the escapes into characters: $CNXY to <, $CNDY to >, $CNKG to space, $CNYH to
            // a double quote.
            return ((((tow.Replace("$CNXY", "<").Replace("$CNDY", ">").Replace("$CNKG", " ") + null).Replace("$CNYH", "\""))));
        }

        public string A_zhutu(string shtml, string url)
        {
            if (shtml == "")
            {
                return "";
            }
            string str = shtml;
            // Start and end markers for the first host test come from the "A8cn"/"A_zhutu" table
            // entries T and W; the other branches use fixed markers.
            string btji = this.tiqur("A8cn", "A_zhutu", "T");
            string shtml2 = this.tiqur("A8cn", "A_zhutu", "W");
            if (url.IndexOf("amazon.cn") > 0)
            {
                str = this.tiqu(shtml, btji, shtml2);
            }
            else if (url.IndexOf("amazon.com") > 0)
            {
                str = this.tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            else
            {
                str = this.tiqu(shtml, "<span id=\"twisterNonJsData\">{tld<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            if (str == "")
            {
                return "";
            }
            return str;
        }

        public string miaoshu_html(string newtext)
        {
            string str = "";
            // Only amazon.cn pages produce a description. The value returned is the tiqu result
            // after the carousel and review trimming below.
            if (newtext.IndexOf("amazon.cn") > 0)
            {
                // The start markers narrow the text step by step. Each end marker cuts at its
                // first occurrence, which may be any of the listed review or detail sections.
                string shtml = this.tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
                str = shtml;
                string str3 = "class=\"a-carousel-col a-carousel-right\"";
                int index;
                // Rule for each anchor: it applies only when found past index 100. If the text
                // before it contains a "bucket" cell or an "aplus" div, only that head is kept.
                // Otherwise the head is deleted and the tail kept. Example: anchor at 500 with
                // "aplus" in the first 500 characters keeps those 500 characters.
                if ((shtml.IndexOf(str3) > 0) && (shtml.IndexOf(str3) > 100))
                {
                    // For this anchor, the head runs 38 characters past the anchor's start instead
                    // of ending at it.
                    string str4 = shtml.Substring(0, shtml.IndexOf(str3) + 0x26);
                    if ((str4.IndexOf("td class=\"bucket\">") > 0) || (str4.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        shtml = str4;
                    }
                    else
                    {
                        shtml = shtml.Replace(str4, "");
                    }
                }
                string str5 = "a-carousel-heading";
                if ((shtml.IndexOf(str5) > 0) && (shtml.IndexOf(str5) > 100))
                {
                    string str6 = shtml.Substring(0, shtml.IndexOf(str5));
                    if ((str6.IndexOf("td class=\"bucket\">") > 0) || (str6.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        shtml = str6;
                    }
                    else
                    {
                        shtml = shtml.Replace(str6, "");
                    }
                    // The heading anchor is tested a second time, since a later occurrence can
                    // remain after the first cut.
                    if (shtml.IndexOf(str5) > 0)
                    {
                        str6 = shtml.Substring(0, shtml.IndexOf(str5));
                        if ((str6.IndexOf("td class=\"bucket\">") > 0) || (str6.IndexOf("<div class=\"aplus\">") > 0))
                        {
                            shtml = str6;
                        }
                        else
                        {
                            shtml = shtml.Replace(str6, "");
                        }
                    }
                }
                string str7 = "a-spacing-mini";
                if ((shtml.IndexOf(str7) > 0) && (shtml.IndexOf(str7) > 100))
                {
                    string str8 = shtml.Substring(0, shtml.IndexOf(str7));
                    if ((str8.IndexOf("td class=\"bucket\">") > 0) || (str8.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        shtml = str8;
                    }
                    else
                    {
                        shtml = shtml.Replace(str8, "");
                    }
                }
                string str9 = "a-spacing-micro";
                if ((shtml.IndexOf(str9) > 0) && (shtml.IndexOf(str9) > 100))
                {
                    string str10 = shtml.Substring(0, shtml.IndexOf(str9));
                    if ((str10.IndexOf("td class=\"bucket\">") > 0) || (str10.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        shtml = str10;
                    }
                    else
                    {
                        shtml = shtml.Replace(str10, "");
                    }
                }
                string str11 = "reviewBucketHeader";
                index = shtml.IndexOf(str11);
                // Finally cuts at the review header and at the review title text, each only when
                // found past index 100.
                if (index > 100)
                {
                    shtml = shtml.Substring(0, index);
                }
                string str12 = "商品评论";
                index = shtml.IndexOf(str12);
                if (index > 100)
                {
                    shtml = shtml.Substring(0, index);
                }
                str = shtml;
            }
            else
            {
                str = "";
            }
            return str;
        }

        public string cheackneirong(string newtext, string url)
        {
            // Removes <a> elements that point to other items. Null characters and line breaks
            // become two spaces first.
            string pattern = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string input = this.get_itemid(url);
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            MatchCollection matchs = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
            for (int i = 0; i < matchs.Count; i++)
            {
                // A link is considered only when the item id is non-empty and under 80 characters
                // and the matched element is over 23 characters long.
                if (((input != "") && ((matchs[i].Value.Length - 3) > 20)) && (input.Length < 80))
                {
                    pattern = matchs[i].Value;
                    if (((pattern.IndexOf("detail") > 0) || (pattern.IndexOf("item") > 0)) && (pattern.IndexOf(@"href=""http") > 0))
                    {
                        // Candidates are links containing "detail" or "item" with an absolute http
                        // href. A candidate is kept if it carries "&id=" or "?id=" followed by
                        // this id, targets "#", or contains "<id>.html". Every other candidate is
                        // removed, along with all identical copies.
                        if (((!((pattern.IndexOf("&id=" + input) > 0) || (pattern.IndexOf("?id=" + input) > 0))) && (pattern.IndexOf(@"href=""#") <= 0)) && (pattern.IndexOf(input + ".html") <= 0))
                        {
                            newtext = newtext.Replace(matchs[i].Value, "");
                        }
                    }
                }
            }
            return newtext;
        }
        public bool Validatedata(string input)
        {
            string pattern = "http(s)?://([\\w+\\.])+[\\w-]+(//[\\w-.//?%&=]*)?";
            return Regex.IsMatch(input, pattern);
        }

        public string get_itemid(string url)
        {
            // Trace for a URL on the matched host ending "p?productId=123&x=1". "?" becomes "&",
            // then "&productId=" becomes "?id=", then every "&" becomes "{e}", giving
            // "?id=123{e}x=1{e}t={e}{e}". The id is then cut at the first "{e}", giving "123".
            url += "&t=";
            string str = null;
            if ((url.IndexOf(".lottedfs.com/") >= 0) & (url.IndexOf("productId") >= 0))
            {
                url += "{e}";
                url = url.Replace("?", "&");
                url = url.Replace("?productId=", "?id=");
                url = url.Replace("?productid=", "?id=");
                url = url.Replace("&productId=", "?id=");
                url = url.Replace("/product/", "?id=");
                url = url.Replace(".html", "{e}");
                url = url.Replace("&ref", "&ref=");
                url = url.Replace("/ref", "&ref=");
                url = url.Replace("/?", "{e}");
                url = url.Replace("/&", "{e}");
                url = url.Replace("&", "{e}");
                url = url.Replace("/{e}", "{e}");
                url = url.Replace("/", "_XX");
            }
            int num = 0;
            num = url.IndexOf("?id=");
            if (num <= 0)
            {
                num = url.IndexOf("&id=");
            }
            if (num > 0)
            {
                str = url.Substring(num + 4, (url.Length - num) - 4);
            }
            // With no "?id=" or "&id=", str is null, the concatenation gives "{e}", and that
            // literal is returned.
            str = str + "{e}";
            int num2 = str.IndexOf("{e}");
            if (num2 > 1)
            {
                str = this.long150(str.Substring(0, num2));
            }
            return this.tiqu((str + null), "", "&");
        }

        private string long150(string str)
        {
            string str2 = "";
            (((str + "{g}").Replace("\n", "{g}") + null).Replace("#", "{g}") + null).Replace(":", "{g}").Replace("*", "{g}");
            str.Replace("?", "{g}").Replace(">", "{g}").Replace("<", "{g}");
            str.Replace("|", "{g}").Replace("\"", "{g}").Replace(@"\", "{g}");
            // Slashes become underscores and the text is cut at the first "{g}". A string of 150
            // characters or more is cut to its first 150; one under 149 is kept whole.
            str = Regex.Split(str.Replace("/", "_"), "{g}", RegexOptions.IgnoreCase)[0];
            if (((str + "1").Length < 0x96)) { str2 = str; }
            else
            {
                str2 = str.Substring(0, 0x96);
            }
            return str2;
        }

        public string base_mulu(string path_df, string url)
        {
            string str = null;
            string str2 = this.get_itemid(url);
            string str3 = null;
            str = this.get_baselink(url);
            // Example: path_df "D:\out\", label "h_com_x" and id "55" give "D:\out\\h_com_x_55\",
            // which the two passes reduce to "D:\out\h_com_x_55\".
            str3 = path_df + @"\" + str + "_" + str2 + @"\";
            // Each pass halves runs of backslashes, so two passes reduce a run of up to four to
            // one.
            str3 = str3.Replace(@"\\", @"\");
            str3 = str3.Replace(@"\\", @"\");
            try
            {
                // Any exception from creating the folder is swallowed, and the path is returned
                // whether or not it exists.
                loadfile.creat_path(str3);
            }
            catch
            {
            }
            return str3;
        }

        public string get_baselink(string url)
        {
            string str = null;
            int num = 0;
            if (url.IndexOf("amazon.cn") >= 0)
            {
                str = "Amazoncn";
            }
            else if (url.IndexOf("amazon.com") >= 0)
            {
                str = "Amazoncom";
            }
            else if (url.IndexOf("item.rakuten.co.jp") >= 0)
            {
                str = "Rakutencojp";
            }
            else if ((url.IndexOf(".lottedfs.com/") >= 0) & (url.IndexOf("productId") >= 0))
            {
                str = "lottedfs";
            }
            else
            {
                str = url;
                num = str.IndexOf("?");
                if (num < 1)
                {
                    num = str.IndexOf("#");
                }
                if (num < 1)
                {
                    num = str.IndexOf("&");
                }
                if (num > 0)
                {
                    str = str.Substring(0, num);
                }
                // Padding makes the 7-character prefix check safe on URLs shorter than 7
                // characters.
                if ((str + "11111111111").Substring(0, 7) == "http://")
                {
                    str = str.Substring(7, str.Length - 7);
                }
            }
            str = str.Replace(":", "_");
            if (str == "")
            {
                str = "test";
            }
            str = str.Replace("?", "§");
            str = str.Replace("*", "♥");
            str = str.Replace("#", "");
            str = str.Replace("/", "_");
            str = str.Replace(".", "_");
            str = str.Replace("/", "_");
            str = str.Replace("=", "den");
            str = str.Replace("&", "lian");
            str = str.Replace(@"\", "_");
            str = str.Replace("\"", "_");
            str = str.Replace("<", "_");
            str = str.Replace(">", "_");
            str = str.Replace("|", "_");
            // Keeps the last 50 characters, so the end of a long path survives.
            if (str.Length > 50)
            {
                str = str.Substring(str.Length - 50, 50);
            }
            return str;
        }

        public string jpgtofilename(string newtext)
        {
            string str = "";
            string str2 = "";
            foreach (string input in Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                str = input;
                if (str != "")
                {
                    // For each non-empty line, takes the first "/" segment containing "?" after
                    // its first character, or else the last segment.
                    string[] strArray = Regex.Split(str, "/", RegexOptions.IgnoreCase);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if ((strArray[i].IndexOf("?") > 0) || (strArray[i].IndexOf("?") > 0) || (i == (strArray.Length - 1)))
                        {
                            str = strArray[i];
                            break;
                        }
                    }
                    str = str.Replace("/", "?");
                    str = str.Replace("(", "?");
                    str = str.Replace(")", "?");
                    if (str == "?")
                    {
                        str = "_.jpg";
                    }
                    if (str.IndexOf("?") > 0)
                    {
                        str = str.Substring(0, str.IndexOf("?"));
                    }
                }
                if (str != "")
                {
                    str2 = str2 + str + Environment.NewLine;
                }
            }
            return str2;
        }

        public string jpg_to_url_forzhutu(string newtext)
        {
            // Splits list items on "</li>" and handles only items containing "._".
            if (newtext.Length < 20)
            {
                return "";
            }
            string str = "";
            if ((newtext.IndexOf("src=\"") > 0) && (newtext.IndexOf("</li>") > 0))
            {
                string[] strArray = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i].IndexOf("._") > 0)
                    {
                        string item = this.tiqu(strArray[i], "src=\"{tld}", "\"{tld}");
                        string fie_name = this.tiqu(strArray[i], item + "{tld}alt=\"", "\"");
                        if (fie_name == "as the picture")
                        {
                            fie_name = "";
                        }
                        // tiqu returns its whole input when the src marker is missing, so a value
                        // equal to the item means no src was found.
                        if (item == strArray[i])
                        {
                            item = "";
                        }
                        // Example: "x._AC_.jpg" becomes "x.jpg?ok=AC_.jpg".
                        item = item.Replace("._", ".jpg?ok=");
                        if (item.IndexOf("jpg") > 0)
                        {
                            // Writes each line as "URL{ok123}label{ok123}{ok1234}.jpg", where the
                            // label is the alt text without file-name characters. Save_filename
                            // and JPG_Save_filename split on the same markers.
                            str = str + item + "{ok123}" + this.flieformat(fie_name) + "{ok123}{ok1234}.jpg" + Environment.NewLine;
                        }
                    }
                }
            }
            A0daohang daohang = new A0daohang();
            return daohang.qutouwei(str, Environment.NewLine, Environment.NewLine);
        }
        public string jpg_to_url(string newtext)
        {
            // Line breaks become double quotes, so each line ends in a delimiter the URL pattern
            // can stop at.
            newtext = newtext.Replace(Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            if (newtext.Length < 20)
            {
                return "";
            }
            string str = "";
            if (newtext.IndexOf("http") > 0)
            {
                // A lazy match runs from "http" to the first apostrophe, double quote, caret or
                // whitespace. Only matches naming a .jpg, .gif, .tif, .png or .jpeg image, and no
                // .bmp, are kept.
                string pattern = "http(.*?)['\"^\\s]";
                MatchCollection matchs = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
                for (int i = 0; i < matchs.Count; i++)
                {
                    string str3 = matchs[i].Value.ToLower();
                    if ((((((str3.IndexOf(".jpg") > 0) || (str3.IndexOf(".gif") > 0)) || (str3.IndexOf(".tif") > 0)) || (str3.IndexOf(".png") > 0)) || (str3.IndexOf(".jpeg") > 0)) && (str3.IndexOf(".bmp") < 0))
                    {
                        int length = matchs[i].Value.Length;
                        length--;
                        // Drops the delimiter character the match ended on; results of 5
                        // characters or fewer are skipped.
                        string str4 = matchs[i].Value.Substring(0, length);
                        if (length > 5)
                        {
                            str4 = str4.Replace(".jpg_400x400.", ".");
                            this.jpgtofilename(str4).Length.ToString();
                            if (str4.IndexOf("{ok123}") > 0)
                            {
                                str4 = Regex.Split(str4, "{ok123}", RegexOptions.IgnoreCase)[0];
                            }
                            str = str + str4 + Environment.NewLine;
                        }
                    }
                }
            }
            if (str != null)
            {
                string str5 = "";
                string str6 = "";
                string[] strArray = Regex.Split(str, Environment.NewLine, RegexOptions.IgnoreCase);
                for (int i = 0; i < strArray.Length; i++)
                {
                    int index = strArray[i].IndexOf("._");
                    if (index > 10)
                    {
                        string str8 = strArray[i].Substring(0, index);
                        string str9 = strArray[i].Substring(7, index - 7);
                        // The key is searched in "{Te}" plus the URLs already kept. A real hit is
                        // at index 4 or later, so a result of 3 or less means the key has not been
                        // seen.
                        if (("{Te}" + str5).IndexOf(str9) <= 3)
                        {
                            str6 = str6 + Environment.NewLine + str8 + ".jpg";
                            str5 = str5 + str8 + ".jpg";
                        }
                    }
                    else if (strArray[i].Length > 15)
                    {
                        string str11 = strArray[i].Substring(0, strArray[i].Length - 4);
                        string str12 = strArray[i].Substring(7, (strArray[i].Length - 4) - 7);
                        if (("{Te}" + str5).IndexOf(str11) <= 3)
                        {
                            str6 = str6 + Environment.NewLine + strArray[i];
                            str5 = str5 + strArray[i];
                        }
                    }
                }
                // If no line passes this step, the list from the first pass is kept.
                if (str6 != "")
                {
                    str = str6;
                }
            }
            if (str != null)
            {
                // Same newline trimming as in JPG_Save_filename.
                str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (str != null)
                {
                    str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    str = (str + "{end}").Replace("{end}", "");
                    str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
                    str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
                    str = str.Replace("{str}", "");
                }
            }
            return str;
        }
    }
}
