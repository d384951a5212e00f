/*
 * Routes product-page URLs to site-specific extractor classes and caches fetched page HTML on
 * disk. stringtype is the hub: it normalizes the URL, picks an extractor by matching host and path
 * fragments in a fixed order, and passes the HTML plus a request type such as "http_title",
 * "GetHttp", "nr" or "get_itemid" to that extractor's samlldh method; most public methods here are
 * thin wrappers around it. base_item_id joins two such answers into a file-name-safe key, which
 * names the cache files under the folder loadfile.tulaodiset returns for "8lineread" (or
 * "11lineread" for CSV text) and the per-item folder built by load_path. GetHttp reads that cache
 * first; on a miss it fetches the page and, through write_test_GetHttp, keeps it only when caching
 * is on and the extractor's "nr" check accepts it. State is shared through static members of pub
 * and usr, and A001_tongyong_row is set by A001_tongyong_check before the generic extractor is
 * called.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace allanor
{
	internal class A0daohang
	{
		/// <summary>
		/// Row value handed to the generic A001_tongyong extractor; 10000 until A001_tongyong_check
		/// overwrites it from that extractor's "url_bool" answer, and the latest value then
		/// persists across calls on this instance.
		/// </summary>
		private int A001_tongyong_row = 10000;

		public string setmulumcji(string str)
		{
			pub.mulumcji = str;
			return str;
		}

		/// <summary>
		/// The argument is not used; the result is whatever setmulumcji last stored in the shared
		/// pub.mulumcji.
		/// </summary>
		public string getmulumcji(string str)
		{
			return pub.mulumcji;
		}

		/// <summary>
		/// Strips up to 10 leading copies of tou and up to 15 trailing copies of wei by prefixing a
		/// "{s}" (or suffixing an "{e}") sentinel so that Replace only hits a copy sitting at the
		/// edge. After the first miss the sentinels pile up ("{s}{s}..."), so stripping stops
		/// there; the final two Replace calls clear every sentinel, including any "{s}" or "{e}" in
		/// the input. Example with "&lt;p&gt;" and "&lt;/p&gt;": "&lt;p&gt;&lt;p&gt;hi&lt;/p&gt;"
		/// loses both leading tags and the trailing one, giving "hi".
		/// </summary>
		public string qutouwei(string shtml, string tou, string wei)
		{
			int num = 0;
			do
			{
				shtml = ("{s}" + shtml).Replace("{s}" + tou, "");
				num++;
			}
			while (num < 10);
			num = 0;
			do
			{
				shtml = (shtml + "{e}").Replace(wei + "{e}", "");
				num++;
			}
			while (num < 15);
			shtml = ("{s}" + shtml).Replace("{s}", "");
			return (shtml + "{e}").Replace("{e}", "");
		}

		/// <summary>
		/// usr.sp_kg works as a re-entry guard: it is set to 1 while the modal Tupdatezidingyi
		/// dialog is open and reset to 0 afterwards, so a second call during that time only stores
		/// its values. The target URL, file name and version are handed over through usr fields
		/// before the dialog opens. With action "close", the application exits after the dialog
		/// unless usr.aaction_doupdate is "err".
		/// </summary>
		public void updatefile(string uurl, string filename, string vision, string aaction)
		{
			usr.Tudatezidingyiurl = uurl;
			usr.Tudatezidingyi = filename;
			usr.Tudatezidingyi_vison = vision;
			if (aaction == "qita")
			{
				usr.xiazai = "qita";
			}
			if (usr.sp_kg == 0)
			{
				usr.sp_kg = 1;
				new Tupdatezidingyi().ShowDialog();
				usr.sp_kg = 0;
				if (aaction == "close" & usr.aaction_doupdate != "err")
				{
					Application.Exit();
				}
			}
		}

		/// <summary>
		/// Appends the body innerHTML of every frame in the browser's current document to
		/// ssstrHTML1. It runs when in_dex is empty or is found in yuanshipin at a position above
		/// 0, so a match at position 0 does not count. The frames collection is re-read on each
		/// pass. Any exception, such as a frame that does not cast to HTMLWindow2Class and so
		/// yields null, ends the loop silently while keeping the frames already appended.
		/// </summary>
		public string add_iframe(string ssstrHTML1, WebBrowser wb0, string yuanshipin, string in_dex)
		{
			string result = ssstrHTML1;
			if (yuanshipin.IndexOf(in_dex) > 0 | in_dex == "")
			{
				try
				{
					mshtml.HTMLDocument hTMLDocument = (mshtml.HTMLDocument)wb0.Document.DomDocument;
					int num = 0;
					while (num < ((mshtml.IHTMLFramesCollection2)((mshtml.DispHTMLDocument)hTMLDocument).parentWindow.frames).length)
					{
						object index = num;
						mshtml.HTMLWindow2Class hTMLWindow2Class = ((mshtml.IHTMLFramesCollection2)((mshtml.DispHTMLDocument)hTMLDocument).parentWindow.frames).item(ref index) as mshtml.HTMLWindow2Class;
						result += hTMLWindow2Class.document.body.innerHTML;
						num++;
					}
				}
				catch
				{
				}
			}
			return result;
		}

		/// <summary>
		/// Reads set.upfile from the application base directory as UTF-8 into
		/// loadhtml.suport_from_text; if the read throws, it returns and leaves that table as it
		/// was.
		/// </summary>
		public void load_suport_from_text()
		{
			DataTable dataTable = new DataTable();
			string a = "";
			if (Environment.CurrentDirectory == AppDomain.CurrentDomain.BaseDirectory)
			{
				a = AppDomain.CurrentDomain.BaseDirectory;
			}
			else
			{
				a = AppDomain.CurrentDomain.BaseDirectory;
			}
			string[] separator = new string[1]
			{
				"{strtable}"
			};
			string[] separator2 = new string[1]
			{
				"{tldrows}"
			};
			string[] separator3 = new string[1]
			{
				"{tldcloumns}"
			};
			string text3;
			try
			{
				text3 = File.ReadAllText(a + "\\set.upfile", System.Text.Encoding.GetEncoding("utf-8"));
			}
			catch
			{
				return;
			}
			// Only the text before the first "{strtable}" marker is used; rows are split on
			// "{tldrows}" and fields on "{tldcloumns}".
			string text4 = (text3 + "{strtable}").Split(separator, StringSplitOptions.None)[0];
			if (!string.IsNullOrEmpty(text4))
			{
				// The first row supplies the column names and, because j starts at 0, is also
				// added as a data row. Example: "a{tldcloumns}b{tldrows}1{tldcloumns}2" gives
				// columns a,b and rows [a,b] and [1,2].
				string[] array = text4.Split(separator2, StringSplitOptions.None);
				string[] array2 = array[0].Split(separator3, StringSplitOptions.None);
				for (int i = 0; i < array2.Length; i++)
				{
					dataTable.Columns.Add(array2[i]);
				}
				int num = array2.Length;
				for (int j = 0; j < array.Length; j++)
				{
					string[] array3 = array[j].Split(separator3, StringSplitOptions.None);
					// A row with more fields than there are columns stops the loading; shorter
					// rows are added with their trailing columns left empty.
					if (array3.Length > num)
					{
						break;
					}
					dataTable.Rows.Add(array3);
				}
			}
			loadhtml.suport_from_text = dataTable;
		}

		/// <summary>
		/// Builds and creates the per-item folder path_df\key\. The key is base_item_id unless
		/// savefileformate is not "en" and the URL names one of the listed marketplaces; in that
		/// case chinamulu supplies it, falling back to base_item_id when its result is under 5
		/// characters. Dots are removed from the key and commas in the whole path become
		/// underscores. A URL holding "{buzhuanjian}" gets the path without the folder being
		/// created.
		/// </summary>
		public string load_path(string path_df, string url)
		{
			string result = null;
			url = url.Replace("#{gt}", "&");
			string text = "";
			if (usr.savefileformate == "en")
			{
				text = base_item_id(url).Replace(".", "");
			}
			else if (url.IndexOf("taobao") > 0 | url.IndexOf("tmall") > 0 | url.IndexOf("1688") > 0 | url.IndexOf("jinritemai") > 0 | url.IndexOf("ali") > 0 | url.IndexOf("yangkeduo") > 0 | url.IndexOf("163.com") > 0)
			{
				text = chinamulu(url, base_item_id(url)).Replace(".", "");
				if (text.Length < 5)
				{
					text = base_item_id(url).Replace(".", "");
				}
			}
			else
			{
				text = base_item_id(url).Replace(".", "");
			}
			result = path_df + "\\" + text + "\\";
			result = result.Replace(",", "_");
			if ((url + "{ttttttttttttttt}").IndexOf("{buzhuanjian}") <= 0)
			{
				loadfile.creat_path(result);
			}
			return result;
		}

		/// <summary>
		/// Keeps a mapping file loadfileset.ini in the "8lineread" folder with entries of the form
		/// "{s}&lt;item key&gt;{st}&lt;title&gt;{s}" and returns the folder name for an item. The
		/// title comes from the "&amp;ttii={ti}&lt;title&gt;&amp;end=0" suffix that stringtype adds
		/// for "nr" requests, and is used when it has at least 5 characters. A key with no entry
		/// and no usable title gets a new entry, padded with base_item_id when its title is under
		/// 10 characters, and the file is rewritten. '/' becomes '^' so the result can serve as a
		/// folder name.
		/// </summary>
		private string chinamulu(string url001, string base_item_id001)
		{
			string text = url001;
			string text2 = base_item_id001;
			string text3 = loadfile.tulaodiset("8lineread", "", "");
			string text4 = text2;
			string text5 = "";
			if (File.Exists(text3 + "\\loadfileset.ini"))
			{
				text5 = File.ReadAllText(text3 + "\\loadfileset.ini", System.Text.Encoding.GetEncoding("utf-8"));
			}
			string text6 = "";
			if (text.IndexOf("&ttii={ti}") > 0)
			{
				text6 = tiqu(text, "&ttii={ti}", "");
				text6 = tiqu(text6, "&ttii={ti}", "&end=0");
				text4 = ((text6.Length >= 5) ? text6 : base_item_id(text));
			}
			// The sentinel prefix makes an entry at the very start of the file still count as
			// found, since IndexOf must be above 0.
			if (("{ssssssssssssssssssssssssssssss}{s}" + text5).IndexOf("{s}" + text2 + "{st}") > 0 | text4 != base_item_id(text))
			{
				string text7 = tiqu(text5, "}" + text2 + "{st}", "{s}");
				// A title under 15 characters is replaced by the stored one, and the stored one is
				// used only if it is over 15 characters; otherwise the bare item key is the
				// result.
				if (text6.Length < 15)
				{
					text6 = text7;
					text4 = ((text6.Length > 15) ? text6 : text2);
				}
				else if (text5.IndexOf("}" + text2 + "{st}" + text6 + "{s}") <= 0 && text5.IndexOf("{st}" + text6 + "{s}") > 0 & text5.IndexOf("{st}" + text6 + "_" + text2 + "{s}") < 1)
				{
					text5 = text5.Replace("}" + text2 + "{st}", "}" + text2 + "{st}" + text6 + "_" + text2 + "{s}");
					text4 = text6;
				}
			}
			else
			{
				string text8 = "{s}" + text2 + "{st}" + text6 + "{s}";
				if (text6.Length < 10)
				{
					text6 += base_item_id(text);
				}
				text4 = text6;
				text5 = text5 + "{s}" + text2 + "{st}" + text6 + "{s}";
				text5 = text5 + Environment.NewLine + text8;
				// Here the new entry is added to the existing entries, and the file is read
				// and written as UTF-8.
				File.WriteAllText(text3 + "\\loadfileset.ini", text5, System.Text.Encoding.GetEncoding("utf-8"));
			}
			text4 = text4.Replace("/", "^");
			// A result that still contains a raw "{s}key{st}" fragment falls back to the item key,
			// and the final tiqu trims any remaining "{s}"/"{st}" wrapping.
			if (text4.IndexOf("{s}" + text2 + "{st}") > 0)
			{
				text4 = text2;
			}
			return tiqu(text4, "{s}", "{st}");
		}

		/// <summary>
		/// bfji and btji may each hold several markers joined by "{tld}" (split ignoring case),
		/// applied in order. Each start marker cuts the text to what follows its first occurrence;
		/// a missing marker leaves the text whole. Each end marker cuts before its first
		/// occurrence, but only when it is found past index 0. Example: tiqu("a=1&amp;b=2&amp;c=3",
		/// "b=", "&amp;") first gives "2&amp;c=3" and then "2".
		/// </summary>
		public string tiqu(string shtml, string bfji, string btji)
		{
			string[] array = Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != "")
				{
					int length = array[i].Length;
					int num = shtml.IndexOf(array[i]);
					// A marker that is not found gives a start of 0, and one that ends exactly at
					// the end of the text leaves nothing to cut, so in both cases the text is kept
					// unchanged.
					num = ((num >= 0) ? (num + length) : 0);
					int num2 = shtml.Length;
					if (num2 - num > 0)
					{
						shtml = shtml.Substring(num, num2 - num);
					}
				}
			}
			string[] array2 = Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
			for (int i = 0; i < array2.Length; i++)
			{
				if (array2[i] != "")
				{
					int startIndex = 0;
					int num2 = shtml.IndexOf(array2[i]);
					if (num2 - startIndex > 0)
					{
						shtml = shtml.Substring(0, num2 - startIndex);
					}
				}
			}
			return shtml;
		}

		public bool booltype(string strHTML, string url, string bltype)
		{
			return "" == "true";
		}

		/// <summary>
		/// An empty answer becomes null; base_item_id concatenates it as empty, so the key then
		/// ends in "_".
		/// </summary>
		public string get_itemid(string url)
		{
			string text = stringtype("", url, "get_itemid");
			return text == "" ? null : text;
		}

		public string get_baselink(string url)
		{
			return stringtype("", url, "get_baselink");
		}

		/// <summary>
		/// stringtype adds "&amp;lk={ml}" when it asks for a title during an "nr" request, and only
		/// then does the title pass through the two A0Fc steps. "http_title" itself contains no
		/// "nr", so this inner call does not recurse again.
		/// </summary>
		public string http_title(string strHTML, string url)
		{
			string text = stringtype(strHTML, url, "http_title");
			if (url.IndexOf("{ml}") > 0)
			{
				A0Fc a0Fc = new A0Fc();
				text = a0Fc.passfeimulu(text);
				text = a0Fc.long150(text);
			}
			return text.Trim();
		}

		/// <summary>
		/// Any exception from the extractor yields "".
		/// </summary>
		public string http_price(string strHTML, string url)
		{
			string result = "";
			try
			{
				result = stringtype(strHTML, url, "http_price");
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// True only when the extractor answers "true" or "True" to the "nr" request.
		/// </summary>
		public bool dydh(string strHTML, string url)
		{
			bool result = true;
			string text = "";
			text = stringtype(strHTML, url, "nr");
			result = ((text == "true" || text == "True") ? true : false);
			return result;
		}

		public string PDhttp(string url)
		{
			string result = "";
			url.IndexOf(".swf");
			return result;
		}

		/// <summary>
		/// url2244 may carry extra parts after "{gt}" and "{nr}"; the appended "{gt}" and "{nr}"
		/// make the splits always yield the needed elements, and only the leading URL is used. The
		/// "{rizhiguoqi}" marker is returned unless caching is on (usr.pic_Yhml == 1) and the cache
		/// file exists, is fresh and is large enough; it is shorter than the 5000 characters
		/// GetHttp requires of a hit, so it counts as a miss.
		/// </summary>
		public string read_test_GetHttp(string url2244)
		{
			string[] array = Regex.Split(url2244 + "{gt}", "{gt}", RegexOptions.IgnoreCase);
			string nr = array[0];
			string text = array[1];
			string text2 = Regex.Split(nr + "{nr}", "{nr}", RegexOptions.IgnoreCase)[0];
			string result = "{rizhiguoqi}";
			string text3 = loadfile.tulaodiset("8lineread", "", "");
			string s = base_item_id(text2);
			string text4 = text3 + "\\" + s + ".html";
			if (File.Exists(text4) && usr.pic_Yhml == 1)
			{
				FileInfo fileInfo = new FileInfo(text4);
				DateTime t = Convert.ToDateTime(fileInfo.LastWriteTime);
				// TimeSpan.Days truncates, so a file up to just under 48 hours old passes. The
				// size check uses whole kilobytes, so at least 25600 bytes are needed (25600/1024
				// = 25 > 24, while 25599 gives 24).
				if (Convert.ToDateTime(DateTime.Now).Subtract(t).Days <= 1 && (int)(fileInfo.Length / 1024) > 24)
				{
					result = File.ReadAllText(text4, System.Text.Encoding.GetEncoding("utf-8"));
				}
			}
			return result;
		}

		/// <summary>
		/// Reads "&lt;key&gt;_csv.html" from the "11lineread" folder, or "" when it is absent;
		/// unlike the page cache it has no age or size check. It pairs with write_test_Getcsv
		/// through the same naming.
		/// </summary>
		public string read_test_Getcsv(string urlnew)
		{
			string result = "";
			string s = loadfile.tulaodiset("11lineread", "", "");
			string text = base_item_id(urlnew) + "_csv";
			string text2 = s + "\\" + text + ".html";
			if (File.Exists(text2))
			{
				new FileInfo(text2);
				result = File.ReadAllText(text2, System.Text.Encoding.GetEncoding("utf-8"));
			}
			return result;
		}

		public void write_test_Getcsv(string csv_writetext, string url2244)
		{
			string text = loadfile.tulaodiset("11lineread", "", "");
			string s = base_item_id(url2244);
			File.WriteAllText(text + "\\" + s + "_csv.html", csv_writetext, System.Text.Encoding.GetEncoding("utf-8"));
		}

		/// <summary>
		/// Writes the page under the same "&lt;key&gt;.html" name that read_test_GetHttp looks for,
		/// with no validation.
		/// </summary>
		public void write_now(string htmltext, string url2244)
		{
			string[] array = Regex.Split(url2244 + "{gt}", "{gt}", RegexOptions.IgnoreCase);
			string nr = array[0];
			string text = array[1];
			string text2 = Regex.Split(nr + "{nr}", "{nr}", RegexOptions.IgnoreCase)[0];
			string text3 = loadfile.tulaodiset("8lineread", "", "");
			string s = base_item_id(text2);
			File.WriteAllText(text3 + "\\" + s + ".html", htmltext, System.Text.Encoding.GetEncoding("utf-8"));
		}

		/// <summary>
		/// Text under 500 characters returns "" with nothing written. The "强制写入" flag writes first
		/// and still falls through to the checks below. When caching is on or the flag is "1", the
		/// page is stored only if it contains "{miaoshu" past index 0 or the extractor accepts it,
		/// returning "ok", and otherwise "err". With caching off, any old cache file is deleted and
		/// "okok" is returned.
		/// </summary>
		public string write_test_GetHttp(string thtmltext, string url2244, string havetowight)
		{
			if (thtmltext.Length < 500)
			{
				return "";
			}
			string text = thtmltext;
			string[] array = Regex.Split(url2244 + "{gt}", "{gt}", RegexOptions.IgnoreCase);
			string nr = array[0];
			string text2 = array[1];
			string text3 = Regex.Split(nr + "{nr}", "{nr}", RegexOptions.IgnoreCase)[0];
			string text4 = loadfile.tulaodiset("8lineread", "", "");
			string s = base_item_id(text3);
			string path = text4 + "\\" + s + ".html";
			if (havetowight == "强制写入")
			{
				File.WriteAllText(path, text, System.Text.Encoding.GetEncoding("utf-8"));
			}
			if (usr.pic_Yhml == 1 | havetowight == "1")
			{
				string text5 = "";
				try
				{
					// Tmall and Amazon URLs are validated with the "nr_check" request instead of
					// "nr"; an exception during validation counts as a rejection.
					string key = "nr";
					if (text3.IndexOf("tmall") > 0)
					{
						key = "nr_check";
					}
					if (text3.IndexOf("amazon") > 0)
					{
						key = "nr_check";
					}
					text5 = ((text.IndexOf("{miaoshu") > 0) ? "true" : stringtype(text, text3, key));
				}
				catch
				{
				}
				if (text5 == "true" || text5 == "True")
				{
					File.WriteAllText(path, text, System.Text.Encoding.GetEncoding("utf-8"));
					return "ok";
				}
				return "err";
			}
			if (File.Exists(path))
			{
				try
				{
					File.Delete(path);
				}
				catch
				{
				}
			}
			return "okok";
		}

		public string GetHttp(string url2244)
		{
			string[] array = Regex.Split(url2244 + "{gt}", "{gt}", RegexOptions.IgnoreCase);
			string text = array[0];
			string text2 = array[1];
			text = Regex.Split(text + "{nr}", "{nr}", RegexOptions.IgnoreCase)[0];
			string text3 = "";
			if (("1" + text).IndexOf("world.tmall.com/item/") > 0)
			{
				text = text.Replace(".htm", "&temp=");
				text = text.Replace("world.tmall.com/item/", "detail.tmall.com/item.htm?id=");
			}
			if (("1" + text).IndexOf("world.taobao.com/item/") > 0)
			{
				text = text.Replace(".htm", "&temp=");
				text = text.Replace("world.taobao.com/item/", "item.taobao.com/item.htm?id=");
			}
			try
			{
				string text4 = loadfile.tulaodiset("8lineread", "", "");
				string s = base_item_id(url2244);
				string text5 = read_test_GetHttp(text);
				if (text5.Length > 5000)
				{
					return text5;
				}
				// For these sites the page comes from the modal Formnetgethttp window: the URL
				// goes in through pub.ali1688html_url, and pub.ali1688html is cleared first and
				// read after the dialog closes. With "&T_zdhtml=1" in the URL nothing is fetched,
				// and the empty result later becomes "err".
				if (text.IndexOf("1688") > 0 | text.IndexOf("yhd") > 0 | text.IndexOf("shopee") > 0 | text.IndexOf("aliexpress.com") > 0)
				{
					if (text.IndexOf("&T_zdhtml=1") < 0)
					{
						pub.ali1688html = "";
						pub.ali1688html_url = text;
						new Formnetgethttp().ShowDialog();
						text3 = pub.ali1688html;
					}
				}
				else
				{
					text3 = stringtype("", text, "GetHttp");
				}
				// A page of 800 characters or fewer, or one the cache check rejects, is reported
				// as "err" rather than returned. Exceptions end in returning whatever HTML was
				// fetched so far.
				string text6 = "err";
				if (text3.Length > 800)
				{
					text6 = write_test_GetHttp(text3, url2244, "非强制写入");
				}
				if (text6 == "err")
				{
					return "err";
				}
			}
			catch
			{
			}
			return text3;
		}

		/// <summary>
		/// Fetches directly through pub's request helpers: taobao search pages (s.taobao.com) and
		/// sites other than taobao/tmall use the utf8 variant. JSON and entity escapes for '/',
		/// '=', '&lt;', '&gt;' and '&amp;' are then turned back into plain characters.
		/// </summary>
		public string GetHttp123(string url)
		{
			string shtml = "";
			string text = url.ToLower();
			if (text.IndexOf("taobao") > 0)
			{
				shtml = ((text.IndexOf("s.taobao.com") <= 0) ? pub.GetHttpWebRequest(url) : pub.GetHttpWebRequestutf8(url));
			}
			else if (text.IndexOf("tmall") > 0)
			{
				shtml = pub.GetHttpWebRequest(url);
				pub.GetHttpWebRequestutf8(url);
			}
			else
			{
				shtml = pub.GetHttpWebRequestutf8(url);
			}
			shtml = shtml.Replace("&#x2f;", "/");
			shtml = shtml.Replace("\\u003d", "=");
			shtml = shtml.Replace("\\u003c", "<");
			shtml = shtml.Replace("\\u003e", ">");
			shtml = shtml.Replace("\\u0026", "&");
			shtml = shtml.Replace("\\\\/", "/");
			string text2 = loadfile.tulaodiset("8lineread", "", "");
			string s = base_item_id(url);
			string text3 = text2 + "\\" + s + ".html";
			// The cache rule matches write_test_GetHttp, except that there is no minimum length
			// and no forced write. A page is stored when caching is on and "nr" answers true;
			// otherwise any existing cache file is removed.
			if (usr.pic_Yhml == 1)
			{
				string a = stringtype(shtml, url, "nr");
				if (a == "true" || a == "True")
				{
					File.WriteAllText(text3, shtml, System.Text.Encoding.GetEncoding("utf-8"));
				}
			}
			else if (File.Exists(text3))
			{
				try
				{
					File.Delete(text3);
				}
				catch
				{
				}
			}
			return shtml;
		}

		/// <summary>
		/// True when any listed domain occurs anywhere in the URL; here a match at position 0 also
		/// counts.
		/// </summary>
		public bool subject_url(string url)
		{
			return false || !(url.IndexOf("taobao.com") < 0) || !(url.IndexOf("jd.com") < 0) || !(url.IndexOf("jd.hk") < 0) || !(url.IndexOf("95095.com") < 0) || !(url.IndexOf("yhd.com") < 0) || !(url.IndexOf("amazon.cn") < 0) || !(url.IndexOf(".ebay.") < 0) || !(url.IndexOf("dhgate.com") < 0) || !(url.IndexOf("mogujie.com") < 0) || !(url.IndexOf("suning.com") < 0) || !(url.IndexOf("aliexpress.com") < 0);
		}

		private bool noyeskong(string kong)
		{
			if (kong == null || kong == "")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For request types containing "nr" (such as "nr" and "nr_check"), the title is fetched
		/// first and appended as "&amp;lk={ml}&amp;ttii={ti}&lt;title&gt;&amp;end=0", so extractors
		/// and chinamulu can read it from the URL. Matching is done on the lower-cased copy, but
		/// most extractors receive the original-case URL. The first matching branch wins, so more
		/// specific patterns must stay above broader ones.
		/// </summary>
		public string stringtype(string strHTML, string url2, string sttype)
		{
			string text = url2;
			if (("1111111111" + sttype).IndexOf("nr") > 0)
			{
				string text2 = http_title(strHTML, url2 + "&lk={ml}");
				text = url2 + "&lk={ml}&ttii={ti}" + text2 + "&end=0";
			}
			if (strHTML == "err")
			{
				return "";
			}
			if (text.Length > 8)
			{
				text = text.Replace("://", "{mggmgg}");
				text = text.Replace("://", "{mggmgg}");
				text = text.Replace("////", "/");
				text = text.Replace("///", "/");
				text = text.Replace("//", "/");
				text = text.Replace("{mggmgg}", "://");
			}
			else
			{
				return "";
			}
			string text3 = text.ToLower();
			string text4 = "";
			if (text3.IndexOf("detail.1688.com/offer/") >= 0 | text3.IndexOf("1688.com/offer/") >= 0)
			{
				text = text.Replace("m.1688.com/offer/", "detail.1688.com/offer/");
				text4 = new A1ali1688().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("alibaba.com/product") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A1ali_alibaba().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("lazada") >= 0 & text3.IndexOf("-s") >= 0 & text3.IndexOf("/products/") >= 0 & text3.IndexOf("-i") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A1_ali_lazada().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("world.taobao.com/item/") >= 0 || text3.IndexOf("item.taobao.com") >= 0)
			{
				if (("1" + text3).IndexOf("world.taobao.com/item/") > 0)
				{
					text = text.Replace("id=", "&ctemp=");
					text = text.Replace(".htm", "&temp=");
					text = text.Replace("world.taobao.com/item/", "item.taobao.com/item.htm?id=");
				}
				text4 = new A1alitaobao().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("world.tmall.com/item/") >= 0 || text3.IndexOf("detail.tmall.com") >= 0 || text3.IndexOf("detail.tmall.hk") >= 0)
			{
				if (("1" + text3).IndexOf("world.tmall.com/item/") > 0)
				{
					text = text.Replace("id=", "&ctemp=");
					text = text.Replace(".htm", "&temp=");
					text = text.Replace("world.tmall.com/item/", "detail.tmall.com/item.htm?id=");
				}
				text4 = new A1alitamll().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("mogujie.com/detail") >= 0)
			{
				text4 = new A12mogujie().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("detail.yao.95095.com") >= 0 | text3.IndexOf(".liangxinyao.com") >= 0)
			{
				text4 = new A1alitamll95095().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("aliexpress.com") >= 0 && (text3.IndexOf("item") >= 0 || text3.IndexOf("/store/product") >= 0))
			{
				text4 = new A0aliexpress().samlldh(strHTML, text3, sttype);
			}
			else if (text3.IndexOf("jd.com") >= 0 | text3.IndexOf("jd.hk") >= 0)
			{
				if (text3.IndexOf("item.jd.com") >= 0 | text3.IndexOf("item.jd.hk") >= 0)
				{
					text4 = new A2jditem().samlldh(strHTML, text, sttype);
				}
			}
			else if (text3.IndexOf("suning.com") >= 0 && text3.IndexOf("product") >= 0)
			{
				text4 = new A3suning().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("yhd.com") >= 0 && text3.IndexOf("item") >= 0)
			{
				text = text.Replace("s.yhd.com/item", "item.yhd.com/item");
				text4 = new A4yhd().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("vip.com") >= 0 && text3.IndexOf("detail") >= 0)
			{
				text4 = new A5vip().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("dhgate.com/product") >= 0)
			{
				text4 = new A6dhgage().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("ebay.com/itm") >= 0 | text3.IndexOf(".ebay.co.uk") >= 0 | text3.IndexOf(".ebay.com.au/itm") >= 0)
			{
				text4 = new A7ebuy().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("amazon.cn") >= 0 && (text3.IndexOf("/product/") >= 0 || text3.IndexOf("/dp/") >= 0))
			{
				text4 = new A8amazoncom().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("amazon.es") >= 0 | text3.IndexOf("amazon.") >= 0 | text3.IndexOf("amazon.ca") >= 0 | text3.IndexOf("amazon.it") >= 0 | text3.IndexOf("amazon.co.jp") >= 0 | text3.IndexOf("amazon.com") >= 0 | (text3.IndexOf("amazon.co.uk") >= 0 | text3.IndexOf("amazon.de") >= 0 | text3.IndexOf("amazon.fr") >= 0) && (text3.IndexOf("/d/") >= 0 || text3.IndexOf("/product/") >= 0 || text3.IndexOf("/dp/") >= 0))
			{
				text4 = new A8amazoncom().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("item.rakuten") >= 0)
			{
				text4 = new A9rakuten().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("weidian.com/item.html") >= 0)
			{
				text4 = new A901weidian().samlldh(strHTML, text, sttype);
			}
			else if (text.IndexOf("ymatou") >= 0 && text.IndexOf("/product/") >= 0)
			{
				text4 = new A902ymatou().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf(".lottedfs.com/") >= 0 & text3.IndexOf("productid") >= 0)
			{
				text4 = new A903lottedfs().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("wish.com") >= 0 & text3.IndexOf("cid=") >= 0 || text3.IndexOf("wish.com") >= 0 & text3.IndexOf("/c/") >= 0)
			{
				text4 = new A904wish().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("kaola.com/product/") >= 0 & text3.IndexOf(".html") >= 0 || text3.IndexOf("you.163.com") >= 0 & text3.IndexOf("detail") >= 0)
			{
				text4 = new A905kaola_you163().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("item.jumei") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A906jumei().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("item.gome.com.cn") >= 0)
			{
				text4 = new A907gome().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("item.meilishuo.com") >= 0)
			{
				text4 = new A908meilishuo().samlldh(strHTML, text, sttype);
			}
			else if ((text3.IndexOf("yangkeduo.com") >= 0 | text3.IndexOf("pinduoduo.com") >= 0) & text3.ToLower().IndexOf("goods_id=") >= 0)
			{
				text4 = new A909pinduoduo().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("shopee.") >= 0 & text3.IndexOf("-i.") >= 0)
			{
				text4 = new A910shopee().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("eelly.") >= 0 & text3.IndexOf("/goods/") >= 0)
			{
				text4 = new A911eelly().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("sfbest.") >= 0 & text3.IndexOf("/products/") >= 0)
			{
				text4 = new A912sfbest().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("dangdang.com") >= 0 & text3.IndexOf("product") >= 0)
			{
				text4 = new A913_dangdang().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("chuchujie.com") >= 0 & text3.IndexOf("product_id") >= 0)
			{
				text4 = new A914_chuchujie().samlldh(strHTML, text, sttype);
			}
			else if ((text3.IndexOf("gmarket.co.kr") >= 0 & (text3.IndexOf("Item.aspx?") >= 0 | text3.IndexOf("item.aspx?") >= 0 | text3.IndexOf("Item?") >= 0 | text3.IndexOf("item?") >= 0 | text3.IndexOf("Item/?") >= 0 | text3.IndexOf("item/?") >= 0)) & text3.IndexOf("goodscode") >= 0)
			{
				text4 = new A915_gmarket().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("beibei.com") >= 0 & text3.IndexOf("/detail/") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A916_beibei().samlldh(strHTML, text, sttype);
			}
			else if ((text3.IndexOf(".miyabaobei") >= 0 | text3.IndexOf(".mia") >= 0) & text3.IndexOf("item-") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A917_mia().samlldh(strHTML, text, sttype);
			}
			else if ((text3.IndexOf("gid=") >= 0 | text3.IndexOf("GID=") >= 0) & text3.IndexOf("17zwd.com/item") >= 0)
			{
				text4 = new A918_17zwd().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("item.17huo.com") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A919_17huo().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("www.ecduo.cn") >= 0 & text3.IndexOf("/product/") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A920_Ecduo().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("ule.com/item/") >= 0 & text3.IndexOf("-") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A920_Xiaozhan().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("jinritemai") >= 0 & text3.IndexOf("id=") >= 0)
			{
				text4 = new A38TEmai().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf(".vmall.com") >= 0 & text3.IndexOf("/product/") >= 0 & text3.IndexOf(".html") >= 0)
			{
				text4 = new A921_vmall().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf(".gap.cn") >= 0 | text3.IndexOf("gap.com") >= 0 | text3.IndexOf("gap.co.uk") >= 0 | text3.IndexOf(".gap.waitohter") >= 0)
			{
				if (text3.IndexOf("product.do") >= 0 & text3.IndexOf("pid=") >= 0 | text3.IndexOf("/product/") >= 0 & text3.IndexOf(".html") >= 0)
				{
					text4 = new A922_Gap().samlldh(strHTML, text, sttype);
				}
			}
			else if (text3.IndexOf("fruitday.com") >= 0 & text3.IndexOf("/prodetail/") >= 0 & text3.IndexOf("/index/") >= 0)
			{
				text4 = new A923_Fruitday().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("yougou.com") >= 0 & text3.IndexOf("/sku-") >= 0 & text3.IndexOf(".shtml") >= 0)
			{
				text4 = new A924_Yougou().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("womai.") >= 0 & text3.IndexOf("/product-") >= 0 & text3.IndexOf(".htm") >= 0)
			{
				text4 = new A925_Womai().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("baoshuiguoji.com") >= 0 & text3.IndexOf("/product-") >= 0 & text3.IndexOf(".htm") >= 0)
			{
				text4 = new A926_Baoshuiguoji().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("konga.com") >= 0 & text3.IndexOf("-") >= 0)
			{
				text4 = new A927_Konga().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("etsy.com") >= 0 & text3.IndexOf("/listing/") >= 0)
			{
				text4 = new A929_Etsy_B().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("okbuy") >= 0 & text3.IndexOf("/detail/") >= 0)
			{
				text4 = new A930_Okbuy_AB().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("ehaier") >= 0 & text3.IndexOf("/product/") >= 0)
			{
				text4 = new A931_Ehaier_BC().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("pfhoo") >= 0 & text3.IndexOf("/p/") >= 0)
			{
				text4 = new A933_Pfhoo_ABC().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("yiwugou") >= 0 & text3.IndexOf("/detail/") >= 0)
			{
				text4 = new A934_Yiwugou_BC().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("lumine") >= 0 & text3.IndexOf("/item/") >= 0)
			{
				text4 = new A935_lumine_AB().samlldh(strHTML, text, sttype);
			}
			else if (text3.IndexOf("k3.cn") >= 0 & (text3.IndexOf("/p/") >= 0 | text3.IndexOf("/product/") >= 0))
			{
				text4 = new A936_K3_BC().samlldh(strHTML, text, sttype);
			}
			else if (text3.ToString().IndexOf("yupoo") >= 0 & text3.ToString().IndexOf("/albums/") >= 0)
			{
				text4 = new A938_Yupoo().samlldh(strHTML, text, sttype);
			}
			else if ((text.IndexOf("8.1688.com/item/") > 0 && text.IndexOf(".htm") > 0) | (text.IndexOf("8.1688.com/detail/") > 0 && text.IndexOf("offerId") > 0))
			{
				text4 = new A1ali1688_8lingshou().samlldh(strHTML, text, sttype);
			}
			else if (A001_tongyong_check(text) != "10000")
			{
				text4 = new A001_tongyong().samlldh(strHTML, text, A001_tongyong_row, sttype);
			}
			else
			{
				text4 = "";
			}
			return text4;
		}

		/// <summary>
		/// The "sTr" prefix puts "rhttp" at index 2 when the URL starts with "http" in any case.
		/// Other URLs skip the generic extractor unless "rhttp" appears later in them. The
		/// extractor's "url_bool" answer is both returned and stored in A001_tongyong_row, so this
		/// must run before stringtype's generic call.
		/// </summary>
		private string A001_tongyong_check(string url)
		{
			if (("sTr" + url.ToLower()).IndexOf("rhttp") < 1)
			{
				return "10000";
			}
			A001_tongyong a001_tongyong = new A001_tongyong();
			string text = a001_tongyong.samlldh("", url, 0, "url_bool");
			A001_tongyong_row = F.to32(text, 10000);
			return text;
		}

		/// <summary>
		/// Builds the "&lt;baselink&gt;_&lt;itemid&gt;" key used for cache files and folders. A key
		/// over 100 characters is cut to its first 40. '#' becomes '_' and the other characters
		/// Windows forbids in file names are dropped.
		/// </summary>
		public string base_item_id(string url)
		{
			string text = get_baselink(url) + "_" + get_itemid(url);
			if (text.Length > 100)
			{
				text = text.Substring(0, 40);
			}
			text = text.Replace("#", "_");
			text = text.Replace("<", "");
			text = text.Replace(":", "");
			text = text.Replace(">", "");
			text = text.Replace("\\", "");
			text = text.Replace("*", "");
			text = text.Replace("/", "");
			text = text.Replace("?", "");
			return text.Replace("|", "");
		}

		/// <summary>
		/// usr.zhongzhicount is incremented before the test, so only the first 19 calls write the
		/// page to the fixed folder and open it.
		/// </summary>
		public void swte(string shtml, string name)
		{
			usr.zhongzhicount++;
			if (usr.zhongzhicount < 20)
			{
				File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
				Process.Start("d:\\123\\" + name + ".htm");
			}
		}

		/// <summary>
		/// A match at position 0 returns false, because only an index above 0 counts.
		/// </summary>
		public bool indx(string url, string str)
		{
			return url.IndexOf(str) > 0;
		}
	}
}
