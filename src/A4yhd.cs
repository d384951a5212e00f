/*
 * Scrapes a product page's HTML for image URLs and builds matching download file names. samlldh
 * routes a request type to a handler. The main path, nr, calls itemhj to list the product's
 * variants, then gathers three image groups for each variant: colour images (A_zhutu), display
 * images (B_zhanshi) and description images (C_miaoshu), each passed through jpg_to_url. Each line
 * in a group carries a ",spt" or "?ok=" suffix, which quchongfu, Save_filename and quweiba read or
 * strip. nr clears pub.fie_ddr and pub.fie_name first and stores the final URL and name lists
 * there. Most parsers here depend on tiqu's marker-based cutting.
 */
using System;
using System.Text;
using allanor;
using System.Text.RegularExpressions;
using System.IO;

namespace allanor
{
    /// <summary>
    /// Has no fields. Methods work on their arguments and on static members of pub, usr, loadfile
    /// and Fuc, and create any helper objects inside each call.
    /// </summary>
    class A4yhd
    {
        /// <summary>
        /// Picks a handler from sttype. "nr" and "nr_check" both run nr and return its bool as the
        /// text "True" or "False". Any unlisted sttype returns an empty string.
        /// </summary>
        public string samlldh(string strHTML, string url, string sttype)
        {
            string htmlout = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                htmlout = nr(strHTML, url).ToString();
            }
            else if (sttype == "http_title")
            {
                htmlout = http_title(strHTML);
            }
            else if (sttype == "http_price")
            {
                htmlout = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid")
            {
                htmlout = get_itemid(url);
            }
            else if (sttype == "get_baselink")
            {
                htmlout = get_baselink(url);
            }

            else if (sttype == "GetHttp")
            {
                htmlout = GetHttp(url);
            }
            return htmlout;
        }

        /// <summary>
        /// The fetched text comes back unchanged unless it is shorter than 10 characters. In that
        /// case a newline and the "{err}" marker are appended, which callers can search for.
        /// </summary>
        public string GetHttp(string url)
        {
            string htmlout = "";
            htmlout = pub.GetHttpWebRequestutf8(url);
            if (htmlout.Length < 10)
            {
                htmlout = htmlout + Environment.NewLine + "{err}";
            }
            return htmlout;
        }

        /// <summary>
        /// The empty piece after "{tld}" is skipped by tiqu, so this cuts from after the first
        /// "&lt;title&gt;" to before the next "&lt;/title&gt;". If "&lt;title&gt;" is missing,
        /// nothing is cut from the start.
        /// </summary>
        public string http_title(string chtext)
        {
            return tiqu(chtext, "<title>{tld}", "</title>");
        }

        /// <summary>
        /// Returns the JSON-style value after the "partNumber" key, or null when the value is not 6
        /// to 49 characters long or has no closing quote.
        /// </summary>
        public string fcpartNumber(string chtext)
        {
            int wzkaishiA = 0;
            // When the 14-character key is missing, IndexOf gives -1, so wzkaishiA is 13 and the
            // test below fails. The text is cut only when the key is found at index 1 or later;
            // otherwise the whole text is scanned.
            wzkaishiA = chtext.IndexOf("\"partNumber\":\"") + 14;
            int Alength = chtext.Length;
            int wzjieshuA = Alength - wzkaishiA;

            if (wzkaishiA > 14)
            {
                chtext = chtext.Substring(wzkaishiA, wzjieshuA);

            }
            // Each prefixed Replace removes "{s}" plus one leading quote, so up to two leading
            // quotes go. The third line then deletes every "{s}", including any left behind when
            // no quote followed.
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}\"", "");
            chtext = ("{s}" + chtext).Replace("{s}", "");

            wzkaishiA = 0;
            wzjieshuA = chtext.IndexOf("\"");
            // Example: after the cut, the text AB12345",... has its first quote at index 7. 7 is
            // between 6 and 49, so "AB12345" is returned. A missing quote gives -1 and so null.
            if (wzjieshuA - wzkaishiA > 5 & wzjieshuA - wzkaishiA < 50)
            {
                chtext = chtext.Substring(wzkaishiA, wzjieshuA);
                return chtext;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Same cut-and-strip steps as fcpartNumber, for the 11-character "storeId" key. Values of
        /// 2 to 49 characters are accepted; anything else gives null.
        /// </summary>
        public string fcstoreId(string chtext)
        {
            string wztext = chtext;
            int wzkaishiA = 0;
            wzkaishiA = wztext.IndexOf("\"storeId\":\"") + 11;
            int Alength = wztext.Length;
            int wzjieshuA = Alength - wzkaishiA;

            if (wzkaishiA > 13)
            {
                wztext = wztext.Substring(wzkaishiA, wzjieshuA);

            }
            wztext = ("{s}" + wztext).Replace("{s}\"", "");
            wztext = ("{s}" + wztext).Replace("{s}\"", "");
            wztext = ("{s}" + wztext).Replace("{s}", "");

            wzkaishiA = 0;
            wzjieshuA = wztext.IndexOf("\"");
            if (wzjieshuA - wzkaishiA > 1 & wzjieshuA - wzkaishiA < 50)
            {
                wztext = wztext.Substring(wzkaishiA, wzjieshuA);
            }
            else
            {
                wztext = null;
            }
            return wztext;

        }

        /// <summary>
        /// Same steps for the 13-character "catalogId" key. The cut happens when the key is found
        /// at index 1 or later, and values must be 2 to 49 characters.
        /// </summary>
        public string fccatalogId(string chtext)
        {

            string wztext = chtext;
            int wzkaishiA = 0;
            wzkaishiA = wztext.IndexOf("\"catalogId\":\"") + 13;
            int Alength = wztext.Length;
            int wzjieshuA = Alength - wzkaishiA;

            if (wzkaishiA > 13)
            {
                wztext = wztext.Substring(wzkaishiA, wzjieshuA);

            }
            wztext = ("{s}" + wztext).Replace("{s}\"", "");
            wztext = ("{s}" + wztext).Replace("{s}\"", "");
            wztext = ("{s}" + wztext).Replace("{s}", "");

            wzkaishiA = 0;
            wzjieshuA = wztext.IndexOf("\"");
            if (wzjieshuA - wzkaishiA > 1 & wzjieshuA - wzkaishiA < 50)
            {
                wztext = wztext.Substring(wzkaishiA, wzjieshuA);
            }
            else
            {
                wztext = null;
            }
            return wztext;
        }
        /// <summary>
        /// Cuts at the 16-character "productPrice" key wherever it is found. No leading quotes are
        /// stripped, so the value is everything up to the next quote and must be 2 to 49
        /// characters, else null.
        /// </summary>
        public string fcproductPrice(string chtext)
        {
            int wzkaishiA = 0;
            wzkaishiA = chtext.IndexOf("\"productPrice\":\"") + 16;
            int Alength = chtext.Length;
            int wzjieshuA = Alength - wzkaishiA;

            if (wzkaishiA > 15)
            {
                chtext = chtext.Substring(wzkaishiA, wzjieshuA);

            }
            wzkaishiA = 0;
            wzjieshuA = chtext.IndexOf("\"");
            if (wzjieshuA - wzkaishiA > 1 & wzjieshuA - wzkaishiA < 50)
            {
                chtext = chtext.Substring(wzkaishiA, wzjieshuA);
                return chtext;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Same steps for the 14-character "vendorCode" key, cut wherever the key is found. Values
        /// of 2 to 49 characters are accepted.
        /// </summary>
        public string fcvendorCode(string chtext)
        {
            string wztext = chtext;
            int wzkaishiA = 0;
            wzkaishiA = wztext.IndexOf("\"vendorCode\":\"") + 14;
            int Alength = wztext.Length;
            int wzjieshuA = Alength - wzkaishiA;

            if (wzkaishiA > 13)
            {
                wztext = wztext.Substring(wzkaishiA, wzjieshuA);

            }
            wztext = ("{s}" + wztext).Replace("{s}\"", "");
            wztext = ("{s}" + wztext).Replace("{s}\"", "");
            wztext = ("{s}" + wztext).Replace("{s}", "");

            wzkaishiA = 0;
            wzjieshuA = wztext.IndexOf("\"");
            if (wzjieshuA - wzkaishiA > 1 & wzjieshuA - wzkaishiA < 50)
            {
                wztext = wztext.Substring(wzkaishiA, wzjieshuA);
            }
            else
            {
                wztext = null;
            }
            return wztext;
        }


        public string http_price(string chtext, string s_url)

        {
            string tishi = "";

            return tishi;
        }
        /// <summary>
        /// 获取标题并进行处理
        /// </summary>
        /// <param name="title_html">图片文字1</param>
        /// <param name="Zdy_title">保存路径自定义名</param>
        /// <returns></returns>
        public string Save_filename(string title_html, string Zdy_title)
        {
            // The counter's text drops its first digit: 10001 gives "0001", 10002 gives "0002".
            // Names therefore get four-digit sequence numbers starting at 0001.
            int jssl = 10001;
            string bcten = Zdy_title;
            string htmlout = "";
            string ZdyBM = "";
            string hzjpg = "jpg";

            // Null or empty input gives an empty string, not null.
            if (title_html == "" || title_html == null)
            {
                return "";
            }
            string[] relist1 = Regex.Split(title_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < relist1.Length; i++)
            {
                // A line's name suffix may follow "?ok=" (added in nr) or ",spt" (added by
                // jpg_to_url). Doubled "?ok=" collapses first, then both forms become ",spt".
                relist1[i] = relist1[i].Replace("?ok=?ok=", "?ok=");
                relist1[i] = relist1[i].Replace("?ok=?ok=", "?ok=");
                relist1[i] = relist1[i].Replace("?ok=", ",spt");

                // Appending ",spt" guarantees at least two pieces, so relist11[1] exists. It is
                // empty when the line had no suffix; text after any second ",spt" is ignored.
                string[] relist11 = Regex.Split(relist1[i] + ",spt", ",spt", RegexOptions.IgnoreCase); ;
                // The prefix is rebuilt from the saved original on every line, so suffixes never
                // accumulate. Example: "Apic" with suffix "00_red" gives "Apic_00_red".
                Zdy_title = bcten + "_" + relist11[1];
                relist1[i] = relist11[0];
                if (relist1[i] != "")
                {
                    // Uses the first line of jpgtofilename's result. A URL under 20 characters
                    // gives "", so the extension ends up empty.
                    hzjpg = jpgtofilename(relist1[i]) + Environment.NewLine;
                    hzjpg = hzjpg.Substring(0, hzjpg.IndexOf(Environment.NewLine));
                    // Drops up to three leading dot-separated parts to reach the extension.
                    // "abc.jpg" and "a.b.jpg" both give "jpg". A name with no dot is used whole.
                    if (hzjpg.IndexOf(".") >= 0)
                    {
                        hzjpg = hzjpg.Substring(hzjpg.IndexOf(".") + 1, hzjpg.Length - hzjpg.IndexOf(".") - 1);
                        if (hzjpg.IndexOf(".") >= 0)
                        {
                            hzjpg = hzjpg.Substring(hzjpg.IndexOf(".") + 1, hzjpg.Length - hzjpg.IndexOf(".") - 1);
                        }
                        if (hzjpg.IndexOf(".") >= 0)
                        {
                            hzjpg = hzjpg.Substring(hzjpg.IndexOf(".") + 1, hzjpg.Length - hzjpg.IndexOf(".") - 1);
                        }
                    }
                    // Example: "Apic_00_red" + "0001" + "." + "jpg" gives "Apic_00_red0001.jpg".
                    // The counter advances only for lines with a non-empty URL part, the same
                    // lines quweiba keeps, so names and URLs stay in the same order.
                    ZdyBM = Zdy_title + jssl.ToString().Substring(1, jssl.ToString().Length - 1) + "." + hzjpg;
                    if (htmlout == "")
                    {
                        htmlout = ZdyBM + Environment.NewLine;
                    }
                    else
                    {
                        htmlout = htmlout + ZdyBM + Environment.NewLine;
                    }
                    jssl++;
                }
            }
            // Blank lines collapse, then the "{end}" and "{str}" sentinels strip up to two
            // trailing and two leading newlines. The final Replace in each group also clears any
            // sentinel left where no newline sat next to it.
            htmlout = htmlout.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            htmlout = htmlout.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            htmlout = (htmlout + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            htmlout = (htmlout + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            htmlout = (htmlout + "{end}").Replace("{end}", "");
            htmlout = ("{str}" + htmlout).Replace("{str}" + Environment.NewLine, "{str}");
            htmlout = ("{str}" + htmlout).Replace("{str}" + Environment.NewLine, "{str}");
            htmlout = htmlout.Replace("{str}", "");

            return htmlout;
        }

        /// <summary>
        /// 提取网页指定段 解决分割单标记溢出问题
        /// </summary>
        /// <param name="rhtml">网页</param>
        /// <param name="bfji">开始标记</param>
        /// <param name="btji">结束标记</param>
        /// <returns></returns>
        public string tiqu(string rhtml, string bfji, string btji)
        {
            // Start-marker pieces, split on "{tld}", are applied in order. Each cuts the text just
            // after its first occurrence in what remains, so later pieces are searched only past
            // earlier ones.
            string[] bfjishuzi = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
            string[] btjishuzi;
            for (int i = 0; i < bfjishuzi.Length; i++)
            {
                if (bfjishuzi[i] != "")
                {
                    int bfcdg = bfjishuzi[i].Length;
                    int wzkaishi = 0;
                    wzkaishi = rhtml.IndexOf(bfjishuzi[i]);

                    // A piece that is not found leaves the text uncut instead of failing. A piece
                    // found anywhere, including index 0, moves the start past its end.
                    if (wzkaishi == -1)
                    {
                        wzkaishi = 0;
                    }
                    else if (wzkaishi == 0)
                    {
                        wzkaishi = wzkaishi + bfcdg;
                    }
                    else
                    {
                        wzkaishi = wzkaishi + bfcdg;
                    }

                    int wzjieshu = rhtml.Length;

                    // If the marker ends the text, the remaining length is 0 and the text is kept
                    // as it was, not emptied.
                    if (wzjieshu - wzkaishi > 0)
                    {
                        rhtml = rhtml.Substring(wzkaishi, wzjieshu - wzkaishi);
                    }
                }
            }

            // End-marker pieces each cut the text before their first occurrence; a piece not found
            // or found at index 0 changes nothing. Example: tiqu("<p><title>Abc</title>",
            // "<title>{tld}", "</title>") gives "Abc</title>" after the start step, then "Abc".
            btjishuzi = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < btjishuzi.Length; i++)
            {
                if (btjishuzi[i] != "")
                {
                    int wzkaishi = 0;
                    int wzjieshu = rhtml.IndexOf(btjishuzi[i]);
                    if (wzjieshu - wzkaishi > 0)
                    {
                        rhtml = rhtml.Substring(0, wzjieshu - wzkaishi);
                    }
                }
            }
            return rhtml;
        }

        /// <summary>
        /// 保存测试代码
        /// </summary>
        /// <param name="shtml"></param>
        /// <param name="name"></param>
        public void swte(string shtml, string name)
        {
            // Writes the text as UTF-8 to a fixed folder under the given name, then asks the shell
            // to open that file. WriteAllText throws if the folder does not exist.
            System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
            System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");

        }

        /// <summary>
        /// 根据符号 解析文字
        /// </summary>
        /// <param name="ysz">一串患字</param>
        /// <param name="dyx">对应信息</param>
        /// <param name="ppz">匹配值</param>
        /// <param name="fgf">分隔符</param>
        /// <returns></returns>
        public string pipeiwz(string ysz, string dyx, string ppz, string fgf)
        {
            // Both lists are split with fgf as a regular expression. Returns the dyx entry at the
            // index of the first ysz entry equal to ppz, or "" if none matches. Example: ("11,22",
            // "red,blue", "22", ",") gives "blue"; dyx must be at least as long as the matched
            // index.
            string[] yszlist = Regex.Split(ysz, fgf, RegexOptions.IgnoreCase); ;
            string[] dyxlist = Regex.Split(dyx, fgf, RegexOptions.IgnoreCase);
            string htmlout = "";

            for (int i = 0; i < yszlist.Length; i++)
            {
                if (yszlist[i] == ppz)
                {
                    htmlout = dyxlist[i];
                    break;
                }
            }

            return htmlout;
        }

        /// <summary>
        /// 解析一号店商品信息
        /// </summary>
        /// <param name="shtml">原html</param>
        /// <param name="indexSkuId">索引编号</param>
        /// <returns>0商品编号|1颜色|2属性编号</returns>
        public string[] itemhj(string shtml, string indexSkuId)
        {
            string[] reList = null;
            string sttl = null;
            string skusz = "";
            string YSSZ = "";
            string idsz = "";
            string sttlsz = "";

            string wztext = "";
            string xctld = "", pdtsl = "";


            A0daohang ald = new A0daohang();

            // Cuts the region between two marker sets and splits it at each
            // "attributeValuesAndPmIdMap". Each piece is read for an attribute id between [" and _
            // and a number between the first ( and ).
            string[] baofeisuia = System.Text.RegularExpressions.Regex.Split(tiqu(shtml, "categoryIds {tld}defultAtrrValueMap=", "<!--面包屑-->{tld}subAttrList"), "attributeValuesAndPmIdMap", RegexOptions.IgnoreCase);
            for (int i01 = 0; i01 < baofeisuia.Length; i01++)
            {
                // The "{p}" and "{e}" wrappers give tiqu markers that always exist at the piece's
                // edges. The real markers are then searched within the piece itself.
                xctld = tiqu("{p}" + baofeisuia[i01], "{p}{tld}[\"", "_\"]{tld}_");
                wztext = tiqu("{p}" + baofeisuia[i01] + "{e}", "{p}{tld}(", "{e}{tld})");
                // Values shorter than 2 or longer than 20 characters are treated as not found.
                if (xctld.Length > 20 || xctld.Length < 2)
                {
                    xctld = null;
                }
                if (wztext.Length > 20 || wztext.Length < 2)
                {
                    wztext = null;
                }
                // A pair is kept only when both values are valid and pdtsl does not already
                // contain the id. sttlsz and pdtsl grow in step, so pipeiwz can map an id to its
                // number by position.
                if (xctld != null && wztext != null && ("," + pdtsl + ",").IndexOf(xctld) < 1)
                {
                    sttlsz = ald.qutouwei(sttlsz + "," + wztext, ",", ",");
                    pdtsl = ald.qutouwei(pdtsl + "," + xctld, ",", ",");

                }
            }


            // Narrows to the colour list. Each "</li>" piece below describes one colour choice.
            shtml = tiqu(shtml, "mod_detailInfo_promotion{tld}colorTag{tld}<dt>颜色</dt>", "<!--选口味-->{tld}</ul>");
            if (shtml.Length > 0)
            {
                sttl = shtml;
            }
            else
            {
                // When no colour block is found, the method returns null. nr checks for this and
                // returns false.
                return reList;
            }


            string[] arrNameValues = System.Text.RegularExpressions.Regex.Split(sttl, "</li>", RegexOptions.IgnoreCase);

            for (int i = 0; i < arrNameValues.Length; i++)
            {
                arrNameValues[i] = arrNameValues[i].Replace("}", "");
                arrNameValues[i] = arrNameValues[i].Replace("{", "");

                sttl = arrNameValues[i];

                string htmlout = "";
                string newtext = arrNameValues[i];
                // s_product_id is the attrValueId attribute and htmlout is the title text.
                // newtext1 is the number that the first pass mapped to this id; it replaces an
                // empty title.
                string s_product_id = tiqu(newtext, "<li{tld}attrValueId=\"", ">{tld}\"");
                htmlout = tiqu(newtext, "attrValueId{tld}attrValueName{tld}title=\"", "class=\"color\">{tld}\"");
                string newtext1 = pipeiwz(pdtsl, sttlsz, s_product_id, ",");
                if (htmlout == "" || htmlout == null)
                {
                    htmlout = newtext1;
                }
                if (htmlout.Length > 10000)
                {
                    htmlout = "";
                }

                //去除重复代码
                if (newtext1 != null && ("," + ",,,," + skusz + ",,").IndexOf(newtext1 + ",") < 3)
                {

                    // The entry whose number equals indexSkuId goes to the front of all three
                    // lists, and others are appended. Example: indexSkuId "22" with entries "11"
                    // then "22" gives "22,11".
                    if (indexSkuId == newtext1)
                    {
                        YSSZ = ald.qutouwei(htmlout + "," + YSSZ, ",", ",");
                        skusz = ald.qutouwei(newtext1 + "," + skusz, ",", ",");
                        idsz = ald.qutouwei(s_product_id + "," + idsz, ",", ",");
                    }
                    else
                    {
                        YSSZ = ald.qutouwei(YSSZ + "," + htmlout, ",", ",");
                        skusz = ald.qutouwei(skusz + "," + newtext1, ",", ",");
                        idsz = ald.qutouwei(idsz + "," + s_product_id, ",", ",");
                    }
                }
            }



            skusz = ald.qutouwei(skusz, ",", ",");
            YSSZ = ald.qutouwei(YSSZ, ",", ",");


            // If no variants were collected, indexSkuId fills all three lists, so a non-null
            // result always has one entry.
            if (skusz == "" || skusz == null)
            {
                skusz = indexSkuId;
                YSSZ = indexSkuId;
                idsz = indexSkuId;
            }

            // Returns three comma-separated lists that correspond position by position: [0]
            // variant numbers, [1] colour titles, [2] attribute ids.
            reList = System.Text.RegularExpressions.Regex.Split(skusz + "{p}" + YSSZ + "{p}" + idsz, "{p}", RegexOptions.IgnoreCase); ;
            return reList;
        }


        /// <summary>
        /// 解析并保存中文
        /// </summary>
        /// <param name="shtml">获取后的html</param>
        /// <param name="url">原商品地址</param>
        /// <returns></returns>
        public bool nr(string shtml, string url)
        {
            A0Fc cslong = new A0Fc();
            bool dhfk = true;

            // Clearing these first means a run that fails early leaves null, not the previous
            // product's lists.
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang yunz = new A0daohang();

            // itemhj returns null when the colour block is missing, which ends the run with false
            // before any extra fetch.
            string[] spColorSize = itemhj(shtml, get_itemid(url));
            if (spColorSize == null)
            {
                return false;
            }


            string qwwz = yunz.http_title(shtml, url + "&lk={ml}");//商品名称
            string kshuju = url + "&lk={ml}";
            // The url gets the name query appended only when it lacks the "&ttii={ti}" marker.
            // kshuju is what load_path receives.
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                kshuju = url + "?&lk={ml}&ttii={ti}" + qwwz + "&end=0";//商品名称
            }

            pub.path_df = yunz.load_path(loadfile.tulaodiset("0", "", ""), kshuju);//提取配置地址



            string[] spSkuId = System.Text.RegularExpressions.Regex.Split(spColorSize[0], ",", RegexOptions.IgnoreCase); ;
            // With a single variant the colour list is blanked, so spColorSize1 becomes one empty
            // entry.
            if (spSkuId.Length == 1)
            {
                spColorSize[1] = "";
            }


            string[] spColorSize1 = System.Text.RegularExpressions.Regex.Split(spColorSize[1], ",", RegexOptions.IgnoreCase); ;
            string[] spColorSize2 = System.Text.RegularExpressions.Regex.Split(spColorSize[2], ",", RegexOptions.IgnoreCase); ;
            string stext2 = null;
            string stext1 = null;
            string stext = null;
            // Each variant index becomes a two-digit tag: 0 gives "00", 7 gives "07", 12 stays
            // "12". With a single variant the tag is empty.
            for (int inum = 0; inum < spSkuId.Length; inum++)
            {
                string s_no = "";
                string nums = inum.ToString();
                if (nums.Length == 1)
                {
                    nums = "0" + nums;
                }
                if (spSkuId.Length == 1)
                {
                    nums = "";
                }

                string shtl2 = shtml;

                // Only variants whose id differs from the url's own id trigger a fetch; the given
                // HTML serves the current variant.
                if (get_itemid(url) != get_itemid("http://item.yhd.com/" + spSkuId[inum] + ".html"))
                {
                    shtl2 = yunz.GetHttp("http://item.yhd.com/" + spSkuId[inum] + ".html");
                }



                // The colour name goes into file names. If it is over 200 characters, the variant
                // number is used instead.
                string xcsz1 = yschoose(spSkuId, spColorSize1, spSkuId[inum]);
                if (xcsz1.Length > 200)
                {
                    xcsz1 = spSkuId[inum];
                }

                // A_zhutu picks this variant's colour entry by attribute id. jpg_to_url then tags
                // each URL with index and colour, e.g. ",spt01_red".
                string xcsx1 = A_zhutu(shtl2, spColorSize2[inum]);
                string xhtx1 = jpg_to_url(xcsx1, "_40x40", nums + "_" + spColorSize1[inum]);


                // Appending "1" lets a null result count as length 1. Under 50 characters means no
                // usable URL was found, so the attribute JSON is searched instead.
                if ((xhtx1 + "1").Length < 50)
                {
                    xcsx1 = tiqu(shtl2, "availAttrbutes:{tld}", "<!--面包屑-->");
                    // Finds this skuId's record, then its colour value through three tiqu cuts.
                    // cslong.long150's result locates the picture and also becomes the "?ok="
                    // suffix that Save_filename reads.
                    s_no = tiqu(xcsx1, "{\"skuId\":" + spSkuId[inum] + "{tld}", "\"}");
                    s_no = tiqu(s_no, "\":\"", "\"}");
                    s_no = cslong.long150(tiqu(s_no, "\"颜色\":\"", "\"}"));

                    xcsx1 = tiqu(xcsx1, "", "\"attributeValueName\":\"" + s_no + "\"}");
                    xcsx1 = tiqu(xcsx1, "attributePicUrl", "");
                    xcsx1 = tiqu(xcsx1, "{\"", "");

                    // Image paths starting "jfs/" are made absolute on a fixed image host, with
                    // the 800x800 size prefix.
                    xcsx1 = xcsx1.Replace("\"jfs/", "\"http://img11.360buyimg.com/n1/s800x800_jfs/");
                    xhtx1 = jpg_to_url(xcsx1, "", "");
                    if (xhtx1 != null)
                    {
                        xhtx1 = xhtx1.Replace(".jpg", ".jpg?ok=" + cslong.long150(s_no));
                    }
                }



                // Found URL blocks are joined by newlines into the colour group stext. stext1 and
                // stext2 collect display and description images the same way.
                if (xhtx1 != "" && xhtx1 != null)
                {
                    if (stext == null)
                    {
                        stext = xhtx1;
                    }
                    else
                    {
                        stext = stext + Environment.NewLine + xhtx1;
                    }
                }


                //展示大图
                string xdtp;

                // Same fallback pattern for display images: if none are found, the main-image area
                // is cut out and searched.
                string zstu = B_zhanshi(shtl2, "http://item.yhd.com/item/" + spSkuId[inum]);
                xdtp = jpg_to_url(zstu, "", nums + "_" + xcsz1);
                if ((xdtp + "1").Length < 50)
                {
                    zstu = tiqu(shtl2, "<!--左侧主图区域-->{tld}<!-- 大图 start -->", "<!-- middle img list end -->");
                    zstu = tiqu(zstu, "<div class=\"proImg_border\">{tld}<div class=\"proImg\">", "<!-- middle img list end -->{tld}<!-- btm end -->");
                    zstu = zstu.Replace("\"jfs/", "\"http://img11.360buyimg.com/n1/s800x800_jfs/");
                    xdtp = jpg_to_url(zstu, "", "");
                    if (xdtp != null)
                    {
                        // s_no holds the value set by this iteration's colour fallback, or "" if
                        // that fallback did not run.
                        xdtp = xdtp.Replace(".jpg", ".jpg?ok=" + cslong.long150(s_no));
                    }
                }


                if (xdtp != "" && xdtp != null)
                {
                    if (stext1 == null)
                    {
                        stext1 = xdtp;
                    }
                    else
                    {
                        stext1 = stext1 + Environment.NewLine + xdtp;
                    }
                }





                string tpwetx = C_miaoshu(shtl2, "http://item.yhd.com/item/" + spSkuId[inum]);
                string jg;

                // When shtl2 contains "{teshu}", description URLs get no name suffix. Otherwise
                // they are tagged with the index and variant number.
                if (shtl2.IndexOf("{teshu}") > 0)
                {
                    jg = jpg_to_url(tpwetx, "", "");
                }
                else
                {
                    jg = jpg_to_url(tpwetx, "_50x50", nums + "_" + spSkuId[inum]);
                }
                if (jg != "" && jg != null)
                {
                    if (stext2 == null)
                    {
                        stext2 = jg;
                    }
                    else
                    {
                        stext2 = stext2 + Environment.NewLine + jg;
                    }
                }

            }




            // Duplicates are removed, then names are made, then suffixes are stripped.
            // Save_filename and quweiba skip the same empty-URL lines, so name i matches URL i in
            // each group.
            stext = quchongfu(stext);
            stext1 = quchongfu(stext1);
            stext2 = quchongfu(stext2);

            string wzstext = Save_filename(stext, "A" + usr.half_filename("产品"));
            string wzstext1 = Save_filename(stext1, "B" + usr.half_filename("展示"));
            string wzstext2 = Save_filename(stext2, "C" + usr.half_filename("描述"));

            stext = quweiba(stext);
            stext1 = quweiba(stext1);
            stext2 = quweiba(stext2);


            // usr.pic_bool gates each group by its letter. A disabled group is blanked in both
            // lists so they stay aligned.
            if (!usr.pic_bool("A"))
            {
                stext = "";
                wzstext = "";
            }
            if (!usr.pic_bool("B"))
            {
                stext1 = "";
                wzstext1 = "";

            }
            if (!usr.pic_bool("C"))
            {
                stext2 = "";
                wzstext2 = "";
            }



            stext = stext + Environment.NewLine + stext1 + Environment.NewLine + stext2;
            wzstext = wzstext + Environment.NewLine + wzstext1 + Environment.NewLine + wzstext2;
            stext = Fuc.qu_tou_wei(stext, Environment.NewLine);
            wzstext = Fuc.qu_tou_wei(wzstext, Environment.NewLine);


            try
            {
                // fie_ddr and fie_name are parallel lists: entry i of fie_ddr is a URL and entry i
                // of fie_name is its file name.
                pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(stext, Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = System.Text.RegularExpressions.Regex.Split(wzstext, Environment.NewLine, RegexOptions.IgnoreCase);
                if (pub.fie_ddr.Length < 1)
                {
                    dhfk = false;
                }
                else
                {
                    dhfk = true;
                }
            }
            catch
            {
                dhfk = false;
            }



            // The "(1" prefix pushes any real match to index 2 or later, so below 1 means no
            // "http" at all. Example: an empty stext gives "(1" and index -1, so the run returns
            // false.
            if (("(1" + stext).IndexOf("http") < 1)
            {
                return false;
            }


            return dhfk;
        }


        /// <summary>
        /// 去除重复地址
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public string quchongfu(string newtext)
        {
            // Null or empty input gives null, unlike quweiba, which returns "".
            if (newtext == "" || newtext == null)
            {
                return null;
            }

            string[] ytp = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            string xintp = null;
            for (int imr = 0; imr < ytp.Length; imr++)
            {
                if ((ytp[imr] ?? "") != "")
                {
                    // The URL part is what comes before ",spt". Its tail from character 14 onward
                    // is compared against lines already kept.
                    string[] tpzu = System.Text.RegularExpressions.Regex.Split(ytp[imr] + ",spt", ",spt", RegexOptions.IgnoreCase); ;
                    string s1yt = tpzu[0];
                    string s2yt = tpzu[0];
                    if (s1yt.Length > 13)
                    {
                        s2yt = s1yt.Substring(14, s1yt.Length - 14);
                    }
                    if (s1yt != "")
                    {
                        if (xintp == null)
                        {
                            xintp = ytp[imr];
                        }
                        else if (("1" + xintp).IndexOf(s2yt) < 0)
                        {
                            xintp = xintp + Environment.NewLine + ytp[imr];
                        }
                    }
                }
            }

            return xintp;
        }

        /// <summary>
        /// 去除尾巴
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public string quweiba(string newtext)
        {
            // Null or empty input gives "". If every line has an empty URL part, the result is
            // null.
            if (newtext == null || newtext == "")
            {
                return "";
            }
            string[] ytp = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            string xintp = null;
            for (int imr = 0; imr < ytp.Length; imr++)
            {

                // Keeps only the text before ",spt", so "u1,spt00_red" becomes "u1".
                string[] tpzu = System.Text.RegularExpressions.Regex.Split(ytp[imr] + ",spt", ",spt", RegexOptions.IgnoreCase); ;
                string s1yt = tpzu[0];

                if (s1yt != "")
                {
                    if (xintp == null)
                    {
                        xintp = s1yt;
                    }
                    else
                    {
                        xintp = xintp + Environment.NewLine + s1yt;
                    }
                }
            }

            return xintp;
        }







        public string beiyong(string ailibaba_html, string url)
        {
            string wztext = "";
            string qwwz = ailibaba_html;
            // If the HTML has neither "jpg" nor the first image-host marker, the HTML part of the
            // result is blanked.
            if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
            {
                wztext = "";
                qwwz = "";
            }
            // Only HTML containing one of two image-host markers past its first character gets a
            // non-empty result. That result is the HTML followed by each matching list block.
            if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
            {
                // Each match runs from a "<ul" to the nearest "</ul>".
                string expression = "<ul[\\s\\S]*?</ul>"; ;
                MatchCollection wmms = Regex.Matches(ailibaba_html, expression, RegexOptions.IgnoreCase); ;
                if (wmms.Count > 0)
                {
                    for (int i = 0; i < wmms.Count; i++)
                    {
                        // A block is appended only if it contains the url's item id, the second
                        // host name and "jpg", each found past the block's first character.
                        if (wmms[i].Value.IndexOf(get_itemid(url)) > 0)
                        {
                            if (wmms[i].Value.IndexOf("c.aliimg.com") > 0)
                            {
                                if (wmms[i].Value.IndexOf("jpg") > 0)
                                {
                                    qwwz = qwwz + wmms[i];
                                }
                            }
                        }
                    }
                }
                wztext = qwwz + wztext;
            }
            return wztext;

        }


        #region    B_zhanshi

        public string B_zhanshi(string shtml, string url)
        {
            string wztext = "";
            string qwwz = shtml;

            // Returns the main-image region between two marker sets only when the page mentions
            // the image host past its first character; otherwise it returns "".
            if (shtml.IndexOf(".yihaodianimg.com") > 0)
            {
                wztext = tiqu(qwwz, "<!--左侧主图区域-->{tld}mod_detail_preview{tld}jsproCrumb", "product_rel{tld}<!-- btm start -->");

            }


            return wztext;

        }

        #endregion



        #region A_zhutu

        public string A_zhutu(string shtml, string kuid)
        {
            string wztext = "";
            string qwwz = shtml;

            // Narrows to the colour block as itemhj does, then takes the entry from the given
            // attribute id up to "</li>" or "</sub>".
            qwwz = tiqu(shtml, "mod_detailInfo_promotion{tld}colorTag{tld}<dt>颜色</dt>", "<!--选口味-->{tld}</ul>");
            wztext = tiqu(qwwz, "attrValueId=\"" + kuid + "\"{tld}attrValueName", "</li>{tld}</sub>");

            // Because tiqu skips missing markers, an absent id lets the cut start at the first
            // "attrValueName" instead. Results over 2000 characters become "".
            if (wztext.Length > 2000)
            {
                wztext = "";
            }

            return wztext;

        }

        private string pd_changfu(string stre)
        {
            // Returns "" for text over 300 characters and the text otherwise. It is applied to ids
            // cut out by tiqu.
            if (stre.Length > 300)
            {
                return "";
            }
            return stre;
        }


        #endregion


        #region C_miaoshu

        public string C_miaoshu(string shtml, string url)
        {
            string wztext = shtml;
            // The text is searched for description images in three ways, moving on while no "jpg"
            // appears past the first character: the description region of the page, the text after
            // "proDescVideo", and a separate request.
            wztext = tiqu(shtml, "<!--商品规格-->{tld}{id=\"detail_desc_content\"}{tld}<!--商品规格-->{tld}haigouDescPic{tld}inshopRightTop{tld}proDescVideo", "buyer_experience{tld}detail_desc_fwcl{tld}canReturnCont");
            wztext = tiqu(shtml, "<!--商品规格-->{tld}haigouDescPic{tld}inshopRightTop{tld}proDescVideo", "buyer_experience{tld}detail_desc_fwcl{tld}canReturnCont");


            if (wztext.IndexOf("jpg") < 1)
            {
                wztext = tiqu(shtml, "proDescVideo", "");

                wztext = tiqu(shtml, "proDescVideo", "javascript{tld}");
            }
            if (wztext.IndexOf("jpg") < 1)
            {
                // merchantId and productId are read from the value attribute that follows each
                // name. pd_changfu blanks them when the cut returned long text.
                string Sstoretype = tiqu(shtml, "merchantId", "/>");
                Sstoretype = pd_changfu(tiqu(Sstoretype, "value=\"", "/>{tld}\""));

                string productId = tiqu(shtml, "id=\"productId\"", "/>");
                productId = pd_changfu(tiqu(productId, "value=\"", "/>{tld}\""));

                // The file-time number makes the guid, and so the request URL, differ on each
                // call.
                string guid = "C"+DateTime.Now.ToFileTime().ToString();


                string newhtmlde = "" + "htt";

                newhtmlde = newhtmlde + "ps://item.yhd.com/item/ajax/ajaxProdDescTabView.do?callback=detailProdDesc.prodDescCallback";
                newhtmlde = newhtmlde + "&merchantId=" + Sstoretype+ "&productID=" + productId + "&guid=" + guid;
                // The request URL itself is kept as the first line of the returned text.
                wztext = newhtmlde  + Environment.NewLine + pub.HttpWebRequestutf8(newhtmlde);

                // Unescapes the response: escaped quotes and slashes first, then "\r\n" before the
                // lone "\r" and "\n". Doing the pair first makes each escaped pair one newline
                // rather than two.
                wztext = wztext.Replace("\\\"", "\"");
                wztext = wztext.Replace("\\/", "/");
                wztext = wztext.Replace("\\r\\n", Environment.NewLine);
                wztext = wztext.Replace("\\r", Environment.NewLine);
                wztext = wztext.Replace("\\n", Environment.NewLine);
                // "{teshu}" is appended to mark text that came from the separate request.
                wztext = wztext.Replace("original=\"http", "src=\"http") + "{teshu}";
                wztext = tiqu(wztext, "proDescVideo", "");
                wztext = tiqu(wztext, "proDescVideo", "");


            }
            // Two fixed image names are replaced with non-image names. jpg_to_url needs an image
            // extension, so those URLs are no longer collected.
            wztext = wztext.Replace("ChEi2lj4TqGAOjXwAAAbSq83IXA88700.png", "del.html");
            wztext = wztext.Replace("ChEi11jziUSAOkn4AABJ2dwtrSw01400.jpg", "del2.html");
            return wztext;

        }

        #endregion




        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public string zhuanma(string newtext)
        {
            /*
            * < = \u003c
            * > = \u003e
            * = = \u003d
            */
            newtext = newtext.Replace("\\u003e", ">");
            newtext = newtext.Replace("\\u003c", "<");
            newtext = newtext.Replace("\\u003d", "=");

            return newtext;
        }

        /// <summary>
        ///  检查内容 
        /// </summary>
        /// <param name="newtext">内容</param>
        /// <param name="url">网址</param>
        /// <returns></returns>
        public string cheackneirong(string newtext, string url)
        {
            // Lazy "src2=" attributes become "src=", like "data-lazyload=" below when "howdesc" is
            // present.
            newtext = newtext.Replace("src2=", "src=");

            string strRegex = @"<a\s*[^>]*>([\s\S]+?)</a>";//搜索替换a标签
            string nid = get_itemid(url);
            // NUL, CR and LF each become two spaces, and backslashes are dropped, leaving
            // single-line text for the anchor pattern.
            newtext = newtext.Replace("\0", "  ");
            newtext = newtext.Replace("\r", "  ");
            newtext = newtext.Replace("\n", "  ");
            newtext = newtext.Replace("\\", "");
            if (newtext.IndexOf("howdesc") > 0)
            {
                newtext = newtext.Replace("data-lazyload=", "src=");
            }

            MatchCollection Matchesaaa = Regex.Matches(newtext, strRegex, RegexOptions.IgnoreCase);
            for (int jij = 0; jij < Matchesaaa.Count; jij++)
            {
                // Only anchors longer than 23 characters are checked, and only when the item id is
                // non-empty and under 80 characters.
                if (nid != "" && Matchesaaa[jij].Value.Length - 3 > 20 && nid.Length < 80)
                {
                    strRegex = Matchesaaa[jij].Value;
                    // An anchor is removed whole, tag and inner text, wherever it occurs, if it
                    // has "product" and an absolute href. Links to this item by ?id=, &id= or
                    // "<id>.html", and in-page "#" links, are kept.
                    if ((strRegex.IndexOf("product.suning.com") > 0 || strRegex.IndexOf("product") > 0) && strRegex.IndexOf("href=\"http") > 0)
                    {
                        if (!(strRegex.IndexOf("&id=" + nid) > 0 || strRegex.IndexOf("?id=" + nid) > 0 || strRegex.IndexOf("href=\"#") > 0 || strRegex.IndexOf(nid + ".html") > 0))
                        {
                            newtext = newtext.Replace(Matchesaaa[jij].Value, "");
                        }
                    }
                }
            }
            return newtext;
        }

        /// <summary>
        /// 此URL是否为网址
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool Validatedata(string input)
        {
            // True if any part of input looks like an http or https URL; the match need not cover
            // the whole string.
            return Regex.IsMatch(input, @"http(s)?://([\w+\.])+[\w-]+(//[\w-.//?%&=]*)?");
        }

        /// <summary>
        /// 一号店获取宝贝ID
        /// </summary>
        /// <param name="url">网址</param>
        /// <returns></returns>
        public string get_itemid(string url)
        {
            string nid = null;
            // URLs on the item host are rewritten into an id query. Example:
            // ".../item/12345.html?x=1" is cut before "?", the path loses "item/", the id gets
            // "?&id=" in front, and ".html" becomes "&", giving ".../?&id=12345&&".
            if (url.IndexOf("item.yhd.com/") > 0)
            {
                url = tiqu(url, "", "?{tld}&");

                url = System.Text.RegularExpressions.Regex.Replace(url, "item.yhd.com/item/", "item.yhd.com/", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, "item.yhd.com/", "item.yhd.com/?&id=", RegexOptions.IgnoreCase);
                url = System.Text.RegularExpressions.Regex.Replace(url, ".html", "&", RegexOptions.IgnoreCase);
                url = url + "&";
            }
            int wzkaishiA = 0;
            // Looks for "?id=" first, then "&id=", each only past index 0. nid is everything after
            // the 4-character key.
            wzkaishiA = url.IndexOf("?id=");
            if (wzkaishiA <= 0)
                wzkaishiA = url.IndexOf("&id=");
            if (wzkaishiA > 0)
            {
                nid = url.Substring(wzkaishiA + 4, url.Length - wzkaishiA - 4);
            }


            // The appended "&" guarantees an end marker. Cutting at the first "&" turns "12345&&&"
            // into "12345".
            nid = nid + "&";

            int wzjieshu = nid.IndexOf("&");
            if (wzjieshu > 1)
            {
                nid = nid.Substring(0, wzjieshu);
            }

            wzjieshu = nid.IndexOf("&");
            if (wzjieshu > 0)
            {
                nid = nid.Substring(0, wzjieshu - 1);
            }

            // Leftover "&" and "#" are removed. An empty result, including a url with no id key,
            // becomes null.
            nid = nid.Replace("&", "");
            nid = nid.Replace("#", "");


            if (nid == "")
            {
                nid = null;
            }
            return nid;
        }

        /// <summary>
        /// 获取网站路径  从http开始
        /// </summary>
        /// <param name="path_df"></param>
        /// <returns></returns>
        public string base_mulu(string path_df, string url)
        {
            string baselink = null;
            string nid = get_itemid(url);
            string lujing = null;
            baselink = get_baselink(url);
            // Example: path_df "D:\out\" with label L and id 12345 gives "D:\out\\L_12345\"; the
            // Replaces collapse it to "D:\out\L_12345\". Folder-creation errors are swallowed, so
            // the path is returned even if it was not created.
            lujing = path_df + "\\" + baselink + "_" + nid + "\\";
            lujing = lujing.Replace("\\\\", "\\");
            lujing = lujing.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(lujing);
            }
            catch
            { }

            return lujing;
        }


        /// <summary>
        /// 判断网址来源
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string get_baselink(string url)
        {
            string baselink = null;
            // Urls containing the item site's domain get one label and all others get the fallback
            // label. base_mulu uses the label as a folder-name prefix.
            if (url.IndexOf(".yhd.com") >= 0)
                baselink = "Yhd";
            else
                baselink = "未知";


            return baselink;
        }

        /// <summary>
        /// 双编码JPG顺延图片地址
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public string jpgtofilename(string newtext)
        {

            // Text under 20 characters gives "".
            if (newtext.Length < 20)
            {
                return "";
            }

            string iijj = "";
            string htmlout = "";
            foreach (string tp in System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase))
            {
                iijj = tp;
                if (iijj != "")
                {
                    string[] spss = System.Text.RegularExpressions.Regex.Split(iijj, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int isid = 0; isid < spss.Length; isid++)
                    {
                        if (spss[isid].IndexOf("?") > 0 || spss[isid].IndexOf("?") > 0 || isid == spss.Length - 1)
                        {
                            iijj = spss[isid];
                            break;
                        }
                    }
                    #region 代替符号
                    iijj = iijj.Replace("/", "?");
                    iijj = iijj.Replace("(", "?");
                    iijj = iijj.Replace(")", "?");
                    // A segment reduced to a lone "?" becomes "_.jpg".
                    if (iijj == "?")
                    {
                        iijj = "_.jpg";
                    }
                    #endregion
                    // Cutting at "?" turns "a.jpg?v=2" into "a.jpg".
                    if (iijj.IndexOf("?") > 0)
                    {
                        iijj = iijj.Substring(0, iijj.IndexOf("?"));
                    }

                }
                // Each non-empty name is followed by a newline, including the last, so callers
                // read lengths with that newline counted.
                if (iijj != "")
                {
                    htmlout = htmlout + iijj + Environment.NewLine;
                }
            }


            return htmlout;
        }

        /// <summary>
        /// 搜索代码中所有地址
        /// </summary>
        /// <param name="newtext">源代码</param>
        /// <param name="baohan">必须带会的字符</param>
        /// <param name="weiba">给图片加到尾巴</param>
        /// <returns></returns>
        public string jpg_to_url(string newtext, string baohan, string weiba)
        {

            // Small size prefixes are rewritten to "s800x800_" before URLs are collected.
            newtext = newtext.Replace("s50x50_", "s800x800_");
            newtext = newtext.Replace("s30x30_", "s800x800_");
            newtext = newtext.Replace("s360x360_", "s800x800_");
            newtext = newtext.Replace("s60x60_", "s800x800_");
            newtext = newtext.Replace("s120x120_", "s800x800_");
            newtext = newtext.Replace("s115x115_", "s800x800_");

            string urer = "";
            // Line breaks are removed so the text is one line when matches are collected.
            newtext = newtext.Replace("\r", "");
            newtext = newtext.Replace("\n", "");

            A0daohang ald = new A0daohang();

            // URLs are collected only when "http" occurs at index 1 or later.
            if (newtext.IndexOf("http") > 0)
            {


                // Each match runs lazily from "http" to the first quote, caret or whitespace
                // character. That closing character is part of the match and is dropped below.
                string expression = @"http(.*?)['""^\s]";

                MatchCollection wmms = Regex.Matches(newtext, expression, RegexOptions.IgnoreCase);

                for (int i = 0; i < wmms.Count; i++)
                {
                    string wmmjps = wmms[i].Value.ToLower();
                    // Only matches naming an image extension, checked in lower case, are used.
                    if (wmmjps.IndexOf(".jpg") > 0 || wmmjps.IndexOf(".gif") > 0 || wmmjps.IndexOf(".tif") > 0 || wmmjps.IndexOf(".png") > 0 || wmmjps.IndexOf(".bmp") > 0 || wmmjps.IndexOf(".jpeg") > 0)
                    {



                        int wmmlen = wmms[i].Value.Length;
                        wmmlen = wmmlen - 1;
                        string ejzfc = wmms[i].Value.Substring(0, wmmlen);



                        if (wmmlen > 5)
                        {
                            // Looks in the file name for a dot-bounded run of 4 to 15 word
                            // characters. If it contains "Q90" or "x", that run is replaced by one
                            // dot. Example: "a.jpg_400x400.jpg" becomes "a.jpg".
                            string expression1 = @"[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
                            MatchCollection wmms1 = Regex.Matches(jpgtofilename(ejzfc), expression1, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            if (wmms1.Count > 0)
                            {
                                expression1 = wmms1[0].Value.ToString() + "jjjjjjj";
                                if (expression1.IndexOf("Q90") >= 0 || expression1.IndexOf("x") >= 0 || expression1.IndexOf("jpg") >= 0)
                                {
                                    ejzfc = ejzfc.Replace(wmms1[0].Value, ".");
                                }
                            }


                            // A URL is added only if its file name, with its trailing newline, is
                            // over 20 characters and is not found past the start of the list built
                            // so far.
                            if (jpgtofilename(ejzfc).Length > 20 && urer.IndexOf(jpgtofilename(ejzfc)) < 1)
                            {
                                urer = ald.qutouwei(urer + Environment.NewLine + ejzfc, Environment.NewLine, Environment.NewLine);
                            }
                        }
                    }





                }
            }



            // Size suffixes such as "_50x50." become ".", then doubled dots collapse.
            urer = urer.Replace("_58*82.", ".");
            urer = urer.Replace("_50x50.", ".");
            urer = urer.Replace("_60x60.", ".");
            urer = urer.Replace("_70x70.", ".");
            urer = urer.Replace("_80x80.", ".");
            urer = urer.Replace("_115x115.", ".");
            urer = urer.Replace("_60x60.", ".");
            urer = urer.Replace("_60x60.", ".");
            urer = urer.Replace("_400x400.", ".");
            urer = urer.Replace("_40x40.", ".");
            urer = urer.Replace("_800x800.", ".");
            urer = urer.Replace("_100x100.", ".");
            urer = urer.Replace("_120x120", ".");
            urer = urer.Replace("_332*464", ".");
            urer = urer.Replace("_600x600", ".");


            urer = urer.Replace("..", ".");
            urer = urer.Replace("..", ".");

            if (urer != null)
            {


                // Blank lines collapse, and the "{end}" and "{str}" sentinels trim up to two
                // trailing and two leading newlines, as in Save_filename.
                urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                if (urer != null)
                {
                    urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

                    urer = (urer + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    urer = (urer + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    urer = (urer + "{end}").Replace("{end}", "");

                    urer = ("{str}" + urer).Replace("{str}" + Environment.NewLine, "{str}");
                    urer = ("{str}" + urer).Replace("{str}" + Environment.NewLine, "{str}");
                    urer = urer.Replace("{str}", "");
                }
            }

            // Tags every line with ",spt" plus weiba: once at the end and once before each
            // newline, with doubled tags undone. Example: "u1\r\nu2" with "00_red" gives
            // "u1,spt00_red\r\nu2,spt00_red".
            if (weiba != "" && weiba != null)
            {
                weiba = weiba.Replace(Environment.NewLine, "");
                weiba = weiba.Replace("\n", "");
                weiba = weiba.Replace("\r", "");
                urer = urer + ",spt" + weiba;
                urer = urer.Replace(Environment.NewLine, ",spt" + weiba + Environment.NewLine);
                urer = urer.Replace(",spt" + weiba + ",spt" + weiba, ",spt" + weiba);
                urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                urer = urer.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            }



            // A result with no "/" past its first character becomes null. This includes an empty
            // list, which would otherwise be just the tag.
            if (urer.IndexOf("/") < 1)
            {
                urer = null;
            }




            return urer;
        }
        /// <summary>
        /// 根据商品ID抓取对应ID文字
        /// </summary>
        /// <param name="spSkuId">商品ID</param>
        /// <param name="spColorSize">颜色</param>
        /// <param name="SkuId">要提取的ID</param>
        /// <returns></returns>
        public string yschoose(string[] spSkuId, string[] spColorSize, string SkuId)
        {
            // Returns the colour at the same index as SkuId, or "" if SkuId is absent. spColorSize
            // must be at least as long as that index.
            string htmlout = "";

            for (int i = 0; i < spSkuId.Length; i++)
            {
                if (SkuId == spSkuId[i])
                {
                    htmlout = spColorSize[i];
                    break;
                }

            }

            // Characters that Windows forbids in file names are removed, because the result
            // becomes part of a file name. Example: "red/blue" gives "redblue".
            htmlout = htmlout.Replace("?", "");
            htmlout = htmlout.Replace(":", "");
            htmlout = htmlout.Replace(">", "");
            htmlout = htmlout.Replace("|", "");
            htmlout = htmlout.Replace("<", "");
            htmlout = htmlout.Replace("\"", "");
            htmlout = htmlout.Replace("\\", "");
            htmlout = htmlout.Replace("/", "");
            htmlout = htmlout.Replace("*", "");
            htmlout = htmlout.Replace(":", "");

            return htmlout;
        }
    }
}
