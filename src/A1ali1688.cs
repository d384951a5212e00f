/*
 * Turns the HTML of one marketplace product page into download lists and text records. nr is the
 * main pass: it gathers main (A), gallery (B) and description (C) image URLs plus a video link,
 * pairs each URL with a generated save name, writes description HTML and a caption text file under
 * pub.path_df, and hands the URL and name lists to the rest of the program through pub.fie_ddr and
 * pub.fie_name. samlldh is a string-keyed entry point onto the same helpers. Nearly every
 * extraction goes through tiqu, which narrows text by chains of "{tld}"-separated start and end
 * markers. Results travel as plain strings joined by ";", newlines, "{tld}", "{bigtu}", "{d}" or
 * "{t}", and lists built side by side keep one slot per item, even an empty one, so that position
 * k in one list matches position k in another.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace allanor
{
    class A1ali1688
    {
        /// <summary>
        /// Set to 1 by nr when the page text holds the escaped wirelessLabelText key; nothing shown
        /// here sets it back to 0, so it stays 1 for later pages handled by the same instance.
        /// </summary>
        private int PUID001;

        #region  判断
        /// <summary>
        /// Chooses one helper by sttype and returns its result as a string; "nr" and "nr_check"
        /// both return nr's bool as "True" or "False", "csv_able" answers "ok" without reading the
        /// inputs, and an unknown sttype gives "". The get_itemid, get_baselink and GetHttp
        /// branches read only url, cid reads only strHTML, and the others read both.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string retatr = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                retatr = nr(strHTML, url).ToString();
            }
            else if (sttype == "csv_able")
            {
                retatr = "ok";
            }
            else if (sttype == "http_title")
            {
                retatr = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                retatr = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                retatr = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                retatr = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                retatr = GetHttp(url);
            }

            else if (sttype == "leibie")
            {
                retatr = leibie(strHTML, url);
            }
            else if (sttype == "ComboInfo")
            {
                retatr = ComboInfo(strHTML, url);
            }

            else if (sttype == "cid")
            {
                retatr = cid(strHTML);
            }

            else if (sttype == "shipin_link")
            {
                retatr = shipin_link(strHTML, url);
            }
            return retatr;
        }
        #endregion
        #region
        /// <summary>
        /// Reads the skuMap JSON embedded in the page and emits one line per combination,
        /// "key{d}price{fzshow}" plus a newline. It returns null, not "", when the first piece
        /// already fails the checks, because the accumulator starts as null.
        /// </summary>
        public string ComboInfo(string strHTML, string url)
        {
            string hebinggoumai = null;
            // The skuMap body is cut after ',"skuMap":' and before the first "</script>" and then
            // before "}}}},\"", and the entries are split on the '},"' that closes each one.
            string[] doudou = Regex.Split(tiqu(strHTML,",\"skuMap\":{tld}", "</script>{tld}}}},\""), "},\"", RegexOptions.IgnoreCase);
            for (int j = 0; j < doudou.Length; j++)
            {
                // Parsing stops at the first piece shorter than 20 characters or without "price"
                // after its first character, so a trailing fragment ends the list instead of
                // producing an empty line.
                if ((doudou[j] ?? "").Length < 20)
                {
                    break;
                }
                if ((doudou[j] ?? "").IndexOf("price") < 1)
                {
                    break;
                }
                // Appending the separator guarantees that mmmm has at least two elements, so
                // mmmm[1] is safe even when a piece lacks the price marker.
                string[] mmmm = Regex.Split(doudou[j] + "\":{\"price\":\"", "\":{\"price\":\"", RegexOptions.IgnoreCase);
                string m1 = mmmm[0];
                // The "{e}" sentinel marks the start of the string so that only a leading '{";'
                // and then a leading ";" are stripped, never the same text further inside the key;
                // the last replace removes the sentinel.
                m1 = ("{e}" + m1).Replace("{e}{\";", "");
                m1 = ("{e}" + m1).Replace("{e};", "");
                m1 = ("{e}" + m1).Replace("{e}", "");
                //中间值
                string m2 = tiqu(mmmm[1] + "\"", "", "priceCent{tld}\"");
                // Each line ends in "{fzshow}" and a newline, so callers can split on either; the
                // price part is the text up to "priceCent" or the next quote.
                hebinggoumai = hebinggoumai + m1 + "{d}" + m2 + "{fzshow}" + Environment.NewLine;
            }
            return hebinggoumai;
        }
        #endregion

        #region
        /// <summary>
        /// Turns a ";"-joined list into newline-separated lines and folds the blank lines that
        /// empty slots leave behind. For example "a;;b" becomes "a", newline, newline, "b" and then
        /// "a" newline "b"; a leftover "{e}" marker also becomes a line break.
        /// </summary>
        public string load_format(string str)
        {
            string sr = str;
            string fge = Environment.NewLine;
            return sr.Replace(";", Environment.NewLine).Replace(fge + fge + fge, Environment.NewLine).Replace(fge + fge, Environment.NewLine).Replace(fge + fge, Environment.NewLine).Replace(fge + "{e}", Environment.NewLine).Replace("{e}", Environment.NewLine);
        }
        #endregion
        #region
        /// <summary>
        /// Builds one "{bigtu}"-terminated record per option group from the sku markup, or returns
        /// the image links or save names alone when shuxing is "A_jpg" or "A_savename". Each record
        /// holds six "{tld}"-separated fields: shuxing + "001", then the sku names, texts, image
        /// links, save names and generated names, each a ";"-joined list.
        /// </summary>
        public string leibie_key_fortext(string strHTML, string shuxing)
        {
            string retatr = "";
            string aa1 = null;
            string retatr_csv = "";
            string aa3indi_jipan = "";
            string aa3indi_pic = "";
            string aa3indi_filename = "";
            // The region begins after successive markers near the QR-code block and ends at the
            // size title; markers that are missing are skipped by tiqu, so a page without them
            // yields most of its text.
            aa1 = tiqu(strHTML, "class=\"qrcode-scan\">{tld}data-mod-type{tld}uerySaleCountURL", "  <span class=\"obj-title\">尺码</span>{tld}");

            // Pages whose options use "skuName" instead of "name", or that lack the name marker,
            // are rewritten into the same shape as the common layout so that the loop below can
            // read them; the appended "</li></ul>" closes the last group for the split.
            if (aa1.IndexOf("onfig='{\"name\":\"") < 0 || aa1.IndexOf("data-sku-config='{\"skuName\"") > 0)
            {
                //部分协议价的网站
                aa1 = aa1.Replace("onfig='{\"skuName\":\"", "onfig='{\"name\":\"");
                aa1 = aa1.Replace("obj-sku", "obj-leading");
                aa1 = aa1 + "</li></ul>";

            }
            if (aa1.IndexOf("onfig='{\"name\":\"") > 0)
            {
                string[] aa2 = Regex.Split(aa1, "</ul>", RegexOptions.IgnoreCase);
                for (int i = 0; i < aa2.Length; i++)
                {
                    // The loop stops at the first block without an obj-leading marker, so option
                    // groups after a gap are not read.
                    if (aa2[i].IndexOf("obj-leading\"") <= 0)
                    {
                        break;
                    }
                    // The first field repeats shuxing with "001" added; leibie_qiqucolor depends
                    // on this when it looks for its group label inside a record.
                    retatr_csv = shuxing + "001";//数量很重要


                    if (aa2[i].IndexOf("'{\"name\":\"") > 0)
                    {
                        // The five sku calls each scan the same block again and return lists with
                        // one ";"-terminated slot per item, so the fields line up item by item.
                        aa3indi_jipan = aa3indi_jipan + retatr_csv + "{tld}" + sku(aa2[i], "data_value") + "{tld}" + sku(aa2[i], "data_text");
                        aa3indi_jipan = aa3indi_jipan + "{tld}" + sku(aa2[i], "imglink") + "{tld}" + sku(aa2[i], "img_filename") + "{tld}" + sku(aa2[i], "imgtbi") + "{bigtu}";

                        aa3indi_pic = aa3indi_pic + sku(aa2[i], "imglink");
                        aa3indi_filename = aa3indi_filename + sku(aa2[i], "img_filename");
                    }
                }
            }
            else
            {
                retatr = "";
            }
            #region 分类返回
            // With any other shuxing, including "" and group labels, the full record string is
            // returned, and it is "" when no group was found.
            switch (shuxing)
            {
                case "A_jpg":
                    retatr = load_format(aa3indi_pic);
                    break;
                case "A_savename":
                    retatr = load_format(aa3indi_filename);
                    break;
                default:
                    retatr = aa3indi_jipan;
                    break;
            }
            #endregion
            return retatr;
        }
        #endregion
        #region
        /// <summary>
        /// Packs everything the category view needs into one string: sku records from leibie_key,
        /// then "{fege123}", the gallery save names and "{d}" and their generated names, then
        /// "{d}{fege123}", the brand property, "{fege123}" and the price. Newlines in the gallery
        /// lists are turned into ";" so that the "{d}" and "{fege123}" fields stay on one line.
        /// </summary>
        public string leibie(string strHTML, string url)
        {
            string jipan = leibie_key(strHTML, "");
            string zhanshitu = jpg_to_url(B_zhanshi(strHTML, url));
            string miaoshu = Save_filename(zhanshitu, "B" + usr.half_filename("展示"));
            miaoshu = miaoshu.Replace(Environment.NewLine, ";");
            zhanshitu = zhanshitu.Replace(Environment.NewLine, ";");
            string redian = FC_gxsx(strHTML);
            string redian2 = FC_price(strHTML, url);
            jipan = jipan + "{fege123}" + miaoshu + "{d}" + tbi_fenhao(zhanshitu) + "{d}{fege123}" + redian + "{fege123}" + redian2;
            return jipan;
        }
        #endregion
        #region
        /// <summary>
        /// Keeps the lower end of a price range: "12.5-20" becomes "12.5". The "-" appended before
        /// splitting makes element 0 exist even without a dash, and values that are empty or longer
        /// than 30 characters come back as "".
        /// </summary>
        public string FC_price(string strHTML, string url)
        {
            string redian2 = http_price(strHTML, url);
            redian2 = Regex.Split(redian2 + "-", "-", RegexOptions.IgnoreCase)[0];
            if (redian2.Length > 30 | redian2.Length < 1)
            {
                redian2 = "";
            }
            return redian2;
        }
        #endregion
        #region
        /// <summary>
        /// Turns the brandId in the page JSON into a property pair; an id "12345" gives
        /// "20000:12345;". Ids shorter than 4 or longer than 30 characters, or a page where the
        /// brandId key sits at index 0 or is absent, give "".
        /// </summary>
        public string FC_gxsx(string strHTML)
        {
            string redian = "";
            if (strHTML.IndexOf("\",\"brandId\":") < 1)
            {
                return "";
            }
            redian = tiqu(strHTML, "\",\"brandId\":\"", "\",\"");
            if (redian.Length > 30 | redian.Length < 4)
            {
                redian = "";
            }
            else
            {
                redian = "20000:" + redian + ";";
            }

            return redian;
        }
        #endregion
        #region
        /// <summary>
        /// Derives a generated lowercase image name, "tulaodi" + getRNum_tojpg(seed) + "k", from an
        /// image URL; inputs that are null or shorter than 10 characters give "".
        /// </summary>
        public string tbi(string url)
        {
            systemset wwwtbi = new systemset();
            string tbi_retatr = "";
            if ((url ?? "").Length >= 10)
            {
                string tbj = "";
                tbj = url;
                // Only the text after the last "/" is used, which tiqu then narrows by the listed
                // start and end markers.
                tbj = url.Substring(url.LastIndexOf("/") + 1, url.Length - url.LastIndexOf("/") - 1);
                tbj = tiqu(tbj, "/{tld}/{tld}/{tld}/", "){tld}.jpg_40x40q90{tld}.jpg");
                string tb006_1 = (tbj + "012345678901234556823LLL").Substring(0, 18) + ("123456" + tbj).Substring(("123456" + tbj).Length - 7, 7);
                tb006_1 = tb006_1.Substring(0, 5) + "T" + tb006_1.Substring(8, 3) + "L" + tb006_1.Substring(11, 3) + "L" + tb006_1.Substring(14, 3) + "D" + tb006_1;
                // The seed passed on is the first 25 characters of the file name, then the current
                // time as yyyyMMddhhmmss, then fixed filler, so the same URL gives a different
                // name in another second; get_data_value_tbinname leaves the time out.
                tb006_1 = (tbj + DateTime.Now.ToString("yyyyMMddhhmmss") + "012345678901234556823").Substring(0, 25);
                tbj = "TULAODi" + wwwtbi.getRNum_tojpg(tb006_1) + "K";
                tbj = tbj.ToLower();
                tbi_retatr = tbj;
            }
            return tbi_retatr;
        }
        #endregion
        #region
        /// <summary>
        /// Applies tbi to each item of a ";"-joined list and keeps the ";" separators, so "a;b;"
        /// becomes "nameA;nameB;;": the empty last item still gets a slot.
        /// </summary>
        public string tbi_fenhao(string str)
        {
            string[] ddd = Regex.Split(str, ";", RegexOptions.IgnoreCase);
            string ddd1 = "";
            for (int i = 0; i < ddd.Length; i++)
            {
                if (i == ddd.Length)
                {
                    break;
                }
                ddd1 = ddd1 + tbi(ddd[i]) + ";";
            }
            return ddd1;
        }
        #endregion 
        #region
        /// <summary>
        /// Returns the background image URL of each "&lt;/li&gt;" item that carries a data-value,
        /// as a ";"-terminated list; items without a background jpg get an empty slot so positions
        /// still match get_data_value. Input without data-value after its first character returns
        /// "".
        /// </summary>
        public string get_data_value_imglink(string str)
        {
            string retatr2 = "";
            string tbatr = str ?? "";
            // Folding "background: " into "background:" lets a single marker find both spellings.
            tbatr = tbatr.Replace("background: ", "background:");
            if (tbatr.IndexOf("data-value=\"") > 0)
            {
                string[] tou1 = Regex.Split(tbatr, "</li>", RegexOptions.IgnoreCase);
                for (int i = 0; i < tou1.Length; i++)
                {
                    if (tou1[i].IndexOf("data-value=\"") > 0)
                    {
                        string aa1 = "";
                        if (tou1[i].IndexOf("background:url(") > 0? tou1[i].IndexOf("background:url(") > 0 : false)
                        {
                            if (tou1[i].IndexOf("jpg") > 0)
                            {
                                // tiqu skips the start markers it cannot find, so after the fold
                                // the link is the text after 'background:url("' or
                                // 'background:url(', cut at the next quote or ")".
                                aa1 = tiqu(tou1[i], "data-value{tld}background: url(\"{tld}background:url(\"{tld}background:url(", "\"{tld})");
                            }
                        }
                        retatr2 = retatr2 + aa1 + ";";
                    }
                }
            }

            else
            {
                retatr2 = "";
            }
            return retatr2;
        }
        #endregion
        #region
        /// <summary>
        /// Reads the option items of one group and returns one of five parallel ";"-terminated
        /// lists chosen by sx: names, texts, original image links, numbered save names or generated
        /// tbi names. Any other sx gives "", and so does a group without the name marker.
        /// </summary>
        public string sku(string str, string sx)
        {
            string retatr2 = "";
            string tbatr = str ?? "";
            string aa1 = "";
            string aa2 = "";
            string aa3 = "";
            string aa4 = "";
            int a5 = 1;
            string aa5 = "";
            if (tbatr.IndexOf("'{\"name\":\"") > 0)
            {
                string[] tou1 = Regex.Split(tbatr, "</li>", RegexOptions.IgnoreCase);
                for (int i = 0; i < tou1.Length; i++)
                {
                    if (tou1[i].IndexOf("'{\"name\":\"") <= 0)
                    {
                        // An item that lacks the quoted name marker gets the name prefix inserted
                        // after its span image title.
                        tou1[i] = tou1[i].Replace("<span class=\"image\" title=\"", " <span class=\"image\" title=\"{\"name\":\"");
                    }

                    if (tou1[i].IndexOf("'{\"name\":\"") > 0)
                    {
                        //RE#NAME 数据
                        string zzz1 = tiqu(tou1[i], "'{\"name\":\"", "\"}' ") ?? "";
                        // Names run from the name marker up to the closing '"}\' ' of the
                        // attribute.
                        aa1 = aa1 + zzz1 + ";";



                        // Texts start at the same place but end at '"}\'' or an earlier '","',
                        // whichever tiqu meets first.
                        string zzz3 = tiqu(tou1[i], "'{\"name\":\"", "\"}'{tld}\",\"{tld}\",\"") ?? "";
                        aa2 = aa2 + zzz3 + ";";

                        string zzz2 = "";
                        string zzz5 = "";
                        if ((tou1[i] + "1").IndexOf("data-imgs") > 0)
                        {
                            zzz2 = tiqu(tou1[i] + "{e}", "\"original\":\"", "\"}'");
                            // The counter is padded to four digits: a5 = 1 gives "00001" and keeps
                            // "0001", a5 = 12 gives "0012". It only moves on for items with
                            // images, so save names stay numbered without gaps.
                            string doudou5 = "0000" + a5.ToString();
                            doudou5 = doudou5.Substring(doudou5.Length - 4, 4);
                            zzz5 = "A" + usr.half_filename("产品") + doudou5 + ".jpg";
                            a5++;
                        }
                        else
                        {
                            // An item without images gets an empty link and name, so the links of
                            // earlier items stay paired with their names.
                            zzz2 = "";
                            zzz5 = "";
                        }
                        aa3 = aa3 + zzz2 + ";";
                        aa5 = aa5 + zzz5 + ";";
                        // The generated name is built from the link, so an item with an empty link
                        // gets an empty name too.
                        aa4 = aa4 + tbi(zzz2) + ";";
                    }
                }
            }

            else
            {
                retatr2 = "";
            }
            switch (sx)
            {
                case "data_value":
                    retatr2 = aa1;
                    break;
                case "data_text":
                    retatr2 = aa2;
                    break;
                case "imglink":
                    retatr2 = aa3;
                    break;
                case "imgtbi":
                    retatr2 = aa4;
                    break;
                case "img_filename":
                    retatr2 = aa5;
                    break;
                default:
                    break;
            }
            return retatr2;
        }
        #endregion 

        #region
        /// <summary>
        /// Looks up the category id in three places, moving to the next only while the current
        /// value is null or outside 4 to 100 characters: a "cid : '...'" script field, then a
        /// "category=item%5f" URL parameter, then a "categoryId" JSON field. If all three fail it
        /// returns whatever the last step left, which may be "".
        /// </summary>
        public string cid(string strHTML)
        {
            var cid = "";
            if (strHTML.IndexOf("cid              : '") > 0)
            {
                cid = tiqu(strHTML, "cid              : '", "'");//商品cid
            }
            if (cid == null || ((cid ?? "").Length > 100 || (cid ?? "").Length < 4))
            {
                //商品cid
                if (strHTML.IndexOf("category=item%5f") > 0)
                {
                    cid = tiqu(strHTML, "category=item%5f{tld}", "&");//商品CID
                }
            }
            if (cid == null || ((cid ?? "").Length > 100 || (cid ?? "").Length < 4))
            {
                //商品cid od 零售
                if (strHTML.IndexOf("\"categoryId\":\"") > 0)
                {
                    cid = tiqu(strHTML, "\"categoryId\":\"", "\"");//商品CID
                }
            }
            return cid;
        }
        #endregion
        #region
        /// <summary>
        /// Returns the data-value attribute of each "&lt;/li&gt;" item as a ";"-terminated list, in
        /// page order; input without data-value after its first character returns "".
        /// </summary>
        public string get_data_value(string str)
        {
            string retatr2 = "";
            string tbatr = str ?? "";

            if (tbatr.IndexOf("data-value=\"") > 0)
            {
                string[] tou1 = Regex.Split(tbatr, "</li>", RegexOptions.IgnoreCase);
                for (int i = 0; i < tou1.Length; i++)
                {
                    if (tou1[i].IndexOf("data-value=\"") > 0)
                    {
                        retatr2 = retatr2 + tiqu(tou1[i], "data-value=\"", "\"") + ";";
                    }
                }
            }

            else
            {
                retatr2 = "";
            }
            return retatr2;
        }
        #endregion                
        #region
        /// <summary>
        /// Returns the visible text of each data-value item: the first
        /// "&lt;span&gt;...&lt;/span&gt;" after that item's own data-value, one ";"-terminated slot
        /// per item.
        /// </summary>
        public string get_data_value_text(string str)
        {
            string retatr2 = "";
            string tbatr = str ?? "";
            if (tbatr.IndexOf("data-value=\"") > 0)
            {
                string[] tou1 = Regex.Split(tbatr, "</li>", RegexOptions.IgnoreCase);
                for (int i = 0; i < tou1.Length; i++)
                {
                    if (tou1[i].IndexOf("data-value=\"") > 0)
                    {
                        string jiji1 = tiqu(tou1[i], "data-value=\"", "\"") ?? "";
                        // The start marker contains the value itself, so the span is looked up
                        // after the right attribute even when items share markup.
                        string jiji2 = tiqu(tou1[i], "data-value=\"" + jiji1 + "{tld}<span>", "</span>");
                        retatr2 = retatr2 + jiji2 + ";";
                    }
                }
            }

            else
            {
                retatr2 = "";
            }
            return retatr2;
        }
        #endregion
        #region
        /// <summary>
        /// Turns a list of image links into generated names, one ";"-terminated slot per link. With
        /// tj "A" the links are first pulled from the markup by get_data_value_imglink; otherwise
        /// str is already a ";"-joined list of links.
        /// </summary>
        public string get_data_value_tbinname(string str, string tj)
        {
            systemset wwwtbi = new systemset();
            string retatr3 = "";
            string gggggggg = "";
            if (tj == "A")
            {
                gggggggg = get_data_value_imglink(str);
            }
            else
            {
                gggggggg = str;
            }
            string[] tou1 = Regex.Split(gggggggg, ";", RegexOptions.IgnoreCase);
            for (int i = 0; i < tou1.Length; i++)
            {
                if (i == tou1.Length)
                {
                    break;
                }
                string guf = "";
                string tbj = "";
                // An empty link gives an empty slot, so names stay aligned with the link list.
                if (tou1[i] == "" || tou1[i] == null)
                {
                    guf = "";
                }
                else
                {
                    tbj = tou1[i].Substring(tou1[i].LastIndexOf("/") + 1, tou1[i].Length - tou1[i].LastIndexOf("/") - 1);
                    tbj = tiqu(tbj, "/{tld}/{tld}/{tld}/", "){tld}.jpg_40x40q90{tld}.jpg");
                    string tb006_1 = (tbj + "012345678901234556823LLL").Substring(0, 18) + ("123456" + tbj).Substring(("123456" + tbj).Length - 7, 7);
                    tb006_1 = tb006_1.Substring(0, 5) + "T" + tb006_1.Substring(8, 3) + "L" + tb006_1.Substring(11, 3) + "L" + tb006_1.Substring(14, 3) + "D" + tb006_1;
                    // Unlike tbi, the seed holds no time stamp, so the same link always gives the
                    // same name.
                    tb006_1 = (tbj + "012345678901234556823").Substring(0, 25);
                    tbj = "TULAODi" + wwwtbi.getRNum_tojpg(tb006_1) + "K";
                    tbj = tbj.ToLower();
                    guf = tbj;
                }
                retatr3 = retatr3 + guf + ";";
            }
            return retatr3;
        }
        #endregion

        #region
        /// <summary>
        /// Gives each data-value item with a background jpg a save name of "A", the half_filename
        /// prefix, a four-digit counter from 0001 and ".jpg"; other items get empty slots. The
        /// counter follows the same rule as in sku, so both number the same items the same way.
        /// </summary>
        public string get_data_value_filename(string str)
        {
            string retatr = "";
            int j5 = 1;
            string tbatr = str ?? "";
            tbatr = tbatr.Replace("background: ", "background:");
            if (tbatr.IndexOf("data-value=\"") > 0)
            {
                string[] tou1 = Regex.Split(tbatr, "</li>", RegexOptions.IgnoreCase);
                for (int j = 0; j < tou1.Length; j++)
                {
                    if (tou1[j].IndexOf("data-value=\"") > 0)
                    {
                        string tu5 = "";
                        if (tou1[j].IndexOf("background:url(") > 0? tou1[j].IndexOf("background:url(") > 0 : false)
                        {
                            //图片回来
                            if (tou1[j].IndexOf("jpg") > 0)
                            {
                                string doudou5 = "0000" + j5.ToString();
                                doudou5 = doudou5.Substring(doudou5.Length - 4, 4);
                                tu5 = "A" + usr.half_filename("产品") + doudou5 + ".jpg";
                                j5++;
                            }
                        }
                        retatr = retatr + tu5 + ";";
                    }
                }
            }

            else
            {
                retatr = "";
            }
            return retatr;
        }
        #endregion


        #region
        /// <summary>
        /// GetHttp, http_title and http_price pass their arguments to shared helpers and return the
        /// result unchanged.
        /// </summary>
        public string GetHttp(string url)
        {
            return pub.GetHttpWebRequest(url);
        }
        #endregion
        #region
        public string http_title(string chtext)
        {
            return loadhtml.http_title(chtext);
        }
        #endregion
        #region
        public string http_price(string chtext, string s_url)
        {
            return loadhtml.http_price(chtext, s_url);
        }
        #endregion
        #region
        /// <summary>
        /// Builds one "{bigtu}"-terminated record per option group of the tb-sku markup: the
        /// data-property, then "{tld}"-separated values, texts, image links, save names and
        /// generated names. It returns "" when the region has no data-property, but null when it
        /// has one and no group qualifies, because the accumulator starts as null.
        /// </summary>
        public string leibie_key(string strHTML, string shuxing)
        {
            string retatr = "";
            string aa1 = null;
            string aa_tbi = null;
            // The region starts after whichever of the listed markers are present, in order, and
            // ends at the first "</div>" that follows.
            aa1 = tiqu(strHTML, "id=\"J_isku\"{tld}class=\"tb-key tb-key-sku\"{tld}<div class=\"tb-skin\">" +
                "{tld}<div class=\"tb-key\">{tld}<div class=\"tb-skin\">{tld}<div class=\"tb-sku\">", "</div>");
            if (aa1.IndexOf("data-property=\"") > 0)
            {
                string[] aa2 = Regex.Split(aa1, "</ul>", RegexOptions.IgnoreCase);
                for (int i = 0; i < aa2.Length; i++)
                {
                    if (aa2[i].IndexOf("data-property=\"") <= 0)
                    {
                        // Reading stops at the first "</ul>" block without a data-property, so
                        // groups after the last list are ignored.
                        break;
                    }
                    retatr = tiqu(aa2[i], "data-property=\"", "\"") ?? "";
                    if (aa2[i].IndexOf("data-value=\"") > 0)
                    {
                        // The record puts the property where leibie_key_fortext puts its label and
                        // "001"; blocks without data-value are skipped but do not end the loop.
                        aa_tbi = aa_tbi + retatr + "{tld}" + get_data_value(aa2[i]) + "{tld}" + get_data_value_text(aa2[i]) + "{tld}" + get_data_value_imglink(aa2[i])
                            + "{tld}" + get_data_value_filename(aa2[i]) + "{tld}" + get_data_value_tbinname(aa2[i], "A") + "{bigtu}";
                    }
                }
            }
            else
            {
                aa_tbi = "";
            }
            return aa_tbi;
        }
        #endregion
        #region
        /// <summary>
        /// Returns one record of leibie_key_fortext whose text contains the group label zu, or ""
        /// when none does. "颜色分类" is shortened to "颜色" before the search; since each record begins
        /// with the label passed in and "001", a call with "颜色分类" matches the first record whenever
        /// there is one.
        /// </summary>
        public string leibie_qiqucolor(string strHTML, string zu)
        {
            string aa1 = "";

            if (strHTML.IndexOf("{tld}<span class=\"obj-title\">颜色</span>") < 0)
            {
                strHTML = strHTML.Replace("{tld}<span class=\"obj-title\">颜色</span>", "{tld}<span class=\"obj-title\">规格</span>");
            }

            string tbiall = leibie_key_fortext(strHTML, zu);
            if (zu == "颜色分类")
            {
                zu = "颜色";
            }
            if (("33" + tbiall).IndexOf(zu) > 0)
            {
                string[] tu6 = Regex.Split(tbiall, "{bigtu}", RegexOptions.IgnoreCase);
                for (int i = 0; i < tu6.Length; i++)
                {
                    if (("33" + tu6[i]).IndexOf(zu) > 0)
                    {
                        aa1 = tu6[i];
                        break;
                    }
                }
            }
            return aa1;

        }
        #endregion

        #region
        /// <summary>
        /// Picks one field of the colour record: "data_value" is 1, "data_text" 2, "link" 3,
        /// "savepath" 4, and anything else 0, the label field. The four "{tld}" appended before the
        /// split ensure indexes 0 to 4 exist even when no record was found, so an empty page gives
        /// "".
        /// </summary>
        public string csv_laiyuan(string shtml, string laiyuan)
        {
            int revl = 0;
            if (laiyuan == "data_value")
            {
                revl = 1;
            }
            else if (laiyuan == "data_text")
            {
                revl = 2;
            }
            else if (laiyuan == "link")
            {
                revl = 3;
            }
            else if (laiyuan == "savepath")
            {
                revl = 4;
            }
            return Regex.Split(leibie_qiqucolor(shtml, "颜色分类") + "{tld}{tld}{tld}{tld}", "{tld}", RegexOptions.IgnoreCase)[revl];
        }
        #endregion

        #region //csv value weizhi
        /// <summary>
        /// Builds the caption text: one line per colour option, the save name of its picture,
        /// "______  " and the option text. Lines stop when the texts run out or when an option has
        /// neither text nor a name longer than 1 character.
        /// </summary>
        public string jpg_and_text_fromcsv( string shtml)
        {
            string wei_text_jpg = "";
            string[] jpglink = Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "savepath"), ";"), ";", RegexOptions.IgnoreCase);
            string[] text = Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "data_text"), ";"), ";", RegexOptions.IgnoreCase);
            int dd1 = 1;
            for (int i = 0; i < jpglink.Length; i++)
            {
                if (text.Length <= i || (text[i].Length < 1 && jpglink[i].Length < 2))
                {
                    break;
                }
                string dd12 = "0000" + dd1.ToString();
                dd12 = dd12.Substring(dd12.Length - 4, 4);
                string dd13 = "";
                // Only a save name longer than 8 characters counts as a picture; the others get
                // "无图片", and the counter moves on only for real pictures, so numbering matches the
                // downloaded files.
                if (jpglink[i].Length>8)
                {
                    dd13 = "A" + usr.half_filename("产品") + dd12 + ".jpg";
                    dd1++;
                }
                else
                {
                    dd13 = "无图片";
                }
                  wei_text_jpg = wei_text_jpg + dd13 + "______  " + text[i] + Environment.NewLine;
            }
            return wei_text_jpg;
        }
        #endregion


        #region
        /// <summary>
        /// Makes one save name per non-empty line of a URL list: Zdy_title, a four-digit number
        /// from 0001 and the extension taken from the URL, joined by newlines with no blank lines
        /// at either end. Because the number moves on only for non-empty lines, line k of the
        /// result names the k-th URL in the list.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            int i = 10001;
            string swap_tolistbox = "";
            string newpath = "";
            string jpgtype = "jpg";
            string[] dian = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int cc = 0; cc < dian.Length; cc++)
            {
                if (dian[cc] != "")
                {
                    // Only the first file name jpgtofilename returns for the line is used.
                    jpgtype = jpgtofilename(dian[cc]) + Environment.NewLine;
                    jpgtype = (jpgtype.Substring(0, jpgtype.IndexOf(Environment.NewLine)));
                    if (jpgtype.IndexOf(".") >= 0)
                    {
                        // The extension is what follows the first dot, and up to two more dots are
                        // stripped: "a.b.c.jpg" gives "b.c.jpg", then "c.jpg", then "jpg". A name
                        // with no dot becomes the extension as a whole.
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
                    // Dropping the first digit of i turns 10001 into "0001", 10002 into "0002",
                    // and so on, giving fixed-width numbers without a format string.
                    newpath = Zdy_title + i.ToString().Substring(1, i.ToString().Length - 1) + "." + jpgtype;
                    if (swap_tolistbox == "")
                    {
                        swap_tolistbox = newpath + Environment.NewLine;
                    }
                    else
                    {
                        swap_tolistbox = swap_tolistbox + newpath + Environment.NewLine;
                    }
                    i++;
                }
            }
            swap_tolistbox = swap_tolistbox.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            swap_tolistbox = swap_tolistbox.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            // The "{end}" and "{str}" sentinels anchor the replaces to the end and start of the
            // text, so up to two trailing and two leading newlines are removed without touching
            // those in the middle.
            swap_tolistbox = (swap_tolistbox + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            swap_tolistbox = (swap_tolistbox + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            swap_tolistbox = (swap_tolistbox + "{end}").Replace("{end}", "");
            swap_tolistbox = ("{str}" + swap_tolistbox).Replace("{str}" + Environment.NewLine, "{str}");
            swap_tolistbox = ("{str}" + swap_tolistbox).Replace("{str}" + Environment.NewLine, "{str}");
            swap_tolistbox = swap_tolistbox.Replace("{str}", "");
            return swap_tolistbox;
        }


        #endregion
        #region
        /// <summary>
        /// Collects video URLs (.mpg, .mp4 or .flv) from text, one per line, dropping any URL whose
        /// part before the extension is already in the list. Text shorter than 20 characters gives
        /// "".
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string wwwaa = "";
            // Putting a quote before each ")" and unescaping \" gives every URL a terminator the
            // pattern can stop at; the pattern ends each match at a quote, whitespace, "^" or "<".
            newtext = newtext.Replace(")", "\")");
            newtext = newtext.Replace("\\\"", "\"");
            if (("1" + newtext).IndexOf("http") > 0)
            {
                string guize = "http(.*?)['\"^\\s^<]";
                // Turning ";" into a quote and newline ends URLs that are followed straight by a
                // ";" separator; one pass already replaces every ";".
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                MatchCollection wwww = Regex.Matches(newtext, guize, RegexOptions.IgnoreCase);
                for (int i = 0; i < wwww.Count; i++)
                {
                    string hyg1;
                    string hyj2 = wwww[i].Value.ToLower();
                    if (hyj2.IndexOf(".mpg") > 0 || hyj2.IndexOf(".mp4") > 0 || hyj2.IndexOf(".flv") > 0)
                    {
                        hyg1 = wwww[i].Value;
                        string hyk2 = hyj2;
                        // When more than one extension occurs, the later check wins: .flv over
                        // .mp4 over .mpg. hyd6 is then the index just before that extension, and
                        // the part before it is the key used to skip repeats.
                        int hya3 = hyk2.IndexOf(".mpg");
                        int hyb4 = hyk2.IndexOf(".mp4");
                        int hyc5 = hyk2.IndexOf(".flv");
                        int hyd6 = 0;
                        if (hya3 > 0)
                        {
                            hyd6 = hya3;
                        }

                        if (hyb4 > 0)
                        {
                            hyd6 = hyb4;
                        }

                        if (hyc5 > 0)
                        {
                            hyd6 = hyc5;
                        }
                        hyd6 = hyd6 - 1;
                        int hye7 = wwww[i].Value.Length - 1;
                        // The stored URL drops the terminator character the pattern matched last.
                        hyg1 = wwww[i].Value.Substring(0, hye7);
                        hyk2 = wwww[i].Value.Substring(0, hyd6);
                        if (hyd6 > 5)
                        {
                            if (("{s}" + wwwaa.ToLower()).IndexOf(hyk2.ToLower()) < 1)
                            {
                                wwwaa = wwwaa + hyg1 + Environment.NewLine;
                            }
                        }
                    }
                }
            }


            if (wwwaa != null)
            {
                wwwaa = wwwaa.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                // A line ending in ".swf" is changed to end in ".mp4"; the remaining replaces fold
                // blank lines and trim the ends as in Save_filename.
                wwwaa = wwwaa.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                if (wwwaa != null)
                {
                    wwwaa = wwwaa.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    wwwaa = wwwaa.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    wwwaa = (wwwaa + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    wwwaa = (wwwaa + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    wwwaa = (wwwaa + "{end}").Replace("{end}", "");
                    wwwaa = ("{str}" + wwwaa).Replace("{str}" + Environment.NewLine, "{str}");
                    wwwaa = ("{str}" + wwwaa).Replace("{str}" + Environment.NewLine, "{str}");
                    wwwaa = wwwaa.Replace("{str}", "");
                }
            }
            return wwwaa;
        }
        #endregion
        #region
        /// <summary>
        /// Hands the text and name to A0Fc.swte unchanged.
        /// </summary>
        public void swte(string shtml, string name)
        {
            A0Fc hh = new A0Fc();
            hh.swte(shtml, name);
        }

        #endregion
        /// <summary>
        /// Builds a cloud video play URL from the state, mainVideoId and userId fields of the page
        /// JSON, or returns "" when the page has no videoId or either id is 4 characters or fewer.
        /// nr builds the same URL from its own copy of this logic.
        /// </summary>
        private string shipin_link(string has_shtml, string url)
        {
            string aaayy = has_shtml;
            aaayy = aaayy.Replace("\\\"", "\"");
            string a = "";
            string s = "";
            if (aaayy.IndexOf(",\"videoId\":") > 0 & s == "")
            {
                // The "6\"" prefix gives the text a start before the state marker; the tiqu calls
                // that follow cut the value at the next quote, tag or bracket.
                string d = "6\"" + aaayy;
                d = tiqu(d, "\"state\":\"", "");
                d = tiqu(d, "", "\"");
                d = tiqu(d, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");

                string d1 = aaayy;
                // Dropping the quote after the key lets quoted and unquoted ids be read by the
                // same steps; the userId is handled the same way.
                d1 = d1.Replace(",\"mainVideoId\":\"", ",\"mainVideoId\":");
                d1 = tiqu(d1, ",\"mainVideoId\":", "");
                d1 = tiqu(d1, "", "\"");
                d1 = tiqu(d1, "", "</div>{tld}http{tld}videoServerUrl{tld}</td>{tld}>{tld}><{tld}\"");
                d1 = tiqu(d1, "", ",");
                d1 = tiqu(d1, "", "\"");

                string d2 = aaayy;
                d2 = d2.Replace(",\"userId\":\"", ",\"userId\":");
                d2 = tiqu(d2, ",\"userId\":", "");
                d2 = tiqu(d2, "", "\"");
                d2 = tiqu(d2, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                if (d1.Length > 4 & d2.Length > 4)
                {
                    a = "http://cloud.video.taobao.com/play/u/" + d2 + "/p/2/e/" + d + "/t/1/" + d1 + ".mp4";
                    s = "C2_视频文件shipinshipin.mp4";
                }
                else
                {
                    a = "";
                    s = "";
                }

            }
            return a;

        }
        #region
        /// <summary>
        /// Runs the whole scrape for one product page and returns true only when a usable set of
        /// http URLs was collected and the files were written without an exception. On success
        /// pub.fie_ddr and pub.fie_name hold the URLs and the save names, in the order main images,
        /// gallery, description, video; on an early false both stay null because they are cleared
        /// at the start.
        /// </summary>
        public bool nr(string shtmlzairu, string url)
        {
            string newtext = shtmlzairu;
            // Unescaping quotes after image extensions and dropping the 220x220 and 310x310 size
            // parts lets the later patterns see full-size image URLs with a clean terminator.
            newtext = newtext.Replace(".jpg\\\"", ".jpg\"");
            newtext = newtext.Replace(".png\\\"", ".png\"");
            newtext = newtext.Replace(".gif\\\"", ".gif\"");
            newtext = newtext.Replace(".search.jpg", ".html");
            newtext = newtext.Replace(".220x220.jpg", ".jpg");
            newtext = newtext.Replace(".310x310.jpg", ".jpg");
            if (newtext.IndexOf("\\\"wirelessLabelText\\\"") > 0)
            {
                PUID001 = 1;
            }
            A0Fc hh = new A0Fc();
            int yanshi = 0;
            bool is_ok = true;
            pub.fie_ddr = null;
            pub.fie_name = null;
            #region //linshi lujing
            A0daohang aidaohang = new A0daohang();
            // The working folder comes from a link built from url: when url has no "&ttii={ti}"
            // part, the page title and "&end=0" are added, and A0daohang.load_path turns it into
            // pub.path_df, the folder every file below is written to.
            string title_00 = aidaohang.http_title(newtext, url + "&lk={ml}");
            string lk = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                lk = url + "?&lk={ml}&ttii={ti}" + title_00 + "&end=0";
            }
            pub.path_df = aidaohang.load_path(loadfile.tulaodiset("0", "", ""), lk);
            #endregion
            #region // 说明描述
            string jiji_zhutu = A_zhutu(newtext, url);
            string jiji_zhutu_url = jpg_to_url(jiji_zhutu);
            // Fewer than 9 characters of main-image URLs suggests the pictures sit under the size
            // label; the labels are swapped and the result is used, along with the swapped page
            // text for all later steps, only when it yields more than 40 characters.
            if (jiji_zhutu_url.Length < 9)//颜色尺码颠倒
            {
                string newtext_jiao = newtext;
                newtext_jiao = newtext_jiao.Replace(">颜色<", ">未知<");
                newtext_jiao = newtext_jiao.Replace(">尺码<", ">颜色<");
                if (newtext_jiao.IndexOf(">颜色<") > 0)
                {
                    jiji_zhutu = A_zhutu(newtext_jiao, url);
                    jiji_zhutu_url = jpg_to_url(jiji_zhutu);
                    if (jiji_zhutu_url.Length > 40)
                    {
                        jiji_zhutu_url = jiji_zhutu_url.Replace(".400x400.jpg", ".jpg");
                        newtext = newtext_jiao;
                    }
                }
            }
            string Ww_savename = Save_filename(jiji_zhutu_url, "A" + usr.half_filename("产品"));
            // The caption text pairs colour options with their picture names and adds the title
            // and preview lines from yse_zhutu.
            string Ww_csv = jpg_and_text_fromcsv(newtext) + yse_zhutu(newtext, url);
            #endregion
            #region //各种列表
            string mb_zhanshi_huatu = B_zhanshi(newtext, url);
            // Turning "video.jpg" into ".html#" with a quote and space keeps the video poster out
            // of the gallery images, since jpg_to_url only keeps URLs with image extensions.
            mb_zhanshi_huatu = mb_zhanshi_huatu.Replace("video.jpg", ".html#\" ");
            string mb_zhanshi_huatu_url = jpg_to_url(mb_zhanshi_huatu);
            string ww_zhanshi_huatu_url = hh.passjava_shendu_url(mb_zhanshi_huatu_url);
            string Ww_savename_zhan = Save_filename(ww_zhanshi_huatu_url, "B" + usr.half_filename("展示"));
            #endregion
            string miao_shu = miaoshu_html(newtext, url);

            #region
            string shipin = "";
            string shipin_link = "";
            // From here newtext is cut down to the text between the first two "state" markers, and
            // that narrowed text is what shipin_to_url scans below; the composed URL is kept only
            // while the mainVideoId plus the length of the userId stays under 30 characters.
            if (newtext.IndexOf(",\"videoId\":") > 0)
            {
                string d = "6\"" + newtext;
                newtext = tiqu(newtext, "\"state\":\"", "\"state\":");
                d = tiqu(newtext, "\"state\":", "");
                d = tiqu(d, "", "\"");
                d = tiqu(d, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");

                string d1 = newtext;
                d1 = tiqu(d1, "\"mainVideoId\":\"", "\"mainVideoId\":");
                d1 = tiqu(d1, ",\"mainVideoId\":", "");
                d1 = tiqu(d1, "", "\"");
                d1 = tiqu(d1, "", "</div>{tld}http{tld}videoServerUrl{tld}</td>{tld}>{tld}><{tld}\"");
                d1 = tiqu(d1, "", ",");
                d1 = tiqu(d1, "", "\"");

                string d2 = newtext;
                d2 = tiqu(d2, ",\"userId\":\"", ",\"userId\":");
                d2 = tiqu(d2, ",\"userId\":\"", "");
                d2 = tiqu(d2, "", "\"");
                d2 = tiqu(d2, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                if (d1.Length > 4 & d2.Length > 4)
                {
                    if ((d1 + d2.Length.ToString()).Length < 30)
                    {
                        shipin_link = "http://cloud.video.taobao.com/play/u/" + d2 + "/p/2/e/" + d + "/t/1/" + d1 + ".mp4";
                        shipin = "C2_视频文件shipin.mp4";
                    }
                    else
                    {
                        shipin_link = "";
                        shipin = "";
                    }

                }
                else
                {
                    shipin_link = "";
                    shipin = "";
                }

            }
            else
            {
                shipin_link = "";
                shipin = "";
            }
            // The composed link, prefixed with a quote so the scan can find it, is scanned
            // together with the page text; the scan result replaces the link, and the video save
            // name is set whenever any URL survives.
            shipin_link = shipin_to_url("\"" + shipin_link + newtext);
            if (shipin_link.Length > 4)
            {
                shipin = "C2_视频文件shipin.mp4";
            }
            #endregion
            #region // 说明段
            miao_shu = hh.passjava(miao_shu);
            miao_shu = miao_shu.Replace("\\\"", "\"");
            // cheackneirong flattens the description, and its image URLs are then reduced by
            // passjava_shendu_url; miao_jine_url ends up as HTML, "{t}", URLs, "{t}", save names,
            // the three parts tihuan reads.
            string miao_shu_sheng = cheackneirong(miao_shu, url);
            string miao_jine_url = miao_shu_sheng.Replace("\n", Environment.NewLine).Replace("\\" + Environment.NewLine, Environment.NewLine);
            string miao_shu_xxxx = miao_shu.Replace("\n", Environment.NewLine).Replace("\\" + Environment.NewLine, Environment.NewLine);
            string ww_j_miaoshu_url = hh.passjava_shendu_url(jpg_to_url(miao_shu_sheng));
            miao_jine_url = miao_jine_url + "{t}" + ww_j_miaoshu_url;
            string ww_miaoshu_savename = Save_filename(ww_j_miaoshu_url, "C" + usr.half_filename("描述"));
            miao_jine_url = miao_jine_url + "{t}" + ww_miaoshu_savename;
            #endregion
            #region
            // Categories switched off in the user settings are cleared here, so they count as
            // missing in the check below and add nothing to the lists.
            if (!usr.pic_bool("A"))
            {
                jiji_zhutu_url = "";
                Ww_savename = "";
            }
            if (!usr.pic_bool("B"))
            {
                ww_zhanshi_huatu_url = "";
                Ww_savename_zhan = "";
            }
            if (!usr.pic_bool("C"))
            {
                ww_j_miaoshu_url = "";
                ww_miaoshu_savename = "";
            }
            if (jiji_zhutu_url.Length > 10) { yanshi++; }
            if (ww_zhanshi_huatu_url.Length > 10) { yanshi++; }
            if (ww_j_miaoshu_url.Length > 10) { yanshi++; }
            // A page needs at least two of the three image categories with more than 10
            // characters, or a gallery alone: with only main images, yanshi is 1 and the gallery
            // is empty, so the page is rejected.
            if (yanshi < 2 & ww_zhanshi_huatu_url.Length <= 10)
            {
                return false;
            }
            // URLs and names are joined in the same category order, so each name line sits at the
            // same position as the URL it belongs to.
            string jileibie = jiji_zhutu_url + Environment.NewLine + ww_zhanshi_huatu_url;
            jileibie = Fuc.qu_tou_wei(jileibie + Environment.NewLine + ww_j_miaoshu_url, Environment.NewLine);
            jileibie = Fuc.qu_tou_wei(jileibie + Environment.NewLine + shipin_link, Environment.NewLine);
            string jileibiename = Ww_savename + Environment.NewLine + Ww_savename_zhan;
            jileibiename = Fuc.qu_tou_wei(jileibiename + Environment.NewLine + ww_miaoshu_savename, Environment.NewLine);
            jileibiename = Fuc.qu_tou_wei(jileibiename + Environment.NewLine + shipin, Environment.NewLine);
            jileibie = Fuc.qu_tou_wei(jileibie, Environment.NewLine);
            jileibiename = Fuc.qu_tou_wei(jileibiename, Environment.NewLine);
            // Prefixing "1111" puts any real "http" at index 4 or later, so the test below 3 only
            // catches text with no "http" at all.
            if (jileibie.Length < 30 || ("1111" + jileibie.ToString()).IndexOf("http") < 3)
            {
                return false;
            }
            #endregion
            try
            {
                if (Ww_csv.Length > 10 & usr.pic_bool("A") & !Fuc.FUC_yanshi_ing())
                {
                    // The caption file is written in GBK, and only when it has content, main
                    // images are on and Fuc.FUC_yanshi_ing() is false.
                    System.IO.File.WriteAllText(pub.path_df + "A产品图片说明.txt", Ww_csv, Encoding.GetEncoding("gbk"));
                }
                pub.fie_ddr = Regex.Split(jileibie, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(jileibiename, Environment.NewLine, RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    is_ok = false;
                }
                else
                {
                    is_ok = true;
                }

                if (usr.pic_bool("C") & !Fuc.FUC_yanshi_ing())
                {
                    // Two description files are written: miaoshu.html with image URLs pointing at
                    // the local copies in pub.path_df, and miaoshu_外链.html with the original
                    // links, since tihuan with an empty path skips both the link rewrite and the
                    // link removal.
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(miao_jine_url, pub.path_df), Encoding.GetEncoding("utf-8"));
                    //外链
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu_外链.html", tihuan(miao_shu_xxxx, ""), Encoding.GetEncoding("utf-8"));
                }
            }
            catch
            {
                is_ok = false;
            }

            if (("(1" + jileibie.ToLower()).IndexOf("http") < 1)
            {
                return false;
            }
            return is_ok;
        }
        #endregion

        #region
        public string tihuan(string C_html_needwrite, string path)
        {
            string[] aa = Regex.Split(C_html_needwrite + "{t}{t}", "{t}", RegexOptions.IgnoreCase);
            string C_html_needwrite1 = aa[0];
            string C_html_needwrite2 = aa[1];
            string C_html_needwrite3 = aa[2];

            string[] C_html_needwrite2a = Regex.Split(C_html_needwrite2 + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            string[] C_html_needwrite3a = Regex.Split(C_html_needwrite3 + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i <= C_html_needwrite2a.Length; i++)
            {
                // Substitution pairs line i of the URLs with line i of the names and stops as soon
                // as the names run out; pairs with an empty side are skipped.
                if (path == "" || i >= (C_html_needwrite3a.Length))
                {
                    break;
                }
                if ((C_html_needwrite2a[i] ?? "").Length > 0)
                {
                    if ((C_html_needwrite3a[i] ?? "").Length > 0)
                    {
                        C_html_needwrite1 = (C_html_needwrite1 ?? "").Replace(C_html_needwrite2a[i], "FILE:///" + path + C_html_needwrite3a[i]);
                    }
                }
            }
            // "var desc='" is removed wherever it occurs, while the "{e}" sentinel limits the next
            // removals to text at the very end, such as a closing "';  <br>" or "'".
            C_html_needwrite1 = (C_html_needwrite1 ?? "").Replace("var desc='", "");
            C_html_needwrite1 = (C_html_needwrite1 + "{e}").Replace("';  <br>{e}", "");
            C_html_needwrite1 = (C_html_needwrite1 + "{e}").Replace("<br>{e}", "");
            C_html_needwrite1 = (C_html_needwrite1 + "{e}").Replace("  <br>{e}", "");
            C_html_needwrite1 = (C_html_needwrite1 + "{e}").Replace("'{e}", "");
            C_html_needwrite1 = (C_html_needwrite1 + "{e}").Replace("{e}", "");

            if ((path + "2").Length > 5)
            {
                C_html_needwrite1 = C_html_needwrite1.Replace("https://", "http://");
                // Each pass removes every copy of the first quoted http link found, up to 30
                // distinct links per loop; a link at the very start of the text is not seen by the
                // check and ends the loop.
                for (int i = 0; i < 30; i = i + 1)
                {
                    if (C_html_needwrite1.IndexOf("href=\"http://") <= 1)
                    {
                        break;
                    }
                    string aaa = tiqu(C_html_needwrite1, "href=\"http://", "\"");
                    C_html_needwrite1 = C_html_needwrite1.Replace("href=\"http://" + aaa + "\"", "");
                }
                for (int i = 0; i < 30; i = i + 1)
                {
                    if (C_html_needwrite1.IndexOf("src=\"http://") <= 1)
                    {
                        break;
                    }
                    string aaa = tiqu(C_html_needwrite1, "src=\"http://", "\"");
                    C_html_needwrite1 = C_html_needwrite1.Replace("src=\"http://" + aaa + "\"", "");
                }
                for (int i = 0; i < 30; i = i + 1)
                {
                    if (C_html_needwrite1.IndexOf("\"http://") <= 1)
                    {
                        break;
                    }
                    string aaa = tiqu(C_html_needwrite1, "\"http://", "\"");
                    C_html_needwrite1 = C_html_needwrite1.Replace("\"http://" + aaa + "\"", "");
                }
            }
            return C_html_needwrite1;
        }
        #endregion
        #region
        /// <summary>
        /// Fallback gallery search: keeps &lt;ul&gt; blocks that contain the item id, c.aliimg.com
        /// and jpg.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {

            // The result begins as ""; when the page has neither "jpg" nor "c.aliimg.com", the
            // base text is cleared too, so only matching "<ul>" blocks could be returned.
            string huizai = "";
            string ailibaba_html2 = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("c.aliimg.com") < 0)
            {
                huizai = "";
                ailibaba_html2 = "";
            }
            // Nothing is searched unless the page mentions "cdn.com/bao" or "c.aliimg.com";
            // otherwise the result is "".
            if (ailibaba_html.IndexOf("cdn.com/bao") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                string guize = "<ul[\\s\\S]*?</ul>";
                MatchCollection wwww = Regex.Matches(ailibaba_html, guize, RegexOptions.IgnoreCase);
                if (wwww.Count > 0)
                {
                    for (int i = 0; i < wwww.Count; i++)
                    {
                        if (wwww[i].Value.IndexOf(get_itemid(url)) > 0 && wwww[i].Value.IndexOf("c.aliimg.com") > 0 && wwww[i].Value.IndexOf("jpg") > 0)
                        {
                            // Matching blocks are appended to ailibaba_html2, which still holds
                            // the whole input page unless it was cleared above, so the returned
                            // text is the page followed by the matching blocks.
                            ailibaba_html2 = ailibaba_html2 + wwww[i]?.ToString();
                        }
                    }
                }
                huizai = ailibaba_html2 + huizai;
            }

            return huizai;
        }
        #endregion

        #region
        /// <summary>
        /// Finds the gallery image markup of a product page. The first marker present picks one of
        /// five layouts, and a region that shows no jpg or known image host is discarded. A regex
        /// from "图片可放大" to a "&lt;/ul&gt;" and then beiyong serve as fallbacks, so "" comes back
        /// only when all of them find nothing.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string wwwaa = "";
            string ailibaba_html = shtml;
            string ailibaba_html2 = shtml;
            string cccsec = "";
            if (shtml.IndexOf("图片可放大") > 0)
            {
                cccsec = "1";
            }
            else if (shtml.IndexOf("\"data\":{\"title\":") > 0)
            {
                cccsec = "2";
            }
            else if (shtml.IndexOf("\\\"imageList\\\":") > 0)
            {
                cccsec = "3";
            }
            else if (shtml.IndexOf("class=\"img-list-wrapper\"") > 0)
            {
                cccsec = "4";
            }
            else
            {
                cccsec = "5";
            }
            switch (cccsec)
            {
                case "1":
                    // Each step narrows the text after the "图片可放大" icon; when the label is no
                    // longer inside the text, the text is cut at the first "</ul>", leaving the
                    // list of thumbnails that follows the icon.
                    wwwaa = tiqu(shtml, " icon-mag\" title=\"图片可放大\">", "");
                    wwwaa = tiqu(wwwaa, "<i class=\"icon-mag\" title=\"图片可放大\"></i>{tld}", "{tld}");
                    if (wwwaa.IndexOf("图片可放大") < 1)
                    {
                        wwwaa = tiqu(wwwaa, "", "</ul>{tld}");
                    }
                    wwwaa = tiqu(wwwaa, "title=\"图片可放大\"></i>{tld}", "{tld}");
                    if (wwwaa.IndexOf("图片可放大") < 1)
                    {
                        wwwaa = tiqu(wwwaa, "", "</ul>{tld}");
                    }
                    if (wwwaa.IndexOf("图片可放大") > 0)
                    {
                        wwwaa = tiqu(wwwaa, "\"图片可放大\">{tld}", "{tld}");
                    }
                    if (wwwaa.IndexOf("图片可放大") < 1)
                    {
                        wwwaa = tiqu(wwwaa, "", "</ul>{tld}");
                    }
                    #region // ceshi zaijai
                    if (wwwaa == "")
                    {
                        wwwaa = tiqu(shtml, "<i class=\"icon-mag\"{tld}", "</ul>{tld}");
                    }
                    #endregion
                    break;
                case "2":
                    // For the JSON layout the image list lies between the title and offerTitle; if
                    // that slice has no image URL but the page has an img-list-wrapper, that
                    // wrapper is used instead.
                    wwwaa = tiqu(shtml, "\"data\":{\"title\":\"", ",\"status\":{\"name\"");
                    wwwaa = tiqu(wwwaa, "", "offerTitle\":\"");
                    if (wwwaa.IndexOf("jpg") < 0 && wwwaa.IndexOf("c.aliimg.com") < 0 && wwwaa.IndexOf("alicdn.com/img") < 0 && shtml.IndexOf("class=\"img-list-wrapper\"") > 0)
                    {
                        wwwaa = tiqu(shtml, "\"detail-gallery-left-button\"{tld}class=\"img-list-wrapper\"", "detail-gallery-right-button");
                        wwwaa = tiqu(wwwaa, "", "detail-gallery-right-button{tld}>网上银行<{tld}>品质保障<{tld}");
                    }

                    break;
                case "3":
                    wwwaa = tiqu(shtml, "\\\"imageList\\\":", ",\\\"status\":{\\\"name\\\"");
                    break;
                case "4":
                    wwwaa = tiqu(shtml, "\"detail-gallery-left-button\"{tld}class=\"img-list-wrapper\"", "detail-gallery-right-button");
                    wwwaa = tiqu(wwwaa, "", "detail-gallery-right-button{tld}>网上银行<{tld}>品质保障<{tld}");
                    break;
                default:
                    break;
            }
            if (wwwaa.IndexOf("jpg") < 0 && wwwaa.IndexOf("c.aliimg.com") < 0 && wwwaa.IndexOf("alicdn.com/img") < 0)
            {
                wwwaa = "";
            }
           
            if (wwwaa == "")
            {

                #region // 正则实2
                // The middle group is greedy, so the match runs from the label to the last "</ul>"
                // that can end it; that match is removed from the page copy passed to beiyong,
                // which then searches only the text outside it.
                string guize = "图片可放大(.*?)></i>(.|\\n)*(</ul>)+?";
                MatchCollection wwww = Regex.Matches((ailibaba_html), guize, RegexOptions.IgnoreCase);
                if (wwww.Count > 0)
                {
                    wwwaa = wwwaa + wwww[0].Value;
                    ailibaba_html2 = (ailibaba_html).Replace(wwwaa, "");
                }
                #endregion

            }
            if (wwwaa == "")
            {
                wwwaa = wwwaa + beiyong("" + ailibaba_html2, url);
            }
            if (wwwaa == "")
            {
                wwwaa = wwwaa + beiyong("" + ailibaba_html2, url);
            }
            return wwwaa;
        }
        #endregion
        #region
        /// <summary>
        /// Returns the markup of the first option list (colour, else specification, else the
        /// skuProps JSON up to detailUrl) up to the first "&lt;/ul&gt;", with the lazy-load
        /// placeholder image removed. wwwaa starts empty, so the branch always runs; if none of the
        /// labels is present tiqu leaves the whole page, cut at its first "&lt;/ul&gt;".
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            string wwwaa = "";
            wwwaa = wwwaa ?? "";
            if (wwwaa.Length < 5 || ("ddddddd" + wwwaa).IndexOf(".jpg") < 0)
            {
                if (shtml.IndexOf("<span class=\"obj-title\">颜色</span>") > 0)
                {
                    wwwaa = tiqu(shtml, "{tld}<span class=\"obj-title\">颜色</span>{tld}", "");
                }
                else if (shtml.IndexOf("<span class=\"obj-title\">规格</span") > 0)
                {
                    wwwaa = tiqu(shtml, "{tld}<span class=\"obj-title\">规格</span>{tld}", "");
                }
                else if (shtml.IndexOf("\\\"skuProps\\\"") > 0)
                {
                    wwwaa = tiqu(shtml, "{tld}\\\"skuProps\\\"{tld}", "\"detailUrl\\\"");
                }
                else
                {
                    wwwaa = tiqu(shtml, "{tld}<span class=\"obj-title\">规格</span>{tld}", "");
                }
                wwwaa = tiqu(wwwaa, "{tld}", "</ul>");
                wwwaa = wwwaa.Replace("http://img.china.alibaba.com/cms/upload/other/lazyload.png", "");
            }
            return wwwaa;
        }
        #endregion
        #region            
        /// <summary>
        /// Lists the colour or specification options that carry a preview image as lines of title,
        /// two spaces and preview URL, each line starting with a newline. nr appends this to the
        /// caption text.
        /// </summary>
        public string yse_zhutu(string shtml, string url)
        {
            string wwwaa = "";
            string wwwaa2 = "";
            wwwaa = wwwaa ?? "";
            if (wwwaa.Length < 5 || ("ddddddd" + wwwaa).IndexOf(".jpg") < 0)
            {
                if (shtml.IndexOf("{tld}<span class=\"obj-title\">颜色</span>") > 0)
                {
                    wwwaa = tiqu(shtml, "{tld}<span class=\"obj-title\">颜色</span>{tld}", "");
                }
                else
                {
                    wwwaa = tiqu(shtml, "{tld}<span class=\"obj-title\">规格</span>{tld}", "");
                }
                // Missing markers are skipped by tiqu, so this step only cuts when the
                // satisfaction widget appears in the text.
                wwwaa = tiqu(wwwaa, "div></div><div class=\"widget-custom offerdetail_ditto_offerSatisfaction\" data-widget-name=" +
"\"offerdetail_ditto_offerSatisfaction\"><div class=\"widget-custom-container\">", "");
                wwwaa = tiqu(wwwaa, "{tld}", "</ul>");
                wwwaa = wwwaa.Replace("http://img.china.alibaba.com/cms/upload/other/lazyload.png", "");
                string[] wwwaa3 = Regex.Split(wwwaa, "</li>", RegexOptions.IgnoreCase);
                for (int i = 0; i < wwwaa3.Length; i++)
                {
                    if (wwwaa3[i].IndexOf("preview") > 0)
                    {
                        wwwaa2 = wwwaa2 + Environment.NewLine + tiqu(wwwaa3[i], "title=\"", "\"") +
"  " + tiqu(wwwaa3[i], "\"preview\":\"", "\"");
                    }
                }
            }
            return wwwaa2;
        }
        #endregion
        #region            
        /// <summary>
        /// Gets the description HTML of a product page: from cached text after a "{miaoshu_html}"
        /// marker when present, else by downloading the description URLs the page names, else from
        /// the description section of the page itself. When usr.datatest holds fewer than 300
        /// characters, the page is replaced by "&lt;&gt;" and nothing is found.
        /// </summary>
        public string miaoshu_html(string newtext, string pssurl)
        {
            if (usr.datatest.Length < 300)
            {
                newtext = "<>";
            }
            string wwwaa = "";
            string yunxu = "";
            string http_xx_html = "";
            string lastpath = "";
            newtext = newtext.Replace(".jpg_.webp", ".jpg");

            bool poliu = true;
            if (newtext.IndexOf("{miaoshu_html}") > 0)
            {
                // The text after the marker is taken as the description and no download is made;
                // it is the same marker that is passed to write_now below together with a
                // downloaded body.
                wwwaa = Regex.Split(newtext, "{miaoshu_html}", RegexOptions.IgnoreCase)[1];
                wwwaa = wwwaa.Replace("\\\"", "\"");
                poliu = false;
            }



            if (poliu)//是否缓冲
            {
                A0daohang aidaohang = new A0daohang();
                if (newtext.IndexOf("http://dsc.taobaocdn.com") > 0)
                {
                    #region 要加载的正文
                    // Quotes become "<tld>" so that the lazy pattern stops at the end of each
                    // quoted URL; the stored URL drops that terminator, and URLs already seen are
                    // skipped.
                    newtext = newtext.Replace("\"", "<tld>");
                    string guize = "http://dsc.taobaocdn.com(.*?)<tld>";
                    MatchCollection wwww = Regex.Matches(newtext, guize, RegexOptions.IgnoreCase);
                    for (int i = 0; i < wwww.Count; i++)
                    {
                        int mm = wwww[i].Value.Length;
                        mm = mm - 1;
                        if (mm > 5 && ("1" + wwww[i].Value).IndexOf("http") > 0 && yunxu.IndexOf(wwww[i].Value.Substring(0, mm)) < 1)
                        {
                            yunxu = yunxu + wwww[i].Value.Substring(0, mm);
                            lastpath = wwww[i].Value.Substring(0, mm);
                            if (Validatedata(lastpath))
                            {
                                try
                                {
                                    http_xx_html = (pub.GetHttp_windows1_utf8(wwww[i].Value.Substring(0, mm)));
                                    // Only a body longer than 80 characters that contains ".jpg"
                                    // is passed to write_now; a failed download counts as an empty
                                    // body and the loop goes on with the next URL.
                                    if (http_xx_html.Length > 80 & http_xx_html.IndexOf(".jpg") > 0)
                                    {
                                        aidaohang.write_now(newtext + "{miaoshu_html}<scrip>" + http_xx_html + "</scrip>", (pssurl));
                                    }
                                }
                                catch
                                {
                                    http_xx_html = "";
                                }
                                wwwaa = wwwaa + http_xx_html + "<br>";
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region
                    // The description URL is read from data-tfs-url, first after the desc-lazyload
                    // container, then after detailUrl, and used only if Validatedata finds an http
                    // or https URL in it.
                    string path = tiqu(newtext, "mod mod-detail-tab{tld}id=\"desc-lazyload-container\"{tld}data-tfs-url=\"", "加载中...{tld}</table>{tld}</style>{tld}</tr>{tld}</ul>{tld}</div>{tld}\"");
                    if (!(Validatedata(path)))
                    {
                        path = tiqu(newtext, "{\"detailUrl\":\"{tld}data-tfs-url=\"",
                             "\"editUrl\":{tld}加载中...{tld}</table>{tld}</style>{tld}</tr>{tld}</ul>{tld}</div>{tld}\"");
                    }
                    if ((Validatedata(path)))
                    {

                        try
                        {
                            http_xx_html = pub.GetHttp_windows1_utf8(path);
                            if (http_xx_html.Length > 80 & http_xx_html.IndexOf(".jpg") > 0)
                            {
                                aidaohang.write_now(newtext + "{miaoshu_html}<scrip>" + http_xx_html + "</scrip>", (pssurl));
                            }
                        }
                        catch
                        {
                            http_xx_html = "";
                        }
                        http_xx_html = http_xx_html.Replace("\\\"", "\"");
                        wwwaa = wwwaa + http_xx_html;
                    }
                    #endregion
                }
            }
            // When no description with "http" was found, the inline description section is used,
            // and failing that the block between the contact and guide markers of the shop page.
            if (wwwaa.IndexOf("http") < 0)
            {
                if (newtext.IndexOf("detail-description-content") > 0)
                {
                    wwwaa = tiqu(newtext, "detail-description-content", "");
                    wwwaa = tiqu(wwwaa, "", "data-title=\"价格说明\"><div{tld}\"price-info-text-name\">");
                }
                else
                {
                    wwwaa = tiqu(newtext, "", ">免责声明</a>");
                    wwwaa = tiqu(wwwaa, ">联系电话</div><div" +
                        "{tld}>公司档案<{tld}>公司相册<{tld}>联系方式<{tld}>获取验证码<", ">新手指南</span><a");
                }
            }
            wwwaa = wwwaa.Replace(".jpg_.webp", ".jpg");


            return wwwaa;
        }
        #endregion
        #region
        /// <summary>
        /// Cuts a substring out of shtml by markers. bfji and btji hold markers separated by
        /// "{tld}"; each start marker found in turn keeps the text after it, each end marker found
        /// after index 0 keeps the text before it, and missing or empty markers change nothing. For
        /// example tiqu("x[a]b", "[", "]") gives "a", and when no marker is found the input comes
        /// back unchanged, never null.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] baifen = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < baifen.Length; i++)
            {

                if (baifen[i] != "")
                {
                    int begin = baifen[i].Length;
                    int dqindex = shtml.IndexOf(baifen[i]);
                    if (dqindex < 0 || dqindex < 0)
                    {
                        dqindex = 0;
                    }
                    else if (dqindex == 0)
                    {
                        // A start marker at index 0 is removed like one anywhere else, by skipping
                        // its length.
                        dqindex = dqindex + begin;
                    }
                    else
                    {
                        dqindex = dqindex + begin;
                    }
                    int end = shtml.Length;
                    if (end - dqindex > 0)
                    {
                        shtml = shtml.Substring(dqindex, end - dqindex);
                    }
                }
            }

            string[] baijin = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < baijin.Length; i++)
            {

                if (baijin[i] != "")
                {
                    int begin = 0;
                    int dqindex = shtml.IndexOf(baijin[i]);
                    // An end marker at index 0 is ignored, since cutting there would leave an
                    // empty string.
                    if (dqindex - begin > 0)
                    {
                        shtml = shtml.Substring(begin, dqindex - begin);
                    }
                }
            }
            return shtml;
        }
        #endregion
        #region

        /// <summary>
        /// Returns the description with every NUL, CR and LF turned into two spaces, so that later
        /// patterns see it as one line. area tags are renamed to a placeholder for the anchor scan
        /// and renamed back before returning.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            newtext = newtext.Replace("</area>", "</biaoji>");
            newtext = newtext.Replace("<area", "<biaoji");

            string guize = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string itemid = get_itemid(url);
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            MatchCollection wwww = Regex.Matches(newtext, guize, RegexOptions.IgnoreCase);
            for (int i = 0; i < wwww.Count; i++)
            {
                if (itemid == "" || wwww[i].Value.Length - 3 <= 20 || itemid.Length >= 80)
                {
                    continue;
                }
                guize = wwww[i].Value;
                if (guize.IndexOf("detail") > 0 || guize.IndexOf("item") > 0 ? guize.IndexOf("href=\"http") > 0 : false)
                {
                    if (guize.IndexOf("&id=" + itemid) > 0 || guize.IndexOf("?id=" + itemid) > 0 || guize.IndexOf("href=\"#") > 0 || guize.IndexOf(itemid + ".html") > 0)
                    {
                        continue;
                    }
                }
            }
            newtext = newtext.Replace("</biaoji>", "</area>");
            newtext = newtext.Replace("<biaoji", "<area");
            return newtext;
        }
        #endregion
        #region
        /// <summary>
        /// True when the text contains, anywhere, something shaped like an http or https URL; a
        /// null input makes Regex.IsMatch throw.
        /// </summary>
        public bool Validatedata(string input)
        {
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }
        #endregion
        #region
        /// <summary>
        /// Returns the numeric item id of a product URL. A 1688 offer URL ending in .html is first
        /// rewritten so its id follows "&amp;id="; for example ".../offer/12345.html" becomes
        /// ".../?&amp;&amp;id=12345&amp;&amp;&amp;&amp;l" and yields "12345". Other URLs use their
        /// "?id=" or "&amp;id=" parameter. When no id is found the result is "&amp;", not "".
        /// </summary>
        public string get_itemid(string url)
        {
            string retatr1 = null;
            retatr1 = retatr1 ?? "";

            if (url.IndexOf("detail.1688.com") > 0 | url.IndexOf("m.1688.com") > 0 | url.IndexOf("1688.com/offer/") > 0 && url.IndexOf(".html") > 0)
            {
                url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                // The pattern is a regex, so the dot matches any character; for a normal ".html"
                // ending only the final "l" survives after the new "&&&&".
                url = Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
            }
            int vvin = 0;
            vvin = url.IndexOf("?id=");
            if (vvin <= 0)
            {
                vvin = url.IndexOf("&id=");
            }
            if (vvin > 0)
            {
                retatr1 = url.Substring(vvin + 4, url.Length - vvin - 4);
            }
            retatr1 = retatr1 + "&";
            int vvin2 = retatr1.IndexOf("&");
            // A one-character id such as "5&" is not cut here, because its "&" sits at index 1,
            // but the tiqu call below still cuts it to "5".
            if (vvin2 > 1)
            {
                retatr1 = retatr1.Substring(0, vvin2);
            }
            retatr1 = tiqu(retatr1, "", "&");
            return retatr1;
        }
        #endregion
        #region
        /// <summary>
        /// Builds the folder path path_df\base_itemid\ for a product URL and tries to create it,
        /// ignoring any error. Doubled backslashes are folded twice, so "D:\out\" and an offer id
        /// 123 give "D:\out\1688_123\".
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string pathpubase = null;
            string wwz = get_itemid(url);
            string xxzz = null;
            pathpubase = get_baselink(url);
            xxzz = path_df + @"\" + pathpubase + "_" + wwz + @"\";
            xxzz = xxzz.Replace(@"\\", @"\");
            xxzz = xxzz.Replace(@"\\", @"\");
            try
            {
                loadfile.creat_path(xxzz);
            }
            catch
            {

            }
            return xxzz;
        }
        #endregion
        #region
        public string get_baselink(string url)
        {
            string retatr1 = null;
            int vvvin = 0;
            if (url.IndexOf("detail.1688.com") > 0 | url.IndexOf("m.1688.com") > 0 | url.IndexOf("1688.com/offer/") > 0)
            {
                retatr1 = "1688";
            }
            else if (url.IndexOf("item.taobao.com") >= 0)
            {
                retatr1 = "TaoBao";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                retatr1 = "Tmall";
            }
            else
            {
                retatr1 = url;
                vvvin = retatr1.IndexOf("?");
                if (vvvin < 1)
                {
                    vvvin = retatr1.IndexOf("#");
                }
                if (vvvin < 1)
                {
                    vvvin = retatr1.IndexOf("&");
                }
                if (vvvin > 0)
                {
                    retatr1 = retatr1.Substring(0, vvvin);
                }
                if ((retatr1 + "11111111111").Substring(0, 7) == "http://")
                {
                    retatr1 = retatr1.Substring(7, retatr1.Length - 7);
                }
            }
            // Characters not allowed in Windows file names are replaced, and only the last 50
            // characters are kept, so long URLs keep their most specific part; an empty label
            // becomes "test".
            retatr1 = retatr1.Replace(":", "_");
            if (retatr1 == "")
            {
                retatr1 = "test";
            }
            retatr1 = retatr1.Replace("?", "§");
            retatr1 = retatr1.Replace("*", "♥");
            retatr1 = retatr1.Replace("#", "");
            retatr1 = retatr1.Replace(@"/", @"_");
            retatr1 = retatr1.Replace(@".", @"_");
            retatr1 = retatr1.Replace(@"/", @"_");
            retatr1 = retatr1.Replace(@"=", "den");
            retatr1 = retatr1.Replace(@"&", "lian");
            retatr1 = retatr1.Replace(@"\", "_");
            retatr1 = retatr1.Replace("\"", "_");
            retatr1 = retatr1.Replace("<", "_");
            retatr1 = retatr1.Replace(">", "_");
            retatr1 = retatr1.Replace("|", "_");
            if (retatr1.Length > 50)
            {
                retatr1 = retatr1.Substring(retatr1.Length - 50, 50);
            }
            return retatr1;

        }
        #endregion
        #region
        public string jpgtofilename(string newtext)
        {
            string retatrjpg = "";
            string retatrjpg2 = "";
            string[] dian = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string diana in dian)
            {
                retatrjpg = diana;
                if (retatrjpg != "")
                {
                    string[] dian2 = Regex.Split(retatrjpg, @"/", RegexOptions.IgnoreCase);
                    for (int i = 0; i < dian2.Length; i++)
                    {
                        if (dian2[i].IndexOf("?") > 0 || dian2[i].IndexOf("?") > 0 || i == dian2.Length - 1)
                        {
                            retatrjpg = dian2[i];
                            break;
                        }
                    }
                    retatrjpg = retatrjpg.Replace(@"/", "?");
                    retatrjpg = retatrjpg.Replace(@"(", "?");
                    retatrjpg = retatrjpg.Replace(@")", "?");
                    if (retatrjpg == "?")
                    {
                        retatrjpg = "_.jpg";
                    }
                    if (retatrjpg.IndexOf("?") > 0)
                    {
                        retatrjpg = retatrjpg.Substring(0, retatrjpg.IndexOf("?"));
                    }
                }
                if (retatrjpg != "")
                {
                    retatrjpg2 = retatrjpg2 + retatrjpg + Environment.NewLine;
                }
            }
            return retatrjpg2;
        }
        #endregion
        #region
        /// <summary>
        /// Collects full-size product image URLs from markup, one per line, with no repeats and no
        /// blank lines at the ends. Text shorter than 20 characters or without "http" after its
        /// first character gives "".
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string wwwaa = "";
            // As in shipin_to_url, a quote before each ")" gives URLs inside url(...) a
            // terminator; the pattern ends each match at a quote, whitespace or "^".
            newtext = newtext.Replace(")", "\")");
            if (newtext.IndexOf("http") > 0)
            {
                string guize = "http(.*?)['\"^\\s]";
                MatchCollection wwww = Regex.Matches(newtext, guize, RegexOptions.IgnoreCase);
                for (int i = 0; i < wwww.Count; i++)
                {
                    string hyg1 = wwww[i].Value.ToLower();
                    if (hyg1.IndexOf(".jpg") > 0 || hyg1.IndexOf(".gif") > 0 || hyg1.IndexOf(".tif") > 0 || hyg1.IndexOf(".png") > 0 || hyg1.IndexOf(".bmp") > 0 || hyg1.IndexOf(".jpeg") > 0)
                    {
                        bool hyhhh = hyg1.IndexOf("upload/20") > 0;
                        hyhhh = hyhhh && (hyg1.IndexOf(".gif") > 0 || hyg1.IndexOf(".png") > 0);
                        // GIF and PNG URLs, and any URL with "/tfs/" or "-tps-", are skipped, so
                        // only .jpg, .jpeg, .tif and .bmp images remain.
                        hyhhh = hyhhh || (hyg1.IndexOf("/tfs/") > 0 || hyg1.IndexOf("-tps-") > 0 || hyg1.IndexOf(".gif") > 0 || hyg1.IndexOf(".png") > 0);
                        if (hyhhh)
                        {
                            continue;
                        }
                        int hyj2 = wwww[i].Value.Length;
                        hyj2 = hyj2 - 1;
                        string hyk2 = wwww[i].Value.Substring(0, hyj2);
                        if (hyj2 > 5)
                        {
                            hyk2 = hyk2.Replace(".jpg_400x400.", ".");
                            // A size part between two dots in the file name is removed when it
                            // holds "Q90", "x" or "jpg": "abc.310x310.jpg" becomes "abc.jpg".
                            string hyfhh = "[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                            MatchCollection fhh = Regex.Matches(jpgtofilename(hyk2), hyfhh, RegexOptions.IgnoreCase);
                            if (fhh.Count > 0)
                            {
                                hyfhh = fhh[0].Value.ToString() + "jjjjjjj";
                                if (hyfhh.IndexOf("Q90") >= 0 || hyfhh.IndexOf("x") >= 0 || hyfhh.IndexOf("jpg") >= 0)
                                {
                                    hyk2 = hyk2.Replace(fhh[0].Value, ".");
                                }
                            }
                            int hye7 = jpgtofilename(hyk2).Length;
                            // A URL is kept when it is on one of the listed image paths or its
                            // file name is longer than 25 characters, and it is dropped when its
                            // file name is already in the list, it is on an excluded host, it is
                            // 500 or more characters long, or it is a ".summ.jpg" thumbnail.
                            bool tt = hyg1.IndexOf("aliimg.com/img/ibank") > 0 || hyg1.IndexOf("com/img/ibank") > 0;
                            tt = tt || hyg1.IndexOf("alicdn.com/img/") > 0 || hyg1.IndexOf("alibaba.com/img") > 0 || hye7 > 25 || hyg1.IndexOf("aobaocdn.com/imgextra") > 0;
                            tt = tt && wwwaa.IndexOf(jpgtofilename(hyk2)) < 1 && hyk2.IndexOf(".alicdn.com/tps") < 0 && hyk2.IndexOf(".alicdn.com/mt/TB") < 0 && hyk2.IndexOf(".alicdn.com/tfs/TB") < 0;
                            tt = tt && hyk2.IndexOf("taobaocdn.com/app") < 0 && hyk2.Length < 500 && hyk2.IndexOf("img.taobao.com") < 0;
                            tt = tt && hyk2.IndexOf(".summ.jpg") < 0;
                            if (tt)
                            {
                                wwwaa = wwwaa + hyk2 + Environment.NewLine;
                            }
                        }
                    }
                }
            }


            if (wwwaa != null)
            {
                wwwaa = wwwaa.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (wwwaa != null)
                {
                    wwwaa = wwwaa.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    wwwaa = wwwaa.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    // The same sentinel trimming as in Save_filename removes blank lines at both
                    // ends, so the result splits into exactly one URL per line.
                    wwwaa = (wwwaa + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    wwwaa = (wwwaa + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    wwwaa = (wwwaa + "{end}").Replace("{end}", "");
                    wwwaa = ("{str}" + wwwaa).Replace("{str}" + Environment.NewLine, "{str}");
                    wwwaa = ("{str}" + wwwaa).Replace("{str}" + Environment.NewLine, "{str}");
                    wwwaa = wwwaa.Replace("{str}", "");
                }
            }
            return wwwaa;
        }
        #endregion
    }
}
