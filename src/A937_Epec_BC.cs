/*
 * Serves product-page requests chosen by a type keyword, returning the title, a price, an item id
 * from the URL, a fixed station name, a raw page, or the bool result of nr. nr points pub.path_df
 * at a folder built from the URL and page. It joins address and file-name lists for categories A,
 * B, C and video into pub.fie_ddr and pub.fie_name, and writes a title file and possibly a
 * description file. Helpers either wrap a fresh A0Fc or chain tiqu cuts, so no state lives in this
 * class.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
namespace allanor {
	class A937_Epec_BC {
		/// <summary>
		/// Both "nr" and "nr_check" call nr and yield "True" or "False"; an unmatched keyword
		/// yields "".
		/// </summary>
		public string  samlldh(string strHTML, string url, string sttype) {
			string st_cn = "";
			if (sttype == "nr" || sttype == "nr_check") {
				st_cn = nr(strHTML, url, sttype).ToString();
			} else if (sttype == "http_title") {
				string ebcp = strHTML;
				// Adding "#39;" and then removing all of it also clears copies already in the page
				// before the title is cut.
				ebcp = ebcp + "#39;";
				ebcp = ebcp.Replace("#39;", "");
				st_cn = http_title(ebcp);
			} else if (sttype == "http_price") {
				st_cn = http_price(strHTML, url);
			} else if (sttype == "get_itemid") {
				st_cn = get_itemid(url);
			} else if (sttype == "get_baselink") {
				st_cn = get_baselink(url);
			} else if (sttype == "GetHttp") {
				st_cn = GetHttp(url);
			}
			return st_cn;
		}
		public string GetHttp(string url) {
			string cehtml = pub.GetHttpWebRequest_aotu(url, "utf-8");
			return cehtml;
		}
		public string http_title(string chtext) {
			A0Fc bebcp = new A0Fc();
			// The text starts after a "productname" field and every later tiqu narrows the
			// previous result; passjava runs on the final cut.
			string st = tiqu(chtext, "\"productname\":\"", "orderProduct.productid");
			st = tiqu(st, "", "<script");
			st = tiqu(st, "", "<script");
			st = tiqu(st, "", "</div>");
			st = tiqu(st, "", "suppliercompany");
			st = tiqu(st, "", "<ul>");
			st = tiqu(st, "", "\",\"");
			st = tiqu(st, "<title>{tld}", "</title>{tld}");
			st = tiqu(st, "<title>{tld}", "</title>{tld}");
			st = bebcp.passjava(st);
			return st;
		}
		/// <summary>
		/// Example: content "9" gives "USD9"; a result over 60 characters falls back to the
		/// yen-sign marker without the prefix, and one still over 60 becomes "...".
		/// </summary>
		public string http_price(string chtext,string s_url) {
			string cngjg = "USD";
			string gaoshu_jiage = tiqu(chtext, "itemprop=\"price\" content=\"", "</div>{tld}\"/>");
			string jg=cngjg + gaoshu_jiage;
			if (jg.Length > 60) {
				jg = tiqu(chtext, "&yen; ", "</div>{tld}\"{tld}<");
			} else if(jg==null){
				jg="";
			}
			if (jg.Length > 60) {
				jg = "...";
			}
			return jg;
		}
		public string JPG_Save_filename(string ailibaba_html) {
			A0Fc bebcp=new A0Fc();
			return bebcp.JPG_Save_filename(ailibaba_html);
		}
		public string Save_filename(string ailibaba_html,string Zdy_title) {
			// Every '#' becomes '?' before A0Fc builds the names with the given prefix.
			ailibaba_html=ailibaba_html.Replace("#","?");
			A0Fc bebcp=new A0Fc();
			return bebcp.Save_filename(ailibaba_html, Zdy_title);
		}
		public void swte(string shtml, string name) {
			A0Fc bebcp=new A0Fc();
			bebcp.swte(shtml,name);
		}
		/// <summary>
		/// Picks .mpg, .mp4 and .flv links out of the text, one per line with edge newlines
		/// trimmed; input under 20 characters returns "".
		/// </summary>
		public string shipin_to_url(string newtext) {
			if(newtext.Length<20) {
				return "";
			}
			string newtext3 = "";
			newtext = newtext.Replace(")", "\")");
			if(("1" + newtext).IndexOf("http") > 0) {
				string patt = "http(.*?)['\"^\\s^<]";
				// Each semicolon becomes a double quote and a newline, so a link also ends at a
				// semicolon; a ')' gets a double quote before it for the same reason.
				newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
				newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
				newtext = newtext.Replace(";", "\"" + System.Environment.NewLine);
				MatchCollection emckk = Regex.Matches(newtext, patt, RegexOptions.IgnoreCase);
				for(int i = 0; i < emckk.Count; i++) {
					string Set_name = emckk[i].Value.ToLower();
					if(Set_name.IndexOf(".mpg") > 0 || Set_name.IndexOf(".mp4") > 0 || Set_name.IndexOf(".flv") > 0) {
						int Marker = emckk[i].Value.Length;
						Marker = Marker - 1;
						string JPG_Save_filenameP = emckk[i].Value.Substring(0, Marker);
						if(JPG_Save_filenameP.Length > 10) {
							newtext3 = newtext3 + JPG_Save_filenameP + (System.Environment.NewLine);
						}
					}
				}
			}
			if(newtext3 != null) {
				newtext3 = newtext3.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
				newtext3 = newtext3.Replace(".swf" + System.Environment.NewLine, ".mp4" + System.Environment.NewLine);
				if(newtext3 != null) {
					newtext3 = newtext3.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
					newtext3 = newtext3.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
					// Appending "{end}" and then replacing a newline before it strips one trailing
					// newline per round, two rounds in all; the "{str}" rounds strip leading
					// newlines the same way.
					newtext3 += "{end}";
					newtext3 = newtext3.Replace(System.Environment.NewLine + "{end}", "{end}");
					newtext3 += "{end}";
					newtext3 = newtext3.Replace(System.Environment.NewLine + "{end}", "{end}");
					newtext3 += "{end}";
					newtext3 = newtext3.Replace("{end}", "");
					newtext3 = "{str}" + newtext3;
					newtext3 = newtext3.Replace("{str}" + System.Environment.NewLine, "{str}");
					newtext3 = "{str}" + newtext3;
					newtext3 = newtext3.Replace("{str}" + System.Environment.NewLine, "{str}");
					newtext3 = newtext3.Replace("{str}", "");
				}
			}
			return newtext3;
		}
		public string jpgtofilename(string newtext) {
			string temp = "";
			string newtext3 = "";
			string[] dizhi = Regex.Split(newtext, System.Environment.NewLine, RegexOptions.IgnoreCase);
			foreach(string jpgd in dizhi) {
				temp = (jpgd);
				if(temp != "") {
					string[] ddzzrmkk=Regex.Split(temp, "/", RegexOptions.IgnoreCase);
					for (int i=0;i<ddzzrmkk.Length ;i++ ) {
						if(ddzzrmkk[i].IndexOf("?")>0 || ddzzrmkk[i].IndexOf("?")>0 || i==ddzzrmkk.Length-1) {
							temp=ddzzrmkk[i];
							break;
						}
					}
					temp = temp.Replace("/", "?");
					temp = temp.Replace("(", "?");
					temp = temp.Replace(")", "?");
					if(temp=="?") {
						temp="_.jpg";
					}
					if(temp.IndexOf("?")>0) {
						temp=temp.Substring(0,temp.IndexOf("?"));                        
					}
					
					
				}
				if(temp != "") {
					newtext3 = newtext3 + temp + System.Environment.NewLine;
				}
			}
			return newtext3;
		}
		/// <summary>
		/// Gives false if the address text has no "http", if splitting or writing throws, or if the
		/// split is empty; otherwise true. The arrays are reset first, so an early exception leaves
		/// them null.
		/// </summary>
		public bool nr(string shtml, string url, string sttype) {
			A0Fc tdem=new A0Fc();
			bool nranswer = true;
			pub.fie_ddr = null;
			pub.fie_name = null;
			A0daohang daohang = new A0daohang();
			string link = daohang.http_title(shtml, url + "&lk={ml}");
			{
				string url3 = (url) + "&lk={ml}";
				// A URL lacking "&ttii={ti}" gets the link text and "&end=0" appended; with the
				// loadfile setting it decides pub.path_df, the prefix of both files written below.
				if(url.IndexOf("&ttii={ti}") < 0) {
					url3 = (url) + "?&lk={ml}&ttii={ti}" + (link) + "&end=0";
				}
				pub.path_df = daohang.load_path(loadfile.lansalorset("0", "", ""), url3);
			}
			{
				//产品title
				string S_html_needwrite = "";
				string A_jpg = jpg_to_url(S_html_needwrite, url);
				string H_data_title = "Title：" + http_title(shtml) + System.Environment.NewLine;
				H_data_title = H_data_title + "Link：" + tiqu(url, "", "{gt}{tld}&#");
				A_jpg=Fuc.qu_tou_wei(A_jpg, System.Environment.NewLine);
				string A_fiename = Save_filename(A_jpg, "A"+usr.half_filename("产品")+"_");
				
				
				
				string B_html_needwrite = B_zhanshi(shtml, url);//展示
				string B_jpg = "";
				string B_jpg_addr = jpg_to_url(B_html_needwrite, url);
				B_jpg_addr=tdem.passjava_shendu_url(Fuc.qu_tou_wei(B_jpg_addr, System.Environment.NewLine));
				B_jpg = Save_filename(B_jpg_addr, "B"+usr.half_filename("展示")+"_");
				//视频
				string shipintishi = "";
				string cc = shipin_to_url(shipintishi);
				B_jpg=Fuc.qu_tou_wei(B_jpg, System.Environment.NewLine);
				string B_fiename = Save_filename(cc, "B_0"+usr.half_filename("展示")+"Vedio");

				string miaoshu_url="";
				string chtext=shtml;
				miaoshu_url = miaoshu_html(chtext,url,sttype);
				//描述
				string C_jpg_url = jpg_to_url(miaoshu_url, url);
				miaoshu_url=tiqu(miaoshu_url,"","{mainhtml}");
				miaoshu_url=tdem.passjava_shendu(miaoshu_url);
				string C_html_needwrite = miaoshu_url;
				C_html_needwrite = C_html_needwrite.Replace("\n", System.Environment.NewLine);
				C_html_needwrite = C_html_needwrite.Replace("\\n", System.Environment.NewLine);
				C_html_needwrite = tdem.passjava_shendu(C_html_needwrite);
				C_html_needwrite = C_html_needwrite.Replace("style=\"", "style=\"margin:0 auto;");
				
				C_html_needwrite = C_html_needwrite + "{t}" + C_jpg_url;
				string C_fiename = Save_filename(C_jpg_url, "C"+usr.half_filename("描述"));
				C_fiename = C_fiename.Replace("{new2}", "");
				C_html_needwrite = C_html_needwrite + "{t}" + C_fiename;
				// Disabled categories clear the address lists. Only for B is the matching name
				// list cleared as well.
				if(usr.pic_bool("A")==false){
					A_jpg="";
				}
				if(usr.pic_bool("B")==false){
					B_jpg_addr="";
					B_jpg="";
				}
				if(usr.pic_bool("C")==false){
					C_jpg_url="";
				}
				string total_ddr = (A_jpg) + System.Environment.NewLine + (cc) + System.Environment.NewLine + (B_jpg_addr) + System.Environment.NewLine + System.Environment.NewLine + (C_jpg_url);
				// Addresses and names share the slot order A, video, B, blank line, C, so index i
				// in pub.fie_ddr corresponds to index i in pub.fie_name only while each slot holds
				// matching counts.
				string total_name = (A_fiename) + System.Environment.NewLine + (B_fiename) + System.Environment.NewLine + (B_jpg) + System.Environment.NewLine + System.Environment.NewLine + (C_fiename);
				total_ddr=Fuc.qu_tou_wei(total_ddr, System.Environment.NewLine);
				total_name=Fuc.qu_tou_wei(total_name, System.Environment.NewLine);
				
				try {
					pub.fie_ddr = Regex.Split(total_ddr, System.Environment.NewLine, RegexOptions.IgnoreCase);
					pub.fie_name = Regex.Split(total_name, System.Environment.NewLine, RegexOptions.IgnoreCase);
					// miaoshu.html is written only when C is enabled, the username is set and not
					// "sampletest", and C addresses exceed 20 characters; @title.txt is written on
					// every run reaching this line.
					bool test=(usr.username!=null && usr.username!="" && usr.username!="sampletest") ;
					if(usr.pic_bool("C")&& test && C_jpg_url.Length>20){
						File.WriteAllText(pub.path_df + "miaoshu.html", tihuan(C_html_needwrite,pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
					}
					File.WriteAllText(pub.path_df+"@title.txt", H_data_title, System.Text.Encoding.GetEncoding("utf-8"));
					
					if(pub.fie_ddr.Length < 1) {
						nranswer = false;
					} else {
						nranswer = true;
					}
				} catch {
					nranswer = false;
				}
				// The "(1" prefix puts any "http" at index 2 or later, so this returns false
				// exactly when the address text lacks "http", even after a true above.
				if(("(1" + total_ddr).IndexOf("http") < 1) {
					return false;
				}
			}
			return nranswer;
		}
		/// <summary>
		/// "nr_check" skips extraction and returns "". Otherwise the description is cut between
		/// fixed comment and class markers in sequence, then "&amp;amp;" is decoded before
		/// "&amp;quot;", "&amp;gt;" and "&amp;lt;", so "&amp;amp;gt;" becomes "&gt;".
		/// </summary>
		public string miaoshu_html(string newtext,string uurrll,string sttype) {
			if(sttype=="nr_check"){
				return "";
			}
			string miaoshu_url="";
			miaoshu_url=newtext;
		    miaoshu_url=tiqu(miaoshu_url,"<div class=\"xiugais-title\">","");
            miaoshu_url = tiqu(miaoshu_url, "<!--新增商品评价开始-->", "");
            miaoshu_url = tiqu(miaoshu_url, "<!--1商品介绍-->", "");
            miaoshu_url = tiqu(miaoshu_url, "", "<!--新增商品评价结束-->");
            miaoshu_url = tiqu(miaoshu_url, "", "<!--评价列表开始-->");
			miaoshu_url=miaoshu_url.Replace("&amp;","&");
		    miaoshu_url=miaoshu_url.Replace("&quot;","\"");
		    miaoshu_url=miaoshu_url.Replace("&gt;",">");
		    miaoshu_url=miaoshu_url.Replace("&lt;","<");
			return miaoshu_url;
		}
		public string tihuan(string C_html_needwrite, string path) {
			A0Fc bebcp=new A0Fc();
			return bebcp.tihuan(C_html_needwrite, path);
		}
		/// <summary>
		/// Narrows to the big-image list and, where an '@' suffix follows ".jpg" or ".png", closes
		/// the address with a quote right after the extension, leaving that suffix outside;
		/// passjava then runs.
		/// </summary>
		public string B_zhanshi(string shtml, string url) {
			string st = shtml;
			A0Fc tdem=new A0Fc();
			st=tiqu(st, "<ul class=\"bigImg\"> ", "");
			st=tiqu(st,"","class=\"sPrev prevStop");
			st=st.Replace(".jpg@",".jpg\">  <\"");
			st=st.Replace(".png@",".png\">  <\"");
			st = tdem.passjava(st);
			return st;
		}
		public string tiqu(string shtml, string bfji, string btji) {
			A0Fc bebcp=new A0Fc();
			return bebcp.tiqu(shtml,bfji,btji);
		}
		public string tiqur(string tow, string lei, string ge) {
			A0Fc bebcp=new A0Fc();
			return bebcp.tiqur(tow,get_itemid(lei),get_baselink(ge));
		}
		private string A_zhutu(string shtml, string url) {
			string st_cn = "";
			st_cn = tiqu(shtml, "<p class=\"pBigPic\"", "");
			st_cn = tiqu(st_cn, "", "<div class=\"prodConTopInLiImg\">");
			st_cn = st_cn.Replace(" href=\"", " src=\"");
			st_cn = st_cn.Replace("imgorg=\"http://", "\" css");
			st_cn = st_cn.Replace("w450_450", "\" <\"class=");
			if(st_cn == "") {
				return "";
			}else{
				return st_cn;
			}
		}
		public string get_itemid(string url) {
			string st_cn = "";
			url = url.Replace("?", "&");
			url = url + "&";
			url = url.Replace("/p/", "/t?id=");
			url = url.Replace("/product/", "/t?id=");
			url = url.Replace("?productId=", "/t?id=");
			url = url.Replace("?productid=", "/t?id=");
			url = url.Replace("&productId=", "/t?id=");
			url = url.Replace("&productid=", "/t?id=");
			url = url.Replace("/product-", "/t?id=");
			url = url.Replace(".shtml", "&");
			url = url.Replace(".html", "&");
			url = url.Replace(".htm", "&");
			int z = 0;
			z = url.IndexOf("?id=");
			if(z <= 0) {
				z = url.IndexOf("&id=");
			}
			if(z > 0) {
				st_cn = url.Substring(z + 4, url.Length - z - 4);
				st_cn = st_cn.Replace("/", "&");
			}
			st_cn = st_cn + "&";
			int z1 = st_cn.IndexOf("&");
			// A one-character id leaves its '&' at index 1, which fails this test, so the whole
			// remainder, such as "7&x=1&&", goes to tiqu uncut.
			if(z1>1) {
				st_cn = st_cn.Substring(0, z1);
			}
			st_cn=tiqu(st_cn,"","\"{tld}&");
			return st_cn;
		}
		private string long150(string str) {
			A0Fc bebcp=new A0Fc();
			return bebcp.long150(str);
		}
		public string base_mulu(string path_df, string url) {
			A0Fc bebcp=new A0Fc();
			return bebcp.base_mulu_fh(path_df,get_itemid(url),get_baselink(url));
		}
		/// <summary>
		/// Returns "Epec" whatever the URL.
		/// </summary>
		public string get_baselink(string url) {
			string Station = null;
			Station = "Epec";
			return Station;
		}
		public string jpg_to_url(string newtext, string uurl) {
			A0Fc bebcp=new A0Fc();
			return bebcp.jpg_to_url(newtext,uurl);
		}
		public string urllink_to_url(string newtext) {
			string newtext3 = newtext;
			string ts = "";
			// Runs at most 119 passes; each removes every copy of the next anchor text, so
			// duplicates are visited once, and the loop ends once "<a" no longer appears past
			// index 0.
			for(int i = 1; i < 120; i++) {
				if(newtext3.IndexOf("<a") <= 0) {
					break;
				}
				string Preceding = tiqu(newtext3, "<a", "</a>");
				newtext3 = newtext3.Replace("<a" + Preceding, "");
				if(Preceding.IndexOf("http") > 0 && Preceding.IndexOf(".html") > 0) {
					string aURL = tiqu(Preceding, "", ".html");
					aURL = tiqu(aURL, "", ".html");
					if(Preceding.IndexOf("http") > 0) {
						// An anchor is kept only when "http" and ".html" both appear after its
						// first character; the address is rebuilt from the first "http" with
						// ".html" appended.
						aURL = "http" + tiqu(aURL, "http", "") + ".html";
						ts = ts + aURL + System.Environment.NewLine;
					}
				}
			}
			ts=Fuc.qu_tou_wei(ts, System.Environment.NewLine);
			return ts;
		}
		public string pailiejpg(string newtext) {
			A0Fc bebcp=new A0Fc();
			return bebcp.pailiejpg(newtext);
		}
	}
}
