using System;
using System.Text;
using System.Windows.Forms;
using mshtml;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace allanor
{
    /// <summary>
    /// Has no fields; every call works on its arguments and on the shared pub and usr values, and
    /// the helpers create a new A0Fc or A0daohang on each call.
    /// </summary>
    class A8amazoncom
    {




        /// <summary>
        /// Dispatches on sttype and returns the answer as text; an sttype not listed here returns
        /// "". Most branches pass url on with a "/" appended. The "nr" kinds also get "{nr}" or
        /// "{nr_check}" appended to the page, which is how nr tells a check run from a full one.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {


            // The {hhh} sentinel pins the two replacements to the end of the URL, so only one or
            // two trailing tabs are removed: "a\tb\t\t" becomes "a\tb" and the inner tab stays.
            // The last replace drops the sentinel when no tab came before it.
            url = (url + "{hhh}").Replace("\t\t{hhh}", "");
            url = url.Replace("\t{hhh}", "");
            url = url.Replace("{hhh}", "");

            string inttt = "";
            //判断是否有内容
            if (sttype == "nr" | sttype == "nr_check")
            {
                // nr returns a bool, so this branch yields the text "True" or "False".
                inttt = this.nr(strHTML + "{" + sttype + "}", url + "/").ToString();
            }
            else if (sttype == "http_title")
            {
                //获取标题
                string strhtml2 = strHTML;
                // Removes every "#39;" from the page; the copy appended first is removed with the
                // rest, so nothing is added.
                strhtml2 = (strhtml2 + "#39;").Replace("#39;", "");
                // Both store prefixes are cut out of the title tag so that the title text starts
                // directly after "<title>".
                strhtml2 = (strhtml2 ?? "").Replace("<title>Amazon.com |", "<title>");
                strhtml2 = (strhtml2 ?? "").Replace("<title>Amazon | ", "<title>");
                inttt = this.http_title(strhtml2);
            }
            else if (sttype == "http_price")
            {
                //获取价格
                inttt = this.http_price(strHTML, url + "/");
            }

            else if (sttype == "get_itemid")
            {
                //获取itemid
                inttt = this.get_itemid(url + "/");
            }

            else if (sttype == "get_baselink")
            {
                //获取get_baselink
                inttt = this.get_baselink(url + "/");
            }

            else if (sttype == "shipin_link")
            {
                // Unlike the other branches, url is passed on without the added "/", and it is the
                // same url that shipin_link hands to A0daohang.write_now.
                inttt = this.shipin_link(strHTML, url);
            }

            else if (sttype == "GetHttp")
            {
                inttt = this.GetHttp(url);
            }


            return inttt;
        }

        public string GetHttp(string url)
        {
            // Passes "utf-8" as the encoding argument of the shared download helper.
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }


        public string http_title(string chtext)
        {
            chtext = chtext.Replace("&amp;", "&");
           
            // Turning the productTitle attribute, with or without a following space, and any
            // "<title " opening into "<title>" lets the one extraction below work on either the
            // page title or the product title element.
            chtext = (chtext ?? "").Replace("id=\"productTitle\"> ", "<title>");
            chtext = (chtext ?? "").Replace("id=\"productTitle\"", "<title>");

            
            chtext = (chtext ?? "").Replace("<title ", "<title>");
            // The end markers listed cover pages where the title text is followed by a table, div,
            // paragraph or other tag instead of "</title>".
            chtext = tiqu(chtext, "<title>{tld}", "</title>{tld}<table{tld}<j{tld}<div{tld}<P{tld}<D{tld}</");
            // These two passes keep the text after the first ">" and before the next "<", which
            // removes what is left of a rewritten opening tag; Trim then drops padding.
            chtext = tiqu(chtext, ">", "");
            chtext = tiqu(chtext, "", "<").Trim();

            // long230 makes the text usable inside a file name and never returns an empty string.
            return long230(chtext);
        }


        public string http_price(string chtext, string s_url)
        {
            // Tries a dollar price first and a euro price second; the result carries a "US$" or
            // "EUR" prefix unless the 60-character checks below clear it or leave it bare.
            string Str_price_value = "";

            Str_price_value = tiqu(chtext, "totalValue: \"{tld}>$", "");
            Str_price_value = tiqu(Str_price_value, "", "</span>");
            // A match longer than 60 characters spans far more than a price and is discarded; a
            // short one gets the prefix, so "19.99" becomes "US$19.99".
            if (Str_price_value.Length > 60) { Str_price_value = ""; } else { Str_price_value = "US$" + Str_price_value; }

            if (Str_price_value == "")
            {

                // The fallback looks for the price block row and its label ahead of the price
                // element.
                Str_price_value = tiqu(chtext, "priceblock_ourprice_row{tld}priceblock_ourprice_lbl{tld}priceblock_ourprice", "");

                if (Str_price_value.Length > 60) { Str_price_value = tiqu(chtext, "", "</span>"); Str_price_value = tiqu(chtext, ">EUR", "</span>"); }

                // The same 60-character limit applies: an over-long match is cut at its first
                // "</span>", cleared if still too long and left without a prefix if the cut made
                // it short enough, while a short match gets the "EUR" prefix.
                if (Str_price_value.Length > 60) { Str_price_value = tiqu(Str_price_value, "", "</span>"); if (Str_price_value.Length > 60) { Str_price_value = ""; } } else { Str_price_value = "EUR" + Str_price_value; }

            }




            return Str_price_value;
        }


        /// <summary>
        /// Strips the {ok123} labels from a list of labelled image lines and returns the bare URLs,
        /// one per line. Lines without a label after their first character are dropped, so the
        /// result can hold fewer lines than the input. Runs of blank lines are collapsed, and up to
        /// two line breaks are trimmed from each end.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            string jpg_filename = "";
            string bbndb = "";
            string[] heicha = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string str in heicha)
            {

                bbndb = str;

                // IndexOf greater than 0 drops unlabelled lines and also lines that begin with
                // "{ok123}".
                if (bbndb.IndexOf("{ok123}") > 0)
                {
                    // Keeps the URL part in front of the first label.
                    bbndb = Regex.Split(bbndb, "{ok123}", RegexOptions.IgnoreCase)[0];


                    if (bbndb.IndexOf("arge123images") > 0)
                    {

                        string wertas = "https://images" + tiqu(bbndb ?? "", "https://large123images", "");
                        bbndb = wertas;
                        if (wertas.IndexOf("arge123images") > 0)
                        {
                            string[] sdfgsd = Regex.Split(wertas, "arge123images", RegexOptions.IgnoreCase);
                            bbndb = "https://images" + sdfgsd[1];

                        }

                    }
                    else if (bbndb.IndexOf("arge123images") > 0)
                    {

                        string wertas = "https://images" + tiqu(bbndb ?? "", "https://large123images", "");
                        bbndb = wertas;
                        if (wertas.IndexOf("arge123images") > 0)
                        {
                            string[] sdfgsd = Regex.Split(wertas, "arge123images", RegexOptions.IgnoreCase);
                            bbndb = "https://images" + sdfgsd[1];

                        }



                    }

                    jpg_filename = jpg_filename + bbndb + Environment.NewLine;
                }




            }
            
            // Two passes collapse runs of up to four line breaks. The {end} and {str} sentinels
            // then let a replace act only at the very end or start, each pair removing at most two
            // trailing or leading breaks.
            jpg_filename = jpg_filename.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            jpg_filename = jpg_filename.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            jpg_filename = (jpg_filename + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            jpg_filename = (jpg_filename + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            jpg_filename = (jpg_filename + "{end}").Replace("{end}", "");

            jpg_filename = ("{str}" + jpg_filename).Replace("{str}" + Environment.NewLine, "{str}");
            jpg_filename = ("{str}" + jpg_filename).Replace("{str}" + Environment.NewLine, "{str}");
            jpg_filename = jpg_filename.Replace("{str}", "");
            return jpg_filename;

        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Builds one file name per non-empty line of a URL list: Zdy_title, a three-digit
            // running number, the cleaned label from between the first two {ok123} markers, and an
            // extension cut from the URL. Names are joined with line breaks. Blank input lines get
            // no name and use up no number, so names line up with input lines only when the input
            // has no blank lines.
            A0Fc sdwerrw = new A0Fc();
            // Starting at 1001 and dropping the first digit gives zero-padded numbers: 1001 gives
            // "001" and 1012 gives "012". Past 999 lines the numbers start again at "000", because
            // 2000 gives "000".
            int sdgddfgw = 1001;
            string jpg_filename = "";
            string filename = "";
            string hzname = "jpg";
            string[] heicha = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int mm = 0; mm < heicha.Length; mm++)
            {
                if (heicha[mm] == "") { continue; }
                string bbndb = heicha[mm];
                string bbndbbb = "";

                if (bbndb.IndexOf("{ok123}") > 0)
                {
                    string[] ajjaa = Regex.Split(bbndb, "{ok123}", RegexOptions.IgnoreCase);
                    bbndb = ajjaa[0];
                    heicha[mm] = bbndb = ajjaa[0];
                    // The label sits between the first and second {ok123}; an unlabelled line
                    // leaves bbndbbb empty and the name has no label part.
                    bbndbbb = ajjaa[1];
                }

                // The extension is what the two tiqu passes leave of the URL: first cut at a
                // query, fragment or brace marker, then narrowed by the second marker list.
                hzname = sdwerrw.tiqu(bbndb, "", "?{tld}&{tld}#{tld}{");
                hzname = sdwerrw.tiqu(hzname, "/{tld}.{tld}+{tld}_{tld},{tld}0{tld}0{tld}0", "");

                // Example: with Zdy_title "Pic", the third non-empty line labelled "Red" gives
                // "Pic003Red.jpg" when the extension pass leaves "jpg".
                filename = Zdy_title + sdgddfgw.ToString().Substring(1, sdgddfgw.ToString().Length - 1) + long150(bbndbbb) + "." + hzname;
                if (jpg_filename == "") { jpg_filename = filename + Environment.NewLine; } else { jpg_filename = jpg_filename + filename + Environment.NewLine; }

                sdgddfgw++;
            }
            jpg_filename = Fuc.qu_tou_wei(jpg_filename, Environment.NewLine);
            return jpg_filename;
        }
        /// <summary>
        /// Cleans a label for use inside a file name: quote, backslash and colon become "_", "*"
        /// becomes "X", and "/" becomes a space. The label is then cut at its first line feed, "?",
        /// "&gt;", "&lt;" or "|". A label of 150 or more characters is cut to its first 150.
        /// </summary>
        private string long150(string str)
        {
            str = (str ?? "").Replace("\"", "_");
            str = (str ?? "").Replace("\\", "_");
            str = (str ?? "").Replace(":", "_");
            str = (str ?? "").Replace("*", "X");
            str = (str ?? "").Replace("/", " ");
            string xcc = "";


            // The characters already replaced above never reach their {g} replacements, so only
            // line feed, "?", ">", "<" and "|" end the label here.
            str = (str + "{g}").Replace("\"", "_").Replace("\\", "_").Replace(":", "_").Replace("\n", "{g}").Replace(":", "{g}").Replace("*", "{g}").Replace("?", "{g}").Replace(">", "{g}").Replace("<", "{g}").Replace("|", "{g}").Replace("\"", "{g}").Replace("\\", "{g}").Replace("/", "_");
            string[] asdfa = Regex.Split(str, "{g}", RegexOptions.IgnoreCase);
            str = asdfa[0];

            if ((str + "1").Length < 150) { xcc = str; } else { xcc = str.Substring(0, 150); }

            return xcc;
        }

        /// <summary>
        /// Cleans a title, keeping the part before the first line break, angle bracket or one of
        /// # ? | /, and at most 229 characters of it. An empty title is replaced by the current
        /// time as "yyyyMMddhhmmss", so the name is never empty. Note that hh is the 12-hour clock.
        /// </summary>
        private string long230(string str)
        {
            // Quote, backslash and colon become "_" and "*" becomes "X" before the split, so these
            // four never cut the title short.
            str = (str ?? "").Replace("\"", "_");
            str = (str ?? "").Replace("\\", "_");
            str = (str ?? "").Replace(":", "_");
            str = (str ?? "").Replace("*", "X");
            string xcc = "";
            string[] asdfa = Regex.Split((str + "{g}").Replace("\"", "_").Replace("\\", "_").Replace(":", "_").Replace("\n", "{g}").Replace("#", "{g}").Replace(":", "{g}").Replace("*", "{g}").Replace("?", "{g}").Replace(">", "{g}").Replace("<", "{g}").Replace("|", "{g}").Replace("\"", "{g}").Replace("\\", "{g}").Replace("/", "{g}"), "{g}", RegexOptions.IgnoreCase);
            str = asdfa[0];

            if ((str + "1").Length <= 230) { xcc = str; } else { xcc = (str + "1").Substring(0, 229); }
            if ((xcc.Length < 1)) { xcc = System.DateTime.Now.ToString("yyyyMMddhhmmss"); }
            return xcc;
        }

        /// <summary>
        /// Forwards to A0Fc.swte only when usr.username contains "盒子" after its first character; a
        /// name that lacks it, or starts with it, returns without doing anything.
        /// </summary>
        public void swte(string shtml, string name)
        {
            A0Fc daA0Fc = new A0Fc();
            if (usr.username.IndexOf("盒子") < 1) { return; }
            daA0Fc.swte(shtml, name);
        }

        public string shipin_to_url(string newtext)
        {
            // Collects distinct video URLs (.mpg, .mp4 or .flv) from text into a newline-separated
            // list; text shorter than 20 characters returns "". A URL runs from "http" to the
            // first apostrophe, quote, whitespace, "^" or "<", and that terminating character is
            // dropped from the stored URL.
            if (newtext.Length < 20) { return ""; }

            string jpg_ = "";
            // Putting a quote before each ")" ends a URL written inside url(...) at the
            // parenthesis.
            newtext = newtext.Replace(")", "\")");
            if (("1" + newtext).IndexOf("http") > 0)
            {
                string patternHREF = "http(.*?)['\"^\\s^<]";

                // Each ";" becomes a quote plus a line break, so semicolon-separated values end
                // the match there.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine); newtext = newtext.Replace(";", "\"" + Environment.NewLine); newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                MatchCollection matchesHREF = Regex.Matches(newtext, patternHREF, RegexOptions.IgnoreCase);
                for (int i = 0; i < matchesHREF.Count; i++)
                {
                    string sssssssssssssssssjj;
                    string ggg;
                    sssssssssssssssssjj = matchesHREF[i].Value.ToLower();
                    if (sssssssssssssssssjj.IndexOf(".mpg") > 0 | sssssssssssssssssjj.IndexOf(".mp4") > 0 | sssssssssssssssssjj.IndexOf(".flv") > 0)
                    {


                        ggg = matchesHREF[i].Value;

                        string gggg = sssssssssssssssssjj;
                        // When several extensions appear, the later check wins (.flv over .mp4
                        // over .mpg), and m ends one character before that extension's dot.
                        int m1 = gggg.IndexOf(".mpg");
                        int m2 = gggg.IndexOf(".mp4");
                        int m3 = gggg.IndexOf(".flv");
                        int m = 0;
                        if (m1 > 0) { m = m1; }
                        if (m2 > 0) { m = m2; }
                        if (m3 > 0) { m = m3; }
                        m = m - 1;
                        int m5 = matchesHREF[i].Value.Length;
                        m5 = m5 - 1;
                        ggg = matchesHREF[i].Value.Substring(0, m5);
                        gggg = matchesHREF[i].Value.Substring(0, m);

                        if (m > 5 && ("{s}" + jpg_.ToLower()).IndexOf(gggg.ToLower()) < 1)
                        {
                            jpg_ = jpg_ + ggg + Environment.NewLine;
                        }

                    }
                }
            }

            if (jpg_ != null)
            {
                jpg_ = jpg_.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                // A line ending in .swf is renamed to end in .mp4.
                jpg_ = jpg_.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                if (jpg_ != null)
                {

                    jpg_ = jpg_.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    jpg_ = jpg_.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    // Same end and start trimming as in JPG_Save_filename.
                    jpg_ = (jpg_ + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    jpg_ = (jpg_ + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    jpg_ = (jpg_ + "{end}").Replace("{end}", "");

                    jpg_ = ("{str}" + jpg_).Replace("{str}" + Environment.NewLine, "{str}");
                    jpg_ = ("{str}" + jpg_).Replace("{str}" + Environment.NewLine, "{str}");
                    jpg_ = jpg_.Replace("{str}", "");
                }
            }


            return jpg_;
        }


        public string flieformat(string name)
        {
            // Removes "<", ">", backslash, "*", ":", "?", quote, spaces and line breaks and turns
            // "/" into "_", so an alt text of "Blue / Large" becomes "Blue_Large".
            return ((((((((((name ?? "").Replace("<", "") ?? "").Replace(">", "") ?? "").Replace("\\", "") ?? "").Replace("/", "_") ?? "").Replace("*", "") ?? "").Replace(":", "") ?? "").Replace("?", "") ?? "").Replace("\"", "") ?? "").Replace(" ", "") ?? "").Replace(Environment.NewLine, "");
        }




        private string jichuli(string jiinfo)
        {

            return jiinfo;

        }

    

        private string A_html_B_html_1500fc(string need1500)
        {
            need1500 = need1500.Replace("._SX38_SY50_CR,0,0,38,50_.png", ".png");
            need1500 = need1500.Replace("._SR38,50_.png", ".png");
            need1500 = need1500.Replace("._SR38,50_.png", ".png");
            need1500 = need1500.Replace("._SR38", ".png?");
            need1500 = need1500.Replace(" .png%", ".png?");
            return need1500;
        }
      
        public string teshuA_jpge(string tsB_html, string tsA_jpg_, string url)
        {
            string A_jpg_ = tsA_jpg_;
            // Rebuilds the A list from the colour blocks of the B text, but only when tsA_jpg_
            // holds neither "jpg" nor "png"; otherwise it returns "" at once.
            if (!(A_jpg_.IndexOf("jpg") < 0 & A_jpg_.IndexOf("png") < 0)) { return ""; }


            string B_temp_html_bz1 = tsB_html;
            B_temp_html_bz1 = tiqu(B_temp_html_bz1, "<script type=\"text/javascript\">", "");
            // Every colour block ends with "]}}],\"", so each split piece holds one colour's image
            // records.
            string[] dsarc1 = Regex.Split(B_temp_html_bz1 + Environment.NewLine, "]}}],\"", RegexOptions.IgnoreCase);


            A_jpg_ = "";
            for (int i = 0; i <= (dsarc1.Length - 1); i++)
            {
                string get_jpg = jpg_to_url(dsarc1[i]);
                get_jpg = Fuc.qu_tou_wei(get_jpg, Environment.NewLine);
                // Only the first URL jpg_to_url finds in each block is kept, giving one image per
                // colour.
                A_jpg_ = A_jpg_ + tiqu(get_jpg, "", Environment.NewLine) + Environment.NewLine;
            }
            A_jpg_ = Fuc.qu_tou_wei(A_jpg_, Environment.NewLine);

            return A_jpg_;
        }

        public string A_JPGbianzhong1(string B_temp_html_bz1, string ABT_fj_yange, string ABT_fj_dq, int iiii)
        {
            A0Fc sdfaa = new A0Fc();

            // Looks for a larger image for one image key inside the B text. The key comes from
            // ABT_fj_yange when that is longer than 15 characters, otherwise from ABT_fj_dq, cut
            // before ".jpg", "._" or ".png". The result has its host restored from large123images
            // to images.
            if (ABT_fj_yange.Length > 15)
            {


                ABT_fj_yange = tiqu(ABT_fj_yange, "", ".jpg{tld}._{tld}.png");
            }
            else { ABT_fj_yange = tiqu(ABT_fj_dq, "", ".jpg{tld}._{tld}.png"); }





            // jpg_head is narrowed to the text between one of the record-start markers (a block
            // end, the colorImages opening or a record separator) and the key. jpg_foot runs on
            // from the key to the record's "}},{\"", so jpg_sdfasd holds the JSON record around
            // the key.
            string jpg_head = tiqu(B_temp_html_bz1, "", ABT_fj_yange);
            jpg_head = tiqu(jpg_head, "]}}],\"{tld}\"colorImages\":{\"{tld}}},{\"", ABT_fj_yange);
            string jpg_foot = tiqu(B_temp_html_bz1, ABT_fj_yange, "");
            jpg_foot = tiqu(jpg_foot, ABT_fj_yange, "}},{\"");
            string jpg_sdfasd = jpg_head + ABT_fj_yange + jpg_foot;
            string kkkkkkkkkk = ABT_fj_dq;

            // Three sources in order: when the page uses "._SL" sizes but the current URL does
            // not, the _SL URL is rebuilt from the record; otherwise the first hiRes URL in the
            // text; otherwise its first quoted http URL.
            if (B_temp_html_bz1.IndexOf("._SL") > 0 & ABT_fj_dq.IndexOf("._SL") < 0)
            {
                string sqr = jpg_sdfasd;

                string left1 = tiqu(sqr, "", "._SL");
                left1 = tiqu(left1, Environment.NewLine + "{tld}:{tld}\":\"{tld}\"", "._SL");
                string right1 = tiqu(sqr, left1 + "._SL", Environment.NewLine + "{tld}:{tld}\":\"{tld}\"");
                kkkkkkkkkk = left1 + "._SL" + right1;

                kkkkkkkkkk = sdfaa.tiqu(kkkkkkkkkk, "\"", "");
                kkkkkkkkkk = sdfaa.tiqu(kkkkkkkkkk, "\"large\"{tld}\"", "");

            }
            else if (B_temp_html_bz1.IndexOf("hiRes\":\"http") > 0)
            {

                kkkkkkkkkk = "http" + sdfaa.tiqu(B_temp_html_bz1, "hiRes\":\"http", "\",\"");


            }
            else
            {
                kkkkkkkkkk = "http" + sdfaa.tiqu(B_temp_html_bz1, "http", "\"");
            }

            kkkkkkkkkk = kkkkkkkkkk.Replace("large123images", "images");
            return kkkkkkkkkk;
        }

        public string A_JPGbianzhong2(string main_temp_html)
        {
            // Picks one preferred URL from a JSON image record; look_canuse_img sets the order.
            return look_canuse_img(main_temp_html);
        }




        //重新获取视频连接
        private string shipin_link(string shtml, string url)
        {
            // Returns the page's video links, newline-separated, and caches them. When the page
            // lacks "{B_shipin}" after its first character and usr.ctrol_in_tiqu is 1, the page is
            // parsed and the links plus their save names go to A0daohang.write_now between marker
            // pairs. In every other case the stored links are read back from between the markers.
            A0daohang vv = new A0daohang();
            string vido = "";
            string Str_jpg = "";



            //B_shipin缓存还有数据就直接调用
            if (shtml.IndexOf("{B_shipin}") < 1 & usr.ctrol_in_tiqu == 1)
            {

                string gdf = shtml;
                // HTML-escaped ampersands are decoded before any URL is taken from the text.
                gdf = gdf.Replace("&amp;", "&");
                for (int qq = 0; qq < 5; qq++)
                {
                    // Each pass cuts up to two "},\"videos\":" sections, each running to the next
                    // "</script>", out of gdf. After each cut it appends the remaining text, with
                    // every escaped "\\/" turned into "_", to vido. The loop makes at most ten
                    // cuts and stops as soon as no "videos" key is left.
                    if (gdf.IndexOf("\"videos\":") <= 0) { break; }
                    string Fullscreen;

                    Fullscreen = tiqu(gdf, "},\"videos\":", "</script>");
                    gdf = gdf.Replace("},\"videos\":" + Fullscreen, "");
                    vido = vido + gdf.Replace("\\\\/", "_");




                    if (gdf.IndexOf("\"videos\":") <= 0) { break; }
                    Fullscreen = tiqu(gdf, "},\"videos\":", "</script>");
                    gdf = gdf.Replace("},\"videos\":" + Fullscreen, "");
                    vido = vido + gdf.Replace("\\\\/", "_");

                }



                // A page with the related-videos header gets that section cut out the same way, up
                // to the buyer-review prefix.
                if (gdf.IndexOf("<h5 class=\"a-size-small vse-cc-header\">相关视频") > 0)
                {
                    string Fullscreen;
                    Fullscreen = tiqu(gdf, "<h5 class=\"a-size-small vse-cc-header\">相关视频", "vse-video-title-prefix-text\"> 买家评论: </span");
                    gdf = gdf.Replace("<h5 class=\"a-size-small vse-cc-header\">相关视频" + Fullscreen, "");
                    vido = vido + gdf.Replace("\\\\/", "_");
                }





                // Any "&amp" left without its semicolon is also turned into "&".
                vido = vido.Replace("&amp", "&");





                //获取shipin
                Str_jpg = shipin_to_url(vido);
                // Names use the "B_0" prefix, the usr.half_filename text and "Vedio", and get the
                // running numbers from Save_filename.
                string Str_savename = Save_filename(Str_jpg, "B_0" + usr.half_filename("展示") + "Vedio");

                // Links go between {B_shipin} and {end_B_shipin} and names between the
                // {B_shipin_savename} pair; the else branch reads the first pair back.
                vv.write_now(shtml + "<scrip>{B_shipin}" + Str_jpg + "{end_B_shipin}!{B_shipin_savename}" + Str_savename + "{end_B_shipin_savename}</scrip>", url);
            }
            else
            {

                // The end marker list also accepts {end_Str_jpg}.
                Str_jpg = tiqu(shtml, "{B_shipin}", "{end_B_shipin}{tld}{end_Str_jpg}");

            }

            return Str_jpg;
        }


        //内容分析
        public bool nr(string shtml, string url)
        {

            // Builds the A list, the B list and the video list for a page, pairs them with file
            // names, fills pub.fie_ddr and pub.fie_name and returns whether the combined list
            // holds any "http" link. In check mode nr returns true as soon as the page shows
            // colour blocks, or when the stored branch is taken, before any list is combined.
            // Lists already stored in the page text are read back instead of being rebuilt.
            string A_jpg = "";
            string A_savename = "";
            string B_jpg = "";
            string B_savename = "";
            string B_temp = "";
            string C_jpg = "";
            string C_savename = "";
            string Str_jpg = "";
            string Str_savename = "";

            A0Fc sdfaa = new A0Fc();


            A0daohang vv = new A0daohang();






            bool nr_check = false;
            // samlldh appends "{nr_check}" for check runs, which this test finds.
            if (shtml.IndexOf("{nr_check") > 0) { nr_check = true; }




            bool shu1 = true;

            //for checkfilelong
            pub.fie_ddr = null;
            // Both shared lists are cleared first, so a check run that returns early leaves them
            // null instead of holding the previous page's arrays.
            pub.fie_name = null;

            string kjjj = "";
            string B_A_html = "";
            // The page title goes into the save link. The value A0daohang.load_path returns for
            // that link is kept in pub.path_df, the folder prefix used by the file writes at the
            // end.
            string http_title_A = vv.http_title(shtml, url + "&lk={ml}");
            string reSaveAs3Link = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0) { reSaveAs3Link = url + "?&lk={ml}&ttii={ti}" + http_title_A + "&end=0"; }
            pub.path_df = vv.load_path(loadfile.tulaodiset("0", "", ""), reSaveAs3Link);

            // A301 is the previously stored link list. The page is parsed again when A301 is
            // longer than 50 characters and the page lacks {Str_jpg}, not all four picture kinds
            // (A, B, C, S) are enabled in usr.pic_bool, or the page lacks "{<kefenlei>}". In every
            // other case the stored lists are read back.
            string A301 = tiqu(shtml, "{Str_jpg}", "{end_Str_jpg}");

            //图片初始化是否成功
            bool Chushihua3 = usr.pic_bool("A") & usr.pic_bool("B") & usr.pic_bool("C") & usr.pic_bool("S");


            //第一次获取有可用数据调用已有数据
            if ((A301.Length > 50) & ((shtml.IndexOf("{Str_jpg}") < 0 | (!Chushihua3)) | (shtml.IndexOf("{<kefenlei>}") < 0)))
            {







                // A_zhutu cuts out the variation list, B_zhanshi the ImageBlockATF script with
                // marked URLs, and B_zhanshi_dgcp the colorImages initial block; escaped "\\/" in
                // the B text becomes "_".
                A_jpg = A_zhutu(shtml, url);
                B_temp = B_zhanshi(shtml, url);

                B_temp = B_temp.Replace("\\\\/", "_");




                string B_temp_dgcp = B_zhanshi_dgcp(shtml, url, B_temp);







                // Video links come from shipin_link, which may itself hand the page to write_now
                // with its own markers.
                C_jpg = shipin_link(shtml, url);
                C_savename = Save_filename(C_jpg, "B_0" + usr.half_filename("展示") + "Vedio");


                // jpg_to_url_A_jpg yields one "URL{ok123}alt{ok123}{ok1234}.jpg" line per list
                // item, which then passes through A0daohang.qutouwei with line breaks.
                string B_A_html_jpg = jpg_to_url_A_jpg(A_jpg);

                Str_jpg = vv.qutouwei(B_A_html_jpg, Environment.NewLine, Environment.NewLine);









                //save A save file name



                A_savename = Save_filename(Str_jpg, "A" + usr.half_filename("产品"));

                // The A names were built from the labelled lines just above, and only now are the
                // labels stripped; doing these two steps the other way round would leave the names
                // without their alt-text part.
                A_jpg = JPG_Save_filename(Str_jpg);

                // kjjj is still empty here, so this upgrade attempt runs whenever A_jpg is longer
                // than 20 characters. Its result only gates the second attempt further down: six
                // or more characters here skip it.
                if (kjjj == "" & A_jpg.Length > 20) { kjjj = A_JPG_SHIBIE_FUC(shtml, A_jpg, "1"); }






                //SAVE B







                string Hidi_one = jpg_to_url(B_temp);

                // Hidi_one, parsed from the raw B text just above, is kept as a fallback B list;
                // B_jpg and B_savename restart empty because the colour loop below appends to
                // them.
                B_jpg = "";
                B_savename = "";
                B_temp = B_temp.Replace("._SX._UX._SY._UY_.jpg", ".jpg");




                // No "]}}],\"" block end means a page without colour variants. The colorImages
                // block is preferred when it is longer than 100 characters, else the B text, and
                // every size token is rewritten to ask for the 1500 size.
                if (B_temp.IndexOf("]}}],\"") < 0)
                {

                    string getazon = B_temp_dgcp;


                    if (B_temp_dgcp.Length > 100) { getazon = B_temp_dgcp; } else { getazon = B_temp; }


                    // Example: "…/I/abc._UX300_.jpg" becomes
                    // "…/I/abc{tongyongjpg}UX1500_.jpg\"300_.jpg". The inserted quote ends the URL
                    // for jpg_to_url's pattern, and the placeholder turns back into "._" after the
                    // loop, leaving "…/I/abc._UX1500_.jpg".
                    if (getazon.IndexOf("_UX") > 0) { getazon = getazon.Replace("._UX", "{tongyongjpg}UX1500_.jpg\""); }
                    if (getazon.IndexOf("_US") > 0) { getazon = getazon.Replace("._US", "{tongyongjpg}US1500_.jpg\""); }
                    if (getazon.IndexOf("_UY") > 0) { getazon = getazon.Replace("._UY", "{tongyongjpg}UY1500_.jpg\""); }
                    if (getazon.IndexOf("_UL") > 0) { getazon = getazon.Replace("._UL", "{tongyongjpg}UL1500_.jpg\""); }
                    if (getazon.IndexOf("_SX") > 0) { getazon = getazon.Replace("._SX", "{tongyongjpg}SX1500_.jpg\""); }
                    if (getazon.IndexOf("_SL") > 0) { getazon = getazon.Replace("._SL", "{tongyongjpg}SL1500_.jpg\""); }
                    if (getazon.IndexOf("_SS") > 0) { getazon = getazon.Replace("._SS", "{tongyongjpg}SS1500_.jpg\""); }
                    if (getazon.IndexOf("_SY") > 0) { getazon = getazon.Replace("._SY", "{tongyongjpg}SY1500_.jpg\""); }
                    if (getazon.IndexOf("_YY") > 0) { getazon = getazon.Replace("._YY", "{tongyongjpg}YY1500_.jpg\""); }
                    if (getazon.IndexOf("_SL") > 0) { getazon = getazon.Replace("._SL", "{tongyongjpg}SL1500_.jpg\""); }

                    // Tokens written as "._AC_UX" and the like escaped the first pass because
                    // "AC_" sits between the dot and the size letters; this pass rewrites them the
                    // same way.
                    if (getazon.IndexOf("_AC_") > 0)
                    {
                        string get_AC = "_AC_";

                        if (getazon.IndexOf("_UX") > 0) { getazon = getazon.Replace("." + get_AC + "UX", "{tongyongjpg}UX1500_.jpg\""); }
                        if (getazon.IndexOf("_US") > 0) { getazon = getazon.Replace("." + get_AC + "US", "{tongyongjpg}US1500_.jpg\""); }
                        if (getazon.IndexOf("_UY") > 0) { getazon = getazon.Replace("." + get_AC + "UY", "{tongyongjpg}UY1500_.jpg\""); }
                        if (getazon.IndexOf("_UL") > 0) { getazon = getazon.Replace("." + get_AC + "UL", "{tongyongjpg}UL1500_.jpg\""); }
                        if (getazon.IndexOf("_SX") > 0) { getazon = getazon.Replace("." + get_AC + "SX", "{tongyongjpg}SX1500_.jpg\""); }
                        if (getazon.IndexOf("_SL") > 0) { getazon = getazon.Replace("." + get_AC + "SL", "{tongyongjpg}SL1500_.jpg\""); }
                        if (getazon.IndexOf("_SS") > 0) { getazon = getazon.Replace("." + get_AC + "SS", "{tongyongjpg}SS1500_.jpg\""); }
                        if (getazon.IndexOf("_SY") > 0) { getazon = getazon.Replace("." + get_AC + "SY", "{tongyongjpg}SY1500_.jpg\""); }
                        if (getazon.IndexOf("_YY") > 0) { getazon = getazon.Replace("." + get_AC + "YY", "{tongyongjpg}YY1500_.jpg\""); }
                        if (getazon.IndexOf("_SL") > 0) { getazon = getazon.Replace("." + get_AC + "SL", "{tongyongjpg}SL1500_.jpg\""); }

                    }

                    B_jpg = jpg_to_url(getazon, "导出jeg图片");

                    B_savename = Save_filename(B_jpg, "B" + usr.half_filename("展示"));




                }
                else
                {
                    // With colour blocks present the colorImages block is not used, and an A list
                    // under 14 characters is rebuilt from the colour blocks by teshuA_jpge.
                    B_temp_dgcp = "";
                    B_temp_dgcp = "";


                    if (A_jpg.Length < 14)
                    {
                        A_jpg = "";
                        A_jpg = teshuA_jpge(B_temp, A_jpg, url);
                        A_savename = Save_filename(A_jpg, "A" + usr.half_filename("产品"));
                    }

                }




                string A_tempall = "";
                B_temp = B_temp.Replace("\\\\/", "_");


                string xcc;
                xcc = "";



                // When the page holds colour blocks, a 600-character window starting at the first
                // block end anchors B_temp. If more than 500 characters come before it and more
                // than 600 after, B_temp becomes the script text around the window, from a
                // "<script " marker before it to "</script>" after it.
                if (shtml.IndexOf("]}}],\"") > 0)
                {

                    int m = shtml.IndexOf("]}}],\"");
                    int m2 = shtml.Length;

                    string mi1 = shtml.Substring(m, Math.Min(600, m2 - m));

                    if (m > 500 & (m2 - m) > 600)
                    {
                        string[] asd = Regex.Split(shtml.Replace(mi1, "{fenge00001}"), "{fenge00001}", RegexOptions.IgnoreCase);
                        string Str1 = asd[0];
                        string Str2 = asd[1];
                        Str1 = tiqu(Str1, "<script ", "");
                        Str2 = tiqu(Str2, "", "</script>");
                        B_temp = Str1 + mi1 + Str2;
                        B_temp = B_temp.Replace("\\\\/", "_");

                    }

                    // Check mode stops here, once the page is known to hold colour blocks.
                    if (nr_check) { return true; }


                    // The page text is handed to write_now again with "<kefenlei>" appended.
                    vv.write_now(shtml + "<kefenlei>", url);

                    if (shtml.IndexOf("\"dimensionValuesData\" : [[") > 0)
                    {

                        string ax = tiqu(shtml, "\"dimensionValuesData\" : [[", "");
                        ax = tiqu(ax, "", "\"isIconPresentForDimensionValue\" :");
                        ax = tiqu(ax, "", "\"asinVariationValues\" : ");
                        ax = tiqu(ax, "", "\"asinToDimensionIndexMap\" : ");
                        ax = tiqu(ax, "", "\"reactId\" : ");
                        ax = tiqu(ax, "", "]],");

                        if (ax.IndexOf("\"],[\"") <= 0)
                        {
                            xcc = "view";
                        }

                    }

                    // aass holds one piece per colour block, BA_html one entry per A line.
                    string[] aass = Regex.Split(B_temp, "]}}],\"", RegexOptions.IgnoreCase);
                    string[] BA_html = Regex.Split(A_jpg + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);


                    // When there are no more A lines than colour blocks, BA_html is replaced by
                    // empty entries so that the loop runs once per block. Three blocks give three
                    // line breaks, a four-element split and three passes, since the loop stops one
                    // short of the length.
                    if (BA_html.Length <= aass.Length)
                    {

                        string nn = "";
                        for (int jjj = 0; jjj < aass.Length; jjj++)
                        {
                            nn = nn + Environment.NewLine;
                        }

                        BA_html = Regex.Split(nn, Environment.NewLine, RegexOptions.IgnoreCase);


                    }





                    // xx_smal has as many commas as BA_html has entries, so each per-colour array
                    // gets a spare slot: four entries split into five empty strings, and indexes 0
                    // to 2 are used.
                    string xx_smal = ",";
                    for (int jjj = 0; jjj < BA_html.Length - 1; jjj++)
                    {
                        xx_smal = xx_smal + ",";
                    }

                    string[] smname = Regex.Split(xx_smal, ",", RegexOptions.IgnoreCase);
                    string[] savename = Regex.Split(xx_smal, ",", RegexOptions.IgnoreCase);
                    string[] bb2 = Regex.Split(xx_smal, ",", RegexOptions.IgnoreCase);
                    string[] bb2_sv = Regex.Split(xx_smal, ",", RegexOptions.IgnoreCase);


                    string ertt = "";
                    B_A_html = "";




                    // dsaa is a working copy that loses each colour block once it has been read,
                    // so the next pass finds the next colour at the same marker.
                    string dsaa = B_temp;

                    for (int j = 0; j < BA_html.Length - 1; j++)
                    {
                        ertt = "";
                        bb2[j] = "";
                        bb2_sv[j] = "";
                        smname[j] = "";

                        int get_tm = 0;
                        string strs1 = "";
                        string strs2 = "";

                        string fangshi = "sku有色";

                        if (BA_html.Length > 1 & A_jpg.Length > 15 & Regex.Split(A_jpg, Environment.NewLine, RegexOptions.IgnoreCase).Length >= BA_html.Length - 2) { fangshi = "sku有色"; }
                        fangshi = "sku无色";


                        switch (fangshi)
                        {


                            //多色时使用新方法获取jpg
                            case "sku有色":
                                {



                                    string XCODE = sdfaa.tiqu(BA_html[j], "", "._");
                                    XCODE = sdfaa.tiqu(XCODE, "", ".jpg");
                                    XCODE = sdfaa.tiqu(XCODE, "", ".png");
                                    XCODE = sdfaa.tiqu(XCODE, "", ".tif");
                                    XCODE = sdfaa.tiqu(XCODE, "", "?");
                                    XCODE = sdfaa.tiqu(XCODE, "/images/{tld}amazon.com/", "");


                                    string sqrtl = B_temp;

                                    if (("{s}" + sqrtl).IndexOf(XCODE) < 1)
                                    {
                                        get_tm = 1;
                                        string cv_XXX = "";
                                        cv_XXX = tiqu(shtml, XCODE, "");
                                        cv_XXX = tiqu(cv_XXX, "", "</button>");
                                        cv_XXX = tiqu(cv_XXX, "", "<span class=\"xoverlay\"></span>");
                                        cv_XXX = tiqu(cv_XXX, "", "<div");

                                        cv_XXX = tiqu(cv_XXX, "", ">");
                                        cv_XXX = tiqu(cv_XXX, "alt=\"", "");
                                        cv_XXX = tiqu(cv_XXX, "", "\"");
                                        cv_XXX = cv_XXX.Replace("/", "_");



                                        XCODE = sdfaa.tiqu(sqrtl, "\"colorImages\":{\"", "");
                                        XCODE = sdfaa.tiqu(XCODE, "\"" + cv_XXX + "\":[{", "");
                                        XCODE = sdfaa.tiqu(XCODE, "", "\"large\":\"");
                                        XCODE = sdfaa.tiqu(XCODE, "", "_.jpg");
                                        XCODE = sdfaa.tiqu(XCODE, "", "._");
                                        XCODE = sdfaa.tiqu(XCODE, "http{tld}\\", "");



                                    }


                                    string[] eetr = "_UX,_US,_UY,_UL,_SX,_SL,_SS,_SY,_YY".Split(',');
                                    string uuuuuuuuuuu = "";

                                    for (int h = 0; h < eetr.Length - 1; h++)
                                    {
                                        if (sqrtl.IndexOf(eetr[h]) > 0) { uuuuuuuuuuu = eetr[h] + ","; }
                                    }
                                    string[] uuzzzgg = uuuuuuuuuuu.Split(',');




                                    string sXCODE = "";
                                    if (("{s}" + sqrtl).IndexOf(XCODE) < 1)
                                    {
                                        sXCODE = sdfaa.tiqu(shtml, XCODE, "<style type=\"text / css\">{tld}href=\"/dp/{tld}</div>{tld}/>");
                                        sXCODE = sXCODE.Replace("\\\\/", "_");
                                        sXCODE = sdfaa.tiqu(sXCODE, "alt=\"", "");
                                        sXCODE = sdfaa.tiqu(sXCODE, "alt=\"", "\"");
                                        XCODE = "\"" + sXCODE + "\":[";
                                    }



                                    if (("{s}" + sqrtl).IndexOf(XCODE) > 0)
                                    {

                                        smname[j] = sdfaa.tiqu(sqrtl, "", XCODE);
                                        smname[j] = sdfaa.tiqu(smname[j], "]}}],\"{tld}\"colorImages\":{\"", XCODE);
                                        smname[j] = sdfaa.tiqu(smname[j], "]}}],\"{tld}\"colorImages\":{\"", "");
                                        smname[j] = sdfaa.tiqu(smname[j], "", "\":[{\"");
                                        smname[j] = sdfaa.tiqu(smname[j], "", "\":[{\"\"");


                                        if (sXCODE.Length > 2) { smname[j] = sXCODE; } else { smname[j] = long150(smname[j]); }


                                        string left_b = XCODE + sdfaa.tiqu(sqrtl, XCODE, "]}}],\"");
                                        left_b = sdfaa.tiqu(left_b, "", "}},{\"");
                                        string right_b = sdfaa.tiqu(sqrtl, "", left_b);
                                        right_b = sdfaa.tiqu(right_b, "}}],", "");
                                        right_b = sdfaa.tiqu(right_b, "\"ImageBlockTwisterView\",\"", "");
                                        right_b = sdfaa.tiqu(right_b, "\"landingAsinColor\":\"", "");



                                        right_b = sdfaa.tiqu(right_b, "<script type=\"text/javascript\">", "");

                                        right_b = sdfaa.tiqu(right_b, ",\"landingAsinColor\":", "");

                                        string extracted_element = right_b + left_b;



                                        if (A_JPGbianzhong2(extracted_element).Length > 15)
                                        {
                                            ertt = A_JPGbianzhong2(extracted_element) + "?{ok123}" + smname[j] + "{ok123}.jpg";


                                        }


                                        sqrtl = B_temp;
                                        strs1 = sdfaa.tiqu(sqrtl, left_b, "");
                                        strs1 = extracted_element + sdfaa.tiqu(strs1, "", "]}}],\"");



                                        if ((xcc.Length > 0 & smname[j].Length < 1))
                                        {
                                            smname[j] = "view";

                                        }

                                        smname[j] = long150(smname[j]);
                                        bb2[j] = jpg_to_url_Bjpg(strs1, "}},{\"");
                                        bb2_sv[j] = Save_filename(bb2[j], "B" + (12301 + j).ToString().Replace("123", "") + smname[j] + usr.half_filename("展示"));


                                    }

                                    break;
                                }

                            //单色时候  内容绝对不会有问题但是第一个颜色的名称是之前的，因此必须重置下，记得首次进来前要初始化

                            case "sku无色":
                                {


                                    // Reads the colour block right after the colorImages opening;
                                    // its key in front of "\":[{\"" is the colour name. The
                                    // Replace then removes that block and its end marker but puts
                                    // the opening back, so
                                    // "\"colorImages\":{\"Red\":[…]}}],\"Blue\":[…" turns into
                                    // "\"colorImages\":{\"Blue\":[…".
                                    smname[j] = "";
                                    if (("{s}" + dsaa).IndexOf("\",\"colorImages\":{\"") > 0 & ("{s}" + dsaa).IndexOf("]}}],\"") > 0)
                                    {
                                        strs1 = sdfaa.tiqu("{s}" + dsaa, "\",\"colorImages\":{\"", "]}}],\"");
                                        strs1 = sdfaa.tiqu(strs1, "", "]}}],\"");
                                        strs1 = sdfaa.tiqu(strs1, "", "]}}],\"");
                                        smname[j] = sdfaa.tiqu(strs1, "", "\":[{\"");
                                        smname[j] = sdfaa.tiqu(smname[j], "", "\":[{\"\"");
                                        dsaa = dsaa.Replace("\",\"colorImages\":{\"" + strs1 + "]}}],\"", "\",\"colorImages\":{\"");
                                    }
                                    //兼容最后一个突变
                                    else
                                    {

                                        // Reached when dsaa lacks either the colorImages opening
                                        // or any block end. With the opening still there, the last
                                        // colour is read and its block removed; otherwise the
                                        // index and the remaining text are appended to usr.errlog.
                                        if (("{s}" + dsaa).IndexOf("\",\"colorImages\":{\"") > 0)
                                        {
                                            strs1 = sdfaa.tiqu("{s}" + dsaa, "\",\"colorImages\":{\"", "]}}],\"");
                                            strs1 = sdfaa.tiqu(strs1, "", "]}}],\"");


                                            //剔除颜色开始
                                            dsaa = dsaa.Replace("\",\"colorImages\":{\"" + strs1 + "]}}],\"", "");

                                            smname[j] = sdfaa.tiqu(strs1, "", "\":[{\"");
                                            smname[j] = sdfaa.tiqu(smname[j], "", "\":[{\"\"");
                                        }
                                        else
                                        {
                                            usr.errlog = usr.errlog + "[" + j.ToString() + "]" + dsaa.ToString() + "/";
                                        }
                                    }



                                    // bb2 gets one preferred URL per image record, split at
                                    // "}},{\"". The name prefix comes from 12301 + j with "123"
                                    // removed, so j = 0 gives "01" and j = 5 gives "06".
                                    smname[j] = long150(smname[j]);
                                    bb2[j] = jpg_to_url_Bjpg(strs1, "}},{\"");
                                    bb2_sv[j] = Save_filename(bb2[j], "B" + (12301 + j).ToString().Replace("123", "") + smname[j] + usr.half_filename("展示"));

                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }



                        if (smname[j].Length >= 1 & bb2[j].Length > 10)
                        {
                            // A colour with a name and a list longer than 10 characters gets a
                            // folder tag on every line, for j = 0 "?{mulu123}B00__Red{fenge}":
                            // "B123400" with "B1234" replaced by "B". Other colours add nothing.
                            bb2[j] = (bb2[j] + Environment.NewLine).Replace(Environment.NewLine, "?{mulu123}" + ("B" + (123400 + j).ToString()).Replace("B1234", "B") + "__" + smname[j] + "{fenge}" + Environment.NewLine);
                        }
                        else
                        {
                            bb2[j] = "";
                        }



                        // Each colour's URLs and names are appended to B_jpg and B_savename in the
                        // same order.
                        bb2[j] = Fuc.qu_tou_wei(bb2[j], Environment.NewLine);
                        A_tempall = A_tempall + Environment.NewLine + Fuc.qu_tou_wei(ertt, Environment.NewLine);
                        B_jpg = Fuc.qu_tou_wei(B_jpg, Environment.NewLine) + Environment.NewLine + (bb2[j]);
                        B_savename = Fuc.qu_tou_wei(B_savename, Environment.NewLine) + Environment.NewLine + (bb2_sv[j]);



                        if (get_tm == 1) { A_tempall = ""; }



                    }



                    //判断替换
                    if (A_tempall.Length > 30 & A_tempall.Length > A_jpg.Length)
                    {

                        // The per-colour list replaces A_jpg only when it is longer than 30
                        // characters and longer than A_jpg; its "800_" size tokens are raised to
                        // "1500_".
                        A_tempall = A_tempall.Replace("800_", "1500_");


                        if (A_jpg.Length > 30)
                        {
                            A_jpg = A_tempall;






                            A_savename = Save_filename(A_jpg, "A" + usr.half_filename("产品"));

                        }
                        else
                        {
                            A_jpg = A_tempall;
                            A_savename = Save_filename(A_jpg, "A" + usr.half_filename("产品"));



                        }

                    }



                }
                // Completes the size rewrite made before jpg_to_url: the placeholder becomes "._"
                // again.
                B_jpg = B_jpg.Replace("{tongyongjpg}", "._");



                // When the {tldbiaoliu} placeholder appears, it becomes a 1500 size suffix
                // followed by "?", and the whole list is then cut before its first "?".
                if (B_jpg.IndexOf("{tldbiaoliu}") > 0)
                { B_jpg = B_jpg.Replace("{tldbiaoliu}", "._US1500_.jpg?"); B_jpg = tiqu(B_jpg, "", "?"); }



                // When the built B list has no "amazon" URL but the raw parse in Hidi_one does,
                // the raw one replaces it with fresh names.
                if (Hidi_one.IndexOf("amazon") > 0 & B_jpg.IndexOf("amazon") < 1)
                {
                    B_jpg = Hidi_one;

                    B_savename = Save_filename(B_jpg, "B" + usr.half_filename("展示"));


                }






                // An A list still holding ">" or a quote has markup left in it. It is parsed into
                // plain URLs again, and its names get the suffix "（大图见目录）".
                if (("retrt" + A_jpg).IndexOf(">") > 0 | ("retrt" + A_jpg).IndexOf("\"") > 0)
                {
                    A_jpg = jpg_to_url(A_jpg); A_savename = Save_filename(A_jpg, "A" + usr.half_filename("产品") + "（大图见目录）");
                }



                // Second upgrade attempt, against the B text, when the first gave fewer than six
                // characters and the A list has no "_SL" size. Any exception is swallowed, and a
                // result over 20 characters replaces A_jpg.
                if (kjjj.Length < 6 & B_temp.Length > 20 & A_jpg.IndexOf("_SL") < 1)
                {
                    try
                    {
                        kjjj = A_JPG_SHIBIE_FUC(B_temp, A_jpg, "2");
                    }
                    catch { }

                    if (kjjj.Length > 20)
                    {
                        A_jpg = kjjj;
                        A_savename = Save_filename(A_jpg, "A" + usr.half_filename("产品"));

                    }


                }






                try
                {
                    if (Regex.Split(A_jpg, Environment.NewLine, RegexOptions.IgnoreCase) != Regex.Split(A_jpg, Environment.NewLine, RegexOptions.IgnoreCase))
                    {
                        A_savename = Save_filename(A_jpg, "A" + usr.half_filename("产品"));
                    }
                }
                catch { }






                //判断符不符
                Str_jpg = "";


                // The combined list is the A list, then the B list, then the videos when "S" is
                // enabled; the "C" flag adds nothing. URLs and names are added in the same order
                // so that pub.fie_ddr and pub.fie_name pair by index.
                if (usr.pic_bool("A"))
                {
                    Str_jpg = A_jpg; Str_savename = A_savename;
                }

                if (usr.pic_bool("B"))
                {
                    Str_jpg = Str_jpg + Environment.NewLine + B_jpg;
                    Str_savename = Str_savename + Environment.NewLine + B_savename;
                }

                if (usr.pic_bool("C"))
                {
                }

                if (usr.pic_bool("S"))
                {
                    Str_jpg = Str_jpg + Environment.NewLine + C_jpg + Environment.NewLine;
                    Str_savename = Str_savename + Environment.NewLine + C_savename + Environment.NewLine;
                }




                // Any large123images host left from the B marking is turned back into images.
                Str_jpg = Str_jpg.Replace("large123images", "images");
                Str_jpg = Fuc.qu_tou_wei(Str_jpg, Environment.NewLine);
                Str_savename = Fuc.qu_tou_wei(Str_savename, Environment.NewLine);

                // Quotes in names become "_". The page is then handed to write_now with the lists
                // between {Str_jpg}/{end_Str_jpg} and {Str_savename}/{end_Str_savename}, the
                // markers the else branch reads.
                Str_savename = Str_savename.Replace("\"", "_");






                //写入数据
                vv.write_now(shtml + "<scrip>{Str_jpg}" + Str_jpg + "{end_Str_jpg}!{Str_savename}" + Str_savename + "{end_Str_savename}</scrip>", url);
            }
            else
            {

                // Stored branch: check mode returns true without reading; otherwise both lists
                // come back from between the markers.
                if (nr_check) { return true; }
                Str_jpg = tiqu(shtml, "{Str_jpg}", "{end_Str_jpg}");
                Str_savename = tiqu(shtml, "{Str_savename}", "{end_Str_savename}");
            }

            //对文件名数量测试
            try
            {
                pub.fie_ddr = Regex.Split(Str_jpg, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(Str_savename, Environment.NewLine, RegexOptions.IgnoreCase);
                // shu1 is what nr returns once the list is known to hold "http"; an exception
                // while splitting makes it false.
                if (pub.fie_ddr.Length < 1) { shu1 = false; } else { shu1 = true; }

            }
            catch { shu1 = false; }



            //写文件后在匹配内容
            if (("(1" + Str_jpg).IndexOf("http") < 1) { return false; }

            //写测试文件一系列
            if (usr.nowstate != "test" & usr.username != null & usr.username != "" & usr.username != "demo_test" & (!(Fuc.FUC_yanshi_ing())))
            {

                // nr has already returned false when the combined list holds no "http" at all,
                // after filling the shared arrays. Files are written only when the state is not
                // "test", the user name is set and not "demo_test", and Fuc.FUC_yanshi_ing() is
                // false. The plain link list also needs usr.pic_picfile == 1.
                if (usr.pic_picfile == 1) { System.IO.File.WriteAllText(pub.path_df + "Show_all_link.txt", Str_jpg, Encoding.GetEncoding("utf-8")); }

                System.IO.File.WriteAllText(pub.path_df + "ShowDetail[备注打开自动加载在线图片较慢].html", showdetailfuc(pub.fie_ddr, pub.fie_name), Encoding.GetEncoding("utf-8"));

            }


            return shu1;

        }


        public string showdetailfuc(string[] fie_ddr, string[] fie_name)
        {

            // Builds a preview page with one img per URL holding "jpg" or "png" after its first
            // character, with the name at the same index as alt text. It stops at the end of the
            // shorter array, at the first empty entry in either, or after index 600, so at most
            // 601 images are listed.
            string showdetail = "载入图片示意<br>";
            string[] BASE_nn = fie_ddr;
            string[] BASE_file = fie_name;

            //获取文件内容
            for (int i = 0; i < BASE_nn.Length; i++)
            {
                if (i >= BASE_file.Length) { break; }
                if (BASE_nn[i] == "" || BASE_file[i] == "" || i > 600) { break; }
                if (BASE_nn[i].IndexOf("jpg") > 0 | BASE_nn[i].IndexOf("png") > 0)
                {
                    showdetail = showdetail + "<img src=\"" + BASE_nn[i] + "\"   alt=\"" + BASE_file[i] + "\"><p></p>";
                }
            }

            return showdetail;
        }




        public string A_JPG_SHIBIE_FUC(string sshtml, string Ajpg, string uurrll)
        {

            // Tries to swap each A line for a larger URL found in the B text's JSON and returns
            // the new list, or "" when that comes out at 10 characters or less. Input holding
            // "1500" after its first character, or a page without the "}}],\"" record end, is
            // returned unchanged.
            A0daohang asdwer = new A0daohang();

            A0Fc nngg = new A0Fc();

            string A_jpg;




            bool shibie1 = false;
            if (Ajpg.IndexOf("1500") > 0) { return Ajpg; }
            if (sshtml.IndexOf("}}],\"") < 1) { return Ajpg; }



            A_jpg = "";
            sshtml = sshtml.Replace("._SX38_SY50_CR,0,0,38,50_.", ".");


            string hh_html = sshtml;
            string A_html = Ajpg;

            A_html = asdwer.qutouwei(A_html, Environment.NewLine, Environment.NewLine);



            string[] fff = Regex.Split(Ajpg, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int m = 0; m < fff.Length; m++)
            {

                string fff_bef = fff[m];
                hh_html = sshtml;

                // The lookup key is the URL cut before its first "._", ".jpg", ".bmp" or ".png";
                // the appended "._" gives the last marker something to match on a URL that has
                // none of them. Keys of 12 characters or less are not looked up.
                fff[m] = tiqu(fff[m] + "._", "", "._{tld}.jpg{tld}.bmp{tld}.png{tld}._");


                string before_jpg = Environment.NewLine;

                string after_jpg = "";
                if (fff[m].Length > 12)
                {
                    // The record after the key and "\",\"" is cut at the first record end, and
                    // look_canuse_img picks its best URL. A pick longer than 10 characters
                    // replaces the line; otherwise the original line stays.
                    after_jpg = tiqu(hh_html, fff[m] + "\",\"", "]}}]},\"");
                    after_jpg = tiqu(after_jpg, fff[m] + "\",\"", "\"]}},{\"");
                    after_jpg = tiqu(after_jpg, fff[m] + "\",\"", "\"]}},{\"");


                    string newsjr = look_canuse_img(after_jpg);

                    if (newsjr.Length > 10)
                    {

                        fff_bef = newsjr;

                    }

                }

                // Lines are appended one at a time, so the output keeps the input order.
                A_jpg = Fuc.qu_tou_wei(A_jpg + Environment.NewLine + fff_bef, Environment.NewLine);



            }
            if (A_jpg.Length > 10) { return A_jpg; }


            return "";

        }









        //备用抓图方法


        public string beiyong(string ailibaba_html, string url)
        {







            // Returns "" unless the page mentions one of the two image host markers tested below.
            // With one present, the result is the page text, dropped when it has neither "jpg" nor
            // the first marker. It is followed by every <ul> block that holds the item id from
            // url, the second host and "jpg".
            string jpg_filename = "";


            string jpg_html = ailibaba_html;

            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {

                jpg_filename = "";
                jpg_html = "";

            }
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {




                string patternHREF_jpg = "<ul[\\s\\S]*?</ul>";


                MatchCollection matchesHREF_JPG = Regex.Matches(ailibaba_html, patternHREF_jpg, RegexOptions.IgnoreCase);
                if (matchesHREF_JPG.Count > 0)
                {
                    for (int i = 0; i < matchesHREF_JPG.Count; i++)
                    {

                        if (matchesHREF_JPG[i].Value.IndexOf(get_itemid(url)) > 0 && matchesHREF_JPG[i].Value.IndexOf("c.aliimg.com") > 0 && matchesHREF_JPG[i].Value.IndexOf("jpg") > 0)
                        {



                            jpg_html =jpg_html + matchesHREF_JPG[i]?.ToString();

                        }
                    }
                }





                jpg_filename = jpg_html + jpg_filename;




            }


            return jpg_filename;
        }



        public string zhanma(string nub)
        {
            // Each digit becomes "T" plus the letter at that digit's position from A, so "105"
            // becomes "TBTATF". The replacements only add letters, so no digit is encoded twice.
            return nub.Replace("0", "TA").Replace("1", "TB").Replace("2", "TC").Replace("3", "TD").Replace("4", "TE").Replace("5", "TF").Replace("6", "TG").Replace("7", "TH").Replace("8", "TI").Replace("9", "TJ");
        }

        //大图获取方法
        public string B_zhanshi(string shtml, string url)
        {


            // Cuts the ImageBlockATF script out of the page and marks its URLs. Plain "large" URLs
            // are renamed to a "del" key. hiRes and main URLs are relabelled "large" with the host
            // spelled large123images, so later steps can tell them apart and restore the host. The
            // result is cut before the hero, static, airy and 360 sections.
            if (url.IndexOf("amazon.co.jp") >= 0)
            {
                shtml = shtml.Replace("\"large\":\"https://images", "\"\"del\":\"https://images");
            }
            else
            {
                shtml = shtml.Replace("\"large\":\"https://images", "\"\"del\":\"https://images");
            }




            // The specific "main" and "MAIN" forms are rewritten first; the general ",\"hiRes\""
            // rewrite would otherwise consume their hiRes part and leave the "main" key behind.
            shtml = shtml.Replace("\"main\",\"hiRes\":\"https://images", "\"\"large\":\"https://large123images");

            shtml = shtml.Replace("\"MAIN\",\"hiRes\":\"https://images", "\"\"large\":\"https://large123images");

            shtml = shtml.Replace(",\"hiRes\":\"https://images", "\"\"large\":\"https://large123images");




            if (shtml.IndexOf("._SL+不调用了") > 0)
            {





                if (shtml.IndexOf("t\":\"PT") > 0)
                {



                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT01\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT02\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT03\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT04\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT05\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT06\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT07\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT08\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT09\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT10\",\"main\":{\"", "_.jpg?");
                    shtml = shtml.Replace("_.jpg\",\"variant\":\"PT10\",\"main\":{\"", "._.jpg?");
                }


                shtml = shtml.Replace("_.jpg\",\"variant\":{\"", "_.jpg?");

                shtml = shtml.Replace("_.jpg\",\"main\":{\"", "_.jpg?");

            }





            if (shtml.IndexOf("\"main\":{\"") > 0)
            {

                // URLs opened with "\"main\":{\"" get the same marking.
                shtml = shtml.Replace("\"main\":{\"https://images", "\"\"large\":\"https://large123images");

                shtml = shtml.Replace("\"main\":{\"https://images", "\"\"large\":\"https://large123images");

                shtml = shtml.Replace("\"main\":{\"https://images", "\"\"large\":\"https://large123images");

            }



            string jpg_html2 = "";

            if (url.IndexOf("amazon.") > 0 | url.IndexOf("amazon.cn") > 0 | url.IndexOf("amazon.ca") > 0 | url.IndexOf("amazon.com") > 0 | url.IndexOf("amazon.es") >= 0 | url.IndexOf("amazon.it") >= 0 | url.IndexOf("amazon.co.jp") > 0 | url.IndexOf("amazon.co.jp") > 0 | url.IndexOf("amazon.co.uk") > 0 | url.IndexOf("amazon.fr") > 0 | url.IndexOf("amazon.de") > 0)
            {

                // Start and end markers are read from configuration through tiqur.
                string ccl = tiqur("A8amazoncom", "B_zhanshi", "T");
                string ccr = tiqur("A8amazoncom", "B_zhanshi", "W");
                //美国带突变

                if (shtml.IndexOf("<input type=\"hidden\" name=\"ASIN\"") < 1 & shtml.IndexOf("<span id=\"twisterNonJsData\">") < 1 & shtml.IndexOf("<li id=\"color_name_0\"") < 1)
                {

                    // A page without any of the three variation markers starts at the
                    // ImageBlockATF registration itself. A variation page first takes the text
                    // from that registration, or from the later ImageBlockATF use, and then
                    // narrows it with the configured markers.
                    ccl = "P.when('A').register(\"ImageBlockATF\", function(A){";

                    jpg_html2 = tiqu(shtml, ccl, "");
                    jpg_html2 = tiqu(jpg_html2, "", ccr);


                }
                else
                {



                    string fdgdfgg5dffgdyy = "P.when('A').register(\"ImageBlockATF\", function(A){";
                    fdgdfgg5dffgdyy = fdgdfgg5dffgdyy + "{tld}P.when('A', 'jQuery', 'ImageBlockATF', 'cf').register";
                    string jpg_html_tmp = tiqu(shtml, fdgdfgg5dffgdyy, "");
                    jpg_html_tmp = tiqu(jpg_html_tmp, "", ccr);



                    jpg_html2 = tiqu(jpg_html_tmp, ccl, "");
                    jpg_html2 = tiqu(jpg_html2, "", ccr);

                }



            }




            jpg_html2 = tiqu(jpg_html2, "", "</script>");



            jpg_html2 = jpg_html2.Replace("\"large\":\"http://", "DEL\":http://g-ecx.");
            jpg_html2 = jpg_html2.Replace("\"thumb\":\"http://", "DEL\":http://g-ecx.");
            jpg_html2 = jpg_html2.Replace("],\"http://", "DEL\":http://g-ecx.");


            // The hero, static, airy and 360 sections after the image data are cut off one after
            // another.
            jpg_html2 = tiqu(jpg_html2, "", "data[\"heroImage\"]");





            jpg_html2 = tiqu(jpg_html2, "", "\"heroImages\":{\"");



            jpg_html2 = tiqu(jpg_html2, "", "\"staticImages\":{\"");
            jpg_html2 = tiqu(jpg_html2, "", ",\"airyConfig\":");

            jpg_html2 = tiqu(jpg_html2, "", "\"enable360Map\":{\"");

            shtml = shtml.Replace("._SR38,50_.jpg", "._SR1500.jpg");




            return jpg_html2;
        }

        //大图获取方法 德国出现了双3*获取的情况

        public string B_zhanshi_dgcp(string shtml, string url, string pass)
        {








            // Marks "main" URLs on the two regional hosts like B_zhanshi does, normalises line
            // endings and cuts out the colorImages initial block up to the script end and the
            // heroImage line.
            shtml = shtml.Replace("\"main\":{\"https://images-na", "\"\"large\":\"https://large123images-na");

            shtml = shtml.Replace("\"main\":{\"https://images-na", "\"\"large\":\"https://large123images-na");

            shtml = shtml.Replace("\"main\":{\"https://images-eu", "\"\"large\":\"https://large123images-eu");




            // All line-ending styles become one placeholder, and then runs collapse. Five in a row
            // become three after the first three-to-one pass and one after the second, and the
            // two-to-one pass catches leftover pairs.
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", Environment.NewLine);
            string jpg_html2 = "";

            if (url.IndexOf("amazon") > 0 | url.IndexOf("amazon.es") >= 0 | url.IndexOf("amazon.ca") >= 0 | url.IndexOf("amazon.it") >= 0 | url.IndexOf("amazon.co.jp") > 0 | url.IndexOf("amazon.co.uk") > 0 | url.IndexOf("amazon.fr") > 0 | url.IndexOf("amazon.de") > 0)
            {



                jpg_html2 = tiqu(shtml, "'colorImages': { 'initial':", "");
                jpg_html2 = tiqu(jpg_html2, "", "</script>");

                jpg_html2 = tiqu(jpg_html2, "", "data[\"heroImage\"]");


            }





            jpg_html2 = jpg_html2.Replace("\"large\":\"http://", "DEL\":http://g-ecx.");
            jpg_html2 = jpg_html2.Replace("\"thumb\":\"http://", "DEL\":http://g-ecx.");
            jpg_html2 = jpg_html2.Replace("],\"http://", "DEL\":http://g-ecx.");


            return jpg_html2;
        }
        //整理出彩图
        private string jingcankao(string shtml)
        {
            A0Fc sdf = new A0Fc();
            string bbs = shtml;
            string lown = "";
            string[] str1 = Regex.Split(bbs, "]},\"", RegexOptions.IgnoreCase);
            if (shtml.IndexOf("'colorImages': { 'initial':") > 0 & str1.Length > 1)
            {
                for (int i = 0; i < str1.Length - 1; i++)
                {
                    str1[i] = str1[i].Replace("jpg\":[", "jpg\",\"");



                    string[] str2 = Regex.Split(str1[i] + "\",\"", "\",\"", RegexOptions.IgnoreCase);
                    int yc = 100;
                    string buf = "";
                    string jpgn = "";
                    string jpgd = "";
                    for (int j = 0; j < str2.Length - 1; j++)
                    {
                        if (str2[j].IndexOf(".jpg") > 0 & yc == 100)
                        {
                            string xctemp = "";
                            xctemp = str2[j];
                            if (xctemp.IndexOf("_.jpg") > 0) { xctemp = tiqu(xctemp, "", "_.jpg") + "_.jpg"; }
                            if (xctemp.IndexOf("_.png") > 0) { xctemp = tiqu(xctemp, "", "_.png") + "_.png"; }
                            if (xctemp.IndexOf("http://") > 0) { xctemp = "http://" + tiqu(xctemp, "http://", ""); }
                            if (xctemp.IndexOf("https://") > 0) { xctemp = "https://" + tiqu(xctemp, "https://", ""); }
                            string ff11 = xctemp;
                            ff11 = tiqu(ff11, "", ".jpg{tld}.png");
                            ff11 = tiqu(ff11, "http://", "");
                            ff11 = tiqu(ff11, "https://", "");
                            buf = tiqu(ff11, "_SL{tld}_UX{tld}_UY{tld}_UL{tld}_SX{tld}_SS{tld}_YY", "");
                            if (buf.Length >= 4 & buf.Length <= 5)
                            {
                                yc = j;
                                jpgn = xctemp;
                                buf = str2[j];
                            }
                            else
                            {
                                jpgd = xctemp;
                            }
                        }
                    }

                    if (yc != 100 & jpgn.Length > 10)
                    {
                        lown = lown + "<img  src=\"" + jpgn + "\">{zhiti}</img>" + Environment.NewLine;
                    }
                    else
                    {
                        string gg = jpgd;
                        if (gg.IndexOf("_UX") > 0) { gg = gg.Replace("._UX", "{tongyongjpg}UX1500_.jpg\""); }
                        if (gg.IndexOf("_US") > 0) { gg = gg.Replace("._US", "{tongyongjpg}US1500_.jpg\""); }
                        if (gg.IndexOf("_UY") > 0) { gg = gg.Replace("._UY", "{tongyongjpg}UY1500_.jpg\""); }
                        if (gg.IndexOf("_UL") > 0) { gg = gg.Replace("._UL", "{tongyongjpg}UL1500_.jpg\""); }
                        if (gg.IndexOf("_SX") > 0) { gg = gg.Replace("._SX", "{tongyongjpg}SX1500_.jpg\""); }
                        if (gg.IndexOf("_SL") > 0) { gg = gg.Replace("._SL", "{tongyongjpg}SL1500_.jpg\""); }
                        if (gg.IndexOf("_SS") > 0) { gg = gg.Replace("._SS", "{tongyongjpg}SS1500_.jpg\""); }
                        if (gg.IndexOf("_SY") > 0) { gg = gg.Replace("._SY", "{tongyongjpg}SY1500_.jpg\""); }
                        if (gg.IndexOf("_YY") > 0) { gg = gg.Replace("._YY", "{tongyongjpg}YY1500_.jpg\""); }
                        if (gg.IndexOf("_SL") > 0) { gg = gg.Replace("._SL", "{tongyongjpg}SL1500_.jpg\""); }
                        lown = lown + "<img  src=\"" + jpgd + "\">{zhiti}</img>" + Environment.NewLine;
                    }
                }

                if (lown.Length > 50)
                {
                    bbs = lown;
                }
            }

            return bbs;
        }

        public string tiqu(string shtml, string bfji, string btji)
        {
            // Thin wrapper that creates a new A0Fc for every call.
            A0Fc sfd = new A0Fc();
            return sfd.tiqu(shtml, bfji, btji);
        }


        public string A_zhutu(string shtml, string url)
        {


            // A page with none of the ASIN input, the twisterNonJsData span or the first colour
            // item after its first character is replaced by the text "null" before extraction.
            if (shtml.IndexOf("<input type=\"hidden\" name=\"ASIN\"") < 1 & shtml.IndexOf("<span id=\"twisterNonJsData\">") < 1 & shtml.IndexOf("<li id=\"color_name_0\"") < 1)
            {
                shtml = "null";
            }



            if (shtml == "") { return ""; }

            string jpg_html2 = shtml;

            if (url.IndexOf("amazon.cn") > 0)
            {


                // amazon.cn pages take the region from the first variation marker to the first of
                // the listed end markers, without further narrowing.
                jpg_html2 = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");





            }
            else if (url.IndexOf("amazon.com") > 0)
            {

                string ccl = tiqur("A8amazoncom", "A_zhutu", "T");
                string ccr = tiqur("A8amazoncom", "A_zhutu", "W");

                jpg_html2 = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");


                // amazon.com pages also narrow with the configured markers and cut before the
                // noscript input; other hosts narrow with the configured markers only.
                jpg_html2 = tiqu(jpg_html2, ccl, ccr);

                jpg_html2 = tiqu(jpg_html2, "", "<noscript><input type");


            }
            else
            {

                string ccl = tiqur("A8amazoncom", "A_zhutu", "T");
                string ccr = tiqur("A8amazoncom", "A_zhutu", "W");

                jpg_html2 = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
                jpg_html2 = tiqu(jpg_html2, ccl, ccr);


            }





            if (jpg_html2 == "") { return ""; }





            return jpg_html2;
        }




        //用来调用提取字符串类的，主要用于提取部分相同的字符串，但该字符串中存在*，所以需要从数据库调用字符串
        public string tiqur(string tow, string lei, string ge)
        {
            // Reads a configured string from usr.datatest in three nested sections, as in
            // "{A8amazoncom}" to "{6999}", inside it "{B_zhanshi}" to "{6715}", and inside that
            // "{T}" or "{W}" to "{2399}". zhuanma then decodes it; callers use T for start markers
            // and W for end markers.
            string dsre = tiqu(usr.datatest, "{" + tow + "}", "{6999}");

            string ADDDDD444222 = tiqu(dsre, "{" + lei + "}", "{6715}");

            string xctemp = "";
            if (ge == "T") { xctemp = tiqu(ADDDDD444222, "{" + ge + "}", "{2399}"); } else { xctemp = tiqu(ADDDDD444222, "{" + ge + "}", "{2399}"); }



            return zhuanma(xctemp);

        }


        public string zhuanma(string tow)
        {
            // Decodes the placeholders of the stored strings: $CNXY to "<", $CNDY to ">", $CNKG to
            // a space and $CNYH to a quote.
            return tow.Replace("$CNXY", "<").Replace("$CNDY", ">").Replace("$CNKG", @" ").Replace("$CNYH", "\"");

        }


        /// <summary>
        /// Only amazon.cn pages give a description; every other URL returns "". The returned text
        /// is taken after the trimming below.
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string jpg_html = "";
            if (newtext.IndexOf("amazon.cn") > 0)
            {





                // The description runs from the description container or its heading to the first
                // of the bucket, review-history, detail-bullet, review-header or review-heading
                // markers.
                string zmsj = tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");

                jpg_html = zmsj;

                string tou1 = "class=\"a-carousel-col a-carousel-right\"";
                // Each trim acts only when its marker lies more than 100 characters in. The text
                // before the marker is kept alone when it holds a bucket cell or an aplus block,
                // and is removed otherwise; for the carousel marker the cut also takes the
                // marker's first 38 characters.
                if (zmsj.IndexOf(tou1) > 0 && zmsj.IndexOf(tou1) > 100)
                {
                    string str1 = zmsj.Substring(0, zmsj.IndexOf(tou1) + 38);
                    if (str1.IndexOf("td class=\"bucket\">") > 0 || str1.IndexOf("<div class=\"aplus\">") > 0) { zmsj = str1; } else { zmsj = zmsj.Replace(str1, ""); }
                }

                string wei1 = "a-carousel-heading";
                if (zmsj.IndexOf(wei1) > 0 && zmsj.IndexOf(wei1) > 100) { string str1 = zmsj.Substring(0, zmsj.IndexOf(wei1)); if (str1.IndexOf("td class=\"bucket\">") > 0 || str1.IndexOf("<div class=\"aplus\">") > 0) { zmsj = str1; } else { zmsj = zmsj.Replace(str1, ""); } if (zmsj.IndexOf(wei1) > 0) { str1 = zmsj.Substring(0, zmsj.IndexOf(wei1)); if (str1.IndexOf("td class=\"bucket\">") > 0 || str1.IndexOf("<div class=\"aplus\">") > 0) { zmsj = str1; } else { zmsj = zmsj.Replace(str1, ""); } } }



                string wei2 = "a-spacing-mini";
                if (zmsj.IndexOf(wei2) > 0 && zmsj.IndexOf(wei2) > 100) { string str1 = zmsj.Substring(0, zmsj.IndexOf(wei2)); if (str1.IndexOf("td class=\"bucket\">") > 0 || str1.IndexOf("<div class=\"aplus\">") > 0) { zmsj = str1; } else { zmsj = zmsj.Replace(str1, ""); } }

                string wei3 = "a-spacing-micro";
                if (zmsj.IndexOf(wei3) > 0 && zmsj.IndexOf(wei3) > 100) { string str1 = zmsj.Substring(0, zmsj.IndexOf(wei3)); if (str1.IndexOf("td class=\"bucket\">") > 0 || str1.IndexOf("<div class=\"aplus\">") > 0) { zmsj = str1; } else { zmsj = zmsj.Replace(str1, ""); } }


                string str11;
                string wei5;
                string zt;
                zt = "reviewBucketHeader";

                int m = zmsj.IndexOf(zt);
                // Finally the text is cut at the review header and at the review heading, again
                // only past the first 100 characters.
                if (m > 100) { zmsj = zmsj.Substring(0, m); }
                wei5 = "商品评论";

                m = zmsj.IndexOf(wei5);
                if (m > 100) { zmsj = zmsj.Substring(0, m); }
                jpg_html = zmsj;










            }
            else
            {



                jpg_html = "";
            }

            return jpg_html;
        }






        /// <summary>
        /// Removes anchors that point to other items. An anchor is dropped when it mentions
        /// "detail" or "item", has an absolute href and carries neither the page's item id, as an
        /// id parameter or ".html" name, nor a "#" href. Nothing is removed when the id is empty or
        /// 80 or more characters long, nor from anchors of 23 characters or less.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {

            string patternHREF = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            //获取itemid
            string itemid = get_itemid(url);
            // NUL, CR and LF become two spaces each, so the result has no line breaks.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");

            MatchCollection matchesHREF = Regex.Matches(newtext, patternHREF, RegexOptions.IgnoreCase);
            for (int i = 0; i < matchesHREF.Count; i++)
            {


                if (itemid != "" && matchesHREF[i].Value.Length - 3 > 20 && itemid.Length < 80)
                {
                    patternHREF = matchesHREF[i].Value;
                    if ((patternHREF.IndexOf("detail") > 0 || patternHREF.IndexOf("item") > 0) && patternHREF.IndexOf("href=\"http") > 0 && !(patternHREF.IndexOf("&id=" + itemid) > 0 || patternHREF.IndexOf("?id=" + itemid) > 0 || patternHREF.IndexOf("href=\"#") > 0 || patternHREF.IndexOf(itemid + ".html") > 0))
                    {
                        newtext = newtext.Replace(matchesHREF[i].Value, "");
                    }

                }
            }

            return newtext;
        }
        /// <summary>
        /// 验证一个字符创是否是有效的URL
        /// </summary>
        /// <param name="input">传入字符串</param>
        /// <returns>string</returns>
        public bool Validatedata(string input)
        {
            // IsMatch is not anchored, so text that merely contains a matching URL anywhere also
            // returns true.
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }

        public string get_itemid(string url)
        {
            string url2 = url;
            // & binds tighter than &&, so this reads (no "/dp/" and no "/product/") and ("/d/" or
            // "/B01"); such short links get the "/dp/" form so that the id is found below.
            if (url2.IndexOf("/dp/") < 1 & url2.IndexOf("/product/") < 1 && url2.IndexOf("/d/") > 1 | url2.IndexOf("/B01") > 1)
            {
                url = url.Replace("/B01", "/dp/B01");
            }

            string itemid = null;
            if (itemid == null) { itemid = ""; }

            if (url.IndexOf("amazon.cn") >= 0 || (url.IndexOf("amazon.") >= 0 || url.IndexOf("amazon.es") >= 0 || url.IndexOf("amazon.com.au") >= 0 || url.IndexOf("amazon.ca") >= 0 || url.IndexOf("amazon.it") >= 0 || url.IndexOf("amazon.co.jp") > 0 || url.IndexOf("amazon.co.uk") > 0 || url.IndexOf("amazon.de") > 0 || url.IndexOf("amazon.com") >= 0 || url.IndexOf("amazon.fr") >= 0))
            {
                if (url.IndexOf("/product/") >= 0 || url.IndexOf("/dp/") >= 0)
                {
                    // Rewrites the path into query form: "…/dp/B012345678/ref=sr_1/" has "/dp/"
                    // turned into "?id=" and "/ref" into "&ref=", giving
                    // "…?id=B012345678&ref==sr_1/". Any "?" already present becomes "&" first.
                    url = url.Replace("?", "&");
                    url = url.Replace("/product/", "?id=");
                    url = url.Replace("/product/", "?id=");
                    url = url.Replace("/dp/", "?id=");
                    url = url.Replace("&ref", "&ref=");
                    url = url.Replace("/ref", "&ref=");
                }
            }

            int idd = 0;
            idd = url.IndexOf("?id=");
            if (idd <= 0) { idd = url.IndexOf("&id="); }

            if (idd > 0)
            {
                // The id is everything after "?id=" or "&id=", cut at the first "&" and stripped
                // of whitespace, so the example above gives "B012345678".
                itemid = url.Substring(idd + 4, url.Length - idd - 4);
            }


            itemid = itemid + "&";
            int oo = itemid.IndexOf("&");
            if (oo > 1)
            {
                itemid = itemid.Substring(0, oo);
            }
            itemid = tiqu(itemid, "", "&");

            itemid = Regex.Replace(itemid, @"\s", "");
            return itemid;
        }

        public string base_mulu(string path_df, string url)
        {
            string baselink = null;
            string itemid = get_itemid(url);
            string path2_fname = null;




            baselink = get_baselink(url);

            path2_fname = path_df + "\\" + baselink + "_" + itemid + "\\";
            // Builds "<path_df>\<site>_<item id>\" with doubled backslashes collapsed twice and
            // creates the folder; a failure to create it is ignored and the path is still
            // returned.
            path2_fname = path2_fname.Replace("\\\\", "\\");
            path2_fname = path2_fname.Replace("\\\\", "\\");
            //判断目录不存在创建目录
            try { loadfile.creat_path(path2_fname); } catch { }




            return path2_fname;
        }

        public string get_baselink(string url)
        {
            string baselink = null;


            int kok = 0;
            // Known hosts map to fixed names, and amazon.fr shares "Amazoncom" through the same
            // test. Other URLs fall back to a name taken from the host part between the scheme and
            // the first path, query or fragment character, prefixed with "amazon".
            if (url.IndexOf("amazon.cn") >= 0) { baselink = "Amazoncn"; } else if (url.IndexOf("amazon.com") >= 0 | url.IndexOf("amazon.fr") >= 0) { baselink = "Amazoncom"; } else if (url.IndexOf("amazon.ca") >= 0) { baselink = "Amazonca"; } else if (url.IndexOf("amazon.de") >= 0) { baselink = "Amazonde"; } else if (url.IndexOf("amazon.es") >= 0) { baselink = "Amazones"; } else if (url.IndexOf("amazon.it") >= 0) { baselink = "Amazonit"; } else if (url.IndexOf("amazon.co.uk") >= 0) { baselink = "Amazonuk"; } else if (url.IndexOf("amazon.co.jp") > 0) { baselink = "Amazonjp"; } else if (url.IndexOf("detail.tmall.com") >= 0) { baselink = "Tmall"; }

            else { baselink = url; baselink = tiqu(baselink, "://www", ""); baselink = tiqu(baselink, "://", ""); baselink = tiqu(baselink, "://", ""); baselink = tiqu(baselink, "", "?"); baselink = tiqu(baselink, "", "&"); baselink = tiqu(baselink, "", "#"); baselink = tiqu(baselink, "//", ""); baselink = tiqu(baselink, "", "/"); baselink = tiqu(baselink, "www", ""); baselink = tiqu(baselink, "amazon", ""); baselink = tiqu(baselink, ".", ""); baselink = "amazon" + baselink; kok = baselink.IndexOf("?"); if (kok < 1) { kok = baselink.IndexOf("#"); } if (kok < 1) { kok = baselink.IndexOf("&"); } if (kok > 0) { baselink = baselink.Substring(0, kok); } if ((baselink + "11111111111").Substring(0, 7) == "http://") { baselink = baselink.Substring(7, baselink.Length - 7); } }
            // The name is then made usable as a folder name. "=" becomes "den" and "&" becomes
            // "lian", so "a=b&c" gives "adenblianc"; an empty name becomes "test", and one over 50
            // characters keeps its last 50.
            baselink = baselink.Replace(":", "_");
            if (baselink == "")
            {
                baselink = "test";
            }
            baselink = baselink.Replace("?", "§");
            baselink = baselink.Replace("*", "♥");
            baselink = baselink.Replace("#", "");
            baselink = baselink.Replace("/", "_");
            baselink = baselink.Replace(".", "_");
            baselink = baselink.Replace("/", "_");
            baselink = baselink.Replace("=", "den");
            baselink = baselink.Replace("&", "lian");
            baselink = baselink.Replace("\\", "_");
            baselink = baselink.Replace("\"", "_");
            baselink = baselink.Replace("<", "_");
            baselink = baselink.Replace(">", "_");
            baselink = baselink.Replace("|", "_");
            if (baselink.Length > 50)
            {
                baselink = baselink.Substring(baselink.Length - 50, 50);
            }

            return baselink;
        }

        public string jpgtofilename(string newtext)
        {
            string Str_jpg = "";
            string returnstr = "";

            string[] dfgfdg = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string str in dfgfdg)
            {

                Str_jpg = str;

                if (Str_jpg != "")
                {
                    string[] dfsdf = Regex.Split(Str_jpg, "/", RegexOptions.IgnoreCase);
                    for (int kk = 0; kk < dfsdf.Length; kk++)
                    {
                        if (dfsdf[kk].IndexOf("?") > 0 || dfsdf[kk].IndexOf("?") > 0 || kk == dfsdf.Length - 1) { Str_jpg = dfsdf[kk]; break; }
                    }

                    Str_jpg = Str_jpg.Replace("/", "?");
                    Str_jpg = Str_jpg.Replace("(", "?");
                    Str_jpg = Str_jpg.Replace(")", "?");
                    if (Str_jpg == "?") { Str_jpg = "_.jpg"; }
                    if (Str_jpg.IndexOf("?") > 0)
                    {
                        Str_jpg = Str_jpg.Substring(0, Str_jpg.IndexOf("?"));
                    }
                }

                if (Str_jpg != "")
                {
                    returnstr = returnstr + Str_jpg + Environment.NewLine;
                }

            }
            return returnstr;
        }


        public string jpg_to_url_A_jpg(string newtext)
        {

            newtext.Replace("images", "large123images");

            // Text under 20 characters gives "". Each list item with a "._" size token yields
            // "URL{ok123}alt{ok123}{ok1234}.jpg"; its alt text is cleaned by flieformat and
            // dropped when it is "as the picture".
            if (newtext.Length < 20) { return ""; }



            string jpg_ = "";



            //品牌信息
            if (newtext.IndexOf("src=\"") > 0 && newtext.IndexOf("</li>") > 0)
            {
                string[] datemp = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int HH = 0; HH < datemp.Length; HH++)
                {
                    if (datemp[HH].IndexOf("._") > 0)
                    {



                        string XXXXtmp = tiqu(datemp[HH], "src=\"{tld}", "\"{tld}");
                        string XXXXalt = tiqu(datemp[HH], XXXXtmp + "{tld}alt=\"", "\"");

                        XXXXalt = XXXXalt.Replace("#", "_");
                        XXXXalt = XXXXalt.Replace("?", "_");
                        XXXXalt = XXXXalt.Replace("#", "_");



                        XXXXtmp = XXXXtmp.Replace("large123images", "limages");




                        if (XXXXalt == "as the picture") { XXXXalt = ""; }
                        // The URL loses its size part: "…/I/abc._AC_US40_.jpg" becomes
                        // "…/I/abc.jpg?ok=AC_US40_.jpg" and is cut before "?ok=", leaving
                        // "…/I/abc.jpg". A URL with neither .jpg nor .png gets ".png", and an item
                        // whose src lookup returns the whole item is skipped.
                        if (XXXXtmp == datemp[HH]) { XXXXtmp = ""; } else { if (XXXXtmp.IndexOf(".jpg") > 0) { XXXXtmp = XXXXtmp.Replace("._", ".jpg?ok="); } else if (XXXXtmp.IndexOf(".png") > 0) { XXXXtmp = XXXXtmp.Replace("._", ".png?ok="); } else { XXXXtmp = XXXXtmp.Replace("._", ".png?ok="); } XXXXtmp = tiqu(XXXXtmp + "?ok=?ok=", "", "?ok="); }
                        if (XXXXtmp.IndexOf("jpg") > 0 && XXXXtmp.IndexOf(".png") < 0)
                        {
                            jpg_ = jpg_ + XXXXtmp + "{ok123}" + flieformat(XXXXalt) + "{ok123}{ok1234}.jpg" + Environment.NewLine;
                        }
                        else if (XXXXtmp.IndexOf(".png") > 0)
                        {
                            jpg_ = jpg_ + XXXXtmp + "{ok123}" + flieformat(XXXXalt) + "{ok123}{ok1234}.jpg" + Environment.NewLine;
                        }

                    }
                }

            }




            return jpg_;
        }


        public string jpg_to_url(string newtext)
        {
            return jpg_to_url(newtext, "");
        }

        public string jpg_to_url(string newtext, string action)
        {
            // Line ends and {ok123} labels become quotes so that every URL stops there; text still
            // under 20 characters after this returns "".
            newtext = newtext.Replace(Environment.NewLine, "\"" + Environment.NewLine);
            newtext = newtext.Replace("{ok123}", "\"'");

            newtext = newtext.Replace(Environment.NewLine, "\"") + "\"";

            // Two HTML entities are rewritten as percent-encoded bytes before matching.
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");


            if (newtext.Length < 20) { return ""; }



            string jpg_ = "";
            string pre_jpg_ = "";
            string verify = "";






            if (newtext.IndexOf("http") > 0)
            {
                string patternHREF = "http(.*?)['\"^\\s]";
                MatchCollection matchesHREF = Regex.Matches(newtext, patternHREF, RegexOptions.IgnoreCase);
                for (int i = 0; i < matchesHREF.Count; i++)
                {
                    string sssssssssssssssssjj;
                    sssssssssssssssssjj = matchesHREF[i].Value.ToLower();

                    bool shayou = sssssssssssssssssjj.IndexOf(".jpg") > 0 || sssssssssssssssssjj.IndexOf(".gif") > 0 || sssssssssssssssssjj.IndexOf(".tif") > 0 || sssssssssssssssssjj.IndexOf(".png") > 0 || sssssssssssssssssjj.IndexOf(".jpeg") > 0;
                    shayou = shayou && sssssssssssssssssjj.IndexOf(".bmp") < 0;
                    shayou = shayou && ("+++" + sssssssssssssssssjj).IndexOf("http://g-ecx.") < 1;
                    verify = verify + shayou + "T";

                    shayou = shayou && ("+++" + sssssssssssssssssjj).IndexOf("/sprites/") < 1;
                    verify = verify + shayou + "T";


                    shayou = shayou && ("+++" + sssssssssssssssssjj).IndexOf("/common/") < 1;
                    verify = verify + shayou + "T";




                    shayou = shayou && (("+++" + sssssssssssssssssjj).IndexOf("images/g/28/") < 1 || ("+++" + sssssssssssssssssjj).IndexOf("/aplus_rbs/") > 1);
                    verify = verify + shayou + "T";



                    if (shayou == true)
                    {


                        // The last matched character is the terminator and is dropped; what
                        // remains must be longer than 10 characters.
                        int wwww = matchesHREF[i].Value.Length;
                        wwww = wwww - 1;
                        string ddd = matchesHREF[i].Value.Substring(0, wwww);
                        ddd = Fuc.qu_tou_wei(ddd, "\"");
                        verify = verify + "T1";

                        if (wwww > 10)
                        {


                            ddd = ddd.Replace(".jpg_400x400.", ".");
                            jpgtofilename(ddd);
                            if (ddd.IndexOf("{ok123}") > 0) { ddd = Regex.Split(ddd, "{ok123}", RegexOptions.IgnoreCase)[0]; }
                            // Thumbnail URLs ("._SR38,50_") are appended as they are and
                            // remembered without the suffix in pre_jpg_. The next full-size URL
                            // first removes every occurrence of that remembered text from the
                            // list.
                            if (ddd.IndexOf("._SR38,50_") < 1)
                            {


                                if (("1" + pre_jpg_).Length > 4) { jpg_ = jpg_.Replace(pre_jpg_, ""); }







                                // Exact duplicate lines are skipped. For a large123images URL the
                                // key is its text up to "._", and it is skipped when that key,
                                // with either host spelling, is already listed, unless the key is
                                // 12 characters or shorter. Kept URLs have the host restored.
                                if (("56s" + jpg_ + Environment.NewLine).IndexOf(ddd + Environment.NewLine) < 1)
                                {



                                    if (ddd.IndexOf("large123images") > 0)
                                    {

                                        int ww_ = ddd.IndexOf("._");

                                        string ltrt = "yyyyyyyyyyyxxyyyyyyyy";
                                        string ltr1 = "yyyyyyyyyyyxxyyyyyyyy";

                                        verify = verify + "T6";
                                        if (ww_ > 10)
                                        {
                                            verify = verify + "T7";



                                            string ff00 = ddd.Substring(0, ww_);
                                            string ff11 = ddd.Substring(7, ww_ - 7);

                                            ltrt = ff00 + "._";
                                            ltr1 = ltrt.Replace("large123images", "images");


                                        }

                                        if ((!(("{s}" + jpg_).IndexOf(ltrt) > 0 | ("{s}" + jpg_).IndexOf(ltr1) > 0)) || ltrt.Length <= 12)
                                        {
                                            ddd = ddd.Replace("large123images", "images");
                                            jpg_ = jpg_ + Environment.NewLine + ddd;
                                        }



                                    }
                                    else
                                    {


                                        ddd = ddd.Replace("large123images", "images");
                                        jpg_ = jpg_ + Environment.NewLine + ddd;
                                    }

                                }
                                verify = verify + sssssssssssssssssjj + shayou + "T" + Fuc.l;

                            }
                            else
                            {
                                jpg_ = jpg_ + Environment.NewLine + ddd;
                                ddd = ddd.Replace("large123images", "images"); pre_jpg_ = ddd.Replace("._SR38,50_", "");


                            }
                        }
                    }


                }
            }

            if (jpg_ != null)
            {





                string Zzz_jpg = "";
                string Rr_jpg = "";

                string[] dfgfdg = Regex.Split(jpg_, Environment.NewLine, RegexOptions.IgnoreCase);

                for (int aa = 0; aa < dfgfdg.Length; aa++)
                {
                    int aa5;

                    aa5 = dfgfdg[aa].IndexOf("._");
                    if (aa5 > 10)
                    {
                        string file1;
                        string file1ss;
                        string file2 = dfgfdg[aa].Substring(0, aa5);
                        string file2ss;

                        file1 = dfgfdg[aa].Substring(0, aa5);
                        file1ss = dfgfdg[aa].Substring(7, aa5 - 7);

                        file2 = file1.Replace("large123images ", "images");
                        file2ss = file1.Replace("large123images ", "images");




                        if (!(("{Te}" + Zzz_jpg).IndexOf(file1ss) > 3 | ("{Te}" + file2ss).IndexOf(file2) > 3) && dfgfdg[aa].IndexOf("large123images") > 0)
                        {


                            file1 = file1.Replace("large123images", "images");

                            Rr_jpg = Rr_jpg + Environment.NewLine + file1 + ".jpg";

                            Zzz_jpg = Zzz_jpg + file1 + ".jpg";

                        }

                    }
                }

                if (Rr_jpg != "") { Rr_jpg = Rr_jpg.Replace("large123images", "images"); ; jpg_ = Rr_jpg; }






            }



            if (jpg_ != null)
            {
                jpg_ = jpg_.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (jpg_ != null)
                {

                    jpg_ = jpg_.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    jpg_ = jpg_.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    jpg_ = Fuc.qu_tou_wei(jpg_, Environment.NewLine);

                }

            }







            return jpg_;
        }

        /// <summary>
        /// Picks one preferred image URL from a JSON image record; candidates pass the same filter
        /// as in jpg_to_url. For each kind the last matching candidate is kept: size 1500 or more,
        /// hiRes, "._SL", "._UX", any "._" size without "_SY", and the last candidate of all. The
        /// first kind longer than 10 characters wins, in that order, with its size raised to 1500
        /// where the pattern allows. "m.media" URLs come back unchanged, and with no candidate the
        /// result is "".
        /// </summary>
        public string look_canuse_img(string newtext1)
        {

            // {zhaoji} right after the scheme marks hiRes URLs; the marker survives the match and
            // shows which candidate came from a hiRes key.
            newtext1 = newtext1.Replace("\"hiRes\":\"https://", "https://{zhaoji}");
            newtext1 = newtext1.Replace("\"hiRes\":\"http://", "http://{zhaoji}");

            string patternHREF = "http(.*?)['\"^\\s]";
            MatchCollection matchesHREF = Regex.Matches(newtext1, patternHREF, RegexOptions.IgnoreCase);
            string ssssssssss;
            string ooo1 = "";
            string ooo2 = "";



            string ooo3 = "";
            string ooo4 = "";


            string ooo5 = "";

            string ooo6 = "";

            for (int i = 0; i < matchesHREF.Count; i++)
            {

                string sssssssssssssssssjj;
                sssssssssssssssssjj = matchesHREF[i].Value.ToLower();



                if ((sssssssssssssssssjj.IndexOf(".jpg") > 0 || sssssssssssssssssjj.IndexOf(".gif") > 0 || sssssssssssssssssjj.IndexOf(".tif") > 0 || sssssssssssssssssjj.IndexOf(".png") > 0 || sssssssssssssssssjj.IndexOf(".jpeg") > 0) && sssssssssssssssssjj.IndexOf(".bmp") < 0 && ("+++" + sssssssssssssssssjj).IndexOf("http://g-ecx.") < 1 && ("+++" + sssssssssssssssssjj).IndexOf("/sprites/") < 1 && ("+++" + sssssssssssssssssjj).IndexOf("/common/") < 1 && (("+++" + sssssssssssssssssjj).IndexOf("images/g/28/") < 1 || ("+++" + sssssssssssssssssjj).IndexOf("/aplus_rbs/") > 1))
                {



                    int wwww = matchesHREF[i].Value.Length;
                    wwww = wwww - 1;
                    ssssssssss = matchesHREF[i].Value.Substring(0, wwww);


                    if (wwww > 5)
                    {

                        ooo1 = ssssssssss;



                        bool iisi = false;


                        string ss_tmp1 = "";
                        // Reads the number after a size token: for "…abc._SL2000_.jpg" the text
                        // before "._SL" plus the four token characters is skipped, "2000_." is
                        // taken, cut to "2000" and parsed. Anything above 999 counts like a
                        // "1500_." URL, and text that does not parse leaves the default 100.
                        string ss_tmp2 = tiqu(ooo1, "", "._SX{tld}._SL{tld}._UX{tld}._SY{tld}._US{tld}._UY{tld}._UL{tld}._SS{tld}._YY");
                        if (ooo1.Length - ss_tmp2.Length > 10)
                        {
                            ss_tmp1 = ooo1.Substring(ss_tmp2.Length + 4, 6);
                            ss_tmp1 = tiqu(ss_tmp1, "", "_.{tld}.jpg{tld}_");
                            int ss_tmp3 = 100;
                            try
                            {
                                ss_tmp3 = Convert.ToInt32(ss_tmp1);
                            }
                            catch { }
                            if (ss_tmp3 > 999) { iisi = true; }
                        }



                        if (ooo1.IndexOf("1500_.") > 0 | iisi)
                        {



                            ooo3 = ssssssssss;
                        }



                        if (ooo1.IndexOf("{zhaoji}") > 0) { ooo2 = ssssssssss; }

                        if (ooo1.IndexOf("._SL") > 0) { ooo5 = ssssssssss; }


                        if (ooo1.IndexOf("._UX") > 0) { ooo4 = ssssssssss; }

                        if (ooo1.IndexOf("._") > 0 & ooo1.IndexOf("_SY") < 1) { ooo6 = ssssssssss; }
                    }

                }

            }
            A0Fc sss = new A0Fc();


            //优先1500大图
            if (ooo3.Length > 10)
            {
                ooo3 = ooo3.Replace("{zhaoji}", "");
                return ooo3.Replace("{zhaoji}", "");
            }

            if (ooo2.Length > 10)
            {

                ooo2 = ooo2.Replace("{zhaoji}", "");
                if (ooo2.IndexOf("m.media") > 0) { return ooo2; }

                // Example: "…/abc._SL500_.jpg" gives "500_", which has 3 or 4 characters, so
                // "._SL500_" becomes "._SL1500_".
                string vvvv = sss.tiqu(ooo2, "._SL", ".");
                if (vvvv.Length < 5 & vvvv.Length >= 3)
                {
                    ooo2 = ooo2.Replace("._SL" + vvvv, "._SL1500_");
                }

                return ooo2;
            }

            if (ooo5.Length > 10)
            {
                ooo5 = ooo5.Replace("{zhaoji}", "");
                if (ooo5.IndexOf("m.media") > 0) { return ooo5; }
                string vvvv = sss.tiqu(ooo5, "._SL", ".");
                if (vvvv.Length < 5)
                {
                    ooo5 = ooo5.Replace("._SL" + vvvv, "._SL1500_");
                }



                return ooo5;
            }

            if (ooo4.Length > 10)
            {
                ooo4 = ooo4.Replace("{zhaoji}", "");
                if (ooo4.IndexOf("m.media") > 0) { return ooo4; }

                string vvvv = sss.tiqu(ooo4, "._UX", ".");
                if (vvvv.Length < 5 & vvvv.Length >= 3)
                {
                    ooo4 = ooo4.Replace("._UX" + vvvv, "._UX1500_");
                }

                return ooo4;
            }


            if (ooo6.Length > 10)
            {
                ooo6 = ooo6.Replace("{zhaoji}", "");
                if (ooo6.IndexOf("m.media") > 0) { return ooo6; }
                // For a generic token the two letters are kept and the number is raised.
                // "._UY218_." gives "UY218", under 7 characters, so it becomes "._UY1500_.";
                // "._AC_UY218_." gives 8 characters and stays as it is.
                string vvvv = sss.tiqu(ooo6, "._", "_.");
                if (vvvv.Length < 7 & vvvv.Length >= 3)
                {
                    string front1 = vvvv.Substring(0, 2);
                    ooo6 = ooo6.Replace("._" + vvvv + "_.", "._" + front1 + "1500_.");
                }


                return ooo6;
            }

            if (ooo1.Length > 10)
            {


                ooo1 = ooo1.Replace("{zhaoji}", "");
                if (ooo1.IndexOf("m.media") > 0) { return ooo1; }
                string vvvv = sss.tiqu(ooo1, "._", "_.");
                if (vvvv.Length < 7 & vvvv.Length >= 3)
                {
                    string front1 = vvvv.Substring(0, 2);
                    ooo1 = ooo1.Replace("._" + vvvv + "_.", "._" + front1 + "1500_.");
                }


                return ooo1;
            }

            return ooo1;
        }

        public string jpg_to_url_Bjpg(string newtext, string spfengefu)
        {


            // Text under 20 characters gives "". The text is split at spfengefu and one preferred
            // URL is taken per piece. The host marker and the 38x50 thumbnail suffix are then
            // removed from the joined list.
            if (newtext.Length < 20) { return ""; }



            string jpg_ = "";
            string[] datemp = Regex.Split(newtext, spfengefu, RegexOptions.IgnoreCase);
            for (int k = 0; k < datemp.Length; k++)
            {
                jpg_ = Fuc.qu_tou_wei(jpg_ + Environment.NewLine + look_canuse_img(datemp[k]), Environment.NewLine);

            }

            jpg_ = jpg_.Replace("large123images", "images");
            jpg_ = jpg_.Replace("._SR38,50_", "");




            return jpg_;
        }

    }
}
