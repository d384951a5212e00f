/*
 * Turns one product page of a second shop site into lists of image addresses to download, plus a
 * saved description page. samlldh picks a task from sttype. nr reads the page's inline product
 * script: it pairs each colour value with a SKU id and drops repeated colours. For each SKU it
 * builds a main image address and a gallery list, both tagged with the colour. It then adds
 * description images and fills pub.fie_ddr and pub.fie_name with matching lists of addresses and
 * save names. The class has no fields: helpers make a new A0Fc, and results are shared only
 * through pub.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace allanor
{
    class A928_Haier
    {
        public string samlldh(string strHTML, string url, string sttype)
        {

            // The case change happens before the dispatch, so every task sees the same form of the
            // address. It only affects "Item.aspx" spelled exactly so.
            url = url.Replace("Item.aspx", "item.aspx");

            string temp = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                temp = this.nr(strHTML, url, sttype).ToString();
            }
            else
            if (sttype == "http_title")
            {
                string shtml = strHTML;
                shtml = (shtml + "#39;").Replace("#39;", "");
                temp = this.http_title(shtml);
            }
            else if (sttype == "http_price")
            {
                temp = this.http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                temp = this.get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                temp = this.get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                temp = this.GetHttp(url);
            }

            return temp;
        }
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>
        /// Keeps the text before "{miaoshu_html}", then takes the &lt;title&gt; element from it.
        /// </summary>
        public string http_title(string chtext)
        {
            string ret_str = "";
            string newtext = this.tiqu(chtext, "", "{miaoshu_html}");

            ret_str = this.tiqu(newtext, "<title>{tld}", "</title>{tld}");

            return ret_str;
        }
        /// <summary>
        /// First reads the value after "actualCurrentPrice" up to the next ",\"". A result over 60
        /// characters is treated as a failed cut, so the "price" field is tried. Anything still
        /// over 60 characters becomes "...".
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string rmb111 = "¥";


            string temp111 = this.tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string ret2 = (rmb111 + temp111);
            if (ret2.Length > 60)
            {
                ret2 = this.tiqu(chtext, @"""price"" : """, @""", ");

            }
            else
            {
                ret2 = ret2 ?? "";
            }
            if (ret2.Length > 60)
            {
                ret2 = "...";
            }
            return ret2;
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc pu = new A0Fc();
            return pu.JPG_Save_filename(ailibaba_html);
        }

        /// <summary>
        /// Each '#' becomes '?' before A0Fc.Save_filename builds the names.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc pu = new A0Fc();
            return pu.Save_filename(ailibaba_html, Zdy_title);
        }
        public void swte(string shtml, string name)
        {

            A0Fc pu = new A0Fc();
            pu.swte(shtml, name);
        }

        /// <summary>
        /// Returns false when the address list holds no "http" or when splitting or writing throws.
        /// Otherwise pub.fie_ddr and pub.fie_name hold three groups in the same order: main images,
        /// gallery images, description images.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc VB = new A0Fc();


            bool tempbool = true;
            pub.fie_ddr = null;
            pub.fie_name = null;


            A0daohang aa = new A0daohang();//导航
            string title_name_fff1 = aa.http_title(shtml, (url + "&lk={ml}"));//获取 rit路径
            //===========================调用daohang类
            string aa_url = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                aa_url = url + "?&lk={ml}&ttii={ti}" + title_name_fff1 + "&end=0";
            }
            pub.path_df = aa.load_path(loadfile.tulaodiset("0","",""), aa_url);//如果没有行会路径，则新建，并返回路径
            string allchtext = shtml;

            string allchtext_again = shtml;

            string ddddd = "";


            // ddddd is the product script block that starts at the location.hash line. It is cut
            // at the setType("normal") call and then at the closing script tag before the QR-code
            // comment.
            ddddd = tiqu(allchtext,
                "var hash = location.hash",
                @"ec.product.setType(""normal"")");
            ddddd = tiqu(ddddd,
               "",
                @"</script><!--二维码JS-->");

            string readhtml = ddddd;
            // Empty photoName entries are removed so that they are not read as images.
            readhtml = readhtml.Replace(@"photoName : """",", "");

            string cccccstring = "";
            string rrrrrstring = "";
            // Reads at most 24 colour attributes. Each round takes the first one left in readhtml.
            for (int i23 = 0; i23 < 24; i23++)
            {
                string rgb = "";
                string name = "";
                if (readhtml.IndexOf(@"""颜色"", """) <= 0)//不符合配置正则
                { break; }
                rgb = tiqu(readhtml, @"""颜色"", """, "");
                rgb = tiqu(rgb, @"""颜色"", """, "");
                rgb = tiqu(rgb, "", @""");");
                string rgb999 = @"""颜色"", """ + rgb + @""");";
                name = tiqu(readhtml, "", @"""颜色"", """);
                name = tiqu(name, @"ec.product.addSkuAttr(""", "");
                // name is the SKU id passed to the addSkuAttr call just before this colour
                // attribute.
                name = long150(tiqu(name, @"ec.product.addSkuAttr(""", @""" , """));

                // The handled attribute is replaced by ")", so the next round finds the following
                // one.
                readhtml = readhtml.Replace(rgb999, ")");


                rgb = tiqu(rgb, @", """, @"");
                //配置好推出排序，规避重复参数，
                if (("RRRRRRRRR," + cccccstring + ",").IndexOf("," + rgb + ",") < 2)
                {
                    cccccstring = cccccstring + "," + long150(rgb);
                    rrrrrstring = rrrrrstring + "," + name;
                }
            }

            // Both strings start with a comma, so index 0 of each array is empty. Colours and SKU
            // ids are paired by index.
            string[] strlllsss = Regex.Split(rrrrrstring, ",", RegexOptions.IgnoreCase);
            string[] strlllccc = Regex.Split(cccccstring, ",", RegexOptions.IgnoreCase);
            string zong = "";
            string mulu12 = "";
            for (int i = 0; i < strlllsss.Length; i++)
            {
                // readhtml is rebuilt from ddddd here because the colour loop above used up its
                // copy.
                readhtml = ddddd.Replace(@"photoName : """",", "");

                // Ids of 4 characters or fewer are skipped, and this includes the empty first
                // element.
                if (strlllsss[i].Length > 4)
                {
                    // str is this SKU's section, running from its setSku call to the next setSku
                    // call.
                    string str = tiqu(readhtml, @"ec.product.setSku(""" + strlllsss[i] + @"""", @"ec.product.setSku(""");
                    string hy2 = str;

                    string mikjp = tiqu(str, @""",photoName : """, "");
                    mikjp = tiqu(mikjp, "", @" _prolongLst.push");
                    mikjp = tiqu(mikjp, "", @"photoPath : ""/");


                    mikjp = tiqu(mikjp, @"photoName : """, @"");
                    mikjp = tiqu(mikjp, "", @"""");

                    string favicon886 = tiqu(str, @""", photoPath: """, "");
                    favicon886 = tiqu(favicon886, @"photoPath : ""/", "");


                    favicon886 = tiqu(favicon886, "", @""", imgName :");


                    favicon886 = tiqu(favicon886, "", @"""});");

                    string ali985 = "";


                    // ec.mediaPath is used only when it is 11 to 149 characters long. Otherwise
                    // the fixed image base is used.
                    var ali123 = tiqu(allchtext, @"ec.mediaPath = """, @"""");
                    if (!(ali123.Length < 150 && ali123.Length > 10))
                    { ali123 = @"https://res.vmallres.com/pimages/"; }
                    ali985 = ali123 + favicon886 + "800_800_" + mikjp;


                    // Each main image line is base + photo path + "800_800_" + photo name,
                    // followed by "?{ok123}", the colour and "{ok123}.jpg".
                    zong = zong + ali985 + "?{ok123}" + long150(strlllccc[i]) + "{ok123}.jpg" + Environment.NewLine;

                    // bbb is read from hy2 before the rewrites below change the text it is taken
                    // from.
                    string bbb = ali123 + tiqu(hy2, @"path:""/", @"""})");

                    // The push({name:" and path:" pieces are rewritten into full base + "800_800_"
                    // addresses, so that jpg_to_url can find them as images.
                    hy2 = hy2.Replace(@"""});_groupPhotoList.push({name:""", @"800_800_");
                    hy2 = hy2.Replace(@", path:""/", ali123);
                    hy2 = hy2.Replace(@", path:""/", ali123);
                    hy2 = hy2.Replace(@"push({name:""", bbb + "800_800_");


                    string qqq = jpg_to_url(hy2, url);
                    qqq = Fuc.qu_tou_wei(qqq, Environment.NewLine) + Environment.NewLine;
                    if (qqq.Length > 10)
                    {
                        // Each gallery line gets "?{mulu123}", the colour and "{fenge}". Lists of
                        // 10 characters or fewer are left as they are.
                        qqq = qqq.Replace(Environment.NewLine, "?{mulu123}" + long150(strlllccc[i]) + "{fenge}" + Environment.NewLine);
                    }

                    mulu12 += qqq;
                }


            }





            // Main image names get the "A" prefix and gallery names get the "B" prefix.
            string _zhutu_URL =
                    Save_filename(zong, "A" + usr.half_filename("产品") + "_");//获得采集的保存文件名

            string _zhanshi_URL = "";






            mulu12 = Fuc.qu_tou_wei(mulu12, Environment.NewLine);
            _zhanshi_URL = Save_filename(mulu12, "B" + usr.half_filename("展示") + "_");


            _zhanshi_URL = Fuc.qu_tou_wei(_zhanshi_URL, Environment.NewLine);


            string miaoshu_URL = "";



            miaoshu_URL = allchtext_again;


            miaoshu_URL =
                miaoshu_html(miaoshu_URL, url, sttype);




            string miaoshu_URL_FILENAME_URL_new = jpg_to_url(miaoshu_URL, url);//获得的新jpg





            miaoshu_URL = tiqu(miaoshu_URL, "", "{mainhtml}");




            miaoshu_URL = VB.passjava_shendu(miaoshu_URL);//反跳屏蔽


            string miaoshu_html_WRITEALL = miaoshu_URL;

            miaoshu_html_WRITEALL =
                miaoshu_html_WRITEALL.Replace("\n", Environment.NewLine);
            miaoshu_html_WRITEALL =
                miaoshu_html_WRITEALL.Replace(@"\n", Environment.NewLine);
            miaoshu_html_WRITEALL =
               VB.passjava_shendu(miaoshu_html_WRITEALL);
            miaoshu_html_WRITEALL =
              miaoshu_html_WRITEALL.Replace(@"style=""", @"style=""" + "margin:0 auto;");

            // Each "{jp}", "{pg}" or "{gf}" marker just before "{mulu123}" is turned back into
            // ".jpg?", ".png?" or ".gif?".
            miaoshu_URL_FILENAME_URL_new =
              miaoshu_URL_FILENAME_URL_new.Replace("{jp}{mulu123}", @".jpg?{mulu123}");

            miaoshu_URL_FILENAME_URL_new =
             miaoshu_URL_FILENAME_URL_new.Replace("{pg}{mulu123}", @".png?{mulu123}");

            miaoshu_URL_FILENAME_URL_new =
            miaoshu_URL_FILENAME_URL_new.Replace("{gf}{mulu123}", @".gif?{mulu123}");


            // miaoshu.html holds the html, then "{t}" and the address list, then "{t}" and the
            // save names.
            miaoshu_html_WRITEALL = miaoshu_html_WRITEALL + "{t}" + miaoshu_URL_FILENAME_URL_new;





            string fileb = "";
            string miaoshu_URL_FILENAME = Save_filename(miaoshu_URL_FILENAME_URL_new, "C" + usr.half_filename("描述") + fileb);//获得采集的保存文件名

            miaoshu_URL_FILENAME = miaoshu_URL_FILENAME.Replace("{new2}", "");





            miaoshu_html_WRITEALL = miaoshu_html_WRITEALL + "{t}" + miaoshu_URL_FILENAME;







            // A group turned off by usr.pic_bool is emptied in the address list only. Its names
            // stay in strfilename.
            if (!usr.pic_bool("A"))
            {
                zong = "";//#字母A
            }
            if (!usr.pic_bool("B"))
            {
                mulu12 = "";//#字母B
            }
            if (!usr.pic_bool("C"))
            {
                miaoshu_URL_FILENAME_URL_new = "";//#字母C
            }

            string ALLSTRING = zong + Environment.NewLine + mulu12 + Environment.NewLine + miaoshu_URL_FILENAME_URL_new;

            string strfilename = _zhutu_URL + Environment.NewLine + _zhanshi_URL + Environment.NewLine + miaoshu_URL_FILENAME;
            ALLSTRING = Fuc.qu_tou_wei(ALLSTRING, Environment.NewLine);
            strfilename = Fuc.qu_tou_wei(strfilename, Environment.NewLine);
            try
            {


                pub.fie_ddr = Regex.Split(ALLSTRING, Environment.NewLine, RegexOptions.IgnoreCase);// 將文件地址 赋值给公共里！
                pub.fie_name = Regex.Split(strfilename, Environment.NewLine, RegexOptions.IgnoreCase);
                // Unlike the other collector, no user-name check guards this write, and no title
                // file is written.
                if (usr.pic_bool("C") & miaoshu_URL_FILENAME_URL_new.Length > 20)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(miaoshu_html_WRITEALL, pub.path_df), Encoding.GetEncoding("utf-8"));
                }



                if (pub.fie_ddr.Length < 1)
                {
                    tempbool = false;
                }
                else
                {
                    tempbool = true;
                }


            }

            catch
            {
                tempbool = false;
            }






            // The two-character prefix keeps a match off index 0, so this fails only when no
            // "http" appears anywhere in the address list.
            if ((("(1") + ALLSTRING).IndexOf("http") < 1) { return false; }
            return tempbool;
        }



        /// <summary>
        /// In "nr_check" mode the description is skipped. Otherwise the page is cut down to the
        /// block between the product-detail start and end comments. Each tiqu call works on the
        /// previous result, so the order matters.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            if (sttype == "nr_check") //nr_check情况下，取不到尤其是外延而来的描述图片
            { return ""; }

            string miaoshu_html1 = "";
            miaoshu_html1 = newtext;
            miaoshu_html1 = tiqu(miaoshu_html1, @"商品详情-书签-start -->", "");
            miaoshu_html1 = tiqu(miaoshu_html1, @"<!-- 20170519-商品详情-start -->", "");
            miaoshu_html1 = tiqu(miaoshu_html1, @"商品详情-start -->", "");//屏蔽顶部的推荐框
            miaoshu_html1 = tiqu(miaoshu_html1, @"商品详情-start -->", "");//屏蔽顶部的推荐框
            miaoshu_html1 = tiqu(miaoshu_html1, @"<div class=""layout relative"" id=""layoutRelative"">", "");
            miaoshu_html1 = tiqu(miaoshu_html1, @"<div class=""layout relative"" id=""layoutRelative"">", "");
            miaoshu_html1 = tiqu(miaoshu_html1, "", "<a id=\"pro-detail-down-btn-98670947\" class=\"product-detail-btn\" >");
            miaoshu_html1 = tiqu(miaoshu_html1, "", "<a id=\"pro-detail-down-btn-");
            miaoshu_html1 = tiqu(miaoshu_html1, "", @"商品详情-end -->");

            return miaoshu_html1;

        }
        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc VB = new A0Fc();
            return VB.tihuan(C_html_needwrite, path);
        }
        // // 找展示图
        public string B_zhanshi(string shtml, string url)
        {
            string zhanshi_html = "";
            zhanshi_html = shtml;
            A0Fc VB = new A0Fc();
            zhanshi_html = tiqu(zhanshi_html, @"<div id=""weblogDiv"" style=""width: 0px; height: 0px""></div>", "");
            zhanshi_html = tiqu(zhanshi_html, @"<iframe style='display:none;' id='LargeImageFrame'", "");
            zhanshi_html = tiqu(zhanshi_html, "", @"<div id=""sel_info_img_layer"" style=""display:none;""></div>");
            zhanshi_html = tiqu(zhanshi_html, "", @"<a href=""javascript:ifmImgOption.prevScroll();");
            zhanshi_html = zhanshi_html.Replace(@"no_image.gif", ".html");

            zhanshi_html = VB.passjava(zhanshi_html);//反跳屏蔽

            return zhanshi_html;

        }
        /// <summary>
        /// Every text cut in this class goes through this wrapper to A0Fc.tiqu.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc VB = new A0Fc();
            return VB.tiqu(shtml, bfji, btji);
        }

        /// <summary>
        /// 字符替换，字符截取
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc VB = new A0Fc();
            string drrr = get_itemid(lei);
            string llsir = get_baselink(ge);
            return VB.tiqur(tow, drrr, llsir);
        }
        // // 查找主图
        private string A_zhutu(string shtml, string url)
        {
            string zhutu_html = "";
            if (zhutu_html == "")
            {
                return "";
            }

            return zhutu_html;
        }


        public string get_itemid(string url)
        {
            string en521d = null;

            if (url.IndexOf(@"/t")>=0)
            {

                url = Regex.Replace(url, @"/t", @"?id=t", RegexOptions.IgnoreCase);
                 url = Regex.Replace(url, @".html", @"&", RegexOptions.IgnoreCase);
            }
            int num = 0;
            num = url.IndexOf("?id=");
            if (num <= 0)
            {
                num = url.IndexOf("&id=");
            }
            if ((num > 0))
            {
                en521d = url.Substring(num + 4, url.Length - num - 4);
                en521d = en521d.Replace("/", "&");
            }
            en521d = en521d + "&";
            int cc = en521d.IndexOf("&");
            if (cc > 1)
            { en521d = en521d.Substring(0, cc); }
            en521d = tiqu(en521d, "", "\"{tld}&");

            return en521d;
        }
        private string long150(string str)
        {
            A0Fc VB = new A0Fc();
            return VB.long150(str);
        }


        public string base_mulu(string path_df, string url)
        {
            A0Fc VB = new A0Fc();
            return VB.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }

        /// <summary>
        /// Always yields the fixed name set at the start. It has none of the replaced characters
        /// and is under 50 characters long.
        /// </summary>
        public string get_baselink(string url)
        {
            string name = null;
            name = "vmall";
            name = name.Replace(":", "_");//替换非正常字符
            if (name == "")
            { name = "test"; }
            name = name.Replace("?", "§");

            name = name.Replace("*", "♥");
            name = name.Replace("#", "");//非法字符替换
            name = name.Replace("/", "_");
            name = name.Replace(".", "_");
            name = name.Replace("/", "_");
            name = name.Replace("=", "den");
            name = name.Replace("&", "lian");

            name = name.Replace("\\", "_");//非法字符替换？“”<>|
            name = name.Replace("\"", "_");
            name = name.Replace("<", "_");
            name = name.Replace(">", "_");
            name = name.Replace("|", "_");
            if (name.Length > 50)
            {
                name = name.Substring(name.Length - 50, 50);
            }
            return name;
        }
        /// <summary>
        /// Passes straight to A0Fc.jpg_to_url, with the page address as the second argument.
        /// </summary>
        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc VB = new A0Fc();
            return VB.jpg_to_url(newtext, uurl);
        }
        /// <summary>
        /// Collects anchors that hold both "http" and ".html", one per line, in at most 119 rounds.
        /// Each round removes the anchor it has read.
        /// </summary>
        public string urllink_to_url(string newtext)
        {
            string str = newtext;

            string zong = "";
            for (int i = 1; i < 120; i++)
            {

                if (str.IndexOf("<a") <= 0)
                { break; }
                string tmp = tiqu(str, "<a", "</a>");
                str = str.Replace("<a" + tmp, "");//用于空值跳出

                if (tmp.IndexOf("http") > 0 && tmp.IndexOf(".html") > 0)
                {
                    string tmpp = tiqu(tmp, "", ".html");
                    tmpp = tiqu(tmpp, "", ".html");
                    if (tmp.IndexOf("http") > 0)
                    { tmpp = "http" + tiqu(tmpp, "http", "") + ".html"; zong = zong + tmpp + Environment.NewLine; }

                }

            }

            zong = Fuc.qu_tou_wei(zong, Environment.NewLine);
            return zong;
        }

        /// <summary>
        /// Passes straight to A0Fc.pailiejpg.
        /// </summary>
        public string pailiejpg(string newtext)
        {
            A0Fc VB = new A0Fc();
            return VB.pailiejpg(newtext);
        }
    }
}
