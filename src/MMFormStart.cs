namespace elvinex
{
    using allanor;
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

        public void Hide001()
        {
            this.hide001 = true;
        }

        protected override void SetVisibleCore(bool value)
        {
            if (value && this.main == null)
            {
                new A0daohang().load_suport_from_text();
                this.main = new T_browser();
                this.main.FormClosed += (s, e) => Application.Exit();
                this.main.Show();
            }
            base.SetVisibleCore(value && !this.hide001);
        }
    }
}
