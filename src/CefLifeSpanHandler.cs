namespace allanor.CefLifeSpanHandler
{
    using CefSharp;

    /// <summary>Opens a page that asks for a new window in the same browser instead.</summary>
    public class OpenPageSelf : ILifeSpanHandler
    {
        public bool OnBeforePopup(IWebBrowser browser, string targetUrl)
        {
            browser.Load(targetUrl);
            return true;
        }
    }
}
