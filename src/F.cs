/*
 * Helpers that turn loose values into ints or file-name-safe titles, plus debug output (message
 * boxes and text sent to A0Fc.swte) that runs only when usr.sytemcode equals one of two fixed
 * codes or usr.username equals a fixed name.
 */
using System;
using System.Windows.Forms;
using System.Web;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace allanor
{
    internal static class F
    {
        public static int U_canshow = 0;
        /// <summary>
        /// Any failure returns 0, including null c01, text such as "12.5" or "abc", and values
        /// outside the Int32 range.
        /// </summary>
        public static int to32(object c01,int d)
        {
            int c = 0;
            try
            {
                c = Convert.ToInt32(c01.ToString());
            }
            catch {  return 0; }
            return c;
        }
        /// <summary>
        /// The q calls use "" as the start marker and &lt;, ", ' and # in turn as the end marker.
        /// passlink then runs, and any result shorter than 3 characters becomes a timestamp whose
        /// digits run year, month, day, seconds, then 12-hour hour.
        /// </summary>
        public static string tytitle(string shtml)
        {
            shtml = F.q(shtml ?? "","", "<");
            shtml = F.q(shtml ?? "", "", "\"");
            shtml = F.q(shtml ?? "", "", "'");
            shtml = F.q(shtml ?? "", "", "#");
            shtml = F.passlink(shtml);
            if (shtml.Length < 3) { shtml = DateTime.Now.ToString("yyyyMMddsshh"); }
            return shtml;        
        }
        public static string l = Environment.NewLine;
        /// <summary>
        /// For example, "a=1&amp;b#c" becomes "a_1_b_c"; null input throws.
        /// </summary>
        public static string passlink(string shtml)
        {
            shtml = shtml.Replace("=","_");
            shtml = shtml.Replace("?", "_");
            shtml = shtml.Replace("&", "_");
            shtml = shtml.Replace("#", "_");
            return shtml;
        }
        /// <summary>
        /// Text of 1000 characters or more shows its first 1000 characters plus the total length,
        /// so 2500 characters shows 1000 of them and "2500".
        /// </summary>
        public static void Show(object shtml)
        {
            if (usr.sytemcode == "BFEBFBDLTFF000ALA065518DIAFC3D1" | usr.sytemcode == "BFEBFBDLTFF0004LA06E3FCDI7E436A" | usr.username == "示例账户")
            {
                if (shtml.ToString().Length < 1000)
                {
                    MessageBox.Show(shtml.ToString());
                    return;
                }
                MessageBox.Show(shtml.ToString().Substring(0,1000) + "\n等" +shtml.ToString().Length.ToString() + "个字节");
            }
            
        }
        public static string q(string shtml,string bfji,string btji)
        {
            A0Fc fc = new A0Fc();
            return fc.tiqu(shtml, bfji, btji);
        }
        public static bool BL
        {
            get {
                return usr.sytemcode == "BFEBFBDLTFF000ALA065518DIAFC3D1" | usr.sytemcode == "BFEBFBDLTFF0004LA06E3FCDI7E436A";
            }
        }
        public static void wb1(object shtml)
        {
            // Because && binds more loosely than |, U_canshow > 0 is needed as well as one of the
            // three matches.
            if (usr.sytemcode == "BFEBFBDLTFF000ALA065518DIAFC3D1" | usr.sytemcode == "BFEBFBDLTFF0004LA06E3FCDI7E436A" | usr.username == "示例账户" && U_canshow > 0)
            {

                A0Fc fc = new A0Fc();
                fc.swte(shtml.ToString(), DateTime.Now.ToString("yyyyMMddsshh"));
            }
        }
        public static int c001 = 0;
        public static void w1(object shtml)
        {
            if (usr.sytemcode == "BFEBFBDLTFF000ALA065518DIAFC3D1" | usr.sytemcode == "BFEBFBDLTFF0004LA06E3FCDI7E436A" | usr.username == "示例账户")
            {

                A0Fc fc = new A0Fc();
                // c001 keeps rising across calls, so two writes in the same second get names
                // ending in different numbers.
                fc.swte(shtml.ToString(), DateTime.Now.ToString("yyyyMMddsshh") + (++c001).ToString());
            }

        }
    }
}
