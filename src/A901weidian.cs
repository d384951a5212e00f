/*
 * Extracts product data from a fetched shop page and its URL: title, price, item id, a folder
 * label, and lists of image URLs with matching save names. samlldh picks a method by mode string,
 * and most extraction goes through tiqu, which keeps the text after a sequence of start markers
 * and before a sequence of end markers, each sequence joined by "{tld}". nr drives the image path.
 * B_zhanshi and a tiqu cut choose page regions, jpg_to_url pulls out and dedupes image URLs, and
 * Save_filename builds numbered names. The results go into the shared pub.fie_ddr and pub.fie_name
 * arrays, split on newlines. Within a line, "{ok123}" separates a URL from a label that becomes
 * part of its file name.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using mshtml;
using System.Text.RegularExpressions;

using System.Runtime.InteropServices;
using System.Web;
using System.Drawing.Imaging;
namespace allanor
{
    class A901weidian
    {
        /// <summary>
        /// Runs the method named by sttype on the page text or the URL and returns its result as
        /// text.
        /// </summary>
        public string samlldh(string strHTML,string url,string sttype)
        {
            string htmrtf = "";
            // Both modes run nr, so the string returned is bool.ToString(): "True" or "False".
            if (sttype == "nr" | sttype == "nr_check")
            {
                htmrtf = nr(strHTML,url).ToString();

            }
            else if (sttype == "http_title")
            {
                htmrtf = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                htmrtf = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                htmrtf = get_itemid(url);

            }
            else if (sttype == "get_baselink")
            {
                htmrtf = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                htmrtf = GetHttp(url);
            }
            // Any sttype not matched above returns the empty string.
            return htmrtf;
        }
        /// <summary>
        /// Fetches the page by passing the URL and "utf-8" to pub.GetHttpWebRequest_aotu, whose
        /// result is returned unchanged.
        /// </summary>
        public string GetHttp(string url)
        {
            string s_htmlnt = pub.GetHttpWebRequest_aotu(url, "utf-8");
            return s_htmlnt;
        }
        public string http_title(string chtext)
        {
            // tiqu drops the empty pieces after each "{tld}", so this keeps the text between the
            // first "<title>" and the next "</title>". For "<head><title>Abc</title>" it gives
            // "Abc". With no title tag, neither marker cuts, and the whole page comes back.
            string htmrtft = tiqu(chtext, "<title>{tld}", "</title>{tld}");
            return htmrtft;
        }
        public string http_price(string chtext, string s_url)
        {
            // The first cut keeps the text between the data-original-price attribute of the price
            // wrapper and the share block. A result longer than 60 characters is treated as a
            // failed cut.
            string htmrtft = tiqu(chtext, "<div id=\"item_price_wrap\"{tld}data-original-price=\"", "share_for_money{tld}\">¥");
            if (htmrtft.Length > 60)
            {
                htmrtft = "";
                // Fallback: the text after the first ">¥" up to the next "</span>". If this is
                // also over 60 characters, the price is returned as empty.
                htmrtft = tiqu(chtext, ">¥{tld}", "</span>{tld}");
                if (htmrtft.Length > 60)
                {
                    htmrtft = "";//返回空
                }
            }
            else
            {
                htmrtft = htmrtft + "";
            }
            return htmrtft;
        }
        /// <summary>
        /// Keeps only lines where "{ok123}" appears after the first character and returns the URL
        /// part before it, one per line. Lines without the marker are dropped, so the output can
        /// have fewer lines than Save_filename produces for the same input.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)//批量图片
        {
            string c = "";
            string line = "";
            foreach (string item in System.Text.RegularExpressions.Regex.Split(ailibaba_html, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                line = item;
                if (line.IndexOf("{ok123}") > 0)
                {
                    line = System.Text.RegularExpressions.Regex.Split(line, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
                    c = c + line + System.Environment.NewLine;
                }
            }
            // Each pass halves runs of blank lines, so two passes turn runs of up to four newlines
            // into one.
            c = c.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            c = c.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            // The temporary "{end}" marker lets each pass remove one trailing newline. Two passes
            // remove up to two, and the third line only deletes the marker.
            c = (c + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            c = (c + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            c = (c + "{end}").Replace("{end}", "");

            // Same trick at the start: "{str}" strips up to two leading newlines and is then
            // removed.
            c = ("{str}" + c).Replace("{str}" + System.Environment.NewLine, "{str}");
            c = ("{str}" + c).Replace("{str}" + System.Environment.NewLine, "{str}");
            c = c.Replace("{str}", "");

            return c;
        }
        /// <summary>
        /// Builds one save name per non-empty line: Zdy_title, then a three-digit counter, then the
        /// label after "{ok123}" if present, then "." and the extension. Empty lines are skipped
        /// and do not advance the counter.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)//批量图片
        {
            // The counter starts at 1001 and the leading digit is dropped, giving "001", "002",
            // and so on. After 999 items bal reaches 2000, and the suffix wraps to "000".
            int bal = 1001;
            string c = "";
            string save_file = "";
            string yname = "jpg";
            string[] line123 = System.Text.RegularExpressions.Regex.Split(ailibaba_html, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < line123.Length; i++)
            {
                if (line123[i] != "")
                {
                    string line = line123[i];
                    string lineq = "";
                    if (line123[i].IndexOf("{ok123}") > 0)
                    {
                        // biaol[1] is the text between the first and second "{ok123}". For a
                        // jpg_to_url_forzhutu line this is the cleaned alt text.
                        string[] biaol = System.Text.RegularExpressions.Regex.Split(line123[i], "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        line = biaol[0];
                        line = line123[i] = biaol[0];
                        lineq = biaol[1];
                    }
                    // The appended newline means IndexOf always finds one, so Substring keeps only
                    // the first file-name line from jpgtofilename, or "" if it returned nothing.
                    yname = jpgtofilename(line) + System.Environment.NewLine;
                    yname = yname.Substring(0, yname.IndexOf(System.Environment.NewLine));

                    // Up to three times, everything up to and including the first dot is dropped.
                    // "a.jpg" gives "jpg", and "a.b.c.d.png" gives "d.png". A name without a dot
                    // is used whole as the extension.
                    if (yname.IndexOf(".") >= 0)
                    {
                        yname = yname.Substring(yname.IndexOf(".") + 1, yname.Length - yname.IndexOf(".") - 1);
                        if (yname.IndexOf(".") >= 0)
                        {
                            yname = yname.Substring(yname.IndexOf(".") + 1, yname.Length - yname.IndexOf(".") - 1);
                        }
                        if (yname.IndexOf(".") >= 0)
                        {
                            yname = yname.Substring(yname.IndexOf(".") + 1, yname.Length - yname.IndexOf(".") - 1);
                        }
                    }
                    save_file = Zdy_title + bal.ToString().Substring(1, bal.ToString().Length - 1) + lineq + "." + yname;
                    if (c == "")
                    {
                        c = save_file + System.Environment.NewLine;
                    }
                    else
                    {
                        c = c + save_file + System.Environment.NewLine;
                    }
                    bal = bal + 1;
                }
            }

            c = c.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            c = c.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            c = (c + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            c = (c + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            c = (c + "{end}").Replace("{end}", "");

            c = ("{str}" + c).Replace("{str}" + System.Environment.NewLine, "{str}");
            c = ("{str}" + c).Replace("{str}" + System.Environment.NewLine, "{str}");
            c = c.Replace("{str}", "");
            return c;
        }
        /// <summary>
        /// Writes the HTML as UTF-8 to d:\123\&lt;name&gt;.htm and opens that file through
        /// Process.Start with the shell's default handler. WriteAllText throws if the folder does
        /// not exist.
        /// </summary>
        public void swte(string shtml, string name)
        {
            System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
        }
        /// <summary>
        /// Removes characters that are not allowed in file names, plus spaces and newlines.
        /// Appending "" first turns a null name into "".
        /// </summary>
        public string flieformat(string name)
        {
            return (((((((((name + "").Replace("<", "")) + "").Replace(">", "")) + "").Replace("\\", "")) + "").Replace("/", "")) + "").Replace("*", "").Replace(":", "").Replace("?", "").Replace("\"", "").Replace(" ", "").Replace(System.Environment.NewLine, "");

        }
        /// <summary>
        /// Gathers the image URLs and save names for the page into pub.fie_ddr and pub.fie_name and
        /// sets pub.path_df. It returns false when no "http" ends up in the URL list.
        /// </summary>
        public bool nr(string shtml, string url)
        {
            bool an_yes = true;//正常提取
            // Clearing first means a run that throws before the split leaves both arrays null
            // instead of holding the previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daoh = new A0daohang();
            //0.商品名称
            string name_q = "";
            
            
            string save_name = Save_filename(name_q, "A" + usr.half_filename("产品"));//产品名
            string img_q = JPG_Save_filename(name_q);
            //1.展示图片
            string z1 = B_zhanshi(shtml, url);
            string img_z1 = jpg_to_url(z1);
            string save_z1 = Save_filename(img_z1, "B" + usr.half_filename("展示"));

            //2.商品描述图片
            string z2 = "";
            {
                // Description region: after the loading-event marker and the loading element, cut
                // before the first of the three end markers found.
                z2 = tiqu(shtml, "win.addEventListene{tld}item_wrap_loading", "m.weidian.com?from=iWantItem{tld}<!--推荐商品-->{tld}<!--秒杀-->");
            }
            //2a标题上
            string icp_title = daoh.http_title(shtml, url + "&lk={ml}");//提取title
            string idaoh = url + "&lk={ml}";
            {
                if (url.IndexOf("&ttii={ti}") < 0)
                {
                    idaoh = (url + "?&lk={ml}&ttii={ti}" + icp_title + "&end=0").ToString();//标题 注入u
                }
            }
            {
                {
                    pub.path_df = daoh.load_path(loadfile.tulaodiset("0", "", ""), idaoh);
                }
            }
           
            //2a标题下

            for (int i = 0; i < 900; i++)//小图放成大图
            {
                // Each exact width from 0 to 899 is rewritten to 1000. The closing quote or
                // following "&h="/")" keeps "w=1" from matching inside "w=10". Widths of 900 or
                // more are left alone.
                z2 = z2.Replace(".jpg?w=" + i.ToString() + "\"", ".jpg?w=1000\"");
                // Closing a quote here ends the URL for jpg_to_url's regex, which stops at a quote
                // or space, so the height part is not kept. ".jpg?w=640&h=480" becomes
                // '.jpg?w=1000" "480'.
                z2 = z2.Replace(".jpg?w=" + i.ToString() + "&h=", ".jpg?w=1000\" \"");
                z2 = z2.Replace(".jpg?w=" + i.ToString() + ")", ".jpg?w=1000\" \"");
            }
            string img_q2 = jpg_to_url(z2);
            string save_s2 = Save_filename(img_q2, "C" + usr.half_filename("描述"));//产品描述图片名
            // Groups switched off by the user lose both their URLs and their names. The trimming
            // below then treats ee and ff alike. Any later pairing of fie_ddr with fie_name
            // depends on this.
            if (usr.pic_bool("A") == false)//产品名
            {
                img_q = "";
                save_name = "";
            }
            if (usr.pic_bool("B") == false)//展示图片
            {
                img_z1 = "";
                save_z1 = "";
            }
            if (usr.pic_bool("C") == false)//描述图片
            {
                img_q2 = "";
                save_s2 = "";
            }
            string ee = img_q + System.Environment.NewLine + img_z1 + System.Environment.NewLine + img_q2;
            string ff = save_name + System.Environment.NewLine + save_z1 + System.Environment.NewLine + save_s2;
            // ee holds the URLs and ff the names, each as three newline-joined groups in the same
            // order, so line n of one belongs with line n of the other.
            ee = Fuc.qu_tou_wei(ee, System.Environment.NewLine);
            ff = Fuc.qu_tou_wei(ff, System.Environment.NewLine);
            try
            {
                // The Split calls sit inside the try: any exception here leaves an_yes false.
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(ee, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);//获取地址
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(ff, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);//重命名
                if (pub.fie_ddr.Length < 1)
                {
                    an_yes = false;
                }
                else
                {
                    an_yes = true;
                }
            }
            catch
            {
                an_yes = false;
            }
            // Prefixing "(1" puts any match at index 2 or later, so a result below 1 means ee
            // contains no "http" at all. The method then returns false whatever the steps above
            // set.
            if (("(1" + ee).IndexOf("http") < 1)
            {
                return false;
            }
            return an_yes;
        }
        /// <summary>
        /// Returns "" unless the text contains an image-host marker after its first character.
        /// Otherwise it returns the whole text followed by every &lt;ul&gt; block that names this
        /// item's id and the image host and contains "jpg".
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string u = "";
            string newcp = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {
                u = "";
                newcp = "";
            }
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                string bds = "<ul[\\s\\S]*?</ul>";
                MatchCollection piazsx = System.Text.RegularExpressions.Regex.Matches(ailibaba_html, bds, RegexOptions.IgnoreCase);
                // The regex is lazy, so each match runs from a "<ul" to the nearest following
                // "</ul>".
                if (piazsx.Count > 0)
                {
                    for (int i = 0; i < piazsx.Count; i++)
                    {
                        // get_itemid returns "{e}" when the URL has no id parameter, and no block
                        // is likely to contain that. A block is added once per match.
                        if (piazsx[i].Value.IndexOf(get_itemid(url)) > 0 && piazsx[i].Value.IndexOf("c.aliimg.com") > 0 && piazsx[i].Value.IndexOf("jpg") > 0)
                        {
                            newcp += piazsx[i];
                        }
                    }
                }
                u = newcp + u;
            }
            return u;
        }
        /// <summary>
        /// Turns the page into a single display-image region: the text after
        /// "apple-touch-fullscreen", cut before the first "script", then before the first
        /// "&lt;/table&gt;".
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            // "\r\n" is replaced before the single characters so one line break becomes one
            // placeholder, not two.
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            // Two three-to-one passes and then a two-to-one pass shrink runs of placeholders
            // before each becomes Environment.NewLine.
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", System.Environment.NewLine);

            string cptupian = "";


            // An empty start or end marker is skipped by tiqu, so each call applies only one side.
            // If a marker is missing, that step leaves the text unchanged.
            cptupian = tiqu(shtml, "apple-touch-fullscreen{tld}", "");
            cptupian = tiqu(cptupian, "", "script{tld}script");

            cptupian = tiqu(cptupian, "", "</table>");


            return cptupian;
        }
        /// <summary>
        /// Marker lists are split on "{tld}". .NET regex reads that brace text as a literal because
        /// it is not a valid quantifier, and empty pieces are ignored. Start markers are applied in
        /// order, each searched in the text left by the one before.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] scjzj = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);//获取之前
            for (int i = 0; i < scjzj.Length; i++)
            {
                if (scjzj[i] != "")//若值不等于空
                {
                    int scjzji = scjzj[i].Length;//char数
                    int scjzj_hfd_ind = shtml.IndexOf(scjzj[i]);//获取下标
                    // A missing start marker does not cut anything, so the search goes on in the
                    // full text instead of failing.
                    if (scjzj_hfd_ind < 0)
                    {
                        scjzj_hfd_ind = 0;
                    }
                    else if (scjzj_hfd_ind == 0)
                    {
                        scjzj_hfd_ind = scjzj_hfd_ind + scjzji;//若下标在最前面时，直接替换掉[参数]
                    }
                    else
                    {
                        scjzj_hfd_ind = scjzj_hfd_ind + scjzji;
                    }
                    int shtml_l = shtml.Length;//总长度
                    // When the marker ends exactly at the end of the text, nothing is left after
                    // it, so no cut is made and the marker stays in.
                    if (shtml_l - scjzj_hfd_ind > 0)
                    {
                        shtml = shtml.Substring(scjzj_hfd_ind, shtml_l - scjzj_hfd_ind);
                    }
                }//只要后
            }
            string[] scjznd = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);//获取之后
            for (int i = 0; i < scjznd.Length; i++)
            {
                if (scjznd[i] != "")//若值不等于空
                {
                    int scjzji = 0;
                    int scjzj_hfd_ind = shtml.IndexOf(scjznd[i]);//获取下标
                    // Each end marker cuts before its first match. A match at index 0, or no
                    // match, leaves the text as it is. Example: tiqu("a<b>X</b>c", "<b>", "</b>")
                    // gives "X".
                    if (scjzj_hfd_ind - scjzji > 0)
                    {
                        shtml = shtml.Substring(0, scjzj_hfd_ind - scjzji);
                    }
                }//只要前
            }
            return shtml;
        }
        /// <summary>
        /// Reads a setting from usr.datatest by nesting three cuts. It takes the section after
        /// "{tow}" up to "{6999}", within that the part after "{lei}" up to "{6715}", and within
        /// that the value after "{ge}" up to "{2399}". It then decodes placeholders. A missing tag
        /// cuts nothing, so the result widens instead of going empty.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)//步骤，类别，语句
        {
            string a_test3 = tiqu(usr.datatest, "{" + tow + "}", "{6999}");
            string yz_test = tiqu(a_test3, "{" + lei + "}", "{6715}");
            string bg = "";
            if (ge == "T")
            {
                bg = tiqu(yz_test, "{" + ge + "}", "{2399}");
            }
            else
            {
                bg = tiqu(yz_test, "{" + ge + "}", "{2399}");
            }
            bg = zhuanma(bg);
            return bg;
        }
        /// <summary>
        /// Turns the four "$CN.." placeholders stored in settings back into &lt;, &gt;, space and a
        /// double quote.
        /// </summary>
        public string zhuanma(string tow)
        {
            tow = tow.Replace("$CNXY", "<");//小于
            tow = tow.Replace("$CNDY", ">");//大于
            tow = tow.Replace("$CNKG", " ");//空格
            tow = tow.Replace("$CNYH", "\"");//引号
            return tow;
        }

        /// <summary>
        /// Returns "" for an empty page or an empty cut.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            if (shtml == "")
            {
                return "";//返回空，若 解析错误

            }
            string hlts68 = shtml;
            // The T and W settings are read on every call but used as markers only for the first
            // host branch.
            string a_zhutu_T = tiqur("A8cn", "A_zhutu", "T");//t标记值
            string a_zhutu_w = tiqur("A8cn", "A_zhutu", "W");//w标记值

            // The other two branches use fixed marker lists, with the variation-size list as the
            // end.
            if (url.IndexOf("amazon.cn") > 0)
            {
                hlts68 = tiqu(shtml, a_zhutu_T, a_zhutu_w);
            }
            else if (url.IndexOf("amazon.com") > 0)
            {
                hlts68 = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld}<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            else
            {
                hlts68 = tiqu(shtml, "<span id=\"twisterNonJsData\">{tld<input type=\"hidden\" name=\"ASIN\"{tld}<li id=\"color_name_0\"", "P.when(\"jQuery\", \"cf\").execute(function($){tld}div id=\"variation_size_name\"{tld}</ul>");
            }
            if (hlts68 == "")
            {
                return "";//返回空，若 解析错误

            }
            return hlts68;
        }
        /// <summary>
        /// Only pages containing "amazon.cn" at a position above 0 are handled. The result is the
        /// description cut after the further trimming steps below.
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string u = "";
            if (newtext.IndexOf("amazon.cn") > 0)
            {
                // Cuts the description block: after the feature div, the description div and its
                // heading, and before the first of the bucket cell, review script, detail bullets,
                // review header or review heading found.
                string piaz = tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
                u = piaz;
                string yz1 = "class=\"a-carousel-col a-carousel-right\"";
                {
                    if (piaz.IndexOf(yz1) > 0 && piaz.IndexOf(yz1) > 100)
                    {
                        // The kept prefix runs 38 characters past the marker's start, which covers
                        // the marker text up to but not including its closing quote.
                        string dw111 = piaz.Substring(0, piaz.IndexOf(yz1) + 38);
                        // If the prefix holds the bucket cell or the aplus div, only the prefix is
                        // kept. Otherwise every copy of the prefix is removed and the rest is
                        // kept. Markers at position 100 or earlier are ignored.
                        if (dw111.IndexOf("td class=\"bucket\">") > 0 || dw111.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            piaz = dw111;
                        }
                        else
                        {
                            piaz = piaz.Replace(dw111, "");
                        }
                    }
                    string yz11 = "a-carousel-heading";
                    if (piaz.IndexOf(yz11) > 0 && piaz.IndexOf(yz11) > 100)
                    {
                        string dw111 = piaz.Substring(0, piaz.IndexOf(yz11));
                        if (dw111.IndexOf("td class=\"bucket\">") > 0 || dw111.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            piaz = dw111;
                        }
                        else
                        {
                            piaz = piaz.Replace(dw111, "");
                        }
                        // The carousel heading is checked a second time because the first pass may
                        // leave a later copy in the text.
                        if (piaz.IndexOf(yz11) > 0)
                        {
                            dw111 = piaz.Substring(0, piaz.IndexOf(yz11));
                            if (dw111.IndexOf("td class=\"bucket\">") > 0 || dw111.IndexOf("<div class=\"aplus\">") > 0)
                            {
                                piaz = dw111;
                            }
                            else
                            {
                                piaz = piaz.Replace(dw111, "");
                            }
                        }
                    }
                    string yz111 = "a-spacing-mini";
                    if (piaz.IndexOf(yz111) > 0 && piaz.IndexOf(yz111) > 100)
                    {
                        string dw1 = piaz.Substring(0, piaz.IndexOf(yz111));
                        if (dw1.IndexOf("td class=\"bucket\">") > 0 || dw1.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            piaz = dw1;
                        }
                        else
                        {
                            piaz = piaz.Replace(dw1, "");
                        }
                    }
                    string yz1111 = "a-spacing-micro";
                    if (piaz.IndexOf(yz1111) > 0 && piaz.IndexOf(yz1111) > 100)
                    {
                        string dw1 = piaz.Substring(0, piaz.IndexOf(yz1111));
                        if (dw1.IndexOf("td class=\"bucket\">") > 0 || dw1.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            piaz = dw1;
                        }
                        else
                        {
                            piaz = piaz.Replace(dw1, "");
                        }
                    }
                    string yz11111 = "reviewBucketHeader";
                    int ik = piaz.IndexOf(yz11111);
                    // The review header and review heading cut only when found past position 100,
                    // so a marker near the start does not empty the result.
                    if (ik > 100)
                    {
                        piaz = piaz.Substring(0, ik);
                    }
                    string yz111111 = "商品评论";
                    ik = piaz.IndexOf(yz111111);
                    if (ik > 100)
                    {
                        piaz = piaz.Substring(0, ik);
                    }
                    u = piaz;
                }
            }
            else
            {
                u = "";
            }
            return u;
        }
        /// <summary>
        /// Removes absolute-href anchors longer than 23 characters that contain "detail" or "item"
        /// and do not link back to this item by "?id=", "&amp;id=", "#" or "&lt;id&gt;.html". Every
        /// identical copy of such an anchor is removed.
        /// </summary>
        public string cheackneirong(string newtext, string url)//除去非本商品淘宝点
        {
            //除去其他宝贝 newtext

            string pianj = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string iteeeme = get_itemid(url);
            // NUL, CR and LF each become two spaces before matching.
            newtext = newtext.Replace("\0", "  ");//清空回车换行符
            newtext = newtext.Replace("\r", "  ");//清空回车换行符
            newtext = newtext.Replace("\n", "  ");//清空回车换行符
            MatchCollection piazs = System.Text.RegularExpressions.Regex.Matches(newtext, pianj, RegexOptions.IgnoreCase);
            for (int z = 0; z < piazs.Count; z++)
            {
                // With no id parameter get_itemid gives "{e}", not "", so this check still passes.
                // The id test then only keeps anchors that contain "{e}" or a "#" link.
                if (iteeeme != "")
                {
                    if (piazs[z].Value.Length - 3 > 20 && iteeeme.Length < 80)//若字符大于20再执行操作
                    {
                        // The pattern variable is reused for the anchor text. Matches was already
                        // built, so the loop is not affected.
                        pianj = piazs[z].Value;
                        if (pianj.IndexOf("detail") > 0 || pianj.IndexOf("item") > 0)
                        {
                            if (pianj.IndexOf("href=\"http") > 0)
                            {
                                if ((pianj.IndexOf("&id=" + iteeeme) > 0) || (pianj.IndexOf("?id=" + iteeeme) > 0) || pianj.IndexOf("href=\"#") > 0 || pianj.IndexOf("" + iteeeme + ".html") > 0)
                                {

                                }
                                else
                                {
                                    newtext = newtext.Replace(piazs[z].Value, "");
                                }
                            }
                        }
                    }
                }
            }
            return newtext;
        }
        ///返回是否是网址
        /// <param name="input">输入要验证的网址</param>
        public bool Validatedata(string input)//网址判定
        {
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }
        public string get_itemid(string url)
        {
            // The added "&t=" ensures the id is followed by "&", which the cuts below use to find
            // where it ends.
            url = url + "&t=";
            string itemid = null;
            if (url.IndexOf("weidian.com/item.html") >= 0)
            {
                // For the item.html pattern, "?" becomes "&" first, so itemID arrives as
                // "&itemID=" and is rewritten to "?id=". Slashes become "_XX", so the id search
                // below cannot land in the path.
                url = url + "{e}";
                url = url.Replace("?", "&");
                url = url.Replace("?itemID=", "?id=");
                url = url.Replace("&itemID=", "?id=");
                url = url.Replace("/product/", "?id=");
                url = url.Replace("/dp/", "?id=");
                url = url.Replace("&ref", "&ref=");
                url = url.Replace("/ref", "&ref=");
                url = url.Replace("/?", "{e}");
                url = url.Replace("/&", "{e}");
                url = url.Replace("/{e}", "{e}");
                url = url.Replace("/", "_XX");
            }
            int bfi = 0;
            bfi = url.IndexOf("?id=");
            if (bfi <= 0)
            {
                bfi = url.IndexOf("&id=");
            }
            if (bfi > 0)
            {
                itemid = url.Substring(bfi + 4, url.Length - bfi - 4);
            }
            // If no id parameter was found, itemid is null here, and null + "{e}" makes the method
            // return "{e}".
            itemid = itemid + "{e}";
            int bfii = 0;
            bfii = itemid.IndexOf("&");
            if (bfii > 1)
            {
                itemid = long150(itemid.Substring(0, bfii));
            }
            itemid = tiqu(itemid, "", "&");
            return itemid;
        }

        /// <summary>
        /// Keeps the text before the first newline, #, :, *, ?, &lt;, &gt;, |, quote or backslash,
        /// turning slashes into "_". Values that are not shorter than 149 characters are cut to
        /// their first 150.
        /// </summary>
        string long150(string str)
        {
            string mns = "";
            {
                str = str + "{g}";

                str = str.Replace("\n", "{g}");
                str = str.Replace("#", "{g}");
                str = str.Replace(":", "{g}");
                str = str.Replace("*", "{g}");
                str = str.Replace("?", "{g}");
                str = str.Replace(">", "{g}");
                str = str.Replace("<", "{g}");
                str = str.Replace("|", "{g}");
                str = str.Replace("\"", "{g}");
                str = str.Replace("\\", "{g}");
                str = System.Text.RegularExpressions.Regex.Split(str.Replace("/", "_"), "{g}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
            }
            if ((str + "1").Length < 150)
            {
                mns = str;
            }
            else
            {
                mns = str.Substring(0, 150);
            }
            return mns;

        }
        /// <summary>
        /// Builds "&lt;path_df&gt;\&lt;site label&gt;_&lt;item id&gt;\" and tries to create that
        /// folder. Creation errors are swallowed, so the path is returned even if the folder does
        /// not exist.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {

            string base1 = null;
            string base2 = get_itemid(url);
            string path_base = null;
            base1 = get_baselink(url);
            path_base = path_df + "\\" + base1 + "_" + base2 + "\\";
            // Each pass halves runs of backslashes, so runs of up to four become one. For example,
            // "D:\out\" and "x" and "1" give "D:\out\x_1\".
            path_base = path_base.Replace("\\\\", "\\");
            path_base = path_base.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(path_base);
            }
            catch
            {
            }
            return path_base;
        }
        public string get_baselink(string url)
        {
            string base1 = null;
            int bfi = 0;
            if (url.IndexOf("amazon.cn") >= 0)
            {
                base1 = "Amazoncn";//亚马逊
            }
            else if (url.IndexOf("amazon.com") >= 0)
            {
                base1 = "Amazoncom";//亚马逊
            }
            else if (url.IndexOf("item.rakuten.co.jp") >= 0)
            {
                base1 = "Rakutencojp";
            }
            else if (url.IndexOf("weidian.com/item.html") >= 0)
            {
                base1 = ("weidian").ToString();
            }
            else
            {
                //截取掉后面部分
                base1 = url;
                bfi = base1.IndexOf("?");
                // A separator at index 0 does not count, so the next separator type is tried, and
                // a leading "?" stays in the label.
                if (bfi < 1)
                {
                    bfi = base1.IndexOf("#");
                }
                if (bfi < 1)
                {
                    bfi = base1.IndexOf("&");
                }
                if (bfi > 0)
                {
                    base1 = base1.Substring(0, bfi);
                }
                if ((base1 + "11111111111").Substring(0, 7) == "http://")
                {
                    base1 = base1.Substring(7, base1.Length - 7);
                }
            }
            base1 = base1.Replace(":", "_");
            // The empty check runs before the character replacements, so a label made only of "#"
            // still ends as "".
            if (base1 == "")
            {
                base1 = "test";
            }
            base1 = base1.Replace("?", "§");
            base1 = base1.Replace("*", "♥");
            base1 = base1.Replace("#", "");


            base1 = base1.Replace("/", "_");
            base1 = base1.Replace(".", "_");
            base1 = base1.Replace("/", "_");
            base1 = base1.Replace("=", "den");
            base1 = base1.Replace("&", "lian");

            base1 = base1.Replace("\\", "_");
            base1 = base1.Replace("\"", "_");
            base1 = base1.Replace("<", "_");
            base1 = base1.Replace(">", "_");
            base1 = base1.Replace("|", "_");


            // Only the last 50 characters are kept, so long labels keep their ending.
            if (base1.Length > 50)
            {
                base1 = base1.Substring(base1.Length - 50, 50);
            }
            return base1;
        }

        public string jpgtofilename(string newtext)
        {
            string ou = "";
            string newcp = "";
            foreach (string items in System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                newcp = items;
                if (newcp != "")
                {

                    string[] kkei = System.Text.RegularExpressions.Regex.Split(newcp, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int aa = 0; aa < kkei.Length; aa++)
                    {
                        if (kkei[aa].IndexOf("?") > 0 || aa == kkei.Length - 1)
                        {
                            newcp = kkei[aa];
                            break;
                        }
                    }
                    newcp = newcp.Replace("/", "?");
                    newcp = newcp.Replace("(", "?");
                    newcp = newcp.Replace(")", "?");
                    // A piece that is only "?" becomes "_.jpg", so it still has a name and an
                    // extension.
                    if (newcp == "?")
                    {
                        newcp = "_.jpg";//若为defaul隐藏后，用此地址做文件名
                    }
                    if (newcp.IndexOf("?") > 0)
                    {
                        newcp = newcp.Substring(0, newcp.IndexOf("?"));
                    }
                }
                if (newcp != "")
                {
                    ou = ou + newcp + System.Environment.NewLine;//为产事图片文件名
                }
            }
            return ou;
        }


        /// <summary>
        /// Lists gallery images from &lt;li&gt; items that contain "._". Each line has the form
        /// URL{ok123}alt{ok123}{ok1234}.jpg, so Save_filename puts the alt text into the save name.
        /// </summary>
        public string jpg_to_url_forzhutu(string newtext)//图片截取网址
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string o = "";
            if (newtext.IndexOf("src=\"") > 0 && newtext.IndexOf("</li>") > 0)
            {
                string[] li1 = System.Text.RegularExpressions.Regex.Split(newtext, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int j = 0; j < li1.Length; j++)
                {
                    if (li1[j].IndexOf("._") > 0)
                    { 
                        string img1 = tiqu(li1[j], "src=\"{tld}", "\"{tld}");
                        // The alt search starts after the image URL, so it reads the alt of the
                        // same tag. A placeholder alt of "as the picture" is dropped.
                        string alt1 = tiqu(li1[j], img1 + "{tld}alt=\"", "\"");
                        if (alt1 == "as the picture")
                        {
                            alt1 = "";
                        }

                        // When tiqu finds no src, it returns the whole chunk, so an unchanged
                        // chunk means no image URL.
                        if (img1 == li1[j])//淘宝网有偷懒部分 </li>
                        {
                            img1 = "";
                        }
                        // Turning "._" into ".jpg?ok=" makes the size suffix a query, so file
                        // naming stops at ".jpg".
                        img1 = img1.Replace("._", ".jpg?ok=");

                        if (img1.IndexOf("jpg") > 0)
                        {
                            o = o + img1 + "{ok123}" + flieformat(alt1) + "{ok123}{ok1234}.jpg" + System.Environment.NewLine;
                        }
                    }
                }
            }
            A0daohang daoh = new A0daohang();
            o = daoh.qutouwei(o, System.Environment.NewLine, System.Environment.NewLine);
            return o;
        }
        public string jpg_to_url(string newtext)//图片截取网址
        {
            // Newlines become quotes and one quote is appended, so every URL, including the last,
            // has a terminator for the regex below.
            newtext = newtext.Replace(System.Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");//大多数缩略
            if (newtext.Length < 20)
            {
                return "";
            }
            string o = "";
            {
                if (newtext.IndexOf("http") > 0)
                {
                    // Lazy match from "http" to the first apostrophe, quote, caret or whitespace.
                    // The terminator is part of the match and is dropped by the Substring below.
                    string pianj = "http(.*?)['\"^\\s]";
                    MatchCollection bnnn = System.Text.RegularExpressions.Regex.Matches(newtext, pianj, RegexOptions.IgnoreCase);
                    for (int i = 0; i < bnnn.Count; i++)
                    {
                        string piazs = bnnn[i].Value.ToLower();
                        // An image extension is needed, ".bmp" is refused, and some sprite or
                        // common paths are skipped. The "+++" prefix makes any match index 3 or
                        // more, so "< 1" means the text is absent.
                        if (((piazs.IndexOf(".jpg") > 0 || piazs.IndexOf(".gif") > 0 || piazs.IndexOf(".tif") > 0 || piazs.IndexOf(".png") > 0 || piazs.IndexOf(".jpeg") > 0) && piazs.IndexOf(".bmp") < 0) && ("+++" + piazs).IndexOf("http://g-ecx.") < 1 && ("+++" + piazs).IndexOf("/sprites/") < 1 && ("+++" + piazs).IndexOf("/common/") < 1 && (("+++" + piazs).IndexOf("images/g/28/") < 1 || ("+++" + piazs).IndexOf("/aplus_rbs/") > 1))
                        {

                            int bijiao = bnnn[i].Value.Length;
                            bijiao = bijiao - 1;
                            string iipiazs = bnnn[i].Value.Substring(0, bijiao);
                            if (bijiao > 5)
                            {
                                iipiazs = iipiazs.Replace(".jpg_400x400.", ".");
                                if (iipiazs.IndexOf("{ok123}") > 0)
                                {
                                    iipiazs = System.Text.RegularExpressions.Regex.Split(iipiazs, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
                                }
                                o = o + iipiazs + System.Environment.NewLine;
                            }
                        }
                    }
                }

                if (o != null)
                {
                    string oo = "";
                    string ou = "";
                    string[] kei = System.Text.RegularExpressions.Regex.Split(o, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int i = 0; i < kei.Length; i++)
                    {
                        // Dedup pass: for URLs with "._" after position 10, the base before "._"
                        // is compared without its first seven characters. Only the first URL for
                        // each base is kept, as base + ".jpg".
                        int iipiazs = kei[i].IndexOf("._");
                        if (iipiazs > 10)
                        {
                            string ei = kei[i].Substring(0, iipiazs);
                            string eib = kei[i].Substring(7, iipiazs - 7);
                            if (((("{Te}" + oo).IndexOf(eib)) <= 3))
                            {
                                ou = ou + System.Environment.NewLine + ei + ".jpg";
                                oo = oo + ei + ".jpg";
                            }
                        }
                        else if (kei[i].Length > 15)
                        {
                            string ei = kei[i].Substring(0, kei[i].Length - 4);
                            string eib = kei[i].Substring(7, kei[i].Length - 4 - 7);
                            if (((("{Te}" + oo).IndexOf(ei)) <= 3))
                            {
                                ou = ou + System.Environment.NewLine + kei[i];
                                oo = oo + kei[i];
                            }
                        }
                    }
                    // If the pass kept nothing, the unfiltered list is returned instead of an
                    // empty one.
                    if (ou != "")
                    {
                        o = ou;
                    }
                }

                if (o != null)
                {
                    // Same trimming as in JPG_Save_filename: runs of blank lines collapse, up to
                    // two leading and two trailing newlines go, and the markers are removed.
                    o = o.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    if (o != null)
                    {
                        o = o.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                        o = o.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                        o = (o + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                        o = (o + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                        o = (o + "{end}").Replace("{end}", "");

                        o = ("{str}" + o).Replace("{str}" + System.Environment.NewLine, "{str}");
                        o = ("{str}" + o).Replace("{str}" + System.Environment.NewLine, "{str}");
                        o = o.Replace("{str}", "");


                    }
                }
            }
            return o;
        }
    }
}
