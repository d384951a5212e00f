/*
 * Runs the form's periodic work from timer2_Tick. Each tick checks payment and login, waits for
 * the embedded page to load, captures its HTML when the link is supported, and steps a batch of
 * links forward one at a time. time2p guards the tick against re-entry, and most exit paths reset
 * it before returning. Fucpiliang is a small state machine keyed by an action string. The tick
 * calls it with "判断批量", "批量初始", "故障等待" and "批量执行" in that order, and the calls share lianjieku,
 * I_jd, dopiliang_ing, cpiliang_ys and timejg. Fucdenglu gates the tick on login, and bbpd runs on
 * the first tick only.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace allanor
{
    public partial class T_browser : Form
    {
        /// <summary>
        /// Batch controller, dispatched by an action name; a pinliang of 0 makes every action
        /// return 0 at once. "判断批量" returns pinliang while the batch is still valid. The other
        /// actions return 1 when the caller should end its current tick, and 0 otherwise. All state
        /// lives in fields, so each tick resumes where the last one stopped: lianjieku is the link
        /// list, I_jd the current index, and dopiliang_ing is 1 while a loaded link is being worked
        /// on.
        /// </summary>
        private int Fucpiliang(string ac)
        {
            int re = 0;
            if (pinliang == 0) { return 0; }
            switch (ac)
            {
                // The batch stays active only while textBox2 holds at least 12 characters and I_jd
                // is still within lianjieku.
                // Otherwise the link box and panel3 are unlocked, and both batch flags are cleared
                // so later actions return 0.
                case "判断批量":
                    {
                        re = pinliang;
                        // When lianjieku is null the range test is skipped, so only the textBox2
                        // length decides.
                        if (textBox2.Text.Length >= 12 && (lianjieku == null || I_jd < lianjieku.Length))
                        {
                            re = pinliang;
                        }
                        else
                        {
                            textBox1.ReadOnly = false;
                            panel3.Enabled = true;
                            dopiliang_ing = 0;
                            pinliang = 0;
                            re = pinliang;
                            return 0;
                        }
                        break;
                    }
                // Runs only when no link is in progress. It walks forward from I_jd past unusable
                // entries: those under 12 characters, and those whose urlcheck result is rejected
                // by hd.get_itemid (null) or contains "{err}". Each skip advances I_jd, and
                // running off the end of the list unlocks the UI and returns 0.
                case "批量初始":
                    {
                        if (dopiliang_ing != 1)
                        {
                            // A null list ends the batch before anything is indexed.
                            if (lianjieku == null) { dopiliang_ing = 0; return 0; }
                            // zhuanru gets the entry at the current index before it is validated;
                            // the accepted entry is passed to it again once it is found.
                            zhuanru(lianjieku[I_jd]);
                            // The length test and the item-id test alternate four times each, so
                            // one call can step over up to eight rejected entries in a row. The
                            // final test below checks length only.
                            if (lianjieku[I_jd].Length < 12)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) { }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    dopiliang_ing = 0;
                                    return 0;
                                }
                            }
                            string url22 = urlcheck(lianjieku[I_jd]);
                            // The "1" prefix makes IndexOf > 0 also catch "{err}" at position 0.
                            // For "{err}x" the search runs on "1{err}x" and finds it at index 1.
                            if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) { }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    dopiliang_ing = 0;
                                    return 0;
                                }
                            }
                            if (lianjieku[I_jd].Length < 12)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) {; }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    return 0;
                                }
                            }
                            url22 = urlcheck(lianjieku[I_jd]);
                            if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) { }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    dopiliang_ing = 0;
                                    return 0;
                                }
                            }
                            if (lianjieku[I_jd].Length < 12)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) {; }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    dopiliang_ing = 0;
                                    return 0;
                                }
                            }
                            url22 = urlcheck(lianjieku[I_jd]);
                            if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) { }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    dopiliang_ing = 0;
                                    return 0;
                                }
                            }
                            if (lianjieku[I_jd].Length < 12)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) {; }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    dopiliang_ing = 0;
                                    return 0;
                                }
                            }
                            url22 = urlcheck(lianjieku[I_jd]);
                            if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                            {
                                I_jd++;
                                if (I_jd < lianjieku.Length) { }
                                else
                                {
                                    textBox1.ReadOnly = false;
                                    panel3.Enabled = true;
                                    dopiliang_ing = 0;
                                    return 0;
                                }
                            }
                            // An entry of at least 12 characters is accepted. dopiliang_ing
                            // becomes 1, so later ticks skip this case. The link is shown in
                            // textBox1, and cpiliang_ys is primed to 3 for the countdown in
                            // "批量执行".
                            if (lianjieku[I_jd].Length >= 12)
                            {
                                dopiliang_ing = 1;
                                textBox1.Text = lianjieku[I_jd];
                                zhuanru(lianjieku[I_jd]);
                                cpiliang_ys = 3;
                                return 1;
                            }
                            // If the entry reached after the skips is still too short, the index
                            // moves on, re stays 0, and the search resumes on the next tick.
                            I_jd++;
                            if (I_jd < lianjieku.Length) { }
                            else
                            {
                                textBox1.ReadOnly = false;
                                panel3.Enabled = true;
                                dopiliang_ing = 0;
                                return 0;
                            }
                        }
                        break;
                    }
                // While a batch link is in progress, returns 1 to hold the tick if ch_complete is
                // 0 or htmlsource contains the fixed "unusual traffic" message. Either way, "批量执行"
                // is not reached on that tick.
                case "故障等待":
                    {
                        if (dopiliang_ing == 1)
                        {
                            if (ch_complete == 0) { return 1; }
                            else
                            {
                                if (htmlsource.IndexOf("we have detected unusual traffic from your network.") >= 0) { return 1; }
                            }
                        }
                        break;
                    }
                // Paces the batch. Until timejg reaches B_auto_s seconds, each tick only adds
                // timer2.Interval and returns 1; with B_auto_s 5 and a 1000 ms interval that takes
                // five ticks. Then, with cpiliang_ys at 3, the bt2 step runs and cpiliang_ys drops
                // to 2. The next three ticks take it 2→1, 1→0 and 0→-1, each returning 1. Only
                // when it is below 0 does the index advance.
                case "批量执行":
                    {
                        if (dopiliang_ing == 1)
                        {
                            if (timejg >= usr.B_auto_s * 1000)
                            {
                                if (cpiliang_ys == 3)
                                {
                                    timer3.Start();
                                    // bt2("sef") runs between timer3.Start and timer3_stopcheck. A
                                    // "禁止下载" result returns 0 at once, with nothing logged and
                                    // cpiliang_ys still 3.
                                    string pp = bt2("sef");
                                    if (pp == "禁止下载") { return 0; }
                                    timer3_stopcheck();
                                    // Each completed item appends the link, the folder from
                                    // opencs("取路径") and a separator line to 批量下载.txt through
                                    // Fuc.Wtezdy.
                                    Fuc.Wtezdy("链接：" + lianjieku[I_jd] + Fuc.l + "下载目录:" + opencs("取路径") + Fuc.l + "_______________________________________________" + Fuc.l, "批量下载.txt", "");
                                    cpiliang_ys--;
                                    return 1;
                                }
                                else
                                {
                                    if (cpiliang_ys >= 0)
                                    {
                                        cpiliang_ys--;
                                        return 1;
                                    }
                                    // The interval counter and the countdown are reset before the
                                    // next entry is chosen, so the next entry waits a full
                                    // B_auto_s interval again.
                                    timejg = 0;
                                    cpiliang_ys = 3;
                                    // When the index is already past the end, clearing pinliang
                                    // switches the batch off. Later Fucpiliang calls then return 0
                                    // at their first check.
                                    if (I_jd >= lianjieku.Length) { pinliang = 0; textBox1.ReadOnly = false; panel3.Enabled = true; }
                                    else
                                    {
                                        if (lianjieku == null) { dopiliang_ing = 0; return 0; }
                                        // Advances to the next entry, then steps over unusable
                                        // entries with the same length and item-id tests that
                                        // "批量初始" uses.
                                        I_jd++;
                                        if (I_jd >= lianjieku.Length) { pinliang = 0; textBox1.ReadOnly = false; panel3.Enabled = true; return 0; }
                                        if (lianjieku[I_jd].Length < 12)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) {; }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        string url22 = urlcheck(lianjieku[I_jd]);
                                        if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) { }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        if (lianjieku[I_jd].Length < 12)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) {; }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        url22 = urlcheck(lianjieku[I_jd]);
                                        if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) { }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        if (lianjieku[I_jd].Length < 12)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) {; }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        url22 = urlcheck(lianjieku[I_jd]);
                                        if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) { }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        if (lianjieku[I_jd].Length < 12)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) {; }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        url22 = urlcheck(lianjieku[I_jd]);
                                        if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) { }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        // A URL containing this fixed host substring ends the
                                        // batch at once.
                                        if (url22.IndexOf("lansalor.com") >= 0)
                                        {
                                            textBox1.ReadOnly = false;
                                            panel3.Enabled = true;
                                            dopiliang_ing = 0;
                                            return 0;
                                        }
                                        if (lianjieku[I_jd].Length < 12)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) {; }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                        url22 = urlcheck(lianjieku[I_jd]);

                                        if (hd.get_itemid(url22) == null || ("1" + url22).IndexOf("{err}") > 0)
                                        {
                                            I_jd++;
                                            if (I_jd < lianjieku.Length) { }
                                            else
                                            {
                                                textBox1.ReadOnly = false;
                                                panel3.Enabled = true;
                                                dopiliang_ing = 0;
                                                return 0;
                                            }
                                        }
                                    }
                                    // Both a successful advance and a finished list reach this
                                    // point. zhuanru gets a fixed page address and dopiliang_ing
                                    // drops to 0. If the batch is still on, the next tick's "批量初始"
                                    // loads the entry now at I_jd.
                                    zhuanru("http://api.lansalor.com/fujia/js/1.htm");
                                    dopiliang_ing = 0;
                                }
                            }
                            else
                            {
                                // Below the interval, elapsed time grows by one timer period per
                                // tick, and returning 1 keeps the rest of the tick from running
                                // meanwhile.
                                timejg += timer2.Interval;
                                return 1;
                            }
                        }
                        break;
                    }
            }
            return re;
        }

        /// <summary>
        /// Login gate for the tick. It returns 0, letting the tick go on, when wx_token has 5 to
        /// 400 characters, when 18 login dialogs have been shown, or when username has at least 2
        /// characters. Otherwise it returns 1 and the tick ends. This happens first while the
        /// countdown yanshi_3iao is still positive, then after the modal Tlogin dialog has been
        /// shown.
        /// </summary>
        private int Fucdenglu(string pd22)
        {
            // These tests use non-short-circuit & and |, so both sides are always evaluated; the
            // ?? "" keeps a null token or name from throwing.
            if ((usr.wx_token ?? "").Length >= 5 & (usr.wx_token ?? "").Length <= 400) { return 0; }
            if ((logioncount >= 18) | (usr.username ?? "").Length >= 2) { return 0; }
            // timer2_Tick also decrements yanshi_3iao, so the two share one countdown. Once it
            // reaches 0, the dialog is shown on every call that gets this far.
            yanshi_3iao--;
            if (yanshi_3iao > 0) { time2p = 0; return 1; }
            if (usr.maindelu == 0) { usr.lnstatezhwx = 1; button24.Visible = true; }
            // ShowDialog blocks this handler until the dialog closes. timer2_Tick set time2p to 1
            // before calling here, so ticks raised while the dialog is open return at their guard.
            new Tlogin
            {
                ShowInTaskbar = false
            }.ShowDialog();
            // logioncount limits the dialog to 18 showings; from then on the gate passes.
            logioncount++;
            tx();
            time2p = 0;
            usr.main_want_hide = 1;
            if (usr.wx_vipid == "422") { button1.Visible = true; }
            // A dqfou of "1" turns button3 into a red, enabled renewal button.
            if (usr.dqfou == "1")
            {
                button3.Text = "充值续费";
                button3.BackColor = System.Drawing.Color.Red;
                button3.Enabled = true;
            }
            time2p = 0;
            return 1;
        }

        /// <summary>
        /// Greys button2 when called with "通用状态"; any other value does nothing. Many exits of
        /// timer2_Tick call it after earlier ticks have painted the button red.
        /// </summary>
        private void tyzt(string pd004)
        {
            if (pd004 == "通用状态")
            {
                button2.BackColor = Color.DarkGray;
            }
        }

        /// <summary>
        /// Checks for the .NET runtime version passed to GetDotNetVersion. If it is missing, the
        /// user chooses between two paths. No puts webBrowser1 into panel_brow_fj and clears
        /// usr.chr_can and usr.chr_ie, so later code takes the webBrowser1 branches instead of the
        /// script_fh ones. Yes opens a download page with Process.Start, with a message box if that
        /// fails. An exception from the check itself leads to the same download attempt.
        /// </summary>
        private void bbpd(string aa)
        {
            try
            {
                if (GetDotNetVersion("4.5.2") == false)
                {
                    if (MessageBox.Show("当前缺少运行环境，需要安装.net4.5.2或以上版本，是否下载就去下载！\r\n\r\n1.可去软件管家搜索点请安装.net4.6或.net4.7或更高版本;\r\n\r\n2.安装完成后即可正常运行软件", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        // The panel is emptied first, so webBrowser1, docked to fill, becomes its
                        // only child.
                        panel_brow_fj.Controls.Clear();
                        webBrowser1.Dock = DockStyle.Fill;
                        panel_brow_fj.Controls.Add(this.webBrowser1);
                        usr.chr_can = 0;
                        usr.chr_ie = 0;
                    }
                    else
                    {
                        try
                        {
                            System.Diagnostics.Process.Start("https://pc.qq.com/detail/6/detail_23446.html");
                        }
                        catch
                        {
                            MessageBox.Show("请安装.net4.5.2或以上版本");
                        }
                    }
                }
            }
            catch
            {
                try
                {
                    System.Diagnostics.Process.Start("https://pc.qq.com/detail/6/detail_23446.html");
                }
                catch
                {
                    MessageBox.Show("请安装.net4.5.2或以上版本");
                }
            }
        }

        /// <summary>
        /// Main loop, run on each timer2 tick. The stages run in a fixed order: payment and login,
        /// batch start, remote and delay checks, membership state, loading wait, page capture, then
        /// batch pacing. Each stage can end the tick early, and later stages run only once the
        /// earlier ones pass.
        /// </summary>
        private void timer2_Tick(object sender, System.EventArgs e)
        {
            // netpd makes this block run once. timer2 is stopped so no tick fires while bbpd's
            // message box is open. It is restarted afterwards, even if bbpd throws.
            if (netpd == 0)
            {
                netpd = 1;
                timer2.Stop();
                try
                {
                    bbpd("net版本判断");
                }
                catch
                {
                }
                timer2.Start();
            }
            string restr = "";
            // time2p is the re-entry guard. It is set to 1 here and put back to 0 on the exit
            // paths, so a tick that arrives while an earlier one is still inside a modal dialog
            // returns immediately.
            if (time2p == 1) { return; }
            time2p = 1;
            // Payment state 402 is handled once. It is moved to 403 so this block does not repeat,
            // the membership becomes active, and button3 goes back to its normal look.
            if (usr.wx_pay_state == 402)
            {
                usr.wx_pay_state = 0;
                usr.djs = "Vipstart";
                usr.nowstate = "ok";
                usr.wx_pay_state = 403;
                mainyemian();
                button3.Text = "查看目录";
                button3.BackColor = Control.DefaultBackColor;
                button3.Enabled = true;
                usr.dqfou = "0";
                usr.username = usr.nickname;
                time2p = 0; return;
            }
            if (Fucdenglu("登录验证") == 1) { time2p = 0; return; }
            // Shows seconds left against the full interval, using integer division. With B_auto_s
            // 10 and timejg 3000, this gives "7/10".
            restr = (usr.B_auto_s - (timejg / 1000)).ToString() + "/" + usr.B_auto_s.ToString();
            if (Fucpiliang("判断批量") > 0)
            {
                if (lianjieku != null)
                {
                    label2.Text = "进度:第" + I_jd.ToString() + "条/共" + lianjieku.Length.ToString() + "条" + Fuc.l + "间隔倒计时：" + (usr.B_auto_s - (timejg / 1000)).ToString() + "秒";
                    // The counter is shown as 10000 + timecount, so it stays five digits until
                    // timecount passes 89999. I_jd is shown as is, so the first entry reads as
                    // 第0条.
                    label3.Text = "批量进度：下载" + I_jd.ToString() + "/" + lianjieku.Length.ToString() + "个产品；执行下程序;将在（" + restr + "）秒后执行下载程序，请稍后;当前下载链接" + lianjieku[I_jd]
                        + "；执行状态：" + labswhow + "(" + (10000 + timecount).ToString() + ")";
                    timecount++;
                }

            }
            else
            {
                // Outside batch mode, label3 shows only the status text and the counter.
                label3.Text = labswhow + "(" + (10000 + timecount).ToString() + ")";
                timecount++;
            }
            // Ends the tick once "批量初始" has placed a new batch link in textBox1 and passed it to
            // zhuanru.
            if (Fucpiliang("批量初始") == 1) { time2p = 0; return; }
            // When login3 reports a positive value, the tick goes on only if yc_url is longer than
            // 9 characters, and yclw counts those passes.
            if (login3() > 0)
            {
                if (usr.yc_url.Length > 9) { yclw += 1; }
                else
                {
                    time2p = 0; return;
                }
            }

            // Because IndexOf must be above 0, a match at position 0 is not counted. When the
            // cached HTML holds this fixed host, qzLoadEnd runs and the cache becomes "E1", which
            // no longer matches.
            if ((zruccHtml + "UU").IndexOf("www.bellenex.com") > 0)
            {
                qzLoadEnd("");
                zruccHtml = "E1";
            }
            usr.tzdhtml_yc = 1;
            // This is the second use of the yanshi_3iao countdown. While it is positive, the
            // status shows the remaining count minus one, plus 网页执行中 or 遍历中 depending on
            // Fuc.FUC_yanshi_ing.
            yanshi_3iao--;
            if (yanshi_3iao > 0) { time2p = 0; labswhow = "1.1延时中,倒计时" + (yanshi_3iao - 1).ToString() + "s;" + Fuc.FUC_yanshi_ing().ToString().Replace("True", "网页执行中").Replace("False", "遍历中"); return; }
            labswhow = "1.1pass";
            // M_huzhu01 runs in two steps around Fuc.FUC_yanshi_do, and a result of 1 from either
            // step ends the tick. From FUC_yanshi_do onward, each return in this method calls
            // Fuc.FUC_yanshi_cancel first.
            int ke_M_huzhu01 = M_huzhu01("互助第1步");
            if (ke_M_huzhu01 == 1) { labswhow = "1.005互助错误"; time2p = 0; return; }
            // An active Fuc delay ends the tick before FUC_yanshi_do is called again.
            if (Fuc.FUC_yanshi_ing()) { time2p = 0; return; }
            Fuc.FUC_yanshi_do();
            ke_M_huzhu01 = M_huzhu01("互助第2步");
            if (ke_M_huzhu01 == 1) { labswhow = "1.006互助错误"; time2p = 0; Fuc.FUC_yanshi_cancel(); return; }
            // A link under 5 characters cannot be processed, so the tick stops here.
            if (textBox1.Text.Length < 5) { labswhow = "1.007链接地址不能为空"; time2p = 0; Fuc.FUC_yanshi_cancel(); return; }
            labswhow = "1.008...";
            ns = "2.情况cance2002";
            show_img_url("显示源码内图片或链接倒计时");
            // Without a remote token, and with lnstatezhwx not 1, timer2 is stopped in two cases.
            // The first is when canclose and softtype are both 0. The second is when the form is
            // visible, which also sets nowstate to 1 so later ticks return at the first check.
            // Only a hidden form goes on to nowstate 0 and Form_set.
            if (usr.yc_token.Length < 5)
            {
                if (nowstate == 1) { time2p = 0; Fuc.FUC_yanshi_cancel(); labswhow = "1.2延缓加载，终止时间轴"; tyzt("通用状态"); return; }
                if (usr.lnstatezhwx != 1)
                {
                    // Once nonzero, canclose rises by one on each tick that reaches here. At 3,
                    // the check below clears TopMost.
                    if (usr.canclose != 0) { usr.canclose = usr.canclose + 1; }
                    try
                    {
                        if (usr.canclose == 0 & usr.softtype == 0)
                        {
                            labswhow = "1.2链接地址timer2.Stop()"; Fuc.FUC_yanshi_cancel(); timer2.Stop(); this.Text = labswhow; time2p = 0; return;
                        }
                    }
                    catch
                    {

                    }
                    if (this.Visible)
                    {
                        nowstate = 1;
                        labswhow = "1.2延缓加载，timer2.Stop()";
                        timer2.Stop();
                        this.Text = labswhow;
                        time2p = 0; Fuc.FUC_yanshi_cancel(); return;
                    }
                    nowstate = 0;
                    // Form_set is skipped when the title already contains "反抓取" after its first
                    // character.
                    if (this.Text.IndexOf("反抓取") <= 0)
                    {
                        Form_set();
                    }
                }
            }
            if (usr.canclose == 3)
            {
                TopMost = false;
            }
            if (textBox1.Text.IndexOf("vip.com") > 0)
            {
                vip_bug();
            }
            // usr.djs selects the membership state. "no" and "end" lock textBox1 and comboBox1 and
            // mark a test session, and "no" also offers button2 for login. Any other value
            // restores the nickname and unlocks both controls.
            if (usr.djs == "no")
            {
                // The "33" prefix keeps a match from landing at index 0, so IndexOf <= 0 means the
                // suffix is absent and "会员已到期！" is appended only once.
                if (("33" + this.Text).IndexOf("会员已到期！") <= 0)
                {
                    this.Text = this.Text + "会员已到期！";
                }
                usr.nowstate = "test";
                if (usr.maindelu == 0) { usr.username = "tldtest"; }
                textBox1.Enabled = false;
                comboBox1.Enabled = false;
                button2.Enabled = true;
                button2.Text = "登录账号";
            }
            else if (usr.djs == "end")
            {
                textBox1.Enabled = false;
                comboBox1.Enabled = false;
                if (("33" + this.Text).IndexOf("会员已到期！") <= 0)
                {
                    this.Text = this.Text + "会员已到期！";
                }
                usr.nowstate = "test";
                if (usr.maindelu == 0) { usr.username = "tldtest"; }
            }
            else
            {
                usr.username = usr.nickname;
                // A nickname equal to the test value "tldtest" gets "1" appended, so it differs
                // from the test session name.
                if (usr.username == "tldtest") { usr.username = usr.username + "1"; }
                usr.nowstate = "ok";
                textBox1.Enabled = true;
                comboBox1.Enabled = true;
            }
            // time2tj counts only when the running total lands exactly on a multiple of 1000 ms.
            // With a 500 ms interval that is every second tick. With 300 ms it is first at 3000
            // ms, so once every ten ticks.
            time2jiajia += timer2.Interval;
            if (time2jiajia % 1000 == 0)
            {
                time2tj++;
            }
            // Waits for the page while zairu or ch_complete is 0 and errcount is under 28.
            // errcount grows on the chr_ie path and the remote path; once it reaches 28, this
            // branch is skipped and capture proceeds.
            if ((zairu == 0 | ch_complete == 0) & errcount < 28)
            {
                {
                    button2.Text = "加载等待";
                    labswhow = "2.网页未完成加载";
                    if (errcount > 6)
                    {
                        button2.Enabled = true;
                        button2.BackColor = Color.Red;
                    }
                    labswhow = "2.网页未完成加载" + time2tj.ToString();
                    // With chr_ie set, more than 14 counted waits force ch_complete and zairu to
                    // 1, so the next tick treats the page as loaded.
                    if (usr.chr_ie == 1 & ch_complete == 0 & errcount <= 800)
                    {
                        if (errcount > 14)
                        {
                            ch_complete = 1;
                            zairu = 1;
                            labswhow = "2.网页正在尝试忽略加载未完成" + time2tj.ToString();
                        }
                        Fuc.FUC_yanshi_cancel();
                        ns = "3.情况cance3003（ect" + errcount.ToString() + ")";
                        errcount++;
                        time2p = 0;
                        return;
                    }
                    // zairu alone is enough: forcing ch_complete lets the next tick leave this
                    // branch.
                    if (zairu == 1)
                    {
                        ch_complete = 1;
                    }
                    else
                    {
                        ns = "3.情况cance3003u（ect" + (28 - errcount).ToString() + ")";
                        labswhow = "2.网页正在尝试忽略加载未完成" + (28 - errcount).ToString() + "ing";
                    }
                    // With a remote token and URL set, each tick here counts a remote failure in
                    // errcount and ends the tick. Without them the tick ends without counting, so
                    // the wait lasts until zairu changes.
                    if (usr.yc_token.Length > 5 & usr.yc_url.Length > 2)
                    {
                        labswhow = "3.远程互联故障";
                        errcount++;
                        if (errcount <= 800)
                        {
                            Fuc.FUC_yanshi_cancel();
                            ns = "3.情况cance3005-1";
                            time2p = 0;
                            tyzt("通用状态");
                            return;
                        }
                        else { ch_complete = 1; errcount = 0; }
                    }
                    else
                    {
                        labswhow = "2.网页正在尝试忽略加载未完成" + (28 - errcount).ToString() + "ing";
                        ns = "3.情况cance3005-2（ect" + errcount.ToString() + ")";
                        Fuc.FUC_yanshi_cancel();
                        time2p = 0;
                        tyzt("通用状态");
                        return;
                    }
                }
            }
            else
            {
                // urljindu is a running log for the current link. It restarts with "链接载入进度" plus
                // the link when the link changes or after it passes 2000 characters. Later steps
                // append "载入完成" or "载入可能完成".
                if (urljindu.IndexOf(textBox1.Text) < 0)
                {
                    urljindu = ("链接载入进度" + textBox1.Text);
                }
                if (urljindu.Length > 2000)
                {
                    urljindu = ("链接载入进度" + textBox1.Text);
                }
                int zj = 0;
                int sf1 = Regex.Split(urljindu, "载入完成", RegexOptions.IgnoreCase).Length;
                int sf2 = Regex.Split(urljindu, "载入可能完成", RegexOptions.IgnoreCase).Length;
                // zj 1 skips the link count below, and it can be set only when yc_token is under 5
                // characters.
                if ((sf1 > 0 || (sf2 % 3 == 0)))
                {
                    if (usr.yc_token.Length < 5)
                    {
                        zj = 1;
                    }
                }
                if (sf1 > 0)
                {
                    button2.Text = "获取素材";
                }
                if (zj == 0)
                {
                    button2.Text = "获取素材";
                    // In batch mode, the button reads "自动获取" instead of "获取素材".
                    if (Fucpiliang("判断批量") == 1)
                    {
                        button2.Text = "自动获取";
                    }
                    string Snum = "0";
                    ns = "3.情况cance3003-5正常网页";
                    labswhow = "3.恢复正常网页加载ing";
                    if (usr.chr_ie == 1)
                    {
                        // Link counting runs only on pages over 5000 characters. Protocol-relative
                        // hrefs get https added and "&amp;" is decoded before case_webtype counts
                        // the links.
                        string lStr = script_fh("document.body.innerHTML");
                        // Below 5000 characters, Snum stays "0" and button16 reports zero links.
                        if (lStr.Length > 5000)
                        {
                            string lStq = lStr; lStq = lStq.Replace("href=\"//", "href=\"https://");
                            lStq = lStq.Replace("href='//", "href=\"https://"); lStq = lStq.Replace("&amp;", "&");
                            Snum = case_webtype(lStq, "check");
                        }
                    }
                    else
                    {
                        if (webBrowser1.Document.ToString().Length > 5000)
                        {
                            string lStr = webBrowser1.Document.Body.InnerHtml.ToString();
                            lStr = lStr.Replace("href=\"//", "href=\"https://");
                            lStr = lStr.Replace("href='//", "href=\"https://");
                            lStr = lStr.Replace("&amp;", "&");
                            Snum = case_webtype(lStr, "check");
                        }
                    }
                    if (Snum != "0")
                    {
                        button16.Text = "链接提取：当前可提取" + Snum.ToString() + "个链接";
                    }
                    else
                    {
                        button16.Text = "链接提取：当前可提取0个链接";
                    }


                    button2.Enabled = true;
                    // Appending "载入完成" records in the log that this link's page was counted.
                    urljindu = urljindu + "载入完成";

                    button2.BackColor = Color.Red;
                    labswhow = "3.网站加载已完成，网站停留时间" + time2tj.ToString();
                    button2.BackColor = Color.Red;
                }
                try
                {
                    if (usr.chr_ie == 1)
                    {
                        // In the chr_ie path, a positive result from Funjiazai("滚动条执行", 0) ends
                        // the tick before any capture.
                        if (Funjiazai("滚动条执行", 0) > 0)
                        {
                            time2p = 0;
                            labswhow = "1.2延缓加载，滚动条";
                            Fuc.FUC_yanshi_cancel();
                            tyzt("通用状态");
                            return;
                        }
                        // When the browser address differs from nrlink, textBox1 and nrlink follow
                        // it, and zruccHtml is cleared so the next capture counts as new content.
                        if (chr_url != nrlink & chr_url.Length > 5)
                        {
                            // A navigation to this fixed host ends the tick and marks the log as
                            // loaded, without updating textBox1.
                            if (("R" + chr_url).IndexOf("www.lansalor") > 0)
                            {
                                time2p = 0;
                                labswhow = "1.3返回";
                                Fuc.FUC_yanshi_cancel();
                                tyzt("通用状态");
                                urljindu = urljindu + "载入完成";
                                return;
                            }
                            textBox1.Text = chr_url;
                            zruccHtml = "";
                            nrlink = chr_url;
                        }
                    }
                    else
                    {
                        if (webBrowser1.Url.ToString() != nrlink)
                        {
                            // Addresses under this fixed path are tracked in nrlink but not copied
                            // into textBox1.
                            if (("R" + webBrowser1.Url.ToString()).IndexOf("http://www.lansalor.com/phone") <= 0)
                            {
                                textBox1.Text = webBrowser1.Url.ToString();
                            }
                            zruccHtml = "";
                            nrlink = webBrowser1.Url.ToString();
                        }
                    }
                    // The current address is classified with urlcheck and hd.get_itemid, the same
                    // test used for batch entries. An unsupported page disables button2. When
                    // button7_v_index1 is 0, timer2 is also stopped, unless a Fuc delay is active
                    // with a remote token and URL, in which case only the tick ends.
                    if (nrlink != "")
                    {
                        string cmsUrl = urlcheck(nrlink);
                        if (hd.get_itemid(cmsUrl) == null || ("1" + cmsUrl).IndexOf("{err}") > 0)
                        {
                            label2.Text = "状态：载入页面不支持抓取；";
                            if (hd.get_itemid(textBox1.Text) != null)
                            {
                                // tz2 is raised to 10 when textBox1 still yields an item id even
                                // though the loaded page does not.
                                if (tz2 <= 3) { tz2 = 10; }
                            }
                            zruccHtml = "";
                            button2.Enabled = false;
                            button2.Text = "";
                            button2.Text = "不支持链接";
                            button2.BackColor = Color.DarkGray;
                            if (button7_v_index1 == 0)
                            {
                                if (Fuc.FUC_yanshi_ing() & usr.yc_token.Length > 5 & usr.yc_url.Length > 5) { Fuc.FUC_yanshi_cancel(); time2p = 0; tyzt("通用状态"); return; }
                                timer2.Stop();
                                ns = "3.情况cance3004";
                                Fuc.FUC_yanshi_cancel();
                                time2p = 0;
                                tyzt("通用状态");
                                return;
                            }
                        }
                        else
                        {
                            label2.Text = "下载进度:";
                            // htmlBody is the raw page source. In the chr_ie path it is
                            // htmlsource; otherwise it is the WebBrowser DocumentStream, decoded
                            // with the document's own encoding. zbody and ztitles hold the
                            // rendered body and title. They build the fallback wrapper "<html>
                            // <title>…</title><body>…</body></html>" used whenever the raw source
                            // is 3 characters or shorter.
                            string htmlBody = "";
                            try
                            {
                                if (usr.chr_ie == 1)
                                {
                                    htmlBody = htmlsource;
                                }
                                else
                                {
                                    global::System.Text.Encoding encoding = global::System.Text.Encoding.GetEncoding(webBrowser1.Document.Encoding);
                                    htmlBody = new StreamReader(webBrowser1.DocumentStream, encoding).ReadToEnd();
                                }
                                string zbody = "";
                                string ztitles = "";
                                if (usr.chr_ie == 1)
                                {
                                    zbody = script_fh("document.body.innerHTML");
                                    ztitles = script_fh("document.title");
                                }
                                else
                                {
                                    zbody = webBrowser1.Document.Body.InnerHtml;
                                    ztitles = webBrowser1.DocumentTitle;
                                }
                                string chkurl = textBox1.Text;
                                // For links matching these host substrings, the raw source is kept
                                // up to the first </title> and the live body is appended. Because
                                // "</title>" is added before splitting, ds[0] is the whole source
                                // when there is no </title> tag.
                                if (chkurl.IndexOf("yhd") > 0 | chkurl.IndexOf("baoshuiguoji") > 0 | chkurl.IndexOf("pinduoduo") > 0 | chkurl.IndexOf("yangkeduo") > 0)
                                {
                                    string[] ds = Regex.Split(htmlBody + "</title>", "</title>", RegexOptions.IgnoreCase);
                                    string tbdy = "";
                                    if (usr.chr_ie == 1)
                                    {
                                        tbdy = script_fh("document.body.innerHTML");
                                    }
                                    else
                                    {
                                        tbdy = webBrowser1.Document.Body.InnerHtml;
                                    }
                                    string txtf = ds[0] + "</title><body>" + tbdy + "</body></html>";
                                    htmlBody = txtf;
                                }
                                else if (textBox1.Text.IndexOf("1688.com/offer/") > 0)
                                {
                                    if (htmlBody.Length > 3)
                                    {
                                        richTextBox1Text = htmlBody;
                                    }
                                    else
                                    {
                                        richTextBox1Text = "<html> <title>" + ztitles + "</title><body>" + zbody + "</body></html>";
                                    }
                                }
                                else if (textBox1.Text.IndexOf("item.jd.") > 0)
                                {
                                    // For this host, a rendered body over 100 characters replaces
                                    // the raw source before the usual fallback test.
                                    if (zbody.Length > 100)
                                    {
                                        htmlBody = "<html> <title>" + ztitles + "</title><body>" + zbody + "</body></html>";
                                    }
                                    if (htmlBody.Length > 3)
                                    {
                                        richTextBox1Text = htmlBody;
                                    }
                                    else
                                    {
                                        richTextBox1Text = "<html> <title>" + ztitles + "</title><body>" + zbody + "</body></html>";
                                    }
                                }
                                else if (textBox1.Text.IndexOf("8.1688.com") > 0)
                                {
                                    richTextBox1Text = "<html> <title>" + ztitles + "</title><body>" + zbody + "</body></html>";
                                }
                                else if (textBox1.Text.IndexOf("detail.ju.taobao.com") > 0)
                                {
                                    if (htmlBody.Length > 3)
                                    {
                                        richTextBox1Text = htmlBody;
                                    }
                                    else
                                    {
                                        richTextBox1Text = "<html> <title>" + ztitles + "</title><body>" + zbody + "</body></html>";
                                    }
                                }
                                else if (htmlBody.Length < 5)
                                {
                                    string DocumentText1 = "";
                                    if (usr.chr_ie == 1)
                                    {
                                        DocumentText1 = htmlsource;
                                    }
                                    else
                                    {
                                        DocumentText1 = webBrowser1.DocumentText;
                                    }
                                    if (richTextBox1Text == DocumentText1) { }
                                    else
                                    {
                                        if (DocumentText1.Length > 3)
                                        {
                                            richTextBox1Text = DocumentText1;
                                        }
                                        else
                                        {
                                            richTextBox1Text = "<html> <title>" + ztitles + "</title><body>" + zbody + "</body></html>";
                                        }
                                    }
                                    htmlBody = DocumentText1;
                                }
                                else if (htmlBody.Length > 3)
                                {
                                    richTextBox1Text = htmlBody;
                                }
                                else
                                {
                                    richTextBox1Text = "<html> <title>" + ztitles + "</title><body>" + zbody + "</body></html>";
                                }
                            }
                            catch
                            {
                            }
                            // zruccHtml caches the last captured source. A new source is cached
                            // unless it contains the fixed host marker; in that case the log is
                            // marked, qzLoadEnd runs and the tick ends. An unchanged source
                            // enables button2 in red, and enables button3 only if the folder from
                            // page_path() exists.
                            if (zruccHtml != htmlBody & htmlBody != "")
                            {
                                if (htmlBody.IndexOf("www.lansalor.com") >= 0)
                                {
                                    urljindu = urljindu + "载入可能完成";
                                    labswhow = "3.01内容为加载完成";
                                    Fuc.FUC_yanshi_cancel();
                                    qzLoadEnd("");
                                    time2p = 0;
                                    htmlBody = "E2"; return;
                                }
                                zruccHtml = htmlBody;
                            }
                            else
                            {
                                if (zruccHtml.IndexOf("www.lansalor.com") >= 0)
                                {
                                    urljindu = urljindu + "载入可能完成";
                                    labswhow = "3.01内容为加载完成";
                                    Fuc.FUC_yanshi_cancel();
                                    labswhow = "3.02内容为加载完成";
                                    time2p = 0;
                                    zruccHtml = "E3"; return;
                                }
                                else if (htmlBody.IndexOf("www.lansalor.com") >= 0)
                                {
                                    urljindu = urljindu + "载入可能完成";
                                    labswhow = "3.03内容为加载完成";
                                    Fuc.FUC_yanshi_cancel();
                                    htmlBody = "E4"; time2p = 0; return;
                                }
                                button2.Enabled = true;
                                button2.BackColor = Color.Red;
                                if (!Directory.Exists(page_path()))
                                {
                                    button3.Enabled = false;
                                }
                                else
                                {
                                    button3.Enabled = true;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            // Failures inside the capture block are swallowed, so execution reaches here either
            // way and the log gains "载入可能完成".
            urljindu = urljindu + "载入可能完成";
            // Batch steps run last, after capture. "故障等待" holds while the page is incomplete or
            // blocked, and "批量执行" paces and advances the list; a 1 from either ends the tick.
            if (Fucpiliang("故障等待") == 1)
            {
                time2p = 0;
                Fuc.FUC_yanshi_cancel(); return;
            }
            if (Fucpiliang("批量执行") == 1)
            {
                time2p = 0;
                Fuc.FUC_yanshi_cancel();
                return;
            }
            // M_huzhu02 gets the same chance to end the tick before the final cleanup.
            if (M_huzhu02("互助步骤2") == 1)
            {
                time2p = 0;
                Fuc.FUC_yanshi_cancel();
                return;
            }
            Fuc.FUC_yanshi_cancel();
            labswhow = "5.03全部加载完成";
            labswhow = "5.03全部加载完成";
            // timer3_stopcheck runs when textBox3_MYText contains "http" after its first
            // character; the appended "/" does not change that test.
            string text = (textBox3_MYText + "/");
            bool hasHttp = text.IndexOf("http") > 0;
            if (hasHttp)
            {
                timer3_stopcheck();
            }
            Fuc.FUC_yanshi_cancel();
            // All stages have finished, so the guard is released for the next tick.
            time2p = 0;
            if (usr.nowstate == "ok" & ke_M_huzhu01 != 1 & Fucpiliang("判断批量") < 0)
            {
                timer2.Stop();
            }
        }
    }
}
