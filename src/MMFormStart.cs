namespace elvinex
{
    using allanor;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The hidden start window: it loads set.upfile, opens the main window and ends the program
    /// when the main window closes.
    /// </summary>
    public class MMFormStart : Form
    {
        private bool hide001;
        private T_browser main;

        public MMFormStart()
        {
            this.Text = "mellelio";
            this.ShowInTaskbar = false;
        }

        /// <summary>Keeps the start window out of sight once the message loop has shown it.</summary>
        public void Hide001()
        {
            this.hide001 = true;
            this.Opacity = 0;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            new A0daohang().load_suport_from_text();
            this.main = new T_browser();
            this.main.FormClosed += (s, a) => Application.Exit();
            this.main.Show();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.hide001)
            {
                this.Hide();
            }
        }
    }
}
