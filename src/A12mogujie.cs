/*
 * Turns product pages into image download lists. samlldh maps a request type to a method. Its main
 * path, nr, removes square size suffixes from the page HTML and builds three sections: A from the
 * attribute data (A_zhutu, then jpg_to_url_forzhutu), B from the top-images block (B_zhanshi, then
 * jpg_to_url), and C from a detail-info request keyed by get_itemid. JPG_Save_filename and
 * Save_filename turn each section into a URL list and a file-name list. nr clears pub.fie_ddr and
 * pub.fie_name first, stores the joined lists there as arrays, and returns whether any http URL
 * was found. Almost every cut goes through tiqu, section A passes url{ok123}label{ok123} records
 * between methods, and get_itemid, get_baselink and base_mulu derive an id and a folder name from
 * a URL.
 */
using System;
using System.Text;
using System.Windows;
namespace allanor
{
    /// <summary>
    /// Keeps no instance fields. Every result that outlives a call is written to pub's members
    /// through the type name, so separate instances of this class read and overwrite the same
    /// lists.
    /// </summary>
    class A12mogujie
    {        
        //---------------------------------
        // 通用 - 内容识别处理
        //---------------------------------
        //执行内容识别
        public string samlldh(string strHTML, string url, string sttype)
        {
            // Stays empty when sttype matches none of the branches below, so an unknown request
            // type yields "" rather than an error.
            string neirong = "";            
            if (sttype == "nr" | sttype == "nr_check")
            {
                // nr's bool becomes the text "True" or "False". Its lists go to pub.fie_ddr and
                // pub.fie_name, not into this string, and "nr_check" runs exactly the same pass as
                // "nr".
                neirong = nr(strHTML, url).ToString();
            }else if (sttype == "http_title"){  //取标题
                neirong = http_title(strHTML);
            }else if (sttype == "http_price")//取价格
            {
                neirong = http_price(strHTML,url);
            }else if (sttype == "get_itemid")//取itemid
            {
                neirong = get_itemid(url);
            }else if (sttype == "get_baselink")//目录名
            {
                neirong = get_baselink(url);
            }else if (sttype == "GetHttp")//Http
            {
                neirong = GetHttp(url);
            }
            return neirong;
        }//------------------------------
        //执行GEThtml
        public string GetHttp(string url)
        {
            // This is the only network read made from this class; the description fetch in nr and
            // the GetHttp request type both go through it.
            return pub.GetHttpWebRequestutf8(url) ;
        }
        //取标题
        public  string http_title(string chtext)
        {
          
            // IndexOf must be above 0, so a page whose text starts with the marker takes the
            // <title> path. Each tiqu step leaves the text as it is when its marker is missing, so
            // the chain narrows in stages: after goods-title, before the first closing span, after
            // the itemprop name span, and finally between a '>' and the next '</'.
            if (chtext.IndexOf("goods-title") > 0)
            {                
                    string title05 = tiqu(chtext, "goods-title", "");
                    title05 = tiqu(title05, "", "</span>");
                    title05 = tiqu(title05, "", "</span>");
                    title05 = tiqu(title05, "<span itemprop=\"name\">", "");
                    title05 = tiqu(title05, "", "</");
                    title05 = tiqu(title05, "<span", "</");
                    title05 = tiqu(title05, "", "</");
                    title05 = tiqu(title05, ">", "</");
                    return title05;
            }
            else
            {                
                // The trailing {tld} yields an empty marker that tiqu skips, so this is the text
                // between <title> and </title>. With neither marker present, the whole page comes
                // back.
                string title05 = tiqu(chtext, "<title>{tld}", "</title>{tld}");
                return title05;
            }     
           
        }
        //取得价格
        public string http_price(string chtext,string s_url)
        {
            // Takes what follows the J_NowPrice marker up to the first </span>. Both branches end
            // by keeping the text after the first '>': J_NowPrice" class="p">59.00</span> gives "
            // class="p">59.00 and then 59.00.
            string title05 = tiqu(chtext, "J_NowPrice{tld}", "</span>");
            if (title05.Length > 60)
            {
                title05 = "";
                title05 = tiqu(chtext, "J_NowPrice{tld}", "</span>");
                title05 = tiqu(title05, ">", "");
            }
            else
            {
                title05 = tiqu(title05, ">", "");
            }
            return title05;
        }
        //抓取JPG保存文件imglist,层级压缩 
        public string JPG_Save_filename(string ailibaba_html)
        {
            string savefile_path_imglist = "";
            string line = "";
            // From each line that has {ok123} after its first character, keeps only the part
            // before the first marker, which is the image URL in the records built by
            // jpg_to_url_forzhutu. Lines without the marker are dropped.
            foreach (string line_text in System.Text.RegularExpressions.Regex.Split(ailibaba_html, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                line = line_text;
                if (line.IndexOf("{ok123}") > 0)
                {
                    line = System.Text.RegularExpressions.Regex.Split(line, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
                    savefile_path_imglist = savefile_path_imglist + line + Environment.NewLine;
                }
            }
            // Two passes of collapsing doubled newlines squeeze runs of up to four line breaks to
            // one; runs of five or more keep extra breaks.
            savefile_path_imglist = savefile_path_imglist.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            savefile_path_imglist = savefile_path_imglist.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            // The {end} sentinel anchors the string end. Each of the two passes strips one newline
            // just before it, so up to two trailing breaks go, and the third step removes every
            // sentinel.
            savefile_path_imglist = (savefile_path_imglist + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            savefile_path_imglist = (savefile_path_imglist + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            savefile_path_imglist = (savefile_path_imglist + "{end}").Replace("{end}", "");
            // The same trick at the front with {str} drops up to two leading newlines before the
            // sentinel itself is removed.
            savefile_path_imglist = ("{str}" + savefile_path_imglist).Replace("{str}" + Environment.NewLine, "{str}");
            savefile_path_imglist = ("{str}" + savefile_path_imglist).Replace("{str}" + Environment.NewLine, "{str}");
            savefile_path_imglist = savefile_path_imglist.Replace("{str}", "");
            return savefile_path_imglist;
        }

        //抓取JPG保存文件imglist 
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Numbering starts at 1001 so that dropping the first digit gives a zero-padded
            // three-digit index: 1001 gives 001 and 1012 gives 012. The 1000th named line reaches
            // 2000, and its index wraps to 000.
            int intc = 1001;
            string savefile_path_imglist = "";
            string line = "";
            string jpegmingzi2 = "";
            //遍历文件
            string[] lines = System.Text.RegularExpressions.Regex.Split(ailibaba_html, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < lines.Length; i++)
            {
                // Empty lines get neither a name nor a number, so the counter counts only
                // non-empty lines and the names stay in the order of the URLs.
                if (lines[i] != "")
                {
                    string line1 = lines[i];
                    string line2 = "";
                    // A record line looks like url{ok123}label{ok123}.... The URL replaces the
                    // line, and the label between the first two markers is added to the name. A
                    // marker at position 0 is not treated as a record, and the whole line is used
                    // as the URL.
                    if (line1.IndexOf("{ok123}") > 0)
                    {
                        string[] linemulu = System.Text.RegularExpressions.Regex.Split(line1, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        line1 = linemulu[0];
                        lines[i] = line1 = linemulu[0];
                        line2 = linemulu[1];
                    }


                    // jpgtofilename ends each name with a newline. Adding another newline and
                    // cutting at the first one keeps only the first name, and still works when
                    // jpgtofilename returned nothing.
                    jpegmingzi2 = jpgtofilename(lines[i]) + System.Environment.NewLine;
                    jpegmingzi2 = jpegmingzi2.Substring(0, jpegmingzi2.IndexOf(Environment.NewLine));
                    // Up to three leading dot-separated parts are cut off to leave the extension:
                    // abc.jpg gives jpg, and a.b.jpg gives jpg after two cuts. A name with no dot
                    // is used whole as the extension.
                    if (jpegmingzi2.IndexOf(".") >= 0)
                    {
                        jpegmingzi2 = jpegmingzi2.Substring(jpegmingzi2.IndexOf(".") + 1, jpegmingzi2.Length - jpegmingzi2.IndexOf(".") - 1);
                        if (jpegmingzi2.IndexOf(".") >= 0)
                        {
                            jpegmingzi2 = jpegmingzi2.Substring(jpegmingzi2.IndexOf(".") + 1, jpegmingzi2.Length - jpegmingzi2.IndexOf(".") - 1);
                        }
                        if (jpegmingzi2.IndexOf(".") >= 0)
                        {
                            jpegmingzi2 = jpegmingzi2.Substring(jpegmingzi2.IndexOf(".") + 1, jpegmingzi2.Length - jpegmingzi2.IndexOf(".") - 1);
                        }

                    }
                    line = Zdy_title + intc.ToString().Substring(1, intc.ToString().Length - 1) + line2 + "." + jpegmingzi2;
                    if (savefile_path_imglist == "")
                    {
                        savefile_path_imglist = line + Environment.NewLine;
                    }
                    else
                    {
                        savefile_path_imglist = savefile_path_imglist + line + Environment.NewLine;
                    }
                    intc += 1;
                }
            }
            // Applies the same newline cleanup as JPG_Save_filename. When every non-empty input
            // line is a record, the two outputs therefore line up entry by entry.
            savefile_path_imglist = savefile_path_imglist.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            savefile_path_imglist = savefile_path_imglist.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            savefile_path_imglist = (savefile_path_imglist + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            savefile_path_imglist = (savefile_path_imglist + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            savefile_path_imglist = (savefile_path_imglist + "{end}").Replace("{end}", "");
            //将首文本 做替换            
            savefile_path_imglist = ("{str}" + savefile_path_imglist).Replace("{str}" + Environment.NewLine, "{str}");
            savefile_path_imglist = ("{str}" + savefile_path_imglist).Replace("{str}" + Environment.NewLine, "{str}");
            savefile_path_imglist = savefile_path_imglist.Replace("{str}", "");
            return savefile_path_imglist;
        }

        //输出HTML
        public void swte(string shtml, string name) //测试方法
        {
            // Writes the page as UTF-8 into a fixed folder and opens it with the shell's default
            // handler. The folder must already exist, otherwise WriteAllText throws and nothing is
            // opened.
            System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
        }

        //文本格式化模块
        public string flieformat(string name)
        {
            //文本格式化
            return ((((((((((name ?? "")
                .Replace("<", "") ?? "")
                .Replace(">", "") ?? "")
                .Replace("\\", "") ?? "")
                .Replace("/", "") ?? "")
                .Replace("*", "") ?? "")
                .Replace(":", "") ?? "")
                .Replace("?", "") ?? "")
                .Replace("\"", "") ?? "")
                .Replace(" ", "") ?? "")
                .Replace(Environment.NewLine, "")
                ;
        }
        //----------------------
        // 内容识别
        //---------------------
        public bool nr(string shtml, string url)
        {
            // Starts true; only the split step or the final http check below can turn it false.
            bool rerbool = true;
            // Both lists are cleared before any work, so if a later step throws, callers find null
            // rather than the previous page's lists.
            pub.fie_ddr = null;      //保存图片时，要移动到文章下。            
            pub.fie_name = null;    //动态获得名称            
            #region 图片目录替换
            // Removes square size suffixes for sizes 0 through 999, so .jpg_400x400.jpg becomes
            // .jpg. A non-square suffix such as _400x300 is left in place.
            for (int i = 0; i < 1000; i++)
            {
                shtml = shtml.Replace(".jpg_" + i.ToString() + "x" + i.ToString() + ".jpg", ".jpg");
            }
            #endregion
            //----------------
            // 读取产品图片
            A0daohang daohang = new A0daohang();
            string cp_title = daohang.http_title(shtml, url + "&lk={ml}"); //取得产品标题
            // url_look adds the lk piece to the URL. When the URL lacks the ttii piece, a new
            // query carrying the product title and end=0 is appended instead. That string goes
            // with the path setting to load_path, whose result becomes pub.path_df.
            String url_look = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
               url_look = url + "?&lk={ml}&ttii={ti}" + cp_title + "&end=0";
            }
            pub.path_df = daohang.load_path(loadfile.tulaodiset("0", "", ""), url_look);
            // For section A, the attribute block is cut from the page and then turned into
            // url{ok123}label records, with repeated sizes of one image dropped.
            string path_imglist = A_zhutu(shtml, url);
            #region 路径补齐，过滤
            //彻底过滤 otherimage
            path_imglist = jpg_to_url_forzhutu(path_imglist);
            #endregion
            
            //---为下载提供良好的目录结构        
            string savefile_path_imglist_01 = Save_filename(path_imglist, "A" + usr.half_filename("产品"));
            // The same record list feeds both calls: Save_filename builds the A-prefixed names and
            // JPG_Save_filename the bare URLs, in matching order.
            string savefile_path_imglist_02 = JPG_Save_filename(path_imglist);
            //-----------------
            //读取展示版
            string baobei_zhanshi = B_zhanshi(shtml, url);
            //---------------
            //将字符内的图片，转换为列表
            string path_imglist02 = jpg_to_url(baobei_zhanshi);
            // For section B, the top-images block is reduced to plain image URLs. Unlike section
            // A, that URL list is used directly later, and only the names go through
            // Save_filename.
            string savefile_path_imglist_03 = Save_filename(path_imglist02, "B" + usr.half_filename("展示"));
            //------------
            //读取描述
            string s_url = GetHttp("http://shop.mogujie.com/ajax/mgj.pc.detailinfo/v1?_ajax=1&itemId=" + get_itemid(url)).Replace("\\u003A", ":").Replace("\\u002F", "/");
            //------
            //字符替换
            string path_imglist03 = jpg_to_url(s_url);
            string savefile_path_imglist_04 = Save_filename(path_imglist03, "C" + usr.half_filename("描述"));
            //-----------------            
            if (usr.pic_bool("A") == false)
            {
                // A section switched off through usr.pic_bool loses both its URLs and its names,
                // which keeps the two joined lists the same length.
                savefile_path_imglist_02 = "";
                savefile_path_imglist_01 = "";
            }

            if (usr.pic_bool("B") == false)
            {
                path_imglist02 = "";
                savefile_path_imglist_03 = "";
            }

            if (usr.pic_bool("C") == false)
            {
                path_imglist03 = "";
                savefile_path_imglist_04 = "";
            }
            //-----------
            //采集描述            
            string biaotiimg = (savefile_path_imglist_02 + Environment.NewLine + path_imglist02 + Environment.NewLine + path_imglist03);
            string biaotiimg_filename = (savefile_path_imglist_01 + Environment.NewLine + savefile_path_imglist_03 + Environment.NewLine + savefile_path_imglist_04);
            //----------------------
            //格式化处理 - 目录压缩
            //----------------------
            biaotiimg = Fuc.qu_tou_wei(biaotiimg, Environment.NewLine);
            biaotiimg_filename = Fuc.qu_tou_wei(biaotiimg_filename, Environment.NewLine);
            //----
            try
            {
                // Splits the joined text into the two arrays. Entry i of fie_name is the name
                // built for entry i of fie_ddr, provided each section produced one name per URL.
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(biaotiimg, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(biaotiimg_filename, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    rerbool = false;
                }
                else
                {
                    rerbool = true;
                }
            }
            catch
            {
                rerbool = false;
            }
            //------
            if (("(1" + biaotiimg).IndexOf("http") < 1)
            {
                return false;
            }
            return rerbool;
        }


        //---------------------------------
        //备用
        public string beiyong(string ailibaba_html, string url)
        {
            // The result stays empty unless one of the two host markers checked below appears
            // after the first character.
            string allout = "";
            string allout15 = ailibaba_html;
            // With neither jpg nor the imgextra marker in the page, the page text is dropped, so
            // any later result holds only a matched list block.
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {//单图轮放
                allout = "";
                allout15 = "";
            }

            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 | ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                //' --------------------------
                //' 动态图片匹配
                //' --------------------------

                // 匹配 <ul>正则
                string ui_text = @"<ul(.|\n)*(</ul>)+?";
                // The greedy (.|\n)* runs to the last </ul> in the page. There is therefore at
                // most one match, reaching from the first <ul to that last closing tag.
                System.Text.RegularExpressions.Regex regex_ui_text = new System.Text.RegularExpressions.Regex(ui_text, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.MatchCollection match_ui_text = regex_ui_text.Matches(ailibaba_html);
                //匹配结果 - 动态
                if (match_ui_text.Count > 0)
                {
                    for (int i = 0; i < match_ui_text.Count; i++)
                    {
                        //获取在HTML内的ID值
                        if (match_ui_text[i].Value.IndexOf(get_itemid(url)) > 0 && match_ui_text[i].Value.IndexOf("c.aliimg.com") > 0 && match_ui_text[i].Value.IndexOf("jpg") > 0)
                        {
                            // A block is appended only if it contains the item id from get_itemid,
                            // the image host marker and jpg, each after its first character. The
                            // result is the kept page text followed by that block.
                            allout15 = allout15 + match_ui_text[i] + "";
                        }
                    }
                }
                allout = allout15 + allout;
            }
            return allout;
        }        
        //----------------------
        //抓取展示图
        //----------------------
        public string B_zhanshi(string shtml, string url)
        {
            // Literal {NewLine} placeholders become real line breaks before the cut, and
            // jpg_to_url later treats those breaks as URL ends. The block runs from the topImages
            // key to the attribute array, and a missing marker leaves that side uncut.
            shtml = shtml.Replace("{NewLine}", Environment.NewLine);
            return tiqu(shtml, " topImages: ", "attribute:  [{\"");
        }
        //----------------------
        //抓取轮播主图
        //----------------------
        public string A_zhutu(string shtml,string url)
        {
            if (shtml == "")
            {
                return "";
            }
            string pth = shtml;
            //轮播图
            pth = tiqu(shtml, " attribute:", "</script>");
            // tiqu never shortens non-empty text to nothing. A page without the attribute marker
            // is therefore cut only at its first </script>, not emptied.
            if (pth == "")
            {
                return "";
            }           
            //----------------
            // 图片 块 - 主图
            // --------------------------
            return pth;
        }

        //----------------------
        //抓取宝贝描述版 
        //----------------------
        public string miaoshu_html(string newtext)
        {
            string allInner = "";
            // Only pages containing "amazon.cn" are handled. The returned value is the extraction
            // after the trimming below.
            if (newtext.IndexOf("amazon.cn") > 0)
            {
                //=============//AutoLink
                string divinner = tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
                // The start and end markers are each a {tld} chain applied in order. The text is
                // narrowed past every start piece in turn, then cut before each end piece that is
                // still found after position 0.
                allInner = divinner;              
                //=======
                string byz = "class=\"a-carousel-col a-carousel-right\"";
                // Each marker check below acts only when the marker lies past position 100. If the
                // prefix before the marker holds a bucket cell or an aplus div, that prefix alone
                // is kept; otherwise every copy of it is removed, dropping the leading part. Here
                // the prefix also runs through the 39-character marker, except its final quote.
                if (divinner.IndexOf(byz) > 0 && divinner.IndexOf(byz) > 100)
                {
                    string divinner1 = divinner.Substring(0, divinner.IndexOf(byz) + 38);
                    if (divinner1.IndexOf("td class=\"bucket\">") > 0 || divinner1.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        divinner = divinner1;
                    }
                    else {
                        divinner = divinner.Replace(divinner1, "");
                    }
                }               
                //=====
                string byz02 = "a-carousel-heading";
                if (divinner.IndexOf(byz02) > 0 && divinner.IndexOf(byz02) > 100)
                {
                    string divinner1 = divinner.Substring(0, divinner.IndexOf(byz02));
                    if (divinner1.IndexOf("td class=\"bucket\">") > 0 || divinner1.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        divinner = divinner1;
                    }else{
                        divinner = divinner.Replace(divinner1, "");
                    }                
                    // The carousel heading is checked again on the already trimmed text. A second
                    // heading found past position 0 goes through the same keep-or-remove choice.
                    if (divinner.IndexOf(byz02) > 0)
                    {
                        divinner1 = divinner.Substring(0, divinner.IndexOf(byz02));
                        if (divinner1.IndexOf("td class=\"bucket\">") > 0 || divinner1.IndexOf("<div class=\"aplus\">") > 0)
                        {
                            divinner = divinner1;
                        }
                        else
                        {
                            divinner = divinner.Replace(divinner1, "");
                        }
                    }
                }
                //===============
                string byz03 = "a-spacing-mini";
                if (divinner.IndexOf(byz03) > 0 && divinner.IndexOf(byz03) > 100)
                {
                    string divinner1 = divinner.Substring(0, divinner.IndexOf(byz03));
                    if (divinner1.IndexOf("td class=\"bucket\">") > 0 || divinner1.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        divinner = divinner1;
                    }
                    else
                    {
                        divinner = divinner.Replace(divinner1, "");
                    }
                }
                //=== 
                string byz04 = "a-spacing-micro";
                if (divinner.IndexOf(byz04) > 0 && divinner.IndexOf(byz04) > 100)
                {
                    string divinner1 = divinner.Substring(0, divinner.IndexOf(byz04));
                    if (divinner1.IndexOf("td class=\"bucket\">") > 0 || divinner1.IndexOf("<div class=\"aplus\">") > 0)
                    {
                        divinner = divinner1;
                    }
                    else
                    {
                        divinner = divinner.Replace(divinner1, "");
                    }
                }
                //=
                string byz09 = "reviewBucketHeader";
                // The text is cut before the review header and then before the review heading,
                // each only when found past position 100. A marker near the start leaves the text
                // whole.
                int xint = divinner.IndexOf(byz09);
                if (xint > 100)
                {
                    divinner = divinner.Substring(0, xint);
                }                
                string byz10 = "商品评论";
                xint = divinner.IndexOf(byz10);
                if (xint > 100)
                {
                    divinner = divinner.Substring(0, xint);
                }
                allInner = divinner;
            }
            else
            {
                allInner = "";
            }
            //------
            return allInner;
            //------
        }
        //-1- 描述内容，产品介绍 去杂质
        public string cheackneirong(string newtext, string url)
        {            
            
            // Lazily matches one <a ...> element with its inner text up to the nearest </a>.
            string mstr = "<a\\s*[^>]*>([\\s\\S]+?)</a>";  // 匹配去代理连接
            string newmatch = get_itemid(url);  //要取值的ID内容.            
            //去字符，没用右键
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            //-4- 识别出去代理A链接
            System.Text.RegularExpressions.Regex regex_dblclick = new System.Text.RegularExpressions.Regex(mstr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.MatchCollection matches_dblclick = regex_dblclick.Matches(newtext);
            for (int i = 0; i < matches_dblclick.Count; i++)
            {
                // Anchors are considered only when the item id is non-empty and under 80
                // characters, and when the whole element is longer than 23 characters.
                if (newmatch != ""
                    && matches_dblclick[i].Value.Length - 3 > 20 //至少20位以上，最少链接都是20位
                    && newmatch.Length < 80) //ID长度小于80位
                {
                    mstr = matches_dblclick[i].Value;
                    if (mstr.IndexOf("detail") > 0 | mstr.IndexOf("item") > 0 && mstr.IndexOf("href=\"http") > 0)
                    {
                        // A link survives when it points at the current item by ?id= or &id=, is
                        // an in-page # link, or contains the id followed by .html. Replace drops
                        // every identical copy of a removed anchor.
                        if (!(mstr.IndexOf("&id=" + newmatch) > 0
                            | mstr.IndexOf("?id=" + newmatch) > 0
                            | mstr.IndexOf("href=\"#") > 0 //排除当前锚点内容和ID内容
                            | mstr.IndexOf(newmatch + ".html") > 0)) //目录节点要保留
                        {
                            newtext = newtext.Replace(matches_dblclick[i].Value, "");
                        }
                    }
                }
            }            
            return newtext;
        }
        //-------
        // 匹配HTTP
        public bool Validatedata(string input)
        {
            // IsMatch is not anchored, so true means an http or https URL-like run appears
            // anywhere in input, not that input is a single URL.
            return System.Text.RegularExpressions.Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }
        //------------------
        //  返回商品的目录值    
        //------------------
        public string get_itemid(string url)
        {
            string itemid = null;
            itemid = itemid ?? "";
            // For detail URLs that carry a query, every ? becomes & and ?id= is inserted after
            // .com/detail/, so the path id is read like a query id. h.com/detail/1abc?acm=x
            // becomes h.com/detail/?id=1abc&acm=x and yields 1abc.
            if (url.IndexOf("mogujie.com") >= 0 || url.IndexOf("detail/") >= 0)
            {
                if (url.IndexOf("?") >= 0)
                {
                    url = url.Replace("?", "&");
                    url = url.Replace(".com/detail/", ".com/detail/?id=");
                }
            }
            int first0010 = 0;
            // ?id= is preferred, but a match at position 0 also falls back to &id=.
            first0010 = url.IndexOf("?id=");
            if (first0010 <= 0)
            {
                first0010 = url.IndexOf("&id=");
            }
            if (first0010 > 0)
            {
                itemid = url.Substring(first0010 + 4, url.Length - first0010 - 4);
            }
            // Appending & guarantees a cut point. When no id parameter is found the result is the
            // single character &, and a one-character id keeps its trailing &, because the cut
            // needs the & past index 1.
            itemid = itemid + "&";
            int n = itemid.IndexOf("&");
            if (n > 1)
            {
                itemid = itemid.Substring(0, n);
            }
            return itemid;
        }
        //--------------
        // 返回 - 采集目录
        public string base_mulu(string path_df, string url)
        {
            string base_link = null; //基础目录
            string item_id = get_itemid(url);
            string path_df_01 = null; //目录路径    
            base_link = get_baselink(url);
            // Builds path_df\base_link_itemid\ and collapses doubled backslashes twice, so runs of
            // up to four become one.
            path_df_01 = path_df + "\\" + base_link + "_" + item_id + "\\";
            path_df_01 = path_df_01.Replace("\\\\", "\\");
            path_df_01 = path_df_01.Replace("\\\\", "\\");
            // A failure while creating the folder is swallowed, and the path is returned anyway.
            try
            {
                loadfile.creat_path(path_df_01);
            }
            catch
            {
            }
            return path_df_01;
        }
        //#1# 取目录名称               
        public string get_baselink(string url)
        {
            string base_link = null;
            int first00001 = 0;
            //---
            if (url.IndexOf("mogujie.com/detail") >= 0)
            {
                base_link = "Mogujie";
            }
            else if (url.IndexOf("amazon.com") >= 0)
            {
                base_link = "Amazoncom";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                base_link = "Tmall";
            }
            else
            {
                base_link = url;
                first00001 = base_link.IndexOf("?");
                if (first00001 < 1)
                {
                    first00001 = base_link.IndexOf("#");
                }
                if (first00001 < 1)
                {
                    first00001 = base_link.IndexOf("&");
                }
                if (first00001 > 0)
                {
                    base_link = base_link.Substring(0, first00001);
                }
                //移除字符
                if ((base_link + "11111111111").Substring(0, 7) == "http://")
                {
                    base_link = base_link.Substring(7, base_link.Length - 7);
                }
            }
            base_link = base_link.Replace(":", "_");
            // The empty check runs before the replacements, so a label emptied only by removing #
            // stays empty.
            if (base_link == "")
            {
                base_link = "test";
            }
            //文本格式化
            base_link = base_link.Replace("?", "§");
            base_link = base_link.Replace("*", "♥");
            base_link = base_link.Replace("#", "");
            base_link = base_link.Replace("/", "_");
            base_link = base_link.Replace(".", "_");
            base_link = base_link.Replace("/", "_");
            base_link = base_link.Replace("=", "den");
            base_link = base_link.Replace("&", "lian");
            base_link = base_link.Replace("\\", "_");
            base_link = base_link.Replace("\"", "_");
            base_link = base_link.Replace("<", "_");
            base_link = base_link.Replace(">", "_");
            base_link = base_link.Replace("|", "_");
            // Long labels keep their last 50 characters rather than their first.
            if (base_link.Length > 50)
            {
                base_link = base_link.Substring(base_link.Length - 50, 50);
            }
            return base_link;
        }

        //#2# 转换出图片名称
        public string jpgtofilename(string newtext)
        {
            string line = "";
            string savefile_path_imglist = "";
            // Each line is split on /. The first segment with a ? after its first character, or
            // else the last segment, is taken as the file part.
            foreach (string line_text in System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                line = line_text;
                if (line != "")
                {
                    string[] lines_02 = System.Text.RegularExpressions.Regex.Split(line, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int i_02 = 0; i_02 < lines_02.Length; i_02++)
                    {
                        if (lines_02[i_02].IndexOf("?") > 0 || lines_02[i_02].IndexOf("?") > 0 || i_02 == lines_02.Length - 1)
                        {
                            line = lines_02[i_02];
                            break;
                        }
                    }
                    line = line.Replace("/", "?");
                    line = line.Replace("(", "?");
                    line = line.Replace(")", "?");
                    if (line == "?")
                    {
                        line = "_.jpg";
                    }
                    if (line.IndexOf("?") > 0)
                    {
                        line = line.Substring(0, line.IndexOf("?"));
                    }
                }
                // Empty lines add nothing, so the output holds one newline-terminated name per
                // non-empty input line.
                if (line != "")
                {
                    savefile_path_imglist = savefile_path_imglist + line + System.Environment.NewLine;
                }
            }
            return savefile_path_imglist;
        }

        //#4# 属性图片
        public string jpg_to_url_forzhutu(string newtext)
        {
            // Input under 20 characters returns empty at once, without reaching qutouwei.
            if (newtext.Length < 20)
            {
                return "";
            }
            string allout = "";
            if (newtext.IndexOf("},{") > 0 && newtext.IndexOf("img") > 0)
            {
                // The attribute data is split into objects at },{. Only objects with img after
                // their first character are examined.
                string[] image_t = System.Text.RegularExpressions.Regex.Split(newtext, "},{", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < image_t.Length; i++)
                {
                    if (image_t[i].IndexOf("img") > 0)
                    {
                        // The image URL is the value after "img":" up to the next quote; the end
                        // chain cuts before ", " and then before any quote.
                        string img_url = tiqu(image_t[i], "\"img\":\"{tld}", "\", \"{tld}\", \"{tld}\"");

                        //-----
                        //颜色
                        #region 颜色
                        string imgcolor = tiqu(image_t[i], "{tld}\"style\":\"", "\", \"");
                        // The label is taken after "style":" and trimmed before sizeId":, ":" and
                        // "," in turn. The placeholder text "as the picture" counts as no label.
                        imgcolor = tiqu(imgcolor, "", "sizeId\":");
                        imgcolor = tiqu(imgcolor, "", "\":\"");
                        imgcolor = tiqu(imgcolor, "", "\",\"");
                        if (imgcolor == "as the picture")
                        {
                            imgcolor = "";
                        }
                        // tiqu returns its input unchanged when the img key is missing, so a URL
                        // equal to the whole object means nothing was found.
                        if (img_url == image_t[i])
                        {
                            img_url = "";
                        }
                        #endregion
                        //-------
                        //检查大小
                        string tupianmin = "";
                        for (int k = 10; k < 100; k++)
                        {
                            if (img_url.IndexOf("jpg_" + k.ToString()) > 0)
                            {
                                tupianmin = (img_url + "_" + k.ToString()).Substring(0, (img_url + "jpg_" + k.ToString()).IndexOf("jpg_" + k.ToString()) - 3);
                            }
                            if (img_url.IndexOf("_" + k.ToString()) > 0)
                            {
                                tupianmin = (img_url + "_" + k.ToString()).Substring(0, (img_url + "_" + k.ToString()).IndexOf("_" + k.ToString()));
                                break;
                            }
                        }
                        //-----
                        //过滤相似度
                        if (("{s}" + allout).IndexOf(tupianmin) > 1 | img_url == "")
                        { 
                            //相似度过滤 
                            img_url = "";
                        }
                        //----
                        //最终提取
                        if (img_url != "")
                        { 
                            // ._ becomes .jpg?ok= before the URL is kept. Each kept record is
                            // url{ok123}label{ok123}{ok1234}.jpg{ok1234} plus a newline, with the
                            // label passed through flieformat.
                            img_url=img_url.Replace("._", ".jpg?ok=");

                            if (img_url.IndexOf("jpg") > 0)
                            {
                                allout =
                                         allout
                                         + img_url
                                         + "{ok123}"
                                         + flieformat(imgcolor)
                                         + "{ok123}"
                                         + "{ok1234}"
                                         + ".jpg"
                                         + "{ok1234}"
                                         + System.Environment.NewLine
                                         ;
                            }
                        }
                    }
                }
            }
            A0daohang fch = new A0daohang();
            allout = fch.qutouwei(allout, Environment.NewLine, Environment.NewLine);          
            return allout;
        }


        public string jpg_to_url(string newtext)
        {
            // Line breaks become quotes and a final quote is added, so every URL, the last
            // included, ends in a character the pattern below treats as a terminator. Two HTML
            // entities are also rewritten in percent-encoded form.
            newtext = newtext.Replace(System.Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");

            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");    //去除 50字符串
            if (newtext.Length < 20)
            {
                return "";
            }
            string allout = "";
            if (newtext.IndexOf("http") > 0)
            {
                // Lazily matches from http to the first quote, apostrophe, caret or whitespace;
                // the terminator is part of the match and is cut off below.
                string maijpg = "http(.*?)['\"^\\s]";
                System.Text.RegularExpressions.Regex regex_maijpg = new System.Text.RegularExpressions.Regex(maijpg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.MatchCollection match_maijpg = regex_maijpg.Matches(newtext);
                //匹配结果 
                if (match_maijpg.Count > 0)
                {
                    for (int i = 0; i < match_maijpg.Count; i++)
                    {
                        //为已过滤的图片数据
                        string jpeg_chuli = match_maijpg[i].Value.ToLower();
                        // With | binding tighter than &&, this reads: an image extension (jpg,
                        // gif, tif, png, jpeg), no .bmp, and none of the listed host or path
                        // fragments. The last check passes when images/g/28/ is absent or
                        // /aplus_rbs/ is present.
                        if (jpeg_chuli.IndexOf(".jpg") > 0 | jpeg_chuli.IndexOf(".gif") > 0 | jpeg_chuli.IndexOf(".tif") > 0 | jpeg_chuli.IndexOf(".png") > 0
                            | jpeg_chuli.IndexOf(".jpeg") > 0
                                    && jpeg_chuli.IndexOf(".bmp") < 0
                                    && ("+++" + jpeg_chuli).IndexOf("http://g-ecx.") < 1
                                    && ("+++" + jpeg_chuli).IndexOf("/sprites/") < 1
                                    && ("+++" + jpeg_chuli).IndexOf("/common/") < 1
                                    && ("+++" + jpeg_chuli).IndexOf("images/g/28/") < 1
                                    | ("+++" + jpeg_chuli).IndexOf("/aplus_rbs/") > 1)
                        {
                            //------
                            int shuzi02 = match_maijpg[i].Value.Length;
                            // The last character is the terminator matched by the pattern. URLs of
                            // five characters or fewer after dropping it are skipped, and the
                            // 400x400 size infix is removed from the rest.
                            shuzi02 = shuzi02 - 1;
                            string new_49090 = match_maijpg[i].Value.Substring(0, shuzi02);
                            if (shuzi02 > 5)
                            {
                                //-------------------
                                // 过滤图片-分类替换
                                //-------------------
                                new_49090 = new_49090.Replace(".jpg_400x400.", ".");
                                int aaaaa00099 = jpgtofilename(new_49090).Length;
                                if (new_49090.IndexOf("{ok123}") > 0)
                                {
                                    // Everything from a {ok123} marker on is dropped, leaving the
                                    // bare URL.
                                    new_49090 = System.Text.RegularExpressions.Regex.Split(new_49090, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
                                }
                                allout = allout + new_49090 + Environment.NewLine;
                            }
                        }
                    }
                }
            }
            //去重复
            if (!object.ReferenceEquals(allout, null))
            {
                string allout_02 = "";
                string allout_03 = "";
                string[] lines = System.Text.RegularExpressions.Regex.Split(allout, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < lines.Length; i++)
                {
                    int jpgshutshu = lines[i].IndexOf("._");
                    if (jpgshutshu > 10)
                    {
                        //取相同URL，
                        string tupian1214 = lines[i].Substring(0, jpgshutshu);
                        string tupian1214_02 = lines[i].Substring(7, jpgshutshu - 7);
                        // IndexOf is -1 when the key is absent and at least 4 when it is present
                        // after the {Te} prefix, so <= 3 means the key is new. Lines of 15
                        // characters or fewer without ._ are dropped.
                        if (("{Te}" + allout_02).IndexOf(tupian1214_02) <= 3)
                        {
                            allout_03 = allout_03 + Environment.NewLine + tupian1214 + ".jpg";
                            allout_02 = allout_02 + tupian1214 + ".jpg";
                        }
                    }
                    else if (lines[i].Length > 15)
                    {
                        string tupian1214 = lines[i].Substring(0, lines[i].Length - 4);
                        if (("{Te}" + allout_02).IndexOf(tupian1214) <= 3)
                        {
                            allout_03 = allout_03 + Environment.NewLine + lines[i];
                            allout_02 = allout_02 + lines[i];
                        }
                    }
                }
                // If no line survived the de-duplication, the list from before this pass is kept
                // instead of an empty one.
                if (allout_03 != "")
                {
                    allout = allout_03;
                }
            }
            //去回车
            if (!object.ReferenceEquals(allout, null))
            {
                // Newline cleanup as in JPG_Save_filename. It also removes the leading newline
                // that the de-duplication pass puts before its first entry.
                allout = allout.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (!object.ReferenceEquals(allout, null))
                {
                    allout = allout.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    allout = allout.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    //去回车
                    allout = (allout + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    allout = (allout + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    allout = (allout + "{end}").Replace("{end}", "");

                    //将首文本 做替换                      
                    allout = ("{str}" + allout).Replace("{str}" + Environment.NewLine, "{str}");
                    allout = ("{str}" + allout).Replace("{str}" + Environment.NewLine, "{str}");
                    allout = allout.Replace("{str}", "");
                }
            }
            return allout;
        }

        //---提取
        public string tiqu(string shtml, string bfji, string btji)
        {
            // Start markers form a {tld}-separated chain used in order: for each non-empty piece,
            // the text is cut to what follows its first occurrence. A piece that is absent, or
            // that ends the text exactly, leaves the text unchanged, so missing markers never
            // empty the result.
            string[] strbeifen = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < strbeifen.Length; i++)
            {
                if (strbeifen[i] != "")
                {
                    int si = strbeifen[i].Length;
                    int first = shtml.IndexOf(strbeifen[i]);
                    if (first < 0)
                    {
                        first = 0;
                    }
                    else if (first == 0)
                    {
                        first = first + si;
                    }
                    else
                    {
                        first = first + si;
                    }
                    int end = shtml.Length;
                    if (end - first > 0)
                    {
                        shtml = shtml.Substring(first, (end - first));
                    }
                }
            }
            // End markers cut the text before each non-empty piece's first occurrence, but only
            // when it is found past position 0. tiqu("<b>x</b>", "<b>", "</b>") gives x. An empty
            // marker string means no cut on that side, and non-empty input never comes back empty.
            string[] strbeifen02 = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < strbeifen02.Length; i++)
            {
                if (strbeifen02[i] != "")
                {
                    int si = 0;
                    int end = shtml.IndexOf(strbeifen02[i]);
                    if ((end - si) > 0)
                    {
                        shtml = shtml.Substring(0, (end - si));
                    }
                }
            }
            return shtml;
        }
    }
}
