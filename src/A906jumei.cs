/*
 * Processes product pages for URLs containing "item.jumei" and produces the same outputs as the
 * sibling page handler. Those outputs are image URL lists with matching names in pub.fie_ddr and
 * pub.fie_name, and a description page with an .ini file under pub.path_df. samlldh dispatches on
 * a type string, and nr does the main work. nr enlarges image size suffixes, cuts the description
 * out of the page between comment markers, and builds groups A, B and C. Here group A comes from
 * an empty string, so only B and C are filled from the page. Most helpers create a new A0Fc and
 * forward to it.
 */
namespace allanor
{
    using System;
    using System.CodeDom;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;



    internal class A906jumei
    {
        /// <summary>
        /// Chooses an operation from sttype. "nr" and "nr_check" both return nr's bool as "True" or
        /// "False". Any other value that matches no branch returns "".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string str = "";

            if ((sttype == "nr") | (sttype == "nr_check"))
            {
                str = nr(strHTML, url).ToString();
            }

            else if (sttype == "http_title")
            {
                str = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                str = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                str = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                str = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                str = GetHttp(url);
            }


            return str;

        }



        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url,  "utf-8");

        }



        public string http_title(string chtext)
        {
            return tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }

        /// <summary>
        /// Takes the text after "actualCurrentPrice" with a yen sign in front. A result over 60
        /// characters is taken as a failed match, and the "price" pattern is used instead. If that
        /// is also over 60 characters, the result is "...". Example: "59.9" becomes "¥59.9".
        /// </summary>
        public string http_price(string chtext, string s_url)
        {

            string text1 = "¥";

            string price_text = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string text3 = text1 + price_text;

            if (text3.Length > 60)
            {
                text3 = tiqu(chtext, "\"price\" : \"", "\", ");
            }
            else
            {

                text3 = text3 ?? "";
            }



            if (text3.Length > 60)
            {
                text3 = "...";
            }

            return text3;
        }


        public string JPG_Save_filename(string ailibaba_html)
        {

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.JPG_Save_filename(ailibaba_html);

        }


        /// <summary>
        /// Reverses the "?" to "#" swap that B_zhanshi makes, before names are built.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.Save_filename(ailibaba_html, Zdy_title);

        }
        #region//work
        public void swte(string shtml, string name)
        {

            A0Fc bs = new A0Fc();
            bs.swte(shtml, name);

        }
        /// <summary>
        /// Builds this page's image and name lists into pub.fie_ddr and pub.fie_name. When group C
        /// is enabled, it also writes miaoshu.html and an .ini file. It returns false if the URL
        /// list has no "http" or if anything in the split or write block throws.
        /// </summary>
        public bool nr(string shtml, string url)
        {

            A0Fc fcfunstr = new A0Fc();



            shtml = shtml.Replace("<img class=\"icon\" src=\"http://", "<p class=\"");

            // Links after ".jpg" in the jqimg and big attributes are rewritten so they end in
            // ".html", with a separate "<img=" part following.
            shtml = shtml.Replace(".jpg\" jqimg=\"", ".html\"> <img=\"");
            shtml = shtml.Replace(".jpg\" big=\"", ".html\" > <img=\"");


            // Replaces smaller size suffixes with the 1000x1000 variant. Example: "a_350_350.jpg"
            // becomes "a_1000_1000.jpg", and "a_dx_1000_400.jpg" also becomes "a_1000_1000.jpg".
            shtml = shtml.Replace("_dx_1000_400.jpg", "_1000_1000.jpg");
            shtml = shtml.Replace("_350_350.", "_1000_1000.");

  

            bool results = true;
            // Clearing the shared lists first means a failed run leaves null, not the previous
            // page's data.
            pub.fie_ddr = null;
            pub.fie_name = null;


            A0daohang aldh = new A0daohang();
            string _http_title = aldh.http_title(shtml, url + "&lk={ml}");
            string _link = url + "&lk={ml}";
            // If "&ttii={ti}" is absent, the page title is placed after it, ended by "&end=0".
            // Example: "u" with title "T" gives "u?&lk={ml}&ttii={ti}T&end=0". The resulting
            // pub.path_df is the folder used by the writes below.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                _link = url + "?&lk={ml}&ttii={ti}" + _http_title + "&end=0";
            }
            pub.path_df = aldh.load_path(loadfile.tulaodiset("0", "", ""), _link);




            string CH5z_html = "";

            // Group A starts from an empty string on this path, so its URL and name parts are
            // whatever Save_filename and JPG_Save_filename give for "".
            string jpg_title_ming = CH5z_html;


            string save_title = Save_filename(jpg_title_ming, "A" + usr.half_filename("产品")); ;
            string save_jpg = JPG_Save_filename(jpg_title_ming);


            string B_zhys = B_zhanshi(shtml, url);
            string save_B_zhan = jpg_to_url(B_zhys, url);
            string save_title_B = Save_filename(save_B_zhan, "B" + usr.half_filename("展示"));



            string shuchu;

            // When the marker appears after index 1, the text before it is removed from the page.
            // Replace removes every occurrence of that leading text, not just the first.
            if (shtml.IndexOf("content_nav_con") > 1)
            {
                string demo2 = tiqu(shtml, "", "content_nav_con");
                shtml = shtml.Replace(demo2, "");
            }

            if (shtml.IndexOf("detail_content") > 1)
            {
                string demo2 = tiqu(shtml, "", "detail_content guts_box");
                shtml = shtml.Replace(demo2, "");
            }

            // Each call works on the previous result, with the markers taken in page order:
            // shipping notice, header, brand authorisation, cart, then product introduction.
            shuchu = tiqu(shtml, "<!--发货公告start-->", "");
            shuchu = tiqu(shuchu, "<!--发货公告end-->", "");
            shuchu = tiqu(shuchu, "", "<!-- body end -->");
            shuchu = tiqu(shuchu, "<!-- 头部 -->", "");
            shuchu = tiqu(shuchu, "<!-- 头部 end -->", "");
            shuchu = tiqu(shuchu, "<!--品牌授权start-->", "");
            shuchu = tiqu(shuchu, "<!--品牌授权end-->", "");
            shuchu = tiqu(shuchu, "<!-- 品牌授权及防伪 end -->", "");
            shuchu = tiqu(shuchu, "<span class=\"cart_logtext\">去购物车结算</span>", "");
            shuchu = tiqu(shuchu, "<!-- 子系统内容区域代码 start -->", "");

            shuchu = tiqu(shuchu, "class=\"introduction padding_18\" id=\"introduction\">", "");
            shuchu = tiqu(shuchu, "<!--产品说明-->", "");
            shuchu = tiqu(shuchu, "<!--加入购物车按钮-->", "");
            shuchu = tiqu(shuchu, "<!-- 产品介绍 -->", "");
            shuchu = tiqu(shuchu, "<!--团购详情 end-->", "");
            shuchu = shuchu.Replace("<div class=\"introduction pad", "{sss}<");


            shuchu = shuchu.Replace(" <!--品牌介绍", "{sss}<!--");
            shuchu = shuchu.Replace(" id=\"title_product_introduction\">", "{sss}");
            shuchu = shuchu.Replace("<!--标签分类-->", "{sss}");

           

            // Strips "display: none" styles so that hidden blocks show in the saved page. Closing
            // textarea tags become </p>.
            shuchu = shuchu.Replace("style=\"display: none\"", "");

            shuchu = shuchu.Replace("display: none;", "");
            shuchu = shuchu.Replace("display: none", "");
            shuchu = shuchu.Replace("</textarea>", "</p>");
            // Linked images are renamed to <simg first, so the next step adds <br> only before
            // plain images, and <simg is then turned back into <img. Changing this order would give
            // linked images a <br> as well.
            shuchu = shuchu.Replace("target=\"_blank\"><img", "target=\"_blank\"><!--外链--><simg");

            // Adds a comment marker before every <br>, and turns textarea openings into <p> behind
            // their own marker.
            shuchu = shuchu.Replace("<br", "<!--分割--><br");
            shuchu = shuchu.Replace("<textarea", "<!--子项--><p");
            shuchu = shuchu.Replace("<img", "<br><img");
            shuchu = shuchu.Replace("<simg", "<img");



            shuchu = tiqu(shuchu, "{sss}", "");


            // These end markers cut off the consultation, returns, advantages and footer areas
            // that follow the description.
            shuchu = tiqu(shuchu, "<!--团购详情 end-->", "");
            shuchu = tiqu(shuchu, "", "<h1>商品咨询<i></i></h1>");
            shuchu = tiqu(shuchu, "", "title=\"7天无理由退货\">");
            shuchu = tiqu(shuchu, "", "<!--聚美优势-->");
            shuchu = tiqu(shuchu, "", "<!--聚美优势 end-->");
            shuchu = tiqu(shuchu, "", "<!-- footer -->");

            
            // Removes JSON escaping of quotes and HTML-escaped ampersands, so that image URLs come
            // out as plain text.
            shuchu = shuchu.Replace("\\\"", "\"");
            shuchu = shuchu.Replace("&amp;", "&");

            string new_html = shuchu;
            new_html = new_html.Replace("\n", System.Environment.NewLine);
            new_html = new_html.Replace("\\n", System.Environment.NewLine);
            new_html = fcfunstr.passjava_shendu(new_html);

            // Every inline style gets "margin:0 auto;" in front, which centres styled blocks.
            new_html = new_html.Replace("style=\"", "style=\"margin:0 auto;");

            string new_html2 = new_html;

            // new_html2 is a second form of the description, passed through tulaodiguocheng and
            // pailiejpg. It feeds only the .ini file, while new_html feeds miaoshu.html.
            new_html2 = fcfunstr.tulaodiguocheng(new_html);

            new_html2 = pailiejpg(new_html2);



            string save_jpg_desc = jpg_to_url(shuchu, url);

            // The HTML is joined to the C URL list and then the C name list with "{t}" separators.
            // tihuan and tihuanini receive this combined string.
            new_html = new_html + "{t}" + save_jpg_desc;
            new_html2 = new_html2 + "{t}" + save_jpg_desc;


            string save_title_desc = Save_filename(save_jpg_desc, "C" + usr.half_filename("描述"));

            new_html = new_html + "{t}" + save_title_desc;
            new_html2 = new_html2 + "{t}" + save_title_desc;

            // The URL part and the name part of each disabled group are cleared together.
            if (!usr.pic_bool("A"))
                save_jpg = save_title = "";

            if (!usr.pic_bool("B"))
                save_B_zhan = save_title_B = "";

            if (!usr.pic_bool("C"))
                save_jpg_desc = save_title_desc = "";

            // Both lists are joined in A, B, C order.
            string XXXXTX = save_jpg + Environment.NewLine + save_B_zhan + Environment.NewLine + save_jpg_desc;
            string XXXNAME = save_title + Environment.NewLine + save_title_B + Environment.NewLine + save_title_desc;

            XXXXTX = Fuc.qu_tou_wei(XXXXTX, Environment.NewLine);


            XXXNAME = Fuc.qu_tou_wei(XXXNAME, Environment.NewLine);



            try
            {

                pub.fie_ddr = Regex.Split(XXXXTX, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(XXXNAME, Environment.NewLine, RegexOptions.IgnoreCase);
                // Files are written only when group C is enabled and its URL list is longer than
                // 20 characters.
                if (usr.pic_bool("C") & (save_jpg_desc.Length > 20))
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(new_html, pub.path_df), Encoding.GetEncoding("utf-8"));
                    File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", fcfunstr.tihuanini(new_html2)??"", Encoding.GetEncoding("utf-8"));
                }

                if (pub.fie_ddr.Length < 1)
                    results = false;
                else
                    results = true;
            }
            catch
            {
                results = false;
            }
            // With the "(1" prefix, any "http" is found at index 2 or later. Only its absence
            // gives -1. Example: an empty list gives "(1", so the method returns false.
            if (("(1" + XXXXTX).IndexOf("http") < 1)
                return false;

            return results;
        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.tihuan(C_html_needwrite, path);

        }

        /// <summary>
        /// Builds the display-image block (group B) only for URLs containing "item.jumei" at index
        /// 1 or later. Four start markers are tried in order, and each is used only while the
        /// result is still empty. The first marker that matches decides the cut.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            A0Fc bd = new A0Fc();
            shtml = bd.passjava(shtml);
            string new_html = "";
            if (url.IndexOf("item.jumei") > 0)
            {



                if (shtml.IndexOf("pop_new_main") > 0 )
                {
                    new_html = tiqu(shtml, "=\"pop_new_main\"", "");
                    new_html = tiqu(new_html, "", " <!-- 满减 规则  -->{tld}pop_detail_timer");
                }

                if (shtml.IndexOf("deal_product_timer")>0 & new_html == "")
                {
                    new_html = tiqu(shtml, "deal_product_timer", "");
                    new_html = tiqu(new_html, "", "<!--");
                }
                if (shtml.IndexOf("preview_product_id") > 0 & new_html == "")
                {
                    new_html = tiqu(shtml, "preview_product_id", "");
                    new_html = tiqu(new_html, "", "<!--");
                }
                if (shtml.IndexOf("ac_container") > 0 & new_html == "")
                {
                    new_html = tiqu(shtml, "ac_container", "");
                    new_html = tiqu(new_html, "", "deal_right");
                    new_html = tiqu(new_html, "", "<!--");
                }



            }

            // A trailing <br> is always appended, so even a page with no match returns "<br>".
            new_html = new_html + "<br>".Replace("?", "#");

            return new_html;
        }

        public string tiqu(string shtml, string bfji, string btji)
        {

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.tiqu(shtml, bfji, btji);
        }




        public string tiqur(string tow, string lei, string ge)
        {

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }
        /// <summary>
        /// Builds variant lines "URL-part{ok123}value" using either a color key or a sku block. It
        /// returns "" when neither is found.
        /// </summary>
        string A_zhutu(string shtml, string url)
        {


            string new_html = "";

            if (url.IndexOf("you.163") > 0)
            {

                shtml = shtml.Replace(",\"name\":\"颜色\",\"", "{ggg}");
                // A color key at index 0, or none at all, returns "".
                if (shtml.IndexOf("{ggg}") < 1)
                    return "";
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                shtml = tiqu(shtml, "{ggg}", "");
                new_html = shtml;
                shtml = tiqu(shtml, "", "JSON_DATA ");



                new_html = tiqu(shtml, "", "var {tld}收到商品之日起{tld}commentCount{tld}\"}],\"");

                string newtext = jpg_to_url(new_html, url);





                if (newtext.Length > 20)
                {
                    string new_ext = "";
                    string neewhtml = new_html;
                    string[] rip_text = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
                    // Only URL lines longer than 20 characters are paired. The value text after
                    // each URL is looked up, and the part before "?" is joined to it. Example: P
                    // and V give "P{ok123}V".
                    for (int i = 0; i < rip_text.Length; i++)
                    {
                        if (rip_text[i].Length > 20)
                        {
                            string quzhi = "";
                            quzhi = tiqu(neewhtml, rip_text[i], "");
                            quzhi = tiqu(quzhi, "", "\"},{ \"");
                            quzhi = tiqu(quzhi, "\"value\":\"", "\"");
                            new_ext = new_ext + tiqu(rip_text[i], "", "?") + "{ok123}" + quzhi + Environment.NewLine;
                        }
                    }
                    new_html = new_ext;


                }
                if (new_html == "")
                    return "";
                return new_html;
            }


            if (shtml == "")
                return "";

            // The sku marker must occur at index 1 or later, or the page is emptied.
            if (shtml.IndexOf("j_skuwrap") < 1)
                shtml = "";
            new_html = shtml;
            new_html = tiqu(shtml, "j_skuwrap{tld}skuWrap", "comboRecbox{tld}sideGrayBox");

            string newtext2 = jpg_to_url(new_html, url);
 

            if (newtext2.Length > 20)
            {
                string new_ext = "";

                string neewhtml = tiqu(shtml, new_html, "");

                string[] rip_text = Regex.Split(newtext2, Environment.NewLine, RegexOptions.IgnoreCase);
                for (int i = 0; i < rip_text.Length; i++)
                {
                    if (rip_text[i].Length > 20)
                    {
                        string quzhi = "";
                        quzhi = tiqu(neewhtml, tiqu(rip_text[i], "", "?"), "");
                        quzhi = tiqu(quzhi, "", "\"propertyValueId\"");
                        quzhi = tiqu(quzhi, "\"propertyValue\":\"", "");
                        quzhi = tiqu(quzhi, "", "\", \"");
                        quzhi = tiqu(quzhi, "", "\", \"");
                        quzhi = tiqu(quzhi, "", "propertyValueIcon");
                        quzhi = tiqu(quzhi, "", "\"");
                        new_ext = new_ext + tiqu(rip_text[i], "", "?") + "{ok123}" + quzhi + Environment.NewLine;
                    }
                }
                new_html = new_ext;


            }





            if (new_html == "")
                return "";
            return new_html;
        }


        /// <summary>
        /// Normalises the item URL for A0Fc.chuli_get_itemid. The "&amp;t=" suffix is always added.
        /// </summary>
        public string get_itemid(string url)
        {
            A0Fc bd = new A0Fc();
            url = url + "&t=";
            if (url.IndexOf("item.jumei") >= 0)
            {
                url = url + "{e}";
                // "?" is turned into "&" before the host is replaced with "t.cn?id=", so that
                // inserted "?" is the only one left. Example: "item.jumei.com/123.html" plus "&t="
                // and "{e}" becomes "t.cn?id=123{e}&t={e}".
                url = url.Replace("?", "&");
                url = url.Replace("item.jumei.com/", "t.cn?id=");
                url = url.Replace("item.jumeiglobal.com/", "t.cn?id=");
                url = url.Replace("?itemID=", "?id=");
                url = url.Replace("&itemID=", "?id=");
                url = url.Replace(".html", "{e}");
            }
            return bd.chuli_get_itemid(url);
        }




        private string long150(string str)
        {

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.long150(str);
        }

        public string base_mulu(string path_df, string url)
        {

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }

        /// <summary>
        /// "item.jumei." needs a dot right after "jumei", so the "item.jumeiglobal.com/" host does
        /// not match the first test. That host is caught by the second test, and other URLs go to
        /// A0Fc.get_base_else.
        /// </summary>
        public string get_baselink(string url)
        {

            if (url.IndexOf("item.jumei.") >= 0)
                return "Jumei";
              if (url.IndexOf("item.jumeiglobal.com/") >= 0)
                return "Jumeiglobal";

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.get_base_else(url);
        }







        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.jpg_to_url(newtext, uurl);

        }

        public string pailiejpg(string newtext)
        {
            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.pailiejpg(newtext);

        }


        #endregion


    }
}
