/*
 * Turns a fetched product page into lists of image URLs with matching save names, plus a saved
 * description page, for URLs whose host string the class recognises. samlldh is the entry point:
 * it picks an operation from a type string. nr is the main path. It rewrites image links, sets
 * pub.path_df through A0daohang, and gathers three image groups: A (variant pictures), B (display
 * pictures) and C (description pictures). It then publishes them into the shared pub.fie_ddr and
 * pub.fie_name arrays. Most other members create a fresh A0Fc on each call and forward to it, so
 * the class itself holds no state.
 */
namespace allanor
{
    using Newtonsoft.Json;
    using System;
    using System.CodeDom;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    internal class A905kaola_you163
    {
        /// <summary>
        /// Picks an operation by sttype. "nr" and "nr_check" both run nr and return its bool as
        /// "True" or "False". An sttype that matches no branch returns "".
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
        /// Puts a yen sign before the extracted "actualCurrentPrice" text. A result longer than 60
        /// characters is treated as a failed match, and the "price" pattern is tried instead.
        /// Example: an extracted "129.00" gives "¥129.00", which is 7 characters and is kept. If
        /// the fallback is also over 60 characters, "..." is returned.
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
        /// Callers swap "?" for "#" in URL lists (see B_zhanshi), and this turns them back before
        /// names are built.
        /// </summary>
        public string Save_filename(string ailibaba_html,string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.Save_filename(ailibaba_html,Zdy_title);

        }
        #region//work
        public void swte(string shtml, string name)
        {

            A0Fc bs = new A0Fc();
            bs.swte(shtml, name);

        }
        /// <summary>
        /// Builds the image and name lists for one product page and stores them in pub.fie_ddr and
        /// pub.fie_name. It returns false when no "http" survives in the final URL list, or when
        /// splitting or writing throws.
        /// </summary>
        public bool nr(string shtml, string url)
        {

            A0Fc fcfunstr = new A0Fc();



            shtml = shtml.Replace("<img class=\"icon\" src=\"http://", "<p class=\"");


            // Protects extension-bearing "?imageView" links with a {st} marker. A bare
            // "?imageView" with no extension then becomes ".jpg{new}", and the {st} links are
            // restored. Example: "a.png?imageView" comes back unchanged, while "a?imageView"
            // becomes "a.jpg{new}".
            shtml = shtml.Replace(".jpg?imageView", ".jpg{st}");
            shtml = shtml.Replace(".png?imageView", ".png{st}");
            shtml = shtml.Replace("?imageView", ".jpg{new}");


            shtml = shtml.Replace(".jpg{st}", ".jpg?imageView");
            shtml = shtml.Replace(".png{st}", ".png?imageView");

            bool results = true;
            // These shared fields are cleared first, so a failed run cannot leave the previous
            // page's lists behind.
            pub.fie_ddr = null;
            pub.fie_name = null;


            A0daohang aldh = new A0daohang();
            string _http_title = aldh.http_title(shtml, url + "&lk={ml}");
            string _link = url + "&lk={ml}";
            // When the URL does not already carry the "&ttii={ti}" marker, the page title is
            // placed after it and "&end=0" closes it. Example: url "u" with title "T" gives
            // "u?&lk={ml}&ttii={ti}T&end=0". pub.path_df must be set here, before the file writes
            // further down.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                _link = url + "?&lk={ml}&ttii={ti}" + _http_title + "&end=0";
            }
            pub.path_df = aldh.load_path(loadfile.tulaodiset("0", "", ""), _link);





      
            string jpg_title_ming = A_zhutu(shtml, url);
            // The {new} marker is reshaped differently for the name list and the URL list. For the
            // URL list it becomes "?imageView" again, so the download link keeps its query.
            string save_title = Save_filename(jpg_title_ming.Replace(".jpg{new}", ".jpg?\"{new}"), "A" + usr.half_filename("产品")); ;

            string save_jpg = JPG_Save_filename(jpg_title_ming).Replace(".jpg{new}", "?imageView");


            string B_zhys = B_zhanshi(shtml, url);
            string save_B_zhan = jpg_to_url(B_zhys, url);
            string save_title_B = Save_filename(save_B_zhan.Replace("{new}", "?"), "B" + usr.half_filename("展示"));





            string shuchu;  
            // The same end-marker call is applied twice in a row, each time to the previous
            // result.
            shuchu = tiqu(shtml, "_kaolaProductData{tld}kaolaSystemTime", "\"eTag\":{tld}\"nicknameKaola\":");
            shuchu = tiqu(shuchu, "", "  请您在购买前务必认真、详细阅读并完全理解本告知书的全部内容");
            shuchu = tiqu(shuchu, "", "  请您在购买前务必认真、详细阅读并完全理解本告知书的全部内容");

            // For URLs containing the "you.163" marker, the whole page replaces the text extracted
            // above. If the "detailHtml" key is missing, the text is emptied. Otherwise the text
            // is cut at the first "\"},\"" or "\",\"picUrl", which are first mapped to the {eee}
            // and {rrr} markers.
            if (url.IndexOf("you.163")>0)
            {
                shuchu = shtml;
                shuchu = shuchu.Replace("_src=\\\"http://yanxuan.nosdn", "class=\"usdx");
                if (shtml.IndexOf("\"itemDetail\":{\"detailHtml\":\"") < 0)
                    shuchu = "";
                shuchu = tiqu(shuchu, "\"itemDetail\":{\"detailHtml\":\"", "");
                shuchu = shuchu.Replace("\"},\"", "{eee}");
                shuchu = shuchu.Replace("\",\"picUrl", "{rrr}");
                shuchu = tiqu(shuchu, "", "{eee}");
                shuchu = tiqu(shuchu, "", "{rrr}");
            }

            shuchu = shuchu.Replace("_src=\\\"http://yanxuan", "class=\"usdx");
            shuchu = shuchu.Replace("data-original=\"https://yanxuan", "class=\"usdx");
            // Removes JSON string escaping so that the description reads as plain HTML.
            shuchu = shuchu.Replace("\\\"", "\"");
            shuchu = shuchu.Replace("&amp;", "&");
            shuchu = shuchu.Replace("\"><", ".jpg{new2}\"><");

            string new_html = shuchu;



            new_html = tiqu(new_html, "\"detail\":\"", "");
            new_html = new_html.Replace("<\\/p> ", "</p>");

            new_html = new_html.Replace("\n", System.Environment.NewLine);
            new_html = new_html.Replace("\\n", System.Environment.NewLine);
            new_html = fcfunstr.passjava_shendu(new_html);

            // Prefixes every inline style with "margin:0 auto;", which centres styled blocks in
            // the saved page.
            new_html = new_html.Replace("style=\"", "style=\"margin:0 auto;");

            string new_html2 = new_html;

            new_html2 = fcfunstr.tulaodiguocheng(new_html);

            new_html2 = pailiejpg(new_html2);

            string save_jpg_desc = jpg_to_url(shuchu, url);

            // The HTML, the description URL list and the name list are joined with "{t}"
            // separators into a single string. That string is then handed to tihuan and tihuanini.
            new_html = new_html + "{t}" + save_jpg_desc;
            new_html2 = new_html2 + "{t}" + save_jpg_desc;


            string save_title_desc = Save_filename(save_jpg_desc.Replace(".jpg{new2}", ".jpg?\"{new2}"), "C" + usr.half_filename("描述"));
            save_jpg_desc = save_jpg_desc.Replace(".jpg{new2}", "");


            new_html = new_html + "{t}" + save_title_desc;
            new_html2 = new_html2 + "{t}" + save_title_desc;

            // Each category switch clears the URL part and the name part together, so a disabled
            // group drops out of both lists.
            if (!usr.pic_bool("A"))
                save_jpg = save_title = "";

            if (!usr.pic_bool("B"))
                save_B_zhan = save_title_B = "";

            if (!usr.pic_bool("C"))
                save_jpg_desc = save_title_desc = "";

            // Both lists are joined in the same order: A, then B, then C.
            string XXXXTX = save_jpg + Environment.NewLine
                + save_B_zhan + Environment.NewLine
                + save_jpg_desc;

            string XXXNAME = save_title + Environment.NewLine
                + save_title_B + Environment.NewLine
                + save_title_desc;

            XXXXTX = Fuc.qu_tou_wei(XXXXTX, Environment.NewLine);

            // Any ".jpg{new}" still in the URL list is turned into "#".
            XXXXTX = XXXXTX.Replace(".jpg{new}", "#");

            XXXNAME = Fuc.qu_tou_wei(XXXNAME, Environment.NewLine);



            try
            {

                pub.fie_ddr = Regex.Split(XXXXTX, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(XXXNAME, Environment.NewLine, RegexOptions.IgnoreCase);
                // The description files are written only when group C is enabled and its URL list
                // is over 20 characters long. Both files go to the folder in pub.path_df.
                if (usr.pic_bool("C") & (save_jpg_desc.Length > 20))
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(new_html, pub.path_df).Replace(".jpg{new2}", ""), Encoding.GetEncoding("utf-8"));
                    File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", fcfunstr.tihuanini(new_html2).Replace(".jpg{new2}", "")??"", Encoding.GetEncoding("utf-8"));
                       

                }
                // An empty split result counts as failure.
                if (pub.fie_ddr.Length < 1)
                    results = false;
                else
                    results = true;
            }
            catch
            {
                results = false;
            }
            // The "(1" prefix makes a match index of 2 or more whenever "http" is present. Only an
            // absent "http" gives -1, which is below 1. Example: an empty list gives "(1", so the
            // method returns false.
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
        /// Builds the display-image HTML (group B). For "you.163" URLs it takes the "primaryPicUrl"
        /// section, or the "listPicUrl" section only when the first is empty. It adds the "picUrl1"
        /// section, with three &lt;br&gt; tags between the two. Other URLs get a block cut between
        /// page markers.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            A0Fc bs = new A0Fc();
            shtml = bs.passjava(shtml);
            string new_html = "";
            if (url.IndexOf("you.163") > 0)
            {
                string A = ""; string B = "";


                if (shtml.IndexOf(",\"primaryPicUrl\":") > 0)
                {
                    A = tiqu(shtml, ",\"primaryPicUrl\":", "");
                    A = tiqu(A, "", "\"primarySkuId\":");
                }
                if (shtml.IndexOf("listPicUrl") > 0 & A =="")
                {
                    A = tiqu(shtml, ",\"listPicUrl\":", "");
                    A = tiqu(A, "\"listPicUrl\"", "");
                    A = tiqu(A, "", "\"primaryPicUrl\":");
                }
                if (shtml.IndexOf("\"picUrl1\":") > 0)
                {
                    B = tiqu(shtml, "\"picUrl1\":", "");
                    B = tiqu(B, "", "\"simpleDesc\":\"");
                    B = tiqu(B, "", ",\"itemPoint\":\"");
                    B = tiqu(B, "", "\"seoDesc\":");
                    B = tiqu(B, "", "");
                }

                
                new_html = A + "<br>" + "<br>" + "<br>" + B;




            }
            else
            {

                new_html = tiqu(shtml, " class=\"mainWrap{tld}j-producthead", "");
                new_html = tiqu(new_html, "", "PInfo-standout{tld}orig-country");
            }


            // Every "?" becomes "#", and Save_filename reverses this for the name list.
            new_html = new_html.Replace("?", "#");
 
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
        /// Builds the variant image list (group A) as lines of the form "URL-part{ok123}value". It
        /// returns "" when no color key or sku block is found.
        /// </summary>
        string A_zhutu(string shtml, string url)
        {


            string new_html = "";

            if (url.IndexOf("you.163") > 0)
            {

                // The color key is mapped to the {ggg} marker. A match at index 0, or no match at
                // all, ends the method with "".
                shtml = shtml.Replace(",\"name\":\"颜色\",\"", "{ggg}");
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
                    // Only URL lines longer than 20 characters are used. For each one, the value
                    // text after that URL in the page is found and paired with the part of the
                    // line before "?". Example: URL part P and value V give the line "P{ok123}V".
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

            // The sku block marker must appear at index 1 or later, or the page is emptied and the
            // method returns "".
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
                        // Here the lookup uses only the part of the URL line before "?", and the
                        // value is taken from the "propertyValue" field.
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
        /// Normalises a product URL before A0Fc extracts its id. The "&amp;t=" suffix is always
        /// added. The &amp; binds tighter than ||, so either host-and-path pair qualifies.
        /// </summary>
        public string get_itemid(string url)
        {
            A0Fc bs = new A0Fc();
            url = url + "&t=";
            if (url.IndexOf("you.163.com/") >= 0 & url.IndexOf("detail")>=0 || url.IndexOf("kaola.com/") >= 0 & url.IndexOf("/product/") >= 0)
            {
                url = url + "{e}";
                // Every "?" becomes "&" before the rewrites that insert "?id=", so the inserted
                // "?" is the only one left. Example: ".../product/123.html" followed by "&t=" and
                // "{e}" becomes "...?id=123{e}&t={e}".
                url = url.Replace("?", "&");
                url = url.Replace("#cid=", "?id=");
                url = url.Replace("/c/", "?id=");
                url = url.Replace("?itemID=", "?id=");
                url = url.Replace("&itemID=", "?id=");
                url = url.Replace("/product/", "?id=");
                url = url.Replace("/dp/", "?id=");
                url = url.Replace(".html", "{e}");
            }
            return bs.chuli_get_itemid(url);
        }




        private string long150(string str)
        {

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.long150(str);
        }

        public string base_mulu(string path_df, string url)
        {

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.base_mulu_fh(path_df,  get_itemid(url), get_baselink(url));
        }

        /// <summary>
        /// Known hosts map to fixed labels, and any other URL falls through to A0Fc.get_base_else.
        /// </summary>
        public string get_baselink(string url)
        {

            if (url.IndexOf("kaola.com") >= 0)
                return "Kaola";
            if (url.IndexOf("you.163.com") >= 0)
                return "You163";

            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.get_base_else(url);
        }







        public string jpg_to_url(string newtext,  string uurl)
        {
            A0Fc afcfunstr = new A0Fc();
            return  afcfunstr.jpg_to_url(newtext, uurl);

        }

        public string pailiejpg(string newtext)
        {
            A0Fc afcfunstr = new A0Fc();
            return afcfunstr.pailiejpg(newtext);

        }
 

        #endregion


    }
}
