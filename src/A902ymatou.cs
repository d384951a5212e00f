/*
 * Turns product-page HTML into the image URLs to download and the file names to save them under.
 * Nearly every extractor is built on tiqu, which cuts text between start and end markers joined by
 * "{tld}". nr runs the main path: B_zhanshi cuts the gallery block, jpg_to_url lists its image
 * URLs, and Save_filename numbers a matching name for each URL. nr then stores both lists in
 * pub.fie_ddr and pub.fie_name, and samlldh is a string-keyed entry point that dispatches to nr or
 * to the smaller helpers. get_itemid and get_baselink reduce a URL to an item id and a folder-safe
 * label, which base_mulu joins under a root folder. Lists move between methods as
 * newline-separated strings, and "{ok123}" splits a URL from extra name text.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;

using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Management;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using ZXing.QrCode;
using Newtonsoft.Json;
namespace allanor
{
    /// <summary>
    /// Declares no fields of its own; the only shared state it touches is static data on pub and
    /// usr, which nr writes and tiqur reads.
    /// </summary>
    class A902ymatou
    {
        /// <summary>
        /// Picks an extractor by the sttype key and returns its result as a string. "nr" and
        /// "nr_check" both run nr and give "True" or "False", and any unknown key yields an empty
        /// string. strHTML is used only by the nr, title and price branches; the rest work from url
        /// alone.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string textislan = "";

            if (sttype == "nr" | sttype == "nr_check")
            {
                textislan = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                textislan = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                textislan = http_price(strHTML, url); 
            }
            else if (sttype == "get_itemid")
            {
                textislan = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                textislan = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                textislan = GetHttp(url);
            }

            return textislan;
        }
        /// <summary>
        /// Hands the URL and the encoding name "utf-8" to pub.GetHttpWebRequest_aotu and returns
        /// its result unchanged.
        /// </summary>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8"); ;
        }
        /// <summary>
        /// Keeps the text after the first "&lt;title&gt;" and before the first "&lt;/title&gt;"
        /// after it. tiqu leaves text uncut when a marker is absent, so a page without a title tag
        /// comes back whole rather than empty.
        /// </summary>
        public string http_title(string chtext)
        {
            return tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }
        /// <summary>
        /// Tries two marker sets in turn and accepts a result only if it is at most 60 characters.
        /// Longer text, such as a page left uncut because markers were missing, is discarded. The
        /// first set narrows past "floatProductInfoBox" and the 价格 label, then stops at
        /// "floatCatalogs" or the next "&lt;/span&gt;&lt;/dd&gt;". The fallback takes the "count"
        /// span, and if that is also too long the price is empty.
        /// </summary>
        public string http_price(string chtext,string s_url)
        {
            string textislan = "";
            textislan = tiqu(chtext, "floatProductInfoBox{tld}<dt class=\"name\">价格：</dt>", "floatCatalogs{tld}</span></dd>");
            
            if (textislan.Length > 60)
            {
                textislan = "";
                textislan = tiqu(chtext, "<span class=\"count\">", "</span></dd>");
                if (textislan.Length > 60)
                {
                    textislan = "";
                }
            }
            else if (textislan == null)
            {
                textislan = "";
            }

            return textislan;
        }
        
        public string JPG_Save_filename(string ailibaba_html)
        {
            string filename = "";
            string row2 = "";
            
            foreach (string row in Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                row2 = row;
                if ((row2.IndexOf("{ok123}") > 0))
                {
                    row2 = Regex.Split(row2, "{ok123}", RegexOptions.IgnoreCase)[0];
                    filename = filename + row2 + System.Environment.NewLine;
                }

            }
            // Each pass turns every doubled newline into one, so runs of up to four breaks end as
            // a single break.
            filename = filename.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            filename = filename.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            // Appending "{end}" and removing the newline right before it strips one trailing break
            // per call, two in all. The third call only deletes every "{end}", including any
            // already in the text.
            filename = (filename + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            filename = (filename + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            filename = (filename + "{end}").Replace("{end}", "");
            // The "{str}" prefix strips up to two leading breaks the same way, and every "{str}"
            // is then removed.
            filename = ("{str}" + filename).Replace("{str}" + Environment.NewLine, "{str}");
            filename = ("{str}" + filename).Replace("{str}" + Environment.NewLine, "{str}");
            filename = filename.Replace("{str}", "");
            return filename;
        }
        /// <summary>
        /// Produces one file name for each non-empty input line, in the same order, so its output
        /// lines up index by index with the URL list it was given. Each name joins Zdy_title, a
        /// three-digit sequence number, any text after the first "{ok123}", a dot and an extension
        /// taken from the URL's file name.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // int2 starts at 1001, so dropping its first digit yields zero-padded numbers: 1001
            // gives "001" and 1012 gives "012". The sequence reaches "999" at 1999; a thousandth
            // line would get "000".
            int int2 = 1001;
            string filename = "";
            string row3 = "";
            string row5 = "jpg";
            string[] row4 = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < row4.Length; i++)
            {

                if (row4[i] != "")
                {
                    string row2 = row4[i];
                    string row_24 = "";
                    // The line is split only when "{ok123}" sits after the start. row1[0] becomes
                    // the URL the extension comes from and row1[1] the extra name text; lines
                    // without the marker keep row_24 empty.
                    if ((row2.IndexOf("{ok123}") > 0))
                    {
                        string[] row1 = Regex.Split(row2, "{ok123}", RegexOptions.IgnoreCase);
                        row2 = row1[0];
                        row4[i] = row2 = row1[0];
                        row_24 = row1[1];

                    }

                    // Appending a newline guarantees the next IndexOf finds one, so only the first
                    // name returned by jpgtofilename is kept, even if it returned several.
                    row5 = jpgtofilename(row4[i]) + System.Environment.NewLine;
                    row5 = row5.Substring(0, row5.IndexOf(System.Environment.NewLine));//去掉换行符
                    // The extension is whatever follows the first dot, stripped at most two more
                    // times. "a.jpg" and "a.b.c.jpg" both give "jpg", but "a.b.c.d.jpg" leaves
                    // "d.jpg". A name with no dot is used whole as its extension.
                    if (row5.IndexOf(".") >= 0)
                    {
                        row5 = row5.Substring(row5.IndexOf(".") + 1, row5.Length - row5.IndexOf(".") - 1);
                        if (row5.IndexOf(".") >= 0)
                        {
                            row5 = row5.Substring(row5.IndexOf(".") + 1, row5.Length - row5.IndexOf(".") - 1);
                        }
                        if (row5.IndexOf(".") >= 0)
                        {
                            row5 = row5.Substring(row5.IndexOf(".") + 1, row5.Length - row5.IndexOf(".") - 1);
                        }
                    }



                    row3 = Zdy_title + int2.ToString().Substring(1, int2.ToString().Length - 1) + row_24 + "." + row5;
                    if (filename == "")
                    {
                        filename = row3 + System.Environment.NewLine;
                    }
                    else
                    {
                        filename = filename + row3 + System.Environment.NewLine;
                    }
                    int2 = int2 + 1;
                }

            }
            // The same newline cleanup as in JPG_Save_filename trims doubled, leading and trailing
            // breaks from the name list.
            filename = filename.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            filename = filename.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            filename = (filename + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            filename = (filename + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            filename = (filename + "{end}").Replace("{end}", "");
            filename = ("{str}" + filename).Replace("{str}" + Environment.NewLine, "{str}");
            filename = ("{str}" + filename).Replace("{str}" + Environment.NewLine, "{str}");
            filename = filename.Replace("{str}", "");
            return filename;
        }
        
        /// <summary>
        /// Writes the HTML as UTF-8 to d:\123\&lt;name&gt;.htm, overwriting any file of that name,
        /// and asks the shell to open it with its associated program. File.WriteAllText throws if
        /// the d:\123 folder does not exist.
        /// </summary>
        public void swte(string shtml,string name)
        {
            System.IO.File.WriteAllText(@"d:\123\" + name + ".htm", shtml, Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start(@"d:\123\" + name + ".htm");
        }
        /// <summary>
        /// Removes &lt;, &gt;, \, /, *, :, ?, double quotes, spaces and newlines; null becomes "".
        /// Example: "Red / Blue?" becomes "RedBlue".
        /// </summary>
        public string flieformat(string name)
        {
            return ((((((((((name ?? "").Replace("<", "") ?? "").Replace(">", "") ?? "").Replace(@"\", "") ?? "").Replace(@"/", "") ?? "").Replace(@"*", "") ?? "").Replace(@":", "") ?? "").Replace(@"?", "") ?? "").Replace(@"""", "") ?? "").Replace(@" ", "") ?? "").Replace(System.Environment.NewLine, "");
        }
        
        /// <summary>
        /// Fills the two parallel lists the later download step reads: pub.fie_ddr with image URLs
        /// and pub.fie_name with the matching file names. Gallery URLs come from B_zhanshi and
        /// jpg_to_url and are named by Save_filename with a "B" prefix. The A and C lists are built
        /// the same way from Z_html and C_miaoshu, both empty here, so they add only empty strings.
        /// Returns false when the joined URL list has no "http" in it.
        /// </summary>
        public bool nr(string shtml, string url)
        {
            bool trp = true;
            // Cleared first so that if the split below throws, callers find null instead of the
            // previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang d = new A0daohang();
            string title = d.http_title(shtml, url + "&lk={ml}");
            string url2 = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                url2 = url + "?&lk={ml}&ttii={ti}" + title + "&end=0";
            }
            pub.path_df = d.load_path(loadfile.tulaodiset("0", "", ""), url2);
            string Z_html = "";
            string A_all_jg_hang = Save_filename(Z_html, "A" + usr.half_filename("产品"));
            string A_all_jpg_hang = JPG_Save_filename(Z_html);

            string B_zhanshi = this.B_zhanshi(shtml, url);
            string B_zhanshi_jg = jpg_to_url(B_zhanshi);
            string B_all_jg_hang = Save_filename(B_zhanshi_jg, "B" + usr.half_filename("展示"));

            string C_miaoshu = "";
            string C_miaoshu_html = "";
            C_miaoshu = "";
            C_miaoshu_html = "";
            C_miaoshu_html = jpg_to_url(C_miaoshu);
            string C_all_jg_hang = Save_filename(C_miaoshu_html, "C" + usr.half_filename("描述"));

            //甄选图片


            if (usr.pic_bool("A") == false)
            {
                A_all_jpg_hang = "";
            }
            // A category is dropped when usr.pic_bool returns false for its letter. For B, both
            // the URL list and the name list are cleared, so the pair stays the same length.
            if (usr.pic_bool("B") == false)
            {
                B_zhanshi_jg = "";
                B_all_jg_hang = "";
            }
            if (usr.pic_bool("C") == false)
            {
                C_miaoshu_html = "";
            }

            // URLs and names are joined in the same A, B, C order, so the n-th URL pairs with the
            // n-th name. Both strings then pass through Fuc.qu_tou_wei with the newline separator
            // before being split.
            string all_jpg = A_all_jpg_hang + Environment.NewLine + B_zhanshi_jg + Environment.NewLine + C_miaoshu_html;
            string all_jg_hang = A_all_jg_hang + Environment.NewLine + B_all_jg_hang + Environment.NewLine + C_all_jg_hang;

            all_jpg = Fuc.qu_tou_wei(all_jpg, Environment.NewLine);
            all_jg_hang = Fuc.qu_tou_wei(all_jg_hang, Environment.NewLine);


            

            try
            {
                pub.fie_ddr = Regex.Split(all_jpg, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(all_jg_hang, System.Environment.NewLine, RegexOptions.IgnoreCase);

                if (pub.fie_ddr.Length < 1)
                {
                    trp = false;
                }
                else
                {
                    trp = true;
                }
            }
            catch
            {
                trp = false;
            }
            // Prefixing "(1" puts any real hit at index 2 or later, so a result below 1 means
            // all_jpg holds no "http" at all. The method then returns false whatever the split
            // produced.
            if (("(1" + all_jpg).IndexOf("http") < 1)
            {
                return false;
            }


            return trp;
        }

       

        /// <summary>
        /// Returns "" unless "cdn.com/imgextra" or "c.aliimg.com" appears after the first
        /// character. Otherwise it returns the whole HTML followed by every "&lt;ul" …
        /// "&lt;/ul&gt;" block that mentions this page's item id, "c.aliimg.com" and "jpg". When
        /// the page has neither "jpg" nor "cdn.com/imgextra", the leading HTML is dropped from that
        /// result.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string new_html = "";
            string beiyong_html = ailibaba_html;

            if ((ailibaba_html.IndexOf("jpg") < 0) && (ailibaba_html.IndexOf("cdn.com/imgextra") < 0))
            {
                new_html = "";
                beiyong_html = "";
            }
            if ((ailibaba_html.IndexOf("cdn.com/imgextra") > 0) || (ailibaba_html.IndexOf("c.aliimg.com") > 0))
            {
                // Each match runs from a "<ul" to the nearest "</ul>".
                string RegularExpStr = "<ul[\\s\\S]*?</ul>";
                MatchCollection matchTables = Regex.Matches(ailibaba_html, RegularExpStr, RegexOptions.IgnoreCase);
                if (matchTables.Count > 0)
                {
                    for (int i = 0; i < matchTables.Count; i++)
                    {

                        // Every test uses "> 0", so a marker at the very start of a block does not
                        // count. An empty item id, which IndexOf finds at 0, never matches.
                        if ((matchTables[i].Value.IndexOf(get_itemid(url)) > 0) && (matchTables[i].Value.IndexOf("c.aliimg.com") > 0) && (matchTables[i].Value.IndexOf("jpg") > 0))
                        {
                            beiyong_html = beiyong_html + matchTables[i];
                        }
                    }
                }
                new_html = beiyong_html + new_html;
            }

            return new_html;
        }


        /// <summary>
        /// Normalises line breaks, then cuts the gallery block. The block starts after the
        /// "单品页商品图片区" comment and the id="proGallery" that follows it. It ends at the earliest of
        /// the QR-code caption, "window.options.productId" or class="qrBox" found past its first
        /// character.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            // Every break style becomes one placeholder first, so "\r\n" is not counted as two
            // breaks. Runs are then shrunk: four breaks become two after the 3-to-1 pass and one
            // after the 2-to-1 pass.
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");

            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", Environment.NewLine);

            string new_text = "";
            new_text = tiqu(shtml, "<!-- 单品页商品图片区 -->{tld}id=\"proGallery\"", "");
            new_text = tiqu(new_text, "", "<span class=\"qrText\">扫描二维码</span>{tld}window.options.productId{tld}class=\"qrBox\"");
            return new_text;
        }
        /// <summary>
        /// Cuts text using marker lists joined by "{tld}"; empty entries are skipped, so a trailing
        /// "{tld}" does nothing. Each start marker is searched in the text left by the previous
        /// one, and everything up to and including its first occurrence is dropped. Each end marker
        /// then drops everything from its first occurrence on. Example:
        /// tiqu("&lt;h&gt;&lt;title&gt;Hi&lt;/title&gt;", "&lt;title&gt;", "&lt;/title&gt;") gives
        /// "Hi".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] sio = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < sio.Length; i++)
            {
                if (sio[i] != "")
                {
                    int jj = sio[i].Length;
                    int hh = shtml.IndexOf(sio[i]);
                    // A missing start marker maps to 0, which keeps the whole text; a marker found
                    // anywhere moves the start just past it.
                    if (hh < 0)
                    {
                        hh = 0;
                    }
                    else if (hh == 0)
                    {
                        hh = hh + jj;
                    }
                    else
                    {
                        hh = hh + jj;
                    }
                    int total_l = shtml.Length;
                    // When the marker ends exactly at the end of the text, the remaining length is
                    // 0 and no cut is made. The text then comes back whole rather than as "".
                    if (total_l - hh > 0)
                    {
                        shtml = shtml.Substring(hh, total_l - hh);
                    }
                }
            }

            string[] sio2 = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < sio2.Length; i++)
            {
                if (sio2[i] != "")
                {
                    int jj = 0;
                    int hh = shtml.IndexOf(sio2[i]);

                    int total_l = 0;
                    total_l = hh - jj;
                    // The cut needs the end marker at position 1 or later. A missing marker (-1)
                    // or one at the very start (0) leaves the text unchanged.
                    if (total_l > 0)
                    {
                        shtml = shtml.Substring(0, total_l);
                    }
                }
            }

            return shtml;
        }
        /// <summary>
        /// Reads a stored marker string from usr.datatest in three nested cuts. First it takes the
        /// text after "{tow}" up to "{6999}", then after "{lei}" up to "{6715}", then after "{ge}"
        /// up to "{2399}". The result is unescaped by zhuanma, and A_zhutu uses this to fetch its
        /// start ("T") and end ("W") markers.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            string new_text = usr.datatest;
            new_text = tiqu(new_text, "{" + tow + "}", "{6999}");
            new_text = tiqu(new_text, "{" + lei + "}", "{6715}");
            string fff = "";
            if (ge == "T")
            {
                fff = tiqu(new_text, "{" + ge + "}", "{2399}");
            }
            else
            {
                fff = tiqu(new_text, "{" + ge + "}", "{2399}");
            }
            return zhuanma(fff);
        }
        /// <summary>
        /// Maps the tokens $CNXY, $CNDY, $CNKG and $CNYH to "&lt;", "&gt;", a space and a double
        /// quote.
        /// </summary>
        public string zhuanma(string tow)
        {
            string new_text = tow;
            return new_text.Replace("$CNXY", "<").Replace("$CNDY", ">").Replace("$CNKG", " ").Replace("$CNYH", "\"");
        }
        /// <summary>
        /// Empty input returns "" at once. For URLs containing "amazon.cn" past the first
        /// character, the block is cut with markers read through tiqur. Every other URL uses the
        /// built-in twisterNonJsData, ASIN and color_name_0 start markers and the jQuery,
        /// variation_size_name and &lt;/ul&gt; end markers. If the markers are absent, tiqu hands
        /// back the whole page.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            if (shtml == "")
            {
                return "";
            }
            string new_text = shtml;

                string nn = tiqur("A8cn", "A_zhutu", "T");
            string nn2= tiqur("A8cn", "A_zhutu", "W");


                




            if (url.IndexOf("amazon.cn") > 0)
            {
                new_text = tiqu(shtml, nn, nn2);
            }
            else if (url.IndexOf("amazon.com") > 0)
            {
                new_text = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            else
            {
                new_text = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }

            if (new_text == "")
            {
                return "";
            }

            return new_text;

        }
        /// <summary>
        /// Returns "" unless the text contains "amazon.cn" past its first character. It cuts the
        /// product-description section between the productDescription markers and the bucket,
        /// review and 商品评论 markers, then trims it around carousel and spacing markers.
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string new_html = "";
            if (newtext.IndexOf("amazon.cn") > 0)
            {
                string new_text = tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
                new_html = new_text;



                string strs = "class=\"a-carousel-col a-carousel-right\"";

                // Markers at position 100 or earlier are ignored. The prefix before the marker,
                // here reaching 38 characters into the marker, is kept alone if it holds a
                // "bucket" cell or an "aplus" div. Otherwise that prefix is removed and the rest
                // kept; Replace drops every copy of it.
                if ((new_text.IndexOf(strs) > 0) && (new_text.IndexOf(strs) > 100))
                {
                    string ttsst = new_text.Substring(0, new_text.IndexOf(strs) + 38);

                    if ((ttsst.IndexOf("td class=\"bucket\">") > 0) || (ttsst.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        new_text = ttsst;
                    }
                    else
                    {
                        new_text = new_text.Replace(ttsst, "");
                    }
                }

                string strs2 = "a-carousel-heading";
                if ((new_text.IndexOf(strs2) > 0) && (new_text.IndexOf(strs2) > 100))
                {
                    string ttsst = new_text.Substring(0, new_text.IndexOf(strs2));
                    if ((ttsst.IndexOf("td class=\"bucket\">") > 0) || (ttsst.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        new_text = ttsst;
                    }
                    else
                    {
                        new_text = new_text.Replace(ttsst, "");
                    }

                    // After the first trim the text may start with the heading marker, which is
                    // ignored at position 0, and still hold a later heading. This second check
                    // trims that one the same way, without the 100-character floor.
                    if (new_text.IndexOf(strs2) > 0)
                    {
                        ttsst = new_text.Substring(0, new_text.IndexOf(strs2));
                        if ((ttsst.IndexOf("td class=\"bucket\">") > 0) || (ttsst.IndexOf("<div class=\"aplus\">") > 0))
                        {
                            new_text = ttsst;
                        }
                        else
                        {
                            new_text = new_text.Replace(ttsst, "");
                        }
                    }

                }
                string strs3 = "a-spacing-mini";
                if ((new_text.IndexOf(strs3) > 0) && (new_text.IndexOf(strs3) > 100))
                {
                    string ttsst = new_text.Substring(0, new_text.IndexOf(strs3));
                    if ((ttsst.IndexOf("td class=\"bucket\">") > 0) || (ttsst.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        new_text = ttsst;
                    }
                    else
                    {
                        new_text = new_text.Replace(ttsst, "");
                    }
                }

                string strs4 = "a-spacing-micro";
                if ((new_text.IndexOf(strs4) > 0) && (new_text.IndexOf(strs4) > 100))
                {
                    string ttsst = new_text.Substring(0, new_text.IndexOf(strs4));
                    if ((ttsst.IndexOf("td class=\"bucket\">") > 0) || (ttsst.IndexOf("<div class=\"aplus\">") > 0))
                    {
                        new_text = ttsst;
                    }
                    else
                    {
                        new_text = new_text.Replace(ttsst, "");
                    }
                }



                // Last, everything from "reviewBucketHeader" or the 商品评论 label is cut off when it
                // lies beyond position 100.
                string strs5 = "reviewBucketHeader";
                int int0 = new_text.IndexOf(strs5);
                if (int0 > 100)
                {
                    new_text = new_text.Substring(0, int0);
                }

                string strs6 = "商品评论";
                int0 = new_text.IndexOf(strs6);
                if (int0 > 100)
                {
                    new_text = new_text.Substring(0, int0);
                }
                new_html = new_text;
            }


            else
            {
                new_html = "";
            }

            return new_html;
        }

        /// <summary>
        /// Deletes anchors linking to other items. NUL characters and line breaks become double
        /// spaces first. An &lt;a&gt;…&lt;/a&gt; whose markup holds "detail" or "item" and an
        /// href="http is removed unless it points at "#" or at this page's id via "&amp;id=",
        /// "?id=" or "&lt;id&gt;.html". Anchors of 23 characters or fewer are left alone, as is
        /// everything when the id is empty or 80 characters or longer.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            string regexstr = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string itemid = get_itemid(url);
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            MatchCollection matches = Regex.Matches(newtext, regexstr, RegexOptions.IgnoreCase);
            for (int i = 0; i < matches.Count; i++)
            {
                if ((itemid != "") && (matches[i].Value.Length - 3 > 20) && (itemid.Length < 80))
                {
                    regexstr = matches[i].Value;
                    if (((regexstr.IndexOf("detail") > 0) || (regexstr.IndexOf("item") > 0)) && (regexstr.IndexOf("href=\"http") > 0))
                    {
                        if ((regexstr.IndexOf("&id=" + itemid) > 0) || (regexstr.IndexOf("?id="+ itemid) > 0) || (regexstr.IndexOf("href=\"#") > 0) || (regexstr.IndexOf(itemid + ".html") > 0))
                        {
                        }
                        else
                        {
                            newtext = newtext.Replace(matches[i].Value, "");
                        }
                    }
                }

            }
            return newtext;
        }
        public bool Validatedata(string input)
        {
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }
        public string get_itemid(string url)
        {
            url = url + "&t=";
            string itemid = null;
            if (url.IndexOf("/product/") >= 0)
            {

                url = url + "{e}";

                url = url.Replace("?", "&");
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
                // Any slash still present, including one inside the id, becomes "_XX".
                url = url.Replace("/", "_XX");

            }



            int weizhi = 0;
            if (url.IndexOf("?id=") > 0)
            {
                weizhi = url.IndexOf("?id=");
            }
            else
            {
                weizhi = url.IndexOf("&id=");

            }
            if (weizhi > 0)
            {
                itemid = url.Substring(weizhi + 4, url.Length - weizhi - 4);

            }
            // With no id marker itemid is null, and null + "{e}" gives "{e}". Since "{e}" then
            // sits at position 0 the cut is skipped, and the method returns the literal "{e}"
            // rather than an empty string. A one-character id followed by "{e}" is also not cut
            // there.
            itemid = itemid + "{e}";
            int weizhi2 = itemid.IndexOf("{e}");
            if (weizhi2 > 1)
            {
                itemid = long150(itemid.Substring(0, weizhi2));
            }



            itemid = tiqu(itemid, "", "&");



            return itemid;
        }
        /// <summary>
        /// Keeps only the text before the first literal "{g}", with slashes turned into
        /// underscores. That text is returned unchanged when it has 148 characters or fewer; longer
        /// text goes through Substring(0, 150).
        /// </summary>
        private string long150(string str)
        {
            string new_text = "";
            string strTmp = (str + "{g}").Replace("\n", "{g}").Replace("#", "{g}").Replace(":", "{g}").Replace("*", "{g}");
            strTmp = str.Replace("?", "{g}").Replace(">", "{g}").Replace("<", "{g}");
            strTmp = str.Replace("|", "{g}").Replace("\"", "{g}").Replace("\\", "{g}");
            str = Regex.Split(str.Replace("/", "_"), "{g}", RegexOptions.IgnoreCase)[0];
            if ((str + "1").Length < 150)
            {
                new_text = str;
            }
            else
            {
                new_text = str.Substring(0, 150);
            }
            return new_text;
        }
        /// <summary>
        /// Builds &lt;path_df&gt;\&lt;site label&gt;_&lt;item id&gt;\ and tries to create it,
        /// returning the path even if creation throws. Example: "D:\out\" with an id of abc123 on a
        /// ymatou product URL gives "D:\out\ymatou_abc123\". Each collapse pass halves a run of
        /// backslashes, so runs of up to four end as one.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string path = null;
            string itemid = get_itemid(url);
            string str_wjj = null;
            path = get_baselink(url);

            str_wjj = path_df + @"\" + path + "_" + itemid + @"\";
            str_wjj = str_wjj.Replace(@"\\", @"\");
            str_wjj = str_wjj.Replace(@"\\", @"\");
            try
            {
                loadfile.creat_path(str_wjj);
            }
            catch
            {

            }
            return str_wjj;

        }
        public string get_baselink(string url)
        {
            string path = null;
            int weizhi = 0;


            if (url.IndexOf("amazon.cn") >= 0)
            {
                path = "Amazoncn";
            }
            else if (url.IndexOf("amazon.com") >= 0)
            {
                path = "Amazoncom";
            }
            else if (url.IndexOf("item.rakuten.co.jp") >= 0)
            {
                path = "Rakutencojp";
            }
            else if (url.IndexOf("ymatou.hk/product/") >= 0)
            {
                path = "ymatou";
            }
            else if ((url.IndexOf("ymatou") >= 0) && (url.IndexOf("/product/") >= 0))
            {
                path = "ymatou";
            }
            else
            {
                path = url;
                weizhi = path.IndexOf("?");
                // "?", then "#", then "&" are tried in turn; one that is absent or at position 0
                // passes to the next. The first separator found beyond position 0 ends the label.
                if (weizhi < 1)
                {
                    weizhi = path.IndexOf("#");
                }
                if (weizhi < 1)
                {
                    weizhi = path.IndexOf("&");
                }
                if (weizhi > 0)
                {
                    path = path.Substring(0, weizhi);
                }

                if ((path + "11111111111").Substring(0, 7) == "http://")
                {
                    path = path.Substring(7, path.Length - 7);
                }
                
            }
            path = path.Replace(":", "_");
            
            // An empty label becomes "test". The replacements that follow put "§", "♥", "den",
            // "lian" or "_" in place of characters not wanted in folder names, and a label over 50
            // characters keeps its last 50.
            if (path == "")
            {
                path = "test";
            }
            path = path.Replace("?", "§");
            path = path.Replace("*", "♥");
            path = path.Replace("#", "");
            path = path.Replace("/", "_");
            path = path.Replace(".", "_");
            path = path.Replace("/", "_");
            path = path.Replace("=", "den");
            path = path.Replace("&", "lian");
            path = path.Replace("\\", "_");
            path = path.Replace("\"", "_");
            path = path.Replace("<", "_");
            path = path.Replace(">", "_");
            path = path.Replace("|", "_");
            if (path.Length > 50)
            {
                path = path.Substring(path.Length - 50, 50);
            }

            return path;
        }

        public string jpgtofilename(string newtext)
        {
            string row2 = "";
            string filename = "";
            foreach (string row in Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                row2 = row;
                if (row2 != "")
                {
                    string[] rowbb = Regex.Split(row2, "/", RegexOptions.IgnoreCase);
                    for (int i = 0; i < rowbb.Length; i++)
                    {
                        if ((rowbb[i].IndexOf("?") > 0) || (rowbb[i].IndexOf("?") > 0) || (i == rowbb.Length - 1))
                        {
                            row2 = rowbb[i];
                            break;
                        }
                    }
              
                    row2 = row2.Replace("/", "?");
                    row2 = row2.Replace("(", "?");
                    row2 = row2.Replace(")", "?");
                    if (row2 == "?")
                    {
                        row2 = "_.jpg";
                    }
                    if (row2.IndexOf("?") > 0)
                    {
                        row2 = row2.Substring(0, row2.IndexOf("?"));
                    }
                }

                if (row2 != "")
                {
                    filename = filename + row2 + System.Environment.NewLine;
                }
            }
            
            return filename;
        }
        public string jpg_to_url_forzhutu(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string new_text = "";
            if ((newtext.IndexOf("src=\"") > 0) && (newtext.IndexOf("</li>") > 0))
            {
                string[] row0 = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);

                for (int i = 0; i < row0.Length; i++)
                {
                    if (row0[i].IndexOf("._") > 0)
                    {
                        string str1 = tiqu(row0[i], "src=\"{tld}", "\"{tld}");
                        string str2 = tiqu(row0[i], str1 + "{tld}alt=\"", "\"");
                        if (str2 == "as the picture")
                        {
                            str2 = "";
                        }
                        // A str1 equal to the whole item means neither marker cut anything, so no
                        // URL was found and it is discarded.
                        if (str1 == row0[i])
                        {
                            str1 = "";
                        }
                        // Turning "._" into ".jpg?ok=" makes the base name end in ".jpg" and moves
                        // the rest into a query. jpgtofilename later stops at the "?", so
                        // "abc._SX38_.jpg" yields "abc.jpg".
                        str1 = str1.Replace("._", ".jpg?ok=");
                        if (str1.IndexOf("jpg") > 0)
                        {
                            new_text = new_text + str1 + "{ok123}" + flieformat(str2)+ "{ok123}{ok1234}.jpg" + System.Environment.NewLine;
                        }

                    }
                }
            }
            A0daohang ffd = new A0daohang();
            new_text = ffd.qutouwei(new_text, Environment.NewLine,Environment.NewLine);
                        return new_text;
        }
        /// <summary>
        /// Finds image URLs in the text and returns them one per line, folding variants that share
        /// a base name into one ".jpg" URL. Text shorter than 20 characters after the replacements
        /// below returns "".
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            // Each newline becomes a double quote, and one more is appended, so every URL, the
            // last included, is followed by a character the pattern can stop at.
            newtext = newtext.Replace(System.Environment.NewLine, "\"") + "\"";

            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");

            if (newtext.Length < 20)
            {
                return "";
            }
            string new_text = "";
            if (newtext.IndexOf("http") > 0)
            {

                // The pattern takes "http" lazily up to the first single quote, double quote, "^"
                // or whitespace. That terminator is part of the match and is cut off below.
                string RegularExpStrimg = "http(.*?)['\"^\\s]";
                MatchCollection matchImgs = Regex.Matches(newtext, RegularExpStrimg, RegexOptions.IgnoreCase);
                for (int i = 0; i < matchImgs.Count; i++)
                {

                    string fdsdfs = matchImgs[i].Value.ToLower();
                    // A match is kept only if its lower-cased form contains .jpg, .gif, .tif, .png
                    // or .jpeg past the first character, has no ".bmp", and lacks
                    // "product/small/". The "+++" prefix puts any hit at 3 or more, so a result
                    // below 1 means absent.
                    if (((fdsdfs.IndexOf(".jpg") > 0) || (fdsdfs.IndexOf(".gif") > 0) || (fdsdfs.IndexOf(".tif") > 0) || (fdsdfs.IndexOf(".png") > 0) || (fdsdfs.IndexOf(".jpeg") > 0)) && (fdsdfs.IndexOf(".bmp") < 0) && (("+++" + fdsdfs).IndexOf("product/small/") < 1))
                    {
                        int i1 = matchImgs[i].Value.Length;
                        i1 = i1 - 1;
                        string fdsdfsdddd = matchImgs[i].Value.Substring(0, i1);
                        // i1 is the length without the terminator; matches of five characters or
                        // fewer are skipped. "a.jpg_400x400.jpg" is reduced to "a.jpg", and
                        // anything from the first "{ok123}" on is dropped.
                        if (i1 > 5)

                        {
                            fdsdfsdddd = fdsdfsdddd.Replace(".jpg_400x400.", ".");

                            int uiast = jpgtofilename(fdsdfsdddd).Length;
                            if ((fdsdfsdddd.IndexOf("{ok123}") > 0))
                            {
                                fdsdfsdddd = Regex.Split(fdsdfsdddd, "{ok123}", RegexOptions.IgnoreCase)[0];
                            }
                            new_text = new_text + fdsdfsdddd + System.Environment.NewLine;
                        }
                    }
                }
            }

                if (new_text != null)
                {
                string otext = "";
                string otext_lishi = "";
                string[] rows = Regex.Split(new_text, System.Environment.NewLine, RegexOptions.IgnoreCase);
                for (int i = 0; i < rows.Length; i++)
                {
                    int int110 = rows[i].IndexOf("._");
                    if (int110 > 10)
                    {
                        string aaa = rows[i].Substring(0, int110);
                        string aaa2 = rows[i].Substring(7, int110 - 7);
                        if (("{Te}" + otext_lishi).IndexOf(aaa2) <= 3)
                        {
                            otext = otext + System.Environment.NewLine + aaa + ".jpg";
                            otext_lishi = otext_lishi + aaa + ".jpg";
                        }
                    }
                    else
                    {

                        if (rows[i].Length > 15)
                        {
                            string aaa = rows[i].Substring(0, rows[i].Length - 4);
                            string aaa2 = rows[i].Substring(7, rows[i].Length - 4 - 7);
                            if (("{Te}" + otext_lishi).IndexOf(aaa) <= 3)
                            {
                                otext = otext + System.Environment.NewLine + rows[i];
                                otext_lishi = otext_lishi + rows[i];
                            }
                        }
                    }
                }
                // If this pass kept nothing, the first list is returned as built. otext starts
                // with a newline, which the cleanup below removes.
                if (otext != "")
                {
                    new_text = otext;
                }
            }
            if (new_text != null)
            {
                // Applies the doubled, leading and trailing newline cleanup used in
                // JPG_Save_filename, so the list has no empty lines at either end.
                new_text = new_text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (new_text != null)
                {

                    new_text = new_text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    new_text = new_text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    new_text = (new_text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    new_text = (new_text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    new_text = (new_text + "{end}").Replace("{end}", "");
                    new_text = ("{str}" + new_text).Replace("{str}" + Environment.NewLine, "{str}");
                    new_text = ("{str}" + new_text).Replace("{str}" + Environment.NewLine, "{str}");
                    new_text = new_text.Replace("{str}", "");
                }
            }




            return new_text;
        }
    }
}
