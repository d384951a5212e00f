/*
 * Extracts product data and media links from item-page HTML and plans their download. samlldh
 * routes a request type to one extractor; nr is the full pass, gathering SKU images, video,
 * gallery and description images plus outbound item links, then storing paired URL and file-name
 * arrays in pub.fie_ddr and pub.fie_name. Parsing rests on tiqu, which trims text between start
 * and end markers joined by {tld}. Results travel as strings whose fields are split by markers
 * such as {tld}, {bigtu}, {d}, {t}, ; or line breaks. Names are matched to URLs by position, so
 * every list must keep its order and slot count.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
namespace allanor
{
 	/// <summary>
 	/// Declares no fields of its own; the state it touches lives in other classes such as pub and
 	/// usr, so a fresh instance behaves like any other.
 	/// </summary>
 	class A1alitaobao
	{

		
		/// <summary>
		/// Picks an extractor by sttype and returns its result as a string. nr's bool becomes
		/// "True" or "False", csv_able answers a fixed "ok", and an unknown sttype returns an empty
		/// string.
		/// </summary>
		public string samlldh(string strHTML,string url,string sttype){
			string ZFc="";
			#region 

			// nr and nr_check run the same full pass.
			if (sttype=="nr"| sttype=="nr_check"){
				ZFc=nr(strHTML,url)+"";
			}else if (sttype=="shipin_link") {
				ZFc =shipin_link(strHTML,  url);
			}else if (sttype=="csv_able") {
				ZFc =  "ok";
			}else if (sttype=="http_title") {
				ZFc = http_title(strHTML);
			}else if (sttype=="http_price") {
				ZFc =http_price(strHTML, url);
			}else if (sttype=="get_itemid") {
				ZFc = get_itemid(url);
			}else if (sttype=="get_baselink") {
				ZFc = get_baselink(url);
			}else if (sttype=="GetHttp") {
				ZFc = GetHttp(url);
			}else if (sttype=="leibie") {
				ZFc = leibie(strHTML, url);
			}else if (sttype=="ComboInfo") {
				ZFc = ComboInfo(strHTML, url);
			}else if (sttype=="cid") {
				ZFc = cid(strHTML);
			}
			#endregion
			return ZFc;
		}
       /// <summary>
       /// Builds one line per SKU combination from the skuMap JSON, as key{d}price{fzshow}. The map
       /// text runs from after ,"skuMap": to the first "&lt;/script&gt;" or "}}},\"", and is then
       /// split at "},\"" into entries. The loop stops at the first entry shorter than 20
       /// characters or lacking "price" past its start. If no entry passes, the result stays null
       /// rather than empty.
       /// </summary>
       public string ComboInfo(string strHTML,string url)
        {
            string ShiHe = null;
            string[] yiWei = Regex.Split(tiqu(strHTML, ",\"skuMap\":{tld}", "</script>{tld}}}},\""), "},\"", RegexOptions.IgnoreCase);
            for (int i1 = 0; i1 < (yiWei.Length - 0); i1++)
            {
                if ((yiWei[i1]+ "").Length<20){break;}
                if ((yiWei[i1] + "").IndexOf("price")<1) { break; }
                // Appending the price delimiter guarantees a second split element even when the
                // entry lacks it, so yiWei1[1] exists.
                string[] yiWei1 = Regex.Split(yiWei[i1] + "\":{\"price\":\"", "\":{\"price\":\"", RegexOptions.IgnoreCase);
                string mingzi = yiWei1[0];
                    // Trims the key's leading {"; (first entry) or ; (later entries). Each step
                    // prefixes {e} to anchor the match at the start, and the last step drops any
                    // {e} left when an earlier step matched nothing, so {";1:2; becomes 1:2;.
                    mingzi = ("{e}" + mingzi).Replace("{e}{\";", "");
                    mingzi = ("{e}" + mingzi).Replace("{e};", "");
                    mingzi = ("{e}" + mingzi).Replace("{e}", "");



                // The price is cut at the first priceCent and then at the first quote; the added
                // quote ensures one exists. For example 99.00","priceCent... gives 99.00.
                string jiage =tiqu(yiWei1[1] + "\"","", "priceCent{tld}\"");
                ShiHe = ShiHe + mingzi  + "{d}" + jiage + "{fzshow}" + Environment.NewLine;
            }
            return ShiHe;
        }
        //格式化
		public string load_format(string str)
		{
			// Turns a ;-separated list into one item per line and collapses blank lines; a {e}
			// marker also becomes a line break. For example a;b;; gives a, b and a single trailing
			// line break.
			string ShiHe=str;
			string a=Environment.NewLine;
			return ShiHe.Replace(";",Environment.NewLine).Replace(a+a+a,Environment.NewLine).Replace(a+a,Environment.NewLine).Replace(a+a,Environment.NewLine).Replace(a +"{e}",Environment.NewLine).Replace("{e}",Environment.NewLine);
		}
		
		
		/// <summary>
		/// Builds the SKU notes text: one line per option of the group chosen by csv_laiyuan,
		/// pairing a planned image name with the option's display text, joined by "______". Options
		/// with a savepath over 6 characters and text over 3 characters get an A-prefixed .jpg
		/// name, others a number and a no-image label. The counter advances on every line, so line
		/// n carries number n.
		/// </summary>
		public string jpg_and_text_fromcsv(string shtml)
		{
			string BaoChunHuo="";
			

			

			string[] CShuzhi=Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml,"savepath"),";"),";", RegexOptions.IgnoreCase);
			string[] SkuText=Regex.Split(Fuc.qu_tou_wei(csv_laiyuan(shtml,"data_text"),";"),";", RegexOptions.IgnoreCase);
			int shuzi=1;
			for (int i1 = 0; i1 < (SkuText.Length - 0); i1++)
			{
				// Stops at the first option with empty text and a savepath under two characters,
				// such as an empty trailing item.
				if (SkuText[i1].Length <1 &&  CShuzhi[i1].Length<2) { break; }
				// Four-digit zero-padded counter: 7 becomes 00007 and then 0007.
				string   Qianzhui="0000"+shuzi.ToString();	Qianzhui=Qianzhui.Substring(Qianzhui.Length-4,4);
				string   zifu="";
				string   chicun="";
				
				// A savepath entry over 6 characters counts as having an image; i1 <
				// CShuzhi.Length keeps this test inside the array.
				if (CShuzhi.Length!=0 & i1<CShuzhi.Length && CShuzhi[i1].Length > 6) {chicun="y";}
				
				if (SkuText[i1].Length > 3 & chicun=="y") {
					zifu="A"+usr.half_filename("产品")+ Qianzhui+ ".jpg"; shuzi++;
				}else{
					zifu=Qianzhui+"无图片";shuzi++;
				}
				

				
				BaoChunHuo=BaoChunHuo+zifu+"______"
					+"  "+SkuText[i1]+Environment.NewLine;
			}
			
			return BaoChunHuo;
		}
		
        #region csv导出
        /// <summary>
        /// Returns one field of the colour SKU group built by leibie_key: data_value picks index 1,
        /// data_text 2, link 3 and savepath 4, and any other value index 0, the property name. Four
        /// extra {tld} markers keep indexes 0 to 4 valid when no group matches, so the result is
        /// then empty rather than an exception.
        /// </summary>
        public string csv_laiyuan(string cshtml, string laiyuan)
        {
            A0Fc fc = new A0Fc();
            string ShiHe = fc.tiqu(cshtml, ">颜色分类</dt>", "");
            // Only text before the first "{miaoshu" marker is searched; without that marker the
            // whole page is used.
            ShiHe = fc.tiqu(cshtml, "", "{miaoshu");



            int bt = 0;
            if (laiyuan == "data_value") { bt = 1;} else if (laiyuan == "data_text") {
                bt = 2;} else if (laiyuan == "link") { bt = 3;} else if (laiyuan == "savepath") { bt = 4; }
           
    



            return Regex.Split(leibie_qiqucolor(ShiHe, "颜色分类") + "{tld}{tld}{tld}{tld}", "{tld}", RegexOptions.IgnoreCase)[bt];
        }

        /// <summary>
        /// Returns the first {bigtu}-separated group from leibie_key whose text contains zu, or an
        /// empty string. The full label passed by csv_laiyuan is shortened to its first two
        /// characters, so data-property values using either the long or the short form match.
        /// </summary>
        public string leibie_qiqucolor(string strHTML, string zu)
        {
            string ShiHe = "";

            string leP = leibie_key(strHTML, "");

            if (zu == "颜色分类") { zu = "颜色"; }

            // Prefixing 33 turns a match at position 0 into an index above 0, so > 0 means found
            // anywhere.
            if (("33" + leP).IndexOf(zu) > 0)
            {
                string[] yiWei = Regex.Split(leP, "{bigtu}", RegexOptions.IgnoreCase);
                for (int i1 = 0; i1 < (yiWei.Length - 0); i1++)
                {
                    if ((("33"+ yiWei[i1]).IndexOf(zu))>0)
                    {
                        ShiHe = yiWei[i1];break;
                    }
                }   
               

            }

            return ShiHe;
        }
        
        #endregion
        /// <summary>
        /// Looks up a setting in usr.datatest, nested as {tow}...{6999}, inside it {lei}...{6715},
        /// and inside that {ge}...{2399}, then decodes its placeholder tokens. tiqu leaves the text
        /// untouched when a marker is absent, so a missing section returns the wider enclosing text
        /// instead of an empty one.
        /// </summary>
        public string tiqur(string tow, string lei, string ge)
        {
            string ShiHe = tiqu(usr.datatest, "{" + tow + "}", "{6999}");
            string l = tiqu(ShiHe, "{" + lei + "}", "{6715}");
            string l1 = "";
            if (ge == "T")
            {
                l1 = tiqu(l, "{" + ge + "}", "{2399}");
            }
            else
            {
                l1 = tiqu(l, "{" + ge + "}", "{2399}");
            }

            return zhuanma(l1);
        }


        /// <summary>
        /// Restores characters stored as tokens in the settings text: $CNXY becomes &lt;, $CNDY
        /// &gt;, $CNKG a space and $CNYH a double quote, so $CNXYul$CNDY becomes &lt;ul&gt;.
        /// </summary>
        public string zhuanma(string tow)
        {
            
            return tow.Replace("$CNXY", "<").Replace("$CNDY", ">").Replace("$CNKG", " ").Replace("$CNYH", "\"");
        }
		
		/// <summary>
		/// Parses the SKU selector block into one record per property list, each as
		/// name{tld}values{tld}texts{tld}image links{tld}file names{tld}tbi names{bigtu}; every
		/// inner list is ;-separated with one slot per option. The block's start and end markers
		/// come from settings through tiqur, and the block is split at &lt;/ul&gt; into lists.
		/// shuxing A_jpg returns all image links and A_savename all planned names, one per line;
		/// any other value returns the records.
		/// </summary>
		public string leibie_key(string strHTML,string shuxing){
			string shuxingming="";

			string KevId=null;
			string HeShi="";
			string zuhe="";
			string jpg_all="";
			string name_all="";
			// Rewrites alternate markup into the forms the extraction expects: a bare <dt> heading
			// for that property gains the property-type class, and the J_isSku id and the SKU
			// alert class are renamed.
			strHTML=(strHTML+"</div>").Replace("<dt>尺码</dt>","  <dt class=\"tb-property-type\">尺码</dt>");
			strHTML=strHTML.Replace("<dt>尺码</dt>","  <dt class=\"tb-property-type\">尺码</dt>");
			strHTML=strHTML.Replace("id=\"J_isSku\"","id=\"J_isku\"");
			strHTML=strHTML.Replace("class=\"tb-isSku-alert\"","class=\"tb-key tb-key-sku\"");



			string start=tiqur("A1tb", "A_zhutu", "T");
			string end=tiqur("A1tb", "A_zhutu", "W");
			
			
			// Cuts the page to the text between the configured start and end markers; if a marker
			// is absent that side stays uncut.
			KevId=  tiqu(strHTML,start,end);
			
			
			if (KevId.IndexOf("data-property=\"")>0)
			{
				string[] yiWei=Regex.Split(KevId,"</ul>", RegexOptions.IgnoreCase);
				for (int i1 = 0; i1 < (yiWei.Length - 0); i1++)
				{
					if ( yiWei[i1].IndexOf("data-property=\"")<=0){break;}
					
					shuxingming=tiqu(yiWei[i1],"data-property=\"","\"")+"";
					
					if (yiWei[i1].IndexOf("data-value=\"")>0)
					{
						// Record fields, in order: property name, option values and option texts.
						// Image links, file names and tbi names are appended below, and {bigtu}
						// closes the record.
						zuhe=zuhe+shuxingming+"{tld}"+sku(yiWei[i1],"data_value")+"{tld}"+sku(yiWei[i1],"data_text");
						string imglink=sku(yiWei[i1],"imglink")+"";
						string jpglink=get_data_value_imglink(yiWei[i1])+"";
						// When the background-image list gives under 18 characters, the link is
						// looked up in the page's script data instead. The search uses the joined
						// imglink list followed by ;":["http, takes text up to the first of
						// <table, <ul, <div, "]," or a quote, and restores the http prefix.
						if (jpglink.Length<18 & strHTML.IndexOf(imglink+";\":[\"http")>0)
						{
							jpglink="http"+tiqu(strHTML,imglink+";\":[\"http","<table{tld}<ul{tld}<div{tld}\"],\"{tld}\"");
						}
						zuhe=zuhe+"{tld}"+jpglink+"{tld}"+sku(yiWei[i1],"img_filename")+"{tld}"+sku(yiWei[i1],"imgtbi")+"{bigtu}";
						jpg_all=jpg_all+jpglink;
						
						// sku joins every option with ;, so imglink is non-empty as soon as the
						// list has an option, and the file names are appended in that case.
						if (sku(yiWei[i1],"data_text").Length>0 | sku(yiWei[i1],"imglink").Length>0)
						{
							if (sku(yiWei[i1],"imglink").Length>0)
							{
								name_all=name_all+sku(yiWei[i1],"img_filename");
							}
							else
							{
								name_all=name_all+"{wu};";
							}
						}
					}
				}
			}
			else
			{
				HeShi="";
			}
			
			#region 输出去存到HTML内容栏内
			switch (shuxing) {
				case "A_jpg": 
					    HeShi=load_format(jpg_all);
							break;
				case "A_savename":
					    HeShi=load_format(name_all);
							break;
				default: HeShi=zuhe;break;
			}
			#endregion
			return HeShi;
		}
		/// <summary>
		/// Builds the category record: the SKU records, then {fege123}, then the gallery file names
		/// and their tbi names with {d} after each, then {fege123} and the brand property, and
		/// after a last {fege123} the first price.
		/// </summary>
		public string leibie(string strHTML,string url){
			string yu="";
			yu=leibie_key(strHTML,"");
			
			
			string B_jpg=B_zhanshi(strHTML,url);
			string B_link=jpg_to_url(B_jpg);
			string B_name=Save_filename(B_link,"B"+usr.half_filename("展示"));




			// Gallery names and links become ;-lists so each fits in one {d}-separated field.
			B_name=B_name.Replace(Environment.NewLine,";");
			B_link=B_link.Replace(Environment.NewLine,";");



			string gxsx=FC_gxsx(strHTML);
			
			string jiage=FC_price(strHTML, url);

			yu=  yu
				+ "{fege123}"+ B_name + "{d}"+get_data_value_tbinname(B_link,"b")+"{d}{fege123}"+ gxsx+"{fege123}"+ jiage;


			return yu;
		}

		/// <summary>
		/// Keeps the part before the first hyphen, so a range like 10.00-20.00 gives 10.00; the
		/// appended hyphen guarantees element 0. A result that is empty or over 30 characters is
		/// returned as empty.
		/// </summary>
		public string FC_price(string strHTML,string url){
			string jiage2=null;
			jiage2 =Regex.Split(http_price(strHTML, url)+"-", "-", RegexOptions.IgnoreCase)[0];
			if (jiage2.Length>30|jiage2.Length<1) { jiage2=""; }
			return jiage2;
		}
		

		/// <summary>
		/// Reads brandId from the page's JSON and returns it as 20000:&lt;id&gt;; when the id is 4
		/// to 30 characters long, otherwise an empty string. For example brandId 12345 gives
		/// 20000:12345;.
		/// </summary>
		public string FC_gxsx(string strHTML){

			string ty="";
			
			if  (strHTML.IndexOf("\",\"brandId\":") < 1) {
				return "";
			}else{
				ty = tiqu(strHTML,"\",\"brandId\":\"","\",\"");
				if (ty.Length > 30 | ty.Length < 4) {ty="";} else {ty = "20000:" + ty + ";";}
				return ty;
			}
			
		}
		
		/// <summary>
		/// Turns a ;-list of image links into a ;-list of lower-cased tulaodi...k names, one per
		/// input slot. With tj "A" the links are first pulled from the li background styles;
		/// otherwise str is used as the list itself. Empty slots, including the one after a
		/// trailing ;, yield an empty name, so positions stay aligned with the input.
		/// </summary>
		public string get_data_value_tbinname(string str,string tj)
		{
			systemset Set = new systemset();
			string HeShi=""; string str2="";
			if (tj=="A") {str2=get_data_value_imglink(str);} else {str2=str;}

			string[] Jpg_lianjie=Regex.Split(str2, ";", RegexOptions.IgnoreCase);
			
			
			for (int in9 = 0; in9 < (Jpg_lianjie.Length - 0); in9++)
			{
				
				if (in9 == Jpg_lianjie.Length) {break;}
				string lsdang="";
				
				
				if (Jpg_lianjie[in9] == ""| Jpg_lianjie[in9] == null){lsdang="";}else {
					
					// Keeps the last path segment, then cuts it at the first ), .jpg_40x40q90 or
					// .jpg to get the bare file name; the / start markers find nothing after that.
					lsdang=Jpg_lianjie[in9].Substring(Jpg_lianjie[in9].LastIndexOf("/") + 1,
					                                  Jpg_lianjie[in9].Length - Jpg_lianjie[in9].LastIndexOf("/") -1);
					lsdang=tiqu(lsdang, "/{tld}/{tld}/{tld}/", "){tld}.jpg_40x40q90{tld}.jpg");
					
					// The digits are appended before the text is cut to its first 25 characters,
					// and those 25 characters are handed to getRNum_tojpg.
					string yijx1=lsdang+"012345678901234556823";
					yijx1=yijx1.Substring(0,25);
					
					lsdang=Set.getRNum_tojpg(yijx1);
					
					lsdang="TULAODi"+lsdang+"K";

					
					
					
				}
				lsdang=lsdang.ToLower();
				HeShi=HeShi+lsdang+";";
			}
			
			return HeShi;
		}


		/// <summary>
		/// Does the same as the loop in get_data_value_tbinname for a single URL, but inserts the
		/// current time (yyyyMMddhhmmss, 12-hour) after the file name, so the 25-character key can
		/// differ between calls. A 20-character name keeps only the first five timestamp digits,
		/// and a name of 25 or more keeps none. URLs under 10 characters give an empty string.
		/// </summary>
		public string tbi(string url)
		{
			systemset Set = new systemset();
			string HeShi="";
			
			if ( (url + "").Length >= 10) {
				string lsdang="";
				lsdang=url.Substring(url.LastIndexOf("/") + 1, url.Length - url.LastIndexOf("/") -1);
				lsdang=tiqu(lsdang, "/{tld}/{tld}/{tld}/", "){tld}.jpg_40x40q90{tld}.jpg");
				
				string yijx1=lsdang+DateTime.Now.ToString("yyyyMMddhhmmss")+"012345678901234556823";
				yijx1=yijx1.Substring(0,25);
				
				lsdang=Set.getRNum_tojpg(yijx1);
				
				lsdang="TULAODi"+lsdang+"K";

				lsdang=lsdang.ToLower();
				HeShi=lsdang;
				
			}
			
			return HeShi;
		}
		
		public string tbi_fenhao(string str)
		{
			string[] Jpg_lianjie=Regex.Split(str, ";", RegexOptions.IgnoreCase);
			string HeShi="";
			for (int in9 = 0; in9 < (Jpg_lianjie.Length - 0); in9++)
			{

			}
			
			return HeShi;
			
		}
		
		
		
		
		/// <summary>
		/// Collects the background-image URL of each li carrying data-value, as a ;-list. Spaces
		/// after background: are removed first so one marker form suffices. The URL is the text
		/// after data-value and then after background:url(" or background:url(, ending at the first
		/// quote or ).
		/// </summary>
		public string get_data_value_imglink(string str)
		{
			string HeShi=""; string str_a="";
			
			
			str_a=(str+"").Replace("background: ","background:");
			// Text with no data-value past its first character gives an empty result.
			if (str_a.IndexOf("data-value=\"") > 0)
			{
				string[] str_all=Regex.Split(str_a, "</li>", RegexOptions.IgnoreCase);
				for (int in1 = 0; in1 < (str_all.Length - 0); in1++)
				{
					if (str_all[in1].IndexOf("data-value=\"") > 0 )
					{
						// A li without a usable background image adds an empty entry, which keeps one slot
						// per variant.
						string lsdang="";
						if (str_all[in1].IndexOf("background:url(") >0 & str_all[in1].IndexOf("background:url(") >0
						    & str_all[in1].IndexOf("jpg") >0) {
							lsdang=tiqu(str_all[in1], "data-value{tld}background: url(\"{tld}background:url(\"{tld}background:url(", "\"{tld})");
						}
						
						HeShi=HeShi+lsdang+";";
						
					}
				}
			}
			else{
				HeShi="";
			}
			return  HeShi;
		}



        /// <summary>
        /// Parses the option list of one property into parallel ;-lists and returns the one named
        /// by sx: data_value, data_text, imglink, imgtbi or img_filename; any other sx returns
        /// empty. Each li with data-value adds one slot to every list, so the nth item lines up
        /// across them. The text is first cut to after either of the two label strings in the
        /// leading tiqu calls, when they are present.
        /// </summary>
        public string sku(string str, string sx)
        {
            string HeShi = "";
            string str_a = str + "";
            str_a = tiqu(str_a, ">颜色分类", "");
            str_a = tiqu(str_a, ">主要颜色", "");
            str_a = str_a.Replace("background: ", "background:");
            str_a = str_a.Replace("background: ", "background:");

            string data_value = "";
            string data_text = "";
            string imglink = "";
            string tbi="";
            int shuzi = 1;
            
            string impmj_name = "";

            if (str_a.IndexOf("data-value=\"") > 0)
            {
                // Each </li> piece containing data-value past its start is one option.
                string[] str_all = Regex.Split(str_a, "</li>", RegexOptions.IgnoreCase);
                for (int in1 = 0; in1 < (str_all.Length - 0); in1++)
                {

                    if (str_all[in1].IndexOf("data-value=\"") > 0)
                    {

                        string value = tiqu(str_all[in1], "data-value=\"", "\"") + "";
                        data_value = data_value + value + ";";
                        // Display text runs from the option's own data-value past the first <span>
                        // to </span>. A nested <span> piece over five characters replaces it, and
                        // then the part between > and < is kept. For example <li
                        // data-value="1:2"><a><span>Red</span></a> gives value 1:2 and text Red.
                        string text = tiqu(str_all[in1], "data-value=\"" + value + "{tld}<span>", "</span>");

                        string text2 = tiqu(text, "<span", "<");
                        if (text2.Length>5) {
                            text = text2;
                        }


                        text = tiqu(text, ">", "<");  //增加了一个这个喔，检查颜色分类是否列为正常.



                        data_text = data_text + text + ";";
                        string lsdag = "";
                        string imgname = "";

                        // Appending 1 lets a match right at the end still count. The URL starts
                        // after the option's data-value and the background:url( marker and ends at
                        // ") or ).
                        if ((str_all[in1] + "1").IndexOf("background:url") > 0)
                        {
                            lsdag = tiqu(str_all[in1] + "{e}", "data-value{tld}background: url(\"{tld}background:url(\"{tld}background:url(", "\"){tld})");
                            

                            // Only options with an image consume a number, so the names count
                            // image-bearing options: A, the half_filename part, then 0001, 0002
                            // and so on.
                            string Qianzhui = "0000" + shuzi.ToString(); Qianzhui = Qianzhui.Substring(Qianzhui.Length - 4, 4);
                            
                            imgname ="A"+ usr.half_filename("产品") + Qianzhui + ".jpg"; shuzi++;
                            
                            
                        }
                        else
                        {
                            lsdag = "";
                            imgname = "";
                        }
                        
                        
                        
                        imglink = imglink + lsdag + ";";

                        impmj_name=impmj_name + imgname + ";";

                        // tbi returns an empty name for an empty link, which keeps the slot.
                        tbi =tbi +this.tbi(lsdag) + ";";
                    }
                }
            }
            else
            {
                HeShi = "";
            }

            switch (sx)
            {
                case "data_value": HeShi = data_value; break;
                case "data_text": HeShi = data_text; break;
                case "imglink": HeShi = imglink; break;
                case "imgtbi": HeShi = tbi; break;
                case "img_filename": HeShi = impmj_name; break;

                
            }
            return HeShi;
        }

		



		/// <summary>
		/// Finds the category id from three page sources in turn, moving to the next while the
		/// current result is outside 4 to 100 characters. The last attempt's result is returned
		/// even if it also fails that check, and an empty string when none of the markers appear.
		/// </summary>
		public string cid(string strHTML)
		{
			string cid="";
			// The first source needs the exact spacing shown between cid and the colon.
			if (strHTML.IndexOf("cid              : '") > 0) {cid=tiqu(strHTML, "cid              : '", "'");}
			if (cid == null | cid.Length>100|cid.Length<4)
			{
				if (strHTML.IndexOf("category=item%5f") > 0) {cid=tiqu(strHTML, "category=item%5f{tld}", "&");}
			}

			if (cid == null | cid.Length>100|cid.Length<4)
			{
				if (strHTML.IndexOf("\"categoryId\":\"") > 0) {cid=tiqu(strHTML, "\"categoryId\":\"", "\"");}
			}



			return cid;
		}
		/// <summary>
		/// Fetches the page, first rewriting an international item path into the standard
		/// item.htm?id= form: a path ending in item/123.htm becomes item.htm?id=123&amp;temp= on
		/// the standard host. Only URLs that still name the international host after that go to
		/// GetHttpWebRequestutf8; the rest go to GetHttpWebRequest.
		/// </summary>
		public string GetHttp(string url)
		{
			#region  如果是淘宝国际站的话需要修改链接
			
			// The 1 prefix lets a URL that starts with the host still give an index above 0.
			if (("1"+url).IndexOf("world.taobao.com/item/")>0) {
				url=url.Replace(".htm","&temp=");
				url=url.Replace("world.taobao.com/item/","item.taobao.com/item.htm?id=");
			}

			if (("1"+url).IndexOf("world.taobao.com")>0) {
				return pub.GetHttpWebRequestutf8(url);
			}else{
				 return pub.GetHttpWebRequest(url);
			}
			
			#endregion
		}
			

		public string http_title(string chtext)
		{
			return loadhtml.http_title(chtext);
		}
		
		/// <summary>
		/// Returns loadhtml's price text; FC_price later keeps only its first part.
		/// </summary>
		public string http_price(string chtext,string s_url)
		{
			return loadhtml.http_price(chtext, s_url);
		}
		

		
		#region  根据类别保存相应属性
		/// <summary>
		/// Builds one file name per non-empty line of a URL list: Zdy_title, a four-digit counter
		/// from 0001 and the URL's extension. The counter advances only on non-empty lines, so the
		/// output has one line per URL in the same order; nr relies on this to pair names with
		/// addresses by position. Leading and trailing line breaks are removed at the end.
		/// </summary>
		public string Save_filename(string ailibaba_html,string Zdy_title)
		{
			long eint=10001;
			string GetStr = "";
			string zifu="";
			string houzui="jpg";
			string[] newsare = Regex.Split(ailibaba_html, Environment.NewLine , RegexOptions.IgnoreCase);
			
			for (int i1 = 0; i1 < (newsare.Length - 0); i1++)
			{
				if (newsare[i1] != "")
				{
					// The extension is what remains after removing up to three leading
					// dot-separated parts of the file name: abc.jpg_400x400.jpg gives
					// jpg_400x400.jpg and then jpg. A name with no dot is used whole.
					houzui=jpgtofilename(newsare[i1])+Environment.NewLine;
					houzui=houzui.Substring(0,houzui.IndexOf(Environment.NewLine));

					if (houzui.IndexOf(".")>= 0)
					{
						houzui=houzui.Substring(houzui.IndexOf(".")+1,houzui.Length-houzui.IndexOf(".")-1);
						if(houzui.IndexOf(".")>= 0)
						{
							houzui=houzui.Substring(houzui.IndexOf(".")+1,houzui.Length-houzui.IndexOf(".")-1);
							
						}
						if(houzui.IndexOf(".")>= 0)
						{
							houzui=houzui.Substring(houzui.IndexOf(".")+1,houzui.Length-houzui.IndexOf(".")-1);
							
						}
					}
					// 10001 with its first digit dropped gives 0001, and 10002 gives 0002, so
					// numbers stay four digits up to 9999.
					zifu=Zdy_title+eint.ToString().Substring(1,eint.ToString().Length-1)+"."+ houzui;

					
					
					if (GetStr =="")
					{
						GetStr = zifu+Environment.NewLine;
					}
					else
					{
						GetStr = GetStr +zifu+Environment.NewLine;
					}
					eint=eint+1;
				}
			}
			GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
			GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
			
			
			// Adding {end} and replacing line break plus {end} removes one trailing line break per
			// pass; the {str} prefix does the same at the start, and the markers are then deleted.
			GetStr=(GetStr+"{end}").Replace(Environment.NewLine+"{end}","{end}");
			GetStr=(GetStr+"{end}").Replace(Environment.NewLine+"{end}","{end}");
			GetStr=(GetStr+"{end}").Replace("{end}","");
			
			GetStr=("{str}"+GetStr).Replace("{str}"+ Environment.NewLine,"{str}");
			GetStr=("{str}"+GetStr).Replace("{str}"+ Environment.NewLine,"{str}");
			GetStr=GetStr.Replace("{str}","");
			
			
			return GetStr;
		}
		#endregion

		
		
		/// <summary>
		/// Writes shtml as UTF-8 to a fixed folder under the given name and opens it with the
		/// shell's default program for that file type.
		/// </summary>
		public void swte(string shtml,string name)
		{
			System.IO.File.WriteAllText("d:\\123\\"+name+".htm",shtml, System.Text.Encoding.GetEncoding("utf-8"));		
			System.Diagnostics.Process.Start("d:\\123\\"+name+".htm");
		}
		
		#region 过滤视频文件

		/// <summary>
		/// Pulls video URLs (.mpg, .mp4 or .flv) out of text and returns them one per line; text
		/// under 20 characters gives an empty result. Closing parentheses get a quote and
		/// semicolons become a quote plus line break, so URLs inside url(...) and in ;-lists end in
		/// the right place. Matches from the excluded asset and image hosts, with .summ.jpg names,
		/// or of 10 or fewer or 500 or more characters are dropped.
		/// </summary>
		public string shipin_to_url(   string newtext)
		{
			if (newtext.Length<20) {
				return "";}
			string GetStr="";
			newtext=newtext.Replace(")",  "\")");
			if (("1"+newtext).IndexOf("http") > 0 )
			{
				
				
				// The terminator is a quote, apostrophe, ^, whitespace or <; the ^ inside the
				// brackets is a literal character. The match is lazy, so it ends at the first one.
				string pattern = "http(.*?)['\"^\\s^<]";
				newtext=newtext.Replace(";","\""+Environment.NewLine);
				newtext=newtext.Replace(";","\""+Environment.NewLine);
				
				newtext=newtext.Replace(";","\""+Environment.NewLine);
				
				
				MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
				for (int i1 = 0; i1 < mc.Count; i1++)
				{
					string tow=mc[i1].Value.ToLower();
					// ty drops the terminator that the regex match includes.
					if (tow.IndexOf(".mpg")  > 0|tow.IndexOf(".mp4")  > 0|tow.IndexOf(".flv")  > 0)
					{
						int ty = mc[i1].Value.Length;
						ty = ty - 1;
						string newstr= mc[i1].Value.Substring(0, ty);
						if (ty > 5)
						{
							
							newstr= newstr.Replace(".jpg_400x400.",".");
							// Same size-suffix step as in jpg_to_url: a dot-bounded part of the
							// file name containing Q90, x or jpg is collapsed to a single dot.
							string zhengze="[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
							newstr=newstr.Replace(".png_40x40q90.jpg",".png");
							MatchCollection a1 = Regex.Matches(jpgtofilename(newstr), zhengze, RegexOptions.IgnoreCase);
							if (a1.Count> 0) {
								zhengze=a1[0].Value.ToString()+"jjjjjjj";
								if (zhengze.IndexOf("Q90") >=0|zhengze.IndexOf("x") >=0|zhengze.IndexOf("jpg") >=0
								   ) {
									newstr= newstr.Replace(a1[0].Value,".");
								}
							}

							
							if (newstr.Length>10 &
							    newstr.IndexOf(".alicdn.com/tps")<0&
							    newstr.IndexOf("taobaocdn.com/app")<0&
							    newstr.Length<500 &
							    newstr.IndexOf("img.taobao.com")<0 &
							    newstr.IndexOf(".summ.jpg")<0 &
							    
							    tow.IndexOf("assets.alicdn.com/app")<0
							   )
							{
								GetStr= GetStr +newstr+Environment.NewLine;
							}

							if (GetStr.IndexOf("<")>0) { GetStr=""; }
						}
					}
				}
			}
			
			

			
			try {
				
				if (GetStr==null) {GetStr="";}
				
				
				
				
			} catch {
				GetStr="";
				
			}
			
			if (GetStr!="") {
				
				GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
				// A line ending in .swf is renamed to .mp4.
				GetStr=GetStr.Replace(".swf"+Environment.NewLine,".mp4"+Environment.NewLine);
				if (GetStr!=null) {
					
					GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
					GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
					
					
					GetStr=(GetStr+"{end}").Replace(Environment.NewLine+"{end}","{end}");
					GetStr=(GetStr+"{end}").Replace(Environment.NewLine+"{end}","{end}");
					GetStr=(GetStr+"{end}").Replace("{end}","");
					
					GetStr=("{str}"+GetStr).Replace("{str}"+ Environment.NewLine,"{str}");
					GetStr=("{str}"+GetStr).Replace("{str}"+ Environment.NewLine,"{str}");
					GetStr=GetStr.Replace("{str}","");
					
				}
				
				
			}
			
			// Any < past the first character discards the whole result.
			if (GetStr.IndexOf("<")>0) { GetStr=""; }
			return GetStr;
			
		}

		
		public string fctiqu(string shtml, string bfji, string btji)
		{
			A0Fc a=new A0Fc();
			return a.tiqu( shtml,  bfji,  btji);
		}
		
		
		
		/// <summary>
		/// Finds the video link or links for an item. Each video-URL key is replaced by a
		/// {sptxinhaho} marker followed by a normalised ,"valFlashUrl":"http... so that all
		/// variants look alike, and repeated markers are collapsed. With a valFlashUrl present,
		/// only the text before the first marker and the text between the first two markers are
		/// searched, and their results are joined by a line break; otherwise the whole page goes
		/// through shipin_link_fujia.
		/// </summary>
		string shipin_link(   string shtml, string url)
		{
			string GetStr="";
			A0Fc a=new A0Fc();

			//在JPG的代码前增加<imgVedioUrl>
			shtml=shtml.Replace("\"imgVedioUrl\":\"//",  "{sptxinhaho},\"valFlashUrl\":\"http://");
			shtml=shtml.Replace("\"imgVedioUrl\":\"htt",  "{sptxinhaho},\"valFlashUrl\":\"htt");
			
			// The https: form is rewritten to http:, so the valFlashUrl search below, which looks
			// for http:, also finds it.
			shtml=shtml.Replace(",\"valFlashUrl\":\"https:",  "{sptxinhaho},\"valFlashUrl\":\"http:");
			shtml=shtml.Replace(",\"valFlashUrl\":\"http:",  "{sptxinhaho},\"valFlashUrl\":\"http:");
			shtml=shtml.Replace(",\"valFlashUrl\":\"//",  "{sptxinhaho},\"valFlashUrl\":\"http://");
			// The replacements run in sequence, and a rewritten key still contains
			// ,"valFlashUrl":"http: and gets marked again, so runs of markers are collapsed into
			// one.
			shtml=Regex.Replace(shtml, "(\\{sptxinhaho\\})+", "{sptxinhaho}");



			if (shtml.IndexOf("\"valFlashUrl\":\"http:") > 0)
			{
				// The padding guarantees at least two split parts even when there is a single
				// marker.
				string[] strys=Regex.Split(shtml+"{sptxinhaho}{t}{t}","{sptxinhaho}", RegexOptions.IgnoreCase);

				GetStr=shipin_link_fujia(strys[0],  url);
				
				GetStr=GetStr+Environment.NewLine+shipin_link_fujia( strys[1],  url);
				
				
				GetStr=Fuc. qu_tou_wei( GetStr,Environment.NewLine);
				GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
				

			}else{
				GetStr=shipin_link_fujia( shtml,  url);
			}
			
			GetStr=a.pass_cf(GetStr, "System.Environment.NewLine");
			return GetStr;

		}
		/// <summary>
		/// Resolves one page segment to a video URL. It tries, in order, an explicit
		/// {shipinstart}...{shipinend} block, then a URL in the gallery markup, which is turned
		/// into an info.php query when over 30 characters. If the result is under 7 or over 500
		/// characters, two rebuilds of the play URL from ids in the page follow. Only the explicit
		/// block returns at once; the later steps overwrite GetStr in turn.
		/// </summary>
		string shipin_link_fujia(   string shtml, string url)
		{

			string lin=B_zhanshi_shipin(shtml, url);
			string GetStr=  shipin_to_url(lin);





			
			if (shtml.IndexOf("{shipinstart}") >0)
			{
				// The explicit block is converted and returned directly.
				lin=fctiqu(shtml,  "{shipinstart}",  "{shipinend}");
				GetStr=shipin_to_url(lin);
				return GetStr;
			}else{
                // The first URL's u, p and t path values and its file name are taken with fctiqu,
                // after / is swapped for {fenge}. They become the uid, p, t and vid parameters of
                // the info.php query, and its response is searched for a video URL next.
                if (GetStr.Length > 30)
                {
                    lin = B_zhanshi_shipin(shtml, url);
                    GetStr = shipin_to_url(lin);


                    GetStr = tiqu(GetStr, "", Environment.NewLine);
                    string yijx1 = GetStr;
                    yijx1 = yijx1.Replace("/", "{fenge}");
                    string fc = fctiqu(yijx1, "/u/{tld}{fenge}u{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}.swf");
                    string fc2 = fctiqu(yijx1, "/p/{tld}{fenge}p{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}{fenge}");
                    string fc3 = fctiqu(yijx1, "/t/{tld}{fenge}t{fenge}", "/{tld}{fenge}{tld}.{tld}.swf{tld}.mp4{tld}.flv{tld}{fenge}");
                    string fc4 = fctiqu(yijx1, "", ".swf{tld}.mp4{tld}.flv{tld}.m3u8");
                    fc4 = fctiqu(fc4, "/{tld}/{tld}/{tld}/{tld}{fenge}", "");


                    lin = pub.GetHttp_windows1_utf8("http://cloud.video.taobao.com/videoapi/info.php?vid=" + fc4 + "&uid=" + fc + "&p=" + fc2 + "&t=" + fc3);

                }
                        // When the branch above did not run, lin is still the gallery text, so
                        // this repeats the first extraction.
                        GetStr = shipin_to_url(lin);

                        if (GetStr.Length < 7 | GetStr.Length > 500 | GetStr.IndexOf(">") > 500)
                        {
                            if (shtml.IndexOf(" Hub.config.set('video") > 0 | shtml.IndexOf(",\"mainVideoId\":\"") > 0 | shtml.IndexOf("cloud.video.taobao.com/play/u/") > 0)
                            {
                                string cd = tiqu(shtml, "Hub.config.set('video", "");
                                cd = tiqu(cd, "mdskip.taobao.com/core/changeLocation.htm", "");
                                cd = tiqu(cd, "", "</script>");
                                // The 6" prefix gives uid a fallback: if "state":" is missing, the
                                // next step cuts at that quote and uid becomes 6, the same value
                                // fixed in the template further down.
                                string uid = "6\"" + cd;
                                
                                uid = tiqu(uid, "\"state\":\"", "");
                                uid = tiqu(uid, "", "</div>{tld}</td>{tld}\"");
                                uid = tiqu(uid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                                
                                
                                
                                string vid = "";
                                // vid comes from mainVideoId or videoId, up to the next quote.
                                if (shtml.IndexOf(",\"mainVideoId\":") > 0 | cd.IndexOf(",\"videoId\":") > 0)
                                {
                                    vid = shtml;
                                    vid = tiqu(vid, ",\"mainVideoId\":\"{tld}\"videoId\":\"", "");
                                    vid = tiqu(vid, "", "\"");
                                }
                                vid = tiqu(vid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                                
                                
                                // With a vid under 5 characters, the id is read instead from the
                                // play/u/ path of the video URL, cut at several terminators and
                                // then after a backslash or slash.
                                if (vid.Length < 5 & (shtml.IndexOf("video.ailiyun") > 0 | shtml.IndexOf("cloud.video.taobao.com/") > 0))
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
                                
                                
                                string userid = shtml;
                                userid = tiqu(userid, ",\"userId\":\"{tld}\"videoOwnerId\":\"", "");
                                userid = tiqu(userid, "", "\"");
                                userid = tiqu(userid, "", "</div>{tld}</td>{tld}>{tld}><{tld}\"");
                                
                                
                                // Both ids must exceed four characters; the URL is then built as
                                // play/u/<userid>/p/2/e/<uid>/t/1/<vid>.mp4 on the cloud video
                                // host.
                                if (vid.Length > 4 & userid.Length > 4)
                                {
                                    GetStr = "http://cloud.video.taobao.com/play/u/" + userid + "/p/2/e/" + uid + "/t/1/" + vid + ".mp4";
                                }
                                else
                                {
                                    GetStr = "";
                                }
                            }
                            

                            // Used as a last resort when a .swf play/u/ path is in the page. The
                            // text after play/u/ up to .swf is split at its first /, so
                            // 123456/abcde.swf gives user 123456 and id abcde. A user part under 4
                            // characters or an id under 3 characters empties the result.
                            if (GetStr.Length < 7 && shtml.IndexOf("cloud.video") > 0 & shtml.IndexOf("play/u/") > 0 & shtml.IndexOf(".swf") > 0)
                            {
                                GetStr = "http://cloud.video.taobao.com/play/u/{uid}/p/2/e/6/t/1/{vid}.mp4";
                                string uid = "";
                                string vid = "";
                                string namme = "";
                                if (shtml.IndexOf("oud.video.taobao.com/play/u/") > 0)
                                {
                                    uid = tiqu(shtml, "oud.video.taobao.com/play/u/", "");
                                }
                                else
                                {
                                    uid = tiqu(shtml, "/play/u/", "");
                                }

                                uid = tiqu(uid, "", ".swf");
                                namme = tiqu(uid, "", "/");
                                vid = tiqu(uid, "/", "");

                                if (vid.Length < 3 | namme.Length < 4)
                                {
                                    GetStr = "";
                                }

                                GetStr = GetStr.Replace("{vid}", vid);
                                GetStr = GetStr.Replace("{uid}", namme);


                            }
                        }
            }
			
			return GetStr;
			
		}
		#endregion
		
		/// <summary>
		/// Runs the full extraction for one item page and records the download plan in pub.fie_ddr
		/// (URLs) and pub.fie_name (file names), two arrays matched by index. The five parts always
		/// come in the same order: SKU images, video, gallery, description images, then possible
		/// ads. Returns false when no address contains http or when writing the SKU notes or
		/// splitting throws. The description pages and SKU notes are written into pub.path_df.
		/// </summary>
		public bool nr(string shtml,string url)
		{
			bool ok = true;
			// Cleared first, so nothing from an earlier item remains if this run fails before
			// setting them.
			pub.fie_ddr=null;
			pub.fie_name=null;

			A0daohang daoc=new A0daohang();
			
			
			
			string biaoti=daoc.http_title(shtml, url+"&lk={ml}");
			string a_url1 = url+"&lk={ml}";
			// Unless the URL already carries a ttii marker, the title is embedded into the URL
			// passed to load_path as ttii={ti}<title>&end=0.
			if (url.IndexOf("&ttii={ti}")<0)  {
				a_url1 = url+"?&lk={ml}&ttii={ti}"
				+biaoti
					+"&end=0";}
			
			// pub.path_df is the output folder used by the file writes and by tihuan below, so it
			// must be set before them.
			pub.path_df=daoc.load_path(loadfile.tulaodiset("0", "", ""), a_url1);




			// If the colour heading is absent, an alternate property heading and its data-property
			// value are renamed to the colour forms, so the colour-based lookups in csv_laiyuan
			// and leibie_qiqucolor find that property.
			if (shtml.IndexOf("<dt class=\"tb-property-type\">颜色分类</dt>")<0) {

			    shtml=shtml.Replace("<dt class=\"tb-property-type\">香味</dt>","<dt class=\"tb-property-type\">颜色分类</dt>");

				shtml=shtml.Replace("data-property=\"香味\"","data-property=\"颜色\"");
			}
			







			// leibie_key runs twice over the same page: once here for the image links, and once
			// below for the matching names.
			string Expr_jpg=leibie_key(shtml,"A_jpg");
			string jpg_sku=jpg_and_text_fromcsv(shtml);
			
			if (Expr_jpg.Length>2) {
				// Removes thumbnail size suffixes from 0x0 to 60x60: a.jpg_40x40q90.jpg becomes
				// a.jpg, and a.png_50x50.jpg becomes a.png.
				for (int in9 = 0; in9 <= 60; in9++) {
					Expr_jpg=Expr_jpg.Replace(".jpg_" + in9 + "x" + in9 + "q90.",".");
					Expr_jpg=Expr_jpg.Replace(".jpg_" + in9 + "x" + in9 + ".jpg",".jpg");
					Expr_jpg=Expr_jpg.Replace(".png_" + in9 + "x" + in9 + ".jpg",".png");
				}
			}

			string Expr_jpg_name=leibie_key(shtml,"A_savename");//名称
			

			if (Expr_jpg.Length > 0)//如果有才替换
			{
				// Rebuilds the name list with one entry per image-link line by taking b at each
				// position of a, so names stay paired with links.
				string[] a=Regex. Split(Expr_jpg, Environment.NewLine, RegexOptions.IgnoreCase);
				string[] b= Regex. Split(Expr_jpg_name+Fuc.l+Fuc.l+Fuc.l+Fuc.l+Fuc.l, Environment.NewLine, RegexOptions.IgnoreCase);
				string abc="";
				for (int in1 = 0; in1 < a.Length; in1++) {
					abc=abc+b[in1]+Fuc.l;
				}
				Expr_jpg_name=Fuc.qu_tou_wei(abc, Environment.NewLine);
			}
			
			string shipin=shipin_link(shtml, url);
			// Video files are numbered from 0001 under a B_0...Vedio title.
			string shipin_name=Save_filename(shipin,"B_0"+usr.half_filename("视频文件")+"Vedio");




			string zhanshi=B_zhanshi(shtml,url);
			string zhanshi_link=jpg_to_url(zhanshi);
			string zhanshi_name=Save_filename(zhanshi_link,"B"+usr.half_filename("展示"));




			string miaoshu=miaoshu_html(shtml, url);
			
			
			string Maybe_AD="";
			A0Fc FC=new A0Fc();
			miaoshu=FC.passjava(miaoshu);
			

			// Possible ads are collected after passjava has processed the description.
			Maybe_AD=Maybe_AD_cheackneirong(miaoshu,url);
			
			
			// Anchors to other items are removed from the copy saved as miaoshu.html, while
			// miaoshu1 keeps them for the second copy. Both copies pass through passjava.
			string miaoshu_cheackneirong=cheackneirong(miaoshu, url).Replace("\n",Environment.NewLine).Replace("\\"+Environment.NewLine,Environment.NewLine);
			string miaoshu1=miaoshu.Replace("\n",Environment.NewLine).Replace("\\"+Environment.NewLine,Environment.NewLine);
			miaoshu1=FC.passjava(miaoshu1);
			miaoshu_cheackneirong=FC.passjava(miaoshu_cheackneirong);


			string miaoshu_cheackneirong_jpg=jpg_to_url(cheackneirong(miaoshu, url));
			
			string maybead_url=jpg_to_url(Maybe_AD);
			string maybead_name=Save_filename(  maybead_url,"Maybe_AD广告或其他类似产品");
			

			// The {t}-joined form html{t}URL list{t}name list is what tihuan expects, so it can
			// point each description image at its local file.
			miaoshu_cheackneirong=miaoshu_cheackneirong+"{t}"+miaoshu_cheackneirong_jpg;
			
			string miaoshu_name=Save_filename(  miaoshu_cheackneirong_jpg,"C"+usr.half_filename("描述"));
			
			
			
			miaoshu_cheackneirong=miaoshu_cheackneirong+"{t}"+miaoshu_name;
			
			
			// usr.pic_bool gates the A, B and C image classes. A disabled class gives an empty
			// line in both the URL text and the name text, so both stay aligned; the video and ad
			// parts are not gated.
			if (!usr.pic_bool("A")) {
				Expr_jpg="";
				Expr_jpg_name="";
			}
			
			if (!usr.pic_bool("B"))
			{
				zhanshi_link="";
				zhanshi_name="";
			}
			if (!usr.pic_bool("C"))
			{
				miaoshu_cheackneirong_jpg="";
				miaoshu_name="";
			}
			
			
			// URLs and names are joined in the same five-part order, so line n of filename names
			// line n of ddress; this holds only while each part pair has equal line counts.
			string ddress=Expr_jpg+Environment.NewLine+shipin+Environment.NewLine+zhanshi_link+Environment.NewLine
				+miaoshu_cheackneirong_jpg+Environment.NewLine+maybead_url;
			string filename=Expr_jpg_name+Environment.NewLine+shipin_name+Environment.NewLine+zhanshi_name
			+Environment.NewLine+miaoshu_name+Environment.NewLine+maybead_name;
			
			
			// B_zhanshi rewrites .SS2_50x50.jpg to .SS2, so Save_filename gives those gallery
			// names an SS2 extension; here they become .jpg.
			filename=filename.Replace(".SS2",".jpg");
			ddress=Fuc.qu_tou_wei(ddress, Environment.NewLine);
			filename=Fuc.qu_tou_wei(filename, Environment.NewLine);
			
			if (usr.pic_bool("C")) {
				// miaoshu.html points images at the local files. The other file keeps the remote
				// links, because tihuan leaves links alone when the path is empty.
				System.IO.File.WriteAllText( pub.path_df+"miaoshu.html",tihuan(miaoshu_cheackneirong, pub.path_df), System.Text.Encoding.GetEncoding("utf-8"));
				System.IO.File.WriteAllText( pub.path_df+"miaoshu_外链.html",tihuan(miaoshu1, ""), System.Text.Encoding.GetEncoding("utf-8"));
			}
			
			
			try {
				if (jpg_sku.Length > 10  & usr.pic_bool("A") & Fuc.FUC_yanshi_ing()==false & Fuc.FUC_yanshi_ing()==false )
				{
					File.WriteAllText( pub.path_df+"A_SKU说明.txt",jpg_sku, System.Text.Encoding.GetEncoding("gbk"));
				}
				
				// Both arrays are split from text built in the same order, so pub.fie_ddr[i] pairs
				// with pub.fie_name[i].
				pub.fie_ddr=Regex. Split(ddress, Environment.NewLine, RegexOptions.IgnoreCase);
				pub.fie_name=Regex. Split(filename, Environment.NewLine, RegexOptions.IgnoreCase);
				
				
				if (pub.fie_ddr.Length<1)
				{
					ok=false;
				}
				else
				{
					ok=true;
				}
			} catch {
				ok=false;};
			
			
			
			// The prefix keeps a match at index 0 from reading as missing; a plan with no http
			// link makes the run fail regardless of ok.
			if  (("(1"+ddress).IndexOf("http") < 1) {
				return false;
			}
			
			
			return ok;
			
		}
		/// <summary>
		/// Cuts out the gallery area including its video keys: after tb-booth, then J_UlThumb, then
		/// imgVedioUrl, then valFlashUrl, each where found, up to J_Social or
		/// &lt;/ul&gt;&lt;/script&gt;. Uploaded-image paths are switched to the imgextra path on
		/// the same host.
		/// </summary>
		public string B_zhanshi_shipin(   string shtml, string url)
		{
			string HeShi="";
			HeShi =tiqu(shtml, 
				
				"class=\"tb-booth\"{tld}id=\"J_UlThumb\"{tld}imgVedioUrl{tld}valFlashUrl"
				,"J_Social{tld}</ul></script>");

            if (HeShi.Length>0) {
                HeShi = HeShi.Replace("img.alicdn.com/bao/uploaded", "img.alicdn.com/imgextra");
            }

            return HeShi;

        }

		/// <summary>
		/// Collects anchors in the description that link to other items, joined with &lt;br&gt;
		/// separators, so they can be saved apart as possible ads. An anchor qualifies when it is
		/// over 23 characters, contains detail or item and an absolute href, and does not point at
		/// this item's id (?id=, &amp;id= or &lt;id&gt;.html) or at #. Nothing is collected when
		/// the page URL yields an empty item id.
		/// </summary>
		public string Maybe_AD_cheackneirong(string newtext, string url)//?id=
		{
			
			string pattern = "<a\\s*[^>]*>([\\s\\S]+?)</a>";

			string url_idno=get_itemid(url);
			
			// Line breaks and NULs become spaces, and qu_area then removes the area tags.
			newtext=newtext.Replace("\0","  ");
			newtext=newtext.Replace("\r","  ");
			newtext=newtext.Replace("\n","  ");
			
			
			
			newtext=qu_area( newtext,  url);
			
			string Maybe_AD=""; 
			
			
			

			MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
			for (int i1 = 0; i1 < mc.Count; i1++)
			{
				

				if (url_idno!="")
				{
					//判断太长跳过
					if ((mc[i1].Value.Length-3)>20 & url_idno.Length<80)
					{
						pattern=mc[i1].Value;
						
						if (( pattern.IndexOf("detail")>0 |
						      pattern.IndexOf("item")>0) &
						      pattern.IndexOf("href=\"http")>0)
						{
							if( (pattern.IndexOf("&id="+url_idno)>0 |
							    pattern.IndexOf("?id="+url_idno)>0)
							   | (
							      pattern.IndexOf("href=\"#")>0
							      | pattern.IndexOf(url_idno+".html")>0
							     )
							  )
							{
								
							}else {
								Maybe_AD=Maybe_AD+"   <br>"+ mc[i1].Value;
							}
						}
						
					}
				}
				
				
				
			}



			return Maybe_AD;
			
		}

		#region 替换HTML头部文件
		
		public string tihuan(string C_html_needwrite, string path) {
			
			string[] hhj=Regex.Split(C_html_needwrite+"{t}{t}","{t}", RegexOptions.IgnoreCase);
			
			
			
			string C_html_needreadtyhe=hhj[0];
			string pray=hhj[1];//文件目录
			
			string Names=hhj[2];//name
			string[] pray_type=Regex.Split(pray+Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
			string[] name_tyoe=Regex.Split(Names+Environment.NewLine, Environment.NewLine, RegexOptions.IgnoreCase);
			for (int in1 = 0; in1 <= pray_type.Length; in1++) {
				if (path=="") {break;}
				if (in1<name_tyoe.Length) {
					if ((pray_type[in1]+"").Length >0) {
						if (
							(name_tyoe[in1]+"").Length >0)
						{
							// A name must exist at the same line index; the loop stops once the
							// names run out.
							C_html_needreadtyhe = (C_html_needreadtyhe+"").Replace(pray_type[in1], "FILE:///" + path + name_tyoe[in1]);
						}
					}
				}else{
					break;
				}
				
			}
			C_html_needreadtyhe=(C_html_needreadtyhe+"").Replace("var desc='","");
			// The {e} suffix anchors each removal to the end of the text, taking off the closing
			// ', <br> or both.
			C_html_needreadtyhe=(C_html_needreadtyhe+"{e}").Replace("';  <br>{e}","");
			
			
			
			
			C_html_needreadtyhe=(C_html_needreadtyhe+"{e}").Replace("<br>{e}","");
			C_html_needreadtyhe=(C_html_needreadtyhe+"{e}").Replace("  <br>{e}","");
			C_html_needreadtyhe=(C_html_needreadtyhe+"{e}").Replace("'{e}","");
			C_html_needreadtyhe=(C_html_needreadtyhe+"{e}").Replace("{e}","");
			
			// https is turned into http first, so one set of patterns covers both.
			if ((path+"2").Length>5)
			{
				C_html_needreadtyhe=C_html_needreadtyhe.Replace("https://","http://");
				
				for (int in1 = 0; in1 < 30; in1++) {

                    
					if (C_html_needreadtyhe.IndexOf("href=\"http://") <= 1)
					{
						break;
					}

					string http = tiqu(C_html_needreadtyhe, "href=\"http://", "\"");
					C_html_needreadtyhe = C_html_needreadtyhe.Replace("href=\"http://" + http + "\"", "");
				}
				
				for (int in1 = 0; in1 < 30; in1++) {
					if (C_html_needreadtyhe.IndexOf("src=\"http://") <= 1)
					{
						break;
					}	
					string http = tiqu(C_html_needreadtyhe, "src=\"http://", "\"");
					C_html_needreadtyhe = C_html_needreadtyhe.Replace("src=\"http://" + http + "\"", "");
				}
				for (int in1 = 0; in1 < 30; in1++) {
					
					if (C_html_needreadtyhe.IndexOf("\"http://") <= 1)
					{
						break;
					}
					
					string http = tiqu(C_html_needreadtyhe, "\"http://", "\"");
					C_html_needreadtyhe = C_html_needreadtyhe.Replace("\"http://" + http + "\"", "");
				}
			}

			
			return  C_html_needreadtyhe;
		}
		#endregion

		/// <summary>
		/// Cuts shtml down by markers. Each non-empty start marker in bfji (split at {tld}) is
		/// applied in turn and keeps what follows its first occurrence; a missing marker, or one
		/// that ends the text, changes nothing. Then each end marker in btji cuts before its first
		/// occurrence when that is past index 0, which leaves the cut at the earliest end marker
		/// present. For example tiqu("a&lt;b&gt;c&lt;/b&gt;d", "&lt;b&gt;", "&lt;/b&gt;") gives c.
		/// </summary>
		public  string tiqu(   string shtml, string bfji, string btji)
		{
			string[] cc=Regex.Split(bfji, "{tld}", RegexOptions.IgnoreCase);
			for (int in1 = 0; in1 < (cc.Length - 0); in1++)
			{
				if (cc[in1] !="") {
					int cu = cc[in1].Length;
					int kk = shtml.IndexOf( cc[in1]);
					if (kk <0)
					{
						kk =0;
					}
					else if (kk ==0)
					{
						kk = kk + cu;
					}
					else
					{
						kk = kk + cu;
					}
                   
					
					int ll = shtml.Length;
					if (ll -kk >0)
					{
					    shtml = shtml.Substring(kk,ll -kk);
					}
				}
			}
			cc=Regex.Split(btji, "{tld}", RegexOptions.IgnoreCase);
			for (int in1 = 0; in1 < (cc.Length - 0); in1++)
			{
				if (cc[in1] !="") {
					int mm = 0;
					
					
					int pp = shtml.IndexOf( cc[in1] );
					if (pp -mm>0)
						
					{
						shtml = shtml.Substring(0,pp -mm);
					}
				}
			}


            
			return  shtml;
		}
		
		/// <summary>
		/// Cuts out the thumbnail gallery markup after rewriting thumbnail suffixes to full-image
		/// names: x.jpg_60x60.jpg_.webp becomes x.jpg, and x.gif_50x50.jpg becomes x.gif. URLs
		/// containing taobao.com/item/ use the summary layout markers, and other URLs use the booth
		/// layout.
		/// </summary>
		public string B_zhanshi(   string shtml, string url)
		{
			string HeShi="";
			
			shtml=shtml.Replace(".SS2_50x50.jpg",".SS2");
			shtml=shtml.Replace(".gif_400x400.jpg_.web",".gif");
			shtml=shtml.Replace(".gif_50x50.jpg",".gif");
			
			
			// The .webp rewrites run only when the text mentions webp; sizes 80 to 120 are tried
			// only while .webp remains.
			if (shtml.IndexOf("webp")>0) {
				shtml=shtml.Replace(".jpg_50x50.jpg_.webp",".jpg");
				shtml=shtml.Replace(".jpg_60x60.jpg_.webp",".jpg");
				shtml=shtml.Replace(".jpg_70x70.jpg_.webp",".jpg");
                if (shtml.IndexOf(".webp") > 0)
                {
                    shtml = shtml.Replace(".jpg_80x80.jpg_.webp", ".jpg");
                    shtml = shtml.Replace(".jpg_90x90.jpg_.webp", ".jpg");
                    shtml = shtml.Replace(".jpg_100x100.jpg_.webp", ".jpg");
                    shtml = shtml.Replace(".jpg_110x110.jpg_.webp", ".jpg");
                    shtml = shtml.Replace(".jpg_120x120.jpg_.webp", ".jpg");
                }
			}

			if (url.IndexOf("taobao.com/item/")>0) {

				HeShi =tiqu(shtml,
				            
					"class=\"tb-summary\"{tld}id=\"J_ThumbNav\""
					,"detail-bd-r{tld}</ul>");

			}else{

				
                HeShi = tiqu(shtml,

					"class=\"tb-booth\"{tld}id=\"J_UlThumb\""
					,"J_Social{tld}</ul>");
				
			}
            if (HeShi.Length>0) {
                HeShi = HeShi.Replace("img.alicdn.com/bao/uploaded", "img.alicdn.com/imgextra");
            }

            return HeShi +"";

		}
		
		/// <summary>
		/// Returns the SKU selection area. It starts after whichever listed headings appear, each
		/// applied in turn, and ends at the first of J_SureSKU, J_SpanStock, J_IptAmount or
		/// &lt;/ul&gt;.
		/// </summary>
		public string A_zhutu(   string shtml, string url)
		{
			string HeShi="";

			HeShi =tiqu(shtml,
				"shortcut-label=\"挑选宝贝\">{tld}J_Prop_measurement{tld}<span id=\"J_TMySize\""
				+"{tld}<dt class=\"tb-property-type\">颜色分类</dt>{tld}data-property=\"颜色分类\""
				,"J_SureSKU{tld}J_SpanStock{tld}J_IptAmount{tld}</ul>");
			


			return HeShi +"";
			
		}
		
		
		
		/// <summary>
		/// Gets the item description HTML. A copy held in the page text after {miaoshu_html} is
		/// reused when it is at least 120 characters and mentions jpg. Otherwise a description URL
		/// is found (a configured host pattern or a desc host) and fetched, or an inline ItemDesc
		/// block is used; a fetch returning over 80 characters with .jpg is passed to write_now.
		/// Without .jpg, descUrl is tried next, then the page's inline description section.
		/// </summary>
		public string miaoshu_html(   string newtext, string pssurl)//?id=
		{
			string miaoshu1="";
			bool miaoshu_pose=true;
			string miaoshu="";
			string img="";
			string imgurl ="";
			if (newtext.IndexOf("{miaoshu_html}") > 0)
			{
				// The held copy is the second piece after the marker, the same shape this method
				// passes to write_now.
				miaoshu = Regex.Split(newtext, "{miaoshu_html}", RegexOptions.IgnoreCase)[1];
				
				miaoshu_pose = false;
				if (miaoshu.Length < 120 | miaoshu.ToLower().IndexOf("jpg") < 0) { miaoshu_pose = true; }
			}
			if (miaoshu_pose) {

				A0daohang daoc = new A0daohang();
				
				string leI=tiqur("A1tb", "Cmiao", "T");
				// leI is a host fragment read from settings; each match runs from it to the first
				// quote, apostrophe, ^ or whitespace.
				string pattern = "http://"+leI+"(.*?)[\"'^\\s]";
				if (newtext.IndexOf("http://dsc.taobaocdn.com") >0)
				{
					
					MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
					for (int i1 = 0; i1 < mc.Count; i1++)
					{
						int ty = mc[i1].Value.Length;
						ty = ty - 1;
						// ty drops the terminator included in the match.
						if (ty > 5& ("1"+mc[i1].Value).IndexOf("http") > 0)
						{
							//检查是否有多个一样的链接
							if (miaoshu1.IndexOf(mc[i1].Value.Substring(0, ty)) < 1)
							{
								 miaoshu1 =miaoshu1+ mc[i1].Value.Substring(0, ty);
								 imgurl = mc[i1].Value.Substring(0, ty);
								
								// A fetch error leaves img empty, so a failed URL adds only a
								// <br>.
								if (Validatedata(imgurl))
								{
									try {
										
										img = pub.GetHttpWebRequest(mc[i1].Value.Substring(0, ty));
										
										if (img.Length > 80 & img.IndexOf(".jpg") > 0)
										{
											daoc.write_now( newtext+"{miaoshu_html}<scrip>"+img+"</scrip>",pssurl);
										}
									} catch {
										img="";
									}
									
									miaoshu = miaoshu + img +"<br>";
								}



							}
						}
					}
				}else{



					// Otherwise a desc host URL is read up to the closing apostrophe and given an
					// https prefix.
					if (newtext.IndexOf("/desc.alicdn.com") >0)
					{
						imgurl =tiqu(newtext, "//desc.alicdn.com{tld}", "'");
						imgurl = "https://desc.alicdn.com" + imgurl;
					}else if (newtext.IndexOf("'//descnew.") >0){
						imgurl =tiqu(newtext, "//descnew.{tld}", "'");
						imgurl = "https://descnew." + imgurl;
					}
					
					if (imgurl.Length>10) {
						if (Validatedata(imgurl))
						{
							try {
								img = pub.GetHttpWebRequest(imgurl+"");
								if (img.Length > 80 & img.IndexOf(".jpg") > 0)
								{
									daoc.write_now( newtext+"{miaoshu_html}<scrip>"+img+"</scrip>",pssurl);
								}
							} catch {
								img="";
							}

							img = img.Replace("\\\"", "\"");

							miaoshu = miaoshu + img;
						}



					}else if  (  newtext.IndexOf("ItemDesc") >=0) {
						
						miaoshu = newtext;
						miaoshu = F.q(miaoshu, "<div id=\"service\" data-item-id=\"" + get_itemid(pssurl) + "\" style=\"display: none; \">", "");
						miaoshu = F.q(miaoshu, "<div id=\"J_DivItemDesc\" class=\"content'\"><div class=\"descV8 - container'\">", "");
						miaoshu = F.q(miaoshu, "\"J_DivItemDesc\"", "");
						miaoshu = F.q(miaoshu, "<div id=\"service\" data-item-id=\"" + get_itemid(pssurl) + "\" style=\"display: none; \"></div>", "");
						miaoshu = F.q(miaoshu, "ItemDesc", "");
						miaoshu = F.q(miaoshu, "", "<div id=\"reviews\"");
						miaoshu = F.q(miaoshu, "", "<div id=\"reviews\"");
						miaoshu = F.q(miaoshu, "", "<div class=\"tb-price-spec\">");
						miaoshu = F.q(miaoshu, "", "J_AsyncDC");
						miaoshu = F.q(miaoshu, "", "data-reviewapi");
						miaoshu = F.q(miaoshu, "", "J_AsyncDC");
						
					}
				}
				
				
				if (miaoshu.IndexOf(".jpg") < 1)
				{
					// descUrl runs to the first ":, ' or quote.
					string http=tiqu(newtext,"\"descUrl\":\"{tld}","\":{tld}'{tld}\"");
					http=("{s}{s}"+http).Replace("{s}{s}//","https://");
					http=http.Replace("{s}{s}","");
					
					if (Validatedata(http)) {
						try {
							img = pub.GetHttpWebRequest(http);
							if (img.Length > 80 & img.IndexOf(".jpg") > 0)
							{
								daoc.write_now( newtext+"{miaoshu_html}<scrip>"+img+"</scrip>",pssurl);
							}
						} catch {
							img="";
						}
						
						img=img.Replace("\\\"","\"");
						miaoshu=miaoshu+img;
						
					}
				}
				
				if (!(miaoshu.Length > 80 & miaoshu.IndexOf(".jpg") > 0))
				{
					
					if (newtext.IndexOf("<div id=\"description\"") >0 || newtext.IndexOf("<h4 class=\"hd\">商品详情</h4>") >0)
					{
						
						miaoshu = F.q(newtext, "<div id=\"description\"{tld}<h4 class=\"hd\">商品详情</h4>","");
						miaoshu = F.q(miaoshu, "", "<!-- 专业评测 -->");
						miaoshu = F.q(miaoshu, "", "id=\"J_SellerInfo\"");
					}
				}
			}
			
			return miaoshu;
		}
		
		#region 检查在HTML模编的时候保持不变形
		/// <summary>
		/// Removes up to 30 distinct &lt;area ...&gt; tags. Each pass takes the text after the
		/// first &lt;area, cut at the earliest of several terminators (usually the first &gt;),
		/// rebuilds the tag from it and deletes every copy. It stops when no &lt;area is found past
		/// the start.
		/// </summary>
		public string qu_area(   string newtext, string url)
		{
			
			for (int in1 = 0; in1 < 30; in1++)
			{
				if (newtext.IndexOf("<area") <=0)
				{
					break;
				}
				string ct="<area"+tiqu(newtext,"<area","</div>{tld}<td></a>{tld}></td>{tld}<{tld}<{tld}<{tld}>{tld}>{tld}>")+">";
				newtext=newtext.Replace(ct,"");
			}

			return newtext;
		}
		#endregion
		
		
		
		/// <summary>
		/// Returns the text of the first anchor after its opening tag: &lt;a
		/// href=x&gt;p.jpg&lt;/a&gt; gives p.jpg.
		/// </summary>
		public string wai_showjpg( string showjpg,   string url)
		{
			showjpg=tiqu(showjpg,"<a","</a>");
			showjpg=tiqu(showjpg,">","");
			
			string aa="hhhhhhhhh"+showjpg;
			string bb=aa.Substring(aa.Length-4,4);
			
			if (bb==".jpg"|bb==".png"|bb==".bmp"|bb==".tif"){
				return showjpg;
			}
			
			return showjpg;
		}
		
		
		#region 检查链接内容是否允许采集

		/// <summary>
		/// Returns the description with anchors to other items removed, using the same test as
		/// Maybe_AD_cheackneirong. While it runs, &lt;area tags are renamed to &lt;biaoji, because
		/// the anchor regex &lt;a\s*[^&gt;]*&gt; would otherwise match &lt;area ...&gt; as an
		/// anchor; they are restored at the end.
		/// </summary>
		public string cheackneirong(   string newtext, string url)//?id=
		{


			newtext=newtext.Replace("</area>","</biaoji>");
			newtext=newtext.Replace("<area","<biaoji");

			string pattern = "<a\\s*[^>]*>([\\s\\S]+?)</a>";

			string url_idno=get_itemid(url);
			
			// Backslash-newline pairs and literal \n escapes from script text become real line
			// breaks.
			newtext=newtext.Replace("\\\n",Environment.NewLine);
			newtext=newtext.Replace("\\\n",Environment.NewLine);

			newtext=newtext.Replace("\\n",Environment.NewLine);
			
			newtext=newtext.Replace("\n",Environment.NewLine);
			newtext=newtext.Replace("\0",Environment.NewLine);
			newtext=newtext.Replace("\r",Environment.NewLine);
			
			
			
			newtext=qu_area( newtext,  url);

            MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
			for (int i1 = 0; i1 < mc.Count; i1++)
			{
				

				if (url_idno != "")
				{
					//判断太长跳过
					if ((mc[i1].Value.Length - 3)>20 & url_idno.Length < 80)
					{
						pattern = mc[i1].Value;
						if ((pattern.IndexOf("detail")>0 |
							  pattern.IndexOf("item")>0) &
							  pattern.IndexOf("href=\"http")>0)
						{
							if((pattern.IndexOf("&id="+url_idno)>0 |
								 pattern.IndexOf("?id="+url_idno)>0)
								| (
									 pattern.IndexOf("href=\"#")>0
									 | pattern.IndexOf(url_idno+".html")>0
									)
							  )
							{}else{
								
								newtext=newtext.Replace(mc[i1].Value,"");
								
							}
						}
					}
				}
			}





			newtext=newtext.Replace("</biaoji>","</area>");
			newtext=newtext.Replace("<biaoji","<area");


			return newtext;
			
		}

		
		#endregion
		
		#region 检测是否是合法链接
		public bool Validatedata(string input)
		{
            return System.Text.RegularExpressions.Regex.IsMatch(input,
                                                                "http(s)?://([\\w+\\.])+[\\w-]+(//[\\w-.//?%&=]*)?");


        }


		#endregion
		
		#region 获取itemid
		/// <summary>
		/// Returns the item id from an item URL. Offer pages and item/&lt;id&gt;.htm paths are
		/// first rewritten into ?&amp;&amp;id=&lt;id&gt;&amp;&amp;&amp;&amp;, so item/456.htm
		/// yields 456. The .htm pattern is a regex whose dot matches any character, so 123.html
		/// leaves 123&amp;&amp;&amp;&amp;l, which is still cut to 123 at the first &amp;.
		/// </summary>
		public  string get_itemid(     string url)
		{
			string itemid=null;
			if (url.IndexOf("detail.1688.com")>0 && url.IndexOf(".html")>0) {
				
				url=Regex.Replace(url, "offer/", "?&&id=", RegexOptions.IgnoreCase);
				url=Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
				
			}
			if (url.IndexOf("taobao.com/item/")>0 && url.IndexOf("&id=")<1&& url.IndexOf(".htm")>0) {
				url=Regex.Replace(url, "item/", "?&&id=", RegexOptions.IgnoreCase);
				url=Regex.Replace(url, ".htm", "&&&&", RegexOptions.IgnoreCase);
				
			}
			int a1 = 0;
			
			// ?id= is preferred; &id= is used only when ?id= is absent or at index 0.
			a1=url.IndexOf("?id=");
			if (a1 <= 0)
			{
				a1=url.IndexOf("&id=");
			}
			if (a1 > 0)
			{
				itemid = url.Substring(a1 + 4, url.Length - a1 - 4);
			}
			itemid = itemid + "&";
			int b1 = itemid.IndexOf("&");
			if (b1 >1)
			{
				itemid = itemid.Substring(0, b1);
			}
			itemid =tiqu(itemid, "", "\"{tld}&");
			
			
			return itemid;
			
		}
		
		
		#endregion
		
		#region 获取基本文件夹收藏文件路径
		/// <summary>
		/// Builds and creates the item folder path_df\&lt;site&gt;_&lt;itemid&gt;\ and returns it
		/// with a trailing backslash. Doubled backslashes are collapsed twice, so up to four in a
		/// row become one; a failure to create the folder is ignored.
		/// </summary>
		public string base_mulu( string path_df,   string url)
		{
			string nned_zongdi = null;
			string itemid=get_itemid( url);
			string base_dir1=null;
			
			
			nned_zongdi=get_baselink(  url);
			
			base_dir1=path_df+ "\\" + nned_zongdi + "_"+itemid+"\\";
			
			
			base_dir1=base_dir1.Replace("\\\\","\\");
			base_dir1=base_dir1.Replace("\\\\","\\");
			
			
			//创建文件夹
			try {
				loadfile.creat_path(base_dir1);
			} catch {
			}
			return base_dir1;
		}
		#endregion
		#region
		public string get_baselink( string url)
		{
			string nned_zongdi = null;
			int a = 0;
			if (url.IndexOf("http://detail.1688.com/offer/") >= 0)
			{
				nned_zongdi = "1688";
			}
			else if (url.IndexOf("item.taobao.com") >= 0)
			{
				nned_zongdi = "TaoBao";
			}
			else if (url.IndexOf("detail.tmall.com") >= 0)
			{
				nned_zongdi = "Tmall";
			}
			else
			{
				nned_zongdi = url;
				a = nned_zongdi.IndexOf("?");
				if (a < 1)
				{
					a = nned_zongdi.IndexOf("#");
				}
				if (a < 1)
				{
					a = nned_zongdi.IndexOf("&");
				}
				
				if (a >0 )
				{
					nned_zongdi = nned_zongdi.Substring(0, a);
				}

				// Padding with 1s keeps the 7-character prefix test valid for short strings.
				if ((nned_zongdi + "11111111111").Substring(0, 7) == "http://")
				{
					nned_zongdi = nned_zongdi.Substring(7, nned_zongdi.Length - 7);
				}

			}
			//文件名称格式化
			nned_zongdi = nned_zongdi.Replace(":", "_");
			if (nned_zongdi == "")
			{
				nned_zongdi = "test";
			}
			
			nned_zongdi = nned_zongdi.Replace("?", "§");
			nned_zongdi = nned_zongdi.Replace("*", "♥");
			nned_zongdi = nned_zongdi.Replace("#", "");
			
			nned_zongdi = nned_zongdi.Replace("/", "_");
			nned_zongdi = nned_zongdi.Replace(".", "_");
			nned_zongdi = nned_zongdi.Replace("/", "_");
			nned_zongdi = nned_zongdi.Replace("=", "den");
			nned_zongdi = nned_zongdi.Replace("&", "lian");
			nned_zongdi = nned_zongdi.Replace("\\", "_");
			nned_zongdi = nned_zongdi.Replace("\"", "_");
			nned_zongdi = nned_zongdi.Replace("<", "_");
			nned_zongdi = nned_zongdi.Replace(">", "_");
			nned_zongdi = nned_zongdi.Replace("|", "_");
			
			
			
			if (nned_zongdi.Length > 50)
			{
				// Keeps the tail, so a 60-character label loses its first 10 characters.
				nned_zongdi = nned_zongdi.Substring(nned_zongdi.Length - 50, 50);
			}
			return nned_zongdi;
		}
		#endregion
		
		
		
		
		/// <summary>
		/// Returns the file name of each non-empty URL line, one per line: the first path segment
		/// with ? past its start, or else the last segment, cut at the first ?, ( or ). For example
		/// x/y/a.jpg?w=1 gives a.jpg, and a bare ? becomes _.jpg.
		/// </summary>
		public string jpgtofilename(string newtext)
		{
			string GetStr="";
			string GetStrok="";
			foreach (string cash in Regex.Split(newtext, Environment.NewLine , RegexOptions.IgnoreCase))
			{
				GetStr=cash;
				if (GetStr!="") {
					
					string[] name_gw=Regex.Split(GetStr, "/", RegexOptions.IgnoreCase);
					for (int i2 = 0; i2 < (name_gw.Length - 0); i2++)
					{
						if (name_gw[i2].IndexOf("?") >0 |  name_gw[i2].IndexOf("?") >0
						    |i2==name_gw.Length-1 ) {
							GetStr=name_gw[i2];break;
						}
					}
					
					
					GetStr=GetStr.Replace("/","?");
					GetStr=GetStr.Replace("(","?");
					GetStr=GetStr.Replace(")","?");
					if (GetStr=="?") {GetStr="_.jpg";}
					if (GetStr.IndexOf("?") >0 ) {
						GetStr=GetStr.Substring(0,GetStr.IndexOf("?"));
					}
					
				}
				if (GetStr!="") {
					GetStrok = GetStrok + GetStr + Environment.NewLine;
				}
			}
			
			return GetStrok+"";
		}
		/// <summary>
		/// Pulls image URLs from HTML and returns them one per line, without repeating a file name.
		/// It keeps .ss2, .jpg, .gif, .tif, .png, .bmp and .jpeg matches. A URL is kept when it is
		/// on one of the listed image-bank or imgextra paths or has a long file name, and it passes
		/// the same host and length exclusions as shipin_to_url.
		/// </summary>
		public string jpg_to_url(   string newtext)
		{
			
			newtext=newtext.Replace(".png_400x400.jpg",".png");
			newtext=newtext.Replace(".png_50x50.jpg",".png");
			
			
			// Text under 20 characters gives an empty result.
			if (newtext.Length<20) {return "";}
			string GetStr="";
			
			newtext=newtext.Replace(")",  "\")");
			
			
			
			if (newtext.IndexOf("http") > 0 )
			{
				
				
				// Unlike shipin_to_url, a < does not end a match here.
				string pattern = "http(.*?)['\"^\\s]";
				MatchCollection mc = Regex.Matches(newtext, pattern, RegexOptions.IgnoreCase);
				for (int i1 = 0; i1 < mc.Count; i1++)
				{
					string tow=mc[i1].Value.ToLower();
					if 	    (tow.IndexOf(".ss2")  > 0
					    |tow.IndexOf(".jpg")  > 0
					    |tow.IndexOf(".gif")  > 0
					    |tow.IndexOf(".tif")  > 0
					    |tow.IndexOf(".png")  > 0
					    |tow.IndexOf(".bmp")  > 0
					    |tow.IndexOf(".jpeg")  > 0
					    
					   ) {
						int ty = mc[i1].Value.Length;
						ty = ty - 1;
						string newstr= mc[i1].Value.Substring(0, ty);
						if (ty > 5)
						{
							
							newstr= newstr.Replace(".jpg_400x400.",".");

							// Collapses a size suffix in the file name: in abc.jpg_60x60.jpg the
							// part .jpg_60x60. matches (9 characters between dots, containing x)
							// and becomes one dot, giving abc.jpg.
							string zhengze="[.]{1}[a-zA-Z0-9_]{4,15}[.]{1}";
							MatchCollection a1 = Regex.Matches(jpgtofilename(newstr), zhengze, RegexOptions.IgnoreCase);
							if (a1.Count> 0) {
								zhengze=a1[0].Value.ToString()+"jjjjjjj";
								if (zhengze.IndexOf("Q90") >=0|zhengze.IndexOf("x") >=0|zhengze.IndexOf("jpg") >=0
								   ) {
									newstr= newstr.Replace(a1[0].Value,".");
									
									
								}
							}
							
							
							// bit counts the file name plus its line break, so bit > 25 means a
							// name longer than 23 characters.
							int bit=jpgtofilename(newstr).Length;

							if ((tow.IndexOf("aliimg.com/img/ibank")  > 0
							     |tow.IndexOf("com/img/ibank")  > 0
                                 | bit>25
							     |tow.IndexOf("aobaocdn.com/imgextra")  > 0)
							    &
							    GetStr.IndexOf(jpgtofilename(newstr))<1 &
							    newstr.IndexOf(".alicdn.com/tps")<0&
							    newstr.IndexOf("taobaocdn.com/app")<0&
							    newstr.Length<500 &
							    newstr.IndexOf("img.taobao.com")<0 &
							    newstr.IndexOf(".summ.jpg")<0 &
							    
							    tow.IndexOf("assets.alicdn.com/app")<0
							   )
							{	
								

								GetStr= GetStr +newstr+Environment.NewLine;
							}
							
						}
					}
				}
			}
			


			
			
			
			if (GetStr!=null) {
				
				GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
				
				if (GetStr!=null) {
					
					GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
					GetStr=GetStr.Replace(Environment.NewLine+Environment.NewLine,Environment.NewLine);
					
					
					GetStr=(GetStr+"{end}").Replace(Environment.NewLine+"{end}","{end}");
					GetStr=(GetStr+"{end}").Replace(Environment.NewLine+"{end}","{end}");
					GetStr=(GetStr+"{end}").Replace("{end}","");
					
					GetStr=("{str}"+GetStr).Replace("{str}"+ Environment.NewLine,"{str}");
					GetStr=("{str}"+GetStr).Replace("{str}"+ Environment.NewLine,"{str}");
					GetStr=GetStr.Replace("{str}","");
					
				}
				
				
			}
			
			
			return GetStr;
		}
	}
}
