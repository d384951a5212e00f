namespace allanor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Account and password sign-in; the answer of the sign-in service is shown as is.</summary>
    public class Tlogin : Form
    {
        private TextBox textBoxusr = new TextBox();
        private TextBox textBoxpas = new TextBox();
        private Button buttonlogin = new Button();
        private Button buttonclose = new Button();
        private Label labelmsg = new Label();

        public Tlogin()
        {
            this.Text = "登录";
            this.ClientSize = new Size(320, 170);
            // The dialog cannot be resized, because every control is placed at fixed pixel
            // positions.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Controls.Add(new Label { Text = "账号：", Location = new Point(20, 22), AutoSize = true });
            this.Controls.Add(new Label { Text = "密码：", Location = new Point(20, 57), AutoSize = true });
            this.textBoxusr.SetBounds(80, 18, 210, 24);
            // Both boxes start from the values kept in Tlog by the last attempt.
            this.textBoxusr.Text = Tlog.usr;
            this.textBoxpas.SetBounds(80, 53, 210, 24);
            this.textBoxpas.PasswordChar = '*';
            this.textBoxpas.Text = Tlog.pas;
            this.buttonlogin.SetBounds(80, 88, 100, 28);
            this.buttonlogin.Text = "登录";
            this.buttonlogin.Click += new EventHandler(this.buttonlogin_Click);
            this.buttonclose.SetBounds(190, 88, 100, 28);
            this.buttonclose.Text = "关闭";
            this.buttonclose.Click += (s, e) => this.Close();
            this.labelmsg.SetBounds(20, 124, 290, 40);
            this.labelmsg.ForeColor = Color.Red;
            this.Controls.AddRange(new Control[] { this.textBoxusr, this.textBoxpas, this.buttonlogin, this.buttonclose, this.labelmsg });
            // Enter in either box signs in and Esc closes, without a click.
            this.AcceptButton = this.buttonlogin;
            this.CancelButton = this.buttonclose;
        }

        private void buttonlogin_Click(object sender, EventArgs e)
        {
            // Stored before the call so that the next Tlogin built shows what was typed, even if
            // sign-in fails.
            Tlog.usr = this.textBoxusr.Text;
            Tlog.pas = this.textBoxpas.Text;
            this.labelmsg.Text = SignInService.Login(Tlog.usr, Tlog.pas);
        }
    }
}
