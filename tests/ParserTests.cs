using allanor;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace tests
{
    /// <summary>The site parsers, reached through A0daohang the way the capture job reaches them.</summary>
    public class ParserTests : TestBase
    {
        private string Capture(string path, string file)
        {
            string url = Server.Page(path, file);
            string html = pub.GetHttpWebRequestutf8(url);
            Assert.True(new A0daohang().dydh(html, url), "parser answered false for " + url);
            Assert.StartsWith(SaveRoot, pub.path_df);
            Assert.True(Directory.Exists(pub.path_df));
            Assert.Equal(pub.fie_ddr.Length, pub.fie_name.Length);
            return url;
        }

        private string Listed()
        {
            return string.Join("|", pub.fie_ddr.Zip(pub.fie_name, (d, n) => n + "=" + d.Substring(d.IndexOf('/', 8))));
        }

        [Theory]
        [InlineData("/item.taobao.com/item.htm?id=123", "taobao.html")]
        [InlineData("/detail.tmall.com/item.htm?id=456", "tmall.html")]
        [InlineData("/detail.1688.com/offer/789.html", "ali1688.html")]
        [InlineData("/item.jd.com/100012043978.html", "jd.html")]
        [InlineData("/www.amazon.com/dp/B0TEST1234?th=1", "amazon.html")]
        [InlineData("/www.aliexpress.com/item/1005001234567.html", "aliexpress.html")]
        public void Explore(string path, string file)
        {
            usr.username = "member01";
            Server.Page("/aedesc.html", "aedesc.html");
            Capture(path, file);
            Console.WriteLine(path + " -> " + pub.path_df + " :: " + Listed() + " :: " + string.Join(",", ItemFiles(pub.path_df)));
        }
    }
}
