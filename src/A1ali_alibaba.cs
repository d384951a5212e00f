using System;
using System.Text.RegularExpressions;

namespace allanor
{
    /// <summary>
    /// alibaba.com product pages (…/product-detail/Name_1600123456789.html). Option pictures (A)
    /// come from the page's "skuImages" list, gallery pictures (B) from its "imageList", and
    /// description pictures (C) from the block that starts at id="description".
    /// </summary>
    class A1ali_alibaba
    {
        /// <summary>
        /// Both "nr" and "nr_check" run nr and return "True" or "False". An unknown sttype returns
        /// "".
        /// </summary>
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
                st_cn = http_price(strHTML, url);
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
            return new A0Fc().passjava(loadhtml.http_title(chtext)).Trim();
        }

        public string http_price(string chtext, string s_url)
        {
            string jg = new A0Fc().tiqu_block(chtext, "\"price\":\"", "\"");
            // Anything over 30 characters is taken as not being a price, so the result is "".
            return jg.Length > 30 ? "" : jg;
        }

        /// <summary>The digits after the last "_" before the first ".html"; "" for other addresses.</summary>
        public string get_itemid(string url)
        {
            if (url.IndexOf(".html") < 0) { return ""; }
            string st = url.Substring(0, url.IndexOf(".html"));
            // For "…/Name_1600123456789.html" this leaves "1600123456789". With no "_",
            // LastIndexOf gives -1 and the whole prefix is kept.
            st = st.Substring(st.LastIndexOf("_") + 1);
            // A remainder holding anything but digits gives "".
            return Regex.IsMatch(st, "^[0-9]+$") ? st : "";
        }

        public string get_baselink(string url)
        {
            return "Alibaba";
        }

        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc fc = new A0Fc();
            // The description block runs from id="description" up to id="reviews".
            return fc.nr_lists(shtml, url, loadfile.tulaodiset("0", "", ""), http_title(shtml),
                fc.tiqu_block(shtml, "\"skuImages\":[", "]"), fc.tiqu_block(shtml, "\"imageList\":[", "]"),
                fc.tiqu_block(shtml, "id=\"description\"", "id=\"reviews\""), true);
        }
    }
}
