/*
 * Turns scraped HTML text into structured results and handles the update prompt. MyCs_yuancheng
 * gathers mp4 addresses from a page into a JSON content fragment and records a status code in
 * Edata. MyCs_Item takes one item block off the front of listing HTML and gets its link, item id,
 * price and title. It reports the outcome through rect and Bug, and keeps the rest of the input in
 * returndata. MyUPdate fetches a version document once per process and opens a modal update form
 * when the base version differs from the local one.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Management;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace allanor
{
    internal class MyCs_yuancheng
    {
        public string videodata = "";
        public string Edata = "";
        public string zizhu = "{zizhu}";
        /// <summary>
        /// Edata is E001 for input under five characters ("abcd" plus "1" is length 5, below 6),
        /// E003 when no .mp4" appears after the first character, and otherwise E004 followed by
        /// E005 diagnostics for each rejected segment.
        /// </summary>
        public MyCs_yuancheng(string html)
        {
            if ((html + "1").Length < 6)
            {
                Edata = "E001";
                return;
            }
            if (html.IndexOf(".mp4\"") > 0)
            {
                #region CheckVideo
                Edata = "E004";
                // Swaps each closing .mp4" for a marker so the split below gives the text before
                // each video name, and the text after the last one, as separate segments.
                html = html.Replace(".mp4\"", "{mpspt001}");
                int sp = 1;
                foreach (string MelleLio in Regex.Split(html, "{mpspt001}", RegexOptions.None))
                {
                    string thecode = MelleLio;
                    thecode = thecode.Replace("\":\"", "{yh}");
                    thecode = thecode.Replace(@"""", "{yh}");
                    thecode = thecode.Replace("'", "{yh}");
                    thecode = F.q(thecode, "<table{tld}<div {tld}<scr{tld}</s{tld}>{tld}>{tld}{yh}", "");
                    // Segments of 1000 characters or more are skipped without any diagnostic.
                    if (thecode.Length < 1000)
                    {
                        try
                        {
                            string mpurl = F.q(thecode, "<table{tld}<div {tld}<scr{tld}</s{tld}>{tld}<{tld}\"{tld}'{tld}\"{tld}url=\"", "");
                            // A candidate is kept only if it is 13 to 299 characters long, starts
                            // with http in any case (the {e} prefix anchors the match to the
                            // start), and is not already in videodata.
                            if (mpurl.Length > 12 && mpurl.Length < 300 && ("{e}" + (mpurl + "dir001").ToLower()).IndexOf("{e}http") >= 0 && ("{e}" + (videodata + "dir001").ToLower()).IndexOf(mpurl) < 0)
                            {
                                // The .mp4 suffix removed by the split is added back, and the
                                // leading comma lets the entry follow the image object directly
                                // once it is spliced into zizhu.
                                videodata += ",{\"type\":\"video\",\"title\":\"视频信息" + sp + "\",\"src\":\"" + mpurl + ".mp4\"}";
                            }
                            else
                            {
                                Edata += "E005" + (thecode.Length > 12) + "|" + (thecode.Length < 300) + "|" + (("{e}" + (thecode + "dir001").ToLower()).IndexOf("{e}http") > 0);
                                Edata += "\ndir001:" + thecode;
                                Edata += "\ndir002:" + mpurl;
                            }
                        }
                        catch { }
                    }
                }
                #endregion
            }
            else
            {
                Edata = "E003";
            }
            // zizhu keeps its {zizhu} placeholder unless at least one video was accepted.
            if (videodata.Length > 0)
            {
                zizhu = "\"content\":[{\"type\":\"image\",\"title\":\"验证身份\",\"src\":\"http://www.softvendor.example/images/tishi.jpg\"}{video},{\"type\":\"text\",\"content\":\"本链接非官方支持站点，请与客服联系\"}]";
                zizhu = zizhu.Replace("{video}", videodata);
            }
        }
    }

    internal class MyCs_Item
    {
        /// <summary>
        /// rect is false after any failed extraction, and Bug then holds the failure code; Bug
        /// starts at 1000.
        /// </summary>
        public bool rect;
        public int Bug;

        private string A_to_Aarea(string thisweload)
        {
            if (thisweload.IndexOf("attribute") < 0)//必须包含关键词
            {
                return "";
            }
            if (thisweload.IndexOf("attribute") < 0)//必须包含关键词
            {
                return "";
            }
            return thisweload;
        }
        private string A_to_A(string thisweload)
        {
            if (thisweload.Length < 1)
            {
                return "";
            }
            // If none of the three extractions changes the text, the input is treated as having no
            // match and an empty string is returned.
            string z = F.q(thisweload, "", "</a></A>");
            z = F.q(z, "<A", "</a></A>");
            z = F.q(z, "<a", "</a></A>");
            if (z == thisweload)
            {
                return "";
            }
            return z;
        }
        private string A_to_Link(string thisweload)
        {
            if (thisweload.Length < 1)
            {
                return "";
            }
            // Returns empty for empty input or when the extractions leave the text unchanged, so
            // callers can test the length.
            string z = F.q(thisweload, @"href=""", "");
            z = F.q(z, "href='{tld}Href=\"", "target=\"_blank\" {tld}'{tld}\"");
            z = F.q(z, "<a", "</a></A>");
            if (z == thisweload)
            {
                return "";
            }
            return z;
        }

        public string Title = "";
        public string Price = "";

        public string Aarea = "";
        /// <summary>
        /// deldata holds the current item chunk with its delimiter; returndata is the input with
        /// the consumed chunks removed.
        /// </summary>
        public string deldata = "";
        public string returndata = "";

        public string itemID = "";
        public string url = "";

        public MyCs_Item(string html)
        {
            returndata = html;
            rect = true;
            Bug = 1000;
            A0daohang Z = new A0daohang();
            Aarea = A_to_A(html);
            url = A_to_Link(Aarea);
            // Prefers data-id= as the item delimiter and falls back to the detail class marker;
            // with neither present the item fails with 1001.
            string left = "data-id=";
            if (html.IndexOf(left) < 0)
            {
                left = @"class=""detail"">";
            }
            if (html.IndexOf(left) < 0)
            {
                Bug = 1001;
                rect = false;
                return;
            }
            string[] listarr = Regex.Split(html, left, RegexOptions.None);
            deldata = listarr[0] + left;
            // string.Replace removes every occurrence of the chunk, not only the first one.
            returndata = returndata.Replace(listarr[0] + left, "");
            returndata = returndata.Replace(listarr[0], "");
            // Advances through at most seven chunks until one contains both a quoted attribute
            // value and an item class. It stops with rect false if a removal leaves the text
            // unchanged, and with 1012 if a re-split gives an empty first chunk.
            for (int sp = 0; sp < 7; sp++)
            {
                if (deldata.IndexOf(@"""attribute""") > 0 && deldata.IndexOf(@"class=""item") > 0) { break; }
                deldata = listarr[1] + left;
                returndata = returndata.Replace(listarr[1] + left, "");
                returndata = returndata.Replace(listarr[1], "");
                if (html == returndata) { rect = false; return; }
                html = returndata;
                listarr = Regex.Split(html, left, RegexOptions.None);
                if (listarr[0].Length > 0)
                {
                    deldata = listarr[0] + left;
                    returndata = returndata.Replace(listarr[0] + left, "");
                    returndata = returndata.Replace(listarr[0], "");
                }
                else { rect = false; Bug = 1012; return; }
            }
            if (deldata.IndexOf(@"""attribute""") < 0 || deldata.IndexOf(@"class=""item") < 0) { rect = false; Bug = 1020; return; }

            // The link taken from the whole input must be at least 15 characters before the
            // chunk's own link is worked out.
            if (url.Length < 15) { rect = false; Bug = 1030; return; }
            try
            {
                // Each stage returns empty when its test fails, so a chunk without the attribute
                // keyword yields an empty url rather than an exception. Any exception here still
                // fails the item with 1050.
                url = A_to_Link(A_to_A(A_to_Aarea(deldata)));
                itemID = Z.get_itemid(url + "&1&&&&&&&&&&");
                // Ids shorter than five characters are rejected with 1040.
                if (itemID.Length < 5) { rect = false; Bug = 1040; return; }
                rect = true;
            }
            catch { rect = false; Bug = 1050; return; }

            // Price and title are only filled in on the success path, so failed items keep empty
            // strings.
            Price = Fprice(deldata, url);
            Title = FTitle(deldata, url);
        }
        public string ShowDetail
        {
            get
            {
                string Show = "";
                Show += "\n \n \n url:" + url;
                Show += "\n Price:" + Price;
                Show += "\n Title:" + Title;
                return Show;
            }
        }
        private string Fprice(string data, string uurl)
        {
            string MelleLio = F.q(data, uurl, "");
            MelleLio = F.q(MelleLio, "cprice-area{tld}symbol{tld}c-price{tld}", "</span>{tld}</");
            MelleLio = F.q(MelleLio, @">", "</span>{tld}</");
            // A result over 20 characters is replaced by the string form of F.to32 applied to it.
            if (MelleLio.Length > 20)
            {
                MelleLio = F.to32(MelleLio, 0).ToString();
            }
            return MelleLio;
        }
        private string FTitle(string data, string uurl)
        {
            string MelleLio = F.q(data, "", "symbol");
            MelleLio = F.q(MelleLio, "<img{tld}<a", "");
            MelleLio = F.q(MelleLio, "", "</a>{tld}</A");
            MelleLio = F.q(MelleLio, "<img{tld}<a{tld}" + uurl, "</a>{tld}</A");
            MelleLio = F.q(MelleLio, @">", "");
            // Titles over 20 characters are passed through Fuc.long150.
            if (MelleLio.Length > 20)
            {
                MelleLio = Fuc.long150(MelleLio);
            }
            return MelleLio;
        }
    }

    public static class MyUPdate
    {
        public static int open01 = 0;
        public static string CheckVersion001 = "";
        public static Funlist.Async U001 = new Funlist.Async();
        public static void Open()
        {
            // open01 lets only the first call do the check; later calls return at once.
            if (open01 > 0) { return; }
            open01++;
            Newtonsoft.Json.Linq.JObject objVersion = null;
            try
            {
                CheckVersion001 = loadfile.LoadforUpdate("http://www.softvendor.example/Version/Version.txt?Vid=" + usr.wx_vipid) + F.l;
                // If loading or parsing fails, objVersion stays null and the lookup below runs
                // inside its own try, so no error reaches the caller.
                objVersion = Newtonsoft.Json.Linq.JObject.Parse(CheckVersion001);
            }
            catch { }
            try
            {
                string BaseVersion = Funlist.Zrjv.GetValue(objVersion, "BaseVersion");
                // The form opens only when the remote document supplies a non-empty BaseVersion
                // that differs from usr.mellelioVersion.
                if (BaseVersion.Length > 0 && usr.mellelioVersion != BaseVersion)
                {
                    UpdateForm UpdateForm = new UpdateForm();
                    UpdateForm.ShowDialog();
                }
            }
            catch { }
        }
        /// <summary>
        /// Both overloads ignore their arguments and open the update form with no version check or
        /// open01 guard.
        /// </summary>
        public static void Open(string action)
        {
            UpdateForm UpdateForm = new UpdateForm();
            UpdateForm.ShowDialog();
        }
        public static void Open(string action, int doing)
        {
            UpdateForm UpdateForm = new UpdateForm();
            UpdateForm.ShowDialog();
        }
    }
}
