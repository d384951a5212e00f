/*
 * String and URL helpers for shop item links: they shorten and trim text, change https to http,
 * recognize a fixed set of host names and pull out the id parameter to build keys such as host +
 * "." + id. timer2_yanshi works as a flag that FUC_yanshi_do sets and FUC_yanshi_cancel clears;
 * cancelling also resets usr.yc_* unless usr.tzdhtml_yc is 1. Wte and Wtezdy append timestamped
 * text under the startup folder and delete a file once it grows past 5 MB, W passes text to
 * A0Fc.w, and Show opens a modal text window.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace allanor
{
    internal static class Fuc
    {
        /// <summary>
        /// Prepending "~~~" puts a match at the very start at index 3, so any occurrence returns
        /// true; an empty indx is found at 0 and returns false.
        /// </summary>
        public static bool Myindex(string shtml,string indx)
        {
            shtml = "~~~" + shtml;
            if (shtml.IndexOf(indx) > 0) { return true; }
            return false;
        }
        public static string long_set(string str, int lset,string wei)
        {
            string lo = "";
            // Slashes become underscores, and everything from the first "{g}" (any case) on is
            // dropped. The length test then works as in longs, so with lset 4 both "abcdef" and
            // "abcd" return "abcd" + wei.
            str = Regex.Split(str.Replace("/", "_"), "{g}", RegexOptions.IgnoreCase)[0];
            if ((str + "1").Length <= lset)
            {
                lo = str;
            }
            else
            {
                lo = str.Substring(0, lset) +wei;
            }
            return lo;
           
        }
        public static string ckurl(string url)
        {
            url = Regex.Replace("{tldtld}" + url, "{tldtld}http[s]", "http", RegexOptions.IgnoreCase);
            url = Regex.Replace("{tldtld}" + url, "{tldtld}", "", RegexOptions.IgnoreCase);
            return url;
        }
        public static string longs(string str,int l,string zhui)
        {
            string lo = "";
            // The "+1" makes this keep only text shorter than l characters.
            if ((str + "1").Length <= l)
            {
                lo = str;
            }
            else
            {
                lo = str.Substring(0, l)+zhui;
            }
            return lo;
           
        }
        public static int timer2_yanshi = 0;
        public static int timer2_yanshi_count = 0;
        public static void FUC_yanshi_cancel()
        {
            timer2_yanshi = 0;
            if (usr.tzdhtml_yc != 1)
            {
                usr.yc_id = 0;
                usr.yc_url = "";
                usr.yc_token = "";
            }
        }
        public static void FUC_yanshi_do()
        {
            timer2_yanshi = 1;
            timer2_yanshi_count = 0;
        }
        public static bool FUC_yanshi_ing()
        {
            if(timer2_yanshi ==1)
            {
                return true;
            }
            return false;
        }
        public static int i001 = 0;
        public static void W(string logstring01)
        {
            A0Fc fc = new A0Fc();
            // The second argument joins 1000 plus the call count with the text length, so a first
            // call with "hello" passes "10015".
            fc.w(logstring01, (1000 + (++i001)).ToString() +logstring01.Length.ToString());
        }
        public static void Show(string logstring01)
        {
            Form fm = new Form() { Width = 600, Height = 600 };
            RichTextBox RTxt1 = new RichTextBox();
            RTxt1.Multiline = true;
            fm.Controls.Add(RTxt1);
            RTxt1.Text = logstring01;
            RTxt1.Dock = DockStyle.Fill;
            fm.ShowDialog();
        }
        public static string l = Environment.NewLine;
        public static void Wte(string logstring01)
        {
            // hh is the 12-hour hour with no AM/PM mark.
            string nr1 = DateTime.Now.ToString("yyyy/MM/dd hhmmss").ToString() + "   " + logstring01;
            string pth1 = Application.StartupPath + "\\errlog.ini";
            try
            {
                if (!File.Exists(pth1)) { FileStream t = File.Create(pth1); t.Flush(); t.Close(); t.Dispose(); }
                using (StreamWriter sw = new StreamWriter(pth1, true))
                {
                    sw.WriteLine(nr1);
                    sw.Flush(); sw.Close();
                }
                long xfsize = 0;
                using (FileStream fs = File.OpenRead(pth1))
                {
                    xfsize = fs.Length; fs.Flush(); fs.Close();
                }
                // The size is checked after the write, so a file over 5242880 bytes (5 × 1024 ×
                // 1024) is deleted along with the entry just added. Every exception here is
                // swallowed.
                if (xfsize > 5242880)
                {
                    try { File.Delete(pth1); } catch { }
                }
            }
            catch {
                
            }
        }
        public static void Wtezdy(string logstring01, string filename,string action)
        {
            string wj1 = Application.StartupPath + "\\msg";
            // File.Exists is false for a folder, so loadfile.Createmulu is called whenever no
            // plain file named msg exists.
            if (!File.Exists(wj1)) { loadfile.Createmulu(wj1); }
            string pth1 = wj1+ "\\"+ filename;
            // The two fixed action values are handled outside the try, so their IO errors reach
            // the caller. The first empties the file as UTF-8, the second opens it with
            // Process.Start or reports that it is missing, and any other action appends an entry.
            if (action == "重写")
            {
                File.WriteAllText(pth1,"",Encoding.GetEncoding("utf-8"));
                return;
            }
            if (action == "查看")
            {
                if (File.Exists(pth1))
                {
                    Process.Start(pth1);
                }
                else
                {
                    MessageBox.Show("文件：\"" + pth1 + "\"丢失；\n无数据，可能已经被删除");
                }
                return;
            }
            string nr1 = "时间：" + DateTime.Now.ToString("yyyy/MM/dd hhmmss").ToString()+l + logstring01;
            
            try
            {
                if (! File.Exists(pth1)) { FileStream t = File.Create(pth1);t.Flush();t.Close();t.Dispose(); }
                using (StreamWriter sw = new StreamWriter(pth1, true))
                {
                    sw.WriteLine(nr1);
                    sw.Flush(); sw.Close();
                }
                long xfsize = 0;
                using (FileStream fs = File.OpenRead(pth1))
                {
                    xfsize = fs.Length; fs.Flush(); fs.Close();
                }
                if (xfsize > 5242880)
                {
                    try { File.Delete(pth1); } catch { }
                }
            }
            catch
            {

            }
        }
            public static string long150(string str)
        {
            string lo = "";
            // Text of up to 150 characters is kept; longer text is cut to its first 149 characters
            // with no suffix.
            str = Regex.Split(str.Replace("/", "_"), "{g}", RegexOptions.IgnoreCase)[0];
            if ((str + "1").Length <= 151)
            {
                lo = str;
            }
            else
            {
                lo = str.Substring(0, 149);
            }
            return lo;
        }
        public static string Imgshow(string Yrxte)
        {
            string lo = "";
            // F.l is Environment.NewLine. Every piece becomes an img tag followed by <br>,
            // including an empty line or the empty piece after a trailing newline.
            string[] gi1 = Regex.Split(Yrxte, F.l, RegexOptions.IgnoreCase);
            for (int i = 0; i < gi1.Length; i++)
            {
                lo += "<img src=\"" + gi1[i] + "\"                  ><br>"+F.l;
            }
            return lo;
        }

        /// <summary>
        /// Removes leading and trailing runs of passd and collapses repeats, using {end} and {sat}
        /// as edge markers, so any literal {end} or {sat} in shtml is lost too. A null or empty
        /// shtml or passd returns shtml unchanged.
        /// </summary>
        public static string qu_tou_wei(this string shtml, string passd)
        {
            string rssult = shtml + "{end}";
            try
            {
                if ((passd ?? "").Length < 1) { return shtml; }
                if ((shtml ?? "").Length < 1) { return shtml; }
                // Replace works left to right without overlap, so one pass only shortens a run.
                // With passd ",", the text ",,a,,,b,," is ",a,b," after these two lines and "a,b"
                // once both ends are trimmed below.
                rssult = rssult.Replace(passd + passd + passd, passd);
                rssult = rssult.Replace(passd + passd, passd);
                if ((shtml ?? "").Length < 1) { return shtml; }
                rssult = rssult.Replace(passd + passd, passd);
                // rssult still ends with the {end} added at the start, so a trailing passd sits
                // just before a marker and is removed; the third step then strips every marker.
                rssult = (rssult + "{end}").Replace(passd + "{end}", "{end}");
                rssult = (rssult + "{end}").Replace(passd + "{end}", "{end}");
                rssult = (rssult + "{end}").Replace("{end}", "");
                rssult = rssult.Replace(passd + passd, passd);
                // {sat} does the same for the front, removing up to two leading copies. The whole
                // collapse-and-trim sequence then runs a second time.
                rssult = ("{sat}" + rssult).Replace("{sat}" + passd, "{sat}");
                rssult = ("{sat}" + rssult).Replace("{sat}" + passd, "{sat}");
                rssult = ("{sat}" + rssult).Replace("{sat}", "");
                rssult = rssult.Replace(passd + passd + passd, passd);
                rssult = rssult.Replace(passd + passd, passd);
                rssult = rssult.Replace(passd + passd, passd);
                rssult = (rssult + "{end}").Replace(passd + "{end}", "{end}");
                rssult = (rssult + "{end}").Replace(passd + "{end}", "{end}");
                rssult = (rssult + "{end}").Replace("{end}", "");
                rssult = rssult.Replace(passd + passd, passd);
                rssult = ("{sat}" + rssult).Replace("{sat}" + passd, "{sat}");
                rssult = ("{sat}" + rssult).Replace("{sat}" + passd, "{sat}");
                rssult = ("{sat}" + rssult).Replace("{sat}", "");
            }
            catch
            {
                rssult = (rssult + "{end}").Replace("{end}", "");
                rssult = ("{sat}" + rssult).Replace("{sat}", "");
            }
            return rssult;
        }

        public static bool checklink(string url)
        {
            url = Regex.Replace("{tldtld}" + url, "{tldtld}https", "http", RegexOptions.IgnoreCase);
            url = Regex.Replace("{tldtld}" + url, "{tldtld}", "", RegexOptions.IgnoreCase);
            url = url + "?";
            if (!((url + "----------").Substring(0, 7) == "http://"))
            {
                url = "http://" + url;
            }
            if (url.IndexOf(".1688.com") > 0 || url.IndexOf(".taobao.com") > 0 || url.IndexOf(".tmall.com") > 0 || url.IndexOf(".tmall.hk") > 0)
            {
                //any
            }
            else { return false; }
            return true;
        }
        public static bool alilink_dp(string url)
        {
            // "." in the regex matches any character, so the ".htm" replace also removes the
            // character before "htm". For example, ".../offer/123.html" becomes
            // ".../?&&id=123&&&&l", which the id check below then matches.
            if (url.IndexOf("detail.1688.com") > 0 && url.IndexOf(".html") > 0)
            {
                url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
            }
            // Only all-lowercase "id=" and all-uppercase "ID=" after ? or & count, and one of the
            // five host substrings must also be present.
            bool weis = (url.IndexOf("?id=") > 0 || url.IndexOf("&id=") > 0 || url.IndexOf("?ID=") > 0 || url.IndexOf("&ID=") > 0);
            bool isd = url.IndexOf("item.taobao.com") > 0;
            isd = isd || url.IndexOf("detail.tmall.com") > 0;
            isd = isd || url.IndexOf("detail.1688.com") > 0;
            isd = isd || url.IndexOf("tmall.hk") > 0;
            isd = isd || url.IndexOf("tw.taobao.com/item") > 0;
            if (weis)
            {
                if (isd) { return true; }
            }
            return false;
        }
        public static string get_itemid(string url)
        {
            string tt = null;
            tt = tt ?? "";
            tt = tt ?? "";
           
            if (url.IndexOf("detail.1688.com") > 0 && url.IndexOf(".html") > 0)
            {
                url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
            }
            int i = 0;
            // Only lowercase "?id=" and "&id=" are searched for, and the id runs up to the next
            // "&", so "...item.htm?id=123&spm=x" gives "123". With no id, tt is just "&", j is 0,
            // and "&" is returned.
            i = url.IndexOf("?id=");
            if (i <= 0) { i = url.IndexOf("&id="); }
            if (i > 0)
            {
                tt = url.Substring(i + 4, url.Length - i - 4);
            }
            tt = tt + "&";
            int j = tt.IndexOf("&");
            if (j > 1) { tt = tt.Substring(0, j); }

            return tt;
        }
        public static string get_baselink(string url)
        {
            string tityj = null;

            int baselinkindex = 0;
            //分离 baselink
            if (url.IndexOf("http://detail.1688.com/offer/") >= 0)
            {
                tityj = "1688";
            }
            else if (url.IndexOf("item.taobao.com") >= 0)
            {
                tityj = "TaoBao";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                tityj = "Tmall";
            }
            else
            {
                tityj = url;
                baselinkindex = tityj.IndexOf("?");
                if (baselinkindex < 1) { baselinkindex = tityj.IndexOf("#"); }
                if (baselinkindex < 1) { baselinkindex = tityj.IndexOf("&"); }
                if (baselinkindex > 0)
                {
                    tityj = tityj.Substring(0, baselinkindex);
                }
                if ((tityj + "11111111111").Substring(0, 7) == "http://")
                {
                    tityj = tityj.Substring(7, tityj.Length - 7);
                }
            }

            tityj = tityj.Replace(":", "_");
            if (tityj == "") { tityj = "test"; }
            tityj = tityj.Replace("?", "§");
            tityj = tityj.Replace("*", "♥");
            tityj = tityj.Replace("#", "");
            tityj = tityj.Replace("/", "_");
            tityj = tityj.Replace(".", "_");
            tityj = tityj.Replace("/", "_");
            tityj = tityj.Replace("=", "den");
            tityj = tityj.Replace("&", "lian");
            tityj = tityj.Replace("\\", "_");
            tityj = tityj.Replace("\"", "_");
            tityj = tityj.Replace("<", "_");
            tityj = tityj.Replace(">", "_");
            tityj = tityj.Replace("|", "_");


            if (tityj.Length > 50) { tityj = tityj.Substring(tityj.Length - 50, 50); }
            return tityj;
        }
        /// <summary>
        /// Values go into the statement exactly as given, so nr1 must already hold SQL literals.
        /// For example, ("t", ",a,b", "1,2,", ",") gives "insert INTO [t]  (a,b) VALUES (1,2)".
        /// </summary>
        public static string q_in(string table1, string item1, string nr1,string qu)
        {
            item1 = qu_tou_wei(item1, qu);
            nr1 = qu_tou_wei(nr1, qu);
            return "insert INTO [" + table1 + "]  (" + item1 + ") VALUES (" + nr1 + ")";
        }
        public static string alilink_itemid(string url)
        {
            string lytj = null;
            string urlex = null;
            urlex = urlex ?? "";
            // The first host substring found at an index above 0 is used. get_itemid never returns
            // null, so the key depends only on a host match: "<host>.123", "<host>.&" when there
            // is no id, or "{err}" when no host matches.
            foreach (string item in Regex.Split("item.taobao.com,detail.tmall.com,detail.1688.com,tmall.hk,tw.taobao.com/item", ",", RegexOptions.IgnoreCase))
            {
                if (item != null)
                {
                    if (url.IndexOf(item) > 0) { lytj = item; break; }
                    
                }
            }
            urlex = get_itemid(url);
            if (lytj != null)
            {
                if (urlex != null)
                {
                    return lytj + "." + urlex;
                }
            }
            return "{err}";
        }
    }
}
