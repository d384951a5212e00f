namespace allanor
{
    /// <summary>
    /// The signed-in user, the chosen browser engine and the settings the parsers and the main
    /// window read. Nobody is a member until a sign-in says so (djs "no").
    /// </summary>
    public static class usr
    {
        public static string username = "", nickname = "", datatest = "", errlog = "", sytemcode = "",
            savefileformate = "", userstate = "", nowstate = "", djs = "no", dqfou = "", wx_vipid = "", wx_token = "",
            yc_url = "", yc_token = "", mellelioVersion = "", Tudatezidingyi = "", Tudatezidingyi_vison = "",
            Tudatezidingyiurl = "", xiazai = "", aaction_doupdate = "";
        public static int B_auto_s = 5, canclose, chr_can = 1, chr_ie = 1, ctrol_in_tiqu = 1, itest,
            lnstatezhwx, main_want_hide, maindelu, pic_Yhml, pic_picfile, softtype, sp_kg, taotuhtmlmsbox, tzdhtml_yc,
            wx_pay_state, yc_id, zhongzhicount;

        /// <summary>The label that starts a file name of the given picture group.</summary>
        public static string half_filename(string label)
        {
            return label;
        }

        /// <summary>Whether a picture group (A, B, C, S) is captured.</summary>
        public static bool pic_bool(string group)
        {
            return true;
        }
    }
}
