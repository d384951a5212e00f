/*
 * Scrapes another shop's product page with the same command routing as the previous class, but it
 * fetches pages as UTF-8. nr builds no A group: image group B comes from the left image column and
 * group C from the detail section cut straight out of the page, with no extra request or cache. It
 * clears and then fills pub.fie_ddr and pub.fie_name, sets pub.path_df from the navigation link,
 * and writes miaoshu.html and the P ini file there when group C is enabled. Text work goes to a
 * new A0Fc per call.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using mshtml;
using System.Text.RegularExpressions;


namespace allanor
{
    class A914_chuchujie
    {
        /// <summary>
        /// Unknown sttype values return "". Both "nr" and "nr_check" return nr's bool as "True" or
        /// "False".
        /// </summary>
        public string samlldh(string strHTML,string url,string sttype)
        {
            string rr = "";

            if (sttype == "nr" | sttype == "nr_check")
            {
                rr = nr(strHTML,url,sttype).ToString();
            }
            else if (sttype == "http_title")
                {
                // Appending "#39;" and then replacing every occurrence removes all "#39;" from the
                // page, the added one included.
                strHTML = strHTML + "#39;";
                strHTML = strHTML.Replace("#39;", "");
                rr= http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                rr = http_price(strHTML, url);

            }
           
           else if (sttype == "get_itemid")
            {
                rr = get_itemid(url);
            }
          else if (sttype == "get_baselink")
            {
                rr = get_baselink(url);
            }
            else if(sttype=="GetHttp")
            {
                rr = GetHttp(url);
            }

            return rr;

        }
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url,"utf-8");
        }
        public string http_title(string chtext)
        {
            string rr = "";
             // Text after a {miaoshu_html} marker is excluded before the <title> lookup, so a
             // description stored there cannot supply the title.
             rr = tiqu(chtext, "", "{miaoshu_html}");
            rr = tiqu(rr, "<title>{tld}", "</title>{tld}");
            return rr;

        }
        public string http_price(string chtext,string s_url)
        {
            string qianleft = "¥";
            string rr = "";
            // The end bound here is "\",\"" (a closing quote), so a quoted price such as 39.90
            // yields "¥39.90".
            rr = tiqu(chtext, "\"actualCurrentPrice\":\"", "\",\"");
            string str = qianleft + rr;//带¥价格
            
            // Over 60 characters means the lookup ran past the price. A second pattern is tried,
            // and if that is also over 60 characters, "..." is returned.
            if(str.Length>60 )
            { str = tiqu(chtext, "\"price\" : \"", "\", "); }
            else
            { str = str??""; }

            if (str.Length>60)
            { str = "..."; }
            return str;
        }
        //库jpg命名
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc ss = new A0Fc();
                return ss.JPG_Save_filename(ailibaba_html);
        }
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Every "#" in the URL list is turned into "?" before A0Fc builds the save names.
            ailibaba_html = ailibaba_html.Replace("#", "?");
                A0Fc ss = new A0Fc();
                return ss.Save_filename(ailibaba_html, Zdy_title);
        }
        public void swte(string shtml,string name)
        {
            A0Fc ff = new A0Fc();
            ff.swte(shtml,name);
        }
        public bool nr(string shtml,string url,string sttype)
        {
            A0Fc ss = new A0Fc();
            bool constr_bl = true;
            // Both shared arrays are nulled before any work, so a failure before they are
            // reassigned leaves them null rather than holding the previous product's data.
            pub.fie_ddr = null;
            pub.fie_name = null;//清空上次搜索的图片地址数组信息

            A0daohang daoh = new A0daohang();
            string title_daohang = daoh.http_title(shtml, url + "&lk={ml}");
            string html_lianjie = url + "&lk={ml}";
            // If the URL lacks "&ttii={ti}", the folder link gets the lk and ttii tokens, the page
            // title and "&end=0".
            if (url.IndexOf("&ttii={ti}") < 0)
            { html_lianjie = url + "?&lk={ml}&ttii={ti}" + title_daohang + "&end=0"; }

            pub.path_df = daoh.load_path(loadfile.tulaodiset("0", "", ""), html_lianjie);


            // There is no A group for this shop: AJPG and AFiename stay "" and only take up the
            // first slot in the joined lists.
            string AJPG = "";
            string AFiename = "";
            string nr1 = "";

            string html_B = "";
            string BFiename = "";
            html_B =B_zhanshi(shtml,url);

            string BJPG = jpg_to_url(html_B, url);
            BJPG = Fuc.qu_tou_wei(BJPG, Environment.NewLine);
            BFiename = Save_filename(BJPG, "B" + usr.half_filename("展示") + "_");
            BFiename = Fuc.qu_tou_wei(BFiename, Environment.NewLine);
            nr1 = "";
            nr1 = "B_jpg:" + BJPG + Environment.NewLine;
            nr1 = nr1 + "B_html:" + html_B + Environment.NewLine;


            //第三部分是描述区
            string html_C = "";
            string newtext =shtml;
            // For "nr_check", miaoshu_html returns "", so every C step below works on empty text.
            html_C =miaoshu_html(newtext,url,sttype);

                html_C = tiqu(html_C, "\",\"suggestionUrl\":\"", ",\"htmlRender\":{\"");
            html_C = ss.passjava_shendu(html_C);
            string html_C2 = html_C;


            // Real newlines are handled before the literal "\n" escapes.
            html_C2 = html_C2.Replace("\n", Environment.NewLine);
            html_C2 = html_C2.Replace("\\n", Environment.NewLine);
            html_C2 = ss.passjava_shendu(html_C2);

            // Each inline style gets "margin:0 auto;" put in front of its existing rules.
            html_C2 = html_C2.Replace("style=\"", "style=\"margin:0 auto;");

            string html_C2_jpg = html_C2;

            html_C2_jpg = ss.tulaodiguocheng(html_C2);

            html_C2_jpg = pailiejpg(html_C2_jpg);
            string CJPG = jpg_to_url(html_C, url);
            // Fields in the written files are separated by "{t}": the body, the C URL list, then
            // the C save names added at 636.
            html_C2 = html_C2 + "{t}" + CJPG;
            html_C2_jpg = html_C2_jpg + "{t}" + CJPG;

            string CFiename = "";

            CFiename = Save_filename(CJPG, "C" + usr.half_filename("描述") + CFiename);


            nr1 = "";
            nr1 = nr1 + "C_jpg:" + CJPG + Environment.NewLine;
            nr1 = nr1 + "C_fiename:" + CFiename + Environment.NewLine;
            nr1 = nr1 + "C_jpg图片源:" + html_C + Environment.NewLine;
            CFiename = CFiename.Replace("{new2}", "");

            html_C2 = html_C2 + "{t}" + CFiename;
            html_C2_jpg = html_C2_jpg + "{t}" + CFiename;
            //保存设定
            if (!usr.pic_bool("A")) { AJPG = ""; }
            if (!usr.pic_bool("B")) { BJPG = ""; }
            if (!usr.pic_bool("C")) { CJPG = ""; }


            string sfilename2 = AJPG + Environment.NewLine + BJPG + Environment.NewLine + CJPG;
            string Fiename = AFiename + Environment.NewLine + BFiename + Environment.NewLine + CFiename;
            sfilename2 = Fuc.qu_tou_wei(sfilename2, Environment.NewLine);//回车处理
            Fiename = Fuc.qu_tou_wei(Fiename, Environment.NewLine);//回车处理
            try
            {
                string[] fie_ddr = Regex.Split(sfilename2, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_ddr = fie_ddr;//成功返回之前存储图片地址数组信息
                string[] fie_name = Regex.Split(Fiename, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = fie_name;//成功返回之前存储图片地址数组名字信息
                // Files are written only when C is enabled and its URL list has more than 20
                // characters. miaoshu.html gets the body after tihuan, and the ini gets tihuanini
                // output, or "" if that is null.
                if (usr.pic_bool("C") & CJPG.Length > 20)
                {
                    string pn = pub.path_df + "miaoshu.html";
                    System.IO.File.WriteAllText(pn, tihuan(html_C2, pub.path_df), Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini",ss.tihuanini(html_C2_jpg) ?? "", Encoding.GetEncoding("utf-8"));


                }
                if (pub.fie_ddr.Length < 1) { constr_bl = false; }
                else { constr_bl = true; }
            }
            catch
            {
                constr_bl = false;

            }
            // "(1" puts any "http" match at index 2 or later, so the method returns false only
            // when no kept URL line contains "http".
            if (("(1" + sfilename2).IndexOf("http") < 1) { return false; }
            return constr_bl;




        }
        //从tiqu.sam()传递过来的newtext
        //录入描述函数
        //录入描述函数
        public string miaoshu_html(string newtext,string uurrll,string sttype)
        {
            // A check run returns "" and leaves the description group empty.
            if (sttype == "nr_check")
            {
                return "";
            }

            string meizhao = newtext;
            A0Fc ss = new A0Fc();
            // The cuts run in order: first on start markers that move the text forward, then on
            // end markers that trim the tail. Each start marker has the same text as it appears in
            // the page source.
            meizhao = tiqu(meizhao, "  <!-------宝贝详情 start--------->", "");
            meizhao = tiqu(meizhao, "\t<!---tab title start--->", "");
            meizhao = tiqu(meizhao, "<!----tab 内容 start------->", "");
            meizhao = tiqu(meizhao, "<div class=\"nrwrap_lt_wd margintop\" id=\"Shopinfo\"><!---宝贝详情 start---->", "");
            meizhao = tiqu(meizhao, "<!---宝贝详情 start---->", "");
            meizhao = tiqu(meizhao, "", "<!----tab 内容 end---------->");
            meizhao = tiqu(meizhao, "", "<!---宝贝详情 end---->        ");
            meizhao = tiqu(meizhao, "", "<div class=\"info-prompt clearfix\">");
            return meizhao;
        }
        //第二次提取
        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend,string ttype)
        {
            string newtext = "";
            // "SSRRT" pads short input so Substring(0, 4) cannot throw; URLs not starting with
            // "http" are dropped.
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http")
            {
                urltiqu = "";
            }
            // Only URLs of 21 to 199 characters are fetched; a failed request leaves newtext as
            // "".
            if (urltiqu.Length < 200 && urltiqu.Length >20)
            {
                try { if(ttype=="gbk") { newtext = pub.GetHttpWebRequest(urltiqu);
                    } else { newtext = pub.HttpWebRequestutf8(urltiqu); } }
                catch { newtext = ""; }
            }

            return tiqu(newtext + "<br>", tiqubefore, tiquend);
        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc ss = new A0Fc();
            return ss.tihuan(C_html_needwrite, path);
            
        }
        public string B_zhanshi(string shtml,string url)
        {
            string newtext = shtml;
            A0Fc ss = new A0Fc();

            // Three start cuts reach the main image label, and two end cuts stop at the right
            // column or the left column's end marker.
            newtext = tiqu(newtext, "<!----------------------main start---------------------->", "");
            newtext = tiqu(newtext, "<div class=\"zy_info_lt\"><!---left start--->", "");
            newtext = tiqu(newtext, "<label id=\"boximg\">", "");
            newtext = tiqu(newtext, "", "<div class=\"zy_info_rt\"><!---right start--->");
            newtext = tiqu(newtext, "", "<!---left end--->");
            // The shown src addresses move into title attributes and jqimg becomes src. An address
            // ending ".jpeg" before jqimg loses that ending when the attributes are swapped.
            newtext = newtext.Replace("src=\"https://", "title=\"");
            newtext = newtext.Replace("src=\"http://", "title=\"");
            // The ".jpeg\" jqimg=\"" form must be replaced before the plain "jqimg=\"" form,
            // because the plain replacement would otherwise consume its jqimg first.
            newtext = newtext.Replace(".jpeg\" jqimg=\"", "\" src=\"");
            newtext = newtext.Replace("jqimg=\"", " src=\"");
            newtext = newtext.Replace("jqimg=", " src=");


            newtext = ss.passjava(newtext);
  
            return newtext;

        }

        public string tiqu(string shtml, string bfji, string btji)
        {
           A0Fc ss = new A0Fc();
            return ss.tiqu(shtml, bfji, btji);
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc ss = new A0Fc();
            return ss.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }
        //A图提取代码
        private string A_zhutu(string shtml, string url)
        {
            string newtext = "";
            newtext = tiqu(shtml, "<!-- 分色分码 -->", " <!-- 分色分码end -->");
            newtext = tiqu(newtext, "options\":[{\"", "");
            newtext = tiqu(newtext, "<!-- 地址区end -->", "");
            newtext = tiqu(newtext, "", "letter02\">尺码</div>");
            if (newtext == "")
            {
                return "";
            }
            return newtext;
        }
        public string get_itemid(string url)
        {
            string urlgood = null;
            // Only URLs containing both the shop host and "product_id" are rewritten. For example,
            // ".../product_id/123/sku" becomes ".../?id=123/sku".
            if (url.IndexOf("chuchujie.com") >= 0 & url.IndexOf("product_id")>=0)
            {
                url = Regex.Replace(url, "/index.php?s=/", "/", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, "/index.php?", "/", RegexOptions.IgnoreCase);

                url = Regex.Replace(url, "/product_id/", "?id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            }
            url = tiqu(url, "", "&&&&");
            int index_lian = 0;
            index_lian = url.IndexOf("?id=");
            if (index_lian <= 0) { index_lian = url.IndexOf("&id="); }
            if (index_lian > 0)
            {
                urlgood = url.Substring(index_lian + 4, url.Length - index_lian - 4);
                // Slashes after the id become "&", so for "123/sku" the cut below at the first "&"
                // leaves "123".
                urlgood = urlgood.Replace("/", "&");
            }
            
            urlgood = urlgood + "&";
            int index_lian1 = urlgood.IndexOf("&");
            // The cut applies only when the first "&" is past index 1; the "&" appended above
            // guarantees there is one.
            if (index_lian1 > 1) { urlgood = urlgood.Substring(0, index_lian1); }//过滤人家后面的&

            urlgood = tiqu(urlgood, "", "\"{tld}&");//过滤baby_item.htm
            return urlgood;


        }

        private string long150(string str)
        {

            A0Fc ss = new A0Fc();
            return ss.long150(str);
        }

        public string base_mulu(string path_df,string url)
        {
            A0Fc ss = new A0Fc();

            return ss.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));

        }
        //获取连接提取出来
        public string get_baselink(string url)
        {


            string url1688 = null;
            // The shop host yields "Chuchujie". The replacements that follow do not change that
            // word.
            if (url.IndexOf("chuchujie.com") >= 0)
            { url1688 = "Chuchujie"; }

            url1688 = url1688.Replace(":", "_");//避免出现目录和 http://
            if (url1688 == "") { url1688 = "test"; }//上次替换多了会产生空
            url1688 = url1688.Replace("?", "§");//必须替换掉 ?
            url1688 = url1688.Replace("*", "♥");//必须替换掉 ?
            url1688 = url1688.Replace("#", "");//必须替换掉 ?

            url1688 = url1688.Replace("/", "_");//网址/也要为替换掉
            url1688 = url1688.Replace(".", "_");
            url1688 = url1688.Replace("/", "_");//网址/也要为替换掉
            url1688 = url1688.Replace("=", "den");
            url1688 = url1688.Replace("&", "lian");

            url1688 = url1688.Replace("\\", "_");
            url1688 = url1688.Replace("\"", "_");
            url1688 = url1688.Replace("<", "_");
            url1688 = url1688.Replace(">", "_");
            url1688 = url1688.Replace("|", "_");
            //避免长文件名不能保存
            if (url1688.Length > 50)//减5过滤.htm或者.com
            {
                // Names longer than 50 characters are cut to their last 50 characters.
                url1688 = url1688.Substring(url1688.Length - 50, 50);
            }

            return url1688;
        }
        //把网页图片抽出来 变成一行一张图片

        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc ss = new A0Fc();
            return ss.jpg_to_url(newtext, uurl);

        }

        //图片拼接设置
        public string pailiejpg(string newtext)
        {
            A0Fc ss = new A0Fc();

            return ss.pailiejpg(newtext);
        }
    }
}
