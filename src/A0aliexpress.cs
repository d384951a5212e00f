/*
 * Scrapes a product page's HTML for its option images, gallery images, description images and
 * video link, and turns them into matching lists of download URLs and local file names. samlldh
 * dispatches to the operations by a type string. The main path, nr, cuts page sections with tiqu,
 * harvests URLs with jpg_to_url or jpg_to_url_forzhutu, names them with Save_filename, and stores
 * the lists in pub.fie_ddr and pub.fie_name. The lists are appended to the page text between brace
 * markers and passed to A0daohang.write_now. When the text already carries those markers, or the
 * ctrol_in_tiqu setting is not 1, nr reads the lists back instead of parsing again.
 * Environment.NewLine separates list entries throughout, and {ok123} separates a URL from the
 * option title used in its file name.
 */
using System;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CefSharp;
using Newtonsoft.Json;
using allanor;

namespace allanor
{
    /// <summary>
    /// Holds no instance fields; state shared between calls lives in the static members of pub
    /// (fie_ddr, fie_name, path_df), which nr clears and refills.
    /// </summary>
    class A0aliexpress
    {
        /// <summary>
        /// Runs the operation chosen by sttype and returns its text, or an empty string for an
        /// unrecognised type. Both "nr" and "nr_check" run the same parse, and its bool comes back
        /// as "True" or "False".
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            // Escaped ampersands become plain & before any operation sees the text, so extracted
            // URLs carry real & separators.
            strHTML = strHTML.Replace("&amp;", "&");
            string Str_HTML = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                Str_HTML = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                Str_HTML = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                Str_HTML = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                Str_HTML = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                Str_HTML = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                Str_HTML = GetHttp(url);
            }
            else if (sttype == "shipin_link")
            {
                Str_HTML = shipin_link(strHTML, url);
            }
            return Str_HTML;
        }
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest(url);
        }
        public string http_title(string chtext)
        {
            // Applies tiqu with a single start marker and a single end marker, giving the text
            // between the first <title> and the following </title>.
            return tiqu(chtext, "<title>{tld}", "</title>{tld}");
        }
        public string http_price(string chtext, string s_url)
        {
            // tiqu returns most of the page when its markers are missing, so a result over 60
            // characters is taken to mean no price was found, and the totalValue pattern is tried
            // instead.
            string kdid = tiqu(chtext, "<span itemprop=\"lowPrice\">{tld}", "<{tld}");
            if (kdid.Length > 60)
            {
                kdid = "";
                kdid = tiqu(chtext, "totalValue: \"{tld}", "\"{tld}");
                // A second long result means neither pattern bounded a short price, and the method
                // returns an empty string.
                if (kdid.Length > 60)
                {
                    kdid = "";
                }
            }
            else
            {
                // Only a price from the first pattern gets the US$ prefix; a fallback value is
                // returned bare.
                kdid = "US$" + kdid;
            }
            return kdid;
        }
        /// <summary>
        /// For each line that has {ok123} after its first character, keeps the part before the
        /// marker. In lines built by jpg_to_url_forzhutu this part is the image URL. Every other
        /// line is dropped.
        /// </summary>
        public string JPG_Save_filename(string ailibaba_html)
        {
            string str = "";
            string abc = "";
            string[] Str = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string st in Str)
            {
                abc = st;
                if (abc.IndexOf("{ok123}") > 0)
                {
                    abc = Regex.Split(abc, "{ok123}", RegexOptions.IgnoreCase)[0];
                    str = str + abc + Environment.NewLine;
                }
            }
            // The next eight statements tidy the list. Doubled line breaks are collapsed twice.
            // The {end} and {str} sentinels then let Replace remove up to two breaks only at the
            // very end and at the very start. For example, NL a NL NL b NL becomes a NL b.
            str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            str = str.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            str = (str + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            str = (str + "{end}").Replace("{end}", "");
            str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
            str = ("{str}" + str).Replace("{str}" + Environment.NewLine, "{str}");
            str = str.Replace("{str}", "");
            return str;
        }
        /// <summary>
        /// Builds one file name for each non-empty input line, in the same order, so entry k of the
        /// result names non-empty line k of the URL list passed in.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            // The counter starts at 1001 and its first digit is dropped, giving three-digit
            // sequence numbers 001, 002 and so on.
            int ii = 1001;
            string ddr = "";
            string bb = "";
            string jpgtype = "jpg";
            string[] Str = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < Str.Length; i++)
            {
                if (Str[i] == "")
                {
                    continue;
                }
                string kds = Str[i];
                string ss = "";
                // A line of the form url{ok123}title{ok123}... contributes its title as a name
                // suffix, and only the URL part is used to find the extension.
                if (kds.IndexOf("{ok123}") > 0)
                {
                    string[] kdy = Regex.Split(kds, "{ok123}", RegexOptions.IgnoreCase);
                    Str[i] = kds = kdy[0];

                    ss = kdy[1];
                }
                // jpgtofilename ends its result with a line break. Appending another break
                // guarantees IndexOf finds one even when the result is empty.
                jpgtype = jpgtofilename(Str[i]) + Environment.NewLine;
                jpgtype = jpgtype.Substring(0, jpgtype.IndexOf(Environment.NewLine));
                // Drops everything up to a dot, at most three times, so a.b.jpg yields jpg. A name
                // without a dot is used whole as the extension.
                if (jpgtype.IndexOf(".") >= 0)
                {
                    jpgtype = jpgtype.Substring(jpgtype.IndexOf(".") + 1, jpgtype.Length - jpgtype.IndexOf(".") - 1);
                    if (jpgtype.IndexOf(".") >= 0)
                    {
                        jpgtype = jpgtype.Substring(jpgtype.IndexOf(".") + 1, jpgtype.Length - jpgtype.IndexOf(".") - 1);
                    }
                    if (jpgtype.IndexOf(".") >= 0)
                    {
                        jpgtype = jpgtype.Substring(jpgtype.IndexOf(".") + 1, jpgtype.Length - jpgtype.IndexOf(".") - 1);
                    }
                }
                // With prefix A, counter 1001 and the line x/p.jpg{ok123}red{ok123}{ok1234}.jpg,
                // this gives A001red.jpg.
                bb = Zdy_title + ii.ToString().Substring(1, ii.ToString().Length - 1) + ss + "." + jpgtype;
                if (ddr == "")
                {
                    ddr = bb + Environment.NewLine;
                }
                else
                {
                    ddr = ddr + bb + Environment.NewLine;
                }
                ii += 1;
            }
            // Applies the same line-break tidying as JPG_Save_filename.
            ddr = ddr.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            ddr = ddr.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            ddr = (ddr + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            ddr = (ddr + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            ddr = (ddr + "{end}").Replace("{end}", "");
            ddr = ("{str}" + ddr).Replace("{str}" + Environment.NewLine, "{str}");
            ddr = ("{str}" + ddr).Replace("{str}" + Environment.NewLine, "{str}");
            ddr = ddr.Replace("{str}", "");
            return ddr;
        }
        public void swte(string shtml, string name)
        {
            A0Fc kslx = new A0Fc();
            kslx.swte(shtml, name);
        }
        /// <summary>
        /// Removes &lt; &gt; \ / * : ? and double quotes, plus spaces and line breaks. Appending ""
        /// turns a null name into an empty string.
        /// </summary>
        public string flieformat(string name)
        {
            name = (name + "").Replace("<", "");
            name = (name + "").Replace(">", "");
            name = (name + "").Replace("\\", "");
            name = (name + "").Replace("/", "");
            name = (name + "").Replace("*", "");
            name = (name + "").Replace(":", "");
            name = (name + "").Replace("?", "");
            name = (name + "").Replace("\"", "");
            name = (name + "").Replace(" ", "");
            name = (name + "").Replace(Environment.NewLine, "");
            return name;
        }
        /// <summary>
        /// Builds a video URL from ids in the page's embedded data. A state value (default 6), a
        /// video id and a user id (default 0) are cut out with chained tiqu calls and placed into
        /// the video host's URL template. The result is empty unless the page has a ,"videoId": key
        /// after its first character.
        /// </summary>
        string shipin_link(string has_shtml, string url)
        {
            string shipin = has_shtml;
            string shipinlink = "";
            string aa = "";
            if(shipin.IndexOf(",\"videoId\":") > 0 & aa == "")
            {
                string state = ("6\"" + shipin);
                // If a state key is present, its value is cut between the key and the next quote
                // or closing markup; otherwise 6 is used.
                if (shipin.IndexOf("\"state\":\"") > 0)
                {
                    state = tiqu(shipin, "\"state\":\"", "");
                    state = tiqu(state, "", "\"");
                    state = tiqu(state, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                }
                else
                {
                    state = "6";
                }

                // Narrows the id in steps: first past the mainVideoId key, then before the first
                // quote, listed markup, comma or quote. Each end marker only cuts when it occurs
                // past index 0.
                string guid = shipin;
                guid = tiqu(guid, ",\"mainVideoId\":\"", "");
                guid = tiqu(guid, ",\"mainVideoId\":", "");
                guid = tiqu(guid, "", "\"");
                guid = tiqu(guid, "", "</div>{tld}http{tld}videoServerUrl{tld}</td>{tld}>{tld}><{tld}\"");
                guid = tiqu(guid, "", ",");
                guid = tiqu(guid, "", "\"");
                // If no quoted mainVideoId key appears past index 1, the id comes from whichever
                // videoID, videoid or videoId key is present, quoted or bare.
                if (shipin.IndexOf(",\"mainVideoId\":\"") <= 1)
                {
                    if (shipin.IndexOf(",\"videoID\":")>1 || shipin.IndexOf(",\"videoId\":") > 1 || shipin.IndexOf(",\"videoid\":")>1)
                    {
                        guid = shipin;
                        string bb = "";
                        bb = ",\"videoID\":\"";
                        // Swapping the key for the {tiqudian} placeholder and cutting after it
                        // moves the text past that key. Each of the six spellings is applied in
                        // turn if it is still present.
                        if (guid.IndexOf(bb) > 0) { guid = tiqu(guid.Replace(bb, "{tiqudian}"), "{tiqudian}", ""); }
                        bb = ",\"videoid\":\"";
                        if (guid.IndexOf(bb) > 0) { guid = tiqu(guid.Replace(bb, "{tiqudian}"), "{tiqudian}", ""); }
                        bb = ",\"videoid\":";
                        if (guid.IndexOf(bb) > 0) { guid = tiqu(guid.Replace(bb, "{tiqudian}"), "{tiqudian}", ""); }
                        bb = ",\"videoID\":";
                        if (guid.IndexOf(bb) > 0) { guid = tiqu(guid.Replace(bb, "{tiqudian}"), "{tiqudian}", ""); }
                        bb = ",\"videoId\":\"";
                        if (guid.IndexOf(bb) > 0) { guid = tiqu(guid.Replace(bb, "{tiqudian}"), "{tiqudian}", ""); }
                        bb = ",\"videoId\":";
                        if (guid.IndexOf(bb) > 0) { guid = tiqu(guid.Replace(bb, "{tiqudian}"), "{tiqudian}", ""); }
                        guid = tiqu(guid, "", "\"");
                        guid = tiqu(guid, "", "</div>{tld}http{tld}videoServerUrl{tld}</td>{tld}>{tld}><{tld}\"");
                        guid = tiqu(guid, "", ",");
                        guid = tiqu(guid, "", "\"");
                    }
                }
                string userId = shipin;
                // Without a quoted userId key, the user id is 0, which the length check below
                // accepts.
                if(shipin.IndexOf(",\"userId\":\"")>1)
                {
                    userId = tiqu(userId, ",\"userId\":\"", "");
                    userId = tiqu(userId, "", "\"");
                    userId = tiqu(userId, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                }
                else
                {
                    userId = "0";
                }
                // A guid of four characters or fewer, or a user id of one to four characters other
                // than 0, leaves the link empty.
                if (guid.Length > 4 & (userId.Length > 4 | userId=="0"))
                {
                    shipinlink = ("http://cloud.video.taobao.com/play/u/" + userId + "/p/2/e/" + state + "/t/1/" + guid + ".mp4");
                    aa = "C2_shipin.mp4";
                }
                else
                {
                    shipinlink="";
                    aa = "";
                }
            }
            if(shipinlink.Length<10 & has_shtml.IndexOf(".mp4")>0)
            {
                string[] Str_has = Regex.Split(has_shtml, ".mp4", RegexOptions.IgnoreCase);
                for (int i=0;i< Str_has.Length-1; i++)
                {
                    Str_has[i]=tiqu(Str_has[i], "<div {tld}</div>{tld}</span>{tld}</p>{tld}</ {tld}>{tld}\"{tld}'{tld}]{tld}}{tld}{{tld}[{tld}:", "");
                    if(Str_has[i].IndexOf("http")>0 & Str_has[i].Length<500 & Str_has[i].Length>10)
                    {
                        string heihe = ("http" + tiqu(Str_has[i], "http", "") + ".mp4" + Fuc.l);
                    }
                }
            }
            return shipinlink;
        }
        /// <summary>
        /// 内容解析
        /// </summary>
        public bool nr(string shtml, string url)
        {
            // Parses the page into download lists, or reads lists cached in it, and stores them in
            // pub.fie_ddr and pub.fie_name. Returns false when the URL list holds no http link or
            // when splitting throws.
            A0daohang kslx = new A0daohang();
            string kslxjpg = "";
            string kslxpic = "";
            string ailibaba_imgziti = "";
            bool bl = true;
            // Cleared first, so a parse that throws before the split leaves both null instead of
            // holding the previous page's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;

            string ti = kslx.http_title(shtml, url + "&lk={ml}");
            // The page title is appended after a {ti} marker unless the URL already has one. The
            // folder that load_path returns from this becomes pub.path_df, which is used below for
            // miaoshu.html and for the local links.
            string baseurl = (url + "&lk={ml}");
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                baseurl = (url + "?&lk={ml}&ttii={ti}" + ti + "&end=0");
            }
            pub.path_df = kslx.load_path(loadfile.tulaodiset("0", "", ""), baseurl);
            // Parses afresh only when ctrol_in_tiqu is 1 and the text has no {Str_jpg} block yet.
            // Without that marker, tiqu drops just its first 9 characters, so the length test then
            // asks for more than 59 characters. All three operands are evaluated because & does
            // not short-circuit.
            if (tiqu(shtml, "{Str_jpg}", "{end_Str_jpg}").Length > 50 & usr.ctrol_in_tiqu == 1 & shtml.IndexOf("{Str_jpg}") < 0)
            {
                // Closes unquoted .jpeg> endings with a quote and drops the thumbnail size suffix,
                // so the extractors find URLs ending at the image file.
                shtml = shtml.Replace(".jpeg>", ".jpeg\"");
                shtml = shtml.Replace(".jpeg_50x50.jpeg", ".jpeg");
                // Group A is the option images with their titles. The URL list and the names both
                // come from the same jpg_to_url_forzhutu output, so they stay in step.
                string ailibaba__html = A_zhutu(shtml, url);
                string ailibaba_imgziti2 = jpg_to_url_forzhutu(ailibaba__html);
                string savename = Save_filename(ailibaba_imgziti2, "A" + usr.half_filename("产品"));
                string jpgsavename = JPG_Save_filename(ailibaba_imgziti2);
                // Group B is the gallery images. The replacements strip webp and thumbnail
                // suffixes so each URL ends at the .jpg or .png file.
                string ailibaba_html2 = B_zhanshi(shtml, url);
                string ailibaba_img2 = jpg_to_url(ailibaba_html2);
                ailibaba_img2 = ailibaba_img2.Replace(".jpg_Q90.jpg_.webp", "");
                ailibaba_img2 = ailibaba_img2.Replace(".jpg_.webp", ".jpg");
                ailibaba_img2 = ailibaba_img2.Replace(".png_50x50.png", ".png");
                string savename2 = Save_filename(ailibaba_img2, "B" + usr.half_filename("展示"));
                // The description HTML is fetched from its own URL, unwrapped from its script
                // assignment and unescaped for the local copy. cheackneirong then removes links to
                // other items before the description's image URLs form group C.
                ailibaba_imgziti = miaoshu_html(shtml);
                ailibaba_imgziti = ailibaba_imgziti.Replace("window.productDescription='", "");
                ailibaba_imgziti = ailibaba_imgziti.Replace("\\'", "'");
                ailibaba_imgziti = ailibaba_imgziti.Replace("\\'", "'");
                string ailibaba_html3 = cheackneirong(miaoshu_html(shtml), url);
                ailibaba_html3 = ailibaba_html3.Replace(".jpeg>", ".jpeg\"");
                string ailibaba_img3 = jpg_to_url(ailibaba_html3);
                string shipinlink3 = "";
                string ipinname3 = "";
                // The video link is built the same way shipin_link builds it, but only from the
                // mainVideoId or videoId keys.
                if (shtml.IndexOf(",\"videoId\":") > 0)
                {
                    string state = ("6\"" + shtml);
                    if (shtml.IndexOf("\"state\":\"") > 0)
                    {
                        state = tiqu(shtml, "\"state\":\"", "");
                        state = tiqu(state, "", "\"");
                        state = tiqu(state, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                    }
                    else
                    {
                        state = "6";
                    }

                    string guid = shtml;
                    if(shtml.IndexOf(guid) > 1)
                    {
                        guid = tiqu(guid, ",\"mainVideoId\":\"", "");
                        guid = tiqu(guid, ",\"mainVideoId\":", "");
                    }
                    else
                    {
                        guid = tiqu(guid, ",\"videoId\":\"", "");
                        guid = tiqu(guid, ",\"videoId\":", "");
                    }
                    guid = tiqu(guid, "", "\"");
                    guid = tiqu(guid, "", "</div>{tld}http{tld}videoServerUrl{tld}</td>{tld}>{tld}><{tld}\"");
                    guid = tiqu(guid, "", ",");
                    guid = tiqu(guid, "", "\"");
                    string userId = shtml;
                    if (shtml.IndexOf(",\"userId\":\"") > 1)
                    {
                        userId = tiqu(userId, ",\"userId\":\"", "");
                        userId = tiqu(userId, "", "\"");
                        userId = tiqu(userId, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                    }
                    else
                    {
                        userId = "0";
                    }
                    if (guid.Length > 4 & (userId.Length > 4 | userId == "0"))
                    {
                        shipinlink3 = ("http://cloud.video.taobao.com/play/u/" + userId + "/p/2/e/" + state + "/t/1/" + guid + ".mp4");
                        ipinname3 = "C2_shipin.mp4";
                    }
                    else
                    {
                        shipinlink3 = "";
                        ipinname3 = "";
                    }
                }
                else
                {
                    shipinlink3 = "";
                    ipinname3 = "";
                }
                // A link shorter than eight characters counts as none, and shipin_link makes a
                // second attempt with its wider set of key spellings.
                if (shipinlink3.Length < 8)
                {
                    shipinlink3=shipin_link(shtml, url);
                }
                // Any link over four characters gets the fixed video file name, so the URL list
                // and the name list gain one entry each.
                if (shipinlink3.Length > 4)
                {
                    ipinname3 = "C2_shipin.mp4";
                }
                // ailibaba_imgziti becomes description HTML {t} description image URLs {t} their
                // file names, which is the three-part form tihuan expects.
                ailibaba_imgziti = ailibaba_imgziti + "{t}" + ailibaba_img3;
                string savename3 = Save_filename(ailibaba_img3, "C" + usr.half_filename("描述"));
                ailibaba_imgziti = ailibaba_imgziti + "{t}" + savename3;
                // The URL list and the name list are assembled in the same group order: A, B,
                // video, C. After both are split, matching positions pair a link with its file
                // name.
                kslxjpg = jpgsavename + Environment.NewLine + ailibaba_img2 + Environment.NewLine + shipinlink3 + Environment.NewLine + ailibaba_img3;
                kslxpic = savename + Environment.NewLine + savename2 + Environment.NewLine + ipinname3 + Environment.NewLine + savename3;

                // Blank lines left by empty groups are collapsed, and trailing breaks are trimmed
                // with the {end} sentinel as elsewhere.
                kslxjpg = kslxjpg.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                kslxpic = kslxpic.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                kslxjpg = kslxjpg.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                kslxjpg = (kslxjpg + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                kslxjpg = (kslxjpg + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                kslxjpg = (kslxjpg + "{end}").Replace("{end}", "");
                kslxpic = kslxpic.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                kslxpic = (kslxpic + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                kslxpic = (kslxpic + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                kslxpic = (kslxpic + "{end}").Replace("{end}", "");
                // Passes write_now the page text with the three results appended between marker
                // pairs inside a <scrip> block. This is the block the other branch reads back.
                kslx.write_now(shtml + "<scrip>{Str_jpg}" + kslxjpg + "{end_Str_jpg}!{Str_savename}" + kslxpic + "{end_Str_savename}{C_html_needwrite}" + ailibaba_imgziti + "{end_C_html_needwrite}</scrip>", url);
            }
            else
            {
                // On a cached pass, the same three sections are cut back out of the page text by
                // their marker pairs.
                kslxjpg = tiqu(shtml, "{Str_jpg}", "{end_Str_jpg}");
                kslxpic = tiqu(shtml, "{Str_savename}", "{end_Str_savename}");
                ailibaba_imgziti = tiqu(shtml, "{C_html_needwrite}", "{end_C_html_needwrite}");
            }

            kslxjpg = Fuc.qu_tou_wei(kslxjpg, Environment.NewLine);
            kslxpic = Fuc.qu_tou_wei(kslxpic, Environment.NewLine);

            kslxjpg = Fuc.qu_tou_wei(kslxjpg, Environment.NewLine);
            kslxpic = Fuc.qu_tou_wei(kslxpic, Environment.NewLine);
            try
            {
                // Both lists are split line by line, so index k of each array refers to the same
                // entry of the lists built above.
                pub.fie_ddr = Regex.Split(kslxjpg, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(kslxpic, Environment.NewLine, RegexOptions.IgnoreCase);

                // The rewritten description page is saved only when pic_bool allows group C and
                // FUC_yanshi_ing returns false. tihuan swaps each image URL for its local file
                // path under pub.path_df.
                if (usr.pic_bool("C") & !Fuc.FUC_yanshi_ing())
                {
                    File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(ailibaba_imgziti, pub.path_df), Encoding.GetEncoding("utf-8"));
                }
                if (pub.fie_ddr.Length < 1)
                {
                    bl = false;
                }
                else
                {
                    bl = true;
                }

            }
            catch
            {
                bl = false;
            }
            // The "(1" prefix means a missing http gives -1 and any real hit gives 2 or more, so
            // this returns false whenever the URL list has no http link.
            if (("(1" + kslxjpg).IndexOf("http") < 1)
            {
                return false;
            }
            return bl;
        }
        /// <summary>
        /// Returns empty unless imgextra or the second host string appears past index 0. In that
        /// case it returns the page text, or nothing in its place if the page has neither jpg nor
        /// the imgextra text. Following that comes every &lt;ul&gt; block that mentions this item's
        /// id, the second host and jpg.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string ddr = "";
            string ss = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)//如果页面没有图片，返回空值
            {
                ddr = "";
                ss = "";
            }
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                // The lazy match takes each <ul> element up to its first </ul>, so a nested list
                // is cut at the inner close.
                string RegexString = "<ul[\\s\\S]*?</ul>";
                MatchCollection matchCollection;
                matchCollection = Regex.Matches(ailibaba_html, RegexString, RegexOptions.IgnoreCase);
                if (matchCollection.Count > 0)
                {
                    for (int idx = 0; idx < matchCollection.Count; idx++)
                    {
                        if (matchCollection[idx].Value.IndexOf(get_itemid(url)) > 0 && matchCollection[idx].Value.IndexOf("c.aliimg.com") > 0 && matchCollection[idx].Value.IndexOf("jpg") > 0)
                        {
                            // Appending the Match object uses its ToString, which returns the
                            // matched text.
                            ss = ss + matchCollection[idx];
                        }
                    }
                }
                ddr = ss + ddr;
            }
            return ddr;
        }
        /// <summary>
        /// Rewrites description HTML for local viewing, using the three-part text nr builds: the
        /// HTML, the image URLs, and their file names.
        /// </summary>
        public string tihuan(string C_html_needwrite, string path)
        {
            // The two extra {t} guarantee at least three parts even when the input has none, so
            // the index reads below cannot fail. For html{t}u1{t}n1 the parts are html, u1 and n1.
            string[] C_html_need = Regex.Split(C_html_needwrite + "{t}{t}", "{t}", RegexOptions.IgnoreCase);
            string fie_name = C_html_need[0];
            string fie_ddr = C_html_need[1];
            string fie_savename = C_html_need[2];
            string[] kslx1 = Regex.Split(fie_ddr + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            string[] kslx2 = Regex.Split(fie_savename + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i <= kslx1.Length; i++)
            {
                if (path == "" || i >= kslx2.Length)
                {
                    break;
                }
                if ((kslx1[i] ?? "").Length > 0)
                {
                    if ((kslx2[i] ?? "").Length > 0)
                    {
                        fie_name = (fie_name ?? "").Replace(kslx1[i], "FILE:///" + path + kslx2[i]);
                    }

                }
            }
            // Strips the script wrapper: the leading assignment, and, through the {e} sentinel, a
            // closing quote or <br> only at the very end of the text.
            fie_name = (fie_name ?? "").Replace("var desc='", "");
            fie_name = (fie_name + "{e}").Replace("';  <br>{e}", "");
            fie_name = (fie_name + "{e}").Replace("<br>{e}", "");
            fie_name = (fie_name + "{e}").Replace("  <br>{e}", "");
            fie_name = (fie_name + "{e}").Replace("'{e}", "");
            fie_name = (fie_name + "{e}").Replace("{e}", "");
            // Runs when path has more than three characters. After https links are changed to
            // http, it deletes up to 30 href attributes, then 30 src attributes, then 30 quoted
            // strings that still point at http addresses.
            if ((path + "2").Length > 5)
            {
                fie_name = fie_name.Replace("https://", "http://");
                for (int i = 0; i < 30; i++)
                {
                    // An IndexOf result of 1 or less ends the loop, so a match at index 0 or 1 is
                    // left in place.
                    if (fie_name.IndexOf("href=\"http://") <= 1)
                    {
                        break;
                    }
                    string fie_name2 = tiqu(fie_name, "href=\"http://", "\"");
                    // Replace removes every copy of that exact attribute, so repeated links take
                    // one pass.
                    fie_name = fie_name.Replace("href=\"http://" + fie_name2 + "\"", "");
                }
                for (int i = 0; i < 30; i++)
                {
                    if (fie_name.IndexOf("src=\"http://") <= 1)
                    {
                        break;
                    }
                    string fie_name2 = tiqu(fie_name, "src=\"http://", "\"");
                    fie_name = fie_name.Replace("src=\"http://" + fie_name2 + "\"", "");
                }
                for (int i = 0; i < 30; i++)
                {
                    if (fie_name.IndexOf("\"http://") <= 1)
                    {
                        break;
                    }
                    string fie_name2 = tiqu(fie_name, "\"http://", "\"");
                    fie_name = fie_name.Replace("\"http://" + fie_name2 + "\"", "");
                }
            }
            return fie_name;
        }
        /// <summary>
        /// Returns the gallery section. It prefers the JSON imagePathList array, rewrapped in
        /// quotes so each entry is quote-delimited for jpg_to_url. Otherwise it uses the HTML
        /// between the listed viewer markers.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string ddr = "";
            bool canshi = false;
            if (shtml.IndexOf("\"imagePathList\":[\"") > 0)
            {

                ddr = tiqu(shtml, "\"imagePathList\":[\"", "\"],\"");
                ddr = "\"" + ddr + "\"";
                // The array is accepted only if it names a .jpg or .png file past its first
                // character.
                if (ddr.ToLower().IndexOf(".jpg") > 0 || ddr.ToLower().IndexOf(".png") > 0)
                {
                    canshi = true;
                }
            }
            if (!canshi)
            {
                ddr = tiqu(shtml, "ui-image-viewer-thumb-wrap{tld}id=\"zoom-in-tips\"{tld}\",\"serviceName\":\"{tld},\"sendGoodsCountryFullName\":\"", "divShareURL\"{tld}class=\"prod-id\"{tld}topSelling-seller-product{tld}first-screen.png{tld}\"]},\"");


            }
            return ddr;
        }
        /// <summary>
        /// 功能         根据指定的模式 提取之间的内容
        /// </summary>
        /// <param name="shtml">原始内容</param>
        /// <param name="bfji">检索的开头内容 以：“{tld}”分割的多个内容</param>
        /// <param name="btji">检索的结束内容 以：“{tld}”分割的多个内容</param>
        public string tiqu(string shtml, string bfji, string btji)
        {
            // Start markers apply in order, each moving the text past that marker's first
            // occurrence. A marker found at index 0, or not found at all, drops the first
            // marker-length characters. No cut happens if it would leave nothing.
            string[] Str = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < Str.Length; i++)
            {
                if (Str[i] != "")
                {
                    int jkk = Str[i].Length;
                    int a = shtml.IndexOf(Str[i]);
                    if (a < 1)
                    {
                        a = 0;
                        a = a + jkk;
                    }
                    else
                    {
                        a = a + jkk;
                    }
                    int js = shtml.Length;
                    if (js - a > 0)
                    {
                        shtml = shtml.Substring(a, js - a);
                    }
                }
            }

            // End markers also apply in order, each keeping the text before that marker's first
            // occurrence. A marker that is absent or at index 0 changes nothing. For
            // <title>Shoe</title>x with <title> and </title>, the result is Shoe.
            string[] Str1 = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < Str1.Length; i++)
            {
                if (Str1[i] != "")
                {
                    int b = 0;
                    int a = shtml.IndexOf(Str1[i]);
                    if (a - b > 0)
                    {
                        shtml = shtml.Substring(b, a - b);
                    }
                }
            }
            return shtml;
        }
        /// <param name="shtml">当前源码</param>
        /// <param name="url">原始网址</param>
        public string A_zhutu(string shtml, string url)
        {
            // Cuts the option-image section from the page; empty text gives an empty result.
            if (shtml == "")
            {
                return "";
            }
            string ddr = shtml;
            // The first try ends at the shipping panel or at </ul>. If the result has no CDN host
            // text past index 0, a second try uses a shorter start list and can also end at the
            // skuPriceList key.
            ddr = tiqu(shtml, "product-info-operation{tld}product-info-sku{tld}j-sku-list-2{tld},\"skuPropertyId\":{tld},\"skuPropertyId\":{tld}\"productSKUPropertyList\":{tld}product-info-operation{tld}product-info-sku{tld}recommendGpsScenarioOtherSellerProducts{tld}j-sku-list-1", "product-info-shipping-pnl{tld}</ul>");
            if (ddr.IndexOf(".alicdn.com") < 1)
            {
                ddr = tiqu(shtml, "product-info-operation{tld}product-info-sku{tld}j-sku-list-2{tld},\"skuPropertyId\":{tld},\"skuPropertyId\":{tld}\"productSKUPropertyList\":", "product-info-shipping-pnl{tld},\"skuPriceList\":{tld}</ul>");
            }
            if (ddr == "")
            {
                return "";
            }
            return ddr;
        }

        /// <summary>
        /// Downloads the description document. Its URL comes from a descUrl script variable or a
        /// descriptionUrl JSON field, cut before whichever of ; or quote comes first. Returns empty
        /// when neither source is present.
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            string value = "";
            if (newtext.IndexOf("window.runParams.descUrl=\"") > 0)
            {
                value = pub.GetHttpWebRequest(tiqu(newtext, "window.runParams.descUrl=\"{tld}", ";{tld}\""));
            }
            else if (newtext.IndexOf("\"descriptionUrl\":\"http") >= 0)
            {
                value = pub.GetHttpWebRequest(tiqu(newtext, "\"descriptionUrl\":\"{tld}", ";{tld}\""));
            }
            else
            {
                value = "";
            }
            return value;
        }
        /// <summary>
        /// Deletes anchor elements that mention detail or item and have an href="http attribute.
        /// Anchors that mention this item's id after &amp;id= or ?id=, name id.html, or link to #
        /// are kept.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            string RegexString = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string id = get_itemid(url);
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            MatchCollection matchCollection;
            matchCollection = Regex.Matches(newtext, RegexString, RegexOptions.IgnoreCase);
            for (int i = 0; i < matchCollection.Count; i++)
            {
                // Only anchors longer than 23 characters are checked, and nothing is removed when
                // the id is empty or is 80 characters or longer.
                if (id != "" && matchCollection[i].Value.Length - 3 > 20 && id.Length < 80)
                {
                    RegexString = matchCollection[i].Value;
                    if ((RegexString.IndexOf("detail") > 0 || RegexString.IndexOf("item") > 0) && RegexString.IndexOf("href=\"http") > 0 && !(RegexString.IndexOf("&id=" + id) > 0 || RegexString.IndexOf("?id=" + id) > 0 || RegexString.IndexOf("href=\"#") > 0 || RegexString.IndexOf(id + ".html") > 0))
                    {
                        newtext = newtext.Replace(matchCollection[i].Value, "");
                    }
                }
            }
            return newtext;
        }
        public bool Validatedata(string input)
        {
            // Returns true if an http or https URL appears anywhere in the input, since the
            // pattern is not anchored.
            return Regex.IsMatch(input, "http(s)?://([\\w+\\.])+[\\w-]+(//[\\w-.//?%&=]*)?");
        }
        /// <summary>
        /// Extracts the item id. Item and store paths are first rewritten into an id= query, then
        /// the text after ?id= or &amp;id= is taken up to the next &amp;.
        /// </summary>
        public string get_itemid(string url)
        {
            string newUrl = null;
            newUrl = (newUrl ?? "");
            if (url.IndexOf("aliexpress.com/item") > 0 && url.IndexOf(".html") > 0)
            {
                string[] kds = Regex.Split(url, "/", RegexOptions.IgnoreCase);
                for (int i = 0; i < kds.Length; i++)
                {
                    if (kds[i].IndexOf(".html") > 0)
                    {
                        url = ("http://pt.aliexpress.com/item/sampleuser/" + kds[i]);
                        break;
                    }
                }
                // Regex.Replace treats .htm as a pattern, so 123.html becomes ?&&id=123&&&&l, from
                // which 123 is taken below.
                url = Regex.Replace(url, "http://pt.aliexpress.com/item/sampleuser/", "?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
            }
            if (url.IndexOf("/store/product") > 0 && url.IndexOf(".html") > 0)
            {
                string[] kds = Regex.Split(url, "/", RegexOptions.IgnoreCase);
                for (int i = 0; i < kds.Length; i++)
                {
                    if (kds[i].IndexOf(".html") > 0)
                    {
                        url = ("http://pt.aliexpress.com/item/sampleuser/" + kds[i]);
                        break;
                    }
                }
                url = Regex.Replace(url, "http://pt.aliexpress.com/item/sampleuser/", "?&&id=", RegexOptions.IgnoreCase);
                url = Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
            }
            int num;
            num = 0;
            num = url.IndexOf("?id=");
            if (num <= 0)
            {
                num = url.IndexOf("&id=");
            }
            if (num > 0)
            {
                newUrl = url.Substring(num + 4, url.Length - num - 4);
            }
            // With no id found, the result is the single character &. Appending & also lets an id
            // at the end of the URL be cut cleanly.
            newUrl = newUrl + "&";
            num = newUrl.IndexOf("&");
            if (num > 1)
            {
                newUrl = newUrl.Substring(0, num);
            }
            return newUrl;
        }
        /// <summary>
        /// Builds and creates the folder path_df\site_id\. Doubled backslashes are collapsed, so
        /// D:\out\ with aliexpress and 123 gives D:\out\aliexpress_123\. Creation errors are
        /// swallowed, and the path is still returned.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string filename = null;
            string ___id = get_itemid(url);
            string Stream = null;
            filename = get_baselink(url);
            Stream = path_df + "\\" + filename + "_" + ___id + "\\";
            Stream = Stream.Replace("\\\\", "\\");
            Stream = Stream.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(Stream);
            }
            catch
            {
            }
            return Stream;
        }
        public string get_baselink(string url)
        {
            string fileName = null;
            int a = 0;
            if (url.IndexOf("aliexpress.com/item") >= 0 || url.IndexOf("/store/product") >= 0)
            {
                fileName = "aliexpress";
            }
            else if (url.IndexOf("item.taobao.com") >= 0)
            {
                fileName = "TaoBao";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                fileName = "Tmall";
            }
            else
            {
                fileName = url;
                a = fileName.IndexOf("?");
                if (a < 1)
                {
                    a = fileName.IndexOf("#");
                }
                if (a < 1)
                {
                    a = fileName.IndexOf("&");
                }
                if (a > 0)
                {
                    fileName = fileName.Substring(0, a);
                }
                // The padding lets Substring(0, 7) run on names shorter than seven characters.
                if ((fileName + "11111111111").Substring(0, 7) == "http://")
                {
                    fileName = fileName.Substring(7, fileName.Length - 7);
                }
            }
            // Unsafe characters are swapped for _ or words, so host/p.htm?x=1 ends as host_p_htm.
            // Longer results keep their last 50 characters.
            fileName = fileName.Replace(":", "_");
            if (fileName == "")
            {
                fileName = "test";
            }
            fileName = fileName.Replace("?", "§");
            fileName = fileName.Replace("*", "♥");
            fileName = fileName.Replace("#", "");
            fileName = fileName.Replace("/", "_");
            fileName = fileName.Replace(".", "_");
            fileName = fileName.Replace("/", "_");
            fileName = fileName.Replace("=", "den");
            fileName = fileName.Replace("&", "lian");
            fileName = fileName.Replace("\\", "_");
            fileName = fileName.Replace("\"", "_");
            fileName = fileName.Replace("<", "_");
            fileName = fileName.Replace(">", "_");
            fileName = fileName.Replace("|", "_");
            if (fileName.Length > 50)
            {
                fileName = fileName.Substring(fileName.Length - 50, 50);
            }
            return fileName;
        }

        /// <summary>
        /// Returns the file-name part of each URL line, one per line. It takes the first path
        /// segment holding ? past index 0, or else the last segment, then cuts at the first ? after
        /// ( and ) have also become ?. For example, h/x/p.jpg?w=1 gives p.jpg, and a segment that
        /// is just ? becomes _.jpg.
        /// </summary>
        public string jpgtofilename(string newtext)
        {
            string kds = "";
            string jpgto = "";
            string[] showJPG = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string showJPG1 in showJPG)
            {
                kds = showJPG1;
                if (kds != "")
                {
                    string[] jpgtothree;
                    jpgtothree = Regex.Split(kds, "/", RegexOptions.IgnoreCase);
                    for (int iii = 0; iii < jpgtothree.Length; iii++)
                    {
                        if (jpgtothree[iii].IndexOf("?") > 0 || jpgtothree[iii].IndexOf("?") > 0 || iii == jpgtothree.Length - 1)
                        {
                            kds = jpgtothree[iii];
                            break;
                        }
                    }
                    kds = kds.Replace("/", "?");
                    kds = kds.Replace("(", "?");
                    kds = kds.Replace(")", "?");
                    if (kds == "?")
                    {
                        kds = "_.jpg";
                    }
                    if (kds.IndexOf("?") > 0)
                    {
                        kds = kds.Substring(0, kds.IndexOf("?"));
                    }
                }
                if (kds != "")
                {
                    jpgto = jpgto + kds + Environment.NewLine;
                }
            }
            return jpgto;
        }
        /// <summary>
        /// Reads option images in two formats: an HTML list split on &lt;/li&gt;, or a JSON array
        /// split at object boundaries. It emits lines of the form
        /// url{ok123}title{ok123}{ok1234}.ext. The title is the cleaned option name, set empty when
        /// it reads as the picture.
        /// </summary>
        public string jpg_to_url_forzhutu(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string savestr = "";
            if (newtext.IndexOf("src=\"") > 0 && newtext.IndexOf("</li>") > 0)
            {
                string[] kslxjpg = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int i = 0; i < kslxjpg.Length; i++)
                {
                    // Only entries with a 50x50 thumbnail are used, and the size suffixes are
                    // removed from the URL.
                    if (kslxjpg[i].IndexOf("50x50.jpg") > 0)
                    {
                        string str10id = tiqu(kslxjpg[i], "sku-value{tld}title=\"", "\"");
                        if (str10id == "as the picture")
                        {
                            str10id = "";
                        }
                        string ailibaba_img = tiqu(kslxjpg[i], "src=\"{tld}", "\"{tld}");
                        if (ailibaba_img == kslxjpg[i])
                        {
                            ailibaba_img = "";
                        }
                        ailibaba_img = ailibaba_img.Replace("&atilde;", "%C3%A3");
                        ailibaba_img = ailibaba_img.Replace("&ccedil;", "a%C3%A7");
                        ailibaba_img = ailibaba_img.Replace(".jpg_50x50.jpg", ".jpg");
                        ailibaba_img = ailibaba_img.Replace(".jpeg_50x50.jpeg", ".jpeg");
                        ailibaba_img = ailibaba_img.Replace(".jpg_640x640.jpg", ".jpg");
                        bool bliiii = true;
                        if (ailibaba_img.Length > 20)
                        {
                            // The {ddd} prefix is five characters long, so an IndexOf result below
                            // 5 means linkjpg is absent from savestr.
                            bliiii = ("{ddd}" + savestr).IndexOf("linkjpg") < 5 ? true : false;
                        }
                        if (ailibaba_img.IndexOf("jpg") > 0 & bliiii)
                        {
                            savestr = (savestr + ailibaba_img + "{ok123}" + flieformat( str10id) + "{ok123}{ok1234}.jpg" + Environment.NewLine);
                        }
                    }
                }
            }
            else if (newtext.IndexOf("\"},{\"") > 0 && newtext.IndexOf("\",\"skuPropertyImagePath\":\"") > 0)
            {
                // Object boundaries become {gegege} so that each option's fields land in one
                // piece.
                newtext = newtext.Replace("\"},{\"", "{gegege}");
                string[] kslxjpg = Regex.Split(newtext, "{gegege}", RegexOptions.IgnoreCase);
                string str10idh = "";
                for (int i = 0; i < kslxjpg.Length; i++)
                {
                    if ((kslxjpg[i].ToLower().IndexOf(".jpg") > 0 || kslxjpg[i].ToLower().IndexOf(".png") > 0) & kslxjpg[i].IndexOf("\"skuPropertyValueTips\":\"") > 0)
                    {
                        string str10id = kslxjpg[i];
                        // The last piece is first cut at the skuVal key, so text after the final
                        // option is left out.
                        if (i == kslxjpg.Length - 1) { str10id = tiqu(str10id, "", "\"skuVal\":"); }
                        str10id = tiqu(str10id, "\"skuPropertyValueTips\":\"{tld}\"skuPropertyTips\":\"", "\"{tld}]{tld}}");
                        if (str10id == "as the picture")
                        {
                            str10id = "";
                        }
                        // Renaming the summary-image key to src=" lets the same tiqu call used for
                        // the HTML format pick out the URL.
                        kslxjpg[i] = kslxjpg[i].Replace("\"skuPropertyImageSummPath\":\"", "src=\"");
                        string ailibaba_img = tiqu(kslxjpg[i], "src=\"{tld}", "\"{tld}");
                        str10idh = str10idh + ailibaba_img;
                        if (ailibaba_img == kslxjpg[i] && ailibaba_img.Length > 10 && str10idh.IndexOf(ailibaba_img) > 0) { ailibaba_img = ""; }
                        ailibaba_img = ailibaba_img.Replace("&atilde;", "%C3%A3");
                        ailibaba_img = ailibaba_img.Replace("&ccedil;", "a%C3%A7");
                        ailibaba_img = ailibaba_img.Replace(".jpg_50x50.jpg", ".jpg");
                        ailibaba_img = ailibaba_img.Replace(".jpg_640x640.jpg", ".jpg");
                        ailibaba_img = ailibaba_img.Replace(".png_50x50.png", ".png");
                        ailibaba_img = ailibaba_img.Replace(".png_640x640.pngg", ".png");
                        bool bliiii = true;
                        if (ailibaba_img.IndexOf("jpg") > 0 & bliiii)
                        {
                            savestr = (savestr + ailibaba_img + "{ok123}" + flieformat( str10id) + "{ok123}{ok1234}.jpg" + Environment.NewLine);
                        }
                        else if (ailibaba_img.IndexOf("png") > 0 & bliiii)
                        {
                            savestr = (savestr + ailibaba_img + "{ok123}" + flieformat( str10id) + "{ok123}{ok1234}.png" + Environment.NewLine);
                        }
                    }
                }
            }
            A0daohang kslx = new A0daohang();
            savestr = kslx.qutouwei(savestr, Environment.NewLine, Environment.NewLine);
            return savestr;
        }
        /// <summary>
        /// Collects image URLs from free text. It takes http links up to a quote, caret or
        /// whitespace whose text names an image extension, removes size suffixes, drops .php links
        /// and skips repeats.
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            // Line breaks become quotes, and a closing quote is added, so the last URL has the
            // terminator the regex needs.
            newtext = newtext.Replace(Environment.NewLine, "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            newtext = newtext.Replace(".jpeg_50x50.jpeg", ".jpeg_50x50.jpeg");
            if (newtext.Length < 20)
            {
                return "";
            }
            string savestr;
            savestr = "";
            if (newtext.IndexOf("http") > 0)
            {
                string RegexString;
                // The class ['"^\s] includes a literal caret. The terminator is part of each match
                // and is removed by the Substring below.
                RegexString = "http(.*?)['\"^\\s]";
                MatchCollection matchCollection;
                matchCollection = Regex.Matches(newtext, RegexString, RegexOptions.IgnoreCase);
                for (int idx = 0; idx < matchCollection.Count; idx++)
                {
                    string checktypes = matchCollection[idx].Value.ToLower();
                    if (checktypes.IndexOf(".jpg") > 0 || checktypes.IndexOf(".gif") > 0 || checktypes.IndexOf(".tif") > 0 || checktypes.IndexOf(".png") > 0 | checktypes.IndexOf(".jpeg") > 0 | checktypes.IndexOf(".bmp") > 0 || checktypes.IndexOf(".jpeg") > 0)
                    {
                        int iiods;
                        iiods = matchCollection[idx].Value.Length;
                        iiods = iiods - 1;
                        string matchef;
                        matchef = matchCollection[idx].Value.Substring(0, iiods);

                        if (iiods > 5)
                        {
                            matchef = matchef.Replace(".jpg_400x400.", ".");
                            int kdjjj = jpgtofilename(matchef).Length;
                            // Anything from {ok123} on is dropped so that only the URL is kept.
                            if (matchef.IndexOf("{ok123}") > 0)
                            {
                                matchef = Regex.Split(matchef, "{ok123}", RegexOptions.IgnoreCase)[0];
                            }
                            matchef = matchef.Replace(".jpg_640x640.jpg", ".jpg");
                            bool bliiii = true;


                            if (matchef.Length > 20)
                            {
                                // The five-character {ddd} prefix puts any hit inside savestr at
                                // index 5 or more, so a result below 5 means the URL is new. URLs
                                // of 20 characters or fewer are not checked for repeats.
                                bliiii = ("{ddd}" + savestr).IndexOf(matchef) < 5 ? true : false;
                            }
                            bliiii = matchef.IndexOf(".php") < 0 ? (bliiii ? true : false) : false;
                            if ((matchef.IndexOf("jpg") > 0 | matchef.IndexOf("png") > 0 | matchef.IndexOf("jpeg") > 0) & bliiii)
                            {
                                savestr = (savestr + matchef + Environment.NewLine);

                            }
                        }
                    }
                }
            }
            // Applies the same line-break tidying as JPG_Save_filename.
            if (savestr != null)
            {
                savestr = savestr.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (savestr != null)
                {
                    savestr = savestr.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    savestr = savestr.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    savestr = (savestr + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    savestr = (savestr + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    savestr = (savestr + "{end}").Replace("{end}", "");
                    savestr = ("{str}" + savestr).Replace("{str}" + Environment.NewLine, "{str}");
                    savestr = ("{str}" + savestr).Replace("{str}" + Environment.NewLine, "{str}");
                    savestr = savestr.Replace("{str}", "");
                }
            }

            return savestr;
        }

    }
}
