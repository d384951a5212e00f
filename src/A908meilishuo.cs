/*
 * Pulls a product page's title, price, item id and image addresses out of raw HTML, and turns the
 * images into matching lists of download addresses and numbered file names. samlldh picks an
 * operation by name. Its "nr" path runs nr, which gathers three image groups, names each group
 * with Save_filename, and stores the joined lists in pub.fie_ddr and pub.fie_name. Group A comes
 * from the attribute block, group B from the topImages block, and group C from a second request
 * keyed by the item id. Almost every extraction goes through tiqu, which cuts text between start
 * and end markers. Image lines from jpg_to_url_forzhutu carry fields separated by "{ok123}", which
 * JPG_Save_filename and Save_filename split back into the address and its label.
 */
using System;
namespace allanor
{
	internal class A908meilishuo
	{
		/// <summary>
		/// "nr" and "nr_check" both run nr and return its bool as "True" or "False". Any other
		/// sttype returns an empty string.
		/// </summary>
		public string samlldh(string strHTML, string url, string sttype)
		{
			string text = "";
			if (sttype == "nr" | sttype == "nr_check")
			{
				text = this.nr(strHTML, url).ToString();
			}
			else if (sttype == "http_title")
			{
				text = this.http_title(strHTML);
			}
			else if (sttype == "http_price")
			{
				text = this.http_price(strHTML, url);
			}
			else if (sttype == "get_itemid")
			{
				text = this.get_itemid(url);
			}
			else if (sttype == "get_baselink")
			{
				text = this.get_baselink(url);
			}
			else if (sttype == "GetHttp")
			{
				text = this.GetHttp(url);
			}
			return text;
		}
		public string GetHttp(string url)
		{
			return pub.GetHttpWebRequestutf8(url);
		}
		public string http_title(string chtext)
		{
			string result;
			// Index 0 counts as not found, so a page that starts with the marker falls back to the
			// <title> text. Otherwise the chain keeps the text after "goods-title" up to the first
			// "</span>". It then moves past the itemprop name span and the next "<span" and ">",
			// stopping at "</". Any marker that is absent leaves the text as it was.
			if (chtext.IndexOf("goods-title") > 0)
			{
				string text = this.tiqu(chtext, "goods-title", "");
				text = this.tiqu(text, "", "</span>");
				text = this.tiqu(text, "", "</span>");
				text = this.tiqu(text, "<span itemprop=\"name\">", "");
				text = this.tiqu(text, "", "</");
				text = this.tiqu(text, "<span", "</");
				text = this.tiqu(text, "", "</");
				text = this.tiqu(text, ">", "</");
				result = text;
			}
			else
			{
				// The trailing "{tld}" pieces split into empty strings, which tiqu skips, so this
				// is the text between "<title>" and "</title>".
				result = this.tiqu(chtext, "<title>{tld}", "</title>{tld}");
			}
			return result;
		}
		/// <summary>
		/// Both branches give the text after the first "&gt;" that follows the "J_NowPrice" marker,
		/// cut at the next "&lt;/span&gt;". For example, J_NowPrice"&gt;12.50&lt;/span&gt; gives
		/// "12.50".
		/// </summary>
		public string http_price(string chtext, string s_url)
		{
			string text = this.tiqu(chtext, "J_NowPrice{tld}", "</span>");
			string result;
			if (text.Length > 60)
			{
				text = "";
				text = this.tiqu(chtext, "J_NowPrice{tld}", "</span>");
				text = this.tiqu(text, ">", "");
			}
			else
			{
				text = this.tiqu(text, ">", "");
			}
			result = text;
			return result;
		}
		/// <summary>
		/// From each line whose "{ok123}" appears after position 0, keeps the part before the first
		/// "{ok123}". Other lines are dropped. For input from jpg_to_url_forzhutu, where every line
		/// carries the marker, this keeps one address per line.
		/// </summary>
		public string JPG_Save_filename(string ailibaba_html)
		{
			string text = "";
			string[] array = System.Text.RegularExpressions.Regex.Split(ailibaba_html, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			for (int i = 0; i < array.Length; i++)
			{
				string text2 = array[i];
				string text3 = text2;
				if (text3.IndexOf("{ok123}") > 0)
				{
					text3 = System.Text.RegularExpressions.Regex.Split(text3, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
					text = text + text3 + Environment.NewLine;
				}
			}
			// Each Replace pass halves a newline run, so runs of up to four collapse to one. The
			// temporary "{end}" and "{str}" markers then strip up to two trailing and two leading
			// newlines. Any literal "{end}" or "{str}" already in the text is removed too.
			text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
			text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
			text = (text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
			text = (text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
			text = (text + "{end}").Replace("{end}", "");
			text = ("{str}" + text).Replace("{str}" + Environment.NewLine, "{str}");
			text = ("{str}" + text).Replace("{str}" + Environment.NewLine, "{str}");
			return text.Replace("{str}", "");
		}
		/// <summary>
		/// Builds one file name per non-empty line: Zdy_title, a three-digit counter taken from num
		/// (1001 gives "001", 1002 gives "002"), the label after "{ok123}" if any, then "." and an
		/// extension. Empty lines are skipped and use up no number.
		/// </summary>
		public string Save_filename(string ailibaba_html, string Zdy_title)
		{
			int num = 1001;
			string text = "";
			string text2 = "";
			string[] array = System.Text.RegularExpressions.Regex.Split(ailibaba_html, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			string text3 = "jpg";
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != "")
				{
					string text4 = array[i];
					string text5 = "";
					if (text4.IndexOf("{ok123}") > 0)
					{
						// array2[1] is the label field. Later fields, such as the "{ok1234}" part,
						// are ignored.
						string[] array2 = System.Text.RegularExpressions.Regex.Split(text4, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
						text4 = array2[0];
						array[i] = (text4 = array2[0]);
						text5 = array2[1];
					}
					// The extension is found by stripping up to three leading dot-separated parts
					// from the jpgtofilename result, so "a.b.c.png" gives "png". A name with no
					// dot is used whole as the extension.
					string text6 = this.jpgtofilename(array[i]) + Environment.NewLine;
					text3 = text6.Substring(0, text6.IndexOf(Environment.NewLine));
					if (text3.IndexOf(".") >= 0)
					{
						text3 = text3.Substring(text3.IndexOf(".") + 1, text3.Length - text3.IndexOf(".") - 1);
						if (text3.IndexOf(".") >= 0)
						{
							text3 = text3.Substring(text3.IndexOf(".") + 1, text3.Length - text3.IndexOf(".") - 1);
						}
						if (text3.IndexOf(".") >= 0)
						{
							text3 = text3.Substring(text3.IndexOf(".") + 1, text3.Length - text3.IndexOf(".") - 1);
						}
					}
					// For Zdy_title "Ax", label "red" and a line ending in "/p.jpg?x=1", the first
					// name is "Ax001red.jpg". After 999 names, num reaches 2000 and the counter
					// text becomes "000".
					text2 = Zdy_title + num.ToString().Substring(1, num.ToString().Length - 1) + text5 + "." + text3;
					if (text == "")
					{
						text = text2 + Environment.NewLine;
					}
					else
					{
						text = text + text2 + Environment.NewLine;
					}
					num++;
				}
			}
			text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
			text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
			text = (text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
			text = (text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
			text = (text + "{end}").Replace("{end}", "");
			text = ("{str}" + text).Replace("{str}" + Environment.NewLine, "{str}");
			text = ("{str}" + text).Replace("{str}" + Environment.NewLine, "{str}");
			return text.Replace("{str}", "");
		}
		/// <summary>
		/// Writes shtml as UTF-8 to a .htm file named by name in a fixed directory, replacing any
		/// existing file, then opens it with the shell's default handler. WriteAllText throws if
		/// the directory does not exist.
		/// </summary>
		public void swte(string shtml, string name)
		{
			System.IO.File.WriteAllText("d:\\123\\" + name + ".htm", shtml, System.Text.Encoding.GetEncoding("utf-8"));
			System.Diagnostics.Process.Start("d:\\123\\" + name + ".htm");
		}
		/// <summary>
		/// Removes the characters &lt; &gt; \ / * : ? and the double quote, which Windows does not
		/// allow in file names, and also spaces and newline sequences. Null gives an empty string.
		/// </summary>
		public string flieformat(string name)
		{
			return ((((((((((name ?? "").Replace("<", "") ?? "").Replace(">", "") ?? "").Replace("\\", "") ?? "").Replace("/", "") ?? "").Replace("*", "") ?? "").Replace(":", "") ?? "").Replace("?", "") ?? "").Replace(@"""", "") ?? "").Replace(" ", "") ?? "").Replace(Environment.NewLine, "");
		}
		public bool nr(string shtml, string url)
		{
			bool flag = true;
			// Cleared first, so a run that throws part way does not leave the previous page's
			// lists in place.
			pub.fie_ddr = null;
			pub.fie_name = null;
			// Only square size suffixes are collapsed, with both numbers equal and below 1000.
			// ".jpg_400x400.jpg" becomes ".jpg", while ".jpg_400x300.jpg" is left as it is.
			for (int i = 0; i < 1000; i++)
			{
				shtml = shtml.Replace(".jpg_" + i.ToString() + "x" + i.ToString() + ".jpg", ".jpg");
			}
			A0daohang a0daohang = new A0daohang();
			string text = a0daohang.http_title(shtml, url + "&lk={ml}");
			string text2 = url + "&lk={ml}";
			// The "{ml}" and "{ti}" tokens and the title are added only when the url does not
			// already carry "&ttii={ti}". text2 is used only as the load_path argument.
			if (url.IndexOf("&ttii={ti}") < 0)
			{
				text2 = url + "?&lk={ml}&ttii={ti}" + text + "&end=0";
			}
			pub.path_df = a0daohang.load_path(loadfile.tulaodiset("0", "", ""), text2);
			// Group A: jpg_to_url_forzhutu turns the attribute block into address{ok123}label
			// lines. text5 keeps the addresses and text4 the file names.
			string text3 = this.A_zhutu(shtml, url);
			string ailibaba_html = this.jpg_to_url_forzhutu(text3);
			string text4 = this.Save_filename(ailibaba_html, "A" + usr.half_filename("产品"));
			string text5 = this.JPG_Save_filename(ailibaba_html);
			string text6 = this.B_zhanshi(shtml, url);
			string ailibaba_html2 = this.jpg_to_url(text6);
			string text7 = this.Save_filename(ailibaba_html2, "B" + usr.half_filename("展示"));
			string text8 = "";
			text8 = this.GetHttp("http://shop.mogujie.com/ajax/mgj.pc.detailinfo/v1?_ajax=1&itemId=" + this.get_itemid(url)).Replace("\\u003A", ":").Replace("\\u002F", "/");
			string ailibaba_html3 = this.jpg_to_url(text8);
			string text9 = this.Save_filename(ailibaba_html3, "C" + usr.half_filename("描述"));
			// When a group is switched off, both its address list and its name list are emptied,
			// which keeps the two joined lists the same shape.
			if (!usr.pic_bool("A"))
			{
				text5 = "";
				text4 = "";
			}
			if (!usr.pic_bool("B"))
			{
				ailibaba_html2 = "";
				text7 = "";
			}
			if (!usr.pic_bool("C"))
			{
				ailibaba_html3 = "";
				text9 = "";
			}
			// Addresses are joined in the same A, B, C order as the names in text11.
			string text10 = string.Concat(new string[]
			{
				text5,
				Environment.NewLine,
				ailibaba_html2,
				Environment.NewLine,
				ailibaba_html3
			});
			string text11 = string.Concat(new string[]
			{
				text4,
				Environment.NewLine,
				text7,
				Environment.NewLine,
				text9
			});
			text10 = Fuc.qu_tou_wei(text10, Environment.NewLine);
			text11 = Fuc.qu_tou_wei(text11, Environment.NewLine);
			try
			{
				pub.fie_ddr = System.Text.RegularExpressions.Regex.Split(text10, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				pub.fie_name = System.Text.RegularExpressions.Regex.Split(text11, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (pub.fie_ddr.Length < 1)
				{
					flag = false;
				}
				else
				{
					flag = true;
				}
			}
			catch
			{
				flag = false;
			}
			// The "(1" prefix puts any match at index 2 or later. This therefore returns false
			// exactly when no "http" appears in the joined addresses, whatever the split gave.
			if (("(1" + text10).IndexOf("http") < 1)
			{
				return false;
			}
			return flag;
		}
		/// <summary>
		/// Returns "" unless the text contains "cdn.com/imgextra" or "c.aliimg.com" after position
		/// 0. If the text also holds "jpg" or "cdn.com/imgextra", the result is the whole text
		/// followed by the selected &lt;ul&gt; blocks. Otherwise the result is only the selected
		/// blocks.
		/// </summary>
		public string beiyong(string ailibaba_html, string url)
		{
			string text = "";
			string text2 = ailibaba_html;
			if (ailibaba_html.IndexOf("jpg") < 0 && ailibaba_html.IndexOf("cdn.com/imgextra") < 0)
			{
				text = "";
				text2 = "";
			}
			// Each "<ul" match ends at the nearest "</ul>". Only blocks that mention the
			// item id, "c.aliimg.com" and "jpg" are appended.
			if (ailibaba_html.IndexOf("cdn.com/imgextra") > 0 || ailibaba_html.IndexOf("c.aliimg.com") > 0)
			{
				string pattern = "<ul[\\s\\S]*?</ul>";
				System.Text.RegularExpressions.MatchCollection matchCollection = System.Text.RegularExpressions.Regex.Matches(ailibaba_html, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (matchCollection.Count > 0)
				{
					for (int i = 0; i < matchCollection.Count; i++)
					{
						if (matchCollection[i].Value.IndexOf(this.get_itemid(url)) > 0 && matchCollection[i].Value.IndexOf("c.aliimg.com") > 0 && matchCollection[i].Value.IndexOf("jpg") > 0)
						{
							text2 += matchCollection[i];
						}
					}
				}
				text = text2 + text;
			}
			return text;
		}
		/// <summary>
		/// "{NewLine}" placeholders become real line breaks before the cut, and jpg_to_url later
		/// treats line breaks as the ends of addresses. The result is the text between " topImages:
		/// " and the attribute marker, and a missing marker leaves that side uncut.
		/// </summary>
		public string B_zhanshi(string shtml, string url)
		{
			shtml = shtml.Replace("{NewLine}", Environment.NewLine);
			return this.tiqu(shtml, " topImages: ", "attribute:  [{\"");
		}
		/// <summary>
		/// Each "{tld}"-separated start piece moves the start past its first occurrence, in order,
		/// and each end piece cuts before its first occurrence. For example,
		/// tiqu("a&lt;b&gt;X&lt;/b&gt;", "&lt;b&gt;", "&lt;/b&gt;") gives "X".
		/// </summary>
		public string tiqu(string shtml, string bfji, string btji)
		{
			string[] array = System.Text.RegularExpressions.Regex.Split(bfji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != "")
				{
					int length = array[i].Length;
					int num = shtml.IndexOf(array[i]);
					// A missing start marker cuts nothing. If the marker ends exactly at the end
					// of the text, the text is kept whole.
					if (num < 0)
					{
						num = 0;
					}
					else if (num == 0)
					{
						num += length;
					}
					else
					{
						num += length;
					}
					int length2 = shtml.Length;
					if (length2 - num > 0)
					{
						shtml = shtml.Substring(num, length2 - num);
					}
				}
			}
			// An end marker cuts only when it is found after position 0. A marker at the very
			// start, or not found at all, leaves the text unchanged.
			array = System.Text.RegularExpressions.Regex.Split(btji, "{tld}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			for (int j = 0; j < array.Length; j++)
			{
				if (array[j] != "")
				{
					int num2 = 0;
					int num3 = shtml.IndexOf(array[j]);
					if (num3 - num2 > 0)
					{
						shtml = shtml.Substring(0, num3 - num2);
					}
				}
			}
			return shtml;
		}
		/// <summary>
		/// Takes the text after " attribute:" up to "&lt;/script&gt;". Empty input gives "".
		/// </summary>
		public string A_zhutu(string shtml, string url)
		{
			if (shtml == "")
			{
				return "";
			}
			string text = shtml;
			text = this.tiqu(shtml, " attribute:", "</script>");
			if (text == "")
			{
				return "";
			}
			return text;
		}
		/// <summary>
		/// Returns "" unless the site marker tested below appears after position 0. Otherwise it
		/// cuts out the description section between the multi-part start and end markers and trims
		/// it in steps.
		/// </summary>
		public string miaoshu_html(string newtext)
		{
			string result = "";
			if (newtext.IndexOf("amazon.cn") > 0)
			{
				string text = this.tiqu(newtext, "<div id=\"productDescription_feature_div\" data-feature-name=\"productDescription\" data-template-name=\"productDescription\" class=\"a-row feature\">{tld}<div id=\"productDescription\" class=\"a-section a-spacing-small\">{tld}<h2 class=\"default\">商品描述</h2>", "  <td class=\"bucket\">{tld}jQuery.get(\"/gp/customer-reviews/common/du/recordHistoPopAjax.html\", null);{tld}<div id=\"detail_bullets_id\">{tld}reviewBucketHeader{tld}商品评论");
				result = text;
				// Each trimming step acts only when its marker lies beyond position 100. The text
				// before the marker is kept on its own when it contains a bucket cell or an aplus
				// div; otherwise that prefix is removed. Here the prefix runs 38 characters from
				// the marker's start, covering the marker except its closing quote.
				string text2 = "class=\"a-carousel-col a-carousel-right\"";
				if (text.IndexOf(text2) > 0 && text.IndexOf(text2) > 100)
				{
					string text3 = text.Substring(0, text.IndexOf(text2) + 38);
					if (text3.IndexOf("td class=\"bucket\">") > 0 || text3.IndexOf("<div class=\"aplus\">") > 0)
					{
						text = text3;
					}
					else
					{
						text = text.Replace(text3, "");
					}
				}
				string text4 = "a-carousel-heading";
				if (text.IndexOf(text4) > 0 && text.IndexOf(text4) > 100)
				{
					string text5 = text.Substring(0, text.IndexOf(text4));
					if (text5.IndexOf("td class=\"bucket\">") > 0 || text5.IndexOf("<div class=\"aplus\">") > 0)
					{
						text = text5;
					}
					else
					{
						text = text.Replace(text5, "");
					}
					if (text.IndexOf(text4) > 0)
					{
						text5 = text.Substring(0, text.IndexOf(text4));
						if (text5.IndexOf("td class=\"bucket\">") > 0 || text5.IndexOf("<div class=\"aplus\">") > 0)
						{
							text = text5;
						}
						else
						{
							text = text.Replace(text5, "");
						}
					}
				}
				string text6 = "a-spacing-mini";
				if (text.IndexOf(text6) > 0 && text.IndexOf(text6) > 100)
				{
					string text7 = text.Substring(0, text.IndexOf(text6));
					if (text7.IndexOf("td class=\"bucket\">") > 0 || text7.IndexOf("<div class=\"aplus\">") > 0)
					{
						text = text7;
					}
					else
					{
						text = text.Replace(text7, "");
					}
				}
				string text8 = "a-spacing-micro";
				if (text.IndexOf(text8) > 0 && text.IndexOf(text8) > 100)
				{
					string text9 = text.Substring(0, text.IndexOf(text8));
					if (text9.IndexOf("td class=\"bucket\">") > 0 || text9.IndexOf("<div class=\"aplus\">") > 0)
					{
						text = text9;
					}
					else
					{
						text = text.Replace(text9, "");
					}
				}
				// Finally, the text is cut before "reviewBucketHeader" and then before the literal
				// review heading, each only when found beyond position 100.
				string value = "reviewBucketHeader";
				int num = text.IndexOf(value);
				if (num > 100)
				{
					text = text.Substring(0, num);
				}
				string value2 = "商品评论";
				num = text.IndexOf(value2);
				if (num > 100)
				{
					text = text.Substring(0, num);
				}
				result = text;
			}
			else
			{
				result = "";
			}
			return result;
		}
		/// <summary>
		/// Removes anchors that look like links to other items. An anchor is removed when it has an
		/// http href and mentions "detail" or "item". It must also not name this item's id as
		/// "&amp;id=", "?id=" or id plus ".html", and not be an in-page "#" link.
		/// </summary>
		public string cheackneirong(string newtext, string url)
		{
			string pattern = "<a\\s*[^>]*>([\\s\\S]+?)</a>";
			string text = this.get_itemid(url);
			// NUL, CR and LF each become two spaces before matching. Replace removes every
			// identical copy of a dropped anchor.
			newtext = newtext.Replace("\0", "  ");
			newtext = newtext.Replace("\r", "  ");
			newtext = newtext.Replace("\n", "  ");
			System.Text.RegularExpressions.MatchCollection matchCollection = System.Text.RegularExpressions.Regex.Matches(newtext, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			for (int i = 0; i < matchCollection.Count; i++)
			{
				// Only anchors longer than 23 characters are checked. Nothing is removed when the
				// id is empty, or 80 characters long or longer.
				if (text != "" && matchCollection[i].Value.Length - 3 > 20 && text.Length < 80)
				{
					string value = matchCollection[i].Value;
					if ((value.IndexOf("detail") > 0 || value.IndexOf("item") > 0) && value.IndexOf("href=\"http") > 0 && value.IndexOf("&id=" + text) <= 0 && value.IndexOf("?id=" + text) <= 0 && value.IndexOf("href=\"#") <= 0 && value.IndexOf(text + ".html") <= 0)
					{
						newtext = newtext.Replace(matchCollection[i].Value, "");
					}
				}
			}
			return newtext;
		}
		public bool Validatedata(string input)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(input, "http(s)?://([\\w+\\.])+[\\w-]+(//[\\w-.//?%&=]*)?");
		}
		public string get_itemid(string url)
		{
			A0Fc a0Fc = new A0Fc();
			url += "&t=";
			// The rewrites run in order. Every "?" first becomes "&", so later "?id=" forms stay,
			// while the earlier "#cid=" and "/c/" forms end up as "&id=". A matching address
			// ending in "/detail/123?ptp=x" is passed on as "…?id=123&ptp=x&t={e}".
			if (url.IndexOf("item.meilishuo.com") >= 0 & url.IndexOf("detail") >= 0)
			{
				url += "{e}";
				url = url.Replace("?", "&");
				url = url.Replace("#cid=", "?id=");
				url = url.Replace("/c/", "?id=");
				url = url.Replace("?", "&");
				url = url.Replace("&itemID=", "?id=");
				url = url.Replace("/detail/", "?id=");
				url = url.Replace("?ptp=", "&");
				url = url.Replace(".html", "{e}");
			}
			return a0Fc.chuli_get_itemid(url);
		}
		/// <summary>
		/// Builds path_df\label_id\ from get_baselink and get_itemid. For example, "C:\out\" with
		/// label "X" and id "42" gives "C:\out\X_42\" once the doubled backslash is collapsed.
		/// Creation errors are swallowed, so the path is returned whether or not the directory
		/// exists.
		/// </summary>
		public string base_mulu(string path_df, string url)
		{
			string text = null;
			string text2 = this.get_itemid(url);
			string text3 = null;
			text = this.get_baselink(url);
			text3 = path_df + "\\" + text + "_" + text2 + "\\";
			text3 = text3.Replace("\\\\", "\\");
			text3 = text3.Replace("\\\\", "\\");
			try
			{
				loadfile.creat_path(text3);
			}
			catch
			{
			}
			return text3;
		}
		/// <summary>
		/// Returns a fixed label for each of two host substrings, checked in this order. Any other
		/// url goes to A0Fc.get_base_else.
		/// </summary>
		public string get_baselink(string url)
		{
			string result;
			if (url.IndexOf("meilishuo") >= 0)
			{
				result = "Meilishuo";
			}
			else if (url.IndexOf("item.jumeiglobal.com/") >= 0)
			{
				result = "Jumeiglobal";
			}
			else
			{
				A0Fc a0Fc = new A0Fc();
				result = a0Fc.get_base_else(url);
			}
			return result;
		}
		public string jpgtofilename(string newtext)
		{
			string text = "";
			string text2 = "";
			string[] array = System.Text.RegularExpressions.Regex.Split(newtext, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			for (int i = 0; i < array.Length; i++)
			{
				string text3 = array[i];
				text = text3;
				if (text != "")
				{
					string[] array2 = System.Text.RegularExpressions.Regex.Split(text, "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					for (int j = 0; j < array2.Length; j++)
					{
						if (array2[j].IndexOf("?") > 0 || array2[j].IndexOf("?") > 0 || j == array2.Length - 1)
						{
							text = array2[j];
							break;
						}
					}
					text = text.Replace("/", "?");
					text = text.Replace("(", "?");
					text = text.Replace(")", "?");
					// A lone "?" becomes "_.jpg". Otherwise everything from the first "?" after
					// position 0 is cut, so "b(1).png" ends up as "b".
					if (text == "?")
					{
						text = "_.jpg";
					}
					if (text.IndexOf("?") > 0)
					{
						text = text.Substring(0, text.IndexOf("?"));
					}
				}
				if (text != "")
				{
					text2 = text2 + text + Environment.NewLine;
				}
			}
			return text2;
		}
		/// <summary>
		/// Splits the block on "},{" into objects and emits one
		/// address{ok123}label{ok123}{ok1234}.jpg{ok1234} line for each new picture. Input shorter
		/// than 20 characters gives "".
		/// </summary>
		public string jpg_to_url_forzhutu(string newtext)
		{
			if (newtext.Length < 20)
			{
				return "";
			}
			string text = "";
			if (newtext.IndexOf("},{") > 0 && newtext.IndexOf("img") > 0)
			{
				string[] array = System.Text.RegularExpressions.Regex.Split(newtext, "},{", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i].IndexOf("img") > 0)
					{
						// Takes the "img" value up to its first quote. If no cut happened, text2
						// equals the whole piece and is cleared below.
						string text2 = this.tiqu(array[i], "\"img\":\"{tld}", "\", \"{tld}\", \"{tld}\"");
						// text3 is the style label, trimmed at the sizeId key and the next quoted
						// separators. "as the picture" counts as no label.
						string text3 = this.tiqu(array[i], "{tld}\"style\":\"", "\", \"");
						text3 = this.tiqu(text3, "", "sizeId\":");
						text3 = this.tiqu(text3, "", "\":\"");
						text3 = this.tiqu(text3, "", "\",\"");
						if (text3 == "as the picture")
						{
							text3 = "";
						}
						if (text2 == array[i])
						{
							text2 = "";
						}
						string text4 = "";
						// text4 becomes the text before the first "_NN" for the smallest NN from
						// 10 to 99 that is present. For example, "h/a.jpg_60x60.jpg" gives
						// "h/a.jpg". It stays "" when nothing matches.
						for (int j = 10; j < 100; j++)
						{
							if (text2.IndexOf("jpg_" + j.ToString()) > 0)
							{
								text4 = (text2 + "_" + j.ToString()).Substring(0, (text2 + "jpg_" + j.ToString()).IndexOf("jpg_" + j.ToString()) - 3);
							}
							if (text2.IndexOf("_" + j.ToString()) > 0)
							{
								text4 = (text2 + "_" + j.ToString()).Substring(0, (text2 + "_" + j.ToString()).IndexOf("_" + j.ToString()));
								break;
							}
						}
						// Skips an image whose text4 already appears in the output, so other sizes
						// of the same picture are dropped. An empty text4 matches at index 0 and
						// never triggers the skip.
						if (("{s}" + text).IndexOf(text4) > 1 | text2 == "")
						{
							text2 = "";
						}
						if (text2 != "")
						{
							// "._" becomes ".jpg?ok=", which keeps a ".jpg" in front of a query
							// part.
							text2 = text2.Replace("._", ".jpg?ok=");
							if (text2.IndexOf("jpg") > 0)
							{
								text = string.Concat(new string[]
								{
									text,
									text2,
									"{ok123}",
									this.flieformat(text3),
									"{ok123}{ok1234}.jpg{ok1234}",
									Environment.NewLine
								});
							}
						}
					}
				}
			}
			A0daohang a0daohang = new A0daohang();
			text = a0daohang.qutouwei(text, Environment.NewLine, Environment.NewLine);
			return text;
		}
		public string jpg_to_url(string newtext)
		{
			// Line breaks become quotes, and a closing quote is added, so the last address also
			// has a terminator for the pattern below.
			newtext = newtext.Replace(Environment.NewLine, "\"") + "\"";
			newtext = newtext.Replace("&atilde;", "%C3%A3");
			newtext = newtext.Replace("&ccedil;", "a%C3%A7");
			newtext = newtext.Replace(".jpg_50x50.jpg", ".jpg");
			if (newtext.Length < 20)
			{
				return "";
			}
			string text = "";
			if (newtext.IndexOf("http") > 0)
			{
				// Each match runs lazily from "http" to the first quote, apostrophe, caret or
				// whitespace, terminator included. The terminator is removed below by shortening
				// the match by one character.
				string pattern = "http(.*?)['\"^\\s]";
				System.Text.RegularExpressions.MatchCollection matchCollection = System.Text.RegularExpressions.Regex.Matches(newtext, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				for (int i = 0; i < matchCollection.Count; i++)
				{
					string text2 = matchCollection[i].Value.ToLower();
					// A match is kept only if an image extension appears after position 0, ".bmp"
					// is absent, and none of the excluded host or path pieces occur. The one
					// exception is "images/g/28/", which is allowed when "/aplus_rbs/" is also
					// present.
					if ((text2.IndexOf(".jpg") > 0 || text2.IndexOf(".gif") > 0 || text2.IndexOf(".tif") > 0 || text2.IndexOf(".png") > 0 || text2.IndexOf(".jpeg") > 0) && text2.IndexOf(".bmp") < 0 && ("+++" + text2).IndexOf("http://g-ecx.") < 1 && ("+++" + text2).IndexOf("/sprites/") < 1 && ("+++" + text2).IndexOf("/common/") < 1 && (("+++" + text2).IndexOf("images/g/28/") < 1 || ("+++" + text2).IndexOf("/aplus_rbs/") > 1))
					{
						int num = matchCollection[i].Value.Length;
						num--;
						string text3 = matchCollection[i].Value.Substring(0, num);
						if (num > 5)
						{
							text3 = text3.Replace(".jpg_400x400.", ".");
							if (text3.IndexOf("{ok123}") > 0)
							{
								text3 = System.Text.RegularExpressions.Regex.Split(text3, "{ok123}", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0];
							}
							text = text + text3 + Environment.NewLine;
						}
					}
				}
			}
			if (text != null)
			{
				string text5 = "";
				string text6 = "";
				string[] array = System.Text.RegularExpressions.Regex.Split(text, Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				for (int j = 0; j < array.Length; j++)
				{
					int num2 = array[j].IndexOf("._");
					if (num2 > 10)
					{
						string text7 = array[j].Substring(0, num2);
						string value = array[j].Substring(7, num2 - 7);
						// "{Te}" is four characters long, so a real match lands at index 4 or
						// later, and "≤ 3" means the value has not been seen yet.
						if (("{Te}" + text5).IndexOf(value) <= 3)
						{
							text6 = text6 + Environment.NewLine + text7 + ".jpg";
							text5 = text5 + text7 + ".jpg";
						}
					}
					else if (array[j].Length > 15)
					{
						string text8 = array[j].Substring(0, array[j].Length - 4);
						if (("{Te}" + text5).IndexOf(text8) <= 3)
						{
							text6 = text6 + Environment.NewLine + array[j];
							text5 += array[j];
						}
					}
				}
				// If no line passed the checks, text keeps the list from the first pass.
				if (text6 != "")
				{
					text = text6;
				}
			}
			if (text != null)
			{
				// Same newline cleanup as in JPG_Save_filename, with one extra collapse pass.
				text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
				if (text != null)
				{
					text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
					text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
					text = (text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
					text = (text + "{end}").Replace(Environment.NewLine + "{end}", "{end}");
					text = (text + "{end}").Replace("{end}", "");
					text = ("{str}" + text).Replace("{str}" + Environment.NewLine, "{str}");
					text = ("{str}" + text).Replace("{str}" + Environment.NewLine, "{str}");
					text = text.Replace("{str}", "");
				}
			}
			return text;
		}
	}
}
