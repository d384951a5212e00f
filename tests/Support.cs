/*
 * Support shared by all tests: a local HTTP server for fixture pages, a base class that points the
 * program's save root at a fresh temp folder and resets static user state, and one STA window
 * thread with reflection helpers and timed dialog answering. Parallel runs are turned off for the
 * assembly because the tests share static fields, loadfile.ini in the output folder and that
 * single thread.
 */
using allanor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Serves product pages on 127.0.0.1: registered paths give their page (tests/pages, with
    /// 127.0.0.1:8000 pointed at this server), any other picture or video path gives a few bytes
    /// naming it, everything else 404.
    /// </summary>
    public sealed class PageServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Keyed by path and query. It is locked because Page and Raw run on the test threads while
        /// Serve reads it on its own thread.
        /// </summary>
        private readonly Dictionary<string, Tuple<byte[], string>> pages = new Dictionary<string, Tuple<byte[], string>>();
        /// <summary>
        /// Every requested path and query in arrival order, 404s included, so tests can also check
        /// what was never fetched.
        /// </summary>
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
        public readonly string Root;

        public PageServer()
        {
            // Port 0 lets the system pick a free loopback port; the number is kept for the
            // listener after the probe stops.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Root + "/");
            listener.Start();
            // A background thread, so it does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Serves tests/pages/file at path; returns the page's full address.</summary>
        public string Page(string path, string file)
        {
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages", file), Encoding.UTF8);
            return Raw(path, Encoding.UTF8.GetBytes(text.Replace("127.0.0.1:8000", Root.Substring(7))), "text/html; charset=utf-8");
        }

        public string Raw(string path, byte[] body, string contentType)
        {
            // Registering a path again replaces its earlier body.
            lock (pages) { pages[path] = Tuple.Create(body, contentType); }
            // The result is Root followed by the path, so the path must start with "/".
            return Root + path;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContext throws once Dispose closes the listener, which ends the loop.
                try { c = listener.GetContext(); } catch { return; }
                // Lookup uses the query too, so "/dp/B0TEST1234?th=1" must be registered with it;
                // the picture fallback looks at the path alone.
                string path = c.Request.Url.PathAndQuery;
                Requests.Enqueue(path);
                Tuple<byte[], string> page;
                lock (pages) { pages.TryGetValue(path, out page); }
                if (page == null && System.Text.RegularExpressions.Regex.IsMatch(c.Request.Url.AbsolutePath, "\\.(jpg|png|gif|mp4)$"))
                {
                    // For example an unregistered "/a/b.jpg?x=1" gets the ASCII body "IMG
                    // /a/b.jpg".
                    page = Tuple.Create(Encoding.ASCII.GetBytes("IMG " + c.Request.Url.AbsolutePath), "image/jpeg");
                }
                try
                {
                    if (page == null) { c.Response.StatusCode = 404; }
                    else
                    {
                        c.Response.ContentType = page.Item2;
                        c.Response.OutputStream.Write(page.Item1, 0, page.Item1.Length);
                    }
                    // Errors while answering, such as a client that went away, are swallowed so
                    // the loop keeps serving.
                    c.Response.Close();
                }
                catch { }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>Per-test state: a fresh save root (through loadfile.ini) and a signed-out user.</summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly PageServer Server = new PageServer();
        /// <summary>
        /// Unique per test, since xUnit builds a new instance for each test.
        /// </summary>
        protected readonly string SaveRoot = Path.Combine(Path.GetTempPath(), "mellelio-" + Guid.NewGuid().ToString("N"));

        protected TestBase()
        {
            Directory.CreateDirectory(SaveRoot);
            // The program runs in this process with the same base directory, so loadfile reads
            // this file, and its "0" line makes the save root SaveRoot.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loadfile.ini"), "0=" + SaveRoot + Environment.NewLine);
            // These statics outlive each test, so every one is put back to its signed-out default.
            usr.djs = "no"; usr.nickname = ""; usr.username = ""; usr.nowstate = ""; usr.lnstatezhwx = 0;
            usr.datatest = ""; usr.B_auto_s = 5; usr.chr_ie = 1; usr.pic_Yhml = 0;
            pub.path_df = ""; pub.fie_ddr = null; pub.fie_name = null;
            loadhtml.suport_from_text = null;
        }

        /// <summary>The member state a successful sign-in leaves behind.</summary>
        protected static void SignInMember()
        {
            // djs "Vipstart" with lnstatezhwx 1 is the state the window is expected to treat as a
            // member.
            usr.djs = "Vipstart"; usr.nickname = "member01"; usr.username = "member01"; usr.lnstatezhwx = 1;
        }

        /// <summary>The files of the one item folder under the save root, by name.</summary>
        protected string[] ItemFiles(string folder)
        {
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        public void Dispose()
        {
            Server.Dispose();
            // A failing delete is ignored so it cannot fail the test.
            try { Directory.Delete(SaveRoot, true); } catch { }
        }
    }

    /// <summary>
    /// Runs window code on the one window thread all tests share (Mono's WinForms
    /// synchronization context belongs to the first thread that uses it), and reaches the
    /// windows' private parts.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread t = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // Actions run one at a time in arrival order; the queue is never completed, so
                // this loop lasts as long as the process.
                foreach (Action a in work.GetConsumingEnumerable()) { a(); }
            }) { IsBackground = true };
            // WinForms needs a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally
                    {
                        // After each action, even one that threw, every open form and answer timer
                        // is disposed, so the next Run starts with no windows and no stale
                        // answers.
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) { f.Dispose(); }
                        foreach (System.Windows.Forms.Timer t in answers) { t.Dispose(); }
                        answers.Clear();
                        done.Set();
                    }
                });
                // Blocks the caller until the window thread is done; calling Run from that thread
                // would wait forever.
                done.Wait();
            }
            // The original exception is kept as the inner one.
            if (error != null) { throw new Exception("window thread: " + error.Message, error); }
        }

        /// <summary>Handles the window's messages until the condition holds or the time is up.</summary>
        public static bool Until(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents pumps messages, so posted load callbacks and answer timers run while
                // waiting; this works only on the window thread.
                Application.DoEvents();
                if (condition()) { return true; }
                Thread.Sleep(20);
            }
            // One last check after the time is up.
            return condition();
        }

        public static T Get<T>(object o, string name)
        {
            // Fields only, private ones included; an unknown name makes GetField return null and
            // the call throw NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // GetMethod throws AmbiguousMatchException if the name is overloaded.
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// While the window runs, answers its dialogs the way a user would: message boxes are
        /// dismissed and each other dialog is handed to the answer given.
        /// </summary>
        private static readonly List<System.Windows.Forms.Timer> answers = new List<System.Windows.Forms.Timer>();

        public static System.Windows.Forms.Timer Answer(Action<Form> dialog)
        {
            // Ticks every 100 ms, but only while the window thread pumps messages, as in Until or
            // a modal dialog's loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Modal forms other than the main window go to dialog, which runs again on
                    // each tick for as long as the form stays open.
                    if (f.GetType().Name.IndexOf("MessageBox") >= 0) { f.Close(); }
                    else if (f.Modal && !(f is T_browser)) { dialog(f); }
                }
            };
            timer.Start();
            // Kept so Run can dispose the timer once its action ends.
            answers.Add(timer);
            return timer;
        }
    }
}
