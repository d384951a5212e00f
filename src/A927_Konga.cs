/*
 * Follows the same dispatch and helper layout as the sibling scraper classes. Here nr collects
 * only the gallery images from B_zhanshi. The description is never extracted and the video list
 * stays empty, so each piece of the A, video and C sections is either empty or built from empty
 * text. nr writes "@title.txt" with the page title and link instead of a per-variant link file.
 * get_itemid accepts only ids that parse as a 32-bit integer, and get_baselink returns a fixed
 * name.
 */
using System;
using System.Windows.Forms;
namespace allanor
{
    class A927_Konga
    {
        #region samlldh      
        public string samlldh(string strHTML, string url, string sttype)
        {
            // Runs before dispatch, so every branch sees "&#x27;" already turned into "'".
            strHTML = strHTML.Replace("&#x27;", "'");
            string Moshilei_html = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                Moshilei_html = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string newtext = strHTML;
                // Removes every "#39;" tail. The appended "&#x27;" is then turned into a stray "'"
                // at the end by the next Replace.
                newtext = newtext + "#39;";
                newtext = newtext.Replace("#39;", "");
                newtext = newtext + "&#x27;";
                newtext = newtext.Replace("&#x27;", "'");
                Moshilei_html = http_title(newtext);
            }
            else if (sttype == "http_price")
            {
                Moshilei_html = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                Moshilei_html = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                Moshilei_html = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                Moshilei_html = GetHttp(url);
            }
            return Moshilei_html;
        }

        /// <summary>
        /// Forwards to pub.GetHttpWebRequestutf8 and returns its result unchanged.
        /// </summary>
        public string GetHttp(string url)  //GetHttpWebRequest 加入cookies
        {
            //向远程服务器 发送get请求
            return pub.GetHttpWebRequestutf8(url);
        }

        #endregion

    #region 抠数据与正则逻辑     
     
    #region http_title, chtext新页面的文本  chtiqu目标截取       
        /// <summary>
        /// Two cuts: first up to the "{miaoshu_html}" marker, then between the title-tag markers.
        /// A0Fc.tiqu decides how "{tld}" is read.
        /// </summary>
        public string http_title(string chtext)
        {
            string reval;
            reval = tiqu(chtext, "", "{miaoshu_html}");//新增产品逻辑
            reval = tiqu(reval, "<title>{tld}", "</title>{tld}");
            return reval;
        }

    #endregion
    #region  http_price , 抓取价格chtext新页面的文本        
        /// <summary>
        /// Example: a 30-character extract becomes 31 with the "¥" sign and is returned. Anything
        /// over 60 after the sign falls back to the "&amp;yen; " cut, and "..." is returned if that
        /// is also too long.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string tre = "¥";
            string s_text1 = tiqu(chtext, "yitianPrice", "</del>");
            string s_text = tre + s_text1;

            if (s_text.Length > 60)
            {
                s_text = tiqu(chtext, "&yen; ", "\"{tld}<");
            }
            else
            { s_text = s_text + ""; }

            if (s_text.Length > 60)
            {
                s_text = "...";
            }
            return s_text;

        }
    #endregion
        #region JPG_Save_filename jpg文件切片保存成名字列表，用回车分隔成滴量数组        
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc a0fc = new A0Fc();
            return a0fc.JPG_Save_filename(ailibaba_html);

        }
    #endregion
        #region Save_filename jpg文件切片保存成名字列表，用回车分隔成滴量数组        
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Every "#" is turned into "?" before the names are built by A0Fc.Save_filename.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc a0fc = new A0Fc();
            return a0fc.Save_filename(ailibaba_html, Zdy_title);

        }

        public void swte(string shtml, string name)
        {
            A0Fc myc = new A0Fc(); myc.swte(shtml, name);
        }
        #endregion

        #region shipin_to_url获取视频        
        /// <summary>
        /// nr in this class leaves the video list empty instead of calling this method. The method
        /// itself returns video addresses one per line, or "" for input under 20 characters.
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length < 20)
            { return ""; }
            string newtext2 = "";
            newtext = newtext.Replace(")", "\")");
            if (("1" + newtext).IndexOf("http") > 0)
            {
                // 要匹配的内容，取结尾为止 
                string pattern = @"http(.*?)['""^\s^<]";

                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                // The match runs lazily from "http" to the first quote, caret, whitespace or "<",
                // and the terminator is part of the match.
                System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(newtext, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                for (int mat = 0; mat < matchs.Count; mat++)
                {
                    string m_url_s = matchs[mat].Value.ToLower();
                    if (m_url_s.IndexOf(".mpg") > 0 || m_url_s.IndexOf(".mp4") > 0 || m_url_s.IndexOf(".flv") > 0)
                    {
                        // Removes the trailing terminator character and keeps only results longer
                        // than 10 characters.
                        int pdleng = matchs[mat].Value.Length;
                        pdleng = pdleng - 1;
                        string url_s = matchs[mat].Value.Substring(0, pdleng);
                        if (url_s.Length > 10)
                        {
                            newtext2 = newtext2 + url_s + Environment.NewLine;
                        }
                    }
                }
            }

            // Removes blank lines, maps ".swf" at the end of a line to ".mp4", then trims up to
            // two newlines from each end using the "{end}" and "{str}" sentinels.
            if (newtext2 != null)
            {
                newtext2 = newtext2.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                newtext2 = newtext2.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                if (newtext2 != null)
                {
                    newtext2 = newtext2.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    newtext2 = newtext2.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    newtext2 = newtext2 + "{end}";
                    newtext2 = newtext2.Replace(Environment.NewLine + "{end}", "{end}");
                    newtext2 = newtext2 + "{end}";
                    newtext2 = newtext2.Replace(Environment.NewLine + "{end}", "{end}");
                    newtext2 = newtext2 + "{end}";
                    newtext2 = newtext2.Replace("{end}", "");

                    newtext2 = ("{str}" + newtext2).Replace("{str}" + Environment.NewLine, "{str}");
                    newtext2 = ("{str}" + newtext2).Replace("{str}" + Environment.NewLine, "{str}");
                    newtext2 = newtext2.Replace("{str}", "");
                    
                }
            }
            return newtext2;
        }
    #endregion
        #region jpgtofilename ， 转成文件名方式保存文件
        public string jpgtofilename(string newtext)
        {
            string reval = "";
            string reval2 = "";
            string[] lines = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            foreach (string line in lines)
            {
                reval = line; if (reval != "")
                {
                    string[] todd1 = System.Text.RegularExpressions.Regex.Split(reval, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int t = 0; t < todd1.Length; t++)
                    {
                        if (todd1[t].IndexOf("?") > 0 || todd1[t].IndexOf("?") > 0 || (t == (todd1.Length - 1)))
                        {
                            reval = todd1[t];
                            break;
                        }
                    }
                    reval = reval.Replace("/", "?");
                    reval = reval.Replace("(", "?");
                    reval = reval.Replace(")", "?");
                    if (reval == "?")
                    { reval = "_.jpg"; }

                    if (reval.IndexOf("?") > 0)
                    {
                        reval = reval.Substring(0, reval.IndexOf("?"));
                    }
                }
                if (reval != "")
                {
                    reval2 = reval2 + reval + Environment.NewLine;
                }
            }

            return reval2;
        }
    #endregion

    #region nr          
        /// <summary>
        /// Uses the same path setup and list layout as the sibling classes, but only the gallery
        /// section is filled. It returns true only when the writes succeed and the address text
        /// contains "http".
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        { 
            #region 初始化变量
            A0Fc A0Fc = new A0Fc();
            bool N_skip = true;
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang A0daohang = new A0daohang();
            string str_abc = A0daohang.http_title(shtml, url + "&lk={ml}");
            string url_k = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                url_k = url + "?&lk={ml}&ttii={ti}" + str_abc + "&end=0";
            }
            // pub.path_df set here is the folder that "@title.txt" and miaoshu.html are written
            // into.
            pub.path_df = A0daohang.load_path(loadfile.tulaodiset("0", "", ""), url_k);
            #endregion


            string A_name = "";
            // The title file holds a "Title：" line and a "Link：" line. The link is the url cut at
            // the "{gt}{tld}&#" end marker.
            string downlink = "Title：" + http_title(shtml) + Environment.NewLine;
            downlink = downlink + "Link：" + tiqu(url, "", "{gt}{tld}&#");

            string A_name_all ="";
            //--A_JPG------------
            string B_html = B_zhanshi(shtml, url);
            string B_name = "";
            // The gallery URLs and their "B"-prefixed names are the only lists taken from the page
            // here.
            string B_jpg = jpg_to_url(B_html, url);
            B_jpg = Fuc.qu_tou_wei(B_jpg, Environment.NewLine);
            B_name = Save_filename(B_jpg, "B" + usr.half_filename("展示") + "_");
            //--B_Vedio-------

            string Bvideo_jpg ="";
            //B_Vedio_save
            B_name = Fuc.qu_tou_wei(B_name, Environment.NewLine);
            // The video address and name lists are left as "" so their lines stay empty in the
            // joined lists.
            string B_name_video ="";

            //--C_miaoshu--------------------
            string C_html_neededit = "";
            // The description text is "" here, and jpg_to_url still runs on it. Whatever that
            // returns goes into C_jpg and the C names.
            string C_jpg = jpg_to_url(C_html_neededit, url);
            C_html_neededit = A0Fc.passjava_shendu(C_html_neededit);      
            //本地次存，用于后续批量替换相对链接为绝对链接
            string C_html_needwrite = C_html_neededit;
            //html断行插入换行符
            C_html_needwrite = C_html_needwrite.Replace("\n", Environment.NewLine);
            C_html_needwrite = C_html_needwrite.Replace("\\n", Environment.NewLine);
            C_html_needwrite = A0Fc.passjava_shendu(C_html_needwrite);
            C_html_needwrite = C_html_needwrite.Replace("style=\"", "style=\"margin:0 auto;");
            //为了效率，切片html不去文本//--C_miaoshu--------------------


            //html图片替换并保存为文件名

            C_html_needwrite = C_html_needwrite + "{t}" + C_jpg;
           
            // The C prefix has no trailing "_", unlike the B prefix.
            string C_name = Save_filename( C_jpg, "C" + usr.half_filename("描述")); 


            C_name = C_name.Replace("{new2}", "");

            C_html_needwrite = C_html_needwrite + "{t}" + C_name;
            //是否完成开关

            if (usr.pic_bool("A") == false) { A_name = ""; A_name_all = ""; }
            if (usr.pic_bool("B") == false) { B_jpg = ""; B_name = ""; }
            if (usr.pic_bool("C") == false) { C_jpg = ""; C_name = ""; }

            // The same line layout as in the sibling classes keeps the address and name arrays in
            // step position for position.
            string str_ddr = A_name + Environment.NewLine + Bvideo_jpg + Environment.NewLine + B_jpg + Environment.NewLine + Environment.NewLine + C_jpg;
            string str_name = A_name_all + Environment.NewLine + B_name_video + Environment.NewLine + B_name + Environment.NewLine + Environment.NewLine + C_name;

            str_ddr = Fuc.qu_tou_wei(str_ddr, Environment.NewLine);
            str_name = Fuc.qu_tou_wei(str_name, Environment.NewLine);

            try
            {
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(str_ddr, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(str_name, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                #region  miaoshu写文件
                //---写保存描述文件
               
                bool tododd = (usr.username != null) & (usr.username != "") & (usr.username != "sampleuser");

                bool trr = usr.pic_bool("C");
                
                // miaoshu.html is written only when C is on, the C list is over 20 characters and
                // the username test passes.
                if ((trr) && (C_jpg.Length > 20)&&tododd)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html_needwrite, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                }
                //--写文件           
                System.IO.File.WriteAllText(pub.path_df + "@title.txt", downlink, System.Text.Encoding.GetEncoding("utf-8"));
                if (pub.fie_ddr.Length < 1)
                {
                    N_skip = false;
                }
                else
                {
                    N_skip = true;//完成
                }
                #endregion
            }

            catch
            {
                // An exception here gives false. The final "http" test below can still override a
                // true result but never a false one.
                N_skip = false;
            }

            // With the "(1" prefix, a found "http" sits at index 2 or higher, so a value below 1
            // means the address text has no URL at all.
            if (("(1" + str_ddr).IndexOf("http") < 1)
            {
                return false;
            }
            return N_skip;
        }
        #endregion   
       

    #region miaoshu_html 切片描述       
        /// <summary>
        /// Returns "" for "nr_check". Otherwise it narrows from the product-intro and name markers
        /// and cuts at the first of the listed end markers. nr in this class does not call it.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            if (sttype == "nr_check")
            { return ""; }
            string Redval = "";
            Redval = newtext;
            Redval = tiqu(Redval, "<img alt=\"产品介绍\" s", "");
            Redval = tiqu(Redval, "<span class=\"STYLE1\">商品名称</span> ", "");
            Redval = tiqu(Redval, "", " <h5>保税国际优势：</h5>");
            Redval = tiqu(Redval, "", " <h5>海关通关模式:</h5>");
            Redval = tiqu(Redval, "", "<div id=\"product_related\"");
            Redval = tiqu(Redval, "", "</body>");
            return Redval;
        }
    #endregion

    #region tihuan  :  html内容替换为相对路径

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc A0Fc = new A0Fc();
            return A0Fc.tihuan(C_html_needwrite, path);
        }

    #endregion

    #region B_zhanshi 切片主图    
        /// <summary>
        /// Narrows to the carousel markup between its markers and raises the "h_400,w_400" size
        /// token to "h_1000,w_1000" before A0Fc.passjava runs.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string redval = shtml;
            A0Fc A0Fc = new A0Fc();

            redval = A0Fc.tiqu(redval, "<div class=\"item active\">", ""); redval = A0Fc.tiqu(redval, "", "<span class=\"sr-only\">Next</span>");
            redval = A0Fc.tiqu(redval, "<div class=\"carousel-inner\" role=\"listbox\">", "");
            redval = A0Fc.tiqu(redval, "", "<div class=\"share-header\">");
            redval = redval = redval.Replace("h_400,w_400", "h_1000,w_1000");
            redval = A0Fc.passjava(redval);

            // Only when ".jpg" appears after position 0 is every ".png" renamed to ".xhml".
            if (redval.IndexOf(".jpg") > 0)
            {
                redval = redval.Replace(".png", ".xhml");
            }
            

            return redval;
        }
    #endregion
    
        #region 普通软件复制下来的tiqu函数 
        /// <summary>
        /// Creates a new A0Fc for each call and forwards all three arguments.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc a0fc = new A0Fc();
            return a0fc.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// Converts the second and third arguments to an item id and a base name before it forwards
        /// them.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc a0fc = new A0Fc();
            return a0fc.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }
        #endregion


        #region A_zhutu 切片主图
        /// <summary>
        /// Uses the same colour-block markers and rewrites as the sibling scraper. nr in this class
        /// does not call it.
        /// </summary>
        private string A_zhutu(string shtml, string url)
        {
            string reval = "";
            reval = tiqu(shtml, "<div class=\"buy ylbgbd mt5 goods_buy\">", "");
            reval = tiqu(reval, "", "<!-- 尺码 start -->");
            reval = tiqu(reval, "<!-- 颜色 start -->", "");
            reval = tiqu(reval, "", "<!-- 颜色 end -->");
            reval = tiqu(reval, "", "<!-- 尺码 start -->");
            reval = tiqu(reval, "", "<p class=\"prosize prosizenew\">");
            reval = tiqu(reval, "", "<div class=\"goods_erweima\">");
            reval = tiqu(reval, "<p class=\"ht31 cmnt none\">{tld}<span id=\"commentStatisticsData\" class=\"fl\">", "");
            reval = tiqu(reval, "", "src=\"http://s1.ygimg.cn/template/common/images/qrcode.png");

            reval = reval.Replace("_s.jpg?", "_X.html?");
            reval = reval.Replace("_c.jpg", "_l.jpg");
            if (reval == "") { return ""; }
            return reval;
        }
        #endregion

        #region get_itemid < 获取 商品id >
        /// <summary>
        /// Returns the id only if it parses as a 32-bit integer, and "" otherwise. For example
        /// "12345" is kept, while "12345678901" overflows and "" fails to parse, so both give "".
        /// </summary>
        public string get_itemid(string url)
        {
            string itemid = "";
            itemid=tiqu(url,"-","");
            url ="http://t?id="+itemid;
            url = url.Replace("?", "&");
            url = url + "&";

            url = url.Replace("/Product-", "/t?id=");
            url = url.Replace("/product-", "/t?id=");
            

            url = url.Replace(".shtml", "&");
            url = url.Replace(".html", "&");
            url = url.Replace(".htm", "&");
            int pid = 0;
            pid = url.IndexOf("?id=");
            if (pid <= 0) { pid = url.IndexOf("&id="); }
            if (pid > 0)
            {
                itemid = url.Substring(pid + 4, url.Length - pid - 4);
                itemid = itemid.Replace("/", "&");
            }
            itemid = itemid + "&";
            int pid2 = itemid.IndexOf("&");
            if (pid2 > 1)
            {
                itemid = itemid.Substring(0, pid2);
            }
            itemid = tiqu(itemid, "", "\"{tld}&");
            try
            {
                // Convert.ToInt32 throws on text that is not numeric or is out of range, and the
                // catch turns that into "".
                Convert.ToInt32(itemid);
            }
            catch
            { return ""; }
            return itemid;
        }
        #endregion

        #region long150 转为时间戳13位
        /// <summary>
        /// Forwards to A0Fc.long150 with the text unchanged.
        /// </summary>
        private string long150(string str)
        {
            A0Fc a0fc = new A0Fc();
            return a0fc.long150(str);
        }
        #endregion


        /// <summary>
        /// Both the id and the base name come from the same url. An id that is not numeric reaches
        /// A0Fc.base_mulu_fh as "".
        /// </summary>
        public string base_mulu(string path_df,string url )
        {
            
            A0Fc A0Fc = new A0Fc();
            return A0Fc.base_mulu_fh(path_df,get_itemid(url),get_baselink(url));
        }

        #region get_baselink <获取 商品底名> 
        /// <summary>
        /// The url is not read: the fixed name "Konga" is returned on every call.
        /// </summary>
        public string get_baselink(string url)
        {
            string s_url = null;
            s_url = "Konga";
            if (s_url.Length > 0) { return s_url; }

            s_url = s_url.Replace(":", "_");
            if (s_url == "")
            {
                s_url = "test";
            }
            s_url = s_url.Replace("?", "§");
            s_url = s_url.Replace("*", "♥");
            s_url = s_url.Replace("#", "");
            s_url = s_url.Replace("/", "_");
            s_url = s_url.Replace(".", "_");
            s_url = s_url.Replace("/", "_");
            s_url = s_url.Replace("=", "den");
            s_url = s_url.Replace("&", "lian");
            s_url = s_url.Replace("\\", "_");
            s_url = s_url.Replace("\"", "_");
            s_url = s_url.Replace("<", "_");
            s_url = s_url.Replace(">", "_");
            s_url = s_url.Replace("|", "_");
            if (s_url.Length > 50) { s_url = s_url.Substring(s_url.Length - 50, 50); }
            return s_url;
        }
        #endregion

        #region jpg_to_url jpg文件切片保存成一个url列表，用回车分隔成滴量数组        

        /// <summary>
        /// 输出文本中包含多少hhpt图片地址用交于分隔开
        /// </summary>
        public string jpg_to_url(string newtext, string uurl)
        {
            // Forwards to A0Fc.jpg_to_url. nr calls it for both the gallery and the empty
            // description text.
            A0Fc a0fc = new A0Fc();
            return a0fc.jpg_to_url(newtext, uurl);
        }

    #endregion

    #region urllink_to_url

    #region 获取a标签中包含有多少.html链接
        public string urllink_to_url(string newtext)
        {
            string todd = newtext;
            string jieguo = "";
            for (int t = 1; t < 120; t++)
            {
                if (todd.IndexOf("<a") <= 0) { break; }
                string ddd = tiqu(todd, "<a", "</a>");
                todd = todd.Replace("<a" + ddd, "");
                if ((ddd.IndexOf("http") > 0) && (ddd.IndexOf(".html") > 0))
                {
                    string dded = tiqu(ddd, "", ".html");
                    dded = tiqu(dded, "", ".html");
                    if (ddd.IndexOf("http") > 0)
                    {
                        dded = "http" + tiqu(dded, "http", "") + ".html";
                        jieguo = jieguo + dded + Environment.NewLine;
                    }
                }
            }
            jieguo = Fuc.qu_tou_wei(jieguo, Environment.NewLine);
            return jieguo;
        }
        #endregion


        #endregion

        #region 图列排列整理
        /// <summary>
        /// Forwards to A0Fc.pailiejpg with the text unchanged.
        /// </summary>
        public string pailiejpg(string newtext)
        { 
            A0Fc mya0Fc = new A0Fc();
            return mya0Fc.pailiejpg(newtext);
        }
#endregion

     #endregion
    }
}
