/*
 * Handles one shop's product pages. samlldh picks a helper by the request type string, and nr
 * extracts image groups A, B and C, publishes them as pub.fie_ddr and pub.fie_name, and writes the
 * description files into pub.path_df. Group A is cut from the page's inline configuration script
 * with no follow-up fetches. Group B rewrites thumbnail names into full image names, and the item
 * id is read from a GID parameter. The class has no fields: each helper builds a new A0Fc, and the
 * only shared state is the pub values set during nr.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace allanor
{
    class A918_17zwd
    {
        public String samlldh(String strHTML, String url, String sttype)
        {
            // An sttype matched by no branch returns this empty string, and "nr" and "nr_check"
            // both return nr's bool as "True" or "False".
            String all_nr="";
            if (sttype == "nr" | sttype == "nr_check")
            {
                all_nr = nr(strHTML, url, sttype).ToString();
            }
            else if (sttype == "http_title") //http_title 一些网站是标题！exp aliababa 的 
            {
                String strHTML_gb = strHTML;
                // Appending "#39;" and then replacing every "#39;" removes all occurrences; e.g.
                // it#39;s becomes its.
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
            // The page goes through tiqu with the description placeholder as the end marker and
            // then with the {tld}-tagged title pair.
            String bbx = tiqu(chtext, "", "{miaoshu_html}");
            bbx = tiqu(bbx, "<title>{tld}","</title>{tld}");
            return bbx;
        }

        public String http_price(String chtext, String s_url) //http_price  价格 标题 的价格  淘宝 的id  url
        {
            String oldprice = "¥";
            String price = tiqu(chtext, "\"actualCurrentPrice\":\"", ",\"");
            // The result is the ¥ sign plus the actualCurrentPrice value; e.g. 59.00 gives ¥59.00.
            String price1 = oldprice + price;//正则别名
            // Over 60 characters counts as a failed match: the second key is tried, and its value
            // has no ¥ prefix.
            if (price1.Length > 60)
            {
                price1 = tiqu(chtext, "\"price\" : \"", "\", ");
            }
            // If the fallback is also over 60 characters, the caller gets "...".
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
            // Every # becomes ? before the link list reaches A0Fc.
            ailibaba_html = ailibaba_html.Replace("#", "?");

            A0Fc pub_html = new A0Fc();
            return pub_html.Save_filename(ailibaba_html, Zdy_title);

        }

        //写文件
        public void swte(String shtml, String name)
        {
            A0Fc pub_html = new A0Fc();

            pub_html.swte(shtml, name);
        }

        public bool nr(String shtml, String url, String sttype)
        {
            //B保存图片格式  缩图
            A0Fc pub_html = new A0Fc();
            Boolean bcours = true;


            //路径修饰
            pub.fie_ddr = null;
            // Both published arrays are cleared first, so an exception escaping the steps below
            // leaves null rather than the previous page's lists.
            pub.fie_name = null;

            A0daohang daoh = new A0daohang();
            String title_name = daoh.http_title(shtml, url + "&lk={ml}");


            //头图、文字表格、详细表格
            String url_attr = url + "&lk={ml}";
            if (url.IndexOf("&ttii={ti}") < 0)
            {
                // A URL without &ttii={ti} gets the token, the title and &end=0 appended; e.g. u
                // with title T gives u?&lk={ml}&ttii={ti}T&end=0.
                url_attr = url + "?&lk={ml}&ttii={ti}" + title_name + "&end=0";
            }


            // pub.path_df is later used as a plain prefix, with file names joined directly onto
            // it.
            pub.path_df = daoh.load_path(loadfile.tulaodiset("0", "", ""), url_attr);


            //主视频
            String shtml_z1 = shtml;
            String A_zhutu_ur = A_zhutu(shtml_z1, url);

            A_zhutu_ur = A_zhutu_ur.Replace("\\/", "/");
            A_zhutu_ur = pub_html.passjava_shendu(A_zhutu_ur);

            //保存string jpg_to_url(string newtext)
            String A_zhutu_ur_jpg = jpg_to_url(A_zhutu_ur, url);
            // Names get the group letter, the half_filename label and an underscore; group C gets
            // no underscore because bbbb is empty.
            String A_fie_name = Save_filename(A_zhutu_ur_jpg, "A" + usr.half_filename("产品") + "_");


            //B表格
            String B_zhanshi_ur = B_zhanshi(shtml, url);
            String B_fie_name = "";
            String B_zhanshi_ur_jpg = jpg_to_url(B_zhanshi_ur, url);
            B_zhanshi_ur_jpg = Fuc.qu_tou_wei(B_zhanshi_ur_jpg, System.Environment.NewLine);
            // Unlike the B link list, the B name list is not passed through qu_tou_wei.
            B_fie_name = Save_filename(B_zhanshi_ur_jpg, "B" + usr.half_filename("展示") + "_");
            //C表格


            String C_miaoshu_ur = "";
            String newtext = shtml;
            // In nr_check mode this returns "", so group C has no links and no files are written.
            C_miaoshu_ur = miaoshu_html(newtext, url, sttype);

            C_miaoshu_ur = pub_html.passjava_shendu(C_miaoshu_ur);  //单引号去掉

            String C_html_needwrite = C_miaoshu_ur;
            // Real newlines and literal backslash-n sequences both become the platform newline.
            C_html_needwrite = C_html_needwrite.Replace("\n", System.Environment.NewLine);
            C_html_needwrite = C_html_needwrite.Replace("\\n", System.Environment.NewLine);

            C_html_needwrite = pub_html.passjava_shendu(C_html_needwrite);
            C_html_needwrite = C_html_needwrite.Replace("style=\"", "style=\"margin:0 auto;");
            
            String C_html_needwriteini = C_html_needwrite;
            // The .ini text comes from a copy run through tulaodiguocheng and pailiejpg, so
            // miaoshu.html keeps the HTML without those steps.
            C_html_needwriteini = pub_html.tulaodiguocheng(C_html_needwrite);
            C_html_needwriteini = pailiejpg(C_html_needwriteini);

            //jpg
            String C_miaoshu_ur_jpg = jpg_to_url(C_miaoshu_ur, url);
            // Both outputs carry {t}-separated sections in the order HTML, links, names.
            C_html_needwrite = C_html_needwrite + "{t}" + C_miaoshu_ur_jpg;
            C_html_needwriteini = C_html_needwriteini + "{t}" + C_miaoshu_ur_jpg;
            String bbbb = "";
            String C_html_needwrite_filename = Save_filename(C_miaoshu_ur_jpg, "C" + usr.half_filename("描述") + bbbb);

            C_html_needwrite_filename = C_html_needwrite_filename.Replace("{new2}", "");
            C_html_needwrite = C_html_needwrite + "{t}" + C_html_needwrite_filename;
            C_html_needwriteini = C_html_needwriteini + "{t}" + C_html_needwrite_filename;

            // Switching a group off blanks both its links and its file names.
            if (usr.pic_bool("A") == false) { A_zhutu_ur_jpg = ""; A_fie_name = ""; }
            if (usr.pic_bool("B") == false) { B_zhanshi_ur_jpg = ""; B_fie_name = ""; }
            if (usr.pic_bool("C") == false) { C_miaoshu_ur_jpg = ""; C_html_needwrite_filename = ""; }


            // Groups are joined in the fixed order A, B, C with newlines between them, and a
            // disabled group leaves an empty line.
            String sbjpg = A_zhutu_ur_jpg + System.Environment.NewLine + B_zhanshi_ur_jpg + System.Environment.NewLine + C_miaoshu_ur_jpg;
            String sbfilename = A_fie_name + System.Environment.NewLine + B_fie_name + System.Environment.NewLine + C_html_needwrite_filename;

            sbjpg = Fuc.qu_tou_wei(sbjpg, System.Environment.NewLine);
            sbfilename = Fuc.qu_tou_wei(sbfilename, System.Environment.NewLine);

            try
            {
                // Links and names are split on the newline string into arrays that line up only
                // where each group's two lists have equal line counts.
                pub.fie_ddr = Regex.Split(sbjpg, System.Environment.NewLine, RegexOptions.IgnoreCase);
                pub.fie_name = Regex.Split(sbfilename, System.Environment.NewLine, RegexOptions.IgnoreCase);
                // The files are written only when C is enabled and its link list is over 20
                // characters; a null from tihuanini is written as an empty file.
                if ((usr.pic_bool("C") == true) & (C_miaoshu_ur_jpg.Length > 20))
                {
                    //写入两个文
                    System.IO.File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html_needwrite, pub.path_df), Encoding.GetEncoding("utf-8"));
                    System.IO.File.WriteAllText(pub.path_df + "P" +  usr.half_filename("图片拼接设置") + ".ini", pub_html.tihuanini(C_html_needwriteini) ?? "", Encoding.GetEncoding("utf-8"));
                }
                // Regex.Split always returns at least one element, so success sets true, and any
                // exception in the block sets false.
                if (pub.fie_ddr.Length < 1) { bcours = false; }
                else { bcours = true; }
            }
            catch { bcours = false; }



            // The "(1" prefix pushes any http match to index 2 or later, so this is true only when
            // no link contains http; an empty sbjpg makes nr return false.
            if (("(1" + sbjpg).IndexOf("http") < 1)
            {
                return false;
            }
            else { return bcours; }

        }

        public String miaoshu_html(String newtext, String uurrll, String sttype)//+sttype
        {
            // Check mode skips parsing the description.
            if (sttype == "nr_check") { return ""; }
            //描述html 抓到

            String bbx = newtext;
            A0Fc pub_html = new A0Fc();

            // The image container is found with one start marker, and later end markers cut it
            // before the recommendation, guide and footer sections; each call takes the previous
            // result.
            bbx = tiqu(bbx, "<div class=\"details-right-allTB-image-container\">", "");
            bbx = tiqu(bbx, "", "<div class=\"figure-image-container\">");
            bbx = tiqu(bbx, "", "<div class=\"promote-recommend-image-show\" id=\"J_Recommend\">");
            bbx = tiqu(bbx, "", "<a href=\"//n.17zwd.com/custom/xinshou/?site=xintang\"");
            bbx = tiqu(bbx, "", " - 买家指南 -");
            bbx = tiqu(bbx, "", "<div class=\"promote-footer-container\" id=\"footer\">");

            return (bbx);
        }


        //url网址 前面 后面 
        public String ercitiqu(String urltiqu, String tiqubefore, String tiquend, String ttype)
        {
            //url 截取
            String chtext = "";

            // The padding lets Substring(0, 4) run on short or null input; "" becomes SSRRT, whose
            // first four characters are not http, so it is blanked.
            if ((urltiqu + "SSRRT").Substring(0, 4) != "http" )
            { 
                urltiqu = ""; 
            }

            // Only URLs of 21 to 199 characters are fetched: "gbk" uses GetHttpWebRequest,
            // anything else uses the utf-8 request, and a failure yields "".
            if ((urltiqu.Length < 200 ) & (urltiqu.Length > 20))
            { 
                try
                {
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



            // <br> is appended so tiqu never receives an empty string.
            return tiqu(chtext + "<br>", tiqubefore, tiquend) ;
        }


        public String tihuan(String C_html_needwrite, String path)
        {
            //模板添加
            A0Fc pub_html = new A0Fc();

            return pub_html.tihuan(C_html_needwrite, path);

        }



        public String B_zhanshi(String shtml, String url)
        {
            //替换文字表格
            String bbx = shtml;
            A0Fc pub_html = new A0Fc();

            // The gallery is narrowed between the purchase-list input and form, then from the
            // small-image container to the share block and the left column end.
            bbx = tiqu(bbx, "<input type=\"text\" placeholder=\"创建新的采购单并加入\" class=\"mask-gwd-change-input\">", "");
            bbx = tiqu(bbx, "", "<form action=\"http://vip.17zwd.com/Manifest/Add\" method=\"post\" target=\"_blank\" id=\"J_goodsForm\">");
            bbx = tiqu(bbx, "<div class=\"goods-page-small-container\">", "");
            bbx = tiqu(bbx, "", "<div class=\"concern-share-container\">");
            bbx = tiqu(bbx, "", "<!---left end--->");


            bbx = bbx.Replace("item_pic.jpg&goods_id", "");
            // Size suffixes are stripped, e.g. a.jpg_50x50.jpg becomes a.jpg, and any other .jpg_
            // or .png_ gets a quote pair inserted after the extension.
            bbx = bbx.Replace(".jpg_50x50.jpg", ".jpg");
            bbx = bbx.Replace(".png_50x50.png", ".png");
            bbx = bbx.Replace(".jpg_", ".jpg\" \"_");
            bbx = bbx.Replace(".png_", ".png\" \"_");
            bbx = bbx.Replace("jpg&goods_id", "");

            // The same replacement runs twice, so each remaining &goods_id gains two question
            // marks: x&goods_id becomes x?&goods_id and then x??&goods_id.
            bbx = bbx.Replace("&goods_id", "?&goods_id");
            bbx = bbx.Replace("&goods_id", "?&goods_id");
            // "> is inserted before any http that follows img_url=.
            bbx = bbx.Replace("img_url=http", "img_url=\"> http");

            // The block goes through passjava before nr hands it to jpg_to_url.
            bbx = pub_html.passjava(bbx);//转化

            return bbx;
        }

        public String tiqu(String shtml, String bfji, String btji)
        {
            A0Fc pub_html = new A0Fc();
            return pub_html.tiqu(shtml, bfji, btji);
        }

        public string tiqur(String tow, String lei, String ge) //shtml_z1, shtml, "/item-", ".html"
        {
            A0Fc pub_html = new A0Fc();
            return pub_html.tiqur(tow, get_itemid(lei), get_baselink(ge));
        }


        //私有的域
        private String A_zhutu(String shtml, String url)
        {

                String bbx = "";
                //行1
                bbx = tiqu(shtml, "O.GETTHSPEC = '/api/good/get-specification/e8a7c6c8a156c36d88a6e42b", "");
                // Group A is taken from the inline configuration script, starting after two
                // assignment lines and ending before later script lines; each call takes the
                // previous result.
                bbx = tiqu(bbx, "O.GETTHSPEC = '/api/good/get-specification/1';", "");
      
                bbx = tiqu(bbx, "", "O.DAIFA_MARKET = 'http://daifa-new.17zwd.com/api/markets/list/json'");
                bbx = tiqu(bbx, "O.WEB_AD = '/api/get-advert?number=1&position=A33&rand=1';", "");
           

                bbx = tiqu(bbx, "", "require('widget/components/index/drift-adshow/init');");


                if (bbx == "") { return ""; }
                return bbx;
        }


        public String get_itemid(String url)
        {
            String bbx = null;
            // With IgnoreCase, lower-case forms match too, and m? lets GID= match with or without
            // a preceding m. E.g. x?gid=123 becomes x??id=123, so ?id= is found at index 2 and the
            // substring from index 6 gives 123.
            url = Regex.Replace(url, "m?GID=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "m?gid=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "/index.php?", "/", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&GID=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "&gid=", "?id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
            url = Regex.Replace(url, ".html", "&&&&", RegexOptions.IgnoreCase);
            url = tiqu(url, "", "&&&&");//截取

            int int_url = 0;
            int_url = url.IndexOf("?id=");
            // A match at index 0 counts as not found, so &id= is tried next.
            if (int_url <= 0) { int_url = url.IndexOf("&id="); }
            if (int_url > 0)
            {
                bbx = url.Substring(int_url + 4, url.Length - int_url - 4);
                bbx = bbx.Replace("/", "&");
            }

            // With no key found, bbx is null and becomes "&"; its & is at index 0, not > 1, so "&"
            // goes on to tiqu.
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
            // The folder comes from base_mulu_fh with the base path, the item id and the label
            // derived from the same URL.
            return (pub_html.base_mulu_fh(path_df, get_itemid(url), get_baselink(url)));
        }
        //BASE_linknannnnnnnjpg需要另存到其他地方 LINK 取店名
        public String get_baselink(String url)
        {
            String baselink = null;

            // The label is fixed for every page, and the replacements below leave it as set.
            baselink = "17zwd";
            baselink = baselink.Replace(":", "_");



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
            // Each wrapper builds a new A0Fc, so no state is kept between calls.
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
