// Stand-in for the CefSharp core library (the Chromium renderer cannot be had here). It holds only
// the types the program names; the page itself is fetched and answered by
// CefSharp.WinForms.ChromiumWebBrowser in the other stand-in project.
using System;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IFrame
    {
        void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    public interface IWebBrowser
    {
        string Address { get; }
        void Load(string url);
        Task<string> GetSourceAsync();
        Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null);
    }

    /// <summary>Asked when a page wants a new window; the handler may load it elsewhere.</summary>
    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser browser, string targetUrl);
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }
    }

    public static class WebBrowserExtensions
    {
        public static Task<string> GetSourceAsync(this IWebBrowser browser)
        {
            return browser.GetSourceAsync();
        }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, string url, int httpStatusCode)
        {
            Browser = browser; Url = url; HttpStatusCode = httpStatusCode;
        }
        public IBrowser Browser { get; private set; }
        public string Url { get; private set; }
        public int HttpStatusCode { get; private set; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(string address) { Address = address; }
        public string Address { get; private set; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading) { IsLoading = isLoading; }
        public bool IsLoading { get; private set; }
    }

    public class TitleChangedEventArgs : EventArgs
    {
        public string Title { get; set; }
    }

    public class StatusMessageEventArgs : EventArgs
    {
        public string Value { get; set; }
    }

    public class JavascriptMessageReceivedEventArgs : EventArgs
    {
        public object Message { get; set; }
    }
}
