/*
 * Scrapes one shop's product page and turns it into image lists and save names. samlldh dispatches
 * a command string to the title, price, item id, folder name, page fetch or full content handlers.
 * The content path, nr, gathers three image groups: A from the option block, B from the main slide
 * box, and C from a description fetched separately and cached in the page file. It publishes the
 * URL and name lists in the shared pub.fie_ddr and pub.fie_name arrays and writes miaoshu.html and
 * a P ini file under pub.path_df. nr clears those arrays and sets pub.path_df before building any
 * group, and most text work goes to a new A0Fc per call.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using mshtml;
using System.Text.RegularExpressions;


namespace allanor
{
    class A913_dangdang
    {
        /// <summary>
        /// Any sttype not listed leaves rr as "", so unknown commands return an empty string. Both
        /// "nr" and "nr_check" run nr, and the bool comes back as the text "True" or "False".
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
                // Appending "#39;" and then replacing every occurrence strips all "#39;" from the
                // page, the appended one included. The net result is the same as a single Replace.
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
            return pub.GetHttpWebRequest_aotu(url,"GBK");
        }
        public string http_title(string chtext)
        {
            string rr = "";
             // A cached description may follow the {miaoshu_html} marker (see miaoshu_html), so
             // the marker is used as the end bound before the <title> lookup.
             rr = tiqu(chtext, "", "{miaoshu_html}");
            rr = tiqu(rr, "<title>{tld}", "</title>{tld}");
            return rr;

        }
        public string http_price(string chtext,string s_url)
        {
            string qianleft = "¥";
            string rr = "";
            // The result is prefixed with "¥" below. A value of 59.00 gives "¥59.00", which is 6
            // characters and is returned as is.
            rr = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string str = qianleft + rr;//带¥价格
            
            // Text over 60 characters means the first lookup caught more than a price. In that
            // case a second pattern keyed on "price" is tried.
            if(str.Length>60 )
            { str = tiqu(chtext, "\"price\" : \"", "\", "); }
            else
            { str = str??""; }

            // If the fallback is also over 60 characters, "..." is returned so that no page
            // fragment is shown as a price.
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
            // Every "#" in the URL list becomes "?" before A0Fc builds the names.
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
            string str_log = "";
            // Rewrites "_b_N" image names to "_u_N" for N from 1 to 19, in both jpg and png form.
            // This runs on the whole page before any group is extracted.
            for (int n005 = 1; n005 < 20; n005++)
            {
                shtml = shtml.Replace("_b_" + n005.ToString() + ".jpg", "_u_" + n005.ToString() + ".jpg");
                shtml = shtml.Replace("_b_" + n005.ToString() + ".png", "_u_" + n005.ToString() + ".png");
                }
            bool bl = true;
            // The arrays are cleared first, so a caller reading them after an exception before the
            // split below sees null rather than the previous product's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;//清空上次搜索的图片地址数组信息

            A0daohang daoh = new A0daohang();
            string title_daohang = daoh.http_title(shtml, url + "&lk={ml}");
            string html_lianjie = url + "&lk={ml}";
            // If the URL lacks the "&ttii={ti}" token, the link used to pick the save folder gets
            // the lk and ttii tokens, the page title and "&end=0".
            if (url.IndexOf("&ttii={ti}") < 0)
            { html_lianjie = url + "?&lk={ml}&ttii={ti}" + title_daohang + "&end=0"; }

            pub.path_df = daoh.load_path(loadfile.tulaodiset("0", "", ""), html_lianjie);

            string html_A = "";
            string tiqu_newtext = shtml;
            html_A = A_zhutu(tiqu_newtext, url);
            string AJPG = jpg_to_url(html_A, url);
            string AJPG_temp = "";



            
            // AJPG holds one image URL per line. Each line is paired below with a caption taken
            // from html_A.
            string[] ppd = Regex.Split(AJPG, Environment.NewLine, RegexOptions.IgnoreCase);

            for (int n005 = 0; n005 < ppd.Length; n005++)
            {
                // Lines of 12 characters or fewer, such as blank leftovers, are skipped.
                if (ppd[n005].Length > 12)
                {

                    string aa = html_A;
                    // The tiqu chain runs on html_A with this URL as the end bound, then with
                    // title and "\"><img as bounds, to get a caption. Each kept line becomes
                    // url{ok123}caption.
                    string bb2 = tiqu(aa, "", ppd[n005]);
                    bb2 = tiqu(bb2, "title =\"", "");
                    bb2 = tiqu(bb2, "title", "");
                    bb2 = tiqu(bb2, "", "\"><img");
                    bb2 = tiqu(bb2, "=\"", "");
                    //添入A图保存列表
                    AJPG_temp = AJPG_temp + ppd[n005] + "{ok123}" + bb2 + Environment.NewLine;

                }
            }
            AJPG_temp = Fuc.qu_tou_wei(AJPG_temp, Environment.NewLine);

            string AFiename = Save_filename(AJPG_temp, "A" + usr.half_filename("产品") + "_");
            str_log = str_log + "AJPG:" + AJPG + Environment.NewLine;
            str_log = str_log + "A_jpg_temp:" + AJPG_temp + Environment.NewLine;
            str_log = str_log + "AJPG图片源:" + html_A + Environment.NewLine;
            AJPG = Fuc.qu_tou_wei(AJPG, Environment.NewLine);
            AFiename = Fuc.qu_tou_wei(AFiename, Environment.NewLine);

            string html_B = "";
            string BFiename = "";
            html_B =B_zhanshi(shtml,url);
            // Only the first image's "_k_1" and "_x_1" names are switched to "_u_1"; later indexes
            // are left alone.
            html_B = html_B.Replace("_k_1.jpg", "_u_1.jpg");
            html_B = html_B.Replace("_x_1.jpg", "_u_1.jpg");

            string BJPG = jpg_to_url(html_B, url);
            BJPG = Fuc.qu_tou_wei(BJPG, Environment.NewLine);
            BFiename = Save_filename(BJPG, "B" + usr.half_filename("展示") + "_");
            BFiename = Fuc.qu_tou_wei(BFiename, Environment.NewLine);
            str_log = "B_jpg:" + BJPG + Environment.NewLine;
            str_log = str_log + "B_html:" + html_B + Environment.NewLine;

            //第三部分是描述区
            string html_C = "";
            string newtext = shtml;
            // With sttype "nr_check", miaoshu_html returns "", so the whole C group is built from
            // empty text.
            html_C = miaoshu_html(newtext, url, sttype);
     
                html_C = tiqu(html_C, "\",\"suggestionUrl\":\"", ",\"htmlRender\":{\"");
            html_C = ss.passjava_shendu(html_C);
            string html_C2 = html_C;


            // Real newlines are converted first, then the literal two-character "\n" escapes left
            // in the JSON text.
            html_C2 = html_C2.Replace("\n", Environment.NewLine);
            html_C2 = html_C2.Replace("\\n", Environment.NewLine);

            html_C2 = ss.passjava_shendu(html_C2);
            // Every inline style gets "margin:0 auto;" prepended, for example style="width:750px"
            // becomes style="margin:0 auto;width:750px".
            html_C2 = html_C2.Replace("style=\"", "style=\"margin:0 auto;");
            string html_C2_jpg = html_C2;

            html_C2_jpg = ss.tulaodiguocheng(html_C2);
            html_C2_jpg = pailiejpg(html_C2_jpg);



            string CJPG = jpg_to_url(html_C, url);
            // The files written later use "{t}" to separate fields: the description body, then the
            // C URL list, then (at 202) the C save names.
            html_C2 = html_C2 + "{t}" + CJPG;
            html_C2_jpg = html_C2_jpg + "{t}" + CJPG;

            string CFiename = "";
            


            CFiename = Save_filename(CJPG, "C" + usr.half_filename("描述") + CFiename);
            str_log = "";
            str_log = str_log + "C_jpg:" + CJPG + Environment.NewLine;
            str_log = str_log + "C_fiename:" + CFiename + Environment.NewLine;
            str_log = str_log + "C_jpg图片源:" + html_C + Environment.NewLine;
            CFiename = CFiename.Replace("{new2}", "");

            html_C2 = html_C2 + "{t}" + CFiename;
            html_C2_jpg = html_C2_jpg + "{t}" + CFiename;
            //保存设定
            if (!usr.pic_bool("A")) { AJPG = ""; AFiename = ""; }
            if (!usr.pic_bool("B")) { BJPG = ""; BFiename = ""; }
            if (!usr.pic_bool("C")) { CJPG = ""; CFiename = ""; }


            // The URL list and the name list are both joined in A, B, C order, one entry per line.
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
                // The description files are written only when group C is enabled and its URL list
                // has more than 20 characters. Both are UTF-8 and go under pub.path_df.
                if (usr.pic_bool("C") & CJPG.Length > 20)
                {
                    string pn = tihuan(html_C2, pub.path_df);
                    string pn_jpg = ss.tihuanini(html_C2_jpg) ?? "";

                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", pn, Encoding.GetEncoding("utf-8"));

                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini",pn_jpg, Encoding.GetEncoding("utf-8"));

                }
                if (pub.fie_ddr.Length < 1) { bl = false; }
                else { bl = true; }
            }
            catch
            {
                bl = false;
            }
            // Prefixing "(1" makes any match land at index 2 or later, so "< 1" is true only when
            // IndexOf returns -1. Any kept URL line containing "http" passes. For example, "(1" +
            // "" gives -1, and the method returns false.
            if (("(1" + sfilename2).IndexOf("http") < 1) { return false; }
            return bl;
        }
        //从tiqu.sam()传递过来的newtext
        //录入描述函数
        //录入描述函数
        public string miaoshu_html(string newtext,string uurrll,string sttype)
        {
            // A check run skips the network fetch and the cache write entirely.
            if (sttype == "nr_check")
            {
                return "";
            }

            string meizhao = "";
            string big_biji = "";
            bool Bboll = true;
            // A match at index 0 does not count as a cache. The text between the first and second
            // markers is the cached description, and under 30 characters it is treated as missing
            // and fetched again.
            if (newtext.IndexOf("{miaoshu_html}") > 0)
            {
                meizhao = Regex.Split(newtext, "{miaoshu_html}", RegexOptions.IgnoreCase)[1];
                Bboll = false;
                if (meizhao.Length < 30) { Bboll = true; }

            }

            if (Bboll)//等于真的时候读取
            {
               A0daohang daohang = new A0daohang();
                // The detail request needs four values from the page's JSON. Any value whose key
                // is not found stays "" in the query string.
                if (meizhao.IndexOf(".jpg") < 1)
                {
                    string describeMap = "";
                    string shopId = "";
                    string categoryPath = "";
                    string template = "";

                    if (newtext.IndexOf("\"describeMap\":\"") > 0)
                    {                    describeMap = tiqu(newtext, "\"describeMap\":\"", "\",\"");
                    }

                    if (newtext.IndexOf("\",\"shopId\":\"") > 0)
                    {
                    shopId = tiqu(newtext, "\",\"shopId\":\"", "\",\"");
                    }

                    if (newtext.IndexOf("\"categoryPath\":\"") > 0)
                    {
                        categoryPath = tiqu(newtext, "\"categoryPath\":\"", "\",\"");
                    }
                    if (newtext.IndexOf("\",\"template\":\"") > 0)
                    {
                    template= tiqu(newtext, "\",\"template\":\"", "\",\"");
                    }
              
  
                    string 一淘网页商品详情 = "http:" + "//product.dangdang.com/index.php?";
                    // productId comes from get_itemid on the page URL, so an empty id still sends
                    // the request with an empty productId.
                    string 一淘网页商品详情htm= 一淘网页商品详情 + "r=callback/detail&productId=" + get_itemid(uurrll) 
                        + "&templateType="+ template + "&describeMap=" +  describeMap  + "&shopId=" +  shopId  + "&categoryPath=" + categoryPath ;

                    // The detail response is fetched as GBK; ercitiqu returns just "<br>" passed
                    // through tiqu when the URL is rejected or the request fails.
                    meizhao = ercitiqu(一淘网页商品详情htm, "", "","gbk");
                    meizhao = meizhao.Replace("src=\"images/loading.gif\"", "");
                    // Lazy-loaded images hold their real address in data-original. The placeholder
                    // src is removed first, then data-original is renamed to src, so each image
                    // tag keeps a single src.
                    meizhao = meizhao.Replace("data-original=\"", "src=\"");
                    meizhao = tiqu(meizhao, "<div class=\"title\"><span>详情</span></div>", "");
                }

                // The result is cached only when it is longer than 80 characters and contains
                // ".jpg" past index 0. The page text plus marker plus description is written back
                // for the next read at 253, and write failures are ignored.
                if (meizhao.Length > 80 && meizhao.IndexOf(".jpg") > 0)//一定要有东西才保存
                {
                    try
                    {
                        string nn25 = newtext;
                        big_biji = meizhao;
                        daohang.write_now(nn25 + "{miaoshu_html}" + big_biji, uurrll);
                    }
                    catch { }

                }

            }
            return meizhao;
        }
        //第二次提取
        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend,String ttype)
        {
            string newtext = "";
            // Appending "SSRRT" guarantees at least 4 characters, so Substring cannot throw on
            // short input; anything not starting with "http" becomes "".
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http")
            {
                urltiqu = "";
            }
            // Only URLs of 21 to 199 characters are requested. Otherwise newtext stays "".
            if (urltiqu.Length < 200 && urltiqu.Length >20)
            {
                try { if(ttype=="gbk") { newtext = pub.GetHttpWebRequest(urltiqu);
                    } else { newtext = pub.HttpWebRequestutf8(urltiqu); } }
                catch { newtext = ""; }
            }

            // "<br>" is appended so tiqu never works on an empty string, even when nothing was
            // fetched.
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

            // Two nested cuts: first the region between the sale label and the share block, then
            // inside it the slide box up to the favourite button.
            newtext = tiqu(newtext, "<div class=\"sale_lable\" id=\"icon_label\">", "<div class=\"share_div clearfix\">");
            newtext = tiqu(newtext, "<div class=\"dp_slide_box\"  id=\"main-img-slide\">", "<a href=\"javascript:;\" class=\"btn_scsp\" title=\"收藏\"");
         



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
            // Four cuts narrow the page to the option markup before the size label. An empty
            // result at any stage returns "".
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

            urlgood = urlgood ?? "";
            // Only URLs with the product host after index 0 and ".html" are rewritten. For
            // example, ".../product.dangdang.com/12345.html" becomes ".../t.cn?&&id=12345&&&&".
            if (url.IndexOf("product.dangdang.com") > 0 && url.IndexOf(".html") > 0)
            {
                url = Regex.Replace(url, "product.dangdang.com/", "t.cn?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            }
            url = tiqu(url, "", "&&&&");
            int index_lian = 0;
            index_lian = url.IndexOf("?id=");
            // "?&&id=" contains "&id=" but not "?id=", so rewritten URLs are found by this second
            // search.
            if (index_lian <= 0) { index_lian = url.IndexOf("&id="); }
            if (index_lian > 0)
            {
                urlgood = url.Substring(index_lian + 4, url.Length - index_lian - 4);
            }
            
            urlgood = urlgood + "&";
            int index_lian1 = urlgood.IndexOf("&");
            // For "12345&&&&&", the first "&" is at 5, giving "12345". The cut only applies when
            // that "&" is past index 1.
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
            // For the product host this yields "Dangdang". The replacements below leave that word
            // unchanged.
            if (url.IndexOf("product.dangdang.com") >= 0)
            { url1688 = "Dangdang"; }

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
                // Names over 50 characters keep their last 50 characters.
                url1688 = url1688.Substring(url1688.Length - 50, 50);
            }

            return url1688;
        }

        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc ss = new A0Fc();
            return ss.jpg_to_url(newtext, uurl);

        }

        public string pailiejpg(string newtext)
        {
            A0Fc ss = new A0Fc();

            return ss.pailiejpg(newtext);
        }
    }
}
