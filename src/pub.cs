namespace allanor
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// The item being captured (its folder, picture addresses and file names) and the GET helpers
    /// the parsers fetch pages with. Every helper answers "" when the fetch fails.
    /// </summary>
    public static class pub
    {
        public static string path_df = "";
        public static string[] fie_ddr, fie_name;
        public static string mulumcji = "", ali1688html = "", ali1688html_url = "", csv_string;
        private static CookieContainer cookies = new CookieContainer();

        public static string GetHttpWebRequest(string url)
        {
            return GetHttpWebRequest_aotu(url, "GBK");
        }

        public static string GetHttpWebRequestutf8(string url)
        {
            return GetHttpWebRequest_aotu(url, "utf-8");
        }

        public static string HttpWebRequestutf8(string url)
        {
            return GetHttpWebRequest_aotu(url, "utf-8");
        }

        public static string GetHttp_windows1_utf8(string url)
        {
            return GetHttpWebRequest_aotu(url, "utf-8");
        }

        /// <summary>GET with cookies kept between calls, decoded with the named encoding.</summary>
        public static string GetHttpWebRequest_aotu(string url, string encodingName)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.CookieContainer = cookies;
                request.Timeout = 10000;
                request.ReadWriteTimeout = 10000;
                request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encodingName)))
                {
                    return reader.ReadToEnd();
                }
            }
            catch
            {
                return "";
            }
        }
    }
}
