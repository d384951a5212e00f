/*
 * Turns a downloaded product page into two parallel lists, image and video URLs and the file names
 * to save them under, and leaves them in the shared static fields pub.fie_ddr and pub.fie_name.
 * samlldh dispatches on a type string; its "nr" path runs itemhj to find the sibling SKU ids and
 * their labels, then loops over each SKU page collecting main, display and description pictures
 * through jpg_to_url. Within a list, entries are separated by Environment.NewLine, and a ",spt"
 * suffix carries a label on each URL line. Save_filename reads that label to build a name, and
 * quweiba strips it again. The static pub fields are reset at the start of nr and filled only at
 * its end.
 */
using System;
using System.Text;

namespace allanor
{
    class A3suning
    {
        /// <summary>
        /// Single entry point selected by sttype. "nr" and "nr_check" both run the full extraction
        /// and return its bool as the text "True" or "False". Any sttype not listed returns "".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string shtml = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                shtml = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                shtml = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                shtml = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                shtml = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                shtml = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                shtml = GetHttp(url);
            }
            return shtml;
        } 
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequestutf8(url);
        }
        public string http_title(string chtext)
        {
            return loadhtml.http_title(chtext);
        }


        /// <summary>
        /// Reads the JSON value after "partNumber":" without a JSON parser. The marker is 14
        /// characters long, so IndexOf + 14 points just past it. When the marker is missing this
        /// gives -1 + 14 = 13, the cut is skipped, and the whole text is scanned instead.
        /// </summary>
        public string fcpartNumber(string chtext)
        {

            int Axuhao = chtext.IndexOf("\"partNumber\":\"") + 14;
            int x_lengt = chtext.Length;

            int  hou_stt = x_lengt - Axuhao;

            if (Axuhao > 14)
            {
                chtext = chtext.Substring(Axuhao, hou_stt);
            }
            // Putting "{s}" in front makes Replace act only at the start of the string. Each of
            // the two passes removes at most one leading quote, and the third line drops any
            // sentinel left over.
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}", "");
             Axuhao = 0;

             // The value runs from position 0 to the next quote. It is accepted only if it is 6 to
             // 49 characters long; otherwise, or when there is no quote (IndexOf gives -1), the
             // method returns null. Example: `0000123456",...` has its quote at 10, so
             // "0000123456" is returned.
             x_lengt = chtext.IndexOf("\"");
            if (x_lengt - Axuhao > 5 && x_lengt - Axuhao < 50)
            {
                return chtext.Substring(Axuhao, x_lengt);
            }
            return null;
        }
        /// <summary>
        /// Same scan as fcpartNumber, but for the 11-character marker "storeId":". The cut only
        /// happens when the marker starts at index 3 or later. The value must be 2 to 49 characters
        /// long, or the result is null.
        /// </summary>
        public string fcstoreId(string chtext)
        {
            string lhtml = chtext;
            int Axuhao = lhtml.IndexOf("\"storeId\":\"") + 11;
            int x_lengt = lhtml.Length;
            int  hou_stt = x_lengt - Axuhao;
            if (Axuhao > 13)
            {
                lhtml = lhtml.Substring(Axuhao, hou_stt);
            }
            lhtml = ("{s}" + lhtml).Replace("{s}\"", "");
            lhtml = ("{s}" + lhtml).Replace("{s}\"", "");
            lhtml = ("{s}" + lhtml).Replace("{s}", "");
             Axuhao = 0;
             x_lengt = lhtml.IndexOf("\"");
            if (x_lengt - Axuhao > 1 && x_lengt - Axuhao < 50)
            {
                lhtml = lhtml.Substring(Axuhao, x_lengt);
            }
            else
            {
                lhtml = null;
            }
            return lhtml;
        }
        /// <summary>
        /// Same scan for the 13-character marker "catalogId":". The value must be 2 to 49
        /// characters long, or the result is null.
        /// </summary>
        public string fccatalogId(string chtext)
        {
            string lhtml = chtext;
            int Axuhao = lhtml.IndexOf("\"catalogId\":\"") + 13;
            int x_lengt = lhtml.Length;

            int  hou_stt = x_lengt - Axuhao;

            if (Axuhao > 13)
            {
                lhtml = lhtml.Substring(Axuhao, hou_stt);
            }
            lhtml = ("{s}" + lhtml).Replace("{s}\"", "");
            lhtml = ("{s}" + lhtml).Replace("{s}\"", "");
            lhtml = ("{s}" + lhtml).Replace("{s}", "");

            Axuhao = 0;
            x_lengt = lhtml.IndexOf("\"");
            if (x_lengt - Axuhao > 1 && x_lengt - Axuhao < 50)
            {
                lhtml = lhtml.Substring(Axuhao, x_lengt);
            }
            else
            {
                lhtml = null;
            }
            return lhtml;
        }
        /// <summary>
        /// Unlike the other fc readers, a missing marker returns null at once: -1 + 16 = 15, which
        /// fails the &gt; 15 test. No leading quotes are stripped here. The price text must be 2 to
        /// 49 characters long up to the next quote.
        /// </summary>
        public string fcproductPrice(string chtext)
        {
            int Axuhao = chtext.IndexOf("\"productPrice\":\"") + 16;
            int x_lengt = chtext.Length;

            int  hou_stt = x_lengt - Axuhao;
            if (Axuhao > 15)
            {
                chtext = chtext.Substring(Axuhao, hou_stt);
            }
            else
            {
                return null;
            }
            Axuhao = 0;
            x_lengt = chtext.IndexOf("\"");
            if (x_lengt - Axuhao > 1 && x_lengt - Axuhao < 50)
            {
                return chtext.Substring(Axuhao, x_lengt);
            }
            return null;
        }
        #region public string shipin_to_url(string newtext)
        /// <summary>
        /// Pulls video URLs (.swf, .mpg, .m3u8, .mp4, .flv) out of text prepared by
        /// B_zhanshi_shipin. The result is the URLs one per line, or "" for input shorter than 20
        /// characters.
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string cmtext = "";
          
            // Adding a quote before each ")" gives a URL inside url(...) a terminator that the
            // regex below stops at.
            newtext = newtext.Replace(")", "\")");

            // The "1" prefix lets a "http" at the very start of the text still give an index above
            // 0.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                // Matches lazily from "http" to the first quote, caret, whitespace or "<". Turning
                // each ";" into a quote plus a line break also ends URLs written inside script
                // statements.
                string patt = "http(.*?)['\"^\\s^<]";
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                System.Text.RegularExpressions.MatchCollection oResult2 = System.Text.RegularExpressions.Regex.Matches(newtext, patt,
                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int I = 0; I < oResult2.Count; I++)
                {
                    string Htmf = oResult2[I].Value.ToLower();
                    if (Htmf.IndexOf(".swf") > 0 || Htmf.IndexOf(".mpg") > 0 || Htmf.IndexOf(".m3u8") > 0 ||
                        Htmf.IndexOf(".mp4") > 0 || Htmf.IndexOf(".flv") > 0)
                    {
                        // The last matched character is the terminator, so it is dropped from the
                        // URL.
                        int A = oResult2[I].Value.Length;                   
                        A--;
                        string oreHistory = oResult2[I].Value.Substring(0, A);

                        if (A > 5)
                        {
                            oreHistory = oreHistory.Replace(".jpg_400x400.", ".");
                            // Finds a ".word." segment of 4 to 15 characters in the file name. If
                            // it holds "Q90", "x" or "jpg" it is collapsed to a single dot.
                            // Example: "movie.400x300.mp4" contains ".400x300.", which has an "x",
                            // so the name becomes "movie.mp4".
                            string patt2 = "[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                            oreHistory = oreHistory.Replace(".png_40x40q90.jpg", ".png");
                            System.Text.RegularExpressions.MatchCollection oResult3 = System.Text.RegularExpressions.Regex.Matches(jpgtofilename(oreHistory), patt2,
                               System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            if (oResult3.Count > 0)
                            {
                                patt2 = oResult3[0].Value.ToString() + "jjjjjjj";
                                if (patt2.IndexOf("Q90") >= 0 || patt2.IndexOf("x") >= 0 || patt2.IndexOf("jpg") >= 0)
                                {
                                    oreHistory = oreHistory.Replace(oResult3[0].Value, ".");
                                }
                            }
                            // Keeps only URLs of 11 to 499 characters whose text does not contain
                            // any of the listed host or path fragments.
                            if (oreHistory.Length > 10 && oreHistory.IndexOf(".alicdn.com/tps") < 0
                                && oreHistory.IndexOf("taobaocdn.com/app") < 0
                                && oreHistory.Length < 500 && oreHistory.IndexOf("img.taobao.com") < 0
                                && oreHistory.IndexOf(".summ.jpg") < 0

                                && Htmf.IndexOf("assets.alicdn.com/app") < 0)
                            {
                                cmtext = cmtext + oreHistory + Environment.NewLine;
                            }
                        }
                    }
                }
            }
            if (cmtext != null)
            {
                // Collapses blank lines, and rewrites a ".swf" at the end of a line to ".mp4".
                cmtext = cmtext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                cmtext = cmtext.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                if (cmtext != null)
                {
                    cmtext = cmtext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    cmtext = cmtext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    // The "{end}" and "{str}" sentinels anchor Replace to the end and the start of
                    // the text. Each pair of lines removes up to two trailing and two leading line
                    // breaks.
                    cmtext = (cmtext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    cmtext = (cmtext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    cmtext = (cmtext + "{end}").Replace("{end}", "");
                    cmtext = ("{str}" + cmtext).Replace("{str}" + Environment.NewLine, "{str}");
                    cmtext = ("{str}" + cmtext).Replace("{str}" + Environment.NewLine, "{str}");
                    cmtext = cmtext.Replace("{str}", "");
                }
            }

            return cmtext;
        }
        #endregion

        /// <summary>
        /// Same scan for the 14-character marker "vendorCode":". The value must be 2 to 49
        /// characters long, or the result is null.
        /// </summary>
        public string fcvendorCode(string chtext)
        {
            string lhtml = chtext;
            int Axuhao = lhtml.IndexOf("\"vendorCode\":\"") + 14;
            int x_lengt = lhtml.Length;
            int  hou_stt = x_lengt - Axuhao;
            if (Axuhao > 13)
            {
                lhtml = lhtml.Substring(Axuhao, hou_stt);
            }
            lhtml = ("{s}" + lhtml).Replace("{s}\"", "");
            lhtml = ("{s}" + lhtml).Replace("{s}\"", "");
            lhtml = ("{s}" + lhtml).Replace("{s}", "");
            Axuhao = 0;
            x_lengt = lhtml.IndexOf("\"");
            if (x_lengt - Axuhao > 1 && x_lengt - Axuhao < 50)
            {
                lhtml = lhtml.Substring(Axuhao, x_lengt);
            }
            else
            {
                lhtml = null;
            }
            return lhtml;
        }
        /// <summary>
        /// Builds the shop-list request from the partNumber, storeId and catalogId found in the
        /// page, fetches it, and reads productPrice from the reply. A null id becomes an empty URL
        /// segment. The result of the get_itemid call is not used here.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            chtext = chtext.Replace(" ", "");
            chtext = chtext.Replace(" ", "");
            get_itemid(s_url);

            string partNumber = fcpartNumber(chtext);
            string storeId = fcstoreId(chtext);
            string catalogId = fccatalogId(chtext);
            string shtml = pub.GetHttpWebRequestutf8("http://www.suning.com/emall/psl_" + storeId + "_" + catalogId + "_" + partNumber + "_9017__gMain.processShopList_.html?callback=gMain.processShopList");
            return fcproductPrice(shtml);
        }

        public string Save_filename(string title_html, string Zdy_title)
        {            

            // The counter starts at 10001, and dropping its first digit gives "0001", "0002" and
            // so on. After 9999 names it reaches 20000, and the sequence restarts at "0000".
            int GetCount = 10001;
            string title = Zdy_title;
            string wb_title = "";
            string nw_title = "";
            string txt = "jpg";
            if (title_html == "" || title_html == null)
            {
                return "";
            }
            string[] strZone0 = System.Text.RegularExpressions.Regex.Split(title_html, Environment.NewLine,
                                                                          System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (int i = 0; i < strZone0.Length; i++)
            {
                // Appending ",spt" before splitting guarantees that element [1] exists: a line
                // with no label yields an empty label, and a labelled line yields that label.
                string[] strZone1 = System.Text.RegularExpressions.Regex.Split(strZone0[i] + ",spt", ",spt",
                                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                Zdy_title = title + "_" + strZone1[1];
                strZone0[i] = strZone1[0];
                if (strZone0[i] != "")
                {
                    // The extension is the text after the first dot of the file name, then after
                    // up to two more dots. So "abc.jpg" gives "jpg", and "a.b.c.d.png" gives
                    // "d.png".
                    txt = jpgtofilename(strZone0[i]) + Environment.NewLine;
                    txt = txt.Substring(0, txt.IndexOf(Environment.NewLine));
                    if (txt.IndexOf(".") >= 0)
                    {
                        txt = txt.Substring(txt.IndexOf(".") + 1, txt.Length - txt.IndexOf(".") - 1);
                        if (txt.IndexOf(".") >= 0)
                        {
                            txt = txt.Substring(txt.IndexOf(".") + 1, txt.Length - txt.IndexOf(".") - 1);
                        }
                        if (txt.IndexOf(".") >= 0)
                        {
                            txt = txt.Substring(txt.IndexOf(".") + 1, txt.Length - txt.IndexOf(".") - 1);
                        }
                    }
                    nw_title = Zdy_title + GetCount.ToString().Substring(1, GetCount.ToString().Length - 1) + "." + txt;
                    if (wb_title == "")
                    {
                        wb_title = nw_title + Environment.NewLine;
                    }
                    else
                    {
                        wb_title = wb_title + nw_title + Environment.NewLine;
                    }
                    // The counter advances only for non-empty URLs, so the names line up with the
                    // non-empty URL lines.
                    GetCount++;
                }
            }

            // Removes blank lines and trims leading and trailing line breaks, using the same
            // sentinel method as shipin_to_url.
            wb_title = wb_title.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            wb_title = wb_title.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            wb_title = (wb_title + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            wb_title = (wb_title + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            wb_title = (wb_title + "{end}").Replace("{end}", "");
            wb_title = ("{str}" + wb_title).Replace("{str}" + Environment.NewLine, "{str}");
            wb_title = ("{str}" + wb_title).Replace("{str}" + Environment.NewLine, "{str}");
            wb_title = wb_title.Replace("{str}", "");
            return wb_title;
        }
        /// <summary>
        /// Delegates text extraction between the two markers to A0Fc.tiqu. The marker syntax,
        /// including "{tld}", is interpreted there.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc fc = new A0Fc();
            return fc.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// Writes the HTML as UTF-8 to a fixed folder under the given name, then asks the shell to
        /// open the file.
        /// </summary>
        public void swte(string shtml,string name)
        {
            System.IO.File.WriteAllText(@"d:\123\" + name + ".htm", shtml, Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start(@"d:\123\" + name + ".htm");
        }
        /// <summary>
        /// Returns "" unless the page contains ".mp4" and "vedioUrl" after its first character.
        /// Otherwise it narrows the page to the video-URL script and the area/href markup around
        /// it.
        /// </summary>
        public string B_zhanshi_shipin(string shtml2, string url)
        {
            string newshtml = "";
            newshtml = tiqu(shtml2, "", "var vedioUrl =");
            newshtml = tiqu(newshtml, "", "vedioUrl.substring");
            if (shtml2.IndexOf(".mp4") <= 0)
            {
                return "";
            }
            if (shtml2.IndexOf("vedioUrl") < 1)
            {
                return "";
            }
            newshtml = tiqu(newshtml, "", "var vedioUrl =");
            newshtml = tiqu(newshtml, "", "vedioUrl.substring");
            newshtml = tiqu(newshtml, "href=\"", "");
            newshtml = tiqu(newshtml, "<area", "");
            // Closing every ">" with a quote, and turning " data=" into src=", gives each URL a
            // quote terminator for shipin_to_url's regex.
            newshtml = newshtml.Replace(">", "\">");
            newshtml = newshtml.Replace(" data=", "src=\"");
            return newshtml;
        }

        /// <summary>
        /// Reads the colour/variant list and returns a two-element array. Element 0 holds the
        /// comma-separated SKU ids and element 1 the matching labels, with indexSkuId's entry moved
        /// to the front. Returns null when the list block is not found.
        /// </summary>
        public string[] itemhj(string shtml, string indexSkuId)
        {
            

            A0Fc fc = new A0Fc();
            string[] spSKUID = null;
            string html = null;
            string spSKUID_T = "";
            string yincang = "";
            A0daohang rugao = new A0daohang();
            
            // Narrows the page to the block between the variant-list start marker and the
            // size-selector marker. An empty result means the page has no variant list.
            shtml = tiqu(shtml, "<!-- 分隔标记，无意义 -->{tld}\"colorItemLis\"{tld}class=\"proinfo-color proattr-radio\">", "</ul>{tld}<dl class=\"proinfo-buytype proattr-radio\">{tld}<span class=\"w2\">尺码</span>");
            if (shtml.Length > 0)
            {
                html = shtml;
            }
            else
            {
                return spSKUID;
            }
            string[] s2 = System.Text.RegularExpressions.Regex.Split(html, "</li>",
                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int Iss = 0; Iss < s2.Length; Iss++)
            {
                s2[Iss] = s2[Iss].Replace("}", "");
                s2[Iss] = s2[Iss].Replace("{", "");
                html = s2[Iss];
                string qwe = "";
                string SkuId = null;

                // Rebuilds a product URL from the link inside each <li> so that get_itemid can
                // read the SKU id from it.
                string url2 = "http://product.suning.com/" + tiqu(s2[Iss], "product.suning.com{tld}/", "\"{tld}{tld123}{tld} {tld},{tld}" + Environment.NewLine);
                SkuId = get_itemid(url2);
                // The label comes from the title attribute after data-id. When it is missing the
                // SKU id is used as the label, and a label over 10000 characters is cleared.
                qwe = tiqu(s2[Iss], "data-id{tld} title=\"", "\"{tld}'{tld} ");
                if (qwe == "" || qwe == null)
                {
                    qwe = SkuId ?? "";
                }
                if (qwe.Length > 10000)
                {
                    qwe = "";
                }
             
                // yincang is the list of ids already taken. Wrapping it in commas and requiring
                // the match index to be below 3 lets an id through only when it is not yet
                // present.
                if (SkuId != null && (",,,,," + yincang + ",,").IndexOf(SkuId + ",") < 3)
                {
                    // The current page's SKU and its label are prepended, and the others are
                    // appended. This keeps the two lists in the same order, so element k of each
                    // refers to the same SKU.
                    if (indexSkuId == SkuId)
                    {
                        spSKUID_T = rugao.qutouwei(qwe + "," + spSKUID_T, ",", ",");
                        yincang = rugao.qutouwei(SkuId + "," + yincang, ",", ",");
                    }
                    else
                    {
                        spSKUID_T = rugao.qutouwei(spSKUID_T + "," + fc.long150(qwe), ",", ",");
                        yincang = rugao.qutouwei(yincang + "," + SkuId, ",", ",");
                    }

                }
            }
            yincang = rugao.qutouwei(yincang, ",", ",");
            spSKUID_T = rugao.qutouwei(spSKUID_T, ",", ",");
            // With no variants found, both the id list and the label list fall back to the page's
            // own id.
            if (yincang == "" || yincang == null)
            {
                yincang = indexSkuId;
                spSKUID_T = indexSkuId;
            }
            return System.Text.RegularExpressions.Regex.Split(yincang + "{p}" + spSKUID_T, "{p}",
                      System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Main extraction. For each SKU it gathers main pictures (_jpg), display pictures (__jpg)
        /// and description pictures (__Htm, Spants), then names, deduplicates and filters them per
        /// category. It publishes URLs and names into pub.fie_ddr and pub.fie_name. It returns
        /// false when no URL text results.
        /// </summary>
        public bool nr(string shtml, string url)
        {
            string Spants = "";
            string uristr = "";
            string oHtml = shtml;
            bool abl = true;
            // The shared output fields are cleared first, so a failed run leaves nothing from an
            // earlier call.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0Fc fc = new A0Fc();
            A0daohang rugao = new A0daohang();
            string[] spSKUID = null;
            try
            {
                // Any exception from itemhj, or a null result, falls back to a single SKU: the
                // URL's own id used as both id and label.
                spSKUID = itemhj(shtml, get_itemid(url));
                if (spSKUID == null)
                {
                    throw new InvalidOperationException();
                }
            }
            catch
            {
                spSKUID = System.Text.RegularExpressions.Regex.Split(get_itemid(url) + "{p}" + get_itemid(url), "{p}",
                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }

            string[] spSkuId = System.Text.RegularExpressions.Regex.Split(spSKUID[0], ",",
              System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // With a single SKU the label is emptied, so its files carry no colour label.
            if (spSkuId.Length == 1)
            {
                spSKUID[1] = "";
            }
            string[] spColorSize = System.Text.RegularExpressions.Regex.Split(spSKUID[1], ",",
             System.Text.RegularExpressions.RegexOptions.IgnoreCase);


            string _jpg = null;
            string __jpg = null;
            string __Htm = null;
            for (int Iss = 0; Iss < spSkuId.Length; Iss++)
            {
                // Builds a two-digit SKU index used as the start of each tag, e.g. "00", "01", …,
                // "10". With only one SKU it is empty.
                string igz = Iss.ToString();
                if (igz.Length == 1)
                {
                    igz = "0" + igz;
                }
                if (spSkuId.Length == 1)
                {
                    igz = "";
                }
                string nowHTMl = "";
                // The SKU of the requested URL reuses the supplied HTML. Every other SKU page is
                // downloaded.
                if (spSkuId[Iss] == get_itemid(url))
                {
                    nowHTMl = oHtml;
                }
                else
                {
                    nowHTMl = rugao.GetHttp("http://product.suning.com/" + spSkuId[Iss] + ".html");
                }

                string yZName = yschoose(spSkuId, spColorSize, spSkuId[Iss]);
                if (yZName.Length > 200)
                {
                    yZName = spSkuId[Iss];
                }

                // Thumbnail suffixes are turned into a closing quote, so jpg_to_url's regex ends
                // the URL right after ".jpg".
                nowHTMl = nowHTMl.Replace(".jpg_60w", ".jpg\" ><");
                nowHTMl = nowHTMl.Replace(".jpg_800w", ".jpg\" ><");
                string strZones = A_zhutu(nowHTMl, spSkuId[Iss]);
                // If the anchors found by A_zhutu give under 20 characters, the fallback takes the
                // text after "<id>.html" up to the closing anchor tag.
                if (strZones.Length < 20)
                {
                    strZones = tiqu(nowHTMl, "item_" + spSkuId[Iss] + "_ysys_size01", "");
                    strZones = tiqu(strZones, "", "</ul>");
                    strZones = tiqu(nowHTMl, spSkuId[Iss] + ".html", "");
                    strZones = tiqu(strZones, "", "</a>");
                    strZones = tiqu(strZones, "", "</A>");
                }
             

                // Each main-picture URL is tagged ",spt<index>_<label>", and the tags are later
                // read by Save_filename.
                string yzurl = jpg_to_url(strZones, "_60x60", igz + "_" + spColorSize[Iss]);
                if (yzurl != "" && yzurl != null)
                {
                    if (_jpg == null)
                    {
                        _jpg = yzurl;
                    }
                    else
                    {
                        _jpg = _jpg + Environment.NewLine + yzurl;
                    }
                }
                // Display pictures default to B_zhanshi's thumbnail block. When the SKU-specific
                // picup01/picdown01 markers exist they take precedence, and if the result is under
                // 10 characters the generic markers are tried.
                string yz_tt = B_zhanshi(nowHTMl, "http://product.suning.com/" + spSkuId[Iss] + ".html");
                if (nowHTMl.IndexOf("item_" + spSkuId[Iss] + "_sppic_picup01") > 0)
                {
                    yz_tt = tiqu(nowHTMl, "item_" + spSkuId[Iss] + "_sppic_picup01", "");
                    yz_tt = tiqu(yz_tt, "", "item_" + spSkuId[Iss] + "_sppic_picdown01");
                    yz_tt = tiqu(yz_tt, "", "新浪微博");
                }
                if (yz_tt.Length < 10)
                {
                  
                        yz_tt = tiqu(nowHTMl, "_sppic_picup01", "");
                        yz_tt = tiqu(yz_tt, "", "_sppic_picdown01");
                        yz_tt = tiqu(yz_tt, "", "新浪微博");
                    
                }
                
                string urlb_s = jpg_to_url(yz_tt, "_60x60", igz + "_" + yZName);
                if (urlb_s != "" && urlb_s != null)
                {
                    if (__jpg == null)
                    {
                        __jpg = urlb_s;
                    }
                    else
                    {
                        __jpg = __jpg + Environment.NewLine + urlb_s;
                    }
                }

                // The three ids for the shop-list request are read from the page. Empty or
                // over-500-character values fall back to the hidden inputs, and then to fixed
                // default values for store and catalog.
                string partNumber = tiqu(nowHTMl, "定义当前页面在{tld}spikeHost{tld}suning.cn/b2c/catentries/", "_1");
                string storeId = tiqu(nowHTMl, "\"storeId\":{tld}\"", "\",");
                string catalogId = tiqu(nowHTMl, ",\"catalogId\":\"", "\"");
               
                if (catalogId.Length > 30)
                {
                    catalogId = tiqu(nowHTMl, "\"catalogId\": \"", "\"");
                }
                if (partNumber == null || partNumber.Length > 500 || partNumber.Length < 1)
                { partNumber = tiqu(nowHTMl, "type=\"hidden\" id=\"curPartNumber{tld}value=\"", "\"{tld}/>"); }
                if (storeId == null || storeId.Length > 500 || storeId.Length < 1)
                { storeId = tiqu(nowHTMl, "name=\"storeId\" value=\"", "\"{tld}/>"); }
                if (catalogId == null || catalogId.Length > 500 || catalogId.Length < 1)
                { catalogId = tiqu(nowHTMl, "name=\"catalogId\" value=\"", "\"{tld}/>"); }
                if (storeId == null || storeId.Length > 500 || storeId.Length < 1)
                { storeId = "10052"; }
                if (catalogId == null || catalogId.Length > 500 || catalogId.Length < 1)
                { catalogId = "10051"; }

                string HoubanUrl = "http://www.suning.com/emall/psl_" + storeId + "_" + catalogId + "_" +
                    partNumber + "_9017__gMain.processShopList_.html?callback=gMain.processShopList";

              
                // Pages that reference "emall/psl" get their detail HTML in two steps. The shop
                // list gives the vendorCode, which selects the itemUniqueInfo request, and its
                // escaped JSON is unescaped before cutting at "detailUrl".
                if (nowHTMl.IndexOf("emall/psl") > 0)
                {
                    shtml = rugao.GetHttp(HoubanUrl);
                    string vendorCode = tiqu(shtml, "\"vendorCode\":\"{tld}", "\""); if (vendorCode == null || vendorCode.Length > 100 || vendorCode.Length < 1)
                    { vendorCode = ""; }
                    string surl = "http://product.suning.com/pds-web/ajax/itemUniqueInfo_" + partNumber + "_" + vendorCode + ".html";
                    shtml = rugao.GetHttp(surl);
                    shtml = zhuanma(shtml);
                    shtml = tiqu(shtml, "\"detailUrl\":\"", "");
                }
                else
                {                   


                    if (nowHTMl.IndexOf("<!-- End Save for Web Slices -->") > 0)
                    {
                        shtml = tiqu(shtml, "", "</tbody> </table>");
                    }

                    if (shtml.IndexOf(spSkuId.ToString() + ".html") > 0)
                    {
                        shtml = tiqu(shtml, spSkuId.ToString() + ".html", "");

                        shtml = tiqu(shtml, "", "</tbody> </table>");
                    }                

                }
                if (shtml.IndexOf("End Save for Web Slices") > 0)
                {
                    shtml = tiqu(shtml, "", "</tbody> </table>");
                }
             

               
                string jpg_htm = "";
                string miaosh2 = "";
                // The description area is narrowed by cheackneirong. The "onlyurl" and "passurl"
                // modes of nr_pd_link_shtml then produce the texts for Spants and for __Htm
                // respectively.
                miaosh2 = cheackneirong(nowHTMl, "http://product.suning.com/" + spSkuId[Iss] + ".html");
                jpg_htm = fc.nr_pd_link_shtml(miaosh2, "onlyurl", " url_待完善");
                miaosh2 = fc.nr_pd_link_shtml(miaosh2, "passurl", " url_待完善");
                // Spants and uristr are reassigned on every pass, so only the last SKU's values
                // reach the output after the loop.
                Spants = "";
                uristr = "";
                 Spants = jpg_to_url(jpg_htm, ".suning.cn/uimg", igz + "_" + yZName);
                // The tag separator ",spt_" is turned into "?", and runs of "?" and blank lines
                // are collapsed before the text is named.
                Spants = Spants.Replace(",spt_", "?");
                Spants = Spants.Replace(",spt_", "?");
                 Spants = Spants.Replace(".jpg_60w", ".jpg\" ><");
                Spants = Spants.Replace(".jpg_800w", ".jpg\" ><");
                Spants = Spants.Replace(".jpg_100w_100h_4e\"", ".jpg\"");
                Spants = Spants.Replace(".jpg_800w_800h_4e\"", ".jpg\"");
               
                Spants = Spants.Replace("\r\n", Environment.NewLine);
                Spants = Spants.Replace(Environment.NewLine + Environment.NewLine + Environment.NewLine, Environment.NewLine);
                Spants = Spants.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                Spants = Spants.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                Spants = Spants.Replace("???", "?");
                Spants = Spants.Replace("???", "?");
                Spants = Spants.Replace("??", "?");
                Spants = Spants.Replace("??", "?");


                Spants = Fuc.qu_tou_wei(Spants, Environment.NewLine);
                Spants = Fuc.qu_tou_wei(Spants, "?");         

                uristr = Save_filename(Spants, "Maybe_AD广告或其他类似产品");

                miaosh2 = miaosh2.Replace(".jpg_60w", ".jpg\" ><");
                miaosh2 = miaosh2.Replace(".jpg_800w", ".jpg\" ><");
                miaosh2 = miaosh2.Replace(".jpg_100w_100h_4e\"", ".jpg\"");
                miaosh2 = miaosh2.Replace(".jpg_800w_800h_4e\"", ".jpg\"");
                // Description pictures are tagged the same way as the main pictures and added to
                // __Htm.
                string htmurl = jpg_to_url(miaosh2, ".suning.cn/uimg", igz + "_" + yZName);
                if (htmurl != "" && htmurl != null)
                {
                    if (__Htm == null)
                    {
                        __Htm = htmurl;
                    }
                    else
                    {
                        __Htm = __Htm + Environment.NewLine + htmurl;
                    }
                }

            }
            // The output folder path is built from the title found in shtml and the URL, with
            // "{ml}" and "{ti}" placeholders. "&ttii={ti}" plus the title is added only when the
            // URL does not already carry it.
            string tttBzh = rugao.http_title(shtml, url + "&lk={ml}");
            string urlpath = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                urlpath = url + "?&lk={ml}&ttii={ti}" + tttBzh + "&end=0";
            }

            pub.path_df = rugao.load_path(loadfile.tulaodiset("0"), urlpath);
            // Video URLs always come from the original page, not from the SKU pages.
            string wbthey = B_zhanshi_shipin(oHtml, url);
            string w2 = shipin_to_url(wbthey);
            string w21 = Save_filename(w2, "B_0" + usr.half_filename("展示") + "Vedio");
            // Deduplication runs before naming, while the tags are still present, so each kept URL
            // gets exactly one name. quweiba then removes the tags from the URL lists only.
            _jpg = quchongfu(_jpg);            

            __jpg = quchongfu(__jpg);
            __Htm = quchongfu(__Htm);
            string wb = Save_filename(_jpg, "A" + usr.half_filename("产品"));

            string wb1 = Save_filename(__jpg, "B" + usr.half_filename("展示"));
            string wb3 = Save_filename(__Htm, "C" + usr.half_filename("描述"));

            _jpg = quweiba(_jpg);
            __jpg = quweiba(__jpg);
            __Htm = quweiba(__Htm);


            // When usr.pic_bool rejects a category, its URLs and its names are both cleared, so
            // the two outputs stay in step.
            if (!usr.pic_bool("A"))
            {
                _jpg = "";
                wb = "";
            }
            if (!usr.pic_bool("B"))
            {
                __jpg = "";
                wb1 = "";
            }
            if (!usr.pic_bool("S"))
            {
                w2 = "";
                w21 = "";
            }
            if (!usr.pic_bool("C"))
            {
                __Htm = "";
                wb3 = "";
            }

            // URLs and names are joined in the same category order (main, video, display,
            // description, extra). A disabled or empty category contributes an empty line at the
            // same position in both strings, so entries pair up by position.
            string urr = _jpg + Environment.NewLine + w2 + Environment.NewLine + __jpg + Environment.NewLine + __Htm + Environment.NewLine + Spants;
            string wbs = wb + Environment.NewLine + w21 + Environment.NewLine + wb1 + Environment.NewLine + wb3 + Environment.NewLine + uristr;
            urr = Fuc.qu_tou_wei(urr, Environment.NewLine);
            wbs = Fuc.qu_tou_wei(wbs, Environment.NewLine);

            try
            {
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(urr, Environment.NewLine,
                                                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                pub.fie_name = System.Text.RegularExpressions.Regex.Split(wbs, Environment.NewLine,
                                                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                    abl = false;
                else
                    abl = true;
            }
            catch
            {
                abl = false;
            }

            // The "(1" prefix makes a "http" at the very start of urr give index 2. Any result
            // below 1 therefore means there is no URL at all.
            if (("(1" + urr).IndexOf("http") < 1)
            {
                return false;
            }
            return abl;
        }
        public string quchongfu(string newtext)
        {

            if (newtext == "" || newtext == null)
            {
                return null;
            }
            string[] strZone0 = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine,
                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string nwb = null;
            for (int i = 0; i < strZone0.Length; i++)
            {
                if ((strZone0[i] ?? "") != "")
                {
                    string[] strZone1 = System.Text.RegularExpressions.Regex.Split(strZone0[i] + ",spt", ",spt",
                                      System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    string strZone = strZone1[0];
                    string str1f = strZone1[0];
                    if (strZone.Length > 13)
                    {
                        str1f = strZone.Substring(14, strZone.Length - 14);
                    }

                    if (strZone != "")
                    {
                        if (nwb == null)
                        {
                            nwb = strZone0[i];
                        }
                        else if (("1" + nwb).IndexOf(str1f) < 0)
                        {
                            nwb = nwb + Environment.NewLine + strZone0[i];
                        }
                    }
                }

            }
            return nwb;
        }
        /// <summary>
        /// Keeps only the URL part before ",spt" on each line and drops empty lines. Null or ""
        /// input returns "", but input made only of empty lines returns null.
        /// </summary>
        public string quweiba(string newtext)
        {
            if (newtext == null || newtext == "")
            {
                return "";
            }

            string[] strZone0 = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine,
                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string nwb = null;
            for (int i = 0; i < strZone0.Length; i++)
            {
                string[] strZone1 = System.Text.RegularExpressions.Regex.Split(strZone0[i] + ",spt", ",spt",
                                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string strZone = strZone1[0];
               
                if (strZone != "")
                {
                    if (nwb == null)
                    {
                        nwb = strZone;
                    }
                    else
                    {
                        nwb = nwb + Environment.NewLine + strZone;
                    }
                }

            }
            return nwb;
        }
        /// <summary>
        /// Collects &lt;ul&gt; blocks that mention the item id, "c.aliimg.com" and "jpg".
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string strZoneq = "";
            string preHtml = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {
                strZoneq = "";
                preHtml = "";
            }
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                string patt2 = "<ul[\\s\\S]*?</ul>";
                System.Text.RegularExpressions.MatchCollection oResult2 = System.Text.RegularExpressions.Regex.Matches(ailibaba_html, patt2,
                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (oResult2.Count > 0)
                {
                    for (int I = 0; I < oResult2.Count; I++)
                    {
                        if (oResult2[I].Value.IndexOf(get_itemid(url)) > 0 && oResult2[I].Value.IndexOf("c.aliimg.com") > 0 && oResult2[I].Value.IndexOf("jpg") > 0)
                        {
                            preHtml += oResult2[I]?.ToString();
                        }
                    }

                }
                strZoneq = preHtml + strZoneq;
            }
            return strZoneq;
        }
        /// <summary>
        /// Returns the thumbnail block only when the page contains one of the three image markers,
        /// and "" otherwise. Size suffixes are replaced by a closing quote, so jpg_to_url finds the
        /// end of each URL.
        /// </summary>
        public string B_zhanshi(string shtml,string url)
        {
            string strZoneq = "";
            string preHtml = shtml;
            if (shtml.IndexOf("imgage") > 0 || shtml.IndexOf("suning.cn/b2c/catentries") > 0 || shtml.IndexOf("suning.cn/uimg/b2c") > 0)
            {
                string strZones = "";
                strZones = tiqu(preHtml, "proinfo-container clearfx{tld}labelPicture{tld}" +
                    "class=\"imgzoom-thumb-main\"", "</ul>{tld}<dl class=\"proinfo-buytype proattr-radio\">{tld}<span class=\"w2\">尺码</span>");
                strZoneq = strZones; 
            }
            strZoneq = strZoneq.Replace(".jpg_60w", ".jpg\"");
            strZoneq = strZoneq.Replace(".jpg_800w", ".jpg\"");
            return strZoneq;
        }
        /// <summary>
        /// Narrows the page to the variant list, then concatenates every &lt;a&gt;…&lt;/a&gt;
        /// element that mentions this SKU id and the image-host marker. The "ok" prefix lets a
        /// match at index 0 count. The lazy "(.|\n)*?" keeps each anchor separate even across
        /// lines.
        /// </summary>
        public string A_zhutu(string shtml, string kuid)
        {
            string str = "";

            string shtml2s = tiqu(shtml, "<!-- 分隔标记，无意义 -->{tld}\"colorItemLis\"{tld}class=\"proinfo-color proattr-radio\">{tld}",
                "</ul>{tld}<dl class=\"proinfo-buytype proattr-radio\">{tld}<span class=\"w2\">尺码</span>");

            string sTulebiaoq = "<a(.|\\n)*?</a>";

            System.Text.RegularExpressions.MatchCollection AResult2 = System.Text.RegularExpressions.Regex.Matches(shtml2s, sTulebiaoq,
               System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (int i = 0; i < AResult2.Count; i++)
            {
                string qwe = AResult2[i].Value;

                if (("ok" + qwe).IndexOf(kuid) > 0 && ("ok" + qwe).IndexOf("suning.cn") > 0)
                {
                    str += AResult2[i].Value;
                }


            }
            return str;
        }
        //宝贝描述         
        public string miaoshu_html(string newtext)
        {
            // Finds script URLs on the fixed description host and downloads each new one that
            // passes Validatedata. A download failure adds an empty piece. Pieces are joined with
            // "<br>", and uri keeps the URLs already seen.
            string tq = "";
            string uri = "";
            string ures = "";
            string LOCAL_SRC = "";
            string patt = "http://dsc.taobaocdn.com(.*?)[\"'^\\s]";
            if (newtext.IndexOf("http://dsc.taobaocdn.com") > 0)
            {
                System.Text.RegularExpressions.MatchCollection oResult2 = System.Text.RegularExpressions.Regex.Matches(newtext, patt,
                                               System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int I = 0; I < oResult2.Count; I++)
                {
                    int A = oResult2[I].Value.Length;
                    A--;
                    if (A > 5)
                    {
                        if (("1" + oResult2[I].Value).IndexOf("http") > 0 && uri.IndexOf(oResult2[I].Value.Substring(0, A)) < 1)
                        {
                            uri += oResult2[I].Value.Substring(0, A);
                            LOCAL_SRC = oResult2[I].Value.Substring(0, A);
                            if (Validatedata(LOCAL_SRC))
                            {
                                try
                                {
                                    ures = pub.GetHttpWebRequest(oResult2[I].Value.Substring(0, A));
                                }
                                catch
                                {
                                    ures = "";
                                }
                                tq = tq + ures + "<br>";
                            }
                        }
                    }
                }
            }
            return tq;
        }
        /// <summary>
        /// Undoes only the JSON escapes for "&gt;", "&lt;" and "=", so the returned detail HTML can
        /// be cut with plain tag markers.
        /// </summary>
        public string zhuanma(string newtext)
        {
            newtext = newtext.Replace("\\u003e", ">");
            newtext = newtext.Replace("\\u003c", "<");
            newtext = newtext.Replace("\\u003d", "=");
            return newtext;
        }

        /// <summary>
        /// Narrows a product page to its detail section by cutting at a chain of start and end
        /// markers in order. A non-empty result is returned as is, so the link filtering below runs
        /// only when the narrowing leaves nothing.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            newtext = tiqu(newtext, "", "\">查看全部评论&gt;</a>");
            newtext = tiqu(newtext, "", "<!-- 券信息 --> <");

            newtext = tiqu(newtext, "moduleName = '商品详情' >{tld}moduleName = '商品详情' >{tld}'商品详情' >", "");

            newtext = tiqu(newtext, "\">售后保障</a>", "");
            newtext = tiqu(newtext, "\">商品详情</a></li>", "");

            newtext = tiqu(newtext, "", "<h3>最近浏览</h3>s");



            if (newtext != "") { return newtext; }
            newtext = newtext.Replace("src2=", "src=");

            

            string patt = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string abclinks = get_itemid(url);
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            newtext = newtext.Replace("\\", "");
            System.Text.RegularExpressions.MatchCollection oResult4 = System.Text.RegularExpressions.Regex.Matches(newtext, patt,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int I = 0; I < oResult4.Count; I++)
            {
                // Removes product links that do not point back to this item. A link is kept if it
                // carries "id=<itemid>", "<itemid>.html" or an "#" anchor.
                if (abclinks != "" && oResult4[I].Value.Length - 3 > 20 && abclinks.Length < 80)
                {
                    patt = oResult4[I].Value;
                    if ((patt.IndexOf("product.suning.com") > 0 || patt.IndexOf("product") >  0) && patt.IndexOf("href=\"http") > 0)
                    {
                        if (patt.IndexOf("&id=" + abclinks) > 0 || patt.IndexOf("?id=" + abclinks) > 0 || patt.IndexOf("href=\"#") > 0 || patt.IndexOf(abclinks + ".html") > 0)
                        {

                        }
                        else
                        {
                            newtext = newtext.Replace(oResult4[I].Value, "");
                        }
                    }
                }
            }
            return newtext;
        }



        /// <summary>
        /// The pattern is not anchored. Any text that contains something shaped like http(s)://host
        /// passes.
        /// </summary>
        public bool Validatedata(string input)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }
        public string get_itemid(string url)
        {
            string Itemid = null;
            int Axuhao;
            int For_num;
            if (url.IndexOf("product.suning.com") > 0 && url.IndexOf(".html") > 0)
            {
                string[] odA1 = System.Text.RegularExpressions.Regex.Split(url, "/",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int lop = 0; lop < odA1.Length; lop++)
                {

                    if (odA1[lop].IndexOf(".html") > 0)
                    {
                        url = "http://product.suning.com/" + odA1[lop];

                        break;
                    }
                }
                // The patterns are regexes, so the "." in ".htm" matches any character. The
                // rewrite turns the path form into the "&id=" query form handled below.
                url = System.Text.RegularExpressions.Regex.Replace(url, "offer/", "?&&id=",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, "product.suning.com/", "?&&id=",
       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, ".htm", "&&&&",
       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            Axuhao = 0;
            Axuhao = url.IndexOf("?id=");
            if (Axuhao <= 0)
            {
                Axuhao = url.IndexOf("&id=");
            }
            if (Axuhao > 0)
            {
                Itemid = url.Substring(Axuhao + 4, url.Length - Axuhao - 4);
            }
            // Appending "&" guarantees a terminator. The cut at the first "&" keeps the id, but
            // only ids of two or more characters survive; a one-character id ends as "" and then
            // null.
            Itemid = Itemid + "&";
            For_num = Itemid.IndexOf("&");
            if (For_num > 1)
            {
                Itemid = Itemid.Substring(0, For_num);
            }
            For_num = Itemid.IndexOf("&");
            if (For_num > 0)
            {
                Itemid = Itemid.Substring(0, For_num - 1);
            }
            Itemid = Itemid.Replace("&", "");
            if (Itemid == "")
            {
                Itemid = null;
            }
            return Itemid;
        }
        /// <summary>
        /// Builds "&lt;path_df&gt;\&lt;site&gt;_&lt;id&gt;\" and tries to create it. A creation
        /// error is ignored, and the path is still returned.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string base_linkst = null;
            string id_code = get_itemid(url);


            string pathUrl = null;
            base_linkst = get_baselink(url);

            pathUrl = path_df + "\\" + base_linkst + "_" + id_code + "\\";



            // Two passes shrink runs of up to four backslashes to one.
            pathUrl = pathUrl.Replace("\\\\", "\\");
            pathUrl = pathUrl.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(pathUrl);
            }
            catch
            {
            }
            return pathUrl;
        }
        public string get_baselink(string url)
        {
            string base_link = null;
            int Axuhao2 = 0;
            if (url.IndexOf("http://detail.1688.com/offer/") >= 0)
            {
                base_link = "1688";

            }
            else if (url.IndexOf("item.taobao.com") >= 0)
            {
                base_link = "TaoBao";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                base_link = "Tmall";
            }
            else if (url.IndexOf("product.suning.com") >= 0)
            {
                base_link = "Suning";
            }
            else
            {
                base_link = url;
                Axuhao2 = base_link.IndexOf("?");
                if (Axuhao2 < 1)
                {
                    Axuhao2 = base_link.IndexOf("#");
                }
                if (Axuhao2 < 1)
                {
                    Axuhao2 = base_link.IndexOf("&");
                }
                if (Axuhao2 > 0)
                {
                    base_link = base_link.Substring(0, Axuhao2);
                }


                // Padding with "1"s lets Substring(0, 7) run on URLs shorter than seven
                // characters.
                if ((base_link + "11111111111").Substring(0, 7) == "http://")
                {
                    base_link = base_link.Substring(7, base_link.Length - 7);
                }

            }
            base_link = base_link.Replace(":", "_");


            if (base_link == "")
            {
                base_link = "test";
            }
            base_link = base_link.Replace("?", "§");
            base_link = base_link.Replace("*", "♥");
            base_link = base_link.Replace("#", "");
            base_link = base_link.Replace("/", "_");


            base_link = base_link.Replace(".", "_");
            base_link = base_link.Replace("/", "_");


            base_link = base_link.Replace("=", "den");
            base_link = base_link.Replace("&", "lian");
            base_link = base_link.Replace("\\", "_");
            base_link = base_link.Replace("\"", "_");
            base_link = base_link.Replace("<", "_");
            base_link = base_link.Replace(">", "_");
            base_link = base_link.Replace("|", "_");

            // Long names keep their last 50 characters.
            if (base_link.Length > 50)
            {
                base_link = base_link.Substring(base_link.Length - 50, 50);
            }
            return base_link;
        }
        public string jpgtofilename(string newtext)
        {
            string newTXT_link1 = "";
            string newTXT_link = "";
            foreach (string strZone in System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine,
                                      System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                newTXT_link1 = strZone;
                if (newTXT_link1 != "")
                {
                    string[] Gfjpg1 = System.Text.RegularExpressions.Regex.Split(newTXT_link1, "/",
                           System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int vbtrs = 0; vbtrs < Gfjpg1.Length; vbtrs++)
                    {
                        if (Gfjpg1[vbtrs].IndexOf("?") > 0 | Gfjpg1[vbtrs].IndexOf("?") > 0 | vbtrs == Gfjpg1.Length - 1)
                        {
                            newTXT_link1 = Gfjpg1[vbtrs];
                            break;
                        }
                    }
                    newTXT_link1 = newTXT_link1.Replace("/", "?");
                    newTXT_link1 = newTXT_link1.Replace("(", "?");
                    newTXT_link1 = newTXT_link1.Replace(")", "?");
                    if (newTXT_link1 == "?")
                    {
                        newTXT_link1 = "_.jpg";
                    }
                    if (newTXT_link1.IndexOf("?") > 0)
                    {
                        newTXT_link1 = newTXT_link1.Substring(0, newTXT_link1.IndexOf("?"));
                    }
                }
                if (newTXT_link1 != "")
                {
                    newTXT_link = newTXT_link + newTXT_link1 + Environment.NewLine;
                }
            }
            return newTXT_link;
        }
        /// <summary>
        /// Extracts image URLs (.jpg, .gif, .tif, .png, .bmp, .jpeg) one per line, and tags each
        /// with ",spt" + weiba when weiba is given. It returns "" for input under 20 characters and
        /// null when the result contains no "/" after its first character.
        /// </summary>
        public string jpg_to_url(string newtext, string baohan, string weiba)
        {
            baohan = "";
            if (newtext.Length < 20)
            {
                return "";
            }
            string cmtext = "";
            // Removing backslashes turns JSON-escaped "\/" back into "/". The lazy-load attribute
            // is renamed to src= only when the text contains "howdesc".
            newtext = newtext.Replace("\\", "");
            if (newtext.IndexOf("howdesc") > 0)
            {
                newtext = newtext.Replace("data-lazyload=", "src=");
            }

            newtext = newtext.Replace(")", "\")");

            if (newtext.IndexOf("http") > 0)
            {
                // Same terminator scheme as shipin_to_url: a match ends at the first quote, caret
                // or whitespace, and that last character is then dropped.
                string patt = "http(.*?)['\"^\\s]";
                System.Text.RegularExpressions.MatchCollection oResult2 = System.Text.RegularExpressions.Regex.Matches(newtext, patt,
                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int I = 0; I < oResult2.Count; I++)
                {
                    string Htmf = oResult2[I].Value.ToLower();
                    if (Htmf.IndexOf(".jpg") > 0 || Htmf.IndexOf(".gif") > 0 || Htmf.IndexOf(".tif") > 0 ||
                        Htmf.IndexOf(".png") > 0 || Htmf.IndexOf(".bmp") > 0 || Htmf.IndexOf(".jpeg") > 0)
                    {
                        int A = oResult2[I].Value.Length;

                        A--;
                        string preString2s = oResult2[I].Value.Substring(0, A);

                        if (A > 5)
                        {

                            string patt2 = "[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                            System.Text.RegularExpressions.MatchCollection oResult3 = System.Text.RegularExpressions.Regex.Matches(jpgtofilename(preString2s), patt2,
                               System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            if (oResult3.Count > 0)
                            {
                                patt2 = oResult3[0].Value.ToString() + "jjjjjjj";
                                if (patt2.IndexOf("Q90") >= 0 || patt2.IndexOf("x") >= 0 || patt2.IndexOf("jpg") >= 0)
                                {
                                    preString2s = preString2s.Replace(oResult3[0].Value, ".");
                                }
                            }
                            // A URL is kept when its file name plus line break is longer than 25
                            // characters and not yet in cmtext. Because the name ends in a line
                            // break, it only matches stored lines that end with the same file
                            // name.
                            bool aaa = jpgtofilename(preString2s).Length > 25 && cmtext.IndexOf(jpgtofilename(preString2s)) < 1;
                            if (baohan != "")
                            {
                                aaa = aaa && Htmf.IndexOf(baohan) > 0;
                            }
                            if (aaa)
                            {
                                cmtext = cmtext + preString2s + Environment.NewLine;
                            }
                        }
                    }
                }
            }
            // Size suffixes before the extension are removed, e.g. "p_800x800.jpg" becomes
            // "p.jpg".
            cmtext = cmtext.Replace("_60x60.", ".");
            cmtext = cmtext.Replace("_160x160.", ".");
            cmtext = cmtext.Replace("_400x400.", ".");
            cmtext = cmtext.Replace("_800x800.", ".");
            cmtext = cmtext.Replace("_100x100.", ".");
            if (cmtext != null)
            {
                cmtext = cmtext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);


                if (cmtext != null)
                {
                    cmtext = cmtext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    cmtext = cmtext.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    cmtext = (cmtext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    cmtext = (cmtext + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    cmtext = (cmtext + "{end}").Replace("{end}", "");

                    cmtext = ("{str}" + cmtext).Replace("{str}" + Environment.NewLine, "{str}");
                    cmtext = ("{str}" + cmtext).Replace("{str}" + Environment.NewLine, "{str}");
                    cmtext = cmtext.Replace("{str}", "");
                }
            }
            // The tag is added at the end and before every line break, and a doubled tag is
            // collapsed. Example: "u1", "u2" with weiba "00_red" gives "u1,spt00_red" and
            // "u2,spt00_red".
            if (weiba != "" && weiba != null)
            {
                cmtext = cmtext + ",spt" + weiba;
                cmtext = cmtext.Replace(Environment.NewLine, ",spt" + weiba + Environment.NewLine);
                cmtext = cmtext.Replace(",spt" + weiba + ",spt" + weiba, ",spt" + weiba);
            }
            if (cmtext.IndexOf("/") < 1)
            {
                cmtext = null;
            }
            return cmtext;
        }

        /// <summary>
        /// Returns the label stored at the same index as SkuId, with characters not allowed in
        /// Windows file names removed. Returns "" when SkuId is not in the list. spColorSize must
        /// be at least as long as spSkuId.
        /// </summary>
        public string yschoose(string[] spSkuId,string[] spColorSize,string SkuId)
        {
            string ZName = "";
            for (int Iss = 0; Iss < spSkuId.Length; Iss++)
            {
                if (SkuId == spSkuId[Iss])
                {
                    ZName = spColorSize[Iss];
                    break;
                }
            }

            ZName = ZName.Replace("?", "");
            ZName = ZName.Replace(":", "");
            ZName = ZName.Replace(">", "");
            ZName = ZName.Replace("|", "");
            ZName = ZName.Replace("<", "");
            ZName = ZName.Replace("\"", "");
            ZName = ZName.Replace("\\", "");
            ZName = ZName.Replace("/", "");
            ZName = ZName.Replace("*", "");
            ZName = ZName.Replace(":", "");



            return ZName;
        }
    }
}
