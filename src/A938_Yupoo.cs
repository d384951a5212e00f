using System;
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
            return fc.passjava(fc.tiqu(loadhtml.http_title(chtext), "", "|")).Trim();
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

        /// <summary>An album has no option pictures; its description page needs a signed-in name.</summary>
        public bool nr(string shtml, string url, string sttype)
        {
            A0Fc fc = new A0Fc();
            // Album pictures are written without a scheme ("//photo…").
            string page = shtml.Replace("\"//", "\"http://");
            bool test = (usr.username != null && usr.username != "" && usr.username != "sampletest");
            return fc.nr_lists(shtml, url, loadfile.lansalorset("0", "", ""), http_title(shtml), "",
                fc.tiqu_block(page, "class=\"showalbum__children", "<footer"),
                sttype == "nr_check" ? "" : fc.tiqu_block(page, "class=\"showalbum__desc", "</div>"), test);
        }
    }
}
