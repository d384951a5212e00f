/*
 * Turns fetched product-page HTML into picture address lists, local file names, folder names and a
 * tab-separated listing row, and also holds a few debug file writers. Nearly every step goes
 * through tiqu, which returns the text between start and end markers; each marker may list
 * alternatives joined by {tld}. Helpers pass data to each other as line-separated strings carrying
 * tokens such as {ok123}, {t} and {td}. In nr_lists, jpg_to_url collects the addresses of each
 * block, Save_filename numbers a name for each line, and tihuan rewrites the description to point
 * at the saved files. The paired lists are left in pub.fie_ddr and pub.fie_name, and shared state
 * lives in members of usr, pub and loadfile.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace allanor
{
/// <summary>
/// Its only state is the two header strings that csvwrite uses; every other member works on its
/// arguments and on members of usr, pub and loadfile.
/// </summary>
class A0Fc
{
    /// <summary>
    /// Holds 63 comma-separated column keys in the same order as the 63 slots of row123 in
    /// csvwrite, so slot 0 is title, slot 20 description, slot 28 picture and slot 30 skuProps.
    /// csvwrite turns the commas into tabs to make a header line.
    /// </summary>
    string csv_en_string = "title,cid,seller_cids,stuff_status,location_state,location_city,item_type,price,auction_increment,num,valid_thru,freight_payer,post_fee,ems_fee,express_fee,has_invoice,has_warranty,approve_status,has_showcase,list_time,description,cateProps,postage_id,has_discount,modified,upload_fail_msg,picture_status,auction_point,picture,video,skuProps,inputPids,inputValues,outer_id,propAlias,auto_fill,num_id,local_cid,navigation_type,user_name,syncStatus,is_lighting_consigment,is_xinpin,foodparame,features,buyareatype,global_stock_type,global_stock_country,sub_stock_type,item_size,item_weight,sell_promise,custom_design_flag,wireless_desc,barcode,sku_barcode,newprepay,subtitle,cpv_memo,input_custom_cpv,qualification,add_qualification,o2o_bind_service";

    /// <summary>
    /// Holds the matching 63 display names in the same order as csv_en_string. An entry containing
    /// a space still counts as one column, because only commas separate the entries.
    /// </summary>
    string csv_cn_string = "宝贝名称,宝贝类目,店铺类目,新旧程度,省,城市,出售方式,宝贝价格,加价幅度,宝贝数量,有效期,运费承担,平邮,EMS,快递,发票,保修,放入仓库,橱窗推荐,开始时间,宝贝描述,宝贝属性,邮费模版ID,会员打折,修改时间,上传状态,图片状态,返点比例,新图片,视频,销售属性组合,用户输入ID串,用户输入名-值对,商家编码,销售属性别名,代充类型,数字ID,本地ID,宝贝分类,用户名称,宝贝状态,闪电发货,新品,食品专项,尺码库,采购地,库存类型,国家地区,库存计数,物流体积,物流重量,退换货承诺,定制工具,无线详情,商品条形码,sku 条形码,7天退货,宝贝卖点,属性值备注,自定义属性值,商品资质,增加商品资质,关联线下服务";
#region "对HTML代码处理"
        /// <summary>
        /// 处理连接代码
        /// </summary>
        /// <param name="nrshtml"></param>
        /// <param name="pd">passurl onlyurl</param>
        /// <returns></returns>
        public string nr_pd_link_shtml(string nrshtml, string pd, string url)
        {
            // Splits the HTML on each closing anchor and rebuilds it in two forms: "passurl" and
            // "onlyurl". Any other mode returns the input unchanged. Each output is built from the
            // processed pieces alone, and "passurl" ends with the text after the last anchor.
            A0daohang altw = new A0daohang();
            string s = nrshtml;
            string s0;
            string s2;
            s0 = "";
            s2 = "";
            // This split ignores case, so "</A>" also splits. Every piece except the last loses
            // its closing tag to the split and gets it back below before it is kept or passed on.
            string[] sorsplit = Regex.Split(nrshtml, "</a>", RegexOptions.IgnoreCase);
            string[] s0split = new string[sorsplit.Length];
            string[] s2split = new string[sorsplit.Length];
            string tiqutext;
            // The last split piece has no closing anchor after it, so it is not processed here;
            // "passurl" gets it as it is below.
            for (int i = 0; i < sorsplit.Length - 1; i++)
            {
                // The link is the text after "href=" and its quote, up to the first quote, space
                // or '>'.
                tiqutext = tiqu(sorsplit[i], "href=\"{tld}href='{tld}href=","");
                tiqutext = tiqu(tiqutext, "", "\"{tld}'{tld} {tld}>");

                string baselinkxx = altw.get_baselink(tiqutext);
                string altwitemid = altw.get_itemid(tiqutext);
                // A piece counts as a link only when both A0daohang lookups on its address return
                // non-empty text. The single | evaluates all four tests; comparing null with ""
                // does not throw. A piece that is not a link stays whole in passurl output and
                // disappears from onlyurl output.
                if ((baselinkxx == null | baselinkxx == "" | altwitemid == null) | altwitemid == "")
                {
                    s0split[i] = sorsplit[i] + "</a>";
                    s2split[i] = "";
                }
                else
                {
                    // Each link piece goes to nr_pd_link_shtml_y twice: passurl keeps the text
                    // around the anchor, and onlyurl keeps only the rebuilt anchor. For "see <a
                    // href=\"p\">P" plus "</a>", the two results are "see " and
                    // "<a>href=\"p\">P</a>".
                    s0split[i] = nr_pd_link_shtml_y(sorsplit[i] + "</a>", "passurl", "");
                    s2split[i] = nr_pd_link_shtml_y(sorsplit[i] + "</a>", "onlyurl", "");
                }
            }
            // Joins the pieces in the order they appear in the page, so the links and the text
            // between them keep their sequence.
            for (int i = 0; i < sorsplit.Length - 1; i++)
            {
                s0 += s0split[i];
                s2 += s2split[i];
            }
            s0 += sorsplit[sorsplit.Length - 1];

            if (pd == "passurl")
            {
                s = s0;
            }
            else if (pd == "onlyurl")
            {
                s = s2;
            }
            else
            {
                return nrshtml;
            }
            return s;
        }
        /// <summary>
        /// 处理连接代码
        /// </summary>
        /// <param name="nrshtml"></param>
        /// <param name="pd">passurl onlyurl</param>
        /// <returns></returns>
        public string nr_pd_link_shtml_y(string nrshtml, string pd, string url)
        {
            // Takes anchors out of the text, one or two per pass, and records each body as "<a>" +
            // body + "</a>". The remaining text is the passurl result and the record is the
            // onlyurl result. A body is everything between "<a " (or "<a>") and "</a>", attributes
            // included, so a rebuilt anchor carries its attributes as plain text after "<a>".
            A0daohang altw = new A0daohang();
            string s = nrshtml;
            string s0;
            string s2;
            s0 = "";
            s2 = nrshtml;
            // Stops after 100 passes, so one call takes at most about 200 anchors.
            for (int i = 0; i < 100; i++)
            {
                // tiqu keeps the text after the last "<a ", then after the last "<a>" within that,
                // and ends at the first "</a>". When no "<a" is left it returns the whole
                // remaining text, so anchor-free input such as "hello" comes back from onlyurl as
                // "<a>hello</a>".
                string sss = tiqu(s2, "<a {tld}<a>", "</a>");
                s2 = s2.Replace("<a " + sss + "</a>", "");
                s2 = s2.Replace("<a>" + sss + "</a>", "");
                s2 = s2.Replace("<a</a>", "");

                s0 = s0 + "<a>" + sss + "</a>";
                // The second take looks only at the text before the first remaining "</a>" and
                // keeps what follows its last anchor opening. This lifts the anchor that closes
                // first, while the first take lifts the one that opens last.
                string ss = tiqu(s2, "", "</a>");
                ss = tiqu(ss, "<a {tld}<a>", "");
                ss = tiqu(ss, "<a ", "");
                s2 = s2.Replace("<a " + ss + "</a>", "");
                s2 = s2.Replace("<a>" + ss + "</a>", "");
                // The "111" prefix moves any hit to index 3 or more, so > 1 means a closing tag is
                // still present. The second anchor is recorded only in that case, and the < 1 test
                // below ends the loop once no closing tag is left.
                if (("111" + s2).IndexOf("</a>") > 1)
                {
                    s0 = s0 + "<a>" + ss + "</a>";
                }
                if (("111" + s2).IndexOf("</a>") < 1)
                {
                    break;
                }
            }
            if (pd == "passurl")
            {
                s = s2;
            }
            else if (pd == "onlyurl")
            {
                s = s0;
            }
            else
            {
                return nrshtml;
            }
            return s;
        }
        /// <summary>
        /// 对图片连接进行
        /// </summary>
        /// <param name="newtext"></param>
        /// <returns></returns>
        public string pailiejpg(string newtext)
        {
            // Collects picture addresses from raw text into a line-separated list. A regex finds
            // each "http" address, only picture extensions are kept, size suffixes are trimmed,
            // and addresses with a "._" tail are cut back to a plain .jpg form. Blank lines are
            // then collapsed and line breaks at both ends are trimmed. Unlike jpg_to_url, this
            // method keeps repeated addresses.
            string guizenextfjtxt = "";
            string tx = "";
            // Each line end becomes a quote and one more quote is appended. That way every
            // address, including one that ends a line or the whole text, is followed by a
            // character the regex below treats as its end.
            newtext = newtext.Replace("\r\n", "\"") + "\"";
            // The two accented-letter entities become their percent-encoded forms so they stay
            // part of an address. Below, a 50x50 thumbnail ending is turned back into the plain
            // .jpg address.
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            // Text under 20 characters, counting the added quote, gives an empty list.
            if (newtext.Length < 20)
            {
                return "";
            }

            if (newtext.IndexOf("http") >= 0)
            {
                // Lazily matches from "http" to the first quote, apostrophe, caret or whitespace.
                // Because ^ is not first inside the class, it is a literal caret. The match
                // includes that end character, which is cut off below.
                string guizhehtml = "http(.*?)['\"^\\s]";
                MatchCollection zhehtml = Regex.Matches(newtext, guizhehtml, RegexOptions.IgnoreCase);
                for (int s = 0; s < zhehtml.Count; s++)
                {
                    string s0 = zhehtml[s].Value.ToLower();
                    // Keeps a match when its lower-case text has a .jpg, .gif, .tif, .png or .jpeg
                    // past index 0, has no .bmp, and lacks "product/small/". The "+++" prefix
                    // moves any hit to index 3 or more, so < 1 means absent.
                    if ((s0.IndexOf(".jpg") > 0 || s0.IndexOf(".gif") > 0 || s0.IndexOf(".tif") > 0 || s0.IndexOf(".png") > 0 || s0.IndexOf(".jpeg") > 0) && s0.IndexOf(".bmp") < 0 && ("+++" + s0).IndexOf("product/small/") < 1)
                    {
                        // Drops the end character the regex included. Matches of six characters or
                        // fewer, counting that character, are skipped.
                        int s2 = zhehtml[s].Value.Length;
                        s2--;
                        tx = zhehtml[s].Value.Substring(0, s2);

                        if (s2 > 5)
                        {
                            // Removes the 400x400 size part, so "a.jpg_400x400.jpg" becomes
                            // "a.jpg".
                            tx = tx.Replace(".jpg_400x400.", ".");
                            int s4 = jpgtofilename(tx).Length;
                            if (tx.IndexOf("{ok123}") > 0)
                            {
                                // Everything from {ok123} on is cut off, so the list holds only
                                // the address itself.
                                tx = Regex.Split(tx, "{ok123}", RegexOptions.IgnoreCase)[0];
                            }
                            guizenextfjtxt = guizenextfjtxt + tx + Environment.NewLine;
                        }

                    }
                }
            }
            if (guizenextfjtxt != null)
            {
                string splitlinktext = "";
                string filenamethesameok_ = "";
                string[] s = Regex.Split(guizenextfjtxt, Environment.NewLine, RegexOptions.IgnoreCase);
                for (int s0 = 0; s0 < s.Length; s0++)
                {
                    int _ = s[s0].IndexOf("._");
                    if (_ > 10)
                    {
                        string savefilename = s[s0].Substring(0, _);
                        string savefilename_maxull = s[s0].Substring(7, _ - 7);
                        filenamethesameok_ = filenamethesameok_ + Environment.NewLine + savefilename + ".jpg";
                        splitlinktext = splitlinktext + savefilename + ".jpg";
                    }
                    else if (s[s0].Length > 15)
                    {
                        string savefilename = s[s0].Substring(0, s[s0].Length - 4);
                        string savefilename_maxull = s[s0].Substring(7, s[s0].Length - 4 - 7);

                        filenamethesameok_ = filenamethesameok_ + Environment.NewLine + s[s0];
                        splitlinktext = splitlinktext + s[s0];
                    }
                }
                // If no line passed the second pass, the first list is kept unchanged.
                if (filenamethesameok_ != "")
                {
                    guizenextfjtxt = filenamethesameok_;
                }



            }
            if (guizenextfjtxt != null)
            {
                //合并错误空格
                guizenextfjtxt = guizenextfjtxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (guizenextfjtxt != null)
                {
                    //清除错误空格
                    guizenextfjtxt = guizenextfjtxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    //清除错误空格
                    guizenextfjtxt = guizenextfjtxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    //清除错误空格
                    guizenextfjtxt = (guizenextfjtxt + "{end}").Replace(Environment.NewLine + "{end}", "{end}");

                    //清除错误空格
                    guizenextfjtxt = (guizenextfjtxt + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    //清除错误空格
                    guizenextfjtxt = (guizenextfjtxt + "{end}").Replace("{end}", "");
                    // The {end} steps above append a token so that a replace can match only a line
                    // break at the very end. The {str} prefix does the same for a line break at
                    // the very start. Two rounds each trim up to two leading and two trailing
                    // breaks before the tokens are removed.
                    guizenextfjtxt = ("{str}" + guizenextfjtxt).Replace("{str}" + Environment.NewLine, "{str}");
                    //清除错误空格
                    guizenextfjtxt = ("{str}" + guizenextfjtxt).Replace("{str}" + Environment.NewLine, "{str}");
                    guizenextfjtxt = guizenextfjtxt.Replace("{str}", "");

                }

            }
            // Consecutive lines holding the marker picture address are folded together. Each pass
            // merges pairs, so a run of three needs two passes, and four passes reduce any run of
            // up to sixteen to one line.
            string tulaodijtpgurl = "http://marker.example/progress.jpg";
            guizenextfjtxt = guizenextfjtxt.Replace(tulaodijtpgurl + Environment.NewLine + tulaodijtpgurl, tulaodijtpgurl);
            guizenextfjtxt = guizenextfjtxt.Replace(tulaodijtpgurl + Environment.NewLine + tulaodijtpgurl, tulaodijtpgurl);
            guizenextfjtxt = guizenextfjtxt.Replace(tulaodijtpgurl + Environment.NewLine + tulaodijtpgurl, tulaodijtpgurl);
            guizenextfjtxt = guizenextfjtxt.Replace(tulaodijtpgurl + Environment.NewLine + tulaodijtpgurl, tulaodijtpgurl);
            return guizenextfjtxt;
        }
        string jpg_url_guanlian(string imglink001, string mainurl)
        {
            // Returns the address followed by a line break, or "" to drop it. When the page
            // address contains the text checked for past index 0, only addresses containing
            // "_original." are kept.
            string tgtxt = "";
            bool pdmaxoriginal = true;

            if (mainurl.IndexOf("joom") > 0)
            {
                pdmaxoriginal = imglink001.IndexOf("_original.") > 0;
            }

            if (pdmaxoriginal)
            {
                tgtxt = tgtxt + imglink001 + Environment.NewLine;
            }
            return tgtxt;
        }
        public string jpg_to_url(string newtext, string uurl)
        {
            // Harvests addresses the same way as pailiejpg, with more clean-up per address, and
            // removes repeats; nr_lists uses it for each picture block. Besides quotes and
            // whitespace, a closing bracket also ends an address, and escaped ampersands are
            // decoded. Each kept address then goes through jpg_url_guanlian, so the page address
            // can filter it.
            string guizenextfjtxt = "";
            string tx = "";
            newtext = newtext.Replace("\r\n", "\"") + "\"";
            newtext = newtext.Replace("&atilde;", "%C3%A3");
            newtext = newtext.Replace("&ccedil;", "a%C3%A7");
            newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
            // A ")" becomes a quote, so an address inside CSS url(...) ends at the bracket.
            newtext = newtext.Replace(")", "\"");
            newtext = newtext.Replace("&amp;", "&");


            newtext = newtext.Replace("&amp;", "&");
            if (newtext.Length < 20)
            {
                return "";
            }

            // The scan runs only when the first "http" found is past index 0.
            if (newtext.IndexOf("http") > 0)
            {
                string guizhehtml = "http(.*?)['\"^\\s]";
                MatchCollection zhehtml = Regex.Matches(newtext, guizhehtml, RegexOptions.IgnoreCase);
                for (int s = 0; s < zhehtml.Count; s++)
                {
                    string s0 = zhehtml[s].Value.ToLower();
                    string gh = "";
                    // For addresses containing the host text checked here, the final character of
                    // the match is tested. When the test passes, "?.jpg" is added to the text
                    // checked for an extension, and gh carries the same suffix onto the kept
                    // address.
                    if ((zhehtml[s].Value ?? "").IndexOf("ecombdimg") > 0)
                    {
                        string lastChar = zhehtml[s].Value.Substring(zhehtml[s].Value.Length - 1, 1);
                        if (F.to32("1" + lastChar, 0) > 0 | lastChar == "0")
                        {
                            s0 = zhehtml[s].Value + "?.jpg";
                            gh = "?.jpg";
                        }
                    }
                    if ((s0.IndexOf(".jpg") > 0 || s0.IndexOf(".gif") > 0 || s0.IndexOf(".tif") > 0 || s0.IndexOf(".png") > 0 || s0.IndexOf(".jpeg") > 0) && s0.IndexOf(".bmp") < 0 && ("+++" + s0).IndexOf("product/small/") < 1)
                    {
                        int s2 = zhehtml[s].Value.Length;
                        s2--;
                        tx = zhehtml[s].Value.Substring(0, s2);

                        if (s2 > 5)
                        {
                            tx = tx.Replace(".jpg_400x400.", ".");
                            int s4 = jpgtofilename(tx).Length;
                            // When the whole input contains "{show}{ok123}", the {ok123} tails
                            // stay on the addresses; otherwise they are cut off.
                            if (!(newtext.IndexOf("{show}{ok123}") > 1))
                            {
                                if (tx.IndexOf("{ok123}") > 0)
                                {
                                    tx = Regex.Split(tx, "{ok123}", RegexOptions.IgnoreCase)[0];
                                }
                            }
                            string txx = tx + gh;
                            // From here on, "&" and "?" are written as {a69} and {w69}. Only the
                            // branch below turns them back, so other addresses are returned still
                            // holding these tokens. For example, "a.jpg?x=1" comes back as
                            // "a.jpg{w69}x=1".
                            txx = txx.Replace("&", "{a69}");
                            txx = txx.Replace("?", "{w69}");
                            // Runs only when the address contains the literal text "{a6999}" past
                            // index 1 and {w69} is absent or only at its very start. The branch
                            // puts {w69} before the first {a69}, so once the tokens are restored
                            // the first "&" follows a new "?".
                            if (txx.IndexOf("{a6999}") > 1 & txx.IndexOf("{w69}") < 1)
                            {
                                string[] pieces = Regex.Split(txx, "{a69}", RegexOptions.IgnoreCase);
                                txx = ("{st}" + txx).Replace("{st}" + pieces[0], pieces[0] + "{w69}");
                                txx = txx.Replace("{a69}", "&");
                                txx = txx.Replace("{w69}", "?");


                                // The .jpg, .jpeg and .gif checks each keep the text up to the
                                // first "ext?" and drop the rest. For example, "h/a.jpg?&x" ends
                                // as "h/a.jpg", because the re-added "?" is removed along with the
                                // {xend} token.
                                string guolu = ".jpg?";
                                if (txx.IndexOf(guolu) > 0)
                                {
                                    txx = tiqu(txx, "", guolu) + guolu + "{xend}";
                                    txx = txx.Replace("?{xend}", "");
                                    txx = txx.Replace("{xend}", "");
                                }
                                guolu = ".jpeg?";
                                if (txx.IndexOf(guolu) > 0)
                                {
                                    txx = tiqu(txx, "", guolu) + guolu + "{xend}";
                                    txx = txx.Replace("?{xend}", "");
                                    txx = txx.Replace("{xend}", "");
                                }
                                guolu = ".gif?";
                                if (txx.IndexOf(guolu) > 0)
                                {
                                    txx = tiqu(txx, "", guolu) + guolu + "{xend}";
                                    txx = txx.Replace("?{xend}", "");
                                    txx = txx.Replace("{xend}", "");
                                }
                                guolu = ".png?";
                                if (txx.IndexOf(guolu) > 0)
                                {
                                    txx = tiqu(txx, "", guolu) + guolu + "{ xend}";
                                    txx = txx.Replace("?{xend}", "");
                                    txx = txx.Replace("{xend}", "");
                                }
                            }
                            string tgtxt = jpg_url_guanlian(txx, uurl);
                            guizenextfjtxt = guizenextfjtxt + tgtxt;

                        }

                    }
                }
            }
            if (guizenextfjtxt != null)
            {
                string splitlinktext = "";
                string filenamethesameok_ = "";
                // Drops repeats. Each line's stem is searched for in all the lines kept so far,
                // joined without separators. The "{Te}" prefix puts any hit at index 4 or more, so
                // <= 3 means the stem has not been kept yet.
                string[] s = Regex.Split(guizenextfjtxt, Environment.NewLine, RegexOptions.IgnoreCase);
                for (int s0 = 0; s0 < s.Length; s0++)
                {
                    int _ = s[s0].IndexOf("._");
                    // For a "._" line, the stem is the address minus its first seven characters,
                    // up to the "._". The kept line is cut at that point and ends in .jpg, as in
                    // pailiejpg.
                    if (_ > 10)
                    {
                        string savefilename = s[s0].Substring(0, _);
                        string savefilename_maxull = s[s0].Substring(7, _ - 7);
                        if (("{Te}" + splitlinktext).IndexOf(savefilename_maxull) <= 3)
                        {
                            filenamethesameok_ = filenamethesameok_ + Environment.NewLine + savefilename + ".jpg";
                            splitlinktext = splitlinktext + savefilename + ".jpg";
                        }
                    }
                    else if (s[s0].Length > 15)
                    {
                        string savefilename = s[s0].Substring(0, s[s0].Length - 4);
                        string savefilename_maxull = s[s0].Substring(7, s[s0].Length - 4 - 7);

                        if (("{Te}" + splitlinktext).IndexOf(savefilename) <= 3)
                        {
                            filenamethesameok_ = filenamethesameok_ + Environment.NewLine + s[s0];
                            splitlinktext = splitlinktext + s[s0];
                        }
                    }
                }
                if (filenamethesameok_ != "")
                {
                    guizenextfjtxt = filenamethesameok_;
                }



            }
            if (guizenextfjtxt != null)
            {
                //合并错误空格
                guizenextfjtxt = guizenextfjtxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                if (guizenextfjtxt != null)
                {
                    //清除错误空格
                    guizenextfjtxt = guizenextfjtxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    //清除错误空格
                    guizenextfjtxt = guizenextfjtxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                    //清除错误空格
                    guizenextfjtxt = (guizenextfjtxt + "{end}").Replace(Environment.NewLine + "{end}", "{end}");

                    //清除错误空格
                    guizenextfjtxt = (guizenextfjtxt + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
                    //清除错误空格
                    guizenextfjtxt = (guizenextfjtxt + "{end}").Replace("{end}", "");
                    guizenextfjtxt = ("{str}" + guizenextfjtxt).Replace("{str}" + Environment.NewLine, "{str}");
                    //清除错误空格
                    guizenextfjtxt = ("{str}" + guizenextfjtxt).Replace("{str}" + Environment.NewLine, "{str}");
                    guizenextfjtxt = guizenextfjtxt.Replace("{str}", "");

                }

            }

            return guizenextfjtxt;
        }


        //http://xxxx/apple.jpg
        //apple.jpg
        public string jpgtofilename(string newtext)
        {
            string m = "";
            string result = "";
            string[] lines = Regex.Split(newtext, Environment.NewLine, RegexOptions.IgnoreCase);
            foreach (string line in lines)
            {
                m = line;
                if (m != "")
                {
                    string[] s = Regex.Split(m, "/", RegexOptions.IgnoreCase);
                    for (int part = 0; part < s.Length; part++)
                    {
                        if (s[part].IndexOf("?") > 0 || s[part].IndexOf("?") > 0 || part == (s.Length - 1))
                        {
                            m = s[part];
                            break;
                        }
                    }
                    // Brackets also become "?", so "a(1).jpg" ends as "a". A segment that reduces
                    // to a single "?" is named "_.jpg".
                    m = m.Replace("/", "?");
                    m = m.Replace("(", "?");
                    m = m.Replace(")", "?");
                    if (m == "?")
                    {
                        m = "_.jpg";
                    }
                    if (m.IndexOf("?") > 0)
                    {
                        m = m.Substring(0, m.IndexOf("?"));
                    }
                }
                if (m != "")
                {
                    result = result + m + Environment.NewLine;
                }
            }
            return result;
        }


#endregion


#region "文本操作"
        public string retrunMMMyDocuments()
        {
            // Returns the Personal (Documents) folder path. The first time that path is under five
            // characters while usr.taotuhtmlmsbox is 0, it instead returns a drive root plus the
            // program's fixed folder name. Setting usr.taotuhtmlmsbox to 1 means later calls with
            // a short path return that path unchanged.
            string mydocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // A path containing both "{s}\" and "ocuments" is treated as unusable and cleared; the
            // "123{a}" prefix puts any hit past index 1.
            if (("123{a}" + mydocuments).IndexOf("{s}\\") > 1 & ("123{a}" + mydocuments).IndexOf("ocuments") > 1)
            {
                mydocuments = "";
            }
            if (mydocuments.Length < 5 && usr.taotuhtmlmsbox == 0)
            {

                usr.taotuhtmlmsbox = 1;

                string mysavepath = "D:\\";
                // The single & evaluates both sides, so loadfile.Createmulu is called for the D:
                // folder even when loadfile.drivesji does not list "{s}D:\". D: is used only when
                // both tests hold, then E: under the same rule, and otherwise the first three
                // characters of the Desktop path, such as "C:\".
                if (!(loadfile.drivesji.IndexOf("{s}D:\\") > 0 & loadfile.Createmulu(mysavepath + "@图老弟淘图")))
                {
                    if (loadfile.drivesji.IndexOf("{s}E:\\") > 0 & loadfile.Createmulu("E:\\@图老弟淘图"))
                    {
                        mysavepath = "E:\\";
                    }
                    else
                    {
                        mysavepath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Substring(0, 3);
                    }
                }
                // When the chosen root has no colon, as with a Desktop under a "\\" path, the root
                // is rebuilt from the first three characters of the Desktop path. The {stmulu}
                // token keeps a leading double backslash while tiqu cuts at the next backslash.
                if (("-----" + mysavepath).IndexOf(":") < 1)
                {
                    mysavepath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Substring(0, 3);
                    mysavepath = ("{st}" + mysavepath).Replace("{st}\\\\", "{stmulu}");
                    mysavepath = tiqu(mysavepath, "", "\\");
                    mysavepath = mysavepath.Replace("{stmulu}", "\\\\");
                }

                mydocuments = mysavepath + "@图老弟淘图";
            }
            return mydocuments;
        }
        public void tsswte(string shtml, string name)
        {
            // Debug dump. It writes the HTML as UTF-8 to a fixed folder on drive D and opens the
            // file with the shell. This happens only while usr.zhongzhicount, which swte also
            // raises, is below 10 after this call's increment.
            usr.zhongzhicount = usr.zhongzhicount + 1;
            if (usr.zhongzhicount < 10)
            {
                System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, Encoding.GetEncoding("utf-8"));
                System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
            }
        }
        public string w1sytemcode()
        {
            // Caches the machine code from systemset.getMNum in usr.sytemcode and recomputes it
            // whenever the stored value is shorter than 30 characters. A failure stores "{err}",
            // which at five characters is retried on the next call.
            if ((usr.sytemcode ?? "").Length < 30)
            {
                try
                {
                    systemset fy = new systemset();
                    usr.sytemcode = fy.getMNum();
                }
                catch
                {
                    usr.sytemcode = "{err}";
                }
            }


            return usr.sytemcode;
        }
        public string ttctdtt(string mingxihtml001)
        {
            // Removes spaces before each "{ttc" and after each "ctt}", so "a   {ttc1ctt}  b"
            // becomes "a{ttc1ctt}b". Each side is handled only when its spaced form is found past
            // the start of the text.
            string sgstr;
            sgstr = mingxihtml001;
            string sshtmll = "{1}" + sgstr;
            if (sshtmll.IndexOf(" {ttc") > 0)
            {
                for (int i = 0; i < 30; i++)
                {
                    if (sshtmll.IndexOf("{ttc") < 0)
                    {
                        break;
                    }
                    else
                    {
                        sgstr = sgstr.Replace("   {ttc", "{ttc");
                        sgstr = sgstr.Replace(" {ttc", "{ttc");
                        sgstr = sgstr.Replace(" {ttc", "{ttc");
                    }
                }
            }
            sshtmll = "E" + sgstr;
            if (sshtmll.IndexOf("ctt} ") > 0)
            {
                for (int i = 0; i < 30; i++)
                {
                    if (sshtmll.IndexOf("ctt}") < 0)
                    {
                        break;
                    }
                    else
                    {
                        sgstr = sgstr.Replace("ctt}    ", "ctt}");
                        sgstr = sgstr.Replace("ctt}  ", "ctt}");
                        sgstr = sgstr.Replace("ctt} ", "ctt}");
                        sgstr = sgstr.Replace("ctt} ", "ctt}");
                    }
                }
            }
            return sgstr;
        }
        public void w(string shtml, string name)
        {
            // With an empty name, a random name is used: "RK" plus a number from 10000 to 99998.
            // swte does the writing.
            if (name == "")
            {
                Random ran = new Random();
                int RandKey = ran.Next(10000, 99999);
                name = "RK" + RandKey.ToString();
            }
            swte(shtml, name);
        }
        public void swte(string shtml, string name)
        {
            // Refreshes the cached machine code and raises the shared call counter. The dump is
            // written and opened only while the counter is below 6 after the increment, and only
            // when the machine code or user name matches one of the fixed values below. The file
            // starts with the counter and the machine code.
            usr.sytemcode = w1sytemcode();
            usr.zhongzhicount = usr.zhongzhicount + 1;
            if (usr.zhongzhicount < 6 && (usr.sytemcode == "DEV-MACHINE-CODE-0001" || usr.sytemcode == "DEV-MACHINE-CODE-0002" || usr.username == "示例用户"))
            {
                System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", usr.zhongzhicount.ToString() + "\n" + usr.sytemcode + "<br<br<br>\n:" + shtml, Encoding.GetEncoding("utf-8"));
                System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
            }
        }
        public string tulaodiguocheng(string set)
        {
            // Puts an image tag for the marker picture in front of each tag starting with "<t",
            // "<d" or "<s", and in front of each "<!--". Closing tags begin with "</" and are left
            // alone, and the inserted "<img" matches none of the later patterns, so each tag gets
            // exactly one marker. tihuanini later turns the marker address into line breaks.
            return set.Replace("<t", "<img src=\"http://marker.example/progress.jpg\"><t").Replace("<d", "<img src=\"http://marker.example/progress.jpg\"><d").Replace("<s", "<img src=\"http://marker.example/progress.jpg\"><s").Replace("<!--", "<img src=\"http://marker.example/progress.jpg\"><!--");

        }
        public string ercitiqu(string urltiqu, string tiqubefore, string tiquend, string ttype)
        {
            // Fetches a page and returns the slice between two markers. The address must start
            // with "http" (the padding keeps Substring valid on short input) and be 21 to 199
            // characters long, otherwise nothing is fetched. ttype "gbk" uses
            // pub.GetHttpWebRequest and any other value uses pub.HttpWebRequestutf8. A failed
            // fetch counts as an empty page.
            string pagehtml = "";

            if ((urltiqu + "SSRRT").Substring(0, 4) != "http")
            {
                urltiqu = "";
            }
            if (urltiqu.Length < 200 && urltiqu.Length > 20)
            {
                try
                {
                    if (ttype == "gbk")
                    {
                        pagehtml = pub.GetHttpWebRequest(urltiqu);
                    }
                    else
                    {
                        pagehtml = pub.HttpWebRequestutf8(urltiqu);
                    }
                }
                catch
                {
                    pagehtml = "";
                }
            }
            // A "<br>" is appended before slicing, so with an empty page the slice is taken from
            // "<br>" alone.
            return tiqu(pagehtml + "<br>", tiqubefore, tiquend);
        }
        public string tihuanini(string set)
        {
            // Input has the form "text{t}from-lines{t}to-lines"; the two added {t} make sure parts
            // 1 and 2 exist. Each non-empty from-line in the text is replaced by its paired
            // to-line plus a comma, and pairing stops at the shorter list. The rest tidies commas
            // and turns the marker picture address and {madepic} into line breaks.
            string sor = Regex.Split(set + "{t}{t}", "{t}", RegexOptions.IgnoreCase)[0];
            string tsatttt = Regex.Split(set + "{t}{t}", "{t}", RegexOptions.IgnoreCase)[1];
            string tatbt = Regex.Split(set + "{t}{t}", "{t}", RegexOptions.IgnoreCase)[2];
            string[] sourceLines = Regex.Split(tsatttt + Environment.NewLine + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            string[] targetLines = Regex.Split(tatbt + Environment.NewLine + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < sourceLines.Length - 1; i++)
            {
                if (i >= targetLines.Length - 1)
                {
                    break;
                }
                if ((sourceLines[i] ?? "").Length > 0)
                {
                    if ((targetLines[i] ?? "").Length > 0)
                    {
                        // For example, with text "a.jpg b.jpg" and from-lines a.jpg and b.jpg
                        // paired with 1 and 2, the text becomes "1, 2," before tidying.
                        sor = (sor ?? "").Replace(sourceLines[i], targetLines[i] + ",");
                    }
                }
            }

            A0daohang altw = new A0daohang();
            // Collapses runs of commas; ",,,," becomes "," after these passes.
            sor = sor.Replace(",,,", ",");
            sor = sor.Replace(",,", ",");
            sor = sor.Replace(",,", ",");
            sor = sor.Replace(",,", ",");
            string tulaodiguocheng = "http://marker.example/progress.jpg";
            sor = sor.Replace(Environment.NewLine, "");
            sor = sor.Replace(Environment.NewLine, "");
            sor = sor.Replace("{madepic}" + ",", "{madepic}");
            sor = sor.Replace("{madepic}" + ",", "{madepic}");
            sor = sor.Replace("{madepic}" + ",", "{madepic}");
            sor = sor.Replace("," + "{madepic}", "{madepic}");
            sor = sor.Replace("," + "{madepic}", "{madepic}");
            sor = sor.Replace("," + "{madepic}", "{madepic}");
            sor = sor.Replace("<img" + "{madepic}", "{madepic}");
            sor = sor.Replace("<img" + "{madepic}", "{madepic}");
            sor = sor.Replace("," + "{madepic}", "{madepic}");
            sor = sor.Replace("," + "{madepic}", "{madepic}");
            sor = sor.Replace("," + "{madepic}", "{madepic}");
            sor = sor.Replace("{madepic}" + "{madepic}", "{madepic}");
            sor = sor.Replace("{madepic}" + "{madepic}" + "{madepic}", "{madepic}");
            sor = sor.Replace("{madepic}" + "{madepic}", "{madepic}");
            // The marker address becomes {madepic} only after the comma tidying around {madepic}
            // has run. At the end, every {madepic} becomes a line break, and a comma just before a
            // line break is removed.
            sor = sor.Replace(tulaodiguocheng, "{madepic}");
            sor = sor.Replace(",,,", ",");
            sor = sor.Replace(",,", ",");
            sor = sor.Replace(",,", ",");
            sor = sor.Replace(",,", ",");
            return Fuc.qu_tou_wei((sor.Replace("{madepic}", Environment.NewLine) + Environment.NewLine).Replace("," + Environment.NewLine, Environment.NewLine).Replace("," + Environment.NewLine, Environment.NewLine), Environment.NewLine);
        }
        public string tihuan(string C_html_needwrite, string path)
        {
            string sor = Regex.Split(C_html_needwrite + "{t}{t}", "{t}", RegexOptions.IgnoreCase)[0];
            string tsatttt = Regex.Split(C_html_needwrite + "{t}{t}", "{t}", RegexOptions.IgnoreCase)[1];
            string tatbt = Regex.Split(C_html_needwrite + "{t}{t}", "{t}", RegexOptions.IgnoreCase)[2];
            string[] sourceLines = Regex.Split(tsatttt + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            string[] targetLines = Regex.Split(tatbt + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < sourceLines.Length; i++)
            {
                if (path == "" || i >= targetLines.Length)
                {
                    break;
                }
                if ((sourceLines[i] ?? "").Length > 0)
                {
                    if ((targetLines[i] ?? "").Length > 0)
                    {
                        sor = (sor ?? "").Replace(sourceLines[i], "FILE:///" + path + targetLines[i]);
                    }
                }
            }
            // Removes a JavaScript "var desc='" wrapper. The prefix is removed wherever it occurs.
            // At the very end, marked by the {e} token, a closing "';  <br>", "<br>", "  <br>" or
            // quote is removed, once each.
            sor = (sor ?? "").Replace("var desc='", "");
            sor = (sor + "{e}").Replace("';  <br>" + "{e}", "");
            sor = (sor + "{e}").Replace("<br>" + "{e}", "");
            sor = (sor + "{e}").Replace("  <br>" + "{e}", "");
            sor = (sor + "{e}").Replace("'" + "{e}", "");
            sor = (sor + "{e}").Replace("{e}", "");
            // With a path of four or more characters, remaining remote addresses are removed.
            // https first becomes http. Then up to 30 href and 30 src values, 30 double-quoted
            // addresses and 50 single-quoted ones are deleted together with their quotes, while
            // the FILE addresses stay.
            if ((path + "2").Length > 5)
            {
                sor = sor.Replace("https://", "http://");
                for (int i = 0; i < 30; i++)
                {
                    if (sor.IndexOf("href=\"http://") > 1)
                    {
                        string sgt = tiqu(sor, "href=\"http://", "\"");
                        sor = sor.Replace("href=\"http://" + sgt + "\"", "");
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = 0; i < 30; i++)
                {
                    if (sor.IndexOf("src=\"http://") > 1)
                    {
                        string sgt = tiqu(sor, "src=\"http://", "\"");
                        sor = sor.Replace("src=\"http://" + sgt + "\"", "");
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = 0; i < 30; i++)
                {
                    if (sor.IndexOf("\"http://") > 1)
                    {
                        string sgt = tiqu(sor, "\"http://", "\"");
                        sor = sor.Replace("\"http://" + sgt + "\"", "");
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = 0; i < 50; i++)
                {
                    if (sor.IndexOf("'http://") > 1)
                    {
                        string sgt = tiqu(sor, "'http://", "'");
                        sor = sor.Replace("'http://" + sgt + "'", "");
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = 0; i < 50; i++)
                {
                    if (sor.IndexOf("'https://") > 1)
                    {
                        string sgt = tiqu(sor, "'https://", "'");
                        sor = sor.Replace("'https://" + sgt + "'", "");
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return sor;
        }
        public string tiqur(string tow, string lei, string ge)
        {

            // Reads a nested value from usr.datatest. It takes the block after "{tow}" up to
            // "{6999}", then the part after "{lei}" up to "{6715}", then the part after "{ge}" up
            // to "{2399}", and zhuanma decodes the result. With datatest
            // "{x}{y}{T}$CNXYb$CNDY{2399}{6715}{6999}", tiqur("x","y","T") returns "<b>". A
            // missing start marker leaves the whole enclosing text in play.
            string te = tiqu(usr.datatest, "{" + tow + "}", "{6999}");
            string we = tiqu(te, "{" + lei + "}", "{6715}");

            string dte = "";
            if (ge == "T")
            {
                dte = tiqu(we, "{" + ge + "}", "{2399}");
            }
            else
            {
                dte = tiqu(we, "{" + ge + "}", "{2399}");
            }
            return zhuanma(dte);
        }
        public string pass_cf(string shtml, string fenge)
        {
            // Only the literal text "System.Environment.NewLine" as fenge turns line breaks into a
            // token. Any other fenge is ignored, and lines are always split on that token. A line
            // whose text already appears anywhere in the merged result is dropped. So a repeated
            // address, or one contained in a longer kept line, disappears; lines a1, a1, a2 come
            // back as a1 and a2.
            if (fenge == "System.Environment.NewLine")
            {
                shtml = shtml.Replace(Environment.NewLine, "{System.Environment.NewLine}");
            }
            fenge = "{System.Environment.NewLine}";
            // Input under 15 characters, tokens included, is returned before the "/e/1/" to
            // "/e/6/" rewrite.
            if (shtml.Length < 15)
            {
                return shtml;
            }
            shtml = shtml.Replace("/e/1/", "/e/6/");
            string merged = "{sttttttttt}" + fenge;
            string[] parts = Regex.Split(shtml + fenge, fenge, RegexOptions.IgnoreCase);
            for (int i = 0; i < parts.Length; i++)
            {
                // The seed starts at 40 characters. While the merged text is shorter than a line,
                // the first clause appends that line outright. Otherwise a line is appended only
                // when the merged text, framed by separators, does not yet contain it.
                if (parts[i].Length > 1 && merged.Length < parts[i].Length)
                {
                    merged = merged + fenge + parts[i];
                }

                if ((fenge + merged + fenge).IndexOf(parts[i]) <= 0)
                {
                    if (merged.Length > parts[i].Length && parts[i].Length > 5)
                    {
                        merged = merged.Replace(parts[i], "");
                    }
                    merged = merged + fenge + parts[i];
                }
            }
            // The seed becomes a separator, and doubled separators collapse. The text then goes
            // through Fuc.qu_tou_wei, and the token turns back into line breaks.
            merged = merged.Replace("{sttttttttt}", fenge);
            if (!(fenge == ""))
            {
                merged = (fenge + merged).Replace(fenge + fenge + fenge, fenge);
                merged = (fenge + merged).Replace(fenge + fenge, fenge);
                merged = merged.Replace(fenge + fenge, fenge);
                merged = Fuc.qu_tou_wei(fenge + merged, fenge);
            }
            merged = merged.Replace("{System.Environment.NewLine}", Environment.NewLine);
            return merged;
        }
        public string passfeimulu(string shtml)
        {
            // Makes text usable as a single file or folder name. All line breaks are removed and
            // angle brackets are dropped. The other characters Windows does not allow in names,
            // plus = & ! and #, become "_", "|" becomes "-", and double spaces are removed. An
            // escaped quote is unescaped first, so it too ends up as "_".
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\\\"", "\"");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", "");
            shtml = shtml.Replace(">", "");
            shtml = shtml.Replace("<", "");
            shtml = shtml.Replace("=", "_");
            shtml = shtml.Replace("?", "_");
            shtml = shtml.Replace("&", "_");
            shtml = shtml.Replace("!", "_");
            shtml = shtml.Replace("#", "_");
            shtml = shtml.Replace(":", "_");
            shtml = shtml.Replace("*", "_");
            shtml = shtml.Replace("|", "-");
            shtml = shtml.Replace("?", "_");
            shtml = shtml.Replace("\"", "_");
            shtml = shtml.Replace("\\", "_");
            shtml = shtml.Replace("/", "_");
            shtml = shtml.Replace("?", "_");
            shtml = shtml.Replace("  ", "");
            return shtml;
        }
        public string passjava(string shtml)
        {
            // Unescapes \" and turns every kind of line break (CRLF, LFCR, lone LF or CR) into one
            // token. Runs of blank lines are collapsed, and Environment.NewLine is written back,
            // so "a\n\n\nb" becomes "a" and "b" on two lines.
            shtml = shtml.Replace("\r\n", "{NewLine}");
            shtml = shtml.Replace("\n\r", "{NewLine}");
            shtml = shtml.Replace("\\\"", "\"");
            shtml = shtml.Replace("\n", "{NewLine}");
            shtml = shtml.Replace("\r", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}" + "{NewLine}", "{NewLine}");
            shtml = shtml.Replace("{NewLine}", Environment.NewLine);
            return shtml;
        }
        public string passlink(string shtml)
        {
            // Replaces the query characters = ? & and # with "_", so "a?b=1&c" becomes "a_b_1_c".
            shtml = shtml.Replace("=", "_");
            shtml = shtml.Replace("?", "_");
            shtml = shtml.Replace("&", "_");
            shtml = shtml.Replace("#", "_");
            return shtml;
        }
        public string passma_Native(string shtml)
        {
            shtml = shtml.Replace("\\u002F", "/");
            shtml = shtml.Replace("https:\\\\", "https://");

            return shtml;
        }
        public string passjava_shendu(string shtml)
        {
            // Unescapes quotes and closing tags from script text and gives every paragraph an
            // inline margin style. "<P>" is lowered first, so both spellings get the style.
            shtml = shtml.Replace("\\\"", "\"");
            shtml = shtml.Replace("\\/", "\\/");
            shtml = shtml.Replace("<\\/p", "</p");
            shtml = shtml.Replace("<P>", "<p>");
            shtml = shtml.Replace("<\\/", "</");
            shtml = shtml.Replace("<p>", "<p style=\"margin:0 auto;\">");
            return shtml;
        }
        private bool noyeskong(string kong)
        {
            // True for null or empty text.
            if (kong == null || kong == "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private string fenhaoji(string jihe123, string leibie, string leixing)
        {
            // Picks one field from the option data. The input is groups joined by {bigtu}. A group
            // whose first five characters contain "颜色" is the colour group, and any other group is
            // the second group; the last group of each kind wins. Reading stops at the first group
            // under two characters. leibie "色" selects the colour group and any other value
            // selects the other group. A group under 24 characters gives "".
            string result = "";
            string source = jihe123;
            if (noyeskong(source))
            {
                return "";
            }
            string bbssyyssbb = "";
            string ddsscc = "";

            string[] groups = Regex.Split(source, "{bigtu}", RegexOptions.IgnoreCase);
            for (int i = 0; i < groups.Length; i++)
            {
                if ((groups[i] ?? "").Length < 2)
                {
                    break;
                }
                // Padding with eleven characters keeps Substring(0, 5) valid for short groups, and
                // the "s" prefix makes any hit index at least 1.
                if (("s" + (groups[i] + "11111888881").Substring(0, 5)).IndexOf("颜色") > 0)
                {
                    bbssyyssbb = groups[i];
                }
                else
                {
                    ddsscc = groups[i];
                }
            }
            string vvttt = "";
            if (leibie == "色")
            {
                vvttt = bbssyyssbb;
            }
            else
            {
                vvttt = ddsscc;
            }
            if ((vvttt ?? "").Length < 24)
            {
                return "";
            }

            // The group is split on {tld}. leixing data, text, link, pathimg or tbi picks field 1
            // to 5, so field 0 is never returned and an unknown leixing gives "". The group needs
            // at least as many {tld} separators as the field index asked for, five for tbi.
            string[] fields = Regex.Split(vvttt ?? "", "{tld}", RegexOptions.IgnoreCase);

            switch (leixing)
            {
                case "data":
                    result = fields[1];
                    break;
                case "text":
                    result = fields[2];
                    break;
                case "link":
                    result = fields[3];
                    break;
                case "pathimg":
                    result = fields[4];
                    break;
                case "tbi":
                    result = fields[5];
                    break;
            }

            return result;
        }
        public string csvwrite(string strHTML, string url)
        {

            // Builds one tab-separated listing row of 63 columns from the page, using A0daohang
            // lookups and the A_csv helpers. It then appends extras separated by {td}: colour
            // data, colour picture paths, colour tbi values, and the gallery file paths and tbi
            // values from file_dizhi. Callers get row{td}data{td}paths{td}tbi{td}files{td}tbis in
            // one string.
            string result = "";
            A0daohang altw = new A0daohang();
            strHTML = strHTML.Replace("{wu}", "");
            string cominfo = altw.stringtype(strHTML, url, "ComboInfo");
            // The leibie lookup is split on {fege123}, with three separators added so parts 0 to 3
            // always exist. Part 0 feeds fenhaoji, part 1 holds file names and tbi values joined
            // by {d}, part 2 starts column 21, and part 3 fills column 7.
            string[] leibieParts = Regex.Split(altw.stringtype(strHTML, url, "leibie") + "{fege123}{fege123}{fege123}", "{fege123}", RegexOptions.IgnoreCase);
            string cid_ = leibieParts[2];
            string outerid_ = leibieParts[3];
            string[] fileParts = Regex.Split(leibieParts[1] + "{d}", "{d}", RegexOptions.IgnoreCase);
            string B_filename = fileParts[0];
            string B_tbi = fileParts[1];
            string comboinfo1_tmall = leibieParts[0];
            A_csv jtt = new A_csv();
            // Character 2 of the four-tab string is a tab, which separates the columns of both the
            // header and the row.
            string jgf = "\t\t\t\t".Substring(2, 1);
            string header = "version 1.00" + Environment.NewLine + csv_en_string.Replace(",", jgf) + Environment.NewLine;
            header = header + csv_cn_string.Replace(",", jgf) + Environment.NewLine;
            string[] row123 = new string[63];
            // The title is the text before the fixed site suffix, which is appended first so tiqu
            // always finds an end; two quote entities are then removed. A title over 60 characters
            // loses its spaces and is then cut to 60, so a 70-character title without spaces keeps
            // its first 60. A second site suffix is dropped from titles over five characters.
            row123[0] = tiqu(altw.http_title(strHTML, url) + "-tmall.com天猫", "", "-tmall.com天猫") + "{tld}";
            row123[0] = row123[0].Replace("&rdquo;", "");
            row123[0] = row123[0].Replace("&ldquo;", "");
            row123[0] = row123[0].Replace("{tld}", "");
            if (row123[0].Length > 60)
            {
                row123[0] = row123[0].Replace(" ", "");
                if (row123[0].Length > 60)
                {
                    row123[0] = row123[0].Substring(0, 60);
                }
            }
            if ((row123[0] ?? "").Length > 5)
            {
                row123[0] = row123[0].Replace("-淘宝网", "");
            }
            row123[0] = "\"" + row123[0] + "\"";
            row123[1] = altw.stringtype(strHTML, url, "cid");
            row123[2] = "";
            row123[3] = "";
            row123[4] = "";
            row123[5] = "";
            row123[6] = "";
            row123[7] = outerid_;
            row123[8] = "";
            // Column 9, which is num in the header, is always 99.
            row123[9] = "99";
            row123[10] = "";
            row123[11] = "";
            row123[12] = "";
            row123[13] = "";
            row123[14] = "";
            row123[15] = "";
            row123[16] = "";
            row123[17] = "";
            row123[18] = "";
            row123[19] = "";
            row123[20] = "";
            // Column 20 is built by jtt.mainhs2020 from the item folder that A0daohang.load_path
            // returns for loadfile.tulaodiset's root and this address.
            row123[20] = jtt.mainhs2020(altw.load_path(loadfile.tulaodiset("0", "", ""), url));
            row123[20] = "\"" + row123[20] + "\"";
            row123[21] = "";

            // Column 21 is part 2 of the leibie lookup followed by A_csv's text for the data
            // fields of the colour group and the other group.
            row123[21] = cid_ + jtt.mainhs2121(fenhaoji(comboinfo1_tmall, "色", "data"), fenhaoji(comboinfo1_tmall, "非", "data"));
            row123[21] = "\"" + row123[21] + "\"";
            row123[22] = "";
            row123[23] = "";
            row123[24] = "";
            row123[25] = "";
            row123[26] = "";
            row123[27] = "";
            // Column 28 combines the colour data and tbi fields with the gallery file names and
            // tbi values from part 1.
            row123[28] = jtt.mainhs2828(fenhaoji(comboinfo1_tmall, "色", "data"), fenhaoji(comboinfo1_tmall, "色", "tbi"), B_filename, B_tbi);//图片插入
            row123[28] = "\"" + row123[28] + "\"";
            row123[29] = "";
            row123[30] = "";
            row123[30] = jtt.mainhs3030(fenhaoji(comboinfo1_tmall, "色", "data"), fenhaoji(comboinfo1_tmall, "非", "data"), cominfo);//hs数据
            row123[30] = "\"" + row123[30] + "\"";
            // Any {df} in column 30 becomes column 7's value, which is part 3 of the leibie
            // lookup.
            row123[30] = row123[30].Replace("{df}", row123[7]);
            row123[31] = "";
            row123[32] = "";
            row123[33] = "";
            row123[34] = "";
            row123[34] = jtt.mainhs3434(fenhaoji(comboinfo1_tmall, "色", "data"), fenhaoji(comboinfo1_tmall, "色", "text"), fenhaoji(comboinfo1_tmall, "非", "data"), fenhaoji(comboinfo1_tmall, "非", "text"));
            row123[34] = "\"" + row123[34] + "\"";
            row123[35] = "";
            row123[36] = "";
            row123[37] = "";
            row123[38] = "";
            row123[39] = "";
            row123[40] = "";
            row123[41] = "";
            row123[42] = "";
            row123[43] = "";
            row123[44] = "";
            row123[45] = "";
            row123[46] = "";
            row123[47] = "";
            row123[48] = "";
            row123[49] = "";
            row123[50] = "";
            row123[51] = "";
            row123[52] = "";
            row123[53] = "";
            row123[54] = "";
            row123[55] = "";
            row123[56] = "";
            row123[57] = "";
            row123[58] = "";
            row123[59] = "";
            row123[60] = "";
            row123[62] = "";
            row123[10] = "";
            // Tabs go between the 63 slots, with none after the last. Slot 61 is never assigned,
            // so it is null and adds nothing to the string.
            for (int i = 0; i < 63; i++)
            {
                if (i == 62)
                {
                    result = result + row123[i];
                }
                else
                {
                    result = result + row123[i] + jgf;
                }

            }
            string mulup = altw.load_path(loadfile.tulaodiset("0", "", ""), url);
            // The extras repeat the colour fields and add full paths under the same item folder.
            // The {td} inside file_dizhi's result splits its part into paths and tbi values.
            result = result + "{td}" + fenhaoji(comboinfo1_tmall, "色", "data") + "{td}" + file_dizhi_ABC(mulup, fenhaoji(comboinfo1_tmall, "色", "pathimg"), fenhaoji(comboinfo1_tmall, "色", "data")) + "{td}" + fenhaoji(comboinfo1_tmall, "色", "tbi");

            result = result + "{td}" + file_dizhi(mulup, B_filename, B_tbi, "{td}");

            return result;
        }
        /// <summary>
        /// 本程序产生的文件目录
        /// </summary>
        private string file_dizhi(string mulu, string B_filename, string B_tbi, string td)
        {
            // Pairs file names with tbi values, both separated by ";", for at most the first 11
            // entries. A pair is kept only when both sides have two or more characters. The tbi
            // list is padded with 30 separators so index i exists. For "a.jpg;b.jpg", "t1;t2" and
            // folder "D:\x\", the result is "D:\x\a.jpg;D:\x\b.jpg;{td}t1;t2;".
            string result = "";
            string tbi = "";
            string[] sor = Regex.Split(B_filename + ";", ";", RegexOptions.IgnoreCase);
            string[] sou = Regex.Split(B_tbi + ";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;", ";", RegexOptions.IgnoreCase);
            for (int i = 0; i < sor.Length; i++)
            {
                if (i > 10)
                {
                    break;
                }
                if ((sor[i] ?? "").Length >= 2)
                {
                    if ((sou[i] ?? "").Length >= 2)
                    {
                        result = result + mulu + sor[i] + ";";
                        tbi = tbi + sou[i] + ";";
                    }
                }
            }
            return (result + "{td}" + tbi);
        }
        /// <summary>
        /// 本程序产生的文件目录
        /// </summary>
        private string file_dizhi_ABC(string mulu, string coytofile, string data)
        {
            // Gives one slot ending in ";" for each data entry, stopping at the first entry under
            // three characters. A slot holds the folder plus the matching file entry, or is empty
            // when that entry is under two characters. The file list is padded with separators so
            // short lists still index. For example, data "d1x;d2x" with files "a.jpg" gives the
            // folder plus "a.jpg;" and then ";".
            string result = "";

            string[] sor = Regex.Split(data + ";", ";", RegexOptions.IgnoreCase);
            string[] sou = Regex.Split(coytofile + ";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;" + ";", ";", RegexOptions.IgnoreCase);
            for (int i = 0; i < sor.Length; i++)
            {
                if ((sor[i] ?? "").Length < 3)
                {
                    break;
                }
                string up = "";
                if ((sou[i] ?? "").Length < 2)
                {
                    up = "";
                }
                else
                {
                    up = mulu + sou[i];
                }

                result = result + up + ";";
            }
            return result;
        }
        /// <summary>
        /// 去除多余语句
        /// </summary>
        /// <param name="shtml"></param>
        /// <returns></returns>
        public string passjava_shendu_url(string shtml)
        {
            // Unescapes "\/" to "/", as found in JSON string values.
            shtml = shtml.Replace("\\/", "/");
            return shtml;
        }
        /// <summary>
        /// $CNXY $CNDY $CNKG $CNYH s
        /// </summary>
        /// <param name="tow"></param>
        /// <returns></returns>
        public string zhuanma(string tow)
        {
            // Decodes the four tokens used in stored data: $CNXY becomes "<", $CNDY ">", $CNKG a
            // space and $CNYH a double quote.
            tow = tow.Replace("$CNXY", "<");
            tow = tow.Replace("$CNDY", ">");
            tow = tow.Replace("$CNKG", " ");
            tow = tow.Replace("$CNYH", "\"");
            return tow;
        }
        #endregion
        #region "从URl中提取itemid"
        public string chuli_get_itemid(string url)
        {
            string result = null;
            result = result ?? "";
            url = url.Replace("&ref", "&ref=");
            url = url.Replace("/ref", "&ref=");
            url = url.Replace("/?", "{e}");
            url = url.Replace("/&", "{e}");
            url = url.Replace("/{e}", "{e}");
            url = url.Replace("/", "_XX");
            string tturl = url;

            tturl = tturl.Replace("&id=", "?id=");
            tturl = tturl.Replace("?id=", "{idfenge}");
            if (tturl.IndexOf("{idfenge}") > 0)
            {

                string[] idParts = Regex.Split(tturl, "{idfenge}", RegexOptions.IgnoreCase);
                idParts[1] = tiqu(idParts[1], "", "&{tld}{e}{tld}/{tld}#{tld}={tld}?{tld}'");
                result = long150(idParts[1]);
            }
            else
            {
                result = long150(url);
            }
            result = tiqu(result, "", "&");
            result = result.Replace("{e}", "");

            return result;
        }
        public string long150(string str)
        {
            // Cuts text at the first line break or character not allowed in a file name, after
            // first changing a few others. Quotes and ";" become "_", brackets become 【】, "=" and
            // "+" become spaces, and "/" becomes "_". Text whose length plus one is at most 150 is
            // kept, and longer text is cut to 148 characters. For example, "a=b:c" gives "a b".
            string result = "";
            str = str + "{g}";
            str = (str.Replace("\n", "{g}")).Replace("\"", "_").Replace("(", "【").Replace("=", " ").Replace("+", " ").Replace(";", "_").Replace(")", "】").Replace(Environment.NewLine, "{g}").Replace("#", "{g}").Replace(":", "{g}").Replace("*", "{g}").Replace("?", "{g}").Replace(">", "{g}").Replace("<", "{g}").Replace("|", "{g}").Replace("\"", "{g}").Replace("\\", "{g}");
            str = Regex.Split(str.Replace("/", "_"), "{g}", RegexOptions.IgnoreCase)[0];
            if ((str + "1").Length <= 150)
            {
                result = str;
            }
            else
            {
                result = str.Substring(0, 148);
            }
            return result;
        }

        public string base_mulu_fh(string path_df, string itemid, string item_base)
        {
            // Builds "path_df\item_base_itemid\" with doubled backslashes reduced, tries to create
            // it through loadfile.creat_path, and returns the path even if that throws. For
            // "D:\x\", "12" and "shop" it gives "D:\x\shop_12\".
            string result = path_df + "\\" + item_base + "_" + itemid + "\\";
            result = result.Replace("\\\\", "\\");
            result = result.Replace("\\\\", "\\");
            try
            {
                loadfile.creat_path(result);
            }
            catch
            { }
            return result;
        }
        public string get_base_else(string url)
        {
            int om = 0;
            string tttourl = url;
            // The cut point is the first "?", else "#", else "&", each used only when found past
            // index 0.
            om = tttourl.IndexOf("?");
            if (om < 1)
            {
                om = tttourl.IndexOf("#");
            }
            if (om < 1)
            {
                om = tttourl.IndexOf("&");
            }
            if (om > 0)
            {
                tttourl = tttourl.Substring(0, om);
            }
            if ((tttourl + "11111111111").Substring(0, 7) == "http://")
            {
                tttourl = tttourl.Substring(7, tttourl.Length - 7);
            }
            tttourl = tttourl.Replace(":", "_");
            if (tttourl == "")
            {
                tttourl = "test";
            }
            tttourl = tttourl.Replace("?", "§");
            tttourl = tttourl.Replace("*", "♥");
            tttourl = tttourl.Replace("#", "");
            tttourl = tttourl.Replace("/", "_");
            tttourl = tttourl.Replace(".", "_");
            tttourl = tttourl.Replace("/", "_");
            tttourl = tttourl.Replace("=", "den");//等
            tttourl = tttourl.Replace("&", "lian");//链
            tttourl = tttourl.Replace("\\", "_");
            tttourl = tttourl.Replace("\"", "_");
            tttourl = tttourl.Replace("<", "_");
            tttourl = tttourl.Replace(">", "_");
            tttourl = tttourl.Replace("|", "_");

            if (tttourl.Length > 50)
            {
                tttourl = tttourl.Substring(tttourl.Length - 50, 50);
            }

            return tttourl;

        }
        #endregion

        #region "是否update"
        public bool indexornot(string shtml, string pdtext, string itype)
        {
            // Tests a text against needles joined by {tld}. With itype "&", the result is true
            // only when the first needle and every later non-empty needle occur in the text. With
            // "|" or any other itype, it is true when any non-empty needle occurs. Empty pdtext
            // gives false, as does "&" with an empty first needle. "red{tld}blue" on "red car"
            // gives true for "|" and false for "&".
            bool bbtt = true;
            string formaboveurl = pdtext;
            if (pdtext.Length < 1)
            {
                return false;
            }
            string[] paddingast = Regex.Split(formaboveurl + "{tld}", "{tld}", RegexOptions.IgnoreCase);
            if (formaboveurl.Length > 0)
            {
                // The "{wenbaba}" prefix puts any hit at index 9 or more, so both > 0 and > 1 mean
                // found.
                bool indexortoday_a = ("{wenbaba}" + shtml).IndexOf(paddingast[0]) > 0;
                bool indexortoday_b = ("{wenbaba}" + shtml).IndexOf(paddingast[0]) > 1;
                for (int i = 1; i < paddingast.Length; i++)
                {
                    string classrarr_end = paddingast[i];
                    if ((paddingast[i] ?? "").Length > 0)
                    {
                        if (("{wenbaba}" + shtml).IndexOf(paddingast[i]) > 0)
                        {
                            indexortoday_a = indexortoday_a | bbtt;
                            indexortoday_b = indexortoday_b;
                        }
                        else
                        {
                            indexortoday_a = indexortoday_a;
                            indexortoday_b = false;
                        }
                    }
                }
                if (itype == "|")
                {
                    return indexortoday_a;
                }
                else if (itype == "&")
                {
                    return indexortoday_b;
                }
                return indexortoday_a;
            }
            return false;
        }
        #endregion

        #region "从excle总查找想索引"
        /// <summary>
        /// 从total中查找---source_row
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public int source_row(string url, System.Data.DataTable form_ource)
        {
            // Finds the first row whose condition cell matches the address and returns its index,
            // or 10000 when no row matches. The condition column is the one whose cell reads
            // "access conditions". A null or empty table, or any cell read that contains "{end}",
            // also gives 10000.
            if (form_ource == null)
            {
                return 10000;
            }
            System.Data.DataTable total = form_ource;
            string ssss = "";//调试用途
            string en = "no";
            int conditionColumn = 10000;
            int foundRow = 10000;

            if (total.Rows.Count < 1 | total.Columns.Count < 1)
            {

                return 10000;
            }
            for (int i = 0; i < total.Rows.Count; i++)
            {
                ssss = "";
                for (int t = 0; t < total.Columns.Count; t++)
                {
                    string cellText = total.Rows[i][t].ToString();
                    cellText = Fuc.qu_tou_wei(cellText, "\t");
                    cellText = cellText.Trim();
                    cellText = cellText.TrimEnd();
                    cellText = cellText.TrimStart();
                    if (("ssssssssssss" + cellText).IndexOf("{end}") > 0)
                    {
                        return 10000;
                    }
                    // Finding the heading also skips the next column. From then on, each row reads
                    // only its first cell before testing its condition cell and moving to the next
                    // row, so the heading's own row is tested too.
                    if (cellText == "access conditions")
                    {
                        conditionColumn = t;
                        t = t + 1;
                    }

                    if (t == total.Columns.Count)
                    {
                        break;
                    }
                    if (conditionColumn != 10000)
                    {

                        if (foundRow != 10000)
                        {
                            break;
                        }
                        string cellValue = Fuc.qu_tou_wei(total.Rows[i][conditionColumn].ToString(), "\t");
                        en = en + url + Environment.NewLine;
                        // Each line of the condition cell that is longer than two characters is
                        // trimmed and must pass indexornot with "&". With the heading in column 3
                        // and row 2's cell there holding "shop.x{tld}/item", an address containing
                        // both texts returns 2.
                        string[] conditions = Regex.Split(cellValue + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
                        for (int RongDateRead = 0; RongDateRead < conditions.Length; RongDateRead++)
                        {
                            if (conditions[RongDateRead].Length > 2)
                            {
                                en = en + "{{" + conditions[RongDateRead] + "}}" + Environment.NewLine;
                                conditions[RongDateRead] = conditions[RongDateRead].Trim();
                                conditions[RongDateRead] = conditions[RongDateRead].TrimEnd();
                                conditions[RongDateRead] = conditions[RongDateRead].TrimStart();
                                if (indexornot(url, conditions[RongDateRead], "&"))
                                {
                                    return i;
                                }
                            }

                        }

                        break;
                    }
                }

                if (("S" + ssss).IndexOf("{end}") > 0)
                {
                    break;
                }
            }

            return 10000;
        }
        /// <summary>
        /// 从total中查找---source_ku
        /// </summary>
        public string source_ku(string S1rrshtml, string S2url, int S3rrow, string S4ttype, System.Data.DataTable form_ource)
        {
            // Applies the edit rules stored in one table cell to S1rrshtml. The column is the one
            // whose row-0 heading, trimmed, equals S4ttype, and the row is S3rrow, which must be a
            // valid index whenever a heading matches. With no matching heading, a null table or no
            // rows, the result is "". The cell holds rules joined by {tldtpye}; each rule is
            // "op[:]" followed by lines of "find{f}replacement".
            string result = S1rrshtml;
            System.Data.DataTable total = form_ource;
            if (total == null)
            {
                return "";
            }
            int erow = S3rrow;
            int found = 0;
            if (total.Rows.Count < 1)
            {
                return "";
            }
            if (erow > 0 & erow != 10000)
            {
                string cellDump = "";
                for (int i = 0; i < 14; i++)
                {

                    cellDump = cellDump + "【" + total.Rows[0][i] + "】" + ":" + "colum" + i + ":" + (total.Rows[erow][i]) + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                }
            }
            for (int t = 0; t < total.Columns.Count; t++)
            {
                string cellText = "";
                if (total.Rows[0][t] != null)
                {
                    cellText = total.Rows[0][t].ToString();
                }
                cellText = Fuc.qu_tou_wei(cellText.ToString(), Environment.NewLine);
                cellText = cellText.Trim();
                cellText = cellText.TrimStart();
                cellText = cellText.TrimEnd();
                if (cellText == S4ttype)
                {
                    found = 1;
                    string cellValue = "";
                    if (total.Rows[erow][t] != null)
                    {
                        cellValue = Fuc.qu_tou_wei(total.Rows[erow][t].ToString() + "\t", "\t");
                    }
                    cellValue = Fuc.qu_tou_wei(cellValue.ToString(), "\r\n");
                    cellValue = Fuc.qu_tou_wei(cellValue.ToString(), "\n");
                    // Rules of seven characters or fewer are skipped. {enter} inside a rule
                    // becomes a line break, op is the trimmed text before "[:]", and the lines
                    // after it are the operands. For "{rep}[:]old{f}new", the op is {rep}, the
                    // find text "old" and the replacement "new".
                    string[] sor = Regex.Split(cellValue + "{tldtpye}", "{tldtpye}", RegexOptions.IgnoreCase);

                    for (int bbq = 0; bbq < sor.Length; bbq++)
                    {
                        if (sor[bbq].Length > 7)
                        {
                            sor[bbq] = (sor[bbq] + "{enter}").Replace("{enter}", Environment.NewLine);
                            string judhu = tiqu(sor[bbq], "", "[:]");
                            judhu = judhu.Trim();
                            judhu = judhu.TrimStart();
                            judhu = judhu.TrimEnd();
                            string raytatr = sor[bbq].Replace(judhu + "[:]", "");

                            string[] sour = Regex.Split(raytatr + Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
                            foreach (string w in sour)
                            {
                                if (w.Length > 0)
                                {
                                    string[] sorce = Regex.Split(w + "{f}{f}{f}", "{f}", RegexOptions.IgnoreCase);
                                    sorce[0] = sorce[0].Trim();
                                    sorce[0] = sorce[0].TrimStart();
                                    sorce[0] = sorce[0].TrimEnd();
                                    sorce[1] = sorce[1].Trim();
                                    sorce[1] = sorce[1].TrimStart();
                                    sorce[1] = sorce[1].TrimEnd();

                                    string hue = Fuc.qu_tou_wei(sorce[0].ToString(), Environment.NewLine);
                                    string jit = Fuc.qu_tou_wei(sorce[1].ToString(), Environment.NewLine);
                                    string third = Fuc.qu_tou_wei(sorce[2].ToString(), Environment.NewLine);


                                    if (sorce[0].Length == 10000)
                                    {
                                        hue = Fuc.qu_tou_wei(hue.ToString(), "\t");
                                        hue = hue.Trim();
                                        jit = jit.Trim();
                                        hue = Fuc.qu_tou_wei(hue.ToString(), "\r\n");
                                        jit = Fuc.qu_tou_wei(jit.ToString(), "\r\n");
                                        third = Fuc.qu_tou_wei(third.ToString(), "\r\n");

                                        hue = Fuc.qu_tou_wei(hue.ToString(), "\r");
                                        jit = Fuc.qu_tou_wei(jit.ToString(), "\r");
                                        third = Fuc.qu_tou_wei(third.ToString(), "\r");

                                        hue = Fuc.qu_tou_wei(hue.ToString(), "\n");
                                        jit = Fuc.qu_tou_wei(jit.ToString(), "\n");
                                        third = Fuc.qu_tou_wei(third.ToString(), "\n");
                                    }
                                    // A line is applied when its find or replacement text is
                                    // longer than one character. Ops act in order on the running
                                    // result, and several of them return immediately.
                                    if (hue.Length > 1 | jit.Length > 1)
                                    {
                                        switch (judhu)
                                        {
                                            // {indexretun} works as a gate. If the find text is
                                            // empty, or is not found past the first character of
                                            // the result, the whole result becomes "". Otherwise
                                            // all its occurrences are replaced.
                                            case "{indexretun}":
                                                if (hue.Length < 1)
                                                {
                                                    result = "";
                                                    return result;
                                                }
                                                if ((result + "TTTTTTTTTTT").IndexOf(hue) < 1)
                                                {
                                                    result = "";
                                                    return result;
                                                }
                                                result = result.Replace(hue, jit);
                                                break;
                                            // {qual} returns the find text immediately, ending all
                                            // rule processing.
                                            case "{qual}":
                                                if (hue.Length == 0)
                                                {
                                                    result = "1";
                                                }
                                                return (hue);
                                            // {rep} returns the result unchanged when it is
                                            // shorter than the find text. Otherwise every
                                            // occurrence is replaced, and two trace lines are
                                            // added to usr.errlog.
                                            case "{rep}":
                                                if (result == null)
                                                {
                                                    return result;
                                                }
                                                if (result.Length < hue.Length)
                                                {
                                                    return result;
                                                }

                                                // {rep} removes all spaces from the value before
                                                // replacing it. The logging line pads the value so
                                                // that it can read characters 0 to 2.
                                                hue = (" " + hue).Replace(" ", "");
                                                if (hue.Length > 0)
                                                {
                                                    result = result.Replace(hue ?? "", jit ?? "");
                                                }
                                                usr.errlog = usr.errlog + "sor_shtml.length[" + result.Length + "]" + "__" + "sor_shtml" + ":" + "[" + (hue.Length == ("com/item/".Length)).ToString() + "]" + "[" + (hue.ToString() == "com/item/").ToString() + "]" + "[" + (jit == "com?id=").ToString() + "]" + Environment.NewLine;
                                                usr.errlog = usr.errlog + S4ttype + " :sub" + "[" + (hue + "   ").Substring(0, 1) + "]" + "[" + (hue + "   ").Substring(1, 2) + "]" + "  " + Environment.NewLine;
                                                break;
                                            case "{write}":
                                                if (hue == "nr")
                                                {

                                                }
                                                break;
                                            // {tiqu} narrows the result to the slice between the
                                            // find and replacement markers. It returns the find
                                            // text instead when the result is shorter than it, or
                                            // the replacement text when the result is shorter than
                                            // that.
                                            case "{tiqu}":
                                                if (result.Length < hue.Length)
                                                {
                                                    return hue;
                                                }
                                                if (result.Length >= hue.Length)
                                                {
                                                    if (result.Length < jit.Length)
                                                    {
                                                        return jit;
                                                    }
                                                    result = tiqu(result, hue, jit);
                                                }

                                                break;
                                            // {tiqu100%} slices only when the find text occurs
                                            // past the first character. So when the start marker
                                            // is missing, the result is left untouched rather than
                                            // cut at the end marker.
                                            case "{tiqu100%}":
                                                if (result.IndexOf(hue) > 0)
                                                {
                                                    result = tiqu(result, hue, jit);
                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (found == 0)
            {
                result = "";
            }
            return result;
        }
        #endregion

        public string q(string shtml, string bfji, string btji)
        {
            // Short alias for tiqu with the same arguments.
            return (tiqu(shtml, bfji, btji));
        }

        #region "提取技术"
        public string tiqu(string shtml, string bfji, string btji)
        {
            // Returns the text between a start and an end marker, where each marker may list
            // alternatives joined by {tld}. The input is wrapped in three {tld} on each side, so
            // an end marker at the very start of the input still sits past index 0. The wrappers,
            // and any {tld} already in the input, are removed before returning. tiqu("<a
            // href=\"u1\">x</a>", "href=\"", "\"") gives "u1".
            shtml = "{tld}" + "{tld}" + "{tld}" + shtml + "{tld}" + "{tld}" + "{tld}";
            // {标准链接} as either marker expands to the alternatives </table>, </script>, <div, </, <
            // and >.
            if (bfji == "{标准链接}")
            {
                bfji = "</table>{tld}</script>{tld}<div{tld}</{tld}<{tld}>";
            }
            if (btji == "{标准链接}")
            {
                btji = "</table>{tld}</script>{tld}<div{tld}</{tld}<{tld}>";
            }



            // When neither marker contains "{", quotes and colons in the text and markers are
            // swapped for tokens and swapped back at the end, so the returned text keeps its own
            // quotes and colons.
            if ((("moyagham" + bfji + btji).IndexOf("{") <= 1 & ("moyagham" + bfji + btji).IndexOf("{") <= 1))
            {
                shtml = shtml.Replace("\"", "{yh9653}");
                bfji = bfji.Replace("\"", "{yh9653}");
                btji = btji.Replace("\"", "{yh9653}");
                shtml = shtml.Replace(":", "{mh9653}");
                bfji = bfji.Replace(":", "{mh9653}");
                btji = btji.Replace(":", "{mh9653}");

            }
            if (shtml.Length < 3)
            {
                return shtml;
            }
            // Start alternatives narrow the text in turn. Every occurrence of one alternative
            // becomes a token, only the text after its last occurrence is kept, and the next
            // alternative is searched in that remainder. So start "a{tld}b" on "xaybz" keeps "z".
            // A start that never occurs leaves the text whole, and an empty start keeps
            // everything.
            string[] sor = Regex.Split(bfji + "{tld}", "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < sor.Length; i++)
            {
                if (bfji.Length <= 0)
                {
                    break;
                }
                string busyit = (sor[i]);
                if ((sor[i] ?? "").Length > 0)
                {
                    shtml = shtml.Replace(busyit, "{tongyongzifu}");
                    sor[i] = "{tongyongzifu}";
                    if (("{wenbaba}" + shtml).IndexOf(sor[i]) > 0)
                    {
                        string[] pieces = Regex.Split("{wenbaba}" + sor[i] + shtml, sor[i], RegexOptions.IgnoreCase);
                        shtml = pieces[pieces.Length - 1];
                    }
                }
            }
            // End alternatives cut at their first occurrence, so the result ends before the
            // earliest one. An occurrence at index 0 of the remaining text is ignored, which means
            // tiqu("ab", "a", "b") returns "b". An empty end keeps everything to the end.
            string[] endMarks = Regex.Split(btji + "{tld}", "{tld}", RegexOptions.IgnoreCase);
            for (int i = 0; i < endMarks.Length; i++)
            {
                if (btji.Length <= 0)
                {
                    break;
                }
                if ((endMarks[i] ?? "").Length > 0)
                {
                    string busyit = (endMarks[i]);
                    if (shtml.IndexOf(endMarks[i]) > 0)
                    {
                        shtml = shtml.Replace(busyit, "{tongyongzifu}");
                        endMarks[i] = "{tongyongzifu}";
                        shtml = Regex.Split(shtml, endMarks[i], RegexOptions.IgnoreCase)[0];
                    }
                }
            }

            shtml = shtml.Replace("{mh9653}", ":");
            bfji = bfji.Replace("{mh9653}", ":");
            btji = btji.Replace("{mh9653}", ":");
            shtml = shtml.Replace("{yh9653}", "\"");
            bfji = bfji.Replace("{yh9653}", "\"");
            btji = btji.Replace("{yh9653}", "\"");
            shtml = shtml.Replace("{tld}", "");
            return shtml;
        }



        #endregion

        #region "文件保存名字"

        /// <summary>
        /// The text between start and end (see tiqu); "" when the page has no start marker, so a
        /// missing block gives no pictures rather than every picture of the page.
        /// </summary>
        public string tiqu_block(string shtml, string start, string end)
        {
            return shtml.IndexOf(start) < 0 ? "" : tiqu(shtml, start, end);
        }

        /// <summary>
        /// The common end of a parser's nr: lists the pictures of the option (A), gallery (B) and
        /// description (C) blocks into pub.fie_ddr and pub.fie_name, line by line paired, in the
        /// item folder of url under root (named after the page's title); writes @title.txt with
        /// title, and miaoshu.html when writeMiaoshu
        /// allows it and there are description pictures. False when no picture address is found.
        /// </summary>
        public bool nr_lists(string shtml, string url, string root, string title, string A_html, string B_html, string C_html, bool writeMiaoshu)
        {
            string l = Environment.NewLine;
            pub.fie_ddr = null;
            pub.fie_name = null;
            A0daohang daohang = new A0daohang();
            // url3 tags the address with "&lk={ml}". When the address does not already contain
            // "&ttii={ti}", the page title is added after that tag, followed by "&end=0".
            // pub.path_df is what A0daohang.load_path returns for root and this tagged form, and
            // every file below is written there.
            string url3 = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                url3 = url + "?&lk={ml}&ttii={ti}" + daohang.http_title(shtml, url + "&lk={ml}") + "&end=0";
            }
            pub.path_df = daohang.load_path(root, url3);
            string A_jpg = Fuc.qu_tou_wei(jpg_to_url(A_html, url), l);
            // Save_filename numbers the names within each block. The A and B prefixes get a
            // trailing "_" and the C prefix does not, so C's numbers follow its prefix directly.
            string A_filename = Save_filename(A_jpg, "A" + usr.half_filename("产品") + "_");
            string B_jpg = Fuc.qu_tou_wei(jpg_to_url(B_html, url), l);
            string B_filename = Save_filename(B_jpg, "B" + usr.half_filename("展示") + "_");
            string C_jpg = Fuc.qu_tou_wei(jpg_to_url(C_html, url), l);
            string C_filename = Save_filename(C_jpg, "C" + usr.half_filename("描述"));
            // A group that is switched off loses its addresses and its names, so both lists stay paired.
            if (usr.pic_bool("A") == false) { A_jpg = ""; A_filename = ""; }
            if (usr.pic_bool("B") == false) { B_jpg = ""; B_filename = ""; }
            if (usr.pic_bool("C") == false) { C_jpg = ""; C_filename = ""; }
            // Addresses and names are joined in the same A, B, C order. So line n of pub.fie_ddr
            // pairs with line n of pub.fie_name as long as each block gives one name per address.
            string total_ddr = Fuc.qu_tou_wei(A_jpg + l + B_jpg + l + C_jpg, l);
            string total_name = Fuc.qu_tou_wei(A_filename + l + B_filename + l + C_filename, l);
            try
            {
                pub.fie_ddr = Regex.Split(total_ddr, l, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(total_name, l, RegexOptions.IgnoreCase);
                // miaoshu.html holds the description rewritten by tihuan to point at the local
                // copies. The single & evaluates every condition, including the Fuc.FUC_yanshi_ing
                // call.
                if (writeMiaoshu & usr.pic_bool("C") & C_jpg.Length > 20 & Fuc.FUC_yanshi_ing() == false)
                {
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html + "{t}" + C_jpg + "{t}" + C_filename, pub.path_df), Encoding.GetEncoding("utf-8"));
                }
                // @title.txt records the title and the address up to the first "{gt}" or "&#".
                System.IO.File.WriteAllText(pub.path_df + "@title.txt", "Title：" + title + l + "Link：" + tiqu(url, "", "{gt}{tld}&#"), Encoding.GetEncoding("utf-8"));
            }
            catch
            {
                return false;
            }
            // The "(1" prefix makes any hit index 2 or more, so the result is true when any
            // address contains "http". An exception while splitting or writing returns false,
            // possibly after pub.fie_ddr has already been set.
            return ("(1" + total_ddr).IndexOf("http") > 0;
        }

        public string JPG_Save_filename(string ailibaba_html)
        {
            // Cuts each line at {ok123} and keeps every line. It then collapses blank lines and
            // trims up to two line breaks at each end, using the same {end} and {str} steps as
            // pailiejpg.
            string iiiiims = "";
            string aqta = "";

            string[] lines = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);

            foreach (var line in lines)
            {
                aqta = line;
                if (aqta.IndexOf("{ok123}") > 0)
                {
                    aqta = Regex.Split(aqta, "{ok123}", RegexOptions.IgnoreCase)[0];
                    iiiiims = iiiiims + aqta + Environment.NewLine;
                }
                else
                {
                    iiiiims = iiiiims + aqta + Environment.NewLine;
                }

            }
            iiiiims = iiiiims.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            iiiiims = iiiiims.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            iiiiims = (iiiiims + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            iiiiims = (iiiiims + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            iiiiims = (iiiiims + "{end}").Replace("{end}", "");
            iiiiims = ("{str}" + iiiiims).Replace("{str}" + Environment.NewLine, "{str}");
            iiiiims = ("{str}" + iiiiims).Replace("{str}" + Environment.NewLine, "{str}");
            iiiiims = iiiiims.Replace("{str}", "");

            return iiiiims;
        }

        public string Save_filename(string ailibaba_html, string Zdy_title)
        {
            int i = 1001;
            // A "#" becomes "?", so jpgtofilename cuts a fragment the same way it cuts a query.
            ailibaba_html = ailibaba_html.Replace("#", "?");

            string targettxt = "";
            string save_filename = "";
            string houkuoz = "jpg";
            string[] ivc = Regex.Split(ailibaba_html, Environment.NewLine, RegexOptions.IgnoreCase);
            for (int n = 0; n < ivc.Length; n++)
            {
                if (ivc[n] != "")
                {
                    string tt = ivc[n];
                    string gh = "";
                    if (tt.IndexOf("{ok123}") > 0)
                    {
                        string[] rtg = Regex.Split(tt, "{ok123}", RegexOptions.IgnoreCase);
                        tt = rtg[0];
                        ivc[n] = tt = rtg[0];
                        gh = rtg[1];
                    }
                    houkuoz = jpgtofilename(ivc[n]) + Environment.NewLine;
                    houkuoz = houkuoz.Substring(0, houkuoz.IndexOf(Environment.NewLine));
                    if (houkuoz.IndexOf(".") >= 0)
                    {
                        houkuoz = houkuoz.Substring(houkuoz.IndexOf(".") + 1, houkuoz.Length - houkuoz.IndexOf(".") - 1);

                        if (houkuoz.IndexOf(".") >= 0)
                        {
                            houkuoz = houkuoz.Substring(houkuoz.IndexOf(".") + 1, houkuoz.Length - houkuoz.IndexOf(".") - 1);
                        }
                        if (houkuoz.IndexOf(".") >= 0)
                        {
                            houkuoz = houkuoz.Substring(houkuoz.IndexOf(".") + 1, houkuoz.Length - houkuoz.IndexOf(".") - 1);
                        }
                    }
                    save_filename = Zdy_title + i.ToString().Substring(1, (i.ToString().Length - 1)) + gh + "." + houkuoz;
                    if (targettxt == "")
                    {
                        targettxt = save_filename + Environment.NewLine;
                    }
                    else
                    {
                        targettxt = targettxt + save_filename + Environment.NewLine;
                    }
                    i++;
                }
            }
            //对$最后一行进行处理
            targettxt = targettxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            targettxt = targettxt.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            targettxt = (targettxt + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            targettxt = (targettxt + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
            targettxt = (targettxt + "{end}").Replace("{end}", "");
            targettxt = ("{str}" + targettxt).Replace("{str}" + Environment.NewLine, "{str}");
            targettxt = ("{str}" + targettxt).Replace("{str}" + Environment.NewLine, "{str}");
            targettxt = targettxt.Replace("{str}", "");
            return targettxt;
        }
        #endregion
    }
}
