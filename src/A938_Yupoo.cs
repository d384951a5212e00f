using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace allanor
{
    /// <summary>
    /// yupoo albums (…/albums/123456789?uid=1). An album is a gallery: its pictures (B) are the
    /// images after class="showalbum__children", and its description (C) is the block at
    /// class="showalbum__desc".
    /// </summary>
    class A938_Yupoo
    {
        public string samlldh(string strHTML, string url, string sttype)
        {
            string st_cn = "";
            if (sttype == "nr" || sttype == "nr_check")
            {
                st_cn = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title")
            {
                st_cn = http_title(strHTML.Replace("#39;", ""));
            }
            else if (sttype == "http_price")
            {
                st_cn = "";
            }
            else if (sttype == "get_itemid")
            {
                st_cn = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                st_cn = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                st_cn = GetHttp(url);
            }
            return st_cn;
        }

        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }

        public string http_title(string chtext)
        {
            A0Fc fc = new A0Fc();
            string st = fc.tiqu(chtext, "", "{miaoshu_html}");
            st = fc.tiqu(st, "", "</title>");
            st = fc.tiqu(st, "<title>", "");
            st = fc.tiqu(st, "", "|");
            return fc.passjava(st).Trim();
        }

        /// <summary>The digits after "/albums/"; "" when there are none.</summary>
        public string get_itemid(string url)
        {
            return Regex.Match(url, "/albums/([0-9]+)").Groups[1].Value;
        }

        public string get_baselink(string url)
        {
            return "Yupoo";
        }

        public bool nr(string shtml, string url, string sttype)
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
            pub.path_df = daohang.load_path(loadfile.lansalorset("0", "", ""), url3);
            // Album pictures are written without a scheme ("//photo…").
            string page = shtml.Replace("\"//", "\"http://");
            string B_jpg = Fuc.qu_tou_wei(fc.jpg_to_url(block(page, "class=\"showalbum__children", "<footer"), url), l);
            string B_filename = fc.Save_filename(B_jpg, "B" + usr.half_filename("展示") + "_");
            string miaoshu_html = sttype == "nr_check" ? "" : block(page, "class=\"showalbum__desc", "</div>");
            string C_jpg = Fuc.qu_tou_wei(fc.jpg_to_url(miaoshu_html, url), l);
            string C_filename = fc.Save_filename(C_jpg, "C" + usr.half_filename("描述"));
            // A group that is switched off loses its addresses and its names, so both lists stay paired.
            if (usr.pic_bool("B") == false) { B_jpg = ""; B_filename = ""; }
            if (usr.pic_bool("C") == false) { C_jpg = ""; C_filename = ""; }
            string total_ddr = Fuc.qu_tou_wei(B_jpg + l + C_jpg, l);
            string total_name = Fuc.qu_tou_wei(B_filename + l + C_filename, l);
            try
            {
                pub.fie_ddr = Regex.Split(total_ddr, l, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(total_name, l, RegexOptions.IgnoreCase);
                bool test = (usr.username != null && usr.username != "" && usr.username != "sampletest");
                if (usr.pic_bool("C") && test && C_jpg.Length > 20)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", fc.tihuan(miaoshu_html + "{t}" + C_jpg + "{t}" + C_filename, pub.path_df), Encoding.GetEncoding("utf-8"));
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
