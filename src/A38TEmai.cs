using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace allanor
{
    /// <summary>
    /// jinritemai product pages (…?id=3456789012345678). The page's JSON gives the title
    /// ("name"), option pictures (A, "spec_pics"), the gallery (B, "img_list") and the
    /// description pictures (C, "detail_imgs").
    /// </summary>
    class A38TEmai
    {
        public string samlldh(string strHTML, string url, string sttype)
        {
            string wj123 = "";
            url = url.ToLower();
            if (sttype == "nr" | sttype == "nr_check")
            {
                wj123 = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                wj123 = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                wj123 = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                wj123 = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                wj123 = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                wj123 = GetHttp(url);
            }
            return wj123;
        }

        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>The "name" of the page's JSON; outside 6 to 150 characters, the page's title.</summary>
        public string http_title(string chtext)
        {
            A0Fc A1 = new A0Fc();
            string biaoti = block(chtext, "\"name\":\"", "\"");
            if (biaoti.Length > 150 | biaoti.Length < 6)
            {
                biaoti = A1.tiqu(A1.tiqu(chtext, "", "{miaoshu_html}"), "", "</title>");
                biaoti = A1.tiqu(biaoti, "<title>", "");
            }
            return Fuc.long150(biaoti);
        }

        public string http_price(string chtext, string s_url)
        {
            string jg = block(chtext, "\"price\":\"", "\"");
            return jg.Length > 30 ? "" : jg;
        }

        /// <summary>The id parameter of a jinritemai address; "" for other addresses.</summary>
        public string get_itemid(string url)
        {
            if (url.IndexOf("jinritemai") < 0 | (url.IndexOf("?id=") < 0 & url.IndexOf("&id=") < 0)) { return ""; }
            return new A0Fc().chuli_get_itemid(url);
        }

        public string get_baselink(string url)
        {
            return "Jinritemai";
        }

        public bool nr(string shtml, string url)
        {
            A0Fc fc = new A0Fc();
            string l = Environment.NewLine;
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daohang = new A0daohang();
            string title = daohang.http_title(shtml, url + "&lk={ml}");
            string url3 = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                url3 = url + "?&lk={ml}&ttii={ti}" + title + "&end=0";
            }
            pub.path_df = daohang.load_path(loadfile.tulaodiset("0", "", ""), url3);
            string A_jpg = Fuc.qu_tou_wei(fc.jpg_to_url(block(shtml, "\"spec_pics\":[", "]"), url), l);
            string A_filename = fc.Save_filename(A_jpg, "A" + usr.half_filename("产品") + "_");
            string B_jpg = Fuc.qu_tou_wei(fc.jpg_to_url(block(shtml, "\"img_list\":[", "]"), url), l);
            string B_filename = fc.Save_filename(B_jpg, "B" + usr.half_filename("展示") + "_");
            string C_src = block(shtml, "\"detail_imgs\":[", "]");
            string C_jpg = Fuc.qu_tou_wei(fc.jpg_to_url(C_src, url), l);
            string C_filename = fc.Save_filename(C_jpg, "C" + usr.half_filename("描述"));
            // A group that is switched off loses its addresses and its names, so both lists stay paired.
            if (usr.pic_bool("A") == false) { A_jpg = ""; A_filename = ""; }
            if (usr.pic_bool("B") == false) { B_jpg = ""; B_filename = ""; }
            if (usr.pic_bool("C") == false) { C_jpg = ""; C_filename = ""; }
            string total_ddr = Fuc.qu_tou_wei(A_jpg + l + B_jpg + l + C_jpg, l);
            string total_name = Fuc.qu_tou_wei(A_filename + l + B_filename + l + C_filename, l);
            try
            {
                pub.fie_ddr = Regex.Split(total_ddr, l, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(total_name, l, RegexOptions.IgnoreCase);
                // The description page is built from the description pictures themselves.
                if (usr.pic_bool("C") & C_jpg.Length > 20 & Fuc.FUC_yanshi_ing() == false)
                {
                    string C_html = Regex.Replace(C_jpg, "(?m)^(.+?)\\r?$", "<img src=\"$1\"><br>");
                    File.WriteAllText(pub.path_df + "miaoshu.html", fc.tihuan(C_html + "{t}" + C_jpg + "{t}" + C_filename, pub.path_df), Encoding.GetEncoding("utf-8"));
                }
                File.WriteAllText(pub.path_df + "@title.txt", "Title：" + http_title(shtml) + l + "Link：" + fc.tiqu(url, "", "{gt}{tld}&#"), Encoding.GetEncoding("utf-8"));
            }
            catch
            {
                return false;
            }
            return ("(1" + total_ddr).IndexOf("http") > 0;
        }

        /// <summary>The text between start and end; "" when the page has no start marker.</summary>
        private string block(string shtml, string start, string end)
        {
            return shtml.IndexOf(start) < 0 ? "" : new A0Fc().tiqu(shtml, start, end);
        }
    }
}
