/*
 * Turns a downloaded product page into image download lists and description files by cutting the
 * HTML between marker strings and passing the pieces to A0Fc helpers. samlldh picks an operation
 * by its type string. The main operation, nr, cuts the page into a showcase block and a
 * description block, turns each block into image links and matching file names, and publishes the
 * two lists through pub.fie_ddr and pub.fie_name. nr sets pub.path_df first and then writes the
 * description HTML and a settings file under that path.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace allanor
{
    class A919_17huo
    {
        /// <summary>
        /// An unknown type string returns an empty string; for "nr" and "nr_check" the bool from nr
        /// comes back as "True" or "False".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string scounter = "";

            if (sttype == "nr" | sttype == "nr_check")
            {
                scounter = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                string schuli_html = strHTML;
                // Appending the marker and then removing every occurrence strips all "#39;"
                // fragments from the page, including ones already present, before the title is cut
                // out.
                schuli_html = (schuli_html + "#39;").Replace("#39;", "");
                scounter = http_title(schuli_html);

            }

            else if (sttype == "http_price")
            {
                scounter = http_price(strHTML, url);
            }

            else if (sttype == "get_itemid")
            {
                scounter = (get_itemid(url));
            }
            else if (sttype == "get_baselink")
            {
                scounter = (get_baselink(url));
            }
            else if (sttype == "GetHttp")
            {
                scounter = GetHttp(url);
            }



            return scounter;
        }

        public string GetHttp(string url)
        {
            string getHttp = pub.GetHttpWebRequest_aotu(url, "utf-8");
            return getHttp;
        }

        /// <summary>
        /// Keeps the part of the page before the "{miaoshu_html}" marker, then cuts the title text
        /// out of that part.
        /// </summary>
        public string http_title(string chtext)
        {
            string newtext = tiqu(chtext, "", "{miaoshu_html}");
            newtext = tiqu(newtext, "<title>{tld}", "</title>{tld}");
            return newtext;
        }


        public string http_price(string chtext, string s_url)
        {

            string sRMB = "¥";
            // The extracted value is prefixed with the currency sign, so the result starts with
            // that sign even when nothing was found.
            string newtext = tiqu(chtext, @"""actualCurrentPrice"":""", @",""");
            string price = sRMB + newtext;
            // More than 60 characters means the first cut ran over a wide stretch of markup, so a
            // second pattern keyed on "price" is tried; a shorter result from the first cut is
            // kept.
            if (price.Length > 60)
            {
                price = tiqu(chtext, "\"price\" : \"", "\", ");

            }
            else { price = price ?? ""; }


            // If the second pattern also yields more than 60 characters, a short placeholder
            // replaces the raw text.
            if (price.Length > 60) { price = "..."; }
            return price;

        }

        public string JPG_Save_filename(string ailibaba_html)
        {

            A0Fc chong = new A0Fc();
            string sfilename = chong.JPG_Save_filename(ailibaba_html);

            return sfilename;
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {

            // Each "#" in the link list becomes "?" before A0Fc derives file names from it,
            // together with the caller's title text, such as the "B…_" prefix built in nr.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc chong = new A0Fc();

            string re = chong.Save_filename(ailibaba_html, Zdy_title);
            return re;
        }



        public void swte(string shtml, string name)
        {

            A0Fc chong = new A0Fc();
            chong.swte(shtml, name);

        }


        /// <summary>
        /// Returns false if no link text contains "http", or if the split-and-write stage throws.
        /// Order matters: pub.path_df is set before files are written into it, and all lists are
        /// built before the user's picture switches clear any of them.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc chong = new A0Fc();
            bool re = true;


            //处理
            pub.fie_ddr = null;
            // Both shared lists are reset first, so a throw during the later split leaves them
            // null instead of holding the previous page's values.
            pub.fie_name = null;




            A0daohang uu = new A0daohang();
            string httitle = uu.http_title(shtml, url + "&lk={ml}");

            string url_loadset = url + "&lk={ml}";
            // A URL that already carries the title marker gets only the "&lk={ml}" tail. Otherwise
            // the page title and an end marker are appended before A0daohang.load_path resolves
            // the folder.
            if (url.IndexOf("&ttii={ti}") < 0)
            {

                url_loadset = url + "?&lk={ml}&ttii={ti}" + httitle + "&end=0";
            }

            pub.path_df = uu.load_path(loadfile.tulaodiset("0", "",""), url_loadset);

            string sA_needpic = "";
            string sA_fiename = "";

            // Showcase links come from the gallery region cut out by B_zhanshi, not from the whole
            // page.
            string sB_needpic = B_zhanshi(shtml, url);

            string sB_fiename = "";
            string jpg_B = jpg_to_url(sB_needpic, url);
            jpg_B =Fuc.qu_tou_wei(jpg_B, Environment.NewLine);
            // Turning B off later clears both jpg_B and sB_fiename, so the link list and the name
            // list stay lined up.
            sB_fiename = Save_filename(jpg_B, "B" + usr.half_filename("展示") + "_");

            string shtmlA = shtml;
            // In "nr_check" mode miaoshu_html returns an empty string, so the description stage
            // works on empty input.
            string C_miaoshu = miaoshu_html(shtmlA, url, sttype);
            C_miaoshu = chong.passjava_shendu(C_miaoshu);
            string sC_html_needwrite_A = C_miaoshu;





            // Real line feeds are widened first; then the two-character text "\n" from script
            // strings is also turned into a line break.
            sC_html_needwrite_A = sC_html_needwrite_A.Replace("\n", Environment.NewLine);
            sC_html_needwrite_A = sC_html_needwrite_A.Replace("\\n", Environment.NewLine);


            sC_html_needwrite_A = chong.passjava_shendu(sC_html_needwrite_A);
            // Prepending margin:0 auto to every inline style centres the description blocks in the
            // written HTML.
            sC_html_needwrite_A = sC_html_needwrite_A.Replace("style=\"", "style=\"margin:0 auto;");



            //人工op


            //人工
            string sC_html_needwrite_B = sC_html_needwrite_A;
            // The B copy feeds the picture-joining settings file. It is derived from the A text
            // after the margin change and then passes through pailiejpg.
            sC_html_needwrite_B = chong.tulaodiguocheng(sC_html_needwrite_A);


            sC_html_needwrite_B = pailiejpg(sC_html_needwrite_B);






            string jpg_C = jpg_to_url(C_miaoshu, url);
            // Both copies end with the same "{t}"-separated tail: first the C link list, then the
            // C name list.
            sC_html_needwrite_A = sC_html_needwrite_A + "{t}" + jpg_C;
            sC_html_needwrite_B = sC_html_needwrite_B + "{t}" + jpg_C;
            string sC_fiename_rej = "";
            string sC_fiename = Save_filename(jpg_C, "C" + usr.half_filename("描述") + sC_fiename_rej);

            sC_fiename = sC_fiename.Replace("{new2}", "");
            sC_html_needwrite_A = sC_html_needwrite_A + "{t}" + sC_fiename;
            sC_html_needwrite_B = sC_html_needwrite_B + "{t}" + sC_fiename;

            // Each switch clears only its own group; the C names stay even when the C links are
            // cleared.
            if (usr.pic_bool("A") == false) { sA_needpic = ""; };
            if (usr.pic_bool("B") == false) { jpg_B = ""; sB_fiename = ""; };
            if (usr.pic_bool("C") == false) { jpg_C = ""; };
            string sneedpic = sA_needpic + Environment.NewLine + jpg_B + Environment.NewLine + jpg_C;

            string sname = sA_fiename + Environment.NewLine + sB_fiename + Environment.NewLine + sC_fiename;


            sneedpic=Fuc.qu_tou_wei(sneedpic, Environment.NewLine);
            sname = Fuc.qu_tou_wei(sname, Environment.NewLine);


            try
            {

                    // Each line of link text becomes one array entry, and the names are split the
                    // same way.
                    pub.fie_ddr = Regex.Split(sneedpic, Environment.NewLine, RegexOptions.IgnoreCase);
                    pub.fie_name = Regex.Split(sname, Environment.NewLine, RegexOptions.IgnoreCase);
              
                // Description files are written only when C pictures are on and the C link text is
                // longer than 20 characters.
                if (usr.pic_bool("C") == true & jpg_C.Length > 20)
                {
                    //生成html文件
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(sC_html_needwrite_A, pub.path_df), Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", (chong.tihuanini(sC_html_needwrite_B)) ?? "", Encoding.GetEncoding("utf-8"));

                }
                // Regex.Split returns at least one element even for empty text, so the "http"
                // check below is what rejects a page with no links.
                if (pub.fie_ddr.Length< 1) { re = false; } else { re = true; }

            }

            catch { re = false; }


            // Prefixing "(1" puts any match at index 2 or later, so only a missing "http" (index
            // -1) fails. This check overrides the result computed above.
            if (("(1" + sneedpic).IndexOf("http") < 1) { return false; }

            return re;




        }
        /// <summary>
        /// Cuts the page down to the product-detail block with a fixed series of marker cuts; each
        /// cut works on the previous result, so their order matters.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {


            if (sttype == "nr_check")
            {
                return "";
            }

            string s_C = newtext;
            A0Fc chong = new A0Fc();


            //明确的去掉
            s_C = tiqu(s_C, "<li class=\"active1 goods_con active2\">", "");

            s_C = tiqu(s_C, " <a href=\"javascript:void(0);\" style=\"display:block;\">商品详情</a>", "");

            s_C = tiqu(s_C, "", "<div class=\"seen_title\" style=\"margin-top: 20px;\">看过的人还看了</div>");
            s_C = tiqu(s_C, " <a href=\"javascript:void(0);\">看过的人还看了</a>", "");

            s_C = tiqu(s_C, "", " <div class=\"clearfix\" style=\"height: 20px;\"></div>");
            // Placeholder sources pointing at 1x1.gif are removed, and any other mention of that
            // file gets an .html extension.
            s_C = s_C.Replace("src=\"http://www.17huo.com/static/images/1x1.gif\"", "");
            s_C = s_C.Replace("1x1.gif", "1x1.html");



            return s_C;




        }

        /// <summary>
        /// Fetches a second page and cuts a piece out of it between tiqubefore and tiquend. A ttype
        /// of "gbk" selects pub.GetHttpWebRequest; any other value selects the UTF-8 fetcher.
        /// </summary>
        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend, string ttype)
        {

            string shtmltiqu = "";
            // Appending "SSRRT" keeps Substring(0, 4) from throwing on inputs shorter than four
            // characters; anything not starting with "http" is blanked.
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http") { urltiqu = ""; }
            // Only URLs of 21 to 199 characters are fetched; other lengths, and fetches that
            // throw, leave the page empty.
            if (urltiqu.Length < 200 & urltiqu.Length > 20)
            {

                try
                {


                    if (ttype == "gbk")
                    {
                        shtmltiqu = pub.GetHttpWebRequest(urltiqu);
                    }
                    else
                    {
                        shtmltiqu = pub.HttpWebRequestutf8(urltiqu);
                    }
                }

                catch
                {

                    shtmltiqu = "";
                }
            }

            return tiqu(shtmltiqu + "<br>", tiqubefore, tiquend);

        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc chong = new A0Fc();
            string re = chong.tihuan(C_html_needwrite, path);
            return re;
        }



        public string B_zhanshi(string shtml, string url)
        {
            string newtext = shtml;
            A0Fc chong = new A0Fc();
 

            newtext = tiqu(newtext, @"<!-- <div class=""bv_img"" style=""""></div> -->", "");
            newtext = tiqu(newtext, @"<a href=""javascript:void(0);"" class=""li_left fl""></a>", "");
            newtext = tiqu(newtext, @"", @" <!--<li><a href=""javascript:void(0);""><img src=""templates/default/./images/xq_list.png""></a>");

            newtext = tiqu(newtext, @"", @"<span>分享到</span>");
            newtext = tiqu(newtext, @"", @"<div class=""concern-share-container"">");
            newtext = tiqu(newtext, @"", @"<!---left end--->");


            newtext = newtext.Replace(@"item_pic.jpg&goods_id", @"");
            // Thumbnail suffixes such as "_80x80.jpg" are stripped so the full-size image is used.
            newtext = newtext.Replace(@".jpg_80x80.jpg", @".jpg");
            newtext = newtext.Replace(@".png_80x80.png", @".png");
            // A tail after the extension is split off: "a.jpg_400x400" becomes a.jpg, a quote, a
            // space, a quote, then "_400x400", so the link ends at the extension.
            newtext = newtext.Replace(@".jpg_", @".jpg"" ""_");
            newtext = newtext.Replace(@".png_", @".png"" ""_");
            newtext = newtext.Replace(@".jpg&productId=", @"");
            newtext = newtext.Replace(@"&productId", @"?&productId");
            newtext = newtext.Replace(@"&img=http", @"&img=""> http");
            newtext = chong.passjava(newtext);
            return newtext;
        }
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc chong = new A0Fc();
            return chong.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// Passes A0Fc.tiqur the item id derived from lei and the base name derived from ge.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc chong = new A0Fc();
            return chong.tiqur(tow, get_itemid(lei), get_baselink(ge));

        }


        private string A_zhutu(string shtml, string url)
        {
            string newtext = "";
            newtext = tiqu(shtml, "O.GETTHSPEC = '/api/good/get-specification/e8a7c6c8a156c36d88a6e42b", "");
            newtext = tiqu(newtext, "O.GETTHSPEC = '/api/good/get-specification/1';", "");

            newtext = tiqu(newtext, "", "O.DAIFA_MARKET = 'http://daifa-new.17zwd.com/api/markets/list/json'");
            newtext = tiqu(newtext, "O.WEB_AD = '/api/get-advert?number=1&position=A33&rand=1';", "");
            newtext = tiqu(newtext, "", "require('widget/components/index/drift-adshow/init');");
            // Returns empty text when the cuts leave nothing of the script block.
            if (newtext == "") { return ""; }
            return newtext;
        }
        //----------------取id
        public string get_itemid(string url)
        {
            // The patterns are regular expressions, so "." matches any character and "?" makes the
            // preceding character optional. The rewrites map the known URL shapes onto a "?id=" or
            // "&id=" form and turn ".html" into an end marker.
            string get_itemid = null;
            url = Regex.Replace(url, "item.17huo.com/", "t.cn?id=", RegexOptions.IgnoreCase);
            url=Regex.Replace(url, ".com/", "t.cn?id=", RegexOptions.IgnoreCase);

            url = Regex.Replace(url, "/index.php?", "/", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&GID=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&gid=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            url = tiqu(url, "", "&&&&");


            int stestbegin = 0;
            stestbegin = url.IndexOf("?id=");

            // A match at position 0 counts as not found, just like -1.
            if (stestbegin <= 0)
            {
                stestbegin = url.IndexOf("&id=");
            }

            // Everything after the four-character key is kept, and "/" becomes "&" so the next
            // step also cuts at a path separator.
            if (stestbegin > 0)
            {
                get_itemid = url.Substring(stestbegin + 4, url.Length - stestbegin - 4);
                get_itemid = get_itemid.Replace("/", "&");
            }



            get_itemid = get_itemid + "&";
            int istestend = get_itemid.IndexOf("&");
            // The cut happens only when the first "&" is at index 2 or later: "123/4&x" becomes
            // "123&4&x&" and then "123", while "7&x" stays "7&x&". With no id found, the null
            // value becomes "&" at this point.
            if (istestend > 1)
            {
                get_itemid = get_itemid.Substring(0, istestend);
            }

            get_itemid = tiqu(get_itemid, "", @""""

            + "{tld}&");
            return get_itemid;
        }

        //---------------------- 截取150字符j，用于保存文件名
        private string long150(string str)
        {
            A0Fc chong = new A0Fc();        
            return chong.long150(str);
        }

        public string base_mulu(string path_df, string url)
        {
            A0Fc chong = new A0Fc();
            // Builds the item's folder path from path_df, the item id from url, and the fixed base
            // name.
            return chong.base_mulu_fh(path_df, (get_itemid(url)), get_baselink(url));
        }
        //取域名
        public string get_baselink(string url)
        {
            // The url argument is not read. The base name is a fixed literal, run through
            // replacements for path-unfriendly characters, none of which change it.
            string get_baselink = null;

            get_baselink = "17huo";

            get_baselink = get_baselink.Replace(":", "_");
            if (get_baselink == "")
            {
                get_baselink = "test";
            }
            get_baselink = get_baselink.Replace("?","§");
            get_baselink = get_baselink.Replace("*", "♥");
            get_baselink = get_baselink.Replace("#", "");
            get_baselink = get_baselink.Replace("/", "_");
            get_baselink = get_baselink.Replace(".", "_");
            get_baselink = get_baselink.Replace("/", "_");
            get_baselink = get_baselink.Replace("=", "den");
            get_baselink = get_baselink.Replace("&", "lian");
            get_baselink = get_baselink.Replace("\\", "_");
            get_baselink = get_baselink.Replace("\"", "_");
            get_baselink = get_baselink.Replace("<", "_");
            get_baselink = get_baselink.Replace(">", "_");
            get_baselink = get_baselink.Replace("|", "_");


            if (get_baselink.Length > 50)
            {
                // A name over 50 characters keeps only its last 50.
                get_baselink = get_baselink.Substring(get_baselink.Length-50, 50);
            }

            return get_baselink;
        }

        public string jpg_to_url(string newtext, string uurl)
        {

            A0Fc chong = new A0Fc();
            return chong.jpg_to_url(newtext,uurl);           

        }
        public string pailiejpg(string newtext)
        {


            A0Fc chong = new A0Fc();


            return chong.pailiejpg(newtext);




        }
     
    }
}
