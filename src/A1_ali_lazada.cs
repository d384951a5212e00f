/*
 * Parses a Lazada product page (the .com.my and .co.id hosts are recognised) into three picture
 * sets and records each picture's URL and target file name. Set A holds the option pictures, set B
 * the display pictures matched to those options, and set C the description pictures. samlldh takes
 * a command string and routes it to the matching method. nr does the full pass: it sets the shared
 * pub.path_df, pub.fie_ddr and pub.fie_name and writes the description files. Almost every text
 * step is handed to a fresh A0Fc, mostly to tiqu with a start marker and an end marker.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;
using System.Text.RegularExpressions;



namespace allanor
{
    /// <summary>
    /// Has no fields of its own. The only state it touches is the static pub fields, and every
    /// helper creates a new A0Fc for each call.
    /// </summary>
    class A1_ali_lazada
    {
        /// <summary>
        /// An unrecognised sttype returns "". "nr" and "nr_check" both run the full nr pass and
        /// return its bool as "True" or "False", so callers must compare against those exact
        /// strings.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string returnstr = "";
            if ((sttype == "nr") | (sttype == "nr_check"))
            {
                returnstr = nr(strHTML, url, sttype).ToString();
            }
            else
                if (sttype == "http_title")
                {
                    string HTML = strHTML;
                    // Appending "#39;" and then removing every "#39;" strips all occurrences from
                    // the page, including the appended one. An "&#39;" entity is therefore left as
                    // a bare "&".
                    HTML = HTML + "#39;";
                    HTML = HTML.Replace("#39;", "");
                    returnstr = http_title(HTML);
                }
                else
                    if (sttype == "http_price")
                    {
                        returnstr = http_price(strHTML, url);
                    }
                    else if (sttype == "get_itemid")
                    {
                        returnstr = get_itemid(url);
                    }
                    else if (sttype == "get_baselink")
                    {
                        returnstr = get_baselink(url);
                    }
                    else if (sttype == "GetHttp")
                    {
                        returnstr = GetHttp(url);
                    }
            return returnstr;
        }






        public string GetHttp(string url)
        {
            //获取目标网页的源代码；
            return pub.GetHttpWebRequest_aotu(url, "utf-8");

        }


        public string http_title(string chtext)
        {
            string tuliaodi = "";
            // The page is first cut with an empty start marker and the "{miaoshu_html}" end
            // marker. The title markers are then applied to what remains.
            tuliaodi = tiqu(chtext, "", "{miaoshu_html}");
            tuliaodi = tiqu(tuliaodi, "<title>{tld}", "</title>{tld}");
            return tuliaodi;
        }

        public string http_price(string chtext, string s_url)
        {
            string fuhao = "¥";
            string tuliaodi = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            string hetao = fuhao + tuliaodi;
            // The captured value gets a "¥" prefix, so 12.50 becomes "¥12.50". A combined length
            // over 60 means the first marker pair did not give a short value, so a second pattern
            // is tried, and that result has no "¥" prefix. If it is still over 60 characters,
            // "..." is returned instead.
            if (hetao.Length > 60)
            {
                hetao = tiqu(chtext, "\"price\" : \"", "\", ");
            }
            else { hetao = hetao ?? ""; }


            if (hetao.Length > 60) { hetao = "..."; }
            return hetao;


        }


        public string JPG_Save_filename(string ailibaba_html)
        {
            A0Fc zhu = new A0Fc();
            return zhu.JPG_Save_filename(ailibaba_html);
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // Every '#' in the list becomes '?' before A0Fc builds the file names.
            ailibaba_html = ailibaba_html.Replace("#", "?");
            A0Fc zhu = new A0Fc();
            return zhu.Save_filename(ailibaba_html, Zdy_title);
        }
        public void swte(string shtml, string name)
        {
            A0Fc zhu = new A0Fc();
            zhu.swte(shtml, name);
        }



        /// <summary>
        /// Builds the A, B and C lists and publishes them in the shared fields: pub.fie_ddr gets
        /// the picture URLs and pub.fie_name the file names. Returns false when writing throws,
        /// when the URL list is empty, or when no URL text contains "http".
        /// </summary>
        public bool nr(string shtml, string url, string sttype)
        {

            A0Fc zhu = new A0Fc();
            string tolda2 = "";
            string tolda3 = tiqu(shtml, "class=\"prdLeft\">颜色</label>{tld}颜色</label>", "<p class='shengming'>{tld}class=\"prdLeft\">延保服务</label>");
            tolda3 = tolda3.Replace("<span>", "&");

            tolda3 = tolda3.Replace("</span>", "&");



            string s_itemid = tiqu(url, get_itemid(url) + "-", ".html");
            tolda2 = tiqu(shtml, "", "\":\"" + s_itemid + "\",\"");
            tolda2 = tiqu(tolda2, "ColorVersion:{", "");
            tolda2 = tiqu(tolda2, "\"", "");




            if (tolda2.IndexOf("&") > 0)
            {
                string[] ss = Regex.Split(tolda2, "&", RegexOptions.IgnoreCase);
                if (tolda3.IndexOf("&" + ss[0] + "&") > 0)
                {
                    tolda2 = ss[0];
                }
                else
                {
                    tolda2 = ss[1];
                }
            }




            bool n = true;
            // These fields are cleared first so that an early failure cannot leave the previous
            // page's lists in place for the caller.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daoxu = new A0daohang();
            string tltico = daoxu.http_title(shtml, url + "&lk={ml}");
            string s_url = url + "&lk={ml}";
            // The page title is attached only when the URL does not already carry the "&ttii={ti}"
            // marker. load_path then derives pub.path_df from this URL, and that value must be set
            // before the files are written further down.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                s_url = url + "?&lk={ml}&ttii={ti}" + tltico + "&end=0";
            }
            pub.path_df = daoxu.load_path(loadfile.tulaodiset("0", "", ""), s_url);









            string page_html = shtml;
            string Avzhutu_chuli = A_zhutu(page_html, url);


            // "\">{show}{ok123}" is appended after the last option record from A_zhutu before
            // jpg_to_url turns the records into a picture list.
            string A_jpg = jpg_to_url(Avzhutu_chuli + "\">{show}{ok123}", url);
            string A_filename = Save_filename(A_jpg, "A" + usr.half_filename("产品") + "" + "_");



            string jpg = JPG_Save_filename(A_jpg);

            jpg = Fuc.qu_tou_wei(jpg, Environment.NewLine);
            string snamsg = Fuc.qu_tou_wei(A_filename, Environment.NewLine);



            string altsz = B_zhanshi(shtml, url);




            // Akt comes from the JPG_Save_filename output and Akl from A_jpg, and the loop reads
            // both at the same index. A_jpg must therefore split into at least as many lines as
            // jpg. The two AKBz arrays are split from jpg only to get arrays of matching length;
            // every slot is overwritten in the loop.
            string[] Akt = Regex.Split(jpg + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            string[] Akl = Regex.Split((A_jpg + Environment.NewLine), Environment.NewLine, RegexOptions.IgnoreCase);

            string[] AKBz_tpt = Regex.Split((jpg + Environment.NewLine), Environment.NewLine, RegexOptions.IgnoreCase);
            string[] AKBz_Flmc = Regex.Split((jpg + Environment.NewLine), Environment.NewLine, RegexOptions.IgnoreCase);


            string Balasz_tp = "", Balasz_tp_yuan = altsz,
                   Blta_jpgAKL = "", Blta_jpgAKLXX = "";
            for (int ik = 0; ik < Akt.Length; ik++)
            {
                // The NewLine appended before splitting leaves a final empty entry, so the loop
                // ends there. It also stops at any entry shorter than 6 characters.
                if (Akt[ik].Length < 6)
                {
                    break;
                }
                // Drops the last four characters. For example, "photo1.jpg" (10 characters) is
                // padded to "*******photo1.jpg" and cut to its first 13 characters,
                // "*******photo1". Removing the stars leaves "photo1". Any '*' already in the
                // entry is removed as well.
                Akt[ik] = ("*******" + Akt[ik]).Substring(0, (Akt[ik].Length + 7) - 4).Replace("*", "");
                AKBz_tpt[ik] = "";
                AKBz_Flmc[ik] = "";
                // Keeps the text that A_zhutu placed between the "{ok123}" markers that replaced
                // the name and vid keys. long150 then processes it before it goes into the B file
                // name.
                Akl[ik] = tiqu(Akl[ik], "", "{ok123}{ok123}");
                Akl[ik] = long150(tiqu(Akl[ik], "{ok123}", ""));
                // The "{s}" prefix means a match can never sit at position 0, so "> 0" simply asks
                // whether the display text mentions this picture name anywhere.
                if (("{s}" + altsz).IndexOf(Akt[ik]) > 0)
                {
                    Balasz_tp = tiqu(Balasz_tp_yuan, "\":[{\"poster\":\"" + Akt[ik], "\"}]},\"product\":");
                    Balasz_tp = tiqu(Balasz_tp, "\":[{\"poster\":\"" + Akt[ik], "\":[{\"poster\":\"");
                    AKBz_tpt[ik] = jpg_to_url(Balasz_tp, url);
                    // Gives each B file a two-digit index: ik = 0 turns 12301 into "01", and ik =
                    // 9 turns 12310 into "10". The "123" is removed for every ik up to 98, where
                    // 12399 becomes "99".
                    AKBz_Flmc[ik] = Save_filename(AKBz_tpt[ik], "B" + (12301 + ik).ToString().Replace("123", "") + Akl[ik] + usr.half_filename("展示") + "");
                }
                // A picture with no match still appends an empty line. The blank lines are
                // collapsed after the loop.
                Blta_jpgAKL = Fuc.qu_tou_wei(Blta_jpgAKL, Environment.NewLine) + Environment.NewLine + AKBz_tpt[ik];
                Blta_jpgAKLXX = Fuc.qu_tou_wei(Blta_jpgAKLXX, Environment.NewLine) + Environment.NewLine + AKBz_Flmc[ik];

            }
            // Each pass turns a run of k NewLines into ceil(k/2). Three passes therefore reduce
            // any run of up to 8 to a single one (8 → 4 → 2 → 1), while a run of 9 ends as 2.
            Blta_jpgAKL = Blta_jpgAKL.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            Blta_jpgAKL = Blta_jpgAKL.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            Blta_jpgAKL = Blta_jpgAKL.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

            Blta_jpgAKLXX = Blta_jpgAKLXX.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            Blta_jpgAKLXX = Blta_jpgAKLXX.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            Blta_jpgAKLXX = Blta_jpgAKLXX.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            Blta_jpgAKL = Fuc.qu_tou_wei(Blta_jpgAKL, Environment.NewLine);
            Blta_jpgAKLXX = Fuc.qu_tou_wei(Blta_jpgAKLXX, Environment.NewLine);



            string lta_dstu = "";
            string Bs_ddd2 = (page_html);
            {
                // The description is taken from the JSON between the desc and link keys. It is
                // then cut between the suggestionUrl and htmlRender keys and passed through
                // passjava_shendu.
                lta_dstu = tiqu(Bs_ddd2, "\"},\"desc\":\"", "\",\"link\":\"");
                lta_dstu = tiqu(lta_dstu, "\",\"suggestionUrl\":\"", ",\"htmlRender\":{\"");
                lta_dstu = zhu.passjava_shendu(lta_dstu);
            }

            string miaoshu_html = lta_dstu;


            // Both real newline characters and the two-character text \n become NewLine.
            miaoshu_html = miaoshu_html.Replace("\n", Environment.NewLine);
            miaoshu_html = miaoshu_html.Replace("\\n", Environment.NewLine);
            miaoshu_html = zhu.passjava_shendu(miaoshu_html);
            // Adding "margin:0 auto" to every inline style centres the description's block
            // elements horizontally when the HTML is shown.
            miaoshu_html = miaoshu_html.Replace("style=\"", "style=\"margin:0 auto;");
            string C_html_tpjiek = miaoshu_html;
            // C_html_tpjiek is a second form of the description for the picture-joining settings
            // file. miaoshu_html itself is what goes to miaoshu.html.
            C_html_tpjiek = zhu.tulaodiguocheng(miaoshu_html);
            C_html_tpjiek = pailiejpg(C_html_tpjiek);

            string C_jpg = jpg_to_url(lta_dstu, url);


            // Both texts grow into "{t}"-separated sections: first the HTML, then the C URL list,
            // then the C file names added below.
            miaoshu_html = miaoshu_html + "{t}" + C_jpg;
            C_html_tpjiek = C_html_tpjiek + "{t}" + C_jpg;



            // tolda2 is emptied here, so the C names use only "C" plus the half_filename text as
            // their prefix.
            tolda2 = "";
            string C_filename = Save_filename(C_jpg, "C" + usr.half_filename("描述") + tolda2);
            // Any "{new2}" marker in the names is removed before they are stored.
            C_filename = C_filename.Replace("{new2}", "");
            miaoshu_html = miaoshu_html + "{t}" + C_filename;

            C_html_tpjiek = C_html_tpjiek + "{t}" + C_filename;




            // A disabled picture set is blanked in both its URL list and its name list, so the two
            // combined lists keep the same sections.
            if (usr.pic_bool("A") == false) { A_jpg = ""; snamsg = ""; }
            if (usr.pic_bool("B") == false) { Blta_jpgAKL = ""; Blta_jpgAKLXX = ""; }
            if (usr.pic_bool("C") == false) { C_jpg = ""; C_filename = ""; }



            // URLs and names are joined in the same A, B, C order. This lets pub.fie_ddr[i] and
            // pub.fie_name[i] refer to the same picture.
            string jpg_important_dd = A_jpg + Environment.NewLine + Blta_jpgAKL + Environment.NewLine + C_jpg;


            string pic_fie_name = snamsg + Environment.NewLine + Blta_jpgAKLXX + Environment.NewLine + C_filename;

            jpg_important_dd = Fuc.qu_tou_wei(jpg_important_dd, Environment.NewLine);
            pic_fie_name = Fuc.qu_tou_wei(pic_fie_name, Environment.NewLine);

            try
            {
                pub.fie_ddr = Regex.Split(jpg_important_dd, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(pic_fie_name, Environment.NewLine, RegexOptions.IgnoreCase);




                // The description files are written only when C pictures are enabled, the C URL
                // list is longer than 20 characters, and FUC_yanshi_ing returns false. The
                // non-short-circuit "&" evaluates all three. Both files are written as UTF-8 into
                // pub.path_df.
                if (usr.pic_bool("C") == true & C_jpg.Length > 20 & Fuc.FUC_yanshi_ing() == false)
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(miaoshu_html, pub.path_df), Encoding.GetEncoding("utf-8"));
                    File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", zhu.tihuanini(C_html_tpjiek) ?? "", Encoding.GetEncoding("utf-8"));
                }
                if (pub.fie_ddr.Length < 1)
                {
                    n = false;
                }
                else
                {
                    n = true;
                }
            }
            catch
            {

                // Any exception, including a failed file write, makes the result false.
                // pub.fie_ddr and pub.fie_name may already hold the new lists at that point.
                n = false;
            }
            // With "(1" in front, "http" can never be found at position 0, so "< 1" means no URL
            // contains "http". This check overrides n.
            if (("(1" + jpg_important_dd).IndexOf("http") < 1) { return false; }
            return n;
        }

        public string miaoshu_html(string newtext, string uurrll, string sttype)
        {
            // Returns an empty string for every input.
            return "";
        }

        public string tihuan(string C_html_needwrite, string path)
        {
            A0Fc zhu = new A0Fc();
            return zhu.tihuan(C_html_needwrite, path);
        }





        /// <summary>
        /// Starts at the same marker that ends A_zhutu's option text and runs up to the "product"
        /// key, then applies passjava. nr searches this text for each A picture name.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string tuliao = shtml;
            A0Fc zhu = new A0Fc();
            tuliao = tiqu(tuliao, "\"}]}]}],\"", "}]},\"product\":{\"");
            tuliao = zhu.passjava(tuliao);
            return tuliao;
        }
        public string tiqu(string shtml, string bfji, string btji)
        {
            A0Fc zhu = new A0Fc();
            return zhu.tiqu(shtml, bfji, btji);

        }

        public string tiqur(string tow, string lei, string ge)
        {
            A0Fc zhu = new A0Fc();
            return zhu.tiqur(tow, get_itemid(lei), get_baselink(ge));

        }






        /// <summary>
        /// Narrows the page to the option values list, then rewrites its keys into markers. Each
        /// name key becomes "?{ok123}" and each vid key becomes "{ok123}{ok123}.jpg\"{ok123}"; nr
        /// later relies on these markers. "-catalog." is shortened to ".".
        /// </summary>
        private string A_zhutu(string shtml, string url)
        {
            string altsz = "";
            altsz = tiqu(shtml, "", "\"}]}]}],\"");
            altsz = tiqu(altsz, "options\":[{\"", "");
            altsz = tiqu(altsz, "", "\"}]},{");
            altsz = tiqu(altsz, "\",\"values\":[{\"", "");
            altsz = altsz.Replace("\",\"name\":\"", "?{ok123}");
            altsz = altsz.Replace("\",\"vid\":\"", "{ok123}{ok123}.jpg\"{ok123}");
            altsz = altsz.Replace("-catalog.", ".");
            if (altsz == "") { return ""; }
            return altsz;
        }
        public string get_itemid(string url)
        {
            string returnzf = null;
            returnzf = returnzf ?? "";

            // Only for Lazada URLs containing ".html": "offer/" becomes "?&&id=" and ".html"
            // becomes "&&&&". Because ".html" is used as a regex pattern, its dot matches any
            // character, so any character followed by "html" is replaced.
            if ((url.IndexOf("lazada") > 0) && (url.IndexOf(".html") > 0))
            {
                url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            }
            url = tiqu(url, "", "&&&&");
            // The "i" is put back in front of the text that tiqu yields for the "-i" marker, and
            // dashes become underscores. A yielded "12345-s678" therefore gives "i12345_s678".
            string logic_itermid = "i" + tiqu(url, "-i", "");
            logic_itermid = logic_itermid.Replace("-", "_");
            url = "http://t.cn?id=" + logic_itermid + "";
            int thtl = 0;
            thtl = url.IndexOf("?id=");
            if (thtl <= 0)
            {
                thtl = url.IndexOf("&id=");
            }
            if (thtl > 0)
            {
                returnzf = url.Substring(thtl + 4, url.Length - thtl - 4);
            }
            // Appending "&" and cutting at the first "&" keeps only the text before any "&". A
            // one-character id gives "i&", where the "&" is at index 1, so no cut is made and the
            // trailing "&" stays.
            returnzf = returnzf + "&";
            int iii = returnzf.IndexOf("&");
            if (iii > 1)
            {
                returnzf = returnzf.Substring(0, iii);
            }
            returnzf = tiqu(returnzf, "", "\"{tld}&");
            return returnzf;

        }


        private string long150(string str)
        {
            A0Fc zhu = new A0Fc();
            return zhu.long150(str);
        }

        public string base_mulu(string path_df, string url)
        {
            A0Fc zhu = new A0Fc();
            return zhu.base_mulu_fh(path_df, get_itemid(url), get_baselink(url));
        }
        /// <summary>
        /// Maps the Malaysian and Indonesian Lazada hosts to fixed folder names and anything else
        /// to "test". If both host strings appear, the .co.id name wins because it is checked last.
        /// </summary>
        public string get_baselink(string url)
        {
            string returnzf = "";
            if (url.IndexOf("lazada.com.my") >= 0)
            {
                returnzf = "Lazadacommy";
            }
            if (url.IndexOf("lazada.co.id") >= 0)
            {
                returnzf = "Lazadacoid";
            }
            returnzf = returnzf.Replace(":", "_");
            if (returnzf == "")
            {
                returnzf = "test";
            }

            returnzf = returnzf.Replace("?", "§");
            returnzf = returnzf.Replace("*", "♥");
            returnzf = returnzf.Replace("#", "");
            returnzf = returnzf.Replace("/", "_");
            returnzf = returnzf.Replace(".", "_");
            returnzf = returnzf.Replace("/", "_");
            returnzf = returnzf.Replace("=", "den");
            returnzf = returnzf.Replace("&", "lian");
            returnzf = returnzf.Replace("\\", "_");
            returnzf = returnzf.Replace("\"", "_");
            returnzf = returnzf.Replace("<", "_");
            returnzf = returnzf.Replace(">", "_");
            returnzf = returnzf.Replace("|", "_");

            if (returnzf.Length > 50) { returnzf = returnzf.Substring(returnzf.Length - 50, 50); }


            return returnzf;


        }







        public string jpg_to_url(string newtext, string uurl)
        {
            A0Fc zhu = new A0Fc();
            return zhu.jpg_to_url(newtext, uurl);
        }

        public string pailiejpg(string newtext)
        {
            A0Fc zhu = new A0Fc();
            return zhu.pailiejpg(newtext);
        }
    }
}
