/*
 * xUnit tests of the program's main window. One starts the built executable under mono in a
 * throwaway copy of its folder and polls the X window tree for an expected title. The others build
 * T_browser on the shared window thread, load fixture pages from the local PageServer through
 * button1, and check what lands in the save root. Sign-in is asserted to be refused, so the
 * capture tests set member state directly through SignInMember.
 */
using allanor;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace tests
{
    /// <summary>The start, the sign-in and the capture jobs of the main window.</summary>
    public class MainWindowTests : TestBase
    {
        /// <summary>Runs the built program from a copy of its folder and waits for a window name.</summary>
        private static bool StartShows(Action<string> change, string window, string inside)
        {
            // Four levels up from the test output folder is taken as the project root; only the
            // Debug net48 build is looked for there.
            string build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/bin/Debug/net48"));
            // Each run works on its own copy, so a test can delete files without touching the
            // build; the Guid keeps leftover copies apart.
            string copy = Path.Combine(Path.GetTempPath(), "mellelio-start-" + Guid.NewGuid().ToString("N"));
            foreach (string f in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
            {
                // Every f starts with build, so the remainder keeps the subfolder layout under
                // copy.
                string to = copy + f.Substring(build.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            // change runs before the start, for example to remove libcef.dll from the copy.
            change(copy);
            ProcessStartInfo start = new ProcessStartInfo("mono", "mellelio.exe") { WorkingDirectory = copy, UseShellExecute = false };
            // MONO_IOMAP=all makes mono resolve paths ignoring case and backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
            {
                try
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    while (watch.ElapsedMilliseconds < 30000)
                    {
                        Process tree = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                        string windows = tree.StandardOutput.ReadToEnd();
                        tree.WaitForExit();
                        // Both the quoted window name and the inner text must appear in the tree
                        // output, checked every 300 ms for up to 30 s.
                        if (windows.Contains("\"" + window + "\"") && windows.Contains(inside)) { return true; }
                        Thread.Sleep(300);
                    }
                    return false;
                }
                finally
                {
                    // The program is killed and the copy deleted whether or not the window showed
                    // up.
                    program.Kill();
                    Directory.Delete(copy, true);
                }
            }
        }

        [Fact]
        public void Start_opens_the_main_window_or_lists_a_missing_file()
        {
            Assert.True(StartShows(dir => { }, "mellelio 图片素材下载", "\"获取素材\""));
            // Without libcef.dll the program is expected to show a window titled "文件更新" that names
            // the file.
            Assert.True(StartShows(dir => File.Delete(Path.Combine(dir, "libcef.dll")), "文件更新", "libcef.dll"));
        }

        /// <summary>Shows the main window, loads the address through button1 and waits for the page.</summary>
        private static T_browser Open(string url)
        {
            T_browser main = new T_browser();
            main.Show();
            Ui.Get<TextBox>(main, "textBox1").Text = url;
            Ui.Get<Button>(main, "button1").PerformClick();
            // zairu reaching 1 and chr_url equal to the address are taken as the window's sign
            // that the page has loaded, within 15 s.
            Assert.True(Ui.Until(() => Ui.Get<int>(main, "zairu") == 1 && Ui.Get<string>(main, "chr_url") == url, 15000), "the page did not load");
            return main;
        }

        [Fact]
        public void Sign_in_is_refused_and_a_non_member_cannot_download()
        {
            string url = Server.Page("/item.jd.com/100012043978.html", "jd.html");
            Ui.Run(() =>
            {
                string refusal = null;
                // Message boxes are dismissed by Answer itself; this handler acts only on the
                // sign-in dialog, filling it in and keeping its message before closing it.
                Ui.Answer(f =>
                {
                    if (!(f is Tlogin)) { return; }
                    Ui.Get<TextBox>(f, "textBoxusr").Text = "someone";
                    Ui.Get<TextBox>(f, "textBoxpas").Text = "secret";
                    Ui.Get<Button>(f, "buttonlogin").PerformClick();
                    refusal = Ui.Get<Label>(f, "labelmsg").Text;
                    f.Close();
                });
                T_browser main = Open(url);
                // The login dialog is raised by the window on its own, here within 20 s.
                Assert.True(Ui.Until(() => refusal != null, 20000), "no login dialog");
                Assert.Contains("登录失败", refusal);
                // After the refusal the user stays a non-member, and the typed account is still
                // kept in Tlog.usr.
                Assert.Equal("no", usr.djs);
                Assert.Equal("someone", Tlog.usr);
                Assert.Equal("", usr.nickname);
                // bt2 with "获取素材" must answer "禁止下载", and button2 shows that text in label2.
                Assert.Equal("禁止下载", Ui.Call(main, "bt2", "获取素材"));
                Ui.Get<Button>(main, "button2").PerformClick();
                Assert.Contains("禁止下载", Ui.Get<Label>(main, "label2").Text);
            });
            // Nothing is saved and no picture is requested for a non-member.
            Assert.Empty(Directory.GetDirectories(SaveRoot));
            Assert.DoesNotContain(Server.Requests, r => r.EndsWith(".jpg"));
        }

        [Fact]
        public void Capture_downloads_the_pictures_into_the_item_folder()
        {
            SignInMember();
            string url = Server.Page("/item.jd.com/100012043978.html", "jd.html");
            Ui.Run(() =>
            {
                Ui.Answer(f => f.Close());
                T_browser main = Open(url);
                Ui.Get<Button>(main, "button2").PerformClick();
            });
            // Single throws unless exactly one item folder was created.
            string folder = Directory.GetDirectories(SaveRoot).Single();
            Assert.Equal("Jd_100012043978", Path.GetFileName(folder));
            Assert.Equal(new[] { "@A1其他颜色的产品链接.txt", "A产品_0001.jpg", "B展示_100012043978_Red0001.jpg", "B展示_100012043978_Red0002.jpg", "C描述_0001.jpg", "C描述_0002.jpg" }, ItemFiles(folder));
            // Unregistered picture paths are answered with "IMG " plus the path, so the file
            // content shows which address was saved under this name.
            Assert.Equal("IMG /img14.360buyimg.com/imgzone/jfs/t1/JD_gallery_image_number_0002.jpg", File.ReadAllText(Path.Combine(folder, "B展示_100012043978_Red0002.jpg")));
        }

        [Fact]
        public void Open_folder_names_the_item_folder()
        {
            SignInMember();
            string url = Server.Page("/www.amazon.com/dp/B0TEST1234?th=1", "amazon.html");
            string named = null, shown = null, later = null;
            Ui.Run(() =>
            {
                Ui.Answer(f => f.Close());
                T_browser main = Open(url);
                Ui.Get<Button>(main, "button2").PerformClick();
                // Right after capture, opencs with "取路径" gives the item folder.
                named = (string)Ui.Call(main, "opencs", "取路径");
                Ui.Get<Button>(main, "button3").PerformClick();
                shown = Ui.Get<Label>(main, "label2").Text;
            });
            // A new start has captured nothing yet; the item's folder is still found from the page.
            pub.path_df = "";
            Ui.Run(() =>
            {
                Ui.Answer(f => f.Close());
                T_browser main = Open(url);
                // button3 is waited for because it becomes enabled only after the page loads.
                Assert.True(Ui.Until(() => Ui.Get<Button>(main, "button3").Enabled, 15000), "查看目录 stays disabled");
                Ui.Get<Button>(main, "button3").PerformClick();
                later = Ui.Get<Label>(main, "label2").Text;
                // With path_df cleared, opencs returns "", yet button3 still shows the same folder
                // as before.
                Assert.Equal("", Ui.Call(main, "opencs", "取路径"));
            });
            string folder = Directory.GetDirectories(SaveRoot).Single();
            Assert.Equal(new[] { "B展示001.jpg", "B展示002.jpg", "ShowDetail[备注打开自动加载在线图片较慢].html" }, ItemFiles(folder));
            // Backslashes are turned into slashes so the comparison holds for either separator;
            // named ends with one.
            Assert.Equal(folder + "/", named.Replace('\\', '/'));
            Assert.Contains(named, shown);
            Assert.Contains(named, later);
        }
    }
}
