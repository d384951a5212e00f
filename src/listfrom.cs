/*
 * Takes a page address, gets the page's markup from A0daohang.GetHttp123, rewrites it so that each
 * absolute URL is preceded by a "{s}" split marker and a category tag, and sorts the URLs into the
 * newline-separated http_* lists. button4_Click (textBox1) and button1_Click (textboxall) both
 * check the address with urlcheck, normalize and tag the markup, call quanshi to fill the lists
 * and call checkBod to show http_hrf_buy in richTextBox2. quanshi does all of its substring
 * cutting with tiqu, and it classifies URLs with jpgorno and with A0daohang.get_itemid and
 * subject_url. button3 passes the shown list to loadhtml.copy_listform and closes the form.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace allanor
{
    public partial class listfrom : Form
    {
        public listfrom()
        {
            InitializeComponent();
        }
        public string url_gw = "";
        public string url_all = "";
        public string url_img = "";
        public string url_css = "";
        public string url_js = "";
        /// <summary>
        /// URL lists that quanshi clears and rebuilds on every run, one URL per line: http_css,
        /// http_js and http_img hold stylesheet, script and resource URLs, http_all holds every URL
        /// that jpgorno accepts, http_hrf_buy holds those with a usable get_itemid result, and
        /// http_subject holds the rest that subject_url accepts.
        /// </summary>
        string http_js = "";
        string http_hrf_buy = "";
        string http_all = "";
        string http_subject = "";
        string http_css = "";
        string http_img = "";
        public class myadd
        {
            public static string messageadd;
        }
        /// <summary>
        /// Runs the same check, tag and classify steps as button4_Click, but reads textboxall,
        /// reports errors in lableerr rather than in a message box, and first calls geturl, which
        /// sets lableerr itself.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            geturl(this.textboxall.Text);

            this.cjjd.ForeColor = System.Drawing.Color.Gray;
            this.cjjd.Text = "采集进度:采集中-----";
            this.button1.Text = "...";
            string urla = textboxall.Text;

            urla = urla.ToLower();

            if (urla.StartsWith("www.", StringComparison.Ordinal))
            {
                urla = "http://" + textboxall.Text;
                textboxall.Text = urla;
            }

            string httpstr = "";

            // The 15-character minimum also means the Substring(0, 7) below cannot throw;
            // "https:/" is the seven-character start of an https address.
            if ((urla ?? "").Length < 15)
            {
                this.cjjd.ForeColor = System.Drawing.Color.Gray;
                this.cjjd.Text = "采集进度:__%";
                lableerr.Text = "err,您输入的链接不符合规范";
                this.button1.Text = "整店采集";
                return;
            }


            if (urla.Substring(0, 7) != "http://" && urla.Substring(0, 7) != "https:/")
            {
                this.cjjd.ForeColor = System.Drawing.Color.Gray;
                this.cjjd.Text = "采集进度:__%";
                this.button1.Text = "整店采集";
                lableerr.Text = "err,您输入的链接不符合规范";
                return;
            }

            // urlcheck appends "{err}" when the cleaned address is shorter than 15 characters; the
            // leading "1" keeps a match off index 0, so a result above 0 means the marker was
            // found.
            if (("1" + urlcheck(urla)).IndexOf("{err}") > 0)
            {
                this.cjjd.ForeColor = System.Drawing.Color.Gray;
                this.cjjd.Text = "采集进度:__%";
                this.button1.Text = "整店采集";
                lableerr.Text = "err,您输入的链接不符合规范[err]";
                return;
            }
            httpstr = new A0daohang().GetHttp123(urla);

            // A result of exactly "{err}" is treated as failure before any parsing starts.
            if (httpstr == "{err}")
            {
                lableerr.Text = "err,您输入的链接不符合规范";
                return;
            }
            // Lower-casing lets the fixed tag patterns below match whatever case the page uses; as
            // a result, every extracted URL also comes out in lower case.
            httpstr = httpstr.ToLower();
            // Removing these attributes and then folding the doubled spaces they leave turns <link
            // rel="stylesheet" href=" into <link href=", the exact form the rewrite patterns look
            // for.
            httpstr = httpstr.Replace("charset=\"utf-8\"", "");
            httpstr = httpstr.Replace("type=\"text/javascript\"", "");
            httpstr = httpstr.Replace("type=\"text/html\"", "");
            httpstr = httpstr.Replace("rel=\"stylesheet\"", "");
            // One pass over two spaces turns a run of six into three, the next pass leaves two and
            // the next leaves one; the repeated passes bring longer runs down to a single space.
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            // Runs of blank lines are folded the same way, down to single line breaks.
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            string cjxx = textboxall.Text;
            cjxx = cjxx.Replace("://", "{gg}");

            string http_tmb = tiqu(cjxx, "", "{gg}");
            cjxx = tiqu(cjxx, "", "&{tld}?{tld}#{tld}&{tld}/");
            cjxx = tiqu(cjxx, "", "&{tld}?{tld}#{tld}/{tld}/{tld}/{tld}/{tld}/{tld}/{tld}/{tld}/");
            cjxx = cjxx.Replace("{gg}", "://");
            // Protocol-relative links must be rewritten before root-relative ones, because the
            // text <link href="/ also matches the start of <link href="//.
            httpstr = httpstr.Replace("<link href=\"//", "<link href=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<link href=\"/", "<link href=\"" + cjxx);
            httpstr = httpstr.Replace("<link href=\"http", "{s}{this_link}");

            httpstr = httpstr.Replace("<a href=\"//", "<a href=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<a href=\"/", "<a href=\"" + cjxx + "/");
            httpstr = httpstr.Replace("<a href=\"http", "{s}{tld_tppt_htp}");

            httpstr = httpstr.Replace("href=\"//", http_tmb + "://");
            httpstr = httpstr.Replace("href=\"//", cjxx);
            httpstr = httpstr.Replace("href=\"http", "{s}{tld_tppt_htp}");


            httpstr = httpstr.Replace("<script src=\"//", "<script src=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<script src=\"/", "<script src=\"" + cjxx);
            httpstr = httpstr.Replace("<script src=\"http", "{s}{tld_cript_htp}");

            httpstr = httpstr.Replace("<img src=\"//", "<img src=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<img src=\"/", "<img src=\"" + cjxx);
            httpstr = httpstr.Replace("<img src=\"http", "{s}{tld_img_htp}");


            httpstr = httpstr.Replace("\"http://", "{s}{htp}");
            httpstr = httpstr.Replace("\'http://", "{s}{htp}");
            httpstr = httpstr.Replace("http://", "{s}{htp}");
            httpstr = httpstr.Replace("\"https://", "{s}{htps}");
            httpstr = httpstr.Replace("\'https://", "{s}{htps}");
            httpstr = httpstr.Replace("https://", "{s}{htps}");


            // quanshi fills the http_* lists from the tagged text, and checkBod then shows only
            // the http_hrf_buy list.
            quanshi(httpstr, this.textboxall.Text);

            checkBod();
            this.button1.Text = "整店采集";

            this.cjjd.ForeColor = System.Drawing.Color.Red;
            this.cjjd.Text = "采集进度:100%";
        }

        /// <summary>
        /// Shows the scheme and host of the entered address in lableerr. If the address contains
        /// one of the listed detail-page hosts, it shows an error instead and stops. The returned
        /// string is empty on every path.
        /// </summary>
        private string geturl(string url)
        {
            A0daohang dh = new A0daohang();
            string te = url;
            string dpdz = "";

            string bjer = url.Replace("://", "{w}");
            bjer = bjer + "#//";
            int bjer1 = bjer.IndexOf("/");
            bjer = bjer.Substring(0, bjer1);
            bjer = bjer.Replace("{w}", "://");
            this.lableerr.Text = bjer;

            // IndexOf > 0 counts a host only when it is not at the very start, which holds for any
            // address that begins with a scheme.
            if (te.IndexOf("detail.yao.95095.com") > 0 || te.IndexOf("detail.1688.com") > 0 || te.IndexOf("detail.tmall.com") > 0 || te.IndexOf("item.taobao.com") > 0)
            {
                this.lableerr.Text = "error,请输入店铺地址;";
                return "";
            }

            // For the listed hosts, dpdz is the host plus a fixed search path; otherwise it stays
            // empty. Both GetHttp123 results below are discarded.
            if (te.IndexOf("95095.com") > 0)
            {
                dpdz = bjer + "/search.htm?search=y";
            }
            else if (te.IndexOf("1688.com") <= 0 && te.IndexOf("tmall.com") <= 0 && te.IndexOf("taobao.com") > 0)
            {
                dpdz = bjer + "/search.htm?search=y";
            }
            dh.GetHttp123(dpdz);
            dh.GetHttp123(dpdz);

            this.lableerr.Text = "店铺地址;" + bjer;
            return "";
        }
        private string zhengdanxiazai(string shtml, string url)
        {
            return "";
        }
        /// <summary>
        /// Splits the tagged markup at each "{s}" marker and files every fragment that starts with
        /// a "{tag}" into one of the http_* lists. The lists are cleared first, so each call
        /// reflects only the current page.
        /// </summary>
        private void quanshi(string shtml, string url)
        {
            A0daohang dh = new A0daohang();

            string fghf = "";
            this.http_all = this.http_hrf_buy = this.http_subject = this.http_img = this.http_css = this.http_js = "";
            // Putting "{s}" in front makes the text before the first marker a fragment of its own.
            // That fragment fails the "{" test below and is skipped, like every other fragment
            // that is not a tagged link.
            string[] fengeshtml = Regex.Split("{s}" + shtml, "{s}", RegexOptions.IgnoreCase);
            for (int i = 0; i < fengeshtml.Length; i++)
            {
                // Appending "--" keeps Substring from throwing on an empty fragment.
                if ((fengeshtml[i] + "--").Substring(0, 1) == "{")
                {
                    // The padding makes the string at least 255 characters long, so Substring(0,
                    // 255) cannot throw, and the quote plus "{end}" sentinel makes sure a
                    // terminator is present. Text past the 255th character of a fragment is lost.
                    string tz = "{}................................................................................................................................................";
                    tz = (fengeshtml[i] + "\"{end}" + tz + tz + tz + tz + tz + tz + tz).Substring(0, 255);

                    // Cuts at the first occurrence past index 0 of each terminator in turn
                    // (sentinel, quotes, apostrophes, spaces, closing tags, brackets), leaving
                    // "{tag}rest-of-url". For example, "{htp}shop.example.com/i?id=1\" class=x"
                    // becomes "{htp}shop.example.com/i?id=1".
                    tz = tiqu(tz, "", "{end}{tld}\"{tld}</span>{tld}</div>{tld}</a>{tld}</td>{tld}[{tld}]{tld}[{tld}]{tld} {tld} {tld} {tld}'{tld}'{tld}'{tld}'{tld}\"{tld}\"{tld}\"");
                    tz = tiqu(tz, "", "{end}{tld}\"{tld}</span>{tld}</div>{tld}</a>{tld}</td>{tld} {tld}'{tld}'{tld}'{tld}'{tld}\"{tld}\"{tld}\"");

                    // urll is everything after the first "}", that is, the URL minus the part the
                    // tag replaced; fff is the tag itself with its closing brace restored.
                    string urll = tiqu(tz, "}", "");

                    string fff = tiqu(tz, "", "}") + "}";


                    // Only fragments longer than five characters that contain a dot are kept.
                    if (urll.Length > 5 && ("-" + urll).IndexOf(".") > 0 & ("-" + fghf + System.Environment.NewLine).IndexOf("}" + urll + System.Environment.NewLine) < 0)
                    {

                        // Script, stylesheet and image-tag URLs go straight to their lists; anchor
                        // and generic URLs are split by jpgorno into resource URLs and page URLs.
                        if (fff == "{this_link}")
                        {
                            this.http_css = this.http_css + "http" + urll + System.Environment.NewLine;
                        }
                        else if (fff == "{tld_cript_htp}")
                        {
                            this.http_js = this.http_js + "http" + urll + System.Environment.NewLine;
                        }
                        else if (fff == "{tld_img_htp}")
                        {
                            this.http_img = this.http_img + "http" + urll + System.Environment.NewLine;
                        }
                        else if (fff == "{tld_tppt_htp}")
                        {
                            // A page URL always goes to http_all. If get_itemid gives null or
                            // fewer than four characters, the URL goes to http_subject when
                            // subject_url accepts it; otherwise it goes to http_hrf_buy unless it
                            // is already listed there.
                            string timg = "http" + urll;
                            if (jpgorno(timg))
                            {
                                this.http_all = this.http_all + "http" + urll + System.Environment.NewLine;
                                string shfjj = dh.get_itemid(timg);
                                if (shfjj == null || ("-" + shfjj).Length < 5)
                                {
                                    if (dh.subject_url(timg))
                                    {
                                        this.http_subject = this.http_subject + "http" + urll + System.Environment.NewLine;

                                    }
                                }
                                else
                                {
                                    // Wrapping both the list and the candidate in line breaks
                                    // makes the search match whole lines only, so a URL that is a
                                    // prefix of a listed one is not taken as a duplicate.
                                    if (((System.Environment.NewLine + System.Environment.NewLine + this.http_hrf_buy + System.Environment.NewLine).IndexOf(System.Environment.NewLine + "http" + urll + System.Environment.NewLine) < 0))
                                    {
                                        this.http_hrf_buy = this.http_hrf_buy + "http" + urll + System.Environment.NewLine;
                                    }
                                }
                            }
                            else
                            {
                                this.http_img = this.http_img + "http" + urll + System.Environment.NewLine;
                            }

                        }
                        else if (fff == "{htp}")
                        {
                            string timg = "http://" + urll;
                            if (jpgorno(timg))
                            {
                                this.http_all = this.http_all + "http://" + urll + System.Environment.NewLine;
                                if (dh.get_itemid(timg) == null)
                                {
                                    if (dh.subject_url(timg))
                                    {
                                        this.http_subject = this.http_subject + "http://" + urll + System.Environment.NewLine;

                                    }
                                }
                                else
                                {
                                    if (((System.Environment.NewLine + System.Environment.NewLine + this.http_hrf_buy + System.Environment.NewLine).IndexOf(System.Environment.NewLine + "http://" + urll + System.Environment.NewLine) < 0))
                                    {
                                        this.http_hrf_buy = this.http_hrf_buy + "http://" + urll + System.Environment.NewLine;
                                    }
                                }
                            }
                            else
                            {
                                this.http_img = this.http_img + "http://" + urll + System.Environment.NewLine;
                            }

                        }
                        else if (fff == "{htps}")
                        {
                            // Here a URL with a non-null get_itemid result is appended with no
                            // duplicate check, so an https link that appears twice on the page is
                            // listed twice.
                            string timg = "https://" + urll;
                            if (jpgorno(timg))
                            {
                                this.http_all = this.http_all + "https://" + urll + System.Environment.NewLine;
                                if (dh.get_itemid(timg) != null)
                                {
                                    this.http_hrf_buy = this.http_hrf_buy + "https://" + urll + System.Environment.NewLine;
                                }
                                else if (dh.subject_url(timg))
                                {
                                    this.http_subject = this.http_subject + "https://" + urll + System.Environment.NewLine;
                                }
                            }
                            else
                            {
                                this.http_img = this.http_img + "https://" + urll + System.Environment.NewLine;
                            }
                        }
                        else
                        {
                            // Any other tag is filed as an https resource URL.
                            this.http_img = this.http_img + "https://" + urll + System.Environment.NewLine;
                        }

                    }

                }
            }
        }
        /// <summary>
        /// Cleans a candidate address: removes a fixed wrapper prefix for one host, turns
        /// "&amp;amp;" back into "&amp;", and then keeps cutting at markup or fragment terminators
        /// until the text stops changing, for at most 100 rounds. A result under 15 characters gets
        /// "{err}" appended, which the callers test for.
        /// </summary>
        private string urlcheck(string url)
        {
            string urlaa = url;
            if (urlaa.IndexOf("gouwu.sogou.com") > 0)
            {
                // Removing the fixed prefix up to "adsUrl=http" leaves the embedded address, which
                // starts with "http".
                urlaa = (urlaa + "#").Replace("http://gouwu.sogou.com/compare?sourceid=plugin&adsUrl=http", "http");
                urlaa = (urlaa + "#").Replace(".html&", ".html?");
            }
            string ddlwww = urlaa.ToLower();

            ddlwww = urlaa.Replace("&amp;", "&");

            string ddllda = "";
            for (int j = 0; j < 100; j++)
            {
                ddllda = ddlwww;
                ddlwww = tiqu("{s}" + ddlwww, "{s}", "</a>{tld}</td>{tld}</br>{tld}</div>{tld}</tr>{tld} {tld}>{tld}#{tld}\n{tld}\"{tld}#");
                if (ddlwww == ddllda)
                {
                    break;
                }
            }
            urlaa = (ddlwww + "{s}").Replace("{s}", "");
            if ((urlaa ?? "").Length < 15)
            {
                urlaa = urlaa + "{err}";
            }

            this.button1.Text = "整店采集";
            return urlaa;
        }
        /// <summary>
        /// Treats each line of the text as a candidate URL and cleans it with urlcheck. It appends
        /// to richTextBox2 each line that jpgorno accepts and that has a non-null get_itemid
        /// result, then returns the box's full text.
        /// </summary>
        private string muluurl_or_linkurl(string shtml)
        {
            string[] nnjq = Regex.Split(shtml.ToLower() + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            A0daohang dh = new A0daohang();

            string sfjstr = null;
            for (int i = 0; i < nnjq.Length; i++)
            {
                string chushitmh = urlcheck(nnjq[i]);
                if (jpgorno(chushitmh))
                {
                    if (dh.get_itemid(chushitmh) != null)
                    {
                        if ((("t" + sfjstr + "{").IndexOf(dh.get_itemid(chushitmh) + "{")) < 0)
                        {
                            sfjstr = sfjstr + "{tld}";
                            this.richTextBox2.Text = this.richTextBox2.Text + System.Environment.NewLine + chushitmh;
                        }
                    }
                }
            }
            this.button1.Text = "整店采集";
            return this.richTextBox2.Text;
        }
        /// <summary>
        /// Returns true for a URL that passes urlcheck and does not end in .jpg, jpeg, .css, .gif,
        /// .bmp, .png or .tbi, in other words a URL that quanshi treats as a page rather than a
        /// resource.
        /// </summary>
        private bool jpgorno(string jpgshml)
        {
            if (("1" + urlcheck(jpgshml)).IndexOf("{err}") > 0)
            {
                return false;
            }
            bool jg = false;
            string shtml = jpgshml;
            // Putting ".jpg" in front makes sure there are always four characters to take. Only
            // the last four characters are checked, so "x.png?w=1" ends in "?w=1" and is accepted
            // as a page.
            string urlkl = (".jpg" + shtml).Substring((".jpg" + shtml).Length - 4, 4);

            urlkl = urlkl.ToLower();
            if (urlkl == ".jpg" || urlkl == "jpeg" || urlkl == ".css" || urlkl == ".gif" || urlkl == ".bmp" || urlkl == ".png" || urlkl == ".tbi")
            {
                jg = false;
            }
            else
            {
                jg = true;
            }

            return jg;

        }
        /// <summary>
        /// Cuts text between markers, where bfji and btji are marker lists joined by "{tld}". Each
        /// start marker in turn drops everything up to and including its first occurrence, and each
        /// end marker in turn keeps only what comes before its first occurrence. Null or empty
        /// input returns "".
        /// </summary>
        private string tiqu(string shtml, string bfji, string btji)
        {
            if (shtml == null || shtml == "")
            {
                return "";
            }
            string[] bfjis = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < bfjis.Length; i++)
            {
                if (bfjis[i] == null)
                {
                    bfjis[i] = "";
                }
                if (bfjis[i] != "")
                {
                    int wex = bfjis[i].Length;
                    // When a start marker is at index 0 or not found, the first marker-length
                    // characters are dropped anyway; when nothing would remain after the cut, the
                    // text is left unchanged.
                    int indexxx = shtml.IndexOf(bfjis[i]);
                    if (indexxx < 1)
                    {
                        indexxx = 0;
                        indexxx = indexxx + wex;
                    }
                    else
                    {
                        indexxx = indexxx + wex;
                    }

                    int lenww = shtml.Length;
                    if (lenww - indexxx > 0)
                    {
                        shtml = shtml.Substring(indexxx, lenww - indexxx);
                    }
                }
            }

            string[] btjis = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < btjis.Length; i++)
            {
                if (btjis[i] != "")
                {
                    int indexx = 0;

                    // An end marker that is at index 0 or not found leaves the text as it is. For
                    // example, "a/b?c" with "?{tld}/" becomes "a/b" and then "a".
                    int indexxx = shtml.IndexOf(btjis[i]);
                    if (indexxx - indexx > 0)
                    {
                        shtml = shtml.Substring(indexx, indexxx - indexx);
                    }
                }
            }



            return shtml;
        }
        /// <summary>
        /// Writes the text as UTF-8 to an .htm file named after name in a fixed directory, then
        /// opens that file with the system's default handler; WriteAllText throws if the directory
        /// does not exist.
        /// </summary>
        public void swte(string shtml, string name)
        {
            File.WriteAllText("d:\\123\\" + name + ".htm", shtml, Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
        }
        /// <summary>
        /// Sets the placeholder text that the Click handlers remove and the DoubleClick handlers
        /// clear.
        /// </summary>
        private void listfrom_Load(object sender, EventArgs e)
        {
            textboxall.Text = "这里输入，双击清空";
        }

        private void textBox1_DoubleClick(object sender, EventArgs e)
        {
            textBox1.Text = "";
        }

        private void textBox1_Click(object sender, EventArgs e)
        {
            textBox1.Text = textBox1.Text.Replace("这里输入，双击清空", "");
        }

        private void fzToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Copy();
        }

        /// <summary>
        /// After the paste, the placeholder text is removed in case the pasted text landed next to
        /// it.
        /// </summary>
        private void ztToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Paste();
            textBox1.Text = textBox1.Text.Replace("这里输入，双击清空", "");
        }

        /// <summary>
        /// Opens a fixed payment page through the shell. If that fails, a message names a website
        /// to try instead.
        /// </summary>
        private void gmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(@"https://shenghuo.alipay.com/send/payment/fill.htm?_tosheet=true&optEmail=payee@shoptools.example&payAmount=12&title=%a1%b6%cd%bc%c0%cf%b5%dc%cc%d4%cd%bc%d6%fa%ca%d6%a1%b7%bb%e1%d4%b1%b3%e4%d6%b5");
            }
            catch (Exception er)
            {
                MessageBox.Show("端口调用失败，您可访问www.shoptools.example尝试");
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            richTextBox2.SelectAll();
            richTextBox2.Copy();
        }

        /// <summary>
        /// Copies the result list to the clipboard, hands it to the caller through the static
        /// loadhtml.copy_listform, and closes the form.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (richTextBox2.Text == "")
            {
                MessageBox.Show("无内容");
                return;
            }
            richTextBox2.SelectAll();
            richTextBox2.Copy();
         
            loadhtml.copy_listform=richTextBox2.Text;
            this.Close();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only the http_hrf_buy list is shown; the other http_* lists are not displayed here.
        /// </summary>
        private void checkBod()
        {
            this.richTextBox2.Text = http_hrf_buy;
        }

        /// <summary>
        /// These change handlers only refresh the display through checkBod.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            checkBod();
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            checkBod();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            checkBod();
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            checkBod();
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            checkBod();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            checkBod();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Copies only the selected text. With an empty box it warns and stops; with no selection
        /// it warns and then calls Copy.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            if (richTextBox2.Text == "")
            {
                MessageBox.Show("无内容");
                return;
            }
            if (richTextBox2.SelectedText == "")
            {
                MessageBox.Show("未选择内容");
            }
            richTextBox2.Copy();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.cjjd.ForeColor = System.Drawing.Color.Gray;
            this.cjjd.Text = "采集进度:采集中-----";
            this.button4.Text = "...";
            string urla = textBox1.Text;

            urla = urla.ToLower();

            if (urla.StartsWith("www.", StringComparison.Ordinal))
            {
                urla = "http://" + urla;
            }

            string httpstr = "";

            if ((urla ?? "").Length < 15)
            {
                this.cjjd.ForeColor = System.Drawing.Color.Gray;
                this.cjjd.Text = "采集进度:__%";
                MessageBox.Show("您输入的链接不符合规范");
                this.button4.Text = "取宝贝链接";
                return;
            }


            if (urla.Substring(0, 7) != "http://" && urla.Substring(0, 7) != "https:/")
            {
                this.cjjd.ForeColor = System.Drawing.Color.Gray;
                this.cjjd.Text = "采集进度:__%";
                this.button4.Text = "取宝贝链接";
                MessageBox.Show("您输入的链接不符合规范");
                return;
            }

            if (("1" + urlcheck(urla)).IndexOf("{err}") > 0)
            {
                this.cjjd.ForeColor = System.Drawing.Color.Gray;
                this.cjjd.Text = "采集进度:__%";
                this.button4.Text = "取宝贝链接";
                MessageBox.Show("您输入的链接不符合规范[err]");
                return;
            }
            A0daohang get = new A0daohang();
            // A failing GetHttp123 call is swallowed and httpstr stays empty, so the run ends with
            // empty lists and an empty result box.
            try
            {
                httpstr = get.GetHttp123(urla);
            }
            catch
            {
            }

            httpstr = httpstr.ToLower();
            httpstr = httpstr.Replace("charset=\"utf-8\"", "");
            httpstr = httpstr.Replace("type=\"text/javascript\"", "");
            httpstr = httpstr.Replace("type=\"text/html\"", "");
            httpstr = httpstr.Replace("rel=\"stylesheet\"", "");
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("    ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace("  ", " ");
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            httpstr = httpstr.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            string cjxx = urla;
            cjxx = cjxx.Replace("://", "{gg}");

            string http_tmb = tiqu(cjxx, "", "{gg}");
            cjxx = tiqu(cjxx, "", "&{tld}?{tld}#{tld}&{tld}/");
            cjxx = tiqu(cjxx, "", "&{tld}?{tld}#{tld}/{tld}/{tld}/{tld}/{tld}/{tld}/{tld}/{tld}/");
            cjxx = cjxx.Replace("{gg}", "://");
            httpstr = httpstr.Replace("<link href=\"//", "<link href=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<link href=\"/", "<link href=\"" + cjxx);
            httpstr = httpstr.Replace("<link href=\"http", "{s}{this_link}");

            httpstr = httpstr.Replace("<a href=\"//", "<a href=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<a href=\"/", "<a href=\"" + cjxx + "/");
            httpstr = httpstr.Replace("<a href=\"http", "{s}{tld_tppt_htp}");

            httpstr = httpstr.Replace("href=\"//", http_tmb + "://");
            httpstr = httpstr.Replace("href=\"//", cjxx);
            httpstr = httpstr.Replace("href=\"http", "{s}{tld_tppt_htp}");


            httpstr = httpstr.Replace("<script src=\"//", "<script src=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<script src=\"/", "<script src=\"" + cjxx);
            httpstr = httpstr.Replace("<script src=\"http", "{s}{tld_cript_htp}");

            httpstr = httpstr.Replace("<img src=\"//", "<img src=\"" + http_tmb + "://");
            httpstr = httpstr.Replace("<img src=\"/", "<img src=\"" + cjxx);
            httpstr = httpstr.Replace("<img src=\"http", "{s}{tld_img_htp}");


            httpstr = httpstr.Replace("\"http://", "{s}{htp}");
            httpstr = httpstr.Replace("\'http://", "{s}{htp}");
            httpstr = httpstr.Replace("http://", "{s}{htp}");
            httpstr = httpstr.Replace("\"https://", "{s}{htps}");
            httpstr = httpstr.Replace("\'https://", "{s}{htps}");
            httpstr = httpstr.Replace("https://", "{s}{htps}");

            quanshi(httpstr, this.textBox1.Text);

            checkBod();
            this.button4.Text = "取宝贝链接";

            this.cjjd.ForeColor = System.Drawing.Color.Red;
            this.cjjd.Text = "采集进度:100%";
        }

        private void textboxall_DoubleClick(object sender, EventArgs e)
        {
            textboxall.Text = "";
        }

        private void textboxall_Click(object sender, EventArgs e)
        {
            textboxall.Text = textboxall.Text.Replace("这里输入，双击清空", "");
        }
    }
}
