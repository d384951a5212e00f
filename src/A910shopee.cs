/*
 * Extracts product data from Shopee page text. It uses the same samlldh routing as the Pinduoduo
 * class, except that there is no video branch and the URL keeps its original case. nr marks image
 * links and builds the gallery and description link lists and save names into pub.fie_ddr and
 * pub.fie_name. When description images are enabled, it also writes miaoshu.html and an .ini file
 * under pub.path_df, which it sets first. get_itemid and get_baselink turn a product URL into an
 * id and a regional site label, and base_mulu and tiqur combine the two.
 */
namespace allanor
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;


    class A910shopee
    {
        //调用接口1
        public string samlldh(string strHTML, string url, string sttype)
        {
            string wj123 = "";
            if (url.Length != 10000)
            {
                return "";
            }
            // Only "_comments.html" is trimmed. There is no lower-casing, so the host tests in
            // get_baselink are case-sensitive.
            url = url.Replace("_comments.html", "");
            if (sttype == "nr" | sttype == "nr_check")
            {
                // nr and nr_check share this branch, and the bool comes back as "True" or "False".
                wj123 = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                wj123 = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                wj123 = http_price(strHTML, url);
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

            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }






        public string http_title(string chtext)
        {
            // This is the goodsName text cut at the next quote-comma marker. Unlike the Pinduoduo
            // version, there is no length check and no <title> fallback.
            string biaoti = tiqu(chtext, "\"goodsName\":\"", "{miaoshu");
            biaoti = tiqu(biaoti, "", "\",\"{tld}");
            return biaoti;
        }






        public string http_price(string chtext, string s_url)
        {

            string fulu_biaochuan = "¥";
            // Same rule as before: ¥ goes in front of the groupPrice value. Over 60 characters,
            // the "price" : field is used without ¥, and if that is still too long the result is
            // "...".
            string wj123 = tiqu(chtext, "\",\"groupPrice\":\"", "\"");
            string http_price = fulu_biaochuan + wj123;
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
            // # is turned back into ?, reversing the substitution made in B_zhanshi, before the
            // save name is built.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc A1 = new A0Fc();
            return A1.Save_filename(ailibaba_html, Zdy_title);


        }


        public void swte(string shtml, string name)
        {
            A0Fc A1 = new A0Fc();
            A1.swte(shtml, name);

        }



        /// <summary>
        /// shopee
        /// </summary>
        public bool nr(string shtml, string url)
        {
            A0Fc A7 = new A0Fc();
            shtml = shtml.Replace("<img class=\"icon\" src=\"http://", "<p class=\"");
            // The .jpg, .png and .gif extensions are removed from the whole page. Then the _tn
            // suffix becomes the .jpg{new} marker, so abc_tn" turns into abc.jpg{new}". Remaining
            // ?imageView queries get the same marker.
            shtml = shtml.Replace(".jpg", "");
            shtml = shtml.Replace(".png", "");
            shtml = shtml.Replace(".gif", "");
            shtml = shtml.Replace("_tn\"", ".jpg{new}\"");
            shtml = shtml.Replace("_tn", ".jpg{new}");
            shtml = shtml.Replace("?imageView", ".jpg{new}");
            shtml = shtml.Replace(".jpg{st}", ".jpg?imageView");
            shtml = shtml.Replace(".png{st}", ".png?imageView");





            bool Methodnanm = true;
            // Both lists are cleared first, so a run that fails before the split does not leave an
            // earlier page's lists behind.
            pub.fie_ddr = null;
            pub.fie_name = null;
            //===================================================================
            //<!--前处理开始-->
            A0daohang A2 = new A0daohang();
            string h_title34 = A2.http_title(shtml,url + "&lk={ml}");
            string lujing2 = url + "&lk={ml}";
            // If the URL has no "&ttii={ti}" part yet, the title from A0daohang is added to the
            // path key, followed by &end=0.
            if (url.IndexOf("&ttii={ti}") < 0) { lujing2 = url + "?&lk={ml}&ttii={ti}" + h_title34 + "&end=0"; }

            // This must run before the file writes below, because both files go into pub.path_df.
            pub.path_df = A2.load_path(loadfile.tulaodiset("0", "", ""), lujing2);


            //<!--前处理结束-->
            //================================================================
            string A_zhutu = "";
            string a_q_120 = Save_filename(A_zhutu.Replace(".jpg{new}", ".jpg?\"{new}"), "A" + usr.half_filename("产品"));
            string zhut_jpg_120 = JPG_Save_filename(A_zhutu).Replace(".jpg{new}", "?imageView");



            string B_zhanshi_pinjie_html = B_zhanshi(shtml, url);
            // Each @ becomes a quote-space-quote separator before jpg_to_url extracts the gallery
            // links. The {new} markers then become ? for the save names, which are labelled B.
            B_zhanshi_pinjie_html = B_zhanshi_pinjie_html.Replace("@", "\" \"");

            string zhanshi_url = jpg_to_url(B_zhanshi_pinjie_html, url);




            string zhanshi_path = Save_filename(zhanshi_url.Replace("{new}", "?"), "B" + usr.half_filename("展示"));

            string C_zhanshi_html = "";
            C_zhanshi_html = C_zhanshi_html.Replace("@", "\" \"");
            if (url.IndexOf("goods_id") > 0)
            {
                C_zhanshi_html = tiqu(C_zhanshi_html, "[", "],\"");
                C_zhanshi_html = tiqu(C_zhanshi_html, "", "{eee}");
                C_zhanshi_html = tiqu(C_zhanshi_html, "", "{rrr}");
            }



            C_zhanshi_html = C_zhanshi_html.Replace("\\\"", "\"");
            C_zhanshi_html = C_zhanshi_html.Replace("&amp;", "&");
            // Each "><" boundary gets a .jpg{new2} marker. For save names it becomes ?"{new2}, and
            // it is removed from the link list and from the written files.
            C_zhanshi_html = C_zhanshi_html.Replace("\"><", ".jpg{new2}\"><");







            string C_zhanshi_html_copy = C_zhanshi_html;




            // The url entries are rewritten as <img src= tags, with <p> and a newline between
            // entries. Doubled schemes are collapsed, a closing "> is added, and commas become
            // spaces.
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("},{\"url\":\"", "\"><p>" + Environment.NewLine + "<img src=\"");
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("{\"url\":\"", "<img src=\"");
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("httphttp", "http");
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace("httpshttps", "https");
            C_zhanshi_html_copy = C_zhanshi_html_copy + "\">";
            C_zhanshi_html_copy = C_zhanshi_html_copy.Replace(",", " ");
            string C_zhanshi_html_copy2 = C_zhanshi_html_copy;
            // A second copy goes through tulaodiguocheng and pailiejpg to become the .ini content.
            C_zhanshi_html_copy2 = A7.tulaodiguocheng(C_zhanshi_html_copy);
            C_zhanshi_html_copy2 = pailiejpg(C_zhanshi_html_copy2);


            string zhanshi_url2 = jpg_to_url(C_zhanshi_html, url);
            // Each copy ends up as html{t}links{t}names.
            C_zhanshi_html_copy = C_zhanshi_html_copy + "{t}" + zhanshi_url2;
            C_zhanshi_html_copy2 = C_zhanshi_html_copy2 + "{t}" + zhanshi_url2;
            string C_zhanshi_path = Save_filename(zhanshi_url2.Replace(".jpg{new2}", ".jpg?\"{new2}"), "C" + usr.half_filename("描述"));
            zhanshi_url2 = zhanshi_url2.Replace(".jpg{new2}", "");

            C_zhanshi_html_copy = C_zhanshi_html_copy + "{t}" + C_zhanshi_path;
            C_zhanshi_html_copy2 = C_zhanshi_html_copy2 + "{t}" + C_zhanshi_path;







            // A category that is switched off in the user settings loses both its link list and
            // its save names.
            if (!usr.pic_bool("A")) { zhut_jpg_120 = ""; a_q_120 = ""; }
            if (!usr.pic_bool("B")) { zhanshi_url = ""; zhanshi_path = ""; }
            if (!usr.pic_bool("C")) { zhanshi_url2 = ""; C_zhanshi_path = ""; }


            // Links and names follow the same category order, main image then gallery then
            // description. There is no video entry and no trailing newline.
            string re_bofang = zhut_jpg_120 + Environment.NewLine + zhanshi_url + Environment.NewLine + zhanshi_url2;
            string re_xial = a_q_120 + Environment.NewLine + zhanshi_path + Environment.NewLine + C_zhanshi_path;




            re_bofang = Fuc.qu_tou_wei(re_bofang, Environment.NewLine); //去多空行 

            // Every .jpg{new} marker in the link list becomes #.
            re_bofang = re_bofang.Replace(".jpg{new}", "#");

            re_xial = Fuc.qu_tou_wei(re_xial, Environment.NewLine); //去多空行 



            try
            {



                pub.fie_ddr = Regex.Split(re_bofang, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(re_xial, Environment.NewLine, RegexOptions.IgnoreCase);






                // The files are written when the description category is on and its link list is
                // longer than 20 characters. Unlike the Pinduoduo version, there is no
                // Fuc.FUC_yanshi_ing check.
                if (usr.pic_bool("C") & zhanshi_url2.Length > 20)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_zhanshi_html_copy, pub.path_df).Replace(".jpg{new2}", ""), System.Text.Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", A7.tihuanini(C_zhanshi_html_copy2).Replace(".jpg{new2}", "")??"", System.Text.Encoding.GetEncoding("utf-8"));


                }

                // If the split or a file write throws, the catch returns false.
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

            // The "(1" prefix puts a match at the start at index 2, so false is returned only when
            // no link text contains http.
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
            return A77.tihuan(C_html_needwrite, path);




        }







        /// <summary>
        /// 截取展示页
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            A0Fc A7 = new A0Fc();
            shtml = A7.passjava(shtml);


            string zhanshi = "";
            // The text after <body> is taken only when both the URL and the page (after passjava)
            // contain <body> past index 0. Otherwise the result is empty.
            if (url.IndexOf("<body>") > 0)
            {
                string demodescription = "";
                string webeditor = "";
                if (shtml.IndexOf("<body>") > 0)
                {
                    demodescription = tiqu(shtml, "<body>", "");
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
            // The second and third arguments are URLs, reduced to an item id and a site label
            // before the call is delegated.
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
            url = url + "&t=";
            // IndexOf of the empty string is 0 for any URL, so only the presence of -i. decides
            // this branch.
            if ((url.IndexOf("shopee.") >= 0 | url.IndexOf("") >= 0) & url.IndexOf("-i.") >= 0)
            {
                // Trace for name-i.12.34: the &t= and &{e} suffixes are added, and -i. becomes
                // ?id=. Then every dot becomes _, which gives name?id=12_34&t=&{e}. The ?-to-&
                // step runs before ?id= is inserted, so that ? survives.
                url = url + "&{e}";
                url = url.Replace("?", "&");
                url = url.Replace("-i.", "?id=");
                url = url.Replace("/c/", "?id=");
                url = url.Replace(".", "_");
                url = url.Replace("?goods_id=", "?id=");
                url = url.Replace("&goods_id=", "?id=");
            }

            // A URL without -i. reaches chuli_get_itemid with only &t= appended.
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

            // The folder is combined with the item id and the site label, both taken from the same
            // URL.
            return A1.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));

        }

        public string get_baselink(string url)
        {
            // The specific regional hosts are tested before the generic shopee match, which would
            // otherwise catch them as well.
            if (url.IndexOf("shopee.com.my") >= 0)
            {
                return "Shopee-my";
            }

            if (url.IndexOf("shopee.tw") >= 0)
            {
                return "Shopee-tw";
            }

            if (url.IndexOf("shopee.sg") >= 0)
            {
                return "Shopee-sg";
            }


            A0Fc A12 = new A0Fc();
            if (url.IndexOf("shopee") >= 0)
            {
                // Any other shopee URL is split on shopee, ignoring case. The label joins the text
                // before the first occurrence with tiqu's extract of the piece after it.
                string[] ff444 = Regex.Split(url, "shopee", RegexOptions.IgnoreCase);
                string ee444 = A12.tiqu(ff444[1], "", "/{tld}&{tld}?");
                return ff444[0] + ee444;

            }



            // URLs that do not contain shopee get their label from A0Fc.get_base_else.
            return A12.get_base_else(url);
        }


        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc A1 = new A0Fc();
            return A1.jpg_to_url(newtext, uurl);





        }


        public string pailiejpg(string newtext)
        {
            A0Fc A1 = new A0Fc();
            return A1.pailiejpg(newtext);


        }





    }



}
