/*
 * Extracts product data from Gap store pages: samlldh picks a title, price, item id, base link,
 * page fetch or full content routine by a type string. The content routine nr cuts the page HTML
 * into three image sections (main or colour images, display images with any video links, and
 * description images). It turns each section into a link list and a matching file-name list, and
 * publishes both as arrays in the static pub.fie_ddr and pub.fie_name. Host checks on the URL pick
 * the page markers, and most text extraction and naming goes to a new A0Fc made for each call.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace allanor
{
    /// <summary>
    /// Has no fields, so every call depends only on its arguments and on the static pub and usr
    /// members it reads or sets.
    /// </summary>
    class A922_Gap
    {

        /// <summary>
        /// Dispatches on sttype and returns the chosen routine's string; an unknown sttype returns
        /// "". For "nr" and "nr_check" the boolean from nr comes back as its ToString text.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            // Lower-cases the "Item.aspx" page name so later substring checks on the URL see one
            // spelling.
            url = url.Replace("Item.aspx", "item.aspx");
            string httpimg = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                httpimg = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string wf = strHTML;
                // Appending "#39;" and then replacing every "#39;" removes all of them from the
                // page, the appended one included, before the title is read.
                wf = (wf + "#39;").Replace("#39;", "");
                httpimg = http_title(wf);
            }
            else if (sttype == "http_price")
            {
                httpimg = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                httpimg = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                httpimg = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                httpimg = GetHttp(url);
            }

            return httpimg;
        }

        public string GetHttp(string url)
        {
            // Fetches the page as text with UTF-8 via the shared pub helper.
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        public string http_title(string chtext)
        {
            // Two tiqu passes: the first uses "{miaoshu_html}" as its end marker, and the second
            // runs the title tag markers on that result.
            string retitle = tiqu(chtext, "", "{miaoshu_html}");
            retitle = tiqu(retitle, "<title>{tld}", "</title>{tld}");
            return retitle;
        }

        /// <summary>
        /// Builds a yuan-prefixed price from the "actualCurrentPrice" JSON value. If the result
        /// exceeds 60 characters, it reads the "price" value instead, and returns "..." if that is
        /// also too long.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string Stoprice1 = "¥";
            string Stoprice2 = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");

            string pairce = Stoprice1 + Stoprice2;

            // Example: an extracted value of 70 characters gives 71 with the symbol, so the
            // fallback marker pair is tried.
            if (pairce.Length > 60)
            {
                pairce = tiqu(chtext, "\"price\" : \"", "\", ");
            }
            else
            {
                pairce = (pairce ?? "");
            }
            if (pairce.Length > 60)
            {
                pairce = "...";
            }
            return pairce;
        }



        /// <summary>
        /// Thin wrappers around A0Fc follow, each building a new A0Fc, so nothing is cached between
        /// calls.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc a0 = new A0Fc();
            return a0.JPG_Save_filename(ailibaba_html);
        }

        public string Save_filename(string ailibaba_html, string Zdy_title) {
            // Every '#' in the link list becomes '?' before naming, so fragment text is treated
            // like a query part.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc a0 = new A0Fc();
            return a0.Save_filename(ailibaba_html, Zdy_title);
        }

        public void swte(string shtml, string name)
        {
            A0Fc Afc = new A0Fc();
            Afc.swte(shtml, name);
        }

        /// <summary>
        /// Collects video links (.mpg, .mp4, .flv) from an HTML fragment, one per line with no
        /// leading or trailing blank lines; input shorter than 20 characters gives "".
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }

            string vedio = "";

            // Putting a quote before each ')' gives a URL inside url(...) a terminator the regex
            // below can stop at.
            newtext = newtext.Replace(")", "\")");

            // The "1" prefix means IndexOf can never return 0, so this is true whenever "http"
            // occurs anywhere.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                // The lazy match runs from "http" to the first quote, apostrophe, caret,
                // whitespace or '<', so each match ends with that terminator character.
                string reg_expression = "http(.*?)['\"^\\s^<]";//这个代表正则表达式
                // Semicolons become a quote plus line break, which ends a URL at a semicolon as
                // well.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                MatchCollection newtextMatchCollection = Regex.Matches(newtext, reg_expression, RegexOptions.IgnoreCase);

                for (int i = 0; i < newtextMatchCollection.Count; i++)
                {
                    string url_zongjing = newtextMatchCollection[i].Value.ToLower();
                    {
                        if ((
                       url_zongjing.IndexOf(".mpg") > 0
                       || url_zongjing.IndexOf(".mp4") > 0
                       || url_zongjing.IndexOf(".flv") > 0
                       ))
                        {
                            // Dropping the last character removes the terminator the regex
                            // included; matches of 10 characters or fewer after that are ignored.
                            int i_Value_length = newtextMatchCollection[i].Value.Length;
                            i_Value_length -= 1;
                            string ur_picture_shu = newtextMatchCollection[i].Value.Substring(0, i_Value_length);

                            {
                                if (ur_picture_shu.Length > 10)
                                {
                                    vedio = vedio + ur_picture_shu + Environment.NewLine;
                                }
                            }
                        }
                    }
                }
                ;
            }
            if (vedio != null)
            {
                // Collapses blank lines left by skipped matches. Links that end in ".swf" at a
                // line end are rewritten to ".mp4".
                vedio = vedio.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                vedio = (vedio).Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                if (vedio != null)
                {
                    vedio = (vedio).Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    vedio = (vedio).Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                    // The "{end}" sentinel strips up to two trailing line breaks, e.g. "a.mp4\r\n"
                    // + "{end}" becomes "a.mp4{end}". The third line just removes the sentinel.
                    vedio = (vedio + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    vedio = (vedio + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    vedio = (vedio + "{end}").Replace("{end}", "");

                    // The "{str}" sentinel works the same way at the front, removing up to two
                    // leading line breaks.
                    vedio = ("{str}" + vedio).Replace("{str}" + Environment.NewLine, "{str}");
                    vedio = ("{str}" + vedio).Replace("{str}" + Environment.NewLine, "{str}");
                    vedio = (vedio).Replace("{str}", "");
                }
            }

            return vedio;
        }



        /// <summary>
        /// Maps each non-empty line of URLs to a bare file name and returns them one per line.
        /// </summary>
        public string jpgtofilename(string newtext)
        {
            string jp_get = "";
            string newfilename = "";
            string[] fenge;
            fenge = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string fiz in fenge)//fiz为fenge的某字符串
            {
                jp_get = fiz;
                if (jp_get != "")
                {
                    string[] fenge_zz;
                    fenge_zz = Regex.Split(jp_get, "/", RegexOptions.IgnoreCase);

                    // Takes the first path segment with '?' after its first character, or else the
                    // last segment.
                    for (int i2 = 0; i2 < fenge_zz.Length; i2++)
                    {
                        if (fenge_zz[i2].IndexOf("?") > 0 || fenge_zz[i2].IndexOf("?") > 0 || (i2 == fenge_zz.Length - 1))
                        {
                            jp_get = fenge_zz[i2];
                            break;
                        }
                    }
                    // Slashes and parentheses become '?', so the cut below also stops at a
                    // parenthesis. A lone "?" is named "_.jpg".
                    jp_get = jp_get.Replace("/", "?");
                    jp_get = jp_get.Replace("(", "?");
                    jp_get = jp_get.Replace(")", "?");
                    if (jp_get == "?")
                    {
                        jp_get = "_.jpg";
                    }

                    // Cuts at the first '?' past position 0, so "pic.jpg?w=1" becomes "pic.jpg"; a
                    // name that starts with '?' is kept whole.
                    if (jp_get.IndexOf("?") > 0)
                    {
                        jp_get = jp_get.Substring(0, jp_get.IndexOf("?"));
                    }
                }
                if (jp_get != "")
                {
                    newfilename = newfilename + jp_get + Environment.NewLine;

                }
            }
            return newfilename;
        }

        /// <summary>
        /// Runs the full content pass on one page: builds links and names for sections A, B (with
        /// video) and C. It sets pub.path_df, pub.fie_ddr and pub.fie_name and may write
        /// miaoshu.html. It returns false when nothing with "http" was found or when any step
        /// inside the try throws.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)//内容
        {
            A0Fc a0 = new A0Fc();
            bool biued_com = true;
            // Clearing both arrays first means a failure before they are reassigned leaves them
            // null instead of holding the previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang ra = new A0daohang();

            // The page title from A0daohang is added to the "{ml}"/"{ti}" placeholder URL only
            // when the caller's URL lacks the "&ttii={ti}" part. pub.path_df is then derived from
            // that URL.
            string douhao_D = ra.http_title(shtml, url + "&lk={ml}");
            string urlurl = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                urlurl = url + "?&lk={ml}&ttii={ti}" + douhao_D + "&end=0";
            }

            pub.path_df = ra.load_path(loadfile.tulaodiset("0", "", ""), urlurl);


            string fenxiang = shtml;

            // Section A: the colour or main image region gives the link list urln.
            string jpg_html = A_zhutu(fenxiang, url);
            string jpg_A = "";
            string urln = jpg_to_url(jpg_html, url);
            urln = Fuc.qu_tou_wei(urln, Environment.NewLine);
            string[] jpgStrArr_list = Regex.Split(urln, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i5 = 0; i5 < jpgStrArr_list.Length; i5++)
            {
                // urln does not change inside the loop, so this check either skips every line or
                // none.
                if (urln.Length < 10)
                {
                    break;
                }
                // For each link, the surrounding anchor's title or alt text is pulled out and
                // appended between "{ok123}" markers after a '?'. Example: "u.jpg" with alt "Red"
                // gives "u.jpg?{ok123}Red{ok123}".
                string url_image = tiqu(jpg_html, jpgStrArr_list[i5], "<a{tld}</a>");
                url_image = tiqu(url_image, "title=\"{tld}title='{tld}alt=\"{tld}alt='", " ");
                url_image = tiqu(url_image, "", "\"{tld}>");

                url_image = jpgStrArr_list[i5] + "?{ok123}" + url_image + "{ok123}";
                jpg_A = jpg_A + url_image + Environment.NewLine;
            }
            jpg_A = Fuc.qu_tou_wei(jpg_A, Environment.NewLine);
            string A_newname = "";



            // Names for section A use the "A" prefix plus the user's half_filename text for the
            // product label.
            A_newname = Save_filename(jpg_A, "A" + usr.half_filename("产品") + "_");
            string B_html_gao = shtml;

            // Section B: display images and videos both come from the same B_zhanshi region, with
            // separate name prefixes "B" and "B_0…Vedio".
            string zhanshi_url = B_zhanshi(B_html_gao, url);
            string jpg_B_results = "";

            string jpg_urln = jpg_to_url(zhanshi_url, url);
            jpg_urln = Fuc.qu_tou_wei(jpg_urln, Environment.NewLine);
            jpg_B_results = Save_filename(jpg_urln, "B" + usr.half_filename("展示") + "_");
            string newtext = zhanshi_url;
            string newtext_vedio = shipin_to_url(newtext);
            jpg_B_results = Fuc.qu_tou_wei(jpg_B_results, Environment.NewLine);
            string jpg_B_newfilename = Save_filename(newtext_vedio, "B_0" + usr.half_filename("展示") + "Vedio");


            string C_newname1 = "";
            string s_miaoshu_html = shtml;
            // Section C: the description region gives DDrrs (image links) and C_jpg1 (the HTML
            // that may be written out). For "nr_check" and for gap.com pages miaoshu_html returns
            // "", so C stays empty.
            string C_html_jpg1 = miaoshu_html(s_miaoshu_html, url, sttype);
            string DDrrs = jpg_to_url(C_html_jpg1, url);
            C_html_jpg1 = tiqu(C_html_jpg1, "", "{mainhtml}");
            C_html_jpg1 = a0.passjava_shendu(C_html_jpg1);
            string C_jpg1 = C_html_jpg1;
            // A real line feed is converted to the platform line break first, then the
            // two-character text "\n". The cleanup via passjava_shendu runs both before and after.
            C_jpg1 = C_jpg1.Replace("\n", Environment.NewLine);
            C_jpg1 = C_jpg1.Replace("\\n", Environment.NewLine);
            C_jpg1 = a0.passjava_shendu(C_jpg1);
            // Each inline style gets "margin:0 auto;" prepended.
            C_jpg1 = C_jpg1.Replace("style=\"", "style=\"margin:0 auto;");
            // The "{jp}", "{pg}" and "{gf}" tokens before "{mulu123}" are turned into .jpg, .png
            // and .gif extensions followed by '?'.
            DDrrs = DDrrs.Replace("{jp}{mulu123}", ".jpg?{mulu123}");
            DDrrs = DDrrs.Replace("{pg}{mulu123}", ".png?{mulu123}");
            DDrrs = DDrrs.Replace("{gf}{mulu123}", ".gif?{mulu123}");
            // C_jpg1 carries the HTML, then "{t}" and the links, then "{t}" and the names, all
            // passed to tihuan together with the save path.
            C_jpg1 = C_jpg1 + "{t}" + DDrrs;
            string gengzhongzidingyi_S = "";

            C_newname1 = Save_filename(DDrrs, "C" + usr.half_filename("描述") + gengzhongzidingyi_S);

            C_newname1 = C_newname1.Replace("{new2}", "");

            C_jpg1 = C_jpg1 + "{t}" + C_newname1;

            // A disabled category clears both its links and its names. Both lists keep the same
            // layout of blank separator lines.
            if (!(usr.pic_bool("A"))) { jpg_A = ""; A_newname = ""; }
            if (!(usr.pic_bool("B"))) { jpg_urln = ""; jpg_B_results = ""; }
            if (!(usr.pic_bool("C"))) { DDrrs = ""; C_newname1 = ""; }


            // Links and names are assembled in the same section order with the same separators, so
            // a link and its name share an index only when each section gives as many names as
            // links.
            string jpghtml = jpg_A + Environment.NewLine + newtext_vedio + Environment.NewLine + jpg_urln + Environment.NewLine + Environment.NewLine + DDrrs;
            string jpgname = A_newname + Environment.NewLine + jpg_B_newfilename + Environment.NewLine + jpg_B_results + Environment.NewLine + Environment.NewLine + C_newname1;

            jpghtml = Fuc.qu_tou_wei(jpghtml, Environment.NewLine);
            jpgname = Fuc.qu_tou_wei(jpgname, Environment.NewLine);

            try
            {

                // Both lists are split on line breaks into the arrays that pub exposes.
                pub.fie_ddr = Regex.Split(jpghtml, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(jpgname, Environment.NewLine, RegexOptions.IgnoreCase);
                // The description file is written only for a signed-in user whose name is not
                // empty and not "tldtest".
                bool usr_bool = ((usr.username != null) & (usr.username != "") & (usr.username != "tldtest")); //取出信息
                // Also needs section C enabled and more than 20 characters of description links;
                // the file is UTF-8 miaoshu.html inside pub.path_df.
                if (usr.pic_bool("C") & (DDrrs.Length > 20) & usr_bool)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_jpg1, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                }


                if (pub.fie_ddr.Length < 1)
                {
                    biued_com = false;
                }
                else
                {
                    biued_com = true;
                }
            }


            catch
            {
                biued_com = false;
            }
            // With the "(1" prefix, IndexOf can only be -1 or at least 2, so this returns false
            // exactly when no link text contains "http".
            if (("(1" + jpghtml).IndexOf("http") < 1)
            {
                return false;
            }
            else
            {
                return biued_com;
            }
        }

        /// <summary>
        /// Returns the product description HTML of a page, or "" for URLs containing "gap.com" and
        /// for the "nr_check" type.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            if (uurrll.IndexOf("gap.com") > 0)
            {
                return "";
            }
            if (sttype == "nr_check")
            {
                return "";
            }



            // The page is narrowed by a fixed chain of tiqu calls, first with start markers and
            // then with end markers. Each call works on the previous result, so reordering them
            // changes what remains.
            string Ymir = "";
            Ymir = newtext;
            Ymir = tiqu(Ymir, "<!--商品详情内容-->", "");
            Ymir = tiqu(Ymir, "<!--PDP页面salerule_banner结束-->", "");
            Ymir = tiqu(Ymir, "<!--商品说明切换开始-->", "");
            Ymir = tiqu(Ymir, "<div id=\"product_disc\" style=\"display: block; \">", "");
            Ymir = tiqu(Ymir, "<div class=\"layout relative\" id=\"layoutRelative\">", "");
            Ymir = tiqu(Ymir, "", "<!--商品说明切换结束-->");
            Ymir = tiqu(Ymir, "", "<!--支付信息切换-->");
            Ymir = tiqu(Ymir, "", "<div id=\"product_pay\" style=\"display: none; \">");


            return Ymir;
        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc a0 = new A0Fc();
            return a0.tihuan(C_html_needwrite, path);
        }

        /// <summary>
        /// Picks the display image region by host: ".gap.cn" is checked first, ".gap.com" second,
        /// and any other host gets the HTML back unchanged.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string Ka213niBh = shtml;
            A0Fc a0 = new A0Fc();

            if (url.IndexOf(".gap.cn") > 0)
            {
                Ka213niBh = tiqu(Ka213niBh, "<span id=\"mouse_detail_show\" class=\"mouse_detail pull - left\">", "");//删除前面无用网页转结尾处
                Ka213niBh = tiqu(Ka213niBh, "<span id=\"big - image - loading\" class=\"zoom pull - right\" title='' style=\"display: none; \">", ""); ;//删除前面无用网页转结尾处
                Ka213niBh = tiqu(Ka213niBh, "<!-- root element for scrollable -->", "");//删除前面无用网页转结尾处
                Ka213niBh = tiqu(Ka213niBh, "", "<!-- \"next page\" action -->");//删除后面无用网页

                Ka213niBh = tiqu(Ka213niBh, "<!-- \t商品大图显示 -->", "");//删除前面无用网页转结尾处
                Ka213niBh = tiqu(Ka213niBh, "", "<div class=\"product - shop\"> ");//删除后面无用网页

                Ka213niBh = tiqu(Ka213niBh, "", "<span id=\"productShowPrice\"></span>");//删除后面无用网页

                // On gap.cn, "small_image.jpg" becomes "x.html" and the product cache src prefix
                // becomes a class attribute opening, before passjava processes the text.
                Ka213niBh = Ka213niBh.Replace("small_image.jpg", "x.html");
                Ka213niBh = Ka213niBh.Replace("src=\"https://www.gap.cn/media/catalog/product/cache/", "\" class=\"");
                Ka213niBh = a0.passjava(Ka213niBh);
            }
            else if (url.IndexOf(".gap.com") > 0)
            {
                Ka213niBh = tiqu(Ka213niBh, "var gap = window.gap || {};", "");//删除前面无用网页转结尾处
                Ka213niBh = tiqu(Ka213niBh, "gap.productErrors = {\"catalog.product.", "");//删除前面无用网页转结尾处
                Ka213niBh = tiqu(Ka213niBh, "", "<div class=\"page - content nav - shiftee\">");//删除后面无用网页
                // The "main\":" marker pair is applied twice, each time to the previous result.
                Ka213niBh = tiqu(Ka213niBh, "main\":", "");
                Ka213niBh = tiqu(Ka213niBh, "main\":", "");
                // Relative "xlarge" paths get the gap.com origin so the links are absolute.
                Ka213niBh = Ka213niBh.Replace("\"xlarge\":\"/", "\"xlarge\":\"https://www.gap.com/");
            }
            return Ka213niBh;
        }

        public string tiqu(string shtml, string bfji, string btji)//2 提取
        {
            A0Fc a0 = new A0Fc();
            return a0.tiqu(shtml, bfji, btji);
        }

        /// <summary>
        /// Callers pass URLs here: the item id comes from lei and the base link from ge before
        /// A0Fc.tiqur runs.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc a0 = new A0Fc();
            return a0.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }

        /// <summary>
        /// Returns the colour or main image region for gap.cn or gap.com pages, or "" for any other
        /// host.
        /// </summary>
        private string A_zhutu(string shtml, string url)//1 查看属性图/主图
        {
            string newtext = "";

            if (url.IndexOf(".gap.cn") > 0)
            {
                newtext = tiqu(shtml, "<p class=\"availability\">", "");
                newtext = tiqu(newtext, "input id=\"color_attribute_id\" name=\"super_attribute\"", "");
                newtext = tiqu(newtext, "<div class=\"dt\">颜色：", "");
                newtext = tiqu(newtext, "", "<div id=\"price_options_list\" style=\"display: none; \"></div>");
                newtext = tiqu(newtext, "", "<span class=\"choose\" id=\"show_choose_size\">");
                // Colour block sources are rewritten to an "x.html" attribute, and " Ig="
                // attributes are renamed to src.
                newtext = newtext.Replace("src=\"https://www.gap.cn/media/catalog/colorblock/", "x.html\" ");//删除前面无用网页转结尾处
                newtext = newtext.Replace(" Ig=\"", "src =\"");//删除前面无用网页转结尾处
            }
            else if (url.IndexOf(".gap.com") > 0)
            {

                newtext = newtext.Replace("\"largeImagePath\":\"/", "\"largeImagePath\":\"https://www.gap.com/");//删除前面无用网页转结尾处


                // Extraction on gap.com starts again from the raw page, cutting it between the gap
                // script start and the "main\":" key.
                newtext = tiqu(shtml, "var gap = window.gap || {};", "");
                newtext = tiqu(newtext, "gap.productErrors = {\"catalog.product.", "");//删除前面无用网页转结尾处
                newtext = tiqu(newtext, "", "main\":");//删除后面无用网页转结尾处
                newtext = tiqu(newtext, "", "<div class=\"page - content nav - shiftee\">");//删除后面无用网页转结尾处

                newtext = newtext.Replace("src=\"https://www.gap.cn/media/catalog/colorblock/", "x.html\" ");//删除前面无用网页转结尾处
                newtext = newtext.Replace(" Ig=\"", "src =\"");//删除前面无用网页转结尾处
            }
            if (newtext == "")
            {
                return "";
            }
            return newtext;
        }

        /// <summary>
        /// Returns the numeric item id for gap.cn URLs and "" for every other host.
        /// </summary>
        public string get_itemid(string url)
        {
            string itemid = "";
            if (url.IndexOf("gap.cn") > 0)
            {
                if (url.IndexOf("/product/") > 0)
                {
                    // Example: ".../product/12345.html" becomes "...?id=12345&", so the id search
                    // below finds it.
                    url = url.Replace("/product/", "?id=");
                    url = url.Replace(".html", "&");
                }
            }
            else
            {
                return "";
            }



            // product.do links turn every '?' into '&' first, so "&pid=" can be rewritten as the
            // single "?id=" marker.
            if (url.IndexOf("product.do?") >= 0)
            {
                url = url.Replace("?", "&");
                url = url.Replace("&pid=", "?id=");
                url = url.Replace(".html", "&");
            }



            int jjai = 0;
            jjai = url.IndexOf("?id=");
            if (jjai <= 0)
            {
                jjai = url.IndexOf("&id=");
            }
            // Everything after the id marker is kept, with '/' treated as a parameter separator.
            if (jjai > 0)
            {
                itemid = url.Substring(jjai + 4, url.Length - jjai - 4);
                itemid = itemid.Replace("/", "&");
            }
            // The appended '&' makes sure a separator exists. "12345&&" is cut to "12345". When no
            // id was found, the value stays "&" because the cut needs '&' past index 1.
            itemid = itemid + "&";
            int kdgge = itemid.IndexOf("&");
            if (kdgge > 1)
            {
                itemid = itemid.Substring(0, kdgge);
            }
            itemid = tiqu(itemid, "", "\"{tld}&");


            return itemid;
        }

        private string long150(string str)
        {
            A0Fc a0 = new A0Fc();
            return a0.long150(str);

        }

        public string base_mulu(string path_df, string url)
        {
            A0Fc a0 = new A0Fc();
            return a0.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }

        /// <summary>
        /// Maps the host to a fixed prefix, checking in order. A later match overwrites an earlier
        /// one, so "oldnavy.gap.com", which also contains "gap.com", ends as "Gap_oldcom_". Hosts
        /// with no match get "test".
        /// </summary>
        public string get_baselink(string url)
        {
            string setebaselink = "";
            if (url.IndexOf(".gap.cn") > 0)
            {
                setebaselink = "Gap_cn_";
            }
            if (url.IndexOf(".gap.co.uk") > 0)
            {
                setebaselink = "Gap_uk_";
            }
            if (url.IndexOf("gap.com") > 0)
            {
                setebaselink = "Gap_com_";
            }
            if (url.IndexOf("oldnavy.gap.com") > 0)
            {
                setebaselink = "Gap_oldcom_";
            }


            setebaselink = setebaselink.Replace(":", "_");
            if (setebaselink == "")
            {
                setebaselink = "test";
            }

            // Characters such as ?, *, /, \, quotes, <, > and | are mapped to other characters,
            // and = and & to words. Text longer than 50 characters keeps only its last 50.
            setebaselink = setebaselink.Replace("?", "§");
            setebaselink = setebaselink.Replace("*", "♥");

            setebaselink = setebaselink.Replace("#", "");
            setebaselink = setebaselink.Replace("/", "_");
            setebaselink = setebaselink.Replace(".", "_");
            setebaselink = setebaselink.Replace("/", "_");
            setebaselink = setebaselink.Replace("=", "den");
            setebaselink = setebaselink.Replace("&", "lian");
            setebaselink = setebaselink.Replace("\\", "_");
            setebaselink = setebaselink.Replace("\"", "_");
            setebaselink = setebaselink.Replace("<", "_");
            setebaselink = setebaselink.Replace(">", "_");
            setebaselink = setebaselink.Replace("|", "_");
            if (setebaselink.Length > 50)
            {
                setebaselink = setebaselink.Substring(setebaselink.Length - 50, 50);
            }
            return setebaselink;
        }


        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc a0 = new A0Fc();
            return a0.jpg_to_url(newtext, uurl);
        }

        /// <summary>
        /// Collects absolute ".html" links from anchors, one per line, and checks at most 119
        /// anchors.
        /// </summary>
        public string urllink_to_url(string newtext)
        {
            string newtext1 = newtext;
            string newtext2 = "";
            for (int isu = 1; isu < 120; isu++)
            {
                // Stops when no "<a" is left past the first character.
                if (newtext1.IndexOf("<a") <= 0)
                {
                    break;
                }

                string s_str_javascript_map = tiqu(newtext1, "<a", "</a>");
                // Removing the extracted anchor text from the working copy lets the next pass
                // reach the following anchor.
                newtext1 = newtext1.Replace("<a" + s_str_javascript_map, "");


                if ((s_str_javascript_map.IndexOf("http") > 0 & s_str_javascript_map.IndexOf(".html") > 0))
                {
                    string pic_url = tiqu(s_str_javascript_map, "", ".html");
                    pic_url = tiqu(pic_url, "", ".html");

                    if (s_str_javascript_map.IndexOf("http") > 0)
                    {
                        pic_url = ("http" + tiqu(pic_url, "http", "")) + ".html";


                        newtext2 = newtext2 + pic_url + Environment.NewLine;
                    }
                }
            }
            newtext2 = Fuc.qu_tou_wei(newtext2, Environment.NewLine);
            return newtext2;
        }

        public string pailiejpg(string newtext)
        {
            A0Fc a0 = new A0Fc();
            return a0.pailiejpg(newtext);
        }
        
	}
}
