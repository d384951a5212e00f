/*
 * Parses text in which "{bigtu}" separates records and "{tld}" separates fields, cuts text between
 * marker strings, and builds semicolon-delimited entry lists such as "name:value;" or
 * "key:code:index:value|;". The class has no fields, so its methods share no state and can be
 * called in any order. mainhs3030 calls price3030 once per color and sub-color pair to look a
 * price up in a "{fzshow}"/"{d}"-delimited combo table. Many methods pad their input with extra
 * delimiters before splitting so that fixed indexes stay in range, and several stop at the first
 * short or empty item instead of skipping it.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
namespace allanor
{
    class A_csv
    {
        /// <summary>
        /// Collects the first field of each record, each followed by a comma, so
        /// "A{tld}x{bigtu}B{tld}y" gives "A,B,". Returns null when no record qualifies.
        /// </summary>
        public string leibie(string str)
        {
            string leibiestr = null;
            string[] dbstr = Regex.Split(str, @"{bigtu}", RegexOptions.IgnoreCase);
            for (int dbhs = 0; dbhs < dbstr.Length; dbhs++)
            {
                // Appending "1" makes the test true for records of two characters or fewer, so the
                // loop ends at the first such record, which includes the empty piece after a
                // trailing "{bigtu}".
                if ((dbstr[dbhs] + "1").Length <= 3) { break; }
                leibiestr = leibiestr + dbstr[dbhs].Substring(0, dbstr[dbhs].IndexOf("{tld}")) + ",";
            }
            return leibiestr;
        }
        /// <summary>
        /// Returns field 1 of the record at position i_break. It stays null when i_break is
        /// negative or past the last record.
        /// </summary>
        public string data_value(string str, int i_break)
        {
            string datavaluestr = null;
            string[] dbstr = Regex.Split(str, @"{bigtu}", RegexOptions.IgnoreCase);
            for (int dbhs = 0; dbhs < dbstr.Length; dbhs++)
            {
                string[] valustr = Regex.Split(dbstr[dbhs], @"{tld}", RegexOptions.IgnoreCase);
                if (i_break == dbhs)
                {
                    datavaluestr = valustr[1]; break;
                }               
            }
            return datavaluestr;
        }

        bool noyeskong(string kong)
        {
            if (kong == null || kong=="")
            { return true; }
            else { return false; }
        }

        public string data_value_text(string str, int i_break)
        {
            string datavaluestr = null;
            if(noyeskong(str)==true)
            {
                return "";
            }
            string[] dbstr = Regex.Split(str, @"{bigtu}", RegexOptions.IgnoreCase);
            for (int dbhs = 0; dbhs < dbstr.Length; dbhs++)
            {
                // The four appended "{tld}" markers guarantee at least five pieces, so index 2
                // exists even for a record with no fields; such a record yields "".
                string[] valustr = Regex.Split(dbstr[dbhs]+"{tld}{tld}{tld}{tld}", @"{tld}", RegexOptions.IgnoreCase);
                if (i_break == dbhs)
                {
                    datavaluestr = valustr[2]; break;
                }
            }
            return datavaluestr;
        }

        public string data_value_savename(string str)
        {
            string datavaluestr = null;
            string[] dbstr = Regex.Split(str, @"{bigtu}", RegexOptions.IgnoreCase);
            for (int dbhs = 0; dbhs < dbstr.Length; dbhs++)
            {
                // The "--" prefix lets IndexOf > 0 mean "found", and the marker must start within
                // the record's first eight characters. The "--------" padding covers records of
                // any length for the ten-character cut.
                if (("--" + dbstr[dbhs] + "--------").Substring(0, 10).IndexOf("颜色") > 0)
                {
                    // Padding adds three empty trailing pieces, so index 4 is reached only when
                    // the record itself holds at least one "{tld}".
                    datavaluestr = Regex.Split(dbstr[dbhs] + "{tld}{tld}{tld}", @"{tld}", RegexOptions.IgnoreCase)[4];
                    break;
                }
            }
            return datavaluestr;
        }

        public string data_value_tbiname(string str)
        {
            string datavaluestr = null;
            string[] dbstr = Regex.Split(str, @"{bigtu}", RegexOptions.IgnoreCase);
            for (int dbhs = 0; dbhs < dbstr.Length; dbhs++)
            {
                if (("--" + dbstr[dbhs] + "--------").Substring(0, 10).IndexOf("颜色") > 0)
                {
                    // Same record choice as data_value_savename, but this returns field 5.
                    datavaluestr = Regex.Split(dbstr[dbhs] + "{tld}{tld}{tld}", @"{tld}", RegexOptions.IgnoreCase)[5];
                    break;
                }
            }
            return datavaluestr;
        }

        /// <summary>
        /// Pairs the first ";"-item of data_value that is at least five characters long with the
        /// colortext item at the same position. The result is at most one "value:text;" pair, or
        /// null. For example, "red;black12" with "R;B" skips "red" and gives "black12:B;".
        /// </summary>
        public string color_text(string data_value,string colortext)
        {
            string color1592 = null;
            if(data_value!="" && data_value!=null ) { 
            string[] value1592 = Regex.Split(data_value, @";", RegexOptions.IgnoreCase);
                // The long run of semicolons keeps colortext1592[shh] in range when colortext has
                // fewer items than data_value.
                string[] colortext1592 = Regex.Split(colortext+ ";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;", @";", RegexOptions.IgnoreCase);
            for (int shh = 0; shh < value1592.Length; shh++)
            {
                if ((value1592[shh] + "1").Length > 5)
                {
                        color1592 = color1592 + value1592[shh]+":"+ colortext1592[shh]+ ";";
                    break;
                }
            }
            }
            return color1592;

        }

        /// <summary>
        /// Narrows shtml step by step: each begin marker in bfji drops everything up to and
        /// including it, then each end marker in btji drops everything from it onward. Each marker
        /// is applied to the text left by the one before. For example,
        /// "ab&lt;x&gt;TEXT&lt;/x&gt;cd" with "&lt;x&gt;" and "&lt;/x&gt;" gives "TEXT".
        /// </summary>
        public string tiqu(string shtml,string bfji,string btji)
        {
            string[] arrbf = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            for (int bf = 0; bf < arrbf.Length; bf++)
            {
                if (arrbf[bf] != "")
                {
                    int bflength = arrbf[bf].Length;
                    int bfindex = shtml.IndexOf(arrbf[bf]);
                    // An index below 1 covers both a marker at position 0 and a marker that is
                    // absent. In both cases only the marker's length is cut from the front.
                    if (bfindex < 1)
                    {
                        bfindex = 0;
                        bfindex = bfindex + bflength;

                    }
                    else
                    {
                        bfindex = bfindex + bflength;

                    }

                    //截取范围
                    int len = shtml.Length;

                    if (len - bfindex > 0)
                        shtml = shtml.Substring(bfindex, len - bfindex);


                }
            }
            string[] arrbt = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);

            for (int bt = 0; bt < arrbt.Length; bt++)
            {
                if (arrbt[bt] != "")
                {
                    int tcdw = 0;
                    int btindex = shtml.IndexOf(arrbt[bt]);

                    // A marker found at position 0 or not found leaves the text unchanged, so the
                    // text is never cut to an empty string here.
                    if (btindex - tcdw > 0)
                        shtml = shtml.Substring(0, btindex - tcdw);
                }
            }
            return shtml;
        }

        public string mainhs2121(string data_se, string data_fse)
        {
            // Two passes of ";;"→";" collapse runs of up to four semicolons. The "{e}" sentinel
            // then removes just one trailing ";". For example, "a;;b;" + "c;" becomes "a;b;c".
            return ((((data_se + data_fse).Replace(";;", ";").Replace(";;", ";") + "{e}")
                .Replace(";{e}", "")
                + "{e}").Replace("{e}", "")
                .Replace("{e}", ""));
        }

        //带入简介获取
        public string mainhs2020(string path)
        {
            string strResult = "";
            // The path is joined by plain concatenation, so it must already end with a directory
            // separator.
            string FilePath = path + "miaoshu.html";
            if (System.IO.File.Exists(FilePath))
            {
                strResult = System.IO.File.ReadAllText(FilePath, Encoding.GetEncoding("utf-8"));
            }
            #region
            // Doubling each double quote lets the text sit inside a quoted CSV field. A missing
            // file yields "".
            strResult = strResult.Replace("\"", "\"\"");
            #endregion
            return strResult;
        }
        /// <summary>
        /// First emits "tbi:1:n:|;" for file/label pairs, with n counting only the kept pairs. Then
        /// it emits "label:2:0:item|;" for each data item. For example, B_filename "a.jpg", B_tbi
        /// "main", data "img1;img2", tbi "t1" gives "main:1:0:|;t1:2:0:img1|;".
        /// </summary>
        public string mainhs2828(string data, string tbi, string B_filename, string B_tbi)
        {
            string tbiname = "";
            string [] B_filenameList = Regex.Split(B_filename + ";", ";", RegexOptions.IgnoreCase);
            string[] B_tbiList = Regex.Split(B_tbi + ";;;;;;;;;;;;;;;;;;;;;;;", ";", RegexOptions.IgnoreCase);
            int scount = 0;
            for (int ss = 0; ss < B_filenameList.Length; ss++)
            {
                // Only positions 0 to 10 are examined, so at most eleven file entries are
                // produced.
                if(ss>10) { break; }
                // The "--" prefix makes this keep a pair only when both the filename and the label
                // are at least four characters long.
                if(("--"+ B_filenameList[ss]).Length>5 && ("--" + B_tbiList[ss]).Length > 5)
                {
                    tbiname += B_tbiList[ss] + ":1:"+scount+":|;";
                    scount++;
                }
               

            }



            string[] strList = Regex.Split(data + ";", ";", RegexOptions.IgnoreCase);
            string[] dst = Regex.Split(tbi + ";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;", ";", RegexOptions.IgnoreCase);
            int ssem1 = 0;
            for (int i = 0; i < strList.Length; i++)
            {
                // The first data item shorter than two characters ends the list, including the
                // empty piece from the appended ";".
                if ((strList[i]??"").Length<2)
                {
                    break;
                }
                  // An item with no matching label is skipped without ending the loop.
                  if((dst[i]??"").Length>0)
                { 
                tbiname = tbiname + dst[i] + ":2:0:"+ strList[i] + "|;"; }
            }

            return tbiname;
        }

       

        /// <summary>
        /// Crosses every color in sezu_zh1 with every sub-color in fsezu_zh1, giving
        /// "price:200::color;sub;" per pair. Unpriced pairs get "{df}". Double quotes are stripped
        /// from the final string, and the result is null when nothing was built.
        /// </summary>
        public string  mainhs3030(string sezu_zh1, string fsezu_zh1,string ComboInfo)
        {
            string result = null;
            string[] aa = Regex.Split(sezu_zh1, @";", RegexOptions.IgnoreCase);
            string[] bb = Regex.Split(fsezu_zh1+";", @";", RegexOptions.IgnoreCase);
            for(int xx=0;xx<bb.Length;xx++)
            {
                string bbkuohao = bb[xx]+ ";"; if ((bb[xx] == "" || bb[xx] == null)) { bbkuohao = ""; }

                // An empty sub-color is used only at position 0, so an empty fsezu_zh1 still gives
                // one pass over the colors, with no sub-color part.
                if ((bb[xx] == "" || bb[xx] == null) && xx>0) { break; }

                for (int i = 0; i < aa.Length; i++)
                {
                    // Colors of three characters or fewer end the inner loop.
                    if ((aa[i] ?? "").Length <= 3) { break; }
                    string yanse= price3030(aa[i], bbkuohao, ComboInfo);
                    if (yanse =="0" | yanse == null | yanse == ""){ yanse = "{df}"; }
                    result = result + yanse + ":200::" + aa[i] + ";"+ bbkuohao;
                }


            }

           
                
            if(result!=null)
            { result = result.Replace("\"", ""); }
            return result;



        }
        /// <summary>
        /// Returns the price (field 1) of the first combo whose key (field 0) contains the color,
        /// and also the sub-color when that is long enough. Otherwise it returns "0".
        /// </summary>
        public string price3030(string sezu_zh1,string fsezu_zh1, string ComboInfo)
        {
            string result = "0";
            // The appended "{d}{fzshow}" leaves an empty final piece that stops the loop.
            // Splitting each piece with "{d}" appended guarantees that arrDATA[1] exists.
            string[] arr_ComboInfo = Regex.Split(ComboInfo + "{d}{fzshow}", "{fzshow}", RegexOptions.IgnoreCase); 
                    for (int dd = 0; dd < arr_ComboInfo.Length; dd++)
                    {
                        if ((arr_ComboInfo[dd] ?? "").Length < 5) { break; }
                        string[] arrDATA = Regex.Split(arr_ComboInfo[dd] + "{d}", "{d}", RegexOptions.IgnoreCase);
                        // Only a sub-color of at least eighteen characters, counting its trailing
                        // ";" from mainhs3030, is required to match. Shorter ones are ignored, and
                        // only the color must appear in the key.
                        if ((fsezu_zh1 + "---").Length > 20)
                        {
                            if (("--" + arrDATA[0]).IndexOf(sezu_zh1) > 0 && ("--" + arrDATA[0]).IndexOf(fsezu_zh1) > 0)
                            {
                                result = arrDATA[1]; break;
                            }
                         }
                        else
                        {
                            if (("--" + arrDATA[0]).IndexOf(sezu_zh1) > 0)
                            {
                                result = arrDATA[1]; break;
                        }
                    }
                    }
            if(result=="" | result==null)
            { result = "0"; }
            return result;
        }

        /// <summary>
        /// 缓存网页查看
        /// </summary>
        /// <param name="shtml"></param>
        /// <param name="name"></param>
        public void swte(string shtml,string name)
        {
            // WriteAllText replaces any earlier file of the same name and throws if the folder
            // does not exist.
            System.IO.File.WriteAllText("d:\\123\\"+name+".htm", shtml, Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");

        }


        /// <summary>
        /// Builds "item:text;" pairs, first from se with setext, then from fse with fsetext. For
        /// example, "Red;Blue" with "R" gives "Red:R;Blue:;".
        /// </summary>
        public string mainhs3434(string se,string setext,string fse,string fsetext)
        {

            string result = "";
            string[] arrA = Regex.Split(se + ";", ";", RegexOptions.IgnoreCase);
            // The padding supplies empty texts for items beyond those given in setext.
            string[] arrB = Regex.Split(setext + ";;;;;;;;;;;;", ";", RegexOptions.IgnoreCase);
            for (int ss1 = 0; ss1 < arrA.Length; ss1++)
            {
                if ((arrA[ss1] ?? "").Length == 0) { break; }
                result = result+arrA[ss1]+":"+arrB[ss1] + ";";
            }

            string[] arrZ = Regex.Split(fse + ";", ";", RegexOptions.IgnoreCase);
            string[] arrY = Regex.Split(fsetext + ";;;;;;;;;;;;", ";", RegexOptions.IgnoreCase);
            for (int ss1 = 0; ss1 < arrZ.Length; ss1++)
            {
                // Sub-items end at the first one shorter than three characters, whereas main items
                // end only at the first empty one.
                if ((arrZ[ss1] ?? "").Length <3) { break; }
                result = result + arrZ[ss1] + ":" + arrY[ss1] + ";";
            }

            return result;

        }
    }
}
