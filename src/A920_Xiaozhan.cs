/*
 * Handles one product-page site and picks a task by the sttype string: page title, price, item id,
 * folder base name, page download, or the full save run in nr. Most text work is handed to new
 * A0Fc objects, and results move between methods as strings joined by markers such as {t},
 * {miaoshu_html} and {mainhtml}. nr first clears pub.fie_ddr and pub.fie_name and sets
 * pub.path_df. It then fills the two lists from gallery and description images and writes
 * miaoshu.html and an ini file into that folder. For ule.com addresses, miaoshu_html may download
 * the description page and store it through A0daohang.write_now after a {miaoshu_html} marker,
 * which http_title also splits on.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using allanor;

namespace allanor
{
    class A920_Xiaozhan
    {
        /// <summary>
        /// Any sttype not listed returns "". For nr and nr_check, the bool from nr comes back as
        /// the text "True" or "False".
        /// </summary>
        public string samlldh(string strHTML, string url, String sttype)
        {

            String x = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                x = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string html_tdk = strHTML;
                // "#39;" is appended before the replace, so the result always ends with an
                // apostrophe. For example, "a#39;b" becomes "a'b'".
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
            // Only the text before {miaoshu_html} is searched. A description stored after that
            // marker by miaoshu_html therefore cannot supply the title.
            String x = tiqu(chtext, "", "{miaoshu_html}");
            x = this.tiqu(x, "<title>{tld}", "</title>{tld}");
            return x;
        }
        public String http_price(string chtext, string s_url)
        {
            String qianming = "¥";
            // The actualCurrentPrice value gets a ¥ prefix, so "12.50" gives "¥12.50" (6
            // characters). A result over 60 characters counts as a failed match, and the "price"
            // pattern is tried instead without the prefix. If that also exceeds 60, the result is
            // "...".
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
            // Any # in the addresses is turned into ? before A0Fc builds the names.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc filenamer = new A0Fc();
            return filenamer.Save_filename(ailibaba_html, Zdy_title);
        }
        public void swte(string shtml, String name)
        {
            A0Fc xieinit = new A0Fc();
            xieinit.swte(shtml, name);
        }
        //保存，html，ini，同时返回ok,ng
        public bool nr(string shtml, string url, String sttype)
        {
            A0Fc jpgsaver = new A0Fc();
            bool rtok = true;
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang dhbb = new A0daohang();
            string tihuan_ttitle = dhbb.http_title(shtml, url + "&lk={ml}");
            string url_zdy = url + "&lk={ml}";

            // Unless the address already carries &ttii={ti}, a query tail holding the page title
            // from A0daohang.http_title is added. load_path uses that form to choose the output
            // folder stored in pub.path_df.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                url_zdy = url + "?&lk={ml}&ttii={ti}" + tihuan_ttitle + "&end=0";
            }

            pub.path_df = dhbb.load_path(loadfile.tulaodiset("0", "", ""), url_zdy);
            string ailibaba_wytp = shtml;

            String df_str = "";
            String zs_src = "";
            String zs_title = "";
            string Sku_str = "";
            String mian_html = "";
            // Gallery group B: the gallery part of the page goes to jpg_to_url for addresses, and
            // Save_filename names them with a B prefix.
            String main_html = B_zhanshi(ailibaba_wytp, url);

            zs_src = jpg_to_url(main_html, url);
            zs_src = Fuc.qu_tou_wei(zs_src, Environment.NewLine);
            zs_title = this.Save_filename(zs_src, "B" + usr.half_filename("展示") + "_");

            String C_jpgsrc = "";

            string ailibaba_html_duid = shtml;

            // Description group C. For nr_check, miaoshu_html returns "", so this group stays
            // empty.
            mian_html = miaoshu_html(ailibaba_html_duid, url, sttype);
            mian_html = jpgsaver.passjava_shendu(mian_html);

            string C_html_now = mian_html;
            // Real line feeds and the two-character sequence \n from script text both become
            // platform newlines. After that, every inline style gets margin:0 auto in front.
            C_html_now = C_html_now.Replace("\n", Environment.NewLine);
            C_html_now = C_html_now.Replace("\\n", Environment.NewLine); ;
            C_html_now = jpgsaver.passjava_shendu(C_html_now);
            C_html_now = C_html_now.Replace("style=\"", "style=\"margin:0 auto;");

            // Two copies continue from here. C_html_now is used for miaoshu.html, and
            // C_html_now_mainhtml, after tulaodiguocheng and pailiejpg, is used for the ini file.
            string C_html_now_mainhtml = C_html_now;

            C_html_now_mainhtml = jpgsaver.tulaodiguocheng(C_html_now);
            C_html_now_mainhtml = pailiejpg(C_html_now_mainhtml);
            C_jpgsrc = jpg_to_url(mian_html, url);
            // Each copy ends as html, {t}, addresses, {t}, file names. The addresses come from
            // mian_html as it was before the newline and style changes.
            C_html_now = C_html_now + "{t}" + C_jpgsrc;
            C_html_now_mainhtml = C_html_now_mainhtml + "{t}" + C_jpgsrc;
            string C_dffile = "";
            String C_fiename = this.Save_filename(C_jpgsrc, "C" + usr.half_filename("描述") + C_dffile);
            C_fiename = C_fiename.Replace("{new2}", "");
            C_html_now = C_html_now + "{t}" + C_fiename;
            C_html_now_mainhtml = C_html_now_mainhtml + "{t}" + C_fiename;

            // Each image group (A, B, C) is dropped from the address list when its switch is off.
            // The gallery names (B) are dropped with their addresses; the other file names are still kept.
            if (!usr.pic_bool("A")) df_str = "";
            if (!usr.pic_bool("B")) { zs_src = ""; zs_title = ""; }
            if (!usr.pic_bool("C")) C_jpgsrc = "";

            // Addresses and names are joined group by group in the order A, B, C, with one newline
            // between groups, before Fuc.qu_tou_wei runs.
            String fie_ddrtext = df_str + Environment.NewLine + zs_src + Environment.NewLine + C_jpgsrc;
            String fie_nametext = Sku_str + Environment.NewLine + zs_title + Environment.NewLine + C_fiename;

            fie_ddrtext = Fuc.qu_tou_wei(fie_ddrtext, Environment.NewLine);
            fie_nametext = Fuc.qu_tou_wei(fie_nametext, Environment.NewLine);

            try
            {

                // The split pattern is Environment.NewLine used as a regex. On Windows, "\r\n" has
                // no special characters, so the text splits on plain line breaks.
                pub.fie_ddr = Regex.Split(fie_ddrtext, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(fie_nametext, System.Environment.NewLine, RegexOptions.IgnoreCase);
                // The description files are written only when group C is on and its address text
                // is over 20 characters. Any exception here, including a failed write, makes nr
                // return false.
                if (usr.pic_bool("C") & C_jpgsrc.Length > 20)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", this.tihuan(C_html_now, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                    File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", jpgsaver.tihuanini(C_html_now_mainhtml), System.Text.Encoding.GetEncoding("utf-8"));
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
            if (sttype == "nr_check") return "";

            A0daohang x = new A0daohang();
            string miaoshusrc = newtext;
            A0Fc extractor = new A0Fc();
            // Only ule.com addresses are reworked; any other page comes back unchanged.
            if (uurrll.IndexOf("ule.com") > 0)
            {
                bool miaoshu_bool = true;
                // A description already stored after {miaoshu_html} by an earlier write_now is
                // reused when that part has at least 30 characters. A shorter part counts as
                // missing.
                if (newtext.IndexOf("{miaoshu_html}") > 0)
                {
                    miaoshusrc = Regex.Split(newtext, "{miaoshu_html}", RegexOptions.IgnoreCase)[1];
                    miaoshu_bool = false;
                    if (miaoshusrc.Length < 30)
                    {
                        miaoshu_bool = true;
                    }
                }

                // A download is tried only when there is no usable stored part and no {mainhtml}
                // marker after the first character.
                if (miaoshu_bool & newtext.IndexOf("{mainhtml}") < 1)
                {
                    string miaoshujiexi = extractor.tiqu(miaoshusrc, "href=\"//i1.ulecdn.com/youxnp/c/vi/2016/0405/vi.css\" />", "");
                    miaoshujiexi = extractor.tiqu(miaoshusrc, "", "n.com/j/jend/ui/jqzoom.js\"></script>");
                    miaoshujiexi = extractor.tiqu(miaoshusrc, "var merchantName =", "");
                    miaoshujiexi = extractor.tiqu(miaoshusrc, "", "var cid =");
                    if (miaoshujiexi.IndexOf(".html") > 0)
                    {
                        miaoshujiexi = miaoshujiexi.Replace("商品描述://", "商品描述:http://");
                        miaoshujiexi = extractor.tiqu(miaoshujiexi, "listDesc ={tld}商品描述:", "';");
                        miaoshusrc = ercitiqu(miaoshujiexi, "", "", "gbk");
                    }
                }

                try
                {
                    string aaa = "";
                    aaa = miaoshusrc;
                    // Text over 10 characters is stored as page + {miaoshu_html} + description,
                    // the form checked above, so a later call can skip the download. Storage
                    // errors are ignored.
                    if (aaa.Length > 10)
                    {
                        x.write_now(newtext + "{miaoshu_html}" + aaa, uurrll);
                    }
                }
                catch
                {

                }
            }


            return miaoshusrc;
        }
        public String ercitiqu(string urltiqu, string tiqubefore, string tiquend, string ttype)
        {
            string speHtml = "";
            // Appending "SSRRT" keeps Substring(0, 4) in range for short input. For example, "abc"
            // becomes "abcSSRRT", whose first four characters "abcS" are not "http", so the
            // address is blanked.
            if ((urltiqu + "SSRRT").Substring(0, 4).ToString() != "http")
            {
                urltiqu = "";

            }
            // Only addresses of 21 to 199 characters are downloaded. A download error, or no
            // download, leaves "", and tiqu then works on "<br>" alone.
            if (urltiqu.Length < 200 & urltiqu.Length > 20)
            {

                try
                {
                    // ttype "gbk" selects pub.GetHttpWebRequest; any other value uses
                    // pub.HttpWebRequestutf8.
                    if (ttype == "gbk")
                    {
                        speHtml = pub.GetHttpWebRequest(urltiqu);
                    }
                    else
                    {
                        speHtml = pub.HttpWebRequestutf8(urltiqu);

                    }
                }
                catch
                {
                    speHtml = "";
                }
            }

            return tiqu(speHtml + "<br>", tiqubefore, tiquend); ;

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
            // On ule.com pages the text is narrowed by successive start and end markers. Every
            // page then goes through passjava.
            if (url.IndexOf("ule.com") > 0)
            {
                single_html = this.tiqu(single_html, "<div class=\"sellout\" style=\"display: none;\">", "");
                single_html = this.tiqu(single_html, "<div id=\"innerWrapper\" class=\"clrfix\" data-uspm=\"1212\" data-uspm-type=\"all\">", "");
                single_html = this.tiqu(single_html, "<div class=\"jqzoom\">", "");
                single_html = this.tiqu(single_html, "", "<div class=\"productInfo\">");
                single_html = this.tiqu(single_html, "", "<dl class=\"proDetail_itemId horiDl\">");
            }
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
            // Returns "" for ule.com addresses. Otherwise it returns what five marker cuts leave,
            // which may also be "".
            if (url.IndexOf("ule.com") > 0) return "";
            string a_caozuo_jump = "";
            a_caozuo_jump = tiqu(shtml, "O.GETTHSPEC = '/api/good/get-specification/e8a7c6c8a156c36d88a6e42b", "");
            a_caozuo_jump = tiqu(a_caozuo_jump, "O.GETTHSPEC = '/api/good/get-specification/1';", "");
            a_caozuo_jump = tiqu(a_caozuo_jump, "", "O.DAIFA_MARKET = 'http://daifa-new.17zwd.com/api/markets/list/json'");
            a_caozuo_jump = tiqu(a_caozuo_jump, "O.WEB_AD = '/api/get-advert?number=1&position=A33&rand=1';", "");
            a_caozuo_jump = tiqu(a_caozuo_jump, "", "require('widget/components/index/drift-adshow/init');");
            if (a_caozuo_jump == "") return "";
            return a_caozuo_jump;
        }
        public String get_itemid(string url)
        {
            String x_dix = null;

            // Only the /item/ rewrite is limited to ule.com; the rewrites below apply to every
            // address. These are regex patterns, so "m?gid=" also matches plain "gid=", and each
            // "." matches any character.
            if (url.IndexOf("ule.com") > 0) url = Regex.Replace(url, "/item/", "?id=", RegexOptions.IgnoreCase);
             url = Regex.Replace(url, "/product/", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "m?gid=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "/index.php?", "/", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&GID=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&gid=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            // The old .html position, now &&&&, is given to tiqu as the end marker.
            url = tiqu(url, "", "&&&&");
            int idzz = 0;
            idzz = url.IndexOf("?id=");
            // ?id= at index 0 is not accepted, so &id= is tried next. If neither is found after
            // index 0, x_dix stays null.
            if (idzz <= 0) idzz = url.IndexOf("&id=");
            if (idzz > 0) { x_dix = url.Substring(idzz + 4, url.Length - idzz - 4); x_dix = x_dix.Replace("/", "&"); }

            // Null plus "&" gives "&". The cut keeps the text before the first &, but only when
            // that & sits past index 1. For example, "12345/abc" becomes "12345&abc&", the & is at
            // 5, and the result is "12345". With no id, the value stays "&".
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
        public String base_mulu(string path_df, string url)
        {

            A0Fc yewf = new A0Fc();
            return yewf.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));

        }
        public String get_baselink(string url)
        {
            String x_dix = "";

            // ule.com addresses always get the base name "Ule". For any other address x_dix is
            // still "" here, so it becomes "test", which the replacements leave as is before
            // long150.
            if (url.IndexOf("ule.com") > 0) return "Ule";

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
            return long150(x_dix);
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
