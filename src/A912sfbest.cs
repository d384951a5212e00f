/*
 * Handles sfbest product pages, plus you.163 pages inside A_zhutu, through the same command-string
 * interface that samlldh routes. nr builds the B display-picture list and the C
 * description-picture list. It publishes their URLs and file names through the shared pub fields
 * and writes the description files under pub.path_df. The A entries are derived from an empty
 * string. Item ids come from rewriting the URL into a "t.cn?id=" form that A0Fc.chuli_get_itemid
 * finishes.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;
using System.Text.RegularExpressions;

namespace allanor
{
    class A912sfbest
    {
        /// <summary>
        /// An unknown sttype returns "". "nr" and "nr_check" both return nr's bool as "True" or
        /// "False". http_title gets the page unchanged, with no "#39;" stripping.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string returnstr = "";
            if ((sttype == "nr") | (sttype == "nr_check"))
            {
                returnstr = nr(strHTML, url).ToString();
            }
            else
                if (sttype == "http_title")
                {
                    returnstr = http_title(strHTML);
                }
                else
                    if (sttype == "http_price")
                    {
                        returnstr = http_price(strHTML, url);
                    }
                    else if (sttype == "get_itemid")
                    {
                        returnstr = get_itemid(url);
                    }
                    else if (sttype == "get_baselink")
                    {
                        returnstr = get_baselink(url);
                    }
                    else if (sttype == "GetHttp")
                    {
                        returnstr = GetHttp(url);
                    }
            return returnstr;
        }






        public string GetHttp(string url)
        {
            //获取目标网页的源代码；
            return pub.GetHttpWebRequest_aotu(url, "utf-8");

        }


        public string http_title(string chtext)
        {
            return tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }

        public string http_price(string chtext, string s_url)
        {
            string fuhao = "¥";
            string tuliaodi = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            // The price is "¥" plus the captured value. If that is over 60 characters, a second
            // pattern without the prefix is tried, and if the result is still longer, "..." is
            // returned.
            string hetao = fuhao + tuliaodi;
            if (hetao.Length > 60)
            {
                hetao = tiqu(chtext, "\"price\" : \"", "\", ");
            }
            else { hetao = hetao ?? ""; }


            if (hetao.Length > 60) { hetao = "..."; }
            return hetao;
        }


        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc zhu = new A0Fc();
            return zhu.JPG_Save_filename(ailibaba_html);
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Every '#' becomes '?' before A0Fc builds the file names.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc zhu = new A0Fc();
            return zhu.Save_filename(ailibaba_html, Zdy_title);
        }
        public void swte(string shtml, string name)
        {
            A0Fc zhu = new A0Fc();
            zhu.swte(shtml, name);
        }



        /// <summary>
        /// Fills pub.fie_ddr with the picture URLs and pub.fie_name with the file names, in A, B, C
        /// order. Returns false on an exception, an empty list, or a URL list with no "http" in it.
        /// </summary>
        public bool nr(string shtml, string url)
        {

            A0Fc zhu = new A0Fc();
            bool n = true;
            // Cleared first so that a failed run cannot leave the previous page's lists in these
            // shared fields.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daoxu = new A0daohang();
            string tltico = daoxu.http_title(shtml, url + "&lk={ml}");
            string s_url = url + "&lk={ml}";
            // The title is attached only when the URL lacks "&ttii={ti}". pub.path_df, which is
            // derived from this URL, must be set before the files are written below.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                s_url = url + "?&lk={ml}&ttii={ti}" + tltico + "&end=0";
            }
            pub.path_df = daoxu.load_path(loadfile.tulaodiset("0", "", ""), s_url);





            // page_html is empty, so the A name and the A URL list are whatever Save_filename and
            // JPG_Save_filename return for empty input.
            string page_html = "";
            string A1_tulaodi_jpg = Save_filename(page_html, "A" + usr.half_filename("产品"));
            string jpg = JPG_Save_filename(page_html);
            // The display block from B_zhanshi becomes a URL list through jpg_to_url. That list
            // then becomes names prefixed with "B" plus the half_filename text.
            string Bzhanshi_tupian = B_zhanshi(shtml, url);
            string bbb_tulaodi_jpg = jpg_to_url(Bzhanshi_tupian, url);
            string B1_tulaodi_jpg = Save_filename(bbb_tulaodi_jpg, "B" + usr.half_filename("展示") + "");


            string lllljpg;
            // The text tiqu yields before the marker is removed with Replace, which deletes every
            // occurrence of that text, not only the first. The "> 1" test also skips a marker
            // found at position 0 or 1.
            if (shtml.IndexOf("content_nav_con") > 1)
            {
                string txtl = tiqu(shtml, "", "content_nav_con");
                shtml = shtml.Replace(txtl, "");
            }
            if (shtml.IndexOf("detail_content") > 1)
            {
                string txtl = tiqu(shtml, "", "detail_content guts_box");
                shtml = shtml.Replace(txtl, "");
            }
            // Each call applies one marker: the product-introduction tab and its title as start
            // markers, then the review heading, the button span and the "customers also viewed"
            // text as end markers. The last call starts at the div-detail element.
            lllljpg = tiqu(shtml, "<a title=\"商品详情\" href=\"javascript:void(0);\">商品介绍</a>", "");
            lllljpg = tiqu(lllljpg, "title=\"商品详情\"", "");
            lllljpg = tiqu(lllljpg, "", "<h3 class=\"pTop\">用户评价</h3>");
            lllljpg = tiqu(lllljpg, "", "<span class=\"pBtns-02-s01\">");
            lllljpg = tiqu(lllljpg, "", "浏览此商品的顾客还浏览了");
            lllljpg = tiqu(lllljpg, "<div class=\"pCont cpjs_box\" id=\"div-detail\"", "");
            // Escaped quotes and "&amp;" are decoded before picture URLs are extracted from the
            // description.
            lllljpg = lllljpg.Replace("\\\"", "\"");
            lllljpg = lllljpg.Replace("&amp;", "&");

            string miaoshu_html = lllljpg;


            // Both real newline characters and the two-character text \n become NewLine.
            miaoshu_html = miaoshu_html.Replace("\n", Environment.NewLine);
            miaoshu_html = miaoshu_html.Replace("\\n", Environment.NewLine);
            miaoshu_html = zhu.passjava_shendu(miaoshu_html);
            // "margin:0 auto" on every inline style centres the description's block elements
            // horizontally.
            miaoshu_html = miaoshu_html.Replace("style=\"", "style=\"margin:0 auto;");
            string C_html_tpjiek = miaoshu_html;
            // The second form of the description goes to the picture-joining settings file, while
            // miaoshu_html goes to miaoshu.html.
            C_html_tpjiek = zhu.tulaodiguocheng(miaoshu_html);
            C_html_tpjiek = pailiejpg(C_html_tpjiek);

            string lllljpg_xx = jpg_to_url(lllljpg, url);


            // Each text gets "{t}"-separated sections holding the HTML, the C URL list and the C
            // file names.
            miaoshu_html = miaoshu_html + "{t}" + lllljpg_xx;
            C_html_tpjiek = C_html_tpjiek + "{t}" + lllljpg_xx;
            string master_tulajpg_filename = Save_filename(lllljpg_xx, "C" + usr.half_filename("描述"));
            miaoshu_html = miaoshu_html + "{t}" + master_tulajpg_filename;
            C_html_tpjiek = C_html_tpjiek + "{t}" + master_tulajpg_filename;

            // Each disabled picture set is removed from the URL list before the lists are joined.
            if (usr.pic_bool("A") == false) { jpg = ""; }
            if (usr.pic_bool("B") == false) { bbb_tulaodi_jpg = ""; B1_tulaodi_jpg = ""; }
            if (usr.pic_bool("C") == false) { lllljpg_xx = ""; master_tulajpg_filename = ""; }
            // Both combined lists follow the same A, B, C order.
            string jpg_important_dd = jpg + Environment.NewLine + bbb_tulaodi_jpg + Environment.NewLine + lllljpg_xx;

            string pic_fie_name = A1_tulaodi_jpg + "" + Environment.NewLine + "" + B1_tulaodi_jpg + "" + Environment.NewLine + master_tulajpg_filename + "";

            jpg_important_dd = Fuc.qu_tou_wei(jpg_important_dd, Environment.NewLine);
            pic_fie_name = Fuc.qu_tou_wei(pic_fie_name, Environment.NewLine);

            try
            {
                pub.fie_ddr = Regex.Split(jpg_important_dd, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(pic_fie_name, Environment.NewLine, RegexOptions.IgnoreCase);




                // Writes happen only when C pictures are enabled and the C URL list is longer than
                // 20 characters. The non-short-circuit "&" evaluates both conditions.
                if (usr.pic_bool("C") == true & lllljpg_xx.Length > 20)
                {

                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(miaoshu_html, pub.path_df), Encoding.GetEncoding("utf-8"));
                    File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", zhu.tihuanini(C_html_tpjiek) ?? "", Encoding.GetEncoding("utf-8"));

                }
                if (pub.fie_ddr.Length < 1)
                {
                    n = false;
                }
                else
                {
                    n = true;
                }
            }
            catch
            {

                // Any exception, including a failed write, turns the result to false.
                n = false;
            }
            // The "(1" prefix rules out a match at position 0, so "< 1" means no "http" appears in
            // the URL list. This overrides n.
            if (("(1" + jpg_important_dd).IndexOf("http") < 1) { return false; }
            return n;
        }


        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc zhu = new A0Fc();
            return zhu.tihuan(C_html_needwrite, path);
        }





        /// <summary>
        /// Passes the page through passjava, keeps the block between the pic-items div and the
        /// trailing markers, and starts it at the zoom-jpg element.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            A0Fc zhu = new A0Fc();
            shtml = zhu.passjava(shtml);
            string B_zhanshi = "";
            //<div class="pic-items">
            //<span class="bds_more">分享到：</span>
            //onclick="Goods.addFav(this);">收藏商品</a>
            //<!-- Baidu Button BEGIN -->
            B_zhanshi = tiqu(shtml, "<div class=\"pic-items\">", "");
            B_zhanshi = tiqu(B_zhanshi, "", "<span class=\"bds_more\">分享到：</span>");
            B_zhanshi = tiqu(B_zhanshi, "", "onclick=\"Goods.addFav(this);\">收藏商品</a>");
            B_zhanshi = tiqu(B_zhanshi, "", "<!-- Baidu Button BEGIN -->");
            B_zhanshi = tiqu(B_zhanshi, "div id=\"zoom-jpg\" class=\"jqzoom\">", "");

            B_zhanshi = B_zhanshi.Replace("jqimg=\"http://", "href=\"");
            B_zhanshi = B_zhanshi.Replace("jqimg=\"", "href=\"");
            B_zhanshi = B_zhanshi.Replace("/middle_w", "/w");
            B_zhanshi = B_zhanshi.Replace("/thumb_w", "/w");
            // The Replace applies only to the literal "<br>", which contains no '?', so this line
            // just appends "<br>".
            B_zhanshi = B_zhanshi + "<br>".Replace("?", "#");
            return B_zhanshi;
        }
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc zhu = new A0Fc();
            return zhu.tiqu(shtml, bfji, btji);

        }

        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc zhu = new A0Fc();
            return zhu.tiqur(tow, get_itemid(lei), get_baselink(ge));

        }







        /// <summary>
        /// Builds one line per option picture: the URL up to "?", then "{ok123}", then the option
        /// label. It uses the colour data when the URL contains "you.163" and the j_skuwrap block
        /// otherwise, and returns "" when nothing is found.
        /// </summary>
        private string A_zhutu(string shtml, string url)
        {
            string altsz = "";
            string alta0, jpx, yuan;

            string[] ak;
            int jm;
            string atrp;

            if (url.IndexOf("you.163") > 0)
            {
                // The colour key becomes a "{ggg}" marker that the six tiqu calls below use as
                // their start marker. If the key is missing, or sits at position 0, the method
                // returns "" at once.
                shtml = shtml.Replace(",\"name\":\"颜色\",\"", "{ggg}");
                if (shtml.IndexOf("{ggg}") < 1)
                {

                    return "";
                }
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");





                altsz = shtml;
                shtml = tiqu(shtml, "", "JSON_DATA ");
                altsz = tiqu(shtml, "", "var {tld}收到商品之日起{tld}commentCount{tld}\"}],\"");

                alta0 = jpg_to_url(altsz, url);
                if (alta0.Length > 20)
                {

                    jpx = "";
                    yuan = altsz;

                    // For each URL longer than 20 characters, the label is the "value" field that
                    // follows that URL in the source, up to the next "\"},{ \"" record.
                    ak = Regex.Split(alta0, Environment.NewLine, RegexOptions.IgnoreCase);
                    for (jm = 0; jm < ak.Length; jm++)
                    {
                        if (ak[jm].Length > 20)
                        {

                            atrp = "";

                            atrp = tiqu(yuan, ak[jm], "");

                            atrp = tiqu(atrp, "", "\"},{ \"");

                            atrp = tiqu(atrp, "\"value\":\"", "\"");

                            jpx = jpx + tiqu(ak[jm], "", "?") + "{ok123}" + atrp + Environment.NewLine;


                        }
                    }
                    altsz = jpx;
                }
                if (altsz == "") { return ""; }
                return altsz;
            }
            else
            {
                if (shtml == "") { return ""; }
                // When "j_skuwrap" is not found past position 0, the page is emptied, so the
                // searches below start from an empty string.
                if (shtml.IndexOf("j_skuwrap") < 1)
                {
                    shtml = "";
                }
                altsz = shtml;
                altsz = tiqu(shtml, "j_skuwrap{tld}skuWrap", "comboRecbox{tld}sideGrayBox");

                string alts = jpg_to_url(altsz, url);

                if (alts.Length > 20)
                {
                    string alty = "";

                    string new_text = tiqu(shtml, altsz, "");






                    string[] ii = Regex.Split(alts, Environment.NewLine, RegexOptions.IgnoreCase);
                    for (int im = 0; im < ii.Length; im++)
                    {
                        if (ii[im].Length > 20)
                        {

                            string otj_text = "";
                            // The label is the propertyValue text after this picture's URL (with
                            // its query removed) and before propertyValueId. It is trimmed at ", "
                            // pairs, at propertyValueIcon, and at the next quote.
                            otj_text = tiqu(new_text, tiqu(ii[im], "", "?"), "");
                            otj_text = tiqu(otj_text, "", "\"propertyValueId\"");
                            otj_text = tiqu(otj_text, "\"propertyValue\":\"", "");

                            otj_text = tiqu(otj_text, "", "\", \"");
                            otj_text = tiqu(otj_text, "", "\", \"");

                            otj_text = tiqu(otj_text, "", "propertyValueIcon");





                            otj_text = tiqu(otj_text, "", "\"");

                            alty = alty + tiqu(ii[im], "", "?") + "{ok123}" + otj_text + Environment.NewLine;


                        }
                    }
                    altsz = alty;
                }
                if (altsz == "") { return ""; }
                return altsz;
            }
        }

        private string long150(string str)
        {
            A0Fc zhu = new A0Fc();
            return zhu.long150(str);
        }

        public string base_mulu(string path_df, string url)
        {
            A0Fc zhu = new A0Fc();
            return zhu.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }
        /// <summary>
        /// sfbest.com URLs map to the folder name "sfbest". Any other URL is named by
        /// A0Fc.get_base_else.
        /// </summary>
        public string get_baselink(string url)
        {
            if (url.IndexOf("sfbest.com") >= 0)
            {
                return "sfbest";
            }
            else
            {
                A0Fc zhu = new A0Fc();
                return zhu.get_base_else(url);
            }
        }
        public string get_itemid(string url)
        {
            A0Fc zhu = new A0Fc();
            url = url + "&t=";
            if ((1 == 1 || url.IndexOf("/products/") >= 0))
            {
                url = url + "&{e}";
                url = url.Replace("?", "&");
                url = url.Replace("#", "&");
                url = url.Replace("www.sfbest.com/html/products/", "t.cn?id=");
                url = url.Replace("/products/", "?id=");
                url = url.Replace("products/", "?id=");
                // "/html" and "//" are parked as "{ganggang}" so that turning the remaining '/'
                // into '_' leaves the scheme separator intact. "/html" comes back as "//".
                url = url.Replace("/html", "{ganggang}");
                url = url.Replace("//", "{ganggang}");
                url = url.Replace("/", "_");
                url = url.Replace("{ganggang}", "//");



                url = url.Replace("&itemID=", "?id=");
                url = url.Replace(".html", "&{e}");
            }
            else
            {
                return "";
            }

            // chuli_get_itemid takes the rewritten "?id=" form and produces the final id.
            return zhu.chuli_get_itemid(url);
        }
        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc zhu = new A0Fc();
            return zhu.jpg_to_url(newtext, uurl);
        }

        public string pailiejpg(string newtext)
        {
            A0Fc zhu = new A0Fc();
            return zhu.pailiejpg(newtext);
        }
    }
}
