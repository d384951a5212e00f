namespace elvinex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Lists the files missing beside the program; closing it ends this run.</summary>
    public class Newrupdate : Form
    {
        private TextBox textBoxlist = new TextBox();

        public Newrupdate()
        {
            Label label = new Label { Text = "缺少以下文件，请重新安装或更新：", Dock = DockStyle.Top, Height = 24 };
            Button close = new Button { Text = "关闭", Dock = DockStyle.Bottom, Height = 30 };
            close.Click += (s, e) => this.Close();
            this.textBoxlist.Multiline = true;
            this.textBoxlist.ReadOnly = true;
            this.textBoxlist.ScrollBars = ScrollBars.Vertical;
            this.textBoxlist.Dock = DockStyle.Fill;
            this.Controls.Add(this.textBoxlist);
            this.Controls.Add(label);
            this.Controls.Add(close);
            this.Text = "文件更新";
            this.ClientSize = new Size(420, 300);
        }

        public string listdata
        {
            get { return this.textBoxlist.Text.Replace(Environment.NewLine, ","); }
            set { this.textBoxlist.Text = (value ?? "").Replace(",", Environment.NewLine); }
        }
    }
}
