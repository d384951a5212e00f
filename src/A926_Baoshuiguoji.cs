/*
 * Turns one product page of a shop site into lists of image and video addresses to download, plus
 * a saved description page. samlldh picks a task from sttype: the title, the price, the item id,
 * the site name, a raw HTTP fetch, or the full nr collection. nr clears pub.fie_ddr and
 * pub.fie_name, then gets the save folder pub.path_df from A0daohang. It then gathers gallery
 * images, video links and description images and fills both shared arrays with matching lists of
 * source addresses and save names. The class has no fields: each helper makes a new A0Fc, and
 * results are shared only through pub.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace allanor
{
    class A926_Baoshuiguoji
    {
        // 采集控制
        public string samlldh(string strHTML, string url, string sttype)
        {
            string temp = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                temp = this.nr(strHTML, url, sttype).ToString();
            }
            else
                if (sttype == "http_title")
                {
                    string shtml = strHTML;
                    // Appending "#39;" and then removing every "#39;" strips all such fragments
                    // already in the page, so the title is never built with stray pieces of the
                    // &#39; entity.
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
        /// <summary>
        /// Fetches the page through pub.GetHttpWebRequest_aotu, asking for utf-8.
        /// </summary>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>
        /// First keeps only the text before the "{miaoshu_html}" marker, then takes the
        /// &lt;title&gt; element from what is left, so a title further down the page is not picked
        /// up.
        /// </summary>
        public string http_title(string chtext)
        {
            string ret_str = "";
            string newtext = this.tiqu(chtext, "", "{miaoshu_html}");

            ret_str = this.tiqu(newtext, "<title>{tld}", "</title>{tld}");

            return ret_str;
        }
        /// <summary>
        /// Both fallbacks are length checks. A result over 60 characters counts as a failed cut and
        /// ends as "...". A result from the second pattern does not get the "¥" prefix.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string rmb111 = "¥";

            // The first try reads the struck-through price after the "yitianPrice" marker. A
            // result longer than 60 characters means the markers did not bracket a price, so the
            // "&yen; " pattern is tried next.
            string temp111 = this.tiqu(chtext, "yitianPrice", "</del>");
            string ret2 = (rmb111 + temp111);
            if (ret2.Length > 60)
            {
                ret2 = this.tiqu(chtext, "&yen; ", "\"{tld}<");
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

        /// <summary>
        /// Passes straight to A0Fc.JPG_Save_filename.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc pu = new A0Fc();
            return pu.JPG_Save_filename(ailibaba_html);
        }

        /// <summary>
        /// Each '#' in the address list becomes '?' before A0Fc.Save_filename turns the list into
        /// save names.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc pu = new A0Fc();
            return pu.Save_filename(ailibaba_html, Zdy_title);
        }
        /// <summary>
        /// Passes the html and the name on to A0Fc.swte.
        /// </summary>
        public void swte(string shtml, string name)
        {

            A0Fc pu = new A0Fc();
            pu.swte(shtml, name);
        }

        /// <summary>
        /// 從文本中截取shiping
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length < 20)
            { return ""; }

            string funcname = "";

            // A quote is put before each ')' so that the lazy regex below stops a link at a
            // closing bracket as well.
            newtext = newtext.Replace(")", "\")");
            // The "1" prefix makes this test true wherever "http" appears, even at the very start
            // of the text.
            if (("1" + newtext).IndexOf("http") > 0)
            {
                // The lazy match runs from "http" up to the first quote, caret, whitespace or '<'.
                // That ending character is part of the match and is cut off below.
                string str4 = "http(.*?)['\"^\\s^<]";

                // Turning ';' into a quote plus a line break also ends a link at each statement
                // end.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                MatchCollection matchs = Regex.Matches(newtext, str4, RegexOptions.IgnoreCase);
                for (int i = 0; i < matchs.Count; i++)
                {
                    string temp2 = matchs[i].Value.ToLower();
                    if ((((temp2.IndexOf(".mpg") > 0) || (temp2.IndexOf(".mp4") > 0)) || (temp2.IndexOf(".flv") > 0)))
                    {
                        int strlens = matchs[i].Value.Length;
                        strlens--;
                        string temp = matchs[i].Value.Substring(0, strlens);
                        if (temp.Length > 10)
                        {
                            funcname = funcname + temp + Environment.NewLine;
                        }
                    }
                }
            }
            if ((funcname != null))
            {
                funcname = funcname.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                funcname = funcname.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);




                if ((funcname != null))
                {
                    funcname = funcname.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    funcname = funcname.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                    // Appending "{end}" and folding NewLine+"{end}" into it removes one trailing
                    // line break per pass. The marker is then removed.
                    funcname = (funcname + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    funcname = (funcname + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    funcname = (funcname + "{end}").Replace("{end}", "");

                    // The "{str}" marker does the same at the front, removing up to two leading
                    // line breaks.
                    funcname = ("{str}" + funcname).Replace("{str}" + Environment.NewLine, "{str}");
                    funcname = ("{str}" + funcname).Replace("{str}" + Environment.NewLine, "{str}");
                    funcname = funcname.Replace("{str}", "");
                }

            }




            return funcname;
        }

        /// <summary>
        /// 從jpg urlzhong截取文本
        /// </summary>
        public string jpgtofilename(string newtext)
        {
            string str = "";

            string result = "";
            string[] strstr = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string rtstr in strstr)
            {
                str = rtstr;
                if ((str != ""))
                {
                    string[] strSplit = Regex.Split(str, "/", RegexOptions.IgnoreCase);
                    for (int i = 0; (i < strSplit.Length); i++)
                    {
                        if (((strSplit[i].IndexOf("?") > 0) || (strSplit[i].IndexOf("?") > 0)) || (i == (strSplit.Length - 1)))
                        {
                            str = strSplit[i];
                            break;
                        }
                    }
                    str = str.Replace("/", "?");
                    str = str.Replace(@"(", "?");
                    str = str.Replace(@")", "?");
                    // A segment that was only "(", ")" or "?" becomes "_.jpg", so the line still
                    // gets a file name.
                    if (str == "?")
                    {
                        str = "_.jpg";
                    }
                    // A '?' at index 0 is left in place, because only positions above 0 cause a
                    // cut.
                    if ((str.IndexOf("?") > 0))
                    {
                        str = str.Substring(0, str.IndexOf("?"));
                    }
                }
                if ((str != ""))
                {
                    result = result + str + Environment.NewLine; ;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the full collection. It returns false when the address list holds no "http" or when
        /// splitting or writing throws. Otherwise pub.fie_ddr and pub.fie_name hold the addresses
        /// and names in the same slot order.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc VB = new A0Fc();

            bool tempbool = true;
            // The shared arrays are cleared first, so a failed run leaves no lists from an earlier
            // page.
            pub.fie_ddr = null;
            pub.fie_name = null;

            A0daohang aa = new A0daohang();//导航
            string title_name_fff1 = aa.http_title(shtml, (url + "&lk={ml}"));//获取 rit路径
            //===========================调用daohang类
            string aa_url = url + "&lk={ml}";
            // When the address has no "&ttii={ti}" yet, the title from A0daohang and the "&end=0"
            // tail are appended. load_path gets the address in that form.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                aa_url = url + "?&lk={ml}&ttii={ti}" + title_name_fff1 + "&end=0";
            }
            // pub.path_df is used below as a plain prefix, joined directly to "miaoshu.html" and
            // "@title.txt".
            pub.path_df = aa.load_path(loadfile.tulaodiset("0", "", ""), aa_url);//如果没有行会路径，则新建，并返回路径
            string allchtext = shtml;

            A_zhutu(allchtext, url);

            string _zhutu_URL = "";

            // The title file has two lines: "Title：" with the page title, then "Link：" with the
            // part of the address that tiqu keeps.
            string zhutu_title = "Title：" + http_title(shtml) + Environment.NewLine +
           "Link：" + tiqu(url, "", "{gt}{tld}&#");

            string B_MikJP = "";

            string allchtext_now=shtml;
            string _zhanshi = B_zhanshi(allchtext_now, url);
            string _zhanshi_URL = "";//展示的调用web网址
            // The gallery html gives the image address list. Its save names get the "B" prefix,
            // and video names get the "B_0" prefix.
            string _zhanshi_FILENAME_URL_new = jpg_to_url(_zhanshi, url);//获得的新jpg
            _zhanshi_FILENAME_URL_new = Fuc.qu_tou_wei(_zhanshi_FILENAME_URL_new, Environment.NewLine);

            _zhanshi_URL = Save_filename(_zhanshi_FILENAME_URL_new, "B" + usr.half_filename("展示") + "_");

            // Video links come from the same gallery html, not from the whole page.
            string shipin = shipin_to_url(_zhanshi);
            string SPURL = Save_filename(shipin, "B_0" + usr.half_filename("展示") + "Vedio");//获得采集的保存文件名
            _zhanshi_URL = Fuc.qu_tou_wei(_zhanshi_URL, Environment.NewLine);

            string miaoshu_URL = "";
            string allchtext_again = shtml;
            miaoshu_URL = miaoshu_html(allchtext_again, url, sttype);

            string miaoshu_URL_FILENAME_URL_new = jpg_to_url(miaoshu_URL, url);//获得的新jpg


            // The description is cut at "{mainhtml}" only after jpg_to_url has read its image list
            // from the uncut text.
            miaoshu_URL = tiqu(miaoshu_URL, "", "{mainhtml}");

            miaoshu_URL = VB.passjava_shendu(miaoshu_URL);//反跳屏蔽


            string miaoshu_html_WRITEALL = miaoshu_URL;


            // Real line feeds and the literal two-character "\n" are both turned into
            // Environment.NewLine. A style attribute gets "margin:0 auto;" added at its front.
            miaoshu_html_WRITEALL = miaoshu_html_WRITEALL.Replace("\n", Environment.NewLine);
            miaoshu_html_WRITEALL = miaoshu_html_WRITEALL.Replace(@"\n", Environment.NewLine);
            miaoshu_html_WRITEALL = VB.passjava_shendu(miaoshu_html_WRITEALL);
            miaoshu_html_WRITEALL = miaoshu_html_WRITEALL.Replace(@"style=""", @"style=""" + "margin:0 auto;");

            // miaoshu.html holds the html, then "{t}" and the source address list, then "{t}" and
            // the save names. tihuan gets all three parts when it writes the file.
            miaoshu_html_WRITEALL = miaoshu_html_WRITEALL + "{t}" + miaoshu_URL_FILENAME_URL_new;
            string filenameCadd = "";
            string miaoshu_URL_FILENAME = Save_filename(miaoshu_URL_FILENAME_URL_new, "C" + usr.half_filename("描述") + filenameCadd);//获得采集的保存文件名

            miaoshu_URL_FILENAME = miaoshu_URL_FILENAME.Replace("{new2}", "");

            miaoshu_html_WRITEALL = miaoshu_html_WRITEALL + "{t}" + miaoshu_URL_FILENAME;

            // usr.pic_bool gates groups A, B and C. A turned-off group keeps its slot in the
            // lists, but the slot is emptied.
            if (!usr.pic_bool("A"))
            {
                _zhutu_URL = "";//#字母A
            }
            if (!usr.pic_bool("B"))
            {
                _zhanshi_FILENAME_URL_new = "";//#字母B
                _zhanshi_URL = "";
            }
            if (!usr.pic_bool("C"))
            {
                miaoshu_URL_FILENAME_URL_new = "";//#字母C
            }


            // Both lists use the same slot order: main, video, gallery, a blank slot, then
            // description. The main slot is empty in both.
            string str = _zhutu_URL + Environment.NewLine + shipin + Environment.NewLine + _zhanshi_FILENAME_URL_new + Environment.NewLine + Environment.NewLine + miaoshu_URL_FILENAME_URL_new;
            string strfilename = B_MikJP + Environment.NewLine + SPURL + Environment.NewLine + _zhanshi_URL + Environment.NewLine + Environment.NewLine + miaoshu_URL_FILENAME;

            str = Fuc.qu_tou_wei(str, Environment.NewLine);
            strfilename = Fuc.qu_tou_wei(strfilename, Environment.NewLine);
            try
            {


                pub.fie_ddr = Regex.Split(str, Environment.NewLine, RegexOptions.IgnoreCase);// 將文件地址 赋值给公共里！
                pub.fie_name = Regex.Split(strfilename, Environment.NewLine, RegexOptions.IgnoreCase);
                // The description page is written only when group C is on, its address list is
                // over 20 characters, and usr.username is set and is not "sampleuser".
                bool huoid = usr.username != null & usr.username != "" & usr.username != "sampleuser";
                if (usr.pic_bool("C") & miaoshu_URL_FILENAME_URL_new.Length > 20 & huoid)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(miaoshu_html_WRITEALL, pub.path_df), Encoding.GetEncoding("utf-8"));
                }
                // @title.txt is written on every run that gets this far, whatever the group
                // settings.
                File.WriteAllText(pub.path_df + "@title.txt", zhutu_title, Encoding.GetEncoding("utf-8"));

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

            // The two-character prefix keeps a match off index 0, so this returns false only when
            // no "http" appears anywhere in the address list.
            if ((("(1") + str).IndexOf("http") < 1) { return false; }
            return tempbool;
        }

        /// <summary>
        /// In "nr_check" mode no description is read. Otherwise the page is narrowed by successive
        /// tiqu calls with start and end markers. Each call works on the previous result, so the
        /// order of the calls matters.
        /// </summary>
        public string miaoshu_html(string newtext,string uurrll, string sttype)
        {
            if (sttype == "nr_check") //nr_check情况下，取不到尤其是外延而来的描述图片
            { return ""; }



            string miaoshu_html1 = "";

            miaoshu_html1 = newtext;

            miaoshu_html1 = tiqu(miaoshu_html1, "<img alt=\"产品介绍\" s", "");
            miaoshu_html1 = tiqu(miaoshu_html1, "<span class=\"STYLE1\">商品名称</span> ", "");
            miaoshu_html1 = tiqu(miaoshu_html1, "", " <h5>保税国际优势：</h5>");
            miaoshu_html1 = tiqu(miaoshu_html1, "", " <h5>海关通关模式:</h5>");
            miaoshu_html1 = tiqu(miaoshu_html1, "", "<div id=\"product_related\"");

            miaoshu_html1 = tiqu(miaoshu_html1, "", "</body>");

            return miaoshu_html1;

        }
        /// <summary>
        /// Passes straight to A0Fc.tihuan with the save folder.
        /// </summary>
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
            zhanshi_html = tiqu(zhanshi_html, "div id=\"product_album\" class=\"product-album\">", "");
            zhanshi_html = tiqu(zhanshi_html, "<div class=\"tb-booth tb-pic tb-s310\">", "");
            zhanshi_html = tiqu(zhanshi_html, "", "<!-- 分享推荐 -->");
            zhanshi_html = tiqu(zhanshi_html, "", "<div class=\"product-main\">");
            zhanshi_html = zhanshi_html.Replace(@"!", @"""  """);


            zhanshi_html = VB.passjava(zhanshi_html);



            // When ".jpg" appears after the first character, every ".png" becomes ".xhml", so png
            // names no longer end in .png.
            if (zhanshi_html.IndexOf(".jpg") > 0)
            {
                zhanshi_html = zhanshi_html.Replace(".png", ".xhml");
            }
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
            zhutu_html = tiqu(shtml, "<div class=\"buy ylbgbd mt5 goods_buy\">", "");
            zhutu_html = tiqu(zhutu_html, "", "<!-- 尺码 start -->");
            zhutu_html = tiqu(zhutu_html, "<!-- 颜色 start -->", "");
            zhutu_html = tiqu(zhutu_html, "", "<!-- 颜色 end -->");
            zhutu_html = tiqu(zhutu_html, "", "<!-- 尺码 start -->");
            zhutu_html = tiqu(zhutu_html, "", "<p class=\"prosize prosizenew\">");
            zhutu_html = tiqu(zhutu_html, "", "<div class=\"goods_erweima\">");
            zhutu_html = tiqu(zhutu_html, "<p class=\"ht31 cmnt none\">{tld}<span id=\"commentStatisticsData\" class=\"fl\">", "");
            zhutu_html = tiqu(zhutu_html, "", "src=\"http://s1.ygimg.cn/template/common/images/qrcode.png");
            zhutu_html = zhutu_html.Replace("_s.jpg?", "_X.html?");
            zhutu_html = zhutu_html.Replace("_c.jpg", "_l.jpg");
            if (zhutu_html == "")
            {
                return "";
            }



            return zhutu_html;
        }


        public string get_itemid(string url)
        {
            string en521d = "";
            url = url.Replace("?", "&");
            url = url + "&";
            url = url.Replace(@"/Product-", @"/t?id=");
            url = url.Replace(@"/product-", @"/t?id=");
            url = url.Replace(@".shtml", @"&");
            url = url.Replace(@".html", @"&");
            url = url.Replace(@".htm", @"&");
            int index = 0;
            // "&id=" is tried when "?id=" is missing or sits at index 0.
            index = url.IndexOf("?id=");
            if (index <= 0)
            {
                index = url.IndexOf("&id=");
            }
            if ((index > 0))
            {
                en521d = url.Substring(index + 4, url.Length - index - 4);
                en521d = en521d.Replace("/", "&");
            }
            en521d = en521d + "&";
            int cc = en521d.IndexOf("&");
            if (cc > 1)
            { en521d = en521d.Substring(0, cc); }

            en521d = tiqu(en521d, "", "\"{tld}&");

            return en521d;
        }
        /// <summary>
        /// Passes straight to A0Fc.long150.
        /// </summary>
        private string long150(string str)
        {
            A0Fc VB = new A0Fc();
            return VB.long150(str);
        }


        /// <summary>
        /// Builds the folder through A0Fc.base_mulu_fh from the item id and the site name of the
        /// same address.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            A0Fc VB = new A0Fc();
            return VB.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }

        /// <summary>
        /// Returns the fixed site name set at the start.
        /// </summary>
        public string get_baselink(string url)
        {
            string name = null;
            name = "Baoshuiguoji";

            if (name.Length > 0)
            {
                return name;
            }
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
        /// Collects anchors that hold both "http" and ".html", one per line, as "http" plus the
        /// text up to ".html". The loop stops after 119 rounds or when "&lt;a" is no longer found
        /// after index 0.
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
                // Removing the anchor just read lets the next round's tiqu reach the following
                // anchor.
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
