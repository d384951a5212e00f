/*
 * Hosts an embedded browser that navigates to entered addresses and captures each loaded page's
 * markup for link extraction. Whether the Chromium control or the WinForms WebBrowser is used
 * depends on usr.chr_ie. Navigation runs zhuanru, then FUCNavigate, then chrNavigate or
 * webNavigate; on the first visit to certain shopping hosts, FUCNavigate sends the browser to that
 * site's sign-in page with the requested address encoded as the return target. The per-site flags
 * tmt, t18 and tpdd keep this to one redirect each. chrNavigate and chrome01_FrameLoadEnd toggle
 * ch_complete and zairu as loading flags. qzLoadEnd reads the rendered title and body through
 * script_fh into htmlsource and richTextBox1Text, and the handlers and timers share these fields.
 */
namespace allanor
{
    using CefSharp;
    using CefSharp.WinForms;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Management;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;

    public partial class T_browser : Form
    {
        private Thread LoadThreadFile;
        private Thread ThreadUU01;
        /// <summary>
        /// Scroll countdown: Funjiazai sets it in its initialise mode and decrements it each time
        /// it scrolls.
        /// </summary>
        private int ght;
        /// <summary>
        /// FUCNavigate sets this to 1 on the first navigation to either of two hosts, so both hosts
        /// share a single sign-in redirect.
        /// </summary>
        private int tmt;
        /// <summary>
        /// FUCNavigate sets this to 1 after the first sign-in redirect for its host, so later
        /// navigations go straight through.
        /// </summary>
        private int t18;
        /// <summary>
        /// FUCNavigate sets this to 1 or 2 depending on which of its two related hosts was seen
        /// first; once it is non-zero, neither host is redirected again.
        /// </summary>
        private int tpdd;
        private int zidhua;
        private int jzjd;
        private int time2p;
        private int errcount;
        private int logioncount;
        private int timecount;
        private int dopiliang_ing;
        private int timejg;
        private int cpiliang_ys;
        private int netpd;
        /// <summary>
        /// login3 checks this first; once it exceeds 100, it is reset to 0 and that call reports no
        /// sign-in page.
        /// </summary>
        private int yclw;
        private int Validatedata_count;
        private int button2_count;
        private int button2_zhuanyong;
        private int t3;
        private int t301;
        private int hclong;
        private int dqhclong;
        private int hclongzd;
        private string[] link_ku;
        /// <summary>
        /// Loading flag: chrNavigate and the start of chrome01_FrameLoadEnd set it to 0, and the
        /// end of chrome01_FrameLoadEnd sets it to 1.
        /// </summary>
        private int zairu;
        private int idqiehua;
        private string[] biaozhusArray;
        private int button7_zidongzhuaru;
        private int button7_v_index1;
        private int button7_v_zhanting;
        private int button7_v_index2_viewOrder_orderNum_webBrowser1_i;
        private int shuaxin_jpg;
        private int shuaxin_url;
        private int shuaxin_showlongtime;
        private int nowshowstate;
        private int nowshou;
        private string[] lianjieku;
        private ToolStripControlHost controlHost;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TreeNode NodeNear;
        private TextBox textBox1;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private RichTextBox richTextBox1;
        private System.Windows.Forms.Timer timer3;
        private System.Windows.Forms.Timer timer_for_rightdir;
        private ComboBox comboBox1;
        private GroupBox groupBox3;
        private Button button14;
        private Button button10;
        private Button button4;
        private Panel panel5;
        private WebBrowser webBrowser1;
        private TableLayoutPanel tableLayoutPanel4;
        private Button button17;
        private Panel panel_fortable4;
        private Button button9;
        private Button button15;
        private NotifyIcon notifyIcon1;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel5;
        private Panel panel6;
        private Button button16;
        private CheckBox checkBox2;
        private Label label3;
        private ProgressBar progressBar1;
        private CheckBox checkBox1;
        private Button button3;
        private Button button2;
        private Panel panel7;
        private Panel panel4;
        private ComboBox comboBox3;
        private Label label1;
        private GroupBox groupBox4;
        private RichTextBox richTextBox2;
        private Label label8;
        private Button button13;
        private Button button12;
        private Label tb_dztest;
        private Button button7;
        private Label label6;
        private ComboBox comboBox4;
        private Label label5;
        private Button button5;
        private DateTimePicker dateTimePicker1;
        private Label label4;
        private Button button11;
        private ComboBox comboBox2;
        private Button button6;
        private WebBrowser webBrowser2;
        private ChromiumWebBrowser chrome01;
        private Panel panel_browser;
        private Panel panel8;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel9;
        private Panel panel10;
        private Panel panel11;
        private Panel panel13;
        private Panel panel12;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private Panel panelcanset;
        private Button button18;
        private Button button8;
        private Button button20;
        private Button button19;
        private Button button22;
        private Button button21;
        private Button button23;
        private Button button24;
        private Panel panel3;
        private PictureBox pictureBox8;
        private TableLayoutPanel tableLayoutPanel6_fj;
        private Panel panel_brow_fj;
        private Panel panelpiliang;
        private Label label7;
        private TextBox textBox2;
        private Label label9;
        private TextBox textBox_jg;
        private Label label10;
        private Label label2;
        public ContextMenuStrip msp1;
        private ToolStripMenuItem u1;
        private ToolStripMenuItem u2;
        private ToolStripMenuItem TmForTreeview;
        private Button button1;
        private Button button26;
        private TreeView treeView1;
        private ToolStripMenuItem u3;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox textBoxsupport;
        private Button button27;
        private Button button28;
        private Button button29;
        /// <summary>
        /// Creates a fresh A0Fc on every call and returns its retrunMMMyDocuments result unchanged.
        /// </summary>
        private string MMMyDocuments()
        {
            A0Fc ec = new A0Fc();
            return ec.retrunMMMyDocuments();
        }
        private void chrome01_TitleChanged(object sender, TitleChangedEventArgs e)
        {

        }

        private void chrome01_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Clicking the browser empties the shared context menu, so no items from an earlier menu
        /// remain visible.
        /// </summary>
        private void chrome01_Click(object sender, EventArgs e)
        {
            msp1.Items.Clear();
        }
        /// <summary>
        /// Builds the Chromium control, wires its load and address events, and places it in the
        /// inner panel before docking it. Any exception stops setup at that point and is swallowed,
        /// so chrome01 may end up only partly configured.
        /// </summary>
        private void browser_FUC()
        {
            try
            {
                panel_brow_fj.SizeChanged += Panel_brow_fj_SizeChanged;
                // Adds 20 by 600 pixels of extra scroll room, so the outer panel can scroll past
                // the bottom edge of the tall inner panel.
                panel_brow_fj.SetAutoScrollMargin(20, 600);
                panel_brow_fj.AutoScroll = true;
                this.chrome01 = new ChromiumWebBrowser("http://www.toolsite.example/phone/");
                this.chrome01.Visible = false;
                this.chrome01.ActivateBrowserOnCreation = false;
                this.chrome01.Location = new Point(0, 0);
                this.chrome01.Name = "chrome01 ";
                this.chrome01.Size = new Size(300, 300);
                this.chrome01.TabIndex = 0;
                this.chrome01.FrameLoadEnd += new EventHandler<FrameLoadEndEventArgs>(this.chrome01_FrameLoadEnd);
                this.chrome01.LoadingStateChanged += new EventHandler<LoadingStateChangedEventArgs>(this.chrome01_LoadingStateChanged);
                this.chrome01.Click += new EventHandler(this.chrome01_Click);
                this.chrome01.AddressChanged += new EventHandler<AddressChangedEventArgs>(this.chrome01_AddressChanged);
                this.chrome01.LifeSpanHandler = new CefLifeSpanHandler.OpenPageSelf();
                this.panel_brow_fj.Controls.Clear();
                // chrome01_panel moves the control into panel_brow_sun008, and that panel becomes
                // the only child of the outer panel.
                this.panel_brow_fj.Controls.Add(this.chrome01_panel("默认"));
                this.chrome01.Dock = DockStyle.Fill;
                this.chrome01.Visible = true;
                this.chrome01.Load("http://www.toolsite.example/phone");
                this.chrome01.Visible = true;
            }
            catch
            {
            }
            // The thread reference is cleared after setup, whether setup succeeded or not.
            this.ThreadUU01 = null;
        }
        /// <summary>
        /// Keeps the inner panel 40 pixels (0x28) narrower than the outer one and at least 3000
        /// pixels (0xbb8) tall, so the outer panel's auto-scroll has content to move. For example,
        /// an outer width of 1000 gives an inner width of 960.
        /// </summary>
        private void Panel_brow_fj_SizeChanged(object sender, EventArgs e)
        {
            Panel panelPart = this.chrome01_panel("");
            // The inner panel is re-added here if browser_FUC's Controls.Clear left the outer
            // panel empty.
            if (this.panel_brow_fj.Controls.Count < 1)
            {
                this.panel_brow_fj.Controls.Add(panelPart);
            }
            panelPart.Width = this.panel_brow_fj.Width - 0x28;
            if (panelPart.Height < 0xbb8)
            {
                panelPart.Height = 0xbb8;
            }
        }
        /// <summary>
        /// Hosts chrome01 in panel_brow_sun008 only on the first call, while that panel is still
        /// empty. The panel starts 1800 pixels (0x708) tall and as wide as the outer panel. Every
        /// later call returns the same panel without changing it.
        /// </summary>
        private Panel chrome01_panel(string ac01)
        {
            if (this.panel_brow_sun008.Controls.Count < 1)
            {
                this.panel_brow_sun008.Controls.Add(this.chrome01);
                this.panel_brow_sun008.Height = 0x708;
                this.panel_brow_sun008.Width = this.panel_brow_fj.Width;
                this.chrome01.Dock = DockStyle.Fill;
                this.panel_brow_sun008.Location = new Point(0, 0);
            }
            return this.panel_brow_sun008;
        }
        /// <summary>
        /// Empties the shared menu and shows it at the screen origin, because
        /// ContextMenuStrip.Show(Point) takes screen coordinates. Any exception is ignored.
        /// </summary>
        private void STALable_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.msp1.Items.Clear();
                this.msp1.Show(new Point(0, 0));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Any address longer than 5 characters is stored in chr_url, which login3 and Funjiazai
        /// read. It is also copied into the address box, but only when the tool-site host is absent
        /// from it or sits at position 0.
        /// </summary>
        private void chrome01_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            if (e.Address.Length > 5)
            {
                this.chr_url = e.Address;
                if (this.chr_url.IndexOf("www.toolsite.example") <= 0)
                {
                    this.textBox1.Text = this.chr_url;
                }
            }
        }

        private void chrome01_StatusMessageChanged(object sender, StatusMessageEventArgs e)
        {
        }

        private void chrome01_JavascriptMessageReceivedChanged(object sender, JavascriptMessageReceivedEventArgs e)
        {
        }

        private void chrome01_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs for each frame that finishes loading. It clears both loading flags, awaits the page
        /// source, attempts a scroll script, and then sets ch_complete and zairu to 1. The
        /// finish-marker text must appear in htmlsource after position 0 to give yanshi_3iao = 1;
        /// otherwise yanshi_3iao becomes 3.
        /// </summary>
        private async void chrome01_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            this.ch_complete = 0;
            this.zairu = 0;
            await this.chrome01.GetSourceAsync();
            try
            {
                e.Browser.MainFrame.ExecuteJavaScriptAsync("document.Window.ScrollTo(0, 550);", "about:blank", 1);
            }
            catch
            {
            }
            A0Fc fc = new A0Fc();
            this.ch_complete = 1;
            this.zairu = 1;
            if (this.htmlsource.IndexOf("加载完成") > 0)
            {
                this.yanshi_3iao = 1;
            }
            else
            {
                this.yanshi_3iao = 3;
            }
        }
        /// <summary>
        /// Passes the literal "tabControl" as the fallback source. It is 10 characters long, below
        /// both the 1000 and 500 thresholds in qzLoadEnd, so it is never stored; only the DOM text
        /// read through script_fh can reach htmlsource.
        /// </summary>
        private void TreadqzLoadEnd()
        {
            qzLoadEnd("tabControl");
        }
        /// <summary>
        /// Reads the live page through script_fh and decides which tab to show. A page with an item
        /// id shows the first tab; any other page shows the second tab, filled with extracted
        /// links. The captured text is then stored in htmlsource and richTextBox1Text when it is
        /// long enough. htmlsce0 is a fallback source and is used only when the DOM text is short.
        /// </summary>
        private void qzLoadEnd(String htmlsce0)
        {
            // Addresses under 6 characters and the tool site's own pages are ignored, so its start
            // page never overwrites captured markup.
            if (this.textBox1.Text.Length < 6) { return; }
            if (this.textBox1.Text.ToString().IndexOf("toolsite.example") >= 0)
            {
                return;
            }
            // Wraps the script result for document.title in title tags, then appends Fuc.l and the
            // body markup. A page with an empty title and body still yields a string of at least
            // 15 characters plus Fuc.l, so the check below always passes.
            string htmlsce = "<title>" + this.script_fh("document.title") + "</title>" + Fuc.l + this.script_fh("document.body.innerHTML");
            // Once the DOM text reaches 1000 characters, the fallback is discarded, so only the
            // live DOM can be stored below.
            if (htmlsce0 != "" && htmlsce.Length >= 1000)
            {
                htmlsce0 = "";
            }
            // 读取地址栏加载的源码顺利！
            if (htmlsce.Length > 0)
            {
                string item_id = hd.get_itemid(this.textBox1.Text);
                if (item_id == null) { item_id = ""; }
                // An item id longer than 3 characters selects the first tab; an empty or short id
                // falls through to link extraction.
                if ((item_id + "").Length > 3)
                {
                    this.tabControl1.SelectedIndex = 0;
                }
                else
                {//支持页码
                    try
                    {
                        this.tabControl1.SelectedIndex = 1;
                        // textBoxsupport is docked into the second tab only once; the Contains
                        // check prevents adding it again.
                        if (!this.tabPage2.Controls.Contains(this.textBoxsupport))
                        {
                            this.tabPage2.Controls.Add(this.textBoxsupport);
                            this.textBoxsupport.Dock = DockStyle.Fill;
                        }
                    }
                    catch
                    {

                    }
                    // The extracted links are separated by {tld} markers, which become line
                    // breaks; Fuc.qu_tou_wei then processes the result with the newline string. A
                    // result under 15 characters is replaced by the not-found message, and &amp;
                    // entities are decoded so the links are usable.
                    string allanor = this.getfrom_htm_formateurl(htmlsce, this.textBox1.Text);
                    allanor = allanor.Replace("{tld}", Environment.NewLine);
                    allanor = Fuc.qu_tou_wei(allanor, Environment.NewLine);
                    if (allanor.Length < 15) { allanor = "未找到支持链接"; }
                    allanor = allanor.Replace("&amp;", "&");
                    this.textBoxsupport.Text = allanor.ToString();
                }
            }
            // 0x3e8 is 1000: DOM text longer than 1000 characters replaces htmlsource only while
            // the fallback is shorter than 1000.
            if (htmlsce0.Length < 0x3e8)
            {
                try
                {
                    if (htmlsce.Length > 0x3e8)
                    {
                        this.htmlsource = htmlsce;
                    }
                }
                catch
                {
                    if (htmlsce0.Length > 0x3e8)
                    {
                        this.htmlsource = htmlsce0;
                    }
                }
            }
            // The plain & evaluates all three tests. For an address containing neither of the two
            // hosts, with DOM text of 200 characters or fewer, the fallback is stored if it
            // exceeds 500 characters. In every other case the DOM text is stored if it exceeds 500
            // characters; for example, an 800-character body on any site takes the else branch.
            if (((this.textBox1.Text.IndexOf("pinduoduo") <= 0) & (this.textBox1.Text.IndexOf("yangkeduo") <= 0)) & (htmlsce.Length <= 200))
            {
                if (htmlsce0.Length > 500)
                {
                    this.richTextBox1Text = htmlsce0;
                    this.htmlsource = htmlsce0;
                }
            }
            else if (htmlsce.Length > 500)
            {
                this.richTextBox1Text = htmlsce;
                this.htmlsource = htmlsce;
            }
        }
        /// <summary>
        /// Inner panel that holds chrome01; chrome01_panel and Panel_brow_fj_SizeChanged set its
        /// size.
        /// </summary>
        private Panel panel_brow_sun008 = new Panel();
        /// <summary>
        /// Latest captured page markup. zhuanru and chrNavigate clear it, and qzLoadEnd fills it.
        /// </summary>
        private string htmlsource = "";
        private string oldhtmlsource = "";
        /// <summary>
        /// Last Chromium address longer than 5 characters, as recorded by chrome01_AddressChanged.
        /// </summary>
        private string chr_url = "";
        private ImageList ImageListfortreeshow = new ImageList();
        /// <summary>
        /// Tree icon slots: index 0 is a file icon, and indexes 1 to 7 line up with the categories
        /// ict returns. The constructor fills the remaining slots with placeholders.
        /// </summary>
        private Image[] Imageji = new Image[50];
        private Panel panel14;
        private Button button25;
        private Panel panel15;
        private Label label11;
        private Panel panel_jg02;
        private Panel panel_jg01;
        private Panel panel_jg;
        private string t02 = @"https://login.1688.com/member/signin.htm?from=sm&Done=http%3A%2F%2Fs.1688.com%2Fselloffer%2Foffer_search.htm%3Fkeywords%3D1000%26n%3Dy%26netType%3D1%252C11%252C16%26spm%3Da260k.dacugeneral.search.0&uuid=23fccdcb6b46cb4e2e7ba4a00e1f28f9";
        private string richTextBox1Text = "";
        private string textBox3_MYText = "";
        private int tz2 = 6;
        private string nrlink = "";
        private A0daohang hd = new A0daohang();
        private int nowstate = 1;
        private int icount = 1;
        private string Tzhtml_token = "";
        private string lsurltj = "";
        private string ns = "";
        private string labswhow = "";
        private string urljindu = "链接载入进度";
        private string zruccHtml = "";
        private string nowshouldcheck_link = "";
        private string nowshouldcheck_link_keyword = "";
        private string LoadPath = "";
        private string CompelePath = "";
        private string mulu_kj = "000";
        private Dictionary<string, string> LoadIDS = new Dictionary<string, string>();
        private string ji_hclong = "";
        private string ji_hclong2 = "";
        private int timer_for_rightdirinttime = 1000;
        private int button7_v_index1_page = 10000;
        private string viewOrder_orderNum_ku = "";
        private TextBox atext001 = new TextBox();
        private string yunnow_state = "";
        private string base_link_url_now = "";
        private string ku_jpg = "";
        private string urlku = "";
        private ToolStripMenuItem Temp001 = new ToolStripMenuItem("T1");
        private ToolStripMenuItem Temp002 = new ToolStripMenuItem("T1");
        private ToolStripMenuItem Temp003 = new ToolStripMenuItem("T1");
        private ToolStripMenuItem Temp004 = new ToolStripMenuItem("T1");
        private ToolStripMenuItem Temp005 = new ToolStripMenuItem("T1");
        private ToolStripMenuItem Temp006 = new ToolStripMenuItem("T1");
        private string bzch = "";
        private Panel PanelUdir = new Panel();
        private Label LabelTitle = new Label();
        private TextBox TextBoxLabelTitle = new TextBox();
        private Label Labellink = new Label();
        private LinkLabel Linklink = new LinkLabel();
        private Label LabelPath01 = new Label();
        private TextBox TextBoxPath01 = new TextBox();
        private Button ButPath01 = new Button();
        private Button ButPathset01 = new Button();
        private Button ButCheckupdate = new Button();
        private Button Butonopensite = new Button();
        private Button ButonCopysite = new Button();
        private Button ButonCopyTitle = new Button();

        /// <summary>
        /// InitializeComponent must run before browser_FUC, because browser_FUC uses panel_brow_fj
        /// and the other designer panels.
        /// </summary>
        public T_browser()
        {
            this.InitializeComponent();
            try
            {
                browser_FUC();
            }
            catch
            {
                usr.chr_can = 0; usr.chr_ie = 0; 
            }
            int i = 0;
            this.Imageji[i] = Properties.Resources.itemfile;
            i++;
            this.Imageji[i] = Properties.Resources.itemty;
            i++;
            this.Imageji[i] = Properties.Resources.itemtmall;
            i++;
            this.Imageji[i] = Properties.Resources.itemtaobao;
            i++;
            this.Imageji[i] = Properties.Resources.item1688;
            i++;
            this.Imageji[i] = Properties.Resources.itemexpress;
            i++;
            this.Imageji[i] = Properties.Resources.itemamazon;
            i++;
            this.Imageji[i] = Properties.Resources.itemjd;
            i++;
            // Slots 8 to 49 get 1x1 bitmaps, so all 50 ImageList entries exist and any tree node
            // index up to 49 resolves.
            for (int j = i; j < this.Imageji.Length; j++)
            {
                this.Imageji[j] = new Bitmap(1, 1);
            }
            this.treeView1.ImageList = this.ImageListfortreeshow;
            this.ImageListfortreeshow.Images.AddRange(this.Imageji);
        }
        /// <summary>
        /// 返回归类id
        /// </summary>
        private int ict(string url)
        {
            url = url.ToLower();
            if (url.Length < 5) { return 1; }
            if (url.IndexOf("tmall.com") >= 0) { return 2; }
            if (url.IndexOf("taobao.com") >= 0) { return 3; }
            if (url.IndexOf("1688.com") >= 0) { return 4; }
            if (url.IndexOf("express.com") >= 0) { return 5; }
            if (url.IndexOf("amazon") >= 0) { return 6; }
            if (url.IndexOf("jd.com") >= 0) { return 7; }
            return 1;
        }
        int time2jiajia = 0;
        int time2tj = 0;
        private int vip_bug_c = 0;
        int ch_complete = 0;
        int jiazaiyanshi = 0;
        int yanshi_3iao = 0;
        
        /// <summary>
        /// 登陆识别函数
        /// </summary>
        private int login3()
        {
            if (this.yclw > 100)
            {
                this.yclw = 0;
                return 0;
            }
            if (usr.chr_ie == 0)
            {
                if (("T" + this.webBrowser1.Url?.ToString()).ToLower().IndexOf("login.taobao.com") > 0) { return 1; }
                if (("T" + this.webBrowser1.Url?.ToString()).ToLower().IndexOf("login.1688.com") > 0) { return 1; }
                if (("T" + this.webBrowser1.Url?.ToString()).ToLower().IndexOf("/login.html?from=") > 0) { return 1; }
                if (("T" + this.webBrowser1.Url?.ToString()).ToLower().IndexOf("login.tmall.com") > 0) { return 1; }
                if (("T" + this.webBrowser1.Url?.ToString()).ToLower().IndexOf("yangkeduo.com/login.html") > 0) { return 1; }
                if (("T" + this.webBrowser1.Url?.ToString()).ToLower().IndexOf("psnl_verification.html?verifyauthtoken") > 0) { return 1; }
                return 0;
            }
            else if (usr.chr_ie == 1)
            {
                string X1 = this.chr_url;
                if (("T" + X1).ToLower().IndexOf("login.taobao.com") > 0) { return 1; }
                if (("T" + X1).ToLower().IndexOf("login.1688.com") > 0) { return 1; }
                if (("T" + X1).ToLower().IndexOf("/login.html?from=") > 0) { return 1; }
                if (("T" + X1).ToLower().IndexOf("login.tmall.com") > 0) { return 1; }
                if (("T" + X1).ToLower().IndexOf("yangkeduo.com/login.html") > 0) { return 1; }
                if (("T" + X1).ToLower().IndexOf("psnl_verification.html?verifyauthtoken") > 0) { return 1; }
                return 0;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 转入网址，补全http://后导航
        /// </summary>
        private void zhuanru(string ks_url)
        {
            if (ks_url.IndexOf("toolsite") > 0)
            {
                FUCNavigate(ks_url); return;
            }
            // Clearing either refresh flag also sets nowshowstate to 3.
            if (shuaxin_jpg > 0 | shuaxin_url > 0)
            {
                shuaxin_jpg = 0; shuaxin_url = 0; nowshowstate = 3;
            }
            time2tj = 0; time2jiajia = 0;
            string temp_url = "";
            // For this host, any earlier stamp is cut off from "timenow=" onward and a fresh
            // "&timenow=" stamp is appended, so each load gets a different address.
            if (ks_url.IndexOf("gmarket") > 0)
            {
                if (ks_url.IndexOf("&timenow=") > 0)
                {
                    ks_url = ks_url.Substring(0, ks_url.IndexOf("timenow="));
                }
                ks_url = ks_url + "&timenow=" + DateTime.Now.ToString("yyyyMMddhhmm");
            }
            if (ks_url.Length > 0)
            {
                this.textBox1.Text = ks_url;
            }
            zairu = 0;
            // Rewrites the group-buy detail address into item-page form. For example,
            // "?id=5&item_id=9" becomes "?passinfo=5&id=9"; id is renamed before item_id so the
            // two values do not collide.
            if (this.textBox1.Text.IndexOf("detail.ju.taobao.com/home.htm") > 0)
            {
                string jutao_xf = this.textBox1.Text;
                jutao_xf = jutao_xf.Replace("detail.ju.taobao.com/home.htm?", "item.taobao.com/item.htm?");
                jutao_xf = jutao_xf.Replace("&id=", "&passinfo=");
                jutao_xf = jutao_xf.Replace("?id=", "?passinfo=");
                jutao_xf = jutao_xf.Replace("&item_id=", "&id=");
                jutao_xf = jutao_xf.Replace("?item_id=", "?id=");
                this.textBox1.Text = jutao_xf;
            }

            temp_url = this.textBox1.Text;
            // A ks_url longer than 5 characters overrides the box text, so the rewrite above only
            // takes effect when ks_url is short, such as the empty string passed by button1_Click.
            if (ks_url.Length > 5) { temp_url = ks_url; }
            temp_url = "{s}{de}" + temp_url;
            temp_url = temp_url.Replace("{de}HttP", "{de}http");
            temp_url = temp_url.Replace("{de}Http", "{de}http");
            temp_url = temp_url.Replace("{de}HTTP", "{de}http");
            if (temp_url.IndexOf("{de}http") < 1)
            {
                temp_url = "http://" + temp_url.Replace("{s}{de}", "");
            }
            else
            {
                temp_url = temp_url.Replace("{s}{de}", "");
            }
            this.nrlink = temp_url;
            // The placeholder and the cleared sources stop markup from the previous page being
            // read as the new page's markup.
            this.richTextBox1Text = "{load}";
            this.htmlsource = ""; this.zruccHtml = "";
            FUCNavigate(temp_url);
        }

        /// <summary>
        /// Two-mode scroll helper. The initialise mode stores aa in ght. The execute mode scrolls
        /// once and returns 1 while ght is greater than aa. For example, initialising with 3 and
        /// then calling execute with aa = 0 scrolls three times (3, 2, 1), and the fourth call
        /// returns 0. Tool-site pages and bodies under 20 characters return 0 and change nothing.
        /// </summary>
        private int Funjiazai(string m0, int aa)
        {
            if (this.script_fh("document.body.innerHTML").IndexOf("toolsite.example") >= 0) { return 0; }
            if (this.script_fh("document.body.innerHTML").Length < 20) { return 0; }
            if (("R" + this.chr_url).IndexOf("toolsite") > 0) { return 0; }
            switch (m0)
            {
                case "滚动条初始化":
                    this.ght = aa;
                    break;
                case "滚动条执行":
                    if (this.ght > aa)
                    {
                        this.ght--;
                        this.script_fh("window.scrollTo(0, 1000)");
                        return 1;
                    }
                    break;
            }
            return 0;
        }
        int pinliang;//批量数量控制变量
        int I_jd = 0;
        /// <summary>
        /// Before dispatching, rewrites the first address for each watched host into that site's
        /// sign-in page. The original address is URL-encoded in GB2312 as the return parameter, and
        /// the host's flag is set so the redirect happens once. An address that already targets the
        /// sign-in page keeps its form but still consumes the flag.
        /// </summary>
        private void FUCNavigate(string xtext)
        {
            if ((("T" + xtext).IndexOf("yangkeduo.com") > 0) & (this.tpdd == 0))
            {
                this.tpdd = 1;
                if (xtext.IndexOf("login.html") < 0)
                {
                    xtext = "http://mobile.yangkeduo.com/login.html?from=" + System.Web.HttpUtility.UrlEncode(xtext, Encoding.GetEncoding("GB2312")) + "&refer_page_sn=10014";
                }
            }

            if ((("T" + xtext).IndexOf("pinduoduo.com") > 0) & (this.tpdd == 0))
            {
                this.tpdd = 2;
                if (xtext.IndexOf("login.html") < 0)
                {
                    xtext = "http://mobile.yangkeduo.com/login.html?from=" + System.Web.HttpUtility.UrlEncode(xtext, Encoding.GetEncoding("GB2312")) + "&refer_page_sn=10014";
                }
            }
            if ((("T" + xtext).IndexOf("1688.com") > 0) & (this.t18 == 0))
            {
                this.t18 = 1;
                if (xtext.IndexOf("login.1688.co") < 0)
                {
                    xtext = "https://login.1688.com/member/signin.htm?from=sm&Done=" + System.Web.HttpUtility.UrlEncode(xtext, Encoding.GetEncoding("GB2312"));
                }
            }
            if ((("T" + xtext).IndexOf("taobao.com") > 0) & (this.tmt == 0))
            {
                this.tmt = 1;
                if (xtext.IndexOf("ogin.taobao.com") < 0)
                {
                    xtext = "https://login.taobao.com/member/login.jhtml?spm=2013.1.755894437.1.5c221486XiJWLg&f=top&redirectURL=" + System.Web.HttpUtility.UrlEncode(xtext, Encoding.GetEncoding("GB2312"));
                }
            }
            if ((("T" + xtext).IndexOf("tmall.com") > 0) & (this.tmt == 0))
            {
                this.tmt = 1;
                if (xtext.IndexOf("login.tmall.com") < 0)
                {
                    xtext = "https://login.tmall.com/?spm=a220o.1000855.a2226mz.2.4add6b926i8aq6&redirectURL=" + System.Web.HttpUtility.UrlEncode(xtext, Encoding.GetEncoding("GB2312"));
                }
            }
            // A non-empty usr.wx_vipid sets yanshi_3iao to 12 and greys out button2.
            if (usr.wx_vipid != "")
            {
                this.yanshi_3iao = 12;
                this.button2.BackColor = Color.DarkGray;
            }

            if (usr.chr_ie == 1)
            {
                chrNavigate(xtext);
            }
            else
            {
                webNavigate(xtext);
            }
            // Resets the scroll countdown to 3 and starts timer2 after the navigation request is
            // issued.
            this.Funjiazai("滚动条初始化", 3);
            this.timer2.Start();
        }
        private void webNavigate(string xtext)
        {
            webBrowser1.Navigate(xtext);
        }
        /// <summary>
        /// The loading flags and htmlsource are reset after Load returns; if Load throws, the
        /// exception is swallowed and they keep their old values.
        /// </summary>
        private void chrNavigate(string xtext)
        {
            try
            {
                this.chrome01.Load(xtext);
                this.ch_complete = 0;
                this.zairu = 0;
                this.htmlsource = "";

            }
            catch
            {

            }
        }
        /// <summary>
        /// Wrapper that swallows any exception from b1click_fj, so a failed navigation never
        /// reaches the caller.
        /// </summary>
        private void b1click(string ck_string)
        {
            try
            {
                b1click_fj(ck_string);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Hides comboBox3 unless the box contains the "ssgdfm" marker. It does nothing more when
        /// the box text is under 10 characters, even if ck_string is set. Otherwise it rewrites the
        /// .cn domain to .com, shows webBrowser1 in WebBrowser mode, unlocks the box and navigates.
        /// </summary>
        private void b1click_fj(string ck_string)
        {
            if (this.textBox1.Text.IndexOf("ssgdfm") < 0)
            {
                comboBox3_hide(ck_string);
            }
            if (this.textBox1.Text.Length < 10)
            {
                return;
            }
            this.textBox1.Text = this.textBox1.Text.Replace("amazon.cn", "amazon.com");
            if (usr.chr_ie == 0)
            {
                this.webBrowser1.Visible = true;
            }
            this.textBox1.Enabled = true;
            this.textBox1.ReadOnly = false;
            zhuanru(ck_string);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // For the named demo account, timer2 is started before navigating; the empty argument
            // makes zhuanru use the box text.
            if (usr.username == "演示账户")
            {
                this.timer2.Enabled = true;
                this.timer2.Start();
            }
            b1click("");
        }

        /// <summary>
        /// Returns true when the highest version string under the local registry's NDP key sorts
        /// above the given version. string.Compare is lexical, so "4.8.0" sorts above "4.10". For
        /// "v" subkeys with an empty Version value, the subkeys one level down are searched
        /// instead. The result starts at "0", so with no versions found it is false for most
        /// inputs.
        /// </summary>
        private static bool GetDotNetVersion(string version)
        {
            string s = "0";
            // An empty machine name makes OpenRemoteBaseKey open the local machine's hive.
            using (RegistryKey ndpKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\"))
            {
                foreach (string keyName in ndpKey.GetSubKeyNames())
                {
                    if (keyName.StartsWith("v"))
                    {
                        RegistryKey rk = ndpKey.OpenSubKey(keyName);
                        string name = (string)rk.GetValue("Version", "");
                        if (string.Compare(name, s) > 0)
                        {
                            s = name;
                        }
                        if (name == "")
                        {
                            string[] subKeyNames = rk.GetSubKeyNames();
                            foreach (string versions in subKeyNames)
                            {
                                name = (string)rk.OpenSubKey(versions).GetValue("Version", "");
                                if (string.Compare(name, s) > 0)
                                {
                                    s = name;
                                }
                            }
                        }
                    }
                }
            }
            if (string.Compare(s, version) > 0)
                return true;
            else
                return false;
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Cuts a slice out of shtml. Each {tld}-separated start marker, in order, moves the text
        /// to just past the marker's first occurrence; a marker that is missing leaves the text
        /// unchanged. Each end marker then truncates the text at its first occurrence, unless that
        /// occurrence is at position 0. For example, "a&lt;b&gt;X&lt;/b&gt;c" with "&lt;b&gt;" and
        /// "&lt;/b&gt;" gives "X". Null or empty shtml returns "".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            if ((shtml == null) || (shtml == ""))
            {
                return "";
            }
            // A "{tld}" that is not followed by digits is a literal in .NET regex, so this splits
            // on that text, ignoring case. Empty pieces from leading or doubled separators are
            // skipped.
            string[] strArray = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i] == null)
                {
                    strArray[i] = "";
                }
                if (strArray[i] != "")
                {
                    int length = strArray[i].Length;
                    int index = shtml.IndexOf(strArray[i]);
                    if (index < 0)
                    {
                        index = 0;
                    }
                    else if (index == 0)
                    {
                        index += length;
                    }
                    else
                    {
                        index += length;
                    }
                    int num4 = shtml.Length;
                    // A start marker that ends exactly at the end of the text leaves nothing after
                    // it, so no cut is made and the text is kept whole.
                    if ((num4 - index) > 0)
                    {
                        shtml = shtml.Substring(index, num4 - index);
                    }
                }
            }
            string[] strArray1 = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int j = 0; j < strArray1.Length; j++)
            {
                if (strArray1[j] != "")
                {
                    int num5 = 0;
                    int num6 = shtml.IndexOf(strArray1[j]);
                    // Only an occurrence after position 0 truncates; an end marker at the very
                    // start leaves the text unchanged.
                    if ((num6 - num5) > 0)
                    {
                        shtml = shtml.Substring(0, num6 - num5);
                    }
                }
            }
            return shtml;
        }
    }
}
