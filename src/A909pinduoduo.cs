/*
 * Pulls product data out of page text that has already been fetched from Pinduoduo or Yangkeduo
 * pages. samlldh picks one handler by its sttype string: title, price, item id, site label, page
 * fetch, video links, or nr. When a URL reaches a handler through samlldh, "_comments.html" has
 * been removed from it and it has been lower-cased. nr first sets pub.path_df. It then publishes
 * the link list in pub.fie_ddr and the save names in pub.fie_name. When description images are
 * enabled, it also writes miaoshu.html and an .ini file into that folder. Most of the string work
 * is handed to A0Fc, and this class supplies the page-specific markers.
 */
namespace allanor 
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;


    class A909pinduoduo
    {
        //调用接口1
        public string samlldh(string strHTML,string url,string sttype)
        {
            // Any sttype value that no branch matches falls through every test, and the method
            // returns the empty string.
            string wj123 = "";
            url = url.Replace("_comments.html", "");   //去尾巴
            url = url.ToLower(); //转化小写
            // nr and nr_check take the same path, and the bool result of nr comes back as the text
            // "True" or "False".
            if (sttype =="nr" | sttype=="nr_check")
            {
                wj123 = nr(strHTML, url).ToString();
            }
            else if (sttype == "shipin_link")
            {
                wj123 = shipin_link(strHTML, url);
            }
            else if (sttype == "http_title")
            {
                wj123 = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                wj123 = http_price(strHTML,url);
            }
            else if (sttype == "get_itemid")
            {
                wj123 = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                wj123 = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                wj123 = GetHttp(url);
            }
            return wj123;
        }

        public string GetHttp(string url)
        {

            // Passes the URL to pub.GetHttpWebRequest_aotu together with the encoding name utf-8.
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }






        public string http_title(string chtext)
        {
             // The goodsName field is tried first, running up to the "{miaoshu" marker and then
             // cut at the "\",\"{tld}" marker.
             string biaoti = tiqu(chtext, "\"goodsName\":\"", "{miaoshu");
            string h_title3 = "";
            A0Fc A1 = new A0Fc();
            biaoti = tiqu(biaoti, "", "\",\"{tld}");

            // The "{S}" prefix moves any match to index 3 or later, so a backslash at the very
            // start of biaoti still passes the > 0 test and selects the HTML span fallback.
            if ( ("{S}" + biaoti).IndexOf("\\")>0)
            {
                h_title3 = chtext;
                h_title3 = tiqu(h_title3,   " <div id=\"main\" class=\"container\">","");
                h_title3 = tiqu(h_title3, "", "7天退换</div></div><div class=\"g-h-service\"><div class=\"g-h-");
                h_title3 = tiqu(h_title3, "span class=\"enable-select\">", "");
                h_title3 = tiqu(h_title3, "", "</section>");
                h_title3 = tiqu(h_title3, "", "</span></span><span></span></span></span></div></div></section>");
                h_title3 = tiqu(h_title3, "<span class=\"g-n-goods-title\">", "");
                h_title3 = tiqu(h_title3, "", "</span>");
                h_title3 = tiqu(h_title3, ">","");

                // The span text replaces the JSON name only when the chain of cuts above leaves
                // something behind.
                if (h_title3.Length>0)
                {
                    biaoti = h_title3;
                }
            }


            // A name outside the range of 6 to 150 characters is replaced by the text between
            // <title> and </title>. For example, a 4-character name fails the minimum and falls
            // back to the page title.
            if (biaoti.Length > 150 | biaoti.Length < 6)
            {
                biaoti = A1.tiqu(chtext, "", "</title>");
                biaoti = A1.tiqu(biaoti, "<title>","");
            }

            // A title still longer than 150 characters, even after the fallback, is shortened by
            // Fuc.long150.
            if (biaoti.Length > 150)
            {
                biaoti = Fuc.long150(biaoti);
            }

            return biaoti;
        }





        public string http_price(string chtext, string s_url)
        {

            string fulu_biaochuan = "¥";
            // The price is the groupPrice value with ¥ in front, so 9.90 becomes ¥9.90.
            string wj123 = tiqu(chtext, "\",\"groupPrice\":\"", "\"");
            string http_price = fulu_biaochuan + wj123;
            // If the combined string is over 60 characters, the "price" : field is used instead,
            // and no ¥ is added to it. If that is also over 60 characters, the result is "...".
            if (http_price.Length > 60) { http_price = tiqu(chtext, "\"price\" : \"", "\", "); } else { http_price = http_price + ""; }
            if (http_price.Length > 60) { http_price = "..."; }

            return http_price;
        }



        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc A1 = new A0Fc();
            return A1.JPG_Save_filename(ailibaba_html);

        }







        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // B_zhanshi writes ? as #, and this turns it back into ? before the save name is
            // built.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc A1 = new A0Fc();
            return A1.Save_filename(ailibaba_html, Zdy_title);


        }


        public void swte(string shtml, string name)
        {
            A0Fc A1 = new A0Fc();
            A1.swte(shtml, name);

        }




        private string shipin_link(string shtml, string url)
        {
            {
                string wj123 = "";
                A0Fc A1 = new A0Fc();
                // The search covers only the text between the x5-video-player-type attribute and
                // the next <script.
                wj123 = A1.tiqu(shtml, " x5-video-player-type=", "<script");
                // Every .f30.mp4 suffix is swapped for a {699f30}.mp4 marker here, and the swap is
                // reversed just before returning.
                wj123 = wj123.Replace(".f30.mp4", "{699f30}.mp4");
                if (wj123.IndexOf(".mp4") > 0)
                {
                   string wj600 = "";
                    // Adding ".mp4" to the end guarantees a final split piece, and the regex dot
                    // in the pattern matches any character. The loop stops two pieces before the
                    // end, which drops that added piece and the text after the last real link.
                    // With one link the split gives three pieces, and only piece 0 is checked.
                    string[] fenge = Regex.Split(wj123 + ".mp4", ".mp4", RegexOptions.IgnoreCase);
                    for (int i = 0; i < fenge.Length - 2; i++)
                    {
                       string wj1 = fenge[i];
                        int i600 = 0;
                        if (wj1.IndexOf("https://") > 0)
                        {
                           string[] ff444 = Regex.Split(wj1, "https://", RegexOptions.IgnoreCase);
                            wj1 = "https://" + ff444[ff444.Length - 1];
                            i600++;
                        }
                        if (wj1.IndexOf("http://") > 0)
                        {
                           string[] ff444 = Regex.Split(wj1, "http://", RegexOptions.IgnoreCase);
                            wj1 = "http://" + ff444[ff444.Length - 1];
                            i600++;
                        }


                        // A candidate shorter than 14 characters, or one with a quote after index
                        // 0, is discarded.
                        if (wj1.Length < 14)
                        {
                            i600 = 0;
                        }

                        if (wj1.IndexOf("\"") > 0)
                        {
                            i600 = 0;
                        }
                        if (i600 < 1)
                        {
                            wj1 = "";
                        }
                        else
                        {

                            // The first link that is kept starts the list. Each later link is
                            // appended after a Fuc.l separator.
                            if (wj600.Length < 4)
                            {
                                wj600 = wj1 + ".mp4";
                            }
                            else
                            {

                                wj600 = wj600 + Fuc.l + wj1 + ".mp4";
                            }
                        }

                    }

                    wj123 = wj600;


                }
                else
                {
                    wj123 = "";
                }

                // The marker is turned back into .f30.mp4, so the returned links keep their real
                // suffix.
                wj123 = wj123.Replace("{699f30}.mp4", ".f30.mp4");
                return wj123;
            }
        }

        



        public bool nr(string shtml,string url)
        {
            A0Fc A7 = new A0Fc();
            shtml = shtml.Replace("<img class=\"icon\" src=\"http://", "<p class=\"");
            // JSON-escaped slashes become plain / before anything is extracted.
            shtml = shtml.Replace("\\u002F", "/");
            // The ?imageView queries on .jpg and .png links are parked as {st} first. This lets
            // the rule below turn only the remaining ones into the .jpg{new} marker, so
            // "abc?imageView/2" becomes "abc.jpg{new}/2". The parked queries are then restored.
            shtml = shtml.Replace(".jpg?imageView", ".jpg{st}");
            shtml = shtml.Replace(".png?imageView", ".png{st}");
            shtml = shtml.Replace("?imageView", ".jpg{new}");
            shtml = shtml.Replace(".jpg{st}", ".jpg?imageView");
            shtml = shtml.Replace(".png{st}", ".png?imageView");





            bool Methodnanm = true;
            // Both lists are cleared first, so a run that fails before the split below does not
            // leave an earlier page's lists in place.
            pub.fie_ddr = null;
            pub.fie_name = null;
            //===================================================================
            //<!--前处理开始-->
            A0daohang A2 = new A0daohang();
            string h_title34 = A2.http_title(shtml,url + "&lk={ml}");
            string lujing2 = url + "&lk={ml}";
            // If the URL has no "&ttii={ti}" part yet, the title from A0daohang is added to the
            // path key with the {ml} and {ti} markers, followed by &end=0.
            if (url.IndexOf("&ttii={ti}") < 0) { lujing2 = url + "?&lk={ml}&ttii={ti}" + h_title34+ "&end=0"; }

            // pub.path_df has to be set here, because miaoshu.html and the .ini file are written
            // into it near the end.
            pub.path_df = A2.load_path(loadfile.tulaodiset("0", "", ""), lujing2);


            //<!--前处理结束-->
            //================================================================
            string A_zhutu = "";
            string a_q_120 = Save_filename(A_zhutu.Replace(".jpg{new}", ".jpg?\"{new}"), "A" + usr.half_filename("产品"));
            string zhut_jpg_120 = JPG_Save_filename(A_zhutu).Replace(".jpg{new}", "?imageView");


            string A_zhanshi = "";
            // Gallery images: B_zhanshi returns text in which ? is written as #. Then each @
            // becomes a quote-space-quote separator before jpg_to_url pulls out the links.
            string B_zhanshi_pinjie_html = B_zhanshi(shtml,url);
            A_zhanshi = B_zhanshi_pinjie_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;
            B_zhanshi_pinjie_html = B_zhanshi_pinjie_html.Replace("@", "\" \"");
            A_zhanshi = B_zhanshi_pinjie_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;

            string zhanshi_url = jpg_to_url(B_zhanshi_pinjie_html, url);



             B_zhanshi_pinjie_html = B_zhanshi_pinjie_html.Replace("\",\"//", "\",\"http://");



            A_zhanshi = B_zhanshi_pinjie_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;
            // The {new} markers become ? before the gallery save names are derived, and these
            // names are labelled B.
            string zhanshi_path = Save_filename(zhanshi_url.Replace("{new}", "?"), "B" + usr.half_filename("展示"));

string lujing600 = shipin_link(shtml, url);
// The video links get their own save names, labelled B_0 with a Vedio suffix.
string a_q6001y = Save_filename(lujing600, "B_0" + usr.half_filename("展示")+"Vedio");
string loadgoodsDesc = "";

if (shtml.IndexOf("goodsDesc") > 0)
{
    // The goodsDesc text is URL-decoded as GB2312 and then cut before goodsType and before
    // localGroups. It is used only as a prefix of miaoshu.html.
    loadgoodsDesc = tiqu(shtml, ",\"goodsDesc\":\"", "\"groupTypes\":{tld}");
    loadgoodsDesc = System.Web.HttpUtility.UrlDecode(loadgoodsDesc, Encoding.GetEncoding("GB2312"));
    loadgoodsDesc = tiqu(loadgoodsDesc, "", "\",\"goodsType\":");
    loadgoodsDesc = tiqu(loadgoodsDesc, "", ",\"localGroups\":");
}


            // Description images come from the detailGallery field, up to the groupTypes marker.
            // The text is GB2312-decoded, @ becomes a quote pair, and links starting with // get
            // http: in front.
            string C_zhanshi_html = tiqu(shtml, "\"detailGallery\":", "\"groupTypes\":{tld}");

            A_zhanshi = " C_html" + C_zhanshi_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;
            C_zhanshi_html = System.Web.HttpUtility.UrlDecode(C_zhanshi_html, Encoding.GetEncoding("GB2312"));

            A_zhanshi = " C_html" + C_zhanshi_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;


            C_zhanshi_html = C_zhanshi_html.Replace("@", "\" \"");
            A_zhanshi = " C_html" + C_zhanshi_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;
            C_zhanshi_html = C_zhanshi_html.Replace("\"url\":\"//", "\"url\":\"http://");
            A_zhanshi = " C_html" + C_zhanshi_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;

            // For goods_id URLs, the text is also cut at the {eee} marker and then at the {rrr}
            // marker.
            if (url.IndexOf("goods_id") > 0)
            {
                C_zhanshi_html = tiqu(C_zhanshi_html, "", "{eee}");
                A_zhanshi = " C_html" + C_zhanshi_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;
                C_zhanshi_html = tiqu(C_zhanshi_html, "", "{rrr}");
                A_zhanshi = " C_html" + C_zhanshi_html + "<br>" + Fuc.l + Fuc.l + A_zhanshi;
            }



            // Escaped quotes and &amp; are unescaped before image tags are built.
            C_zhanshi_html = C_zhanshi_html.Replace("\\\"", "\"");
            C_zhanshi_html = C_zhanshi_html.Replace("&amp;", "&");
            // Each "><" boundary gets a .jpg{new2} marker. For save names the marker becomes
            // ?"{new2}, and it is removed from the link list and from both written files.
            C_zhanshi_html = C_zhanshi_html.Replace("\"><", ".jpg{new2}\"><");







            string C_zhanshi_html_copy = C_zhanshi_html;




            // The copy is rewritten into HTML. Each url entry after the first becomes a closing
            // quote, <p>, a newline and <img src=. The first entry becomes just <img src=, and the
            // added "> closes the last tag. Doubled scheme prefixes are collapsed and commas
            // become spaces.
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("},{\"url\":\"", "\"><p>" + Environment.NewLine + "<img src=\"");
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("{\"url\":\"", "<img src=\"");
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("httphttp", "http");
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("httpshttps", "https");
            C_zhanshi_html_copy = C_zhanshi_html_copy + "\">";
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace(",", " ");
            string C_zhanshi_html_copy2 = C_zhanshi_html_copy;
            // A second copy goes through A0Fc's tulaodiguocheng and then pailiejpg, and it becomes
            // the .ini content.
            C_zhanshi_html_copy2 = A7.tulaodiguocheng(C_zhanshi_html_copy);
            C_zhanshi_html_copy2 = pailiejpg(C_zhanshi_html_copy2);


            string zhanshi_url2 = jpg_to_url(C_zhanshi_html, url);
            A_zhanshi = " C_jpg" + zhanshi_url2 + "<br>" + Fuc.l + Fuc.l + A_zhanshi;
            // Both copies are given the link list and then the save names, each after a {t}
            // separator, so they read html{t}links{t}names.
            C_zhanshi_html_copy = C_zhanshi_html_copy + "{t}" + zhanshi_url2;
            C_zhanshi_html_copy2 = C_zhanshi_html_copy2 + "{t}" + zhanshi_url2;
            string C_zhanshi_path = Save_filename(zhanshi_url2.Replace(".jpg{new2}", ".jpg?\"{new2}"), "C" + usr.half_filename("描述"));
            zhanshi_url2 = zhanshi_url2.Replace(".jpg{new2}", "");

            C_zhanshi_html_copy = C_zhanshi_html_copy + "{t}" + C_zhanshi_path;
            C_zhanshi_html_copy2 = C_zhanshi_html_copy2 + "{t}" + C_zhanshi_path;







            // A category switched off in the user settings drops its link list and its save names.
            if (!usr.pic_bool("A")) { zhut_jpg_120 = ""; a_q_120 = ""; }
            if (!usr.pic_bool("B")) { zhanshi_url = ""; zhanshi_path = ""; }
            if (!usr.pic_bool("C")) { zhanshi_url2 = ""; C_zhanshi_path = ""; }


            // The links and the save names are built in the same category order: main image,
            // video, gallery, description.
            string re_bofang = zhut_jpg_120 + Environment.NewLine + lujing600 + Environment.NewLine + zhanshi_url + Environment.NewLine + zhanshi_url2 + Environment.NewLine;
            string re_xial = a_q_120 + Environment.NewLine + a_q6001y + Environment.NewLine + zhanshi_path + Environment.NewLine + C_zhanshi_path + Environment.NewLine;
            // Any save name written with .SS2 gets .jpg instead.
            re_xial = re_xial.Replace(".SS2",".jpg");


            re_bofang = Fuc.qu_tou_wei(re_bofang, Environment.NewLine); //去多空行 
            re_xial = Fuc.qu_tou_wei(re_xial, Environment.NewLine); //去多空行 

            re_bofang = Fuc.qu_tou_wei(re_bofang, Environment.NewLine); //去多空行 
            // Every .jpg{new} marker left in the link list becomes #.
            re_bofang = re_bofang.Replace(".jpg{new}", "#");
            re_xial = Fuc.qu_tou_wei(re_xial, Environment.NewLine); //去多空行 



            try
            {



                pub.fie_ddr = Regex.Split(re_bofang, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(re_xial, Environment.NewLine, RegexOptions.IgnoreCase);






                // The files are written only when three things hold: the description category is
                // on, its link list is longer than 20 characters, and Fuc.FUC_yanshi_ing() returns
                // false.
                if (usr.pic_bool("C") & zhanshi_url2.Length > 20 & !Fuc.FUC_yanshi_ing())
                {

                    if (loadgoodsDesc.Length > 0)
                    {
                        // The decoded goodsDesc text goes in front of the description images,
                        // inside a div of width 790.
                        C_zhanshi_html_copy = "<div  width=\"790\">" + loadgoodsDesc + "</div>" + C_zhanshi_html_copy;
                    }

                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_zhanshi_html_copy, pub.path_df).Replace(".jpg{new2}", ""), System.Text.Encoding.GetEncoding("utf-8"));

                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", A7.tihuanini(C_zhanshi_html_copy2).Replace(".jpg{new2}", "")??"", System.Text.Encoding.GetEncoding("utf-8"));


                }



                // If the split or either file write throws, the catch returns false. Otherwise the
                // outcome depends on how many link entries were produced.
                if (pub.fie_ddr.Length < 1)
                {
                    Methodnanm = false;
                }
                else
                {
                    Methodnanm = true;
                }

            }

            catch
            {
                Methodnanm = false;

            }

            // The "(1" prefix makes a match at the start land on index 2. So this returns false
            // only when no http occurs in the link text, whatever the try block decided.
            if (("(1" + re_bofang).IndexOf("http") < 1)
            {
                return false;
            }

            return Methodnanm;

        }



        //替换
        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc A77 = new A0Fc();
            // The description HTML is passed to A0Fc.tihuan together with the output folder.
            return A77.tihuan(C_html_needwrite, path);




        }







        /// <summary>
        /// 截取展示页
        /// </summary>
        public string B_zhanshi(string shtml,string url)
        {
                    A0Fc A7 = new A0Fc();
            shtml = A7.passjava(shtml);


            string zhanshi = "";
            // Only URLs that contain goods_id after index 0 are handled. Any other URL gives an
            // empty string.
            if (url.IndexOf("goods_id") > 0)
            {
                string demodescription = "";
                string webeditor = "";
                if (shtml.IndexOf("topGallery") > 0)
                {
                    // The page is GB2312-decoded only when topGallery is present. The result is
                    // the text from topGallery up to the next "detailGal.
                    shtml = System.Web.HttpUtility.UrlDecode(shtml, Encoding.GetEncoding("GB2312"));
                    demodescription = tiqu(shtml, "topGallery", "");
                    demodescription = tiqu(demodescription, "", "\"detailGal"); 
                }
                zhanshi = demodescription + webeditor;
            }
            // ? is written as # in the result, and Save_filename turns it back.
            zhanshi = zhanshi.Replace("?", "#");
            return zhanshi;


        }
        public string tiqu(string shtml, string bfji, string btji)
        {

            A0Fc A1 = new A0Fc();
            return A1.tiqu(shtml, bfji, btji);



        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc A1 = new A0Fc();
            // The second and third arguments are URLs. They are reduced to an item id and a site
            // label before the call is delegated.
            return A1.tiqur(tow, get_itemid(lei), get_baselink(ge));



        }




        private string A_zhutu(string shtml, string url)
        {
            string pic_url = "";


            if (url.IndexOf("you.163") > 0)
            {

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
                pic_url = shtml;
                shtml = tiqu(shtml, "", "JSON_DATA ");
                pic_url = tiqu(shtml, "", "var {tld}收到商品之日起{tld}commentCount{tld}\"}],\"");
                string lujing12 = jpg_to_url(pic_url, url);

                if (lujing12.Length > 20)
                {
                    string add333 = "";
                    string pic_url3 = pic_url;
                    string[] fenge = Regex.Split(lujing12, Environment.NewLine, RegexOptions.IgnoreCase);
                    for (int i = 0; i < fenge.Length; i++)
                    {
                        if (fenge[i].Length > 20)
                        {
                            string add222 = "";
                            add222 = tiqu(pic_url3, fenge[i], "");
                            add222 = tiqu(add222, "", "\"},{ \"");
                            add222 = tiqu(add222, "\"value\":\"", "\"");

                            add333 = add333 + tiqu(fenge[i], "", "?") + "{ok123}" + add222 + Environment.NewLine;
                        }
                    }
                    pic_url = add333;
                }



                if (pic_url == "")
                {
                    return "";
                }
                return pic_url;
            }




            if (shtml == "")
            {
                return "";
            }



            if (shtml.IndexOf("j_skuwrap") < 1) { shtml = ""; }
            pic_url = shtml;
            pic_url = tiqu(shtml, "j_skuwrap{tld}skuWrap", "comboRecbox{tld}sideGrayBox");//侧面栏{tld}sideGrayBox

            string lujing = jpg_to_url(pic_url, url);
            if (lujing.Length > 20)
            {
                string add3 = "";
                string shtml_copy = tiqu(shtml, pic_url, "");//shtml copy
                string[] fenge = Regex.Split(lujing, Environment.NewLine, RegexOptions.IgnoreCase);
                for (int i = 0; i < fenge.Length; i++)
                {
                    if (fenge[i].Length > 20)
                    {

                        string add2 = "";
                        add2 = tiqu(shtml_copy, tiqu(fenge[i], "", "?"), "");
                        add2 = tiqu(add2, "", "\"propertyValueId\"");
                        add2 = tiqu(add2, "\"propertyValue\":\"", "");
                        add2 = tiqu(add2, "", "\", \"");
                        add2 = tiqu(add2, "", "\", \"");
                        add2 = tiqu(add2, "", "propertyValueIcon");
                        add2 = tiqu(add2, "", "\"");
                        add3 = add3 + tiqu(fenge[i], "", "?") + "{ok123}" + add2 + Environment.NewLine;
                    }
                }
                pic_url = add3;


            }



            if (pic_url == "")
            {
                return "";
            }
            return pic_url;



        }

        public string get_itemid(string url)
        {
            A0Fc A12 = new A0Fc();
            // A URL shorter than 12 characters gives the empty string straight away.
            if (url.Length < 12)
            { return ""; }
                url = url + "#&t=RRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRR";
                // Take a yangkeduo.com URL ending in goods.html?goods_id=123. After the padding
                // and {e} are added, ?goods_id= becomes ?id=, and then every ? becomes &. That
                // leaves goods.html&id=123#&t=RRR...{e} for chuli_get_itemid.
                if ((url.IndexOf("mobile.yangkeduo.com") >= 0 | url.IndexOf("pingduoduo.com") >= 0 | url.IndexOf("yangkeduo.com") >= 0 | url.IndexOf("mobile.pinduoduo.com") >= 0)
                    & (url.IndexOf("&goods_id=") >= 0 | url.IndexOf("?goods_id=") >= 0))
                {
                    url = url + "{e}";
                    url = url.Replace("?goods_id=", "?id=");
                    url = url.Replace("&goods_id=", "?id=");
                    url = url.Replace("?", "&");
                    url = url.Replace("#cid=", "?id=");
                    url = url.Replace("/c/", "?id=");
                }
                else
                {
                    // For other hosts, or URLs with no goods_id parameter, chuli_get_itemid
                    // receives an empty string.
                    url = "";
                }
            



            return A12.chuli_get_itemid(url);

        }





        private string long150(string str)
        {
            A0Fc A1 = new A0Fc();

            return A1.long150(str);

        }

        //获取目录2。
        public string base_mulu(string path_df, string url)
        {
            A0Fc A1 = new A0Fc();

            // The folder is combined with the item id and the site label, both derived from the
            // same URL.
            return A1.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));

        }

        public string get_baselink(string url)
        {


// Every path returns Pinduoduo, whichever host the URL contains.
if (url.IndexOf("yangkeduo.com")>=0)
            {
                return "Pinduoduo";
            }


if (url.IndexOf("pinduoduo.com") >= 0)
{
    return "Pinduoduo";
}

                return "Pinduoduo";

        }


        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc A1 = new A0Fc();
            // Link extraction is done by A0Fc, which is given the source URL along with the text.
            return  A1.jpg_to_url(newtext, uurl);





        }


        public string pailiejpg(string newtext)
        {
            A0Fc A1 = new A0Fc();
// The image ordering is done by A0Fc.pailiejpg.
return A1.pailiejpg(newtext);


        }
    }



}
