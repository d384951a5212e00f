/*
 * Scrapes a product page in one of several ways, chosen by a keyword passed to samlldh: title,
 * price, item id, base folder name, a raw page fetch, or the full extraction in nr. nr cuts the
 * page HTML into three sections: the colour-swatch block from A_zhutu, the gallery from B_zhanshi
 * and the description from miaoshu_html. It turns each section into a list of image or video URLs
 * and a matching list of file names. It stores the two lists in pub.fie_ddr and pub.fie_name, and
 * pub.path_df is the folder that every file it writes goes into. Most other members are thin
 * wrappers that create a new A0Fc on each call and forward to it.
 */
namespace allanor
{
    #region using
    using System;
    using System.Windows.Forms;
    #endregion
    /// <summary>
    /// Has no fields of its own. Calls share state only through the pub members that nr overwrites.
    /// </summary>
    class A924_Yougou
    {
    #region samlldh     
        /// <summary>
        /// Returns "" for any sttype not listed below. Both "nr" and "nr_check" return nr's bool as
        /// the text "True" or "False". The two differ only inside miaoshu_html, which returns an
        /// empty description for "nr_check".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            // Runs before every branch, so get_itemid, get_baselink and nr all see the lower-case
            // page name.
            url = url.Replace("Item.aspx", "item.aspx");

            string Moshilei_html = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                Moshilei_html = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string newtext = strHTML;
                // Appending "#39;" and then removing every occurrence deletes all "#39;" runs from
                // the page, the appended one included. For example "a&#39;b" becomes "a&b".
                newtext = newtext + "#39;";
                newtext = newtext.Replace("#39;", "");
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
        /// Passes the fixed encoding name "utf-8" to pub.GetHttpWebRequest_aotu and returns its
        /// result unchanged.
        /// </summary>
        public string GetHttp(string url)  //GetHttpWebRequest 加入cookies
        {
            //向远程服务器 发送get请求
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        #endregion

    #region 抠数据与正则逻辑     
     
    #region http_title, chtext新页面的文本  chtiqu目标截取       
        /// <summary>
        /// Makes two cuts with tiqu: first up to the "{miaoshu_html}" marker, then between the
        /// title-tag markers. How the "{tld}" parts of a marker are read is decided inside
        /// A0Fc.tiqu.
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
        /// The "¥" sign is added before the length test, so a 59-character extract becomes 60 and
        /// is kept. An 80-character extract becomes 81, and the "&amp;yen; " fallback is used
        /// instead. The fallback gets no "¥" sign, and if it is also over 60 characters the result
        /// is "...".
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
        /// <summary>
        /// Forwards to A0Fc.JPG_Save_filename with no change to the text.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc a0fc = new A0Fc();
            return a0fc.JPG_Save_filename(ailibaba_html);

        }
    #endregion
        #region Save_filename jpg文件切片保存成名字列表，用回车分隔成滴量数组        
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Every "#" becomes "?" before the list reaches A0Fc.Save_filename, so the callee sees
            // both characters as one and the same.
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
        /// Collects .mpg, .mp4 and .flv addresses from HTML and returns them one per line, with no
        /// blank lines and no newline at the start or end. Input shorter than 20 characters returns
        /// "" at once.
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length < 20)
            { return ""; }
            string newtext2 = "";
            // Putting a quote before each ")" makes an address written inside parentheses end at a
            // character that the pattern below treats as a terminator.
            newtext = newtext.Replace(")", "\")");
            if (("1" + newtext).IndexOf("http") > 0)
            {
                // 要匹配的内容，取结尾为止 
                string pattern = @"http(.*?)['""^\s^<]";

                // Turning each ";" into a quote plus a newline ends an address at a semicolon too.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                // The pattern matches lazily from "http" up to the first quote, caret, whitespace
                // or "<", and the match includes that terminator.
                System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(newtext, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                for (int mat = 0; mat < matchs.Count; mat++)
                {
                    string m_url_s = matchs[mat].Value.ToLower();
                    if (m_url_s.IndexOf(".mpg") > 0 || m_url_s.IndexOf(".mp4") > 0 || m_url_s.IndexOf(".flv") > 0)
                    {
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

            if (newtext2 != null)
            {
                // Collapses blank lines and changes ".swf" at the end of a line to ".mp4".
                newtext2 = newtext2.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                newtext2 = newtext2.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                if (newtext2 != null)
                {
                    newtext2 = newtext2.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    newtext2 = newtext2.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    // The "{end}" sentinel strips up to two trailing newlines. The "{str}" steps
                    // below strip up to two leading newlines in the same way.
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
                    // "(" and ")" become "?" so the cut below also stops there. A segment that is
                    // just "?" is named "_.jpg". A segment that starts with "?" is kept whole,
                    // because the cut needs "?" after position 0.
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
        /// Builds the image and video download lists for the page and writes the link and
        /// description files. It returns true only when the splits and writes succeed and the
        /// collected URL text contains "http".
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        { 
            #region 初始化变量
            A0Fc A0Fc = new A0Fc();
            bool N_skip = true;
            // Clears the shared lists first, so a caller sees null rather than the previous page's
            // lists if an exception happens before they are set again.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang A0daohang = new A0daohang();
            // Builds url_k with "&lk={ml}". Unless the url already carries "&ttii={ti}", it
            // instead appends the query, the value from A0daohang.http_title and "&end=0". The
            // result of load_path becomes pub.path_df, the prefix of every file path written
            // below.
            string str_abc = A0daohang.http_title(shtml, url + "&lk={ml}");
            string url_k = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                url_k = url + "?&lk={ml}&ttii={ti}" + str_abc + "&end=0";
            }
            pub.path_df = A0daohang.load_path(loadfile.tulaodiset("0", "", ""), url_k);
            #endregion


            string strHTML = shtml;

            string ztu = A_zhutu(strHTML, url);

            //A_saveit----------
            string A_name = "";
            string txt = tiqu(ztu, " class=\"select\"", "</a>");
            txt = tiqu(txt, " data-name=\"{tld} alt=\"", "\"");

            string httodd1 = ztu;
            httodd1 = jpg_to_url(httodd1, url);
            httodd1 = Fuc.qu_tou_wei(httodd1, Environment.NewLine);
            string[] Newjgs1 = System.Text.RegularExpressions.Regex.Split(httodd1, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string downlink = "可以复制以下链接，下载对应图片："+Environment.NewLine;   
            for (int u = 0; u < Newjgs1.Length; u++)
            {
                // A URL list shorter than 10 characters counts as empty, so the loop adds nothing.
                if (httodd1.Length < 10)
                { break; }
                // Finds the anchor that follows this image URL and pulls out its title or alt
                // text, which becomes the variant name d1.
                string td = tiqu(ztu, Newjgs1[u], "<a{tld}</a>");
                
                td = tiqu(td, "title=\"{tld}title='{tld}alt=\"{tld}alt='", " ");
                td = tiqu(td, "", "\"{tld}>");
                string d1 = td;
                
                // Each A entry has the form "URL?{ok123}name{ok123}". This combined line goes into
                // both the address list and Save_filename.
                td = Newjgs1[u] + "?{ok123}" + td + "{ok123}";
                A_name = A_name + td + Environment.NewLine;
                // Looks at the text before this URL, from its "<a" on. An "html'" in it means
                // another variant with its own page link. Otherwise the current page url is used.
                string todd1= tiqu(ztu, "", Newjgs1[u]);                         
                todd1 = tiqu(todd1, "<a", "");               
                if(todd1.IndexOf("html'")>0)//其他款商品，根据名称获取页面链接                
                {
                    todd1=tiqu(todd1, "href=\"{tld}href='", "'{tld}\"{tld}#{tld}&");                                      
                    downlink = downlink + d1 + "(....)" + Environment.NewLine;
                    downlink=downlink+"下载地址（其他）："+todd1+Environment.NewLine+Environment.NewLine +Environment.NewLine;
                }
                else //这款商品，不需要匹配链接 
                {                   
                    todd1=url;   
                    todd1=tiqu(todd1,"","'{tld}\"{tld}#{tld}&");
                    downlink = downlink + d1 + "(" + http_title(shtml).Replace(txt, d1) +")"+ Environment.NewLine;
                    downlink=downlink+"下载地址（本产品）："+todd1+Environment.NewLine+Environment.NewLine +Environment.NewLine;
                }
            }
            A_name = Fuc.qu_tou_wei(A_name, Environment.NewLine);
            // The A names are built from the same lines as A_name, using an "A" prefix.
            string A_name_all = Save_filename(A_name, "A" + usr.half_filename("产品") + "_");
            //--A_JPG------------
            string B_html = B_zhanshi(shtml, url);
            string B_name = "";
            string B_jpg = jpg_to_url(B_html, url);
            B_jpg = Fuc.qu_tou_wei(B_jpg, Environment.NewLine);
            B_name = Save_filename(B_jpg, "B" + usr.half_filename("展示") + "_");
            //--B_Vedio-------

            string Bvideo_txt = B_html;
            // Video addresses come from the gallery HTML, not from the description.
            string Bvideo_jpg = shipin_to_url(Bvideo_txt);
            //B_Vedio_save
            B_name = Fuc.qu_tou_wei(B_name, Environment.NewLine);
            string B_name_video = Save_filename(Bvideo_jpg, "B_0" + usr.half_filename("展示") + "Vedio");

            //--C_miaoshu--------------------
            string C_html_neededit = "";
            string strHTML2 = shtml;
            // Returns "" when sttype is "nr_check", so the description lists below are built from
            // empty text.
            C_html_neededit = miaoshu_html(strHTML2, url, sttype);
            // Image URLs are taken before the description is cut at the "{mainhtml}" marker.
            string C_jpg = jpg_to_url(C_html_neededit, url);
            //html去文本
            C_html_neededit = tiqu(C_html_neededit, "", "{mainhtml}");
            C_html_neededit = A0Fc.passjava_shendu(C_html_neededit);      
            //本地次存，用于后续批量替换相对链接为绝对链接
            string C_html_needwrite = C_html_neededit;
            //html断行插入换行符
            C_html_needwrite = C_html_needwrite.Replace("\n", Environment.NewLine);
            // Both real newline characters and literal backslash-n sequences become
            // Environment.NewLine.
            C_html_needwrite = C_html_needwrite.Replace("\\n", Environment.NewLine);
            C_html_needwrite = A0Fc.passjava_shendu(C_html_needwrite);
            // Puts "margin:0 auto;" at the front of every inline style.
            C_html_needwrite = C_html_needwrite.Replace("style=\"", "style=\"margin:0 auto;");
            //为了效率，切片html不去文本//--C_miaoshu--------------------


            //html图片替换并保存为文件名

            C_jpg = C_jpg.Replace("{jp}{mulu123}", ".jpg?{mulu123}");
            // Turns the {jp}, {pg} and {gf} tokens that come before "{mulu123}" into ".jpg?",
            // ".png?" and ".gif?".
            C_jpg = C_jpg.Replace("{pg}{mulu123}", ".png?{mulu123}");
            C_jpg = C_jpg.Replace("{gf}{mulu123}", ".gif?{mulu123}");
            // Joins the HTML, the URL list and the name list with "{t}". This joined text is what
            // tihuan receives when miaoshu.html is written.
            C_html_needwrite = C_html_needwrite + "{t}" + C_jpg;
            string addjpgname = "";
            string C_name = Save_filename( C_jpg, "C" + usr.half_filename("描述") + addjpgname); 


            C_name = C_name.Replace("{new2}", "");

            C_html_needwrite = C_html_needwrite + "{t}" + C_name;
            //是否完成开关

            if (usr.pic_bool("A") == false) { A_name = ""; A_name_all = ""; }
            if (usr.pic_bool("B") == false) { B_jpg = ""; B_name = ""; }
            if (usr.pic_bool("C") == false) { C_jpg = ""; C_name = ""; }

            // Both strings are built in the same order with the same separators, including the
            // blank line before C. Position i in pub.fie_ddr therefore lines up with position i in
            // pub.fie_name only as far as each name list has one line per URL.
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
                
                if ((trr) && (C_jpg.Length > 20)&&tododd)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html_needwrite, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                }
                //--写文件           
                System.IO.File.WriteAllText(pub.path_df + "A同款对应下载链接.txt", downlink, System.Text.Encoding.GetEncoding("utf-8"));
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
                // Any exception from the splits or the file writes makes the result false. The "no
                // http" test below still runs after it.
                N_skip = false;
            }

            // The "(1" prefix puts any real match at index 2 or higher, so "< 1" means "http" was
            // not found. In that case the result is false whatever N_skip holds.
            if (("(1" + str_ddr).IndexOf("http") < 1)
            {
                return false;
            }
            return N_skip;
        }
        #endregion   
       

    #region miaoshu_html 切片描述       
        /// <summary>
        /// Narrows the page with three start markers, then cuts at each end marker in turn, so the
        /// text stops at the first of those markers found. The uurrll parameter is not read.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            if (sttype == "nr_check")
            { return ""; }
            string Redval = "";
            Redval = newtext; 
            Redval = tiqu(Redval, "<div class=\"goods_lc_box\">", "");
            Redval = tiqu(Redval, "<!--商品详情开始-->", "");
            Redval = tiqu(Redval, "<div class=\"goods_lc_item\">", "");
            Redval = tiqu(Redval, "", "<!-- 品牌介绍end -->");
            Redval = tiqu(Redval, "", "<!--商品点评start-->");
            Redval = tiqu(Redval, "", "<div class=\"goods_lc_item\" id=\"goods_lc_bz\">");
            Redval = tiqu(Redval, "", "<div class=\"goods_lc_item\" id=\"goods_comment\">");
            Redval = tiqu(Redval, "", "</body>");
            return Redval;
        }
    #endregion

    #region tihuan  :  html内容替换为相对路径

        /// <summary>
        /// Forwards the joined description text and the target folder to A0Fc.tihuan.
        /// </summary>
        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc A0Fc = new A0Fc();
            return A0Fc.tihuan(C_html_needwrite, path);
        }

    #endregion

    #region B_zhanshi 切片主图    
        /// <summary>
        /// Cuts the gallery region between its start and end markers, then rewrites "_m.jpg" to
        /// "_l.jpg" and "_t.jpg" to "_x.html" before A0Fc.passjava runs.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string redval = shtml;
            A0Fc A0Fc = new A0Fc();
            redval = tiqu(redval, "<!-- 图片列表 start -->", "");
            redval = tiqu(redval, "", "<!-- 图片列表 end -->");
            redval = tiqu(redval, "", "<!--新分享2016-02-18 end-->");
            redval = tiqu(redval, "<div id=\"spec-list\" class=\"myspeclist\">", "");
            redval = redval.Replace("_m.jpg", "_l.jpg");
            redval = redval.Replace("_t.jpg", "_x.html");
            redval = A0Fc.passjava(redval);
            return redval;
        }
    #endregion
  
    #region 普通软件复制下来的tiqu函数 
        /// <summary>
        /// Each call creates a new A0Fc, so no cutting state is kept between calls.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc a0fc = new A0Fc();
            return a0fc.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// The second and third arguments are first turned into an item id and a base name before
        /// they reach A0Fc.tiqur.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc a0fc = new A0Fc();
            return a0fc.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }
        #endregion



        #region A_zhutu 切片主图
        /// <summary>
        /// Cuts the colour-swatch block between its comment markers. It then rewrites "_s.jpg?" to
        /// "_X.html?" and "_c.jpg" to "_l.jpg". If none of the markers match, the cuts can leave
        /// "", and "" is returned.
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

        #region get_itemid < 获取 yougou商品id >
        public string get_itemid(string url)
        {
            string itemid = "";
            // Every "?" becomes "&" first, so the "?id=" search below can only find the one that
            // the "/sku" rewrite adds.
            url = url.Replace("?", "&");
            url = url + "&";

            url = url.Replace("/sku", "/sku?id=sku");

            url = url.Replace(".shtml", "&");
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
        /// Derives both the item id and the base name from the same url before forwarding them with
        /// the folder.
        /// </summary>
        public string base_mulu(string path_df,string url )
        {
            
            A0Fc A0Fc = new A0Fc();
            return A0Fc.base_mulu_fh(path_df,get_itemid(url),get_baselink(url));
        }

        #region get_baselink <获取 yougou商品底名> 
        /// <summary>
        /// Builds "Yougou_" plus the path segment after the host marker. It then replaces
        /// characters such as ":", "/", ".", "?", "*", "=" and "&amp;" with safe text. For example,
        /// the segment "c-x.y" gives "Yougou_c-x_y".
        /// </summary>
        public string get_baselink(string url)
        {
            string s_url = null;
            s_url = "Yougou";
            string type = tiqu(url, "yougou.com/", "/");
            s_url = s_url + "_"+type;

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
            // Names longer than 50 characters keep only their last 50 characters.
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
            // Forwards the HTML and the page url to A0Fc.jpg_to_url and returns its list.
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
