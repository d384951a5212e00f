// Stand-in for CefSharp's WinForms browser control. It renders nothing and runs no script: Load
// fetches the address over HTTP, keeps the page text, raises AddressChanged and FrameLoadEnd on
// the thread that called Load, and script evaluation answers document.title,
// document.body.innerHTML and window.scrollTo(...) from the fetched page.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IBrowser, IFrame
    {
        private string html = "";
        private int loadCount;

        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
        public bool ActivateBrowserOnCreation { get; set; }
        /// <summary>
        /// Always true in this stub; in CefSharp it turns true only once the underlying browser has
        /// been created.
        /// </summary>
        public bool IsBrowserInitialized { get { return true; } }
        public bool IsLoading { get; private set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IFrame MainFrame { get { return this; } }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        /// <summary>Fetches the page in the background; the events follow on the caller's thread.</summary>
        public void Load(string url)
        {
            Address = url;
            IsLoading = true;
            int mine = Interlocked.Increment(ref loadCount);
            SynchronizationContext ui = SynchronizationContext.Current;
            Task.Run(() =>
            {
                string page = Fetch(url);
                SendOrPostCallback done = s => Loaded(mine, url, page);
                if (ui != null) { ui.Post(done, null); } else { done(null); }
            });
        }

        private void Loaded(int mine, string url, string page)
        {
            if (mine != loadCount) { return; }
            html = page;
            IsLoading = false;
            if (AddressChanged != null) { AddressChanged(this, new AddressChangedEventArgs(url)); }
            if (LoadingStateChanged != null) { LoadingStateChanged(this, new LoadingStateChangedEventArgs(false)); }
            // The code is 200 whenever the fetched text is non-empty and 0 otherwise, whatever the
            // server answered, whereas CefSharp passes on the real HTTP status.
            if (FrameLoadEnd != null) { FrameLoadEnd(this, new FrameLoadEndEventArgs(this, url, page.Length > 0 ? 200 : 0)); }
        }

        private static string Fetch(string url)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Timeout = 8000;
                req.ReadWriteTimeout = 8000;
                req.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                using (MemoryStream mem = new MemoryStream())
                {
                    res.GetResponseStream().CopyTo(mem);
                    byte[] data = mem.ToArray();
                    string charset = res.CharacterSet;
                    if (string.IsNullOrEmpty(res.ContentType) || res.ContentType.IndexOf("charset", StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        Match m = Regex.Match(Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 2048)), "<meta[^>]*charset=[\"']?([\\w-]+)", RegexOptions.IgnoreCase);
                        charset = m.Success ? m.Groups[1].Value : "utf-8";
                    }
                    Encoding enc;
                    try { enc = Encoding.GetEncoding(charset); } catch { enc = Encoding.UTF8; }
                    return enc.GetString(data);
                }
            }
            catch
            {
                return "";
            }
        }

        public Task<string> GetSourceAsync()
        {
            return Task.FromResult(html);
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            JavascriptResponse r = new JavascriptResponse { Success = true };
            string s = (script ?? "").Trim().TrimEnd(';');
            if (s == "document.title")
            {
                Match m = Regex.Match(html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                r.Result = m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : "";
            }
            else if (s == "document.body.innerHTML")
            {
                Match m = Regex.Match(html, "<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                r.Result = m.Success ? m.Groups[1].Value : html;
            }
            else if (!s.StartsWith("window.scrollTo("))
            {
                r.Success = false;
                r.Message = "script not supported by the stand-in: " + s;
            }
            return Task.FromResult(r);
        }

        public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1)
        {
            // The response is discarded, so any script other than the answered ones does nothing
            // here, while CefSharp runs it in the page.
            EvaluateScriptAsync(code);
        }
    }
}
