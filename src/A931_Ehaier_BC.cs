/*
 * Turns a product page from the store this class names into aligned lists of image and video
 * addresses with save names, plus title and description files, using page markers specific to this
 * store. samlldh picks a routine by its sttype string, and "nr" or "nr_check" run nr. nr gathers
 * gallery images, videos from the same gallery region and description images, names them with
 * Save_filename, and leaves the two paired lists in pub.fie_ddr and pub.fie_name. The description
 * region comes from miaoshu_html, which returns "" for "nr_check", so that mode reads no
 * description from the page. nr sets the folder prefix pub.path_df before any file is written.
 * Each helper creates its own A0Fc, so the class keeps no state between calls.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
namespace allanor
{
    /// <summary>
    /// 模块 海尔商城：http://w.ehaier.com/batViewItem.do?method=getItemDetail&itemId=217877
    /// 
    /// </summary>
    class A931_Ehaier_BC
    {
        #region 本地特殊算法
        /// <summary>
        /// Any sttype other than the six handled values yields "". The bool from nr comes back as
        /// the text "True" or "False".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string nr = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                nr = this.nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string s = strHTML;
                s = s + "#39;";
                // Appending "#39;" and then deleting every "#39;" strips all occurrences from the
                // page, the appended one included, before the title is read.
                s = s.Replace("#39;", "");
                nr = this.http_title(s);
            }
            else if (sttype == "http_price")
            {
                nr = this.http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                nr = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                nr = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                // Only the url is passed on; strHTML is not used in this branch.
                nr = GetHttp(url);
            }
            return nr;
        }
        public string GetHttp(string url)
        {
            string nr = pub.GetHttpWebRequest_aotu(url, "utf-8");
            return nr;
        }
        public string http_title(string chtext)
        {
            // Each tiqu pass narrows the previous result, so the three calls must keep their
            // order.
            string nr = tiqu(chtext, "", "{miaoshu_html}");
            nr = tiqu(nr, "", "</title>{tld}");
            nr = tiqu(nr, "<title>{tld}", "</title>{tld}");
            return nr;
        }
        public string http_price(string chtext, string s_url)
        {
            string money = "USD";
            // The first cut is prefixed with "USD", so a found "12.90" yields "USD12.90".
            string jage2 = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");
            jage2 = money + jage2;
            // Above 60 characters the first cut is treated as a miss and the "&yen; " marker is
            // tried instead; that result gets no "USD" prefix.
            if (jage2.Length > 60)
            {
                jage2 = tiqu(chtext, "&yen; ", "</div>{tld}\"{tld}<");
            }
            else
            {
                jage2 = jage2 ?? "";
            }
            // A result still over 60 characters is replaced by "..." whichever branch produced it.
            if (jage2.Length > 60)
            {
                jage2 = "...";
            }
            return jage2;
        }

        //图片路径转文件名
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc Fc = new A0Fc();
            string nr = Fc.JPG_Save_filename(ailibaba_html);
            return nr;
        }

        /// <summary>
        /// 组合生成：为文件不重名【按常规算法】
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Every "#" is turned into "?" before the list is handed to A0Fc.Save_filename
            // together with the unchanged Zdy_title prefix.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc Fc = new A0Fc();
            string nr = Fc.Save_filename(ailibaba_html, Zdy_title);
            return nr;
        }

        public void swte(string shtml, string name)
        {
            A0Fc Fc = new A0Fc();
            Fc.swte(shtml, name);
        }

        public string shipin_to_url(string newtext)
        {
            // Gathers .mpg, .mp4 and .flv addresses, one per line; input shorter than 20
            // characters gives "" straight away.
            if (newtext.Length < 20)
            {
                return "";
            }
            string path = "";
            // A quote is put before every ")" so the lazy pattern stops at the end of a url(...)
            // value.
            newtext = newtext.Replace(")", "\")");
            // With the "1" prefix any "http" sits at index 1 or later, so the test is true exactly
            // when the text contains "http".
            if (("1" + newtext).IndexOf("http") > 0)
            {
                // Lazy match from "http" to the first apostrophe, quote, "^", whitespace or "<",
                // with that stop character included in the match.
                string RegexpUrl = @"http(.*?)['""^\s^<]";
                // Every ";" becomes a quote and a line break, so an address followed by ";" ends
                // there.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                MatchCollection Matches = Regex.Matches(newtext, RegexpUrl, RegexOptions.IgnoreCase);

                for (int i = 0; i < Matches.Count; i++)
                {
                    string All_type = Matches[i].Value.ToLower();
                    // The extension test uses a lower-cased copy, so upper-case extensions also
                    // qualify.
                    if ((All_type.IndexOf(".mpg") > 0) || (All_type.IndexOf(".mp4") > 0) || (All_type.IndexOf(".flv") > 0))
                    {
                        int zf = Matches[i].Value.Length;
                        zf = zf - 1;

                        string dd = Matches[i].Value.Substring(0, zf);
                        if (dd.Length > 10)
                        {
                            path = path + dd + Environment.NewLine;
                        }
                    }
                }
            }


            if (path != null)
            {
                // Double line breaks collapse, and ".swf" right before a line break is renamed
                // ".mp4".
                path = path.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                path = path.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
            }

            if (path != null)
            {
                path = path.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                path = path.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                // The "{end}" and "{str}" markers let a line break be removed only at the very end
                // and the very start; both markers are deleted afterwards.
                path = (path + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                path = (path + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                path = (path + "{end}").Replace("{end}", "");
                path = ("{str}" + path).Replace("{str}" + Environment.NewLine, "{str}");
                path = ("{str}" + path).Replace("{str}" + Environment.NewLine, "{str}");
                path = path.Replace("{str}", "");
            }
            return path;
        }
        public string jpgtofilename(string newtext)
        {
            string jpg = "";
            string allpath11 = "";
            string[] lyArry;
            foreach (string lyString in System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                jpg = lyString;
                if (jpg != "")
                {
                    lyArry = System.Text.RegularExpressions.Regex.Split(jpg, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int i = 0; i < lyArry.Length; i++)
                    {
                        if (lyArry[i].IndexOf("?") > 0 || lyArry[i].IndexOf("?") > 0 || i == lyArry.Length - 1)
                        {
                            jpg = lyArry[i];
                            break;
                        }
                    }
                    // "(" and ")" are turned into "?" so the cut below also stops at them; a
                    // segment that is exactly "?" becomes "_.jpg".
                    jpg = jpg.Replace("/", "?");
                    jpg = jpg.Replace("(", "?");
                    jpg = jpg.Replace(")", "?");
                    if (jpg == "?")
                    {
                        jpg = "_.jpg";
                    }
                    // The cut happens only when "?" lies after index 0.
                    if (jpg.IndexOf("?") > 0)
                    {
                        jpg = jpg.Substring(0, jpg.IndexOf("?"));
                    }
                }
                if (jpg != "")
                {
                    allpath11 = allpath11 + jpg + System.Environment.NewLine;
                }
            }
            return allpath11;
        }
        #endregion
        /// <summary>
        /// 针对各个模块选择读取的 全局下文件处理 非通用
        /// </summary>
        /// <returns></returns>
        public bool nr(string shtml, string url, string sttype)
        {
            // Builds the download lists and writes the title and description files for one page.
            // It returns false if splitting or writing throws, or if no "http" appears in the
            // combined address list.
            A0Fc Fc = new A0Fc();
            bool b = true;
            // The shared lists are cleared first, so an exception before they are reassigned
            // leaves them null rather than holding an earlier page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            //创建路径
            A0daohang bs = new A0daohang();
            string pay_biaoti = bs.http_title(shtml, url + "&lk={ml}");

            string k_apd = url + "&lk={ml}";
            //处理分拣机中二级网址相同情况
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                // For a url u lacking "&ttii={ti}", the key becomes u + "?&lk={ml}&ttii={ti}" +
                // title + "&end=0", so the page title from A0daohang.http_title is part of it.
                k_apd = url + "?&lk={ml}&ttii={ti}" + pay_biaoti + "&end=0";
            }

            // Later writes append file names straight onto pub.path_df, with no separator added in
            // between.
            pub.path_df = bs.load_path(loadfile.tulaodiset("0", "", ""), k_apd);


            //标题title文件处理
            string A_zhutu_html = "";
            string A_zhutu_url = jpg_to_url(A_zhutu_html, url);
            // @title.txt holds a "Title：" line with the page title and a "Link：" line with the url
            // text tiqu returns.
            string biaoti = "Title：" + http_title(shtml) + Environment.NewLine;
            biaoti = biaoti + "Link：" + tiqu(url, "", "{gt}{tld}&#");


            A_zhutu_url = Fuc.qu_tou_wei(A_zhutu_url, System.Environment.NewLine);
            // Each group's names begin with their own letter and a usr.half_filename label, which
            // keeps the groups' names apart.
            string A_name1 = Save_filename(A_zhutu_url, "A" + usr.half_filename("产品") + "_");

            //B-展示图处理
            string B_zhanshi_html = B_zhanshi(shtml, url);
            string B_name1 = "";
            string B_jpg_url = jpg_to_url(B_zhanshi_html, url);
            // B addresses go through A0Fc.passjava_shendu_url before Save_filename builds names
            // from them.
            B_jpg_url = Fc.passjava_shendu_url(Fuc.qu_tou_wei(B_jpg_url, System.Environment.NewLine));
            B_name1 = Save_filename(B_jpg_url, "B" + usr.half_filename("展示") + "_");

            string B_vipin_html = B_zhanshi_html;
            // Videos are searched in the same region as the B images.
            string B_vipin_url = shipin_to_url(B_vipin_html);

            B_name1 = Fuc.qu_tou_wei(B_name1, System.Environment.NewLine);
            string name_Svideoo = Save_filename(B_vipin_url, "B_0" + usr.half_filename("展示") + "Vedio");//名字不要与图片重名
            //C-描述图处理
            string C_miaoshu_html = "";
            string mainhtml = shtml;
            // miaoshu_html receives sttype, so "nr_check" gives an empty description region here.
            C_miaoshu_html = miaoshu_html(mainhtml, url, sttype);

            // jpg_to_url reads the region before passjava_shendu changes it, so the C addresses
            // come from the unprocessed markup.
            string C_html_url = jpg_to_url(C_miaoshu_html, url);
            C_miaoshu_html = tiqu(C_miaoshu_html, "", "{mainhtml}");
            C_miaoshu_html = Fc.passjava_shendu(C_miaoshu_html);

            //生成txt和迪赛需要的整理当地相对地址
            string C_html_needwrite = C_miaoshu_html;
            // Real line feeds and the two-character text "\n" both become Environment.NewLine
            // before the JSON quote handling.
            C_html_needwrite = C_html_needwrite.Replace("\n", Environment.NewLine);
            C_html_needwrite = C_html_needwrite.Replace("\\n", Environment.NewLine);
            C_html_needwrite = Fc.passjava_shendu(C_html_needwrite);//处理JSON中单引号

            // Every inline style gets "margin:0 auto;" placed before its existing rules.
            C_html_needwrite = C_html_needwrite.Replace("style=\"", "style=\"margin:0 auto;");
            string C_ini_needwrite = C_html_needwrite;

            // Both texts use the layout: markup, "{t}", the C address list, "{t}", the C names.
            C_html_needwrite = C_html_needwrite + "{t}" + C_html_url;
            C_ini_needwrite = C_ini_needwrite + "{t}" + C_html_url;

            string C_name1 = Save_filename(C_html_url, "C" + usr.half_filename("描述"));

            C_name1 = C_name1.Replace("{new2}", "");
            C_html_needwrite = C_html_needwrite + "{t}" + C_name1;
            C_ini_needwrite = C_ini_needwrite + "{t}" + C_name1;

            // A group switched off by usr.pic_bool loses its addresses and its names together,
            // which keeps the combined lists aligned.
            if (!usr.pic_bool("A"))
            {
                A_zhutu_url = "";
                A_name1 = "";
            }
            if (!usr.pic_bool("B"))
            {
                B_jpg_url = "";
                B_name1 = "";
            }
            if (!usr.pic_bool("C"))
            {
                C_html_url = "";
                C_name1 = "";
            }
            //信息交换+过滤
            string totaljpg = A_zhutu_url + Environment.NewLine + B_vipin_url + Environment.NewLine + B_jpg_url + System.Environment.NewLine + System.Environment.NewLine + C_html_url;
            string totalname = A_name1 + Environment.NewLine + name_Svideoo + Environment.NewLine + B_name1 + System.Environment.NewLine + System.Environment.NewLine + C_name1;

            totaljpg = Fuc.qu_tou_wei(totaljpg, System.Environment.NewLine);
            totalname = Fuc.qu_tou_wei(totalname, System.Environment.NewLine);

            //写文件
            try
            {
                pub.fie_ddr = Regex.Split(totaljpg, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(totalname, System.Environment.NewLine, RegexOptions.IgnoreCase);
                // dgs holds for a username that is not null, not empty and not "tldtest"; the two
                // description files need dgs, group C switched on, and a C list over 20
                // characters.
                bool dgs = usr.username != null & usr.username != "" & usr.username != "tldtest";
                if (usr.pic_bool("C") & (C_html_url.Length > 20 & dgs))
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", this.tihuan(C_html_needwrite, pub.path_df), Encoding.GetEncoding("utf-8"));
                    // Here the A0Fc.tihuanini result is written as it is, with null replaced by an
                    // empty string.
                    File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", Fc.tihuanini(C_ini_needwrite) ?? "", Encoding.GetEncoding("utf-8"));
                }
                File.WriteAllText(pub.path_df + "@title.txt", biaoti, Encoding.GetEncoding("utf-8"));
                if (pub.fie_ddr.Length < 1)
                {
                    b = false;
                }
                else
                {
                    b = true;
                }
            }
            catch
            {
                // Any exception makes the result false, even though the shared lists may already
                // be assigned.
                b = false;
            }
            // The "(1" prefix puts a found "http" at index 2 or later, so a value below 1 means no
            // address at all, and false is returned whatever the writes did.
            if (("(1" + totaljpg).IndexOf("http") < 1)
            {
                return false;
            }
            return b;
        }
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            // "nr_check" returns "" without reading the page.
            if (sttype == "nr_check")
            {
                return "";
            }
            string C_miaoshu_html = "";
            C_miaoshu_html = newtext;
            // mainhtml is the block from the sales-config-mod div up to goodsIntroBox; the next
            // tiqu call on the whole page uses that block as its start text.
            string mainhtml = tiqu(newtext, "\t<div class=\"sales-config-mod\">", "");
            mainhtml = tiqu(mainhtml, "", "<div class=\"goodsIntroBox\">");
            C_miaoshu_html = tiqu(C_miaoshu_html, mainhtml, "");//处理sku属性当做属性
            // The description region ends at the empty details-proinfo div.
            C_miaoshu_html = tiqu(C_miaoshu_html, "", "<div class=\"details-cont details-proinfo details-cont-now\"></div>");


            // "&amp;" is decoded first, so "&amp;lt;" ends up as "<" after the later replacements.
            C_miaoshu_html = C_miaoshu_html.Replace("&amp;", "&");
            C_miaoshu_html = C_miaoshu_html.Replace("&quot;", "\"");
            C_miaoshu_html = C_miaoshu_html.Replace("&gt;", ">");
            C_miaoshu_html = C_miaoshu_html.Replace("&lt;", "<");

            return C_miaoshu_html;
        }
        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc Fc = new A0Fc();
            string nr = Fc.tihuan(C_html_needwrite, path);
            return nr;
        }
        public string B_zhanshi(string shtml, string url)
        {
            string B_zhanshi_html = shtml;
            A0Fc Fc = new A0Fc();
            // The gallery region starts at the large-view link, is cut at the thumbnail prev
            // button and at an HTML comment marker, and then starts after the label span.
            B_zhanshi_html = tiqu(B_zhanshi_html, "<a class=\"a-view-gallery\" href=\"#\" style=\"\">查看大图</a>", "");

            B_zhanshi_html = tiqu(B_zhanshi_html, "", "<b class=\"b-thumb-btn New_b-thumb-btn New_b-thumb-btn_prev b-prev\">prev</b><b class=\"b-thumb-btn");
            B_zhanshi_html = tiqu(B_zhanshi_html, "", "<!-- 非 下架 && 需登录特殊用户组商品 && 地区限购商品 -->");
            B_zhanshi_html = tiqu(B_zhanshi_html, "<span class=\"s-title\">我要买：</span>", "");
            B_zhanshi_html = B_zhanshi_html.Replace("src=\"http://", "\" css");
            B_zhanshi_html = B_zhanshi_html.Replace("longdesc=\"http://", "\" css");
            // The 380 and 53 size tokens become a quote plus "<\"class=", cutting each address
            // where the token stood.
            B_zhanshi_html = B_zhanshi_html.Replace("_380_380", "\" <\"class=");
            B_zhanshi_html = B_zhanshi_html.Replace("_53_53", "\" <\"class=");
            B_zhanshi_html = B_zhanshi_html.Replace(" href=\"", " src=\"");
            // Four further passes, each narrowing the result of the previous one.
            B_zhanshi_html = tiqu(B_zhanshi_html, "", "\"/images/grey-dark-colored.gif\"");
            B_zhanshi_html = tiqu(B_zhanshi_html, "", "ta-appears-component-name=\"listing_page_description\">");
            B_zhanshi_html = tiqu(B_zhanshi_html, " <!-- Main Image -->{tld}<div id=\"listing-image\" data-palette-listing-id=\"{tld}<ul id=\"image-carousel\">", "");
            B_zhanshi_html = tiqu(B_zhanshi_html, "", "<div id=\"image-footer\">{tld}src=\"/images/grey-dark-colored.gif\"{tld}<div class=\"customize-nag clear\">");
            // A0Fc.passjava runs before data-full-image-href values are rewritten into <img src=
            // addresses.
            B_zhanshi_html = Fc.passjava(B_zhanshi_html);

            B_zhanshi_html = B_zhanshi_html.Replace("data-full-image-href=\"https:", "><img src=\"https:");
            B_zhanshi_html = B_zhanshi_html.Replace("data-large-image-href=\"https://", "\"why");
            B_zhanshi_html = B_zhanshi_html.Replace("data-large-image-href=\"https://", "\"why");
            return B_zhanshi_html;
        }

        public string tiqu(string shtml, string bfji, string btji)
        {
            // A fresh A0Fc is made for each call; the other one-line wrappers work the same way.
            A0Fc Fc = new A0Fc();
            string nr = Fc.tiqu(shtml, bfji, btji);
            return nr;
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc Fc = new A0Fc();
            // The second and third arguments are reduced with get_itemid and get_baselink before
            // the delegate sees them.
            string nr = Fc.tiqur(tow, this.get_itemid(lei), this.get_baselink(ge));
            return nr;
        }
        /// <summary>
        /// 主图
        /// </summary>
        /// <returns></returns>
        private string A_zhutu(string shtml, string url)
        {
            string A_zhutu_html = "";
            // The region runs from the pBigPic paragraph to the prodConTopInLiImg block, followed
            // by href-to-src and size-token rewrites.
            A_zhutu_html = tiqu(shtml, "<p class=\"pBigPic\"", "");
            A_zhutu_html = tiqu(A_zhutu_html, "", "<div class=\"prodConTopInLiImg\">");
            A_zhutu_html = A_zhutu_html.Replace(" href=\"", " src=\"");
            A_zhutu_html = A_zhutu_html.Replace("imgorg=\"http://", "\" css");
            A_zhutu_html = A_zhutu_html.Replace("w450_450", "\" <\"class=");
            if (A_zhutu_html == "")
            {
                return "";
            }
            return A_zhutu_html;
        }

        public string get_itemid(string url)
        {
            // Extracts the product id. ".shtml" is replaced before ".html" and ".html" before
            // ".htm", because a shorter suffix replaced first would leave letters of the longer
            // one behind.
            string hg = "";
            // Turning every "?" into "&" first means "?id=" can only match the "/t?id=" inserted
            // below, while query ids are found through "&id=".
            url = url.Replace("?", "&");
            url = url + "&";
            url = url.Replace("/product/", "/t?id=");
            url = url.Replace("/product-", "/t?id=");
            url = url.Replace(".shtml", "&");
            url = url.Replace(".html", "&");
            url = url.Replace(".htm", "&");

            int n = 0;
            n = url.IndexOf("?id=");
            if (n <= 0)
            {
                n = url.IndexOf("&id=");
            }
            if (n > 0)
            {
                hg = url.Substring(n + 4, url.Length - n - 4);
                hg = hg.Replace("/", "&");
            }
            // After another "&" is added, the text is cut at the first "&" if that is past index
            // 1, so "4567&&&" gives "4567". A one-character id stays uncut, and with no id hg is
            // "&".
            hg = hg + "&";
            int n2 = hg.IndexOf("&");
            if (n2 > 1)
            {
                hg = hg.Substring(0, n2);
            }
            hg = tiqu(hg, "", "\"{tld}&");
            return hg;
        }

        private string long150(string str)
        {
            A0Fc Fc = new A0Fc();
            string nr = Fc.long150(str);
            return nr;
        }
        public string base_mulu(string path_df, string url)
        {
            A0Fc Fc = new A0Fc();
            // A0Fc.base_mulu_fh is given the item id and the base link derived from the same url.
            string path = Fc.base_mulu_fh(path_df, this.get_itemid(url), this.get_baselink(url));
            return path;
        }
        public string get_baselink(string url)
        {
            string he = null;

            // Always returns "Ehaier" for any url, because the length test is true for this fixed
            // value.
            he = "Ehaier";
            if (he.Length > 0)
            {
                return he;
            }
            he = he.Replace(":", "_");
            if (he == "")
            {
                he = "test";
            }
            he = he.Replace("?", "§");
            he = he.Replace("*", "♥");
            he = he.Replace("#", "");

            he = he.Replace("/", "_");
            he = he.Replace(".", "_");
            he = he.Replace("/", "_");
            he = he.Replace("=", "den");
            he = he.Replace("&", "lian");
            he = he.Replace("\\", "_");
            he = he.Replace("\"", "_");
            he = he.Replace("<", "_");
            he = he.Replace(">", "_");
            he = he.Replace("|", "_");
            if (he.Length > 50)
            {
                he = he.Substring(he.Length - 50, 50);
            }
            return he;
        }

        /// <summary>
        /// 照片转换为随机文件名拉链 短名字
        /// </summary>
        /// <returns></returns>
        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc Fc = new A0Fc();
            string path = Fc.jpg_to_url(newtext, uurl);
            return path;
        }
        /// <summary>
        /// 形成url html
        /// </summary>
        public string urllink_to_url(string newtext)
        {
            string c = newtext;
            string path = "";
            // Gathers absolute .html links from anchors for at most 119 passes, and stops earlier
            // once "<a" no longer appears after index 0.
            for (int cgr = 1; cgr < 120; cgr++)
            {
                if (c.IndexOf("<a") <= 0)
                { break; }
                string link_lall = tiqu(c, "<a", "</a>");
                // Removing "<a" plus the extracted text from c brings the next anchor to the front
                // for the following pass.
                c = c.Replace("<a" + link_lall, "");
                // An anchor counts only if both "http" and ".html" appear after its first
                // character. Its link is rebuilt as "http", the text after "http" from tiqu, and
                // ".html".
                if ((link_lall.IndexOf("http") > 0) & (link_lall.IndexOf(".html") > 0))
                {
                    string link_tail = tiqu(link_lall, "", ".html");
                    link_tail = tiqu(link_tail, "", ".html");
                    if (link_lall.IndexOf("http") > 0)
                    {
                        link_tail = ("http" + tiqu(link_tail, "http", "")) + ".html";
                        path = path + link_tail + System.Environment.NewLine;
                    }
                }
            }
            path = Fuc.qu_tou_wei(path, System.Environment.NewLine);
            return path;
        }
        /// <summary>
        /// 列
        /// </summary>
        public string pailiejpg(string newtext)
        {
            A0Fc Fc = new A0Fc();
            string path = Fc.pailiejpg(newtext);
            return path;
        }
    }

}
