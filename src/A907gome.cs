/*
 * Turns an item.gome.com.cn product page into image address lists, matching file names and a
 * description page for the batch scraper. samlldh picks a task from its type string. Its main
 * path, nr, gathers three image sections: A from the colour block, B from the showcase area and C
 * from the description that miaoshu_html extracts. nr then sets the shared pub.fie_ddr,
 * pub.fie_name and pub.path_df and writes miaoshu.html and an .ini file. miaoshu_html appends the
 * description to the page behind a {miaoshu_html} marker through write_now, and both http_title
 * and later miaoshu_html calls read that marker. Most helpers create a new A0Fc for each call and
 * hand the work to it.
 */
namespace allanor
{
    using System;
    using System.Text.RegularExpressions;
    internal class A907gome
    {
        /// <summary>
        /// 批量采集接口中。判断网页,提取出title或者内容等其他判断
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string tsamlldh = "";
            // Both "nr" and "nr_check" run nr. The type is passed on so that miaoshu_html can skip
            // the description for "nr_check".
            if ((sttype == "nr") | (sttype == "nr_check"))
            {
                // nr returns a bool, so for these two types the caller gets the text "True" or
                // "False".
                tsamlldh = this.nr(strHTML, url, sttype).ToString();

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
            // A type that matches none of the branches returns the empty string.
            return tsamlldh;
        }
        /// <summary>
        /// 以获取源码网址
        /// </summary>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }
        /// <summary>
        /// 标题提取攻略,必要使用
        /// </summary>
        public string http_title(string chtext)
        {
            // The page is first cut at the {miaoshu_html} marker that miaoshu_html appends to
            // stored pages. This keeps a title inside the appended description from being picked
            // up.
            string s_fanhtitle = this.tiqu(chtext, "", "{miaoshu_html}");
            s_fanhtitle = this.tiqu(s_fanhtitle, "<title>{tld}", "</title>{tld}");
            return s_fanhtitle;
        }
        public string http_price(string chtext, string s_url)
        {
            string S_zinew = "¥";
            // The price is taken from the JSON field actualCurrentPrice and prefixed with "¥". For
            // example, "1299.00" becomes "¥1299.00", which is 8 characters and is kept.
            string rizinew = this.tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string s_keyword = S_zinew + rizinew;
            // A result longer than 60 characters means the markers did not isolate a price. The
            // second pattern is then tried, and its result has no "¥" prefix.
            if (s_keyword.Length > 60)
            {
                s_keyword = this.tiqu(chtext, "\"price\" : \"", "\", ");
            }
            else
            {
                s_keyword = s_keyword ?? "";
            }
            // If the fallback is also too long, "..." is returned instead of a block of page text.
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
        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc ta = new A0Fc();
            string s_yanseName = "";

            // The colour block is cut from the page, and each span tag becomes "&". Every colour
            // name there is then wrapped as "&name&" for the membership test below.
            string s_yanse = tiqu(shtml, "class=\"prdLeft\">颜色</label>{tld}颜色</label>", "<p class='shengming'>{tld}class=\"prdLeft\">延保服务</label>");
            s_yanse = s_yanse.Replace("<span>", "&");
            s_yanse = s_yanse.Replace("</span>", "&");
            // tiaoma is the part of the URL after the item id and a hyphen, up to ".html". The
            // page JSON is then searched for the key that maps to this value.
            string tiaoma = this.tiqu(url, this.get_itemid(url)+"-", ".html");
            // The text before the key is narrowed after "ColorVersion:{" and a quote. The result
            // can hold two candidate names joined by "&".
            s_yanseName =this.tiqu(shtml, "", "\":\"" + tiaoma + "\",\"");
            s_yanseName = this.tiqu(s_yanseName, "ColorVersion:{", "");
            s_yanseName = this.tiqu(s_yanseName, "\"", "");
            // When "&" follows the first character, the split has at least two parts, so kkkkk[1]
            // exists. The first part is chosen if it appears as "&part&" in the colour block;
            // otherwise the second part is used.
            if (s_yanseName.IndexOf("&") > 0)
            {
                string[] kkkkk = Regex.Split(s_yanseName, "&", RegexOptions.IgnoreCase);
                if (s_yanse.IndexOf("&" + kkkkk[0] + "&") > 0)
                {
                    s_yanseName = kkkkk[0];
                }
                else
                {
                    s_yanseName = kkkkk[1];
                }
            }
           

            bool return_true = true;
            // The shared lists are cleared first. If the split below fails, callers then see null
            // instead of the previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang ew = new A0daohang();
            string s_title = ew.http_title(shtml, url + "&lk={ml}");
            string s_url = url + "&lk={ml}";
            // The title and the {ml}/{ti} placeholders are added only when the URL does not
            // already carry "&ttii={ti}". The result is given to load_path to get the output
            // folder.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                s_url = url + "?&lk={ml}&ttii={ti}" + s_title + "&end=0";
            }
            // path_df is later joined directly to file names such as "miaoshu.html", with no
            // separator added here.
            pub.path_df = ew.load_path(loadfile.tulaodiset("0", "", ""), s_url);
            // Thumbnail size suffixes are changed to the large variant. For example, "p_360.jpg"
            // becomes "p_800_pc.jpg", and the same happens for _50, _60 and _450.
            string jpg_urls = A_zhutu(shtml, url).Replace("_360.jpg", "_800_pc.jpg").Replace("_50.jpg", "_800_pc.jpg").Replace("_60.jpg", "_800_pc.jpg").Replace("_450.jpg", "_800_pc.jpg");
            string xx_urls = jpg_to_url(jpg_urls, url);
            xx_urls = xx_urls.qu_tou_wei( Environment.NewLine);
            // The "A", "B" and "C" prefixes of the name lists match the usr.pic_bool switches
            // checked below.
            string a_fname = this.Save_filename(xx_urls, "A" + usr.half_filename("产品")+"_");
            a_fname = a_fname.qu_tou_wei(Environment.NewLine);
            string a_jpg = xx_urls;

            string zhanshi = B_zhanshi(shtml, url);
            zhanshi = zhanshi.Replace("_360.jpg", "_800_pc.jpg");
            zhanshi = zhanshi.Replace("_50.jpg", "_800_pc.jpg");
            zhanshi = zhanshi.Replace("_60.jpg", "_800_pc.jpg");
            zhanshi = zhanshi.Replace("_450.jpg", "_800_pc.jpg");
            string z_jpg = jpg_to_url(zhanshi, url);
            // Showcase names carry the colour name through long150, while description names
            // further down use s_yanseName as it is.
            string z_fname = this.Save_filename(z_jpg, "B" + usr.half_filename("展示") + this.long150(s_yanseName));
            //删除转译不需要的字符
            z_jpg = z_jpg.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            z_jpg = z_jpg.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            z_jpg = z_jpg.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            z_fname = z_fname.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            z_fname = z_fname.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            z_fname = z_fname.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            z_jpg = z_jpg.qu_tou_wei(Environment.NewLine);
            z_fname = z_fname.qu_tou_wei(Environment.NewLine);

            // Everything before "content_nav_con" is removed. The test needs the marker past index
            // 1, and Replace drops every copy of the cut-off prefix text.
            if (shtml.IndexOf("content_nav_con") > 1)
            {
                string tshtml7 = this.tiqu(shtml, "", "content_nav_con");
                shtml = shtml.Replace(tshtml7, "");
            }
            // The test looks for "detail_content", but the cut is made at "detail_content
            // guts_box".
            if (shtml.IndexOf("detail_content") > 1)
            {
                string tshtml8 = this.tiqu(shtml, "", "detail_content guts_box");
                shtml = shtml.Replace(tshtml8, "");
            }

            string miaomid = "";
            // With "nr_check" this is empty, so no description images or files come from it.
            miaomid = this.miaoshu_html(shtml, url, sttype);
            miaomid = this.tiqu(miaomid, "<body>", "</body>");
            miaomid = miaomid.Replace("\\\"", "\"");
            miaomid = miaomid.Replace("&amp;", "&");
            // The grey.gif placeholder sources are removed before "gome-src='" is renamed.
            // Otherwise each image tag would end up with two src attributes.
            miaomid = miaomid.Replace("src='//app.gomein.net.cn/images/grey.gif'", "");
            miaomid = miaomid.Replace("src='http://app.gomein.net.cn/images/grey.gif'", "");
            miaomid = miaomid.Replace("src='https://app.gomein.net.cn/images/grey.gif'", "");
            miaomid = miaomid.Replace("gome-src='", "src='");
            string miao = miaomid;
            // miao becomes the HTML written to miaoshu.html. It gets real line breaks and the JS
            // cleanup from passjava_shendu.
            miao = miao.Replace("\n", Environment.NewLine);
            miao = miao.Replace("\\n", Environment.NewLine);
            miao = ta.passjava_shendu(miao);
            // Every inline style gets "margin:0 auto;" put in front. For example,
            // style="width:750px" becomes style="margin:0 auto;width:750px".
            miao = miao.Replace("style=\"", @"style=""margin:0 auto;");
            string miao2 = miao;
            miao2 = ta.tulaodiguocheng(miao);
            miao2 = this.pailiejpg(miao2);
            // Image addresses are taken from miaomid, before the newline and style rewrites
            // applied to miao.
            string miao_jpg = jpg_to_url(miaomid, url);
            // Both outputs end as the HTML, "{t}", the address list, "{t}" and the name list, in
            // that order.
            miao = miao + "{t}" + miao_jpg;
            miao2 += "{t}" + miao_jpg;
            string miao_fname = this.Save_filename(miao_jpg, "C" + usr.half_filename("描述") + s_yanseName);
            //删除转译不需要的字符
            miao_jpg = miao_jpg.Replace("dK.jpg{new2}", "dK");
            miao_fname = miao_fname.Replace("{new2}", "");

            miao = miao + "{t}" + miao_fname;
            miao2 += "{t}" + miao_fname;
           
            // A disabled section has both its addresses and its names emptied, so the two lists
            // stay aligned.
            if (usr.pic_bool("A") == false)
            {
                xx_urls = "";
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
            // The three sections are joined in A, B, C order. Entry i of fie_ddr is later paired
            // with entry i of fie_name.
            string s_bb = xx_urls + Environment.NewLine + z_jpg + Environment.NewLine + miao_jpg;
            string s_oo = a_fname + Environment.NewLine + z_fname + Environment.NewLine + miao_fname;

            s_bb = Fuc.qu_tou_wei(s_bb, Environment.NewLine);
            s_oo = Fuc.qu_tou_wei(s_oo, Environment.NewLine);
            try
            {
                pub.fie_ddr = Regex.Split(s_bb, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(s_oo, Environment.NewLine, RegexOptions.IgnoreCase);

                // The description files are written only when section C is on and its address list
                // is longer than 20 characters.
                if (usr.pic_bool("C") == true & miao_jpg.Length > 20)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", this.tihuan(miao, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", ta.tihuanini(miao2) ?? "", System.Text.Encoding.GetEncoding("utf-8"));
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
            if (("(1" + s_bb).IndexOf("http") < 1)
            {
                return false;
            }
            return return_true;
        }
        /// <summary>
        /// 产品描述细节提取
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            // For "nr_check" the description is skipped entirely.
            if (sttype == "nr_check")
            {
                return "";
            }
            string S_neirq = "";
            string return_miaoshu = "";
            string tauu = "";
            bool var_true = true;
            // A page stored earlier by write_now carries the description after the marker. The
            // first part after the marker is reused unless it is shorter than 30 characters, in
            // which case it is parsed again.
            if (newtext.IndexOf("{miaoshu_html}") > 20)
            {
                S_neirq = Regex.Split(newtext, "{miaoshu_html}", RegexOptions.IgnoreCase)[1];
                var_true = false;
                if (S_neirq.Length < 30)
                {
                    var_true = true;
                }
            }
            if (var_true == true)
            {
                A0Fc bo = new A0Fc();
                // Otherwise the description reference is looked for in the prdInfo script. Its
                // htmlHref value is marked with {qiehtmlHref} and cut out.
                tauu = this.tiqu(newtext ?? "", "var prdInfo ={tld}departmentStoreSkuType:{tld}promoDesc:\" ", "var gfeJsCdn={tld}</script>");
                tauu = tauu.Replace("htmlHref:\"", "{qiehtmlHref}");
                tauu = tauu.Replace("htmlHref:\"", "{qiehtmlHref}");
                tauu = tauu.Replace("htmlHref:\"", "{qiehtmlHref}");
                if (tauu.IndexOf("{qiehtmlHref}") > 0)
                {
                    tauu = this.tiqu(tauu ?? "", "{qiehtmlHref}", "\",{tld}\"");
                    // The href text is passed to ercitiqu with the tairInfo and footer markers.
                    // S_neirq keeps its earlier value if no {qiehtmlHref} was found.
                    S_neirq = bo.ercitiqu(tauu, ",\"tairInfo\":\"", "\"footer\":\"", "utf");
                }
                
                S_neirq = S_neirq.Replace("src='//app.gomein.net.cn/images/grey.gif'", "");
                S_neirq = S_neirq.Replace("src='http://app.gomein.net.cn/images/grey.gif'", "");
                S_neirq = S_neirq.Replace("src='https://app.gomein.net.cn/images/grey.gif'", "");
                S_neirq = S_neirq.Replace("gome-src='\\", "src='https:\\");
                S_neirq = S_neirq.Replace("src='//", "src='https://");
                S_neirq = S_neirq.Replace("src='", "src='");
                // An address ending in "dK" gets ".jpg{new2}" so it carries .jpg when nr collects
                // addresses. nr removes the marker again afterwards.
                S_neirq = S_neirq.Replace("dK' ", "dK.jpg{new2}' ");//转译问题补救
                return_miaoshu = S_neirq;
                // The page is stored with the description appended only when the description is
                // over 80 characters and contains ".jpg". A failed write is ignored.
                if (S_neirq.Length > 80 & S_neirq.IndexOf(".jpg") > 0)
                {
                    A0daohang ew = new A0daohang();
                    try
                    {
                        ew.write_now(newtext + "{miaoshu_html}" + return_miaoshu, uurrll);
                    }
                    catch
                    {

                    }
                }
            }
            return S_neirq;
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
            // The showcase is cut from "gome-container" up to the toolbar list.
            if (shtml.IndexOf("gome-container") > 0)
            {
                if (shtml.IndexOf("gome-container") > 0)
                {
                    zhan_dong = this.tiqu(shtml, "gome-container", "");
                    zhan_dong = this.tiqu(zhan_dong, "", "class=\"toolbar{tld}</ul>");
                }

                // If that cut came out empty, the area from "pic-small" to
                // "prd-firstscreen-center" is tried instead.
                if (shtml.IndexOf("pic-small") > 0 & zhan_dong == "")
                {
                    zhan_dong = this.tiqu(shtml, "pic-small", "");
                    zhan_dong = this.tiqu(zhan_dong, "", "prd-firstscreen-center");
                }
            }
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
            // Only item.gome.com.cn URLs yield a colour block; any other URL returns "".
            if (url.IndexOf("item.gome.com.cn") > 0)
            {
                string s_yanse = tiqu(shtml, "class=\"prdLeft\">颜色</label>{tld}颜色</label>", "<p class='shengming'>{tld}class=\"prdLeft\">延保服务</label>");
                s_yanse = s_yanse.Replace("<span>", "&");
                s_yanse = s_yanse.Replace("</span>", "&");
               
                // Placeholder sources are removed and lazy or protocol-relative sources are
                // rewritten, in both quote styles.
                s_yanse = s_yanse.Replace("src=\"//app.gomein.net.cn/images/grey.gif\"", "");
                s_yanse = s_yanse.Replace("src='//app.gomein.net.cn/images/grey.gif'", "");
                s_yanse = s_yanse.Replace("src='http://app.gomein.net.cn/images/grey.gif'", "");
                s_yanse = s_yanse.Replace("src='https://app.gomein.net.cn/images/grey.gif'", "");
                s_yanse = s_yanse.Replace("gome-src='\\", "src='https:\\");
                s_yanse = s_yanse.Replace("src='//", "src='https://");
                s_yanse = s_yanse.Replace("src='", "src='");
                s_yanse = s_yanse.Replace("gome-src=\"\\", "src='https:\\");
                s_yanse = s_yanse.Replace("src=\"//", "src=\"https://");
                s_yanse = s_yanse.Replace("src=\"http://app.gomein.net.cn/images/grey.gif\"", "");
                s_yanse = s_yanse.Replace("gome-src=\"http", "src=\"http");
                // Each pass turns one double space before alt into a single space. Four passes
                // handle up to five spaces before alt.
                s_yanse = s_yanse.Replace("  alt=\"", " alt=\"");
                s_yanse = s_yanse.Replace("  alt=\"", " alt=\"");
                s_yanse = s_yanse.Replace("  alt=\"", " alt=\"");
                s_yanse = s_yanse.Replace("  alt=\"", " alt=\"");
                // The boundary between an image address and its alt text becomes "{ok123}", so
                // each address is followed by its colour label.
                s_yanse = s_yanse.Replace("\" alt=\"", "{ok123}");
                A_zhutu = s_yanse;

            }
            if (A_zhutu == "")
            {
                return "";
            }
            return A_zhutu;
        }
        public string get_itemid(string url)
        {
            A0Fc bo = new A0Fc();
            // "&t=" is appended to every URL, including non-Gome ones, before chuli_get_itemid.
            url = url + "&t=";

            if (url.IndexOf("item.gome.com.cn") >= 0)
            {
                url = url + "{e}";
                // "?" is turned into "&" before "t.cn?id=" is put in, so the only "?" left is the
                // new one.
                url = url.Replace("?", "&");
                url = url.Replace("item.gome.com.cn/", "t.cn?id=");
                url = url.Replace("-pop", "&popid=pop");
                url = url.Replace("-", "&popid=");
                url = url.Replace("?itemID=", "?id=");
                url = url.Replace("&itemID=", "?id=");
                url = url.Replace(".html", "{e}");

            }

            return bo.chuli_get_itemid(url);
        }
        private string long150(string str)
        {
            A0Fc bo = new A0Fc();
            return bo.long150(str);
        }
        /// <summary>
        /// The folder name is built from this class's item id and site name for the URL.
        /// </summary>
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
            // This name is the value samlldh returns for "get_baselink". Other domains are
            // resolved by get_base_else.
            if (url.IndexOf("item.gome.com.cn") >= 0)
            {
                return "Gome";
            }
            if (url.IndexOf("item.jumeiglobal.com/") >= 0)
            {
                return "Jumeiglobal";
            }
            A0Fc bo = new A0Fc();
            return bo.get_base_else(url);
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
