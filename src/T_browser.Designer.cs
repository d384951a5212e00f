namespace allanor
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class T_browser
    {
        /// <summary>Disposing the window also disposes its timers, so they stop ticking.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The address bar and its buttons on top, the browser and link tabs in the middle, the
        /// batch panel on the right and the status lines at the bottom. The Chromium control is
        /// added later, by browser_FUC.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel3 = new Panel();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button16 = new Button();
            this.button26 = new Button();
            this.button24 = new Button();
            this.comboBox1 = new ComboBox();
            this.comboBox3 = new ComboBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.panel_brow_fj = new Panel();
            this.textBoxsupport = new TextBox();
            this.webBrowser1 = new WebBrowser();
            this.panelpiliang = new Panel();
            this.label7 = new Label();
            this.textBox2 = new TextBox();
            this.label9 = new Label();
            this.textBox_jg = new TextBox();
            this.button25 = new Button();
            this.treeView1 = new TreeView();
            this.panel2 = new Panel();
            this.label2 = new Label();
            this.label3 = new Label();
            this.msp1 = new ContextMenuStrip(this.components);
            this.timer2 = new Timer(this.components);
            this.timer3 = new Timer(this.components);
            // panel3: address bar
            this.panel3.SetBounds(0, 0, 1280, 34);
            this.panel3.Dock = DockStyle.Top;
            this.textBox1.SetBounds(6, 6, 520, 24);
            this.textBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.button1.SetBounds(532, 4, 60, 27);
            this.button1.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.button1.Text = "打开";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.SetBounds(596, 4, 80, 27);
            this.button2.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.button2.Text = "获取素材";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button3.SetBounds(680, 4, 80, 27);
            this.button3.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.button3.Text = "查看目录";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button16.SetBounds(764, 4, 230, 27);
            this.button16.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.button16.Text = "链接提取";
            this.button16.Click += new System.EventHandler(this.button16_Click);
            this.button26.SetBounds(998, 4, 80, 27);
            this.button26.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.button26.Text = "店铺链接";
            this.button26.Click += new System.EventHandler(this.button26_Click);
            this.button24.SetBounds(1082, 4, 80, 27);
            this.button24.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.button24.Text = "未登录";
            this.button24.Visible = false;
            this.comboBox1.SetBounds(1166, 6, 1, 24);
            this.comboBox1.Visible = false;
            this.comboBox3.SetBounds(6, 30, 300, 24);
            this.comboBox3.Visible = false;
            this.panel3.Controls.AddRange(new Control[] { this.textBox1, this.button1, this.button2, this.button3, this.button16, this.button26, this.button24, this.comboBox1, this.comboBox3 });
            // tabControl1: the browser page and the link list page
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabPage1.Text = "浏览";
            this.tabPage2.Text = "支持链接";
            this.panel_brow_fj.Dock = DockStyle.Fill;
            this.tabPage1.Controls.Add(this.panel_brow_fj);
            this.textBoxsupport.Multiline = true;
            this.textBoxsupport.ScrollBars = ScrollBars.Both;
            this.textBoxsupport.ReadOnly = true;
            this.textBoxsupport.Dock = DockStyle.Fill;
            this.tabPage2.Controls.Add(this.textBoxsupport);
            this.tabControl1.TabPages.Add(this.tabPage1);
            this.tabControl1.TabPages.Add(this.tabPage2);
            this.webBrowser1.Visible = false;
            // panelpiliang: the batch list
            this.panelpiliang.Dock = DockStyle.Right;
            this.panelpiliang.Width = 280;
            this.label7.SetBounds(6, 6, 268, 20);
            this.label7.Text = "批量链接（一行一个）：";
            this.textBox2.SetBounds(6, 28, 268, 300);
            this.textBox2.Multiline = true;
            this.textBox2.ScrollBars = ScrollBars.Both;
            this.textBox2.WordWrap = false;
            this.label9.SetBounds(6, 338, 90, 20);
            this.label9.Text = "间隔(秒)：";
            this.textBox_jg.SetBounds(100, 335, 60, 24);
            this.textBox_jg.Text = "5";
            this.button25.SetBounds(166, 333, 108, 27);
            this.button25.Text = "开始批量";
            this.button25.Click += new System.EventHandler(this.button25_Click);
            this.treeView1.SetBounds(6, 368, 268, 200);
            this.panelpiliang.Controls.AddRange(new Control[] { this.label7, this.textBox2, this.label9, this.textBox_jg, this.button25, this.treeView1 });
            // panel2: status lines
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Height = 58;
            this.label2.SetBounds(6, 2, 600, 34);
            this.label2.Text = "下载进度:";
            this.label3.SetBounds(6, 38, 1100, 18);
            this.panel2.Controls.AddRange(new Control[] { this.label2, this.label3 });
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            this.timer3.Interval = 1000;
            // T_browser
            this.ClientSize = new Size(1280, 800);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panelpiliang);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Text = "mellelio 图片素材下载";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
