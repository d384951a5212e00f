/*
 * Extracts product data from a shopping site's product-page HTML and turns its image and video
 * links into paired lists of download URLs and save file names. samlldh sends a type string to one
 * extractor. The main path, nr, cleans the HTML, gets the item id from the URL, finds the SKU and
 * colour lists with itemhj, and cuts out the main, display and description sections. It then
 * collects image URLs from each section with jpg_to_url, removes repeats with quchongfu, names the
 * files with Save_filename and strips the name tags with quweiba. Until that last step each URL
 * line carries its file-name tag after a ",spt" marker, and nr publishes its results through the
 * static fields pub.fie_ddr, pub.fie_name and pub.path_df rather than a return value.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace allanor
{
    /// <summary>
    /// Has no fields; each call builds its own helper objects, so the only state shared between
    /// calls is the static pub fields that nr writes.
    /// </summary>
    class A5vip

    {
        /// <summary>
        /// Returns the string result of the extractor chosen by sttype; the names differ, so at
        /// most one branch runs. Both "nr" and "nr_check" run nr, with its side effects on the pub
        /// fields, and return its bool as "True" or "False". Any unknown type returns the empty
        /// string.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string newtext = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                newtext = nr(strHTML, url).ToString();
            }
            if (sttype == "http_title")
            {
                //页面标题
                newtext = http_title(strHTML);
            }
            if (sttype == "http_price")
            {
                //页面价格
                newtext = http_price(strHTML, url);
            }
            if (sttype == "get_itemid")
            {
                //链接标识码
                newtext = get_itemid(url);
            }
            if (sttype == "shipin_link")
            {
                //视频地址
                newtext = shipin_link(strHTML, url);
            }
            if (sttype == "get_baselink")
            {
                //基础链接地址
                newtext = get_baselink(url);
            }
            if (sttype == "GetHttp")
            {
                //获取HTTP地址
                newtext = GetHttp(url);
            }
            return newtext;
        }
        /// <summary>
        /// Returns whatever pub.GetHttpWebRequestutf8 gives for url, unchanged.
        /// </summary>
        public string GetHttp(string url)
        {
            string bt = pub.GetHttpWebRequestutf8(url);
            return bt;
        }
        /// <summary>
        /// Cuts the text between the first "&lt;title&gt;" and the following "&lt;/title&gt;";
        /// "&lt;head&gt;&lt;title&gt;Shoes&lt;/title&gt;" gives "Shoes". With no "&lt;title&gt;",
        /// tiqu keeps the text from its start, so the result is everything before the first
        /// "&lt;/title&gt;", or the whole page if that is missing too.
        /// </summary>
        public string http_title(string chtext)
        {
            string newtext = tiqu(chtext, "<title>{tld}", "</title>");
            return newtext;
        }
        /// <summary>
        /// Reads the string value of the key "partNumber" from raw text and returns null unless the
        /// value is 6 to 49 characters long.
        /// </summary>
        public string fcpartNumber(string chtext)
        {
            // 14 is the length of the searched key with its quotes and colon, so ttst points at
            // the value's first character; a missing key gives IndexOf -1 and ttst 13.
            int ttst = chtext.IndexOf("\"partNumber\":\"") + 14;
            int sbt = chtext.Length;
            int yyt = sbt - ttst;
            // Cuts only when the key sits past index 0 (ttst above 14). A key at the very start,
            // or a missing one, leaves the text whole, and the value search below then runs from
            // the first character.
            if (ttst > 14) { chtext = chtext.Substring(ttst, yyt); }
            // These three steps drop up to two leading double quotes: the "{s}" prefix makes
            // Replace act only at the start, and the last step deletes every "{s}", including any
            // already in the text.
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}", "");
            ttst = 0;
            sbt = chtext.IndexOf("\"");
            // The value ends at the next double quote. Example: in
            // '{"partNumber":"AB123456","x":1}' the key is at 1, the cut text starts 'AB123456"',
            // the quote is at 8, so "AB123456" is returned.
            if (sbt - ttst > 5 && sbt - ttst < 50) { return chtext.Substring(ttst, sbt); }
            else { return null; }
        }
        /// <summary>
        /// Uses the fcpartNumber scheme for "storeId", whose key text is 11 characters. The cut
        /// needs the key past index 2, and values of 2 to 49 characters are returned. Example:
        /// '{"a":1,"storeId":"15040"}' has the key at 7 and yields "15040".
        /// </summary>
        public string fcstoreId(string chtext)
        {
            //"storeId":"15040",
            string newtext = chtext;
            int ttst = newtext.IndexOf("\"storeId\":\"") + 11;
            int sbt = newtext.Length;
            int yyt = sbt - ttst;
            if (ttst > 13) { newtext = newtext.Substring(ttst, yyt); }
            newtext = ("{s}" + newtext).Replace("{s}\"", "");
            newtext = ("{s}" + newtext).Replace("{s}\"", "");
            newtext = ("{s}" + newtext).Replace("{s}", "");
            ttst = 0;
            sbt = newtext.IndexOf("\"");
            if (sbt - ttst > 1 && sbt - ttst < 50) { newtext = newtext.Substring(ttst, sbt); }
            else { newtext = null; }
            return newtext;
        }
        /// <summary>
        /// Uses the same scheme for "catalogId": the key text is 13 characters, the cut needs the
        /// key past index 0, and a value of 2 to 49 characters is returned, otherwise null.
        /// </summary>
        public string fccatalogId(string chtext)
        {
            string newtext = chtext;
            int ttst = newtext.IndexOf("\"catalogId\":\"") + 13;
            int sbt = newtext.Length;
            int yyt = sbt - ttst;
            if (ttst > 13) { newtext = newtext.Substring(ttst, yyt); }
            newtext = ("{s}" + newtext).Replace("{s}\"", "");
            newtext = ("{s}" + newtext).Replace("{s}\"", "");
            newtext = ("{s}" + newtext).Replace("{s}", "");
            ttst = 0;
            sbt = newtext.IndexOf("\"");
            if (sbt - ttst > 1 && sbt - ttst < 50) { newtext = newtext.Substring(ttst, sbt); }
            else { newtext = null; }
            return newtext;
        }
        /// <summary>
        /// Reads the "productPrice" string value. It cuts whenever the key is found at all (ttst
        /// above 15 means index 0 or more) and strips no quotes. A missing key leaves the text
        /// whole, so the text before its first double quote is returned when that is 2 to 49
        /// characters long.
        /// </summary>
        public string fcproductPrice(string chtext)
        {
            int ttst = chtext.IndexOf("\"productPrice\":\"") + 16;
            int sbt = chtext.Length;
            int yyt = sbt - ttst;
            if (ttst > 15) { chtext = chtext.Substring(ttst, yyt); }
            ttst = 0;
            sbt = chtext.IndexOf("\"");
            if (sbt - ttst > 1 && sbt - ttst < 50) { return chtext.Substring(ttst, sbt); }
            else { return null; }
        }
        /// <summary>
        /// Uses the same scheme for "vendorCode" (14-character key text). The cut happens whenever
        /// the key is found, even at index 0, and values of 2 to 49 characters are returned,
        /// otherwise null.
        /// </summary>
        public string fcvendorCode(string chtext)
        {
            string newtext = chtext;
            int ttst = newtext.IndexOf("\"vendorCode\":\"") + 14;
            int sbt = newtext.Length;
            int yyt = sbt - ttst;
            if (ttst > 13) { newtext = newtext.Substring(ttst, yyt); }
            newtext = ("{s}" + newtext).Replace("{s}\"", "");
            newtext = ("{s}" + newtext).Replace("{s}\"", "");
            newtext = ("{s}" + newtext).Replace("{s}", "");
            ttst = 0;
            sbt = newtext.IndexOf("\"");
            if (sbt - ttst > 1 && sbt - ttst < 50) { newtext = newtext.Substring(ttst, sbt); }
            else { newtext = null; }
            return newtext;
        }
        /// <summary>
        /// Reads the price that follows "'vipshop_price' : '" up to the next "',". For example,
        /// "... 'vipshop_price' : '199', ..." gives "199".
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            //http://m.vip.com/beauty-detail-0-230273793.html
            //http://www.vip.com/detail-5733558120-2530916.html
            string newtext = null;
            if (chtext.IndexOf("http://m.vip.com/beauty-detail-0-") > 0)
            {
                newtext = tiqu(chtext, "'vipshop_price' : '{tld}", "',{tld}");
            }
            else
            {
                newtext = tiqu(chtext, "'vipshop_price' : '{tld}", "',{tld}");
            }
            // A result over 15 characters, such as the long prefix tiqu leaves when the marker is
            // missing, sends the lookup to the element after "sp-price\">" instead.
            if (newtext.Length > 15)
            {
                // Appending the marker once guarantees that index 1 exists; with no "sp-price\">"
                // in the page that element is "", so the price comes back empty rather than
                // throwing.
                newtext = System.Text.RegularExpressions.Regex.Split(chtext + "sp-price\">", "sp-price\">", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[1];
                // The empty start marker keeps the text from its start; the end cuts apply in turn
                // at "<!", "</span>" and "<", each only when found past index 0. "129</span> ..."
                // gives "129".
                newtext = tiqu(newtext, "", "<!{tld}</span>{tld}<");
            }
            return newtext;
        }
        public string Save_filename(string title_html, string Zdy_title)//保存路径
        {
            // Starts at 10001 so that dropping the first digit yields the zero-padded numbers
            // 0001, 0002 and so on; it advances only for non-empty lines.
            int txbh = 10001;
            string BZiget_neirong = Zdy_title;
            string savetext = "";
            string filename = "";
            string fileend = "jpg";
            if (title_html == "" || title_html == null) { return ""; }
            string[] e = System.Text.RegularExpressions.Regex.Split(title_html, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < e.Length; i++)
            {
                //字段定义
                string[] url1 = System.Text.RegularExpressions.Regex.Split(e[i] + ",spt", ",spt", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The appended ",spt" makes index 1 always exist. It holds the text between the
                // first and second ",spt", which is the whole tag when the line has one marker and
                // "" when it has none.
                Zdy_title = BZiget_neirong + "_" + url1[1];
                e[i] = url1[0];
                if (e[i] != "")
                {
                    // The extension comes from the first file name jpgtofilename finds; URLs
                    // shorter than 20 characters give no file name, so the extension is empty.
                    fileend = jpgtofilename(e[i]) + System.Environment.NewLine;
                    fileend = fileend.Substring(0, fileend.IndexOf(System.Environment.NewLine));
                    // Keeps the text after up to three dots, one at a time: "abc.jpg" and
                    // "a.b.c.jpg" both give "jpg", while a name with no dot is used whole.
                    if (fileend.IndexOf(".") >= 0)
                    {
                        fileend = fileend.Substring(fileend.IndexOf(".") + 1, fileend.Length - fileend.IndexOf(".") - 1);
                        if (fileend.IndexOf(".") >= 0) { fileend = fileend.Substring(fileend.IndexOf(".") + 1, fileend.Length - fileend.IndexOf(".") - 1); }
                        if (fileend.IndexOf(".") >= 0) { fileend = fileend.Substring(fileend.IndexOf(".") + 1, fileend.Length - fileend.IndexOf(".") - 1); }
                    }
                    filename = Zdy_title + txbh.ToString().Substring(1, txbh.ToString().Length - 1) + "." + fileend;//配置文件名

                    if (savetext == "") { savetext = filename + System.Environment.NewLine; }
                    else { savetext = savetext + filename + System.Environment.NewLine; }
                    txbh = txbh + 1;
                }
            }
            // Collapses doubled newlines and trims up to two newlines from each end; appending and
            // removing "{end}" or "{str}" ties each Replace to the tail or the head of the text.
            savetext = savetext.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            savetext = savetext.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            savetext = (savetext + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            savetext = (savetext + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            savetext = (savetext + "{end}").Replace("{end}", "");
            savetext = ("{str}" + savetext).Replace("{str}" + System.Environment.NewLine, "{str}");
            savetext = ("{str}" + savetext).Replace("{str}" + System.Environment.NewLine, "{str}");
            savetext = savetext.Replace("{str}", "");
            return savetext;
        }
        public string tiqu_fc(string shtml, string bfji, string btji)
        {
            A0Fc ss = new A0Fc();
            return ss.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// Cuts a substring with marker lists split on "{tld}". Each non-empty start marker, in
        /// order, moves the text to just after its first occurrence; each non-empty end marker then
        /// cuts the text before its first occurrence. A failed search leaves the text wider instead
        /// of failing. Example: tiqu("&lt;title&gt;Shop&lt;/title&gt;", "&lt;title&gt;{tld}",
        /// "&lt;/title&gt;") gives "Shop".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)//{tld}
        {
            int ccc, begin, end, lth;
            string[] k = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < k.Length; i++)
            {
                if (k[i] != "")
                {
                    lth = k[i].Length;
                    begin = shtml.IndexOf(k[i]);
                    // A missing start marker leaves the text uncut, so the next marker is searched
                    // in the same text.
                    if (begin < 0) { begin = 0; }
                    else if (begin == 0) { begin = begin + lth; }
                    else { begin = begin + lth; };
                    // When the marker ends exactly at the end of the text the length test fails
                    // and nothing is cut, so the marker itself stays in the result.
                    int shtml_fdlth = shtml.Length;
                    if (shtml_fdlth - begin > 0)
                    { shtml = shtml.Substring(begin, shtml_fdlth - begin); }
                }
            }
            string[] j = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < j.Length; i++)
            {
                if (j[i] != "")
                {
                    ccc = 0;
                    end = shtml.IndexOf(j[i]);
                    // End markers apply one after another to the shrinking text. One that is
                    // missing or sits at index 0 is skipped, so a list of end markers also works
                    // as a chain of fallbacks.
                    if (end - ccc > 0)
                    { shtml = shtml.Substring(ccc, end - ccc); }

                }
            }
            return shtml;
        }
        public void swte(string shtml, string name)
        {
        }
        /// <summary>
        /// Returns the element of dyx at the position where ysz first holds ppz, with both lists
        /// split by fgf, or "" when ppz is absent. fgf is a regular expression, so "|" or "." act
        /// as regex syntax. Example: "1,2,3", "red,blue,green", "2", "," gives "blue".
        /// </summary>
        public string pipeiwz(string ysz, string dyx, string ppz, string fgf)
        {
            string[] k = System.Text.RegularExpressions.Regex.Split(ysz, fgf, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] n = System.Text.RegularExpressions.Regex.Split(dyx, fgf, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string jguo = "";
            for (int i = 0; i < k.Length; i++)//skuids与颜色尺寸位置匹配
            {
                if (k[i] == ppz) { jguo = n[i]; break; }
            }
            return jguo;
        }
        /// <summary>
        /// Builds three comma lists from a desktop page's colour block: SKU ids, colour names, and
        /// the first number of each entry's "/detail-X-Y.html" link. A link "/detail-123-456.html"
        /// gives SKU "456" and "123". The lists are kept in the same order, so one index means one
        /// entry. The result is split on "{p}" into three strings; empty HTML returns null.
        /// </summary>
        public string[] itemhj(string shtml, string indexSkuId)
        {
            string[] jgStr = null;
            string spSkuId = "";//颜色价格ＳＫＵＩＤ
            string spColorSize = "";//颜色　
            string spskuId2 = "";//其他ＳＫＵＩＤ
            A0daohang rr = new A0daohang();
            if (shtml.Length <= 0) { return jgStr; }
            // The text between the colour-list and size-table markers is split at each "</li>",
            // one piece per entry.
            string[] b = System.Text.RegularExpressions.Regex.Split(tiqu(shtml, "i-color clearfix{tld}color-name", "J-check-sizetable{tld}J-sizeArea-wrap{tld}</ul>"), "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (int i = 0; i < b.Length; i++)
            {
                string Colorr = "";
                string yanss = "";
                Colorr = tiqu(b[i], "color-list-item{tld}title=\"", "data-original{tld}\"");
                string chimass = tiqu(b[i], "color-list-item{tld}<li {tld}href=\"/detail-", "data-original{tld}title");
                chimass = tiqu(chimass, "-{tld} ", ".html");
                yanss = tiqu(b[i], "color-list-item{tld}<li {tld}href=\"/detail-", "data-original{tld}title{tld}-" + chimass + ".html");
                // An entry with no title uses its SKU id as its name; a name over 10000
                // characters, as left by a missed marker, is blanked.
                if (Colorr == "" || Colorr == null) { Colorr = chimass; }
                if (Colorr.Length > 10000) { Colorr = ""; }
                if (chimass != null)
                {
                    // With five leading commas any hit lands at index 5 or later, so an id passes
                    // only when IndexOf finds nothing (-1), which keeps each SKU id once.
                    if ((",,,,," + spSkuId + ",,").IndexOf(chimass + ",") < 3)
                    {
                        // The SKU equal to indexSkuId is prepended to all three lists and every
                        // other one is appended, which keeps them aligned and puts the page's own
                        // SKU at index 0, the only index nr processes.
                        if (indexSkuId == chimass)
                        {
                            spColorSize = rr.qutouwei(Colorr + "," + spColorSize, ",", ",");
                            spSkuId = rr.qutouwei(chimass + "," + spSkuId, ",", ",");
                            spskuId2 = rr.qutouwei(yanss + "," + spskuId2, ",", ",");
                        }
                        else
                        {
                            spColorSize = rr.qutouwei(spColorSize + "," + Colorr, ",", ",");
                            spSkuId = rr.qutouwei(spSkuId + "," + chimass, ",", ",");
                            spskuId2 = rr.qutouwei(spskuId2 + "," + yanss, ",", ",");
                        }
                    }
                }
            }
            spSkuId = rr.qutouwei(spSkuId, " ", " ");
            spColorSize = rr.qutouwei(spColorSize, " ", " ");
            spSkuId = rr.qutouwei(spSkuId, System.Environment.NewLine, System.Environment.NewLine);
            spColorSize = rr.qutouwei(spColorSize, System.Environment.NewLine, System.Environment.NewLine);
            spSkuId = rr.qutouwei(spSkuId, ",", ",");
            spColorSize = rr.qutouwei(spColorSize, ",", ",");

            // With no SKU found, or markup (">") leaking into the id list, all three lists fall
            // back to the page's own id alone.
            if (spSkuId == "" || spSkuId == null || (spSkuId + "fff").IndexOf(">") > 0) { spSkuId = indexSkuId; spColorSize = indexSkuId; spskuId2 = indexSkuId; }
            jgStr = System.Text.RegularExpressions.Regex.Split(spSkuId + "{p}" + spColorSize + "{p}" + spskuId2, "{p}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return jgStr;
        }
        /// <summary>
        /// Returns the first video link ending in "v.f30.mp4", or "" when that text is absent or
        /// only at index 0. The page is cut at that text, the suffix is re-added, and the result is
        /// passed to tiqu_fc with start markers ending in 'src="' and no end marker.
        /// </summary>
        private string shipin_link(string shtml, string url)
        {
            A0daohang rr = new A0daohang();
            string shipin_link = "";
            //视频
            if (shtml.IndexOf("v.f30.mp4") > 0)
            {
                shipin_link = System.Text.RegularExpressions.Regex.Split(shtml + ",", "v.f30.mp4", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
                shipin_link = shipin_link + "v.f30.mp4";
                shipin_link = tiqu_fc(shipin_link, "</em>{tld}</div>{tld}</span>{tld}>{tld}src=\"", "");
            }
            return shipin_link;
        }

        /// <summary>
        /// Runs the whole extraction for one page and reports whether any http URL came out. It
        /// sets pub.path_df, pub.fie_ddr and pub.fie_name as side effects, nulling the last two
        /// first, so a return before the lists are built leaves them null.
        /// </summary>
        public bool nr(string shtml, string url)
        {
            // Removes the blank placeholder address and fixed fragments from image names, and
            // turns JSON-escaped "\/" into "/", so the URL regex in jpg_to_url sees plain links.
            shtml = shtml.Replace("http://s2.vipstatic.com/img/share/blank.png", "");
            shtml = shtml.Replace("_t_420x531_90", "");
            shtml = shtml.Replace("_t_95x120_90.", ".");
            shtml = shtml.Replace("_t_54x69_100.", ".");
            shtml = shtml.Replace("_54x69_100.", ".");
            shtml = shtml.Replace("_95x120_90.", ".");
            shtml = shtml.Replace("_420x531_90", "");
            shtml = shtml.Replace("\\/", "/");
            bool display = true;
            pub.fie_ddr = null;
            pub.fie_name = null;
            string[] Sp = null;
            A0daohang bw = new A0daohang();

            // Pages that mention the mobile beauty-detail address have no colour list; the id plus
            // ",," splits into [id, "", ""], giving the three entries the code below indexes.
            if (shtml.IndexOf("http://m.vip.com/beauty-detail-0-") > 0)
            {
                Sp = System.Text.RegularExpressions.Regex.Split(get_itemid(url) + ",,", ",", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            else
            {
                Sp = itemhj(shtml, get_itemid(url));
            }
            if (Sp == null) { return false; }
            string[] spSkuId = System.Text.RegularExpressions.Regex.Split(Sp[0], ",", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // A single SKU blanks the colour list, so its file names carry no colour tag.
            if (spSkuId.Length == 1) { Sp[1] = ""; }
            string[] spColorSize = System.Text.RegularExpressions.Regex.Split(Sp[1], ",", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] spskuId2 = System.Text.RegularExpressions.Regex.Split(Sp[2], ",", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string sts = null;
            string sts1 = null;
            string Tt全部 = null;
            // The video link gets its own file name, with the tag prefix "B_0", before the image
            // groups are built.
            string shipin_url = shipin_link(shtml, url);
            string Save_filename1 = Save_filename(shipin_url, "B_0" + usr.half_filename("展示") + "Vedio");
            string shtmltitle = bw.http_title(shtml, url + "&lk={ml}");
            string url0 = url + "&lk={ml}";

            // Unless the URL already has the "&ttii={ti}" tag, the page title is appended in that
            // form before load_path receives it; its result is stored in pub.path_df.
            if ((url.IndexOf("&ttii={ti}") < 0))
            {
                url0 = url + "?&lk={ml}&ttii={ti}" + shtmltitle + "&end=0";
            }
            pub.path_df = bw.load_path(loadfile.tulaodiset("0", "", ""), url0);//加载保存路径

            string headstr;
            string zhanshi;
            string miaoshu;

            // The loop stops after index 0, so only the first SKU, which itemhj places first when
            // it matches the URL's id, gets images.
            for (int i = 0; i < spSkuId.Length; i++)
            {
                if ((i >= 1))
                {
                    break;
                }
                string pxh_jl = i.ToString();
                string shtml1 = shtml;
                // Index 0 becomes the prefix "00", and a single SKU or a mobile page empties it.
                // Two SKUs and colour "Red" give the tag "00_Red"; one SKU gives "_".
                if ((pxh_jl.Length == 1))
                {
                    pxh_jl = "0" + pxh_jl;
                }
                if ((spSkuId.Length == 1))
                {
                    pxh_jl = "";
                }
                if ((shtml.IndexOf("http://m.vip.com/beauty-detail-0-") > 0))
                {
                    shtml1 = shtml;
                    pxh_jl = "";
                    spColorSize[i] = "";
                }
                else
                {
                    // On desktop pages this copy, shtml1, has its lazy-load placeholders removed
                    // and data-original turned into src, so image addresses sit in ordinary src
                    // attributes.
                    shtml1 = shtml1 + "f";
                    shtml1 = shtml1.Replace("src=\"//s2.vipstatic.com/img/te/blank.png\"", " ");
                    shtml1 = shtml1.Replace("src=\"http://s2.vipstatic.com/img/te/blank.png\"", " ");
                    shtml1 = shtml1.Replace("data-original=\"", "src=\"");
                }
                shtml = shtml.Replace("http://s2.vipstatic.com/img/share/blank.png", "");
                shtml = shtml.Replace("_t_420x531_90", "");
                shtml = shtml.Replace("_t_95x120_90.", ".");
                shtml = shtml.Replace("_t_54x69_100.", ".");
                shtml = shtml.Replace("_54x69_100.", ".");
                shtml = shtml.Replace("_95x120_90.", ".");
                shtml = shtml.Replace("_420x531_90", "");
                shtml = shtml.Replace("_420x531_90", "");
                shtml = shtml.Replace(" src=\"//s2.vipstatic.com/img/te/loading_b.gif\"", "");
                // The colour name, stripped of characters illegal in file names, tags display and
                // description images; over 200 characters it falls back to the SKU id.
                string yss = yschoose(spSkuId, spColorSize, spSkuId[i]);
                if ((yss.Length > 200))
                {
                    yss = spSkuId[i];
                }
                // Main images come from the SKU's own anchor inside the colour block and are
                // tagged "prefix_colour".
                string shtmlhj = A_zhutu(shtml1, spSkuId[i]);
                string jgggg = jpg_to_url(shtmlhj, "", pxh_jl + "_" + spColorSize[i]);
                if ((jgggg != "" && jgggg != null))
                {
                    if ((sts == null))
                    {
                        sts = jgggg;
                    }
                    else
                    {
                        sts = sts + System.Environment.NewLine + jgggg;
                    }
                }
                string zh2 = "";
                string yxyz = "";
                if (((shtml.IndexOf("http://m.vip.com/beauty-detail-0-") <= 0)))
                {
                    // Display images are cut from shtml1 on desktop pages only and go into sts1
                    // together with the description images.
                    zh2 = B_zhanshi(shtml1, "http://www.vip.com/detail-" + spskuId2[i] + "-" + spSkuId[i] + ".html");
                    yxyz = jpg_to_url(zh2, "", pxh_jl + "_" + yss);
                }
                if ((yxyz != "" && yxyz != null))
                {
                    if ((sts1 == null))
                    {
                        sts1 = yxyz;
                    }
                    else
                    {
                        sts1 = sts1 + System.Environment.NewLine + yxyz;
                    }
                }
                string shtmlmiaoshu = "";
                string shtmlmiaoshu_jg = "";
                // Pages with a "商品展示" section take their description images from it; other pages
                // fall back to the tab sections read by mubanb1.
                if ((shtml.IndexOf("商品展示") > 0))
                {
                    shtmlmiaoshu = tiqu(shtml1, "<!---------------------- 标记线，使用商品库模版 ----------------------->{tld}", "<!-- 商品展示 end -->");
                    shtmlmiaoshu = tiqu(shtml1, "<!-- 商品展示 -->{tld}>商品展示<", "<!-- 商品展示 end -->{tld}<!-- 商品展示 end -->{tld}>商品评价<");
                    shtmlmiaoshu = C_miaoshu(shtmlmiaoshu, url);
                    shtmlmiaoshu_jg = jpg_to_url(shtmlmiaoshu, "", pxh_jl + "_" + yss);
                }
                else
                {
                    shtmlmiaoshu_jg = mubanb1(shtml1, url, pxh_jl, spColorSize[i], shtmlmiaoshu, shtmlmiaoshu_jg);
                }
                shtmlmiaoshu_jg = Fuc.qu_tou_wei(shtmlmiaoshu_jg, System.Environment.NewLine);
                if ((shtmlmiaoshu_jg != "" && shtmlmiaoshu_jg != null))
                {
                    if ((sts1 == null))
                    {
                        sts1 = shtmlmiaoshu_jg;
                    }
                    else
                    {
                        sts1 = sts1 + System.Environment.NewLine + shtmlmiaoshu_jg;
                    }
                }
            }

            // Repeats are removed before naming. Save_filename must run before quweiba because the
            // names are built from the ",spt" tags that quweiba strips.
            sts = quchongfu(sts);
            sts1 = quchongfu(sts1);
            Tt全部 = quchongfu(Tt全部);
            headstr = Save_filename(sts, "A" + usr.half_filename("产品"));
            zhanshi = Save_filename(sts1, "B" + usr.half_filename("展示"));
            miaoshu = Save_filename(Tt全部, "C" + usr.half_filename("描述"));

            sts = quweiba(sts);
            sts1 = quweiba(sts1);
            Tt全部 = quweiba(Tt全部);
            string Tt全部1 = "";
            string filename全部 = "";
            try
            {
                if (System.Text.RegularExpressions.Regex.Split(sts, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase) != System.Text.RegularExpressions.Regex.Split(sts, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) { headstr = Save_filename(sts, "A" + usr.half_filename("产品")); }
            }
            catch
            {
            }
            Tt全部1 = "";
            // usr.pic_bool selects which groups go out (A, B, C and S). Each chosen group adds its
            // URL lines to one list and its name lines to the other, in the same group order, so
            // pub.fie_ddr and pub.fie_name are built side by side.
            if (usr.pic_bool("A")) { Tt全部1 = sts; filename全部 = headstr; }
            if (usr.pic_bool("B")) { Tt全部1 = Tt全部1 + System.Environment.NewLine + sts1; filename全部 = filename全部 + System.Environment.NewLine + zhanshi; }
            if (usr.pic_bool("C")) { Tt全部1 = Tt全部1 + System.Environment.NewLine + Tt全部; filename全部 = filename全部 + System.Environment.NewLine + miaoshu; }
            if (usr.pic_bool("S")) { Tt全部1 = Tt全部1 + System.Environment.NewLine + shipin_url + System.Environment.NewLine; filename全部 = filename全部 + System.Environment.NewLine + Save_filename1 + System.Environment.NewLine; }
            Tt全部1 = Fuc.qu_tou_wei(Tt全部1, System.Environment.NewLine);
            filename全部 = Fuc.qu_tou_wei(filename全部, System.Environment.NewLine);
            try
            {
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(Tt全部1, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(filename全部, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if ((pub.fie_ddr.Length >= 1))
                {
                    display = true;
                }
            }
            catch
            {
                display = false;
                return false;
            }
            // The "1" prefix moves any "http" to index 1 or later; with none the result is false,
            // although the pub lists were already set.
            if ((("1" + Tt全部1).IndexOf("http") < 1))
            {
                return false;
            }
            return display;
        }
        /// <summary>
        /// Collects image URLs from each tab section present and tags their lines k_str + "_" +
        /// label. For example, k_str "00" and the first tab give "00__0参数". The data-scroll
        /// attributes are removed first, so each tab id is found only where it appears otherwise.
        /// </summary>
        public string mubanb1(string shtml, string url, string k_str, string yss, string C_shtml_temp, string C_shtml_link)
        {
            shtml = shtml.Replace("data-scroll=\"bt_con_tab_0\"", "");
            shtml = shtml.Replace("data-scroll=\"bt_con_tab_1\"", "");
            shtml = shtml.Replace("data-scroll=\"bt_con_tab_2\"", "");
            shtml = shtml.Replace("data-scroll=\"bt_con_tab_3\"", "");
            shtml = shtml.Replace("data-scroll=\"bt_con_tab_4\"", "");
            string shtml1;
            string jggg = "";
            shtml1 = shtml;
            if (shtml.IndexOf("bt_con_tab_0") > 0)
            {
                yss = "_0参数";
                C_shtml_temp = tiqu(shtml1, "bt_con_tab_0{tld}", "bt_con_tab_2{tld}bt_con_tab_1");
                jggg = jggg + System.Environment.NewLine + jpg_to_url(C_shtml_temp, "", k_str + "_" + yss);
            }
            if (shtml.IndexOf("bt_con_tab_1") > 0)
            {
                yss = "_1详情";
                C_shtml_temp = tiqu(shtml1, "bt_con_tab_1{tld}", "bt_con_tab_3{tld}bt_con_tab_2");
                jggg = jggg + System.Environment.NewLine + jpg_to_url(C_shtml_temp, "", k_str + "_" + yss);
            }
            if (shtml.IndexOf("bt_con_tab_2") > 0)
            {
                yss = "_2口碑";
                C_shtml_temp = tiqu(shtml1, "bt_con_tab_2{tld}", "bt_con_title4{tld}<h2");
            }
            if (shtml.IndexOf("bt_con_tab_3") > 0)
            {
                yss = "_3品牌";
                C_shtml_temp = tiqu(shtml1, "bt_con_tab_3{tld}", "bt_con_title4{tld}");
                jggg = jggg + System.Environment.NewLine + jpg_to_url(C_shtml_temp, "", k_str + "_" + yss);
            }
            // Each section adds a newline before its lines, so a non-empty result starts with one.
            return jggg;
        }
        // 函数：去重复
        public string quchongfu(string newtext)
        {
            if ((newtext == "" || newtext == null))
            {
                return null;
            }
            string[] shtml1 = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string Tt全部1 = null;
            for (int sbh = 0; sbh < shtml1.Length; sbh++)
            {
                if (((shtml1[sbh] ?? "") != ""))
                {
                    string[] url1 = System.Text.RegularExpressions.Regex.Split(shtml1[sbh] + ",spt", ",spt", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    string jsq1 = url1[0];
                    string jsq2 = url1[0];
                    // URLs of 13 characters or fewer are compared whole; longer ones skip their
                    // first 14 characters.
                    if ((jsq1.Length > 13))
                    {
                        jsq2 = jsq1.Substring(14, jsq1.Length - 14);
                    }
                    if ((jsq1 != ""))
                    {
                        if ((Tt全部1 == null))
                        {
                            Tt全部1 = shtml1[sbh];
                        }
                        else
                        {
                            if (("1" + Tt全部1).IndexOf(jsq2) < 0)
                            {
                                Tt全部1 = Tt全部1 + System.Environment.NewLine + shtml1[sbh];
                            }
                        }
                    }
                }
            }
            return Tt全部1;
        }
        // 函数：去尾巴
        public string quweiba(string newtext)
        {
            // Returns the lines with everything from the first ",spt" removed and drops lines left
            // empty. Empty or null input gives "", but input made only of empty lines gives null.
            if ((newtext == null || newtext == ""))
            {
                return "";
            }
            string[] shtml1 = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase); ;
            string Tt全部1 = null;
            for (int sbh = 0; sbh < shtml1.Length; sbh++)
            {
                string[] url1 = System.Text.RegularExpressions.Regex.Split(shtml1[sbh] + ",spt", ",spt", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string jsq1 = url1[0];
                if ((jsq1 != ""))
                {
                    if ((Tt全部1 == null))
                    {
                        Tt全部1 = jsq1;
                    }
                    else
                    {
                        Tt全部1 = Tt全部1 + System.Environment.NewLine + jsq1;
                    }
                }
            }
            return Tt全部1;
        }
        /// <summary>
        /// Returns "" unless the HTML holds one of the two image-host markers past index 0.
        /// Otherwise it returns the whole HTML followed by the matching &lt;ul&gt; blocks, or only
        /// those blocks when the HTML has neither "jpg" nor "cdn.com/imgextra".
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string RTTT = "";
            string ailibaba_html1 = ailibaba_html;

            if ((ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0))
            {
                RTTT = "";
                ailibaba_html1 = "";
            }
            if ((ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0))
            {
                // Each match runs from a "<ul" to the nearest "</ul>". Matches are kept only when
                // they mention the item id, "c.aliimg.com" and "jpg".
                string Regex1 = "<ul[\\s\\S]*?</ul>";
                System.Text.RegularExpressions.MatchCollection collMatch = System.Text.RegularExpressions.Regex.Matches(ailibaba_html, Regex1, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if ((collMatch.Count > 0))
                {
                    for (int sbh = 0; sbh < collMatch.Count; sbh++)
                    {
                        if ((collMatch[sbh].Value.IndexOf(get_itemid(url)) > 0 && collMatch[sbh].Value.IndexOf("c.aliimg.com") > 0 && collMatch[sbh].Value.IndexOf("jpg") > 0))
                        {
                            ailibaba_html1 = ailibaba_html1 + collMatch[sbh]?.ToString();
                        }
                    }
                }
                RTTT = ailibaba_html1 + RTTT;
            }
            return RTTT;
        }

        // 函数：B_展示图取源码
        public string B_zhanshi(string shtml, string url)
        {
            string RTTT = "";
            string shtml1 = shtml;
            // Cuts the display-image area only when the page contains the checked host text past
            // index 0; other pages give "". Mobile beauty pages start from the first tab and
            // desktop pages from the review marker. Both end before the product-info comment or
            // the lower slider, and two fixed fragments are then removed from .jpg names.
            if ((shtml.IndexOf(".vip.com") > 0))
            {
                if ((shtml.IndexOf("http://m.vip.com/beauty-detail-0-") > 0))
                {
                    RTTT = tiqu(shtml1, "bt_con_tab_0{tld}btn-waitlist{tld}J-sImgSlide-wrap", "<!-- 产品信息模块 -->{tld}pic-slider-down");
                }
                else
                {
                    RTTT = tiqu(shtml1, "J-mer-ImgReview{tld}btn-waitlist{tld}J-sImgSlide-wrap", "<!-- 产品信息模块 -->{tld}pic-slider-down");
                }
            }
            RTTT = RTTT.Replace("_64x64_90.jpg", ".jpg");
            RTTT = RTTT.Replace("_420x420_90.jpg", ".jpg");
            return RTTT;
        }
        // 函数：A_主图取源码
        public string A_zhutu(string shtml, string kuid)
        {
            string RTTT = "";
            shtml = shtml.Replace(" src=\"//s2.vipstatic.com/img/te/loading_b.gif\"", "");
            string shtml1 = shtml;
            // Mobile beauty pages give the info box. Desktop pages give the text after "kuid.html"
            // up to "</a>" inside the colour block, which is that SKU's own anchor.
            if (shtml.IndexOf("http://m.vip.com/beauty-detail-0-") > 0)
            {
                RTTT = tiqu(shtml, "bt_infos_box clearfix{tld}bt_infos_l", "bt_infos_r fr{tld}");
            }
            else
            {
                shtml1 = tiqu(shtml, "i-color clearfix{tld}color-name", "J-check-sizetable{tld}J-sizeArea-wrap{tld}</ul>");
                RTTT = tiqu(shtml1, kuid + ".html{tld}", "</a>{tld}");

                RTTT = RTTT.Replace(" src=\"//s2.vipstatic.com/img/te/loading_b.gif\"", "");
                RTTT = RTTT.Replace("data-original=\"", "src=\"");
                RTTT = RTTT.Replace("-1_2.jpg", "-1.jpg");
                // When kuid.html is missing, tiqu leaves most of the colour block, so text over
                // 2000 characters counts as no match and is blanked.
                if (RTTT.Length > 2000) { RTTT = ""; }
            }
            return RTTT;
        }
        // 函数：C_描述取源码          
        public string C_miaoshu(string shtml, string url)
        {
            string C_shtml_temp = shtml;
            // Input under 4 characters gives "". Otherwise blank placeholders are removed and
            // data-original becomes src, so lazy-loaded images read as ordinary src links.
            if ((shtml.Length < 4))
            {
                return "";
            }
            C_shtml_temp = C_shtml_temp.Replace("  src=\"http://s2.vipstatic.com/img/te/blank.png\" ", " ");
            C_shtml_temp = C_shtml_temp.Replace(" src=\"http://s2.vipstatic.com/img/te/blank.png\" ", " ");
            C_shtml_temp = C_shtml_temp.Replace("data-original=\"", "src=\"");
            return C_shtml_temp;
        }
        public string zhuanma(string newtext)
        {
            newtext = newtext.Replace("\\u003e", ">");
            newtext = newtext.Replace("\\u003c", "<");
            newtext = newtext.Replace("\\u003d", "=");
            return newtext;
        }
        //函数：cheackneirong
		public string cheackneirong(string newtext,string url)
		{
		// Removes links to other items: each <a> element that has "product" past index 0 and an
		// absolute http href is deleted unless it names this page's id through "?id=", "&id=" or
		// "id.html", or is an in-page "#" link.
		newtext=newtext.Replace("src2=","src=");
		string bb="<a\\s*[^>]*>([\\s\\S]+?)</a>";
		string cc=get_itemid(url);
		// NUL, CR and LF become two spaces and every backslash is dropped, so the anchor regex
		// works on a single line.
		newtext=newtext.Replace("\0","  "); 	newtext=newtext.Replace("\r","  "); newtext=newtext.Replace("\n","  "); newtext=newtext.Replace("\\","");
		if (newtext.IndexOf("howdesc")>0)
		{
		newtext=newtext.Replace("data-lazyload=","src=");
		}
		// The pattern in bb is read here once, so reusing bb for each anchor inside the loop does
		// not change the matches.
		System.Text.RegularExpressions.MatchCollection donetext=System.Text.RegularExpressions.Regex.Matches(newtext,bb,System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		for(int i=0;i< donetext.Count;i++)
		{
		// Filtering is skipped when the URL gives no id or an id of 80 characters or more, and
		// anchors of 23 characters or fewer are never removed.
		if(!string.IsNullOrEmpty(cc) && donetext[i].Value.Length-3>20 && cc.Length < 80)
		{
		 bb=donetext[i].Value;
			if((bb.IndexOf("product.suning.com")>0 | bb.IndexOf("product")>0) & bb.IndexOf("href=\"http")>0)
			{
			if(!(bb.IndexOf("&id="+cc+"")>0 | bb.IndexOf("?id="+cc+"")>0 | bb.IndexOf("href=\"#")>0 | bb.IndexOf(""+cc+".html")>0))
			{
			// Replace removes every identical copy of the anchor, not only this match.
			newtext=newtext.Replace(donetext[i].Value,"");
			}
			}
		}
		}
		return newtext;

		}

        public bool Validatedata(string input)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }
        /// <summary>
        /// Extracts the item id from a URL or returns null. A site detail link is first rewritten
        /// so that its first dash-separated part containing ".html" follows "?id=". Any URL then
        /// yields the text after "?id=" or "&amp;id=" up to the next "&amp;", with "#" removed.
        /// Example: a detail link ending "-111-222.html" becomes "...detail?id=222&amp;&amp;" and
        /// gives "222".
        /// </summary>
        public string get_itemid(string url)
        {
            string bb = null, yy = null;
            int hh, jj;
            if (url.IndexOf(".vip.com/detail") > 0)
            {
                // Cuts off any query part, so only the path's dashes are split.
                url = tiqu(url, "", "?{tld}&");//只取适用部分
                string[] e = System.Text.RegularExpressions.Regex.Split(url, "-", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < e.Length; i++)
                {
                    if (e[i].IndexOf(".html") > 0)
                    {
                        if (i == 1) { yy = "ok"; }
                        url = "http://www.vip.com/detail?id=" + e[i];
                        break;
                    }
                }
                if (yy != "ok") { url = url.Replace(".html", "&"); }
                url = url + "&";
            }
            // "?id=" is preferred. "&id=" is used only when "?id=" is missing or at index 0, and a
            // match at index 0 of either counts as none.
            hh = 0; hh = url.IndexOf("?id=");
            if (hh <= 0) { hh = url.IndexOf("&id="); }
            if (hh > 0)
            {
                bb = url.Substring(hh + 4, url.Length - hh - 4);
            }
            // The appended "&" guarantees a terminator. With no id, bb is just "&", which the
            // removals below turn into "" and then null.
            bb = bb + "&";
            jj = bb.IndexOf("&");
            if (jj > 1) { bb = bb.Substring(0, jj); }
            jj = bb.IndexOf("&");
            if (jj > 0) { bb = bb.Substring(0, jj - 1); }
            bb = bb.Replace("&", "");
            bb = bb.Replace("#", "");
            if (bb == "") { bb = null; }
            return bb;
        }
        //函数：基础目录
        public string base_mulu(string path_df, string url)
        {
            // Builds the folder path path_df\label_id\, collapsing doubled backslashes, and asks
            // loadfile.creat_path to create it. Any exception there is swallowed, so the path is
            // returned either way; a missing id leaves the folder name ending in "_".
            string itemid = null;
            string baselink = null;
            string base_path1 = null;
            itemid = get_itemid(url);
            baselink = get_baselink(url);

            base_path1 = path_df + "\\" + baselink + "_" + itemid + "\\";
            base_path1 = base_path1.Replace("\\\\", "\\");
            base_path1 = base_path1.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(base_path1);
            }
            catch
            {
            }
            return base_path1;
        }
        /// <summary>
        /// Returns a fixed site label when the URL contains the checked host text anywhere (index 0
        /// included), else the label "未知".
        /// </summary>
        public string get_baselink(string url)
        {
            string base_link = null;
            if (url.IndexOf(".vip.com") >= 0) { base_link = "Vip"; }
            else { base_link = "未知"; }
            return base_link;
        }
        public string jpgtofilename(string newtext)
        {
           
            if (newtext.Length < 20) { return ""; }
            string url1 = "";
            string s022 = "";
            string[] url2 = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            foreach (string k in url2)
            {
                url1 = k;
                if (url1 != "")
                {
                    string[] url = System.Text.RegularExpressions.Regex.Split(url1, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int i = 0; i < url.Length; i++)
                    {
                        if (url[i].IndexOf("?") > 0 | url[i].IndexOf("?") > 0 | i == url.Length - 1) { url1 = url[i]; break; }
                    }
                    url1 = url1.Replace("/", "?");
                    url1 = url1.Replace("(", "?");
                    url1 = url1.Replace(")", "?");
                    // A segment that is only "?" or a single bracket becomes "_.jpg", so the name
                    // is never a bare "?".
                    if (url1 == "?") { url1 = "_.jpg"; }
                    if (url1.IndexOf("?") > 0) { url1 = url1.Substring(0, url1.IndexOf("?")); }
                }
                if (url1 != "") { s022 = s022 + url1 + System.Environment.NewLine; }
            }
            return s022;
        }
        //函数：jpg_to_url
        public string jpg_to_url(string newtext, string baohan, string weiba)
        {
            // Collects image URLs into newline-separated lines, each tagged ",spt"+weiba when
            // weiba is given. A URL is the shortest run from "http" to the first quote,
            // apostrophe, caret or whitespace, kept only when it contains an image extension, is
            // not a loading placeholder, and has a file name not already collected.
            string s022 = "";
            newtext = newtext.Replace("\r", "");
            newtext = newtext.Replace("\n", "");
            A0daohang bw = new A0daohang();
            // The "1" prefix moves any "http" to index 1 or later; text without one returns "",
            // not null.
            if (("1" + newtext).IndexOf("http") < 0) { return ""; }
            string reg = "http(.*?)['\"^\\s]";
            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(newtext, reg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < mc.Count; i++)
            {
                string newtext1 = Fuc.qu_tou_wei(mc[i].Value.ToLower(), "\"");
                if (newtext1.IndexOf(".jpg") > 0 || newtext1.IndexOf(".gif") > 0 || newtext1.IndexOf(".tif") > 0 || newtext1.IndexOf(".png") > 0 || newtext1.IndexOf(".bmp") > 0 || newtext1.IndexOf(".jpeg") > 0)
                {
                    // The match includes its terminating character, so one character is cut; URLs
                    // of 5 or fewer characters are ignored.
                    int jgvn = mc[i].Value.Length; jgvn = jgvn - 1; string jgvn_str = mc[i].Value.Substring(0, jgvn);

                    // Deduplicates by file name: a URL is skipped when its file name plus newline
                    // is already found past index 0 in the list, so the same name under two paths
                    // is taken once.
                    if (jgvn > 5) { if ((jpgtofilename(jgvn_str).Length > 4 && s022.IndexOf(jpgtofilename(jgvn_str)) < 1) & jgvn_str.IndexOf("img/te/loading") < 0) { s022 = Fuc.qu_tou_wei(s022 + System.Environment.NewLine + jgvn_str, System.Environment.NewLine); } }
                }
            }
            // These replacements act on the whole joined list, not only on name endings, and the
            // final two collapse doubled dots left behind.
            s022 = s022.Replace("_1.jpg", ".jpg");
            s022 = s022.Replace("_2.jpg", ".jpg");
            s022 = s022.Replace("_58*82.", ".");
            s022 = s022.Replace("__50x50.", ".");
            s022 = s022.Replace("__60x60.", ".");
            s022 = s022.Replace("__70x70.", ".");
            s022 = s022.Replace("__80x80.", ".");
            s022 = s022.Replace("_115x115.", ".");
            s022 = s022.Replace("_60x60.", ".");
            s022 = s022.Replace("_60x60.", ".");
            s022 = s022.Replace("_400x400.", ".");
            s022 = s022.Replace("_40x40.", ".");
            s022 = s022.Replace("_800x800.", ".");
            s022 = s022.Replace("_100x100.", ".");
            s022 = s022.Replace("_120x120", ".");
            s022 = s022.Replace("_332*464",      ".");
            s022 = s022.Replace("_600x600", ".");
            s022 = s022.Replace("..", ".");
            s022 = s022.Replace("..", ".");
            // Collapses doubled newlines and trims up to two from each end, the same way
            // Save_filename does.
            if (s022 != null)
            {
                s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (s022 != null)
                {
                    s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    s022 = (s022 + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    s022 = (s022 + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    s022 = (s022 + "{end}").Replace("{end}", "");
                    s022 = ("{str}" + s022).Replace("{str}" + System.Environment.NewLine, "{str}");
                    s022 = ("{str}" + s022).Replace("{str}" + System.Environment.NewLine, "{str}");
                    s022 = s022.Replace("{str}", "");
                }
            }
            // Newlines are removed from weiba first, so the tag can never split a line.
            if (weiba != "" && weiba != null)
            {
                weiba = weiba.Replace(System.Environment.NewLine, "");
                weiba = weiba.Replace("\n", "");
                weiba = weiba.Replace("\r", "");
                s022 = s022 + ",spt" + weiba;
                s022 = s022.Replace(System.Environment.NewLine, ",spt" + weiba + System.Environment.NewLine);
                s022 = s022.Replace(",spt" + weiba + ",spt" + weiba, ",spt" + weiba);
                s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                s022 = s022.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            }
            // A result with no "/" past index 0, such as a bare tag when no URL was found, returns
            // null.
            if (s022.IndexOf("/") < 1) { s022 = null; }
            return s022;
        }
        /// <summary>
        /// Returns the colour name at the position of SkuId in spSkuId, or "" when absent.
        /// Characters that Windows forbids in file names are removed, because the result becomes
        /// part of a file name.
        /// </summary>
        public string yschoose( string[] spSkuId, string[] spColorSize, string SkuId)
        {
            string jgks = "";
            for (int i = 0; i < spSkuId.Length; i++)//skuids与颜色尺寸位置匹配
            {
                if (SkuId == spSkuId[i]) { jgks = spColorSize[i]; break; }
            }
            jgks = jgks.Replace("?", "");
            jgks = jgks.Replace(":", "");
            jgks = jgks.Replace(">", "");
            jgks = jgks.Replace("|", "");
            jgks = jgks.Replace("<", "");
            jgks = jgks.Replace("\"", "");
            jgks = jgks.Replace("\\", "");
            jgks = jgks.Replace("/", "");
            jgks = jgks.Replace("*", "");
            jgks = jgks.Replace(":", "");
            return jgks;
        }
    }
}
