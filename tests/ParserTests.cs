/*
 * Tests the site parsers by serving saved pages from the local test server and feeding each one to
 * A0daohang.dydh, the same entry the capture job uses. The results are read back from static
 * fields on pub: path_df, the item folder, and the parallel arrays fie_ddr and fie_name, which
 * hold picture addresses and file names. Every call overwrites those fields, so each test reads
 * them right after its own parse. A few tests instead call single helpers of A1ali1688, A0Fc,
 * A8amazoncom, loadfile and the fetch methods directly with small inline inputs.
 */
using allanor;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace tests
{
    /// <summary>The site parsers, reached through A0daohang the way the capture job reaches them.</summary>
    public class ParserTests : TestBase
    {
        /// <summary>
        /// Runs before each test: it sets the user name and registers aedesc.html at /aedesc.html.
        /// </summary>
        public ParserTests()
        {
            usr.username = "member01";
            Server.Page("/aedesc.html", "aedesc.html");
        }

        /// <summary>Parses a served page; each name stays paired with a picture of its group.</summary>
        private string Capture(string path, string file)
        {
            string url = Server.Page(path, file);
            // dydh gets both the fetched text and the address; a false return fails the test here,
            // before any of pub's fields are checked.
            Assert.True(new A0daohang().dydh(pub.GetHttpWebRequestutf8(url), url), "the parser refused " + url);
            Assert.StartsWith(SaveRoot, pub.path_df);
            Assert.True(Directory.Exists(pub.path_df));
            // fie_name[i] is the file name of fie_ddr[i], so the two arrays must have the same
            // length.
            Assert.Equal(pub.fie_ddr.Length, pub.fie_name.Length);
            for (int i = 0; i < pub.fie_ddr.Length; i++)
            {
                // The first letter of the file name picks the regex the address must match. For
                // example, "A产品0001.jpg" needs "sku", "B展示0002.jpg" needs "_gallery_" or
                // "_album_", and "C描述0001.jpg" falls through to "description".
                string group = pub.fie_name[i].StartsWith("A") ? "sku" : pub.fie_name[i].StartsWith("B") ? "_(gallery|album)_" : "description";
                Assert.Matches(group, pub.fie_ddr[i]);
                // Every picture address must lie under the test server's root.
                Assert.StartsWith(Server.Root, pub.fie_ddr[i]);
            }
            // Joined with commas so the result can be compared to an InlineData names string.
            return string.Join(",", pub.fie_name);
        }

        /// <summary>
        /// Each row gives the served path, the saved page, the expected folder name, the expected
        /// picture names in order, and comma-separated files that must exist in the item folder.
        /// Folder names drop dots, as with "Alibabacom" for "Alibaba.com".
        /// </summary>
        [Theory]
        [InlineData("/item.taobao.com/item.htm?id=123", "taobao.html", "Test Taobao Item Title", "A产品0001.jpg,A产品0002.jpg,B展示0001.jpg,B展示0002.jpg,C描述0001.jpg,C描述0002.jpg", "miaoshu.html")]
        [InlineData("/detail.tmall.com/item.htm?id=456", "tmall.html", "Test Tmall Item Title", "A产品0001.jpg,A产品0002.jpg,B展示0001.jpg,B展示0002.jpg,C描述0001.jpg,C描述0002.jpg", "miaoshu.html")]
        [InlineData("/detail.1688.com/offer/789.html", "ali1688.html", "Test 1688 Offer Title - 阿里巴巴", "A产品0001.jpg,A产品0002.jpg,B展示0001.jpg,B展示0002.jpg", "miaoshu.html")]
        [InlineData("/item.jd.com/100012043978.html", "jd.html", "Jd_100012043978", "A产品_0001.jpg,B展示_100012043978_Red0001.jpg,B展示_100012043978_Red0002.jpg,C描述_0001.jpg,C描述_0002.jpg", "@A1其他颜色的产品链接.txt")]
        [InlineData("/www.amazon.com/dp/B0TEST1234?th=1", "amazon.html", "Amazoncom_B0TEST1234", "B展示001.jpg,B展示002.jpg", "ShowDetail[备注打开自动加载在线图片较慢].html")]
        [InlineData("/www.aliexpress.com/item/1005001234567.html", "aliexpress.html", "test aliexpress item title - aliexpress", "A产品001Red.jpg,A产品002Blue.jpg,B展示001.jpg,B展示002.jpg,C描述001.jpg,C描述002.jpg", "miaoshu.html")]
        [InlineData("/www.alibaba.com/product-detail/Wholesale-Cotton-T-Shirt_1600123456789.html", "alibaba.html", "Wholesale Cotton T-Shirt For Men - Alibabacom", "A产品_001.jpg,B展示_001.jpg,B展示_002.jpg,C描述001.jpg", "@title.txt,miaoshu.html")]
        [InlineData("/haohuo.jinritemai.com/views/product/detail?id=3456789012345678", "jinritemai.html", "test jinritemai product name", "A产品_001.jpg,B展示_001.jpg,B展示_002.jpg,C描述001.jpg", "@title.txt,miaoshu.html")]
        [InlineData("/abc.x.yupoo.com/albums/123456789?uid=1", "yupoo.html", "Yupoo_123456789", "B展示_001.jpg,B展示_002.jpg,C描述001.jpg", "@title.txt")]
        public void Site_parser_lists_its_pictures_and_writes_its_files(string path, string file, string folder, string names, string files)
        {
            Assert.Equal(names, Capture(path, file));
            // path_df ends with a backslash, so it can be joined directly with a file name.
            Assert.EndsWith("\\" + folder + "\\", pub.path_df);
            foreach (string f in files.Split(','))
            {
                Assert.Contains(f, ItemFiles(pub.path_df));
            }
        }

        [Fact]
        public void Description_page_of_the_new_parsers_points_at_the_downloaded_files()
        {
            Capture("/www.alibaba.com/product-detail/Wholesale-Cotton-T-Shirt_1600123456789.html", "alibaba.html");
            string page = File.ReadAllText(pub.path_df + "miaoshu.html");
            Assert.Contains("C描述001.jpg", page);
            Assert.Contains("Title：Wholesale Cotton T-Shirt For Men - Alibaba.com", File.ReadAllText(pub.path_df + "@title.txt"));
        }

        [Fact]
        public void An_address_no_parser_claims_has_no_item_id()
        {
            // Reloads the support table first, so the null comes from a host with no row and not
            // from an empty table.
            new A0daohang().load_suport_from_text();
            Assert.Null(new A0daohang().get_itemid(Server.Root + "/shop.example.com/product.html?id=77"));
            Assert.Equal("100012043978", new A0daohang().get_itemid(Server.Root + "/item.jd.com/100012043978.html"));
        }

        [Fact]
        public void A_set_upfile_row_gives_a_site_to_the_generic_parser_and_cuts_its_blocks()
        {
            // The shipped set.upfile is saved in memory and rewritten in the finally block, so
            // later tests read the file unchanged. The reload on the line before that runs while
            // the extra row is still present, and the later calls expect it to stay loaded.
            string setfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "set.upfile");
            string shipped = File.ReadAllText(setfile);
            string c = "{tldcloumns}";
            try
            {
                // Columns are joined by {tldcloumns} and the row is added after {tldrows}. Each
                // {tiqu}[:] value marks a start{f}end cut around one block, and the {qual} value
                // appears later as the folder prefix ShopExample.
                File.WriteAllText(setfile, shipped.TrimEnd() + "{tldrows}shop.example.com" + c + c
                    + "{tiqu}[:]<div id=\"main-imgs\">{f}</div>" + c + "{tiqu}[:]<div id=\"gallery\">{f}</div>" + c + c
                    + "{tiqu}[:]<div id=\"desc\">{f}</div>{tldtpye}{rep}[:]p>{f}b>" + c + c + "{qual}[:]ShopExample" + c + c + c + c + c + c);
                new A0daohang().load_suport_from_text();
            }
            finally
            {
                File.WriteAllText(setfile, shipped);
            }
            string url = Server.Page("/shop.example.com/product.html?id=77", "generic.html");
            Assert.Equal("77", new A0daohang().get_itemid(url));
            Assert.True(new A0daohang().dydh(pub.GetHttpWebRequestutf8(url), url));
            // Cuts out the text between "GEN_" and the last four characters of each address. For
            // example, "…GEN_gallery_image_number_0002.jpg" gives "gallery_image_number_0002": the
            // length subtracts 4 for "GEN_" and 4 for ".jpg".
            Assert.Equal(new[] { "main_image_number_0001", "gallery_image_number_0001", "gallery_image_number_0002", "description_image_0001" },
                pub.fie_ddr.Select(d => d.Substring(d.IndexOf("GEN_") + 4, d.Length - d.IndexOf("GEN_") - 8)).ToArray());
            Assert.EndsWith("\\ShopExample_77\\", pub.path_df);
            Assert.Contains("@title.txt", ItemFiles(pub.path_df));
        }

        [Fact]
        public void Variant_list_keeps_the_links_of_the_items_before_one_without_pictures()
        {
            // The Blue item has no data-imgs, so it has no picture.
            string item = "<li><div data-sku-config='{\"name\":\"#\"}' data-imgs='{\"original\":\"http://h.example/sku_#.jpg\"}'></div></li>";
            string list = "<ul>" + item.Replace("#", "Red") + "<li><div data-sku-config='{\"name\":\"Blue\"}'></div></li>" + item.Replace("#", "Green") + "</ul>";
            // The item without a picture leaves an empty slot between the separators, which keeps
            // Green in third position. Numbering skips the slot, so Green is named 0002.
            Assert.Equal("http://h.example/sku_Red.jpg;;http://h.example/sku_Green.jpg;", new A1ali1688().sku(list, "imglink"));
            Assert.Equal("A产品0001.jpg;;A产品0002.jpg;", new A1ali1688().sku(list, "img_filename"));
        }

        [Fact]
        public void Description_links_to_other_items_are_split_from_the_description()
        {
            string item = "<a href=\"http://item.jd.com/100012043978.html\"><img src=\"http://h.example/ad.jpg\"></a>";
            string about = "<a href=\"http://h.example/about.html\">About</a>";
            string html = "<p><img src=\"http://h.example/d1.jpg\"></p>" + item + "<p>" + about + "</p><p><img src=\"http://h.example/d2.jpg\"></p>";
            // "passurl" removes only the anchor that points at another item and keeps the ordinary
            // About link. "onlyurl" returns the removed link.
            Assert.Equal("<p><img src=\"http://h.example/d1.jpg\"></p><p>" + about + "</p><p><img src=\"http://h.example/d2.jpg\"></p>", new A0Fc().nr_pd_link_shtml(html, "passurl", ""));
            Assert.Equal("<a>href=\"http://item.jd.com/100012043978.html\"><img src=\"http://h.example/ad.jpg\"></a>", new A0Fc().nr_pd_link_shtml(html, "onlyurl", ""));
        }

        [Fact]
        public void Link_lists_take_a_leading_link_and_upper_case_video_extensions()
        {
            string pictures = "http://h.example/p/pic_0001.jpg" + Environment.NewLine + "http://h.example/p/pic_0002.jpg";
            // A list that already starts with a link comes back unchanged.
            Assert.Equal(pictures, new A0Fc().pailiejpg(pictures));
            string video = "<script>var v = \"http://h.example/video/Clip_0001.MP4\";</script>";
            // The extension is upper case (.MP4). Trim allows whitespace around the returned
            // address.
            Assert.Equal("http://h.example/video/Clip_0001.MP4", new A8amazoncom().shipin_to_url(video).Trim());
            Assert.Equal("http://h.example/video/Clip_0001.MP4", new A1ali1688().shipin_to_url(video).Trim());
        }

        [Fact]
        public void Amazon_title_stops_before_a_character_a_file_name_cannot_hold()
        {
            // From "Amazon.com | Men's Shirt | Blue" the leading site part is dropped, and the
            // title is cut at the next '|', which Windows file names cannot hold.
            Assert.Equal("Men's Shirt", new A0daohang().http_title("<html><title>Amazon.com | Men's Shirt | Blue</title></html>", Server.Root + "/www.amazon.com/dp/B0TEST1234?th=1"));
        }

        [Fact]
        public void Amazon_page_with_a_short_colour_block_is_still_parsed()
        {
            string page = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages", "amazon.html"));
            // Writes a copy of the page with an extra script holding a short bracket block before
            // </body>. The names must match those from the full page.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages", "amazon_short.html"), page.Replace("</body>", "<script>var c = [{\"a\":[1]}}],\"x\":1;</script></body>"));
            Assert.Equal("B展示001.jpg,B展示002.jpg", Capture("/www.amazon.com/dp/B0TEST1234?th=1", "amazon_short.html"));
        }

        [Fact]
        public void Get_helpers_decode_gbk_and_utf8_and_answer_empty_when_refused()
        {
            Encoding gbk = Encoding.GetEncoding("GBK");
            string gbkUrl = Server.Raw("/gbk.html", gbk.GetBytes("<title>中文页面</title>"), "text/html");
            string utfUrl = Server.Raw("/utf.html", Encoding.UTF8.GetBytes("<title>中文页面</title>"), "text/html");
            Assert.Equal("<title>中文页面</title>", pub.GetHttpWebRequest(gbkUrl));
            Assert.Equal("<title>中文页面</title>", pub.GetHttpWebRequestutf8(utfUrl));
            // Binds a free loopback port and releases it, so the request to that port is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            Assert.Equal("", pub.GetHttpWebRequestutf8("http://127.0.0.1:" + port + "/x.html"));
            // A path the server was never given also yields an empty string.
            Assert.Equal("", pub.GetHttpWebRequest(Server.Root + "/missing.html"));
        }

        [Fact]
        public void Save_root_comes_from_the_settings_file_and_cache_folders_exist()
        {
            // The tulaodiset arguments, "0" and "8lineread", select the values read.
            Assert.Equal(SaveRoot, loadfile.tulaodiset("0"));
            Assert.Equal(loadfile.tulaodiset("0", "", ""), loadfile.lansalorset("0", "", ""));
            Assert.True(Directory.Exists(loadfile.tulaodiset("8lineread", "", "")));
            // Deleting loadfile.ini comes after the reads above, which still need it. Without the
            // file, the save root falls back to the Personal folder.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loadfile.ini"));
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), loadfile.tulaodiset("0", "", ""));
        }

        [Fact]
        public void Browser_dialog_returns_the_served_page()
        {
            string url = Server.Page("/detail.1688.com/offer/789.html", "ali1688.html");
            Ui.Run(() =>
            {
                // Cleared first so that text from an earlier run cannot pass the assertion. The
                // dialog takes its address from ali1688html_url and leaves the page text in
                // ali1688html.
                pub.ali1688html = "";
                pub.ali1688html_url = url;
                new Formnetgethttp().ShowDialog();
            });
            Assert.Contains("Test 1688 Offer Title", pub.ali1688html);
        }
    }
}
