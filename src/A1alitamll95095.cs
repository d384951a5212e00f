/*
 * Turns the HTML of one item page into lists of image and video links and of the file names to
 * save them under, plus a caption list for the SKU option images. samlldh dispatches on a type
 * string. Its main route, nr, cuts the page into a main-image area, video data, a thumbnail area
 * and a description. It turns each into a newline-separated URL list with jpg_to_url or
 * shipin_link, builds the matching name list with Save_filename, and leaves both on pub.fie_ddr
 * and pub.fie_name, with the save folder on pub.path_df. Almost all parsing goes through tiqu,
 * which narrows text by start and end markers joined with {tld}, and through plain-text list
 * formats: ';'-terminated value lists, {tld}-separated fields and {bigtu}-separated records. The
 * SKU route runs leibie_key, leibie_qiqucolor, csv_laiyuan and jpg_and_text_fromcsv, and nr writes
 * the resulting text into the save folder.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;



namespace allanor
{
    class A1alitamll95095
    {

        /// <summary>
        /// Dispatches on sttype using exact, case-sensitive comparisons; an unknown type yields "".
        /// For "nr" and "nr_check" the bool from nr becomes "True" or "False" through
        /// bool.ToString, and nr's side effects on pub happen in both cases.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string returns = "";
            if (sttype == "nr" | sttype== "nr_check")
            {
                returns = nr(strHTML, url).ToString();


            }
            else if (sttype == "http_title")
            {

                returns = http_title(strHTML);

            }
            else if (sttype == "shipin_link")
            {

                returns = shipin_link(strHTML,url);

            }

            else if (sttype == "http_price")
            {

                returns = http_price(strHTML,url);

            }



            else if (sttype == "get_itemid")
            {

                returns = get_itemid(url);

            }


            else if (sttype == "get_baselink")
            {

                returns = get_baselink(url);

            }
            else if (sttype == "GetHttp")
            {

                returns = GetHttp(url);
               
            }

            
            return returns;


        }

        /// <summary>
        /// Returns the data-value attribute of every &lt;/li&gt;-delimited chunk, each followed by
        /// ';'. For example, chunks holding data-value="1:2" and data-value="1:3" give "1:2;1:3;".
        /// A null str is treated as "", so it gives "".
        /// </summary>
        public string get_data_value(string str)
        {
            string returns = "";

            string newtext = "";
            newtext = str ?? "";

            if (newtext.IndexOf("data-value=\"") >0)
            {
                string[] newvalues = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int j = 0; j <= newvalues.Length - 1; j++)
                {
                    if (newvalues[j].IndexOf("data-value=\"") > 0)
                    {
                        // tiqu cuts after the attribute's opening quote and before the next quote;
                        // if no closing quote follows, the rest of the chunk is kept.
                        returns = returns + tiqu(newvalues[j], "data-value=\"", "\"") + ";";
                    }
                }

            }
            else
            {
                

                returns = "";

            }


            return returns;
        }

        /// <summary>
        /// Runs parallel to get_data_value: it gives one ';'-terminated entry per matching chunk,
        /// holding the text of the first &lt;span&gt; after that chunk's own value, so position n
        /// in both lists describes the same item.
        /// </summary>
        public string get_data_value_text(string str)
        {
       
            string returns = "";

            string newtext = "";
            newtext = str ?? "";

            if (newtext.IndexOf("data-value=\"") > 0)
            {
                string[] newvalues = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int j = 0; j <= newvalues.Length - 1; j++)
                {
                    if (newvalues[j].IndexOf("data-value=\"") > 0)
                    {
                        string key = tiqu(newvalues[j], "data-value=\"", "\"") ?? "";
                        // The two start markers are applied in order, so the <span> is searched
                        // for only after this item's own value; the end marker keeps the text up
                        // to </span>.
                        string key1 = tiqu(newvalues[j], "data-value=\"" + key + "{tld}<span>", "</span>");
                        // These two steps reach into a nested span: they drop everything through
                        // '<span', cut at the next '<', then drop everything through the next '>'.
                        // Plain text such as "Red" has none of these markers, and tiqu leaves it
                        // unchanged.
                        key1 = tiqu(key1, "<span", "<");
                        key1 = tiqu(key1, ">", "");
                        returns = returns + key1 + ";";
                    }
                }

            }
            else
            {
                

                returns = "";

            }


            return returns;
        }

        /// <summary>
        /// With tj "A", the input is first turned into the image-link list; otherwise it is already
        /// taken as a ';'-separated list. Each entry becomes a lower-cased name "lansalor" +
        /// systempp.getRNum_tojpg(key) + "k". An empty entry stays empty, so positions stay aligned
        /// with the link list.
        /// </summary>
        public string get_data_value_tbinname(string str,string tj)
        {
            systemset systempp = new systemset();
            string returns = "";
            string newtext = "";
       
            if (tj == "A") {

                newtext = get_data_value_imglink(str);

            }
            else
            {
                newtext = str;
            }
            // Because the lists end with ';', the split yields one trailing empty entry: "a;b;"
            // gives three entries, and the result ends in ";;".
            string[] newvalues = Regex.Split(newtext, ";", RegexOptions.IgnoreCase);
            for (int j = 0; j <= newvalues.Length - 1; j++)
            {
                if (j == newvalues.Length)
                {
                    break;
                }

                string key1 = "";
                if( newvalues[j]==""  | newvalues[j] == null)
                {
                    key1 = "";
                }
                else
                {
                    // Keeps only the text after the last '/', which is the link's file name. With
                    // no '/', LastIndexOf is -1 and the whole entry is kept.
                    key1 = newvalues[j].Substring(newvalues[j].LastIndexOf("/")+1, newvalues[j].Length - newvalues[j].LastIndexOf("/") - 1);
                    // key1 contains no '/' at this point, so the start markers find nothing. The
                    // end markers cut the name at ')', '.jpg_40x40q90' or '.jpg', wherever these
                    // occur past index 0.
                    key1 = tiqu(key1, "/{tld}/{tld}/{tld}/", "){tld}.jpg_40x40q90{tld}.jpg");
                    string key2 = (key1 + "012345678901234556823LLL").Substring(0, 18) + ("123456" + key1).Substring(("123456" + key1).Length - 7, 7);
                    key2 = key2.Substring(0, 5) + "T" + key2.Substring(8, 3) + "L" + key2.Substring(11, 3) + "L" + key2.Substring(14, 3) + "D" + key2;
                    // The key handed to getRNum_tojpg is the first 25 characters of the base name
                    // followed by a fixed run of digits.
                    key2 = (key1 + "012345678901234556823").Substring(0, 25);
                    key1 = "LansaLor" + systempp.getRNum_tojpg(key2) + "K";
                    key1 = key1.ToLower();
                }


                returns = returns + key1 + ";";
            }

            return returns;
        }

    
        /// <summary>
        /// Returns one background-image link per &lt;li&gt; with data-value. An item without a jpg
        /// background contributes an empty entry plus the separator. This keeps positions
        /// aligned with get_data_value.
        /// </summary>
        public string get_data_value_imglink(string str)
        {
            string returns = "";

            string newtext = "";
            newtext = str ?? "";
            // Normalising "background: " to "background:" lets the single marker test below cover
            // both spellings.
            newtext = newtext.Replace("background: ", "background:");

            if (newtext.IndexOf("data-value=\"") > 0)
            {
                string[] newvalues = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int j = 0; j <= newvalues.Length - 1; j++)
                {
                    if (newvalues[j].IndexOf("data-value=\"") > 0)
                    {
                        string key1 = "";
                        // Both tests use > 0, and the jpg test looks anywhere in the chunk, not
                        // only inside url().
                        if(newvalues[j].IndexOf("background:url(") > 0 && newvalues[j].IndexOf("jpg") > 0)
                        {
                            // After the data-value marker, the start markers cut past
                            // 'background:url("' when the link is quoted, or past
                            // 'background:url(' when it is not. The end markers then stop at the
                            // first quote or ')'.
                            key1 = tiqu(newvalues[j], "data-value{tld}background: url(\"{tld}background:url(\"{tld}background:url(", "\"{tld})");

                        }

                        returns = returns +key1 + ";";
                    }
                }

            }
            else
            {
                

                returns = "";

            }


            return returns;
        }

        /// <summary>
        /// Gives save names for the same items as get_data_value_imglink, in the same positions.
        /// Only items that have an image consume a sequence number, a 4-digit zero-padded counter
        /// starting at 0001. Items without an image get an empty entry just like the link list.
        /// </summary>
        public string get_data_value_filename(string str)
        {
            string returns = "";
            int returnsum = 1;
            string newtext = "";
            newtext = str ?? "";
            newtext = newtext.Replace("background: ", "background:");

            if (newtext.IndexOf("data-value=\"") > 0)
            {
                string[] newvalues = Regex.Split(newtext, "</li>", RegexOptions.IgnoreCase);
                for (int j = 0; j <= newvalues.Length - 1; j++)
                {
                    if (newvalues[j].IndexOf("data-value=\"") > 0)
                    {
                        string key1 = "";
                        if (newvalues[j].IndexOf("background:url(") > 0 && newvalues[j].IndexOf("jpg") > 0)
                        {
                            // Zero-pads the counter to four digits: 7 gives "00007", whose last
                            // four characters are "0007". From 10000 on, only the last four digits
                            // remain, so 10001 gives "0001".
                            string xuhao = "0000" + returnsum.ToString() ;
                            xuhao = xuhao.Substring(xuhao.Length - 4, 4);
                            // Each name is "A" + usr.half_filename(label) + counter + ".jpg", the
                            // same shape that jpg_and_text_fromcsv checks by length.
                            key1 = "A"+usr.half_filename("产品")+xuhao + ".jpg";
                            returnsum++;
                        }

                        returns = returns + key1 + ";";
                    }
                }


            }
            else
            {


                returns = "";

            }


            return returns;
        }
        /// <summary>
        /// Builds one record per SKU property list in the page's SKU block. Each record has six
        /// {tld}-separated fields: property name, value list, text list, image links, save names
        /// and get_data_value_tbinname names. It ends with {bigtu}, and csv_laiyuan reads fields 1
        /// to 4 by position. The result is "" when the block has no data-property past its start,
        /// and null when no list carries data-value.
        /// </summary>
        public string leibie_key(string strHTML)
        {
            string returns = "";
            string key = null;
            string baidu = null;

            // Successive start markers narrow the text to the SKU area; the end marker keeps the
            // text up to the first '</div>' after that point.
            key = tiqu(strHTML, "id=\"J_isku\"{tld}class=\"tb-key tb-key-sku\"{tld}<div class=\"tb-skin\">{tld}<div class=\"tb-key\">{tld}<div class=\"tb-skin\">{tld}<div class=\"tb-sku\">", "</div>");
            if (key.IndexOf("data-property=\"") > 0)
            {
                // Each property list closes with </ul>. The loop stops at the first chunk without
                // data-property past index 0, so chunks after such a gap are never read.
                string[] newvalues = Regex.Split(key, "</ul>", RegexOptions.IgnoreCase);
                for (int j = 0; j <= newvalues.Length - 1; j++)
                {
                    if (newvalues[j].IndexOf("data-property=\"") <= 0)
                    {
                        break;
                    }
                    // returns is reused here to hold the property name, not the method result.
                    returns = (tiqu(newvalues[j], "data-property=\"", "\"") ) ?? "";
                    if (newvalues[j].IndexOf("data-value=\"") > 0)
                    {
                        baidu = baidu+returns+"{tld}" + get_data_value(newvalues[j]) + "{tld}" + get_data_value_text(newvalues[j]) + "{tld}";
                        string key_dataddr = get_data_value(newvalues[j]) ?? "";
                        string key_datajpg = get_data_value_imglink(newvalues[j]) ?? "";
                        string key_datafile = get_data_value_filename(newvalues[j]) ?? "";
                        // This fallback applies when the per-item image links are under 18
                        // characters, for example only separators. If the page holds the joined
                        // value list followed by ';":["http', the link is read from there up to
                        // the earliest of several closing markers. The save name then uses the
                        // group index j instead of a counter.
                        if(key_datajpg.Length < 18 & strHTML.IndexOf(key_dataddr+ ";\":[\"http") > 0)
                        {
                            key_datajpg = "http"+tiqu(strHTML, key_dataddr + ";\":[\"http", "<table{tld}<ul{tld}<div{tld}\"],\"{tld}\"");
                            key_datafile = "A" + usr.half_filename("产品") + j.ToString() + ".jpg";
                        }
                     
                        baidu = baidu + key_datajpg + "{tld}" + key_datafile + "{tld}" +get_data_value_tbinname(newvalues[j],"A")+ "{bigtu}";
                        
                                
                    }
                    
                }
            }
            else
            {


                baidu = "";
            }

            return baidu;
        }

        /// <summary>
        /// Returns the first {bigtu} record from leibie_key that contains zu anywhere, or "" if
        /// none does. The fixed label that csv_laiyuan passes is swapped for a shorter label that
        /// is its prefix, so a record naming either form matches.
        /// </summary>
        public string leibie_qiqucolor(string strHTML,string zu)
        {

            string returns = "";
            string baidu = "";

            baidu = leibie_key(strHTML);
            if(zu == "颜色分类")
            {
                zu = "颜色";
            }

            // Prefixing "33" makes a match at the very start report index 2, so '> 0' means found
            // anywhere. It also keeps a null record string from leibie_key from throwing.
            if (("33"+ baidu).IndexOf(zu) > 0)
            {
                
               

                string[] newvalues = Regex.Split(baidu, "{bigtu}", RegexOptions.IgnoreCase);
                for (int j = 0; j <= newvalues.Length - 1; j++)
                {
                    if( ("33"+newvalues[j]).IndexOf(zu) > 0)
                    {
                        returns = newvalues[j];
                        break;
                    }
                }

            }




            return returns;

        }


        /// <summary>
        /// Maps laiyuan to a field of the chosen record: data_value is 1, data_text 2, link 3 and
        /// savepath 4. Any other string gives field 0, the property name.
        /// </summary>
        public string csv_laiyuan(string shtml,string laiyuan)
        {
            int index = 0;
            if(laiyuan== "data_value") { index = 1; } else if (laiyuan == "data_text") { index = 2; } else if (laiyuan == "link") { index = 3; } else if (laiyuan == "savepath") { index = 4; }

            // Appending four {tld} guarantees at least five fields. With no matching record, ""
            // plus four separators splits into five empty strings, so index 4 gives "" rather than
            // an exception.
            return Regex.Split(leibie_qiqucolor(shtml, "颜色分类") + "{tld}{tld}{tld}{tld}", "{tld}", RegexOptions.IgnoreCase)[index];
        }

        /// <summary>
        /// Produces one line per SKU value, "&lt;name&gt;______  &lt;text&gt;", for the caption
        /// file that nr writes. Save names come from the savepath field and texts from the
        /// data_text field; both pass through Fuc.qu_tou_wei, are split on ';' and are paired by
        /// position.
        /// </summary>
        public string jpg_and_text_fromcsv(string shtml)
        {

            string jpg = "";

            string[] newvalues = Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "savepath"),";"), ";", RegexOptions.IgnoreCase);
            string[] textvalues = Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "data_text"), ";"), ";", RegexOptions.IgnoreCase);

            int returnsum = 1;
            for (int j = 0; j <= newvalues.Length - 1; j++)
            {

                // Stops when the text list runs out, or at the first position where the text is
                // empty and the save name has under 2 characters; && binds tighter than ||.
                if (textvalues.Length <= j || textvalues[j].Length < 1 && newvalues[j].Length < 2)
                {
                    break;
                }

                string key1 = "0000" + returnsum.ToString();
                key1 = key1.Substring(key1.Length - 4, 4);


                string key2 = "";
                // A save name of more than 8 characters gets the next four-digit number from this
                // loop's own counter. Shorter entries get the fixed placeholder text and do not
                // advance the counter.
                if (newvalues[j].Length > 8)
                {
                    key2 = "A" + usr.half_filename("产品") + key1 + ".jpg";
                    returnsum++;
                }
                else
                {
                    key2 = "无图片";

                }
                jpg = jpg +key2+"______  "+ textvalues[j] + Environment.NewLine;


            }
            return jpg;

        }

        /// <summary>
        /// Returns whatever pub.GetHttpWebRequest returns for url; nothing is caught here, so its
        /// exceptions reach the caller.
        /// </summary>
        public string GetHttp(string url)
        {
            string page;

            page = pub.GetHttpWebRequest(url);

            return page;
        }

        /// <summary>
        /// Passes the page text straight to loadhtml.http_title.
        /// </summary>
        public String http_title(String chtext)
        {

            return loadhtml.http_title(chtext);
        }

        /// <summary>
        /// Passes the page text and url straight to loadhtml.http_price.
        /// </summary>
        public String http_price(String chtext, String s_url)
        {

            return loadhtml.http_price(chtext, s_url);

        }




        /// <summary>
        /// Turns a newline-separated URL list into a matching list of save names: title +
        /// four-digit number + the link's extension. Blank input lines are skipped without
        /// consuming a number. For example, title "X" with lines ending "a.jpg" and "b.png" gives
        /// "X0001.jpg" and "X0002.png".
        /// </summary>
        public String Save_filename(String ailibaba_html, String Zdy_title)
        {
            // Starting at 10001 and dropping the first digit yields "0001", "0002" and so on; the
            // number stays unique and four digits long up to the 9999th name.
            Int32 taosum = 10001;
            String textbox1_Text;
            String xunhuan_neirong;
            String houzhui = "jpg";
            textbox1_Text = "";
            xunhuan_neirong = "";

            string[] newvalues;
            newvalues = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int j = 0; j <= newvalues.Length - 1; j++)
            {
                if (newvalues[j] != "")
                {

                    // The extension comes from the first file name jpgtofilename finds on the
                    // line. The appended newline ensures IndexOf finds one even when that result
                    // is empty.
                    houzhui = jpgtofilename(newvalues[j]) + Environment.NewLine;
                    houzhui = houzhui.Substring(0, houzhui.IndexOf(Environment.NewLine));
                    // Up to three leading dot-separated parts are removed, so "a.b.c.png" becomes
                    // "png" and "a.jpg" becomes "jpg". A name with no dot is used whole as the
                    // extension.
                    if (houzhui.IndexOf(".") >= 0)
                    {
                        houzhui = houzhui.Substring(houzhui.IndexOf(".") + 1, houzhui.Length - houzhui.IndexOf(".") - 1);
                        if (houzhui.IndexOf(".") >= 0)
                        {
                            houzhui = houzhui.Substring(houzhui.IndexOf(".") + 1, houzhui.Length - houzhui.IndexOf(".") - 1);
                        }
                        if (houzhui.IndexOf(".") >= 0)
                        {
                            houzhui = houzhui.Substring(houzhui.IndexOf(".") + 1, houzhui.Length - houzhui.IndexOf(".") - 1);
                        }


                    }




                    xunhuan_neirong = (Zdy_title + (taosum).ToString().Substring(1, (taosum).ToString().Length - 1) + "." + (houzhui));
                    if (textbox1_Text == "")
                    {
                        textbox1_Text = (xunhuan_neirong) + Environment.NewLine;
                    }
                    else
                    {

                        textbox1_Text = textbox1_Text + (xunhuan_neirong) + Environment.NewLine;
                    }
                    taosum = taosum + 1;
                }
            }

            // Collapses doubled newlines. It then strips up to two newlines at the end through the
            // {end} marker and up to two at the start through {str}, removing both markers
            // afterwards.
            textbox1_Text = textbox1_Text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            textbox1_Text = textbox1_Text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            textbox1_Text = (textbox1_Text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            textbox1_Text = (textbox1_Text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            textbox1_Text = (textbox1_Text + "{end}").Replace("{end}", "");
            textbox1_Text = ("{str}" + textbox1_Text).Replace("{str}" + Environment.NewLine, "{str}");
            textbox1_Text = ("{str}" + textbox1_Text).Replace("{str}" + Environment.NewLine, "{str}");
            textbox1_Text = textbox1_Text.Replace("{str}", "");




            return textbox1_Text;
        }

        /// <summary>
        /// Writes shtml as UTF-8 into a fixed folder under name + ".htm" and passes that path to
        /// Process.Start. shipin_link calls it only when a debugger is attached and the folder
        /// exists.
        /// </summary>
        public void swte(string shtml, string name)
        {

            File.WriteAllText("d:\\123\\" + name + ".htm", shtml, Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");

        }

        /// <summary>
        /// Cuts the thumbnail area that carries the video key: after the booth, J_UlThumb and
        /// imgVedioUrl markers, up to J_Social or the closing "&lt;/ul&gt;&lt;/script&gt;".
        /// </summary>
        public string B_zhanshi_shipin(string shtml,string url)
        {
            string biaoti = tiqu(shtml, "class=\"tb-booth\"{tld}id=\"J_UlThumb\"{tld}imgVedioUrl", "J_Social{tld}</ul></script>");

            return biaoti;
        }

        /// <summary>
        /// Takes the same arguments as tiqu but hands the work to A0Fc.tiqu; the video parsing in
        /// shipin_link_fujia uses this version.
        /// </summary>
        public string fctiqu(string shtml, string bfji, string btji)
        {
            A0Fc p = new A0Fc();
            return p.tiqu(shtml, bfji, btji);

        }
        /// <summary>
        /// Returns the page's video links, newline-separated. The Replace chain first rewrites
        /// every video key into the form ,"valFlashUrl":"http:..., then puts {sptxinhaho} in front
        /// of each such key so the page can be split at them.
        /// </summary>
        private string shipin_link(string shtml,string url)
        {
            string biaoti = "";
            A0Fc p = new A0Fc();
            // The imgVedioUrl keys are renamed before the https-to-http and marker steps so that
            // those steps catch them too.
            shtml = shtml.Replace("\"imgVedioUrl\":\"//", ",\"valFlashUrl\":\"http://");
            shtml = shtml.Replace("\"imgVedioUrl\":\"htt", ",\"valFlashUrl\":\"htt");

            shtml = shtml.Replace(",\"valFlashUrl\":\"https:", ",\"valFlashUrl\":\"http:");
            shtml = shtml.Replace(",\"valFlashUrl\":\"http:", "{sptxinhaho},\"valFlashUrl\":\"http:");
            shtml = shtml.Replace(",\"valFlashUrl\":\"//", "{sptxinhaho},\"valFlashUrl\":\"http://");
            // A key at the very start of the page counts as absent because of the > 0 test.
            if (shtml.IndexOf("\"valFlashUrl\":\"http:")>0)
            {
                // The appended marker and filler guarantee at least two parts, so newvalues[1]
                // always exists. Only the text before the first key and the first key's segment
                // are scanned; any further segments are ignored.
                string[] newvalues = Regex.Split(shtml + "{sptxinhaho}{t}{t}", "{sptxinhaho}", RegexOptions.IgnoreCase);


                biaoti = shipin_link_fujia(newvalues[0],url);
                biaoti = biaoti + Environment.NewLine + shipin_link_fujia(newvalues[1],url);
                biaoti = Fuc.qu_tou_wei(biaoti, Environment.NewLine);

                biaoti = biaoti.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                if (System.Diagnostics.Debugger.IsAttached && Directory.Exists("d:\\123\\"))
                {
                    swte(biaoti, "splink");
                }

            }
            else
            {
                biaoti = shipin_link_fujia(shtml, url);
            }
            biaoti = p.pass_cf(biaoti, "System.Environment.NewLine");
            return biaoti;




        }

        /// <summary>
        /// Finds video links in one part of the page. The thumbnail block is scanned first; if the
        /// text has a {shipinstart} marker, the text up to {shipinend} is scanned instead and
        /// nothing else is tried. Otherwise a first link over 30 characters is broken into uid, p,
        /// t and vid for a query to the video info endpoint, and the response is scanned. As a last
        /// resort, a play URL is assembled from ids in the page.
        /// </summary>
        private string shipin_link_fujia(string shtml,string url)
        {
            
            string biaoti = B_zhanshi_shipin(shtml, url);
            string returnsAA = shipin_to_url(biaoti);

            if (shtml.IndexOf("{shipinstart}") > 0)
            {

                biaoti = fctiqu(shtml, "{shipinstart}", "{shipinend}");
                returnsAA = shipin_to_url(biaoti);
            } else
            {

            if (returnsAA.Length > 30)
            {
                //模式一共有4个参数：uid，p，t，vid

                biaoti = B_zhanshi_shipin(shtml, url);
                returnsAA = shipin_to_url(biaoti);

                // Keeps only the first link: an empty start marker and a newline end marker cut at
                // the first line break.
                returnsAA = tiqu(returnsAA, "", Environment.NewLine);

                string aa = returnsAA;
                aa = aa.Replace("/", "{fenge}");

                string uid = fctiqu(aa, "/u/{tld}{fenge}u{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}.swf");

                string p = fctiqu(aa, "/p/{tld}{fenge}p{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}{fenge}");

                string t = fctiqu(aa, "/t/{tld}{fenge}t{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}{fenge}");



                string vid = fctiqu(aa, "", ".swf{tld}.mp4{tld}.flv");

                vid = fctiqu(vid, "/{tld}/{tld}/{tld}/{tld}{fenge}", "");



                // The response text from pub.GetHttp_windows1_utf8 replaces biaoti, so the
                // shipin_to_url call after this block scans it instead of the thumbnail block.
                biaoti = pub.GetHttp_windows1_utf8("http://cloud.video.taobao.com/videoapi/info.php?vid=" + vid + "&uid=" + uid + "&p=" + p + "&t=" + t);


            }

                // 有的视频只能通过第二种方式获得
                returnsAA = shipin_to_url(biaoti);
                // The second route runs only when no link of at least 7 characters was found and
                // the page shows one of three video markers past index 0.
                if ((returnsAA.Length < 7) && (shtml.IndexOf(" Hub.config.set('video") > 0 | shtml.IndexOf(",\"mainVideoId\":\"") > 0 | shtml.IndexOf("cloud.video.taobao.com/play/u/") >0 ))
                {

                    //截取到参数段
                    string newvideo = tiqu(shtml, "Hub.config.set('video", "");
                    
                    // The parameter text is the part after the changeLocation marker, up to the
                    // next </script>.
                    newvideo = tiqu(shtml, "mdskip.taobao.com/core/changeLocation.htm", "");
                    newvideo = tiqu(newvideo, "", "</script>");

                    // The "6\"" prefix supplies a default. If "state":" is absent, nothing is cut
                    // at the start, and the end marker '"' at index 1 leaves "6". If it is
                    // present, its value up to the closing quote is kept.
                    string ydj_ed = "6\"" + newvideo;
                    ydj_ed = tiqu(ydj_ed, "\"state\":\"", "");
                    ydj_ed = tiqu(ydj_ed, "", "</div>{tld}</td>{tld}\"");
                    ydj_ed = tiqu(ydj_ed, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");

                    string videoid;

                    videoid = "";
                    if (videoid.IndexOf(",\"mainVideoId\":") > 0)
                    {
                       videoid = shtml;
                        videoid = tiqu(videoid, ",\"mainVideoId\":\"{tld}\"videoId\":\"", "");
                        videoid = tiqu(videoid, "", "\"");

                    }
                    videoid = tiqu(videoid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");


                    // Fallback for the video id, used when the id is shorter than 5 characters and
                    // the page mentions one of the two video hosts past index 0.
                    if (videoid.Length < 5 & (shtml.IndexOf("video.ailiyun") > 0 | shtml.IndexOf("cloud.video.taobao.com/")>0))
                    {
                        // Each start marker that is present trims the text to what follows it, so
                        // later play-path markers narrow it further. The end markers cut at the
                        // first option key, </div>, quote or .swf, and the last three steps drop
                        // everything through a backslash, a '//' and a '/'.
                        videoid = tiqu(shtml, "imgVedioUrl\":\"//cloud.video", "");
                        videoid = tiqu(videoid, "imgVedioUrl\":\"http://cloud.video", "");
                        videoid = tiqu(videoid, "imgVedioUrl\":\"http://cloud.video", "");
                        videoid = tiqu(videoid, "cloud.video.taobao.com/play/u/", "");
                        videoid = tiqu(videoid, "video.taobao.com/play/u/", "");
                        videoid = tiqu(videoid, "video.ailiyun.com/play/u/", "");
                        
                        videoid = tiqu(videoid, "", "\",\"isDefaultChooseTryBeforeBuy\":");
                        videoid = tiqu(videoid, "", "</div>");
                        videoid = tiqu(videoid, "", "\"");
                        videoid = tiqu(videoid, "", ".swf");
                        videoid = tiqu(videoid, "\\", "");

                        videoid = tiqu(videoid, "//", "");
                        videoid = tiqu(videoid, "/", "");






                    }

                    // userid is the value after "userId":", then after "videoOwnerId":" if that
                    // follows, up to the next quote. If neither key exists, nothing is cut at the
                    // start.
                    string userid = shtml;
                    userid = tiqu(userid, ",\"userId\":\"{tld}\"videoOwnerId\":\"", "");
                    userid = tiqu(userid, "", "\"");
                    userid = tiqu(userid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                    
                    // Both ids must be longer than 4 characters. The play URL is then assembled
                    // from the fixed template with ydj_ed as its e segment; otherwise the result
                    // is empty.
                    if (videoid.Length > 4 & userid.Length > 4)
                    {
                        returnsAA = "http://cloud.video.taobao.com/play/u/" + userid + "/p/2/e/" + ydj_ed + "/t/1/" + videoid + ".mp4";

                    }
                    else
                    {
                        returnsAA = "";
                    }

                }
            }

            return returnsAA;

        }




            /// <summary>
            /// Runs the whole extraction for one page and publishes the results on pub: path_df
            /// gets the save folder, fie_ddr the link lines and fie_name the name lines. It returns
            /// false when no link text contains http, or when writing the caption file or splitting
            /// throws. Exceptions from the steps before the try propagate.
            /// </summary>
            public bool nr(string shtml,string url)
        {
            bool bool_a = true;


            // Cleared first, so a run that throws before the final assignments leaves no lists
            // from an earlier page.
            pub.fie_ddr = null;
            pub.fie_name = null;

            A0daohang A0daohang_class = new A0daohang();

            string httest = A0daohang_class.http_title(shtml, url + "&lk={ml}");

            string url_df = url + "&lk={ml}";
            // When url has no "&ttii={ti}" part, the title from A0daohang.http_title is embedded
            // in the string given to load_path, followed by "&end=0".
            if(url.IndexOf("&ttii={ti}") < 0)
            {
                
                url_df = url + "?&lk={ml}&ttii={ti}" + httest + "&end=0";
            }
            
            pub.path_df = A0daohang_class.load_path(loadfile.lansalorset("0", "", ""), url_df);


            string A_biaoti = A_zhutu(shtml, url);
            string A_zhutu_jpg = jpg_to_url(A_biaoti);

            string A_zhutu_texr = jpg_and_text_fromcsv(shtml);



            // Collapses the thumbnail suffix: "x.jpg_40x40q90.jpg" becomes "x.jpg".
            A_zhutu_jpg = A_zhutu_jpg.Replace(".jpg_40x40q90.", ".");
            string A_zhutu_jpg1 = Save_filename(A_zhutu_jpg, "A"+usr.half_filename("产品"));

            string shiptin = shipin_link(shtml, url);
            string shiptin1 = Save_filename(shiptin, "B_0"+usr.half_filename("展示")+"Vedio");





            string B_biaoti =  B_zhanshi(shtml, url);
            string B_zhanshi_jpg =  jpg_to_url(B_biaoti);
            string B_zhanshi_jpg1 =  Save_filename(B_zhanshi_jpg,"B"+usr.half_filename("展示") );
            

            // For the description images, cheackneirong strips links to other items from the
            // miaoshu_html text before the image links are collected.
            string bendi_shuchu =   cheackneirong(miaoshu_html(shtml), url);
            string bendi_shuchu_jpg =  jpg_to_url(bendi_shuchu);
            string bendi_shuchu1 =  Save_filename(bendi_shuchu_jpg, "C"+usr.half_filename("描述"));

            // usr.pic_bool decides per group letter whether a group is kept; when group A or B is
            // dropped, both its links and its names are blanked.
            if (!(usr.pic_bool("A")))
            {
                A_zhutu_jpg = "";
                A_zhutu_jpg1 = "";

            }
            
            if (!(usr.pic_bool("B")))
            {
                B_zhanshi_jpg = "";
                B_zhanshi_jpg1 = "";

            }

            
            if (!(usr.pic_bool("C")))
            {
                bendi_shuchu_jpg = "";

            }

            // Both strings join the groups in the same order: main images, video, display images,
            // description.
            string hh = A_zhutu_jpg+ Environment.NewLine + shiptin + Environment.NewLine + B_zhanshi_jpg + Environment.NewLine + bendi_shuchu_jpg + Environment.NewLine;
            string name = A_zhutu_jpg1+ Environment.NewLine + shiptin1 + Environment.NewLine + B_zhanshi_jpg1 + Environment.NewLine + bendi_shuchu1 + Environment.NewLine;
           
         


            hh = Fuc.qu_tou_wei(hh, Environment.NewLine);
            name = Fuc.qu_tou_wei(name, Environment.NewLine);

            try
            {
                // The caption file name is appended directly to pub.path_df, so that path must
                // already end with a separator.
                if(A_zhutu_texr.Length > 10 & !(Fuc.FUC_yanshi_ing()))
                {


                    File.WriteAllText(pub.path_df + "A产品图片说明.txt", A_zhutu_texr, Encoding.GetEncoding("gbk"));
                }
                
                pub.fie_ddr = Regex.Split(hh, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(name, Environment.NewLine, RegexOptions.IgnoreCase);
                // An empty link list gives false.
                if (pub.fie_ddr.Length < 1)
                {
                    bool_a = false;
                }
                else
                {
                    bool_a = true;
                }
            }
            catch
            {
                bool_a = false;
            }

            // The "(1" prefix shifts any match to index 2 or later, so this returns false exactly
            // when the combined link text has no "http" at all, overriding the try block's result.
            if (("(1"+hh).IndexOf("http")<1)
            {
                return false;
            }
            
            return bool_a;
        }




        /// <summary>
        /// Returns "" unless the page contains one of two image-host markers past index 0.
        /// Otherwise it returns the page, followed by every lazily matched &lt;ul&gt;…&lt;/ul&gt;
        /// block that contains the item id from url together with the second host marker and "jpg".
        /// When the page has neither "jpg" nor the first marker, only those blocks are returned.
        /// </summary>
        public string beiyong(string ailibaba_html, string url)
        {
            string returnsaa = "";
            string newhtml = ailibaba_html;
            if (ailibaba_html.IndexOf("jpg") < 0)
            {
                if (ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
                {
                    returnsaa = "";
                    newhtml = "";
                }
            }


            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 | ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {

                string varBlogRegex = "<ul[\\s\\S]*?</ul>";
                MatchCollection mcs = Regex.Matches(ailibaba_html, varBlogRegex, RegexOptions.IgnoreCase);
                if (mcs.Count > 0)
                {
                    for (int shixvx = 0; shixvx < mcs.Count; shixvx++)
                    {
                        if ((mcs[shixvx].Value).IndexOf(get_itemid(url)) > 0)
                        {
                            if ((mcs[shixvx].Value).IndexOf("c.aliimg.com") > 0 && (mcs[shixvx].Value).IndexOf("jpg") > 0)
                            {
                                newhtml = newhtml + mcs[shixvx];
                            }
                        }



                    }

                }
                returnsaa = newhtml + returnsaa;

            }
            return returnsaa;   

        }



        /// <summary>
        /// Narrows shtml with markers separated by {tld}. Each non-empty start marker is searched
        /// for, in order, in the text left by the previous one: if found, everything through it is
        /// dropped; if missing, it is skipped. Each end marker found past index 0 then cuts before
        /// its first occurrence, so the earliest one wins. For example, tiqu("id=\"42\" x",
        /// "id=\"", "\"") gives "42". Missing markers leave the input unchanged, so a failed search
        /// returns the whole text, not "".
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            string[] bijiaostrA;


            //按顺序比较 打断截取



            bijiaostrA = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int j = 0; j <= bijiaostrA.Length - 1; j++)
            {


                if (bijiaostrA[j] != "")
                {
                    int fsek_cha = bijiaostrA[j].Length;

                    int fsek11w = shtml.IndexOf(bijiaostrA[j]);
                    // When the marker is not found the offset is 0, and the Substring below keeps
                    // the whole text.
                    if (fsek11w < 0)
                    {
                        fsek11w = 0;
                    }
                    else if (fsek11w == 0)
                    {
                        fsek11w = fsek11w + fsek_cha;
                    }
                    else
                    {
                        fsek11w = fsek11w + fsek_cha;
                    }


                    // If the marker ends exactly at the end of the text, the remaining length is 0
                    // and the text is left unchanged instead of becoming empty.
                    int fsek11cha = shtml.Length;
                    if ((fsek11cha - fsek11w) > 0)
                    {


                        shtml = shtml.Substring(fsek11w, fsek11cha - fsek11w);
                    }





                }
            }

            bijiaostrA = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int j = 0; j <= bijiaostrA.Length - 1; j++)
            {


                if (bijiaostrA[j] != "")
                {
                    int fsek_cha = 0;
                    int fsek11w = shtml.IndexOf(bijiaostrA[j]);
                    // Only a match past index 0 cuts, so an end marker at the very start is
                    // ignored rather than yielding "".
                    if ((fsek11w - fsek_cha) > 0)
                    {

                        shtml = shtml.Substring(0, fsek11w - fsek_cha);
                    }

                }
            }


            return shtml;

        }

        /// <summary>
        /// Cuts the thumbnail list block, after the booth and J_UlThumb markers and up to J_Social
        /// or &lt;/ul&gt;. It removes the 60x60 size suffix from image names and, when the result
        /// is non-empty, rewrites one fixed image path segment to the imgextra segment.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {

            string biaoti = "";
            biaoti = tiqu(shtml, "class=\"tb-booth\"{tld}id=\"J_UlThumb\"", "J_Social{tld}</ul>");
            biaoti = biaoti.Replace(".jpg_60x60q90.jpg", ".jpg");
            if (biaoti.Length > 0)
            {
                biaoti = biaoti.Replace("img.alicdn.com/bao/uploaded", "img.alicdn.com/imgextra");

            }


            return biaoti;





        }

        /// <summary>
        /// Cuts the main-image area: successive start markers move past the sale count, a
        /// property-list class and a labelled header, and the text ends at the first of the
        /// service, buy-link or stock markers.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {

            string biaoti = "";
            biaoti = tiqu(shtml, "<span class=\"tm-count\">{tld}tb-prop tm-sale-prop tm-clear tm-img-pro{tld}<dt class=\"tb-metatit\">颜色分类</dt>", "<div class=\"tm-ser tm-clear\">{tld}id=''\"J_LinkBuy\"{tld}J_EmStock");

     
            return biaoti;
           
            
        }



        /// <summary>
        /// Collects description content. This is the text after a {miaoshu_html} marker in newtext,
        /// if any, followed by the fetched body of each description URL found, each body followed
        /// by &lt;br&gt;.
        /// </summary>
        public string miaoshu_html(string newtext)
        {
            bool bool_diyi = true;
            string jpg_len = "";
           

            string key = "";
           
            string url_img = "";
       
            string img_url = "";
            string pattern1 = "http://dsc.taobaocdn.com(.*?)[\"'^\\s]";
            if(newtext.IndexOf("{miaoshu_html}")>0 & bool_diyi== true)
            {
                // Takes the part between the first and second marker, or up to the end when there
                // is only one marker.
                jpg_len = Regex.Split(newtext, "{miaoshu_html}", RegexOptions.IgnoreCase)[1];
              


                bool_diyi = false;

                if (jpg_len.Length < 30)
                {
                    bool_diyi = true;
                }
            }

            // Matches run from the fixed description-host prefix to the first quote, apostrophe,
            // '^' or whitespace; inside the brackets '^' is a literal, not a negation.
            if (newtext.IndexOf("http://dsc.taobaocdn.com") >0)
            {
                MatchCollection match_jpg = Regex.Matches(newtext, pattern1, RegexOptions.IgnoreCase);
                for (int i = 0; i < match_jpg.Count; i++)
                {
                    // The last character of each match is that terminator and is dropped. key
                    // accumulates every URL taken, and a match is taken only when its URL is not
                    // found in key past index 0.
                    int sklength = match_jpg[i].Value.Length;
                    sklength = sklength - 1;
                    if ((sklength > 5) && (("1"+match_jpg[i].Value).IndexOf("http") > 0) && (key.IndexOf(match_jpg[i].Value.Substring(0, sklength)) < 1))
                    {

                        key = key + match_jpg[i].Value.Substring(0, sklength);
                        img_url = match_jpg[i].Value.Substring(0, sklength);

                        if (Validatedata(img_url))
                        {

                            // A failed fetch contributes an empty body, so that URL still adds a
                            // <br> to the result.
                            try
                            {
                                url_img = pub.GetHttpWebRequest(match_jpg[i].Value.Substring(0, sklength));
                            }
                            catch
                            {
                            url_img= "";

                            }
                        

                            jpg_len = jpg_len + url_img + "<br>";

                        }

                    }
                }



            }

               

            return jpg_len; 
        }


        /// <summary>
        /// Removes from newtext every anchor that links to an item page other than the one in url.
        /// An anchor goes when it is over 23 characters long, has href="http and contains "detail"
        /// or "item", but carries none of &amp;id=&lt;id&gt;, ?id=&lt;id&gt;, &lt;id&gt;.html or
        /// href="#. Replace removes every occurrence of that anchor text at once.
        /// </summary>
        public string cheackneirong(string newtext,string url)
        {
            string itemtext_A = "<a\\s*[^>]*>([\\s\\S]+?)</a>";

            string id = get_itemid(url) ;

            // NUL, CR and LF each become two spaces before matching, so the returned text has no
            // line breaks.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");

            MatchCollection match_a1 = Regex.Matches(newtext, itemtext_A, RegexOptions.IgnoreCase);
            for (int i = 0; i < match_a1.Count; i++)
            {

                // Nothing is removed when id is empty or 80 characters or longer.
                if ((id != "") && (match_a1[i].Value.Length - 3 > 20) && (id.Length < 80))
                {
                    itemtext_A = match_a1[i].Value;


                    if ((itemtext_A.IndexOf("detail") > 0 || itemtext_A.IndexOf("item") > 0) && (itemtext_A.IndexOf("href=\"http") > 0))
                    {


                        if (!(itemtext_A.IndexOf("&id=" + id) > 0 || (itemtext_A.IndexOf("?id=" + id) > 0) || (itemtext_A.IndexOf("href=\"#") > 0) || (itemtext_A.IndexOf(id + ".html") > 0)))
                        {

                            newtext = newtext.Replace(match_a1[i].Value, "");

                        }

                    }

                }

            }

            return newtext;

        }

        public bool Validatedata(string input)
        {
            string pattern = @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?";
            return Regex.IsMatch(input, pattern);

        }





        /// <summary>
        /// Returns the value after the first "?id=", or failing that "&amp;id=", up to the next
        /// '&amp;'. For example, "item.htm?id=123&amp;x=1" gives "123".
        /// </summary>
        public string get_itemid(string url)
        {

            string id = null;
            id = id  + "";
            // For the two host forms, a path such as "/offer/456.html" is rewritten to
            // "/?&&id=456&&&&l", so the lookup below finds "&id=" and returns "456".
            if (url.IndexOf("95095")>0 && url.IndexOf(".html") >0 )
            {
                url = System.Text.RegularExpressions.Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
                
            }

            if (url.IndexOf(".liangxinyao.com") > 0 && url.IndexOf(".htm") > 0)
            {
                url = System.Text.RegularExpressions.Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, "item.htm", "", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);

            }

            int h = 0;
            h = url.IndexOf("?id=");
            if(h <= 0)
            {
                h = url.IndexOf("&id=");
            }
            if (h > 0)
            {
                id = url.Substring(h + 4, url.Length - h - 4);
            }

            // The appended '&' guarantees a terminator, so an id at the very end of url is kept
            // whole.
            id = id + "&";
            int fisd_huanhang = id.IndexOf("&");
            if(fisd_huanhang > 1)
            {

                id = id.Substring(0, fisd_huanhang);
            }

            return id;
        }


        /// <summary>
        /// Builds the save folder as path_df\&lt;get_baselink&gt;_&lt;get_itemid&gt;\ and asks
        /// loadfile.creat_path to create it. Any exception from that call is swallowed, and the
        /// path is returned regardless.
        /// </summary>
        public string base_mulu(string path_df, string url)
        {
            string baselink = null;
            string id = get_itemid(url);
            string path = null;
            baselink = get_baselink(url);
            path = path_df + "\\" + baselink + "_" + id + "\\";
            
            // Each Replace halves runs of backslashes, so two passes reduce a run of up to four to
            // one.
            path = path.Replace("\\\\", "\\");
            path = path.Replace("\\\\", "\\");
            
            try
            {
                loadfile.creat_path(path);
            }
            catch
            {
            }
            

            return path;
        }

        public string get_baselink(string url)
        {
            string baselink = null;
            int p = 0;
            if (url.IndexOf("http://detail.1688.com/offer/") >= 0)
            {
                baselink = "1688";
            }
            else if (url.IndexOf("item.taobao.com")>=0)
            {
                baselink = "TaoBao";
            }
            else if (url.IndexOf("95095.com")>=0)
            {
                baselink = "Tmall95095";
            }
            
            else if (url.IndexOf(".liangxinyao.com") >= 0)
            {
                baselink = "Tmallliangxinyao";
            }


            else
            {
                baselink = url;
                p = baselink.IndexOf("?");
                // A '?' at index 0 does not count, and '#' and then '&' are tried only when no
                // earlier delimiter was found past index 0.
                if (p < 1)
                {
                    p = baselink.IndexOf("#");
                }
                if (p < 1)
                {
                    p = baselink.IndexOf("&");
                }
                if (p > 0)
                {
                    baselink = baselink.Substring(0, p);
                }
                if ((baselink + "11111111111").Substring(0, 7) == "http://")
                {
                    baselink = baselink.Substring(7, baselink.Length - 7);
                }

            }
            baselink = baselink.Replace(":", "_");
            // An empty label at this point becomes "test".
            if (baselink == "")
            {
                baselink = "test" ;
            }

            baselink = baselink.Replace("?", "§");
            baselink = baselink.Replace("*", "♥");
            baselink = baselink.Replace("#", "");
            baselink = baselink.Replace("/", "_");
            baselink = baselink.Replace(".", "_");
            baselink = baselink.Replace("/", "_");
            baselink = baselink.Replace("=", "den");
            baselink = baselink.Replace("&", "lian");
            baselink = baselink.Replace("\\", "_");
            baselink = baselink.Replace("\"", "_");
            baselink = baselink.Replace("<", "_");
            baselink = baselink.Replace(">", "_");
            baselink = baselink.Replace("|", "_");

            // Keeps the last 50 characters, not the first.
            if(baselink.Length>50)
            {
                baselink = baselink.Substring(baselink.Length-50, 50);

            }
            return baselink;
        }

        /// <summary>
        /// Returns the file name of each non-empty line, newline-terminated. The name is the first
        /// '/'-separated segment containing '?' past index 0, otherwise the last segment, cut
        /// before the first '?'. For example, "h/p/a.jpg?x=1" gives "a.jpg". A line whose name
        /// comes out empty, such as one ending in '/', adds nothing.
        /// </summary>
        public string jpgtofilename(string newtext)
        {
            string key = "";


            string link = "";
            string[] newvalues;
            newvalues = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string wo in newvalues)
            {
                key = wo;
                if (key != "")
                {
                    string[] muluvalue;
                    muluvalue = Regex.Split(key, "/", RegexOptions.IgnoreCase);


                    for (int shixvx = 0; shixvx < muluvalue.Length; shixvx++)
                    {
                        if (muluvalue[shixvx].IndexOf("?") > 0 | muluvalue[shixvx].IndexOf("?") > 0 | shixvx == muluvalue.Length - 1)
                        {
                            key = muluvalue[shixvx];
                            break;
                        }
                    }


                    // '(' and ')' also end the name because they are turned into '?' before the
                    // cut, so "a(1).jpg" gives "a"; a name that is only "?" becomes "_.jpg".
                    key = key.Replace("/", "?");
                    key = key.Replace("(", "?");
                    key = key.Replace(")", "?");
                    if (key == "?")
                    {
                        key = "_.jpg";
                    }

                    if (key.IndexOf("?") > 0)
                    {
                        key = key.Substring(0, key.IndexOf("?"));


                    }
                }





                if (key != "")
                {
                    link = link + key + Environment.NewLine;
                }






            }
            return link;


        }

        /// <summary>
        /// Collects image links from a block of HTML as a newline list, collapsing size suffixes
        /// and skipping links whose file name is already listed. Input under 20 characters, or
        /// input without "http" past index 0, gives "".
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string jpg_len = "";

            // Putting a quote before each ')' makes unquoted url(...) values end at a character
            // the pattern stops on.
            newtext = newtext.Replace(")", "\")");


            if (newtext.IndexOf("http") > 0)
            {
                // Lazy match from "http" to the first quote, apostrophe, '^' or whitespace; the
                // terminator is part of the match and is removed below.
                string pattern1 = "http(.*?)['\"^\\s]";
                MatchCollection match_jpg = Regex.Matches(newtext, pattern1, RegexOptions.IgnoreCase);
                
                for (int i = 0; i < match_jpg.Count; i++)
                {
                    string x = match_jpg[i].Value.ToLower();
                    // The extension test uses the lower-cased copy x, so ".JPG" passes, while str1
                    // keeps the original case.
                    if ((x.IndexOf(".jpg") > 0) || (x.IndexOf(".gif") > 0) || (x.IndexOf(".tif") > 0) || (x.IndexOf(".png") > 0) || (x.IndexOf(".bmp") > 0) || (x.IndexOf(".jpeg") > 0))
                    {
                        
                        int sklength = match_jpg[i].Value.Length;
                        
                        sklength = sklength - 1;
                        string str1 = match_jpg[i].Value.Substring(0, sklength);
                        if (sklength > 5)
                        {
                            str1 = str1.Replace(".jpg_400x400.", ".");

                            // Looks in the file name for a dotted segment of 4 to 15 word
                            // characters. If it holds "Q90", "x" or "jpg", it is collapsed to '.',
                            // so "abc.jpg_60x60q90.jpg" becomes "abc.jpg".
                            string pattern1_1 = "[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                            MatchCollection match_jpg1 = Regex.Matches(jpgtofilename(str1), pattern1_1, RegexOptions.IgnoreCase);
                            if (match_jpg1.Count > 0)

                            {

                                pattern1_1= match_jpg1[0].Value.ToString() + "jjjjjjj";


                                if ((pattern1_1.IndexOf("Q90") >= 0) || (pattern1_1.IndexOf("x") >= 0) || (pattern1_1.IndexOf("jpg") >= 0))
                                {
                                    str1 = str1.Replace(match_jpg1[0].Value, ".");

                                }
                                

                            }

                            int ivx = jpgtofilename(str1).Length;
                            // A link is kept when it is an ibank path, has a file name over 25
                            // characters or is an imgextra path; its file name must not be listed
                            // yet, it must avoid the listed asset and app paths, and it must be
                            // under 500 characters. Every kept line starts with http, so a name
                            // can never sit at index 0, and '< 1' means not yet listed.
                            if ((x.IndexOf("aliimg.com/img/ibank")>0 || x.IndexOf("com/img/ibank") > 0 || ivx>25 | x.IndexOf("aobaocdn.com/imgextra") > 0) 
                                && (jpg_len.IndexOf(jpgtofilename(str1)) < 1) && (str1.IndexOf(".alicdn.com/tps") < 0) && (str1.IndexOf("taobaocdn.com/app") < 0) 
                                && (str1.Length < 500) && (str1.IndexOf("img.taobao.com") < 0) && (str1.IndexOf(".summ.jpg") < 0)  && (x.IndexOf("assets.alicdn.com/app") < 0))
                            {

                           
                          
                                jpg_len = jpg_len + str1 + Environment.NewLine;
                            }
                        }




                    }

                }

            }
            if (jpg_len != null)
            {
                // Same trimming as in Save_filename: doubled newlines collapse, and up to two
                // newlines are removed at each end.
                jpg_len = jpg_len.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                if (jpg_len != null)
                {
                    jpg_len = jpg_len.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    jpg_len = jpg_len.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    jpg_len = (jpg_len + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    jpg_len = (jpg_len + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    jpg_len = (jpg_len + "{end}").Replace("{end}", "");
                    jpg_len = ("{str}" + jpg_len).Replace("{str}" + Environment.NewLine, "{str}");
                    jpg_len = ("{str}" + jpg_len).Replace("{str}" + Environment.NewLine, "{str}");
                    jpg_len = jpg_len.Replace("{str}", "");


                }
            }

            return jpg_len;
        }



        /// <summary>
        /// Works like jpg_to_url but for video files (.swf, .mpg, .mp4, .flv). It has no check for
        /// repeated links, and '&lt;' also ends a match.
        /// </summary>
        public string shipin_to_url(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string jpg_len = "";
            newtext = newtext.Replace(")", "\")");


            if (("1"+newtext).IndexOf("http") > 0)
            {
                string pattern1 = "http(.*?)['\"^\\s^<]";
                // Every ';' becomes a quote plus a newline, so a link inside a script statement
                // ends at its semicolon.
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + Environment.NewLine);

                MatchCollection match_jpg = Regex.Matches(newtext, pattern1, RegexOptions.IgnoreCase);
                
                for (int i = 0; i < match_jpg.Count; i++)
                {

                    string x = match_jpg[i].Value.ToLower();

                    
                    if ( (x.IndexOf(".swf") > 0) || (x.IndexOf(".mpg") > 0) || (x.IndexOf(".mp4") > 0) || (x.IndexOf(".flv") > 0))
                    {
                        
                        int sklength = match_jpg[i].Value.Length;
                        
                        sklength = sklength - 1;
                        string str1 = match_jpg[i].Value.Substring(0, sklength);
                        if (sklength > 5)
                        {
                            str1 = str1.Replace(".jpg_400x400.", ".");

                            string pattern1_1 = "[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                            str1= str1.Replace(".png_40x40q90.jpg", ".png");
                            MatchCollection match_jpg1 = Regex.Matches(jpgtofilename(str1), pattern1_1, RegexOptions.IgnoreCase);
                            if (match_jpg1.Count > 0)

                            {

                                pattern1_1 = match_jpg1[0].Value.ToString() + "jjjjjjj";
                                if ((pattern1_1.IndexOf("Q90") >= 0) || (pattern1_1.IndexOf("x") >= 0) || (pattern1_1.IndexOf("jpg") >= 0))
                                {
                                    str1 = str1.Replace(match_jpg1[0].Value, ".");
                                }
                                

                            }

                            // A kept link must be over 10 and under 500 characters and must avoid
                            // the same asset and app paths as in jpg_to_url.
                            if ((str1.Length > 10) && (str1.IndexOf(".alicdn.com/tps") < 0) && (str1.IndexOf("taobaocdn.com/app") < 0) && (str1.Length < 500) && (str1.IndexOf("img.taobao.com") < 0) && (str1.IndexOf(".summ.jpg") < 0) && (x.IndexOf("assets.alicdn.com/app") < 0))
                            {

                            
                              
                                jpg_len = jpg_len + str1 + Environment.NewLine;
                            }
                        }




                    }

                }

            }
            if (jpg_len != null)
            {
                jpg_len = jpg_len.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                jpg_len = jpg_len.Replace(".swf" + Environment.NewLine, ".mp4" + Environment.NewLine);
                jpg_len = jpg_len.Replace("http://cloud.video.taobao.com", "mms://cloud.video.taobao.com:443");
                if (jpg_len != null)
                {
                    jpg_len = jpg_len.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    jpg_len = jpg_len.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    jpg_len = (jpg_len + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    jpg_len = (jpg_len + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    jpg_len = (jpg_len + "{end}").Replace("{end}", "");
                    jpg_len = ("{str}" + jpg_len).Replace("{str}" + Environment.NewLine, "{str}");
                    jpg_len = ("{str}" + jpg_len).Replace("{str}" + Environment.NewLine, "{str}");
                    jpg_len = jpg_len.Replace("{str}", "");


                }
            }

            return jpg_len;
        }




    }
}
