namespace allanor
{
    using CefSharp;
    using CefSharp.WinForms;
    using System;
    using System.Windows.Forms;

    /// <summary>Loads pub.ali1688html_url in the browser, leaves the page source in pub.ali1688html and closes.</summary>
    public class Formnetgethttp : Form
    {
        private ChromiumWebBrowser chrome;
        private Timer timeout = new Timer();

        public Formnetgethttp()
        {
            this.Text = "正在载入页面…";
            this.ShowInTaskbar = false;
            this.chrome = new ChromiumWebBrowser(pub.ali1688html_url) { Dock = DockStyle.Fill };
            this.chrome.FrameLoadEnd += new EventHandler<FrameLoadEndEventArgs>(this.chrome_FrameLoadEnd);
            this.Controls.Add(this.chrome);
            this.timeout.Interval = 20000;
            this.timeout.Tick += (s, e) => this.Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.timeout.Start();
            this.chrome.Load(pub.ali1688html_url);
        }

        private async void chrome_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            pub.ali1688html = await this.chrome.GetSourceAsync() ?? "";
            this.timeout.Stop();
            this.Close();
        }
    }
}
