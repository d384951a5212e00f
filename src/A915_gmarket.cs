/*
 * Two page scrapers that turn a fetched product page's HTML and URL into a title, a price, an item
 * ID, a fixed site label, or a list of image URLs with matching save names. In each class samlldh
 * picks the task from a type string, and nr does the main work. nr builds a save folder into
 * pub.path_df, cuts image sections out of the HTML, and turns them into URL lists and names with
 * jpg_to_url and Save_filename. It filters them by the user's picture switches and splits them
 * into pub.fie_ddr and pub.fie_name, which callers read after it returns. Most string helpers
 * create a fresh A0Fc per call and hand the work to it.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace allanor
{
    /// <summary>
    /// Scraper for the first site; its nr collects display ("B") and description ("C") images and
    /// leaves the "A" slots empty.
    /// </summary>
    class A915_gmarket
    {
        /// <summary>
        /// Entry point: compares sttype against each known task and returns that task's string
        /// result; an unknown sttype returns "". For "nr" and "nr_check" the bool from nr comes
        /// back as "True" or "False".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            //网页内容 网页标题 + 页面url 采集出来的规范产品名称【仅获取图片方式，作为获取图片原始链接的url],采集类型
            url = url.Replace("Item.aspx", "item.aspx");
            // Both forms are lowered so every later step that receives url, including nr's save
            // path, sees the same spelling of the item path.
            url = url.Replace("Item?", "item?");
            string returnsamlldh = "";
            // The single | evaluates both comparisons, which is harmless here because they have no
            // side effects.
            if (sttype == "nr" | sttype == "nr_check")
            {
                returnsamlldh = this.nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string http_html1 = strHTML;
                // The appended "#39;" is removed again by the next Replace together with every
                // other occurrence, so the net effect is that the title is searched in the page
                // with all "#39;" sequences stripped.
                http_html1 = http_html1 + "#39;";
                http_html1 = http_html1.Replace("#39;", "");
                returnsamlldh = this.http_title(http_html1);
            }
            else if (sttype == "http_price")
            {
                returnsamlldh = this.http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                returnsamlldh = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                returnsamlldh = this.get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                returnsamlldh = GetHttp(url);
            }
            return returnsamlldh;
        }

        /// <summary>
        /// Fetches the page through pub, passing "utf-8" as the encoding argument.
        /// </summary>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>
        /// Passes "{miaoshu_html}" as the end marker first; that is the marker miaoshu_html places
        /// between the page and the cached description when it calls write_now, so the title search
        /// is kept to the page text.
        /// </summary>
        public string http_title(string chtext)//产品标题
        {
            //名称
            string chtitle = tiqu(chtext, "", "{miaoshu_html}");
            chtitle = tiqu(chtitle, "<title>{tld}", "</title>{tld}");
            return chtitle;
        }

        /// <summary>
        /// Prefixes the currency symbol to the actualCurrentPrice value. A combined length above 60
        /// is taken as a failed match, so the JSON "price" field is tried instead, without the
        /// symbol. If that is also longer than 60, "..." is returned. For example, a 59-character
        /// value plus the symbol gives 60 and is kept, while a 60-character value gives 61 and
        /// triggers the fallback.
        /// </summary>
        public string http_price(string chtext, string s_url)//产品价格
        {
            //价格
            string fuhao = "¥";
            string chprice = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string sprice = fuhao + chprice;
            if (sprice.Length > 60)
            {
                sprice = tiqu(chtext, "\"price\" : \"" , "\", ");
            }
            else
            {
                sprice = sprice == null ? "" : sprice.ToString();
            }
            if (sprice.Length > 60)
            {
                sprice = "...";
            }
            return sprice;
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc a0c = new A0Fc();
            return a0c.JPG_Save_filename(ailibaba_html);
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // The input is the newline-separated URL list, so the swap applies to every URL in it
            // before A0Fc derives the names.
            ailibaba_html = ailibaba_html.Replace("#", "?");//防止文件名里面的#被清除掉
            A0Fc a0c = new A0Fc();
            return a0c.Save_filename(ailibaba_html, Zdy_title);
        }

        public void swte(string shtml, string name)
        {
            A0Fc a0c = new A0Fc();
            a0c.swte(shtml, name);
        }

        /// <summary>
        /// Main scrape. It resets the shared pub outputs, derives the save folder, gathers display
        /// and description image URLs, applies the user's A/B/C switches, publishes URLs and names
        /// as split arrays, and may write miaoshu.html. It returns false when the final URL list
        /// holds no "http" text or when the try block throws.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)//内容分析板块
        {
            A0Fc a0c = new A0Fc();
            bool pan = true;//用于判断是否正确，初始位正确
            // Cleared first so that a failure part-way through leaves null instead of the previous
            // page's arrays.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang a0d4 = new A0daohang();
            // The title is read from the page and embedded in the save URL below, which load_path
            // turns into the folder used for every file written later.
            string t = a0d4.http_title(shtml, url + "&lk={ml}");
            string saveurl = url + "&lk={ml}";
            // When the URL does not already carry the "&ttii={ti}" marker, the marker, the title
            // and "&end=0" are appended; otherwise only "&lk={ml}" is added.
            if (url.IndexOf("&ttii={ti}")<0)
            {
                saveurl = url + "?&lk={ml}&ttii={ti}" + t + "&end=0";
            }
            // Must run before the write steps below, since miaoshu.html is written under
            // pub.path_df and tihuan receives it.
            pub.path_df = a0d4.load_path(loadfile.tulaodiset("0", "", ""), saveurl);


            //图片抓取版块
            string A_picurl_2wen = ""; string A_picname_2wen = "";
            //展示图
            string B_strHTML = B_zhanshi(shtml, url);
            string B_picname_2wen = "";
            // Display images: jpg_to_url converts the display section into a URL list. The list is
            // trimmed of surrounding newlines before names are derived from it, so names follow
            // the URL order.
            string B_picurl_2wen = jpg_to_url(B_strHTML, url);//数据库存参数
            B_picurl_2wen = Fuc.qu_tou_wei(B_picurl_2wen, Environment.NewLine);
            B_picname_2wen = Save_filename(B_picurl_2wen, "B" + usr.half_filename("展示") + "_");//数据库存名称
            B_picname_2wen = Fuc.qu_tou_wei(B_picname_2wen, Environment.NewLine);
            //详细图片
            string na_miaoshu_html = "";
            string narnar = shtml;
            // In "nr_check" mode miaoshu_html returns "" without any network fetch, so the
            // description steps below work on an empty string.
            na_miaoshu_html = miaoshu_html(narnar, url, sttype);//描述信息中图片部分
            // The URL list is taken from the whole description, before it is cut at the {mainhtml}
            // marker that miaoshu_main_end puts in front of the linked pages' HTML. Images from
            // those linked pages are therefore downloaded even though the written page uses only
            // the first part.
            string C_strHTML = jpg_to_url(na_miaoshu_html, url);//数据库存参数
            na_miaoshu_html = tiqu(na_miaoshu_html, "", "{mainhtml}");
            na_miaoshu_html = a0c.passjava_shendu(na_miaoshu_html);
            string na_miaoshu_html2 = na_miaoshu_html;
            // Turns both real "\n" characters and the two-character escape "\\n" into platform
            // newlines for the saved HTML.
            na_miaoshu_html2 = na_miaoshu_html2.Replace("\n", Environment.NewLine);
            na_miaoshu_html2 = na_miaoshu_html2.Replace("\\n", Environment.NewLine);
            na_miaoshu_html2 = a0c.passjava_shendu(na_miaoshu_html2);
            // Adds margin:0 auto at the front of every inline style, centring styled elements in
            // the written page.
            na_miaoshu_html2 = na_miaoshu_html2.Replace("style=\"", "style=\"margin:0 auto;");

            // Turns the extension markers inserted by miaoshu_main_end back into real extensions
            // followed by a query mark. For example, "p/a{jp}{mulu123}" becomes
            // "p/a.jpg?{mulu123}", so the URL keeps its extension and the rest becomes query text.
            C_strHTML = C_strHTML.Replace("{jp}{mulu123}", ".jpg?{mulu123}");
            C_strHTML = C_strHTML.Replace("{pg}{mulu123}", ".png?{mulu123}");
            C_strHTML = C_strHTML.Replace("{gf}{mulu123}", ".gif?{mulu123}");
            // The page HTML, URL list and name list are joined with "{t}" separators into one
            // string for tihuan.
            na_miaoshu_html2 = na_miaoshu_html2 + "{t}" + C_strHTML;
            string qianzheng_miaoshu = "";
            //C
            string C_picname_2wen = Save_filename(C_strHTML, "C" +  usr.half_filename("描述") + qianzheng_miaoshu);//数据库存名称
            C_picname_2wen = C_picname_2wen.Replace("{new2}", "");
            //~描述信息图片
            na_miaoshu_html2 = na_miaoshu_html2 + "{t}" + C_picname_2wen;

            //综合处理
            if  (!usr.pic_bool("A")) { A_picurl_2wen = ""; A_picname_2wen = ""; }
            if (!usr.pic_bool("B")) { B_picurl_2wen = ""; B_picname_2wen = ""; }
            if (!usr.pic_bool("C")) { C_strHTML = ""; C_picname_2wen = ""; }

            string ddr = A_picurl_2wen + Environment.NewLine + B_picurl_2wen + Environment.NewLine + C_strHTML;//同步到远程的文件的路径
            string save_filename_2wen = A_picname_2wen + Environment.NewLine + B_picname_2wen + Environment.NewLine + C_picname_2wen;

            ddr = Fuc.qu_tou_wei(ddr, Environment.NewLine);
            save_filename_2wen = Fuc.qu_tou_wei(save_filename_2wen, Environment.NewLine);
            try//将路径存出来
            {
                // Environment.NewLine holds no regex metacharacters, so the split is a plain split
                // on line breaks; IgnoreCase has no effect on it.
                pub.fie_ddr = Regex.Split(ddr, Environment.NewLine, RegexOptions.IgnoreCase);//图片路径

                pub.fie_name = Regex.Split(save_filename_2wen, Environment.NewLine, RegexOptions.IgnoreCase);//保存的名称

                // The description page is written only when C is enabled and its URL list is
                // longer than 20 characters; the single & evaluates both sides.
                if (usr.pic_bool("C") & C_strHTML.Length > 20)//写出描述网页
                {
                    // pub.path_df and the file name are concatenated directly, and the file is
                    // written as UTF-8.
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(na_miaoshu_html2, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                }
                if (pub.fie_ddr.Length < 1) { pan = false; } else { pan = true; }
            }
            catch
            {
                pan = false;
            }
            // The "(1" prefix means any match has index 2 or more, so a result below 1 means no
            // "http" anywhere in the list. This check overrides pan, even when the try block
            // succeeded.
            if (("(1" + ddr).IndexOf("http") < 1) { return false; }
            return pan;
        }
        /// <summary>
        /// Follows each .html link found in the page, downloads it as UTF-8, and tags its image
        /// extensions with a marker block carrying a name derived from the link. It returns
        /// "{mainhtml}" followed by the tagged pages, one per line. Each link has its own catch, so
        /// a failing link is skipped.
        /// </summary>
        public string miaoshu_main_end(string C_chtml,string temp1)
        {
            string C_link_chtml = urllink_to_url(C_chtml);
            string ss = "";
            string[] C_link_chtml1 = Regex.Split(Fuc.qu_tou_wei(C_link_chtml, Environment.NewLine), Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < C_link_chtml1.Length; i++)
            {
                // Lines of 10 characters or fewer are skipped.
                if (C_link_chtml1[i].Length > 10)
                {
                    try
                    {
                        string miaoshu2 = "";
                        // The name is cut from the link around ".html" and "/" and passed through
                        // long150 before being embedded in the image URLs.
                        string URL_title123 = tiqu(C_link_chtml1[i], "", ".html");
                        URL_title123 = tiqu(URL_title123, "/", "");
                        URL_title123 = long150(URL_title123);//超过150个字符后加了12位唯一编码
                        miaoshu2 = ercitiqu(C_link_chtml1[i], "", "", "utf-8");
                        //链接前追加编码18位，确保长度限制在255位之内
                        miaoshu2 = miaoshu2.Replace(".jpg\"", "{jp}{mulu123}" + URL_title123 + "{fenge}.jpg\"");
                        miaoshu2 = miaoshu2.Replace(".png\"", "{pg}{mulu123}" + URL_title123 + "{fenge}.png\"");
                        miaoshu2 = miaoshu2.Replace(".gif\"", "{gf}{mulu123}" + URL_title123 + "{fenge}.gif\"");
                        miaoshu2 = miaoshu2.Replace(".jpg'", "{jp}{mulu123}" + URL_title123 + "{fenge}.jpg'");
                        miaoshu2 = miaoshu2.Replace(".png'", "{pg}{mulu123}" + URL_title123 + "{fenge}.png'");
                        miaoshu2 = miaoshu2.Replace(".gif'", "{gf}{mulu123}" + URL_title123 + "{fenge}.gif'");
                        // The closing-parenthesis variants end with a single quote instead of the
                        // parenthesis.
                        miaoshu2 = miaoshu2.Replace(".jpg)", "{jp}{mulu123}" + URL_title123 + "{fenge}.jpg'");
                        miaoshu2 = miaoshu2.Replace(".png)", "{pg}{mulu123}" + URL_title123 + "{fenge}.png'");
                        miaoshu2 = miaoshu2.Replace(".gif)", "{gf}{mulu123}" + URL_title123 + "{fenge}.gif'");
                        ss = ss + miaoshu2 + Environment.NewLine;
                    }
                    catch { }
                }
            }
            return "{mainhtml}" + ss;
        }
        /// <summary>
        /// Returns the description HTML: either the cached copy after a {miaoshu_html} marker, or a
        /// freshly fetched one, with linked pages appended after {mainhtml}.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)//描述信息中图片捕获
        {
            if (sttype == "nr_check")
            {
                return "";
            }
            string miaoshu = "";
            string miaoshu_fazhan = "";
            bool morenxiazai = true;
            // IndexOf must be above 0, so a marker at the very start is not recognised. Index [1]
            // is the text after the first marker and before any second one; the braces are matched
            // literally by the regex.
            if (newtext.IndexOf("{miaoshu_html}") > 0)
            {
                miaoshu = Regex.Split(newtext, "{miaoshu_html}", RegexOptions.IgnoreCase)[1];

                morenxiazai = false;
                // A cached part under 30 characters counts as missing and triggers a new download.
                if(miaoshu.Length<30) { morenxiazai = true; }


            }
            if (morenxiazai)
            {
                A0daohang a0d = new A0daohang();
                // When no ".jpg" appears, the iframe source path is cut out of the page's scripts
                // by a chain of markers. A fixed host is put in front of it, and the result is
                // fetched in GBK mode.
                if (miaoshu.IndexOf(".jpg") < 1)
                {
                    string Item_imgdescurl = tiqu(newtext, "document.getElementById(\"detail1\").src = \"", "");
                    Item_imgdescurl = tiqu(Item_imgdescurl, "", "document.getElementById(\"inner_DetailBottom\").value;");
                    Item_imgdescurl = tiqu(Item_imgdescurl, "timeInterval = setInterval(\"resize_iframe('detail')\", 500);", "");
                    Item_imgdescurl = tiqu(Item_imgdescurl, "", "\";");
                    string Item_imghtml = "http://item2.gmarket.co.kr"+long150(Item_imgdescurl);
                    miaoshu = ercitiqu(Item_imghtml, "", "","gbk");
                }
                if (miaoshu.IndexOf("{mainhtml}") < 1)
                {
                    miaoshu = miaoshu +
                        miaoshu_main_end(newtext, "1");
                }
                // A result longer than 80 characters that contains ".jpg" is written back as page
                // + "{miaoshu_html}" + description, the form the cached branch above reads; write
                // errors are ignored.
                if (miaoshu.Length > 80 & miaoshu.IndexOf(".jpg") > 0)
                {
                    try
                    {
                        miaoshu_fazhan = miaoshu;
                        a0d.write_now(newtext + "{miaoshu_html}" + miaoshu_fazhan, uurrll);
                    }
                    catch { }
                }
            }
            else//处理{mainhtml}描述信息中的链接
            {
                if (miaoshu.IndexOf("{mainhtml}") < 1)
                {
                    miaoshu = miaoshu +
                        miaoshu_main_end(newtext, "2");
                }
            }
            return miaoshu;
        }

        /// <summary>
        /// Fetches a URL and extracts text between two markers; any problem yields the extraction
        /// of an empty page rather than an exception.
        /// </summary>
        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend, string ttype)
        {
            string result = "";
            // Appending "SSRRT" guarantees at least four characters, so Substring cannot throw.
            // For example, an empty input becomes "SSRR", fails the "http" test and is cleared.
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http")
            {
                urltiqu = "";
            }
            // Only URLs of 21 to 199 characters are fetched; "gbk" picks pub.GetHttpWebRequest and
            // any other value picks the UTF-8 request.
            if (urltiqu.Length < 200 & urltiqu.Length > 20)
            {
                try
                {
                    if (ttype == "gbk")
                    {
                        result = pub.GetHttpWebRequest(urltiqu);
                    }
                    else
                    {
                        result = pub.HttpWebRequestutf8(urltiqu);
                    }
                }
                catch
                {
                    result = "";
                }
            }
            return tiqu(result+"<br>", tiqubefore, tiquend);
        }


        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc a0c = new A0Fc();
            return a0c.tihuan(C_html_needwrite, path);

        }
        /// <summary>
        /// Cuts the display-image area between fixed page markers, then renames "no_image.gif" so
        /// the placeholder no longer ends in an image extension before passjava runs.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string chtext = shtml;
            A0Fc a0c = new A0Fc();
            chtext = tiqu(chtext, "<div id=\"weblogDiv\" style=\"width: 0px; height: 0px\"></div>", "");
            chtext = tiqu(chtext, "<iframe style='display:none;' id='LargeImageFrame'", "");
            chtext = tiqu(chtext, "", "<div id=\"sel_info_img_layer\" style=\"display:none;\"></div>");
            chtext = tiqu(chtext, "", "<a href=\"javascript:ifmImgOption.prevScroll();");
            chtext = chtext.Replace("no_image.gif",".html");
            chtext = a0c.passjava(chtext);
            return chtext;
        }

        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc a0c = new A0Fc();
            return a0c.tiqu(shtml, bfji, btji);
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc a0c = new A0Fc();
            return a0c.tiqur(tow, get_itemid(lei), get_baselink(ge));//前面头，中间位置，末尾标注
        }

        private string A_zhutu(string shtml, string url)//产品主图
        {
            string zhutu = "";
            zhutu = tiqu(shtml, "<!-- 分色分码 -->", " <!-- 分色分码end -->");
            zhutu = tiqu(zhutu, "options\":[{\"", "");
            zhutu = tiqu(zhutu, "<!-- 地址区end -->", "");
            zhutu = tiqu(zhutu, "", "letter02\">尺码</div>");

            if (zhutu == "")
            {
                return "";
            }
            return zhutu;
        }

        /// <summary>
        /// Reads the item ID from the URL. For example, "…item?goodscode=123456&amp;pos=1" is
        /// lowered and becomes "…item?id=123456&amp;pos=1". The text after "?id=" is
        /// "123456&amp;pos=1", and cutting at the first "&amp;" gives "123456".
        /// </summary>
        public string get_itemid(string url)
        {
            string s_a = "";
            url = url.ToLower();
            if (url.IndexOf("gmarket.co.kr") >= 0 &
                (url.IndexOf("item.aspx?") >= 0 | url.IndexOf("item?") >= 0 | url.IndexOf("item/?") >= 0) &
                url.IndexOf("goodscode") >= 0)
            {
                // Only URLs with the site host, an item path and a goodscode parameter are
                // rewritten to the id= form that the search below expects.
                url = Regex.Replace(url, "goodscode=", "id=", RegexOptions.IgnoreCase);
            }
            url = tiqu(url, "", "&&&&");//排除广告类点击弹出的链接 meiyong=no
            int a = 0;
            a = url.IndexOf("?id=");
            // An index of 0 is treated as not found, so "&id=" is tried next; the +4 skips the
            // four-character "?id=" or "&id=".
            if (a <= 0)
            {
                a = url.IndexOf("&id=");
            }
            if (a > 0)
            {
                s_a = url.Substring(a + 4, url.Length - a - 4);
                s_a = s_a.Replace("/", "&");//淘宝类特定
            }
            // The appended "&" ensures a cut point exists; with no ID found, s_a is just "&" when
            // it reaches the final tiqu.
            s_a = s_a + "&";
            int b = s_a.IndexOf("&");
            if (b > 1)
            {
                s_a = s_a.Substring(0, b);
            }
            s_a = tiqu(s_a, "", "\"{tld}&");
            return s_a;
        }
        private string long150(string str)
        {
            A0Fc a0c = new A0Fc();
            return a0c.long150(str);
        }
        
        public string base_mulu(string path_df, string url)
        {
            A0Fc a0c = new A0Fc();
            return a0c.base_mulu_fh(path_df, get_itemid(url),get_baselink(url));
        }

        /// <summary>
        /// The url argument is not read. None of the characters replaced below occur in the fixed
        /// label, and it is under 50 characters, so the result is always that label.
        /// </summary>
        public string get_baselink(string url)//项目名称首二第四字母在图片文件加引用
        {
            string s_a = null;
            s_a = "Gmarket";
            s_a = s_a.Replace(":", "_");
            if (s_a == "")
            {
                s_a = "test";
            }
            s_a = s_a.Replace("?", "§");
            s_a = s_a.Replace("*", "♥");
            s_a = s_a.Replace("#", "");
            s_a = s_a.Replace("/", "_");
            s_a = s_a.Replace(".", "_");
            s_a = s_a.Replace("/", "_");
            s_a = s_a.Replace("=", "den");
            s_a = s_a.Replace("&", "lian");
            s_a = s_a.Replace("\\", "_");
            s_a = s_a.Replace("\"", "_");
            s_a = s_a.Replace("<", "_");
            s_a = s_a.Replace(">", "_");
            s_a = s_a.Replace("|", "_");
            if (s_a.Length > 50)
            {
                s_a = s_a.Substring(s_a.Length - 50, 50);
            }
            return s_a;
        }

        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc a0c = new A0Fc();
            return a0c.jpg_to_url(newtext, uurl);
        }
        /// <summary>
        /// Collects up to 119 anchor bodies that contain both "http" and ".html" past their first
        /// character. Each becomes one "http…html" line, and the list is returned with outer
        /// newlines trimmed.
        /// </summary>
        public string urllink_to_url(string newtext)
        {
            string res = newtext;
            string sss = "";
            for (int i = 1; i < 120; i++)
            {
                // The loop stops once "<a" no longer appears after position 0.
                if (res.IndexOf("<a") <= 0)
                {
                    break;
                }
                string a = tiqu(res, "<a", "</a>");
                // Replace removes every identical copy of that anchor, so repeated links are
                // collected once and each pass moves on to a new anchor.
                res = res.Replace("<a" + a, "");
                if (a.IndexOf("http") > 0 & a.IndexOf(".html") > 0)
                {
                    string jpg = tiqu(a, "", ".html");
                    jpg = tiqu(jpg, "", ".html");
                    if (a.IndexOf("http")>0)
                    {
                        jpg = "http"+tiqu(jpg, "http", "") + ".html";
                        sss = sss + jpg + Environment.NewLine;
                    }
                }
            }
            sss = Fuc.qu_tou_wei(sss, Environment.NewLine);
            return sss;
        }



        public string pailiejpg(string newtext)//合并的图片拼接判断
        {
            A0Fc a0c = new A0Fc();
            return a0c.pailiejpg(newtext);
        }
    }

    /// <summary>
    /// Scraper for the second site; unlike the first it collects main ("A") images, leaves display
    /// ("B") empty, and also writes an image-joining settings file.
    /// </summary>
    class A916_beibei
    {
        /// <summary>
        /// Same dispatcher as the first class, without the URL case normalisation.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            //网页内容 网页标题 + 页面url 采集出来的规范产品名称【仅获取图片方式，作为获取图片原始链接的url],采集类型
            string returnsamlldh = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                returnsamlldh = this.nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string http_html1 = strHTML;
                http_html1 = http_html1 + "#39;";
                http_html1 = http_html1.Replace("#39;", "");
                returnsamlldh = this.http_title(http_html1);
            }
            else if (sttype == "http_price")
            {
                returnsamlldh = this.http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                returnsamlldh = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                returnsamlldh = this.get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                returnsamlldh = GetHttp(url);
            }
            return returnsamlldh;
        }

        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        public string http_title(string chtext)//产品标题
        {
            //名称
            string chtitle = tiqu(chtext, "", "{miaoshu_html}");
            chtitle = tiqu(chtitle, "<title>{tld}", "</title>{tld}");
            return chtitle;
        }

        public string http_price(string chtext, string s_url)//产品价格
        {
            //价格
            string fuhao = "¥";
            string chprice = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string sprice = fuhao + chprice;
            if (sprice.Length > 60)
            {
                sprice = tiqu(chtext, "\"price\" : \"" , "\", ");
            }
            else
            {
                sprice = sprice == null ? "" : sprice.ToString();
            }
            if (sprice.Length > 60)
            {
                sprice = "...";
            }
            return sprice;
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc a0c = new A0Fc();
            return a0c.JPG_Save_filename(ailibaba_html);
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");//防止文件名里面的#被清除掉
            A0Fc a0c = new A0Fc();
            return a0c.Save_filename(ailibaba_html, Zdy_title);
        }

        public void swte(string shtml, string name)
        {
            A0Fc a0c = new A0Fc();
            a0c.swte(shtml, name);
        }

        /// <summary>
        /// Same flow as the first class's nr. Here A comes from A_zhutu, B stays empty, and the
        /// description is cut from the page itself. A joined-image layout is also built and saved
        /// as an .ini file beside miaoshu.html.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)//内容分析板块
        {
            A0Fc a0c = new A0Fc();
            bool pan = true;//用于判断是否正确，初始位正确
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang a0d4 = new A0daohang();
            string t = a0d4.http_title(shtml, url + "&lk={ml}");
            string saveurl = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                saveurl = url + "?&lk={ml}&ttii={ti}" + t + "&end=0";
            }
            pub.path_df = a0d4.load_path(loadfile.tulaodiset("0", "", ""), saveurl);


            //图片抓取版块
            //主图
            string na_A_zhutu = A_zhutu(shtml, url);
            na_A_zhutu = a0c.passjava_shendu(na_A_zhutu);
            // Main images: the thumbnail list is cleaned by passjava_shendu, converted to a URL
            // list, and named with prefix "A" plus the half_filename result and "_".
            string A_picurl_2wen = jpg_to_url(na_A_zhutu, url);//数据库存参数
            string A_picname_2wen = Save_filename(A_picurl_2wen, "A" + usr.half_filename("产品") + "_");//数据库存名称
            //单图
            string B_picurl_2wen = ""; string B_picname_2wen = "";

            //描述信息图片
            string na_miaoshu_html = miaoshu_html(shtml, url, sttype);
            na_miaoshu_html = a0c.passjava_shendu(na_miaoshu_html);
            string na_miaoshu_html2 = na_miaoshu_html;
            na_miaoshu_html2 = na_miaoshu_html2.Replace("\n", Environment.NewLine);
            na_miaoshu_html2 = na_miaoshu_html2.Replace("\\n", Environment.NewLine);
            na_miaoshu_html2 = a0c.passjava_shendu(na_miaoshu_html2);
            na_miaoshu_html2 = na_miaoshu_html2.Replace("style=\"", "style=\"margin:0 auto;");
            // A second copy of the description goes through tulaodiguocheng and pailiejpg; it
            // receives the same "{t}" URL and name sections as the page copy and ends up in the
            // .ini file.
            string na_miaoshu_pinjie = a0c.tulaodiguocheng(na_miaoshu_html2);
            na_miaoshu_pinjie = pailiejpg(na_miaoshu_pinjie);

            // Uses the description after its first passjava_shendu pass, not the newline- and
            // style-edited copy.
            string C_picurl_2wen = jpg_to_url(na_miaoshu_html, url);//数据库存参数
            na_miaoshu_html2 = na_miaoshu_html2 + "{t}" + C_picurl_2wen;
            na_miaoshu_pinjie = na_miaoshu_pinjie + "{t}" + C_picurl_2wen;
            string qianzheng_miaoshu = "";
            //描述图片
            string C_picname_2wen = Save_filename(C_picurl_2wen, "C" + usr.half_filename("描述") + qianzheng_miaoshu);//数据库存名称
            C_picname_2wen = C_picname_2wen.Replace("{new2}", "");
            //~描述信息图片
            na_miaoshu_html2 = na_miaoshu_html2 + "{t}" + C_picname_2wen;
            na_miaoshu_pinjie = na_miaoshu_pinjie + "{t}" + C_picname_2wen;

            //综合处理
            if (!usr.pic_bool("A")) { A_picurl_2wen = ""; A_picname_2wen = ""; }
            if (!usr.pic_bool("B")) { B_picurl_2wen = ""; B_picname_2wen = ""; }
            if (!usr.pic_bool("C")) { C_picurl_2wen = ""; C_picname_2wen = ""; }

            string ddr = A_picurl_2wen + Environment.NewLine + B_picurl_2wen + Environment.NewLine + C_picurl_2wen;//同步到远程的文件的路径
            string save_filename_2wen = A_picname_2wen + Environment.NewLine + B_picname_2wen + Environment.NewLine + C_picname_2wen;

            ddr = Fuc.qu_tou_wei(ddr, Environment.NewLine);
            save_filename_2wen = Fuc.qu_tou_wei(save_filename_2wen, Environment.NewLine);
            try//将路径存出来
            {
                pub.fie_ddr = Regex.Split(ddr, Environment.NewLine, RegexOptions.IgnoreCase);//图片路径

                pub.fie_name = Regex.Split(save_filename_2wen, Environment.NewLine, RegexOptions.IgnoreCase);//保存的名称

                if (usr.pic_bool("C") & C_picurl_2wen.Length > 20)//写出描述网页
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(na_miaoshu_html2, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                    // The ?? "" guarantees WriteAllText receives text even when tihuanini returns
                    // null.
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", a0c.tihuanini(na_miaoshu_pinjie) ?? "", System.Text.Encoding.GetEncoding("utf-8"));//右侧修改拼接设置
                }
                if (pub.fie_ddr.Length < 1) { pan = false; } else { pan = true; }
            }
            catch
            {
                pan = false;
            }
            // Same "http" check as in the first class; without it the method can return true for a
            // list with no URLs.
            if (("(1" + ddr).IndexOf("http") < 1) { return false; }
            return pan;
        }
        /// <summary>
        /// Cuts the description out of the page with alternating start and end markers, then swaps
        /// lazy-load attributes so image URLs sit in src.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)//描述信息中图片捕获
        {
            if (sttype == "nr_check")
            {
                return "";
            }
            string miaoshu = newtext;
            A0Fc a0c = new A0Fc();
            miaoshu = tiqu(miaoshu, "<img class=\"brand-warrant\"", "");//去头
            miaoshu = tiqu(miaoshu, "", "<h3 class=\"comment-title cont view-Cont\"><i class=\"iconfont cont-index\"");//去尾
            miaoshu = tiqu(miaoshu, "<h3>商品详情</h3>", "");//去头
            miaoshu = tiqu(miaoshu, "", "<div class=\"detail-info\">");//去尾
            miaoshu = tiqu(miaoshu, "<h3>品牌授权</h3>", "");//去头
            miaoshu = tiqu(miaoshu, "", "<div class=\"scroller-desc-0\">很不满意</div>");//去尾
            miaoshu = tiqu(miaoshu, "", "</i> 猜你喜欢</h3>");//去尾
            miaoshu = tiqu(miaoshu, "", "<small>本商品由十月天使发货并提供售后服务</small>");//去尾
            //替换一下懒加载
            miaoshu = miaoshu.Replace("data-src=\"", "src=\"");
            // Example: "a.jpg!detail.jpg\"" becomes "a.jpg\"><p", ending the URL at the real
            // extension.
            miaoshu = miaoshu.Replace("!detail.jpg\"", "\"><p");
            return miaoshu;
        }
        /// <summary>
        /// Identical to the first class's ercitiqu: only "http" URLs of 21 to 199 characters are
        /// fetched, and failures give "".
        /// </summary>
        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend, string ttype)
        {
            string result = "";
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http")
            {
                urltiqu = "";
            }
            if (urltiqu.Length < 200 & urltiqu.Length > 20)
            {
                try
                {
                    if (ttype == "gbk")
                    {
                        result = pub.GetHttpWebRequest(urltiqu);
                    }
                    else
                    {
                        result = pub.HttpWebRequestutf8(urltiqu);
                    }
                }
                catch
                {
                    result = "";
                }
            }
            return tiqu(result + "<br>", tiqubefore, tiquend);
        }


        public string tihuan

        (string C_html_needwrite, string path)
        {
            A0Fc a0c = new A0Fc();
            return a0c.tihuan(C_html_needwrite, path);

        }
        /// <summary>
        /// Cuts the left-hand image box and moves http(s) src values into title, so the jqimg
        /// values become the src that passjava sees.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string chtext = shtml;
            A0Fc a0c = new A0Fc();
            chtext = tiqu(chtext, "<!----------------------main start---------------------->", "");
            chtext = tiqu(chtext, "<div class=\"zy_info_lt\"><!---left start--->", "");
            chtext = tiqu(chtext, "<label id=\"boximg\">", "");
            chtext = tiqu(chtext, "", "<div class=\"zy_info_rt\"><!---right start--->");
            chtext = tiqu(chtext, "", "<!---left end--->");
            chtext = chtext.Replace("src=\"https://", "title=\"");
            chtext = chtext.Replace("src=\"http://", "title=\"");
            chtext = chtext.Replace(".jpeg\" jqimg=\"", "\" src=\"");
            chtext = chtext.Replace("jqimg=\"", " src=\"");
            chtext = chtext.Replace("jqimg=", " src=");
            chtext = a0c.passjava(chtext);
            return chtext;
        }

        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc a0c = new A0Fc();
            return a0c.tiqu(shtml, bfji, btji);
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc a0c = new A0Fc();
            return a0c.tiqur(tow, get_itemid(lei), get_baselink(ge));//前面头，中间位置，末尾标注
        }

        /// <summary>
        /// Cuts the thumbnail list between fixed markers; returns "" when any cut leaves nothing.
        /// </summary>
        private string A_zhutu(string shtml, string url)//产品主图
        {
            string zhutu = "";
            zhutu = tiqu(shtml, "<div id=\"detail-meta\" data-log=\"item\" data-params", "");
            zhutu = tiqu(zhutu, "", " <a href=\"javascript:;\" style=\"background: none;color: #aaa\">分享到妈妈圈：</a>");
            zhutu = tiqu(zhutu, "<ul class=\"view-ThumbList\">", "");
            zhutu = tiqu(zhutu, "", "<div class=\"bdsharebuttonbox\">");
            // Every "!" becomes "\" ><p", so "a.jpg!s.jpg\"" turns into "a.jpg\" ><ps.jpg\"" and
            // the URL ends at its first extension.
            zhutu = zhutu.Replace("!", "\" ><p");//转码jpg

            if (zhutu == "")
            {
                return "";
            }
            return zhutu;
        }

        /// <summary>
        /// Normalises several path styles into an "?id=" form before the shared ID cut. For
        /// example, "…/detail/123.html" becomes "…?id=123&amp;&amp;&amp;&amp;", is cut to
        /// "…?id=123", and yields "123".
        /// </summary>
        public string get_itemid(string url)
        {
            string s_a = null;
            url = Regex.Replace(url, "/detail/", "?id=", RegexOptions.IgnoreCase);
            // The pattern is a regex: the "?" makes the final "p" optional, so "/index.php?id=5"
            // becomes "/?id=5" and the literal "?" stays.
            url = Regex.Replace(url, "/index.php?", "/", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "/product_id/", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
            // As a regex, "." matches any character, so any character followed by "html" is turned
            // into the "&&&&" cut marker.
            url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);//排除广告类点击弹出的链接 meiyong=no
            url = tiqu(url, "", "&&&&");//排除广告类点击弹出的链接 meiyong=no
            int a = 0;
            a = url.IndexOf("?id=");
            if (a <= 0)
            {
                a = url.IndexOf("&id=");
            }
            if (a > 0)
            {
                s_a = url.Substring(a + 4, url.Length - a - 4);
                s_a = s_a.Replace("/", "&");//淘宝类特定
            }
            // s_a starts as null; when no ID is found, null + "&" gives "&".
            s_a = s_a + "&";
            int b = s_a.IndexOf("&");
            if (b > 1)
            {
                s_a = s_a.Substring(0, b);
            }
            s_a = tiqu(s_a, "", "\"{tld}&");
            return s_a;
        }
        private string long150(string str)
        {
            A0Fc a0c = new A0Fc();
            return a0c.long150(str);
        }
        public string base_mulu(string path_df, string url)
        {
            A0Fc a0c = new A0Fc();
            return a0c.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }

        /// <summary>
        /// Like the first class, the url argument is not read, and the fixed label passes every
        /// replacement unchanged.
        /// </summary>
        public string get_baselink(string url)//项目名称首二第四字母在图片文件加引用
        {
            string s_a = null;
            s_a = "Beibei";
            s_a = s_a.Replace(":", "_");
            if (s_a == "")
            {
                s_a = "test";
            }
            s_a = s_a.Replace("?", "§");
            s_a = s_a.Replace("*", "♥");
            s_a = s_a.Replace("#", "");
            s_a = s_a.Replace("/", "_");
            s_a = s_a.Replace(".", "_");
            s_a = s_a.Replace("/", "_");
            s_a = s_a.Replace("=", "den");
            s_a = s_a.Replace("&", "lian");
            s_a = s_a.Replace("\\", "_");
            s_a = s_a.Replace("\"", "_");
            s_a = s_a.Replace("<", "_");
            s_a = s_a.Replace(">", "_");
            s_a = s_a.Replace("|", "_");
            if (s_a.Length > 50)
            {
                s_a = s_a.Substring(s_a.Length - 50, 50);
            }
            return s_a;
        }

        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc a0c = new A0Fc();
            return a0c.jpg_to_url(newtext, uurl);
        }
        public string pailiejpg(string newtext)//合并的图片拼接判断
        {
            A0Fc a0c = new A0Fc();
            return a0c.pailiejpg(newtext);
        }
    }
}
