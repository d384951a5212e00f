/*
 * Handles product pages from one shop and returns the text that the caller names. samlldh sends
 * each request type to one handler: title, price, item id, base link, a raw HTTP fetch, or nr. nr
 * does the main work. It cuts a display section and a description section from the page and turns
 * their image and video addresses into address lists and matching save names. It stores these in
 * the static pub fields, and may write a miaoshu.html file. Most string work goes through new A0Fc
 * instances, and the results are passed between methods only as strings.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Web;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using allanor;

namespace allanor
{
    class A923_Fruitday
    {

        /// <summary>
        /// Picks a handler from sttype and returns its text. Any sttype that matches no branch
        /// returns "". "nr" and "nr_check" return the bool from nr as "True" or "False".
        /// </summary>
        public string samlldh(string strHTML,string url, string sttype)
        {
            // The lowercase form is applied before any branch runs, so every handler gets the same
            // address.
            url = url.Replace("Item.aspx", "item.aspx");

            string outresult = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                outresult = nr(strHTML, url, sttype).ToString();

            }
            else if (sttype == "http_title")
            {
                String s;
                s = strHTML;
                // Adding "#39;" and then replacing every "#39;" strips all of them from the page,
                // the added one included.
                s = (s + "#39;").Replace("#39;", "");
                outresult = http_title(s);
            }

            else if (sttype == "http_price")
            {
                outresult = http_price(strHTML,url);
            }
          
            else if (sttype == "get_itemid")
            {
                outresult = get_itemid(url);
            }

            else if (sttype == "get_baselink")
            {
                outresult = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                outresult = GetHttp(url);
            }
          


            return outresult;
        }
        public   string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url,"utf-8");
        }
   
        /// <summary>
        /// The page first goes through tiqu with only an end marker, then through a second tiqu
        /// with title markers.
        /// </summary>
        public string http_title(string chtext)
        {
           
            string ChtmpStr = tiqu(chtext, "", "{miaoshu_html}");
            ChtmpStr = tiqu(ChtmpStr, "<title>{tld}", "</title>{tld}");
            return ChtmpStr;
        }

        
        public string http_price(string chtext,string s_url)
        {
            string chtmpPirce;
            String chcurrency;
            chcurrency = "¥";
            // The value after "actualCurrentPrice" is prefixed with ¥. For example, a match of
            // 29.9 gives "¥29.9".
            chtmpPirce = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            chtmpPirce = chcurrency + chtmpPirce;
           
            // A result over 60 characters is not taken as a price, so the "price" key is tried
            // next. That result has no currency prefix.
            if (chtmpPirce.Length>60)
            {
                chtmpPirce=tiqu(chtext, "\"price\" : \"", "\", ");

            }
            else
            {
                chtmpPirce = chtmpPirce ?? "";
            }
            // If even the second attempt is over 60 characters, "..." is returned instead of a
            // long fragment.
            if (chtmpPirce.Length > 60)
            {
                chtmpPirce = "...";

            }
            return chtmpPirce;

        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc daohang1 = new A0Fc();
            return daohang1.JPG_Save_filename(ailibaba_html);
        }

        public string Save_filename(string ailibaba_html,string Zdy_title)
        {
            // Every "#" in the address text becomes "?" before A0Fc builds the file names.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc daohang1 = new A0Fc();
           
            return daohang1.Save_filename(ailibaba_html, Zdy_title);
        }

        public void swte(string shtml, string name)
        {
            A0Fc daohang1 = new A0Fc();
            daohang1.swte(shtml, name);
        }


        /// <summary>
        /// Gathers .mpg, .mp4 and .flv addresses from HTML into a newline-separated list, with no
        /// blank lines at either end. Any input under 20 characters returns "".
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length< 20)
            {return ""; }
            string tmpUrl = "";

            newtext = newtext.Replace(")", "\")");
            // The "1" prefix lifts a leading "http" from index 0 to index 1, so a page that starts
            // with it still passes the > 0 test.
            if (("1" + newtext).IndexOf("http") > 0)
            {

                // The lazy match runs from "http" to the first single quote, double quote, caret,
                // whitespace or "<". Inside the class, the caret is a literal character.
                string re1 = @"http(.*?)['""^\s^<]";
                // Each semicolon becomes a quote plus a newline, so an address followed by ";"
                // also ends there.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                MatchCollection Mc1 = Regex.Matches(newtext, re1, RegexOptions.IgnoreCase);

                for (int i2 = 0; i2 < Mc1.Count; i2++)
                {
                    string ss = Mc1[i2].Value.ToLower();
                    // Matches are compared in lowercase, so ".MP4" also counts.
                    if (ss.IndexOf(".mpg") > 0 | ss.IndexOf(".mp4") > 0 | ss.IndexOf(".flv") > 0 )
                    {

                        int shre1Length = Mc1[i2].Value.Length;
                        shre1Length -= 1;
                        string tmpss = Mc1[i2].Value.Substring(0, shre1Length);
                        // Addresses of 10 characters or fewer are dropped.
                        if (tmpss.Length > 10)
                        tmpUrl = tmpUrl + ( tmpss )+ Environment.NewLine;

                    }
                }

            }
          
            if (tmpUrl!=null) { 
            tmpUrl = tmpUrl.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            // A line that ends in ".swf" is rewritten to end in ".mp4".
            tmpUrl = tmpUrl.Replace(".swf" +Environment.NewLine, ".mp4" + Environment.NewLine);
                if (tmpUrl != null)
            {
                tmpUrl = tmpUrl.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                tmpUrl = tmpUrl.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                // The {end} marker lets a Replace remove a newline that sits just before the end.
                // Doing this twice trims up to two trailing newlines, and then the marker itself
                // is removed.
                tmpUrl = tmpUrl+ "{end}";
                tmpUrl = tmpUrl.Replace(Environment.NewLine +"{end}", "{end}");
                tmpUrl = tmpUrl + "{end}";
                tmpUrl = tmpUrl.Replace(Environment.NewLine + "{end}", "{end}");
                tmpUrl = tmpUrl + "{end}";
                tmpUrl = tmpUrl.Replace( "{end}", "");

                // The same trick with {str} removes up to two leading newlines.
                tmpUrl = "{str}"+tmpUrl;
                tmpUrl = tmpUrl.Replace("{str}" + Environment.NewLine,"{str}");
                tmpUrl = "{str}" + tmpUrl;
                tmpUrl = tmpUrl.Replace("{str}" + Environment.NewLine, "{str}");             
                tmpUrl = tmpUrl.Replace("{str}" ,"");

            }
            }
            return tmpUrl;
        }

        /// <summary>
        /// Reduces each line of addresses to a bare file name and returns them one per line. Empty
        /// lines are skipped.
        /// </summary>
        public string jpgtofilename(string newtext)
        {
            string tmpUrl = "";
            string tmpUrl2 = "";
            var re11 = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (var tstrFirst in re11)
            {

                tmpUrl = tstrFirst;

                if (tmpUrl == "") { tmpUrl = ""; } else
                {

                    var re12 = System.Text.RegularExpressions.Regex.Split(tmpUrl, "/", RegexOptions.IgnoreCase);
                    for (int i2 = 0; i2 < re12.Length; i2++)
                    {
                        if (re12[i2].IndexOf("?") > 0 || re12[i2].IndexOf("?") > 0 || i2 == re12.Length-1)
                        {
                            tmpUrl = re12[i2];
                            break;

                        }

                    }

                    tmpUrl = tmpUrl.Replace("/", "?");
                    tmpUrl = tmpUrl.Replace("(", "?");

                    tmpUrl = tmpUrl.Replace(")", "?");

                    // A segment that is only "?" becomes "_.jpg", so it still yields a name.
                    if (tmpUrl == "?") { tmpUrl = "_.jpg"; }

                    // Everything from the first "?" on is cut, so "a.jpg?x=1" becomes "a.jpg".
                    if (tmpUrl.IndexOf("?") > 0)
                    {
                        tmpUrl = tmpUrl.Substring(0, tmpUrl.IndexOf("?"));

                    }

                }

                if (tmpUrl != "")
                {
                    tmpUrl2 = (tmpUrl2 + (tmpUrl + Environment.NewLine));

                }
            }

            return tmpUrl2;

        }

        /// <summary>
        /// Builds the address and file-name lists for one page and returns false if no address
        /// contains "http". The order of steps matters. The pub fields are cleared first, path_df
        /// is set before the file write that uses it, and each group's names come from its own
        /// addresses.
        /// </summary>
        public bool nr(string shtml ,string url,string sttype)
        {
           
            A0Fc daohang1 = new A0Fc();
            bool re123 = true;

           
            // Both fields are nulled so that an early failure does not leave the previous page's
            // lists in place.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daohang = new A0daohang();
            string tmptitle_lk = daohang.http_title(shtml, url + "&lk={ml}");


            string tmpucurl = url + "&lk={ml}";
            // Without the "&ttii={ti}" marker, the address is rebuilt with "?&lk={ml}", the
            // marker, the fetched title and "&end=0". The result is passed to load_path.
            if (url.IndexOf("&ttii={ti}") <0  )
            { tmpucurl = url + "?&lk={ml}" + "&ttii={ti}" + tmptitle_lk + "&end=0"; }


            pub.path_df = daohang.load_path(loadfile.tulaodiset("0", "", ""), tmpucurl);



            string Afilenameddr = "";
            string Afiledir = "";

            string B_html_zhanshi;
            B_html_zhanshi = B_zhanshi(shtml, url);

            string B_filename;
            B_filename = "";

            string B_filename_urlwrite;
            B_filename_urlwrite = jpg_to_url(B_html_zhanshi, url);
            B_filename_urlwrite = Fuc.qu_tou_wei(B_filename_urlwrite, Environment.NewLine);
            // Display images are group B. Their names get the prefix "B", then the half-width form
            // of "展示", then "_".
            B_filename = Save_filename(B_filename_urlwrite, "B" + usr.half_filename("展示")+ "_");   //展示分类B

            string zds = B_html_zhanshi;
            // Video addresses come from the same cut display HTML, and their names use the "B_0"
            // prefix with "Vedio".
            string B_filename_urlwriteA = shipin_to_url(zds);

            B_filename = Fuc.qu_tou_wei(B_filename, Environment.NewLine);
            string B_filenameA = Save_filename(B_filename_urlwriteA, "B_0" + usr.half_filename("展示") + "Vedio");   //视频展示分类B


            string C_miaoshu_html;
            C_miaoshu_html = "";

            string ms = shtml;
           
            // With nr_check, miaoshu_html returns "", so the description group is empty.
            C_miaoshu_html = miaoshu_html(ms, url, sttype);
          

            // Image addresses are read from the full description HTML, before the {mainhtml} cut
            // and the passjava_shendu step.
            string s2332 = jpg_to_url(C_miaoshu_html, url);
            C_miaoshu_html = tiqu(C_miaoshu_html, "",  "{mainhtml}");
            
            C_miaoshu_html = daohang1.passjava_shendu(C_miaoshu_html);
            string C_miaoshu_htmlnn;
            C_miaoshu_htmlnn = C_miaoshu_html;
            C_miaoshu_htmlnn = C_miaoshu_htmlnn.Replace("\n", Environment.NewLine);

            // This turns the two-character sequence backslash-n into a real line break.
            C_miaoshu_htmlnn = C_miaoshu_htmlnn.Replace("\\n", Environment.NewLine);
            C_miaoshu_htmlnn = daohang1.passjava_shendu(C_miaoshu_htmlnn);

            // "margin:0 auto;" is added at the start of every inline style attribute.
            C_miaoshu_htmlnn = C_miaoshu_htmlnn.Replace("style=\"", "style=\"margin:0 auto;");

            string C_miaoshu_htmlS;
            C_miaoshu_htmlS = C_miaoshu_htmlnn;

            string C_html_xinjianshiS;


            //下面这文件里图片就可以了格式 替换
            s2332 = s2332.Replace("{jp}{mulu123}", ".jpg?{mulu123}");
            s2332 = s2332.Replace("{pg}{mulu123}", ".png?{mulu123}");
            s2332 = s2332.Replace("{gf}{mulu123}", ".gif?{mulu123}");


            C_html_xinjianshiS = C_miaoshu_htmlS + "{t}" + s2332;
            string C_filename;

            string dtstitle;
            dtstitle = "";


            C_filename = Save_filename(s2332, "C" + usr.half_filename("描述") + dtstitle);
            C_filename = C_filename.Replace("{new2}", "");

            string C_html_xinjian;
            C_html_xinjian = C_html_xinjianshiS + "{t}" + C_filename;


            string C_filename_urlwrite = s2332;

            string A4page_copyurl, B3page_copyurl;

            // A group that is turned off empties both its address text and its file names, so
            // fie_ddr and fie_name keep the same count.
            if (!usr.pic_bool("A")) { Afilenameddr = "" ; Afiledir = ""; }
            if (!usr.pic_bool("B")) { B_filename_urlwrite = ""; B_filename = ""; }
            if (!usr.pic_bool("C")) { C_filename_urlwrite = ""; C_filename = ""; }

            // Addresses are joined in this slot order: A, video, B, a blank line, then C. The
            // names on the next line use the same slot order.
            A4page_copyurl = Afilenameddr + Environment.NewLine + B_filename_urlwriteA + Environment.NewLine + B_filename_urlwrite + Environment.NewLine + Environment.NewLine  + C_filename_urlwrite;
            B3page_copyurl = Afiledir +  Environment.NewLine + B_filenameA + Environment.NewLine + B_filename + Environment.NewLine + Environment.NewLine + C_filename;
            

            A4page_copyurl = Fuc.qu_tou_wei(A4page_copyurl, Environment.NewLine);
            B3page_copyurl = Fuc.qu_tou_wei(B3page_copyurl, Environment.NewLine);


            try
            {
                
                // The two strings are split on line breaks into the arrays that pub holds.
                pub.fie_ddr = Regex.Split(A4page_copyurl, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(B3page_copyurl, Environment.NewLine, RegexOptions.IgnoreCase);
                // The non-short-circuit & still holds for a null username, because comparing null
                // with != does not throw.
                bool isGoLive = usr.username != null & usr.username != "" & usr.username != "tldtest";
                

                // miaoshu.html is written only when group C is on, the C address text is over 20
                // characters, and the user is live.
                if ((usr.pic_bool("C")) & (C_filename_urlwrite.Length > 20) & ( isGoLive))
                {

                    // The file is written as UTF-8 into the folder set by load_path above.
                    System.IO.File.WriteAllText((pub.path_df + "miaoshu.html"), tihuan(C_html_xinjian, pub.path_df), Encoding.GetEncoding("utf-8"));

                }



                if ((pub.fie_ddr.Length < 1))
                {

                    re123 = false;

                };
            }
            catch
            {
               
                re123 = false;
            }
          

            // With the "(1" prefix, any "http" is at index 2 or later, so an index below 1 means
            // none is present. In that case false is returned whatever re123 holds.
            if (("(1" + A4page_copyurl).IndexOf("http") < 1)
            {  return false; }
            return re123;

        }

        /// <summary>
        /// Returns the page's description HTML by feeding the page through a fixed series of tiqu
        /// calls. Each call gets the previous result and one start or end marker.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            if (sttype == "nr_check")
            { return ""; }
            string web_text = "";


            web_text = newtext;


            web_text = tiqu(web_text, "<!-- 焦点图结束 -->", "");

            web_text = tiqu(web_text, "<!-- 产品信息 -->", "");

            web_text = tiqu(web_text, " <!-- 产品信息结束 -->", "");

            web_text = tiqu(web_text, "<div class=\"product-info pull-left\">", "");


            web_text = tiqu(web_text, "", "<div class=\"detail-user-title  clearfix\">");


            web_text = tiqu(web_text, "", "<div class=\"detail-title00 pull-left\">");
            

            web_text = tiqu(web_text, "", "<div class=\"nocomm\">正在加载 ......</div>");
           
            //将提取出来的图片src取消，并换给图片加载链接
            web_text = web_text.Replace("src=\"/images/common/default.png\"", "");
            web_text = web_text.Replace("data-original=\"", "src=\"");
            web_text = web_text.Replace("default.png", "x.html");
            
            web_text = tiqu(web_text, "<div class=\"good-comments\">", "");

            web_text = tiqu(web_text, "", "<ul class=\"no2\" style=\"display: none;\">");


            web_text = tiqu(web_text, "</style>", "");

            web_text = tiqu(web_text, "", "</body>");


            return web_text;

        }

        public string tihuan(string C_html_needwrite,string path)
        {
            A0Fc daohang1 = new A0Fc();

            return daohang1.tihuan(C_html_needwrite, path);
        }

        /// <summary>
        /// Returns the display section, found by a series of tiqu markers around the focus-image
        /// block, and then runs it through passjava.
        /// </summary>
        public string B_zhanshi(string shtml,string url)
        {
            string B_html_zhanshi = shtml;
            A0Fc daohang1 = new A0Fc();
         

            B_html_zhanshi = tiqu(B_html_zhanshi, " <!-- 水果信息开始 -->", "");


            B_html_zhanshi = tiqu(B_html_zhanshi, "<div class=\"content typepage clearfix\">", "");


            B_html_zhanshi = tiqu(B_html_zhanshi, "<div id=\"MyFocus\" class=\"pull-left\">", "");


            B_html_zhanshi = tiqu(B_html_zhanshi, "<!-- 焦点图开始 -->", "");

            B_html_zhanshi = tiqu(B_html_zhanshi, "", "<!-- 焦点图结束 -->");

            B_html_zhanshi = tiqu(B_html_zhanshi, "", "<!-- 产品信息 -->");

            B_html_zhanshi = tiqu(B_html_zhanshi, "", "<div class=\"product-info pull-left\">");



            B_html_zhanshi =B_html_zhanshi.Replace("/panel.png\"", "/x.html\"");
            
            B_html_zhanshi = B_html_zhanshi.Replace("/panel.png\"", "/x.html\"");
            B_html_zhanshi = tiqu(B_html_zhanshi, "<ul class=\"tuul\">", "");
            // Every "370x370" in the cut display HTML is rewritten to "1000x1000".
            B_html_zhanshi = B_html_zhanshi.Replace("370x370", "1000x1000");
            


            B_html_zhanshi = daohang1.passjava(B_html_zhanshi);

            return B_html_zhanshi;


        }

        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc daohang1 = new A0Fc();
            return daohang1.tiqu(shtml, bfji, btji);

        }

        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc daohang1 = new A0Fc();
            return daohang1.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }


        /// <summary>
        /// The markers and rewrites used depend on whether the address contains ".gap.cn" or
        /// ".gap.com". Any other address returns "".
        /// </summary>
        private string A_zhutu(string shtml,string url)
        {
            string tmp1;
            tmp1 = "";
            if (url.IndexOf(".gap.cn") > 0)
            {

               
                tmp1 = tiqu(shtml, "<p class=\"availability\">", "");
                
                tmp1 = tiqu(tmp1, "input id=\"color_attribute_id\" name=\"super_attribute\"", "");

                tmp1 = tiqu(tmp1, "<div class=\"dt\">颜色：", "");

                tmp1 = tiqu(tmp1, "", "<div id=\"price_options_list\" style=\"display: none; \"></div>");

                tmp1 = tiqu(tmp1, "", "<span class=\"choose\" id=\"show_choose_size\">");

                tmp1 = tmp1.Replace("src=\"https://www.gap.cn/media/catalog/colorblock/", "x.html\" ");

                tmp1 = tmp1.Replace(" Ig=\"", "src =\"");
              
                
            }

            else if (url.IndexOf(".gap.com") > 0)
            {

                tmp1 = tmp1.Replace("\"largeImagePath\":\"/", "\"largeImagePath\":\"https://www.gap.com/");
                tmp1 = tiqu(shtml, "var gap = window.gap || {};", "");

                tmp1 = tiqu(tmp1, "gap.productErrors = {\"catalog.product.", "");

                tmp1 = tiqu(tmp1, "", "main\":");

                tmp1 = tiqu(tmp1, "", "<div class=\"page - content nav - shiftee\">");

                tmp1 = tmp1.Replace("src=\"https://www.gap.cn/media/catalog/colorblock/", "x.html\" ");

                tmp1 = tmp1.Replace(" Ig=\"", "src =\"");
                
            }
            if (tmp1 == "") { return ""; }

            return tmp1;
        }

        /// <summary>
        /// Finds the id in an address. For example, "item.aspx?id=45&amp;x=1" becomes
        /// "item.aspx&amp;id=45&amp;x=1&amp;" and gives "45". "/index/123.html" is first rewritten
        /// to "?id=123&amp;&amp;" and gives "123".
        /// </summary>
        public string get_itemid(string url)
		{
			string get_id = "";

			// Every "?" becomes "&", so a query-string id is found through "&id=". The "?id="
			// search only finds the "/index/" rewrite.
			url = url.Replace("?", "&");
			url = url + "&";
			if (url.IndexOf("/index/") > 0)
            {
                url = url.Replace("/index/", "?id=");
                url = url.Replace(".html", "&");
            }

			int get_id_dw = 0;
			get_id_dw = url.IndexOf("?id=");
			if (get_id_dw <= 0)
            {
                get_id_dw = url.IndexOf("&id=");
            }


			if (get_id_dw > 0)
			{
				// The 4 skips the "?id=" or "&id=" marker itself.
				get_id = url.Substring(get_id_dw + 4, url.Length - get_id_dw - 4);
				get_id = get_id.Replace("/", "&");
			}


			get_id = get_id + "&";
			int get_id_dw2 = get_id.IndexOf("&");
			// The cut happens only when "&" is past index 1, so a one-character id keeps its
			// trailing "&" at this step.
			if (get_id_dw2 > 1)
            {
                get_id = get_id.Substring(0, get_id_dw2);
            }

            get_id = tiqu(get_id, "", "\"{tld}&");

            return get_id;
		}

      

        private  string long150(string str)
        {
            A0Fc daohang1 = new A0Fc();
            return daohang1.long150( str);

        }
        
        public string base_mulu(string path_df, string url)
        {

            A0Fc daohang1 = new A0Fc();
            return daohang1.base_mulu_fh(path_df,get_itemid(url), get_baselink(url));
            
        }

        /// <summary>
        /// Always returns "Fruitday", because that constant is non-empty and the check at the start
        /// returns it at once.
        /// </summary>
        public string get_baselink(string url)
        {
            string itemid = null;
            itemid = "Fruitday";
           
            if (itemid.Length>0) { return itemid; }
            itemid = itemid.Replace(":", "_");
            if (itemid == "") { itemid = "test"; }
            itemid = itemid.Replace("?", "§");
            itemid = itemid.Replace("*", "♥");
            itemid = itemid.Replace("#", "");
            itemid = itemid.Replace("/", "_");
            itemid = itemid.Replace(".", "_");
            itemid = itemid.Replace("/", "_");
            itemid = itemid.Replace("=", "den");
            itemid = itemid.Replace("&", "lian");
            itemid = itemid.Replace("\\", "_");
            itemid = itemid.Replace("\"", "_");
            itemid = itemid.Replace("<", "_");
            itemid = itemid.Replace(">", "_");
            itemid = itemid.Replace("|", "_");
            if (itemid.Length > 50 )
            {
                itemid = itemid.Substring(itemid.Length - 50, 50);

            }

            return itemid;
        }

        public string jpg_to_url(string newtext,string uurl)
        {
            A0Fc daohang1 = new A0Fc();
            return daohang1.jpg_to_url(newtext,uurl);
        }

        /// <summary>
        /// Lists the http addresses that end in ".html" and appear in anchor tags, one per line. At
        /// most 119 anchors are read.
        /// </summary>
        public string urllink_to_url(string newtext)
        {
            string tmpstr = newtext;
            string tmpstr2 = "";
            for (int i23 = 1; i23 < 120; i23++)
            {
                // The loop stops when "<a" is missing, or when it appears only at index 0.
                if (tmpstr.IndexOf("<a") <= 0)
                {
                    break;
                }

                string s232332p = tiqu(tmpstr, "<a", "</a>");
                // The anchor text is removed from the rest of the HTML, so the next pass finds a
                // later anchor. Replace removes every identical copy too.
                tmpstr = tmpstr.Replace("<a" + s232332p, "");
                if (s232332p.IndexOf("http") > 0 & s232332p.IndexOf(".html") > 0)
                {

                    string s23233p = tiqu(s232332p, "", ".html");

                    s23233p = tiqu(s23233p, "", ".html");

                    if (s232332p.IndexOf("http") > 0)
                    {
                        s23233p = "http" + tiqu(s23233p, "http", "") + ".html";
                        tmpstr2 = tmpstr2 + s23233p + Environment.NewLine;
                    }
                }

            }
            tmpstr2 = Fuc.qu_tou_wei(tmpstr2, Environment.NewLine);
            return tmpstr2;
        }

        public string pailiejpg(string newtext)
        {

            A0Fc daohang1 = new A0Fc();

            return daohang1.pailiejpg(newtext);
        }
       

    }


}
