/*
 * These tests drive the main T_browser window the way a user would. Inside Ui.Run they fill text
 * boxes, click buttons with PerformClick and then poll the window through Ui.Until. Pages come
 * from the Server fixture. Results are checked in three places: the item folders under SaveRoot,
 * the batch log that BatchLog reads, and Server.Requests. RunBatch is the shared path for the two
 * batch tests, and the other two tests open the main window directly.
 */
using allanor;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace tests
{
    /// <summary>Batch capture, the shop-link window and link extraction, started from the main window.</summary>
    public class BatchTests : TestBase
    {
        /// <summary>
        /// Returns an empty string when the log file does not exist, so assertions on the log fail
        /// cleanly instead of throwing.
        /// </summary>
        private string BatchLog()
        {
            string log = Path.Combine(Application.StartupPath, "msg", "批量下载.txt");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        /// <summary>
        /// Closes any form that opens during the run, puts the given lines in textBox2, sets
        /// textBox_jg to "0" and clicks button25. It then waits up to 90000 ms (90 s) for done, and
        /// finally runs then if one was given.
        /// </summary>
        private void RunBatch(string lines, Func<T_browser, bool> done, Action<T_browser> then = null)
        {
            Ui.Run(() =>
            {
                Ui.Answer(f => f.Close());
                T_browser main = new T_browser();
                main.Show();
                Ui.Get<TextBox>(main, "textBox2").Text = lines;
                Ui.Get<TextBox>(main, "textBox_jg").Text = "0";
                Ui.Get<Button>(main, "button25").PerformClick();
                // A disabled panel3 right after the click shows the batch has started; the first
                // test's done waits for it to become enabled again.
                Assert.False(Ui.Get<Panel>(main, "panel3").Enabled);
                Assert.True(Ui.Until(() => done(main), 90000), "the batch did not get there");
                then?.Invoke(main);
            });
        }

        [Fact]
        public void Batch_captures_each_supported_line_and_logs_it()
        {
            SignInMember();
            // Deleting the log first means the two entries counted below can only come from this
            // run.
            File.Delete(Path.Combine(Application.StartupPath, "msg", "批量下载.txt"));
            string jd = Server.Page("/item.jd.com/100012043978.html", "jd.html");
            string amazon = Server.Page("/www.amazon.com/dp/B0TEST1234?th=1", "amazon.html");
            string other = Server.Page("/shop.example.com/about.html", "generic.html");
            // The unsupported last line ends the batch while skipping; the window goes on ticking.
            RunBatch(jd + Environment.NewLine + other + Environment.NewLine + amazon + Environment.NewLine + other, main => Ui.Get<Panel>(main, "panel3").Enabled, main =>
            {
                string shown = Ui.Get<Label>(main, "label3").Text;
                Assert.True(Ui.Until(() => Ui.Get<Label>(main, "label3").Text != shown, 5000), "the main window stopped after the batch");
            });
            // Only the jd and amazon lines make folders, and both unsupported lines make none. The
            // default ordering puts "Amazoncom_…" before "Jd_…".
            Assert.Equal(new[] { "Amazoncom_B0TEST1234", "Jd_100012043978" }, Directory.GetDirectories(SaveRoot).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            Assert.Contains("B展示002.jpg", ItemFiles(Path.Combine(SaveRoot, "Amazoncom_B0TEST1234")));
            Assert.Contains("C描述_0002.jpg", ItemFiles(Path.Combine(SaveRoot, "Jd_100012043978")));
            string log = BatchLog();
            // One log entry for each captured item, so two entries for the two supported links.
            Assert.Equal(2, Regex.Matches(log, "链接：").Count);
            Assert.Contains("链接：" + jd, log);
            Assert.Contains("链接：" + amazon, log);
        }

        [Fact]
        public void Batch_of_a_non_member_downloads_nothing()
        {
            string jd = Server.Page("/item.jd.com/100012043978.html", "jd.html");
            // SignInMember is not called here, so the run ends when label2 shows the refusal text.
            RunBatch(jd, main => Ui.Get<Label>(main, "label2").Text.Contains("禁止下载"));
            Assert.Empty(Directory.GetDirectories(SaveRoot));
            // No image request reached the server at all, not just no saved folder.
            Assert.DoesNotContain(Server.Requests, r => r.EndsWith(".jpg"));
        }

        [Fact]
        public void Shop_link_window_hands_the_item_links_to_the_batch_list()
        {
            string shop = Server.Page("/shop/list.html", "shop.html");
            string other = Server.Raw("/shop/other.html", System.Text.Encoding.UTF8.GetBytes("<html><body><a href=\"" + Server.Root + "/item.jd.com/100099990001.html\">JD item 3</a></body></html>"), "text/html");
            string batch = null, first = null;
            Ui.Run(() =>
            {
                Ui.Answer(f =>
                {
                    // Only the listfrom window is driven; any other form is closed.
                    if (!(f is listfrom)) { f.Close(); return; }
                    Ui.Get<TabControl>(f, "tabControl1").SelectedIndex = 1;
                    // The other page is collected first; the shop's list must not keep its link.
                    Ui.Get<TextBox>(f, "textBox1").Text = other;
                    Ui.Get<Button>(f, "button4").PerformClick();
                    first = Ui.Get<RichTextBox>(f, "richTextBox2").Text;
                    Ui.Get<TextBox>(f, "textBox1").Text = shop;
                    Ui.Get<Button>(f, "button4").PerformClick();
                    // If the shop list comes back empty, the window is closed without handing
                    // anything over. The batch assertion below then fails.
                    if (Ui.Get<RichTextBox>(f, "richTextBox2").Text == "") { f.Close(); return; }
                    Ui.Get<Button>(f, "button3").PerformClick();
                });
                T_browser main = new T_browser();
                main.Show();
                // The shop-link window opened by button26 is handled by the Ui.Answer callback
                // above; textBox2 is read once that has run.
                Ui.Get<Button>(main, "button26").PerformClick();
                batch = Ui.Get<TextBox>(main, "textBox2").Text;
            });
            // The batch list keeps page order, but the amazon link arrives lowercased
            // (b0test1234). Link extraction in the last test keeps B0TEST1234.
            Assert.Equal(new[] { Server.Root + "/item.jd.com/100012043978.html", Server.Root + "/www.amazon.com/dp/b0test1234?th=1", Server.Root + "/item.jd.com/100077770001.html" },
                batch.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            // The first collection holds just the other page's single link with a trailing
            // newline.
            Assert.Equal(Server.Root + "/item.jd.com/100099990001.html" + Environment.NewLine, first);
        }

        [Fact]
        public void Link_extraction_lists_the_supported_item_links_of_the_page()
        {
            string shop = Server.Page("/shop/list.html", "shop.html");
            Ui.Run(() =>
            {
                Ui.Answer(f => f.Close());
                T_browser main = new T_browser();
                main.Show();
                Ui.Get<TextBox>(main, "textBox1").Text = shop;
                Ui.Get<Button>(main, "button1").PerformClick();
                // Waits up to 15 s until zairu is 1 and chr_url equals the shop page.
                Assert.True(Ui.Until(() => Ui.Get<int>(main, "zairu") == 1 && Ui.Get<string>(main, "chr_url") == shop, 15000));
                Ui.Get<Button>(main, "button16").PerformClick();
                Assert.Equal(1, Ui.Get<TabControl>(main, "tabControl1").SelectedIndex);
                // The three supported links are joined by newlines, with no newline after the last
                // one.
                Assert.Equal(Server.Root + "/item.jd.com/100012043978.html" + Environment.NewLine + Server.Root + "/www.amazon.com/dp/B0TEST1234?th=1" + Environment.NewLine + Server.Root + "/item.jd.com/100077770001.html",
                    Ui.Get<TextBox>(main, "textBoxsupport").Text);
            });
        }
    }
}
