using System;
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
            string biaoti = A1.tiqu_block(chtext, "\"name\":\"", "\"");
            if (biaoti.Length > 150 | biaoti.Length < 6)
            {
                biaoti = loadhtml.http_title(chtext);
            }
            return Fuc.long150(biaoti);
        }

        public string http_price(string chtext, string s_url)
        {
            string jg = new A0Fc().tiqu_block(chtext, "\"price\":\"", "\"");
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

        /// <summary>The description page is made of the description pictures themselves.</summary>
        public bool nr(string shtml, string url)
        {
            A0Fc fc = new A0Fc();
            string C_html = Regex.Replace(fc.tiqu_block(shtml, "\"detail_imgs\":[", "]"), "\"(http[^\"]+)\",?", "<img src=\"$1\"><br>");
            return fc.nr_lists(shtml, url, loadfile.tulaodiset("0", "", ""), http_title(shtml),
                fc.tiqu_block(shtml, "\"spec_pics\":[", "]"), fc.tiqu_block(shtml, "\"img_list\":[", "]"), C_html, true);
        }
    }
}
