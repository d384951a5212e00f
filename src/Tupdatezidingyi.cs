/*
 * Runs the download synchronously inside OnShown, after the window has appeared, and closes the
 * window whether it succeeded or not. The flag is cleared first so an "err" left by an earlier
 * attempt does not carry over into this one.
 */
namespace allanor
{
    using System;
    using System.Net;
    using System.Windows.Forms;

    /// <summary>Downloads usr.Tudatezidingyiurl to the file usr.Tudatezidingyi; a failure leaves usr.aaction_doupdate "err".</summary>
    public class Tupdatezidingyi : Form
    {
        public Tupdatezidingyi()
        {
            this.Text = "更新 " + usr.Tudatezidingyi_vison;
            this.Controls.Add(new Label { Text = "正在下载：" + usr.Tudatezidingyiurl, Dock = DockStyle.Fill });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            usr.aaction_doupdate = "";
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(usr.Tudatezidingyiurl, usr.Tudatezidingyi);
                }
            }
            catch
            {
                usr.aaction_doupdate = "err";
            }
            this.Close();
        }
    }
}
