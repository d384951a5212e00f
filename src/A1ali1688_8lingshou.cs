/*
 * Extracts product data from product page HTML by cutting text between fixed markers, mostly
 * through tiqu. It pulls out SKU option groups, prices, brand and category ids, and three image
 * sets: A from the colour option list, B from a block framed by fixed Chinese labels, and C from
 * the description. samlldh is the string-keyed entry that routes a request type to one extractor.
 * nr runs the whole pipeline: it sets pub.path_df, builds image URL lists with generated file
 * names, applies the usr.pic_bool switches, writes text and HTML files into that folder, and
 * finally leaves URL and name arrays in pub.fie_ddr and pub.fie_name. Lists travel as plain
 * strings joined by ';', line breaks or markers such as {tld}, {bigtu}, {d}, {t} and {fege123},
 * and lists built from one group keep one entry per item so their positions line up.
 */
using System;
using System.Text;

namespace allanor
{
    /// <summary>
    /// Has no fields of its own; the state shared between calls lives in usr, pub and loadhtml,
    /// which the methods read and nr also writes (usr.itest, pub.path_df, pub.fie_ddr,
    /// pub.fie_name).
    /// </summary>
    class A1ali1688_8lingshou
    {


        /// <summary>
        /// Every if is checked in turn and a recognised sttype assigns the result, so an unknown
        /// type returns "". "nr" and "nr_check" both run the full nr pipeline and return its bool
        /// as "True" or "False"; "csv_able" answers "ok" without reading the page; "get_itemid",
        /// "get_baselink" and "GetHttp" use only url.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string strHTML_tihuan = "";

            if ((sttype == "nr")|(sttype == "nr_check"))
            {
                strHTML_tihuan = nr(strHTML, url).ToString();
            }

            if (sttype == "csv_able")
            {
                strHTML_tihuan = "ok";
            }

            if (sttype == "http_title")
            {
                strHTML_tihuan = http_title(strHTML);
            }
            if (sttype == "http_price")
            {
                strHTML_tihuan = http_price(strHTML, url);
            }

            if (sttype == "get_itemid")
            {
                strHTML_tihuan = get_itemid(url);
            }

            if (sttype == "get_baselink")
            {
                strHTML_tihuan = get_baselink(url);
            }

            if (sttype == "GetHttp")
            {
                strHTML_tihuan = GetHttp(url);
            }

            if (sttype == "leibie")
            {
                strHTML_tihuan = leibie(strHTML, url);
            }

         
            if (sttype == "ComboInfo")
            {
                strHTML_tihuan = ComboInfo(strHTML, url);
            }

            if (sttype == "cid")
            {
                strHTML_tihuan = cid(strHTML);
            }
            
            return strHTML_tihuan;


        }




        /// <summary>
        /// Builds one line per SKU entry, "key{d}price{fzshow}" plus a line break, from the skuMap
        /// object in a script block; the map is cut out by tiqu and split on '},"', so each chunk
        /// holds one key with its value object.
        /// </summary>
        public string ComboInfo(string  strHTML, string  url)
        {

            // Starts as null, so a page with no usable entry returns null rather than "".
            string newtext = null;


    
            string[] N_newtext = System.Text.RegularExpressions.Regex.Split(tiqu(strHTML, ",\"skuMap\":{tld}", "</script>{tld}}}},\""), "},\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (int i = 0; i < N_newtext.Length; i++)
            {
                if (N_newtext[i].Length < 20)//防止 如果没有这个字段
                {
                    break;
                }
                

                // Both guards end the loop instead of skipping the chunk, so every chunk after the
                // first short or price-less one is ignored.
                if ((N_newtext[i] + "1").IndexOf("price") < 1)
                {
                    break;
                }


                // The separator is appended before splitting, so index 1 exists even when a chunk
                // lacks it. Trace: ';1:2;":{"price":"9.9","priceCent":990' splits into key ';1:2;'
                // and price text '9.9","priceCent":990'.
                string[] N_newtext212ok = System.Text.RegularExpressions.Regex.Split(N_newtext[i] + "\":{\"price\":\"", "\":{\"price\":\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);


                string str_12 = N_newtext212ok[0];
                // The {e} marker pins each Replace to the start of the key, so only a leading
                // '{";' or ';' is dropped: ';1:2;' becomes '1:2;'. The last Replace removes the
                // marker when neither prefix matched.
                str_12 = ("{e}" + str_12).Replace("{e}{\";", "");
                str_12 = ("{e}" + str_12).Replace("{e};", "");

                str_12 = ("{e}" + str_12).Replace("{e}", "");
                // A quote is appended so the end cut always finds one: tiqu cuts first before
                // "priceCent" and then before the next quote, so '9.9","priceCent":990"' yields
                // '9.9'.
                string str_21 = tiqu(N_newtext212ok[1] + "\"", "", "priceCent{tld}\"");

                newtext = newtext + str_12 + "{d}" + str_21 + "{fzshow}" + Environment.NewLine;



            }






            return newtext;
        }


        /// <summary>
        /// Turns a ';' list into lines: each ';' becomes a line break, then runs of two or three
        /// breaks are folded into one, so "a;;b;" becomes "a", "b" and one trailing break. Any {e}
        /// markers also become breaks.
        /// </summary>
        public string load_format(string str)
        {
            string newtext = str;

            string E_tem = Environment.NewLine;
            newtext = newtext.Replace(";", Environment.NewLine);

            newtext = newtext.Replace(E_tem + E_tem + E_tem, Environment.NewLine);
            newtext = newtext.Replace(E_tem + E_tem, Environment.NewLine);
            newtext = newtext.Replace(E_tem + E_tem, Environment.NewLine);
            newtext = newtext.Replace(E_tem + "{e}", Environment.NewLine);
            newtext = newtext.Replace("{e}", Environment.NewLine);
            return newtext;
        }

        /// <summary>
        /// Parses SKU groups written as lists with JSON-like data-sku-config attributes and returns
        /// one of three views chosen by shuxing: "A_jpg" gives every group's image links and
        /// "A_savename" every group's generated file names, both as lines through load_format; any
        /// other value gives the {bigtu}-terminated group blocks.
        /// </summary>
        public string leibie_key_fortext(string strHTML, string shuxing)
        {
            string newtext = "";
            string row_newtext = null;
            string xin_newtext = "";

            string biao_format = "";
            string jpg_format = "";
            string zname_format = "";
            // The start markers are applied in order, each moving past its first match, and the
            // text is cut before the size title span; a marker that is absent leaves the text
            // uncut at that step.
            row_newtext = tiqu(strHTML, "class=\"qrcode-scan\">{tld}data-mod-type{tld}uerySaleCountURL", "  <span class=\"obj-title\">尺码</span>{tld}");


            // Pages that use skuName and obj-sku are rewritten into the name and obj-leading form
            // the rest of the method looks for, and a closing "</li></ul>" is added so the last
            // group also ends in </ul> for the split below.
            if (row_newtext.IndexOf("onfig='{\"name\":\"") < 0 || row_newtext.IndexOf("data-sku-config='{\"skuName\"") > 0 )//兼容方式
            {

                row_newtext = row_newtext.Replace("onfig='{\"skuName\":\"", "onfig='{\"name\":\"");
                row_newtext = row_newtext.Replace("obj-sku", "obj-leading");

                row_newtext = row_newtext  + "</li></ul>"  ;

            }




            if (row_newtext.IndexOf("onfig='{\"name\":\"") > 0)
            {

                string[] N_newtext200ok = System.Text.RegularExpressions.Regex.Split(row_newtext, "</ul>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_newtext200ok.Length; i++)
                {
                    // Groups are read only until the first segment lacking 'obj-leading"'; later
                    // segments are ignored even if they would qualify.
                    if (N_newtext200ok[i].IndexOf("obj-leading\"") <= 0)
                    {
                        break;
                    }


                    // Every block begins with shuxing plus "001"; leibie_qiqucolor picks a block
                    // by searching its text for shuxing.
                    newtext = shuxing + "001";


                    if (N_newtext200ok[i].IndexOf("'{\"name\":\"") > 0)
                    {
                        // Block layout, separated by {tld}: prefix, option values, option texts,
                        // image links, file names, image keys, then {bigtu}. Each sku list ends
                        // with ';' and has one entry per item, and csv_laiyuan reads fields 1 to 4
                        // by this order.
                        biao_format = biao_format + newtext + "{tld}" +  sku( N_newtext200ok[i], "data_value");

                      
                        biao_format = biao_format + "{tld}" + sku( N_newtext200ok[i], "data_text"); //文字
                        biao_format = biao_format + "{tld}" + sku(N_newtext200ok[i], "imglink");    //图片

                        biao_format = biao_format + "{tld}" + sku( N_newtext200ok[i], "img_filename");//名称
                        biao_format = biao_format + "{tld}" + sku( N_newtext200ok[i], "imgtbi");
                      

                        biao_format = biao_format + "{bigtu}";
                      

              





                        // These two collect links and names of all groups in one ';' list each;
                        // load_format later turns each into lines and folds away the empty entries
                        // of items without an image.
                        jpg_format = jpg_format + sku( N_newtext200ok[i], "imglink");    //图片
                        zname_format = zname_format + sku(N_newtext200ok[i], "img_filename");    //名称




                    }


                }




            }
            else
            {

                xin_newtext = "";
            }


            switch (shuxing)
            {
                case "A_jpg":
                    xin_newtext = load_format(jpg_format);
                    break;
                case "A_savename":
                    xin_newtext = load_format(zname_format);



                    break;
                default:
                    xin_newtext = biao_format;

                    break;
            }


            return xin_newtext;
        }


        /// <summary>
        /// Assembles the category record: the leibie_key groups, then after {fege123} the B image
        /// names and their image keys separated by {d}, then after another {fege123} the brand pair
        /// from FC_gxsx, and after a last one the price from FC_price.
        /// </summary>
        public string leibie(string strHTML, string url)
        {

               string newtext = leibie_key(strHTML, "");



                // The B image URLs come from the B_zhanshi block, one per line after jpg_to_url,
                // and are named with the B prefix and a four-digit number by Save_filename.
                string FC_jpg = jpg_to_url(B_zhanshi(strHTML, url));


                string FC_savename = Save_filename(FC_jpg, "B" + usr.half_filename("展示"));


                // Line breaks become ';' because tbi_fenhao splits its input on ';'.
                FC_savename = FC_savename.Replace(Environment.NewLine, ";");
                FC_jpg = FC_jpg.Replace(Environment.NewLine, ";");
                string gongxiandzd = FC_gxsx(strHTML);
                string price = FC_price(strHTML, url);
                newtext = newtext + "{fege123}" + FC_savename + "{d}" + tbi_fenhao(FC_jpg) + "{d}{fege123}" + gongxiandzd + "{fege123}" + price;







            return newtext;
        }


        /// <summary>
        /// Keeps the part of the page price before the first '-', so a range "12.5-18" gives "12.5"
        /// while the appended '-' leaves a plain price whole. Results over 30 characters or empty
        /// become "".
        /// </summary>
        public string FC_price(string  strHTML, string  url)
        {
            string newtext = System.Text.RegularExpressions.Regex.Split(http_price(strHTML, url) + "-", "-", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];

            if (newtext.Length > 30 | newtext.Length < 1)
            {
                newtext = "";
            }
            return newtext;
        }


        /// <summary>
        /// Returns the brand id as a property pair, e.g. brandId "12345" gives "20000:12345;". The
        /// key must occur past the first character of the page, and an id is kept only at 4 to 30
        /// characters.
        /// </summary>
        public string FC_gxsx(string strHTML)
        {
            string newtext = "";


            if (strHTML.IndexOf("\",\"brandId\":") < 1)
            {
                return "";
            }

            newtext = tiqu(strHTML,   "\",\"brandId\":\"" , "\",\"");

            if (newtext.Length > 30 | newtext.Length < 4)
            {
                newtext = "";
            }
            else
            {
                newtext = "20000:" + newtext + ";";
            }
            return newtext;

        }

        /// <summary>
        /// Turns an image URL into a lowercase key "lansalor…k" made by systemset.getRNum_tojpg.
        /// URLs shorter than 10 characters give "".
        /// </summary>
        public string tbi(string url)
        {
            systemset b = new systemset();
            string tbi_zd = "";

            if ((url ?? "").Length >= 10)
            {
                string kk = "";
                // Takes the last path segment; with no '/' LastIndexOf gives -1 and the whole URL
                // is used.
                kk = url.Substring(url.LastIndexOf("/") + 1, url.Length - url.LastIndexOf("/") - 1);

                // The segment contains no '/', so the start markers never match and only the end
                // cuts apply: "abc.jpg_40x40q90.jpg" is cut before ".jpg_40x40q90" and becomes
                // "abc".
                kk = tiqu(kk, "/{tld}/{tld}/{tld}/", "){tld}.jpg_40x40q90{tld}.jpg");

                string a1 = (kk + "012345678901234556823LLL").Substring(0, 18) + ("123456" + kk).Substring(("123456" + kk).Length - 7, 7);
                a1 = a1.Substring(0, 5) + "T" + a1.Substring(8, 3) + "L" + a1.Substring(11, 3) + "L" + a1.Substring(14, 3) + "D" + a1;
                // The seed is the first 25 characters of the name, the 14-digit local time and a
                // 21-character pad, which together always reach 25. For names shorter than 25
                // characters part of the time enters the seed, so it changes from second to
                // second; get_data_value_tbinname builds its seed without the time.
                a1 = (kk + DateTime.Now.ToString("yyyyMMddhhmmss") + "012345678901234556823").Substring(0, 25);
                kk = "LansaLor" + b.getRNum_tojpg( a1) + "K";
                kk = kk.ToLower();
                tbi_zd = kk;
            }

            return tbi_zd;
        }


        /// <summary>
        /// Applies tbi to each ';' entry and ends each key with ';'. A trailing ';' in the input
        /// adds an empty entry, so "u1;u2;" gives "k1;k2;;".
        /// </summary>
        public string tbi_fenhao(string str)
        {

            string[] N_str200ok = System.Text.RegularExpressions.Regex.Split(str, ";", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string newtext = "";
            for (int i = 0; i < N_str200ok.Length; i++)
            {
                if (i == N_str200ok.Length)
                {
                    break;
                }
                newtext = newtext + tbi(N_str200ok[i]) + ";";
            }
            return newtext;
        }


        /// <summary>
        /// Returns the background image URL of each data-value entry, with ";" after each. Entries
        /// without an image contribute an empty entry, so positions stay aligned with get_data_value.
        /// </summary>
        public string get_data_value_imglink(string str)//图片
        {

            string return_text = "";


            string text = str;

            text = text==null ? "" : text;
            // Normalising the spacing first lets the "background:url(" tests match both written
            // forms.
            text = text.Replace("background: ", "background:");

          

            // As elsewhere in this class, IndexOf(...) > 0 treats a match at position 0 as
            // missing.
            if (text.IndexOf("data-value=\"") > 0)
            {

                string[] N_text200ok = System.Text.RegularExpressions.Regex.Split(text, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_text200ok.Length; i++)
                {

                    if (N_text200ok[i].IndexOf("data-value=\"") > 0)
                    {
                        string filenames = "";
                        if ((N_text200ok[i].IndexOf("background:url(") > 0) && (N_text200ok[i].IndexOf("background:url(") > 0))
                        {
                            if ((N_text200ok[i].IndexOf("background:url(") > 0) && (N_text200ok[i].IndexOf("jpg") > 0))
                            {
                                // tiqu applies the start markers in order, each only where found,
                                // then cuts at the first quote and then at ')', leaving the bare
                                // image URL. An item whose background has no "jpg" still adds an
                                // empty entry.
                                filenames = tiqu(N_text200ok[i], "data-value{tld}background: url(\"{tld}background:url(\"{tld}background:url(", "\"{tld})");
                            }

                        }
                        return_text = return_text + filenames + ";";
                    }

                }
            }
            else
            {
                return_text = "";
            }


            return return_text;
        }


        /// <summary>
        /// Reads every &lt;/li&gt; item whose JSON-like config starts with '{"name":"' and returns
        /// one ';'-terminated list chosen by sx: values, texts, image links, generated file names
        /// or image keys. All five lists gain one entry per such item, so the n-th entries describe
        /// the same item; an unknown sx or text without a config returns "".
        /// </summary>
        public string sku(string str, string sx)
        {

            string return_text = "";


            string text = str==null ?"" : str;

            string data_value = "";
            string data_text = "";
            string imglink = "";
            string imgtbi = "";
            int gf = 1;

            string filenames = "";

            if (text.IndexOf("'{\"name\":\"") > 0)
            {

                string[] N_text200ok = System.Text.RegularExpressions.Regex.Split(text, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_text200ok.Length; i++)
                {
                    if (N_text200ok[i].IndexOf("'{\"name\":\"") <= 0)
                    {
                        N_text200ok[i] = N_text200ok[i].Replace("<span class=\"image\" title=\"", " <span class=\"image\" title=\"{\"name\":\"");
                    }

                    if (N_text200ok[i].IndexOf("'{\"name\":\"") > 0)
                    {
                        // data_value ends only at '"}' ' with its trailing space, while data_text
                        // is also cut at the first '","', so when the config has more keys
                        // data_text keeps just the name and data_value keeps the rest of the
                        // config as well.
                        string wenz = tiqu(N_text200ok[i], "'{\"name\":\"", "\"}' ");
                        data_value = data_value + wenz + ";";
                        string wenz2 = tiqu(N_text200ok[i], "'{\"name\":\"", "\"}'{tld}\",\"{tld}\",\"");

                        data_text = data_text + wenz2 + ";";

                        string wenz3 = "";


                        string myfilename = "";

                        if ((N_text200ok[i]+"1").IndexOf("data-imgs") > 0)
                        {
                            // The link is the value of "original"; items without data-imgs get an
                            // empty link and an empty name entry.
                            wenz3 = tiqu(N_text200ok[i] + "{e}", "\"original\":\"", "\"}'");


                            // "0000" plus gf keeps the last four digits: 1 gives "0001", 12 gives
                            // "0012" and 12345 wraps to "2345". gf advances only for items with an
                            // image, so the n-th image is numbered n.
                            string xunhuanitem_wj = ("0000" + gf).Trim();
                            xunhuanitem_wj = xunhuanitem_wj.Substring(xunhuanitem_wj.Length - 4, 4);

                            myfilename = "A" + usr.half_filename("产品") + xunhuanitem_wj + ".jpg";
                            gf = gf + 1;
                        }
                        else
                        {
                            wenz3 = "";
                            myfilename = "";
                        }


                        imglink = imglink + wenz3 + ";";


                        filenames = filenames + myfilename + ";";


                        // tbi turns an empty link into an empty key, so items without an image
                        // still add one entry here.
                        imgtbi = imgtbi + tbi(wenz3) + ";";

                    }


                }
            }
            else
            {
                return_text = "";
            }



            switch (sx)
            {
                case "data_value":
                    return_text = data_value;
                    break;
                case "data_text":
                    return_text = data_text;
                    break;
                case "imglink":
                    return_text = imglink;
                    break;
                case "imgtbi":
                    return_text = imgtbi;
                    break;
                case "img_filename":
                    return_text = filenames;
                    break;
            }
                    return return_text;
        }


        /// <summary>
        /// Looks for the category id in three places in order: a "cid :" script field, a
        /// "category=item%5f" query value cut at '&amp;', and a JSON "categoryId" field.
        /// </summary>
        public string cid(string strHTML)
        {


            string mm = "";
            // A usable id has 3 to 99 characters, since the tests add one character first: "12"
            // gives length 3, below 4, so the next source is tried. When no source fits, the
            // result is whatever was assigned last, or "" when no marker was found.
            if (strHTML.IndexOf("cid              : '") > 0)
            {
                mm = tiqu(strHTML, "cid              : '", "'");
            }




            // Each fallback runs only when no usable id has been found yet.
            if (null == mm || ((mm + "1").Length > 100 || (mm + "1").Length < 4))
            {
                if (strHTML.IndexOf("category=item%5f") > 0) //category=item5f
                {
                    mm = tiqu(strHTML, "category=item%5f{tld}", "&");
                }

            }
            if (null == mm || ((mm + "1").Length > 100 || (mm + "1").Length < 4))
            {

                if (strHTML.IndexOf("\"categoryId\":\"") > 0) //category=3239521
                {
                    mm = tiqu(strHTML, "\"categoryId\":\"", "\"");
                }
            }


            return mm;
        }

















        /// <summary>
        /// Returns the data-value attribute of each &lt;/li&gt; item, each followed by ';': '&lt;li
        /// data-value="1:2"&gt;&lt;/li&gt;&lt;li data-value="1:3"&gt;' gives "1:2;1:3;". Items
        /// without the attribute add nothing.
        /// </summary>
        public string get_data_value(string str)
        {

            string return_text = "";


            string text = str==null ?"" : str;


            if (text.IndexOf("data-value=\"") > 0)
            {

                string[] N_text200ok = System.Text.RegularExpressions.Regex.Split(text, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_text200ok.Length; i++)
                {

                    if (N_text200ok[i].IndexOf("data-value=\"") > 0)
                    {
                        return_text = return_text + tiqu(N_text200ok[i], "data-value=\"", "\"") + ";";

                    }

                }
            }
            else
            {
                return_text = "";


            }



            return return_text;
        }



        /// <summary>
        /// Returns the text of the first &lt;span&gt; after each item's data-value, each followed
        /// by ';': '&lt;li data-value="1:2"&gt;&lt;a&gt;&lt;span&gt;Red&lt;/span&gt;' is cut past
        /// 'data-value="1:2', then past '&lt;span&gt;', then before '&lt;/span&gt;', giving "Red;".
        /// </summary>
        public string get_data_value_text(string str)
        {
            string return_text = "";
            string text = str==null ?"" : str;
            if (text.IndexOf("data-value=\"") > 0)
            {

                string[] N_text200ok = System.Text.RegularExpressions.Regex.Split(text, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_text200ok.Length; i++)
                {

                    if (N_text200ok[i].IndexOf("data-value=\"") > 0)
                    {


                        string filenames = tiqu(N_text200ok[i], "data-value=\"", "\"");

                        string wich_name = tiqu(N_text200ok[i], "data-value=\"" + filenames + "{tld}<span>", "</span>");
                        return_text = return_text + wich_name + ";";

                    }

                }
            }
            else
            {
                return_text = "";


            }



            return return_text;
        }

        /// <summary>
        /// Turns image links into keys the way tbi does, one ';'-terminated entry per input entry.
        /// With tj "A" the links are first read from the HTML through get_data_value_imglink;
        /// otherwise str must already be a ';' list of links. Empty entries give empty keys.
        /// </summary>
        public string get_data_value_tbinname(string str , string tj)
        {

            systemset bb = new systemset();
            string die_text = "";



            string text = "";

            if (tj =="A") 
            {
                text = get_data_value_imglink(str);
            }
            else
            {
                text = str ;
            }
               


            string[] N_text200ok = System.Text.RegularExpressions.Regex.Split(text, ";", System.Text.RegularExpressions.RegexOptions.IgnoreCase);


            for (int i = 0; i < N_text200ok.Length; i++)
            {
                if (i == N_text200ok.Length)
                {
                    break;
                }
                string outstr = "";
                if ((N_text200ok[i] == "") || (N_text200ok[i] == null))
                {
                    outstr = "";
                }
                else
                {
                    outstr = N_text200ok[i].Substring(N_text200ok[i].LastIndexOf("/") + 1, N_text200ok[i].Length - N_text200ok[i].LastIndexOf("/") - 1);

                    outstr = tiqu(outstr, "/{tld}/{tld}/{tld}/", "){tld}.jpg_40x40q90{tld}.jpg");


                    // Same name trimming as tbi, but the seed is only the name padded and cut to
                    // 25 characters, with no time, so one URL gives the same seed on every call.
                    string a1 = (outstr + "012345678901234556823LLL").Substring(0, 18) + ("123456" + outstr).Substring(("123456" + outstr).Length - 7, 7);
                    a1 = a1.Substring(0, 5) + "T" + a1.Substring(8, 3) + "L" + a1.Substring(11, 3) + "L" + a1.Substring(14, 3) + "D" + a1;
                    a1 = (outstr + "012345678901234556823").Substring(0, 25);



                    outstr = "LansaLor" + bb.getRNum_tojpg( a1) + "K";
                    outstr = outstr.ToLower();

                }


                // Each input entry, including the empty one after a trailing ';', adds one entry:
                // "u1;u2;" gives "k1;k2;;".
                die_text = die_text + outstr + ";";






            }


            return die_text;
        }

        /// <summary>
        /// Gives the file names that get_data_value_imglink's links are saved under: the same
        /// data-value items and the same image test, numbered "A" + half_filename("产品") + four
        /// digits from 0001, with an empty entry for each item without an image.
        /// </summary>
        public string get_data_value_filename(string str)//图片
        {

            string return_text = "";

            int gf = 1;
            string text = str==null ? "" : str;
            text = text.Replace("background: ", "background:");
          

            if (text.IndexOf("data-value=\"") > 0)
            {

                string[] N_text200ok = System.Text.RegularExpressions.Regex.Split(text, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_text200ok.Length; i++)
                {

                    if (N_text200ok[i].IndexOf("data-value=\"") > 0)
                    {
                        string filenames = "";
                        if ((N_text200ok[i].IndexOf("background:url(") > 0) && (N_text200ok[i].IndexOf("background:url(") > 0))
                        {
                            if ((N_text200ok[i].IndexOf("background:url(") > 0) && (N_text200ok[i].IndexOf("jpg") > 0))
                            {
                                string xunhuanitem_wj = ("0000" + gf).Trim();
                                xunhuanitem_wj = xunhuanitem_wj.Substring(xunhuanitem_wj.Length - 4, 4);
                                filenames = "A" + usr.half_filename("产品") + xunhuanitem_wj + ".jpg";
                                gf = gf + 1;
                            }
                        }
                        return_text = return_text + filenames + ";";
                    }

                }
            }
            else
            {
                return_text = "";


            }



            return return_text;
        }



        /// <summary>
        /// Fetches url through pub.GetHttpWebRequest and returns its result unchanged.
        /// </summary>
        public string GetHttp(  string url )
        {

            return pub.GetHttpWebRequest(url );
        }


        public string http_title(   string chtext )
        {

     

                return loadhtml.http_title(chtext);
            
        }

 

        /// <summary>
        /// Delegates to loadhtml.http_price; FC_price trims its result for the category record.
        /// </summary>
        public string http_price(string chtext, string s_url)
        {
            return loadhtml.http_price(chtext, s_url);
            
        }





        /// <summary>
        /// Parses SKU groups in the list markup where each &lt;ul&gt; carries data-property and its
        /// items carry data-value, into {bigtu}-terminated blocks. shuxing is not read.
        /// </summary>
        public string leibie_key(string strHTML, string shuxing)
        {

            //买家看到的色彩

            string new_huoqucolor = null;
            string row2_newtext = null;

            string row_newtext = "";

            // The start markers are applied in order and the region ends at the first </div> after
            // them.
            row2_newtext = tiqu(strHTML, "id=\"J_isku\"{tld}class=\"tb-key tb-key-sku\"{tld}<div class=\"tb-skin\">{tld}<div class=\"tb-key\">{tld}<div class=\"tb-skin\">{tld}<div class=\"tb-sku\">", "</div>");

            if (row2_newtext.IndexOf("data-property=\"") > 0)
            {

                string[] N_row_newtext200ok = System.Text.RegularExpressions.Regex.Split(row2_newtext, "</ul>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_row_newtext200ok.Length; i++)
                {
                    // Reading stops at the first segment without data-property, and a group
                    // without data-value is skipped.
                    if (N_row_newtext200ok[i].IndexOf("data-property=\"") <= 0)
                    {
                        break;
                    }


                    row_newtext = tiqu(N_row_newtext200ok[i], "data-property=\"", "\"");
                    if (N_row_newtext200ok[i].IndexOf("data-value=\"") > 0)
                    {

                        // Block layout, separated by {tld}: property id, values, texts, image
                        // links, file names, image keys; every list comes from the same segment
                        // and ends with ';', so entries line up by position.
                        new_huoqucolor = new_huoqucolor + row_newtext + "{tld}" + get_data_value(N_row_newtext200ok[i]);
                        new_huoqucolor = new_huoqucolor + "{tld}" + get_data_value_text(N_row_newtext200ok[i]); //文字
                        new_huoqucolor = new_huoqucolor + "{tld}" + get_data_value_imglink(N_row_newtext200ok[i]); //图片
                        new_huoqucolor = new_huoqucolor + "{tld}" + get_data_value_filename(N_row_newtext200ok[i]); //名称
                        new_huoqucolor = new_huoqucolor + "{tld}" + get_data_value_tbinname(N_row_newtext200ok[i],"A");
                        new_huoqucolor = new_huoqucolor + "{bigtu}";





                    }


                }




            }
            else
            {

                new_huoqucolor = "";
            }






            // Returns "" when the region holds no data-property, but null when it does and no
            // group gets appended, because the accumulator starts as null.
            return new_huoqucolor;
        }


        /// <summary>
        /// Returns the first {bigtu} block of leibie_key_fortext that contains zu, with "颜色分类"
        /// searched as "颜色". leibie_key_fortext starts every block with shuxing plus "001", and
        /// here shuxing is zu, so for a non-empty zu other than "A_jpg" or "A_savename" the first
        /// block always matches; an empty zu or a page without groups gives "".
        /// </summary>
        public string leibie_qiqucolor(string strHTML, string zu)
        {



            string csv_biaoti = "";
            string newtext_leibie8 = leibie_key_fortext(strHTML, zu);
            if (zu == "颜色分类")
            {
                zu = "颜色";

            }

            // The "33" prefix makes IndexOf > 0 mean found anywhere, including at the start of the
            // text.
            if (("33" + newtext_leibie8).IndexOf(zu) > 0)
            {


                string[] N_newtext_leibie8 = System.Text.RegularExpressions.Regex.Split(newtext_leibie8, "{bigtu}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_newtext_leibie8.Length; i++)
                {
                    if (("33" + N_newtext_leibie8[i]).IndexOf(zu) > 0)
                    {
                        csv_biaoti = N_newtext_leibie8[i];
                        break;
                    }
                }





            }
            return csv_biaoti;
        }



        /// <summary>
        /// Returns one {tld} field of the colour group block: "data_value" 1, "data_text" 2, "link"
        /// 3 (image links), "savepath" 4 (file names), anything else 0, the "颜色分类001" prefix. The
        /// four appended {tld} keep field 4 present when no group is found: "" splits into five
        /// empty fields.
        /// </summary>
        public string csv_laiyuan(string shtml, string laiyuan)
        {
            int sl = 0;

            if (laiyuan == "data_value")
            {
                sl = 1;
            }
            if (laiyuan == "data_text")
            {
                sl =  2;
            }
            if (laiyuan == "link")
            {
               sl =  3;
            }
            if (laiyuan == "savepath")
            {
                sl =  4;
            }





            return System.Text.RegularExpressions.Regex.Split(leibie_qiqucolor(shtml, "颜色分类") + "{tld}{tld}{tld}{tld}", "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[sl] ;

        }


        /// <summary>
        /// Lists the colour options as lines "file name______  option text". The names come from
        /// the file name and text fields of the colour group; options whose stored name is over 8
        /// characters get a fresh "A" + half_filename("产品") + four-digit name numbered from 0001,
        /// the others "无图片".
        /// </summary>
        public string jpg_and_text_fromcsv(string shtml)
        {

            string newtext = "";
            string[] N_data_value = System.Text.RegularExpressions.Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "savepath"), ";"), ";", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            string[] N_data_valuexx = System.Text.RegularExpressions.Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "data_text"), ";"), ";", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int xunhuanitem = 1;
            for (int i = 0; i < N_data_value.Length; i++)
            {
                // Stops at the first option whose text is empty and whose file name has fewer than
                // two characters.
                if ((N_data_valuexx.Length < i) || ((N_data_valuexx[i].Length < 1) && (N_data_value[i].Length < 2)))
                {
                    break;
                }

                string xunhuanitem_wj = ("0000" + xunhuanitem).Trim();
                xunhuanitem_wj = xunhuanitem_wj.Substring(xunhuanitem_wj.Length - 4, 4);

                string ming = "";
                if (N_data_value[i].Length > 8)
                {


                    ming = "A" + usr.half_filename("产品") + xunhuanitem_wj + ".jpg";
                    xunhuanitem = xunhuanitem + 1;
                }
                else
                {
                    ming = "无图片";
                }
                // E.g. the first option with an image and the text "Red" gives a line starting
                // with the 0001 name, then "______  Red".
                newtext = newtext + ming + "______  " + N_data_valuexx[i] + Environment.NewLine;
            }




            return newtext;

        }


        /// <summary>
        /// Generates one file name per non-empty URL line: Zdy_title, a four-digit number from 0001
        /// and the URL's extension, joined by line breaks with none at either end.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {


            int zdyi = 10001;



           string newtext1 = "";
           string ming = "";
            string datehouzui = "jpg";

            string[] newtext200ok = System.Text.RegularExpressions.Regex.Split(ailibaba_html, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (int i = 0; i < newtext200ok.Length; i++)
            {
                if (newtext200ok[i] != "")
                {

                    // The extension is taken from the first file name jpgtofilename returns,
                    // dropping text up to a '.' at most three times: "a.jpg" gives "jpg",
                    // "a.b.c.png" gives "png". A name without a dot is used whole, and an empty
                    // one gives an empty extension.
                    datehouzui = jpgtofilename(newtext200ok[i]) + Environment.NewLine;
                    datehouzui = datehouzui.Substring(0, datehouzui.IndexOf(Environment.NewLine));


                    if (datehouzui.IndexOf(".") >= 0)
                    {
                        datehouzui = datehouzui.Substring(datehouzui.IndexOf(".") + 1, datehouzui.Length - datehouzui.IndexOf(".") - 1);
                        if (datehouzui.IndexOf(".") >= 0)
                        {
                            datehouzui = datehouzui.Substring(datehouzui.IndexOf(".") + 1, datehouzui.Length - datehouzui.IndexOf(".") - 1);
                        }

                        if (datehouzui.IndexOf(".") >= 0)
                        {
                            datehouzui = datehouzui.Substring(datehouzui.IndexOf(".") + 1, datehouzui.Length - datehouzui.IndexOf(".") - 1);
                        }

                    }



                    // The counter starts at 10001 and its first digit is dropped, giving 0001,
                    // 0002 and so on; after 9999 it gives 0000, since 20000 loses its leading 2.
                    ming = Zdy_title + zdyi.ToString().Substring(1, zdyi.ToString().Length - 1) + "." + datehouzui;


                    if (newtext1 == "")
                    {
                        newtext1 = ming + Environment.NewLine;
                    }
                    else
                    {
                        newtext1 = newtext1 + ming + Environment.NewLine;
                    }
                    zdyi++;
                }
            }


            // Doubled breaks are folded, then the {end} and {str} markers pin Replace to the ends
            // so up to two breaks are stripped from each end.
            newtext1 = newtext1.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            newtext1 = newtext1.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            newtext1 = (newtext1 + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            newtext1 = (newtext1 + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            newtext1 = (newtext1 + "{end}").Replace("{end}", "");

            newtext1 = ("{str}" + newtext1).Replace("{str}" + Environment.NewLine, "{str}");
            newtext1 = ("{str}" + newtext1).Replace("{str}" + Environment.NewLine, "{str}");
            newtext1 = newtext1.Replace("{str}", "");




            return newtext1;

        }


        /// <summary>
        /// Writes shtml as UTF-8 to a .htm file named by name in a fixed folder on drive D;
        /// File.WriteAllText replaces an existing file and throws when the folder does not exist.
        /// </summary>
        public void swte(string shtml, string name)
        {
            System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));


        }


        /// <summary>
        /// Turns hex text into a string in the given charset: commas, line feeds, backslashes and
        /// spaces are removed, each pair of hex digits becomes one byte, and the bytes are decoded,
        /// so "41 42" gives the bytes 0x41 and 0x42. A pair that is not hex throws
        /// ArgumentException, as does an unknown charset name.
        /// </summary>
        private string UnHex(string hex, string charset)
        {
            if (hex == null)
                throw new ArgumentNullException("hex");
            hex = hex.Replace(",", "");
            hex = hex.Replace("\n", "");
            hex = hex.Replace("\\", "");
            hex = hex.Replace(" ", "");
            if (hex.Length % 2 != 0)
            {
                hex += "20";//空格
            }
            byte[] buffer = new byte[hex.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                try
                {
                    buffer[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
                catch 
                {
                    throw new ArgumentException("hex is not a valid hex number!", "hex");
                }
            }
            return System.Text.Encoding.GetEncoding(charset).GetString(buffer);
        }


        /// <summary>
        /// Runs the whole product pipeline and reports whether enough images were found. It returns
        /// false when fewer than two image sets remain and B is empty, when the URL list is under
        /// 30 characters or has no "http", or when a file write throws.
        /// </summary>
        public bool nr(string shtml, string url)
        {
            A0Fc bb = new A0Fc();
            // Counts every call, including calls that end up returning false.
            usr.itest = usr.itest + 1;
            int sll = 0;
            bool return_nr = true;

            // Cleared first, so a run that stops before the lists are built leaves null instead of
            // the previous product's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang bb1 = new A0daohang();



            // The title from A0daohang.http_title goes into the folder URL after "ttii={ti}"; a
            // url that already carries "&ttii={ti}" only gets the "&lk={ml}" suffix.
            string fids = bb1.http_title(shtml, url + "&lk={ml}");
            string F_pathurl = url + "&lk={ml}";

            if ((url.IndexOf("&ttii={ti}")) < 0)
            {
                F_pathurl = url + "?&lk={ml}&ttii={ti}" + fids + "&end=0";
            }

            // The output folder is set here, before any file is written, because every later write
            // in this method uses pub.path_df.
            pub.path_df = bb1.load_path(loadfile.lansalorset("0", "", ""), F_pathurl);






            string A_html = A_zhutu(shtml, url);
            string A_jpg = jpg_to_url(A_html);
            // A images are named with the A prefix and numbered from 0001 by Save_filename.
            string A_savename = Save_filename(A_jpg, "A" + usr.half_filename("产品"));



            if (A_jpg.Length > 0)
            {

                // Rebuilds the A name list with the name at each A URL's index, joined by Fuc.l
                // and passed through Fuc.qu_tou_wei.
                string[] dfdg = System.Text.RegularExpressions.Regex.Split(A_jpg, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string[] dfhhhh = System.Text.RegularExpressions.Regex.Split(A_savename + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);


                string trt = "";
                for (int trti = 0; trti < dfdg.Length; trti++)
                {
                    trt = trt + dfhhhh[trti] + Fuc.l;
                }

                A_savename = Fuc.qu_tou_wei(trt, Environment.NewLine);
            }
            // The description text joins the option lines from jpg_and_text_fromcsv with the title
            // and preview lines from yse_zhutu; it is written only when longer than 10 characters.
            string A_shuoming = jpg_and_text_fromcsv(shtml) + yse_zhutu(shtml, url);





            string B_html = B_zhanshi(shtml, url);
            // B URLs come from the B_zhanshi block and pass through passjava_shendu_url before
            // naming, so the names are built from the final URL list.
            string B_jpg = bb.passjava_shendu_url(jpg_to_url(B_html));

            string B_savename = Save_filename(B_jpg, "B" + usr.half_filename("展示"));



            string C_html = miaoshu_html(shtml, url);

            string CB_shuiping = "";
            string C_shiping = "";
            // The video is read only when the page has a videoId field: state, mainVideoId and
            // userId are each cut from the text after their key up to the next quote.
            if (shtml.IndexOf(",\"videoId\":\"") > 0)
            
            {



                string text1 = "6\"" + shtml;
                text1 = tiqu(shtml, "\"state\":\"", "");
                text1 = tiqu(text1, "", "\"");
                text1 = tiqu(text1, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");

                string text2 = shtml;
                text2 = tiqu(text2, ",\"mainVideoId\":\"", "");
                text2 = tiqu(text2, "", "\"");
                text2 = tiqu(text2, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");

                string text3 = shtml;
                text3 = tiqu(text3, ",\"userId\":\"", "");
                text3 = tiqu(text3, "", "\"");
                text3 = tiqu(text3, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");

                // Both ids must exceed four characters; the video URL and its fixed name
                // C2_shipin.mp4 are set or cleared together, so the URL and name lists grow by one
                // entry each or not at all.
                if ((text2).Length > 4 & (text3).Length > 4)
                {
                    C_shiping = "http://cloud.video.taobao.com/play/u/" + text3 + "/p/2/e/" + text1 + "/t/1/" + text2 + ".mp4";
                    CB_shuiping = "C2_shipin.mp4";
                }
                else
                {
                    C_shiping = "";
                    CB_shuiping = "";
                }






            }

            C_html = bb.passjava(C_html);


            // Two copies of the description: the first becomes miaoshu.html with its images
            // pointing at local files, the second miaoshu_外链.html with remote links left in place,
            // because tihuan gets an empty path for it.
            string CC_html_needwrite1 = C_html; //写html
            string CC_html_needwrite2 = C_html.Replace("\n", Environment.NewLine).Replace("\\" + Environment.NewLine, Environment.NewLine); //本地外链点击写文本








            // C image URLs and their names are appended after {t} markers, giving
            // "html{t}urls{t}names", the layout tihuan splits to swap each URL for its local file.
            string CC_jpg_needwrite2 = bb.passjava_shendu_url(jpg_to_url(CC_html_needwrite1));
            CC_html_needwrite1 = CC_html_needwrite1.Replace("\n", Environment.NewLine).Replace("\\" + Environment.NewLine, Environment.NewLine) + "{t}" + CC_jpg_needwrite2;
            string CC_savename = Save_filename(CC_jpg_needwrite2, "C" + usr.half_filename("描述"));
            CC_html_needwrite1 = CC_html_needwrite1 + "{t}" + CC_savename;



            // Image sets switched off in settings are cleared after their names are built, and
            // their name lists are cleared with them.
            if (!usr.pic_bool("A"))
            {
                A_jpg = "";
                A_savename = "";
            }

            if (!usr.pic_bool("B"))
            {
                B_jpg = "";
                B_savename = "";
            }

            if (!usr.pic_bool("C"))
            {
                CC_jpg_needwrite2 = "";
                CC_savename = "";
            }





            // Counts image sets longer than 10 characters. The run goes on only with two or more
            // such sets or with a B set: A and C alone pass, A alone fails, B alone passes.
            if (A_jpg.Length > 10)
            {
                sll = sll + 1;
            }
            if (B_jpg.Length > 10)
            {
                sll = sll + 1;
            }
            if (CC_jpg_needwrite2.Length > 10)
            {
                sll = sll + 1;
            }
            if (!(((sll >= 2) | (B_jpg.Length > 10))))
            {
                return false;
            }





            // URLs and names are joined in the same A, B, C, video order, so the two lists can be
            // read side by side.
            string newlist = A_jpg + Environment.NewLine + B_jpg;
            newlist = Fuc.qu_tou_wei(newlist + Environment.NewLine + CC_jpg_needwrite2, System.Environment.NewLine);
            newlist = Fuc.qu_tou_wei(newlist + Environment.NewLine + C_shiping, System.Environment.NewLine);


            string newname = A_savename + Environment.NewLine + B_savename;
            newname = Fuc.qu_tou_wei(newname + Environment.NewLine + CC_savename, System.Environment.NewLine);
            newname = Fuc.qu_tou_wei(newname + Environment.NewLine + CB_shuiping, System.Environment.NewLine);

            newlist = Fuc.qu_tou_wei(newlist, Environment.NewLine);
            newname = Fuc.qu_tou_wei(newname, Environment.NewLine);



            // Needs at least 30 characters with "http" somewhere; the "1111" prefix makes IndexOf
            // < 3 mean absent.
            if ((("" + newlist).Length < 30) |  (("1111" + newlist).IndexOf("http") < 3))
            {
                return false;
            }

            try
            {



                // The A description is written in GBK only when it is long enough, A images are
                // enabled and Fuc.FUC_yanshi_ing() is false; the same Fuc.FUC_yanshi_ing() test
                // guards the HTML files below.
                if ((A_shuoming).Length > 10 & usr.pic_bool("A")  & !Fuc.FUC_yanshi_ing() )
                {
                    System.IO.File.WriteAllText(pub.path_df + "A" + "产品图片说明.txt", A_shuoming, System.Text.Encoding.GetEncoding("gbk"));
                }
                // The outputs are set inside the try after the A text write, so a failure in that
                // write leaves them null, while a failure in the HTML writes leaves them set but
                // returns false.
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(newlist, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(newname, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);



                if ((pub.fie_ddr.Length) < 1)
                {
                    return_nr = false;
                }
                else
                {
                    return_nr = true;
                }







                if (usr.pic_bool("C") & !Fuc.FUC_yanshi_ing() )
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(CC_html_needwrite1, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu_外链.html", tihuan(CC_html_needwrite2 , ""), System.Text.Encoding.GetEncoding("utf-8"));
                
                }





            }
            catch
            {
                return_nr = false;
            }

            if ((("(1") + newlist).IndexOf("http") < 1)
            {
                return false;
            }

            return return_nr;
        }



        public string tihuan(string C_html_needwrite, string path)
        {

            // The two extra {t} make indexes 1 and 2 exist, so a plain HTML string yields empty
            // URL and name lists.
            string[] N_C_html_needwrite200ok = System.Text.RegularExpressions.Regex.Split(C_html_needwrite + "{t}{t}", "{t}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string qiantu = N_C_html_needwrite200ok[0];
            string jpg_newname = N_C_html_needwrite200ok[1];
            string jpg_savename = N_C_html_needwrite200ok[2];

            string[] N_jpg_newname200ok = System.Text.RegularExpressions.Regex.Split(jpg_newname + System.Environment.NewLine, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] N_jpg_savename200ok = System.Text.RegularExpressions.Regex.Split(jpg_savename + System.Environment.NewLine, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (int i = 0; i <= N_jpg_newname200ok.Length; i++)
            {
                // An empty path stops before any replacement, which is how the remote-link copy
                // keeps its URLs.
                if ((path == "") || (i >= N_jpg_savename200ok.Length))
                {
                    break;
                }

                if (N_jpg_newname200ok[i].Length > 0)
                {
                    if (N_jpg_savename200ok[i].Length > 0)
                    {
                        qiantu = qiantu.Replace(N_jpg_newname200ok[i], "FILE:///" + path + N_jpg_savename200ok[i]);
                    }
                }
            }




            // {e} marks the end so each Replace removes its suffix only at the very end: first "';
            // <br>", then a final "<br>", "  <br>" or "'", in that order.
            qiantu = qiantu.Replace("var desc='", "");
            qiantu = (qiantu + "{e}").Replace("';  <br>{e}", "");
            qiantu = (qiantu + "{e}").Replace("<br>{e}", "");
            qiantu = (qiantu + "{e}").Replace("  <br>{e}", "");
            qiantu = (qiantu + "{e}").Replace("'{e}", "");
            qiantu = (qiantu + "{e}").Replace("{e}", "");



            if ((path + "2").Length > 5) //转路径的
            {
                qiantu = qiantu.Replace("https://", "http://");

                // Each pass removes every copy of the first href, src or quoted http string still
                // present, for at most 30 distinct strings per kind; IndexOf <= 1 ends a loop, so
                // a match at position 0 or 1 is left.
                for (int qqqqq = 0; qqqqq < 30; qqqqq++)
                {
                    if (qiantu.IndexOf("href=\"http://") <= 1)
                    {
                        break;
                    }
                    string text6 = tiqu(qiantu, "href=\"http://", "\"");
                    qiantu = qiantu.Replace("href=\"http://" + text6 + "\"", "");
                }
                for (int qqqqq = 0; qqqqq < 30; qqqqq++)
                {
                    if (qiantu.IndexOf("src=\"http://") <= 1)
                    {
                        break;
                    }
                    string text6 = tiqu(qiantu, "src=\"http://", "\"");
                    qiantu = qiantu.Replace("src=\"http://" + text6 + "\"", "");
                }
                for (int qqqqq = 0; qqqqq < 30; qqqqq++)
                {
                    if (qiantu.IndexOf("\"http://") <= 1)
                    {
                        break;
                    }
                    string text6 = tiqu(qiantu, "\"http://", "\"");
                    qiantu = qiantu.Replace("\"http://" + text6 + "\"", "");
                }



            }

            return qiantu;
        }



        /// <summary>
        /// Returns "" unless the page mentions jpg or c.aliimg.com. When it also contains
        /// cdn.com/bao or c.aliimg.com past its first character, it returns the whole page followed
        /// by each &lt;ul&gt; block that holds this item's id, c.aliimg.com and jpg.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string newText = "";
            string text1 = ailibaba_html;

            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("c.aliimg.com") < 0)
            {



                newText = "";
                text1 = "";
            }


            if (ailibaba_html.IndexOf("cdn.com/bao") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {

                // Each match runs from a "<ul" to the nearest "</ul>".
                string reg = @"<ul[\s\S]*?</ul>";
                System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(ailibaba_html, reg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);



                if (mc.Count > 0)
                {


                    for (int i = 0; i < mc.Count; i++)
                    {
                        // A block qualifies only when the item id, c.aliimg.com and jpg all occur
                        // past its first character.
                        if (mc[i].Value.IndexOf(get_itemid(url)) > 0 && mc[i].Value.IndexOf("c.aliimg.com") > 0 && mc[i].Value.IndexOf("jpg") > 0)
                        {
                            text1 = text1 + (mc[i] == null ? "" : mc[i].ToString());
                        }
                    }
                }




                newText = text1 + newText;

            }







            return newText;
        }

        /// <summary>
        /// Returns the block that follows the "零售进货" label, cut before "加为常买&lt;/span&gt;" and then
        /// before the 起订量 attribute name. If the label is missing, tiqu keeps the page from its
        /// start, and a missing end marker leaves that end uncut.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            string text1 = "";
            text1 = tiqu(shtml, "<div id=\"__react_content\">", "");
            text1 = tiqu(shtml, "<span>零售进货</span", "");
            text1 = tiqu(text1, "", "加为常买</span>");
            text1 = tiqu(text1, "", "<div class=\"p-base-info-attr-name\">起订量</div><");



            return text1;
        }


        /// <summary>
        /// Cuts the colour option list, from after the "颜色" title span to the first &lt;/ul&gt;,
        /// and removes the lazyload placeholder image so it is not collected as a product image.
        /// The result is blanked when usr.datatest is shorter than 300 characters.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            string text1 = "";



            if ((text1 + "1").Length < 5 || (("ddddddd" + text1).IndexOf(".jpg") < 0))
            {
                text1 = tiqu(shtml, "{tld}<span class=\"obj-title\">颜色</span>{tld}", "");
                text1 = tiqu(text1, "{tld}", "</ul>");
                text1 = text1.Replace("http://img.china.alibaba.com/cms/upload/other/lazyload.png", "");
            }


            if (usr.datatest.Length < 300)
            {
                text1 = "";
            }











            return text1;
        }


        /// <summary>
        /// Lists the colour options that carry a preview image, one per line as title, two spaces
        /// and the preview URL; every line is preceded by a line break, so a non-empty result
        /// starts with one.
        /// </summary>
        public string yse_zhutu(string shtml, string url)
        {
            string text1 = "";
            string text2 = "";
            if ((text1 + "1").Length < 5 || (("ddddddd" + text1).IndexOf(".jpg") < 0))
            {


                text1 = tiqu(shtml, "{tld}<span class=\"obj-title\">颜色</span>{tld}", "");
                text1 = tiqu(text1, "{tld}", "</ul>");

                text1 = text1.Replace("http://img.china.alibaba.com/cms/upload/other/lazyload.png", "");

                string[] N_text1200ok = System.Text.RegularExpressions.Regex.Split(text1, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < N_text1200ok.Length; i++)
                {
                    if (N_text1200ok[i].IndexOf("preview") > 0)
                    {
                        text2 = text2 + Environment.NewLine + tiqu(N_text1200ok[i], "title=\"", "\"") + "  " + tiqu(N_text1200ok[i], "\"preview\":\"", "\"");
                    }
                }

            }
            return text2;
        }


        /// <summary>
        /// Returns the product description HTML. If the text holds a {miaoshu_html} marker followed
        /// by at least 100 characters, the part between the first and second markers is used;
        /// otherwise the description is cut from the page. ".jpg_.webp" becomes ".jpg" on the input
        /// and on the result.
        /// </summary>
        public string miaoshu_html(string newtext, string pssurl)
        {

            A0daohang bb1 = new A0daohang();
            string b_html = "";
            string cmssj = "";
            newtext = newtext.Replace(".jpg_.webp", ".jpg");



            bool fff = true;
            if (newtext.IndexOf("{miaoshu_html}") > 0)
            {

                b_html = System.Text.RegularExpressions.Regex.Split(newtext, "{miaoshu_html}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[1];

                if (b_html.Length < 100)
                {
                    fff = true;
                }
                else
                {
                    fff = false;
                }
            }


            if (fff)
            {

                // Order matters: lazy-load URLs are first parked as {src}, so the next Replace
                // turns only the direct src attributes on the cbu01 image host into class values,
                // and then the parked URLs become real src attributes.
                newtext = newtext.Replace("data-lazyload-src=\"https", "{src}=\"https");
                newtext = newtext.Replace("src=\"https://cbu01.alicdn.com", "class=\"");
                newtext = newtext.Replace("{src}=\"https", "src=\"https");



                // The description runs from the 商品详情 tab to the p-props-info-law block, cut
                // further at the 价格说明 paragraph.
                newtext = tiqu(newtext, "div class=\"next-tabs-tab-inner\">商品详情</div", "");
                newtext = tiqu(newtext, "", "<div class=\"p-props-info-law\">");
                newtext = tiqu(newtext, "", "价格说明</p></div><div");

                if (b_html.Length > 100)
                {
                    bb1.write_now(newtext + "{miaoshu_html}" + cmssj, pssurl);
                }
                b_html = newtext;
            }

            b_html = b_html.Replace(".jpg_.webp", ".jpg");

            return b_html;
        }


        /// <summary>
        /// Cuts shtml between markers. bfji and btji each hold markers separated by {tld}, and
        /// empty markers are skipped. Each start marker in turn moves the text past its first
        /// match, and each end marker in turn cuts before its first match: tiqu("k=1;v=22;", "v=",
        /// ";") gives "22". A missing start marker leaves the text as it was, so callers test
        /// IndexOf first when a missing field must give "".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {

            string[] N_Start200ok = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (int i = 0; i < N_Start200ok.Length; i++)
            {
                if (N_Start200ok[i] != "")
                {
                    int tt = N_Start200ok[i].Length;
                    // A start marker that ends exactly at the end of the text is not applied,
                    // since nothing would remain: tiqu("abc", "c", "") returns "abc".
                    int nbb1 = shtml.IndexOf(N_Start200ok[i]);
                    if (nbb1 < 0)
                    {
                        nbb1 = 0;
                    }
                    else if (nbb1 == 0)
                    {
                        nbb1 = nbb1 + tt;
                    }
                    else
                    {
                        nbb1 = nbb1 + tt;
                    }





                    int nll = shtml.Length;

                    if ((nll - nbb1) > 0)
                    {
                        shtml = shtml.Substring(nbb1, nll - nbb1);
                    }
                }
            }



            string[] Nb_Start200ok = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);



            for (int i = 0; i < Nb_Start200ok.Length; i++)
            {
                if (Nb_Start200ok[i] != "")
                {
                    int nbb1 = 0;








                    // An end marker found at position 0, or not at all, leaves the text uncut.
                    int nll = shtml.IndexOf(Nb_Start200ok[i]);

                    if ((nll - nbb1) > 0)
                    {
                        shtml = shtml.Substring(0, nll - nbb1);
                    }


                }
            }












            return shtml;


        }



        /// <summary>
        /// Flattens the text to one line (NUL, CR and LF become two spaces) and removes every copy
        /// of each &lt;a&gt; element that is over 23 characters, contains "detail" or "item" and an
        /// href starting with http, and does not refer to this item through "&amp;id=", "?id=", a
        /// "#" href or "&lt;id&gt;.html". Nothing is removed when the item id is empty or 80
        /// characters or longer.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {



            string reg = @"<a\s*[^>]*>([\s\S]+?)</a>";
            string new_url = get_itemid(url);

            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");




            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(newtext, reg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int i = 0; i < mc.Count; i++)
            {

                if ((new_url != "") && ((mc[i].Value.Length - 3) > 20) && (new_url.Length < 80))
                {
                    reg = mc[i].Value;
                    if (((reg.IndexOf("detail") > 0) | (reg.IndexOf("item") > 0)) && (reg.IndexOf("href=\"http") > 0))
                    {
                        if ((reg.IndexOf("&id=" + new_url) <= 0) && (reg.IndexOf("?id=" + new_url) <= 0) && (reg.IndexOf("href=\"#") <= 0) && (reg.IndexOf(new_url + ".html") <= 0))
                        {
                            newtext = newtext.Replace(mc[i].Value, "");
                        }
                    }
                }
            }



            return newtext;
        }


        /// <summary>
        /// 验证url
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public Boolean Validatedata(String input)
        {

            string dfff = "http(s)?://([\\w+\\.])+[\\w-]+(//[\\w-.//?%&=]*)?";
            return System.Text.RegularExpressions.Regex.IsMatch(input, dfff);
        }



        /// <summary>
        /// Extracts the item id from a URL: the value after "?id=" or "&amp;id=" up to the next
        /// '&amp;'. Item URLs (/item/&lt;id&gt;.htm) and detail URLs (offerId=) on 8.1688.com are
        /// first rewritten into that form.
        /// </summary>
        public string get_itemid(string url)
        {
            string newitemid = null;
            newitemid = newitemid == null ? "" : newitemid;





            bool itemh = (url.IndexOf("8.1688.com/item/") > 0) && (url.IndexOf(".htm") > 0);
            bool detailh = (url.IndexOf("8.1688.com/detail/") > 0) && (url.IndexOf("offerId") > 0);

            if (itemh | detailh)
            {

                url = System.Text.RegularExpressions.Regex.Replace(url, @"/item/", @"?&&id=", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                url = System.Text.RegularExpressions.Regex.Replace(url, @"offerId=", @"?&id=", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, @"offerId", @"?&id=", System.Text.RegularExpressions.RegexOptions.IgnoreCase);



                // ".htm" is a regular expression, so any character before "htm" is replaced, not
                // only a dot. Trace: ".../item/12345.html" becomes "...?&&id=12345&&&&l"; "?id="
                // is not there, "&id=" is, and "12345" is cut at the next '&'.
                url = System.Text.RegularExpressions.Regex.Replace(url, @".htm", @"&&&&", System.Text.RegularExpressions.RegexOptions.IgnoreCase);



            }




            int itemid_dfd = 0;

            itemid_dfd = url.IndexOf("?id=");
            if (itemid_dfd <= 0)
            {
                itemid_dfd = url.IndexOf("&id=");

            }



            if (itemid_dfd > 0)
            {
                newitemid = url.Substring(itemid_dfd + 4, url.Length - itemid_dfd - 4);
            }


            // With no id found the result is "&": the appended '&' sits at position 0, which
            // neither the length test nor tiqu cuts.
            newitemid = newitemid + "&";

            int newitemid_wei = newitemid.IndexOf("&");
            if (newitemid_wei > 1)
            {
                newitemid = newitemid.Substring(0, newitemid_wei);
            }



            newitemid = tiqu(newitemid, "", "&");





            return newitemid;
        }




        /// <summary>
        /// Builds and creates the folder path_df\8_1688_&lt;item id&gt;\, folding doubled
        /// backslashes twice so runs of three or four become one; a failing create is ignored and
        /// the path is still returned.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string itemid = null;
            string baselink = null;

            string path_df2 = null;

            baselink = get_baselink("get_baselink");
            itemid = get_itemid(url);



            path_df2 = path_df + "\\" + baselink + "_" + itemid + "\\";


            path_df2 = path_df2.Replace("\\\\", "\\");
            path_df2 = path_df2.Replace("\\\\", "\\");

            try
            {
                loadfile.creat_path(path_df2);
            }
            catch { };





            return path_df2;
        }



        /// <summary>
        /// Ignores url and always returns "8_1688".
        /// </summary>
        public string get_baselink(string url)
        {
            return "8_1688";

        }



        /// <summary>
        /// Reduces each URL line to a file name, one per line with a break after each. The name is
        /// the first path segment with a '?' past its start, or else the last segment; '/', '(' and
        /// ')' become '?', and the text is cut at the first '?' past position 0. "…/b.jpg?x=1"
        /// gives "b.jpg", a lone "(" gives "_.jpg", and lines with an empty result are dropped.
        /// </summary>
        public string jpgtofilename(string newtext)
        {

            string geshi1 = "";
            string newtext_ALL = "";

            string[] N_newtext200ok = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            foreach (string text4 in N_newtext200ok)
            {
                geshi1 = text4;
                if (geshi1 != "")
                {

                    string[] N_geshi1200ok = System.Text.RegularExpressions.Regex.Split(geshi1, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int i = 0; i < N_geshi1200ok.Length; i++)
                    {
                        if ((N_geshi1200ok[i].IndexOf("?") > 0) || (N_geshi1200ok[i].IndexOf("?") > 0) || (i == N_geshi1200ok.Length - 1))
                        {
                            geshi1 = N_geshi1200ok[i];
                            break;
                        }
                    }
                    geshi1 = geshi1.Replace("/", "?");
                    geshi1 = geshi1.Replace("(", "?");
                    geshi1 = geshi1.Replace(")", "?");


                    if (geshi1 == "?")
                    {
                        geshi1 = "_.jpg";
                    }



                    if (geshi1.IndexOf("?") > 0)
                    {
                        geshi1 = geshi1.Substring(0, geshi1.IndexOf("?"));
                    }
                }

                if (geshi1 != "")
                {
                    newtext_ALL = newtext_ALL + geshi1 + System.Environment.NewLine;

                }
            }







            return newtext_ALL;
        }











        /// <summary>
        /// Collects image URLs from HTML, one per line with no break at either end; text under 20
        /// characters or with no "http" past its start gives "". A match is kept only if it names
        /// an image type, comes from the listed image hosts or has a file name over 25 characters,
        /// avoids the excluded hosts and paths, is under 500 characters and is not a .summ.jpg.
        /// </summary>
        public string jpg_to_url(string newtext)
        {


            if (newtext.Length < 20)
            {
                return "";
            }



            string new_hou = "";

            // Closing parentheses get a quote in front, so a URL inside url(...) ends at that
            // quote for the pattern below, which runs from "http" to the first quote, caret or
            // whitespace.
            newtext = newtext.Replace(")", "\")");



            if (newtext.IndexOf("http") > 0)
            {
                string reg = "http(.*?)['\"^\\s]";
                System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(newtext, reg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int i = 0; i < mc.Count; i++)
                {

                    string jdfhdj = mc[i].Value.ToLower();
                    if ((jdfhdj.IndexOf(".jpg") > 0) || (jdfhdj.IndexOf(".gif") > 0) || (jdfhdj.IndexOf(".tif") > 0) || (jdfhdj.IndexOf(".png") > 0) ||
                       (jdfhdj.IndexOf(".bmp") > 0) || (jdfhdj.IndexOf(".jpeg") > 0))
                    {
                        int dfbbb = mc[i].Value.Length;
                        dfbbb = dfbbb - 1;
                        // The terminating character is dropped; results of five characters or
                        // fewer are skipped.
                        string jp_bdf = mc[i].Value.Substring(0, dfbbb);
                        if (dfbbb > 5)
                        {
                            // Size suffixes are removed: "a.jpg_400x400.jpg" becomes "a.jpg", and
                            // a ".segment." of 4 to 15 word characters in the file name that
                            // contains Q90, x or jpg is folded to "." as well, so
                            // "b.jpg_60x60.jpg" also becomes "b.jpg".
                            jp_bdf = jp_bdf.Replace(".jpg_400x400.", ".");


                            string mcfdvv = @"[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                            System.Text.RegularExpressions.MatchCollection mctt = System.Text.RegularExpressions.Regex.Matches(jpgtofilename(jp_bdf), mcfdvv, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                            if (mctt.Count > 0)
                            {
                                mcfdvv = mctt[0].Value.ToString() + "jjjjjjj";

                                if ((mcfdvv.IndexOf("Q90") >= 0) | (mcfdvv.IndexOf("x") >= 0) | (mcfdvv.IndexOf("jpg") >= 0))
                                {
                                    jp_bdf = jp_bdf.Replace(mctt[0].Value, ".");
                                }
                            }

                            int jjlong = jpgtofilename(jp_bdf).Length;



                            // The duplicate test searches the list for the file name plus a line
                            // break past position 0, so a later URL whose file name ends an
                            // earlier kept line is skipped.
                            if ((((((jdfhdj.IndexOf("aliimg.com/img/ibank") > 0) | (jdfhdj.IndexOf("alicdn.com/img/") > 0) | (jdfhdj.IndexOf("alibaba.com/img") > 0) | (jjlong > 25)) | (jdfhdj.IndexOf("aobaocdn.com/imgextra") > 0)) & (new_hou.IndexOf(jpgtofilename(jp_bdf)) < 1)) & ((jp_bdf.IndexOf(".alicdn.com/tps") < 0 & jp_bdf.IndexOf("taobaocdn.com/app") < 0 & (jp_bdf.Length < 500) & jp_bdf.IndexOf("img.taobao.com") < 0))) & jp_bdf.IndexOf(".summ.jpg") < 0)
                            {
                                new_hou = new_hou + jp_bdf + System.Environment.NewLine;


                            }




                        }
                    }
                }
            }






            // Folds doubled line breaks and strips up to two breaks at each end, as Save_filename
            // does.
            if (new_hou != null)
            {
                new_hou = new_hou.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (new_hou != null)
                {
                    new_hou = new_hou.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    new_hou = new_hou.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    new_hou = (new_hou + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    new_hou = (new_hou + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    new_hou = (new_hou + "{end}").Replace("{end}", "");

                    new_hou = ("{str}" + new_hou).Replace("{str}" + System.Environment.NewLine, "{str}");
                    new_hou = ("{str}" + new_hou).Replace("{str}" + System.Environment.NewLine, "{str}");
                    new_hou = new_hou.Replace("{str}", "");

                }
            }









            return new_hou;

        }










    }
}
