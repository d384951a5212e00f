/*
 * Reads one product page and produces image download lists plus description files, using marker
 * cuts on the HTML and A0Fc helpers. samlldh dispatches on a type string. nr is the central step:
 * it sets pub.path_df, cuts a showcase block and a description block, derives link and file-name
 * lists for each, filters them by the user's A/B/C picture switches, and stores the results in
 * pub.fie_ddr and pub.fie_name before writing the description HTML and settings file under
 * pub.path_df.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace allanor
{
    class A920_Ecduo
    {
        /// <summary>
        /// Anything other than the listed type strings falls through to an empty string; the two
        /// "nr" modes return the bool as text.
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
                // Adding "#39;" and then removing all of it strips every such fragment from the
                // page before the title cut.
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
        /// Cuts the page at the "{miaoshu_html}" marker, then takes the text between the title
        /// tags.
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
            // The currency sign is always prefixed, so an empty cut still yields a one-character
            // result that passes the length test.
            string newtext = tiqu(chtext, @"""actualCurrentPrice"":""", @",""");
            string price = sRMB + newtext;
            // Over 60 characters means the first cut swallowed markup; a cut keyed on "price" is
            // tried next, and if that is also over 60 a short placeholder is returned.
            if (price.Length > 60)
            {
                price = tiqu(chtext, "\"price\" : \"", "\", ");

            }
            else { price = price ?? ""; }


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

            // "#" is swapped for "?" in the link list before A0Fc builds the names.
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
        /// The result is false when any step in the split-and-write block throws, and also whenever
        /// no link text contains "http", regardless of that block. pub.path_df must be set before
        /// the files are written, which is why the folder is resolved first.
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc chong = new A0Fc();
            bool re = true;


            //处理
            pub.fie_ddr = null;
            // Clearing both shared lists up front means a failure later leaves them null rather
            // than stale.
            pub.fie_name = null;




            A0daohang uu = new A0daohang();
            string httitle = uu.http_title(shtml, url + "&lk={ml}");

            string url_loadset = url + "&lk={ml}";
            // Only a URL without the "&ttii={ti}" marker gets the title and end marker appended
            // before the folder is resolved.
            if (url.IndexOf("&ttii={ti}") < 0)
            {

                url_loadset = url + "?&lk={ml}&ttii={ti}" + httitle + "&end=0";
            }

            pub.path_df = uu.load_path(loadfile.tulaodiset("0", "",""), url_loadset);

            string sA_needpic = "";
            string sA_fiename = "";

            // Only the gallery region cut out by B_zhanshi is searched for showcase links.
            string sB_needpic = B_zhanshi(shtml, url);

            string sB_fiename = "";
            string jpg_B = jpg_to_url(sB_needpic, url);
            jpg_B = Fuc.qu_tou_wei(jpg_B, Environment.NewLine);
            // If showcase images are turned off later, jpg_B and sB_fiename are both cleared, so
            // the two lists keep the same length.
            sB_fiename = Save_filename(jpg_B, "B" + usr.half_filename("展示") + "_");

            string shtmlA = shtml;
            // "nr_check" makes this return an empty string, so description processing runs on
            // empty input in that mode.
            string C_miaoshu = miaoshu_html(shtmlA, url, sttype);
            C_miaoshu = chong.passjava_shendu(C_miaoshu);
            string sC_html_needwrite_A = C_miaoshu;





            // Line feeds are widened first, then the literal backslash-n text is turned into line
            // breaks too.
            sC_html_needwrite_A = sC_html_needwrite_A.Replace("\n", Environment.NewLine);
            sC_html_needwrite_A = sC_html_needwrite_A.Replace("\\n", Environment.NewLine);


            sC_html_needwrite_A = chong.passjava_shendu(sC_html_needwrite_A);
            sC_html_needwrite_A = sC_html_needwrite_A.Replace("style=\"", "style=\"margin:0 auto;");



            //人工op


            //人工
            string sC_html_needwrite_B = sC_html_needwrite_A;
            // The B copy starts from the A text after the style change and goes through
            // tulaodiguocheng and pailiejpg before the settings file is written from it.
            sC_html_needwrite_B = chong.tulaodiguocheng(sC_html_needwrite_A);


            sC_html_needwrite_B = pailiejpg(sC_html_needwrite_B);






            string jpg_C = jpg_to_url(C_miaoshu, url);
            // Link list and name list are appended to both copies with "{t}" separators in the
            // same order.
            sC_html_needwrite_A = sC_html_needwrite_A + "{t}" + jpg_C;
            sC_html_needwrite_B = sC_html_needwrite_B + "{t}" + jpg_C;
            string sC_fiename_rej = "";
            string sC_fiename = Save_filename(jpg_C, "C" + usr.half_filename("描述") + sC_fiename_rej);

            sC_fiename = sC_fiename.Replace("{new2}", "");
            sC_html_needwrite_A = sC_html_needwrite_A + "{t}" + sC_fiename;
            sC_html_needwrite_B = sC_html_needwrite_B + "{t}" + sC_fiename;

            if (usr.pic_bool("A") == false) { sA_needpic = ""; };
            // The B switch clears links and names together; the C switch clears only the links,
            // leaving the C names in sname.
            if (usr.pic_bool("B") == false) { jpg_B = ""; sB_fiename = ""; };
            if (usr.pic_bool("C") == false) { jpg_C = ""; };
            // Groups are joined in A, B, C order; an empty group leaves an empty line between its
            // neighbours.
            string sneedpic = sA_needpic + Environment.NewLine + jpg_B + Environment.NewLine + jpg_C;

            string sname = sA_fiename + Environment.NewLine + sB_fiename + Environment.NewLine + sC_fiename;


            sneedpic=Fuc.qu_tou_wei(sneedpic, Environment.NewLine);
            sname = Fuc.qu_tou_wei(sname, Environment.NewLine);


            try
            {

                    pub.fie_ddr = Regex.Split(sneedpic, Environment.NewLine, RegexOptions.IgnoreCase);
                    pub.fie_name = Regex.Split(sname, Environment.NewLine, RegexOptions.IgnoreCase);
              
                // Files are written only when C is on and the C link text exceeds 20 characters.
                if (usr.pic_bool("C") == true & jpg_C.Length > 20)
                {
                    //生成html文件
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(sC_html_needwrite_A, pub.path_df), Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", (chong.tihuanini(sC_html_needwrite_B)) ?? "", Encoding.GetEncoding("utf-8"));

                }
                // Splitting always produces at least one element, so the check at the end is what
                // decides on an empty list.
                if (pub.fie_ddr.Length< 1) { re = false; } else { re = true; }

            }

            catch { re = false; }


            // "(1" pushes any real match to index 2 or higher, so only a missing "http" gives a
            // result below 1.
            if (("(1" + sneedpic).IndexOf("http") < 1) { return false; }

            return re;




        }
        /// <summary>
        /// The first cut keeps the description container, the second skips past a script line, and
        /// the trailing-marker cuts drop the guarantee and service text that follows.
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
            s_C = tiqu(s_C, "<div class=\"cont_all\">", "");

            s_C = tiqu(s_C, "$('#comment_total_num').removeClass('on').find('span').hide();", "");

            s_C = tiqu(s_C, "", "<p>正品保证：多商网向您保证所售商品均为厂家正品</p>");
            s_C = tiqu(s_C, "", "<p>全网一件代发产品均享受七天无理由退换服务。有质量问题可直接联系客服提交退换货申请。</p>");
            s_C = tiqu(s_C, "", "<div class=\"fwbz\" id=\"fwbzwrap\">");








            return s_C;




        }

        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend, string ttype)
        {

            string shtmltiqu = "";
            // The appended "SSRRT" guarantees four characters for Substring, so short inputs are
            // blanked instead of throwing.
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http") { urltiqu = ""; }
            // URLs outside 21 to 199 characters are not fetched, and a throwing fetch also yields
            // an empty page.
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

            // "<br>" is appended so the cut never runs on an empty string.
            return tiqu(shtmltiqu + "<br>", tiqubefore, tiquend);

        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc chong = new A0Fc();
            string re = chong.tihuan(C_html_needwrite, path);
            return re;
        }



        /// <summary>
        /// Cuts the page to the gallery between breadcrumb and share or zoom markers, then splits
        /// image URLs at their query strings.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string newtext = shtml;
            A0Fc chong = new A0Fc();
           
            newtext = tiqu(newtext, @" <div class=""goodsindex_fl"">", "");
            newtext = tiqu(newtext, @" <div class=""goods-crumb-loc clearfix"">当前位置：", "");
            newtext = tiqu(newtext, @"<div class=""goods-crumb-loc clearfix"">当前位置：", "");
            
             newtext = tiqu(newtext, @"", @"lass=""prbg_sc"" style=""cursor: pointer;"" id=""ready"">收藏商品");
            newtext = tiqu(newtext, @"", @" <a href=""#"" class=""bds_weixin"" data-cmd=""weixin"" title=""分享到微信""></a>");
            newtext = tiqu(newtext, @"", @" $("".jqzoom"").imagezoom();");
            // These are plain string replacements: ".jpg?" becomes .jpg followed by a quote, a
            // space, a quote and "!", so the link ends at the extension; ".png?" uses "_" instead
            // of "!".
            newtext = newtext.Replace(@".jpg?", @".jpg"" ""!");
            newtext = newtext.Replace(@".png?", @".png"" ""_");
            newtext = chong.passjava(newtext);
            return newtext;
        }
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc chong = new A0Fc();
            return chong.tiqu(shtml, bfji, btji);
        }
        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc chong = new A0Fc();
            // Passes A0Fc.tiqur the item id from lei and the base name from ge.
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
            // Empty cut results are returned as empty text.
            if (newtext == "") { return ""; }
            return newtext;
        }
        //----------------取id
        public string get_itemid(string url)
        {
            // Example: "x/product/123.html" becomes "x?id=123.html", then "x?id=123&&&&" once the
            // regex ".html" matches, before the end-marker cut.
            string get_itemid = null;
            url = Regex.Replace(url, "/product/", "?id=", RegexOptions.IgnoreCase);
            // As a regex, "m?gid=" matches "gid=" with or without a leading m, case-insensitively,
            // so "&gid=5" already becomes "&?id=5" here.
            url = Regex.Replace(url, "m?gid=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "/index.php?", "/", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&GID=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&gid=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            url = tiqu(url, "", "&&&&");


            int stestbegin = 0;
            stestbegin = url.IndexOf("?id=");

            // A match at index 0 is treated as missing, the same as -1.
            if (stestbegin <= 0)
            {
                stestbegin = url.IndexOf("&id=");
            }

            if (stestbegin > 0)
            {
                // The four-character key is skipped, and slashes become "&" so the following cut
                // also stops at a path separator.
                get_itemid = url.Substring(stestbegin + 4, url.Length - stestbegin - 4);
                get_itemid = get_itemid.Replace("/", "&");
            }



            get_itemid = get_itemid + "&";
            int istestend = get_itemid.IndexOf("&");
            // Only an "&" at index 2 or later cuts: "55&a" becomes "55", but "5&a&" is kept whole.
            // A null id becomes just "&".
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
            // Combines path_df with the id from url and the fixed base name through
            // A0Fc.base_mulu_fh.
            return chong.base_mulu_fh(path_df, (get_itemid(url)), get_baselink(url));
        }
        //取域名
        public string get_baselink(string url)
        {
            // The url argument is ignored. The fixed literal passes through replacements for
            // characters unfit for paths, none of which occur in it.
            string get_baselink = null;

            get_baselink = "Ecduo";

            get_baselink = get_baselink.Replace(":", "_");
            if (get_baselink == "")
            {
                get_baselink = "test";
            }
            get_baselink = get_baselink.Replace("?", "§");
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
                // Longer names keep their last 50 characters.
                get_baselink = get_baselink.Substring(get_baselink.Length - 50, 50);
            }

            return get_baselink;
        }

        public string jpg_to_url(string newtext, string uurl)
        {

            A0Fc chong = new A0Fc();
            return chong.jpg_to_url(newtext, uurl);

        }
        public string pailiejpg(string newtext)
        {


            A0Fc chong = new A0Fc();


            return chong.pailiejpg(newtext);




        }

    }
}
