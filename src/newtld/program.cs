/*
 * Starts the application after two named-mutex instance checks, then looks for its required files.
 * If any are missing, it passes their names to an `Newrupdate` form and afterwards launches
 * mellelio_wx.exe if that file now exists. If none are missing, it runs `MMFormStart`, falling
 * back to launching mellelio_wx.exe if that throws.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using elvinex;

namespace newtld
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Boolean isRuns = false;
            // The mutex is named after the process name; when another process already holds it,
            // `isRuns` is false and the program exits with code 1.
            Mutex mutexSoft = new Mutex(true, Process.GetCurrentProcess().ProcessName, out isRuns);
            if (!isRuns)
            {
                MessageBox.Show("程序未结束，不能再次打开！");
                System.Environment.Exit(1);
            }
            //查看是否已经运行
            Boolean softRun;
            // This second check, keyed on the product name, only warns and lets startup continue.
            Mutex mutexRun = new Mutex(true, Application.ProductName, out softRun);
            if (!softRun)//如果检测到程序已经运行
            {
                MessageBox.Show("该程序已经启动", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            string ss = Application.StartupPath;
            string dellist = "";
            string liststring = "cef.pak,cef_100_percent.pak,cef_200_percent.pak,cef_extensions.pak,CefSharp.BrowserSubprocess.Core.dll,CefSharp.BrowserSubprocess.exe";
            liststring = liststring + ",CefSharp.Core.dll,CefSharp.Core.Runtime.dll,CefSharp.dll,CefSharp.WinForms.dll,chrome_elf.dll,d3dcompiler_47.dll,devtools_resources.pak,icudtl.dat";
            // Each name in this list must exist either in the startup folder or in its locales
            // subfolder.
            liststring = liststring + ",libcef.dll,libEGL.dll,libGLESv2.dll,Newtonsoft.Json.dll,mellelio.dll,v8_context_snapshot.bin,zxing.presentation.dll,en-US.pak";
            string exefilename = Path.GetFileName(Application.ExecutablePath);
            // The running executable is never reported missing, because mellelio.exe is appended
            // only when it is not the current file.
            if (exefilename.ToLower() != "mellelio.exe")
            {
                liststring = liststring + ",mellelio.exe";
            }
            string[] dellists = liststring.Split(',');
            int c = 0;
            if (!Directory.Exists(Application.StartupPath + "\\locales"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\locales");
            }
            foreach (string li in dellists)
            {
                // Entries of two characters or fewer are ignored; each missing name increments `c`
                // and is comma-joined into `dellist`.
                if (!File.Exists(Application.StartupPath + "\\" + li.ToString()) && !File.Exists(Application.StartupPath + "\\locales\\" + li.ToString()) && li.Length > 2)
                {
                    c += 1;
                    if (dellist.Length < 2)
                    {
                        dellist = li.ToString();
                    }
                    else
                    {
                        dellist = dellist + "," + li.ToString();
                    }
                }
            }
            if (!System.IO.File.Exists(Application.StartupPath + "\\mellelio_wx.exe") && exefilename.ToLower() != "mellelio_wx.exe")
            {
                //文件不存在进行升级
                c += 1;
                // A length under 5 means `dellist` is still empty, so no leading comma is added:
                // "" becomes "mellelio_wx.exe".
                if (dellist.Length < 5)
                {
                    dellist = dellist + "mellelio_wx.exe";
                }
                else
                {
                    dellist = dellist + ",mellelio_wx.exe";
                }
            }
            if (c > 0)
            {
                Newrupdate childForm = new Newrupdate();
                childForm.listdata = dellist;
                // `Application.Run` blocks until the update form closes, so the checks below run
                // after it.
                Application.Run(childForm);
            }
            if(c==0)
            {
                try
                {
                    MMFormStart frm = new MMFormStart();
                    frm.Hide001();
                    Application.Run(frm);
                }
                catch
                {
                    System.Diagnostics.Process.Start(Application.StartupPath + "\\mellelio_wx.exe");
                }
            }
            else if (File.Exists(Application.StartupPath + "\\mellelio_wx.exe"))
            {
                try
                {
                    System.Diagnostics.Process.Start(Application.StartupPath + "\\mellelio_wx.exe");
                }
                catch
                {
                }
            }
            // Keeps both mutexes reachable until `Main` ends, so garbage collection cannot release
            // them early.
            GC.KeepAlive(mutexSoft);
            GC.KeepAlive(mutexRun);
            
        }
    }
}
