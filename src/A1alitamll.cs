/*
 * Scrapes a product page's HTML into image, video and description links, each paired with a local
 * file name. samlldh dispatches on a type string, and its "nr" path runs the full pass. The colour
 * SKU options, read by leibie_key and the get_data_value family, give the A images; the gallery
 * gives B; the video helpers give a video link; and miaoshu_html gives the description whose
 * images become C. nr publishes the results on pub as parallel URL and name arrays and writes
 * description HTML under pub.path_df. Much of the cutting goes through tiqu, and the Lei field,
 * set by nr and csv_laiyuan before the option parsers read it, decides which page layout those
 * parsers expect.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using mshtml;
using allanor;
using System.Management;
using System.Runtime.InteropServices;

namespace allanor
{
    class A1alitamll
    {

        #region   函数===================================
        private int sj;
        /// <summary>
        /// Layout switch read by leibie_key and the get_data_value parsers. 0 means options are
        /// &lt;li&gt; items carrying data-value attributes; 1 means the layout with skuValueName
        /// spans and skuItem blocks. csv_laiyuan sets it from the colour label it finds, and nr
        /// forces 1 when the SKU path yields too few image links.
        /// </summary>
        private int Lei = 0;
        /// <summary>
        /// Returns the result of the handler named by sttype, or "" for an unknown type. For "nr"
        /// and "nr_check" the boolean from nr becomes "True" or "False". "csv_able" is answered
        /// with "ok" without reading the page. Handlers that need only the page or only the url
        /// ignore the other argument.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)//函数
        {
            string C_html = "";
            //第二句：通用可复制粘贴使用的部分
            if (sttype == "nr"| sttype== "nr_check")
            {
                C_html = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "csv_able")
            {
                C_html = "ok";
            }
            else if (sttype == "shipin_link")
            {
                C_html = shipin_link(strHTML, url);
            }
            else if (sttype == "http_title")
            {
                C_html = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                C_html = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                C_html = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                C_html = get_baselink(url);
            }
            else if (sttype == "GetHttp")
            {
                C_html = GetHttp(url);

            }
            else if (sttype == "leibie")
            {
                C_html = leibie(strHTML,url);

            }
            else if (sttype == "ComboInfo")
            {
                C_html = ComboInfo(strHTML, url);

            }
            else if (sttype == "cid")
            {
                C_html = cid(strHTML);

            }

            return C_html;
        }

        #region    分类信息

        /// <summary>
        /// Lists each SKU combination with its price as "key{d}price{fzshow}" lines taken from the
        /// page's skuMap JSON. The section starts after ',"skuMap":' and ends before
        /// '&lt;/script&gt;' or '}}},"'; if the start marker is absent, tiqu keeps the page from
        /// its start. Entries are split on '},"', and reading stops at the first piece under 20
        /// characters or without "price" past its first character. Returns null when no entry
        /// qualifies, because the accumulator starts as null.
        /// </summary>
        public string ComboInfo(string strHTML, string url) {
            string allshuaixuan = null;
            string[] loadfendiandaima = System.Text.RegularExpressions.Regex.Split(tiqu(strHTML, ",\"skuMap\":{tld}", "</script>{tld}}}},\""), "},\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int r = 0; r < loadfendiandaima.Length; r++)
            {
                string testgssg = loadfendiandaima[r] ?? "";
                if (testgssg.Length < 20) { break; }
                if (testgssg.IndexOf("price") < 1) { break; }
                // Appending the separator guarantees that be[1] exists even when the piece has no
                // price object. Example: ';A:B;":{"price":"12.00","stock":3' gives be[0] ';A:B;'
                // and be[1] '12.00","stock":3'.
                string[] be = System.Text.RegularExpressions.Regex.Split(testgssg + "\":{\"price\":\"", "\":{\"price\":\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string key = be[0];
                // Each line prefixes "{e}" so the replacement matches only at the start. A leading
                // '{";' and then a leading ';' are removed, and the third line drops the leftover
                // markers, so ';A:B;' becomes 'A:B;'.
                key = ("{e}" + key).Replace("{e}{\";", "");
                key = ("{e}" + key).Replace("{e};", "");
                key = ("{e}" + key).Replace("{e}", "");
                // The price is the text before "priceCent" or the next quote. The quote appended
                // to be[1] makes sure a stop exists, so '12.00","stock":3' yields '12.00'.
                string getje = tiqu(be[1] + "\"", "", "priceCent{tld}\"");
                allshuaixuan = allshuaixuan + key + "{d}" + getje + "{fzshow}" + System.Environment.NewLine;
            }
            return allshuaixuan;
        }




        /// <summary>
        /// Reads a configured marker string from usr.datatest by three nested lookups: the section
        /// opened by "{tow}", inside it the section opened by "{lei}", and inside that the value
        /// opened by "{ge}". Each lookup ends at its own fixed closing tag and is cut with tiqu. A
        /// missing tag is skipped by tiqu, so a missing entry can return a whole enclosing section.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            string c = tiqu(usr.datatest, "{" + tow + "}", "{6999}");
            string d = tiqu(c, "{" + lei + "}", "{6715}");
            string e = "";
            e = tiqu(d, "{" + ge + "}", "{2399}");
            return zhuanma(e);
        }

        public string zhuanma(string tow)
        {
            // Undoes the escaping used in the stored configuration: the four tokens become '<',
            // '>', a space and a double quote, in that order.
            return tow.Replace("$CNXY", "<").Replace("$CNDY", ">").Replace("$CNKG", " ").Replace("$CNYH", "\"");

        }
        /// <summary>
        /// Builds one record per SKU option group in the form
        /// property{tld}values{tld}texts{tld}image links{tld}file names{tld}derived names{bigtu},
        /// where each inner list is ';'-terminated. csv_laiyuan later reads these fields by
        /// position (1 values, 2 texts, 3 links, 4 file names), so their order must not change.
        /// Returns "" when the area has no data-property attribute and Lei is 0.
        /// </summary>
        public string  leibie_key(string strHTML) {

            string index = "";
            string fenstr = null;
            string getshu = "";
            string zhanshi1 = tiqur("A1tm", "A_zhutu", "T");
            string zhanshi2 = tiqur("A1tm", "A_zhutu", "W");
            // The page area lies between two marker strings read from configuration. A marker
            // missing from the page is skipped by tiqu, which widens the area.
            fenstr = tiqu(strHTML, zhanshi1, zhanshi2);
             if (fenstr.IndexOf("data-property=\"") > 0)
            {
                // Each option group ends with '</ul>'. The loop stops at the first group with no
                // data-property past its first character, so groups after such a gap are not read.
                string[] be = System.Text.RegularExpressions.Regex.Split(fenstr, "</ul>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("data-property=\"") <= 0)
                    {
                        break;
                    }
                    index = tiqu(be[r], "data-property=\"", "\"") ?? "";
                    if (be[r].IndexOf("data-value=\"") > 0)
                    {
                        getshu = getshu + index + "{tld}" + get_data_value(be[r]) + "{tld}" + get_data_value_text(be[r]) + "{tld}";
                        string baocundd = (get_data_value(be[r]) ?? "").Replace(" ", "");
                        string getpic = get_data_value_imglink(be[r], strHTML) ?? "";
                        string filenamedd = get_data_value_filename(be[r], strHTML) ?? "";
                        // With "A", get_data_value_tbinname derives its names from the same image
                        // links as getpic, so both lists hold one entry per option value.
                        getshu = getshu + getpic + "{tld}" + filenamedd + "{tld}" + get_data_value_tbinname(be[r], strHTML, "A") + "{bigtu}";
                    }
                }
             }
             else if (Lei==1)
            {
                // In this layout each category starts at a 'pcSkuCateText' class. Both forms of
                // that marker are turned into '</ul>' so the same split separates the categories.
                fenstr = fenstr.Replace("pcSkuCateText\">","</ul>");
                fenstr = fenstr.Replace("pcSkuCateText", "</ul>");   
                string[] be = System.Text.RegularExpressions.Regex.Split(fenstr, "</ul>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (!(be[r].IndexOf("\"data-once") > 0 || be[r].IndexOf("\"data-once") > 0))
                    {
                        break;
                    }
                    // index is the data-property value when there is one, else empty. The value,
                    // text and image parsers below take their Lei == 1 branch here.
                    index = tiqu(be[r], "data-property=\"", "\"") ?? "";
                    if (be[r].IndexOf("data-once") >0)
                    {
                        string gte = get_data_value(be[r]);
                        string namedd= get_data_value_text(be[r]);
                        getshu = getshu + index + "{tld}" + gte + "{tld}" + namedd+"{tld}";
                        string getpic = get_data_value_imglink(be[r], strHTML) ?? "";
                        // get_data_value_filename reads only data-value items, so in this layout
                        // the file-name field is empty unless the group still carries data-value
                        // attributes.
                        string filenamedd = get_data_value_filename(be[r], strHTML) ?? "";
                        getshu = getshu + getpic + "{tld}" + filenamedd + "{tld}" + get_data_value_tbinname(be[r], strHTML, "A") + "{bigtu}";
                    }
                }
            }             else
            {
                getshu = "";
            }
            return getshu;

        }

        /// <summary>
        /// Joins four sections with "{fege123}". They are the SKU records from leibie_key, the
        /// gallery names and their derived names as 'names{d}derived{d}', the brand key from
        /// FC_gxsx, and the first price from FC_price. Gallery names are numbered by Save_filename
        /// with the "B" prefix. Both name lists are switched from line breaks to ';' so
        /// get_data_value_tbinname can split them.
        /// </summary>
        public string leibie(string strHTML,string url) {
     
            string getshu = leibie_key(strHTML);
            string B过滤链接 = B_zhanshi(strHTML, url);
            string B定义文件名 = jpg_to_url(B过滤链接);
            string fenname = Save_filename(B定义文件名, "B" + usr.half_filename("展示"));

            fenname = fenname.Replace(System.Environment.NewLine, ";");

            B定义文件名 = B定义文件名.Replace(System.Environment.NewLine, ";");
            string xinshuxin =FC_gxsx( strHTML);
            string jiage= FC_price(strHTML,url);
            // The "b" flag makes get_data_value_tbinname treat B定义文件名 itself as the ';'-list of
            // links instead of reading option images again.
            getshu = getshu + "{fege123}" + fenname + "{d}" + get_data_value_tbinname(B定义文件名, strHTML,"b")+"{d}"+ "{fege123}" + xinshuxin +"{fege123}"+ jiage;

            return getshu;



        }
        /// <summary>
        /// Returns the lower bound of a price range from http_price, or "" when the result is empty
        /// or longer than 30 characters. Example: "59.00-89.00" becomes "59.00", and a plain
        /// "59.00" passes through unchanged.
        /// </summary>
        public string FC_price(string strHTML,string url) {

            string jiage = http_price(strHTML,url);
            jiage = System.Text.RegularExpressions.Regex.Split(jiage + "-", "-", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
            if (jiage.Length > 30 | jiage.Length < 1) {
                jiage = "";
            }

            return jiage;
        }
        /// <summary>
        /// Formats the page's brandId as "20000:" + id + ";", or returns "". The unquoted marker
        /// must appear past the page's first character, and the quoted value, cut at the next
        /// '","', must be 4 to 30 characters long.
        /// </summary>
        public string FC_gxsx(string strHTML) {

            string greatependkey = "";
            if (strHTML.IndexOf("\",\"brandId\":") < 1)
            {
                return "";
            }
            greatependkey = tiqu(strHTML, "\",\"brandId\":\"", "\",\"");
            if (greatependkey.Length > 30 | greatependkey.Length < 4)
            {
                greatependkey = "";
            }
            else
            {
                greatependkey = "20000:" + greatependkey + ";";
            }

            return greatependkey;

        }

        /// <summary>
        /// Returns the first SKU record from leibie_key whose text contains zu, or "" if none does.
        /// The label "颜色分类" is shortened to "颜色", so any record that contains the shorter word
        /// matches. The "33" prefix lets IndexOf(...) &gt; 0 also count a match at the very start.
        /// </summary>
        public string leibie_qiqucolor(string strHTML, string zu) {

            string yyyyy = "";
            string getshu = leibie_key(strHTML);

            if (zu == "颜色分类")
            {
                zu = "颜色";
            }
            if (("33" + getshu).IndexOf(zu) > 0)
            {

                string[] be = System.Text.RegularExpressions.Regex.Split(getshu, "{bigtu}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (("33" + be[r]).IndexOf(zu) > 0)
                    {
                        yyyyy = be[r];
                        break;
                    }
                }
            }


            return yyyyy;
        }

        /// <summary>
        /// Returns the option values of one group as a ';'-terminated list. Layout 0 reads each
        /// &lt;li&gt;'s data-value attribute, and layout 1 reads the text of skuValueName spans. A
        /// group with no data-value while Lei is 0 gives "". In layout 0 the positions match
        /// get_data_value_text, get_data_value_imglink and get_data_value_filename, because all
        /// four split on '&lt;/li&gt;' and keep the same pieces.
        /// </summary>
        public string get_data_value(string str)
        {
            //data-value="224339009;20509:28387"
            string getshu = "";
            string strx = str ?? "";
            if (strx.IndexOf("data-value=\"") > 0)
            {
                // Splitting on '</li>' gives one piece per option. A piece counts only when
                // data-value appears past its first character.
                string[] be = System.Text.RegularExpressions.Regex.Split(strx, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("data-value=\"") > 0)
                    {
                        getshu = getshu + tiqu(be[r], "data-value=\"", "\"") + ";";
                    }

                }
            }
            else if (Lei == 1)
            {//<span class="tm-selected-input skuValueName">黑黄</span>

                // Each piece that contains '</span>' contributes the text before it, followed by
                // ';'.
                string[] be = System.Text.RegularExpressions.Regex.Split(strx, "skuValueName\">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("</span>") >= 0)
                    {
                        getshu = getshu + tiqu(be[r], "", "</span>") +";";
                    }

                }

            }
            else
            {
                getshu = "";
            }
            return getshu;
        }


        /// <summary>
        /// Returns the visible option names in the same order and ';' format as get_data_value. In
        /// layout 1 the two methods produce the same list.
        /// </summary>
        public string get_data_value_text(string str)
        {
            //区分大类

            string getshu = "";
            string strx = str ?? "";

            if (strx.IndexOf("data-value=\"") > 0)
            {
                string[] be = System.Text.RegularExpressions.Regex.Split(strx, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("data-value=\"") > 0)
                    {
                        string v1 = tiqu(be[r], "data-value=\"", "\"") ?? "";
                        // Starting after this option's own data-value, the name is the text of the
                        // first following '<span>', up to '</span>'. Example: '<li
                        // data-value="1:2"><a><span>Red</span></a>' gives 'Red'. If the span has
                        // attributes, the next two cuts remove the leftover '<span ...>' opening,
                        // so only 'Red' remains.
                        string v2 = tiqu(be[r], "data-value=\"" + v1 + "{tld}<span>", "</span>");
                        v2 = tiqu(v2, "<span", "<");
                        v2 = tiqu(v2, ">", "");
                        getshu = getshu + v2 + ";";
                    }

                }
            }
            else if (Lei == 1)
            {//<span class="tm-selected-input skuValueName">黑黄</span>

                string[] be = System.Text.RegularExpressions.Regex.Split(strx, "skuValueName\">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("</span>") >= 0)
                    {
                        getshu = getshu + tiqu(be[r], "", "</span>") + ";";
                    }

                }

            }
            else
            {
                getshu = "";
            }
            return getshu;
        }



        /// <summary>
        /// Turns each image link into a derived local name. With tj "A" the links come from
        /// get_data_value_imglink for the group str; otherwise str is itself a ';'-separated link
        /// list. The output keeps one ';'-terminated entry per split element, and empty links give
        /// empty entries. So two links each followed by ';' split into three elements and yield two
        /// names, then an empty entry.
        /// </summary>
        public string get_data_value_tbinname(string str,string strHTML, string tj)
        {
            systemset pz = new systemset();


            string urlxin = "";
            string getshu2 = "";

            if (tj == "A")
            {
                urlxin=get_data_value_imglink(str, strHTML);
            }
            else
            {
                urlxin = str;
            }

            string[] strget = System.Text.RegularExpressions.Regex.Split(urlxin, ";", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int r = 0; r < strget.Length; r++)
            {
                if (r==strget.Length){break;}
                string polinshu = "";
                if (strget[r] == "" || strget[r] == null)
                {
                    polinshu = "";
                }
                else
                {
                    // Keeps the part after the last '/', or the whole link when it has none. The
                    // following cut drops a ')' or '.jpg' ending, so 'path/item1234.jpg' becomes
                    // 'item1234'.
                    polinshu = strget[r].Substring(strget[r].LastIndexOf("/") + 1, strget[r].Length - strget[r].LastIndexOf("/") - 1);
                    polinshu = tiqu( polinshu, "/{tld}/{tld}/{tld}/&", "){tld}.jpg_40x40q90{tld}.jpg");
                   
                    
                    string jisuan = (polinshu + "012345678901234556823LLL").Substring(0, 18) + ("123456" + polinshu).Substring(("123456" + polinshu).Length - 7, 7);
                    jisuan = jisuan.Substring(0, 5) + "T" + jisuan.Substring(8, 3) + "L" + jisuan.Substring(11, 3) + "L" + jisuan.Substring(14, 3) + "D" + jisuan;
                    // The key passed to getRNum_tojpg is the name padded with a fixed digit string
                    // and cut to 25 characters, with every '.' replaced by "3166". For 'item1234'
                    // the key is 'item123401234567890123455'.
                    jisuan = (polinshu + "012345678901234556823").Substring(0, 25);

                    jisuan = jisuan.Replace(".", "3166");
                    // The result is wrapped as "LansaLor" + generated part + "K" and lower-cased.
                    polinshu = "LansaLor" + pz.getRNum_tojpg(jisuan) + "K";
                    
                    polinshu = polinshu.ToLower();

                }

                getshu2 = getshu2 + polinshu + ";";
            }

            return getshu2;


        }

        /// <summary>
        /// Returns one image link per option value, each followed by ";". A value without an image
        /// contributes an empty entry so that positions still match get_data_value.
        /// </summary>
        public string get_data_value_imglink(string str,string strHTML)
        {
            //区分大类

            string getshu = "";
            string strx = str ?? "";
            
            // Normalises the spaced form so the marker tests below need only check for
            // 'background:url('.
            strx = strx.Replace("background: ", "background:");
            if (strx.IndexOf("data-value=\"") > 0)
            {
                string[] be = System.Text.RegularExpressions.Regex.Split(strx, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("data-value=\"") > 0)
                    {
                        // The default "" means "no image". The length and http test below then
                        // treat it as missing.
                        string geta = "";

                        string key = "";
                        if (be[r].IndexOf("data-value=\"") > 0)
                        {
                            key = tiqu(be[r], "data-value=\"", "\"")??"";
                        }
                        if (be[r].IndexOf("background:url(") > 0 && be[r].IndexOf("jpg") > 0)
                        {
                            // Start markers are applied in turn and missing ones are skipped:
                            // first past 'data-value', then past whichever url( form is present.
                            // The link ends at the first quote or ')'.
                            geta = tiqu(be[r], "data-value{tld}background: url(\"{tld}background:url(\"{tld}background:url(", "\"{tld})");
                        }

                        // Fallback when the markup gave no usable link. If the page holds a JSON
                        // entry keyed by this value plus ';', the first string after its '":["' is
                        // taken. It stops at a quote, at '"],"' or at the start of a table, list
                        // or div.
                        if ((geta.Length < 18 | geta.IndexOf("http") < 0)&strHTML.IndexOf(key+";\":[")>0)
                        {
                            
                            geta = tiqu(strHTML, key + ";\":[\"{tld};\":[\"\\", "<table{tld}<ul{tld}<div{tld}\"],\"{tld}\"")??"";
                          
                        }


                        getshu = getshu + geta + ";";
                    }

                }
            }
            else if (Lei == 1)
            {//<span class="tm-selected-input skuValueName">黑黄</span>

                // Layout 1 has no data-value keys: each 'skuItem' piece containing "http" is one
                // option. key stays empty, so the JSON fallback below matches the first ';":['
                // entry in the page.
                string[] be = System.Text.RegularExpressions.Regex.Split(strx, "skuItem", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("http") >= 0)
                    {
                        string geta = "";
                        string key = "";
                       
                        if (be[r].IndexOf("background:url(") > 0 && be[r].IndexOf("jpg") > 0)
                        {
                            geta = tiqu(be[r], "data-value{tld}background: url(\"{tld}background:url(\"{tld}background:url(", "\"{tld})");
                        }

                        if ((geta.Length < 18 | geta.IndexOf("http") < 0) & strHTML.IndexOf(key + ";\":[") > 0)
                        {

                            geta = tiqu(strHTML, key + ";\":[\"{tld};\":[\"\\", "<table{tld}<ul{tld}<div{tld}\"],\"{tld}\"")??"";

                        }
                        // Last resort for this layout: when no link containing "http" was found
                        // and the page mentions "jpg", the text after the page's first "http" up
                        // to the next quote is used.
                        if (geta.IndexOf("http") < 0 & strHTML.IndexOf("jpg") >= 0)
                            {
                            geta = tiqu(strHTML, "http", "\"")??"";
                            }
                        getshu = getshu + geta + ";";
                    }

                }

            }
            else
            {
                getshu = "";
            }
            return getshu;


        }
        /// <summary>
        /// Gives the local file name for each option image, in the same positions as
        /// get_data_value_imglink in layout 0. Options with a background image get the "A" product
        /// prefix and a counter padded to four digits from 0001. Options with no name get an empty
        /// entry. Returns "" when the group has no data-value attribute, whatever Lei is.
        /// </summary>
        public string get_data_value_filename(string str ,string strHTML)
        {
            //区分大类

            string getshu = "";
            int urltut = 1;
            string strx = str ?? "";
            strx = strx.Replace("background: ", "background:");
            if (strx.IndexOf("data-value=\"") > 0)
            {
                string[] be = System.Text.RegularExpressions.Regex.Split(strx, "</li>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("data-value=\"") > 0)
                    {
                        string key = "";
                        if (be[r].IndexOf("data-value=\"") > 0)
                        {
                            key = tiqu(be[r], "data-value=\"", "\"")??"";
                        }

                        string geta = "";
                        if (be[r].IndexOf("background:url(") > 0 && be[r].IndexOf("jpg") > 0)
                        {

                            string tu = ("0000" + urltut.ToString());
                            tu = tu.Substring(tu.Length - 4, 4);
                            geta = "A" + usr.half_filename("产品") + tu + ".jpg";
                            urltut++;
                        }

                        // A short name, or one without "http", is rebuilt from the split index,
                        // unpadded, when the page has a JSON entry keyed by this value. For
                        // example, the third piece gives "A" + prefix + "2.jpg". The counter above
                        // has already advanced for that option.
                        if ((geta.Length < 18 | geta.IndexOf("http") < 0) & strHTML.IndexOf(key + ";\":[") > 0)
                        {

                            geta = "A" + usr.half_filename("产品")+ r.ToString()+ ".jpg";

                        }


                        getshu = getshu + geta + ";";
                    }

                }
            }
           
            else
            {
                getshu = "";
            }
            return getshu;


        }
        #endregion  分类信息


        /// <summary>
        /// Finds the category id by trying three page patterns in order: a script 'cid' assignment
        /// up to the closing apostrophe, a 'category=item%5f' parameter up to '&amp;', and a JSON
        /// "categoryId" value. A later pattern runs only while the current result is null or not 4
        /// to 100 characters long. A pattern whose marker is absent leaves the result as it was.
        /// Returns "" when no marker is found, and otherwise the last value tried, even if it fails
        /// the length test.
        /// </summary>
        public string cid(string strHTML)
        {
            string C_fenleiCID = "";
           
            if (strHTML.IndexOf("cid              : '") > 0)
            {
                C_fenleiCID = tiqu(strHTML, "cid              : '", "'");
            }
            if (C_fenleiCID == null || (C_fenleiCID ?? "").Length > 100 || (C_fenleiCID ?? "").Length < 4)
            {
                if (strHTML.IndexOf("category=item%5f") > 0)
                {
                    // The empty second part of the start marker adds nothing, so the value runs
                    // from just after the marker to the first '&'.
                    C_fenleiCID = tiqu(strHTML, "category=item%5f{tld}", "&");
                }
            }
            if (C_fenleiCID == null || (C_fenleiCID ?? "").Length > 100 || (C_fenleiCID ?? "").Length < 4)
            {
                if (strHTML.IndexOf("\"categoryId\":\"") > 0)
                {
                    C_fenleiCID = tiqu(strHTML, "\"categoryId\":\"", "\"");
                }
            }



            return C_fenleiCID;

        }

        /// <summary>
        /// Downloads the page for url. Pages on the world host are read as UTF-8 first and all
        /// others with the default reader first. If the first read throws, the other reader is
        /// tried, and an exception from that second call reaches the caller.
        /// </summary>
        public string GetHttp(string url) {

            string getord = "";
            // '.htm' is replaced before the path so the 'item.htm' inserted next is not rewritten
            // as well. An item path ending '/item/123.htm' becomes 'item.htm?id=123&temp='. The
            // "1" prefix makes IndexOf(...) > 0 also accept a match at the start of url.
            if (("1" + url).IndexOf("world.tmall.com/item/") > 0)
            {
                url = url.Replace(".htm", "&temp=");
                url = url.Replace("world.tmall.com/item/", "detail.tmall.com/item.htm?id=");
            }

    
            if (("1" + url).IndexOf("world.taobao.com") > 0)
            {
                try

                {
                    getord = pub.GetHttpWebRequestutf8(url);
                }
                catch
                {
                    getord = pub.GetHttpWebRequest(url);
                }
            }
            else
            {
                try

                {
                    getord = pub.GetHttpWebRequest(url);
                }
                catch
                {

                    getord = pub.GetHttpWebRequestutf8(url);
                }
            }

            return getord;

        }



        /// <summary>
        /// Takes the title found by loadhtml and removes the store-name suffix.
        /// </summary>
        public string http_title(string chtext)
        {
            return loadhtml.http_title(chtext).Replace("-tmall.com天猫", "");
        }
        public string http_price(string chtext, string s_url)
        {

            return loadhtml.http_price(chtext, s_url);

        }

        #region   保存文件=========
        /// <summary>
        /// Builds one local file name per non-empty line of a newline-separated URL list:
        /// Zdy_title, a four-digit sequence, an optional quality tag, then the extension. The
        /// sequence comes from a counter starting at 10001 with its first digit dropped, so it runs
        /// 0001 to 9999 and gives 0000 to the 10000th name. Example: lines ending '/a.jpg' and
        /// '/v_hd.mp4' with title "B" give "B0001.jpg" and "B0002高清.mp4". Names are joined with
        /// line breaks.
        /// </summary>
        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            int getlenghtnums = 10001;
            string C_Innertext_filename = ""; string final_filename = "";
            string lasttjname = "jpg";
            string postname2 = "";
            string[] matched_values = System.Text.RegularExpressions.Regex.Split(ailibaba_html, System.Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string everyvalue in matched_values)
            {
                postname2 = "";
                if (everyvalue != "")
                {
                    // Only the first line of jpgtofilename's output is kept. The appended line
                    // break makes sure IndexOf finds one.
                    lasttjname = jpgtofilename(everyvalue) + System.Environment.NewLine;
                    lasttjname = lasttjname.Substring(0, lasttjname.IndexOf(System.Environment.NewLine));
             
                    if (lasttjname.IndexOf(".") >= 0)
                    {
                        // A video name containing "sd." or "hd." gets a quality tag, and "hd."
                        // wins when both appear.
                        if (lasttjname.IndexOf(".flv") >= 0 | lasttjname.IndexOf(".mp4") >= 0 | lasttjname.IndexOf(".swf") >= 0)
                        {
                            if (lasttjname.IndexOf("sd.") >= 0)
                            {
                                postname2 = "标清";
                            }
                            if (lasttjname.IndexOf("hd.") >= 0)
                            {
                                postname2 = "高清";
                            }
                        }
                        // The extension is what follows the first dot, cut again after up to two
                        // more dots, so 'a.b.jpg' gives 'jpg'. A name without a dot is used whole
                        // as the extension.
                        lasttjname = lasttjname.Substring(lasttjname.IndexOf(".") + 1, lasttjname.Length - lasttjname.IndexOf(".") - 1);
                        if (lasttjname.IndexOf(".") >= 0)
                        {
                            lasttjname = lasttjname.Substring(lasttjname.IndexOf(".") + 1, lasttjname.Length - lasttjname.IndexOf(".") - 1);
                        }
                        if (lasttjname.IndexOf(".") >= 0)
                        {
                            lasttjname = lasttjname.Substring(lasttjname.IndexOf(".") + 1, lasttjname.Length - lasttjname.IndexOf(".") - 1);
                        }
                    }
                    C_Innertext_filename = Zdy_title + getlenghtnums.ToString().Substring(1, getlenghtnums.ToString().Length - 1) + postname2 + "." + lasttjname;
                    if (final_filename == "")
                    {
                        final_filename = C_Innertext_filename + System.Environment.NewLine;
                    }
                    else
                    {
                        final_filename = final_filename + C_Innertext_filename + System.Environment.NewLine;
                    }
                    getlenghtnums = getlenghtnums + 1;
                }
            }

            // Collapses doubled breaks and removes up to two leading and two trailing breaks. The
            // "{end}" and "{str}" sentinels tie those replacements to the ends of the text.
            final_filename = final_filename.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
            final_filename = final_filename.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);

            final_filename = (final_filename + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            final_filename = (final_filename + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
            final_filename = (final_filename + "{end}").Replace("{end}", "");

            final_filename = ("{str}" + final_filename).Replace("{str}" + System.Environment.NewLine, "{str}");
            final_filename = ("{str}" + final_filename).Replace("{str}" + System.Environment.NewLine, "{str}");
            final_filename = final_filename.Replace("{str}", "");

            return final_filename;
        }

        #endregion

        #region   分析视频文件================

        /// <summary>
        /// Finds the product video link. Each variant of the imgVedioUrl or valFlashUrl key is
        /// rewritten into one http form preceded by a "{sptxinhaho}" separator, so every video
        /// entry begins a new chunk. If such an entry exists, the first two chunks are resolved by
        /// shipin_link_fujia and joined with a line break; otherwise the whole page is resolved
        /// once. The "{111}" prefix marks the first chunk, and a result that contains it is
        /// dropped.
        /// </summary>
        private string shipin_link(string shtml, string url)
        {
            string jggg = "";
            shtml = "{111}" + shtml;
            A0Fc sfc = new A0Fc();

            shtml = shtml.Replace("\"imgVedioUrl\":\"//", "{sptxinhaho},\"valFlashUrl\":\"http://");
            shtml = shtml.Replace("\"imgVedioUrl\":\"htt", "{sptxinhaho},\"valFlashUrl\":\"htt");
            shtml = shtml.Replace(",\"valFlashUrl\":\"https:", "{sptxinhaho},\"valFlashUrl\":\"http:");
            shtml = shtml.Replace(",\"valFlashUrl\":\"https:", "{sptxinhaho},\"valFlashUrl\":\"http:");
            shtml = shtml.Replace(",\"valFlashUrl\":\"http:", "{sptxinhaho},\"valFlashUrl\":\"http:");
            shtml = shtml.Replace(",\"valFlashUrl\":\"//", "{sptxinhaho},\"valFlashUrl\":\"http://");
            // Consecutive separators left by overlapping rewrites collapse into one.
            shtml = System.Text.RegularExpressions.Regex.Replace(shtml, "(\\{sptxinhaho\\})+", "{sptxinhaho}");
            if (shtml.IndexOf("\"valFlashUrl\":\"http:") > 0)
            {
                // The padding makes sure asd[1] exists when only one entry is present.
                string[] asd = System.Text.RegularExpressions.Regex.Split(shtml + "{sptxinhaho}{t}{t}", "{sptxinhaho}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                jggg = shipin_link_fujia(asd[0], url);
                if (jggg.IndexOf("{111}") >= 0)
                {
                    jggg = "";
                }
                if (shipin_link_fujia(asd[1], url).IndexOf("{111}") < 0)
                {
                    jggg = jggg + System.Environment.NewLine + shipin_link_fujia(asd[1], url);
                }
                jggg = Fuc.qu_tou_wei(jggg, System.Environment.NewLine);
                jggg = jggg.Replace(Fuc.l + Fuc.l, Fuc.l);
            }
            else
            {
                jggg = shipin_link_fujia(shtml, url);
            }
            jggg = sfc.pass_cf(jggg, Fuc.l);
            return jggg;
        }
        /// <summary>
        /// Resolves one chunk of page text to a video URL through a chain of fallbacks, each tried
        /// only when the earlier result is too short. User markers "{shipinstart}" and
        /// "{shipinend}" take priority. Otherwise the gallery area is scanned, and a link longer
        /// than 30 characters is used to query a video info endpoint. Failing that, the page is
        /// searched for ids to compose a play URL. Returns an empty or short string when nothing is
        /// found.
        /// </summary>
        private string shipin_link_fujia(string shtml, string url)
        {
            string shipin_jscode = B_zhanshi_shipin(shtml, url);
            string urlshipin_if_ok = shipin_to_url(shipin_jscode);
            //自定义使用中
            if (shtml.IndexOf("{shipinstart}") > 0)
            {
                shipin_jscode = fctiqu(shtml, "{shipinstart}", "{shipinend}");
                urlshipin_if_ok = shipin_to_url(shipin_jscode);
            }
            else
            {
                // A link over 30 characters is broken into its u, p and t path parts and its file
                // id. These are sent as query parameters to the video info endpoint, whose
                // response replaces the gallery text as input to shipin_to_url.
                if (urlshipin_if_ok.Length > 30)
                {
                   
                        shipin_jscode = B_zhanshi_shipin(shtml, url);
                        urlshipin_if_ok = shipin_to_url(shipin_jscode);
                        urlshipin_if_ok = tiqu(urlshipin_if_ok, "", System.Environment.NewLine);
                    

                        string shipin_jscode1 = urlshipin_if_ok;
                        // Slashes become "{fenge}" so the path parts can be cut with plain
                        // markers.
                        shipin_jscode1 = shipin_jscode1.Replace("/", "{fenge}");
                        string uid = fctiqu(shipin_jscode1, "/u/{tld}{fenge}u{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}.swf");
                        string pid = fctiqu(shipin_jscode1, "/p/{tld}{fenge}p{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}{fenge}");
                        string tid = fctiqu(shipin_jscode1, "/t/{tld}{fenge}t{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}{fenge}");
                        string vid = fctiqu(shipin_jscode1, "", ".swf{tld}.mp4{tld}.flv");
                        vid = fctiqu(vid, "/{tld}/{tld}/{tld}/{tld}{fenge}", "");

                        shipin_jscode = pub.GetHttp_windows1_utf8("http://cloud.video.taobao.com/videoapi/info.php?vid=" + vid + "&uid=" + uid + "&p=" + pid + "&t=" + tid);
                }
                    
                    // When the text never mentions "play", the chunk itself is scanned instead.
                    // Appending "001" keeps IndexOf working even if the response is null.
                    if ((shipin_jscode + "001").IndexOf("play") < 0)
                    {
                        shipin_jscode = shtml;
                    }
                    urlshipin_if_ok = shipin_to_url(shipin_jscode);


                    if (urlshipin_if_ok.Length < 7 && (shtml.IndexOf(" Hub.config.set('video") > 0 | shtml.IndexOf(",\"mainVideoId\":\"") > 0 | shtml.IndexOf("cloud.video.taobao.com/play/u/")>0))//2017-2-23：shipin_jscode1得到的视频猜测：tb_shipin_if=1
                    {
                        string shipinjscode1 = tiqu(shtml, "Hub.config.set('video", "");
                        shipinjscode1 = tiqu(shipinjscode1, "mdskip.taobao.com/core/changeLocation.htm", "");
                        shipinjscode1 = tiqu(shipinjscode1, "", "</script>");
                        // The '6"' prefix gives a default: with no "state" field found, the cut at
                        // the first quote leaves just "6". Otherwise the value after '"state":"'
                        // up to the next quote or closing markup is used.
                        string tid = "6\"" + shipinjscode1;
                        tid = tiqu(tid, "\"state\":\"", "");
                        tid = tiqu(tid, "", "</div>{tld}</td>{tld}\"");
                        tid = tiqu(tid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");


                        string vid = "";
                        // Start markers apply in sequence, so the text is cut after mainVideoId
                        // and then after a later videoId if one follows. The id runs to the next
                        // quote.
                        if (shtml.IndexOf(",\"mainVideoId\":") > 0)
                        {
                            vid = shtml;
                            vid = tiqu(vid, ",\"mainVideoId\":\"{tld}\"videoId\":\"", "");
                            vid = tiqu(vid, "", "\"");
                        }
                        vid = tiqu(vid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                        // If no id of at least 5 characters was found but the page names a cloud
                        // video host, the id is taken from the play path of the imgVedioUrl value.
                        // That path is trimmed at quotes, markup, '.swf' and any remaining
                        // slashes.
                        if (vid.Length < 5 & (shtml.IndexOf("video.ailiyun")>0 | shtml.IndexOf("cloud.video.taobao.com/") > 0))
                        {
                            vid = tiqu(shtml, "imgVedioUrl\":\"//cloud.video", "");
                            vid = tiqu(vid, "imgVedioUrl\":\"http://cloud.video", "");
                            vid = tiqu(vid, "imgVedioUrl\":\"http://cloud.video", "");
                            vid = tiqu(vid, "cloud.video.taobao.com/play/u/", "");
                            vid = tiqu(vid, "video.taobao.com/play/u/", "");
                            vid = tiqu(vid, "video.ailiyun.com/play/u/", "");
                            vid = tiqu(vid, "", "\",\"isDefaultChooseTryBeforeBuy\":");
                            vid = tiqu(vid, "", "</div>");
                            vid = tiqu(vid, "", "\"");
                            vid = tiqu(vid, "", ".swf");
                            vid = tiqu(vid, "\\", "");
                            vid = tiqu(vid, "//", "");
                            vid = tiqu(vid, "/", "");
                        }
                        // uid comes from userId, then from a later videoOwnerId if one is present,
                        // up to the next quote. Both ids must be longer than 4 characters for a
                        // URL to be composed.
                        string uid = shtml;
                        uid = tiqu(uid, ",\"userId\":\"{tld}\"videoOwnerId\":\"", "");
                        uid = tiqu(uid, "", "\"");
                        uid = tiqu(uid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                        if (vid.Length > 4 & uid.Length > 4)
                        {
                            urlshipin_if_ok = "http://cloud.video.taobao.com/play/u/" + uid + "/p/2/e/" + tid + "/t/1/" + vid + ".mp4";
                        }
                        else
                        {
                            urlshipin_if_ok = "";
                        }
                    }
            }


            if (urlshipin_if_ok.Length < 7 && shtml.IndexOf("cloud.video") > 0 & shtml.IndexOf("play/u/") > 0 & shtml.IndexOf(".swf") > 0)//2017-2-24：可惜所以来的链接都要认证了
            {
                // Last fallback: the owner id and file id are cut from the first
                // '/play/u/<uid>/<vid>.swf' path in the page and placed into a fixed mp4 template.
                // Example: a path part '12345/abcde' gives uid 12345 and vid abcde. A uid under 4
                // or vid under 3 characters leaves "".
                urlshipin_if_ok = "http://cloud.video.taobao.com/play/u/{uid}/p/2/e/6/t/1/{vid}.mp4";
                string aaaa = "";
                string ddd = "";
                string bb = "";
                if (shtml.IndexOf("oud.video.taobao.com/play/u/") > 0)
                {
                    aaaa = tiqu(shtml, "oud.video.taobao.com/play/u/", "");
                }
                else
                {
                    aaaa = tiqu(shtml, "/play/u/", "");
                }
                aaaa = tiqu(aaaa, "", ".swf");
                bb = tiqu(aaaa, "", "/");
                ddd = tiqu(aaaa, "/", "");
                if (ddd.Length < 3 | bb.Length < 4)
                {
                    urlshipin_if_ok = "";
                }
                urlshipin_if_ok = urlshipin_if_ok.Replace("{vid}", ddd);
                urlshipin_if_ok = urlshipin_if_ok.Replace("{uid}", bb);
            }


            return urlshipin_if_ok;
        }
        #endregion

        #region   内容采集=============

        /// <summary>
        /// Runs the full scrape of one product page and publishes the result through pub. fie_ddr
        /// and fie_name become parallel arrays of download URLs and local file names, in the order
        /// A images, video, B gallery, C description and possible ad images. When settings allow,
        /// it also writes an image caption file and two description HTML files under pub.path_df.
        /// Returns false when fewer than 30 characters of links, or no "http", remain, or when a
        /// write throws.
        /// </summary>
        public bool nr(string shtml, string url, string sstype)
        {
            // Thumbnail and webp suffixes are cut back to full image names before any link is
            // read. The '_110x' replacement ends the quoted URL at '.jpg' and turns the rest into
            // a style attribute.
            shtml = shtml.Replace(".jpg_Q75.jpg_.webp", ".jpg"); 
            string C_html_needwrite = "";
            bool bpower = true;
            shtml = shtml.Replace("TB1_Gn8RXXXXXXqaFXXXXXXXXXX-380-54.png", "1.html");
            shtml = shtml.Replace(".png_60x60q90.jpg", ".png");
            shtml = shtml.Replace(".png_60x60q90.jpg", ".png");
            shtml = shtml.Replace(".jpg_40x40q90.jpg", ".jpg");
            shtml = shtml.Replace(".jpg_110x", ".jpg\"    style=\"");
            // Cleared first, so a page that fails midway leaves none of the previous product's
            // arrays.
            pub.fie_ddr = null;
            pub.fie_name = null;
            pub.csv_string = null;
            A0daohang qb = new A0daohang();

            string 标题 = qb.http_title(shtml, url + "&lk={ml}");
            string wangzhi = url + "&lk={ml}";
            // The title and end tags are added only when the URL does not already carry them.
            // load_path receives this string, and its result becomes pub.path_df, the folder used
            // by every later write.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                wangzhi = url + "?&lk={ml}&ttii={ti}" + 标题 + "&end=0";
            }
           pub.path_df = qb.load_path(loadfile.lansalorset("0", "", ""), wangzhi);
            // A images first come from the link field of the colour SKU record. csv_laiyuan,
            // called inside, also sets Lei from the colour label it finds.
            string jpg直接拿到宝贝链接 = jpg_to_url_fromcsv(shtml);
            string filename直接拿到的文件名 = filename_fromcsv(shtml);

            // Fewer than 5 characters of links means the colour record had none. The code then
            // switches to layout 1 and uses the first 'skuCateText ' section that names 颜色 and
            // contains skuItem blocks.
            if (jpg直接拿到宝贝链接.Length < 5)
            {
                Lei = 1;
                string[] be = System.Text.RegularExpressions.Regex.Split(shtml, "skuCateText ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                for (int r = 0; r < be.Length; r++)
                {
                    if (be[r].IndexOf("颜色") >= 0 && be[r].IndexOf("skuItem") >= 0)
                    {
                        be[r] = be[r].Replace("_60x60q50.jpg_.webp", "");
                        jpg直接拿到宝贝链接 = jpg_to_url(be[r]);
                        // '#' in these links becomes '?', so jpgtofilename cuts the fragment off
                        // when names are built.
                        jpg直接拿到宝贝链接 = jpg直接拿到宝贝链接.Replace("#", "?");
                        filename直接拿到的文件名 = Save_filename(jpg直接拿到宝贝链接, "A" + usr.half_filename("产品"));
                        break;
                    }
                }
              
            }
            // Still under 15 characters: the whole option area is scanned instead, after 'skuItem
            // ' spacing is collapsed and the text is passed through F.q with the delivery, count
            // and description markers.
            if (jpg直接拿到宝贝链接.Length < 15)
            {
                Lei = 1;
                string fzzzzz = shtml.Replace("skuItem ", "skuItem");
                fzzzzz = fzzzzz.Replace("skuItem ", "skuItem");
                fzzzzz = fzzzzz.Replace("skuItem ", "skuItem");
                fzzzzz = F.q(fzzzzz, "Delivery--root", "");
                fzzzzz = F.q(fzzzzz, "", "countWrapper");
                fzzzzz = F.q(fzzzzz, "", "descV");


                jpg直接拿到宝贝链接 = jpg_to_url(fzzzzz);
            }


                        jpg直接拿到宝贝链接 = Fuc.qu_tou_wei(jpg直接拿到宝贝链接, F.l);
            // Names are rebuilt here from the final link list, whichever source supplied the
            // links, so they line up with those links.
            filename直接拿到的文件名 = Save_filename(jpg直接拿到宝贝链接, "A" + usr.half_filename("产品"));

            // Caption lines come from the colour record, which calls csv_laiyuan again and so
            // resets Lei from the colour label. The Lei test before the caption file is written
            // sees that value.
            string C_Innertext_jpgandtext = jpg_and_text_fromcsv(shtml);
            if (jpg直接拿到宝贝链接.Length > 2)
            {

                // Thumbnail sizes from 20x20 to 80x80 are removed or raised to 800x800. Example:
                // '.jpg_60x60q90.jpg' becomes '.jpg', and '_60x60q90.jpg' without a preceding
                // '.jpg' becomes '_800x800q90.jpg'.
                for (int r = 20; r <= 80; r++)
                {
                    jpg直接拿到宝贝链接 = jpg直接拿到宝贝链接.Replace(".jpg_" + r.ToString() + "x" + r.ToString() + "q90.", ".");
                    jpg直接拿到宝贝链接 = jpg直接拿到宝贝链接.Replace(".jpg_" + r.ToString() + "x" + r.ToString() + ".jpg", ".jpg");
                    jpg直接拿到宝贝链接 = jpg直接拿到宝贝链接.Replace(".png_" + r.ToString() + "x" + r.ToString() + ".jpg", ".png");
                    jpg直接拿到宝贝链接 = jpg直接拿到宝贝链接.Replace("_" + r.ToString() + "x" + r.ToString() + "q90.jpg", "_800x800q90.jpg");
                }
            }



            if (jpg直接拿到宝贝链接.Length > 0)
            {

                // Rebuilds the name list by taking one entry per link index from the names split
                // on line breaks, joined with Fuc.l.
                string[] asd = System.Text.RegularExpressions.Regex.Split(jpg直接拿到宝贝链接, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string[] asd22 = System.Text.RegularExpressions.Regex.Split(filename直接拿到的文件名 + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                string hhhh = "";
                for (int r = 0; r < asd.Length; r++)
                {
                    if (asd22[r].Length < 0)
                    {
                        asd22[r] = "900" + r.ToString() + ".jpg";
                    }
                    hhhh = hhhh + asd22[r] + Fuc.l;
                }
                filename直接拿到的文件名 = Fuc.qu_tou_wei(hhhh, System.Environment.NewLine);
            }
            if (jpg直接拿到宝贝链接.Length > 0)
            {
                // Repeats the pairing, but this loop runs asd.Length + 1 times, and the result
                // keeps its trailing Fuc.l.
                string[] asd = System.Text.RegularExpressions.Regex.Split(jpg直接拿到宝贝链接, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string[] asd22 = System.Text.RegularExpressions.Regex.Split(filename直接拿到的文件名 + Fuc.l + Fuc.l + Fuc.l + Fuc.l + Fuc.l, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string hhhh = "";
                for (int r = 0; r <= asd.Length; r++)
                {

                    hhhh = hhhh + asd22[r] + Fuc.l;

                }
                filename直接拿到的文件名 = hhhh;
            }


           // The video URL gets names with the "B_0" prefix and a "Vedio" tag, numbered by
           // Save_filename.
           string shipin_url = shipin_link(shtml, url);

            string filename_shipin = Save_filename(shipin_url, "B_0" + usr.half_filename("视频文件") + "Vedio");
            shtml = shtml.Replace(".jpg_.webp\"", ".jpg\"");
            // B images come from the gallery area cut by B_zhanshi. A '#' is then inserted after
            // '.jpg' in item-pic and 110x thumbnail links before names are built.
            string B过滤链接 = B_zhanshi(shtml, url);
            string B定义文件名 = jpg_to_url(B过滤链接);
            B定义文件名 = B定义文件名.Replace("-item_pic.jpg_", "-item_pic.jpg#");
            B定义文件名 = B定义文件名.Replace(".jpg_110x", ".jpg#_110x");
            string filename_B = Save_filename(B定义文件名, "B" + usr.half_filename("展示"));

            string getmiaoshuhtmlAAA = "";
            string getmaybeAAA = "";
            string c过滤非详情链接 = "";
            // The description HTML is used twice. cheackneirong removes links to other items for
            // the local copy, while Maybe_AD_cheackneirong collects those links so their images
            // become the possible-ad set.
            getmiaoshuhtmlAAA = miaoshu_html(shtml, url);
            A0Fc zzzz = new A0Fc();
            c过滤非详情链接 = cheackneirong(getmiaoshuhtmlAAA, url);
            getmaybeAAA = Maybe_AD_cheackneirong(getmiaoshuhtmlAAA, url);
            c过滤非详情链接 = zzzz.passjava(c过滤非详情链接);
            getmiaoshuhtmlAAA = zzzz.passjava(getmiaoshuhtmlAAA);
            // C_html_needwrite grows into 'html{t}C links{t}C names', the layout tihuan splits to
            // swap links for local files.
            C_html_needwrite = c过滤非详情链接;

            string C获取详情图片FFFF = jpg_to_url(c过滤非详情链接);
            // If the filtered description gave fewer than 15 characters of image links and the
            // page has the descV8 container, the images are taken from that block of the page
            // instead.
            if (C获取详情图片FFFF.Length < 15 && shtml.IndexOf("descV8-container") > 0)
            {
                c过滤非详情链接 = F.q(shtml, "descV8-container", "");
                c过滤非详情链接 = F.q(c过滤非详情链接, "", "Comments--condition");
                c过滤非详情链接 = F.q(c过滤非详情链接, "", "<script");
                C获取详情图片FFFF = jpg_to_url(c过滤非详情链接);
            }

            string C获取其他相关图片MMMM = jpg_to_url(getmaybeAAA);

            string filename_Maybe_AD = Save_filename(C获取其他相关图片MMMM, "Maybe_AD广告或其他类似产品");
            C_html_needwrite = C_html_needwrite + "{t}" + C获取详情图片FFFF;
            string filename_C = Save_filename(C获取详情图片FFFF, "C" + usr.half_filename("描述"));
            C_html_needwrite = C_html_needwrite + "{t}" + filename_C;

            // When an image set is turned off in settings, its URLs and its file names are
            // cleared together.
            if (!usr.pic_bool("A"))
            {
                jpg直接拿到宝贝链接 = "";
                filename直接拿到的文件名 = "";
            }
            if (!usr.pic_bool("B"))
            {
                B定义文件名 = "";
                filename_B = "";
            }
            if (!usr.pic_bool("C"))
            {
                C获取详情图片FFFF = "";
                filename_C = "";
            }

            // Both lists join the same five sections in the same order, so line n of the names
            // belongs to line n of the URLs while each section pair has equal counts.
            string 存放到里面的地址 = jpg直接拿到宝贝链接 + System.Environment.NewLine + shipin_url + System.Environment.NewLine + B定义文件名 + System.Environment.NewLine + C获取详情图片FFFF + System.Environment.NewLine + C获取其他相关图片MMMM;
            string 写道本地文件的地址 = filename直接拿到的文件名 + System.Environment.NewLine + filename_shipin + System.Environment.NewLine + filename_B + System.Environment.NewLine + filename_C + System.Environment.NewLine + filename_Maybe_AD;
            存放到里面的地址 = Fuc.qu_tou_wei(存放到里面的地址, System.Environment.NewLine);
            写道本地文件的地址 = Fuc.qu_tou_wei(写道本地文件的地址, System.Environment.NewLine);
            // '1111' is prefixed so that a link at the very start is found at index 4. With no
            // "http" at all, IndexOf gives -1 and the page is rejected.
            if (存放到里面的地址.Length < 30 || ("1111" + 存放到里面的地址).IndexOf("http") < 3)
            {
                return false;
            }


            #region === 写入文件夹=======
            try
            {
                // The caption file is written in GBK only for layout 0, when the captions exceed
                // 10 characters and FUC_yanshi_ing() reports false.
                if (C_Innertext_jpgandtext.Length > 10 & Fuc.FUC_yanshi_ing() == false & Lei == 0)
                {//延时采集就不该了
                    System.IO.File.WriteAllText(pub.path_df + "A产品图片说明.txt", C_Innertext_jpgandtext, System.Text.Encoding.GetEncoding("gbk"));


                }

                // These arrays are assigned before the description files are written. A later
                // write failure therefore leaves them set while the method returns false.
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(存放到里面的地址, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(写道本地文件的地址, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    bpower = false;
                }
                else
                {
                    bpower = true;
                }
                // Description files need a user name that is non-null, non-empty and not
                // "tldtest", both A and C images enabled, a type other than "nr_check", and
                // FUC_yanshi_ing() returning false.
                bool aaaa= usr.username != null & usr.username != "" & usr.username != "tldtest";
                if (usr.pic_bool("C") & usr.pic_bool("A") & sstype !="nr_check"& aaaa & Fuc.FUC_yanshi_ing() == false)
                {
                    // miaoshu.html points images at the local files under pub.path_df.
                    // miaoshu_外链.html gets an empty path, so tihuan leaves its links unchanged.
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html_needwrite, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu_外链.html", tihuan(getmiaoshuhtmlAAA, ""), System.Text.Encoding.GetEncoding("utf-8"));
               }
            }
            catch { bpower = false; }
            #endregion ======================
            if (("(1" + 存放到里面的地址).IndexOf("http") < 1)
            {
                return false;
            }
            return bpower;


        }


        public string tihuan(string C_html_needwrite,string path) {

            string[] be = System.Text.RegularExpressions.Regex.Split(C_html_needwrite + "{t}{t}", "{t}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string C_miaoshu234 = be[0];
            string xinurl = be[1];
            string xinqqq = be[2];
            string[] url = System.Text.RegularExpressions.Regex.Split(xinurl + System.Environment.NewLine, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] file = System.Text.RegularExpressions.Regex.Split(xinqqq + System.Environment.NewLine, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int r = 0; r <= url.Length; r++)
            {
                if (path == "" || r >= file.Length)
                {
                    break;
                }
                if ((url[r] ?? "").Length > 0)
                {
                    if ((file[r] ?? "").Length > 0)
                    {
                        // Replace changes every copy of the link in the HTML, so repeated images
                        // all point to the same local file.
                        C_miaoshu234 = (C_miaoshu234 ?? "").Replace(url[r], "FILE:///" + path + file[r]);
                    }
                }
            }
            C_miaoshu234 = (C_miaoshu234 ?? "").Replace("var desc='", "");
            C_miaoshu234 = (C_miaoshu234 + "{e}").Replace("';  <br>{e}", "");
            C_miaoshu234 = (C_miaoshu234 + "{e}").Replace("<br>{e}", "");
            C_miaoshu234 = (C_miaoshu234 + "{e}").Replace("  <br>{e}", "");
            C_miaoshu234 = (C_miaoshu234 + "{e}").Replace("'{e}", "");
            C_miaoshu234 = (C_miaoshu234 + "{e}").Replace("{e}", "");
            // Runs only when path has 5 or more characters. https becomes http, and then up to 30
            // each of href, src and bare quoted http URLs left after the replacement are deleted.
            // Each loop stops early when its pattern is absent or sits at index 0 or 1.
            if ((path + "2").Length > 5)
            {//保存到本机直接显示效果
                C_miaoshu234 = C_miaoshu234.Replace("https://", "http://");
                
                for (int r = 0; r < 30; r++)
                {
                    if (C_miaoshu234.IndexOf("href=\"http://") <= 1)
                    {
                        break;
                    }
                    string miaoshu6 = tiqu(C_miaoshu234, "href=\"http://", "\"");
                    C_miaoshu234 = C_miaoshu234.Replace("href=\"http://" + miaoshu6 + "\"", "");
                }
                for (int r = 0; r < 30; r++)
                {
                    if (C_miaoshu234.IndexOf("src=\"http://") <= 1)
                    {
                        break;
                    }
                    string miaoshu6 = tiqu(C_miaoshu234, "src=\"http://", "\"");
                    C_miaoshu234 = C_miaoshu234.Replace("src=\"http://" + miaoshu6 + "\"", "");
                }
                for (int r = 0; r < 30; r++)
                {
                    if (C_miaoshu234.IndexOf("\"http://") <= 1)
                    {
                        break;
                    }
                    string miaoshu6 = tiqu(C_miaoshu234, "\"http://", "\"");
                    C_miaoshu234 = C_miaoshu234.Replace("\"http://" + miaoshu6 + "\"", "");
                }
            }
            return C_miaoshu234;
        }
        /// <summary>
        /// Delegates the cut to A0Fc.tiqu.
        /// </summary>
        public string fctiqu(string shtml, string bfji, string btji)
        {
            A0Fc zfz = new A0Fc();
            return zfz.tiqu(shtml, bfji, btji);
        }
        /// <summary>
        /// Cuts text between markers. bfji and btji may each hold several markers joined by
        /// "{tld}". Start markers apply in order: each one found removes everything up to and
        /// including its first occurrence, and a missing one is skipped. End markers then apply in
        /// order, each cutting the text before its first occurrence when that is past index 0.
        /// Returns "" for null or empty input. Example: tiqu('a=1;b=2;', 'b=', ';') gives '2'.
        /// </summary>
        public string tiqu(string shtml, string bfji, string btji)
        {
            if (shtml == null || shtml == "")
            {
                return "";
            }
            // Regex.Split treats "{tld}" as literal text here, since the braces do not form a
            // quantifier.
            string[] bjicc = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int r = 0; r < bjicc.Length; r++)
            {
                if (bjicc[r] == null)
                {
                    bjicc[r] = "";
                }
                if (bjicc[r] != "")
                {
                    int flen = bjicc[r].Length;
                    int tt = shtml.IndexOf(bjicc[r]);
                    if (tt < 0)
                    {
                        tt = 0;
                    }
                    else if (tt == 0)
                    {
                        tt = tt + flen;
                    }
                    else
                    {
                        tt = tt + flen;
                    }
                    int slen = shtml.Length;
                    // When the marker ends the text, nothing is cut, so the text stays whole,
                    // marker included.
                    if (slen - tt > 0)
                    {
                        shtml = shtml.Substring(tt, slen - tt);
                    }
                }
            }

            string[] btjicc = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int r = 0; r < btjicc.Length; r++)
            {
                if (btjicc[r] != "")
                {
                    int tt = 0;
                    int hhh = shtml.IndexOf(btjicc[r]);
                    // An end marker that is absent or at index 0 cuts nothing.
                    if (hhh - tt > 0)
                    {
                        shtml = shtml.Substring(tt, hhh - tt);
                    }

                }
            }
            return shtml;
        }

        /// <summary>
        /// Returns the gallery area of the older page layout, with uploaded-image paths rewritten
        /// to the imgextra path. The area starts past each of the booth class, the thumbnail list
        /// id and imgVedioUrl that is present, and ends at the social block or
        /// '&lt;/ul&gt;&lt;/script&gt;'.
        /// </summary>
        public string B_zhanshi_shipin(string shtml, string url)
        {
            string geta = "";

            geta = tiqu(shtml, "class=\"tb-booth\"{tld}id=\"J_UlThumb\"{tld}imgVedioUrl", "J_Social{tld}</ul></script>");
            if (geta.Length > 0)
            {
                geta = geta.Replace("img.alicdn.com/bao/uploaded", "img.alicdn.com/imgextra");
            }
            return geta;

        }
        /// <summary>
        /// Returns the main image gallery area whose links become the B images: the text after the
        /// PicGallery main-picture class and before the item title, header or Promotion marker.
        /// </summary>
        public string B_zhanshi(string shtml, string url)
        {
            //sku --- 变化部分、影响的商品图片数量是指：颜色　尺码　容量　等可以变化的分类，
            //每个分类可以有几个小分类　　那么小分类的数量就是商品的数量　　如果小分类是只有一个细分类却有五幅图片　那么这五副图片都属于商品图片　同理说明书也属于图片　所以是DESC的图片

            string geta = "";
            if (shtml.IndexOf("class=\"tb-booth\"") > 0 || shtml.IndexOf("id=\"J_UlThumb\"") > 0)
            {
                geta = tiqu(shtml, "class=\"tb-booth\"{tld}id=\"J_UlThumb\"", "J_Social{tld}</ul>");
                if (geta.Length > 0)
                {
                    geta = geta.Replace("img.alicdn.com/bao/uploaded", "img.alicdn.com/imgextra");
                }
                geta = tiqu(shtml, "PicGallery--mainPi{tld}PicGallery--mainPic--1eAqO", "ItemHeader--mainTitle{tld}temHeader--root{tld}\"Promotion");//黑色天猫
            }
            else
            {
                geta = tiqu(shtml, "PicGallery--mainPi{tld}PicGallery--mainPic--1eAqO", "ItemHeader--mainTitle{tld}temHeader--root{tld}\"Promotion");//黑色天猫
            }

            return geta;
        }


        /// <summary>
        /// Returns the older layout's sale-property area. It starts past each of the count span,
        /// sale-prop list and colour label that is present, and ends at the service block, buy link
        /// or stock marker.
        /// </summary>
        public string A_zhutu(string shtml, string url)
        {
            //sku --- 变化部分、影响的商品图片数量是指：颜色　尺码　容量　等可以变化的分类，
            //每个分类可以有几个小分类　　那么小分类的数量就是商品的数量　　如果小分类是只有一个细分类却有五幅图片　那么这五副图片都属于商品图片　同理说明书也属于图片　所以是DESC的图片


            if (shtml.IndexOf("jpg")<0)
            {

                shtml.IndexOf("cdn.com/bao/uploaded");
            }


            return tiqu(shtml, "<span class=\"tm-count\">{tld}tb-prop tm-sale-prop tm-clear tm-img-pro{tld}<dt class=\"tb-metatit\">颜色分类</dt>", "<div class=\"tm-ser tm-clear\">{tld}id=''\"J_LinkBuy\"{tld}J_EmStock");

        }

        /// <summary>
        /// Downloads urltiqu and returns the part between tiqubefore and tiquend. The URL is used
        /// only when it starts with "http" and is 16 to 199 characters long. ttype "gbk" selects
        /// the default reader and anything else UTF-8, and a failed download counts as empty.
        /// "&lt;br&gt;" is appended before the cut, so a skipped or failed fetch with empty markers
        /// returns "&lt;br&gt;", which fails the '.jpg' tests in miaoshu_html.
        /// </summary>
        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend,string ttype)
        {
            string getHtml = "";

            if (urltiqu.Length < 10 | urltiqu.Length > 500)
            {
                urltiqu = "";
            }
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http")
            {
            urltiqu = "";
            }
            if (urltiqu.Length < 200 && urltiqu.Length > 15)
            {
                try
                {
                if (ttype == "gbk")
                {
                        getHtml = pub.GetHttpWebRequest(urltiqu);
                    }
                else
                {
                        getHtml = pub.HttpWebRequestutf8(urltiqu);
                     }
                }
                catch { getHtml = ""; }
            }
            return tiqu(getHtml + "<br>", tiqubefore, tiquend);

        }
        /// <summary>
        /// Finds the product description HTML. Text saved earlier after a "{miaoshu_html}"
        /// separator is reused when it has at least 30 characters. Otherwise each description URL
        /// the page offers is fetched in turn until the result contains ".jpg" past its first
        /// character. If nothing fetched qualifies, the description block embedded in the page is
        /// cut out instead.
        /// </summary>
        public string miaoshu_html(string newtext, string uurrll)
        {
            string nice1 = "";
            string Pttfillter = "";
            string http3 = "";
            string http4 = "";
            string http5 = "";
            string http6 = "";
            bool sstype = true;

            if (newtext.IndexOf("{miaoshu_html}") > 0)
            {
                nice1 = System.Text.RegularExpressions.Regex.Split(newtext, "{miaoshu_html}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[1];
                
                sstype = false;
                if (nice1.Length < 30)
                {
                    sstype = true;
                }
            }

            A0daohang cf = new A0daohang();
            if (sstype == true)
            {
                http3 = tiqu(newtext??"", "moduleName\":\"商品细节\"", ",\"valLoginIndicator\":{tld},\"apiBeans\":");
                string tiqu1 = tiqur("A1tm", "Cmiao", "T");
                string tiqu2 = tiqur("A1tm", "Cmiao", "T");
                if (http3.IndexOf("fetchDcUrleeeeeeeeeeeeeeeeee") > 0)
                {


                    http3 = tiqu(http3??"", ",\"fetchDcUrl\":\"", ",\"apiAddCart\":\"{tld},\"apiBidCount\":\"{tld},\"apiBidCount\":\"{tld}},\"{tld}}{tld}}{tld}'{tld}'{tld}\"");
                    nice1 = ercitiqu(http3, ",\"tairInfo\":\"", "\"footer\":\"", "utf");
                }
                if (nice1.IndexOf(".jpg") < 1)
                {


                    http3 = tiqu(http3 ?? "", tiqu1, tiqu2);
                    http3 = tiqu(http3??"", ",\"httpsDescUrl\":\"", ",\"apiAddCart\":\"{tld},\"apiBidCount\":\"{tld},\"apiBidCount\":\"{tld}},\"{tld}}{tld}}{tld}'{tld}'{tld}\"");
                    nice1 = ercitiqu(http3, "", "", "gbk");
                }
                if (nice1.IndexOf(".jpg") < 1)
                {


                    http4 = tiqu(http3 ?? "", tiqu1, tiqu2);
                    http4 = tiqu(http4??"", ",\"httpsDescUrl\":\"", ",\"apiAddCart\":\"{tld},\"apiBidCount\":\"{tld},\"apiBidCount\":\"{tld}},\"{tld}}{tld}}{tld}'{tld}'{tld}\"");
                    nice1 = ercitiqu(http4, "", "", "gbk");
                }
                if (nice1.IndexOf(".jpg") < 1)
                {


                    http5 = tiqu(newtext ?? "", tiqu1, tiqu2);
                    http5 = tiqu(http5??"", ",\"httpsDescUrl\":\"", ",\"apiAddCart\":\"{tld},\"apiBidCount\":\"{tld},\"apiBidCount\":\"{tld}},\"{tld}}{tld}}{tld}'{tld}'{tld}\"");
                    nice1 = ercitiqu(http5, "", "", "gbk");
                }
              

                if (nice1.IndexOf(".jpg") < 1)
                {
                    http6 = tiqu(newtext ?? "", tiqu1, tiqu2);
                    http6 = tiqu(http6??"", "\"descUrl\":\"", ",\"apiAddCart\":\"{tld},\"apiBidCount\":\"{tld},\"apiBidCount\":\"{tld}},\"{tld}}{tld}}{tld}'{tld}'{tld}\"");
                    nice1 = ercitiqu(http6, "", "", "gbk");
                }
                if (nice1.IndexOf(".jpg") < 1)
                {
                    string zshttp6 = tiqu(newtext, "\"descUrl\":\"{tld}", "\":{tld}'{tld}\"");
                    zshttp6 = ("{s}{s}" + zshttp6).Replace("{s}{s}//", "https://");
                    zshttp6 = zshttp6.Replace("{s}{s}", "");
                    nice1 = ercitiqu(zshttp6, "", "", "gbk");
                }

                // Only a result over 80 characters that contains '.jpg' is passed to write_now,
                // joined to the page by the same separator checked at the top.
                if (nice1.Length > 80 & nice1.IndexOf(".jpg") > 0)
                {
                    try
                    {
                        cf.write_now(newtext + "{miaoshu_html}" + nice1, uurrll);
                    }
                    catch { }
                }

            }





            // Page fallback for both paths: first the older 'description' block, cut before the
            // review and seller markers, then the richtext containers.
            if (!(nice1.Length > 80 & nice1.IndexOf(".jpg") > 0))
            {

                if (newtext.IndexOf("<div id=\"description\"") > 0 || newtext.IndexOf("<h4 class=\"hd\">商品详情</h4>") > 0)
                {
                    nice1 = F.q(newtext, "<div id=\"description\"{tld}<h4 class=\"hd\">商品详情</h4>", "");
                    nice1 = F.q(nice1, "", "<!-- 专业评测 -->");
                    nice1 = F.q(nice1, "", "id=\"J_SellerInfo\"");
                }
                bool bbbbbbb = newtext.IndexOf("descV8-containe") > 0;
                bbbbbbb = bbbbbbb || newtext.IndexOf("descV8-richtext") > 0;
                bbbbbbb = bbbbbbb || newtext.IndexOf("desc_richtext") > 0;
                // & binds tighter than ||, so this runs when there is no ".jpg", or when the text
                // is under 80 characters and a richtext container exists.
                if (nice1.IndexOf(".jpg") < 1 || nice1.Length < 80 & bbbbbbb)
                {
                    nice1 = F.q(newtext, "descV8-richtext", "");
                    nice1 = F.q(nice1, "\"desc_richtext_pc\">{tld}desc_richtext", "");
                    nice1 = F.q(nice1, "\"MiniPrice--originPrice--1-Mg3Um MiniPrice--oneline--2ovzmBN\">", "");
                    nice1 = F.q(nice1, "MiniPrice--oneline--2ovzmBN", "<script");
                    nice1 = F.q(nice1, "", "<div class=\"descV8-singleImage\">");
                    nice1 = F.q(nice1, "", "singleImage");
                    nice1 = F.q(nice1, "", "Comments--empty");
                    nice1 = F.q(nice1, "", "fromid=");
                }
            }


            return nice1;
        }
        /// <summary>
        /// Removes up to 30 '&lt;area ...&gt;' tags. Each pass takes the text after the first
        /// '&lt;area' up to the first of the end markers found past its start, rebuilds the tag
        /// with '&gt;' and deletes every identical copy. Example: '&lt;area shape="rect"
        /// href="x"&gt;' is rebuilt exactly and removed. The loop stops when '&lt;area' is absent
        /// or at index 0.
        /// </summary>
        public string qu_area(string newtext, string url)
        {

            for (int r = 0; r < 30; r++)
            {
                if (newtext.IndexOf("<area") <= 0)
                {
                    break;
                }
                string area面弄 = "<area" + tiqu(newtext, "<area", "</div>{tld}<td></a>{tld}></td>{tld}<{tld}<{tld}<{tld}>{tld}>{tld}>") + ">";
                newtext = newtext.Replace(area面弄, "");

            }




            return newtext;
        }
        /// <summary>
        /// Removes from the description every anchor over 23 characters whose markup contains
        /// "detail" or "item" and an absolute http href. Anchors that refer to this page's id, and
        /// '#' links, are kept. Image-map areas are renamed '&lt;biaoji' for the duration, so
        /// qu_area finds none and they survive. Nothing is removed when the item id is empty or 80
        /// characters or longer.
        /// </summary>
        public string cheackneirong(string newtext, string url)
        {
            newtext = newtext.Replace("</area>", "</biaoji>");
            newtext = newtext.Replace("<area", "<biaoji");

            string tiqu1 = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string getid = get_itemid(url);

            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            newtext = qu_area(newtext, url);
            System.Text.RegularExpressions.MatchCollection urlmatch = System.Text.RegularExpressions.Regex.Matches(newtext, tiqu1, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int r = 0; r < urlmatch.Count; r++)
            {
                if (getid != "" && urlmatch[r].Value.Length - 3 > 20 && getid.Length < 80)
                {
                    tiqu1 = urlmatch[r].Value;
                    // An anchor is kept when it names this item as '&id=', '?id=' or '<id>.html',
                    // or is a '#' link.
                    if ((tiqu1.IndexOf("detail") > 0 || tiqu1.IndexOf("item") > 0) && tiqu1.IndexOf("href=\"http") > 0)
                    {
                        {
                            if (!(tiqu1.IndexOf("&id=" + getid) > 0 || tiqu1.IndexOf("?id=" + getid) > 0 || tiqu1.IndexOf("href=\"#") > 0 || tiqu1.IndexOf(getid + ".html") > 0))
                            {
                                newtext = newtext.Replace(urlmatch[r].Value, "");
                            }
                        }
                    }
                }
            }
            newtext = newtext.Replace("</biaoji>", "</area>");
            newtext = newtext.Replace("<biaoji", "<area");
            return newtext;
        }



        /// <summary>
        /// Collects the anchors that cheackneirong removes, joined with '   &lt;br&gt;' in page
        /// order. Area tags are not protected here, so qu_area strips them first.
        /// </summary>
        public string Maybe_AD_cheackneirong(string newtext, string url)
        {
         
            string tiqu1 = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
            string getid = get_itemid(url);
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            newtext = qu_area(newtext, url);
            string returndd = "";
            System.Text.RegularExpressions.MatchCollection urlmatch = System.Text.RegularExpressions.Regex.Matches(newtext, tiqu1, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int r = 0; r < urlmatch.Count; r++)
            {
                if (getid != "" && urlmatch[r].Value.Length - 3 > 20 && getid.Length < 80)
                {
                    tiqu1 = urlmatch[r].Value;
                    if ((tiqu1.IndexOf("detail") > 0 || tiqu1.IndexOf("item") > 0) && tiqu1.IndexOf("href=\"http") > 0)
                    {
                        {
                            if (!(tiqu1.IndexOf("&id=" + getid) > 0 || tiqu1.IndexOf("?id=" + getid) > 0 || tiqu1.IndexOf("href=\"#") > 0 || tiqu1.IndexOf(getid + ".html") > 0))
                            {
                                returndd = returndd + "   <br>" + urlmatch[r].Value;
                            }
                        }
                    }
                }
            }

            return returndd;
        }
        /// <summary>
        /// True when input contains an http or https URL anywhere, since the pattern is not
        /// anchored.
        /// </summary>
        public bool Validatedata(string input)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(/[\w-./?%&=]*)?");
        }
        /// <summary>
        /// Returns the item id from the URL's "?id=" or "&amp;id=" parameter, up to the next
        /// '&amp;'. Example: '...item.htm?id=123&amp;spm=x' gives '123'. A mobile detail URL gives
        /// "". With no id parameter the result is "&amp;", because the appended '&amp;' sits at
        /// index 0 and neither cut removes it.
        /// </summary>
        public string get_itemid(string url)
        {
            string geting = null;
            geting = geting ?? "";
            if (url.IndexOf("mdetail.tmall.com") > 0)
            {
                return "";
            }
            if (url.IndexOf("detail.tmall.com") > 0 && url.IndexOf(".html") > 0)
            {
                // Regex.Replace treats '.htm' as a pattern whose '.' matches any character. For
                // '.../offer/123.html' the text then holds '&id=123&&&&', which the search below
                // reads as '123'.
                url = System.Text.RegularExpressions.Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
            }

            int gettt = 0;
            gettt = url.IndexOf("?id=");
            if (gettt <= 0)
            {
                gettt = url.IndexOf("&id=");
            }
            if (gettt > 0)
            {
                geting = url.Substring(gettt + 4, url.Length - gettt - 4);
            }
            geting = geting + "&";
            int nexttt = geting.IndexOf("&");
            if (nexttt > 1)
            {
                geting = geting.Substring(0, nexttt);
            }
            geting = tiqu(geting, "", "&");
            return geting;
        }
       
        /// <summary>
        /// Builds and creates the folder path_df\&lt;label&gt;_&lt;item id&gt;\, collapsing doubled
        /// backslashes twice. A failure to create the folder is ignored, and the path is still
        /// returned.
        /// </summary>
        public string base_mulu(string path_df,string url)
        {
            string filename = null;
            string getitem = get_itemid(url);
            string fiepath_base = null;
            filename = get_baselink(url);
            fiepath_base = path_df + "\\" + filename + "_" + getitem + "\\";
            fiepath_base = fiepath_base.Replace("\\\\", "\\");
            fiepath_base = fiepath_base.Replace("\\\\", "\\");
            try
            {loadfile.creat_path(fiepath_base);}
            catch { }
            return fiepath_base;

        }
        public string get_baselink(string url)
        {

            string gettingg = null;
            if (url.IndexOf("mdetail.tmall.com") > 0)
            {
                return "";
            }
            int cfinin = 0;

            if (url.IndexOf("http://detail.1688.com/offer/") >= 0)
            {
                gettingg = "1688";
            }
            else if (url.IndexOf("detail.tmall.hk") >= 0)
            {
                gettingg = "Tmall_HK";
            }
            else if (url.IndexOf("detail.tmall.com") >= 0)
            {
                gettingg = "Tmall";
            }
            else
            {

                gettingg = url;
                // A separator at index 0 does not count, so the next kind is tried.
                cfinin = gettingg.IndexOf("?");
                if (cfinin < 1)
                {
                    cfinin = gettingg.IndexOf("#");
                }
                if (cfinin < 1)
                {
                    cfinin = gettingg.IndexOf("&");
                }
                if (cfinin > 0)
                {
                    gettingg = gettingg.Substring(0, cfinin);
                }

                if ((gettingg + "11111111111").Substring(0, 7) == "http://")
                {
                    gettingg = gettingg.Substring(7, gettingg.Length - 7);
                }

            }
            gettingg = gettingg.Replace(":", "_");
            if (gettingg == "")
            {
                gettingg = "test";
            }
            gettingg = gettingg.Replace("?", "§");
            gettingg = gettingg.Replace("*", "♥");
            gettingg = gettingg.Replace("#", "");
            gettingg = gettingg.Replace("/", "_");
            gettingg = gettingg.Replace(".", "_");
            gettingg = gettingg.Replace("/", "_");
            gettingg = gettingg.Replace("=", "den");
            gettingg = gettingg.Replace("&", "lian");
            gettingg = gettingg.Replace("\\", "_");
            gettingg = gettingg.Replace("\"", "_");
            gettingg = gettingg.Replace("<", "_");
            gettingg = gettingg.Replace(">", "_");
            gettingg = gettingg.Replace("|", "_");
            if (gettingg.Length > 50)
                gettingg = gettingg.Substring(gettingg.Length - 50, 50);
            return gettingg;

        }
        /// <summary>
        /// Reduces each line of a URL list to a bare file name: the first '/' segment with a '?'
        /// past its start, else the last segment, cut before the first '?', '(' or ')'. Example:
        /// '.../a.jpg?x=1' gives 'a.jpg', and '.../a(1).jpg' gives 'a'. A segment that is only one
        /// of those characters becomes '_.jpg'. Each name is followed by a line break, and blank
        /// lines are skipped.
        /// </summary>
        public string jpgtofilename(string newtext)
        {

            string C_jpgtotext = "";
            string existss = "";
            string[] matched_values = System.Text.RegularExpressions.Regex.Split(newtext, System.Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string everyvalue in matched_values)
            {
                C_jpgtotext = everyvalue;
                if (C_jpgtotext != "")
                {
                    //现在还不是标准的创建文件夹的html,只是保持文件名字符的标准
                    string[] bbbb = System.Text.RegularExpressions.Regex.Split(C_jpgtotext, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int z = 0; z < bbbb.Length; z++)
                    {
                        if (bbbb[z].IndexOf("?") > 0 || bbbb[z].IndexOf("?") > 0 || z == bbbb.Length - 1)
                        {
                            C_jpgtotext = bbbb[z];
                            break;
                        }
                    }

                    C_jpgtotext = C_jpgtotext.Replace("/", "?");
                    C_jpgtotext = C_jpgtotext.Replace("(", "?");
                    C_jpgtotext = C_jpgtotext.Replace(")", "?");
                    if (C_jpgtotext == "?")
                    {
                        C_jpgtotext = "_.jpg";
                    }
                    if (C_jpgtotext.IndexOf("?") > 0)
                    {
                        C_jpgtotext = C_jpgtotext.Substring(0, C_jpgtotext.IndexOf("?"));
                    }
                }
                if (C_jpgtotext != "")
                {
                    existss = existss + C_jpgtotext + System.Environment.NewLine;
                }

            }
            return existss;

        }
        /// <summary>
        /// Returns one field of the colour SKU record: "data_value" gives field 1, "data_text" 2,
        /// "link" 3, "savepath" 4, and any other name field 0, the data-property value. The colour
        /// area starts after the '颜色分类&lt;/dt&gt;' label, which sets Lei 0, or else the
        /// '颜色分类：&lt;/span&gt;' label, which sets Lei 1. Every call therefore resets Lei before
        /// leibie_qiqucolor parses with it. Four extra separators make sure the index exists when
        /// no record matches.
        /// </summary>
        public string csv_laiyuan(string cshtml, string laiyuan)
        {
            A0Fc zxzx = new A0Fc();
            string 关键 = "";
            if (cshtml.IndexOf(">颜色分类</dt>") > 0)
            {
                关键 = zxzx.tiqu(cshtml, ">颜色分类</dt>", "");
                Lei = 0;
            }
            else
            {
                关键 = zxzx.tiqu(cshtml, ">颜色分类：</span>", "");
                Lei = 1;
            }

            int getx = 0;
            if (laiyuan == "data_value")
            {
                getx = 1;
            }
            else if (laiyuan == "data_text")
            {
                getx = 2;
            }
            else if (laiyuan == "link")
            {
                getx = 3;
            }
            else if (laiyuan == "savepath")
            {
                getx = 4;
            }
            return System.Text.RegularExpressions.Regex.Split(leibie_qiqucolor(关键,"颜色分类") + "{tld}{tld}{tld}{tld}", "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[getx];

        }

        public string jpg_to_url_fromcsv(string shtml)
        {
            return jpg_to_url(csv_laiyuan(shtml, "link"));

        }
        /// <summary>
        /// Builds caption lines of the form 'name______  text', pairing each colour option text
        /// with a file name. The loop covers the longer of the two lists, and missing texts are
        /// empty. Names 'A' + prefix + a four-digit counter + '.jpg' are used only when the
        /// savepath list has more than 8 entries; otherwise every line says '无图片'. The counter
        /// advances only when a name is generated.
        /// </summary>
        public string jpg_and_text_fromcsv(string shtml)
        {

            string daohang = "";
            string[] savepath = System.Text.RegularExpressions.Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "savepath"), ";"), ";", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] be = System.Text.RegularExpressions.Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml, "data_text"), ";"), ";", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int fnnn = 1;
            for (int r = 0; r < savepath.Length || r < be.Length; r++)
            {

                int frr = be.Length;
                string fuck = "";
                int fss = savepath.Length;
                if (r >= frr)
                {
                    fuck = "";
                }
                else
                {
                    fuck = be[r];
                }
                if (frr >= 1 || fss >= 2)
                {
                    if (frr <= 1000 || fss <= 1000)
                    {//有些图片可能没有颜色与说明
                        string tu = ("0000" + fnnn.ToString());
                        tu = tu.Substring(tu.Length - 4, 4);
                        string cjwwc = "";
                        if (fss > 8)
                        {
                            cjwwc = "A" + usr.half_filename("产品") + tu + ".jpg";
                            fnnn = fnnn + 1;
                        }
                        else
                        {
                            cjwwc = "无图片";
                        }
                        daohang = daohang + cjwwc + "______  " + fuck + System.Environment.NewLine;
                    }
                }

            }
            return daohang;
        }

        /// <summary>
        /// Turns the colour record's ';'-list of file names into a line-break list, collapsing
        /// doubled breaks and trimming up to two at each end.
        /// </summary>
        public string filename_fromcsv(string shtml)
        {

            string postfilename = csv_laiyuan(shtml, "savepath");


            postfilename = postfilename.Replace(";", System.Environment.NewLine);

            if (postfilename != null)
            {
                postfilename = postfilename.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (postfilename != null)
                {
                    postfilename = postfilename.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    postfilename = postfilename.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);

                    postfilename = (postfilename + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    postfilename = (postfilename + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    postfilename = (postfilename + "{end}").Replace("{end}", "");

                    postfilename = ("{str}" + postfilename).Replace("{str}" + System.Environment.NewLine, "{str}");
                    postfilename = ("{str}" + postfilename).Replace("{str}" + System.Environment.NewLine, "{str}");
                    postfilename = postfilename.Replace("{str}", "");
                }
            }
            return postfilename;
        }
        /// <summary>
        /// Extracts image URLs from text, one per line, with duplicates removed by file name. Text
        /// under 20 characters gives "". Each match runs from "http" to the first quote,
        /// apostrophe, '^' or whitespace. So ')' is first turned into '")' and ';' into a quote
        /// plus a line break, to end URLs inside url(...) and ';'-lists. Only matches that name an
        /// image extension are kept.
        /// </summary>
        public string jpg_to_url(string newtext)
        {
            if (newtext.Length < 20)
            {
                return "";
            }
            string existss = "";
            newtext = newtext.Replace(")", "\")");
            if (("1" + newtext).IndexOf("http") > 0)
            {
                string tiqu2 = "http(.*?)['\"^\\s]";
                newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
                System.Text.RegularExpressions.MatchCollection urlmatch = System.Text.RegularExpressions.Regex.Matches(newtext, tiqu2, RegexOptions.IgnoreCase);
                for (int q = 0; q < urlmatch.Count; q++)
                {
                    string qzdd = urlmatch[q].Value.ToLower();
                    if (qzdd.IndexOf(".jpg") > 0 | qzdd.IndexOf(".gif") > 0 | qzdd.IndexOf(".tif") > 0 | qzdd.IndexOf(".png") > 0 | qzdd.IndexOf(".bmp") > 0 | qzdd.IndexOf(".jpeg") > 0)
                    {
                        int plen = urlmatch[q].Value.Length;
                        // The match includes its terminating character, which is dropped here.
                        plen = plen - 1;

                        string cuodd = urlmatch[q].Value.Substring(0, plen);

                        {
                            if (plen > 5)
                            {                //http://文件名_00x00xx.jpg-----和其他区分------文件名_00x00xx.jpg
                                cuodd = cuodd.Replace(".jpg_400x400.", ".");
                                string jpgtest = @"[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                                cuodd = cuodd.Replace(".png_40x40q90.jpg", ".png");

                                // A dotted size suffix in the file name is removed when it
                                // contains "Q90", "x" or "jpg". Example: 'abc.jpg_60x60.jpg'
                                // becomes 'abc.jpg'.
                                System.Text.RegularExpressions.MatchCollection jpgg = System.Text.RegularExpressions.Regex.Matches(jpgtofilename(cuodd), jpgtest, RegexOptions.IgnoreCase);
                                
                                if (jpgg.Count > 0)
                                {
                                    jpgtest = jpgg[0].Value.ToString() + "jjjjjjj";
                                    if (jpgtest.IndexOf("Q90") >= 0 || jpgtest.IndexOf("x") >= 0 || jpgtest.IndexOf("jpg") >= 0)
                                    {
                                        cuodd = cuodd.Replace(jpgg[0].Value, ".");
                                    }
                                }
                                //去掉点_00x00.jpg_.webp中的点_00x00.jpg
                                int fg = jpgtofilename(cuodd).Length;

                                // A URL is kept when it is on an image-bank or imgextra path or
                                // its file name exceeds 25 characters. It must also have a file
                                // name not already listed, be under 500 characters, and not be on
                                // one of the excluded asset, app or summary paths.
                                if ((qzdd.IndexOf("aliimg.com/img/ibank") > 0 || qzdd.IndexOf("com/img/ibank") > 0 || fg > 25 || qzdd.IndexOf("aobaocdn.com/imgextra") > 0) && existss.IndexOf(jpgtofilename(cuodd)) < 1 && cuodd.IndexOf(".alicdn.com/tps") < 0 && cuodd.IndexOf("taobaocdn.com/app") < 0 && cuodd.Length < 500 && (cuodd.IndexOf("img.taobao.com") < 0 && cuodd.IndexOf(".summ.jpg") < 0 && qzdd.IndexOf("assets.alicdn.com/app") < 0))
                                {
                                    existss = existss + cuodd + System.Environment.NewLine;
                                }
                            }
                        }
                    }

                }
            }
            // The list is joined with line breaks, doubled breaks are collapsed, and up to two
            // breaks are trimmed at each end.
            if (existss != null)
            {
                existss = existss.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                if (existss != null)
                {
                    existss = existss.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    existss = existss.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);

                    existss = (existss + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    existss = (existss + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    existss = (existss + "{end}").Replace("{end}", "");

                    existss = ("{str}" + existss).Replace("{str}" + System.Environment.NewLine, "{str}");
                    existss = ("{str}" + existss).Replace("{str}" + System.Environment.NewLine, "{str}");
                    existss = existss.Replace("{str}", "");
                }
            }
            return existss;
        }
        /// <summary>
        /// Performs the same extraction as jpg_to_url for .swf, .mpg, .mp4 and .flv links, also
        /// ending a match at '&lt;'. Entries need more than 10 characters, and there is no
        /// duplicate check. Any entry with '&lt;' past index 0 empties the whole list.
        /// </summary>
        public string shipin_to_url(string newtext)
        {

            if (newtext.Length < 20)
            {
                return "";
            }
            string existss = "";
            newtext = newtext.Replace(")", "\")");
            if (("1" + newtext).IndexOf("http") > 0)
            {
                string tiqu2 = "http(.*?)['\"^\\s^<]";
                newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
                newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
                System.Text.RegularExpressions.MatchCollection urlmatch = System.Text.RegularExpressions.Regex.Matches(newtext, tiqu2, RegexOptions.IgnoreCase);
                for (int q = 0; q < urlmatch.Count; q++)
                {
                    string qzdd = urlmatch[q].Value.ToLower();
                    if (qzdd.IndexOf(".swf") > 0 | qzdd.IndexOf(".mpg") > 0 | qzdd.IndexOf(".mp4") > 0 | qzdd.IndexOf(".flv") > 0)
                    {
                        int plen = urlmatch[q].Value.Length;
                        plen = plen - 1;

                        string cuodd = urlmatch[q].Value.Substring(0, plen);

                        {
                            if (plen > 5)
                            {                //http://文件名_00x00xx.jpg-----和其他区分------文件名_00x00xx.jpg
                                cuodd = cuodd.Replace(".jpg_400x400.", ".");
                                string jpgtest = @"[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                                cuodd = cuodd.Replace(".png_40x40q90.jpg", ".png");

                                System.Text.RegularExpressions.MatchCollection jpgg = System.Text.RegularExpressions.Regex.Matches(jpgtofilename(cuodd), jpgtest, RegexOptions.IgnoreCase);

                                if (jpgg.Count > 0)
                                {
                                    jpgtest = jpgg[0].Value.ToString() + "jjjjjjj";
                                    if (jpgtest.IndexOf("Q90") >= 0 || jpgtest.IndexOf("x") >= 0 || jpgtest.IndexOf("jpg") >= 0)
                                    {
                                        cuodd = cuodd.Replace(jpgg[0].Value, ".");
                                    }
                                }
                                //去掉点_00x00.jpg_.webp中的点_00x00.jpg

                                if ((cuodd.Length > 10 && cuodd.IndexOf(".alicdn.com/tps") < 0 && cuodd.IndexOf("taobaocdn.com/app") < 0 && cuodd.Length < 500 && (cuodd.IndexOf("img.taobao.com") < 0 && cuodd.IndexOf(".summ.jpg") < 0 && qzdd.IndexOf("assets.alicdn.com/app") < 0)))
                                {
                                    existss = existss + cuodd + System.Environment.NewLine;
                                }
                                if (existss.IndexOf("<") > 0)
                                {
                                    existss = "";
                                }
                            }
                        }
                    }

                }
            }
            if (existss != null)
            {
                existss = existss.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                // '.swf' is renamed while every entry still ends with a line break, so all entries
                // ending in '.swf' become '.mp4' before the ends are trimmed.
                existss = existss.Replace(".swf" + System.Environment.NewLine, ".mp4" + System.Environment.NewLine);
                if (existss != null)
                {
                    existss = existss.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
                    existss = existss.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);

                    existss = (existss + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    existss = (existss + "{end}").Replace(System.Environment.NewLine + "{end}", "{end}");
                    existss = (existss + "{end}").Replace("{end}", "");

                    existss = ("{str}" + existss).Replace("{str}" + System.Environment.NewLine, "{str}");
                    existss = ("{str}" + existss).Replace("{str}" + System.Environment.NewLine, "{str}");
                    existss = existss.Replace("{str}", "");
                }
            }
            if (existss.IndexOf("<") > 0)
            {
                existss = "";
            }
            return existss;
        }


        #endregion
        #endregion
    }
}
