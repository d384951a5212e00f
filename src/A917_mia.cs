/*
 * Handles one shop's product pages. samlldh picks a helper by the request type string: title,
 * price, item id, folder label, a plain fetch, or nr for the full extraction. nr sets an output
 * folder in pub.path_df and extracts three image groups: A from the page script plus related items
 * fetched through ercitiqu, B from the gallery block, and C from the description block. Each group
 * is turned into link and file-name lists through A0Fc, and these are published as the arrays
 * pub.fie_ddr and pub.fie_name. When group C is enabled, nr also writes miaoshu.html and an .ini
 * file into that folder. The class has no fields: each helper builds a new A0Fc and forwards to
 * it, so the only shared state is the pub values set during nr.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Web;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace allanor
{
    //旺铺满足京东 天猫
    class A917_mia
    {
        //主程序
        public String samlldh(String strHTML, String url, String sttype)
        {

            
            // Any sttype not matched below leaves this empty string as the result, so an unknown
            // request type returns "" rather than failing; both "nr" and "nr_check" run nr, whose
            // bool comes back as "True" or "False".
            String all_nr = "";
            if (sttype == "nr" | sttype == "nr_check")
            {
                all_nr = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title") //http_title 一些网站是标题！exp aliababa 的 
            {
                String strHTML_gb = strHTML;
                // Appending "#39;" and then replacing every "#39;" removes all occurrences, the
                // appended one included; e.g. it#39;s becomes it#39;s#39; and then its.
                strHTML_gb = (strHTML_gb + "#39;").Replace("#39;", "");
                all_nr = http_title(strHTML_gb);
            }
            else if (sttype == "http_price") //http_price  价格 标题 的价格  淘宝 的id  url
            {
                all_nr = http_price(strHTML, url);
            }
            else if (sttype == "get_itemid") //get_itemid  itemid 淘宝的id  1688的atoiid  url  
            {
                all_nr = get_itemid(url);
            }
            else if (sttype == "get_baselink") //get_baselink   base_linkjpg_to_url  url 
            {
                all_nr = get_baselink(url);
            }
            else if (sttype == "GetHttp") //get_baselink   base_linkjpg_to_url  url 
            {
                all_nr = GetHttp(url);
            }
            return (all_nr);
        }


        public String GetHttp(String url) 
        {
            return pub.GetHttpWebRequest_aotu(url, "utf-8");
        }
        

        public String http_title(String chtext) //http_title 一些网站是标题！exp aliababa 的 
        {
            // The page goes through tiqu twice: first with the description placeholder as the
            // second marker, then with a title pair that carries the {tld} token; the exact
            // trimming is decided inside A0Fc.tiqu.
            String bbx = tiqu(chtext,"" ,"{miaoshu_html}");
            bbx = tiqu(bbx, "<title>{tld}","</title>{tld}");
            return bbx;
        }


        

        public String http_price(String chtext, String s_url) //http_price  价格 标题 的价格  淘宝 的id  url
        {
           
            String oldprice = "¥" ;
            // The result is the ¥ sign followed by what tiqu returns after the actualCurrentPrice
            // key; e.g. an extracted 59.00 gives ¥59.00, 6 characters, which is kept.
            String price = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            String price1 = oldprice + price;//正则别名
            // A result over 60 characters is treated as a failed match and the second key is
            // tried; that value is returned without the ¥ prefix.
            if (price1.Length > 60)
            {
                price1 = tiqu(chtext, "\"price\" : \"", "\", ");
            }
            // If the fallback is also over 60 characters, the caller gets the fixed text "...".
            if (price1.Length > 60) { price1 = "..."; }
            return price1;
        }

        //保存jpgurl及fiename
        public String JPG_Save_filename(String ailibaba_html) //带有html的
        {
            
            A0Fc pub_html = new A0Fc();
            return pub_html.JPG_Save_filename(ailibaba_html);    
        }
        //
        public String Save_filename(String ailibaba_html,String Zdy_title) //带有html的
        {
            // Every # becomes ? before the link list reaches A0Fc.Save_filename.
            ailibaba_html = ailibaba_html.Replace("#", "?");

            A0Fc pub_html = new A0Fc();
            return pub_html.Save_filename(ailibaba_html, Zdy_title);
        }

        //写文件
        public void swte(String shtml, String name)
        {
            A0Fc pub_html = new A0Fc();
             
            pub_html.swte( shtml, name);
        }

        public bool nr(String shtml, String url ,String sttype)
        {
            //B保存图片格式  缩图
            A0Fc pub_html = new A0Fc();
            // This initial value is always overwritten in the try block below, and the final
            // result also depends on sbjpg containing http.
            Boolean bcours = true;


            //路径修饰
            pub.fie_ddr = null;
            // Both published arrays are cleared before any work, so if an exception escapes from
            // the extraction steps below, callers see null rather than the previous page's lists.
            pub.fie_name = null;

            A0daohang daoh = new A0daohang();
            // The title is read here and then embedded in url_attr, which load_path uses with the
            // tulaodiset setting to build the output folder.
            String title_name = daoh.http_title(shtml, url + "&lk={ml}");


            //头图、文字表格、详细表格
            String url_attr = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                // A URL without the &ttii={ti} token gets the token, the title and &end=0
                // appended; e.g. url u with title T gives u?&lk={ml}&ttii={ti}T&end=0. A URL that
                // already has the token only gets &lk={ml}.
                url_attr = url + "?&lk={ml}&ttii={ti}" + title_name+"&end=0";
            }


            // pub.path_df is later used as a plain string prefix for the written files, so each
            // file name is joined directly onto it with no separator added.
            pub.path_df = daoh.load_path(loadfile.tulaodiset("0", "", ""), url_attr);


            //主视频
            String shtml_z1 = shtml;
            String A_zhutu_ur = A_zhutu(shtml_z1,url);

            A_zhutu_ur = pub_html.passjava_shendu(A_zhutu_ur);

            //保存string jpg_to_url(string newtext)
            String A_zhutu_ur_jpg = jpg_to_url(A_zhutu_ur,url);
            // Each group's names get a prefix made of its letter plus the half_filename label and
            // an underscore; group C below gets no underscore because bbbb is empty.
            String A_fie_name = Save_filename(A_zhutu_ur_jpg,"A"+ usr.half_filename("产品") + "_");


            //B表格
            String B_zhanshi_ur = B_zhanshi(shtml,url);
            String B_fie_name = "";
            String B_zhanshi_ur_jpg = jpg_to_url(B_zhanshi_ur, url);
            B_zhanshi_ur_jpg = Fuc.qu_tou_wei(B_zhanshi_ur_jpg, System.Environment.NewLine);
            B_fie_name = Save_filename(B_zhanshi_ur_jpg, "B" + usr.half_filename("展示") + "_");
            B_fie_name = Fuc.qu_tou_wei(B_fie_name, System.Environment.NewLine); //20171213
            //C表格

            
            String C_miaoshu_ur = "";
            String newtext = shtml;
            // In nr_check mode miaoshu_html returns "", so group C yields no links and the
            // description files are not written.
            C_miaoshu_ur = miaoshu_html(newtext, url,sttype);

            C_miaoshu_ur = pub_html.passjava_shendu(C_miaoshu_ur);  //单引号去掉

            String C_html_needwrite = C_miaoshu_ur;
            // Both real newline characters and literal backslash-n sequences become the platform
            // newline before the HTML is written.
            C_html_needwrite = C_html_needwrite.Replace("\n", System.Environment.NewLine);
            C_html_needwrite = C_html_needwrite.Replace("\\n", System.Environment.NewLine);

            C_html_needwrite = pub_html.passjava_shendu(C_html_needwrite);
            // Every inline style gets margin:0 auto; at its start.
            C_html_needwrite = C_html_needwrite.Replace("style=\"", "style=\"margin:0 auto;");


            String C_html_needwriteini = C_html_needwrite;
            // The .ini text is built from a copy run through tulaodiguocheng and pailiejpg, so
            // miaoshu.html keeps the HTML without those two steps.
            C_html_needwriteini = pub_html.tulaodiguocheng(C_html_needwrite);
            C_html_needwriteini = pailiejpg(C_html_needwriteini);

            //jpg
            String C_miaoshu_ur_jpg = jpg_to_url(C_miaoshu_ur, url);
            // Both outputs carry {t}-separated sections in the order HTML, link list, file-name
            // list, and tihuan and tihuanini receive them in that shape.
            C_html_needwrite = C_html_needwrite + "{t}" + C_miaoshu_ur_jpg;
            C_html_needwriteini = C_html_needwriteini + "{t}" + C_miaoshu_ur_jpg;
            String bbbb ="";
            String C_html_needwrite_filename = Save_filename(C_miaoshu_ur_jpg, "C" + usr.half_filename("描述") + bbbb);

            C_html_needwrite_filename = C_html_needwrite_filename.Replace("{new2}", "");
            C_html_needwrite = C_html_needwrite + "{t}" + C_html_needwrite_filename;
            C_html_needwriteini = C_html_needwriteini + "{t}" + C_html_needwrite_filename;

            // A disabled group is blanked in both the link list and the name list.
            if (usr.pic_bool("A") == false) { A_zhutu_ur_jpg = ""; A_fie_name = ""; }
            if (usr.pic_bool("B") == false) { B_zhanshi_ur_jpg = ""; B_fie_name = ""; }
            if (usr.pic_bool("C") == false) { C_miaoshu_ur_jpg = ""; C_html_needwrite_filename = ""; }


            // Groups are joined in the fixed order A, B, C with a newline between each, and both
            // strings use the same order. A blanked group leaves an empty line, and qu_tou_wei is
            // applied to each joined string next.
            String sbjpg = A_zhutu_ur_jpg + System.Environment.NewLine + B_zhanshi_ur_jpg + System.Environment.NewLine + C_miaoshu_ur_jpg;
            String sbfilename = A_fie_name + System.Environment.NewLine + B_fie_name + System.Environment.NewLine + C_html_needwrite_filename;

            sbjpg = Fuc.qu_tou_wei(sbjpg, System.Environment.NewLine);
            sbfilename = Fuc.qu_tou_wei(sbfilename, System.Environment.NewLine);

            try{
                // Links go to pub.fie_ddr and names to pub.fie_name; entries line up by position
                // only as far as each group's link and name lists have the same number of lines.
                pub.fie_ddr = Regex.Split(sbjpg, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(sbfilename, System.Environment.NewLine, RegexOptions.IgnoreCase);
                // The description files are written only when group C is enabled and its link list
                // is over 20 characters; the non-short-circuit & evaluates both sides.
                if ((usr.pic_bool("C") == true) & (C_miaoshu_ur_jpg.Length > 20))
                {
                    //写入两个文
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html_needwrite, pub.path_df), Encoding.GetEncoding("utf-8"));
                    // A null from tihuanini is written as an empty file.
                    System.IO.File.WriteAllText(pub.path_df + "P" + usr.half_filename("图片拼接设置") + ".ini", pub_html.tihuanini(C_html_needwriteini) ?? "", Encoding.GetEncoding("utf-8"));
                }
                // Regex.Split always returns at least one element, so this sets true whenever the
                // split succeeds; any exception in the block, a failed file write included, sets
                // false.
                if (pub.fie_ddr.Length < 1) { bcours = false; }
                else { bcours = true; }
            }
            catch { bcours = false; }

            // The two-character prefix pushes any found http to index 2 or later, so this is true
            // only when http is absent; e.g. an empty sbjpg gives "(1", IndexOf returns -1, and nr
            // returns false even if the writes succeeded.
            if (("(1" + sbjpg).IndexOf("http") < 1)
            {
                return false;
            }
            else { return bcours; }

        }

        public String miaoshu_html(String newtext, String uurrll, String sttype)//+sttype
        {
            // Check mode stops here, so the description block is not parsed.
            if (sttype == "nr_check") { return ""; }
            //描述html 抓到

            String bbx = newtext;
            A0Fc pub_html = new A0Fc();

           //20160904
           bbx = tiqu(bbx, "<div class=\"p10 con_detail\">", "");
           
           // Each tiqu call takes the previous result. Calls with an empty second argument pass
           // only a start marker, and calls with an empty first argument pass only an end marker;
           // a marker missing from a page is left to tiqu's own handling.
           bbx = tiqu(bbx, " <label>工商执照：</label>", "");
           bbx = tiqu(bbx, " <li class=\"current\">商品详情</li>", "");
           bbx = tiqu(bbx, "/resources/images/sp02.gif", "");
           bbx = tiqu(bbx, "<div class=\"area clearfix cs rel\" style=\"padding-bottom:12px;", "");
           bbx = tiqu(bbx, "", "<div class=\"area1 clearfix\">");
           bbx = tiqu(bbx, "", "<!--仓库类型type5直邮仓下-->");
           bbx = tiqu(bbx, "", "<div class=\"pingfen_l\" id=\"startone\">");
           bbx = tiqu(bbx, "", "<div class=\"pingfen_r fz14\">");
           bbx = tiqu(bbx, "<img class=\"brand-warrant\"", "");
           bbx = tiqu(bbx, "", "<h3 class=\"comment-title cont view-Cont\"><i class=\"iconfont cont-index\"");
           //20161220 更新
           bbx = tiqu(bbx, "<h3>商品详情</h3>", "");
           bbx = tiqu(bbx, "", "<div class=\"detail-info\">");
           bbx = tiqu(bbx, "<h3>品牌授权</h3>", "");
           bbx = tiqu(bbx, "", "<div class=\"scroller-desc-0\">很不满意</div>");
           bbx = tiqu(bbx, "", "</i> 猜你喜欢</h3>");
           bbx = tiqu(bbx, "", "<small>本商品由十月天使发货并提供售后服务</small>");
           // data-src attributes become src. The !detail.jpg suffix is cut at the quote:
           // a.jpg!detail.jpg" becomes a.jpg"><p.
           bbx = bbx.Replace("data-src=\"", "src=\"");
           bbx = bbx.Replace("!detail.jpg\"", "\"><p");
            return (bbx);
        }


        //url网址 前面 后面 
        public String ercitiqu(String urltiqu, String tiqubefore, String tiquend,String ttype)
        {
            //url 截取
            String chtext = "";

            // Appending five characters lets Substring(0, 4) run on short or null input; e.g. ""
            // gives SSRRT, whose first four characters are not http, so the URL is blanked.
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http" )
            { 
                urltiqu = ""; 
            }

            // Only URLs of 21 to 199 characters are fetched; any other length, a blanked URL
            // included, leaves chtext empty.
            if ((urltiqu.Length < 200 ) & (urltiqu.Length > 20))
            { 
                try
                {
                    // ttype "gbk" selects pub.GetHttpWebRequest, and every other value uses
                    // pub.HttpWebRequestutf8; a failed request is swallowed and treated as an
                    // empty page.
                    if (ttype == "gbk")
                    {
                        chtext = pub.GetHttpWebRequest(urltiqu);
                    }
                    else
                    {
                        chtext = pub.HttpWebRequestutf8(urltiqu);
                    }
                }
                catch
                {
                    chtext = "";
                }
            }


            // <br> is appended before the markers are applied, so tiqu never receives an empty
            // string.
            return tiqu(chtext + "<br>", tiqubefore, tiquend) ;
        }

        public String tihuan(String C_html_needwrite, String path)
        {
            //模板添加
            A0Fc pub_html = new A0Fc();
          
            return pub_html.tihuan(C_html_needwrite, path);
            
        }



        public String B_zhanshi(String shtml,String url)
        {
            //替换文字表格
            String bbx = shtml;
            A0Fc pub_html = new A0Fc();


            //20161104
            bbx = tiqu(bbx, " <!-- （大图）默认图 -->", "");
            // The gallery block is narrowed with start markers first and then end markers taken
            // from style and layout code; the last end marker repeats an earlier one with a
            // leading <.
            bbx = tiqu(bbx, "<div class=\"content detail\">", "");
            bbx = tiqu(bbx, "<a href=\"/\">蜜芽首页</a> &gt;", "");
            bbx = tiqu(bbx, " /*如果包含蜜豆兑换更改样式*/", "");
            bbx = tiqu(bbx, "<!-- （缩略图）上展图 -->", "");
            bbx = tiqu(bbx, "", "div class=\"right l right-groupon\" style=\"position: relative;\">");
            bbx = tiqu(bbx, "", ".coupon-list .coupon-mark{display:inline-block;height: 21px;line-heig");
            bbx = tiqu(bbx, "", ".coupon-block .kong{width: 60px;display: inline-block;height: 100%;float:left;height: 2px;}");

            bbx = tiqu(bbx, "", "<div class=\"right l right-groupon\" style=\"position: relative;\">");

            

            // The narrowed block goes through passjava here, and nr then hands it to jpg_to_url.
            bbx = pub_html.passjava(bbx);//转化

  
             
      
            return bbx;
        }
       
        public String tiqu(String shtml, String bfji, String btji)
        {
            // Every wrapper builds a new A0Fc, so nothing is kept between calls.
            A0Fc pub_html = new A0Fc();         
            return pub_html.tiqu(shtml, bfji, btji);
        }

        public string tiqur(String tow, String lei, String ge) //shtml_z1, shtml, "/item-", ".html"
        {
            A0Fc pub_html = new A0Fc();
            // The second and third arguments are turned into an item id and a folder label before
            // A0Fc.tiqur receives them.
            return pub_html.tiqur(tow, get_itemid(lei), get_baselink(ge));           
        }


        //抓到关联
        public String urllink_to_url(String newtext)
        {
            String bbx = newtext;
            String bbx2 = "";
            // At most 119 anchors are examined, since i runs from 1 to 119. The loop also ends
            // when no <a remains or when <a is at index 0, because the test is IndexOf <= 0.
            for (int i = 1; i < 120; i++) //i最大120 次
            {
                if (bbx.IndexOf("<a") <= 0)
                {
                    break;
                }

                //点击购买  style=
                String bbx_text = tiqu(bbx, "<a", "</a>");
                // Removing <a plus the extracted text drops the anchor just read, every identical
                // copy included, so the next pass reaches a later anchor.
                bbx = bbx.Replace("<a" + bbx_text, "");
                // An anchor is kept only if both http and .html occur after its first character.
                if (bbx_text.IndexOf("http") > 0 & bbx_text.IndexOf(".html")>0)
                {
                    String url = tiqu(bbx_text, "", ".html");
                    url = tiqu(url, "", ".html");
                    // The link is rebuilt as http, then what tiqu returns after http, then .html,
                    // with one link per line.
                    if (bbx_text.IndexOf("http") > 0) { url = "http" + tiqu(url,"http","") + ".html"; bbx2 = bbx2 + url + System.Environment.NewLine; }
                }

            }

            bbx2 = Fuc.qu_tou_wei(bbx2, System.Environment.NewLine);
            return bbx2;
        }





        //私有的域

        //关联
        private String A_zhutu_turl(String shtml2, String ur2l)
        {
            String bbx = shtml2;
            
            // Three passes narrow the page script around show_normal_pic, each starting from the
            // previous result; the third pass starts at a comment marker inside that script.
            bbx = tiqu(bbx, "function show_normal_pic()", " $(\".small img\").removeClass(\"select_small_img\")"); 
            bbx = tiqu(bbx, "function show_normal_pic()", "$(function()");
            bbx = tiqu(bbx, " // 显示默认图", "$(function()");

            return (bbx);
        }




        private String A_zhutu(String shtml, String url)
        {

            String bbx = A_zhutu_turl( shtml, url);

            //明星同款
            String mingx_nr = "";
            // The related-item block is found by narrowing from its comment marker, through the
            // option list header, down to the size list and quantity control.
            mingx_nr = tiqu(shtml, "<!-- 关联商品 -->", "");
            mingx_nr = tiqu(mingx_nr, "<dt class=\"color_name tit_txt fz14\">可选</dt>", "");
            mingx_nr = tiqu(mingx_nr, "<dt class=\"color_name tit_txt fz14\">", "");
            mingx_nr = tiqu(mingx_nr, "", "   <dl id=\"detail_size\" style=\"display:none;\"></dl>");
           
            mingx_nr = tiqu(mingx_nr, "", " <span class=\"num_reduce num_reduce_disabled J_num_act_reduce\"></span>");
            mingx_nr = mingx_nr.Replace("g get_itemid!", "\" ><p");
            // Image names _normal_0 to _normal_3 are all mapped to _normal_4.
            mingx_nr = mingx_nr.Replace("_normal_0.jpg", "_normal_4.jpg");
            mingx_nr = mingx_nr.Replace("_normal_1.jpg", "_normal_4.jpg");
            mingx_nr = mingx_nr.Replace("_normal_2.jpg", "_normal_4.jpg");
            mingx_nr = mingx_nr.Replace("_normal_3.jpg", "_normal_4.jpg");
            mingx_nr = mingx_nr.Replace("_normal_4.jpg", "_normal_4.jpg");

            // Relative href="/item links are made absolute: the matched text, href=" included, is
            // replaced by the site base chosen by this host test. This leaves a bare URL in the
            // text for urllink_to_url to pick up.
            if (url.IndexOf(".miyabaobei") > 0)
            {
                mingx_nr = mingx_nr.Replace("href=\"/item", "https://www.miyabaobei.hk/item");
            }
            else
            {
                mingx_nr = mingx_nr.Replace("href=\"/item", "https://www.mia.com/item");
            }
            

            //批量去打开
            String[] strLines = Regex.Split(urllink_to_url(mingx_nr), System.Environment.NewLine, RegexOptions.IgnoreCase);
            for (int i = 0; i < strLines.Length; i++)
            {
                if (strLines[i].Length > 10)
                {
                    // Each related URL longer than 10 characters is fetched through ercitiqu with
                    // the utf-8 path and narrowed by A_zhutu_turl. Its script is appended after a
                    // <p>, and an exception only skips that URL.
                    try { bbx = bbx + "<p>" + A_zhutu_turl(ercitiqu(strLines[i], "", "", "utf-8"), url); } catch { }
                }
            }





            // If the related-item block was not found, the method returns "" even when the main
            // page script yielded text.
            if (mingx_nr == "") { return ""; }
            // @base@ is rewritten before any single @; the other order would turn @base@ into ">
            // <base"> < and leave base behind.
            bbx = bbx.Replace("@base@", "\"> <");

            bbx = bbx.Replace("@", "\"> <");
            return (bbx);
        }

        


        public String get_itemid(String url) //get_itemid  itemid 淘宝的id  1688的atoiid  url  
        {

            String bbx = null;
            // These are regular expressions applied with IgnoreCase, and they rewrite known URL
            // shapes into an ?id= form; .html becomes &&&& so the tiqu call can end the URL there.
            url = Regex.Replace(url, "item-", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "/index.php?", "/", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "/product_id/", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            url = tiqu(url, "", "&&&&");//截取

            int int_url = 0;
            // ?id= is looked for first and &id= second, and a match at index 0 counts as not
            // found.
            int_url = url.IndexOf("?id=");
            if (int_url <= 0) { int_url = url.IndexOf("&id="); }
            if (int_url > 0)
            {
                // Everything after the four-character key is taken, and any / becomes &, so the &
                // cut below also stops at a path separator.
                bbx = url.Substring(int_url + 4, url.Length - int_url - 4);
                bbx = bbx.Replace("/", "&");
            }

            // With no key found, bbx is still null, and concatenation makes it "&"; IndexOf then
            // gives 0, so "&" goes on to tiqu. For x/?id=12345 the substring is 12345 and 12345&
            // has & at index 5, giving 12345; a one-character id such as 7& keeps its &.
            bbx = bbx + "&";
            int int_url2 = bbx.IndexOf("&");
            if (int_url2 > 1)
            {
                bbx = bbx.Substring(0, int_url2);
            }

            bbx = tiqu(bbx, "", "\"{tld}&");
            return bbx;
            
        }


        private String long150(String str)
        {
            A0Fc pub_html = new A0Fc();
            return (pub_html.long150(str));
        }

        public String base_mulu(String path_df,String url)
        {
            A0Fc pub_html = new A0Fc();
            // The folder comes from A0Fc.base_mulu_fh, given the base path plus the item id and
            // the label derived from the same URL.
            return (pub_html.base_mulu_fh(path_df, get_itemid(url), get_baselink(url)));
        }
        //BASE_linknannnnnnnjpg需要另存到其他地方 LINK 取店名
        public String get_baselink(String url)
        {
            String baselink = null;

            // The label is fixed: one value by default and another when the host marker tested
            // here occurs after position 0.
            baselink = "Mia";
            if (url.IndexOf(".miyabaobei") > 0) { baselink = "Miyabaobei"; }
            baselink = baselink.Replace(":", "_");



            // The replacements below map path and query characters to substitutes; neither fixed
            // label above contains any of them, so the label passes through as set.
            if (baselink == "") { baselink = "test"; }  //去除特殊字符特殊字符去除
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


            // A label over 50 characters keeps only its last 50.
            if (baselink.Length > 50) { baselink = baselink.Substring(baselink.Length - 50, 50); }

            return baselink;
        }

        public String jpg_to_url(String newtext, String uurl)
        {
            A0Fc pub_html = new A0Fc();
            return pub_html.jpg_to_url(newtext, uurl);
        }

        public String pailiejpg(String newtext)
        {
            A0Fc pub_html = new A0Fc();
            return pub_html.pailiejpg(newtext);
        }

    }
}
