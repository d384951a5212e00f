/*
 * Handles vmall product pages with the same sttype dispatch and shared pub fields as the other
 * handler, but builds its image lists from the page's own script. nr reads the colour attributes
 * and SKU blocks in that script to make one main image address per colour (group A) and per-colour
 * gallery addresses (group B). It adds description images (group C), fills pub.fie_ddr and
 * pub.fie_name, and writes miaoshu.html into pub.path_df. Colour titles and SKU ids are collected
 * in two comma lists that grow together, so their split arrays share indexes. Text extraction and
 * file naming are handed to new A0Fc objects.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using allanor;

namespace allanor
{
    class A921_vmall
    {
        public string samlldh(string strHTML, string url, String sttype)
        {

            // Item.aspx is lowered first so every handler, including get_itemid, sees one
            // spelling.
            url = url.Replace("Item.aspx", "item.aspx");
            String x = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                x = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string html_tdk = strHTML;
                html_tdk = (html_tdk + "#39;").Replace("#39;", "'");
                x = this.http_title(html_tdk);
            }
            else if (sttype == "http_price")
            {

                x = this.http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                x = this.get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                x = this.get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                x = this.GetHttp(url);
            }
            return x;
        }
        /// <summary>
        /// 访问网址并返回源代码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        public String http_title(string chtext)
        {
            String x = tiqu(chtext, "", "{miaoshu_html}");
            x = this.tiqu(x, "<title>{tld}", "</title>{tld}");
            return x;
        }
        public String http_price(string chtext, string s_url)
        {
            String qianming = "¥";
            // This follows the other handler's rule: ¥ plus the actualCurrentPrice value; the
            // unprefixed "price" value if that exceeds 60 characters; "..." if both do.
            String l_Price = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string l_Price_wz = qianming + l_Price;
            if (l_Price_wz.Length > 60)
            {
                l_Price_wz = tiqu(chtext, "\"price\" : \"", "\", ");

            }
            else
            {
                l_Price_wz = l_Price_wz + "";
            }
            if (l_Price_wz.Length > 60)
            {
                l_Price_wz = "...";
            }
            return l_Price_wz;

        }
        /// <summary>
        /// 把文件名改掉
        /// </summary>
        /// <param name="ailibaba_html"></param>
        /// <returns></returns>
        public String JPG_Save_filename(string ailibaba_html)
        {
            A0Fc jpgsaver = new A0Fc();
            return jpgsaver.JPG_Save_filename(ailibaba_html);
        }
        public String Save_filename(string ailibaba_html, string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc filenamer = new A0Fc();
            return filenamer.Save_filename(ailibaba_html, Zdy_title);
        }
        public void swte(string shtml, String name)
        {
            A0Fc xieinit = new A0Fc();
            xieinit.swte(shtml, name);
        }
        //保存，html，同时返回ok,ng
        public bool nr(string shtml, string url, String sttype)
        {
            A0Fc jpgsaver = new A0Fc();
            bool rtok = true;
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang dhbb = new A0daohang();
            string tihuan_ttitle = dhbb.http_title(shtml, url + "&lk={ml}");
            string url_zdy = url + "&lk={ml}";

            if (url.IndexOf("&ttii={ti}") < 0)
            {
                url_zdy = url + "?&lk={ml}&ttii={ti}" + tihuan_ttitle + "&end=0";
            }

            pub.path_df = dhbb.load_path(loadfile.tulaodiset("0", "", ""), url_zdy);
            string ailibaba_wytp = shtml;

            // The SKU script runs from the location.hash line to setType("normal") and is cut at
            // the QR-code script comment. An empty photoName entry is removed before the colour
            // scan.
            string Sku_str = tiqu(ailibaba_wytp, "var hash = location.hash", "ec.product.setType(\"normal\")");
            Sku_str = tiqu(Sku_str, "", "</script><!--二维码JS-->");
            string a_caozuo_jump = Sku_str;
            a_caozuo_jump = a_caozuo_jump.Replace("photoName : \"\",", "");
            String S_title = "";
            String S_zid = "";
            // Reads at most 24 colour entries. Each pass takes the first remaining colour entry,
            // its title, and the SKU id from the addSkuAttr call before it. It then replaces that
            // entry with ")" so the next pass reaches the following one. The scan stops when no
            // colour entry remains after index 0.
            for (int bs = 0; bs < 24; bs++)
            {
                if (a_caozuo_jump.IndexOf("\"颜色\", \"") <= 0) break;
                string tau_title = tiqu(a_caozuo_jump, "\"颜色\", \"", "");
                tau_title = tiqu(tau_title, "\"颜色\", \"", "");
                tau_title = tiqu(tau_title, "", "\");");
                string tau_jump = "\"颜色\", \"" + tau_title + "\");";
                string zid = tiqu(a_caozuo_jump, "", "\"颜色\", \"");
                zid = tiqu(zid, "ec.product.addSkuAttr(\"", "");
                zid = long150(tiqu(zid, "ec.product.addSkuAttr(\"", "\" , \""));
                a_caozuo_jump = a_caozuo_jump.Replace(tau_jump, ")");
                tau_title = tiqu(tau_title, ", \"", "");
                // The "RRRRRRRRR," prefix puts any match at index 9 or later, so a result below 2
                // means the title is new. For example, with S_title ",Red", the search for ",Red,"
                // finds index 10 and the repeat is skipped. Title and id are appended together,
                // which keeps both lists aligned.
                if (("RRRRRRRRR," + S_title + ",").IndexOf("," + tau_title + ",") < 2)
                {
                    S_title = S_title + "," + long150(tau_title);
                    S_zid = S_zid + "," + zid;
                }
            }

            // Both lists start with a comma, so element 0 of each split is "" and fails the length
            // check below. Ids of 4 characters or fewer are skipped too.
            string[] zid_arr = Regex.Split(S_zid, ",", RegexOptions.IgnoreCase);
            string[] title_arr = Regex.Split(S_title, ",", RegexOptions.IgnoreCase);
            String main_src = "";
            String zs_src = "";
            for (int bs = 0; bs < zid_arr.Length; bs++)
            {
                a_caozuo_jump = Sku_str;
                if (zid_arr[bs].Length > 4)
                {
                    // The SKU block runs from this id's setSku call to the next setSku call. The
                    // photo name and photo path are cut from it.
                    string sku_js = tiqu(a_caozuo_jump, "ec.product.setSku(\"" + zid_arr[bs] + "\"", "ec.product.setSku(\"");
                    string zs_js = sku_js;
                    string photo_name = tiqu(sku_js, "\",photoName : \"", "");
                    photo_name = tiqu(photo_name, "", " _prolongLst.push");
                    photo_name = tiqu(photo_name, "", "photoPath : \"/");
                    photo_name = tiqu(photo_name, "photoName : \"", "");
                    photo_name = tiqu(photo_name, "", "\"");
                    string photo_path = tiqu(sku_js, "\", photoPath: \"", "");
                    photo_path = tiqu(photo_path, "photoPath : \"/", "");
                    photo_path = tiqu(photo_path, "", "\", imgName :");
                    photo_path = tiqu(photo_path, "", "\"});");
                    string tau_jpg = "";
                    // The image base comes from ec.mediaPath when that is 11 to 149 characters
                    // long; otherwise a fixed base address is used.
                    string media_path = tiqu(shtml, "ec.mediaPath = \"", "\"");
                    if (!(media_path.Length < 150 & media_path.Length > 10))
                    {
                        media_path = "https://res.vmallres.com/pimages/";
                    }
                    // Main image address: base + photo path + "800_800_" + photo name, then
                    // ?{ok123}, the colour title and {ok123}.jpg, one line per colour.
                    tau_jpg = media_path + photo_path + "800_800_" + photo_name;
                    main_src = main_src + tau_jpg + "?{ok123}" + long150(title_arr[bs]) + "{ok123}.jpg" + Environment.NewLine;
                    // The group list fragments are rewritten so each gallery entry starts with the
                    // base path and "800_800_". This turns the entries into addresses before
                    // jpg_to_url collects them.
                    string group_path = media_path + tiqu(zs_js, "path:\"/", "\"})");
                    zs_js = zs_js.Replace("\"});_groupPhotoList.push({name:\"", "800_800_");
                    zs_js = zs_js.Replace(", path:\"/", media_path);
                    zs_js = zs_js.Replace(", path:\"/", media_path);
                    zs_js = zs_js.Replace("push({name:\"", group_path + "800_800_");
                    string z_jpg = jpg_to_url(zs_js, url);
                    z_jpg = Fuc.qu_tou_wei(z_jpg, Environment.NewLine) + Environment.NewLine;
                    if (z_jpg.Length > 10)
                    {
                        // Each gallery line gets ?{mulu123}, the colour title and {fenge} before
                        // its newline, so every image carries the colour it belongs to.
                        z_jpg = z_jpg.Replace(Environment.NewLine, "?{mulu123}" + long150(title_arr[bs]) + "{fenge}" + Environment.NewLine);
                    }
                    zs_src = zs_src + z_jpg;
                }
            }

            // Main images are named with an A prefix. Gallery addresses and their names both pass
            // through Fuc.qu_tou_wei.
            String main_title = Save_filename(main_src, "A" + usr.half_filename("产品") + "_");
            String zs_title = "";
            zs_src = Fuc.qu_tou_wei(zs_src, Environment.NewLine);
            zs_title = this.Save_filename(zs_src, "B" + usr.half_filename("展示") + "_");
            zs_title = Fuc.qu_tou_wei(zs_title, Environment.NewLine);
            String mian_html = "";
            string ailibaba_html_duid = shtml;

            // C_jpgsrc is taken from the whole description, but the html kept is only the part
            // before {mainhtml}.
            mian_html = miaoshu_html(ailibaba_html_duid, url, sttype);
            String C_jpgsrc = jpg_to_url(mian_html, url);
            mian_html = tiqu(mian_html, "", "{mainhtml}");
            mian_html = jpgsaver.passjava_shendu(mian_html);

            string C_html_now = mian_html;
            C_html_now = C_html_now.Replace("\n", Environment.NewLine);
            C_html_now = C_html_now.Replace("\\n", Environment.NewLine); ;
            C_html_now = jpgsaver.passjava_shendu(C_html_now);
            C_html_now = C_html_now.Replace("style=\"", "style=\"margin:0 auto;");

            // The tokens {jp}, {pg} and {gf} directly before {mulu123} become .jpg, .png and .gif
            // extensions followed by ?{mulu123}.
            C_jpgsrc = C_jpgsrc.Replace("{jp}{mulu123}", ".jpg?{mulu123}");
            C_jpgsrc = C_jpgsrc.Replace("{pg}{mulu123}", ".png?{mulu123}");
            C_jpgsrc = C_jpgsrc.Replace("{gf}{mulu123}", ".gif?{mulu123}");
            C_html_now = C_html_now + "{t}" + C_jpgsrc;

            string m_txt = "";
            string miaoshufile = this.Save_filename(C_jpgsrc, "C" + usr.half_filename("描述") + m_txt);
            miaoshufile = miaoshufile.Replace("{new2}", "");
            C_html_now = C_html_now + "{t}" + miaoshufile;

            // A switched-off group loses its addresses. For A and B the names go too, while the C
            // names are kept.
            if (!usr.pic_bool("A")) { main_src = ""; main_title = ""; }
            if (!usr.pic_bool("B")) { zs_src = ""; zs_title = ""; }
            if (!usr.pic_bool("C")) C_jpgsrc = "";

            String fie_ddrtext = main_src + Environment.NewLine + zs_src + Environment.NewLine + C_jpgsrc;
            String fie_nametext = main_title + Environment.NewLine + zs_title + Environment.NewLine + miaoshufile;

            fie_ddrtext = Fuc.qu_tou_wei(fie_ddrtext, Environment.NewLine);
            fie_nametext = Fuc.qu_tou_wei(fie_nametext, Environment.NewLine);

            try
            {

                pub.fie_ddr = Regex.Split(fie_ddrtext, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(fie_nametext, System.Environment.NewLine, RegexOptions.IgnoreCase);
                // Only miaoshu.html is written here, and only when group C is on and its addresses
                // exceed 20 characters. A failed write makes nr return false.
                if (usr.pic_bool("C") & C_jpgsrc.Length > 20)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", this.tihuan(C_html_now, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                }

                if (pub.fie_ddr.Length < 1)
                {
                    rtok = false;
                }
                else
                {
                    rtok = true;
                }
            }
            catch
            {
                rtok = false;

            }
            // With "(1" in front, any "http" lands at index 2 or later, so a result below 1 means
            // no address has one and nr returns false.
            if (("(1" + fie_ddrtext).IndexOf("http") < 1) return false;
            return rtok;


        }
        /// <summary>
        /// 主页 - 描述 - html内容
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public String miaoshu_html(string newtext, string uurrll, String sttype)
        {
            // nr_check skips the description. Otherwise the page is narrowed between the
            // product-detail comment markers and the layoutRelative div; nothing is downloaded or
            // stored here.
            if (sttype == "nr_check") return "";
            string miaoshusrc = newtext;
            miaoshusrc = tiqu(miaoshusrc, "商品详情-书签-start -->", "");
            miaoshusrc = tiqu(miaoshusrc, "<!-- 20170519-商品详情-start -->", "");
            miaoshusrc = tiqu(miaoshusrc, "商品详情-start -->", "");
            miaoshusrc = tiqu(miaoshusrc, "商品详情-start -->", "");
            miaoshusrc = tiqu(miaoshusrc, "<div class=\"layout relative\" id=\"layoutRelative\">", "");
            miaoshusrc = tiqu(miaoshusrc, "<div class=\"layout relative\" id=\"layoutRelative\">", "");
            miaoshusrc = tiqu(miaoshusrc, "", "<a id=\"pro-detail-down-btn-98670947\" class=\"product-detail-btn\" >");
            miaoshusrc = tiqu(miaoshusrc, "", "<a id=\"pro-detail-down-btn-");
            miaoshusrc = tiqu(miaoshusrc, "", "商品详情-end -->");

            return miaoshusrc;
        }
        public string tihuan(String C_html_needwrite, String path)
        {
            A0Fc mzmm = new A0Fc();
            return mzmm.tihuan(C_html_needwrite, path);
        }
        public String B_zhanshi(string shtml, String url)
        {
            string single_html = shtml;
            A0Fc handle = new A0Fc();
            // The page is narrowed by markers around the image block: the weblog div and
            // LargeImageFrame iframe at the start, and the image layer and prevScroll link at the
            // end. "no_image.gif" becomes ".html", so the placeholder name no longer ends in .gif.
            // passjava then runs.
            single_html = tiqu(single_html, "<div id=\"weblogDiv\" style=\"width: 0px; height: 0px\"></div>", "");
            single_html = tiqu(single_html, "<iframe style='display:none;' id='LargeImageFrame'", "");
            single_html = tiqu(single_html, "", "<div id=\"sel_info_img_layer\" style=\"display:none;\"></div>");
            single_html = tiqu(single_html, "", "<a href=\"javascript:ifmImgOption.prevScroll();");
            single_html = single_html.Replace("no_image.gif", ".html");
            single_html = handle.passjava(single_html);
            return single_html;
        }
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc sbing = new A0Fc();
            return sbing.tiqu(shtml, bfji, btji);
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc ue = new A0Fc();
            return ue.tiqur(tow, this.get_itemid(lei), this.get_baselink(ge));
        }

        private string A_zhutu(string shtml, string url)
        {
            string a_caozuo_jump = "";
            if (a_caozuo_jump == "") return "";

            return a_caozuo_jump;
        }
        public String get_itemid(string url)
        {
            String x_dix = null;
            if (url.IndexOf("/product/") >= 0)
            {
                url = Regex.Replace(url, "/product/", "?id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".html", "&", RegexOptions.IgnoreCase);
            }
            int idzz = 0;
            idzz = url.IndexOf("?id=");
            if (idzz <= 0) idzz = url.IndexOf("&id=");
            if (idzz > 0) { x_dix = url.Substring(idzz + 4, url.Length - idzz - 4); x_dix = x_dix.Replace("/", "&"); }

            // If no id was found, x_dix is null and becomes "&". The cut needs the first & past
            // index 1, so a one-character id such as "7&" is kept whole.
            x_dix = x_dix + "&";
            int ql = x_dix.IndexOf("&");
            if (ql > 1)
            {
                x_dix = x_dix.Substring(0, ql);
            }
            x_dix = tiqu(x_dix, "", "\"{tld}&");
            return x_dix;
        }
        private string long150(string str)
        {
            A0Fc gewin = new A0Fc();
            return gewin.long150(str);
        }
        /// <summary>
        /// 拼在父目录里，会长些
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public String base_mulu(string path_df, string url)
        {

            A0Fc yewf = new A0Fc();
            return yewf.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));

        }
        public String get_baselink(string url)
        {

            String x_dix = null;

            // The base name is always "vmall". It holds none of the replaced characters and is
            // under 50 characters, so it comes back unchanged, with no long150 step.
            x_dix = "vmall";

            x_dix = x_dix.Replace(":", "_");

            if (x_dix == "")
            {
                x_dix = "test";
            }
            x_dix = x_dix.Replace("?", "§");
            x_dix = x_dix.Replace("*", "♥");
            x_dix = x_dix.Replace("#", "");
            x_dix = x_dix.Replace("/", "_");
            x_dix = x_dix.Replace(".", "_");
            x_dix = x_dix.Replace("/", "_");
            x_dix = x_dix.Replace("=", "den");
            x_dix = x_dix.Replace("&", "lian");
            x_dix = x_dix.Replace("\\", "_");
            x_dix = x_dix.Replace("\"", "_");
            x_dix = x_dix.Replace("<", "_");
            x_dix = x_dix.Replace(">", "_");
            x_dix = x_dix.Replace("|", "_");
            if (x_dix.Length > 50)
            {

                x_dix = x_dix.Substring(x_dix.Length - 50, 50);

            }
            return x_dix;
        }
        /// <summary>
        /// 淘宝跳转Json中选项，1颜色，转jpg的url,或者点击后能变成主图都可以。
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public String jpg_to_url(string newtext, String uurl)
        {
            A0Fc urlmaker = new A0Fc();
            return urlmaker.jpg_to_url(newtext, uurl);

        }
        /// <summary>
        /// 提取正文里的连接。
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public String urllink_to_url(string newtext)
        {
            string s_caozuo_jump = newtext;
            string a_caozuo_jump = "";
            // Reads at most 119 anchors. Each pass takes the text between the first "<a" and
            // "</a>" and removes every copy of that anchor from the working text. The loop also
            // ends when "<a" is absent or found only at index 0.
            for (int bs = 1; bs < 120; bs++)
            {
                if (s_caozuo_jump.IndexOf("<a") <= 0) break;
                string tiqu_href = tiqu(s_caozuo_jump, "<a", "</a>");
                s_caozuo_jump = s_caozuo_jump.Replace("<a" + (tiqu_href), "");
                // An anchor with both http and .html after its first character yields one line:
                // http, then the part after http up to .html, then .html. Lines are joined with
                // newlines and passed through Fuc.qu_tou_wei.
                if (tiqu_href.IndexOf("http") > 0 & tiqu_href.IndexOf(".html") > 0)
                {
                    string tow234 = tiqu(tiqu_href, "", ".html");
                    tow234 = tiqu(tow234, "", ".html");
                    if (tiqu_href.IndexOf("http") > 0)
                    {

                        tow234 = "http" + tiqu(tow234, "http", "") + ".html";
                        a_caozuo_jump = a_caozuo_jump + tow234 + Environment.NewLine;
                    }
                }

            }
            a_caozuo_jump = Fuc.qu_tou_wei(a_caozuo_jump, Environment.NewLine);
            return a_caozuo_jump;
        }
        /// <summary>
        /// 拼列
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public String pailiejpg(string newtext)
        {
            A0Fc klt = new A0Fc();
            return klt.pailiejpg(newtext);
        }




    }
}
