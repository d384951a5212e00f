namespace allanor
{
    partial class listfrom
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(listfrom));
            this.Strip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ztToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.cjjd = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lableerr = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textboxall = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button4 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Strip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Strip1
            // 
            this.Strip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fzToolStripMenuItem,
            this.ztToolStripMenuItem,
            this.gmToolStripMenuItem});
            this.Strip1.Name = "contextMenuStrip1";
            this.Strip1.Size = new System.Drawing.Size(125, 70);
            // 
            // fzToolStripMenuItem
            // 
            this.fzToolStripMenuItem.Name = "fzToolStripMenuItem";
            this.fzToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.fzToolStripMenuItem.Text = "复制";
            this.fzToolStripMenuItem.Click += new System.EventHandler(this.fzToolStripMenuItem_Click);
            // 
            // ztToolStripMenuItem
            // 
            this.ztToolStripMenuItem.Name = "ztToolStripMenuItem";
            this.ztToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.ztToolStripMenuItem.Text = "粘贴";
            this.ztToolStripMenuItem.Click += new System.EventHandler(this.ztToolStripMenuItem_Click);
            // 
            // gmToolStripMenuItem
            // 
            this.gmToolStripMenuItem.Name = "gmToolStripMenuItem";
            this.gmToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.gmToolStripMenuItem.Text = "购买会员";
            this.gmToolStripMenuItem.Click += new System.EventHandler(this.gmToolStripMenuItem_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Location = new System.Drawing.Point(595, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(79, 26);
            this.button1.TabIndex = 3;
            this.button1.Text = "整店采集";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.ContextMenuStrip = this.Strip1;
            this.textBox1.Location = new System.Drawing.Point(121, 7);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(438, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.Click += new System.EventHandler(this.textBox1_Click);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.DoubleClick += new System.EventHandler(this.textBox1_DoubleClick);
            // 
            // richTextBox2
            // 
            this.richTextBox2.Location = new System.Drawing.Point(9, 141);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.Size = new System.Drawing.Size(688, 290);
            this.richTextBox2.TabIndex = 9;
            this.richTextBox2.Text = "";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Transparent;
            this.button2.Location = new System.Drawing.Point(637, 439);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(67, 28);
            this.button2.TabIndex = 19;
            this.button2.Text = "关闭";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Transparent;
            this.button3.Location = new System.Drawing.Point(518, 439);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(107, 28);
            this.button3.TabIndex = 20;
            this.button3.Text = "添加到下载列表";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // cjjd
            // 
            this.cjjd.AutoSize = true;
            this.cjjd.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cjjd.Location = new System.Drawing.Point(23, 449);
            this.cjjd.Name = "cjjd";
            this.cjjd.Size = new System.Drawing.Size(83, 12);
            this.cjjd.TabIndex = 24;
            this.cjjd.Text = "采集进度：__%";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(9, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(688, 131);
            this.tabControl1.TabIndex = 27;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lableerr);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.textboxall);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(680, 105);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "整店下载";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lableerr
            // 
            this.lableerr.AutoSize = true;
            this.lableerr.BackColor = System.Drawing.Color.Transparent;
            this.lableerr.Location = new System.Drawing.Point(14, 88);
            this.lableerr.Name = "lableerr";
            this.lableerr.Size = new System.Drawing.Size(23, 12);
            this.lableerr.TabIndex = 10;
            this.lableerr.Text = "...";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(6, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "店铺地址：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(71, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(581, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "说明：淘宝、天猫店铺系列整店下载。    \u3000\u3000\u3000(分类＼搜索页面＼其他网店使用[宝贝宝链接智能提取器])";
            // 
            // textboxall
            // 
            this.textboxall.ContextMenuStrip = this.Strip1;
            this.textboxall.Location = new System.Drawing.Point(73, 17);
            this.textboxall.Name = "textboxall";
            this.textboxall.Size = new System.Drawing.Size(516, 21);
            this.textboxall.TabIndex = 11;
            this.textboxall.Text = "该功能即将更新。。。";
            this.textboxall.Click += new System.EventHandler(this.textboxall_Click);
            this.textboxall.DoubleClick += new System.EventHandler(this.textboxall_DoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(442, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "(鼠标双击清空显示内容)";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.textBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(680, 105);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "宝贝链接智能提取器";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.SystemColors.Control;
            this.button4.Location = new System.Drawing.Point(565, 7);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(109, 26);
            this.button4.TabIndex = 14;
            this.button4.Text = "取宝贝链接";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(51, 63);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(461, 12);
            this.label7.TabIndex = 13;
            this.label7.Text = "2.该功能支持软件支持的网站均可提取，提取宝贝为当前页面包含的可下载宝贝地址。";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(4, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(113, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "要提取的网页页面：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(14, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(449, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "说明：1.京东、亚马逊、苏宁易购、唯品会、一号店、易贝、淘宝、天猫分类页面等";
            // 
            // listfrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(706, 470);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cjjd);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.richTextBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "listfrom";
            this.Text = "【星帆批量链接提取器】店铺下载辅助工具";
            this.Load += new System.EventHandler(this.listfrom_Load);
            this.Strip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ContextMenuStrip Strip1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ToolStripMenuItem fzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ztToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gmToolStripMenuItem;
        private System.Windows.Forms.Label cjjd;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textboxall;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lableerr;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button4;
    }
}
