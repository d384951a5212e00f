/*
 * Pulls product data out of a listing page's HTML and turns the image URLs found in it and in a
 * linked description page into download lists with matching file names. samlldh dispatches on a
 * type string to the title, price, item id, base link, fetch or full-parse routines. The full
 * parse, nr, collects groups of image URLs with jpg_to_url, names each group with Save_filename,
 * joins the groups and stores the URL lines and name lines in pub.fie_ddr and pub.fie_name. Most
 * text cutting rests on tiqu, and most results are newline-joined strings with blank lines
 * collapsed and trimmed at both ends.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Management; 
using System.Runtime.InteropServices;
using  allanor;
 


namespace allanor
{
  /// <summary>
  /// Holds no fields of its own; the shared state it touches is pub.fie_ddr, pub.fie_name and
  /// pub.path_df, all set in nr.
  /// </summary>
  class A7ebuy
    {
 
        /// <summary>
        /// Picks one routine by sttype; "nr" and "nr_check" both run nr and return its bool as the
        /// text "True" or "False". An unrecognised sttype returns "".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string neirong = "";
       
            if (sttype == "nr" | sttype == "nr_check")
            {
                neirong = nr(strHTML, url) + "";
            }
            else if (sttype == "http_title")
            {
                neirong = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                neirong = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                neirong = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                neirong = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                neirong = GetHttp(url);
            }
            return neirong;
        }
        public string GetHttp(string url)
        {
           return  pub.GetHttpWebRequestutf8(url);
        }
        /// <summary>
        /// Returns the text between the first "&lt;title&gt;" and the next "&lt;/title&gt;". With
        /// no "&lt;title&gt;", tiqu leaves the start uncut and the whole page up to the first
        /// "&lt;/title&gt;" comes back.
        /// </summary>
        public string http_title(string chtext)
        {
          return  tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }

        /// <summary>
        /// A result longer than 60 characters is treated as a miss, because a missing start marker
        /// makes tiqu return a large slice of the page. The second marker pair is then tried, and a
        /// second long result gives "".
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            string title = tiqu(chtext, "itemprop=\"price\"  style=\"\">{tld}", "</span>{tld}");
            if (title.Length >60)
            {
                title = "";
                title = tiqu(chtext, "binPrice\":\"{tld}", "\", \"");
                if (title.Length > 60)
                {
                    title = "";
                }
            }
            return title;

        }

        /// <summary>
        /// Keeps from each line only the text before "{ok123}". Lines without the marker, or with
        /// it at position 0 (IndexOf must be above 0), are dropped.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            string neirongheb = "";
            string neirong = "";
            foreach (string hang in Regex.Split(ailibaba_html, System.Environment.NewLine, RegexOptions.IgnoreCase))
            {
                neirong = hang;

                if (neirong.IndexOf("{ok123}") > 0)
                {
                    neirong = Regex.Split(neirong, "{ok123}", RegexOptions.IgnoreCase)[0];
                    neirongheb = neirongheb + neirong + System.Environment.NewLine;

                }
            }
            // Each pass halves runs of newlines, so two passes reduce any run of up to four
            // newlines to one.
            neirongheb = neirongheb.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            neirongheb = neirongheb.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);

            // The "{end}" sentinel anchors the match to the end of the text, so only trailing
            // newlines go; two passes remove up to two, and the next line deletes the sentinel.
            // The "{str}" steps below do the same for leading newlines.
            neirongheb = (neirongheb + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            neirongheb = (neirongheb + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            neirongheb = (neirongheb + "{end}").Replace("{end}", "");

            neirongheb = ("{str}" + neirongheb).Replace("{str}" + System.Environment.NewLine, "{str}");
            neirongheb = ("{str}" + neirongheb).Replace("{str}" + System.Environment.NewLine, "{str}");
            neirongheb = neirongheb.Replace("{str}", "");


            return neirongheb;
        }
        /// <summary>
        /// Builds one file name per non-empty line: Zdy_title, a three-digit counter, an optional
        /// suffix taken after "{ok123}", then an extension from the URL's last path segment. Empty
        /// lines are skipped and do not advance the counter.
        /// </summary>
        public string Save_filename(string ailibaba_html,string Zdy_title)
        {
            int i1 = 1001;
            string neirongheb = "" ;
            string neirong="";
            string lujing = "jpg";
            string[] uiarr_s = Regex.Split(ailibaba_html , System.Environment.NewLine, RegexOptions.IgnoreCase);
          
                for (int uiarr_j = 0; uiarr_j < uiarr_s.Length; uiarr_j++)//遍历整理次数
                {
                if (uiarr_s[uiarr_j] != "")
                {
                    neirong = uiarr_s[uiarr_j];
                    string bianming = "";
                    // For "url{ok123}name{ok123}..." the URL part replaces the line and the text
                    // between the first two markers becomes the suffix.
                    if (neirong.IndexOf("{ok123}") > 0)
                    {
                        string[] neirong_zhuti = Regex.Split(neirong, "{ok123}", RegexOptions.IgnoreCase);
                        neirong = neirong_zhuti[0];

                        uiarr_s[uiarr_j] = neirong = neirong_zhuti[0];
                        bianming = neirong_zhuti[1];
                    }
                    // The appended newline ensures the next line's IndexOf finds one, so the first
                    // file name is taken even when jpgtofilename returns "".
                    lujing = jpgtofilename(uiarr_s[uiarr_j]) + System.Environment.NewLine;

                    lujing = lujing.Substring(0, lujing.IndexOf(System.Environment.NewLine));
                    // Drops the text up to the first dot, up to three times. "pic.jpg" gives "jpg"
                    // and "a.b.c.d.png" gives "d.png". A segment with no dot is used whole as the
                    // extension.
                    if (lujing.IndexOf(".") >= 0)
                    {
                        lujing = lujing.Substring(lujing.IndexOf(".") + 1, lujing.Length - lujing.IndexOf(".") - 1);
                        if (lujing.IndexOf(".") >= 0)
                        {
                            lujing = lujing.Substring(lujing.IndexOf(".") + 1, lujing.Length - lujing.IndexOf(".") - 1);
                        }
                        if (lujing.IndexOf(".") >= 0)
                        {
                            lujing = lujing.Substring(lujing.IndexOf(".") + 1, lujing.Length - lujing.IndexOf(".") - 1);
                        }
                    }
                    // Example: Zdy_title "X", i1 1001, no suffix, extension "jpg" gives
                    // "X001.jpg".
                    neirong = Zdy_title  + i1.ToString().Substring(1, i1.ToString().Length - 1) + bianming + "." + lujing;
                    if (neirongheb == "")
                    {
                        neirongheb = neirong + System.Environment.NewLine;
                    }
                    else
                    {
                        neirongheb = neirongheb + neirong + System.Environment.NewLine;
                    }
                    i1++;
                }
            }

            // Same collapse and trim as in JPG_Save_filename.
            neirongheb = neirongheb.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            neirongheb = neirongheb.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);

            neirongheb = (neirongheb + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            neirongheb = (neirongheb + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            neirongheb = (neirongheb + "{end}").Replace("{end}", "");

            neirongheb = ("{str}" + neirongheb).Replace("{str}" + System.Environment.NewLine, "{str}");
            neirongheb = ("{str}" + neirongheb).Replace("{str}" + System.Environment.NewLine, "{str}");
            neirongheb = neirongheb.Replace("{str}", "");


            return neirongheb ;
        }

        /// <summary>
        /// Writes shtml as UTF-8 to a .htm file in a fixed folder, then opens it with the shell's
        /// default handler. File.WriteAllText throws if that folder does not exist.
        /// </summary>
        public void swte(string shtml,string name)
        {
            String fileName = "d:\\123\\"+ name + ".htm";
            // 创建文件
            File.WriteAllText(fileName, shtml, System.Text.Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start(fileName);
        }
        /// <summary>
        /// Removes spaces, newlines and characters Windows rejects in file names, except '|'. The
        /// first concatenation turns a null argument into "", so the Replace calls never see null.
        /// </summary>
        public string flieformat(string name)
        {
            name = name + "";
            name = name.Replace("<" ,"") + "";
            name = name.Replace(">", "")+"";
            name = name.Replace("\\", "") + "";
            name = name.Replace("/", "") + "";
            name = name.Replace("*", "") + "";
            name = name.Replace(":", "") + "";
            name = name.Replace("?", "") + "";
            name = name.Replace("\"", "") + "";
            name = name.Replace(" ", "") + "";
            name = name.Replace(System.Environment.NewLine, "") + "";
            return name;
        }
        /// <summary>
        /// Returns true when the collected URL text contains "http". As a side effect it fills
        /// pub.fie_ddr with URL lines and pub.fie_name with the name lines built for them.
        /// </summary>
        public bool nr(string shtml, string url)
        {
            bool ff;
            // Cleared first, so a run that throws before the split leaves them null instead of
            // holding the previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang a0 = new A0daohang();
           string s_title= a0.http_title(shtml,url+"&lk={ml}");
            string s_url = url + "&lk={ml}";
           // A URL without the "&ttii={ti}" marker gets the marker, the title and "&end=0"
           // appended before it is passed to a0.load_path.
           if(url.IndexOf("&ttii={ti}")<0)
            {
                s_url = url + "?&lk={ml}&ttii={ti}" + s_title + "&end=0";
                
            }
            pub.path_df = a0.load_path(loadfile.tulaodiset("0", "", ""), s_url);
            string jpg_www = "";
           string ail_a = jpg_to_url(jpg_www);
            string ail_a_neirong = Save_filename(ail_a, ("A" + usr.half_filename("产品")));


            // In the carousel text, URLs ending in "/s-l0.jpg" through "/s-l798.jpg" lose their
            // ".jpg" and gain a closing quote. jpg_to_url's extension check then drops them unless
            // another image extension appears in the URL.
            string tuij_shuniu = B_zhanshi(shtml,url);
            for (int i = 0; i < 799; i++)
            {
                tuij_shuniu = tuij_shuniu.Replace("/s-l" + i.ToString() + ".jpg", ".html\"  ");
            }
            string tuij = jpg_to_url(tuij_shuniu);
            string tuij_neirong = Save_filename(tuij, ("B" + usr.half_filename("展示")));


            // Cuts after "detailed-description" and then after the specificationInfo id, up to
            // "></div>" and then to the next quote. Only a value whose first ten characters
            // contain "/product/" is treated as a site path: spaces are escaped, a fixed host is
            // prepended and the page is fetched.
            string shuniu = tiqu(shtml, "detailed-description{tld}id=\"specificationInfo\"{tld}", "></div>{tld}\"");
            string shuniuzi = "";
          if( (shuniu + "999999999").Substring(0, 10).IndexOf("/product/")>=0)
            {
                shuniu=shuniu.Replace(" ", "%20");
                shuniu = "http://www.dhgate.com"+ shuniu;
                shuniuzi = GetHttp(shuniu);
            }
          

            string shuniu_shuniu = jpg_to_url(shuniuzi);
            string shuniu_neirong = Save_filename(shuniu_shuniu, "C" + usr.half_filename("描述"));
            // Groups A, B and C can each be turned off. For A and B the names are blanked along
            // with the URLs; C's names come last, so they are still built.
            if (usr.pic_bool("A")==false)
            {
                ail_a = "";
                ail_a_neirong = "";
            }
            if (usr.pic_bool("B") == false)
            {
                tuij = "";
                tuij_neirong = "";
            }
            if (usr.pic_bool("C") == false)
            {
                shuniu_shuniu = "";
            }
            string xml_gg = ail_a + System.Environment.NewLine +
                           tuij + System.Environment.NewLine +
                           shuniu_shuniu;



            string xml_ggname = ail_a_neirong + System.Environment.NewLine +
                           tuij_neirong + System.Environment.NewLine +
                        shuniu_neirong;



            // After the joins, an empty group leaves extra newlines between the groups.
            xml_gg = Fuc.qu_tou_wei(xml_gg, System.Environment.NewLine);
            xml_ggname = Fuc.qu_tou_wei(xml_ggname, System.Environment.NewLine);

           
                try
                {
                // pub.fie_ddr and pub.fie_name are split the same way, so line i of the names is
                // meant for line i of the URLs.
                pub.fie_ddr = Regex.Split(xml_gg, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(xml_ggname, System.Environment.NewLine, RegexOptions.IgnoreCase);

               

                if (pub.fie_ddr.Length < 1)
                {
                    ff = false;
                }
                else
                {
                    ff = true;
                }
            }
            catch
            {
                ff = false;
            }
            // The "(1" prefix puts any match at index 2 or later, so a result below 1 means no
            // "http" at all. In that case the arrays stay set but the method reports false.
            if (("(1" + xml_gg).IndexOf("http") < 1)
            {
                return false;
            }

            return ff;
        }
        /// <summary>
        /// Returns "" unless the text contains one of the two image hosts past position 0. Then it
        /// returns the text, or "" when the text lacks both "jpg" and the imgextra host, followed
        /// by every &lt;ul&gt; block that mentions the item id, the aliimg host and "jpg".
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string neirongsr2 = "";
            string neirongsr = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0 && (ailibaba_html.IndexOf("cdn.com/imgextra") < 0))
            {
                neirongsr2 = "";
                neirongsr = "";

            }
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 | ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                string patternafaw = "<ul[\\s\\S]*?</ul>";
                MatchCollection mcab = Regex.Matches(ailibaba_html, patternafaw, RegexOptions.IgnoreCase);
                if (mcab.Count > 0)
                {
                    for (int c = 0; c < mcab.Count; c++)
                    {
                        if (mcab[c].Value.IndexOf(get_itemid(url)) > 0 &&
                            mcab[c].Value.IndexOf("c.aliimg.com") > 0 &&
                            mcab[c].Value.IndexOf("jpg") > 0)
                        {
                            neirongsr = neirongsr + mcab[c] + "";
                        }
                    }
                }
                neirongsr2 = neirongsr + neirongsr2;
            }
            return neirongsr2;
        }
        /// <summary>
        /// Turns JSON-escaped slashes back into '/', cuts out the carousel block between the
        /// markers, and rewrites size suffixes so ".../$_12.JPG\"" becomes ".../$_57.JPG\"". Only
        /// suffixes followed directly by a quote change.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
 {
            shtml = shtml.Replace("\\u002F", "/");
            string tujishuniu = tiqu(shtml, "enImgCarousel{tld}enImgCarousel", "var notification{tld}new notification");
            tujishuniu = tujishuniu.Replace("/$_14.JPG\"", "/$_57.JPG\"");
            for (int i = 0; i < 57; i++)
            {
                tujishuniu = tujishuniu.Replace("/$_" + i.ToString() + ".JPG\"", "/$_57.JPG\"");
            }
            return tujishuniu;
        }
        /// <summary>
        /// Start markers (split on "{tld}") apply in order: each one found drops everything up to
        /// and including it. A missing marker, or one at the very end, leaves the text as it is.
        /// Each end marker then cuts at its first occurrence, but only when that occurrence is past
        /// position 0. Example: "&lt;title&gt;Hi&lt;/title&gt;x" with "&lt;title&gt;{tld}" and
        /// "&lt;/title&gt;{tld}" gives "Hi".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] iarr_s = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < iarr_s.Length; i++)
            {
                if (iarr_s[i] != "")
                {
                    int lds = iarr_s[i].Length;

                    int bfpos = shtml.IndexOf(iarr_s[i]);
                    int bfposss;
                    if (bfpos < 0)
                    {
                        bfposss = 0;
                    }
                    else if (bfpos == 0)
                    {
                        bfposss = bfpos + lds;
                    }
                    else
                    {
                        bfposss = bfpos + lds;
                    }
                    int tiquss = shtml.Length;

                    if (tiquss - bfposss > 0)
                    {
                        shtml = shtml.Substring(bfposss, tiquss - bfposss);
                    }
                }
            }

            string[] jarr_s = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int j = 0; j < jarr_s.Length; j++)
            {
                if (jarr_s[j] != "")
                {

                    int btpos = shtml.IndexOf(jarr_s[j]);
                    int btposss = 0;


                    if (btpos - btposss > 0)
                    {
                        shtml = shtml.Substring(0, btpos - btposss);
                    }
                }

            }

            return shtml;
        }
        /// <summary>
        /// Returns "" for empty input or an empty cut. If no markers match, tiqu returns the whole
        /// text, and that comes back unchanged.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            if (shtml == "")
            {
                return "";
            }
            string jsonstr_q = shtml;

            jsonstr_q = tiqu(shtml, "js-attribute-wrap{tld}hiddenBuy_1", "colorattr-list{tld}select-moreattr{tld}prominfooldprice");//对应表
            if (jsonstr_q == "")
            {
                return "";
            }
            return jsonstr_q;
        }

        /// <summary>
        /// Fetches the URL assigned to descUrl, cut at the next ';' and then at the closing quote.
        /// The assignment must appear past position 0, otherwise the result is "".
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string neirong;
                if (newtext.IndexOf("window.runParams.descUrl=\"") > 0)
                {
                    neirong = pub.GetHttpWebRequest(tiqu(newtext, "window.runParams.descUrl=\"{tld}", ";{tld}\""));
                }
                else
                {
                    neirong = "";
                }
            return neirong;
        }
        /// <summary>
        /// Removes anchors that look like links to other items. For every anchor longer than 23
        /// characters containing "detail" or "item" and an absolute href, the anchor is kept only
        /// if it carries the item id as "&amp;id=", "?id=" or "id.html", or is an in-page "#" link.
        /// Otherwise every copy of its text is removed. Nothing is removed when the id is empty or
        /// 80 characters or longer.
        /// </summary>
        public string cheackneirong(string newtext, string url)//检查非正文的a-href
        {
            string pattern = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string itemid= get_itemid(url);
            // Line breaks and NULs become two spaces each, so the returned text has no line
            // breaks.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);



            for (int xh = 0; xh < mc.Count; xh++)
            {
                if (itemid != "" && mc[xh].Value.Length - 3 > 20 && itemid.Length < 80)
                {
                    pattern = mc[xh].Value;
                    if (pattern.IndexOf("detail") > 0 || pattern.IndexOf("item") > 0)
                    {
                        if (pattern.IndexOf("href=\"http") > 0)
                        {
                            if ((pattern.IndexOf("&id=" + itemid) > 0
                                || pattern.IndexOf("?id=" + itemid) > 0
                                || pattern.IndexOf("href=\"#") > 0) | pattern.IndexOf(itemid + ".html") > 0)
                            {
                            }
                            else {
                                newtext = newtext.Replace(mc[xh].Value,"");
                            } 

                        }
                    }
                }
            }

            return newtext;
        }
        public bool Validatedata(string input)
        {

            // IsMatch is not anchored, so any URL-like substring anywhere in the input is enough
            // for true.
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");

        }

        public string get_itemid(string url)
        {
            string itemid = null;
            if (url.IndexOf("?") < 1)
            {
                url = url + "?";
            }

            // The .com.au and .co.uk hosts are folded into .com only in this copy, which is used
            // just for the host test below.
            string url_m = (url + "&&").Replace(".ebay.com.au", ".ebay.com");
            url_m = (url_m + "&&").Replace(".ebay.co.uk", ".ebay.com");

            string[] url1;
            url = (url + "&&").Replace("?", ".html?");
            if (url_m.IndexOf("ebay.com/itm") > 0 && url.IndexOf(".html") > 0)
            {
               
                

                // The slash padding keeps indexes 3 to 5 in range for short URLs.
                url1 = Regex.Split(url + "///////////", "/", RegexOptions.IgnoreCase);

                if (url1[3].IndexOf(".html") > 0)
                {
                    url = url.Replace(url1[3], "?id=" + url1[3]);
                }
                if (url1[4].IndexOf(".html") > 0)
                {
                    url = url.Replace(url1[4], "?id=" + url1[4]);
                }
                if (url1[5].IndexOf(".html") > 0)
                {
                    url = url.Replace(url1[5], "?id=" + url1[5]);
                }


                // Regex.Replace reads ".htm" as a pattern, and it cuts the id off from the "l"
                // that follows it.
                url = Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);


            }
            int qy = 0;
            qy = url.IndexOf("?id=");
            if (qy <= 0)
            {
                qy = url.IndexOf("&id=");
            }
            if (qy > 0)
            {
                itemid = url.Substring(qy + 4, url.Length - qy - 4);
            }

            itemid = itemid + "&";
            int pd = itemid.IndexOf("&");
            if (pd > 1)
            {
                itemid = itemid.Substring(0, pd);
            }
            itemid = tiqu(itemid, "", "&");

            return itemid;
        }
        /// <summary>
        /// Builds path_df\baselink_itemid\ and collapses doubled backslashes in two passes. It
        /// tries to create the folder, ignores any error from that attempt, and returns the path
        /// either way.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string neirong = null;
            string itemid = get_itemid(url);
            string baselink = null;
            baselink = get_baselink(url);
            string df_filename = path_df + "\\" + baselink + "_" + itemid + "\\";
            df_filename = df_filename.Replace("\\\\", "\\");
            df_filename = df_filename.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(df_filename);
            }
            catch
            { }
            neirong = df_filename;


            return neirong;
        }

        public string get_baselink(string url)
        {
            string baselink1 = null;

            int hg = 0;
            // Tested in order; "ebay.com.au/" does not contain "ebay.com/", so the later branches
            // are still reached.
            if (url.IndexOf("ebay.com/") >= 0)
            {
                baselink1 = "Ebay";
            }
            else if (url.IndexOf(".ebay.com.au") >= 0)
            {
                baselink1 = "EbY_au";

            }
            else if (url.IndexOf(".ebay.co.uk") >= 0)
            {
                baselink1 = "Eby_uk";
            }
            else
            {
                baselink1 = url;
                hg = baselink1.IndexOf("?");
                if (hg < 1)
                {
                    hg = baselink1.IndexOf("#");
                }
                if (hg < 1)
                {
                    hg = baselink1.IndexOf("&");
                }

                if (hg > 0)
                {
                    baselink1 = baselink1.Substring(0, hg);
                }

                if ((baselink1 + "11111111111").Substring(0, 7) == "http://")
                {
                    baselink1 = baselink1.Substring(7, baselink1.Length - 7);
                }

            }
            baselink1 = baselink1.Replace(":", "_");

            // Checked before the later replacements, so only text that is empty at this point
            // becomes "test".
            if (baselink1 == "")
            {
                baselink1 = "test";
            }
            baselink1 = baselink1.Replace("?", "§");
            baselink1 = baselink1.Replace("*", "♥");
            baselink1 = baselink1.Replace("#", "");
            baselink1 = baselink1.Replace("/", "_");

            baselink1 = baselink1.Replace(".", "_");
            baselink1 = baselink1.Replace("/", "_");
            baselink1 = baselink1.Replace("=", "den");
            baselink1 = baselink1.Replace("&", "lian");
            baselink1 = baselink1.Replace("\\", "_");
            baselink1 = baselink1.Replace("\"", "_");
            baselink1 = baselink1.Replace("<", "_");
            baselink1 = baselink1.Replace(">", "_");
            baselink1 = baselink1.Replace("|", "_");
            // Longer names keep their last 50 characters.
            if (baselink1.Length > 50)
            {
                baselink1 = baselink1.Substring(baselink1.Length - 50, 50);
            }
            return baselink1;
        }
        public string jpgtofilename(string newtext)
        {
            string neirong2 = "";

            string neirong = "";

            foreach (string hang in Regex.Split(newtext, System.Environment.NewLine, RegexOptions.IgnoreCase))
            {

                neirong = hang;

                if (neirong != "")
                {

                    string[] uiarr_s = Regex.Split(neirong, "/", RegexOptions.IgnoreCase);
                    for (int uiarr_j = 0; uiarr_j < uiarr_s.Length; uiarr_j++)//遍历整理次数
                    {

                        if (uiarr_s[uiarr_j].IndexOf("?") > 0 | uiarr_s[uiarr_j].IndexOf("?") > 0 | uiarr_j == uiarr_s.Length - 1)
                        {

                            neirong = uiarr_s[uiarr_j];
                            break;
                        }

                    }

                    neirong = neirong.Replace("/", "?");
                    neirong = neirong.Replace("(", "?");
                    neirong = neirong.Replace(")", "?");
                    if (neirong == "?")
                    {
                        neirong = "_.jpg";
                    }
                    if (neirong.IndexOf("?") > 0)
                    {
                        neirong = neirong.Substring(0, neirong.IndexOf("?"));
                    }

                }

                if (neirong != "")
                {
                    neirong2 = neirong2 + neirong + System.Environment.NewLine;
                }
            }

            return neirong2;

        }
        /// <summary>
        /// For each &lt;li&gt; item with a "50x50.jpg" image it emits
        /// "src{ok123}title{ok123}{ok1234}.jpg". Save_filename later splits these lines at the
        /// markers and uses the title as a name suffix. Input shorter than 20 characters gives "".
        /// </summary>
        public string jpg_to_url_forzhutu(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }

            string neirongsb = "";
            if (newtext.IndexOf("src=\"") > 0 && newtext.IndexOf("</li>") > 0)
            {
                string[] hangarr_s = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int j = 0; j < hangarr_s.Length; j++)//遍历整理次数
                {
                    
                    if (hangarr_s[j].IndexOf("50x50.jpg") > 0)
                    {
                        string name = tiqu(hangarr_s[j], "sku-value{tld}title=\"", "\"");
                        if (name == "as the picture")
                        {
                            name = "";
                        }
                        string lujing = tiqu(hangarr_s[j], "src=\"{tld}", "\"{tld}");

                        // A cut equal to the whole item means neither marker matched, so no src
                        // was found.
                        if (lujing == hangarr_s[j])
                        {
                            lujing = "";
                        }
                         

                        lujing = lujing.Replace("&atilde;", "%C3%A3");
                        lujing = lujing.Replace("&ccedil;", "a%C3%A7");
                        lujing = lujing.Replace(".jpg_50x50.jpg", ".jpg");
                        if (lujing.IndexOf("jpg") > 0)
                        {
                            neirongsb = neirongsb + lujing +
                                        "{ok123}" + flieformat(name) +
                                        "{ok123}{ok1234}.jpg" + System.Environment.NewLine;
                        }

                        
                    }

                }
            }
            A0daohang a0 = new A0daohang();
            neirongsb = a0.qutouwei(neirongsb, System.Environment.NewLine, System.Environment.NewLine);
            return neirongsb;
        }

        /// <summary>
        /// Collects image URLs from text: every "http" up to the first quote, apostrophe, '^' or
        /// whitespace is kept if it contains an image extension in any case. Duplicates are
        /// removed, and the list is returned newline-separated with blank lines collapsed and
        /// trimmed.
        /// </summary>
        public string jpg_to_url(string newtext)
        {


            // Newlines become quotes and a quote is appended, so the last URL and URLs split
            // across lines still end at a terminator the pattern can match.
            newtext = newtext.Replace(System.Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            newtext = newtext.Replace(".thumb/", ".0x0/");
            if (newtext.Length < 20)
            {
                return "";
            }

            string neirongsb = "";
            if (newtext.IndexOf("http") > 0)
            {
                string patterna = "http(.*?)['\"^\\s]";
                MatchCollection mc = Regex.Matches(newtext, patterna, RegexOptions.IgnoreCase);

                for (int j = 0; j < mc.Count; j++)//遍历整理次数
                {

                    string jpgstr = (mc[j].Value + "").ToLower();
                    if (jpgstr.IndexOf(".jpg") > 0 | jpgstr.IndexOf(".gif") > 0 | jpgstr.IndexOf(".tif") > 0 | jpgstr.IndexOf(".png") > 0 | jpgstr.IndexOf(".bmp") > 0 | jpgstr.IndexOf(".jpeg") > 0)
                    {
                        int iistrlen = 0;
                        iistrlen = mc[j].Value.Length;
                        iistrlen--;
                        string jpgstr1 = "";
                        // Drops the terminator character the match ended on; matches of 6
                        // characters or fewer are skipped.
                        jpgstr1 = (mc[j].Value + "").Substring(0, iistrlen);
                        if (iistrlen > 5)
                        {
                            // Example: "a.jpg_400x400.jpg" becomes "a.jpg".
                            jpgstr1 = jpgstr1.Replace(".jpg_400x400.", ".");
                            string ssss = jpgtofilename(jpgstr1);
                            if (jpgstr1.IndexOf("{ok123}") > 0)
                            {
                                jpgstr1 = Regex.Split(jpgstr1, "{ok123}", RegexOptions.IgnoreCase)[0];
                            }
                            neirongsb = neirongsb + jpgstr1 + System.Environment.NewLine;
                        }
                    }
                }
            }

           
            if (neirongsb != null)
            {
                string neirongsbzf = "";
                string neirongsbs = "";
                string[] hangarr_s = Regex.Split(neirongsb, System.Environment.NewLine, RegexOptions.IgnoreCase);
                for (int j = 0; j < hangarr_s.Length; j++)//遍历整理次数
                {
                    // The list starts with a newline, so any earlier occurrence is found at index
                    // 1 or later and the line is skipped. That also drops a URL contained inside
                    // an earlier one. Empty lines always pass, because IndexOf("") is 0; the
                    // cleanup below removes the blanks they leave.
                    if (neirongsbs.IndexOf(hangarr_s[j]) < 1)
                    {
                        neirongsbs = neirongsbs + System.Environment.NewLine + hangarr_s[j];
                        neirongsbzf = neirongsbzf +  hangarr_s[j];
                    
                    }
                }


                if (neirongsbs != "")
                {
                    neirongsb = neirongsbs;

                }



                // Three collapse passes reduce runs of up to eight newlines to one, and the
                // sentinel steps then trim up to two newlines from each end.
                neirongsb = neirongsb.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (neirongsb != null)
                {
                    neirongsb = neirongsb.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    neirongsb = neirongsb.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);

                    neirongsb = (neirongsb + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    neirongsb = (neirongsb + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    neirongsb = (neirongsb + "{end}").Replace("{end}", "");



                    neirongsb = ("{str}" + neirongsb).Replace("{str}" + System.Environment.NewLine, "{str}");
                    neirongsb = ("{str}" + neirongsb).Replace("{str}" + System.Environment.NewLine, "{str}");
                    neirongsb = neirongsb.Replace("{str}", "");


                }
            }
            return neirongsb;
        }
    }
}
