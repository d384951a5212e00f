/*
 * Displays MyUPdate.CheckVersion001 in a read-only, vertically scrolling text box filling a 420 by
 * 260 client area. The text is read once, at construction.
 */
namespace allanor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Shows the version text the update check received.</summary>
    public class UpdateForm : Form
    {
        public UpdateForm()
        {
            this.Text = "软件更新";
            this.ClientSize = new Size(420, 260);
            this.Controls.Add(new TextBox { Text = MyUPdate.CheckVersion001, Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical });
        }
    }
}
