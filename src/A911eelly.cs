/*
 * Turns eelly.com product pages into image address lists, matching file names and a description
 * page for the batch scraper. The file follows the same scheme as the Gome handler. samlldh
 * dispatches by type string, and nr fills the shared pub.fie_ddr, pub.fie_name and pub.path_df and
 * writes miaoshu.html and an .ini file. Section A stays empty here because nr starts its address
 * list as "". Section B comes from B_zhanshi and section C from a description block cut from the
 * page. Most helpers create a new A0Fc for each call and hand the work to it.
 */
namespace allanor
{
    using System;
    using System.Text.RegularExpressions;

    internal class A911eelly
    {
        /// <summary>
        /// 批量采集接口中。判断网页,提取出title或者内容等其他判断
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string tsamlldh = "";
            // nr here takes no type, so "nr_check" does the same work as "nr".
            if ((sttype == "nr") | (sttype == "nr_check"))
            {
                // The bool result reaches the caller as "True" or "False".
                tsamlldh = this.nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                tsamlldh = this.http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                tsamlldh = this.http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                tsamlldh = this.get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                tsamlldh = this.get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                tsamlldh = this.GetHttp(url);
            }
            return tsamlldh;
        }

        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        public string http_title(string chtext)
        {
            // The title is cut directly from the page, with no {miaoshu_html} marker handling.
            string s_fanhtitle = this.tiqu(chtext, "<title>{tld}", "</title>{tld}");
            return s_fanhtitle;
        }
        public string http_price(string chtext, string s_url)
        {
            // The price uses actualCurrentPrice with a "¥" prefix. A result over 60 characters
            // falls back to the "price" field, and if that is also too long, "..." is returned.
            string S_zinew = "¥";
            string rizinew = this.tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string s_keyword = S_zinew + rizinew;
            if (s_keyword.Length > 60)
            {
                s_keyword = this.tiqu(chtext, "\"price\" : \"", "\", ");
            }
            else
            {
                s_keyword = s_keyword ?? "";
            }
            if (s_keyword.Length > 60)
            {
                s_keyword = "...";
            }
            return s_keyword;
        }
        /// <summary>
        /// tool6.1 采集JPG图片,m点.k,之类变化,批量采集时候用的
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc bo = new A0Fc();
            return bo.JPG_Save_filename(ailibaba_html);
        }
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc bo = new A0Fc();
            return bo.Save_filename(ailibaba_html, Zdy_title);
        }
        /// <summary>
        /// len7.7 补全图片地址
        /// </summary>
        public void swte(string shtml, string name)
        {
            A0Fc bo = new A0Fc();
            bo.swte(shtml, name);
        }

        /// <summary>
        /// 描述,包括js动态-启动采集正文进行,描述html文件
        /// </summary>
        public bool nr(string shtml, string url)
        {
            A0Fc ta = new A0Fc();
            // Icon images become paragraph tags. In image pairs with jqimg or big, the first
            // address is made to end in ".html" instead of ".jpg".
            shtml = shtml.Replace("<img class=\"icon\" src=\"http://", "<p class=\"");
            shtml = shtml.Replace(".jpg\" jqimg=\"", ".html\"> <img=\"");
            shtml = shtml.Replace(".jpg\" big=\"", ".html\" > <img=\"");
            // Small size suffixes are raised to 1000 by 1000. For example, "a_350_350.jpg" becomes
            // "a_1000_1000.jpg".
            shtml = shtml.Replace("_dx_1000_400.jpg", "_1000_1000.jpg");
            shtml = shtml.Replace("_350_350.", "_1000_1000.");
            bool return_true = true;
            // The shared lists are cleared so that a failure leaves null instead of the previous
            // page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang ew = new A0daohang();
            string s_title = ew.http_title(shtml, url + "&lk={ml}");
            string s_url = url + "&lk={ml}";
            // The title and the {ml}/{ti} placeholders are added only when the URL has no
            // "&ttii={ti}". The result is given to load_path to get the output folder.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                s_url = url + "?&lk={ml}&ttii={ti}" + s_title + "&end=0";
            }
            pub.path_df = ew.load_path(loadfile.tulaodiset("0", "", ""), s_url);
            // Section A starts empty, so its addresses and names come from an empty string.
            string jpg_urls = "";
            string a_fname = this.Save_filename(jpg_urls, "A" + usr.half_filename("产品"));
            string a_jpg = this.JPG_Save_filename(jpg_urls);

            string zhanshi = this.B_zhanshi(shtml, url);
            string z_jpg = this.jpg_to_url(zhanshi, url);
            string z_fname = this.Save_filename(z_jpg, "B" + usr.half_filename("展示"));
            // Everything before "content_nav_con" and before "detail_content guts_box" is removed
            // from the page.
            if (shtml.IndexOf("content_nav_con") > 1)
            {
                string tshtml7 = this.tiqu(shtml, "", "content_nav_con");
                shtml = shtml.Replace(tshtml7, "");
            }
            if (shtml.IndexOf("detail_content") > 1)
            {
                string tshtml8 = this.tiqu(shtml, "", "detail_content guts_box");
                shtml = shtml.Replace(tshtml8, "");
            }
            
            // The description is cut after the product details tab link. It stops before the shop
            // service quality block and starts after the compare-goods script.
            var miaomid = this.tiqu(shtml, "<a href=\"#tab_nav\">商品详情</a>", "");
            miaomid = this.tiqu(miaomid, "", "<div class=\"module-hd\"><h2>店铺90天服务质量</h2>");
            miaomid = this.tiqu(miaomid, "", "<div class=\"service-quality\">");
            miaomid = this.tiqu(miaomid, "我要比货</a></li></ul></div></div><script>", "");
            // Escaped quotes and &amp; are undone before the image addresses are taken from
            // miaomid. Otherwise the addresses would keep the backslashes and entity text.
            miaomid = miaomid.Replace("\\\"", "\"");
            miaomid = miaomid.Replace("&amp;", "&");
            string miao = miaomid;
            // miao is the HTML for miaoshu.html. It gets real line breaks, JS cleanup and
            // "margin:0 auto;" put in front of each inline style.
            miao = miao.Replace("\n", Environment.NewLine);
            miao = miao.Replace("\\n", Environment.NewLine);
            miao = ta.passjava_shendu(miao );
            miao = miao.Replace("style=\"", @"style=""margin:0 auto;");
            string miao2 = miao;
            miao2 = ta.tulaodiguocheng(miao);
            miao2 = this.pailiejpg(miao2);
            // Addresses come from miaomid, before the newline and style rewrites.
            string miao_jpg = this.jpg_to_url(miaomid, url);
            // Both outputs end as the HTML, "{t}", the address list, "{t}" and the name list.
            miao = miao + "{t}" + miao_jpg;
            miao2 = miao2 + "{t}" + miao_jpg;
            string miao_fname = this.Save_filename(miao_jpg, "C" + usr.half_filename("描述"));
            miao = miao + "{t}" + miao_fname;
            miao2 += "{t}" + miao_fname;
           
            // Disabled sections are emptied after their file names are built. Their names are
            // emptied as well, so fie_ddr and fie_name stay aligned by index.
            if (usr.pic_bool("A") == false)
            {
                a_jpg = "";
                a_fname = "";
            }
            if (usr.pic_bool("B") == false)
            {
                z_jpg = "";
                z_fname = "";
            }
            if (usr.pic_bool("C") == false)
            {
                miao_jpg = "";
                miao_fname = "";
            }
            // Sections are joined in A, B, C order, so entry i of fie_ddr is paired with entry i
            // of fie_name.
            string s_bb = a_jpg + Environment.NewLine + z_jpg + Environment.NewLine + miao_jpg;
            string s_oo = a_fname + Environment.NewLine + z_fname + Environment.NewLine + miao_fname;

            s_bb = Fuc.qu_tou_wei(s_bb, Environment.NewLine);
            s_oo = Fuc.qu_tou_wei(s_oo, Environment.NewLine);
            try
            {
                pub.fie_ddr = Regex.Split(s_bb, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(s_oo, Environment.NewLine, RegexOptions.IgnoreCase);

                // The description files are written only when section C is on and its address list
                // is over 20 characters.
                if (usr.pic_bool("C") == true & miao_jpg.Length > 20)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", this.tihuan(miao, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", ta.tihuanini(miao2)??"", System.Text.Encoding.GetEncoding("utf-8"));
                }

                if (pub.fie_ddr.Length < 1)
                {
                    return_true = false;
                }
                else
                {
                    return_true = true;
                }
            }
            catch
            {
                // Any exception, such as a failed file write, makes the result false.
                return_true = false;
            }
            // The "(1" prefix puts any match at index 2 or later, so this is true only when no
            // address list contains "http".
            if (("(1" + s_bb).IndexOf("http") < 1)
            {
                return false;
            }
            return return_true;
        }
        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc bo = new A0Fc();
            return bo.tihuan(C_html_needwrite, path);
        }

        /// <summary>
        /// 商品展示部分
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            A0Fc ae = new A0Fc();
            shtml = ae.passjava(shtml);
            string zhan_dong = "";
            // The showcase is cut from the commented-out name heading and narrowed by four further
            // markers.
            zhan_dong = this.tiqu(shtml, "<!-- <h2 class=\"gv-gd-name\">", "");
            zhan_dong = this.tiqu(zhan_dong, "", "//static.eelly.com/data/system/lazyPic.png\" alt=\"商品名\"");
            zhan_dong = this.tiqu(zhan_dong, "", "<div class=\"gv-gd-price\">");
            zhan_dong = this.tiqu(zhan_dong, "", "startTime && tadayTime");
            zhan_dong = this.tiqu(zhan_dong, "title=\"数据包下载\" target=\"_blank\">数", "");
            // "/small_118_" is removed from paths to point at the full image.
            zhan_dong = zhan_dong.Replace("/small_118_", "/");
            // simg and src addresses become href attributes, with a placeholder host for absolute
            // ones. After this, bimg is the only attribute rewritten into src=.
            zhan_dong = zhan_dong.Replace("simg=\"http", "href=\"http://3.cn\"  ");
            zhan_dong = zhan_dong.Replace("src=\"http", "href=\"http://3.cn\"  ");
            zhan_dong = zhan_dong.Replace("simg=\"//", "href=\"");
            zhan_dong = zhan_dong.Replace("src=\"//", "href=\"");
            zhan_dong = zhan_dong.Replace("bimg=\"//", "src=\"https://");
            zhan_dong += "<br>".Replace("?", "#");
            return zhan_dong;
        }
        /// <summary>
        ///  通用提取函数-----
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc ax = new A0Fc();
            return ax.tiqu(shtml, bfji, btji);
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc bo = new A0Fc();
            return bo.tiqur(tow, this.get_itemid(lei), this.get_baselink(ge));
        }
        /// <summary>
        /// 提取颜色地址等相关信息
        /// </summary>
        private string A_zhutu(string shtml, string url)
        {
            string A_zhutu = "";
            // For you.163 URLs, the colour property is marked with {ggg}. If the marker is not
            // found past index 0, "" is returned.
            if (url.IndexOf("you.163") > 0)
            {
                shtml = shtml.Replace(",\"name\":\"颜色\",\"", "{ggg}");
                if (shtml.IndexOf("{ggg}") < 1)
                {
                    return "";
                }

                shtml = this.tiqu(shtml, "{ggg}", "");
                shtml = this.tiqu(shtml, "{ggg}", "");
                shtml = this.tiqu(shtml, "{ggg}", "");
                shtml = this.tiqu(shtml, "{ggg}", "");
                shtml = this.tiqu(shtml, "{ggg}", "");
                shtml = this.tiqu(shtml, "{ggg}", "");
                A_zhutu = shtml;
                // The text is cut at "JSON_DATA " and then before the comment-count marker to get
                // the block that holds the colour images.
                shtml = this.tiqu(shtml, "", "JSON_DATA ");
                A_zhutu = this.tiqu(shtml, "", "var {tld}收到商品之日起{tld}commentCount{tld}\"}],\"");
                string str111 = this.jpg_to_url(A_zhutu, url);
                if (str111.Length > 20)
                {
                    string ttocconss = "";
                    string s22222 = A_zhutu;
                    string[] kkkkk1 = Regex.Split(str111, Environment.NewLine, RegexOptions.IgnoreCase);
                    // Lines of 20 characters or fewer are skipped. Each remaining address gets the
                    // "value" text found after it in the block.
                    for (int lll = 0; lll < kkkkk1.Length; lll++)
                    {
                        if (kkkkk1[lll].Length > 20)
                        {
                            string ttocconss222 = "";
                            ttocconss222 = this.tiqu(s22222, kkkkk1[lll], "");
                            ttocconss222 = this.tiqu(ttocconss222, "", "\"},{ \"");
                            ttocconss222 = this.tiqu(ttocconss222, "\"value\":\"", "\"");
                            // Each output line is the address up to "?", then "{ok123}", then the
                            // colour value.
                            ttocconss += this.tiqu(kkkkk1[lll], "", "?") + "{ok123}" + ttocconss222 + Environment.NewLine;
                        }
                    }
                    A_zhutu = ttocconss;
                }
                if (A_zhutu == "")
                {
                    return "";
                }
                return A_zhutu;
            }
            if (shtml == "")
            {
                return "";
            }
            // Pages without "j_skuwrap" past index 0 are emptied, so the extraction below yields
            // nothing.
            if (shtml.IndexOf("j_skuwrap") < 1)
            {
                shtml = "";
            }
            A_zhutu = shtml;
            // The sku block runs from j_skuwrap/skuWrap to comboRecbox/sideGrayBox, and s2 is the
            // page text that follows it.
            A_zhutu = this.tiqu(shtml, "j_skuwrap{tld}skuWrap", "comboRecbox{tld}sideGrayBox");
            string str11 = this.jpg_to_url(A_zhutu, url);
            if (str11.Length > 20)
            {
                string ttocconss2 = "";
                string s2 = this.tiqu(shtml, A_zhutu, "");
                string[] kkkkk = Regex.Split(str11, Environment.NewLine, RegexOptions.IgnoreCase);
                for (int lll = 0; lll < kkkkk.Length; lll++)
                {
                    if (kkkkk[lll].Length > 20)
                    {
                        string ttocconss22 = "";
                        // Each address, up to "?", is looked up in s2. The propertyValue text
                        // after it is trimmed at the next quote-comma, icon or quote marker.
                        ttocconss22 = this.tiqu(s2, this.tiqu(kkkkk[lll], "", "?"), "");
                        ttocconss22 = this.tiqu(ttocconss22, "", "\"propertyValueId\"");
                        ttocconss22 = this.tiqu(ttocconss22, "\"propertyValue\":\"", "");
                        ttocconss22 = this.tiqu(ttocconss22, "", "\", \"");
                        ttocconss22 = this.tiqu(ttocconss22, "", "\", \"");
                        ttocconss22 = this.tiqu(ttocconss22, "", "propertyValueIcon");
                        ttocconss22 = this.tiqu(ttocconss22, "", "\"");
                        // Lines take the form "address{ok123}colour", with one per image address.
                        ttocconss2 += this.tiqu(kkkkk[lll], "", "?") + "{ok123}" + ttocconss22 + Environment.NewLine;
                    }
                }
                A_zhutu = ttocconss2;
            }
            if (A_zhutu == "")
            {
                return "";
            }
            return A_zhutu;
        }
        private string long150(string str)
        {
            A0Fc bo = new A0Fc();
            return bo.long150(str);
        }
        public string base_mulu(string path_df, string url)
        {
            A0Fc ca = new A0Fc();
            return ca.base_mulu_fh(path_df, this.get_itemid(url), this.get_baselink(url));
        }

        /// <summary>
        /// 根据不同的域名返回不同的名称,域名不同 颜色等提取就不同
        /// </summary>
        public string get_baselink(string url)
        {
            // Any eelly.com URL is named "Eelly"; other domains are resolved by get_base_else.
            if (url.IndexOf("eelly.com/") >= 0)
            {
                return "Eelly";
            }
            A0Fc bo = new A0Fc();
            return bo.get_base_else(url);
        }
        public string get_itemid(string url)
        {
            A0Fc bo = new A0Fc();
            // The "&t=" and "{e}" suffixes frame the id for chuli_get_itemid.
            url = url + "&t=";
            if (url.IndexOf("eelly.com/goods") >= 0)
            {
                url = url + "{e}";
                url = url.Replace("?", "&");
                url = url.Replace("item.jumei.com/", "t.cn?id=");
                url = url.Replace("item.jumeiglobal.com/", "t.cn?id=");
                url = url.Replace("/goods/", "?id=");
                url = url.Replace("&itemID=", "?id=");
                url = url.Replace(".html", "{e}");
            }
            else
            {
                // URLs without "eelly.com/goods" return "" and never reach chuli_get_itemid.
                return "";
            }
            return bo.chuli_get_itemid(url);
        }
        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc bo = new A0Fc();
            return bo.jpg_to_url(newtext, uurl);
        }
        public string pailiejpg(string newtext)
        {
            A0Fc bo = new A0Fc();
            return bo.pailiejpg(newtext);
        }
    }
}
